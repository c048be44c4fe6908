/*
 * Turns raw byte codes for three battery banks and for alarm states into display text, and holds
 * the flags and stored values that a dashboard view reads. Each wrapped public property has a
 * private _Internal store. Its setter writes the store first. For coded values it then derives a
 * matching String_ member through a switch or GetBatteryNameString. Last, it calls
 * OnPropertyChanged for the property and, where one was derived, for its text. The charging-status
 * setters also read the bank's Float current, so the text for code 3 depends on the current
 * already stored when the code arrives; the DataDump stores and the Alarm On/Off properties are
 * plain auto-properties whose writes call no notification.
 */
namespace Dashboard_Mobile
{
    public partial class ELMEVEXDevice : ELMEVEXDeviceUpdate
    {
        // de-spoofing getter/setters
        public byte SOLRODOR_BB1ChargingStatus
        {
            // Returns only the stored byte. The derived text is a separate member,
            // String_BB1ChargingStatus, and it is refreshed by the setter, not here.
            get
            {
                return this.SOLRODOR_BB1ChargingStatus_Internal;
            }
            set
            {
                // The code is stored before the switch and before either notification. Anything
                // that reads this getter during the OnPropertyChanged calls therefore sees the new
                // code, not the previous one.
                this.SOLRODOR_BB1ChargingStatus_Internal = value;
                // Maps the code to text. 0, 1 and 2 give fixed words, 3 defers to the measured
                // current, and every other byte value (4 to 255) falls to the default branch.
                switch (value)
                {
                    case 0:
                        this.String_BB1ChargingStatus = "Idle";
                        break;

                    case 1:
                        this.String_BB1ChargingStatus = "Charging";
                        break;

                    case 2:
                        this.String_BB1ChargingStatus = "Discharging";
                        break;

                    case 3:
                        // Code 3 picks the word from Float_BB1Current, with a band of 0.5 either
                        // side of zero. A current of 1.2 gives Charging and -0.8 gives
                        // Discharging. Values such as 0.3, and exactly 0.5 or -0.5, stay Idle
                        // because both tests are strict. The current is read as it stands at this
                        // moment, so it has to be stored before this byte for the text to match
                        // the newest reading.
                        if (Float_BB1Current > 0.5f)
                        {
                            this.String_BB1ChargingStatus = "Charging";
                        }
                        else if (this.Float_BB1Current < -0.5f)
                        {
                            this.String_BB1ChargingStatus = "Discharging";
                        }
                        else
                        {
                            this.String_BB1ChargingStatus = "Idle";
                        }
                        break;
                        
                    // An unlisted code blanks the text instead of keeping the previous word, so a
                    // stale status does not survive an unknown code.
                    default:
                        this.String_BB1ChargingStatus = "";
                        break;
                }
                // Two calls are needed because the text is a separate member. Without the second
                // call, the change to String_BB1ChargingStatus would not be reported through
                // OnPropertyChanged. The byte is reported first, then its text.
                this.OnPropertyChanged(nameof(SOLRODOR_BB1ChargingStatus));
                this.OnPropertyChanged(nameof(String_BB1ChargingStatus));
            }
        }

        /// <summary>
        /// Same mapping as bank 1, but it reads Float_BB2Current and writes
        /// String_BB2ChargingStatus. The three banks each carry their own copy of the switch, so a
        /// change to one mapping has to be repeated in the other two.
        /// </summary>
        public byte SOLRODOR_BB2ChargingStatus
        {
            get
            {
                return this.SOLRODOR_BB2ChargingStatus_Internal;
            }
            set
            {
                this.SOLRODOR_BB2ChargingStatus_Internal = value;
                switch (value)
                {
                    case 0:
                        this.String_BB2ChargingStatus = "Idle";
                        break;

                    case 1:
                        this.String_BB2ChargingStatus = "Charging";
                        break;

                    case 2:
                        this.String_BB2ChargingStatus = "Discharging";
                        break;

                    case 3:
                        // Same 0.5 band as bank 1. With Float_BB2Current at -2.0 the text becomes
                        // Discharging; at 0.0 it is Idle.
                        if (Float_BB2Current > 0.5f)
                        {
                            this.String_BB2ChargingStatus = "Charging";
                        }
                        else if (this.Float_BB2Current < -0.5f)
                        {
                            this.String_BB2ChargingStatus = "Discharging";
                        }
                        else
                        {
                            this.String_BB2ChargingStatus = "Idle";
                        }
                        break;

                    // Codes 4 to 255 leave an empty string, as they do for banks 1 and 3.
                    default:
                        this.String_BB2ChargingStatus = "";
                        break;
                }
                this.OnPropertyChanged(nameof(SOLRODOR_BB2ChargingStatus));
                this.OnPropertyChanged(nameof(String_BB2ChargingStatus));
            }
        }

