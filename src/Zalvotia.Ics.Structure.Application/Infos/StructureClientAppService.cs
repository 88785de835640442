/*
 * Serves create, read, update, delete and list operations for StructureClient entities on top of
 * ABP's CrudAppService, with a permission policy guarding each operation. Paged list requests go
 * through CreateFilteredQueryAsync, which loads details. GetAllListAsync checks the same list
 * policy, then returns every matching client without paging or details.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Zalvotia.Ics.Structure.Infos.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Infos
{
    public class StructureClientAppService : CrudAppService<StructureClient, StructureClientDto, Guid, StructureClientGetListInput, CreateStructureClientDto, UpdateStructureClientDto>
    , IStructureClientAppService
    {
        private readonly IStructureClientRepository _repository;

        /// <summary>
        /// Reading one client and listing share this policy, while create, update and delete each
        /// need their own child permission.
        /// </summary>
        protected override string GetPolicyName { get; set; } = "Structure.StructureClient";

        protected override string GetListPolicyName { get; set; } = "Structure.StructureClient";

        protected override string CreatePolicyName { get; set; } = "Structure.StructureClient.Create";

        protected override string UpdatePolicyName { get; set; } = "Structure.StructureClient.Update";

        protected override string DeletePolicyName { get; set; } = "Structure.StructureClient.Delete";

        public StructureClientAppService(IStructureClientRepository repository)
         : base(repository)
        {
            _repository = repository;
        }

        protected override async Task<IQueryable<StructureClient>> CreateFilteredQueryAsync(StructureClientGetListInput input)
        {
            // Both filters combine with AND; for example, Filter "ab" with no InfoId returns
            // clients whose Code or Name contains "ab".
            return (await ReadOnlyRepository.WithDetailsAsync())
                    .WhereIf(input.InfoId.HasValue, x => x.InfoId == input.InfoId)
                    .WhereIf(!input.Filter.IsNullOrWhiteSpace(),
                        x => x.Code.Contains(input.Filter) || x.Name.Contains(input.Filter));
        }

        public virtual async Task<ListResultDto<StructureClientDto>> GetAllListAsync(Guid? infoId = default)
        {
            // The permission check runs before any query, so unauthorized callers never reach the
            // database.
            await CheckGetListPolicyAsync();
            var query = (await Repository.GetQueryableAsync())
                .WhereIf(infoId.HasValue, _ => _.InfoId == infoId);

            var entities = await _repository.AsyncExecuter.ToListAsync(query);

            return new ListResultDto<StructureClientDto>(
                await MapToGetListOutputDtosAsync(entities)
            );
        }

    }
}
