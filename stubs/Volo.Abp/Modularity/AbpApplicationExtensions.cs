// Stand-in for ABP's application start.
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using Volo.Abp.Application.Services;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Microsoft.Extensions.DependencyInjection;

public static class AbpApplicationExtensions
{
    public static IServiceCollection AddApplication<TStartupModule>(this IServiceCollection services)
        where TStartupModule : AbpModule
    {
        var modules = new List<AbpModule>();
        AddModule(typeof(TStartupModule), modules);
        // ABP registers each assembly just before its module's ConfigureServices, not all of them
        // first.
        var types = modules.Select(m => m.GetType().Assembly).Distinct().SelectMany(a => a.GetTypes())
            .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(ITransientDependency).IsAssignableFrom(t));
        foreach (var type in types)
        {
            // Registers every interface; ABP by default exposes only the class and interfaces
            // named after it, such as IFooService for FooService.
            foreach (var serviceType in type.GetInterfaces().Prepend(type))
            {
                services.AddTransient(serviceType, provider => CreateService(provider, type));
            }
        }

        var context = new ServiceConfigurationContext(services);
        foreach (var module in modules)
        {
            module.Services = services;
            module.ConfigureServices(context);
        }

        return services.AddSingleton(modules);
    }

    public static void InitializeApplication(this IApplicationBuilder app)
    {
        foreach (var module in app.ApplicationServices.GetRequiredService<List<AbpModule>>())
        {
            module.OnApplicationInitialization(app);
        }
    }

    private static void AddModule(Type moduleType, List<AbpModule> modules)
    {
        if (modules.Any(m => m.GetType() == moduleType))
        {
            return;
        }

        foreach (var dependency in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(a => a.DependedModuleTypes))
        {
            AddModule(dependency, modules);
        }

        modules.Add((AbpModule)Activator.CreateInstance(moduleType));
    }

    private static object CreateService(IServiceProvider provider, Type type)
    {
        var service = ActivatorUtilities.CreateInstance(provider, type);
        if (service is ApplicationService applicationService)
        {
            applicationService.LazyServiceProvider = new AbpLazyServiceProvider(provider);
        }

        return service;
    }
}
