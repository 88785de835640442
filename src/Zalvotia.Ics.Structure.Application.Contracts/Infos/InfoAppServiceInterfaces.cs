/*
 * Four application-service contracts that declare no methods and only tie each service to
 * IApplicationService.
 */
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.Structure.Infos;

public interface IStructureClientAppService : IApplicationService;

public interface IStructureInfoAppService : IApplicationService;

public interface IStructureNodeAppService : IApplicationService;

public interface IStructureStrainClientAppService : IApplicationService;
