// Stand-in for ABP's AutoMapper integration, handing on to AutoMapper 14.
using System.Reflection;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.AutoMapper;

public class AbpAutoMapperModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddSingleton(provider =>
        {
            var options = provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
            var configuration = new MapperConfiguration(c => c.AddMaps(options.Assemblies));
            if (options.Validate)
            {
                configuration.AssertConfigurationIsValid();
            }

            return configuration.CreateMapper();
        });
    }
}

public class AbpAutoMapperOptions
{
    internal List<Assembly> Assemblies { get; } = [];

    internal bool Validate { get; private set; }

    public void AddMaps<TModule>(bool validate = false)
    {
        Assemblies.Add(typeof(TModule).Assembly);
        Validate |= validate;
    }
}

public class AutoMapperObjectMapper(IMapper mapper) : IObjectMapper
{
    public TDestination Map<TSource, TDestination>(TSource source) => mapper.Map<TSource, TDestination>(source);

    public TDestination Map<TSource, TDestination>(TSource source, TDestination destination) => mapper.Map(source, destination);
}

public static class AbpAutoMapperServiceCollectionExtensions
{
    /// <summary>
    /// This stub ignores TContext and registers a plain transient IObjectMapper, while ABP
    /// registers a mapper specific to that context type.
    /// </summary>
    public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services) =>
        services.AddTransient<IObjectMapper, AutoMapperObjectMapper>();
}
