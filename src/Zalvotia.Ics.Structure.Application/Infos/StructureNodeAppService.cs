/*
 * Exposes create, read, update, delete and list operations for StructureNode records through the
 * ABP CrudAppService base, with separate create and update input types. Both the paged list query
 * and the unpaged GetAllListAsync start from the repository's WithDetailsAsync query rather than
 * the plain one. Read permissions apply to both kinds of list.
 */
using Zalvotia.Ics.Structure.Infos.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Infos;

public class StructureNodeAppService : CrudAppService<
        StructureNode,
        StructureNodeDto,
        Guid,
        StructureNodeGetListInput,
        CreateStructureNodeDto,
        UpdateStructureNodeDto>,
        IStructureNodeAppService
{
    protected override string GetPolicyName { get; set; } = "Structure.StructureNode";
    protected override string GetListPolicyName { get; set; } = "Structure.StructureNode";
    protected override string CreatePolicyName { get; set; } = "Structure.StructureNode.Create";
    protected override string UpdatePolicyName { get; set; } = "Structure.StructureNode.Update";
    protected override string DeletePolicyName { get; set; } = "Structure.StructureNode.Delete";

    private readonly IStructureNodeRepository _repository;

    public StructureNodeAppService(IStructureNodeRepository repository)
        : base(repository)
    {
        _repository = repository;
    }

    protected override async Task<IQueryable<StructureNode>> CreateFilteredQueryAsync(StructureNodeGetListInput input)
    {

        // Replaces the base query instead of extending it, so only the filters here apply.
        // ClientId matches exactly, and Filter matches when either Code or Name contains it.
        return (await Repository.WithDetailsAsync())
            .WhereIf(input.ClientId.HasValue, x => x.ClientId == input.ClientId)
            .WhereIf(!input.Filter.IsNullOrWhiteSpace(), x => (x.Code.Contains(input.Filter) || x.Name.Contains(input.Filter)));
    }

    /// <summary>
    /// A null infoId returns all nodes; otherwise only nodes whose Client has that InfoId.
    /// </summary>
    public virtual async Task<ListResultDto<StructureNodeDto>> GetAllListAsync(Guid? infoId)
    {
        await CheckGetListPolicyAsync();

        var query = (await _repository.WithDetailsAsync())
            .WhereIf(infoId.HasValue, x=>x.Client.InfoId== infoId);

        // Runs the query through AsyncExecuter so it works with any LINQ provider the repository
        // uses.
        var res = await AsyncExecuter.ToListAsync(query);


        
        return new ListResultDto<StructureNodeDto>(await MapToGetListOutputDtosAsync(res));
    }


}
