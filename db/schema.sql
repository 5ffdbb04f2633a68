-- Schema and starting rows of the modules' database (PostgreSQL). Names are unquoted, so they
-- fold to lower case and the modules' own SQL runs as written.
set client_min_messages = warning;
drop table if exists SYS_DEPTDEF, SYS_UserDept, SYS_STAFFDEF;

create table SYS_DEPTDEF (
  DeptID serial primary key,
  Dept_NAME varchar(100),
  Dept_Code varchar(50),
  Dept_DESC varchar(200),
  NodeType int not null default 1,
  IsAssignDept int,
  ROW_GUID varchar(40)
);

-- PNodeId is the parent link's RelationId (null or 0 at the top); NodeId is a DeptID or, with
-- isUser = 1, an ST_ID.
create table SYS_UserDept (
  RelationId serial primary key,
  NodeId int,
  isUser int not null default 0,
  PNodeId int,
  ROW_GUID varchar(40),
  SortNum int
);

create table SYS_STAFFDEF (
  ST_ID serial primary key,
  ST_NAME varchar(50) not null,
  ST_Initial varchar(10),
  IsEcaUser int not null default 0,
  nFlag int,
  ST_DEPTID int
);

insert into SYS_STAFFDEF (ST_NAME, ST_Initial) values
  ('张三', 'Z'), ('李四', 'L'), ('王五', 'W'), ('赵六', 'Z');
insert into SYS_STAFFDEF (ST_NAME, ST_Initial, nFlag) values ('钱七', 'Q', 1);

insert into SYS_DEPTDEF (Dept_NAME, Dept_Code, NodeType, IsAssignDept) values ('总部', 'HQ', 1, 1), ('财务部', 'FIN', 2, 0);
insert into SYS_UserDept (NodeId, isUser, PNodeId) values (1, 0, 0), (2, 0, 1);

-- Special days of a calendar: ST_ID -1 is the shared calendar; WD_TYPE 0 working (overtime)
-- days, 1 rest (leave) days.
drop table if exists SYS_WORKINGDAY, SYS_WEEKDAY;
create table SYS_WORKINGDAY (
  WD_ID serial primary key,
  WD_YEAR int,
  WD_MONTH int,
  WD_DATE date not null,
  WD_WEEKDATE varchar(10),
  WD_DESC varchar(200),
  ST_ID int not null default -1,
  WD_TYPE int not null default 0
);

-- Rest weekdays of the shared calendar: 1 = Monday ... 7 = Sunday.
create table SYS_WEEKDAY (WD_Day int primary key);

insert into SYS_WEEKDAY values (6), (7);
insert into SYS_WORKINGDAY (WD_YEAR, WD_MONTH, WD_DATE, WD_DESC, ST_ID, WD_TYPE) values
  (2026, 12, '2026-12-28', '', -1, 0), (2026, 12, '2026-12-29', '', -1, 0), (2026, 12, '2026-12-30', '', -1, 0),
  (2027, 1, '2027-01-01', '元旦', -1, 1);

-- Platform metadata: stored model documents, data views with their fields, per-user settings.
drop table if exists SYS_MODEL, SYS_DATAVIEW, SYS_DATAVIEWFIELD, SYS_USERCONFIG;
create table SYS_MODEL (Name varchar(100) primary key, Content text not null);
-- A view's KeyField and ParentField (a tree's parent key) are field aliases; the Bom* columns are
-- the options of a BOM tree over the view.
create table SYS_DATAVIEW (
  GUID varchar(40) primary key, Caption varchar(100), TableName varchar(60) not null, KeyField varchar(60),
  ParentField varchar(60), BomNotAllowAddTop int, BomNotAllowDeleteTop int, BomNotAllowModifyTop int, BomCascadeDelete int, BomTreeWidth int
);
-- FieldName is the Table.Field that the alias maps to.
create table SYS_DATAVIEWFIELD (
  DataGuid varchar(40) not null,
  Alias_Name varchar(60) not null,
  FieldName varchar(120) not null,
  Caption varchar(100),
  DisplayFormat varchar(40),
  SortNum int,
  PivotArea varchar(10), -- row, column or data in a cross-tab
  LookupGuid varchar(40), LookupKeyField varchar(60), LookupField varchar(60) -- the view a code is looked up in
);
create table SYS_USERCONFIG (UserID int not null, ConfigKey varchar(60) not null, ConfigValue varchar(500), primary key (UserID, ConfigKey));

