/*
 * Output, create and update shapes for a strain alarm, each holding the full set of values, so an
 * alarm can be read without loading its client.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.Structure.Records.Dtos;

public class StructureStrainAlarmRecordDto : EntityDto<Guid>
{
    public Guid ClientId { get; set; }
    public DateTime RecordTime { get; set; }
    public double E { get; set; }
    public double K { get; set; }
    public double Fi { get; set; }
    public double Fo { get; set; }
    public double B { get; set; }
    public double Ti { get; set; }
    public double To { get; set; }
    public double BaseValue { get; set; }
    public double Value { get; set; }
    public double AlarmValue { get; set; }
}

public class CreateStructureStrainAlarmRecordDto
{
    public Guid ClientId { get; set; }
    public DateTime RecordTime { get; set; }
    public double E { get; set; }
    public double K { get; set; }
    public double Fi { get; set; }
    public double Fo { get; set; }
    public double B { get; set; }
    public double Ti { get; set; }
    public double To { get; set; }
    public double BaseValue { get; set; }
    public double Value { get; set; }
    public double AlarmValue { get; set; }
}

/// <summary>
/// Inherits every create field, so the update shape also carries ClientId and RecordTime.
/// </summary>
public class UpdateStructureStrainAlarmRecordDto : CreateStructureStrainAlarmRecordDto;

/// <summary>
/// All three filters are nullable, and there is no text filter.
/// </summary>
public class StructureStrainAlarmRecordGetListInput : PagedResultRequestDto
{
    public Guid? ClientId { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}
