// Stand-in for ABP's multi-tenancy: nothing here reads the current tenant, so a change of tenant is an empty scope.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public class CurrentTenant : ITransientDependency
{
    public IDisposable Change(Guid? id) => new TenantScope();

    private sealed class TenantScope : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