        /// <summary>
        /// Third copy of the charging-status mapping, tied to Float_BB3Current and
        /// String_BB3ChargingStatus.
        /// </summary>
        public byte SOLRODOR_BB3ChargingStatus
        {
            get
            {
                return this.SOLRODOR_BB3ChargingStatus_Internal;
            }
            set
            {
                this.SOLRODOR_BB3ChargingStatus_Internal = value;
                switch (value)
                {
                    case 0:
                        this.String_BB3ChargingStatus = "Idle";
                        break;

                    case 1:
                        this.String_BB3ChargingStatus = "Charging";
                        break;

                    case 2:
                        this.String_BB3ChargingStatus = "Discharging";
                        break;

                    case 3:
                        // Reads the bank 3 current at call time. If code 3 arrives before a fresh
                        // current is stored, the text is worked out from the older reading.
                        if (Float_BB3Current > 0.5f)
                        {
                            this.String_BB3ChargingStatus = "Charging";
                        }
                        else if (this.Float_BB3Current < -0.5f)
                        {
                            this.String_BB3ChargingStatus = "Discharging";
                        }
                        else
                        {
                            this.String_BB3ChargingStatus = "Idle";
                        }
                        break;

                    default:
                        this.String_BB3ChargingStatus = "";
                        break;
                }
                // Reports the byte, then its text, in the same order as the other two banks.
                this.OnPropertyChanged(nameof(SOLRODOR_BB3ChargingStatus));
                this.OnPropertyChanged(nameof(String_BB3ChargingStatus));
            }
        }


        /// <summary>
        /// Charge-stage codes are sparse: only 0 to 4, 6, 8, 9, 11, 13 and 15 have names. Codes 5,
        /// 7, 10, 12, 14 and 16 to 255 all become Unknown Stage.
        /// </summary>
        public byte SOLRODOR_BB1ChargeStage
        {
            get
            {
                return this.SOLRODOR_BB1ChargeStage_Internal;
            }
            set
            {
                // Stored ahead of the switch, as in the status setters, so the getter and the text
                // agree once the notifications run.
                this.SOLRODOR_BB1ChargeStage_Internal = value;
                // A plain table lookup that depends on no other state, so the order in which
                // updates arrive does not matter here, unlike charging status. For example, 4
                // always gives Absorption and 11 always gives Equalize.
                switch (value)
                {
                    case 0:
                        this.String_BB1ChargeStage = "Waiting";
                        break;

                    case 1:
                        this.String_BB1ChargeStage = "Soft Start";
                        break;

                    case 2:
                        this.String_BB1ChargeStage = "Bulk";
                        break;

                    case 3:
                        this.String_BB1ChargeStage = "Extended Bulk";
                        break;

                    case 4:
                        this.String_BB1ChargeStage = "Absorption";
                        break;

                    case 6:
                        this.String_BB1ChargeStage = "Analyze";
                        break;

                    case 8:
                        this.String_BB1ChargeStage = "Float";
                        break;

                    case 9:
                        this.String_BB1ChargeStage = "Pulse";
                        break;

                    case 11:
                        this.String_BB1ChargeStage = "Equalize";
                        break;

                    case 13:
                        this.String_BB1ChargeStage = "Stop";
                        break;

                    case 15:
                        this.String_BB1ChargeStage = "Error";
                        break;

                    // Unlisted codes get the fixed text Unknown Stage rather than an empty string.
                    // The stage text therefore never goes blank, which differs from how charging
                    // status treats unknown codes.
                    default:
                        this.String_BB1ChargeStage = "Unknown Stage";
                        break;
                }
                // Both the raw stage byte and its text are reported, byte first.
                this.OnPropertyChanged(nameof(SOLRODOR_BB1ChargeStage));
                this.OnPropertyChanged(nameof(String_BB1ChargeStage));
            }
        }

        /// <summary>
        /// Bank 2 copy of the stage table. Its cases have to stay identical to those of banks 1 and
        /// 3 for the three banks to read alike.
        /// </summary>
        public byte SOLRODOR_BB2ChargeStage
        {
            get
            {
                return this.SOLRODOR_BB2ChargeStage_Internal;
            }
            set
            {
                this.SOLRODOR_BB2ChargeStage_Internal = value;
                switch (value)
                {
                    case 0:
                        this.String_BB2ChargeStage = "Waiting";
                        break;

                    case 1:
                        this.String_BB2ChargeStage = "Soft Start";
                        break;

                    case 2:
                        this.String_BB2ChargeStage = "Bulk";
                        break;

                    case 3:
                        this.String_BB2ChargeStage = "Extended Bulk";
                        break;

                    case 4:
                        this.String_BB2ChargeStage = "Absorption";
                        break;

                    case 6:
                        this.String_BB2ChargeStage = "Analyze";
                        break;

                    case 8:
                        this.String_BB2ChargeStage = "Float";
                        break;

                    case 9:
                        this.String_BB2ChargeStage = "Pulse";
                        break;

                    case 11:
                        this.String_BB2ChargeStage = "Equalize";
                        break;

                    case 13:
                        this.String_BB2ChargeStage = "Stop";
                        break;

                    case 15:
                        this.String_BB2ChargeStage = "Error";
                        break;

                    // Code 5, for example, lands here as Unknown Stage, because no case lists it.
                    default:
                        this.String_BB2ChargeStage = "Unknown Stage";
                        break;
                }
                this.OnPropertyChanged(nameof(SOLRODOR_BB2ChargeStage));
                this.OnPropertyChanged(nameof(String_BB2ChargeStage));
            }
        }

