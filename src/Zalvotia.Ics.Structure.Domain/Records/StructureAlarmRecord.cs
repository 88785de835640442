/*
 * Alarm aggregate recording a time for a node, with a generic repository and no added queries.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Records;

public class StructureAlarmRecord : AggregateRoot<Guid>
{
    public Guid NodeId { get; set; }
    public DateTime RecordTime { get; set; }
}

public interface IStructureAlarmRecordRepository : IRepository<StructureAlarmRecord, Guid>;
