/*
 * Raises refrigerant and valve alarms from outdoor-unit (ODU) and indoor-unit (IDU) time-series
 * samples. Two system checks compare appData's TRR refrigerant value and status code against the
 * last non-null ODU threshold. Two per-IDU checks walk each unit's samples in list order, adding
 * up minutes while a condition seen on the previous sample held, and look up timestamps in
 * iduAvgRefrigerantFlowLessTimeGroup. Both per-IDU checks only read that list, so it must be
 * filled before either runs. In real-time diagnosis they keep only alarms at the last IDU sample's
 * timestamp or one minute before it.
 */
using diagnosis_analysis.model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace diagnosis_analysis.service
{
	public partial class InsufficientCoolingCapacityDiagnosisServiceImpl : InsufficientCoolingCapacityDiagnosisService
	{

		private List<MatchRequirementDataTime> oduRunCoolEnoughTimeGroup = new List<MatchRequirementDataTime>();//制冷充足时间
		private List<MatchRequirementDataTime> iduFanLowTimeGroup = new List<MatchRequirementDataTime>();//风机低速时间
		private List<MatchRequirementDataTime> iduEvaporationTempHighTimeGroup = new List<MatchRequirementDataTime>();//蒸发温度高时间(送风)
		private List<MatchRequirementDataTime> iduRefrigerantFlowLessTimeGroup = new List<MatchRequirementDataTime>();//冷媒流量小
		private List<MatchRequirementDataTime> iduAvgFanLowTimeGroup = new List<MatchRequirementDataTime>();//平均风机低速时间
		// 判斷冷媒足夠時，取出冷媒回路均蒸發溫度 (t2b_avg)過高的時間
		private List<MatchRequirementDataTime> iduAvgEvaporationTempHighTimeGroup = new List<MatchRequirementDataTime>();//平均蒸发温度高时间(送风)
		/// <summary>
		/// The per-IDU checks test only whether a sample's TimeStamp appears here. Address is not
		/// compared, so an entry for any unit matches.
		/// </summary>
		private List<MatchRequirementDataTime> iduAvgRefrigerantFlowLessTimeGroup = new List<MatchRequirementDataTime>();//平均冷媒流量小

		public bool isIduAbilityNotEnoughNoReason = true;
		/// <summary>
		/// 判斷是否該系統所有冷媒判斷皆為正常，無原因判斷製冷能力不足，將此案例修改為-99不進行判斷，將此參數提出
		/// </summary>
		public bool isSysAbilityNotEnoughNoReason = true;
		/// <summary>
		/// Returns one system-level result. AlarmStatus and the two refrigerant fields are set only
		/// when the refrigerant is judged too low. Otherwise the freshly constructed entity is
		/// returned as is.
		/// </summary>
		public ResultEntity CheckIfSystemLacksrRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
		{
			ResultEntity result = new ResultEntity();
			// Last() throws InvalidOperationException when no ODU row has a non-null
			// RefrigerantThreshold1.
			double thresholdBlowOil1 = oduInformationList.Where(item => item.RefrigerantThreshold1 != null).Select(item => item.RefrigerantThreshold1).Last().GetValueOrDefault();
			double thresholdBlowOil2 = oduInformationList.Where(item => item.RefrigerantThreshold2 != null).Select(item => item.RefrigerantThreshold2).Last().GetValueOrDefault();

			double refrigerant = appData.TrrRefrigerant.GetValueOrDefault();
			int statusRefrigerant = appData.TrrRefrigerantStatus.GetValueOrDefault();
			// Status 0xff means the numeric test applies. With threshold 2, a refrigerant value of
			// -10.5 alarms because it is below -10, while -10 does not. Status codes 1 to 6 alarm
			// whatever the value.
			if ((refrigerant < -(thresholdBlowOil1 * 5) && statusRefrigerant == 0xff) || (statusRefrigerant >= 1 && statusRefrigerant <= 6))
			{
				result.AlarmStatus = true;
				result.SystemRefrigerantResult = refrigerant;
				result.SystemRefrigerantStatus = statusRefrigerant;
			}
			return result;
		}

		/// <summary>
		/// Mirror of CheckIfSystemLacksrRefrigerant for excess refrigerant. It uses the same
		/// threshold and factor of 5, but checks the positive side.
		/// </summary>
		public ResultEntity CheckIfSystemMultipleRefrigerant(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
		{
			ResultEntity result = new ResultEntity();
			double thresholdRefrigerant = oduInformationList.Where(item => item.RefrigerantThreshold1 != null).Select(item => item.RefrigerantThreshold1).Last().GetValueOrDefault();

			double thresholdBlowOil2 = oduInformationList.Where(item => item.RefrigerantThreshold2 != null).Select(item => item.RefrigerantThreshold2).Last().GetValueOrDefault();

			double refrigerant = appData.TrrRefrigerant.GetValueOrDefault();
			int statusRefrigerant = appData.TrrRefrigerantStatus.GetValueOrDefault();
			// With threshold 2 and status 0xff, a refrigerant value of 10 or more alarms. Status
			// codes 8 to 13 alarm whatever the value.
			if ((refrigerant >= thresholdRefrigerant * 5 && statusRefrigerant == 0xff) || (statusRefrigerant >= 8 && statusRefrigerant <= 13))
			{
				result.AlarmStatus = true;
				result.SystemRefrigerantResult = refrigerant;
				result.SystemRefrigerantStatus = statusRefrigerant;
			}
			return result;
		}

		/// <summary>
		/// Flags an IDU after a long run of samples with Idu_onoff 0, when the ODU has also met the
		/// hot-blow condition for at least 10 minutes and refrigerant flow has been low for at
		/// least 20. It returns at most one alarm per address.
		/// </summary>
		public List<ResultEntity> CheckIfIduExvLeaks(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
		{
			List<ResultEntity> result = new List<ResultEntity>();
			var inGroups = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
			foreach (var iduInformations in inGroups)
			{
				int iduAddress = iduInformations.Key.GetValueOrDefault();
				bool isOpenStatus = false;
				double openValveTime = 0;
				bool isHotBlow = false;
				double openValveHotBlow = 0;
				bool isCloseValve = false;
				double closeValveTime = 0;
				DateTime lastTime = new DateTime();
				foreach (IduInformation iduInformation in iduInformations)
				{
					DateTime currentDateTime = iduInformation.TimeStamp.GetValueOrDefault();
					int iduStatus = iduInformation.Idu_onoff.GetValueOrDefault();
					double indoorTempT1 = iduInformation.Indoor_temp_t1.GetValueOrDefault();
					double indoorTempT2 = iduInformation.Indoor_temp_t2.GetValueOrDefault();
					double indoorTempT2a = iduInformation.Indoor_temp_t2a.GetValueOrDefault();
					double indoorTempT2b = iduInformation.Indoor_temp_t2b.GetValueOrDefault();


					// Takes the maximum over ODU rows with exactly this timestamp. If no row
					// matches, Max yields null and all five values become 0.
					double oduDsh = oduInformationList.Where(item => item.TimeStamp.Equals(currentDateTime)).Select(item => item.Odu_dsh).Max().GetValueOrDefault();
					double oduTg = oduInformationList.Where(item => item.TimeStamp.Equals(currentDateTime)).Select(item => item.Odu_tg).Max().GetValueOrDefault();
					double oduTe = oduInformationList.Where(item => item.TimeStamp.Equals(currentDateTime)).Select(item => item.Odu_te).Max().GetValueOrDefault();
					double oduTemp71 = oduInformationList.Where(item => item.TimeStamp.Equals(currentDateTime)).Select(item => item.Odu_t71).Max().GetValueOrDefault();
					double oduTemp72 = oduInformationList.Where(item => item.TimeStamp.Equals(currentDateTime)).Select(item => item.Odu_t72).Max().GetValueOrDefault();

					// The flags are set at the end of the previous iteration, so the gap since
					// lastTime counts toward a state only if the previous sample was in it. The
					// first sample always resets, so the default lastTime is never subtracted.
					if (isOpenStatus)
					{
						openValveTime += CalculationTimeDisparity(currentDateTime, lastTime);
					}
					else
					{
						openValveTime = 0;
					}

					// With samples one minute apart and Idu_onoff 0 from t0, openValveTime reaches
					// 32 at t32, and only then are the inner counters updated.
					if (openValveTime > 31)
					{
						//关机
						if (isHotBlow)
						{
							openValveHotBlow += CalculationTimeDisparity(currentDateTime, lastTime);
						}
						else
						{
							openValveHotBlow = 0;
						}

						if (isCloseValve)
						{
							closeValveTime += CalculationTimeDisparity(currentDateTime, lastTime);
						}
						else
						{
							closeValveTime = 0;
						}
						// isCloseValve is refreshed only inside this block, so closeValveTime
						// grows from the next sample onward while each timestamp stays in the
						// low-flow list.
						bool iduRefrigerantFlowLessTimeGroup = this.iduAvgRefrigerantFlowLessTimeGroup.Select(item => item.TimeStamp).Contains(currentDateTime);
						isCloseValve = iduRefrigerantFlowLessTimeGroup;
						// The check runs on every qualifying sample, so a long episode adds many
						// entries. These are merged below.
						if (openValveHotBlow >= 10 && closeValveTime >= 20)
						{
							result.Add(new ResultEntity
							{
								AlarmStatus = true,
								AlarmTime = currentDateTime,
								DeviceAddress = iduAddress
							});
						}
					}
					if (iduStatus == 0)
					{
						isOpenStatus = true;
					}
					else
					{
						isOpenStatus = false;
					}
					// The hot-blow condition requires ODU discharge superheat below 30, with
					// Odu_tg and the larger of Odu_t71/Odu_t72 each within 5 of Odu_te.
					if (oduDsh < 30 && oduTg - oduTe < 5 && Math.Max(oduTemp71, oduTemp72) - oduTe < 5)
					{
						isHotBlow = true;
					}
					else
					{
						isHotBlow = false;
					}
					lastTime = currentDateTime;
				}
			}
			if (result.Count() > 0)
			{
				// Collapses the alarms to one per DeviceAddress, keeping the latest AlarmTime.
				result = result.GroupBy(item => item.DeviceAddress).Select(item => new ResultEntity { AlarmStatus = true, DeviceAddress = item.Key, AlarmTime = item.Max(m => m.AlarmTime) }).ToList();
			}

			if (appData.IsDiagnosisRealTime.GetValueOrDefault())
			{
				if (result.Count > 0)
				{
					// The final row of iduInformationList is treated as now. The list cannot be
					// empty here, because alarms exist only if rows did.
					DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
					result = result.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
				}
			}
			return result;
		}

		/// <summary>
		/// Returns one system-wide alarm, with DeviceAddress null, only when every IDU that ever
		/// ran in mode 2 or 4 has itself met the low-cooling-difference condition for 11 or more
		/// minutes at a low-flow timestamp.
		/// </summary>
		public List<ResultEntity> CheckIfOduNotOpenValve(List<OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
		{
			List<ResultEntity> result = new List<ResultEntity>();
			List<ResultEntity> resultTmp = new List<ResultEntity>();
			List<int> iduRunningMin = new List<int>();
			var inGroups = iduInformationList.GroupBy(iduInformation => iduInformation.IduAddress);
			foreach (var iduInformations in inGroups)
			{
				int iduAddress = iduInformations.Key.GetValueOrDefault();
				bool isFlag = false;
				DateTime lastTime = new DateTime();
				double sum = 0;
				foreach (IduInformation iduInformation in iduInformations)
				{
					DateTime currentDateTime = iduInformation.TimeStamp.GetValueOrDefault();
					int iduRunMode = iduInformation.Idu_run_mode.GetValueOrDefault();
					int iduStatus = iduInformation.Idu_onoff.GetValueOrDefault();
					int iduIsOn = iduInformation.Idu_need_power.GetValueOrDefault();
					double systemTempMin = iduInformation.System_teMin.GetValueOrDefault();
					double systemTempS = iduInformation.System_tes.GetValueOrDefault();
					double indoorTempT1 = iduInformation.Indoor_temp_t1.GetValueOrDefault();
					double indoorTempT2a = iduInformation.Indoor_temp_t2a.GetValueOrDefault();
					double indoorTempT2b = iduInformation.Indoor_temp_t2b.GetValueOrDefault();

					if (isFlag)
					{
						sum += CalculationTimeDisparity(currentDateTime, lastTime);
					}
					else
					{
						sum = 0;
					}

					// Records each sample where the unit ran in mode 2 or 4 with Idu_onoff and
					// Idu_need_power both 1. Duplicates are removed at the count below.
					if ((iduRunMode == 0x02 || iduRunMode == 0x04) && iduStatus == 0x01 && iduIsOn == 0x01)
					{
						iduRunningMin.Add(iduAddress);
					}

					// Despite the local name, this tests membership in
					// iduAvgRefrigerantFlowLessTimeGroup.
					bool iduAvgEvaporationTempHighTimeGroup = this.iduAvgRefrigerantFlowLessTimeGroup.Select(item => item.TimeStamp).Contains(currentDateTime);
					if (sum >= 11 & iduAvgEvaporationTempHighTimeGroup)
					{
						resultTmp.Add(new ResultEntity
						{
							AlarmStatus = true,
							AlarmTime = currentDateTime,
							DeviceAddress = iduAddress
						});
					}
					// The condition reads: system_teMin within 1.5 of system_tes, T1 less than 3
					// above the colder of T2a/T2b, and the unit running as counted above.
					if (systemTempMin - systemTempS < 1.5 && indoorTempT1 - Math.Min(indoorTempT2a, indoorTempT2b) < 3 && (iduRunMode == 0x02 || iduRunMode == 0x04) && iduStatus == 0x01 && iduIsOn == 0x01)
					{
						isFlag = true;
					}
					else
					{
						isFlag = false;
					}
					lastTime = currentDateTime;
				}
			}

			// Every abnormal address also passed the running test, so equal counts mean all
			// running units are abnormal. For example, with 3 running units and alarms on 2, no
			// result is returned.
			int allIdu = iduRunningMin.Distinct().Count();
			int abnormalIdu = resultTmp.Select(item => item.DeviceAddress).Distinct().Count();
			if (resultTmp.Count > 0 && allIdu == abnormalIdu)
			{
				// Reuses the entry added last, which comes from the last address group processed,
				// and clears its address to mark it system-wide.
				ResultEntity resultIdentity = resultTmp.Last();
				resultIdentity.DeviceAddress = null;
				result.Add(resultIdentity);
			}

			if (appData.IsDiagnosisRealTime.GetValueOrDefault())
			{
				if (result.Count > 0)
				{
					DateTime lastTime = iduInformationList.Last().TimeStamp.GetValueOrDefault();
					result = result.Where(item => item.AlarmTime.Equals(lastTime) || item.AlarmTime.Equals(lastTime.Subtract(TimeSpan.FromMinutes(1)))).ToList();
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the absolute gap in fractional minutes, so argument order does not matter. For
		/// 10:00:00 and 10:01:30 it returns 1.5.
		/// </summary>
		private double CalculationTimeDisparity(DateTime dateStart, DateTime dateEnd)
		{
			TimeSpan timeSpanStart = new TimeSpan(dateStart.Ticks);
			TimeSpan timeSpanEnd = new TimeSpan(dateEnd.Ticks);
			TimeSpan ts = timeSpanStart.Subtract(timeSpanEnd).Duration();
			return ts.TotalMinutes;
		}
		/// <summary>
		/// Pairs a unit address with a sample time. The checks here look up entries by TimeStamp
		/// only.
		/// </summary>
		public class MatchRequirementDataTime
		{
			public int? Address { get; set; }
			public DateTime? TimeStamp { get; set; }
		}
	}
}