        /// <summary>
        /// Bank 3 copy of the same stage table, writing String_BB3ChargeStage.
        /// </summary>
        public byte SOLRODOR_BB3ChargeStage
        {
            get
            {
                return this.SOLRODOR_BB3ChargeStage_Internal;
            }
            set
            {
                this.SOLRODOR_BB3ChargeStage_Internal = value;
                switch (value)
                {
                    case 0:
                        this.String_BB3ChargeStage = "Waiting";
                        break;

                    case 1:
                        this.String_BB3ChargeStage = "Soft Start";
                        break;

                    case 2:
                        this.String_BB3ChargeStage = "Bulk";
                        break;

                    case 3:
                        this.String_BB3ChargeStage = "Extended Bulk";
                        break;

                    case 4:
                        this.String_BB3ChargeStage = "Absorption";
                        break;

                    case 6:
                        this.String_BB3ChargeStage = "Analyze";
                        break;

                    case 8:
                        this.String_BB3ChargeStage = "Float";
                        break;

                    case 9:
                        this.String_BB3ChargeStage = "Pulse";
                        break;

                    case 11:
                        this.String_BB3ChargeStage = "Equalize";
                        break;

                    case 13:
                        this.String_BB3ChargeStage = "Stop";
                        break;

                    case 15:
                        this.String_BB3ChargeStage = "Error";
                        break;

                    // Same fallback as the other banks: any code outside the eleven listed values
                    // reads Unknown Stage.
                    default:
                        this.String_BB3ChargeStage = "Unknown Stage";
                        break;
                }
                this.OnPropertyChanged(nameof(SOLRODOR_BB3ChargeStage));
                this.OnPropertyChanged(nameof(String_BB3ChargeStage));
            }
        }

        /// <summary>
        /// The bank name arrives as a byte code. Its text comes from GetBatteryNameString, which
        /// all three banks share, so changing that method changes every bank's label at once.
        /// </summary>
        public byte SOLRODOR_BB1Name
        {
            get
            {
                return this.SOLRODOR_BB1Name_Internal;
            }
            set
            {
                this.SOLRODOR_BB1Name_Internal = value;
                // The text is derived from the value just stored, before either notification, so
                // both members are current when OnPropertyChanged runs.
                this.String_BB1Name = GetBatteryNameString(value);
                this.OnPropertyChanged(nameof(SOLRODOR_BB1Name));
                this.OnPropertyChanged(nameof(String_BB1Name));
            }
        }

        /// <summary>
        /// Bank 2 name follows the bank 1 pattern through the same GetBatteryNameString lookup.
        /// </summary>
        public byte SOLRODOR_BB2Name
        {
            get
            {
                return this.SOLRODOR_BB2Name_Internal;
            }
            set
            {
                this.SOLRODOR_BB2Name_Internal = value;
                this.String_BB2Name = GetBatteryNameString(value);
                this.OnPropertyChanged(nameof(SOLRODOR_BB2Name));
                this.OnPropertyChanged(nameof(String_BB2Name));
            }
        }

        /// <summary>
        /// Bank 3 name follows the same pattern and writes String_BB3Name.
        /// </summary>
        public byte SOLRODOR_BB3Name
        {
            get
            {
                return this.SOLRODOR_BB3Name_Internal;
            }
            set
            {
                this.SOLRODOR_BB3Name_Internal = value;
                this.String_BB3Name = GetBatteryNameString(value);
                this.OnPropertyChanged(nameof(SOLRODOR_BB3Name));
                this.OnPropertyChanged(nameof(String_BB3Name));
            }
        }

        /// <summary>
        /// The device name is already a string, unlike the bank names, so the setter stores it and
        /// reports it with no derived text.
        /// </summary>
        public string SOLRODOR_DeviceName
        {
            get
            {
                return this.SOLRODOR_DeviceName_Internal;
            }
            set
            {
                this.SOLRODOR_DeviceName_Internal = value;
                this.OnPropertyChanged(nameof(SOLRODOR_DeviceName));
            }
        }


        /// <summary>
        /// Backing flags for showing banks 2 and 3. As bool auto-properties they read false until
        /// the public wrappers set them.
        /// </summary>
        private bool ShowBank2_Internal { get; set; }

        private bool ShowBank3_Internal { get; set; }

        /// <summary>
        /// Stores the flag and reports the change. There is no equality check, so OnPropertyChanged
        /// is called even when the same value is written again; the same holds for every wrapped
        /// setter in this class.
        /// </summary>
        public bool ShowBank2
        {
            get
            {
                return this.ShowBank2_Internal;
            }
            set
            {
                this.ShowBank2_Internal = value;
                this.OnPropertyChanged(nameof(ShowBank2));
            }
        }

        /// <summary>
        /// Bank 3 counterpart of ShowBank2, with the same store-then-notify order.
        /// </summary>
        public bool ShowBank3
        {
            get
            {
                return this.ShowBank3_Internal;
            }
            set
            {
                this.ShowBank3_Internal = value;
                this.OnPropertyChanged(nameof(ShowBank3));
            }
        }

