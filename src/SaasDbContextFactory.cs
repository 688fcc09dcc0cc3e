using System.IO;
using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace Weltenex.Saas.EntityFrameworkCore;

/* This class is needed for EF Core console commands
 * (like Add-Migration and Update-Database commands) */
public class SaasDbContextFactory : IDesignTimeDbContextFactory<SaasDbContext>
{
    /// <summary>
    /// Used only by EF Core design-time tooling; builds the context without the ABP module system.
    /// </summary>
    public SaasDbContext CreateDbContext(string[] args)
    {
        // Extension properties such as TenancyName must be mapped before the model is built, or
        // migrations would leave out their columns.
        SaasEfCoreEntityExtensionMappings.Configure();

        var configuration = BuildConfiguration();

        var builder = new DbContextOptionsBuilder<SaasDbContext>()
            .UseMySql(configuration.GetConnectionString("Default"), MySqlServerVersion.LatestSupportedServerVersion);

        return new SaasDbContext(builder.Options);
    }

    private static IConfigurationRoot BuildConfiguration()
    {
        // Resolved against the working directory, so tooling must run from a folder beside
        // Weltenex.Saas.DbMigrator; the file is required and loading throws if it is absent.
        var builder = new ConfigurationBuilder()
            .SetBasePath(Path.Combine(Directory.GetCurrentDirectory(), "../Weltenex.Saas.DbMigrator/"))
            .AddJsonFile("appsettings.json", optional: false);

        return builder.Build();
    }
}