-- Data exchange (Ufida): sales orders with their lines, the upload log and its procedures.
drop table if exists UF_SO, UF_SOITEM, UF_LOG;
create table UF_SO (
  SO_ID serial primary key,
  SO_CODE varchar(30),
  SO_DATE date,
  CUSTOMER varchar(100),
  AMOUNT numeric(12, 2),
  Status int not null default 0,
  Checked int not null default 0
);
create table UF_SOITEM (ITEM_ID serial primary key, SO_ID int not null, PRODUCT varchar(100), QTY int);
create table UF_LOG (
  LOG_ID serial primary key,
  billpk varchar(200), bdocid varchar(100), filename varchar(200),
  resultcode varchar(10), resultdescription varchar(500), content text
);
create or replace procedure uf_gen_so() language sql as $$
  insert into UF_SO (SO_CODE, SO_DATE, CUSTOMER, AMOUNT) select 'SO' || lpad((count(*) + 1)::text, 4, '0'), current_date, '新客户', 0 from UF_SO
$$;
create or replace procedure uf_mark_checked(userid int, keys varchar) language sql as $$
  update UF_SO set Status = 1 where SO_ID::text = any(string_to_array(replace(trim(both '|' from keys), '|', ','), ','))
$$;
create or replace procedure uf_set_reported(ids varchar) language sql as $$
  update UF_SO set Status = 2 where SO_ID::text = any(string_to_array(ids, ','))
$$;

insert into UF_SO (SO_CODE, SO_DATE, CUSTOMER, AMOUNT) values
  ('SO0001', '2026-12-01', '东方公司', 1200.50), ('SO0002', '2026-12-05', '西岭公司', 800);
insert into UF_SOITEM (SO_ID, PRODUCT, QTY) values (1, '螺栓', 100), (1, '螺母', 200), (2, '垫圈', 50);

insert into SYS_DATAVIEW values
  ('UF-SO', '销售订单', 'UF_SO', 'SO_ID'), ('UF-SOITEM', '订单明细', 'UF_SOITEM', 'ITEM_ID'), ('UF-LOG', '上报日志', 'UF_LOG', 'LOG_ID');
insert into SYS_DATAVIEWFIELD (DataGuid, Alias_Name, FieldName, Caption, DisplayFormat, SortNum) values
  ('UF-SO', 'SO_ID', 'UF_SO.SO_ID', '编号', null, 1), ('UF-SO', 'SO_CODE', 'UF_SO.SO_CODE', '订单号', null, 2),
  ('UF-SO', 'SO_DATE', 'UF_SO.SO_DATE', '日期', 'yyyy/MM/dd', 3), ('UF-SO', 'CUSTOMER', 'UF_SO.CUSTOMER', '客户', null, 4),
  ('UF-SO', 'AMOUNT', 'UF_SO.AMOUNT', '金额', null, 5), ('UF-SO', 'Status', 'UF_SO.Status', '状态', null, 6),
  ('UF-SO', 'Checked', 'UF_SO.Checked', '勾选', null, 7),
  ('UF-SOITEM', 'ITEM_ID', 'UF_SOITEM.ITEM_ID', '编号', null, 1), ('UF-SOITEM', 'SO_ID', 'UF_SOITEM.SO_ID', '订单', null, 2),
  ('UF-SOITEM', 'PRODUCT', 'UF_SOITEM.PRODUCT', '产品', null, 3), ('UF-SOITEM', 'QTY', 'UF_SOITEM.QTY', '数量', null, 4),
  ('UF-LOG', 'LOG_ID', 'UF_LOG.LOG_ID', '编号', null, 1), ('UF-LOG', 'billpk', 'UF_LOG.billpk', '单据', null, 2),
  ('UF-LOG', 'bdocid', 'UF_LOG.bdocid', '文档', null, 3), ('UF-LOG', 'filename', 'UF_LOG.filename', '文件', null, 4),
  ('UF-LOG', 'resultcode', 'UF_LOG.resultcode', '结果', null, 5), ('UF-LOG', 'resultdescription', 'UF_LOG.resultdescription', '说明', null, 6),
  ('UF-LOG', 'content', 'UF_LOG.content', '内容', null, 7);