        /// <summary>
        /// Per-bank temperature display flags, which also read false until set.
        /// </summary>
        private bool ShowTempBB1_Internal { get; set; }

        private bool ShowTempBB2_Internal { get; set; }

        private bool ShowTempBB3_Internal { get; set; }

        /// <summary>
        /// These flags are independent of ShowBank2 and ShowBank3 in this code. Turning a bank on
        /// does not set its temperature flag, so each flag has to be set on its own.
        /// </summary>
        public bool ShowTempBB1
        {
            get
            {
                return this.ShowTempBB1_Internal;
            }
            set
            {
                this.ShowTempBB1_Internal = value;
                this.OnPropertyChanged(nameof(ShowTempBB1));
            }
        }

        /// <summary>
        /// Bank 2 temperature flag, the same pattern as ShowTempBB1.
        /// </summary>
        public bool ShowTempBB2
        {
            get
            {
                return this.ShowTempBB2_Internal;
            }
            set
            {
                this.ShowTempBB2_Internal = value;
                this.OnPropertyChanged(nameof(ShowTempBB2));
            }
        }

        /// <summary>
        /// Bank 3 temperature flag, the same pattern as ShowTempBB1.
        /// </summary>
        public bool ShowTempBB3
        {
            get
            {
                return this.ShowTempBB3_Internal;
            }
            set
            {
                this.ShowTempBB3_Internal = value;
                this.OnPropertyChanged(nameof(ShowTempBB3));
            }
        }


        // Datadump Internal storage variables
        private ushort DataDump_StateOfHealth_Internal { get; set; }

        /// <summary>
        /// Alarm codes kept as raw bytes. DataDump_Alarm1 and its siblings below write these stores
        /// and derive the matching text.
        /// </summary>
        private byte DataDump_Alarm1_Internal { get; set; }

        private byte DataDump_Alarm2_Internal { get; set; }

        private byte DataDump_Alarm3_Internal { get; set; }

        private byte DataDump_Alarm4_Internal { get; set; }

        /// <summary>
        /// Hour counters held as uint. Each ranges from 0 to 4294967295 and cannot hold a negative
        /// value.
        /// </summary>
        private uint DataDump_TotalHours_Internal { get; set; }

        private uint DataDump_MaintenanceHours_Internal { get; set; }

        private uint DataDump_HoursSinceCharged_Internal { get; set; }

        private uint DataDump_HoursSinceSynchronized_Internal { get; set; }

        /// <summary>
        /// Discharge and throughput statistics held as unsigned integers. Each one is assigned
        /// directly and raises no notification.
        /// </summary>
        private uint DataDump_AverageDischargeAh_Internal { get; set; }

        private uint DataDump_AverageDischargePercent_Internal { get; set; }

        private uint DataDump_DeepestDischargeAh_Internal { get; set; }

        private uint DataDump_DeepestDischargePercent_Internal { get; set; }

        private uint DataDump_TotalAmphoursRemoved_Internal { get; set; }

        private uint DataDump_TotalAmphoursCharged_Internal { get; set; }

        private uint DataDump_TotalKilowatthoursRemoved_Internal { get; set; }

        private uint DataDump_TotalKilowatthoursCharged_Internal { get; set; }

        /// <summary>
        /// Event counters, one per kind, each held as uint like the hour counters.
        /// </summary>
        private uint DataDump_CycleCount_Internal { get; set; }

        private uint DataDump_SynchronizationCount_Internal { get; set; }

        private uint DataDump_Alarm1Count_Internal { get; set; }

        private uint DataDump_Alarm2Count_Internal { get; set; }

        private uint DataDump_Alarm3Count_Internal { get; set; }

        private uint DataDump_Alarm4Count_Internal { get; set; }

        /// <summary>
        /// Float stores kept beside the uint stores that share the same stem. They are separate
        /// members, so writing one leaves its uint partner unchanged.
        /// </summary>
        private float DataDump_Float_AverageDischargeAh_Internal { get; set; }

        private float DataDump_Float_DeepestDischargeAh_Internal { get; set; }

        private float DataDump_Float_TotalAmphoursRemoved_Internal { get; set; }

        private float DataDump_Float_TotalAmphoursCharged_Internal { get; set; }

        /// <summary>
        /// Bank setup values, each a ushort in the range 0 to 65535. Bank 1 carries seven settings
        /// here, while banks 2 and 3 carry three each.
        /// </summary>
        private ushort DataDump_Bank1BatteryType_Internal { get; set; }

        private ushort DataDump_Bank1Capacity_Internal { get; set; }

        private ushort DataDump_Bank1NominalDischargeRate_Internal { get; set; }

        private ushort DataDump_Bank1NominalTemperature_Internal { get; set; }

        private ushort DataDump_Bank1PeukertExponent_Internal { get; set; }

        private ushort DataDump_Bank1AverageTemperature_Internal { get; set; }

        /// <summary>
        /// This name store is a ushort, whereas SOLRODOR_BB1Name is a byte. They are separate
        /// values, and neither one backs the other.
        /// </summary>
        private ushort DataDump_Bank1Name_Internal { get; set; }

