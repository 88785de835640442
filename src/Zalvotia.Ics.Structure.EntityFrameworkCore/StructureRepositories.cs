/*
 * EF Core repositories, one per aggregate, all sharing the injected StructureDbContext and the
 * generic operations of EfCoreRepository; only the strain client and node record repositories add
 * their own queries.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Zalvotia.Ics.Structure.Infos;
using Zalvotia.Ics.Structure.Records;

namespace Zalvotia.Ics.Structure.EntityFrameworkCore;

public class StructureInfoRepository(StructureDbContext dbContext)
    : EfCoreRepository<StructureDbContext, StructureInfo, Guid>(dbContext), IStructureInfoRepository;

public class StructureClientRepository(StructureDbContext dbContext)
    : EfCoreRepository<StructureDbContext, StructureClient, Guid>(dbContext), IStructureClientRepository;

public class StructureNodeRepository(StructureDbContext dbContext)
    : EfCoreRepository<StructureDbContext, StructureNode, Guid>(dbContext), IStructureNodeRepository;

public class StructureStrainClientRepository(StructureDbContext dbContext)
    : EfCoreRepository<StructureDbContext, StructureStrainClient, Guid>(dbContext), IStructureStrainClientRepository
{
    /// <summary>
    /// An exact match on DeviceNo with no ordering: null when no row matches, and when several
    /// share the number, which one comes back is not defined.
    /// </summary>
    public Task<StructureStrainClient> GetAsync(string deviceNo) => DbSet.FirstOrDefaultAsync(x => x.DeviceNo == deviceNo);
}

/// <summary>
/// One class answers both the generic record contract and the ranged fast query.
/// </summary>
public class StructureRecordRepository(StructureDbContext dbContext)
    : EfCoreRepository<StructureDbContext, StructureRecord, Guid>(dbContext), IStructureRecordRepository, IStructureDataFastRepository
{
    /// <summary>
    /// Half-open range: start 00:00 and end 00:00 the next day cover exactly one day, so
    /// back-to-back windows never share a row; results are unordered, and an empty list means none
    /// matched.
    /// </summary>
    public Task<List<StructureRecord>> GetListAsync(Guid nodeId, DateTime startTime, DateTime endTime) =>
        DbSet.Where(x => x.NodeId == nodeId && x.RecordTime >= startTime && x.RecordTime < endTime).ToListAsync();
}

public class StructureAlarmRecordRepository(StructureDbContext dbContext)
    : EfCoreRepository<StructureDbContext, StructureAlarmRecord, Guid>(dbContext), IStructureAlarmRecordRepository;

public class StructureStrainDataRepository(StructureDbContext dbContext)
    : EfCoreRepository<StructureDbContext, StructureStrainData, Guid>(dbContext), IStructureStrainDataRepository;

public class StructureStrainAlarmRecordRepository(StructureDbContext dbContext)
    : EfCoreRepository<StructureDbContext, StructureStrainAlarmRecord, Guid>(dbContext), IStructureStrainAlarmRecordRepository;
