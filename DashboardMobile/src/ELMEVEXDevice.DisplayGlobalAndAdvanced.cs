/*
 * Turns raw ushort setting codes, read from a connected device's parameter dump, into display
 * strings for bindable properties on ELMEVEXDevice. Each public setter stores the raw code in a
 * private _Internal member. It also derives a text form, either from a lookup table, from a linear
 * scale-and-offset formula, or, for the bank 1 charge settings, from formulas and tables chosen by
 * SOLRODOR_DeviceID. It then raises OnPropertyChanged under both the raw and the string property
 * names. The bank 1 exit-current text also depends on the bank 1 max-charge-current code already
 * stored, so that code must be set first.
 */
namespace Dashboard_Mobile
{
    public partial class ELMEVEXDevice : ELMEVEXDeviceUpdate
    {
        /*
         * Page #1 - Parameter Doc Reference Fields
         */
        public ushort DataDump_ShowCurrent
        {
            // Returns the raw code exactly as last assigned. The getter never converts it, so
            // callers that need text should read DataDump_String_ShowCurrent instead.
            get => this.DataDump_ShowCurrent_Internal;

            set
            {
                // Two-entry table: 0 shows "Off" and 1 shows "On". The same binary pattern repeats
                // for the other Show*, BacklightAutoOn and similar flags below.
                switch (value)
                {
                    case 0:
                        this.DataDump_String_ShowCurrent = "Off";
                        break;
                    case 1:
                        this.DataDump_String_ShowCurrent = "On";
                        break;
                    default:
                        // Codes outside the table blank the display string instead of throwing.
                        // The raw code is still stored and exposed through the getter, so a code
                        // of 2 reads back as 2 with empty text.
                        this.DataDump_String_ShowCurrent = "";
                        break;
                }

                // The string is updated before the raw code and before any notification. A
                // listener that reacts to either event then reads a text form that already matches
                // the new code.
                this.DataDump_ShowCurrent_Internal = value;
                // Notification is raised for the raw name and then the string name on every
                // assignment, even when the value is unchanged. The string member does not raise
                // its own notification, so this second call is the only way a binding on the text
                // learns of the change.
                this.OnPropertyChanged("DataDump_ShowCurrent");
                this.OnPropertyChanged("DataDump_String_ShowCurrent");
            }
        }

        /// <summary>
        /// Same Off/On mapping, store and double notification as DataDump_ShowCurrent, applied to
        /// the power display flag.
        /// </summary>
        public ushort DataDump_ShowPower
        {
            get => this.DataDump_ShowPower_Internal;

            set
            {
                switch (value)
                {
                    case 0:
                        this.DataDump_String_ShowPower = "Off";
                        break;
                    case 1:
                        this.DataDump_String_ShowPower = "On";
                        break;
                    default:
                        this.DataDump_String_ShowPower = "";
                        break;
                }

                this.DataDump_ShowPower_Internal = value;
                this.OnPropertyChanged("DataDump_ShowPower");
                this.OnPropertyChanged("DataDump_String_ShowPower");
            }
        }

        /// <summary>
        /// Same binary flag pattern for the amp-hour display flag; any code above 1 yields an empty
        /// string.
        /// </summary>
        public ushort DataDump_ShowAmpHours
        {
            get => this.DataDump_ShowAmpHours_Internal;

            set
            {
                switch (value)
                {
                    case 0:
                        this.DataDump_String_ShowAmpHours = "Off";
                        break;
                    case 1:
                        this.DataDump_String_ShowAmpHours = "On";
                        break;
                    default:
                        this.DataDump_String_ShowAmpHours = "";
                        break;
                }

                this.DataDump_ShowAmpHours_Internal = value;
                this.OnPropertyChanged("DataDump_ShowAmpHours");
                this.OnPropertyChanged("DataDump_String_ShowAmpHours");
            }
        }

        /// <summary>
        /// Same binary flag pattern for the time-remaining display flag.
        /// </summary>
        public ushort DataDump_ShowTimeRemaining
        {
            get => this.DataDump_ShowTimeRemaining_Internal;

            set
            {
                switch (value)
                {
                    case 0:
                        this.DataDump_String_ShowTimeRemaining = "Off";
                        break;
                    case 1:
                        this.DataDump_String_ShowTimeRemaining = "On";
                        break;
                    default:
                        this.DataDump_String_ShowTimeRemaining = "";
                        break;
                }

                this.DataDump_ShowTimeRemaining_Internal = value;
                this.OnPropertyChanged("DataDump_ShowTimeRemaining");
                this.OnPropertyChanged("DataDump_String_ShowTimeRemaining");
            }
        }

