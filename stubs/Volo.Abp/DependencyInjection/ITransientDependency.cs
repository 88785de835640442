// Stand-in for ABP's dependency injection markers.
using Microsoft.Extensions.DependencyInjection;

namespace Volo.Abp.DependencyInjection;

public interface ITransientDependency;

public class AbpLazyServiceProvider(IServiceProvider serviceProvider) : IServiceProvider
{
    public object GetService(Type serviceType) => serviceProvider.GetService(serviceType);

    /// <summary>
    /// Unlike ABP's, this resolves anew on each call, without caching.
    /// </summary>
    public T LazyGetRequiredService<T>() => serviceProvider.GetRequiredService<T>();
}
