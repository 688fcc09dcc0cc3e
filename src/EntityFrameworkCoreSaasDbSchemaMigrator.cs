using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Weltenex.Saas.Data;
using System;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;

namespace Weltenex.Saas.EntityFrameworkCore;

/// <summary>
/// Runs EF Core migrations for SaasDbContext; registered as transient so each resolution uses the
/// caller's scope.
/// </summary>
public class EntityFrameworkCoreSaasDbSchemaMigrator
    : ISaasDbSchemaMigrator, ITransientDependency
{
    private readonly IServiceProvider _serviceProvider;

    public EntityFrameworkCoreSaasDbSchemaMigrator(
        IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public async Task MigrateAsync()
    {
        /* We intentionally resolving the SaasDbContext
         * from IServiceProvider (instead of directly injecting it)
         * to properly get the connection string of the current tenant in the
         * current scope.
         */

        await _serviceProvider
            .GetRequiredService<SaasDbContext>()
            .Database
            .MigrateAsync();
    }
}
