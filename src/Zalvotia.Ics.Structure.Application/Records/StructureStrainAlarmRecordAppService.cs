/*
 * Exposes create, read, update, delete and list operations over strain alarm records through ABP's
 * CrudAppService, with each operation checked against a permission policy name. Single and list
 * reads share one policy, while each write operation needs its own suffixed policy. List queries
 * are narrowed by optional client and time filters before the base class pages and maps them.
 */
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.Structure.Records.Dtos;
using Microsoft.AspNetCore.Authorization;
using System;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.Structure.Permissions;
using Microsoft.Extensions.Caching.Distributed;
using Volo.Abp.Caching;
using Zalvotia.Ics.Structure.Infos;
using Volo.Abp.ObjectMapping;

namespace Zalvotia.Ics.Structure.Records
{
	/// <summary>
	/// 结构应变告警记录服务
	/// </summary>
	public class StructureStrainAlarmRecordAppService : CrudAppService<StructureStrainAlarmRecord, StructureStrainAlarmRecordDto, Guid, StructureStrainAlarmRecordGetListInput, CreateStructureStrainAlarmRecordDto, UpdateStructureStrainAlarmRecordDto>, IStructureStrainAlarmRecordAppService
	{
		private readonly IStructureStrainAlarmRecordRepository _repository;


		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="repository">仓储接口</param>
		public StructureStrainAlarmRecordAppService(IStructureStrainAlarmRecordRepository repository) : base(repository)
		{
			_repository = repository;
		}

		/// <summary>
		/// 访问权限策略
		/// </summary>
		protected override string GetPolicyName { get; set; } = "Structure.StructureStrainAlarmRecord";

		/// <summary>
		/// 访问权限策略
		/// </summary>
		protected override string GetListPolicyName { get; set; } = "Structure.StructureStrainAlarmRecord";
		/// <summary>
		/// Write operations have their own policies, so a caller who may read records can still be
		/// refused create, update or delete.
		/// </summary>
		protected override string CreatePolicyName { get; set; } = "Structure.StructureStrainAlarmRecord.Create";
		protected override string UpdatePolicyName { get; set; } = "Structure.StructureStrainAlarmRecord.Update";
		protected override string DeletePolicyName { get; set; } = "Structure.StructureStrainAlarmRecord.Delete";

		/// <summary>
		/// 根据请求参数获取查询对象
		/// </summary>
		/// <param name="input">输入参数</param>
		/// <returns>查询对象</returns>
		protected override async Task<IQueryable<StructureStrainAlarmRecord>> CreateFilteredQueryAsync(StructureStrainAlarmRecordGetListInput input)
		{
			// Each filter applies only when its input has a value, and the time window is
			// half-open: with StartTime 08:00 and EndTime 09:00, a record at 08:00 is kept and one
			// at 09:00 is dropped.
			return (await _repository.WithDetailsAsync())
				.WhereIf(input.ClientId.HasValue, x => x.ClientId == input.ClientId)
				.WhereIf(input.StartTime.HasValue, x => x.RecordTime >= input.StartTime)
				.WhereIf(input.EndTime.HasValue, x => x.RecordTime < input.EndTime);
		}

	}
}
