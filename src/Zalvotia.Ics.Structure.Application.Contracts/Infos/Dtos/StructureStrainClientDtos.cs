/*
 * Output, create input and an identical update input for a strain client, all carrying the same
 * fields apart from the output's Id; the entity's TenantId appears in none of them.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.Structure.Infos.Dtos;

public class StructureStrainClientDto : EntityDto<Guid>
{
    public Guid InfoId { get; set; }
    public string Name { get; set; }
    public string DeviceNo { get; set; }
    public double K { get; set; }
    public double Fo { get; set; }
    public double B { get; set; }
    public double To { get; set; }
    public double BaseValue { get; set; }
    public double AlarmValue { get; set; }
    public int AlarmTime { get; set; }
}

public class CreateStructureStrainClientDto
{
    public Guid InfoId { get; set; }
    public string Name { get; set; }
    public string DeviceNo { get; set; }
    public double K { get; set; }
    public double Fo { get; set; }
    public double B { get; set; }
    public double To { get; set; }
    public double BaseValue { get; set; }
    public double AlarmValue { get; set; }
    public int AlarmTime { get; set; }
}

public class UpdateStructureStrainClientDto : CreateStructureStrainClientDto;

/// <summary>
/// Unlike the client and node list queries, this one takes no parent id to narrow by, only a Filter
/// string on top of paging.
/// </summary>
public class StructureStrainClientGetListInput : PagedResultRequestDto
{
    public string Filter { get; set; }
}
