/*
 * Pairs a device's identity strings with an untyped property list; every member is a plain
 * property that starts as null.
 */
using System;
using System.Collections.Generic;

namespace diagnosis_analysis.model
{
    public class CommonObject
    {
        //存储设备属性ID
        private String type;
        private List<Object> props;

        public String Type { get => type; set => type = value; }
        /// <summary>
        /// Props holds Object elements, so readers must cast or type-check each one. The setter
        /// replaces the whole list reference.
        /// </summary>
        public List<Object> Props { get => props; set => props = value; }
        //nid
        private String nid;
        //moid
        private String moid;
        //devType
        private String devType;
        //sn
        private String sn;
        //子类型
        private String subType;

        public string Nid { get => nid; set => nid = value; }
        public string Moid { get => moid; set => moid = value; }
        public string DevType { get => devType; set => devType = value; }
        public string Sn { get => sn; set => sn = value; }
        public string SubType { get => subType; set => subType = value; }
    }
}
