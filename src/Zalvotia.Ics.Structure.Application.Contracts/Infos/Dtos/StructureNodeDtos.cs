/*
 * Node shapes linked to a client by ClientId; the update input reuses the create input unchanged,
 * and the paged list query adds an optional ClientId and a Filter string.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.Structure.Infos.Dtos;

public class StructureNodeDto : EntityDto<Guid>
{
    public Guid ClientId { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}

public class CreateStructureNodeDto
{
    public Guid ClientId { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}

public class UpdateStructureNodeDto : CreateStructureNodeDto;

public class StructureNodeGetListInput : PagedResultRequestDto
{
    public Guid? ClientId { get; set; }
    public string Filter { get; set; }
}
