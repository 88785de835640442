// Stand-in for ABP's MapExtraProperties.
using Volo.Abp.Domain.Entities;
using Volo.Abp.ObjectExtending;

namespace AutoMapper;

public static class AbpAutoMapperExtensibleDtoExtensions
{
    public static IMappingExpression<TSource, TDestination> MapExtraProperties<TSource, TDestination>(
        this IMappingExpression<TSource, TDestination> mappingExpression)
        where TSource : ExtensibleObject
        where TDestination : AggregateRoot<Guid> =>
        mappingExpression.AfterMap((source, destination) =>
        {
            // Copies every key; ABP copies only properties defined for both types.
            foreach (var property in source.ExtraProperties)
            {
                destination.ExtraProperties[property.Key] = property.Value;
            }
        });
}
