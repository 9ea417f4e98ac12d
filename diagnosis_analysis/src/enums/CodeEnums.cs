namespace diagnosis_analysis
{
    // Codes that the diagnosis services compare with (int) casts. Each value is the one that the same
    // rule uses as a plain number elsewhere in this part (V2 checks and the heat service).

    public enum IDU_RUN_MODE { NORMAL_COOLING = 2, RUNMODE_COOL = 2, TURBO_COOLING = 6, RUNMODE_DRY = 6 }

    public enum IDURunModeEnum { REFRIGERATING = 2, HEATING = 6 }

    public enum IduRunModeE { Fan = 2, Heating = 6 }

    public enum IDU_ON_OFF { ON = 1 }

    public enum IDUOnoffEnum { OPEN = 1 }

    public enum IduOnOffE { 关机前 = 1 }

    public enum ON { ON = 1 }

    public enum IDU_NEED_POWER { REAL = 1 }

    public enum IduNeedPowerE { Need = 1 }

    public enum SYSTEM_RUN_MODE { SYS_COOLING = 2, SYS_SLEEP_COOLING = 4 }

    public enum SystemRunModeEnum { REFRIGERATING = 2, HEAPUMP = 4 }

    public enum COMPRESSOR_START_SIGNAL { COMPRESSORSTART = 7 }

    public enum CompressorStartSignalEnum { NORMAL_OPERATION = 7 }

    public enum SystemSpecialModeEnum { CURR_PROTECTION = 6 }

    public enum IDUEnum { FOUR_WAY = 3, DUCT_MACHINE = 4, HIDDEN_DUCT_MACHINE = 6 }

    public enum StaticPressureEnum { DUCT_MACHINE_2P5 = 50, DUCT_MACHINE_4 = 70, FOUR_WAY = 160, HIDDEN_2_TO_6 = 250, HIDDEN_7_TO_20 = 400 }

    public enum OduNominalVoltageEnum { THREE_PHASE_380 = 0, THREE_PHASE_220 = 1, THREE_PHASE_480 = 2, SINGLE_PHASE_220 = 3 }

    public enum OduFrequencyLimitingStatusEnum { OPERATION_RESTRICTED = 1, REDUCE_FREQUENCY_POWER = 4, LOW_AMBIENT_TEMPERATURE = 5 }

    public enum OduSilentE { 标准静音 = 2, 超级静音 = 14 }
}
