// Stand-ins for the EF Core modules of AuditLogging, BackgroundJobs, FeatureManagement, OpenIddict,
// PermissionManagement and SettingManagement (not served): nothing here uses their entities, so
// their modules and Configure* calls add nothing to the model.
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.AuditLogging.EntityFrameworkCore
{
    /// <summary>
    /// Each module class here registers nothing, unlike ABP's modules, which add their own
    /// DbContext and repositories in ConfigureServices.
    /// </summary>
    public class AbpAuditLoggingEntityFrameworkCoreModule : AbpModule { }
    public static class AuditLoggingModelBuilderExtensions { public static void ConfigureAuditLogging(this ModelBuilder builder) { } }
}

namespace Volo.Abp.BackgroundJobs.EntityFrameworkCore
{
    public class AbpBackgroundJobsEntityFrameworkCoreModule : AbpModule { }
    public static class BackgroundJobsModelBuilderExtensions { public static void ConfigureBackgroundJobs(this ModelBuilder builder) { } }
}

namespace Volo.Abp.FeatureManagement.EntityFrameworkCore
{
    public class AbpFeatureManagementEntityFrameworkCoreModule : AbpModule { }
    public static class FeatureManagementModelBuilderExtensions { public static void ConfigureFeatureManagement(this ModelBuilder builder) { } }
}

namespace Volo.Abp.OpenIddict.EntityFrameworkCore
{
    public class AbpOpenIddictEntityFrameworkCoreModule : AbpModule { }
    public static class OpenIddictModelBuilderExtensions { public static void ConfigureOpenIddict(this ModelBuilder builder) { } }
}

namespace Volo.Abp.PermissionManagement.EntityFrameworkCore
{
    public class AbpPermissionManagementEntityFrameworkCoreModule : AbpModule { }
    public static class PermissionManagementModelBuilderExtensions { public static void ConfigurePermissionManagement(this ModelBuilder builder) { } }
}

namespace Volo.Abp.SettingManagement.EntityFrameworkCore
{
    public class AbpSettingManagementEntityFrameworkCoreModule : AbpModule { }
    public static class SettingManagementModelBuilderExtensions { public static void ConfigureSettingManagement(this ModelBuilder builder) { } }
}
