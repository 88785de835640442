// Stand-in for ABP's multi-tenancy.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public class CurrentTenant : ITransientDependency
{
    private static readonly AsyncLocal<Guid?> CurrentId = new();

    public IDisposable Change(Guid? id)
    {
        var parentId = CurrentId.Value;
        CurrentId.Value = id;
        return new ParentScope(parentId);
    }

    private sealed class ParentScope(Guid? parentId) : IDisposable
    {
        public void Dispose() => CurrentId.Value = parentId;
    }
}