        private ushort DataDump_Bank2InputFunction_Internal { get; set; }

        private ushort DataDump_Bank2BatteryType_Internal { get; set; }

        private ushort DataDump_Bank2Name_Internal { get; set; }

        private ushort DataDump_Bank3InputFunction_Internal { get; set; }

        private ushort DataDump_Bank3BatteryType_Internal { get; set; }

        private ushort DataDump_Bank3Name_Internal { get; set; }

        private ushort DataDump_TimeRemainingAverageFilter_Internal { get; set; }

        private ushort DataDump_EnableMaintenaceHourCount_Internal { get; set; }

        private ushort DataDump_MaintenaceInterval_Internal { get; set; }

        /// <summary>
        /// Each alarm has seven settings: type, on value, off value, on delay, off delay, warning
        /// and contact. The same set repeats for alarms 1 to 4.
        /// </summary>
        private ushort DataDump_Alarm1Type_Internal { get; set; }

        private ushort DataDump_Alarm1OnValue_Internal { get; set; }

        private ushort DataDump_Alarm1OffValue_Internal { get; set; }

        private ushort DataDump_Alarm1OnDelay_Internal { get; set; }

        private ushort DataDump_Alarm1OffDelay_Internal { get; set; }

        private ushort DataDump_Alarm1Warning_Internal { get; set; }

        private ushort DataDump_Alarm1Contact_Internal { get; set; }

        private ushort DataDump_Alarm2Type_Internal { get; set; }

        private ushort DataDump_Alarm2OnValue_Internal { get; set; }

        private ushort DataDump_Alarm2OffValue_Internal { get; set; }

        private ushort DataDump_Alarm2OnDelay_Internal { get; set; }

        private ushort DataDump_Alarm2OffDelay_Internal { get; set; }

        private ushort DataDump_Alarm2Warning_Internal { get; set; }

        private ushort DataDump_Alarm2Contact_Internal { get; set; }

        private ushort DataDump_Alarm3Type_Internal { get; set; }

        private ushort DataDump_Alarm3OnValue_Internal { get; set; }

        private ushort DataDump_Alarm3OffValue_Internal { get; set; }

        private ushort DataDump_Alarm3OnDelay_Internal { get; set; }

        private ushort DataDump_Alarm3OffDelay_Internal { get; set; }

        private ushort DataDump_Alarm3Warning_Internal { get; set; }

        private ushort DataDump_Alarm3Contact_Internal { get; set; }

        private ushort DataDump_Alarm4Type_Internal { get; set; }

        private ushort DataDump_Alarm4OnValue_Internal { get; set; }

        private ushort DataDump_Alarm4OffValue_Internal { get; set; }

        private ushort DataDump_Alarm4OnDelay_Internal { get; set; }

        private ushort DataDump_Alarm4OffDelay_Internal { get; set; }

        private ushort DataDump_Alarm4Warning_Internal { get; set; }

        private ushort DataDump_Alarm4Contact_Internal { get; set; }

        /// <summary>
        /// Display and behaviour settings held as ushort. None of them feeds ShowBank2, ShowBank3
        /// or the ShowTemp flags in this code.
        /// </summary>
        private ushort DataDump_ShowVoltage_Internal { get; set; }

        private ushort DataDump_ShowCurrent_Internal { get; set; }

        private ushort DataDump_ShowPower_Internal { get; set; }

        private ushort DataDump_ShowAmpHours_Internal { get; set; }

        private ushort DataDump_ShowTimeRemaining_Internal { get; set; }

        private ushort DataDump_ShowTemperature_Internal { get; set; }

        private ushort DataDump_ShowBank2Voltage_Internal { get; set; }

        private ushort DataDump_ShowBank3Voltage_Internal { get; set; }

        private ushort DataDump_AutoHideParameter_Internal { get; set; }

        private ushort DataDump_BacklightTimer_Internal { get; set; }

        private ushort DataDump_BacklightAutoOn_Internal { get; set; }

        private ushort DataDump_AlarmContactPolarity_Internal { get; set; }

        private ushort DataDump_TemperatureUnits_Internal { get; set; }

        /// <summary>
        /// The auto-sync settings are grouped together. Like every store here, they change only by
        /// direct assignment.
        /// </summary>
        private ushort DataDump_AutoSyncMode_Internal { get; set; }

        private ushort DataDump_AutoSyncVoltage_Internal { get; set; }

        private ushort DataDump_AutoSyncCurrent_Internal { get; set; }

        private ushort DataDump_AutoSyncTime_Internal { get; set; }

        private ushort DataDump_AutoSyncSensitivity_Internal { get; set; }

        /// <summary>
        /// Series cell count for each of the three banks, one ushort per bank.
        /// </summary>
        private ushort DataDump_Bank1SeriesCellCount_Internal { get; set; }

        private ushort DataDump_Bank2SeriesCellCount_Internal { get; set; }

        private ushort DataDump_Bank3SeriesCellCount_Internal { get; set; }

        private ushort DataDump_TemperatureAveragingFilter_Internal { get; set; }


