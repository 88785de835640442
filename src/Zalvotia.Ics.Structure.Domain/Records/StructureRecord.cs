/*
 * Node record aggregate with two repository contracts: the generic one and a ranged query by node.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Records;

public class StructureRecord : AggregateRoot<Guid>
{
    public Guid NodeId { get; set; }
    public DateTime RecordTime { get; set; }
    public double De { get; set; }
    public double Dn { get; set; }
    public double Du { get; set; }
    public DateTime CreationTime { get; set; }
}

public interface IStructureRecordRepository : IRepository<StructureRecord, Guid>;

/// <summary>
/// StructureRecordRepository implements this too, with startTime inclusive and endTime exclusive.
/// </summary>
public interface IStructureDataFastRepository
{
    Task<List<StructureRecord>> GetListAsync(Guid nodeId, DateTime startTime, DateTime endTime);
}
