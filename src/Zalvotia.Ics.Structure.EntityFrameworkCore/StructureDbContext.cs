/*
 * EF Core context with one set per aggregate, eight in all, on a plain DbContext with no
 * OnModelCreating, so tables and keys follow EF conventions; its options come from the SQLite
 * registration in StructureEntityFrameworkCoreModule.
 */
using Microsoft.EntityFrameworkCore;
using Zalvotia.Ics.Structure.Infos;
using Zalvotia.Ics.Structure.Records;

namespace Zalvotia.Ics.Structure.EntityFrameworkCore;

public class StructureDbContext(DbContextOptions<StructureDbContext> options) : DbContext(options)
{
    public DbSet<StructureInfo> StructureInfos { get; set; }
    public DbSet<StructureClient> StructureClients { get; set; }
    public DbSet<StructureNode> StructureNodes { get; set; }
    public DbSet<StructureStrainClient> StructureStrainClients { get; set; }
    public DbSet<StructureRecord> StructureRecords { get; set; }
    public DbSet<StructureAlarmRecord> StructureAlarmRecords { get; set; }
    public DbSet<StructureStrainData> StructureStrainDatas { get; set; }
    public DbSet<StructureStrainAlarmRecord> StructureStrainAlarmRecords { get; set; }
}
