/*
 * Exposes create, read, update, delete and list operations for StructureInfo records through the
 * ABP CrudAppService base, guarded by a read permission and separate create, update and delete
 * permissions. Paged list requests go through CreateFilteredQueryAsync, which narrows the base
 * query by the optional input fields. GetAllListAsync returns every record unpaged under the same
 * list permission.
 */
using Zalvotia.Ics.Structure.Infos.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Infos;

public class StructureInfoAppService : CrudAppService<
        StructureInfo,
        StructureInfoDto,
        Guid,
        StructureInfoGetListInput,
        CreateUpdateStructureInfoDto>,
        IStructureInfoAppService
{
    /// <summary>
    /// Single and list reads share one permission name; each write operation has its own child
    /// permission.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "Structure.StructureInfo";
    protected override string GetListPolicyName { get; set; } = "Structure.StructureInfo";
    protected override string CreatePolicyName { get; set; } = "Structure.StructureInfo.Create";
    protected override string UpdatePolicyName { get; set; } = "Structure.StructureInfo.Update";
    protected override string DeletePolicyName { get; set; } = "Structure.StructureInfo.Delete";

    private readonly IStructureInfoRepository _repository;

    public StructureInfoAppService(IStructureInfoRepository repository)
        : base(repository)
    {
        _repository = repository;
    }

    protected override async Task<IQueryable<StructureInfo>> CreateFilteredQueryAsync(StructureInfoGetListInput input)
    {
        // Each filter is applied only when its input is set: Name matches by substring, OrderNum
        // and Description by equality, so an empty-string Description still filters.
        return (await base.CreateFilteredQueryAsync(input))
           .WhereIf(!input.Name.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Name))
           .WhereIf(input.OrderNum.HasValue, x => x.OrderNum == input.OrderNum)
           .WhereIf(input.Description != null, x => x.Description == input.Description);
    }

    public virtual async Task<ListResultDto<StructureInfoDto>> GetAllListAsync()
    {
        // Checked explicitly because this method is not one of the base CRUD entry points.
        await CheckGetListPolicyAsync();

        // No filter, sort or paging is applied, so every stored record is loaded.
        var res = await _repository.GetListAsync();
        return new ListResultDto<StructureInfoDto>(await MapToGetListOutputDtosAsync(res));
    }


}