        /// <summary>
        /// Same binary flag pattern for the temperature display flag.
        /// </summary>
        public ushort DataDump_ShowTemperature
        {
            get => this.DataDump_ShowTemperature_Internal;

            set
            {
                switch (value)
                {
                    case 0:
                        this.DataDump_String_ShowTemperature = "Off";
                        break;
                    case 1:
                        this.DataDump_String_ShowTemperature = "On";
                        break;
                    default:
                        this.DataDump_String_ShowTemperature = "";
                        break;
                }

                this.DataDump_ShowTemperature_Internal = value;
                this.OnPropertyChanged("DataDump_ShowTemperature");
                this.OnPropertyChanged("DataDump_String_ShowTemperature");
            }
        }

        /// <summary>
        /// Binary flag for showing the bank 2 voltage. Its text follows the same 0 "Off", 1 "On",
        /// otherwise blank rule.
        /// </summary>
        public ushort DataDump_ShowBank2Voltage
        {
            get => this.DataDump_ShowBank2Voltage_Internal;

            set
            {
                switch (value)
                {
                    case 0:
                        this.DataDump_String_ShowBank2Voltage = "Off";
                        break;
                    case 1:
                        this.DataDump_String_ShowBank2Voltage = "On";
                        break;
                    default:
                        this.DataDump_String_ShowBank2Voltage = "";
                        break;
                }

                this.DataDump_ShowBank2Voltage_Internal = value;
                this.OnPropertyChanged("DataDump_ShowBank2Voltage");
                this.OnPropertyChanged("DataDump_String_ShowBank2Voltage");
            }
        }

        /// <summary>
        /// Binary flag for showing the bank 3 voltage, with the same mapping as the bank 2 flag.
        /// </summary>
        public ushort DataDump_ShowBank3Voltage
        {
            get => this.DataDump_ShowBank3Voltage_Internal;

            set
            {
                switch (value)
                {
                    case 0:
                        this.DataDump_String_ShowBank3Voltage = "Off";
                        break;
                    case 1:
                        this.DataDump_String_ShowBank3Voltage = "On";
                        break;
                    default:
                        this.DataDump_String_ShowBank3Voltage = "";
                        break;
                }

                this.DataDump_ShowBank3Voltage_Internal = value;
                this.OnPropertyChanged("DataDump_ShowBank3Voltage");
                this.OnPropertyChanged("DataDump_String_ShowBank3Voltage");
            }
        }

        public ushort DataDump_AutoHideParameter
        {
            get => this.DataDump_AutoHideParameter_Internal;

            set
            {
                // Fifteen-entry duration table for codes 0 to 14. Code 0 is "Off", codes 1 to 5
                // step through 5, 10, 15, 30 and 45 seconds, and codes 6 to 14 run from 1 min. to
                // 5 min. in 30-second steps. For example, code 7 gives "1 min. 30 sec." and code
                // 15 or higher gives an empty string.
                switch (value)
                {
                    case 0:
                        this.DataDump_String_AutoHideParameter = "Off";
                        break;
                    case 1:
                        this.DataDump_String_AutoHideParameter = "5 sec.";
                        break;
                    case 2:
                        this.DataDump_String_AutoHideParameter = "10 sec.";
                        break;
                    case 3:
                        this.DataDump_String_AutoHideParameter = "15 sec.";
                        break;
                    case 4:
                        this.DataDump_String_AutoHideParameter = "30 sec.";
                        break;
                    case 5:
                        this.DataDump_String_AutoHideParameter = "45 sec.";
                        break;
                    case 6:
                        this.DataDump_String_AutoHideParameter = "1 min.";
                        break;
                    case 7:
                        this.DataDump_String_AutoHideParameter = "1 min. 30 sec.";
                        break;
                    case 8:
                        this.DataDump_String_AutoHideParameter = "2 min.";
                        break;
                    case 9:
                        this.DataDump_String_AutoHideParameter = "2 min. 30 sec.";
                        break;
                    case 10:
                        this.DataDump_String_AutoHideParameter = "3 min.";
                        break;
                    case 11:
                        this.DataDump_String_AutoHideParameter = "3 min. 30 sec.";
                        break;
                    case 12:
                        this.DataDump_String_AutoHideParameter = "4 min.";
                        break;
                    case 13:
                        this.DataDump_String_AutoHideParameter = "4 min. 30 sec.";
                        break;
                    case 14:
                        this.DataDump_String_AutoHideParameter = "5 min.";
                        break;
                    default:
                        this.DataDump_String_AutoHideParameter = "";
                        break;
                }

                this.DataDump_AutoHideParameter_Internal = value;
                this.OnPropertyChanged("DataDump_AutoHideParameter");
                this.OnPropertyChanged("DataDump_String_AutoHideParameter");
            }
        }

