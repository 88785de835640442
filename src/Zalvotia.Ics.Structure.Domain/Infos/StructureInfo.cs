/*
 * Info aggregate and its repository, using only the generic operations, with no added queries.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Infos;

public class StructureInfo : AggregateRoot<Guid>
{
    public string Name { get; set; }
    public int OrderNum { get; set; }
    public string Description { get; set; }
}

public interface IStructureInfoRepository : IRepository<StructureInfo, Guid>;
