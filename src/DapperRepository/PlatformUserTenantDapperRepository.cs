/*
 * Looks up the tenant links of one platform user with a parameterized Dapper query. The query runs
 * on the same connection and transaction as the Entity Framework Core context of the current unit
 * of work.
 */
using Dapper;
using Weltenex.Saas.PlatformUserTenants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories.Dapper;
using Volo.Abp.EntityFrameworkCore;

namespace Weltenex.Saas.EntityFrameworkCore.DapperRepository;

public class PlatformUserTenantDapperRepository : DapperRepository<ISaasDbContext>, IPlatformUserTenantDapperRepository, ITransientDependency
{
    public const string DbTable = "weltenex_platform_user_tenant";
    public const string sql_GetTenantsOfUserId = "Select * From weltenex_platform_user_tenant Where UserId = @UserId;";

    public PlatformUserTenantDapperRepository(IDbContextProvider<ISaasDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }

    public async virtual Task<List<PlatformUserTenant>> GetTenantsOfUserIdAsync(Guid userId)
    {
        var dbConnection = await GetDbConnectionAsync();

        var dbTransaction = await GetDbTransactionAsync();

        var data = await dbConnection.QueryAsync<PlatformUserTenant>(sql_GetTenantsOfUserId, new { UserId = userId }, dbTransaction);
        // A user with no links yields an empty list, not null.
        return data.ToList();
    }
}
