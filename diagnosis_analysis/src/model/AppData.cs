/*
 * Holds a set of nullable flags and numbers plus two lists, each behind a pass-through property
 * with no logic. Nothing here validates a value, sets a default or links one member to another.
 * Every Boolean?, Int32? and Double? starts as null. Both lists also start as null and are handed
 * out by reference.
 */
using System;
using System.Collections.Generic;

namespace diagnosis_analysis.model
{
    public class AppData
    {
        /// <summary>
        /// 诊断历史数据标识
        /// </summary>
        private Boolean? isDiagnosisHistory;
        public Boolean? IsDiagnosisHistory
        {
            // Null is a third state here. `IsDiagnosisHistory == true` treats a missing flag as
            // false, while `!= false` treats it as true, so the reader's comparison decides what a
            // missing flag means.
            get { return isDiagnosisHistory; }
            set { isDiagnosisHistory = value; }
        }
        /// <summary>
        /// 诊断实时数据标识
        /// </summary>
        private Boolean? isDiagnosisRealTime;
        public Boolean? IsDiagnosisRealTime
        {
            get { return isDiagnosisRealTime; }
            set { isDiagnosisRealTime = value; }
        }
        /// <summary>
        /// Idu Id
        /// </summary>
        List<int> chooseIduList;
        public List<int> ChooseIduList
        {
            // The getter returns the stored list itself, so an Add through ChooseIduList changes
            // this object. Nothing here rejects duplicate ids.
            get { return chooseIduList; }
            set { chooseIduList = value; }
        }
        /// <summary>
        /// 是否开启冷媒量诊断
        /// </summary>
        Boolean? isOpenRefrigerantDiagnosis;
        public Boolean? IsOpenRefrigerantDiagnosis
        {
            get { return isOpenRefrigerantDiagnosis; }
            set { isOpenRefrigerantDiagnosis = value; }
        }

        /// <summary>
        /// 各管径长度
        /// </summary>
        List<Double> pipingList;
        public List<Double> PipingList
        {
            // An empty PipingList and a null one are different states, and iterating a null list
            // throws NullReferenceException.
            get { return pipingList; }
            set { pipingList = value; }
        }
        /// <summary>
        /// （参考）冷媒量
        /// </summary>
        Double? trrRefrigerant;
        public Double? TrrRefrigerant
        {
            get { return trrRefrigerant; }
            set { trrRefrigerant = value; }
        }
        /// <summary>
        /// （参考）冷媒量状态
        /// </summary>
        Int32? trrRefrigerantStatus;
        public Int32? TrrRefrigerantStatus
        {
            get { return trrRefrigerantStatus; }
            set { trrRefrigerantStatus = value; }
        }
        /// <summary>
        /// 测试次数
        /// </summary>
        Int32? diagnosisNumber;
        public Int32? DiagnosisNumber
        {
            // DiagnosisNumber and DiagnosisTime are Int32? with no range check, so zero or
            // negative values pass through unchanged.
            get { return diagnosisNumber; }
            set { diagnosisNumber = value; }
        }
        /// <summary>
        /// 开启测试模式
        /// </summary>
        Boolean? isOpenSpecialTestMode;
        public Boolean? IsOpenSpecialTestMode
        {
            get { return isOpenSpecialTestMode; }
            set { isOpenSpecialTestMode = value; }
        }
        /// <summary>
        /// 诊断时间
        /// </summary>
        private Int32? diagnosisTime;
        public Int32? DiagnosisTime
        {
            get { return diagnosisTime; }
            set { diagnosisTime = value; }
        }
    }
}
