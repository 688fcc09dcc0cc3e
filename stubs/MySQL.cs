// Stand-in for Volo.Abp.EntityFrameworkCore.MySQL (not served): every AbpDbContext on MySQL via
// Pomelo, at the server version that SaasDbContextFactory uses for tooling.
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.EntityFrameworkCore.MySQL;

public class AbpEntityFrameworkCoreMySQLModule : AbpModule
{
}

public static class AbpDbContextOptionsMySQLExtensions
{
    public static void UseMySQL(this AbpDbContextOptions options)
    {
        options.ConfigureAction = (builder, connectionString) =>
            builder.UseMySql(connectionString, MySqlServerVersion.LatestSupportedServerVersion);
    }
}
