/*
 * Contract for bringing the database schema up to date, used by DbMigrator and tests.
 */
using System.Threading.Tasks;

namespace Weltenex.Saas.Data;

public interface ISaasDbSchemaMigrator
{
    Task MigrateAsync();
}
