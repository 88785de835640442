/*
 * Node aggregate holding both ClientId and a Client navigation, which EF Core by convention pairs
 * as one foreign key; Client stays null unless loaded.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Infos;

public class StructureNode : AggregateRoot<Guid>
{
    public Guid ClientId { get; set; }
    public StructureClient Client { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}

public interface IStructureNodeRepository : IRepository<StructureNode, Guid>;