        public ushort DataDump_BacklightTimer
        {
            get => this.DataDump_BacklightTimer_Internal;

            set
            {
                // Uses the same labels as the auto-hide table for codes 0 to 14, so code 4 reads
                // "30 sec." in both. This table adds one more entry at the top, code 15.
                switch (value)
                {
                    case 0:
                        this.DataDump_String_BacklightTimer = "Off";
                        break;
                    case 1:
                        this.DataDump_String_BacklightTimer = "5 sec.";
                        break;
                    case 2:
                        this.DataDump_String_BacklightTimer = "10 sec.";
                        break;
                    case 3:
                        this.DataDump_String_BacklightTimer = "15 sec.";
                        break;
                    case 4:
                        this.DataDump_String_BacklightTimer = "30 sec.";
                        break;
                    case 5:
                        this.DataDump_String_BacklightTimer = "45 sec.";
                        break;
                    case 6:
                        this.DataDump_String_BacklightTimer = "1 min.";
                        break;
                    case 7:
                        this.DataDump_String_BacklightTimer = "1 min. 30 sec.";
                        break;
                    case 8:
                        this.DataDump_String_BacklightTimer = "2 min.";
                        break;
                    case 9:
                        this.DataDump_String_BacklightTimer = "2 min. 30 sec.";
                        break;
                    case 10:
                        this.DataDump_String_BacklightTimer = "3 min.";
                        break;
                    case 11:
                        this.DataDump_String_BacklightTimer = "3 min. 30 sec.";
                        break;
                    case 12:
                        this.DataDump_String_BacklightTimer = "4 min.";
                        break;
                    case 13:
                        this.DataDump_String_BacklightTimer = "4 min. 30 sec.";
                        break;
                    case 14:
                        this.DataDump_String_BacklightTimer = "5 min.";
                        break;
                    // Code 15 is unique to the backlight table and reads "On". Code 16 or higher
                    // still falls to the blank default.
                    case 15:
                        this.DataDump_String_BacklightTimer = "On";
                        break;
                    default:
                        this.DataDump_String_BacklightTimer = "";
                        break;
                }

                this.DataDump_BacklightTimer_Internal = value;
                this.OnPropertyChanged("DataDump_BacklightTimer");
                this.OnPropertyChanged("DataDump_String_BacklightTimer");
            }
        }

        public ushort DataDump_BacklightAutoOn
        {
            get => this.DataDump_BacklightAutoOn_Internal;

            set
            {
                switch (value)
                {
                    case 0:
                        this.DataDump_String_BacklightAutoOn = "Off";
                        break;
                    case 1:
                        this.DataDump_String_BacklightAutoOn = "On";
                        break;
                    default:
                        this.DataDump_String_BacklightAutoOn = "";
                        break;
                }

                this.DataDump_BacklightAutoOn_Internal = value;
                this.OnPropertyChanged("DataDump_BacklightAutoOn");
                this.OnPropertyChanged("DataDump_String_BacklightAutoOn");
            }
        }

        public ushort DataDump_AlarmContactPolarity
        {
            get => this.DataDump_AlarmContactPolarity_Internal;

            set
            {
                // Two-state contact setting: 0 shows "N/O" and 1 shows "N/C", the usual short
                // forms for normally open and normally closed contacts.
                switch (value)
                {
                    case 0:
                        this.DataDump_String_AlarmContactPolarity = "N/O";
                        break;
                    case 1:
                        this.DataDump_String_AlarmContactPolarity = "N/C";
                        break;
                    default:
                        this.DataDump_String_AlarmContactPolarity = "";
                        break;
                }

                this.DataDump_AlarmContactPolarity_Internal = value;
                this.OnPropertyChanged("DataDump_AlarmContactPolarity");
                this.OnPropertyChanged("DataDump_String_AlarmContactPolarity");
            }
        }

        public ushort DataDump_TemperatureUnits
        {
            get => this.DataDump_TemperatureUnits_Internal;

            set
            {
                // The unit code is only turned into a symbol here: 0 is "°C" and 1 is "°F". No
                // temperature value is converted in this setter.
                switch (value)
                {
                    case 0:
                        this.DataDump_String_TemperatureUnits = "°C";
                        break;
                    case 1:
                        this.DataDump_String_TemperatureUnits = "°F";
                        break;
                    default:
                        this.DataDump_String_TemperatureUnits = "";
                        break;
                }

                this.DataDump_TemperatureUnits_Internal = value;
                this.OnPropertyChanged("DataDump_TemperatureUnits");
                this.OnPropertyChanged("DataDump_String_TemperatureUnits");
            }
        }

        public ushort DataDump_AutoSyncMode
        {
            get => this.DataDump_AutoSyncMode_Internal;

            set
            {
                // Mode code 0 shows "Standard" and 1 shows "Legacy"; other codes give an empty
                // string.
                switch (value)
                {
                    case 0:
                        this.DataDump_String_AutoSyncMode = "Standard";
                        break;
                    case 1:
                        this.DataDump_String_AutoSyncMode = "Legacy";
                        break;
                    default:
                        this.DataDump_String_AutoSyncMode = "";
                        break;
                }

                this.DataDump_AutoSyncMode_Internal = value;
                this.OnPropertyChanged("DataDump_AutoSyncMode");
                this.OnPropertyChanged("DataDump_String_AutoSyncMode");
            }
        }

