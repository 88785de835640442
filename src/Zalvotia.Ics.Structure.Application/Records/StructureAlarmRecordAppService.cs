/*
 * Serves read-only alarm record lookups. The ABP base class supplies the get-by-id and paged list
 * endpoints, which check permissions. The list query is narrowed here by node and time window
 * before the base class applies paging and sorting.
 */
using Zalvotia.Ics.Structure.Records.Dtos;

namespace Zalvotia.Ics.Structure.Records;

using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

public class StructureAlarmRecordAppService : ReadOnlyAppService<
    StructureAlarmRecord, //The StructureAlarmRecord entity
    StructureAlarmRecordDto, //Used to show alarm records
    Guid, //Primary key of the structureAlarmRecord entity
    StructureAlarmRecordGetListInput> //Used for paging/sorting
    , IStructureAlarmRecordAppService
{
    /// <summary>
    /// Getting one record and listing records both use the same permission name.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "Structure.StructureAlarmRecord";
    protected override string GetListPolicyName { get; set; } = "Structure.StructureAlarmRecord";
    private readonly IStructureAlarmRecordRepository _repository;

    public StructureAlarmRecordAppService(IStructureAlarmRecordRepository repository)
        : base(repository)
    {
        _repository = repository;
    }

    /// <summary>
    /// Each filter is skipped when its input is null. The time window is half-open, so StartTime
    /// 08:00 and EndTime 09:00 keep a record at 08:00 but drop one at 09:00.
    /// </summary>
    protected override async Task<IQueryable<StructureAlarmRecord>> CreateFilteredQueryAsync(
        StructureAlarmRecordGetListInput input)
    {
        return (await Repository.WithDetailsAsync())
            .WhereIf(input.NodeId.HasValue,
                x => x.NodeId == input.NodeId)
            .WhereIf(input.StartTime.HasValue,
                x => x.RecordTime >= input.StartTime)
            .WhereIf(input.EndTime.HasValue,
                x => x.RecordTime < input.EndTime);
    }
}
