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
