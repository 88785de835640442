// Stand-in for ABP's multi-tenancy.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public interface ICurrentTenant
{
    Guid? Id { get; }

    IDisposable Change(Guid? id);
}

public class CurrentTenant : ICurrentTenant, ITransientDependency
{
    private static readonly AsyncLocal<Guid?> CurrentId = new();

    public Guid? Id => CurrentId.Value;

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
