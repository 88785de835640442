/*
 * Strain client aggregate, multi-tenant, looked up by device number as well as by Id.
 */
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.MultiTenancy;

namespace Zalvotia.Ics.Structure.Infos;

public class StructureStrainClient : AggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// Null marks a host-side row in ABP's multi-tenancy.
    /// </summary>
    public Guid? TenantId { get; set; }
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

public interface IStructureStrainClientRepository : IRepository<StructureStrainClient, Guid>
{
    /// <summary>
    /// The EF Core implementation gives null when no row has this DeviceNo, and an unordered first
    /// match when several do.
    /// </summary>
    Task<StructureStrainClient> GetAsync(string deviceNo);
}
