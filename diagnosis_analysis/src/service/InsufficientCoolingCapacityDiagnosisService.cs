using diagnosis_analysis.enums;
using diagnosis_analysis.model;
using System.Collections.Generic;

namespace diagnosis_analysis.service
{
    /// <summary>
    /// 产能不足诊断
    /// </summary>
    public interface InsufficientCoolingCapacityDiagnosisService
    {
        #region - IDU室内机 -
        /// <summary>
        /// 是否室内机制冷-设定及制冷风量低
        /// </summary>
        /// <param name="iduInformationList">IDU室内机</param>
        /// <returns>诊断结果</returns>
        List<ResultEntity> CheckIfIduInDehumidificationMode(List<IduInformation> iduInformationList);

        /// <summary>
        /// 室内机过滤网脏污堵塞
        /// </summary>
        /// <param name="iduInformationList">IDU室内机</param>
        /// <returns>诊断结果</returns>
        List<ResultEntity> CheckIfIduFilterDirtyPlugging(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 是否特定室内机运转低风量
        /// </summary>
        /// <param name="iduInformationList">IDU室内机</param>
        /// <returns>诊断结果</returns>
        List<ResultEntity> CheckIfIduRunLowWindLevel(List<IduInformation> iduInformationList);

        /// <summary>
        /// 特定室内机运转超配
        /// </summary>
        /// <param name="oduInformationList">ODU室外机</param>
        /// <param name="iduInformationList">户内机集合</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        ResultEntity CheckIfIduRunOverload(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 风机
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduFanLow(List<IduInformation> iduInformationList);

        /// <summary>
        /// 特定室内机蒸发器温度高
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduEvaporationTempHigh(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 特定室内机制冷制冷剂流量不足
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduRefrigerantFlowLess(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 系统特定室内机风量低
        /// </summary>
        /// <param name="oduInformationList">ODU室外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        bool CheckIfSysIduAvgFanLow(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 系统特定室内机蒸发温度高
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        bool CheckIfSysIduEvaporationTempeHigh(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 系统特定室内机制冷制冷剂流量不足
        /// </summary>
        /// <param name="iduInformationList">IDU室内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        bool CheckIfSysIduRefrigerantFlowLess(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 仅室内机运转-特定机型仅风机运转
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduWindOnly(List<IduInformation> iduInformationList);

        /// <summary>
        /// 室内机间歇运转-特定室内机设定与实施存在冲突-风机低
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduModeConflict(List<IduInformation> iduInformationList);

        /// <summary>
        /// 特定室内机冷媒流量不足
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduHighPressureLoss(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 室内机间歇频繁运转-切换时三次以上达到设定温度
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduFrequentlyReachesTemp(List<IduInformation> iduInformationList);

        /// <summary>
        /// 特定室内机传感器T2b异常
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduT2bSensorExcption(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 特定室内机传感器T2a异常
        /// </summary>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduT2aSensorExcption(List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 特定室内机散热器泄漏
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfIduExvLeaks(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        #endregion

        #region - ODU室外机 -
        /// <summary>
        /// 特定室外机的ODU阀未打开
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊条件</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfOduNotOpenValve(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 制冷冷媒流量不足
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfOduLimitPowerEnable(List<OduInformation> oduInformationList);

        /// <summary>
        /// 低电压
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfOduLowVoltageEnable(List<OduInformation> oduInformationList);

        /// <summary>
        /// 管路压力损失制冷冷媒不足
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊机型</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfLossPressure(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 是否ODU静音运转
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊机型</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfOduSilent(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 系统制冷冷媒不足
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊规格</param>
        /// <returns>结果集</returns>
        ResultEntity CheckIfSystemLacksrRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 系统多冷媒充填过多
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊规格</param>
        /// <returns>结果集</returns>
        ResultEntity CheckIfSystemMultipleRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 系统制冷冷媒不足-非冷媒
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊规格</param>
        /// <returns>结果集</returns>
        ResultEntity CheckIfSystemNonRefrigerantResult(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 特定室外机放热失效
        /// ODU放热不足
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊机型</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfOduPoorHeatDissipation(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// ODU热岛效应led导致室外风机停止
        /// 室外风机低
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfOduheatIslandeffect(List<OduInformation> oduInformationList);

        /// <summary>
        /// ODU积尘堵塞
        /// 室外脏污堵塞
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfOduDirtyBlocking(List<OduInformation> oduInformationList);

        /// <summary>
        /// IDU的数据有一台无效则全部数据失效
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊机型</param>
        /// <returns>结果集</returns>
        ResultEntity CheckIfIduDataAvailable(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// ODU的数据有一台无效则全部数据失效
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊机型</param>
        /// <returns>结果集</returns>
        ResultEntity CheckIfSysDataAvailable(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 特定室外机蒸发器温度高
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="specialInformationList">设计规格</param>
        /// <returns>结果集</returns>
        List<ResultEntity> CheckIfOduEvaporationTempHigh(List<OduInformation> oduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 系统制冷冷媒不足的诊断封装（条件判断，返回对应的冷媒判断条件，和对应状况下的返回结果）
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊规格</param>
        /// <returns>结果集</returns>
        Dictionary<RefrigerantConditionEnum, ResultEntity> CheckIfSystemLessRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);

        /// <summary>
        /// 系统充填过多冷媒的诊断()条件判断，返回对应的冷媒判断条件，和对应状况下的返回结果
        /// </summary>
        /// <param name="oduInformationList">户外机</param>
        /// <param name="iduInformationList">户内机</param>
        /// <param name="specialInformationList">特殊规格</param>
        /// <returns>结果集</returns>
        Dictionary<RefrigerantConditionEnum, ResultEntity> CheckIfSystemManyRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList);
        #endregion
    }
}