        public ushort DataDump_AutoSyncVoltage
        {
            get => this.DataDump_AutoSyncVoltage_Internal;

            set
            {
                // Linear scale with a 0.1 step and a 7.0 offset. For example, code 50 gives 50 *
                // 0.1 + 7.0 = 12.0, and code 0 gives 7.0. The ushort is promoted to double before
                // the multiply, so large codes do not wrap.
                double result = (value * 0.1) + 7.0;
                // The "0.0" format rounds to one decimal place, which hides floating-point noise
                // such as 0.30000000000000004 coming from the 0.1 multiply. It formats with the
                // current culture, so the decimal separator may be a comma on some devices.
                this.DataDump_String_AutoSyncVoltage = result.ToString("0.0") + "V";
                this.DataDump_AutoSyncVoltage_Internal = value;
                this.OnPropertyChanged("DataDump_AutoSyncVoltage");
                this.OnPropertyChanged("DataDump_String_AutoSyncVoltage");
            }
        }

        public ushort DataDump_AutoSyncCurrent
        {
            get => this.DataDump_AutoSyncCurrent_Internal;

            set
            {
                // Same 0.1 step, but with a 0.5 offset and a percent suffix. Code 5 gives 5 * 0.1
                // + 0.5 = 1.0 and displays as "1.0%"; code 0 displays as "0.5%".
                double result = (value * 0.1) + 0.5;
                this.DataDump_String_AutoSyncCurrent = result.ToString("0.0") + "%";
                this.DataDump_AutoSyncCurrent_Internal = value;
                this.OnPropertyChanged("DataDump_AutoSyncCurrent");
                this.OnPropertyChanged("DataDump_String_AutoSyncCurrent");
            }
        }

        public ushort DataDump_AutoSyncTime
        {
            get => this.DataDump_AutoSyncTime_Internal;

            set
            {
                // Twenty-seven-entry table for codes 0 to 26. Code 0 reads "0 sec." rather than
                // "Off". The steps widen as codes rise: seconds up to 45, then 30 seconds up to 5
                // min., then 1 minute up to 10 min., then 5 minutes up to 30 min., then 10 minutes
                // up to 50 min. Code 26 is "1 hour", and code 27 or higher is blank.
                switch (value)
                {
                    case 0:
                        this.DataDump_String_AutoSyncTime = "0 sec.";
                        break;
                    case 1:
                        this.DataDump_String_AutoSyncTime = "5 sec.";
                        break;
                    case 2:
                        this.DataDump_String_AutoSyncTime = "10 sec.";
                        break;
                    case 3:
                        this.DataDump_String_AutoSyncTime = "15 sec.";
                        break;
                    case 4:
                        this.DataDump_String_AutoSyncTime = "30 sec.";
                        break;
                    case 5:
                        this.DataDump_String_AutoSyncTime = "45 sec.";
                        break;
                    case 6:
                        this.DataDump_String_AutoSyncTime = "1 min.";
                        break;
                    case 7:
                        this.DataDump_String_AutoSyncTime = "1 min. 30 sec.";
                        break;
                    case 8:
                        this.DataDump_String_AutoSyncTime = "2 min.";
                        break;
                    case 9:
                        this.DataDump_String_AutoSyncTime = "2 min. 30 sec.";
                        break;
                    case 10:
                        this.DataDump_String_AutoSyncTime = "3 min.";
                        break;
                    case 11:
                        this.DataDump_String_AutoSyncTime = "3 min. 30 sec.";
                        break;
                    case 12:
                        this.DataDump_String_AutoSyncTime = "4 min.";
                        break;
                    case 13:
                        this.DataDump_String_AutoSyncTime = "4 min. 30 sec.";
                        break;
                    case 14:
                        this.DataDump_String_AutoSyncTime = "5 min.";
                        break;
                    case 15:
                        this.DataDump_String_AutoSyncTime = "6 min.";
                        break;
                    case 16:
                        this.DataDump_String_AutoSyncTime = "7 min.";
                        break;
                    case 17:
                        this.DataDump_String_AutoSyncTime = "8 min.";
                        break;
                    case 18:
                        this.DataDump_String_AutoSyncTime = "9 min.";
                        break;
                    case 19:
                        this.DataDump_String_AutoSyncTime = "10 min.";
                        break;
                    case 20:
                        this.DataDump_String_AutoSyncTime = "15 min.";
                        break;
                    case 21:
                        this.DataDump_String_AutoSyncTime = "20 min.";
                        break;
                    case 22:
                        this.DataDump_String_AutoSyncTime = "25 min.";
                        break;
                    case 23:
                        this.DataDump_String_AutoSyncTime = "30 min.";
                        break;
                    case 24:
                        this.DataDump_String_AutoSyncTime = "40 min.";
                        break;
                    case 25:
                        this.DataDump_String_AutoSyncTime = "50 min.";
                        break;
                    case 26:
                        this.DataDump_String_AutoSyncTime = "1 hour";
                        break;
                    default:
                        this.DataDump_String_AutoSyncTime = "";
                        break;
                }

                this.DataDump_AutoSyncTime_Internal = value;
                this.OnPropertyChanged("DataDump_AutoSyncTime");
                this.OnPropertyChanged("DataDump_String_AutoSyncTime");
            }
        }

