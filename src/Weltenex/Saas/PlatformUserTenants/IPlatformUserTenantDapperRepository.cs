/*
 * Contract for a Dapper query that lists the tenant links of one user.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Weltenex.Saas.PlatformUserTenants;

public interface IPlatformUserTenantDapperRepository
{
    Task<List<PlatformUserTenant>> GetTenantsOfUserIdAsync(Guid userId);
}