        // Datadump alarm parameters that I want to store as direct class members
        public ushort Alarm1VLowBank1OnValue { get; set; }

        /// <summary>
        /// Alarm thresholds kept as public auto-properties, in On/Off pairs for each condition.
        /// Unlike the wrapped values above, assigning one calls no OnPropertyChanged, so a reader
        /// has to fetch the value again to see a change.
        /// </summary>
        public ushort Alarm1VLowBank1OffValue { get; set; }

        public ushort Alarm1VHighBank1OnValue { get; set; }

        public ushort Alarm1VHighBank1OffValue { get; set; }

        public ushort Alarm1SOCLowOnValue { get; set; }

        public ushort Alarm1SOCLowOffValue { get; set; }

        public ushort Alarm1TimeLowOnValue { get; set; }

        public ushort Alarm1TimeLowOffValue { get; set; }

        public ushort Alarm1IChargeOnValue { get; set; }

        public ushort Alarm1IChargeOffValue { get; set; }

        public ushort Alarm1IDischOnValue { get; set; }

        public ushort Alarm1IDischOffValue { get; set; }

        public ushort Alarm1TLowOnValue { get; set; }

        public ushort Alarm1TLowOffValue { get; set; }

        public ushort Alarm1THighOnValue { get; set; }

        public ushort Alarm1THighOffValue { get; set; }

        public ushort Alarm1MidpntOnValue { get; set; }

        public ushort Alarm1MidpntOffValue { get; set; }

        /// <summary>
        /// Bank 2 and bank 3 voltage pairs follow the bank 1 and shared conditions. That gives 13
        /// On/Off pairs, 26 values, per alarm, in the same order as alarm codes 1 to 13 in the
        /// DataDump_Alarm setters.
        /// </summary>
        public ushort Alarm1VLowBank2OnValue { get; set; }

        public ushort Alarm1VLowBank2OffValue { get; set; }

        public ushort Alarm1VHighBank2OnValue { get; set; }

        public ushort Alarm1VHighBank2OffValue { get; set; }

        public ushort Alarm1VLowBank3OnValue { get; set; }

        public ushort Alarm1VLowBank3OffValue { get; set; }

        public ushort Alarm1VHighBank3OnValue { get; set; }

        public ushort Alarm1VHighBank3OffValue { get; set; }


        /// <summary>
        /// Alarm 2 repeats the same 26 thresholds as alarm 1. Each alarm's set is a separate group
        /// of members, so the names have to stay aligned across the four alarms.
        /// </summary>
        public ushort Alarm2VLowBank1OnValue { get; set; }

        public ushort Alarm2VLowBank1OffValue { get; set; }

        public ushort Alarm2VHighBank1OnValue { get; set; }

        public ushort Alarm2VHighBank1OffValue { get; set; }

        public ushort Alarm2SOCLowOnValue { get; set; }

        public ushort Alarm2SOCLowOffValue { get; set; }

        public ushort Alarm2TimeLowOnValue { get; set; }

        public ushort Alarm2TimeLowOffValue { get; set; }

        public ushort Alarm2IChargeOnValue { get; set; }

        public ushort Alarm2IChargeOffValue { get; set; }

        public ushort Alarm2IDischOnValue { get; set; }

        public ushort Alarm2IDischOffValue { get; set; }

        public ushort Alarm2TLowOnValue { get; set; }

        public ushort Alarm2TLowOffValue { get; set; }

        public ushort Alarm2THighOnValue { get; set; }

        public ushort Alarm2THighOffValue { get; set; }

        public ushort Alarm2MidpntOnValue { get; set; }

        public ushort Alarm2MidpntOffValue { get; set; }

        public ushort Alarm2VLowBank2OnValue { get; set; }

        public ushort Alarm2VLowBank2OffValue { get; set; }

        public ushort Alarm2VHighBank2OnValue { get; set; }

        public ushort Alarm2VHighBank2OffValue { get; set; }

        public ushort Alarm2VLowBank3OnValue { get; set; }

        public ushort Alarm2VLowBank3OffValue { get; set; }

        public ushort Alarm2VHighBank3OnValue { get; set; }

        public ushort Alarm2VHighBank3OffValue { get; set; }


        /// <summary>
        /// Alarm 3 threshold set, with the same 13 condition pairs as alarms 1 and 2.
        /// </summary>
        public ushort Alarm3VLowBank1OnValue { get; set; }

        public ushort Alarm3VLowBank1OffValue { get; set; }

        public ushort Alarm3VHighBank1OnValue { get; set; }

        public ushort Alarm3VHighBank1OffValue { get; set; }

        public ushort Alarm3SOCLowOnValue { get; set; }

        public ushort Alarm3SOCLowOffValue { get; set; }

        public ushort Alarm3TimeLowOnValue { get; set; }

        public ushort Alarm3TimeLowOffValue { get; set; }

        public ushort Alarm3IChargeOnValue { get; set; }

        public ushort Alarm3IChargeOffValue { get; set; }

        public ushort Alarm3IDischOnValue { get; set; }

        public ushort Alarm3IDischOffValue { get; set; }