        public ushort DataDump_AutoSyncSensitivity
        {
            get => this.DataDump_AutoSyncSensitivity_Internal;

            set
            {
                // No text form is derived for this setting. Only the raw code is stored and only
                // its own name is notified.
                this.DataDump_AutoSyncSensitivity_Internal = value;
                this.OnPropertyChanged("DataDump_AutoSyncSensitivity");
            }
        }

        public ushort DataDump_Bank1SeriesCellCount
        {
            get => this.DataDump_Bank1SeriesCellCount_Internal;

            set
            {
                // Adding 2 promotes the ushort to int, so the sum cannot wrap. Code 2 displays as
                // "4" and code 0 as "2"; the result is formatted with ToString and has no unit
                // suffix.
                int result = value + 2;
                this.DataDump_String_Bank1SeriesCellCount = result.ToString();
                this.DataDump_Bank1SeriesCellCount_Internal = value;
                this.OnPropertyChanged("DataDump_Bank1SeriesCellCount");
                this.OnPropertyChanged("DataDump_String_Bank1SeriesCellCount");
            }
        }

        public ushort DataDump_Bank2SeriesCellCount
        {
            get => this.DataDump_Bank2SeriesCellCount_Internal;

            set
            {
                // For banks 2 and 3 only, the value 0xffff is singled out and gives an empty
                // string instead of a count. Any other code is shown as the code plus 2, exactly
                // as for bank 1.
                if (value != 0xffff)
                {
                    int result = value + 2;
                    this.DataDump_String_Bank2SeriesCellCount = result.ToString();
                }
                else
                {
                    // The raw 0xffff is still stored and notified below, so readers of the raw
                    // property see it unchanged.
                    this.DataDump_String_Bank2SeriesCellCount = "";
                }

                this.DataDump_Bank2SeriesCellCount_Internal = value;
                this.OnPropertyChanged("DataDump_Bank2SeriesCellCount");
                this.OnPropertyChanged("DataDump_String_Bank2SeriesCellCount");
            }
        }

        public ushort DataDump_Bank3SeriesCellCount
        {
            get => this.DataDump_Bank3SeriesCellCount_Internal;

            set
            {
                if (value != 0xffff)
                {
                    int result = value + 2;
                    this.DataDump_String_Bank3SeriesCellCount = result.ToString();
                }
                else
                {
                    this.DataDump_String_Bank3SeriesCellCount = "";
                }

                this.DataDump_Bank3SeriesCellCount_Internal = value;
                this.OnPropertyChanged("DataDump_Bank3SeriesCellCount");
                this.OnPropertyChanged("DataDump_String_Bank3SeriesCellCount");
            }
        }

        public ushort DataDump_TemperatureAveragingFilter
        {
            get => this.DataDump_TemperatureAveragingFilter_Internal;

            set
            {
                // Like the sensitivity setting, this code is kept only in raw form, with no
                // display string and a single notification.
                this.DataDump_TemperatureAveragingFilter_Internal = value;
                this.OnPropertyChanged("DataDump_TemperatureAveragingFilter");
            }
        }

        public float DataDump_Float_BB1PeukertExponent
        {
            get => this.DataDump_Float_BB1PeukertExponent_Internal;

            set
            {
                // The float is stored exactly as passed in, with no scaling and no string form,
                // and only its own name is notified.
                this.DataDump_Float_BB1PeukertExponent_Internal = value;
                this.OnPropertyChanged("DataDump_Float_BB1PeukertExponent");
            }
        }
        /*
         * Page #1 - Bank #1 Parameter Doc Reference Fields with Extra Logic
         */
        private ushort DataDump_Bank1ChargingVoltage_Internal { get; set; }
        /// <summary>
        /// Private auto-properties hold the raw bank 1 charge codes behind the public setters
        /// further down. Writing them directly skips both the text update and the change
        /// notification.
        /// </summary>
        private ushort DataDump_Bank1FloatVoltage_Internal { get; set; }
        private ushort DataDump_Bank1MaxChargeCurrent_Internal { get; set; }
        private ushort DataDump_Bank1ExitCurrent_Internal { get; set; }
        private ushort DataDump_Bank1RestartVoltage_Internal { get; set; }
        private ushort DataDump_Bank1FloatEnable_Internal { get; set; }
        private ushort DataDump_Bank1TemperatureCompensation_Internal { get; set; }

