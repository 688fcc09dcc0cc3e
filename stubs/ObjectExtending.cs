// Stand-in for Volo.Abp.ObjectExtending (not served): keeps the EF Core mappings of extension
// properties, which AbpDbContext applies as shadow properties when it builds its model.
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Volo.Abp.ObjectExtending;

namespace Volo.Abp.ObjectExtending
{
    public class ObjectExtensionManager
    {
        public static ObjectExtensionManager Instance { get; } = new();

        public List<Action<ModelBuilder>> EfCoreMappings { get; } = new();

        /// <summary>
        /// In this stub the method only queues the model mapping; ABP's MapEfCoreProperty also adds
        /// the property to the entity's object extension info.
        /// </summary>
        public ObjectExtensionManager MapEfCoreProperty<TEntity, TProperty>(
            string propertyName,
            Action<EntityTypeBuilder, PropertyBuilder> entityTypeAndPropertyBuildAction)
        {
            EfCoreMappings.Add(builder =>
            {
                if (builder.Model.FindEntityType(typeof(TEntity)) != null)
                {
                    var entityTypeBuilder = builder.Entity(typeof(TEntity));
                    entityTypeAndPropertyBuildAction(entityTypeBuilder, entityTypeBuilder.Property(typeof(TProperty), propertyName));
                }
            });
            return this;
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public static class AbpModelBuilderExtensions
    {
        public static void ConfigureObjectExtensions(this ModelBuilder builder)
        {
            ObjectExtensionManager.Instance.EfCoreMappings.ForEach(mapping => mapping(builder));
        }
    }
}
