-- Schema of the configuration database (Config/Config.db), applied by SQLiteHelper when the file is absent.
-- Every table the code reads through SQLiteHelper.ConfigDb. Declared types matter to System.Data.SQLite:
-- INT->Int32 (enum properties and sort need it), INTEGER->Int64, varchar->String, DateTime->DateTime, double->Double.
CREATE TABLE Users (
  UserId varchar PRIMARY KEY, Password varchar, Date DateTime,
  Finally INT DEFAULT 0, Memory INT DEFAULT 0, AutoLogin INT DEFAULT 0, Visible INT DEFAULT 1);
CREATE TABLE SystemSetting (
  Uid INT DEFAULT 1, Language INT DEFAULT 0, Unit INT DEFAULT 0, RefreshDataTime INT DEFAULT 5,
  PollTheIntermediateVariable INT DEFAULT 0, FaultExprotPath varchar DEFAULT '',
  SerialPortName varchar DEFAULT 'Auto', SerialParity INT DEFAULT 0, SerialStopBits INT DEFAULT 1,
  SocketServiceHost varchar DEFAULT '', SocketServicePort INT DEFAULT 0, PollingCycleTime INT DEFAULT 0,
  AutoExportTime INT DEFAULT 0, AutoExportSwitch INT DEFAULT 0, CurveSubsection INT DEFAULT 0,
  RegisterAddressBit INT DEFAULT 0, CoilAddressBit INT DEFAULT 0, ReportToCloud INT DEFAULT 1,
  VarDataExportByPage INT DEFAULT 0, VarDataExportAll INT DEFAULT 0, VarConfigFilesUid varchar DEFAULT '',
  ExpConfigFilesUid varchar DEFAULT '', SocketServiceHostName varchar DEFAULT '', UUTVerify INT DEFAULT 0,
  UUTVerifyContent varchar DEFAULT '', PortName_Rtu varchar DEFAULT '', BaudRate_Rtu INT DEFAULT 19200,
  AutoCheckCommandPoll INT DEFAULT 0, CollectAllCommandIntervals INT DEFAULT 0, SerialTimeOut INT DEFAULT 2000,
  PollingCycles INT DEFAULT 0);
CREATE TABLE SerialPortInfo (
  PortName varchar DEFAULT 'Auto', BaudRate INT DEFAULT 4800, StopBits INT DEFAULT 1, Parity INT DEFAULT 0,
  DataBits INT DEFAULT 8, RegisterNum INT DEFAULT 0, CoilNum INT DEFAULT 0, ProtocolVersion INT,
  FinallyTag INT DEFAULT 0, PortName_Rtu varchar DEFAULT '', BaudRate_Rtu INT DEFAULT 19200);
CREATE TABLE MiscData ("Property" varchar DEFAULT '', "Value" varchar DEFAULT '',
  CONSTRAINT "MiscData_PK" PRIMARY KEY("Property"));
CREATE TABLE Notify (Id INTEGER PRIMARY KEY AUTOINCREMENT, Content varchar, Source varchar,
  State INT DEFAULT 0, DateTime DateTime);
CREATE TABLE Unit (UId INTEGER PRIMARY KEY AUTOINCREMENT, UnitStr varchar);
CREATE TABLE RemoteService (Id INTEGER PRIMARY KEY AUTOINCREMENT, ServiceIp varchar, ServiceName varchar,
  ServicePort INT, LocalHostIp varchar);
CREATE TABLE SystemProtocolCommand (Command varchar, Status INT DEFAULT 1,
  ProtocolVersion INT, DeviceType INT DEFAULT 0);
