/*
 * Shapes for node records with De, Dn and Du at a RecordTime: output, create input, paged and
 * unpaged list queries, and grouped results pairing a node or a strain client with its list of
 * points.
 */
using Volo.Abp.Application.Dtos;
using Volo.Abp.ObjectExtending;
using Zalvotia.Ics.Structure.Infos.Dtos;

namespace Zalvotia.Ics.Structure.Records.Dtos;

public class StructureRecordDto : EntityDto<Guid>
{
    public Guid NodeId { get; set; }
    public DateTime RecordTime { get; set; }
    public double De { get; set; }
    public double Dn { get; set; }
    public double Du { get; set; }
    public DateTime CreationTime { get; set; }
}

public class CreateStructureRecordDto
{
    public Guid NodeId { get; set; }
    public DateTime RecordTime { get; set; }
    public double De { get; set; }
    public double Dn { get; set; }
    public double Du { get; set; }
}

/// <summary>
/// Declares nothing beyond ExtensibleObject, so an update carries only extra properties, the kind
/// of source MapExtraProperties copies onto an aggregate's ExtraProperties.
/// </summary>
public class UpdateStructureRecordDto : ExtensibleObject;

public class StructureRecordGetListInput : PagedResultRequestDto
{
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}

public class StructureRecordGetAllListInput
{
    public Guid? NodeId { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}

/// <summary>
/// Unlike the other queries in this file, the InfoId and both time bounds are non-nullable, so
/// every request sends them.
/// </summary>
public class StructureRecordNodeDataGetListInput
{
    public Guid InfoId { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
}

/// <summary>
/// Names its values E, N and U, unlike the De, Dn and Du of StructureRecordDto.
/// </summary>
public class StructureRecordDataDto
{
    public DateTime RecordTime { get; set; }
    public double E { get; set; }
    public double N { get; set; }
    public double U { get; set; }
}

public class StructureRecordNodeDataDto
{
    public StructureNodeDto Node { get; set; }
    public List<StructureRecordDataDto> Data { get; set; }
}

public class StructureRecordStrainDataDto
{
    public StructureStrainClientDto Client { get; set; }
    public List<StructureStrainDataDto> Data { get; set; }
}
