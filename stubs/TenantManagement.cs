// Stand-in for Volo.Abp.TenantManagement (not served): Tenant and TenantConnectionString, with their
// keys alone and EF Core's default mapping, their context interface and their module.
using System;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.TenantManagement
{
    public class Tenant { public Guid Id { get; set; } }
    public class TenantConnectionString { public Guid Id { get; set; } }
}

namespace Volo.Abp.TenantManagement.EntityFrameworkCore
{
    public interface ITenantManagementDbContext : IEfCoreDbContext { }
    public class AbpTenantManagementEntityFrameworkCoreModule : AbpModule { }
    public static class TenantManagementModelBuilderExtensions { public static void ConfigureTenantManagement(this ModelBuilder builder) { } }
}
