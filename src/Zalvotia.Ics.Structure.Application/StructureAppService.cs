/*
 * Base for this module's services, pointing localization at StructureResource and object mapping
 * at this module's context.
 */
using Zalvotia.Ics.Structure.Localization;
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.Structure;

public abstract class StructureAppService : ApplicationService
{
    protected StructureAppService()
    {
        LocalizationResource = typeof(StructureResource);
        ObjectMapperContext = typeof(StructureApplicationModule);
    }
}
