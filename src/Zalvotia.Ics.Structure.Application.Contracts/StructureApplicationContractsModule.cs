/*
 * A module with no setup whose only content is a dependency on the shared domain module.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.Structure;

[DependsOn(typeof(StructureDomainSharedModule))]
public class StructureApplicationContractsModule : AbpModule;
