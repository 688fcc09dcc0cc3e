namespace Weltenex.Saas;

/// <summary>
/// Adds extension properties to the used modules' objects; their EF Core columns are mapped in
/// SaasEfCoreEntityExtensionMappings.
/// </summary>
public static class SaasModuleExtensionConfigurator
{
    public static void Configure()
    {
    }
}
