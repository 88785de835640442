// Stand-in for ABP's auto API controllers and error answers, handing on to ASP.NET Core MVC.
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Mvc;

public class AbpAspNetCoreMvcModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddSingleton<IControllerActivator, ServiceBasedControllerActivator>();
        context.Services.AddControllers(options =>
        {
            options.Conventions.Add(new AppServiceConvention());
            options.Filters.Add(new AbpExceptionFilter());
        }).ConfigureApplicationPartManager(manager => manager.FeatureProviders.Add(new AppServiceControllerFeatureProvider()));
    }

    public override void OnApplicationInitialization(IApplicationBuilder app)
    {
        var partManager = app.ApplicationServices.GetRequiredService<ApplicationPartManager>();
        var options = app.ApplicationServices.GetRequiredService<IOptions<AbpAspNetCoreMvcOptions>>().Value;
        foreach (var assembly in options.ConventionalControllers.Assemblies)
        {
            partManager.ApplicationParts.Add(new AssemblyPart(assembly));
        }
    }
}

public class AbpAspNetCoreMvcOptions
{
    public ConventionalControllers ConventionalControllers { get; } = new();
}

public class ConventionalControllers
{
    internal List<Assembly> Assemblies { get; } = [];

    public void Create(Assembly assembly) => Assemblies.Add(assembly);
}

internal class AppServiceControllerFeatureProvider : ControllerFeatureProvider
{
    protected override bool IsController(TypeInfo typeInfo) =>
        typeof(IApplicationService).IsAssignableFrom(typeInfo) && typeInfo.IsPublic && !typeInfo.IsAbstract;
}

internal class AppServiceConvention : IApplicationModelConvention
{
    private static readonly string[] Verbs = ["Get", "Create", "Update", "Delete"];

    public void Apply(ApplicationModel application)
    {
        foreach (var controller in application.Controllers.Where(c => typeof(IApplicationService).IsAssignableFrom(c.ControllerType)))
        {
            var controllerName = KebabCase(Regex.Replace(controller.ControllerType.Name, "AppService$", ""));
            foreach (var action in controller.Actions)
            {
                var name = Regex.Replace(action.ActionMethod.Name, "Async$", "");
                var verb = Verbs.FirstOrDefault(name.StartsWith);
                // ABP also maps prefixes such as Remove to DELETE, Add or Insert to POST, and
                // Patch to PATCH; this stub knows only these four and sends everything else as
                // POST.
                var httpMethod = verb switch { "Get" => "GET", "Update" => "PUT", "Delete" => "DELETE", _ => "POST" };
                var segments = new[]
                {
                    "api/app", controllerName,
                    action.Parameters.Any(p => p.ParameterName == "id") ? "{id}" : "",
                    name == "GetList" ? "" : KebabCase(name[(verb?.Length ?? 0)..])
                };
                var selector = action.Selectors[0];
                selector.AttributeRouteModel = new AttributeRouteModel(new RouteAttribute(string.Join("/", segments.Where(s => s != ""))));
                selector.ActionConstraints.Add(new HttpMethodActionConstraint([httpMethod]));
                foreach (var parameter in action.Parameters.Where(p => httpMethod is "POST" or "PUT" && p.ParameterType.IsClass && p.ParameterType != typeof(string)))
                {
                    parameter.BindingInfo = new BindingInfo { BindingSource = BindingSource.Body };
                }
            }
        }
    }

    private static string KebabCase(string name) => Regex.Replace(name, "(?<!^)[A-Z]", "-$0").ToLowerInvariant();
}

internal class AbpExceptionFilter : IExceptionFilter
{
    public void OnException(ExceptionContext context)
    {
        // ABP turns every exception into an error answer, with 500 when no closer code applies;
        // here other exceptions stay unhandled.
        var statusCode = context.Exception switch { UserFriendlyException => 403, EntityNotFoundException => 404, _ => 0 };
        if (statusCode != 0)
        {
            context.Result = new ObjectResult(new { error = new { message = context.Exception.Message } }) { StatusCode = statusCode };
        }
    }
}
