/*
 * Registers the data access layer as an ABP module. It depends on the MySQL provider, Dapper and
 * the Entity Framework Core parts of each ABP module in use, so those modules start first. It
 * registers SaasDbContext with its repositories and selects MySQL through the shared context
 * options.
 */
using Microsoft.Extensions.DependencyInjection;
using Weltenex.Saas.UserNotifications;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.BackgroundJobs.EntityFrameworkCore;
using Volo.Abp.Dapper;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.MySQL;
using Volo.Abp.FeatureManagement.EntityFrameworkCore;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.OpenIddict.EntityFrameworkCore;
using Volo.Abp.PermissionManagement.EntityFrameworkCore;
using Volo.Abp.SettingManagement.EntityFrameworkCore;
using Volo.Abp.TenantManagement.EntityFrameworkCore;

namespace Weltenex.Saas.EntityFrameworkCore
{
    [DependsOn(
        typeof(AbpEntityFrameworkCoreMySQLModule),
        typeof(AbpIdentityEntityFrameworkCoreModule),
        typeof(AbpOpenIddictEntityFrameworkCoreModule),
        typeof(AbpPermissionManagementEntityFrameworkCoreModule),
        typeof(AbpSettingManagementEntityFrameworkCoreModule),
        typeof(AbpBackgroundJobsEntityFrameworkCoreModule),
        typeof(AbpAuditLoggingEntityFrameworkCoreModule),
        typeof(AbpTenantManagementEntityFrameworkCoreModule),
        typeof(AbpFeatureManagementEntityFrameworkCoreModule),
        typeof(SaasDomainModule),
        typeof(AbpDapperModule)
        )]
    public class SaasEntityFrameworkCoreModule : AbpModule
    {
        public override void PreConfigureServices(ServiceConfigurationContext context)
        {
            // Extension property mappings must exist before any model is built, so they are set in
            // the pre-configuration phase. SaasDbContextFactory calls the same method for
            // design-time tooling, and the one-time runner inside it keeps the mapping from being
            // applied twice.
            SaasEfCoreEntityExtensionMappings.Configure();
        }

        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddAbpDbContext<SaasDbContext>(options =>
            {
                /* Remove "includeAllEntities: true" to create
                 * default repositories only for aggregate roots */
                options.AddDefaultRepositories(includeAllEntities: true);
            });

            // Configure<AbpDbContextOptions> sets the database provider for ABP contexts in
            // general, not only for SaasDbContext.
            Configure<AbpDbContextOptions>(options =>
            {
                /* The main point to change your DBMS.
                 * See also SaasDbContextFactory for EF Core tooling. */
                options.UseMySQL();
            });

        }
    }
}
