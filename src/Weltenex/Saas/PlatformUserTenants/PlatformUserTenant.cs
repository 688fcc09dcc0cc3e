/*
 * Row of the user-tenant link table, keyed by both Guids together.
 */
using System;

namespace Weltenex.Saas.PlatformUserTenants;

public class PlatformUserTenant
{
    public Guid UserId { get; set; }
    public Guid TenantId { get; set; }
}
