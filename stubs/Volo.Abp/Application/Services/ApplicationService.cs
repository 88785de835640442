// Stand-in for ABP's ApplicationService. Its policy check is a plain stand-in: no sign-in or permission grants, every caller passes.
using Volo.Abp.DependencyInjection;
using Volo.Abp.Linq;
using Volo.Abp.MultiTenancy;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.Application.Services;

public interface IApplicationService : ITransientDependency;

public abstract class ApplicationService : IApplicationService
{
    public AbpLazyServiceProvider LazyServiceProvider { get; set; }

    protected Type LocalizationResource { get; set; }

    protected Type ObjectMapperContext { get; set; }

    protected IObjectMapper ObjectMapper => LazyServiceProvider.LazyGetRequiredService<IObjectMapper>();

    protected CurrentTenant CurrentTenant => LazyServiceProvider.LazyGetRequiredService<CurrentTenant>();

    protected AsyncQueryableExecuter AsyncExecuter { get; } = new();

    /// <summary>
    /// Always passes, unlike ABP, which checks the permission.
    /// </summary>
    protected Task CheckPolicyAsync(string policyName) => Task.CompletedTask;
}
