create table Number (Id integer primary key autoincrement, GroupId integer not null default 1, ShowOrder integer,
  Col1 text, Col2 text, Col3 text, Col4 text, Col5 text, Col6 text, Col7 text, Col8 text, Col9 text, Col10 text);
create table Goal (Id integer primary key autoincrement, LuckyItemNumber text, BatchId integer, GoalIndex integer,
  ShowNumber text, col3 integer, IsPrepare integer not null default 0, Status integer, Time datetime);
create table NameGroup (Id integer primary key autoincrement, Name text);
insert into NameGroup (Id, Name) values (1, '默认分组');
create table Setting (Name text primary key, Value text);
insert into Setting (Name, Value) values ('DBKey', '1');
insert into Setting (Name, Value) values ('COMMON_PRINT_ENABLE', '0');
insert into Setting (Name, Value) values ('LuckyDrawMainForm.sql_running_where_execept_ids.format', ' and Id not in ({0})');
insert into Setting (Name, Value) values ('LuckyDrawMainForm.sql_running_where_include_ids.format', ' and Id in ({0})');
insert into Setting (Name, Value) values ('LuckyDrawMainForm.sql_running_where_group_name.format', ' and GroupId in (select Id from {0} where Name = {1})');
create table Log (Id integer primary key autoincrement, Type integer, Content text, Time datetime);
