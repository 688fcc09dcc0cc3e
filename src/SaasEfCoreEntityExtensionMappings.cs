using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Threading;
using Volo.Abp.DependencyInjection;
using Volo.Abp.ObjectExtending;
using Volo.Abp.TenantManagement;

namespace Weltenex.Saas.EntityFrameworkCore;

public static class SaasEfCoreEntityExtensionMappings
{
    private static readonly OneTimeRunner OneTimeRunner = new OneTimeRunner();

    /// <summary>
    /// Both configurators are called on every invocation; only the mapping below is guarded to run
    /// once per process.
    /// </summary>
    public static void Configure()
    {
        SaasGlobalFeatureConfigurator.Configure();
        SaasModuleExtensionConfigurator.Configure();

        // OneTimeRunner lets this be called from the design-time factory and from
        // PreConfigureServices without mapping the property twice.
        OneTimeRunner.Run(() =>
        {
            /* You can configure extension properties for the
             * entities defined in the used modules.
             *
             * If you are using EF Core, you need to run the EF Core migration
             * commands for the first time you are mapping a new property to
             * an existing entity.
             */

            ObjectExtensionManager.Instance
                .MapEfCoreProperty<Tenant, string>("TenancyName", (entityBuilder, propertyBuilder) =>
                {
                    // Maps Tenant.TenancyName to a column of at most 255 characters.
                    propertyBuilder.HasMaxLength(255);
                });


        });
    }
}