        /*
         * Page #1 - Bank #2 Parameter Doc Reference Fields with Extra Logic
         */
        private ushort DataDump_Bank2ChargingVoltage_Internal { get; set; }
        /// <summary>
        /// Raw bank 2 charge codes, kept in the same form as the bank 1 members above.
        /// </summary>
        private ushort DataDump_Bank2FloatVoltage_Internal { get; set; }
        private ushort DataDump_Bank2MaxChargeCurrent_Internal { get; set; }
        private ushort DataDump_Bank2ExitCurrent_Internal { get; set; }
        private ushort DataDump_Bank2RestartVoltage_Internal { get; set; }
        private ushort DataDump_Bank2FloatEnable_Internal { get; set; }
        private ushort DataDump_Bank2TemperatureCompensation_Internal { get; set; }

        /*
         * Page #1 - Bank #3 Parameter Doc Reference Fields with Extra Logic
         */
        private ushort DataDump_Bank3ChargingVoltage_Internal { get; set; }
        /// <summary>
        /// Raw bank 3 charge codes, in the same layout as banks 1 and 2.
        /// </summary>
        private ushort DataDump_Bank3FloatVoltage_Internal { get; set; }
        private ushort DataDump_Bank3MaxChargeCurrent_Internal { get; set; }
        private ushort DataDump_Bank3ExitCurrent_Internal { get; set; }
        private ushort DataDump_Bank3RestartVoltage_Internal { get; set; }
        private ushort DataDump_Bank3FloatEnable_Internal { get; set; }
        private ushort DataDump_Bank3TemperatureCompensation_Internal { get; set; }

        /*
         * Page #1 - Power Supply Parameter Doc Reference Fields with Extra Logic
         */
        private ushort DataDump_PowerSupplyVoltage_Internal { get; set; }
        /// <summary>
        /// Raw power-supply codes kept as private auto-properties.
        /// </summary>
        private ushort DataDump_PowerSupplyCurrent_Internal { get; set; }
        private ushort DataDump_PowerSupplyEnable_Internal { get; set; }

        /*
         * Page #1 - System Remote Parameter Doc Reference Fields with Extra Logic
         */
        private ushort DataDump_SystemRemoteSwitchPolarity_Internal { get; set; }

        /*
         * Page #1 - Bank #1 Parameter Doc Reference Fields
         */
        public string DataDump_String_Bank1ChargingVoltage { get; set; }
        /// <summary>
        /// Plain public auto-properties that hold the text forms for bank 1. Setting one directly
        /// raises no change notification, so bound views refresh only when the matching ushort
        /// setter runs.
        /// </summary>
        public string DataDump_String_Bank1FloatVoltage { get; set; }
        public string DataDump_String_Bank1MaxChargeCurrent { get; set; }
        public string DataDump_String_Bank1ExitCurrent { get; set; }
        public string DataDump_String_Bank1RestartVoltage { get; set; }
        public string DataDump_String_Bank1FloatEnable { get; set; }
        public string DataDump_String_Bank1TemperatureCompensation { get; set; }

        /*
         * Page #1 - Bank #2 Parameter Doc Reference Fields
         */
        public string DataDump_String_Bank2ChargingVoltage { get; set; }
        /// <summary>
        /// Text forms for the bank 2 charge settings, with the same no-notification behaviour as
        /// the bank 1 strings.
        /// </summary>
        public string DataDump_String_Bank2FloatVoltage { get; set; }
        public string DataDump_String_Bank2MaxChargeCurrent { get; set; }
        public string DataDump_String_Bank2ExitCurrent { get; set; }
        public string DataDump_String_Bank2RestartVoltage { get; set; }
        public string DataDump_String_Bank2FloatEnable { get; set; }
        public string DataDump_String_Bank2TemperatureCompensation { get; set; }

        /*
         * Page #1 - Bank #3 Parameter Doc Reference Fields
         */
        public string DataDump_String_Bank3ChargingVoltage { get; set; }
        /// <summary>
        /// Text forms for the bank 3 charge settings.
        /// </summary>
        public string DataDump_String_Bank3FloatVoltage { get; set; }
        public string DataDump_String_Bank3MaxChargeCurrent { get; set; }
        public string DataDump_String_Bank3ExitCurrent { get; set; }
        public string DataDump_String_Bank3RestartVoltage { get; set; }
        public string DataDump_String_Bank3FloatEnable { get; set; }
        public string DataDump_String_Bank3TemperatureCompensation { get; set; }

        /*
         * Page #1 - Power Supply Parameter Doc Reference Fields
         */
        public string DataDump_String_PowerSupplyVoltage { get; set; }
        /// <summary>
        /// Text forms for the power-supply settings.
        /// </summary>
        public string DataDump_String_PowerSupplyCurrent { get; set; }
        public string DataDump_String_PowerSupplyEnable { get; set; }

