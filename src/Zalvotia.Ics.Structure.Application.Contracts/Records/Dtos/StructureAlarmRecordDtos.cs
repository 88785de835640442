/*
 * Alarm record shapes tying a time to a node; create and update share one input, and the paged
 * list query can narrow by node and by time.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.Structure.Records.Dtos;

public class StructureAlarmRecordDto : EntityDto<Guid>
{
    public Guid NodeId { get; set; }
    public DateTime RecordTime { get; set; }
}

public class CreateUpdateStructureAlarmRecordDto
{
    public Guid NodeId { get; set; }
    public DateTime RecordTime { get; set; }
}

public class StructureAlarmRecordGetListInput : PagedResultRequestDto
{
    public Guid? NodeId { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}
