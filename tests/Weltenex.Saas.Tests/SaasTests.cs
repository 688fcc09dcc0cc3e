/*
 * Integration tests that start the ABP application from the DbMigrator's appsettings.json against
 * a MySQL database of their own, then check the migration, the context registrations, the keys and
 * unique indexes, and the Dapper repositories. The fixture runs once for the class: it swaps the
 * database name, drops that database and migrates it from empty. Each test opens a transaction on
 * its own scoped SaasDbContext and never commits it; the Dapper repositories run on that same
 * context, so they see the test's rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MySqlConnector;
using Volo.Abp;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.TenantManagement;
using Volo.Abp.TenantManagement.EntityFrameworkCore;
using Weltenex.Saas.Data;
using Weltenex.Saas.EntityFrameworkCore;
using Weltenex.Saas.PlatformUserTenants;
using Weltenex.Saas.TenantOssFiles;
using Weltenex.Saas.UserNotifications;
using Weltenex.Saas.Wechat;
using Xunit;

namespace Weltenex.Saas.Tests;

// The ABP application as the DbMigrator starts it, on its settings but in a database of its own.
public class SaasApplicationFixture : IAsyncLifetime
{
    public IAbpApplicationWithInternalServiceProvider Application { get; private set; }

    public async Task InitializeAsync()
    {
        var configuration = new ConfigurationBuilder().AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json")).Build();
        // Keeps the server, user and password of the Default string and changes only the database,
        // so Database=Weltenex_Saas becomes Database=Weltenex_Saas_Tests and the drop below never
        // reaches the DbMigrator's database.
        configuration["ConnectionStrings:Default"] = new MySqlConnectionStringBuilder(configuration.GetConnectionString("Default")) { Database = "Weltenex_Saas_Tests" }.ConnectionString;
        // ReplaceConfiguration makes the application use this edited configuration, which the
        // context registration reads each time it builds a context.
        Application = await AbpApplicationFactory.CreateAsync<SaasEntityFrameworkCoreModule>(options => options.Services.ReplaceConfiguration(configuration));
        await Application.InitializeAsync();

        using var scope = Application.ServiceProvider.CreateScope();
        // Dropping first gives every run an empty database with no migration history, so
        // MigrateAsync always applies Initial from scratch; swapping the two calls would leave the
        // database deleted.
        await scope.ServiceProvider.GetRequiredService<SaasDbContext>().Database.EnsureDeletedAsync();
        await scope.ServiceProvider.GetRequiredService<ISaasDbSchemaMigrator>().MigrateAsync();
    }

    public Task DisposeAsync() => Application.ShutdownAsync();
}

// Each test writes in a transaction of its scope's SaasDbContext, rolled back at the end.
public class SaasTests : IClassFixture<SaasApplicationFixture>, IDisposable
{
    private readonly IServiceScope _scope;
    private readonly SaasDbContext _dbContext;

    public SaasTests(SaasApplicationFixture fixture)
    {
        // xUnit builds a new SaasTests for each test, so each test gets a fresh scope and its own
        // scoped SaasDbContext.
        _scope = fixture.Application.ServiceProvider.CreateScope();
        _dbContext = _scope.ServiceProvider.GetRequiredService<SaasDbContext>();
        // The transaction lives on the context's connection; the Dapper repositories resolve the
        // same scoped context, so they query inside the transaction and see rows that are not yet
        // committed.
        _dbContext.Database.BeginTransaction();
    }

    /// <summary>
    /// The rollback happens here: disposing the scope disposes the context and its connection while
    /// the transaction is still open.
    /// </summary>
    public void Dispose() => _scope.Dispose();

    private T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    private async Task SaveAsync(params object[] entities)
    {
        _dbContext.AddRange(entities);
        try
        {
            await _dbContext.SaveChangesAsync();
        }
        finally
        {
            // Clearing even when the save fails stops a refused entity from staying Added and
            // failing the next save, and makes later queries read the database rather than tracked
            // objects.
            _dbContext.ChangeTracker.Clear();
        }
    }

    [Fact]
    public async Task MigrateAsync_creates_every_table_and_a_second_run_applies_nothing()
    {
        await Get<ISaasDbSchemaMigrator>().MigrateAsync();

        Assert.Equal(new[] { "20230802031937_Initial" }, await _dbContext.Database.GetAppliedMigrationsAsync());
        // SqlQueryRaw for a scalar type reads the column named Value, hence the alias; DATABASE()
        // limits the list to the test database.
        var tables = await _dbContext.Database.SqlQueryRaw<string>("SELECT TABLE_NAME AS Value FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()").ToListAsync();
        Assert.All(_dbContext.Model.GetEntityTypes(), x => Assert.Contains(x.GetTableName(), tables));
    }

    [Fact]
    public void Module_registers_SaasDbContext_on_MySQL_for_every_context_interface()
    {
        Assert.True(_dbContext.Database.IsMySql());
        Assert.Contains("Database=Weltenex_Saas_Tests;", _dbContext.Database.GetConnectionString());
        Assert.Same(_dbContext, Get<ISaasDbContext>());
        Assert.Same(_dbContext, Get<IIdentityDbContext>());
        Assert.Same(_dbContext, Get<ITenantManagementDbContext>());
    }

    [Fact]
    public void SaasDbContextFactory_reads_the_DbMigrator_settings_when_run_in_src()
    {
        // From bin/<configuration>/<framework> under the test project, five steps up reach the
        // repository root, and src lies below it; the working directory stays changed for the rest
        // of the process.
        Directory.SetCurrentDirectory(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));
        using var dbContext = new SaasDbContextFactory().CreateDbContext(Array.Empty<string>());

        Assert.Contains("Database=Weltenex_Saas;", dbContext.Database.GetConnectionString());
        Assert.Equal(255, dbContext.Model.FindEntityType(typeof(Tenant)).FindProperty("TenancyName").GetMaxLength());
    }

    [Fact]
    public async Task Keys_and_unique_indexes_refuse_duplicates()
    {
        var userTenant = new PlatformUserTenant { UserId = Guid.NewGuid(), TenantId = Guid.NewGuid() };
        var template = new WechatMsgTemplate { Id = Guid.NewGuid(), TemplateType = "order" };
        await SaveAsync(userTenant, template);

        await Assert.ThrowsAsync<DbUpdateException>(() => SaveAsync(new PlatformUserTenant { UserId = userTenant.UserId, TenantId = userTenant.TenantId }));
        await Assert.ThrowsAsync<DbUpdateException>(() => SaveAsync(new WechatMsgTemplate { Id = Guid.NewGuid(), TemplateType = "order" }));
        Assert.Equal("order", (await _dbContext.wechatMsgTemplates.SingleAsync(x => x.Id == template.Id)).TemplateType);
    }

    [Fact]
    public async Task WechatMpOpenidLinkUnionid_gets_distinct_ids_and_one_row_per_user_and_app()
    {
        var useId = Guid.NewGuid();
        var first = new WechatMpOpenidLinkUnionid { UseId = useId, AppId = "app1" };
        var second = new WechatMpOpenidLinkUnionid { UseId = useId, AppId = "app2" };
        await SaveAsync(first, second);

        Assert.True(first.Id > 0 && second.Id > 0 && first.Id != second.Id);
        await Assert.ThrowsAsync<DbUpdateException>(() => SaveAsync(new WechatMpOpenidLinkUnionid { UseId = useId, AppId = "app1" }));
    }

    [Fact]
    public async Task Tenant_keeps_TenancyName()
    {
        var tenant = new Tenant { Id = Guid.NewGuid() };
        // The value is set on the entry by the column name, and SaveAsync with no arguments then
        // saves this already tracked entity.
        _dbContext.Tenants.Add(tenant).Property("TenancyName").CurrentValue = "acme";
        await SaveAsync();

        Assert.Equal("acme", await _dbContext.Tenants.Where(x => x.Id == tenant.Id).Select(x => EF.Property<string>(x, "TenancyName")).SingleAsync());
    }

    [Fact]
    public async Task GetTenantsOfUserIdAsync_returns_the_users_rows_of_the_current_transaction()
    {
        var userId = Guid.NewGuid();
        // The array is built once, so the deferred OrderBy yields the same two Guids each time it
        // is enumerated; sorting lets the result be compared without relying on query order.
        var tenantIds = new[] { Guid.NewGuid(), Guid.NewGuid() }.OrderBy(x => x);
        await SaveAsync(tenantIds.Select(x => new PlatformUserTenant { UserId = userId, TenantId = x }).Append(new PlatformUserTenant { UserId = Guid.NewGuid(), TenantId = Guid.NewGuid() }).ToArray());
        var repository = Get<IPlatformUserTenantDapperRepository>();

        Assert.Equal(tenantIds, (await repository.GetTenantsOfUserIdAsync(userId)).Select(x => x.TenantId).OrderBy(x => x));
        Assert.Empty(await repository.GetTenantsOfUserIdAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task TenantOssFile_queries_by_path_and_id()
    {
        var file = new TenantOssFile { Id = Guid.NewGuid(), FullPath = "/a.txt" };
        // "/b" is stored twice, as a directory and as a file, so a lookup by path alone matches
        // two rows.
        await SaveAsync(file, new TenantOssFile { Id = Guid.NewGuid(), FullPath = "/b", IsDir = true }, new TenantOssFile { Id = Guid.NewGuid(), FullPath = "/b" });
        var repository = Get<ITenantOssFileDapperRepository>();

        Assert.True(await repository.HasFullPathAsync("/a.txt"));
        Assert.False(await repository.HasFullPathAsync("/a.txt", isDir: true));
        Assert.False(await repository.HasFullPathAsync("/c"));
        Assert.Equal(file.Id, (await repository.GetOfFullPathAsync("/a.txt")).Id);
        Assert.Null(await repository.GetOfFullPathAsync("/c"));
        // xUnit's ThrowsAsync matches the exact type, so this passes only if the repository throws
        // System.Exception itself and not a subclass.
        await Assert.ThrowsAsync<Exception>(() => repository.GetOfFullPathAsync("/b"));
        Assert.Equal("/a.txt", (await repository.GetAsync(file.Id)).FullPath);
        Assert.Null(await repository.GetAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task GetPagedAsync_returns_the_user_notification_rows()
    {
        var item = new UserNotifyItem { Id = Guid.NewGuid() };
        await SaveAsync(item);

        // Single holds only because the database starts empty and every other test's rows are
        // rolled back.
        Assert.Equal(item.Id, (await Get<IDapperUserNotificationRepository>().GetPagedAsync()).Single().Id);
    }
}
