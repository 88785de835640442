/*
 * Declares the module's dependencies and sets up AutoMapper for it.
 */
using Zalvotia.Ics.MessageCenter;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AutoMapper;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Structure;

[DependsOn(
    typeof(StructureDomainModule),
    typeof(StructureApplicationContractsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule))]
[DependsOn(typeof(MessageCenterDomainSharedModule))]
public class StructureApplicationModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Registers a mapper for this module's context, the one StructureAppService selects.
        // AddMaps scans the assembly for profiles, and passing true validates them at startup.
        context.Services.AddAutoMapperObjectMapper<StructureApplicationModule>();
        Configure<AbpAutoMapperOptions>(options => { options.AddMaps<StructureApplicationModule>(true); });
    }
}
