/*
 * Answers path and id lookups on tenant OSS file records with Dapper queries that share the
 * connection and transaction of the current Entity Framework Core unit of work. HasFullPathAsync
 * counts matches for a path and directory flag. GetOfFullPathAsync requires a path to match at
 * most one row, and GetAsync fetches a record by id.
 */
using Dapper;
using Weltenex.Saas.TenantOssFiles;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories.Dapper;
using Volo.Abp.EntityFrameworkCore;

namespace Weltenex.Saas.EntityFrameworkCore.DapperRepository;

public class TenantOssFileDapperRepository : DapperRepository<ISaasDbContext>, ITenantOssFileDapperRepository, ITransientDependency
{
    public const string DbTable = "weltenex_tenant_oss_file";
    /// <summary>
    /// COUNT(*) always returns one row, so QueryAsync&lt;int&gt; yields a single value; for
    /// example, two matching rows give 2 and HasFullPathAsync returns true.
    /// </summary>
    public const string sql_HasFullPath = "SELECT COUNT(*) FROM `weltenex_tenant_oss_file` WHERE FullPath=@FullPath AND IsDir=@IsDir;";

    public TenantOssFileDapperRepository(IDbContextProvider<ISaasDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }

    public async virtual Task<bool> HasFullPathAsync(string fullPath, bool isDir = false)
    {
        var dbConnection = await GetDbConnectionAsync();

        var dbTransaction = await GetDbTransactionAsync();

        var data = await dbConnection.QueryAsync<int>(sql_HasFullPath, new { FullPath = fullPath,IsDir=isDir }, dbTransaction);
        var count = data.FirstOrDefault();
        return count > 0;
    }

    public async virtual Task<TenantOssFile> GetOfFullPathAsync(string fullPath) 
    {
        var dbConnection = await GetDbConnectionAsync();

        var dbTransaction = await GetDbTransactionAsync();

        var sql = "SELECT * FROM `weltenex_tenant_oss_file` WHERE  FullPath=@FullPath;";
        var query = await dbConnection.QueryAsync<TenantOssFile>(sql, new { FullPath = fullPath }, dbTransaction);
        // The result is buffered, so counting it does not query again. Zero rows returns null,
        // exactly one returns that row, and two or more throws instead of picking one.
        if (query.Count() > 1)
            throw new Exception("当前查询存在多个对象，请检查数据!");
        return query.FirstOrDefault();
    }

    public async virtual Task<TenantOssFile> GetAsync(Guid id)
    {
        var dbConnection = await GetDbConnectionAsync();

        var dbTransaction = await GetDbTransactionAsync();

        var sql = "SELECT * FROM `weltenex_tenant_oss_file` WHERE  Id=@Id;";
        var query = await dbConnection.QueryAsync<TenantOssFile>(sql, new { Id = id }, dbTransaction);
        // Returns null when no row has the given id.
        return query.FirstOrDefault();
    }
}
