/*
 * Empty ABP module that declares no dependencies and configures no services.
 */
using Volo.Abp.Modularity;

namespace Weltenex.Saas;

public class SaasDomainModule : AbpModule
{
}
