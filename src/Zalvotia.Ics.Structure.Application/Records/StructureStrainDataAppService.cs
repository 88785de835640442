/*
 * Serves read-only queries over stored strain readings, with single and list reads checked against
 * one policy. List queries keep the base filtering and then apply an optional half-open RecordTime
 * window, from StartTime up to but not including EndTime.
 */
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.Structure.Records.Dtos;
using Microsoft.AspNetCore.Authorization;
using System;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.Structure.Permissions;

namespace Zalvotia.Ics.Structure.Records
{
	/// <summary>
	/// 结构应变数据服务
	/// </summary>
	public class StructureStrainDataAppService : ReadOnlyAppService<StructureStrainData, StructureStrainDataDto, Guid, StructureStrainDataGetListInput>, IStructureStrainDataAppService
	{
		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="repository">仓储接口</param>
		public StructureStrainDataAppService(IStructureStrainDataRepository repository) : base(repository)
		{
		}

		/// <summary>
		/// Only read policies are set, since the read-only base class offers no write operations.
		/// </summary>
		protected override string GetPolicyName { get; set; } = "Structure.StructureStrainData";
		protected override string GetListPolicyName { get; set; } = "Structure.StructureStrainData";

		/// <summary>
		/// 根据请求参数获取查询对象
		/// </summary>
		/// <param name="input">输入参数</param>
		/// <returns>查询对象</returns>
		protected override async Task<IQueryable<StructureStrainData>> CreateFilteredQueryAsync(StructureStrainDataGetListInput input) => (await base.CreateFilteredQueryAsync(input))
			.WhereIf(input.StartTime.HasValue, x => x.RecordTime >= input.StartTime)
			.WhereIf(input.EndTime.HasValue, x => x.RecordTime < input.EndTime);
	}
}
