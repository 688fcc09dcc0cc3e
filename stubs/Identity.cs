// Stand-in for Volo.Abp.Identity (not served): the entities of SaasDbContext's identity sets, with
// their keys alone and EF Core's default mapping, their context interface and their module.
using System;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.Identity
{
    public class IdentityUser { public Guid Id { get; set; } }
    public class IdentityRole { public Guid Id { get; set; } }
    public class IdentityClaimType { public Guid Id { get; set; } }
    public class OrganizationUnit { public Guid Id { get; set; } }
    public class IdentitySecurityLog { public Guid Id { get; set; } }
    public class IdentityLinkUser { public Guid Id { get; set; } }
    public class IdentityUserDelegation { public Guid Id { get; set; } }
}

namespace Volo.Abp.Identity.EntityFrameworkCore
{
    public interface IIdentityDbContext : IEfCoreDbContext { }
    public class AbpIdentityEntityFrameworkCoreModule : AbpModule { }
    public static class IdentityModelBuilderExtensions { public static void ConfigureIdentity(this ModelBuilder builder) { } }
}
