/*
 * Strain data shapes: a full output, a small create input, and a paged list query that narrows
 * only by an optional time window.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.Structure.Records.Dtos;

public class StructureStrainDataDto : EntityDto<Guid>
{
    public Guid ClientId { get; set; }
    public string DeviceNo { get; set; }
    public DateTime RecordTime { get; set; }
    public double K { get; set; }
    public double Fi { get; set; }
    public double Fo { get; set; }
    public double B { get; set; }
    public double Ti { get; set; }
    public double To { get; set; }
    public double E { get; set; }
    public double BaseValue { get; set; }
    public double Value { get; set; }
}

/// <summary>
/// Carries only DeviceNo, RecordTime, Fi and Ti, so ClientId and every other output value do not
/// come from the caller; IStructureStrainClientRepository.GetAsync(deviceNo) finds a strain client
/// by that number.
/// </summary>
public class CreateStructureStrainDataDto
{
    public string DeviceNo { get; set; }
    public DateTime RecordTime { get; set; }
    public double Fi { get; set; }
    public double Ti { get; set; }
}

public class StructureStrainDataGetListInput : PagedResultRequestDto
{
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}
