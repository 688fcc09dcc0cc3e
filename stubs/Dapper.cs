// Stand-in for Volo.Abp.Dapper (not served): Dapper repositories on the connection and current
// transaction of the context that IDbContextProvider gives.
using System.Data;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.Dapper
{
    /// <summary>
    /// This stub declares no DependsOn, unlike ABP's AbpDapperModule, which depends on
    /// AbpEntityFrameworkCoreModule.
    /// </summary>
    public class AbpDapperModule : AbpModule
    {
    }
}

namespace Volo.Abp.Domain.Repositories.Dapper
{
    public class DapperRepository<TDbContext>
        where TDbContext : IEfCoreDbContext
    {
        private readonly IDbContextProvider<TDbContext> _dbContextProvider;

        public DapperRepository(IDbContextProvider<TDbContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        protected async Task<IDbConnection> GetDbConnectionAsync()
        {
            return (await _dbContextProvider.GetDbContextAsync()).Database.GetDbConnection();
        }

        protected async Task<IDbTransaction> GetDbTransactionAsync()
        {
            return (await _dbContextProvider.GetDbContextAsync()).Database.CurrentTransaction?.GetDbTransaction();
        }
    }
}
