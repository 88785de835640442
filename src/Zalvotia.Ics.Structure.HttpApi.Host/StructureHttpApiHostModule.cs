/*
 * Root module of the HTTP host: it pulls in the application, EF Core and MVC modules and exposes
 * the application services as routed controllers.
 */
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Modularity;
using Zalvotia.Ics.Structure.EntityFrameworkCore;

namespace Zalvotia.Ics.Structure;

[DependsOn(
    typeof(StructureApplicationModule),
    typeof(StructureEntityFrameworkCoreModule),
    typeof(AbpAspNetCoreMvcModule))]
public class StructureHttpApiHostModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpAspNetCoreMvcOptions>(options => options.ConventionalControllers.Create(typeof(StructureApplicationModule).Assembly));
    }

    public override void OnApplicationInitialization(IApplicationBuilder app)
    {
        // UseRouting has to come before UseEndpoints so that endpoint matching runs before
        // execution.
        app.UseRouting();
        app.UseEndpoints(endpoints => endpoints.MapControllers());
    }
}
