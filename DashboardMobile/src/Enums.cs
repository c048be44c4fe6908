namespace Dashboard_Mobile
{
    /// <summary>
    /// Alarm type codes of the ExpertModular function dump (DataDump_AlarmNType), as the type
    /// screens list them and ELMEVEXDevice_DataDump.cs decodes them; 0 is Off.
    /// </summary>
    public enum ExOmnibusAlarmTypeEnum_t : ushort
    {
        EM_ALRM_TYPE_V_LOW_BANK1 = 1,
        EM_ALRM_TYPE_V_HIGH_BANK1 = 2,
        EM_ALRM_TYPE_SOC_LOW = 3,
        EM_ALRM_TYPE_TIME_LOW = 4,
        EM_ALRM_TYPE_I_CHARGE = 5,
        EM_ALRM_TYPE_I_DISCH = 6,
        EM_ALRM_TYPE_T_LOW = 7,
        EM_ALRM_TYPE_T_HIGH = 8,
        EM_ALRM_TYPE_MIDPNT = 9,
        EM_ALRM_TYPE_V_LOW_BANK2 = 10,
        EM_ALRM_TYPE_V_HIGH_BANK2 = 11,
        EM_ALRM_TYPE_V_LOW_BANK3 = 12,
        EM_ALRM_TYPE_V_HIGH_BANK3 = 13,
        EM_ALRM_TYPE__NUM_MEMBERS = 14
    }

    /// <summary>
    /// The same alarm type codes under the names ExpertModularAlarm4TypeScreen uses.
    /// </summary>
    public enum EnumAlarmType : ushort
    {
        VLowBank1 = 1,
        VHighBank1 = 2,
        SOCLow = 3,
        TimeLow = 4,
        IChargeBank1 = 5,
        IDischBank1 = 6,
        TLowBank1 = 7,
        THighBank1 = 8,
        MidpntBank12 = 9,
        VLowBank2 = 10,
        VHighBank2 = 11,
        VLowBank3 = 12,
        VHighBank3 = 13
    }

    /// <summary>
    /// Soltatec2 charger device IDs (536, 544, 537, 545), which MainPage opens as Soltatec2.
    /// </summary>
    public enum SOLRODOR_ProductID : ushort
    {
        Soltatec2_10EA_Full = 0x0218,
        Soltatec2_20EA_Full = 0x0220,
        Soltatec2_10EA_NoAGM = 0x0219,
        Soltatec2_20EA_NoAGM = 0x0221
    }

    public static class EnumFile
    {
        /// <summary>
        /// SoltatecDC device IDs, as SoltatecDCStopVoltageFastScreen switches on them.
        /// </summary>
        public enum DeviceNames : ushort
        {
            SoltatecDC150A = 796,
            SoltatecDC400A = 798
        }
    }
}
