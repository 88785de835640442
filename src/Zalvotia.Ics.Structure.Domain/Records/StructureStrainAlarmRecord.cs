/*
 * Strain alarm aggregate whose K, Fo, B, To, BaseValue and AlarmValue are stored on the row itself
 * rather than read through ClientId, so later edits to the client leave a stored alarm unchanged.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Records;

public class StructureStrainAlarmRecord : AggregateRoot<Guid>
{
    public Guid ClientId { get; set; }
    public DateTime RecordTime { get; set; }
    public double E { get; set; }
    public double K { get; set; }
    public double Fi { get; set; }
    public double Fo { get; set; }
    public double B { get; set; }
    public double Ti { get; set; }
    public double To { get; set; }
    public double BaseValue { get; set; }
    public double Value { get; set; }
    public double AlarmValue { get; set; }
}

public interface IStructureStrainAlarmRecordRepository : IRepository<StructureStrainAlarmRecord, Guid>;
