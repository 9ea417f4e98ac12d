using model;
using System.Collections.Generic;
using System.Data;

namespace handler
{
    /// <summary>
    /// Contract for the device monitoring service. Monitor status and polling status are separate
    /// flags: only monitor status has a setter, while polling status is only read.
    /// </summary>
    public interface MonitorDeviceService
    {
        /// <summary>
        /// 加载参数资源
        /// </summary>
        void LoadParameter(bool isLoad = true);

        /// <summary>
        /// 获取监控状态
        /// </summary>
        bool GetMonitorStatus();

        /// <summary>
        /// 设置监控状态
        /// </summary>
        void SetMonitorStatus(bool value);

        /// <summary>
        /// 获取轮询状态
        /// </summary>
        bool GetPollingStatus();

        /// <summary>
        /// 启动发送线程
        /// </summary>
        void StartTxThread(bool remote = false);

        /// <summary>
        /// 停止发送线程
        /// </summary>
        void StopTxThread(bool refresh = true);

        /// <summary>
        /// isStart defaults to false when no argument is given.
        /// </summary>
        void ClearOldData(bool isStart = false);

        /// <summary>
        /// 获取系统在线的外机数量
        /// </summary>
        int GetOduOnLineCount();

        /// <summary>
        /// 获取系统在线的外机列表
        /// </summary>
        List<int> GetOduOnLineLists();

        /// <summary>
        /// Setter counterpart of GetOduOnLineLists; takes ODU addresses as ints.
        /// </summary>
        void SetOduOnlineLists(List<int> lists);

        /// <summary>
        /// 获取系统在线的外机信息
        /// </summary>
        List<OduInfoEntity> GetOduOnLineInfo();

        /// <summary>
        /// 获取系统在线的内机数量
        /// </summary>
        int GetIduOnLineCount();

        /// <summary>
        /// 获取系统在线的内机列表
        /// </summary>
       List<OnLineIdu> GetIduOnLineLists_Practical();
        /// <summary>
        /// 设置系统在线的内机
        /// </summary>
        void SetIduOnlineLists(List<OnLineIdu> lists);

        /// <summary>
        /// Setter for the online MS list; entries are plain ints, unlike the IDU list.
        /// </summary>
        void SetMsOnlineLists(List<int> lists);

        /// <summary>
        /// Setter for the online ChoppingDevice list; the matching getter is
        /// GetCDOnLineLists_Practical.
        /// </summary>
        void SetChoppingDeviceOnlineLists(List<int> lists);

        /// <summary>
        /// 获取系统在线的内机列表
        /// </summary>
        List<OnLineIdu> GetIduOnLineLists();

        /// <summary>
        /// 获取系统在线的内机信息
        /// </summary>
        List<IduInfoEntity> GetIduOnLineInfo();

        /// <summary>
        /// 获取系统在线的ms列表
        /// </summary>
        List<int> GetMsOnLineLists_Practical();
        
         /// <summary>
        /// 获取系统在线的ChoppingDevice列表
        /// </summary>
        List<int> GetCDOnLineLists_Practical();

         /// <summary>
        /// 给帧报文htm内外机和系数赋值
        /// </summary>
        void SetOduList(List<int> address);
        /// <summary>
        /// Counterpart of SetOduList for indoor units; takes OnLineIdu entries, not ints.
        /// </summary>
        void SetIduList(List<OnLineIdu> onLineIdus);

        /// <summary>
        /// 查询系统
        /// </summary>
        bool QuerySystemInfo(int address);
        /// <summary>
        /// 获取系统内在线的外机列表
        /// </summary>
        List<int> GetOduOnlineInfo(int systemAddress);
        
        /// <summary>
        /// 获取系统内在线的内机列表
        /// </summary>
        List<OnLineIdu> GetIduOnLineInfo(int systemAddress);
        
        /// <summary>
        /// 获取系统内所有数据
        /// </summary>
         DataTable GetSystemAllData();
        /// <summary>
        /// 获取外机内所有数据
        /// </summary>
        DataTable GetOduAllData();
        /// <summary>
        /// 获取内机所有数据
        /// </summary>
        DataTable GetIduAllData();

        /// <summary>
        /// 获取系统基础参数数据
        /// </summary>
        DataTable GetSysBaseData();

