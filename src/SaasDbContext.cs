/*
 * Defines one Entity Framework Core context that holds both this application's tables and those of
 * the ABP modules it uses. The ReplaceDbContext attributes make the identity and tenant management
 * modules resolve this context in place of their own, so their entities share one database and one
 * transaction with the application's entities. OnModelCreating lets each module add its mappings
 * first and then applies ConfigureSaasDb for the application's own entities.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.AuditLogging.EntityFrameworkCore;
using Volo.Abp.BackgroundJobs.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Modeling;
using Volo.Abp.FeatureManagement.EntityFrameworkCore;
using Volo.Abp.Identity;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.OpenIddict.EntityFrameworkCore;
using Volo.Abp.PermissionManagement.EntityFrameworkCore;
using Volo.Abp.SettingManagement.EntityFrameworkCore;
using Volo.Abp.TenantManagement;
using Volo.Abp.TenantManagement.EntityFrameworkCore;
using Weltenex.Saas.UserNotifications;
using Weltenex.Saas.PlatformUserTenants;
using Weltenex.Saas.TenantOssFiles;
using Weltenex.Saas.Wechat;

namespace Weltenex.Saas.EntityFrameworkCore;

[ReplaceDbContext(typeof(IIdentityDbContext))]
[ReplaceDbContext(typeof(ITenantManagementDbContext))]
[ConnectionStringName("Default")]
public class SaasDbContext :
    AbpDbContext<SaasDbContext>,
    ISaasDbContext
{
    public DbSet<PlatformUserTenant> PlatformUserTenants { get; set; }
    public DbSet<TenantOssFile> TenantOssFiles { get; set; }
    public DbSet<WechatMsgTemplate> WechatMsgTemplates { get; set; }
    public DbSet<WechatMpOpenidLinkUnionid> wechatMpOpenidLinkUnionids { get; set; }
    public DbSet<WechatMsgTemplate> wechatMsgTemplates { get; set; }
    public DbSet<UserNotifyItem> userNotifyItems { get; set; }

    /// <summary>
    /// These sets implement the members of IIdentityDbContext and ITenantManagementDbContext, which
    /// lets the replaced modules query through this class.
    /// </summary>
    public DbSet<IdentityUser> Users { get; set; }
    public DbSet<IdentityRole> Roles { get; set; }
    public DbSet<IdentityClaimType> ClaimTypes { get; set; }
    public DbSet<OrganizationUnit> OrganizationUnits { get; set; }
    public DbSet<IdentitySecurityLog> SecurityLogs { get; set; }
    public DbSet<IdentityLinkUser> LinkUsers { get; set; }
    public DbSet<IdentityUserDelegation> UserDelegations { get; set; }
    public DbSet<Tenant> Tenants { get; set; }
    public DbSet<TenantConnectionString> TenantConnectionStrings { get; set; }

    /// <summary>
    /// Options come from AddAbpDbContext at run time or from SaasDbContextFactory when the
    /// design-time tools run.
    /// </summary>
    public SaasDbContext(DbContextOptions<SaasDbContext> options)
        : base(options)
    {

    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // The base call runs first so ABP's own conventions are in place before the module and
        // application mappings are added.
        base.OnModelCreating(builder);

        /* Include modules to your migration db context */

        builder.ConfigurePermissionManagement();
        builder.ConfigureSettingManagement();
        builder.ConfigureBackgroundJobs();
        builder.ConfigureAuditLogging();
        builder.ConfigureIdentity();
        builder.ConfigureOpenIddict();
        builder.ConfigureFeatureManagement();
        builder.ConfigureTenantManagement();

        /* Configure your own tables/entities inside */
        builder.ConfigureSaasDb();
    }
}
