/*
 * Exposes create, read, update and delete of strain clients through the ABP CRUD base class, each
 * operation guarded by a permission policy. Paged lists pass through the text filter in
 * CreateFilteredQueryAsync, while GetAllListAsync returns every client unpaged.
 */
using Zalvotia.Ics.Structure.Infos.Dtos;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace Zalvotia.Ics.Structure.Infos;

public class StructureStrainClientAppService : CrudAppService<
        StructureStrainClient, //The strain client entity
        StructureStrainClientDto, //Used to show strain clients
        Guid, //Primary key of the strain client entity
        StructureStrainClientGetListInput, //Used for paging/sorting
        CreateStructureStrainClientDto, //Used to create strain clients
        UpdateStructureStrainClientDto>, //Used to update strain clients
    IStructureStrainClientAppService //implement the IStructureStrainClientAppService
{
    /// <summary>
    /// One policy covers both reading a single client and listing clients.
    /// </summary>
    protected override string GetPolicyName { get; set; } = "Structure.StructureStrainClient";
    protected override string GetListPolicyName { get; set; } = "Structure.StructureStrainClient";
    protected override string CreatePolicyName { get; set; } = "Structure.StructureStrainClient.Create";
    protected override string UpdatePolicyName { get; set; } = "Structure.StructureStrainClient.Update";
    protected override string DeletePolicyName { get; set; } = "Structure.StructureStrainClient.Delete";
    public StructureStrainClientAppService(IStructureStrainClientRepository repository)
        : base(repository)
    {

    }

    protected async override Task<IQueryable<StructureStrainClient>> CreateFilteredQueryAsync(StructureStrainClientGetListInput input)
    {
        // A blank Filter leaves the query unfiltered; otherwise a row matches when Name or
        // DeviceNo contains the text, e.g. "A1" matches DeviceNo "XA12".
        return (await Repository.WithDetailsAsync()).WhereIf(
            !input.Filter.IsNullOrWhiteSpace(),
            x => x.Name.Contains(input.Filter)
            || x.DeviceNo.Contains(input.Filter)
        );
    }

    public virtual async Task<ListResultDto<StructureStrainClientDto>> GetAllListAsync()
    {
        // This method bypasses the base list path, so it has to check the list permission itself.
        await CheckGetListPolicyAsync();

        // No filter, sorting or paging applies here, so all stored clients load at once.
        var clients = await Repository.GetListAsync();
        return new ListResultDto<StructureStrainClientDto>(
            await MapToGetListOutputDtosAsync(clients)
        );
    }
}
