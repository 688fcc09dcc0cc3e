#pragma warning disable 1591

namespace Weltenex.Saas.Migrations
{
    /// <summary>
    /// Initial
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(global::Weltenex.Saas.EntityFrameworkCore.SaasDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20230802031937_Initial")]
    public partial class Initial : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