        /*
         * Page #1 - Bank #1 Parameter Doc Reference Fields with Extra Logic
         */
        public ushort DataDump_Bank1ChargingVoltage
        {
            get => this.DataDump_Bank1ChargingVoltage_Internal;

            set
            {
                // The scale depends on SOLRODOR_DeviceID. IDs 536 and 544 share one formula and
                // IDs 537 and 545 share another. SOLRODOR_DeviceID should therefore hold its final
                // value before any bank 1 code is assigned, otherwise the text is computed with
                // the wrong formula.
                switch (this.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                        // Code 5 gives 5 * 0.1 + 13.9 = 14.4 and displays as "14.4V". The local
                        // declared here is in scope for the whole switch block, so the next case
                        // section assigns it without redeclaring; a second declaration would not
                        // compile.
                        double result = (value * 0.1) + 13.9;
                        this.DataDump_String_Bank1ChargingVoltage = result.ToString("0.0") + "V";
                        break;
                    case 537:
                    case 545:
                        // Uses a 0.2 step from 27.8. Code 5 gives 5 * 0.2 + 27.8 = 28.8 and
                        // displays as "28.8V".
                        result = (value * 0.2) + 27.8;
                        this.DataDump_String_Bank1ChargingVoltage = result.ToString("0.0") + "V";
                        break;
                    // For any other device ID the string is left as it was, not blanked, while the
                    // raw code below is still stored and notified.
                    default:
                        break;
                }

                // The raw code is stored whatever the device ID, so the getter always reflects the
                // last assignment even when no text was produced.
                this.DataDump_Bank1ChargingVoltage_Internal = value;
                this.OnPropertyChanged("DataDump_Bank1ChargingVoltage");
                this.OnPropertyChanged("DataDump_String_Bank1ChargingVoltage");
            }
        }

        public ushort DataDump_Bank1FloatVoltage
        {
            get => this.DataDump_Bank1FloatVoltage_Internal;

            set
            {
                // Same device grouping as the charging voltage, with lower offsets. For IDs
                // 536/544, code 5 gives 13.0 + 0.5 = "13.5V"; for IDs 537/545, code 5 gives 26.0 +
                // 1.0 = "27.0V".
                switch (this.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                        double result = (value * 0.1) + 13.0;
                        this.DataDump_String_Bank1FloatVoltage = result.ToString("0.0") + "V";
                        break;
                    case 537:
                    case 545:
                        result = (value * 0.2) + 26.0;
                        this.DataDump_String_Bank1FloatVoltage = result.ToString("0.0") + "V";
                        break;
                    default:
                        break;
                }

                this.DataDump_Bank1FloatVoltage_Internal = value;
                this.OnPropertyChanged("DataDump_Bank1FloatVoltage");
                this.OnPropertyChanged("DataDump_String_Bank1FloatVoltage");
            }
        }

        public ushort DataDump_Bank1MaxChargeCurrent
        {
            get => this.DataDump_Bank1MaxChargeCurrent_Internal;

            set
            {
                // Each device ID has its own four-entry table for codes 0 to 3. The tables read
                // 536: 5/10/20/40A, 544: 5/20/40/60A, 537: 5/10/15/20A, and 545: 5/10/20/30A. The
                // same code can therefore mean different currents on different devices.
                switch (this.SOLRODOR_DeviceID)
                {
                    case 536:
                        switch (value)
                        {
                            case 0:
                                this.DataDump_String_Bank1MaxChargeCurrent = "5A";
                                break;
                            case 1:
                                this.DataDump_String_Bank1MaxChargeCurrent = "10A";
                                break;
                            case 2:
                                this.DataDump_String_Bank1MaxChargeCurrent = "20A";
                                break;
                            case 3:
                                this.DataDump_String_Bank1MaxChargeCurrent = "40A";
                                break;
                        }
                        // The inner switches have no default. A code above 3 keeps the previous
                        // string while the new raw code is still stored.
                        break;
                    case 544:
                        switch (value)
                        {
                            case 0:
                                this.DataDump_String_Bank1MaxChargeCurrent = "5A";
                                break;
                            case 1:
                                this.DataDump_String_Bank1MaxChargeCurrent = "20A";
                                break;
                            case 2:
                                this.DataDump_String_Bank1MaxChargeCurrent = "40A";
                                break;
                            case 3:
                                this.DataDump_String_Bank1MaxChargeCurrent = "60A";
                                break;
                        }
                        break;
                    case 537:
                        switch (value)
                        {
                            case 0:
                                this.DataDump_String_Bank1MaxChargeCurrent = "5A";
                                break;
                            case 1:
                                this.DataDump_String_Bank1MaxChargeCurrent = "10A";
                                break;
                            case 2:
                                this.DataDump_String_Bank1MaxChargeCurrent = "15A";
                                break;
                            case 3:
                                this.DataDump_String_Bank1MaxChargeCurrent = "20A";
                                break;
                        }
                        break;
                    case 545:
                        switch (value)
                        {
                            case 0:
                                this.DataDump_String_Bank1MaxChargeCurrent = "5A";
                                break;
                            case 1:
                                this.DataDump_String_Bank1MaxChargeCurrent = "10A";
                                break;
                            case 2:
                                this.DataDump_String_Bank1MaxChargeCurrent = "20A";
                                break;
                            case 3:
                                this.DataDump_String_Bank1MaxChargeCurrent = "30A";
                                break;
                        }
                        break;
                    // Unknown device IDs also leave the string untouched.
                    default:
                        break;
                }

                this.DataDump_Bank1MaxChargeCurrent_Internal = value;
                this.OnPropertyChanged("DataDump_Bank1MaxChargeCurrent");
                this.OnPropertyChanged("DataDump_String_Bank1MaxChargeCurrent");
            }
        }

