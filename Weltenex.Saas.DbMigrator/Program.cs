/*
 * Builds and initializes the ABP application of the EF Core module with configuration read from
 * the program's folder, runs the schema migrator inside a service scope that is disposed
 * afterwards, then shuts the application down.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Weltenex.Saas.Data;
using Weltenex.Saas.EntityFrameworkCore;

// Migrates the database of ConnectionStrings:Default in appsettings.json beside this program.
using var application = await AbpApplicationFactory.CreateAsync<SaasEntityFrameworkCoreModule>(options =>
{
    options.Configuration.BasePath = AppContext.BaseDirectory;
});
await application.InitializeAsync();

using (var scope = application.ServiceProvider.CreateScope())
{
    await scope.ServiceProvider.GetRequiredService<ISaasDbSchemaMigrator>().MigrateAsync();
}

await application.ShutdownAsync();
