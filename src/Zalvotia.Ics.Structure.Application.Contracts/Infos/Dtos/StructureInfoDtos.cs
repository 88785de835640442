/*
 * Info shapes for output, a shared create-and-update input, and a paged list query whose fields
 * may all be left null; OrderNum is nullable there so an unset value differs from zero.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.Structure.Infos.Dtos;

public class StructureInfoDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public int OrderNum { get; set; }
    public string Description { get; set; }
}

public class CreateUpdateStructureInfoDto
{
    public string Name { get; set; }
    public int OrderNum { get; set; }
    public string Description { get; set; }
}

public class StructureInfoGetListInput : PagedResultRequestDto
{
    public string Name { get; set; }
    public int? OrderNum { get; set; }
    public string Description { get; set; }
}
