// Stand-in for Volo.Abp.EntityFrameworkCore (not served): AbpDbContext, its registration with the
// connection string that ConnectionStringName names, and the provider that hands the scope's context on.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace Volo.Abp.EntityFrameworkCore;

public interface IEfCoreDbContext
{
    DatabaseFacade Database { get; }
}

public interface IDbContextProvider<TDbContext>
{
    Task<TDbContext> GetDbContextAsync();
}

// The replaced interface is one of the context's own, which AddAbpDbContext resolves to the context.
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class ReplaceDbContextAttribute : Attribute
{
    /// <summary>
    /// The argument is ignored in this stub, unlike ABP, which keeps the replaced context types for
    /// registration.
    /// </summary>
    public ReplaceDbContextAttribute(Type dbContextType)
    {
    }
}

public abstract class AbpDbContext<TDbContext> : DbContext, IEfCoreDbContext
    where TDbContext : DbContext
{
    protected AbpDbContext(DbContextOptions<TDbContext> options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        modelBuilder.ConfigureObjectExtensions();
    }
}

public class AbpDbContextOptions
{
    // Set by UseMySQL(): configures a context's options with its connection string.
    public Action<DbContextOptionsBuilder, string> ConfigureAction { get; set; }
}

// Default repositories are not part of this stand-in: nothing here resolves one.
public class AbpDbContextRegistrationOptions
{
    public AbpDbContextRegistrationOptions AddDefaultRepositories(bool includeAllEntities = false)
    {
        return this;
    }
}

public class DbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
{
    private readonly IServiceProvider _serviceProvider;

    public DbContextProvider(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public Task<TDbContext> GetDbContextAsync()
    {
        // Resolves the context straight from the service provider, so it also works outside a unit
        // of work, unlike ABP's provider, which takes the context from the current unit of work
        // and throws when there is none.
        return Task.FromResult(_serviceProvider.GetRequiredService<TDbContext>());
    }
}

public static class AbpEfCoreServiceCollectionExtensions
{
    public static IServiceCollection AddAbpDbContext<TDbContext>(
        this IServiceCollection services,
        Action<AbpDbContextRegistrationOptions> optionsBuilder = null)
        where TDbContext : AbpDbContext<TDbContext>
    {
        optionsBuilder?.Invoke(new AbpDbContextRegistrationOptions());

        var connectionStringName = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>()?.Name ?? "Default";
        services.AddDbContext<TDbContext>((serviceProvider, builder) =>
            serviceProvider.GetRequiredService<IOptions<AbpDbContextOptions>>().Value.ConfigureAction(
                builder,
                serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString(connectionStringName)));

        foreach (var contextType in typeof(TDbContext).GetInterfaces().Where(typeof(IEfCoreDbContext).IsAssignableFrom))
        {
            services.Replace(ServiceDescriptor.Scoped(contextType, serviceProvider => serviceProvider.GetRequiredService<TDbContext>()));
        }

        services.TryAddTransient(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
        return services;
    }
}
