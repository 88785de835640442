/*
 * Client shapes keyed to an info record by InfoId; the update input reuses the create input as is,
 * and the paged list query adds an optional InfoId and a Filter string.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.Structure.Infos.Dtos;

public class StructureClientDto : EntityDto<Guid>
{
    public Guid InfoId { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}

public class CreateStructureClientDto
{
    public Guid InfoId { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}

public class UpdateStructureClientDto : CreateStructureClientDto;

public class StructureClientGetListInput : PagedResultRequestDto
{
    public Guid? InfoId { get; set; }
    public string Filter { get; set; }
}