CREATE TABLE IntermediateVariableProtocolCommand (Command varchar, Status INT DEFAULT 1,
  ProtocolVersion INT DEFAULT 0, SerialPortName varchar DEFAULT '', VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE IntermediateVariableArea (Uid INTEGER PRIMARY KEY AUTOINCREMENT, AreaIndex INT, AreaName varchar,
  DeviceType INT, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE IntermediateVariableConfig (Keys VARCHAR,ParametersPage INT,ParametersName VARCHAR,Bytes INT,Bitnum INT,Bitofs INT,IsUint INT DEFAULT 0,Formula VARCHAR,Area INT DEFAULT 0,IsVisible INT DEFAULT 0,Sort INT,ChartVisible INT,YAxisArea INT DEFAULT 1,DecoderSequence INT DEFAULT 0,ProtocolVersion INT DEFAULT 0,"MinValue" INT DEFAULT 0,"MaxValue" INT DEFAULT 0,IsErrorField INT DEFAULT 0,SerialPortName VARCHAR,FilesName VARCHAR DEFAULT '',DataType INT DEFAULT 0,Enums VARCHAR DEFAULT '',VarConfigFilesUid VARCHAR DEFAULT '',Alias VARCHAR DEFAULT '',Imperial VARCHAR,Metric VARCHAR,HiLightTag INT DEFAULT 0);
CREATE TABLE FaultCodeZH (Uid INTEGER PRIMARY KEY AUTOINCREMENT, FaultCode varchar, FaultName varchar,
  FaultDescription varchar, FaultCause varchar, FaultRecover varchar, PicturePath varchar,
  DeviceType INT, Versions INT, IsZENBETECLink INT DEFAULT 0);
CREATE TABLE FaultCodeEN (Uid INTEGER PRIMARY KEY AUTOINCREMENT, FaultCode varchar, FaultName varchar,
  FaultDescription varchar, FaultCause varchar, FaultRecover varchar, PicturePath varchar,
  DeviceType INT, Versions INT, IsZENBETECLink INT DEFAULT 0);
CREATE TABLE FaultAnalysisParameter (Uid INT, Fields varchar, ParametersName varchar, Cn varchar, En varchar, Type INT);
CREATE TABLE FirmwarePackage (Uid varchar PRIMARY KEY, Main_Type INT, Sub_Type INT, Versions varchar,
  Address INTEGER, Size INTEGER, CreateDateTime DateTime, Remark varchar DEFAULT '', Path varchar);
CREATE TABLE UpgradeTask (Uid varchar PRIMARY KEY, TaskName varchar, Versions varchar, TaskStatus INT,
  UpgradeDateTime varchar, MainType INT, SubType INT, DeviceAddress INT, SystemAddress INT, TaskType INT,
  IsBroadcast INT, PackagesUid varchar, CoerceUpgrade INT, UpgradeProtocol INT, UpgradeProgress INT,
  Period INT, Interval INT, CreateDateTime varchar, Enabled INT DEFAULT 1, ModeType INT DEFAULT 0,
  Remark varchar DEFAULT '', TaskUpgradeTime varchar);
CREATE TABLE UpgradeTaskDetail (Uid varchar, BUid varchar, SystemAddress INT, DeviceAddress INT, Versions varchar,
  UpgradeDateTime varchar, Progress double DEFAULT 0, UpgradeStatus INT, MainType INT, SubType INT,
  UpgradeProject varchar);
CREATE TABLE ODUParameter (fields varchar, visible INT DEFAULT 0, chartVisible INT DEFAULT 0, colors varchar DEFAULT '',
  minValue double DEFAULT 0, maxValue double DEFAULT 0, metric varchar DEFAULT '', imperial varchar DEFAULT '',
  format INT DEFAULT 0, viewVisible INT DEFAULT 1, ProtocolVersion INT DEFAULT -1, command varchar DEFAULT '',
  area INT DEFAULT 0, sort INT DEFAULT 0, yAxisArea INT DEFAULT 1, HiLightTag INT DEFAULT 0);
CREATE TABLE IDUParameter (fields varchar, visible INT DEFAULT 0, chartVisible INT DEFAULT 0, colors varchar DEFAULT '',
  minValue double DEFAULT 0, maxValue double DEFAULT 0, metric varchar DEFAULT '', imperial varchar DEFAULT '',
  format INT DEFAULT 0, viewVisible INT DEFAULT 1, ProtocolVersion INT DEFAULT -1, command varchar DEFAULT '',
  area INT DEFAULT 0, sort INT DEFAULT 0, yAxisArea INT DEFAULT 1, HiLightTag INT DEFAULT 0);
CREATE TABLE SystemParameter (fields varchar, visible INT DEFAULT 0, chartVisible INT DEFAULT 0, colors varchar DEFAULT '',
  minValue double DEFAULT 0, maxValue double DEFAULT 0, metric varchar DEFAULT '', imperial varchar DEFAULT '',
  format INT DEFAULT 0, viewVisible INT DEFAULT 1, ProtocolVersion INT DEFAULT -1, command varchar DEFAULT '',
  area INT DEFAULT 0, sort INT DEFAULT 0, yAxisArea INT DEFAULT 1, HiLightTag INT DEFAULT 0);
CREATE TABLE MsParameter (fields varchar, visible INT DEFAULT 0, chartVisible INT DEFAULT 0, colors varchar DEFAULT '',
  minValue double DEFAULT 0, maxValue double DEFAULT 0, metric varchar DEFAULT '', imperial varchar DEFAULT '',
  format INT DEFAULT 0, viewVisible INT DEFAULT 1, ProtocolVersion INT DEFAULT -1, command varchar DEFAULT '',
  area INT DEFAULT 0, sort INT DEFAULT 0, yAxisArea INT DEFAULT 1, HiLightTag INT DEFAULT 0);
CREATE TABLE ChoppingDeviceParameter (fields varchar, visible INT DEFAULT 0, chartVisible INT DEFAULT 0, colors varchar DEFAULT '',
  minValue double DEFAULT 0, maxValue double DEFAULT 0, metric varchar DEFAULT '', imperial varchar DEFAULT '',
  format INT DEFAULT 0, viewVisible INT DEFAULT 1, ProtocolVersion INT DEFAULT -1, command varchar DEFAULT '',
  area INT DEFAULT 0, sort INT DEFAULT 0, yAxisArea INT DEFAULT 1, HiLightTag INT DEFAULT 0);
CREATE TABLE ExperimentParameter (fields varchar, visible INT DEFAULT 0, chartVisible INT DEFAULT 0, colors varchar DEFAULT '',
  minValue double DEFAULT 0, maxValue double DEFAULT 0, metric varchar DEFAULT '', imperial varchar DEFAULT '',
  format INT DEFAULT 0, viewVisible INT DEFAULT 1, ProtocolVersion INT DEFAULT -1, command varchar DEFAULT '',
  area INT DEFAULT 0, sort INT DEFAULT 0, yAxisArea INT DEFAULT 1, HiLightTag INT DEFAULT 0);
CREATE TABLE ModbusDevicePoint (Id varchar, DeviceName varchar, SlavedId INT, FunctionCode INT, RegisterAddress INT,
  RegisterAddressBit INT, DataType INT DEFAULT 0, Factor double, ParametersName varchar, IsVisible INT DEFAULT 0,
  Metric varchar DEFAULT '', Imperial varchar DEFAULT '', Colors varchar DEFAULT '', MinValue double DEFAULT 0,
  MaxValue double DEFAULT 0, ChartVisible INT DEFAULT 0, ViewVisible INT DEFAULT 1, ProtocolVersion INT,
  Area INT DEFAULT 0, Sort INT DEFAULT 0, YAxisArea INT DEFAULT 1, Operate INT DEFAULT 0, Formula varchar DEFAULT '',
  CollectMode INT DEFAULT 0, Ip varchar DEFAULT '', Port INT, HiLightTag INT DEFAULT 0);
CREATE TABLE ModbusTcpDevicePoint (Id varchar, DeviceName varchar, SlavedId INT, FunctionCode INT, RegisterAddress INT,
  RegisterAddressBit INT, DataType INT DEFAULT 0, Factor double, ParametersName varchar, IsVisible INT DEFAULT 0,
  Metric varchar DEFAULT '', Imperial varchar DEFAULT '', Colors varchar DEFAULT '', MinValue double DEFAULT 0,
  MaxValue double DEFAULT 0, ChartVisible INT DEFAULT 0, ViewVisible INT DEFAULT 1, ProtocolVersion INT,
  Area INT DEFAULT 0, Sort INT DEFAULT 0, YAxisArea INT DEFAULT 1, Operate INT DEFAULT 0, Formula varchar DEFAULT '',
  CollectMode INT DEFAULT 0, Ip varchar DEFAULT '', Port INT, HiLightTag INT DEFAULT 0);
CREATE TABLE Command_V6 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_V4 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_FRM (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_ED (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_23_0 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_23_1 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_24_0 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_24_1 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_73_0 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_73_1 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_74_0 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_74_1 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_2D (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_MS23_100 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
CREATE TABLE Command_MS23_1 (command varchar, uid varchar, name varchar, merge INT DEFAULT -1, byteofs INT, bitofs INT, bitnum INT,
  remarks varchar, remarksEn varchar, formula INT DEFAULT 0, visible INT DEFAULT 1, "values" INT DEFAULT 0,
  option varchar, optionEn varchar, authority INT DEFAULT 0, level INT DEFAULT 0, zh varchar, en varchar,
  page_parameter INT DEFAULT 0, protocolVersion INT, serialPortName varchar, VarConfigFilesUid varchar DEFAULT '');
