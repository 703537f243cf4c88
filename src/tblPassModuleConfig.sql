create table tblPassModuleConfig (
    PMC_strPassType varchar(50) not null,
    PMC_strAssemblyName varchar(255) not null,
    PMC_strServiceSettings1 varchar(4000) null,
    PMC_strControlSettings varchar(4000) null,
    PMC_strAlwaysEmail char(1) not null,
    PMC_strStatus char(1) not null
);
