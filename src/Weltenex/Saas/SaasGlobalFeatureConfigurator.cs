namespace Weltenex.Saas;

/// <summary>
/// Enables the global features of the used modules; none is enabled yet.
/// </summary>
public static class SaasGlobalFeatureConfigurator
{
    public static void Configure()
    {
    }
}
