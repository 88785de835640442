/*
 * Registers the context for SQLite and, at startup, creates the database if it does not exist yet.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Structure.EntityFrameworkCore;

[DependsOn(typeof(StructureDomainModule))]
public class StructureEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddDbContext<StructureDbContext>((provider, options) =>
            options.UseSqlite(provider.GetRequiredService<IConfiguration>().GetConnectionString("Default")));
    }

    public override void OnApplicationInitialization(IApplicationBuilder app)
    {
        // The context is registered scoped, so a short scope resolves it and disposes it
        // afterward.
        using var scope = app.ApplicationServices.CreateScope();
        // An existing database is left as it is, even if the model has changed.
        scope.ServiceProvider.GetRequiredService<StructureDbContext>().Database.EnsureCreated();
    }
}
