/*
 * Four record service contracts with no methods of their own, each only an IApplicationService.
 */
using Volo.Abp.Application.Services;

namespace Zalvotia.Ics.Structure.Records;

public interface IStructureAlarmRecordAppService : IApplicationService;

public interface IStructureRecordAppService : IApplicationService;

public interface IStructureStrainAlarmRecordAppService : IApplicationService;

public interface IStructureStrainDataAppService : IApplicationService;
