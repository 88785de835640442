/*
 * Takes a batch of strain readings from one device, finds that device's client settings and stores
 * each reading with its computed strain under the client's tenant. When a reading reaches the
 * client's alarm threshold, an alarm record is saved and cached per client, so repeated alarms
 * inside the alarm window add no records.
 */
using System;
using Zalvotia.Ics.Structure.Infos;
using Zalvotia.Ics.Structure.Infos.Dtos;
using Zalvotia.Ics.Structure.Records.Dtos;
using Microsoft.Extensions.Caching.Distributed;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Caching;
using Volo.Abp.DependencyInjection;

namespace Zalvotia.Ics.Structure.Records
{
	/// <summary>
	/// 上传数据应用服务
	/// </summary>
	public class StructureUploadDataAppService : StructureAppService, ITransientDependency
	{
		/// <summary>
		/// 应变数据仓储接口
		/// </summary>
		protected IStructureStrainDataRepository StrainDataRepository => LazyServiceProvider.LazyGetRequiredService<IStructureStrainDataRepository>();

		/// <summary>
		/// 应变采集客户端仓储接口
		/// </summary>
		protected IStructureStrainClientRepository StrainClientRepository => LazyServiceProvider.LazyGetRequiredService<IStructureStrainClientRepository>();

		/// <summary>
		/// 应变告警记录缓存
		/// </summary>
		protected IDistributedCache<StructureStrainAlarmRecord, Guid> StrainAlarmRecordCache =>
			LazyServiceProvider.LazyGetRequiredService<IDistributedCache<StructureStrainAlarmRecord, Guid>>();

		/// <summary>
		/// 应变告警记录仓储接口
		/// </summary>
		protected IStructureStrainAlarmRecordRepository StrainAlarmRecordRepository =>
			LazyServiceProvider.LazyGetRequiredService<IStructureStrainAlarmRecordRepository>();

		/// <summary>
		/// 上传应变
		/// </summary>
		public virtual async Task CreateAsync(List<CreateStructureStrainDataDto> input)
		{
			// The client is looked up by the first item's device number alone, so the whole batch
			// is treated as one device; an empty list throws here.
			var deviceNo = input[0].DeviceNo;
			var client = await StrainClientRepository.GetAsync(deviceNo);
			if (client == null) throw new UserFriendlyException($"DeviceNoNotFound:{deviceNo}");

			//同一设备，租户相同
			using (CurrentTenant.Change(client.TenantId))
			{

				foreach (var item in input)
				{
					// 计算应变
					var entity = ObjectMapper.Map<CreateStructureStrainDataDto, StructureStrainData>(item);
					entity.K = client.K;
					entity.Fo = client.Fo;
					entity.B = client.B;
					entity.To = client.To;
					// E = K·(Fi² − Fo²) − B·(Ti − To); e.g. K=2, Fi=3, Fo=1, B=0.5, Ti=30, To=20
					// gives 2·(9−1) − 0.5·10 = 11.
					entity.E = entity.K * (entity.Fi * entity.Fi - entity.Fo * entity.Fo) - entity.B * (entity.Ti - entity.To);
					entity.ClientId = client.Id;
					// 应变 = 计算应变 - 基础应变
					entity.BaseValue = client.BaseValue;
					// Value is relative to the base strain, so E=11 with BaseValue=4 stores 7.
					entity.Value = entity.E - client.BaseValue;
					entity = await StrainDataRepository.InsertAsync(entity, true);

					//预警
					if (client.AlarmValue > 0 && entity.Value >= client.AlarmValue)
					{
						//同一个传感器 一段时间警告一次
						var record = await StrainAlarmRecordCache.GetAsync(client.Id);
						// A cached record means this client alarmed within the last AlarmTime
						// minutes, so nothing is written; an AlarmValue of zero or less disables
						// alarms.
						if (record == null)
						{
							record = ObjectMapper.Map<CreateStructureStrainAlarmRecordDto, StructureStrainAlarmRecord>(new CreateStructureStrainAlarmRecordDto()
							{
								ClientId = client.Id,
								RecordTime = DateTime.Now,
								E = entity.E,
								K = entity.K,
								Fi = entity.Fi,
								Fo = entity.Fo,
								B = entity.B,
								Ti = entity.Ti,
								To = entity.To,
								BaseValue = entity.BaseValue,
								Value = entity.Value,
								AlarmValue = client.AlarmValue
							});
							record = await StrainAlarmRecordRepository.InsertAsync(record, true);
							// The entry expires AlarmTime minutes after it is set, so with
							// AlarmTime 30 later readings, including ones later in this batch,
							// raise no alarm for half an hour.
							await StrainAlarmRecordCache.SetAsync(client.Id, record, new DistributedCacheEntryOptions()
							{
								AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(client.AlarmTime)
							});
						}
					}
				}
			}
		}

		/// <summary>
		/// 获取客户端信息
		/// </summary>
		/// <param name="deviceNo">设备编号</param>
		public virtual async Task<StructureStrainClientDto> GetStrainClientAsync(string deviceNo)
		{
			var entity = await StrainClientRepository.GetAsync(deviceNo);
			return ObjectMapper.Map<StructureStrainClient, StructureStrainClientDto>(entity);
		}
	}
}
