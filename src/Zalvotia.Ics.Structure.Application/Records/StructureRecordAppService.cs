/*
 * Serves structure records to clients. The inherited read-only get and paged list go through
 * CreateFilteredQueryAsync, while the added methods return unpaged lists filtered by node and
 * time. The node and strain methods start from an info id, load its nodes or strain clients, then
 * query measurements for each one in turn and pair the results with their mapped owner. Every time
 * filter here includes the start and excludes the end, so consecutive windows never share a
 * record.
 */
namespace Zalvotia.Ics.Structure.Records
{
    using Zalvotia.Ics.Structure.Infos;
    using Zalvotia.Ics.Structure.Infos.Dtos;
    using Zalvotia.Ics.Structure.Records.Dtos;

    using Microsoft.Extensions.DependencyInjection;

    using Volo.Abp.Application.Dtos;
    using Volo.Abp.Application.Services;

    public class StructureRecordAppService : ReadOnlyAppService<StructureRecord, StructureRecordDto, Guid, StructureRecordGetListInput>, 
        IStructureRecordAppService
    {
        /// <summary>
        /// These repositories are resolved through the lazy provider on access rather than
        /// injected, so the constructor needs only the record repository, and a method that never
        /// touches them never resolves them.
        /// </summary>
        protected IStructureNodeRepository NodeRepository => LazyServiceProvider.GetRequiredService<IStructureNodeRepository>();
        protected IStructureDataFastRepository DataRepository => LazyServiceProvider.GetRequiredService<IStructureDataFastRepository>();
        protected IStructureStrainClientRepository StrainClientRepository => LazyServiceProvider.GetRequiredService<IStructureStrainClientRepository>();
        protected IStructureStrainDataRepository StrainDataRepository => LazyServiceProvider.GetRequiredService<IStructureStrainDataRepository>();


        public StructureRecordAppService(IStructureRecordRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// The inherited paged list builds on this query. WithDetailsAsync brings in the record's
        /// configured related data. Each bound applies only when it is given, so an input with
        /// neither returns every record. A window from StartTime 00:00 to EndTime 00:00 the next
        /// day covers exactly one day.
        /// </summary>
        protected override async Task<IQueryable<StructureRecord>> CreateFilteredQueryAsync(StructureRecordGetListInput input)
        {
            return (await Repository.WithDetailsAsync())
                .WhereIf(input.StartTime.HasValue, x => x.RecordTime >= input.StartTime)
                .WhereIf(input.EndTime.HasValue, x => x.RecordTime < input.EndTime);
        }

        /// <summary>
        /// Unlike the paged list, this also filters on node and returns all matches at once,
        /// without details, paging or ordering.
        /// </summary>
        public virtual async Task<ListResultDto<StructureRecordDto>> GetAllListAsync(StructureRecordGetAllListInput input)
        {
            var queryable = (await Repository.GetQueryableAsync())
                .WhereIf(input.NodeId.HasValue, _ => _.NodeId == input.NodeId)
                .WhereIf(input.StartTime.HasValue, _ => _.RecordTime >= input.StartTime)
                .WhereIf(input.EndTime.HasValue, _ => _.RecordTime < input.EndTime);

            var structureRecords = await AsyncExecuter.ToListAsync(queryable);

            return new ListResultDto<StructureRecordDto>(ObjectMapper.Map<List<StructureRecord>, List<StructureRecordDto>>(structureRecords));
        }

        public virtual async Task<ListResultDto<StructureRecordDataDto>> GetDataListAsync(StructureRecordGetAllListInput input)
        {
            // The projection runs inside the query, so only RecordTime is read, and the E, N and U
            // values of each returned item are left unset.
            var queryable = (await Repository.GetQueryableAsync())
                .WhereIf(input.NodeId.HasValue, _ => _.NodeId == input.NodeId)
                .WhereIf(input.StartTime.HasValue, _ => _.RecordTime >= input.StartTime)
                .WhereIf(input.EndTime.HasValue, _ => _.RecordTime < input.EndTime)
                .Select(item => new StructureRecordDataDto()
                {
                    RecordTime = item.RecordTime,
                });

            return new ListResultDto<StructureRecordDataDto>(await AsyncExecuter.ToListAsync(queryable));
        }

        public virtual async Task<ListResultDto<StructureRecordNodeDataDto>> GetNodeDataListAsync(StructureRecordNodeDataGetListInput input)
        {
            // Nodes are matched through their client's info id, so an info with no nodes yields an
            // empty list.
            var infoNodes = await NodeRepository.GetListAsync(x => x.Client.InfoId == input.InfoId);
            var dtos = new List<StructureRecordNodeDataDto>();
            foreach (var node in infoNodes)
            {
                // One data query is awaited per node, in order, so the time taken grows with the
                // node count. A node with no data in the window still gets an entry with an empty
                // Data list.
                var datas = await DataRepository.GetListAsync(node.Id, input.StartTime, input.EndTime);
                // The data's De, Dn and Du values become the DTO's E, N and U.
                var structureRecordNodeData = new StructureRecordNodeDataDto()
                {
                    Node = ObjectMapper.Map<StructureNode, StructureNodeDto>(node),
                    Data = datas.Select(item => new StructureRecordDataDto()
                    {
                        RecordTime = item.RecordTime,
                        E = item.De,
                        N = item.Dn,
                        U = item.Du
                    }).ToList()
                };
                dtos.Add(structureRecordNodeData);
            }

            return new ListResultDto<StructureRecordNodeDataDto>(dtos);
        }

        public virtual async Task<ListResultDto<StructureRecordNodeDataDto>> GetGnssDataAsync(StructureRecordNodeDataGetListInput input)
        {
            // Builds the same result as GetNodeDataListAsync from the same node and data queries.
            var infoNodes = await NodeRepository.GetListAsync(x => x.Client.InfoId == input.InfoId);
            var dtos = new List<StructureRecordNodeDataDto>();
            foreach (var node in infoNodes)
            {
                var datas = await DataRepository.GetListAsync(node.Id, input.StartTime, input.EndTime);
                var structureRecordNodeData = new StructureRecordNodeDataDto()
                {
                    Node = ObjectMapper.Map<StructureNode, StructureNodeDto>(node),
                    Data = datas.Select(item => new StructureRecordDataDto()
                    {
                        RecordTime = item.RecordTime,
                        E = item.De,
                        N = item.Dn,
                        U = item.Du
                    }).ToList()
                };
                dtos.Add(structureRecordNodeData);
            }

            return new ListResultDto<StructureRecordNodeDataDto>(dtos);
        }

        public virtual async Task<ListResultDto<StructureRecordStrainDataDto>> GetStrainDataAsync(StructureRecordNodeDataGetListInput input)
        {
            // Strain clients are tied to the info directly, not through a client navigation as
            // nodes are.
            var strainClients = await StrainClientRepository.GetListAsync(x => x.InfoId == input.InfoId);
            var dtos = new List<StructureRecordStrainDataDto>();
            foreach (var client in strainClients)
            {
                // Strain data is linked to its client by DeviceNo and filtered in this expression,
                // where both time bounds are always part of the condition.
                var datas = await StrainDataRepository.GetListAsync(_ => _.DeviceNo == client.DeviceNo && _.RecordTime >= input.StartTime && _.RecordTime < input.EndTime);
                var structureRecordStrainData = new StructureRecordStrainDataDto()
                {
                    Client = ObjectMapper.Map<StructureStrainClient, StructureStrainClientDto>(client),
                    Data = ObjectMapper.Map<List<StructureStrainData>, List<StructureStrainDataDto>>(datas)
                };
                dtos.Add(structureRecordStrainData);
            }

            return new ListResultDto<StructureRecordStrainDataDto>(dtos);
        }
    }
}
