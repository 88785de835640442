/*
 * Client aggregate and its repository; the parent info is held only as InfoId, with no navigation
 * property.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Infos;

public class StructureClient : AggregateRoot<Guid>
{
    public Guid InfoId { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
}

public interface IStructureClientRepository : IRepository<StructureClient, Guid>;