insert into SYS_MODEL values ('UfidaConfig', '<UfidaConfig Url="http://127.0.0.1:8089/ufida/" Account="001" Receiver="erp" Sender="eca" LogDataGuid="UF-LOG">
  <Menu Name="数据交换">
    <Menu Name="销售订单" Form="viewgrid" DataGuid="UF-SO" BodyDataGuid="UF-SOITEM" BodyRelation="SO_ID=SO_ID" DefaultOpen="1" />
    <Menu Name="订单上报" Form="datasynchro" ProcCmd="uf_gen_so" ProcBtn="生成订单" UpdateProc="uf_set_reported" />
  </Menu>
  <Menu Name="系统">
    <Menu Name="上报日志" Form="viewgrid" DataGuid="UF-LOG" />
    <Menu Name="设置" Form="config" />
  </Menu>
  <UCDataSynchro Name="订单上报">
    <Data DataGuid="UF-SO" Text="销售订单" BodyDataGuid="UF-SOITEM" BodyRelation="SO_ID=SO_ID" BillType="SO" IDField="SO_ID"
          IgnoreFields="checked,status" BodyIgnoreFields="so_id" RootTag="salesorder" />
  </UCDataSynchro>
  <CustomToolBar MenuName="订单上报">
    <Item Text="标记审核" QuestionMsg="确定标记勾选的订单吗？" ProcCmd="uf_mark_checked" GetCheckedValue="1" />
  </CustomToolBar>
</UfidaConfig>');

-- Portal (PortalManageLib): widgets of a data source in their order, the users' saved widget
-- state, roles with their hierarchy (pRelationid = the parent's relationid), grants, one
-- template per role, and the requests to edit a template in the web portal.
drop table if exists RP_WIDGET, RP_WIDGETINSTANCE, RP_ROLE, RP_WIDGETROLE, RP_ROLETEMPLATE, RP_REQUEST;
create table RP_WIDGET (
  ID serial primary key,
  DataSourceGuid varchar(40) not null,
  Name varchar(100) not null,
  Url varchar(300),
  Icon varchar(100),
  DefaultState varchar(20),
  OrderNo int not null default 0
);
create table RP_WIDGETINSTANCE (UserID int not null, WidgetID int not null, State varchar(20), primary key (UserID, WidgetID));
create table RP_ROLE (RoleID int primary key, Role_Name varchar(100) not null, relationid int not null unique, pRelationid int);
create table RP_WIDGETROLE (RoleID int not null, WidgetID int not null, primary key (RoleID, WidgetID));
create table RP_ROLETEMPLATE (RoleID int primary key, TemplateName varchar(100) not null, Priority int not null default 0);
create table RP_REQUEST (Flg varchar(40) primary key, UserID int, LoginName varchar(50), RoleID int, TemplateName varchar(100), CreateTime timestamp default now());

insert into RP_WIDGET (DataSourceGuid, Name, Url, Icon, DefaultState, OrderNo) values
  ('PORTAL-MAIN', '待办事项', 'todo.aspx', 'todo', 'open', 0),
  ('PORTAL-MAIN', '公司新闻', 'news.aspx', 'news', 'open', 1),
  ('PORTAL-MAIN', '天气', 'weather.aspx', 'weather', 'closed', 2);
insert into RP_WIDGETINSTANCE values (1, 1, 'closed'), (2, 1, 'closed'), (1, 2, 'closed');
insert into RP_ROLE values (1, '全体员工', 1, null), (2, '管理人员', 2, 1), (3, '财务人员', 3, 1);
insert into RP_WIDGETROLE values (1, 1), (2, 2);
insert into RP_ROLETEMPLATE values (2, '经理首页', 1);

-- Business models: the data views of a biz type (PGUID empty for the top one; ViewVisible 0 or
-- null shows a child view), and the relation of a child view: its RelateField follows the
-- master's MasterField. Permissions: RightType_Code 701/702 add, 703/704 edit, 705/706 delete,
-- 707/708 view (allow/deny) on a view instance (ObjFK).
drop table if exists SYS_BIZVIEW, SYS_PERMISSION, SYS_DATAVIEWSHEET;
create table SYS_BIZVIEW (
  BizType varchar(60) not null,
  GUID varchar(40) not null,
  PGUID varchar(40),
  DATA_GUID varchar(40) not null,
  DATA_NAME varchar(100),
  DataViewLevel int not null default 1,
  SortNum int not null default 0,
  ViewVisible int not null default 0,
  RelateField varchar(60),
  MasterField varchar(60),
  BOMRow_GUID varchar(40),
  DefaultRowSet varchar(200)
);
-- The add, edit and view forms of a view instance.
create table SYS_DATAVIEWSHEET (DATAVIEWGUID varchar(40) primary key, NewForm_GUID varchar(40), EditForm_GUID varchar(40), ViewForm_GUID varchar(40));
create table SYS_PERMISSION (UserID int not null, BizType varchar(60) not null, ObjFK varchar(40) not null, RightType_Code varchar(10) not null);

-- Multidimensional analysis (BizPivotExec): biz type SalesAnalysis over PV_SALES.
drop table if exists PV_SALES;
create table PV_SALES (ID serial primary key, Region varchar(20), Quarter varchar(10), Product varchar(50), Amount numeric(12, 2));
insert into PV_SALES (Region, Quarter, Product, Amount) values
  ('华东', 'Q1', '螺栓', 100), ('华东', 'Q2', '螺栓', 150), ('华东', 'Q1', '螺母', 50),
  ('华北', 'Q1', '螺栓', 80), ('华北', 'Q2', '垫圈', 20);
insert into SYS_DATAVIEW values ('PV-SALES', '销售分析', 'PV_SALES', 'ID');
insert into SYS_DATAVIEWFIELD values
  ('PV-SALES', 'Region', 'PV_SALES.Region', '地区', null, 1, 'row'), ('PV-SALES', 'Quarter', 'PV_SALES.Quarter', '季度', null, 2, 'column'),
  ('PV-SALES', 'Product', 'PV_SALES.Product', '产品', null, 3, null), ('PV-SALES', 'Amount', 'PV_SALES.Amount', '金额', null, 4, 'data');
insert into SYS_BIZVIEW (BizType, GUID, PGUID, DATA_GUID, DATA_NAME) values ('SalesAnalysis', 'BV-SALES', '', 'PV-SALES', '销售分析');

-- Master-detail (CSMasterDetail): biz type OrderMD, the sales orders with their lines.
insert into SYS_BIZVIEW (BizType, GUID, PGUID, DATA_GUID, DATA_NAME, DataViewLevel, SortNum, RelateField, MasterField) values
  ('OrderMD', 'MD-SO', '', 'UF-SO', '销售订单', 1, 0, null, null),
  ('OrderMD', 'MD-SOITEM', 'MD-SO', 'UF-SOITEM', '订单明细', 2, 0, 'SO_ID', 'SO_ID');

-- BOM (BomBizExec): biz type BikeBOM, a tree of parts with the documents of a product or assembly.
drop table if exists SYS_BOM, SYS_BOMNODETYPE, SYS_BOMNODERELATION, SYS_BOMNODEVIEW, BOM_PART, BOM_DOC;
create table SYS_BOM (Row_GUID varchar(40) primary key, FieldToNodeType varchar(60), FieldToNodeId varchar(60), FieldToPNodeId varchar(60), FieldToNodeName varchar(60));
create table SYS_BOMNODETYPE (BomGuid varchar(40) not null, Row_GUID varchar(40) not null, StandeCode int not null, NodeName varchar(60), CanBeRoot int);
create table SYS_BOMNODERELATION (BomGuid varchar(40) not null, PBomNodeTypeID varchar(40) not null, BomNodeTypeID varchar(40) not null);
create table SYS_BOMNODEVIEW (BomGuid varchar(40) not null, BomNodeTypeID varchar(40) not null, DataViewGuid varchar(40) not null);
create table BOM_PART (PART_ID serial primary key, PART_NAME varchar(100) not null, PART_CODE varchar(50), NODE_TYPE int, P_PART_ID int);
create table BOM_DOC (DOC_ID serial primary key, PART_ID int not null, DOC_NAME varchar(100));
insert into BOM_PART (PART_NAME, PART_CODE, NODE_TYPE, P_PART_ID) values
  ('自行车', 'BIKE', 1, null), ('车架', 'FRAME', 2, 1), ('车轮', 'WHEEL', 2, 1), ('轮胎', 'TYRE', 3, 3), ('辐条', 'SPOKE', 3, 3);
insert into BOM_DOC (PART_ID, DOC_NAME) values (1, '自行车总图'), (3, '车轮装配图'), (3, '车轮检验规程');
insert into SYS_DATAVIEW values ('BOM-PART', '零部件', 'BOM_PART', 'PART_ID', 'P_PART_ID', 0, 0, 0, 1, null), ('BOM-DOC', '技术文档', 'BOM_DOC', 'DOC_ID', null, null, null, null, null, null);
insert into SYS_DATAVIEWFIELD (DataGuid, Alias_Name, FieldName, Caption, SortNum) values
  ('BOM-PART', 'PART_NAME', 'BOM_PART.PART_NAME', '名称', 1), ('BOM-PART', 'PART_CODE', 'BOM_PART.PART_CODE', '编码', 2),
  ('BOM-PART', 'NODE_TYPE', 'BOM_PART.NODE_TYPE', '类型', 3), ('BOM-PART', 'PART_ID', 'BOM_PART.PART_ID', '编号', 4),
  ('BOM-PART', 'P_PART_ID', 'BOM_PART.P_PART_ID', '上级', 5),
  ('BOM-DOC', 'DOC_ID', 'BOM_DOC.DOC_ID', '编号', 1), ('BOM-DOC', 'PART_ID', 'BOM_DOC.PART_ID', '零部件', 2), ('BOM-DOC', 'DOC_NAME', 'BOM_DOC.DOC_NAME', '文档', 3);
insert into SYS_BOM values ('BOM-BIKE', 'NODE_TYPE', 'PART_ID', 'P_PART_ID', 'PART_NAME');
insert into SYS_BOMNODETYPE values ('BOM-BIKE', 'NT-PRODUCT', 1, '产品', 1), ('BOM-BIKE', 'NT-ASSY', 2, '部件', 0), ('BOM-BIKE', 'NT-PART', 3, '零件', 0);
insert into SYS_BOMNODERELATION values ('BOM-BIKE', 'NT-PRODUCT', 'NT-ASSY'), ('BOM-BIKE', 'NT-ASSY', 'NT-PART');
insert into SYS_BOMNODEVIEW values ('BOM-BIKE', 'NT-PRODUCT', 'BOM-DOC'), ('BOM-BIKE', 'NT-ASSY', 'BOM-DOC');
insert into SYS_BIZVIEW (BizType, GUID, PGUID, DATA_GUID, DATA_NAME, DataViewLevel, SortNum, RelateField, MasterField, BOMRow_GUID) values
  ('BikeBOM', 'BV-PART', '', 'BOM-PART', '零部件', 1, 0, null, null, 'BOM-BIKE'),
  ('BikeBOM', 'BV-DOC', 'BV-PART', 'BOM-DOC', '技术文档', 2, 0, 'PART_ID', 'PART_ID', null);
insert into SYS_DATAVIEWSHEET values ('BV-PART', 'FORM-PART-ADD', 'FORM-PART-EDIT', 'FORM-PART-VIEW');

-- Desktop (RenteviaDesktop): navigation modules (NavExecCOMGUID = the module's assembly,
-- NavExecInfGUID = its parameter), the user's modules, common and personal shortcuts, followed
-- items with their Arguments XML, and button rules (a condition on the record).
drop table if exists SYS_BIZNAV, SYS_USERNAV, SYS_COMMONMODULE, SYS_DESKTOPMODULE, SYS_DESKTOPDATA, SYS_BUTTONRULE, DK_CONTRACT;
create table SYS_BIZNAV (
  BizNavId int primary key, biznav_guid varchar(40) not null unique, PBizNavId int not null default 0, NavName varchar(60) not null,
  Implement int not null default 1, sortNum int not null default 0, imgid varchar(40),
  NavExecCOMGUID varchar(60), BizType_Guid varchar(60), NavExecInfGUID varchar(200), Page varchar(60)
);
create table SYS_USERNAV (UserID int not null, BizNavId int not null, primary key (UserID, BizNavId));
create table SYS_COMMONMODULE (biznav_guid varchar(40) primary key, SortNum int not null default 0);
create table SYS_DESKTOPMODULE (biznavid serial primary key, UserID int not null, biznav_guid varchar(40) not null, navname varchar(60));
create table SYS_DESKTOPDATA (ID serial primary key, UserID int not null, Type varchar(10) not null, NAME varchar(100), DATAFROM varchar(60), ADDTIME timestamp default now(), Arguments text);
create table SYS_BUTTONRULE (ViewGuid varchar(40) not null, ButtonName varchar(40) not null, EnableRule varchar(200) not null);
create table DK_CONTRACT (ID serial primary key, Row_Guid varchar(40) not null, CONTRACT_NAME varchar(100), AMOUNT numeric(12, 2), STATUS int not null default 0);

insert into SYS_BIZNAV values
  (1, 'NAV-DEPT', 0, '部门结构', 1, 1, 'dept', 'UserDeptManageLib', '', '', ''),
  (2, 'NAV-WD', 0, '工作日设置', 1, 2, 'wd', 'WorkingDayLib', '', '', ''),
  (3, 'NAV-PRJ', 0, '项目管理', 0, 3, 'prj', null, null, null, null),
  (4, 'NAV-PRJ-SALES', 3, '项目销售分析', 1, 1, 'pivot', 'BizPivotExec', 'SalesAnalysis', '', 'sales'),
  (5, 'NAV-PRJ-ORDER', 3, '项目订单', 2, 2, 'md', 'CSMasterDetail', 'OrderMD', '', 'orders'),
  (6, 'NAV-UFIDA', 0, '数据交换', 1, 4, 'ufida', 'Ufida', '', '', '');
insert into SYS_USERNAV values (1, 1), (1, 2), (1, 3), (1, 4), (1, 5);
insert into SYS_COMMONMODULE values ('NAV-DEPT', 1), ('NAV-UFIDA', 2);
insert into SYS_DESKTOPMODULE (UserID, biznav_guid, navname) values (1, 'NAV-WD', '我的工作日');
insert into DK_CONTRACT (Row_Guid, CONTRACT_NAME, AMOUNT, STATUS) values ('C-0001', '钢材采购合同', 50000, 0), ('C-0002', '设备租赁合同', 12000, 1);
insert into SYS_DATAVIEW (GUID, Caption, TableName, KeyField) values ('DK-CONTRACT', '合同', 'DK_CONTRACT', 'ID');
insert into SYS_DATAVIEWFIELD (DataGuid, Alias_Name, FieldName, Caption, SortNum) values
  ('DK-CONTRACT', 'ID', 'DK_CONTRACT.ID', '编号', 1), ('DK-CONTRACT', 'Row_Guid', 'DK_CONTRACT.Row_Guid', '标识', 2),
  ('DK-CONTRACT', 'CONTRACT_NAME', 'DK_CONTRACT.CONTRACT_NAME', '合同名称', 3), ('DK-CONTRACT', 'AMOUNT', 'DK_CONTRACT.AMOUNT', '金额', 4),
  ('DK-CONTRACT', 'STATUS', 'DK_CONTRACT.STATUS', '状态', 5);
insert into SYS_BIZVIEW (BizType, GUID, PGUID, DATA_GUID, DATA_NAME) values ('Contract', 'BV-CONTRACT', '', 'DK-CONTRACT', '合同');
insert into SYS_BUTTONRULE values ('BV-CONTRACT', 'btnEdt', 'STATUS=0');
insert into SYS_DESKTOPDATA (UserID, Type, NAME, DATAFROM, ADDTIME, Arguments) values
  (1, '数据', '钢材采购合同', '合同管理', '2026-12-01 09:00', '<Arguments><Argument><BizGuid>Contract</BizGuid><ViewGuid>BV-CONTRACT</ViewGuid><DataGuid>DK-CONTRACT</DataGuid><FormGuid>FORM-CONTRACT</FormGuid><RowGuid>C-0001</RowGuid></Argument></Arguments>'),
  (1, '数据', '设备租赁合同', '合同管理', '2026-12-02 09:00', '<Arguments><Argument><BizGuid>Contract</BizGuid><ViewGuid>BV-CONTRACT</ViewGuid><DataGuid>DK-CONTRACT</DataGuid><FormGuid>FORM-CONTRACT</FormGuid><RowGuid>C-0002</RowGuid></Argument></Arguments>'),
  (1, '事务', '合同审批(张三)', '工作流', '2026-12-03 09:00', '<Arguments><Argument><TaskGuid>TASK-0001</TaskGuid></Argument></Arguments>'),
  (1, '项目', '新厂房项目', '项目管理', '2026-12-04 09:00', '<Arguments><Argument><BizGuid>Project</BizGuid><PrjGuid>PRJ-0001</PrjGuid><FirstBizID>3</FirstBizID></Argument></Arguments>');

-- Content publishing (BizCmsExec): biz type CmsSite, channels (PARENT_ID -1 at the top) with
-- their contents, a content's pages and images, and the channels a user may manage; the stored
-- CMS model CMS-SITE names them and the FTP server the pages go to.
drop table if exists CMS_CHANNEL, CMS_CONTENT, CMS_PAGE, CMS_IMAGE, CMS_PURVIEW;
create table CMS_CHANNEL (
  CHANNEL_ID serial primary key, CHANNEL_NAME varchar(60) not null, PARENT_ID int not null default -1, URL varchar(200),
  ISGROUP int not null default 0, STATUS int not null default 1, CONTENT_TEMPLATE varchar(200), INDEX_TEMPLATE varchar(200), HIDDENCOPY varchar(1)
);
create table CMS_CONTENT (id serial primary key, channelid int not null, title varchar(200), status int not null default 1, lastedit timestamp default now(), author varchar(60), url varchar(200));
create table CMS_PAGE (PAGE_ID serial primary key, contentid int not null, filename varchar(200), content text);
create table CMS_IMAGE (IMAGE_ID serial primary key, contentid int not null, imageurl varchar(200));
create table CMS_PURVIEW (PURVIEW_ID serial primary key, UserID int not null, CHANNEL_ID int not null);
insert into CMS_CHANNEL (CHANNEL_NAME, PARENT_ID, URL, CONTENT_TEMPLATE, INDEX_TEMPLATE) values
  ('首页', -1, '/index', '/templates/content.html', '/templates/list.html'),
  ('公司新闻', 1, '/news', '/templates/content.html', '/templates/list.html'),
  ('行业动态', 1, '/industry', '/templates/content.html', '/templates/list.html');
insert into CMS_CONTENT (channelid, title, author, url) values (2, '新厂房开工', '张三', '/news/1.shtml'), (2, '年度表彰大会', '李四', '/news/2.shtml'), (3, '钢价走势', '王五', '/industry/1.shtml');
insert into CMS_PAGE (contentid, filename, content) values (1, '/news/1.shtml', '<p>新厂房今日开工。</p>'), (1, '/news/1_2.shtml', '<p>第二页</p>');
insert into CMS_PURVIEW (UserID, CHANNEL_ID) values (1, 1), (1, 2);
insert into SYS_DATAVIEW (GUID, Caption, TableName, KeyField, ParentField) values
  ('CMS-CHANNEL', '栏目', 'CMS_CHANNEL', 'CHANNEL_ID', 'PARENT_ID'), ('CMS-CONTENT', '内容', 'CMS_CONTENT', 'id', null),
  ('CMS-PAGE', '页面', 'CMS_PAGE', 'PAGE_ID', null), ('CMS-IMAGE', '图片', 'CMS_IMAGE', 'IMAGE_ID', null), ('CMS-PURVIEW', '栏目权限', 'CMS_PURVIEW', 'PURVIEW_ID', null);
insert into SYS_DATAVIEWFIELD (DataGuid, Alias_Name, FieldName, Caption, SortNum) values
  ('CMS-CHANNEL', 'CHANNEL_NAME', 'CMS_CHANNEL.CHANNEL_NAME', '栏目名称', 1), ('CMS-CHANNEL', 'URL', 'CMS_CHANNEL.URL', '地址', 2),
  ('CMS-CHANNEL', 'CHANNEL_ID', 'CMS_CHANNEL.CHANNEL_ID', '编号', 3), ('CMS-CHANNEL', 'PARENT_ID', 'CMS_CHANNEL.PARENT_ID', '上级', 4),
  ('CMS-CHANNEL', 'ISGROUP', 'CMS_CHANNEL.ISGROUP', '分组', 5), ('CMS-CHANNEL', 'STATUS', 'CMS_CHANNEL.STATUS', '状态', 6),
  ('CMS-CHANNEL', 'CONTENT_TEMPLATE', 'CMS_CHANNEL.CONTENT_TEMPLATE', '内容模板', 7), ('CMS-CHANNEL', 'INDEX_TEMPLATE', 'CMS_CHANNEL.INDEX_TEMPLATE', '列表模板', 8),
  ('CMS-CHANNEL', 'HIDDENCOPY', 'CMS_CHANNEL.HIDDENCOPY', '禁止复制', 9),
  ('CMS-CONTENT', 'id', 'CMS_CONTENT.id', '编号', 1), ('CMS-CONTENT', 'title', 'CMS_CONTENT.title', '标题', 2), ('CMS-CONTENT', 'channelid', 'CMS_CONTENT.channelid', '栏目', 3),
  ('CMS-CONTENT', 'status', 'CMS_CONTENT.status', '状态', 4), ('CMS-CONTENT', 'lastedit', 'CMS_CONTENT.lastedit', '修改时间', 5),
  ('CMS-CONTENT', 'author', 'CMS_CONTENT.author', '作者', 6), ('CMS-CONTENT', 'url', 'CMS_CONTENT.url', '地址', 7),
  ('CMS-PAGE', 'PAGE_ID', 'CMS_PAGE.PAGE_ID', '编号', 1), ('CMS-PAGE', 'contentid', 'CMS_PAGE.contentid', '内容', 2),
  ('CMS-PAGE', 'filename', 'CMS_PAGE.filename', '文件', 3), ('CMS-PAGE', 'content', 'CMS_PAGE.content', '页面', 4),
  ('CMS-IMAGE', 'IMAGE_ID', 'CMS_IMAGE.IMAGE_ID', '编号', 1), ('CMS-IMAGE', 'contentid', 'CMS_IMAGE.contentid', '内容', 2), ('CMS-IMAGE', 'imageurl', 'CMS_IMAGE.imageurl', '图片', 3),
  ('CMS-PURVIEW', 'PURVIEW_ID', 'CMS_PURVIEW.PURVIEW_ID', '编号', 1), ('CMS-PURVIEW', 'UserID', 'CMS_PURVIEW.UserID', '用户', 2), ('CMS-PURVIEW', 'CHANNEL_ID', 'CMS_PURVIEW.CHANNEL_ID', '栏目', 3);
insert into SYS_BIZVIEW (BizType, GUID, PGUID, DATA_GUID, DATA_NAME, DataViewLevel, SortNum, RelateField, MasterField) values
  ('CmsSite', 'BV-CHANNEL', '', 'CMS-CHANNEL', '栏目', 0, 0, null, null),
  ('CmsSite', 'BV-CONTENT', 'BV-CHANNEL', 'CMS-CONTENT', '内容', 1, 0, 'channelid', 'CHANNEL_ID'),
  ('CmsSite', 'BV-PAGE', 'BV-CONTENT', 'CMS-PAGE', '页面', 2, 0, 'contentid', 'id');
insert into SYS_DATAVIEWSHEET values ('BV-CHANNEL', 'FORM-CHANNEL-ADD', 'FORM-CHANNEL-EDIT', 'FORM-CHANNEL-VIEW');
insert into SYS_MODEL values ('CMS-SITE', '<CmsConfig>
  <CmsTreeDEF dataviewguid="CMS-CHANNEL" FieldToNode="CHANNEL_ID" FieldToPNode="PARENT_ID" FieldToNodeName="CHANNEL_NAME" FieldToNodeStatus="STATUS"
    FieldToNodeUrl="URL" namemethod="" contenttemplate="CONTENT_TEMPLATE" indextemplate="INDEX_TEMPLATE" indexpath="/index.shtml" uploaddir="/upload"
    HiddenField="HIDDENCOPY" splitField="ISGROUP" statusField="STATUS" />
  <CmsContent dataviewguid="CMS-CONTENT" contentkey="id" contenttitle="title" contentForeignKey="channelid" lastEditTime="lastedit" isPictureNews="" Url="url" contentAuthor="author" />
  <Cmspages dataviewguid="CMS-PAGE" pagekey="PAGE_ID" pagecontent="content" pageForeignKey="contentid" pageName="filename" />
  <Cmsimages dataviewguid="CMS-IMAGE" imageForeignKey="contentid" imagekey="IMAGE_ID" imageName="imageurl" />
  <CMSPurview dataviewguid="CMS-PURVIEW" Purviewkey="PURVIEW_ID" PurviewForeignKey="CHANNEL_ID" PurviewUser="UserID" PurviewType="" />
  <CMSFtp FtpServer="127.0.0.1" FtpPort="2121" FtpUser="cms" FtpPass="cms" HttpServer="127.0.0.1:2180" />
</CmsConfig>');
