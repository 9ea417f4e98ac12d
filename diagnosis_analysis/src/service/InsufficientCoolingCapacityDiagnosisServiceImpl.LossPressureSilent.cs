/*
 * Flags two cooling-capacity conditions from unit samples keyed by timestamp: a sustained gap
 * between indoor and evaporating temperature, and outdoor units running in a silent mode. Both
 * methods raise alarms only at timestamps also found in the shared
 * iduAvgEvaporationTempHighTimeGroup field, so that collection must be filled before they run.
 * Both end with the same real-time filter, driven by appData, that keeps results only at the last
 * outdoor sample's time or one minute before it.
 */
using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : InsufficientCoolingCapacityDiagnosisService
    {
        public List<ResultEntity> CheckIfLossPressure(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            List<ResultEntity> tempList = new List<ResultEntity>();
            // The first non-null protocol version decides which formula is used below; if none is
            // present it stays null, neither branch can match, and no diagnosis ever starts.
            int? protocol_version = specialInformationList.Where(specialInformation => specialInformation.Protocol_version != null).Select(specialInformation => specialInformation.Protocol_version).FirstOrDefault();
            IEnumerable<IGrouping<DateTime?, IduInformation>> iduInformationTimeGroup = iduInformationList.GroupBy(iduInformation => iduInformation.TimeStamp);
            bool isInDiagnosis = false;//是否开启诊断
            DateTime lastDateTime = new DateTime();
            double diagnosisDurationValue = 0;//诊断的持续的总时间
            foreach (IGrouping<DateTime?, IduInformation> iduInformation in iduInformationTimeGroup)
            {
                DateTime currentDateTime = iduInformation.Key.GetValueOrDefault();
                // Each average covers only indoor units at this timestamp that are in the 关机前
                // on/off state, in fan or heating mode, and needing power. Average skips null
                // readings, and when no unit qualifies it yields null, which GetValueOrDefault
                // turns into 0.
                double iduAvgTempCurrent = iduInformationList.Where(w => w.TimeStamp.Equals(currentDateTime) && (w.Idu_onoff == (int)IduOnOffE.关机前) && (w.Idu_run_mode == (int)IduRunModeE.Fan || w.Idu_run_mode == (int)IduRunModeE.Heating) && w.Idu_need_power == (int)IduNeedPowerE.Need).Select(s => s.Indoor_temp_t2).Average().GetValueOrDefault();
                double iduAvgTemq2bCurrent = iduInformationList.Where(w => w.TimeStamp.Equals(currentDateTime) && (w.Idu_onoff == (int)IduOnOffE.关机前) && (w.Idu_run_mode == (int)IduRunModeE.Fan || w.Idu_run_mode == (int)IduRunModeE.Heating) && w.Idu_need_power == (int)IduNeedPowerE.Need).Select(s => s.Indoor_temp_t2b).Average().GetValueOrDefault();
                double iduAvgShCurrent = iduInformationList.Where(w => w.TimeStamp.Equals(currentDateTime) && (w.Idu_onoff == (int)IduOnOffE.关机前) && (w.Idu_run_mode == (int)IduRunModeE.Fan || w.Idu_run_mode == (int)IduRunModeE.Heating) && w.Idu_need_power == (int)IduNeedPowerE.Need).Select(s => s.Indoor_sh).Average().GetValueOrDefault();
                double iduAvgEvaporationTempCurrent = iduInformationList.Where(w => w.TimeStamp.Equals(currentDateTime) && (w.Idu_onoff == (int)IduOnOffE.关机前) && (w.Idu_run_mode == (int)IduRunModeE.Fan || w.Idu_run_mode == (int)IduRunModeE.Heating) && w.Idu_need_power == (int)IduNeedPowerE.Need).Select(s => s.System_teMin).Average().GetValueOrDefault();

                // Duration is added before the condition is re-evaluated, so the gap since the
                // previous sample counts only if that sample met the condition. One failing sample
                // resets the total to 0.
                if (isInDiagnosis)
                {
                    diagnosisDurationValue += CalculationTimeDisparity(currentDateTime, lastDateTime);
                }
                else
                {
                    diagnosisDurationValue = 0;
                }

                bool isMatchRequirementDataTime = iduAvgEvaporationTempHighTimeGroup.Select(item => item.TimeStamp).Contains(currentDateTime);
                // An alarm needs at least 11 accumulated from CalculationTimeDisparity, and the
                // current timestamp must be in the shared high-evaporation-temperature set.
                if ((diagnosisDurationValue >= 11) && isMatchRequirementDataTime)
                {
                    tempList.Add(new ResultEntity()
                    {
                        AlarmStatus = (true),
                        AlarmTime = currentDateTime
                    });
                }

                // Protocol 0 subtracts superheat and minimum evaporating temperature from t2b.
                // Protocol 1 subtracts that temperature from the lower of t2 and t2b. For example,
                // with protocol 1, t2 20, t2b 18 and teMin 5 give 18 - 5 = 13 > 12, so diagnosis
                // is on for the next sample.
                if ((protocol_version == 0 && (iduAvgTemq2bCurrent - iduAvgShCurrent - iduAvgEvaporationTempCurrent > 12))
                    || (protocol_version == 1 && Math.Min(iduAvgTempCurrent, iduAvgTemq2bCurrent) - iduAvgEvaporationTempCurrent > 12))
                {
                    isInDiagnosis = true;
                }
                else
                {
                    isInDiagnosis = false;
                }

                lastDateTime = currentDateTime;
            }

            // Only one alarm is reported, the one with the latest qualifying timestamp.
            if (tempList.Count > 0)
            {
                ResultEntity lastAlarm = tempList.Last();//一般取最后一条诊断为真的数据即可，边界值不保留
                resultEntityList.Add(lastAlarm);
            }

            // In real-time mode a result survives only if its time equals the last outdoor
            // sample's timestamp or is exactly one minute earlier, so older alarms are dropped.
            if (appData.IsDiagnosisRealTime.GetValueOrDefault() && resultEntityList.Count > 0)
            {
                DateTime lastTime = oduInformationList.Last().TimeStamp.GetValueOrDefault();
                resultEntityList = resultEntityList.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
            }

            return resultEntityList;
        }

        public List<ResultEntity> CheckIfOduSilent(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            List<ResultEntity> resultEntityList = new List<ResultEntity>();
            // Keeps samples whose silent level lies in the inclusive range from 标准静音 to 超级静音,
            // giving one candidate alarm per sample.
            List<ResultEntity> tempList = oduInformationList.Where(item => item.Odu_silent >= (int)OduSilentE.标准静音 && item.Odu_silent <= (int)OduSilentE.超级静音).Select(item => new ResultEntity()
            {
                AlarmStatus = (true),
                AlarmTime = item.TimeStamp,
                DeviceAddress = item.OduAddress,
                OduSilent = item.Odu_silent
            }).ToList();

            // Candidates survive only at timestamps also present in the
            // high-evaporation-temperature set.
            resultEntityList = tempList.Where(item => iduAvgEvaporationTempHighTimeGroup.Select(w => w.TimeStamp).Contains(item.AlarmTime)).ToList();
            if (resultEntityList.Count > 0)
            {
                // Collapses the candidates to one result per outdoor address, taking the time and
                // silent level from that address's last candidate in input order.
                resultEntityList = resultEntityList.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity
                {
                    AlarmStatus = true,
                    DeviceAddress = item.Key,
                    AlarmTime = item.Last().AlarmTime,
                    OduSilent = item.Last().OduSilent
                }).ToList();
            }

            // Applies the same real-time window as the loss-pressure check, measured from the last
            // outdoor sample.
            if (appData.IsDiagnosisRealTime.GetValueOrDefault() && resultEntityList.Count > 0)
            {
                DateTime lastTime = oduInformationList.Last().TimeStamp.GetValueOrDefault();
                resultEntityList = resultEntityList.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
            }

            return resultEntityList;
        }
    }
}
