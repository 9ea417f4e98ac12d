/*
 * Adds a client type and a transport type to ResultReport. They default to ClientTypeEnum.None and
 * TransportTypeEnum.String, so an unset report still carries defined values.
 */
namespace model
{
    /// <summary>
    /// 统一返回值实体
    /// </summary>
    public class ResultReportExtend : ResultReport
    {
        ClientTypeEnum clientType=ClientTypeEnum.None;
        public ClientTypeEnum ClientType
        {
            get => clientType;
            set => clientType = value;
        }

        TransportTypeEnum transportType=TransportTypeEnum.String;
        public TransportTypeEnum TransportType
        {
            get => transportType;
            set => transportType = value;
        }


    }
}
