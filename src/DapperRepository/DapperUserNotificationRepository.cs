/*
 * Reads user notification items with raw SQL through Dapper. It reuses the connection and
 * transaction held by the Entity Framework Core context of the current unit of work, so the read
 * joins any transaction already open there.
 */
using Dapper;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Weltenex.Saas.UserNotifications;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories.Dapper;
using Volo.Abp.EntityFrameworkCore;

namespace Weltenex.Saas.EntityFrameworkCore.DapperRepository;

public class DapperUserNotificationRepository
    : DapperRepository<ISaasDbContext>, IDapperUserNotificationRepository, ITransientDependency
{
    public DapperUserNotificationRepository(IDbContextProvider<ISaasDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }

    /// <summary>
    /// Returns the rows of weltenex_user_notifiy_item through the ambient connection and transaction.
    /// </summary>
    public virtual async Task<List<UserNotifyItem>> GetPagedAsync()
    {
        var dbConnection = await GetDbConnectionAsync();

        var dbTransaction = await GetDbTransactionAsync();

        // Dapper maps each result column to the UserNotifyItem property of the same name; the
        // table name matches the one set for UserNotifyItem in ConfigureSaasDb.
        var data = await dbConnection.QueryAsync<UserNotifyItem>("SELECT * FROM `weltenex_user_notifiy_item`;", transaction: dbTransaction);
        return data.ToList();
    }
}
