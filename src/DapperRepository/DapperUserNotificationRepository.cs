using System.Collections.Generic;
using System.Threading.Tasks;
using Weltenex.Saas.UserNotifications;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories.Dapper;
using Volo.Abp.EntityFrameworkCore;

namespace Weltenex.Saas.EntityFrameworkCore.DapperRepository;

public class DapperUserNotificationRepository
    : DapperRepository<ISaasDbContext>, IDapperUserNotificationRepository
{
    public DapperUserNotificationRepository(IDbContextProvider<ISaasDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }

    /// <summary>
    /// Gets the ambient connection and transaction, always returns null, and runs no query.
    /// </summary>
    public virtual async Task<List<UserNotifyItem>> GetPagedAsync()
    {
        var dbConnection = await GetDbConnectionAsync();

        var dbTransaction = await GetDbTransactionAsync();


        return null;
    }
}