        public ushort Alarm3TLowOnValue { get; set; }

        public ushort Alarm3TLowOffValue { get; set; }

        public ushort Alarm3THighOnValue { get; set; }

        public ushort Alarm3THighOffValue { get; set; }

        public ushort Alarm3MidpntOnValue { get; set; }

        public ushort Alarm3MidpntOffValue { get; set; }

        public ushort Alarm3VLowBank2OnValue { get; set; }

        public ushort Alarm3VLowBank2OffValue { get; set; }

        public ushort Alarm3VHighBank2OnValue { get; set; }

        public ushort Alarm3VHighBank2OffValue { get; set; }

        public ushort Alarm3VLowBank3OnValue { get; set; }

        public ushort Alarm3VLowBank3OffValue { get; set; }

        public ushort Alarm3VHighBank3OnValue { get; set; }

        public ushort Alarm3VHighBank3OffValue { get; set; }



        /// <summary>
        /// Alarm 4 threshold set, the last copy of the 13 condition pairs.
        /// </summary>
        public ushort Alarm4VLowBank1OnValue { get; set; }

        public ushort Alarm4VLowBank1OffValue { get; set; }

        public ushort Alarm4VHighBank1OnValue { get; set; }

        public ushort Alarm4VHighBank1OffValue { get; set; }

        public ushort Alarm4SOCLowOnValue { get; set; }

        public ushort Alarm4SOCLowOffValue { get; set; }

        public ushort Alarm4TimeLowOnValue { get; set; }

        public ushort Alarm4TimeLowOffValue { get; set; }

        public ushort Alarm4IChargeOnValue { get; set; }

        public ushort Alarm4IChargeOffValue { get; set; }

        public ushort Alarm4IDischOnValue { get; set; }

        public ushort Alarm4IDischOffValue { get; set; }

        public ushort Alarm4TLowOnValue { get; set; }

        public ushort Alarm4TLowOffValue { get; set; }

        public ushort Alarm4THighOnValue { get; set; }

        public ushort Alarm4THighOffValue { get; set; }

        public ushort Alarm4MidpntOnValue { get; set; }

        public ushort Alarm4MidpntOffValue { get; set; }

        public ushort Alarm4VLowBank2OnValue { get; set; }

        public ushort Alarm4VLowBank2OffValue { get; set; }

        public ushort Alarm4VHighBank2OnValue { get; set; }

        public ushort Alarm4VHighBank2OffValue { get; set; }

        public ushort Alarm4VLowBank3OnValue { get; set; }

        public ushort Alarm4VLowBank3OffValue { get; set; }

        public ushort Alarm4VHighBank3OnValue { get; set; }

        public ushort Alarm4VHighBank3OffValue { get; set; }



        // Datadump getter/setters
        public ushort DataDump_StateOfHealth
        {
            // State of health is passed through unchanged. The setter adds only the notification,
            // with no range check on the ushort.
            get
            {
                return this.DataDump_StateOfHealth_Internal;
            }
            set
            {
                this.DataDump_StateOfHealth_Internal = value;
                this.OnPropertyChanged(nameof(DataDump_StateOfHealth));
            }
        }

        // de-spoofing DDmp alarm message codes
        
        public byte DataDump_Alarm1
        {
            // Returns the raw alarm byte. The readable form is String_Alarm1, which the setter
            // fills.
            get
            {
                return this.DataDump_Alarm1_Internal;
            }
            set
            {
                // Stored before the switch so that the byte and its text agree by the time the
                // notifications run.
                this.DataDump_Alarm1_Internal = value;
                // Codes 1 to 13 name the condition that turned the alarm on, in the same order as
                // the threshold pairs above. 255 means Off. 0 and every code from 14 to 254 show a
                // question mark.
                switch (value)
                {
                    // Zero gets the same question-mark text as unknown codes rather than Off, so
                    // only 255 reads as Off.
                    case 0:
                        this.String_Alarm1 = "?";
                        break;

                    case 1:
                        this.String_Alarm1 = "On (Bank 1 Low Voltage)";
                        break;

                    case 2:
                        this.String_Alarm1 = "On (Bank 1 High Voltage)";
                        break;

                    case 3:
                        this.String_Alarm1 = "On (Low State-of-Charge)";
                        break;

                    case 4:
                        this.String_Alarm1 = "On (Low Time Remaining)";
                        break;

                    case 5:
                        this.String_Alarm1 = "On (High Charge Current)";
                        break;

                    case 6:
                        this.String_Alarm1 = "On (High Discharge Current)";
                        break;

                    case 7:
                        this.String_Alarm1 = "On (Low Temperature)";
                        break;

                    case 8:
                        this.String_Alarm1 = "On (High Temperature)";
                        break;

                    case 9:
                        this.String_Alarm1 = "On (High Midpoint Deviation)";
                        break;

                    case 10:
                        this.String_Alarm1 = "On (Bank 2 Low Voltage)";
                        break;

                    case 11:
                        this.String_Alarm1 = "On (Bank 2 High Voltage)";
                        break;

                    case 12:
                        this.String_Alarm1 = "On (Bank 3 Low Voltage)";
                        break;

                    case 13:
                        this.String_Alarm1 = "On (Bank 3 High Voltage)";
                        break;

                    // 255, the highest byte value, is the only code that produces Off.
                    case 255:
                        this.String_Alarm1 = "Off";
                        break;

                    default:
                        this.String_Alarm1 = "?";
                        break;
                }
                // Here the text is reported before the byte, the reverse of the bank setters. Both
                // names are reported either way.
                this.OnPropertyChanged(nameof(String_Alarm1));
                this.OnPropertyChanged(nameof(DataDump_Alarm1));
            }
        }

