using model;

//76数据信号实体模型类
namespace model
{
    /// <summary>
    /// One ODU_76 record holds the eight-byte packet header followed by 64 module online flags. All
    /// fields are nullable, so null means the value was never set, as distinct from a reported
    /// zero.
    /// </summary>
    public class ODU_76 : BaseEntity
    {
        /// <summary>
        /// The number after each header name in the doc comments is that field's position in the
        /// packet, counted from zero. The header takes positions 0 to 7, and the payload starts at
        /// 8.
        /// </summary>
        private int? target_device_address;
        /// <summary>
        /// 目标设备地址 0
        /// </summary>
        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }


        private int? target_system_address;
        /// <summary>
        /// 目标系统地址 1
        /// </summary>
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }


        private int? target_device_type;
        /// <summary>
        /// 目标设备类型 2
        /// </summary>
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }


        /// <summary>
        /// The double underscore in this name is also used in ODU_7a_0 and ODU_7a_200, while the
        /// other packet classes spell it with one. Code that matches members by name across these
        /// classes has to use each spelling as it stands.
        /// </summary>
        private int? original__device_address;
        /// <summary>
        /// 原设备地址 3
        /// </summary>
        public int? Original__device_address { get => original__device_address; set => original__device_address = value; }


        private int? original_system_address;
        /// <summary>
        /// 原系统地址 4
        /// </summary>
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }


        private int? original_device_type;
        /// <summary>
        /// 原设备类型 5
        /// </summary>
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }


        /// <summary>
        /// The page length and parameter page are stored as given. Nothing in this class checks
        /// them against how many payload fields are filled.
        /// </summary>
        private int? page_length;
        /// <summary>
        /// 页长度 6
        /// </summary>
        public int? Page_length { get => page_length; set => page_length = value; }


        private int? parameter_page;
        /// <summary>
        /// 参数页 7
        /// </summary>
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }


        /// <summary>
        /// Each flag module N sits at position 8 + N. For example, module 0 is at position 8 and
        /// module 63 is at position 71.
        /// </summary>
        private int? is_online_0;
        /// <summary>
        /// 模块0在线状态 8 #01 SH1_SJ
        /// </summary>
        public int? Is_online_0 { get => is_online_0; set => is_online_0 = value; }


        private int? is_online_1;
        /// <summary>
        /// 模块1在线状态 9 #01 MF
        /// </summary>
        public int? Is_online_1 { get => is_online_1; set => is_online_1 = value; }


        private int? is_online_2;
        /// <summary>
        /// 模块2在线状态 10 #01 ZHHWD
        /// </summary>
        public int? Is_online_2 { get => is_online_2; set => is_online_2 = value; }


        private int? is_online_3;
        /// <summary>
        /// 模块3在线状态 11 #01 DHBZQ
        /// </summary>
        public int? Is_online_3 { get => is_online_3; set => is_online_3 = value; }


        private int? is_online_4;
        /// <summary>
        /// 模块4在线状态 12 #02 SH1_SJ
        /// </summary>
        public int? Is_online_4 { get => is_online_4; set => is_online_4 = value; }


        private int? is_online_5;
        /// <summary>
        /// 模块5在线状态 13 #02 MF
        /// </summary>
        public int? Is_online_5 { get => is_online_5; set => is_online_5 = value; }


        private int? is_online_6;
        /// <summary>
        /// 模块6在线状态 14 #02 ZHHWD
        /// </summary>
        public int? Is_online_6 { get => is_online_6; set => is_online_6 = value; }


        private int? is_online_7;
        /// <summary>
        /// 模块7在线状态 15 #02 DHBZQ
        /// </summary>
        public int? Is_online_7 { get => is_online_7; set => is_online_7 = value; }


        /// <summary>
        /// The group pattern holds here too: module 8 is 8 / 4 + 1 = #03, and 8 % 4 = 0 gives
        /// SH1_SJ.
        /// </summary>
        private int? is_online_8;
        /// <summary>
        /// 模块8在线状态 16 #03 SH1_SJ
        /// </summary>
        public int? Is_online_8 { get => is_online_8; set => is_online_8 = value; }


        private int? is_online_9;
        /// <summary>
        /// 模块9在线状态 17 #03 MF
        /// </summary>
        public int? Is_online_9 { get => is_online_9; set => is_online_9 = value; }


        private int? is_online_10;
        /// <summary>
        /// 模块10在线状态 18 #03 ZHHWD
        /// </summary>
        public int? Is_online_10 { get => is_online_10; set => is_online_10 = value; }


        private int? is_online_11;
        /// <summary>
        /// 模块11在线状态 19 #03 DHBZQ
        /// </summary>
        public int? Is_online_11 { get => is_online_11; set => is_online_11 = value; }


        private int? is_online_12;
        /// <summary>
        /// 模块12在线状态 20 #04 SH1_SJ
        /// </summary>
        public int? Is_online_12 { get => is_online_12; set => is_online_12 = value; }


        private int? is_online_13;
        /// <summary>
        /// 模块13在线状态 21 #04 MF
        /// </summary>
        public int? Is_online_13 { get => is_online_13; set => is_online_13 = value; }


        private int? is_online_14;
        /// <summary>
        /// 模块14在线状态 22 #04 ZHHWD
        /// </summary>
        public int? Is_online_14 { get => is_online_14; set => is_online_14 = value; }


        private int? is_online_15;
        /// <summary>
        /// 模块15在线状态 23 #04 DHBZQ
        /// </summary>
        public int? Is_online_15 { get => is_online_15; set => is_online_15 = value; }


        private int? is_online_16;
        /// <summary>
        /// 模块16在线状态 24 #05 SH1_SJ
        /// </summary>
        public int? Is_online_16 { get => is_online_16; set => is_online_16 = value; }


        private int? is_online_17;
        /// <summary>
        /// 模块17在线状态 25 #05 MF
        /// </summary>
        public int? Is_online_17 { get => is_online_17; set => is_online_17 = value; }


        private int? is_online_18;
        /// <summary>
        /// 模块18在线状态 26 #05 ZHHWD
        /// </summary>
        public int? Is_online_18 { get => is_online_18; set => is_online_18 = value; }


        private int? is_online_19;
        /// <summary>
        /// 模块19在线状态 27 #05 DHBZQ
        /// </summary>
        public int? Is_online_19 { get => is_online_19; set => is_online_19 = value; }


        private int? is_online_20;
        /// <summary>
        /// 模块20在线状态 28 #06 SH1_SJ
        /// </summary>
        public int? Is_online_20 { get => is_online_20; set => is_online_20 = value; }


        private int? is_online_21;
        /// <summary>
        /// 模块21在线状态 29 #06 MF
        /// </summary>
        public int? Is_online_21 { get => is_online_21; set => is_online_21 = value; }


        private int? is_online_22;
        /// <summary>
        /// 模块22在线状态 30 #06 ZHHWD
        /// </summary>
        public int? Is_online_22 { get => is_online_22; set => is_online_22 = value; }


        private int? is_online_23;
        /// <summary>
        /// 模块23在线状态 31 #06 DHBZQ
        /// </summary>
        public int? Is_online_23 { get => is_online_23; set => is_online_23 = value; }


        private int? is_online_24;
        /// <summary>
        /// 模块24在线状态 32 #07 SH1_SJ
        /// </summary>
        public int? Is_online_24 { get => is_online_24; set => is_online_24 = value; }


        private int? is_online_25;
        /// <summary>
        /// 模块25在线状态 33 #07 MF
        /// </summary>
        public int? Is_online_25 { get => is_online_25; set => is_online_25 = value; }


        private int? is_online_26;
        /// <summary>
        /// 模块26在线状态 34 #07 ZHHWD
        /// </summary>
        public int? Is_online_26 { get => is_online_26; set => is_online_26 = value; }


        private int? is_online_27;
        /// <summary>
        /// 模块27在线状态 35 #07 DHBZQ
        /// </summary>
        public int? Is_online_27 { get => is_online_27; set => is_online_27 = value; }


        private int? is_online_28;
        /// <summary>
        /// 模块28在线状态 36 #08 SH1_SJ
        /// </summary>
        public int? Is_online_28 { get => is_online_28; set => is_online_28 = value; }


        private int? is_online_29;
        /// <summary>
        /// 模块29在线状态 37 #08 MF
        /// </summary>
        public int? Is_online_29 { get => is_online_29; set => is_online_29 = value; }


        private int? is_online_30;
        /// <summary>
        /// 模块30在线状态 38 #08 ZHHWD
        /// </summary>
        public int? Is_online_30 { get => is_online_30; set => is_online_30 = value; }


        private int? is_online_31;
        /// <summary>
        /// 模块31在线状态 39 #08 DHBZQ
        /// </summary>
        public int? Is_online_31 { get => is_online_31; set => is_online_31 = value; }


        private int? is_online_32;
        /// <summary>
        /// 模块32在线状态 40 #09 SH1_SJ
        /// </summary>
        public int? Is_online_32 { get => is_online_32; set => is_online_32 = value; }


        private int? is_online_33;
        /// <summary>
        /// 模块33在线状态 41 #09 MF
        /// </summary>
        public int? Is_online_33 { get => is_online_33; set => is_online_33 = value; }


        private int? is_online_34;
        /// <summary>
        /// 模块34在线状态 42 #09 ZHHWD
        /// </summary>
        public int? Is_online_34 { get => is_online_34; set => is_online_34 = value; }


        private int? is_online_35;
        /// <summary>
        /// 模块35在线状态 43 #09 DHBZQ
        /// </summary>
        public int? Is_online_35 { get => is_online_35; set => is_online_35 = value; }


        private int? is_online_36;
        /// <summary>
        /// 模块36在线状态 44 #10 SH1_SJ
        /// </summary>
        public int? Is_online_36 { get => is_online_36; set => is_online_36 = value; }


        private int? is_online_37;
        /// <summary>
        /// 模块37在线状态 45 #10 MF
        /// </summary>
        public int? Is_online_37 { get => is_online_37; set => is_online_37 = value; }


        private int? is_online_38;
        /// <summary>
        /// 模块38在线状态 46 #10 ZHHWD
        /// </summary>
        public int? Is_online_38 { get => is_online_38; set => is_online_38 = value; }


        private int? is_online_39;
        /// <summary>
        /// 模块39在线状态 47 #10 DHBZQ
        /// </summary>
        public int? Is_online_39 { get => is_online_39; set => is_online_39 = value; }


        private int? is_online_40;
        /// <summary>
        /// 模块40在线状态 48 #11 SH1_SJ
        /// </summary>
        public int? Is_online_40 { get => is_online_40; set => is_online_40 = value; }


        private int? is_online_41;
        /// <summary>
        /// 模块41在线状态 49 #11 MF
        /// </summary>
        public int? Is_online_41 { get => is_online_41; set => is_online_41 = value; }


        private int? is_online_42;
        /// <summary>
        /// 模块42在线状态 50 #11 ZHHWD
        /// </summary>
        public int? Is_online_42 { get => is_online_42; set => is_online_42 = value; }


        private int? is_online_43;
        /// <summary>
        /// 模块43在线状态 51 #11 DHBZQ
        /// </summary>
        public int? Is_online_43 { get => is_online_43; set => is_online_43 = value; }


        private int? is_online_44;
        /// <summary>
        /// 模块44在线状态 52 #12 SH1_SJ
        /// </summary>
        public int? Is_online_44 { get => is_online_44; set => is_online_44 = value; }


        private int? is_online_45;
        /// <summary>
        /// 模块45在线状态 53 #12 MF
        /// </summary>
        public int? Is_online_45 { get => is_online_45; set => is_online_45 = value; }


        private int? is_online_46;
        /// <summary>
        /// 模块46在线状态 54 #12 ZHHWD
        /// </summary>
        public int? Is_online_46 { get => is_online_46; set => is_online_46 = value; }


        private int? is_online_47;
        /// <summary>
        /// 模块47在线状态 55 #12 DHBZQ
        /// </summary>
        public int? Is_online_47 { get => is_online_47; set => is_online_47 = value; }


        private int? is_online_48;
        /// <summary>
        /// 模块48在线状态 56 #13 SH1_SJ
        /// </summary>
        public int? Is_online_48 { get => is_online_48; set => is_online_48 = value; }


        private int? is_online_49;
        /// <summary>
        /// 模块49在线状态 57 #13 MF
        /// </summary>
        public int? Is_online_49 { get => is_online_49; set => is_online_49 = value; }


        private int? is_online_50;
        /// <summary>
        /// 模块50在线状态 58 #13 ZHHWD
        /// </summary>
        public int? Is_online_50 { get => is_online_50; set => is_online_50 = value; }


        private int? is_online_51;
        /// <summary>
        /// 模块51在线状态 59 #13 DHBZQ
        /// </summary>
        public int? Is_online_51 { get => is_online_51; set => is_online_51 = value; }


        private int? is_online_52;
        /// <summary>
        /// 模块52在线状态 60 #14 SH1_SJ
        /// </summary>
        public int? Is_online_52 { get => is_online_52; set => is_online_52 = value; }


        private int? is_online_53;
        /// <summary>
        /// 模块53在线状态 61 #14 MF
        /// </summary>
        public int? Is_online_53 { get => is_online_53; set => is_online_53 = value; }


        private int? is_online_54;
        /// <summary>
        /// 模块54在线状态 62 #14 ZHHWD
        /// </summary>
        public int? Is_online_54 { get => is_online_54; set => is_online_54 = value; }


        private int? is_online_55;
        /// <summary>
        /// 模块55在线状态 63 #14 DHBZQ
        /// </summary>
        public int? Is_online_55 { get => is_online_55; set => is_online_55 = value; }


        private int? is_online_56;
        /// <summary>
        /// 模块56在线状态 64 #15 SH1_SJ
        /// </summary>
        public int? Is_online_56 { get => is_online_56; set => is_online_56 = value; }


        private int? is_online_57;
        /// <summary>
        /// 模块57在线状态 65 #15 MF
        /// </summary>
        public int? Is_online_57 { get => is_online_57; set => is_online_57 = value; }


        private int? is_online_58;
        /// <summary>
        /// 模块58在线状态 66 #15 ZHHWD
        /// </summary>
        public int? Is_online_58 { get => is_online_58; set => is_online_58 = value; }


        private int? is_online_59;
        /// <summary>
        /// 模块59在线状态 67 #15 DHBZQ
        /// </summary>
        public int? Is_online_59 { get => is_online_59; set => is_online_59 = value; }


        private int? is_online_60;
        /// <summary>
        /// 模块60在线状态 68 #16 SH1_SJ
        /// </summary>
        public int? Is_online_60 { get => is_online_60; set => is_online_60 = value; }


        private int? is_online_61;
        /// <summary>
        /// 模块61在线状态 69 #16 MF
        /// </summary>
        public int? Is_online_61 { get => is_online_61; set => is_online_61 = value; }


        private int? is_online_62;
        /// <summary>
        /// 模块62在线状态 70 #16 ZHHWD
        /// </summary>
        public int? Is_online_62 { get => is_online_62; set => is_online_62 = value; }


        /// <summary>
        /// Module 63 is the last flag in the class and sits at position 71. If more flags are
        /// added, they must keep the position 8 + N and the four-label cycle.
        /// </summary>
        private int? is_online_63;
        /// <summary>
        /// 模块63在线状态 71 #16 DHBZQ
        /// </summary>
        public int? Is_online_63 { get => is_online_63; set => is_online_63 = value; }
    }
}