        /// <summary>
        /// 获取外机基础参数数据
        /// </summary>
        DataTable GetOduBaseData();

        /// <summary>
        /// 获取内机基础参数数据
        /// </summary>
        DataTable GetIduBaseData();

        /// <summary>
        /// 获取MS基础参数数据
        /// </summary>
        DataTable GetMsBaseData();

        /// <summary>
        /// 获取ChoppingDevice参数数据
        /// </summary>
        DataTable GetCDBaseData();

        /// <summary>
        /// 获取系统参数视图数据
        /// </summary>
        DataTable GetSystemViewData();

        /// <summary>
        /// Takes no arguments and returns nothing; it works on the service's own state.
        /// </summary>
        void RefreshParameterView();

        /// <summary>
        /// 获取外机视图数据
        /// </summary>
        DataTable GetOduViewData(List<int> lists);

        /// <summary>
        /// 获取内机视图数据
        /// </summary>
        DataTable GetIduViewData(List<int> lists);

        /// <summary>
        /// 获取MS视图数据
        /// </summary>
        DataTable GetMsViewData(List<int> lists);

        /// <summary>
        /// 获取ChoppingDevice视图数据
        /// </summary>
        DataTable GetChoppingDeviceViewData(List<int> lists);

        /// <summary>
        /// 加载系统视图
        /// </summary>
        void LoadSystemViewData<T>(T entity, int address);

        /// <summary>
        /// 加载外机视图
        /// </summary>
        void LoadOduViewData<T>(T entity, int address);

        /// <summary>
        /// 加载外机信息
        /// </summary>
        void LoadOduInfo<T>(T entity, int address, string cmd);

        /// <summary>
        /// 加载内机视图
        /// </summary>
        void LoadIduViewData<T>(T entity, int address);

        /// <summary>
        /// 加载内机信息
        /// </summary>
        void LoadIduInfo<T>(T entity, int address,string cmd, bool b);

        /// <summary>
        /// 加载MS视图
        /// </summary>
        void LoadMsViewData<T>(T entity, int address);

        /// <summary>
        /// 加载ChoppingDevice视图
        /// </summary>
        void LoadChoppingDeviceViewData<T>(T entity, int address);

        /// <summary>
        /// 创建视图
        /// </summary>
        void CreateView();

        /// <summary>
        /// 连接外机
        /// </summary>
        bool ConnectOdu(int systemAddress, int oduAddress);

        /// <summary>
        /// Indoor counterpart of ConnectOdu; returns whether the connection succeeded.
        /// </summary>
        bool ConnectIdu(int systemAddress, int iduAddress);

        /// <summary>
        /// Turns data saving on or off.
        /// </summary>
        void SetSaveDataStatus(bool value);

        /// <summary>
        /// Returns the serial reply as raw bytes.
        /// </summary>
        byte[] GetSerialReplyMessage();

        /// <summary>
        /// Replaces the system protocol commands with the given list.
        /// </summary>
        void SetSystemProtocolCommand(List<SystemProtocolCommandEntity> entities);

        /// <summary>
        /// Returns the intermediate variable command entries.
        /// </summary>
        List<IntermediateVariableProtocolCommandEntity> GetIntermediateVariableCommandTransceiverData();

        /// <summary>
        /// Modbus points; TCP points come from the separate method below, matching the Modbus and
        /// Modbus_TCP device types.
        /// </summary>
        List<ModbusDevicePointInfo> GetModbusDevicePoints();

        /// <summary>
        /// Points for Modbus TCP devices, kept apart from the serial Modbus list.
        /// </summary>
        List<ModbusDevicePointInfo> GetModbusTcpDevicePoints();

        /// <summary>
        /// Callback with no arguments, assigned by the caller.
        /// </summary>
        System.Action LoadParamListOriginAction { get; set; }

        /// <summary>
        /// 获取协议版本
        /// </summary>
        ProtocolVersionEnum GetProtocolVersion(ProtocolVersionEnum protocolVersion);

        /// <summary>
        /// Sets the frame count as an int.
        /// </summary>
        void SetDataFrames(int frames);
        /// <summary>
        /// Takes no arguments; it acts on the service's own hint state.
        /// </summary>
        void SetVarHintState();
    }
}