        /// <summary>
        /// Alarm 2 uses the same table as alarm 1 but writes String_Alarm2. For example, code 6
        /// gives On (High Discharge Current).
        /// </summary>
        public byte DataDump_Alarm2
        {
            get
            {
                return this.DataDump_Alarm2_Internal;
            }
            set
            {
                this.DataDump_Alarm2_Internal = value;
                switch (value)
                {
                    case 0:
                        this.String_Alarm2 = "?";
                        break;

                    case 1:
                        this.String_Alarm2 = "On (Bank 1 Low Voltage)";
                        break;

                    case 2:
                        this.String_Alarm2 = "On (Bank 1 High Voltage)";
                        break;

                    case 3:
                        this.String_Alarm2 = "On (Low State-of-Charge)";
                        break;

                    case 4:
                        this.String_Alarm2 = "On (Low Time Remaining)";
                        break;

                    case 5:
                        this.String_Alarm2 = "On (High Charge Current)";
                        break;

                    case 6:
                        this.String_Alarm2 = "On (High Discharge Current)";
                        break;

                    case 7:
                        this.String_Alarm2 = "On (Low Temperature)";
                        break;

                    case 8:
                        this.String_Alarm2 = "On (High Temperature)";
                        break;

                    case 9:
                        this.String_Alarm2 = "On (High Midpoint Deviation)";
                        break;

                    case 10:
                        this.String_Alarm2 = "On (Bank 2 Low Voltage)";
                        break;

                    case 11:
                        this.String_Alarm2 = "On (Bank 2 High Voltage)";
                        break;

                    case 12:
                        this.String_Alarm2 = "On (Bank 3 Low Voltage)";
                        break;

                    case 13:
                        this.String_Alarm2 = "On (Bank 3 High Voltage)";
                        break;

                    case 255:
                        this.String_Alarm2 = "Off";
                        break;

                    // Codes 14 to 254 land here and show a question mark, as for alarm 1.
                    default:
                        this.String_Alarm2 = "?";
                        break;
                }
                // Reports the text first, then the byte, matching alarm 1.
                this.OnPropertyChanged(nameof(String_Alarm2));
                this.OnPropertyChanged(nameof(DataDump_Alarm2));
            }
        }

        /// <summary>
        /// Alarm 3 copy of the table, writing String_Alarm3. For example, code 12 gives On (Bank 3
        /// Low Voltage). Any change to the codes has to be repeated in each alarm's switch.
        /// </summary>
        public byte DataDump_Alarm3
        {
            get
            {
                return this.DataDump_Alarm3_Internal;
            }
            set
            {
                this.DataDump_Alarm3_Internal = value;
                switch (value)
                {
                    case 0:
                        this.String_Alarm3 = "?";
                        break;

                    case 1:
                        this.String_Alarm3 = "On (Bank 1 Low Voltage)";
                        break;

                    case 2:
                        this.String_Alarm3 = "On (Bank 1 High Voltage)";
                        break;

                    case 3:
                        this.String_Alarm3 = "On (Low State-of-Charge)";
                        break;

                    case 4:
                        this.String_Alarm3 = "On (Low Time Remaining)";
                        break;

                    case 5:
                        this.String_Alarm3 = "On (High Charge Current)";
                        break;

                    case 6:
                        this.String_Alarm3 = "On (High Discharge Current)";
                        break;

                    case 7:
                        this.String_Alarm3 = "On (Low Temperature)";
                        break;

                    case 8:
                        this.String_Alarm3 = "On (High Temperature)";
                        break;

                    case 9:
                        this.String_Alarm3 = "On (High Midpoint Deviation)";
                        break;

                    case 10:
                        this.String_Alarm3 = "On (Bank 2 Low Voltage)";
                        break;

                    case 11:
                        this.String_Alarm3 = "On (Bank 2 High Voltage)";
                        break;

                    case 12:
                        this.String_Alarm3 = "On (Bank 3 Low Voltage)";
                        break;

                    case 13:
                        this.String_Alarm3 = "On (Bank 3 High Voltage)";
                        break;

                    // As with the other alarms, only 255 produces Off.
                    case 255:
                        this.String_Alarm3 = "Off";
                        break;

                    // Codes 14 to 254 fall here and show a question mark, the same text as code 0.
                    default:
                        this.String_Alarm3 = "?";
                        break;
                }
                // Reports the text, then the byte, the same order as alarms 1 and 2.
                this.OnPropertyChanged(nameof(String_Alarm3));
                this.OnPropertyChanged(nameof(DataDump_Alarm3));
            }
        }
    }
}
