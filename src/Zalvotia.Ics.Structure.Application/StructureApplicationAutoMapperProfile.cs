/*
 * Registers AutoMapper maps that turn structure, node, record and alarm entities into DTOs, and
 * create/update DTOs back into entities. The application module loads this profile with validation
 * turned on.
 */
using System;
using AutoMapper;
using Zalvotia.Ics.Structure.Infos;
using Zalvotia.Ics.Structure.Infos.Dtos;
using Zalvotia.Ics.Structure.Records;
using Zalvotia.Ics.Structure.Records.Dtos;

namespace Zalvotia.Ics.Structure;

public class StructureApplicationAutoMapperProfile : Profile
{
    public StructureApplicationAutoMapperProfile()
    {
        CreateMap<StructureClient, StructureClientDto>();
        CreateMap<StructureInfo, StructureInfoDto>();
        // MemberList.None turns off unmapped-member checks for these input maps, so startup
        // validation passes even though the DTOs carry fewer members than the entities.
        CreateMap<CreateUpdateStructureInfoDto, StructureInfo>(MemberList.None);
        CreateMap<CreateStructureClientDto, StructureClient>(MemberList.None);
        CreateMap<UpdateStructureClientDto, StructureClient>(MemberList.None);
        CreateMap<StructureNode, StructureNodeDto>();
        CreateMap<CreateStructureNodeDto, StructureNode>(MemberList.None);
        CreateMap<UpdateStructureNodeDto, StructureNode>(MemberList.None);
        CreateMap<StructureRecord, StructureRecordDto>();
        // CreationTime comes from the local clock at mapping time, not from the DTO.
        CreateMap<CreateStructureRecordDto, StructureRecord>(MemberList.None)
            .ForMember(_ => _.CreationTime, opts => opts.MapFrom(_ => DateTime.Now));
        // Also copies the DTO's extra properties onto the record.
        CreateMap<UpdateStructureRecordDto, StructureRecord>(MemberList.None)
            .MapExtraProperties();
        CreateMap<StructureAlarmRecord, StructureAlarmRecordDto>();
        CreateMap<CreateUpdateStructureAlarmRecordDto, StructureAlarmRecord>(MemberList.None);

        // The strain client, data and alarm maps follow the same pattern: output maps plus input
        // maps without member checks.
        CreateMap<StructureStrainClient, StructureStrainClientDto>();
        CreateMap<CreateStructureStrainClientDto, StructureStrainClient>(MemberList.None);
        CreateMap<UpdateStructureStrainClientDto, StructureStrainClient>(MemberList.None);
        CreateMap<StructureStrainData, StructureStrainDataDto>();
        CreateMap<CreateStructureStrainDataDto, StructureStrainData>(MemberList.None);
        CreateMap<StructureStrainAlarmRecord, StructureStrainAlarmRecordDto>();
        CreateMap<CreateStructureStrainAlarmRecordDto, StructureStrainAlarmRecord>(MemberList.None);
        CreateMap<UpdateStructureStrainAlarmRecordDto, StructureStrainAlarmRecord>(MemberList.None);
    }
}
