using diagnosis_analysis.model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace diagnosis_analysis.service
{
    public partial class InsufficientCoolingCapacityDiagnosisServiceImplV2
    {

        public ResultEntity CheckIfSystemStable(List<OduInformation> oduInformationList, List <IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            ResultEntity result = new ResultEntity
            {
                AlarmStatus = false
            };


            // The window is anchored on the timestamp of the last list entry, not on the latest
            // timestamp. A null timestamp there becomes DateTime.MinValue, so the window then
            // admits every record that has a timestamp.
            DateTime lastTime = oduInformationList.LastOrDefault()?.TimeStamp ?? default(DateTime);
            // Rows with a null TimeStamp fail the lifted >= comparison and are dropped. For
            // example, if the last record is at 10:04, rows from 10:00 inclusive are kept.
            var oduList = oduInformationList.Where(oduInformation => oduInformation.OduAddress != null && oduInformation.TimeStamp >= lastTime.Subtract(TimeSpan.FromMinutes(4)))
                .GroupBy(oduInformation => oduInformation.OduAddress);

            // Makes a collection grouped by OduAddress
            // All records within 4 minutes of the most recent time


            // The system is stable only when every ODU group is: the first unstable group sets
            // false and ends the scan. With no groups it stays false.
            foreach (var group in oduList)
            {
                int oduAddress = group.Key ?? default(int);  //ODU address

                // Max and Min over nullable values skip nulls. If every value in the group is
                // null, the result is null and falls back to 0, giving a spread of 0.
                double max_compressor1_speed = group.Select(item => item.Odu_compressor1_speed).Max() ?? default(double);
                double min_compressor1_speed = group.Select(item => item.Odu_compressor1_speed).Min() ?? default(double);

                double max_compressor2_speed = group.Select(item => item.Odu_compressor2_speed).Max() ?? default(double);
                double min_compressor2_speed = group.Select(item => item.Odu_compressor2_speed).Min() ?? default(double);

                double max_fan_speed1 = group.Select(item => item.Odu_fan_speed_1).Max() ?? default(double);
                double min_fan_speed1 = group.Select(item => item.Odu_fan_speed_1).Min() ?? default(double);

                double max_fan_speed2 = group.Select(item => item.Odu_fan_speed_2).Max() ?? default(double);
                double min_fan_speed2 = group.Select(item => item.Odu_fan_speed_2).Min() ?? default(double);

                double max_tc = group.Select(item => item.Odu_tc).Max() ?? default(double);
                double min_tc = group.Select(item => item.Odu_tc).Min() ?? default(double);

                double max_te = group.Select(item => item.Odu_te).Max() ?? default(double);
                double min_te = group.Select(item => item.Odu_te).Min() ?? default(double);

                double max_t7c1 = group.Select(item => item.Odu_t7c1).Max() ?? default(double);
                double min_t7c1 = group.Select(item => item.Odu_t7c1).Min() ?? default(double);

                double max_t7c2 = group.Select(item => item.Odu_t7c2).Max() ?? default(double);
                double min_t7c2 = group.Select(item => item.Odu_t7c2).Min() ?? default(double);

                double max_tl = group.Select(item => item.Odu_tl).Max() ?? default(double);
                double min_tl = group.Select(item => item.Odu_tl).Min() ?? default(double);

                //Get deltas: temp - temin
                List<double> oduDeltaTeminList = group.Select(s => (s.Odu_tg ?? 0) - (s.System_teMin ?? 0)).ToList();

                // Only rows with a running compressor are kept.
                var runningRows = group.Where(item => item.Odu_compressor1_speed > 0 || item.Odu_compressor2_speed > 0).ToList();
                List<double> iduT71Temps = runningRows.Select(s => (s.Odu_t71 ?? 0) - (s.System_teMin ?? 0)).ToList();
                List<double> iduT72Temps = runningRows.Select(s => (s.Odu_t72 ?? 0) - (s.System_teMin ?? 0)).ToList();

                // Because of the second clause, compressor 1 must be running (min > 0), whatever
                // the first "or" allows. A stopped compressor 2 has a spread of 0 and passes its
                // check.
                if ((min_compressor1_speed > 0 || min_compressor2_speed > 0) && //ODU compressor1 or compressor2 is running
                    (min_compressor1_speed > 0 && (max_compressor1_speed - min_compressor1_speed) < 5) && //compressor 1 speed remains stable within 5 Hz
                    (max_compressor2_speed - min_compressor2_speed < 5) && //compressor 2 speed remains stable within 5 Hz
                    (max_fan_speed1 - min_fan_speed1 < 80) && // Odu fan speed is stable within 80 rpm
                    (max_fan_speed2 - min_fan_speed2 < 80) &&

                    (max_tc - min_tc < 5) && // Tc remains stable within 5 Celsius degree
                    (max_te - min_te < 5) && // Te remains stable within 5 Celsius degree
                    (max_t7c1 - min_t7c1 < 5) && // t7c1 remains stable within 5 Celsius degree
                    (max_t7c2 - min_t7c2 < 5) && //t7c2 remains stable within 5 Celsius degree
                    (max_tl - min_tl < 3) //tl remains stable within 3 Celsius degree

                   )
                {

                    result.AlarmStatus = true;
                } 
                else if ((min_compressor1_speed > 0 || min_compressor2_speed > 0) && //ODU compressor1 or compressor2 is running
                        (min_compressor1_speed > 0 && (max_compressor1_speed - min_compressor1_speed) < 10) && //compressor 1 speed remains stable within 10 Hz
                        (max_compressor2_speed - min_compressor2_speed < 10) && //compressor 2 speed remains stable within 10 Hz
                        (max_fan_speed1 - min_fan_speed1 < 80) && // Odu fan speed is stable within 80 rpm
                        (max_fan_speed2 - min_fan_speed2 < 80) &&

                        (max_tc - min_tc < 5) && // Tc remains stable within 5 Celsius degree
                        (max_te - min_te < 10) && // Te remains stable within 10 Celsius degree
                        (max_t7c1 - min_t7c1 < 10) && // t7c1 remains stable within 10 Celsius degree
                        (max_t7c2 - min_t7c2 < 10) && //t7c2 remains stable within 10 Celsius degree
                        (max_tl - min_tl < 5) && //tl remains stable within 5 Celsius degree
                        (oduDeltaTeminList.Count > 0 && oduDeltaTeminList.Min() >= 3) && //Tg - Temin remains above 3 Celsius degree

                        (iduT71Temps.Count > 0 && iduT71Temps.Min() >= 15) && //T71 - Temin remains above 15 Celsius degree
                        (iduT72Temps.Count > 0 && iduT72Temps.Min() >= 15) //T72- Temin remains above 15 Celsius degree

                   )
                {
                    result.AlarmStatus = true;
                } 
                else
                {
                    result.AlarmStatus = false;
                    break;
                }
            }

            return result;
        }

        public ResultEntity CheckIfSystemNonRefrigerantResult(List <OduInformation> oduInformationList, List<IduInformation> iduInformationList, List<SpecialInformation> specialInformationList)
        {
            ResultEntity result = new ResultEntity();

            double threshold1 = oduInformationList.Where(item => item.RefrigerantThreshold1 != null).Select(item => item.RefrigerantThreshold1).LastOrDefault() ?? default(double);
            double threshold2 = oduInformationList.Where(item => item.RefrigerantThreshold2 != null).Select(item => item.RefrigerantThreshold2).LastOrDefault() ?? default(double);

            //Final diagnosis for understanding whether there is a refrigerant shortage in the system
            if (appData.TrrRefrigerant != null && appData.TrrRefrigerantStatus != null)
            {
                // The fallbacks cannot apply here, because both values were checked for null
                // above.
                double trrRefrigerant = appData.TrrRefrigerant ?? default(double);
                int trrRefrigerantStatus = appData.TrrRefrigerantStatus ?? default(int);

                //system refrigerant has issue(non refrigerant)
                if (trrRefrigerantStatus == 0b00001110)
                {
                    result.AlarmStatus = true;
                    result.SystemRefrigerantResult = trrRefrigerant;
                    result.SystemRefrigerantStatus = trrRefrigerantStatus;
                }
            }
            return result;
        }

 }
}