        public ushort DataDump_Bank1ExitCurrent
        {
            get => this.DataDump_Bank1ExitCurrent_Internal;

            set
            {
                // Three-way lookup on device ID, the stored bank 1 max-charge-current code and
                // this exit code (0 to 2). The max code is read at assignment time and nothing
                // re-runs this setter when the max code changes later. The max charge current must
                // therefore be set first, and this property re-assigned after any change to it,
                // for the text to match.
                switch (this.SOLRODOR_DeviceID)
                {
                    case 536:
                        // Reads through the public getter, which simply returns the stored
                        // max-current code. The text for device 536 changes with it.
                        switch (this.DataDump_Bank1MaxChargeCurrent)
                        {
                            // In most rows the three exit codes give 5%, 10% and 20% of the
                            // matching max current. With a 40A max (code 3 here), the choices are
                            // 2, 4 and 8A. The 5A rows instead start at 0.3A, then 0.5A and 1A.
                            case 0:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "0.3A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "0.5A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    // An exit code above 2 keeps the previous string, as does an
                                    // unknown max code at the outer default.
                                    default:
                                        break;
                                }
                                break;
                            case 1:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "0.5A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 2:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "4A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 3:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "4A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "8A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    // For device 544 the max-current table is 5/20/40/60A, so code 1 here gives
                    // 1/2/4A and code 3 gives 3/6/12A. For example, max code 3 with exit code 1
                    // displays "6A".
                    case 544:
                        switch (this.DataDump_Bank1MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "0.3A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "0.5A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 1:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "4A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 2:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "4A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "8A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 3:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "3A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "6A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "12A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    // For device 537 the max-current table is 5/10/15/20A. Max code 2 therefore
                    // yields fractional exits such as 0.75A.
                    case 537:
                        switch (this.DataDump_Bank1MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "0.3A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "0.5A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 1:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "0.5A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 2:
                                switch (value)
                                {
                                    case 0:
                                        // 5% of 15A is 0.75A, which is shown with two decimals
                                        // because these labels are fixed strings and not formatted
                                        // numbers.
                                        this.DataDump_String_Bank1ExitCurrent = "0.75A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "1.5A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "3A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 3:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "4A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    // For device 545 the max-current table is 5/10/20/30A. Max code 3 gives
                    // 1.5/3/6A, so max code 3 with exit code 2 displays "6A".
                    case 545:
                        switch (this.DataDump_Bank1MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "0.3A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "0.5A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 1:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "0.5A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 2:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "1A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "2A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "4A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            case 3:
                                switch (value)
                                {
                                    case 0:
                                        this.DataDump_String_Bank1ExitCurrent = "1.5A";
                                        break;
                                    case 1:
                                        this.DataDump_String_Bank1ExitCurrent = "3A";
                                        break;
                                    case 2:
                                        this.DataDump_String_Bank1ExitCurrent = "6A";
                                        break;
                                    default:
                                        break;
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    // With any other device ID the exit-current text is left unchanged.
                    default:
                        break;
                }

                // Stored and notified even when no branch matched, so the raw getter reflects the
                // new code while the text may still show an earlier value.
                this.DataDump_Bank1ExitCurrent_Internal = value;
                this.OnPropertyChanged("DataDump_Bank1ExitCurrent");
                this.OnPropertyChanged("DataDump_String_Bank1ExitCurrent");
            }
        }

        public ushort DataDump_Bank1RestartVoltage
        {
            get => this.DataDump_Bank1RestartVoltage_Internal;

            set
            {
                // Same device grouping and step sizes as the float and charging voltages, with
                // their own offsets: 12.5 for IDs 536/544 and 25.0 for IDs 537/545.
                switch (this.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                        // Code 3 gives 3 * 0.1 + 12.5 = 12.8, shown as "12.8V"; code 0 shows
                        // "12.5V".
                        double result = (value * 0.1) + 12.5;
                        this.DataDump_String_Bank1RestartVoltage = result.ToString("0.0") + "V";
                        break;
                    case 537:
                    case 545:
                        // Code 3 gives 3 * 0.2 + 25.0 = 25.6, shown as "25.6V". The shared local
                        // from the previous case section is reused here.
                        result = (value * 0.2) + 25.0;
                        this.DataDump_String_Bank1RestartVoltage = result.ToString("0.0") + "V";
                        break;
                    default:
                        break;
                }

                this.DataDump_Bank1RestartVoltage_Internal = value;
                this.OnPropertyChanged("DataDump_Bank1RestartVoltage");
                this.OnPropertyChanged("DataDump_String_Bank1RestartVoltage");
            }
        }
    }
}
