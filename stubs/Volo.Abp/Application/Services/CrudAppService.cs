// Stand-in for ABP's ReadOnlyAppService and CrudAppService.
using Volo.Abp.Application.Dtos;
using Volo.Abp.Domain.Repositories;

namespace Volo.Abp.Application.Services;

public abstract class ReadOnlyAppService<TEntity, TEntityDto, TKey, TGetListInput>(IRepository<TEntity, TKey> repository)
    : ApplicationService
    where TGetListInput : PagedResultRequestDto
{
    protected IRepository<TEntity, TKey> Repository { get; } = repository;

    protected IRepository<TEntity, TKey> ReadOnlyRepository => Repository;

    protected virtual string GetPolicyName { get; set; }

    protected virtual string GetListPolicyName { get; set; }

    public virtual async Task<TEntityDto> GetAsync(TKey id)
    {
        await CheckPolicyAsync(GetPolicyName);
        return ObjectMapper.Map<TEntity, TEntityDto>(await Repository.GetAsync(id));
    }

    public virtual async Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input)
    {
        await CheckGetListPolicyAsync();
        var query = await CreateFilteredQueryAsync(input);
        var totalCount = await AsyncExecuter.CountAsync(query);
        // ABP sorts the query before paging; this stub pages it unsorted.
        var entities = await AsyncExecuter.ToListAsync(query.Skip(input.SkipCount).Take(input.MaxResultCount));
        return new PagedResultDto<TEntityDto>(totalCount, await MapToGetListOutputDtosAsync(entities));
    }

    protected virtual Task<IQueryable<TEntity>> CreateFilteredQueryAsync(TGetListInput input) => Repository.GetQueryableAsync();

    protected virtual Task<List<TEntityDto>> MapToGetListOutputDtosAsync(List<TEntity> entities) =>
        Task.FromResult(ObjectMapper.Map<List<TEntity>, List<TEntityDto>>(entities));

    protected Task CheckGetListPolicyAsync() => CheckPolicyAsync(GetListPolicyName);
}

public abstract class CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateInput, TUpdateInput>(IRepository<TEntity, TKey> repository)
    : ReadOnlyAppService<TEntity, TEntityDto, TKey, TGetListInput>(repository)
    where TGetListInput : PagedResultRequestDto
{
    protected virtual string CreatePolicyName { get; set; }

    protected virtual string UpdatePolicyName { get; set; }

    protected virtual string DeletePolicyName { get; set; }

    /// <summary>
    /// Unlike ABP, this stub does not set a new Guid Id or the current TenantId on the mapped
    /// entity before inserting it.
    /// </summary>
    public virtual async Task<TEntityDto> CreateAsync(TCreateInput input)
    {
        await CheckPolicyAsync(CreatePolicyName);
        var entity = await Repository.InsertAsync(ObjectMapper.Map<TCreateInput, TEntity>(input), true);
        return ObjectMapper.Map<TEntity, TEntityDto>(entity);
    }

    public virtual async Task<TEntityDto> UpdateAsync(TKey id, TUpdateInput input)
    {
        await CheckPolicyAsync(UpdatePolicyName);
        var entity = ObjectMapper.Map(input, await Repository.GetAsync(id));
        // ABP saves here with autoSave true; this stub calls UpdateAsync without it.
        return ObjectMapper.Map<TEntity, TEntityDto>(await Repository.UpdateAsync(entity));
    }

    public virtual async Task DeleteAsync(TKey id)
    {
        await CheckPolicyAsync(DeletePolicyName);
        await Repository.DeleteAsync(id);
    }
}

public abstract class CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateInput>(IRepository<TEntity, TKey> repository)
    : CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateInput, TCreateInput>(repository)
    where TGetListInput : PagedResultRequestDto;
