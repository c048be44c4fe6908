/*
 * Holds the device's history counters and its bank and alarm setup as bindable properties, each
 * backed by a matching _Internal member. Most setters for coded values also build a readable text
 * in a companion string property. They then raise OnPropertyChanged for both the raw name and the
 * string name, so bound Xamarin.Forms views refresh together. The alarm 1 on/off value setters
 * decode their number according to the alarm 1 type already stored, so the type must be assigned
 * before those values. Temperature texts read UseCelsius at the moment a value is set, so changing
 * the unit later leaves existing strings as they were until the setter runs again.
 */
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Dashboard_Mobile
{
    public partial class ELMEVEXDevice : ELMEVEXDeviceUpdate
    {
        /// <summary>
        /// Turns the alarm 4 state code into status text. Codes 1 to 13 name the cause that
        /// switched the alarm on, in the same order as the alarm 1 type table further down. 255 is
        /// the only code shown as "Off". 0 and every unlisted code show "?".
        /// </summary>
        public byte DataDump_Alarm4
        {
            get
            {
                return DataDump_Alarm4_Internal;
            }
            set
            {
                // The raw code is stored unconditionally, before decoding, so the getter returns
                // exactly what was received even when the text falls back to "?".
                DataDump_Alarm4_Internal = value;
                switch (value)
                {
                    // Code 0 gets the same "?" as the default branch, not "Off"; "Off" is kept for
                    // 255 alone.
                    case 0:
                        String_Alarm4 = "?";
                        break;
                    case 1:
                        String_Alarm4 = "On (Bank 1 Low Voltage)";
                        break;
                    case 2:
                        String_Alarm4 = "On (Bank 1 High Voltage)";
                        break;
                    case 3:
                        String_Alarm4 = "On (Low State-of-Charge)";
                        break;
                    case 4:
                        String_Alarm4 = "On (Low Time Remaining)";
                        break;
                    case 5:
                        String_Alarm4 = "On (High Charge Current)";
                        break;
                    case 6:
                        String_Alarm4 = "On (High Discharge Current)";
                        break;
                    case 7:
                        String_Alarm4 = "On (Low Temperature)";
                        break;
                    case 8:
                        String_Alarm4 = "On (High Temperature)";
                        break;
                    case 9:
                        String_Alarm4 = "On (High Midpoint Deviation)";
                        break;
                    case 10:
                        String_Alarm4 = "On (Bank 2 Low Voltage)";
                        break;
                    case 11:
                        String_Alarm4 = "On (Bank 2 High Voltage)";
                        break;
                    case 12:
                        String_Alarm4 = "On (Bank 3 Low Voltage)";
                        break;
                    case 13:
                        String_Alarm4 = "On (Bank 3 High Voltage)";
                        break;
                    // 255 is the "not active" marker here, so a byte of all ones reads as "Off"
                    // rather than as an unknown cause.
                    case 255:
                        String_Alarm4 = "Off";
                        break;
                    // Any code from 14 to 254 lands here, for example 20 shows "?".
                    default:
                        String_Alarm4 = "?";
                        break;
                }
                // The notifications use string literals, so renaming either property without
                // changing these literals would silently stop bound views from updating.
                OnPropertyChanged("String_Alarm4");
                OnPropertyChanged("DataDump_Alarm4");
            }
        }

        /// <summary>
        /// Total hours and the other plain uint history values below are stored and announced as
        /// they are. No text is derived and uint.MaxValue gets no special handling, so a view bound
        /// to them shows the raw number, including 4294967295.
        /// </summary>
        public uint DataDump_TotalHours
        {
            get
            {
                return DataDump_TotalHours_Internal;
            }
            set
            {
                DataDump_TotalHours_Internal = value;
                OnPropertyChanged("DataDump_TotalHours");
            }
        }
        /// <summary>
        /// Same plain store-and-notify pattern as the total hours counter; only its own name is
        /// raised.
        /// </summary>
        public uint DataDump_MaintenanceHours
        {
            get
            {
                return DataDump_MaintenanceHours_Internal;
            }
            set
            {
                DataDump_MaintenanceHours_Internal = value;
                OnPropertyChanged("DataDump_MaintenanceHours");
            }
        }
        /// <summary>
        /// Plain counter; the raw value is stored and announced without formatting.
        /// </summary>
        public uint DataDump_HoursSinceCharged
        {
            get
            {
                return DataDump_HoursSinceCharged_Internal;
            }
            set
            {
                DataDump_HoursSinceCharged_Internal = value;
                OnPropertyChanged("DataDump_HoursSinceCharged");
            }
        }
        /// <summary>
        /// Plain counter; stored and announced as received.
        /// </summary>
        public uint DataDump_HoursSinceSynchronized
        {
            get
            {
                return DataDump_HoursSinceSynchronized_Internal;
            }
            set
            {
                DataDump_HoursSinceSynchronized_Internal = value;
                OnPropertyChanged("DataDump_HoursSinceSynchronized");
            }
        }
        /// <summary>
        /// Integer form of the average discharge; a float counterpart is held separately further
        /// down and nothing here keeps the two in step.
        /// </summary>
        public uint DataDump_AverageDischargeAh
        {
            get
            {
                return DataDump_AverageDischargeAh_Internal;
            }
            set
            {
                DataDump_AverageDischargeAh_Internal = value;
                OnPropertyChanged("DataDump_AverageDischargeAh");
            }
        }
        /// <summary>
        /// Percentage kept as the raw uint; no range check, so values above 100 are stored as they
        /// are.
        /// </summary>
        public uint DataDump_AverageDischargePercent
        {
            get
            {
                return DataDump_AverageDischargePercent_Internal;
            }
            set
            {
                DataDump_AverageDischargePercent_Internal = value;
                OnPropertyChanged("DataDump_AverageDischargePercent");
            }
        }
        /// <summary>
        /// Integer deepest-discharge amount; its float counterpart is set independently.
        /// </summary>
        public uint DataDump_DeepestDischargeAh
        {
            get
            {
                return DataDump_DeepestDischargeAh_Internal;
            }
            set
            {
                DataDump_DeepestDischargeAh_Internal = value;
                OnPropertyChanged("DataDump_DeepestDischargeAh");
            }
        }
        /// <summary>
        /// Raw percentage, stored without range checks.
        /// </summary>
        public uint DataDump_DeepestDischargePercent
        {
            get
            {
                return DataDump_DeepestDischargePercent_Internal;
            }
            set
            {
                DataDump_DeepestDischargePercent_Internal = value;
                OnPropertyChanged("DataDump_DeepestDischargePercent");
            }
        }
        /// <summary>
        /// Integer total amp-hours removed; the float version below is a separate member that this
        /// setter does not touch.
        /// </summary>
        public uint DataDump_TotalAmphoursRemoved
        {
            get
            {
                return DataDump_TotalAmphoursRemoved_Internal;
            }
            set
            {
                DataDump_TotalAmphoursRemoved_Internal = value;
                OnPropertyChanged("DataDump_TotalAmphoursRemoved");
            }
        }
        /// <summary>
        /// Integer total amp-hours charged; stored and announced only.
        /// </summary>
        public uint DataDump_TotalAmphoursCharged
        {
            get
            {
                return DataDump_TotalAmphoursCharged_Internal;
            }
            set
            {
                DataDump_TotalAmphoursCharged_Internal = value;
                OnPropertyChanged("DataDump_TotalAmphoursCharged");
            }
        }
        /// <summary>
        /// Plain energy total; stored and announced only.
        /// </summary>
        public uint DataDump_TotalKilowatthoursRemoved
        {
            get
            {
                return DataDump_TotalKilowatthoursRemoved_Internal;
            }
            set
            {
                DataDump_TotalKilowatthoursRemoved_Internal = value;
                OnPropertyChanged("DataDump_TotalKilowatthoursRemoved");
            }
        }
        /// <summary>
        /// Plain energy total; stored and announced only.
        /// </summary>
        public uint DataDump_TotalKilowatthoursCharged
        {
            get
            {
                return DataDump_TotalKilowatthoursCharged_Internal;
            }
            set
            {
                DataDump_TotalKilowatthoursCharged_Internal = value;
                OnPropertyChanged("DataDump_TotalKilowatthoursCharged");
            }
        }
        /// <summary>
        /// Cycle count with a text form: uint.MaxValue is the marker for no value and shows "NA",
        /// while any other number shows as decimal text, for example 42 gives "42".
        /// </summary>
        public uint DataDump_CycleCount
        {
            get
            {
                return DataDump_CycleCount_Internal;
            }
            set
            {
                // Only the exact maximum is treated as the marker; uint.MaxValue - 1 still prints
                // as a number.
                if (value != uint.MaxValue)
                {
                    String_CycleCount = value.ToString();
                }
                else
                {
                    String_CycleCount = "NA";
                }
                // The raw value is kept even when it is the marker, so code reading the getter
                // must check for uint.MaxValue itself.
                DataDump_CycleCount_Internal = value;
                OnPropertyChanged("DataDump_CycleCount");
                // Both names are raised because a view may bind either the number or the
                // "NA"-aware text.
                OnPropertyChanged("String_CycleCount");
            }
        }
        /// <summary>
        /// Same marker rule as the cycle count: uint.MaxValue shows "NA", anything else its decimal
        /// text.
        /// </summary>
        public uint DataDump_SynchronizationCount
        {
            get
            {
                return DataDump_SynchronizationCount_Internal;
            }
            set
            {
                if (value != uint.MaxValue)
                {
                    String_SynchronizationCount = value.ToString();
                }
                else
                {
                    String_SynchronizationCount = "NA";
                }
                // The marker is stored raw here as well.
                DataDump_SynchronizationCount_Internal = value;
                OnPropertyChanged("DataDump_SynchronizationCount");
                OnPropertyChanged("String_SynchronizationCount");
            }
        }
        /// <summary>
        /// Alarm 1 trip count with the same uint.MaxValue to "NA" rule used by the other counts.
        /// </summary>
        public uint DataDump_Alarm1Count
        {
            get
            {
                return DataDump_Alarm1Count_Internal;
            }
            set
            {
                if (value != uint.MaxValue)
                {
                    String_Alarm1Count = value.ToString();
                }
                else
                {
                    String_Alarm1Count = "NA";
                }
                DataDump_Alarm1Count_Internal = value;
                OnPropertyChanged("DataDump_Alarm1Count");
                OnPropertyChanged("String_Alarm1Count");
            }
        }
        /// <summary>
        /// Alarm 2 trip count; identical marker handling.
        /// </summary>
        public uint DataDump_Alarm2Count
        {
            get
            {
                return DataDump_Alarm2Count_Internal;
            }
            set
            {
                if (value != uint.MaxValue)
                {
                    String_Alarm2Count = value.ToString();
                }
                else
                {
                    String_Alarm2Count = "NA";
                }
                DataDump_Alarm2Count_Internal = value;
                OnPropertyChanged("DataDump_Alarm2Count");
                OnPropertyChanged("String_Alarm2Count");
            }
        }
        /// <summary>
        /// Alarm 3 trip count; identical marker handling.
        /// </summary>
        public uint DataDump_Alarm3Count
        {
            get
            {
                return DataDump_Alarm3Count_Internal;
            }
            set
            {
                if (value != uint.MaxValue)
                {
                    String_Alarm3Count = value.ToString();
                }
                else
                {
                    String_Alarm3Count = "NA";
                }
                DataDump_Alarm3Count_Internal = value;
                OnPropertyChanged("DataDump_Alarm3Count");
                OnPropertyChanged("String_Alarm3Count");
            }
        }
        /// <summary>
        /// Alarm 4 trip count; identical marker handling, independent of the alarm 4 state byte
        /// above.
        /// </summary>
        public uint DataDump_Alarm4Count
        {
            get
            {
                return DataDump_Alarm4Count_Internal;
            }
            set
            {
                if (value != uint.MaxValue)
                {
                    String_Alarm4Count = value.ToString();
                }
                else
                {
                    String_Alarm4Count = "NA";
                }
                DataDump_Alarm4Count_Internal = value;
                OnPropertyChanged("DataDump_Alarm4Count");
                OnPropertyChanged("String_Alarm4Count");
            }
        }

        /// <summary>
        /// Float variant of the average discharge amount. None of the four float properties derives
        /// a string, so any rounding or units are left to the binding.
        /// </summary>
        public float DataDump_Float_AverageDischargeAh
        {
            get
            {
                return DataDump_Float_AverageDischargeAh_Internal;
            }
            set
            {
                DataDump_Float_AverageDischargeAh_Internal = value;
                OnPropertyChanged("DataDump_Float_AverageDischargeAh");
            }
        }
        /// <summary>
        /// Float deepest discharge; stored and announced only.
        /// </summary>
        public float DataDump_Float_DeepestDischargeAh
        {
            get
            {
                return DataDump_Float_DeepestDischargeAh_Internal;
            }
            set
            {
                DataDump_Float_DeepestDischargeAh_Internal = value;
                OnPropertyChanged("DataDump_Float_DeepestDischargeAh");
            }
        }
        /// <summary>
        /// Float total removed; stored and announced only.
        /// </summary>
        public float DataDump_Float_TotalAmphoursRemoved
        {
            get
            {
                return DataDump_Float_TotalAmphoursRemoved_Internal;
            }
            set
            {
                DataDump_Float_TotalAmphoursRemoved_Internal = value;
                OnPropertyChanged("DataDump_Float_TotalAmphoursRemoved");
            }
        }
        /// <summary>
        /// Float total charged; stored and announced only.
        /// </summary>
        public float DataDump_Float_TotalAmphoursCharged
        {
            get
            {
                return DataDump_Float_TotalAmphoursCharged_Internal;
            }
            set
            {
                DataDump_Float_TotalAmphoursCharged_Internal = value;
                OnPropertyChanged("DataDump_Float_TotalAmphoursCharged");
            }
        }

        /// <summary>
        /// Bank 1 battery type code. Its text comes from GetBatteryTypeString, which banks 2 and 3
        /// also call, so one code yields the same wording on every bank.
        /// </summary>
        public ushort DataDump_Bank1BatteryType
        {
            get
            {
                return DataDump_Bank1BatteryType_Internal;
            }
            set
            {
                // The text is computed before the raw value is stored; both notifications are
                // raised afterward, so listeners see a consistent pair.
                DataDump_String_BB1Type = GetBatteryTypeString(value);
                DataDump_Bank1BatteryType_Internal = value;
                OnPropertyChanged("DataDump_Bank1BatteryType");
                OnPropertyChanged("DataDump_String_BB1Type");
            }
        }
        /// <summary>
        /// Decodes the bank 1 capacity code through a piecewise scale that gets coarser as capacity
        /// grows. Steps are 1 Ah below code 990, 5 Ah up to 1189, 10 Ah up to 1989, and a fixed
        /// 10000 Ah cap above that.
        /// </summary>
        public ushort DataDump_Bank1Capacity
        {
            get
            {
                return DataDump_Bank1Capacity_Internal;
            }
            set
            {
                if (value < 990)
                {
                    // First segment: code + 10, so 0 gives "10Ah" and 989 gives "999Ah".
                    DataDump_String_BB1Capacity = (value + 10).ToString() + "Ah";
                }
                else if (value < 1190)
                {
                    // Second segment in 5 Ah steps from 1000: code 1000 gives (10 * 5) + 1000 =
                    // "1050Ah", and 1189 gives "1995Ah".
                    DataDump_String_BB1Capacity = (((value - 990) * 5) + 1000).ToString() + "Ah";
                }
                else if (value < 1990)
                {
                    // Third segment in 10 Ah steps from 2000: code 1500 gives (310 * 10) + 2000 =
                    // "5100Ah", and 1989 gives "9990Ah".
                    DataDump_String_BB1Capacity = (((value - 1190) * 10) + 2000).ToString() + "Ah";
                }
                else
                {
                    // Every code from 1990 up, through 65535, is shown as the cap "10000Ah".
                    DataDump_String_BB1Capacity = 10000.ToString() + "Ah";
                }
                DataDump_Bank1Capacity_Internal = value;
                OnPropertyChanged("DataDump_Bank1Capacity");
                OnPropertyChanged("DataDump_String_BB1Capacity");
            }
        }
        /// <summary>
        /// Nominal discharge rate in hours, stored as hours minus one.
        /// </summary>
        public ushort DataDump_Bank1NominalDischargeRate
        {
            get
            {
                return DataDump_Bank1NominalDischargeRate_Internal;
            }
            set
            {
                // Code 0 shows "1h" and 19 shows "20h". The addition happens in int, so 65535
                // gives "65536h" without wrapping.
                DataDump_String_BB1NominalDischargeRate = (value + 1).ToString() + "h";
                DataDump_Bank1NominalDischargeRate_Internal = value;
                OnPropertyChanged("DataDump_Bank1NominalDischargeRate");
                OnPropertyChanged("DataDump_String_BB1NominalDischargeRate");
            }
        }
        /// <summary>
        /// Bank 1 nominal temperature, encoded in whole degrees Celsius with a +20 offset so that
        /// sub-zero values fit an unsigned field.
        /// </summary>
        public ushort DataDump_Bank1NominalTemperature
        {
            get
            {
                return DataDump_Bank1NominalTemperature_Internal;
            }
            set
            {
                // Only UseCelsius == 1 selects Celsius; any other value falls through to
                // Fahrenheit.
                if(UseCelsius == 1)
                {
                    // ushort minus int is computed as int, so code 0 gives "-20°C" rather than
                    // wrapping, and 45 gives "25°C".
                    DataDump_String_BB1NominalTemperature = (value - 20).ToString() + "°C";
                }
                else
                {
                    // The offset is removed first, and the Celsius result is passed to
                    // UnitConverters.CelsiusToFahrenheit. The text therefore takes whatever form
                    // that method returns, followed by "°F".
                    DataDump_String_BB1NominalTemperature = (UnitConverters.CelsiusToFahrenheit(value - 20)).ToString() + "°F";
                }
                DataDump_Bank1NominalTemperature_Internal = value;
                OnPropertyChanged("DataDump_Bank1NominalTemperature");
                OnPropertyChanged("DataDump_String_BB1NominalTemperature");
            }
        }
        /// <summary>
        /// Peukert exponent is kept only as its raw code; no text is derived, so any scaling is
        /// left to the view.
        /// </summary>
        public ushort DataDump_Bank1PeukertExponent
        {
            get
            {
                return DataDump_Bank1PeukertExponent_Internal;
            }
            set
            {
                DataDump_Bank1PeukertExponent_Internal = value;
                OnPropertyChanged("DataDump_Bank1PeukertExponent");
            }
        }
        /// <summary>
        /// Average temperature uses the same +20 offset and unit choice as the nominal temperature,
        /// for example code 30 gives "10°C".
        /// </summary>
        public ushort DataDump_Bank1AverageTemperature
        {
            get
            {
                return DataDump_Bank1AverageTemperature_Internal;
            }
            set
            {
                if (UseCelsius == 1)
                {
                    DataDump_String_BB1AverageTemperature = (value - 20).ToString() + "°C";
                }
                else
                {
                    DataDump_String_BB1AverageTemperature = (UnitConverters.CelsiusToFahrenheit(value - 20)).ToString() + "°F";
                }
                DataDump_Bank1AverageTemperature_Internal = value;
                OnPropertyChanged("DataDump_Bank1AverageTemperature");
                OnPropertyChanged("DataDump_String_BB1AverageTemperature");
            }
        }

        /// <summary>
        /// Bank 1 name code; its text comes from GetBatteryNameString, which is also used for banks
        /// 2 and 3.
        /// </summary>
        public ushort DataDump_Bank1Name
        {
            get
            {
                return DataDump_Bank1Name_Internal;
            }
            set
            {
                DataDump_String_BB1Name = GetBatteryNameString(value);
                DataDump_Bank1Name_Internal = value;
                OnPropertyChanged("DataDump_Bank1Name");
                OnPropertyChanged("DataDump_String_BB1Name");
            }
        }
        /// <summary>
        /// Bank 2 input function code mapped to a short label. Codes 0 to 6 are named, and anything
        /// else leaves the label blank.
        /// </summary>
        public ushort DataDump_Bank2InputFunction
        {
            get
            {
                return DataDump_Bank2InputFunction_Internal;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_BB2InputFunction = "Disable";
                        break;
                    case 1:
                        DataDump_String_BB2InputFunction = "Aux. Bat";
                        break;
                    case 2:
                        DataDump_String_BB2InputFunction = "Main. Bat";
                        break;
                    case 3:
                        DataDump_String_BB2InputFunction = "Midpoint";
                        break;
                    case 4:
                        DataDump_String_BB2InputFunction = "Keyswitch";
                        break;
                    case 5:
                        DataDump_String_BB2InputFunction = "Hour Count";
                        break;
                    case 6:
                        DataDump_String_BB2InputFunction = "Backlight";
                        break;
                    default:
                        // A blank label, not "?", is what a view shows for an unrecognised
                        // function code such as 7.
                        DataDump_String_BB2InputFunction = "";
                        break;
                }

                DataDump_Bank2InputFunction_Internal = value;
                OnPropertyChanged("DataDump_Bank2InputFunction");
                OnPropertyChanged("DataDump_String_BB2InputFunction");
            }
        }
        /// <summary>
        /// Bank 2 battery type; same helper and notify order as bank 1.
        /// </summary>
        public ushort DataDump_Bank2BatteryType
        {
            get
            {
                return DataDump_Bank2BatteryType_Internal;
            }
            set
            {
                DataDump_String_BB2Type = GetBatteryTypeString(value);
                DataDump_Bank2BatteryType_Internal = value;
                OnPropertyChanged("DataDump_Bank2BatteryType");
                OnPropertyChanged("DataDump_String_BB2Type");
            }
        }
        /// <summary>
        /// Bank 2 name; same helper as bank 1.
        /// </summary>
        public ushort DataDump_Bank2Name
        {
            get
            {
                return DataDump_Bank2Name_Internal;
            }
            set
            {
                DataDump_String_BB2Name = GetBatteryNameString(value);
                DataDump_Bank2Name_Internal = value;
                OnPropertyChanged("DataDump_Bank2Name");
                OnPropertyChanged("DataDump_String_BB2Name");
            }
        }
        /// <summary>
        /// Bank 3 input function uses a table identical to bank 2's. A change to the labels has to
        /// be made in both switches to keep them matching.
        /// </summary>
        public ushort DataDump_Bank3InputFunction
        {
            get
            {
                return DataDump_Bank3InputFunction_Internal;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_BB3InputFunction = "Disable";
                        break;
                    case 1:
                        DataDump_String_BB3InputFunction = "Aux. Bat";
                        break;
                    case 2:
                        DataDump_String_BB3InputFunction = "Main. Bat";
                        break;
                    case 3:
                        DataDump_String_BB3InputFunction = "Midpoint";
                        break;
                    case 4:
                        DataDump_String_BB3InputFunction = "Keyswitch";
                        break;
                    case 5:
                        DataDump_String_BB3InputFunction = "Hour Count";
                        break;
                    case 6:
                        DataDump_String_BB3InputFunction = "Backlight";
                        break;
                    default:
                        DataDump_String_BB3InputFunction = "";
                        break;
                }
                DataDump_Bank3InputFunction_Internal = value;
                OnPropertyChanged("DataDump_Bank3InputFunction");
                OnPropertyChanged("DataDump_String_BB3InputFunction");
            }
        }
        /// <summary>
        /// Bank 3 battery type; same helper as banks 1 and 2.
        /// </summary>
        public ushort DataDump_Bank3BatteryType
        {
            get
            {
                return DataDump_Bank3BatteryType_Internal;
            }
            set
            {
                DataDump_String_BB3Type = GetBatteryTypeString(value);
                DataDump_Bank3BatteryType_Internal = value;
                OnPropertyChanged("DataDump_Bank3BatteryType");
                OnPropertyChanged("DataDump_String_BB3Type");
            }
        }
        /// <summary>
        /// Bank 3 name; same helper as banks 1 and 2.
        /// </summary>
        public ushort DataDump_Bank3Name
        {
            get
            {
                return DataDump_Bank3Name_Internal;
            }
            set
            {
                DataDump_String_BB3Name = GetBatteryNameString(value);
                DataDump_Bank3Name_Internal = value;
                OnPropertyChanged("DataDump_Bank3Name");
                OnPropertyChanged("DataDump_String_BB3Name");
            }
        }
        /// <summary>
        /// Time-remaining filter setting, kept as a raw code with no derived text.
        /// </summary>
        public ushort DataDump_TimeRemainingAverageFilter
        {
            get
            {
                return DataDump_TimeRemainingAverageFilter_Internal;
            }
            set
            {
                DataDump_TimeRemainingAverageFilter_Internal = value;
                OnPropertyChanged("DataDump_TimeRemainingAverageFilter");
            }
        }
        /// <summary>
        /// Maintenance hour-count switch: 0 shows "Off", 1 shows "On", and any other code leaves
        /// the text empty.
        /// </summary>
        public ushort DataDump_EnableMaintenaceHourCount
        {
            get
            {
                return DataDump_EnableMaintenaceHourCount_Internal;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_MaintenanceCountEnabled = "Off";
                        break;
                    case 1:
                        DataDump_String_MaintenanceCountEnabled = "On";
                        break;
                    default:
                        DataDump_String_MaintenanceCountEnabled = "";
                        break;
                }
                DataDump_EnableMaintenaceHourCount_Internal = value;
                OnPropertyChanged("DataDump_EnableMaintenaceHourCount");
                OnPropertyChanged("DataDump_String_MaintenanceCountEnabled");
            }
        }
        /// <summary>
        /// Maintenance interval, stored in 100-hour steps starting at 100 hours.
        /// </summary>
        public ushort DataDump_MaintenaceInterval
        {
            get
            {
                return DataDump_MaintenaceInterval_Internal;
            }
            set
            {
                // Code 0 gives "100h" and 4 gives "500h". The multiplication happens in int, so
                // even 65535 yields 6553600 without overflow.
                DataDump_String_MaintenaceInterval = ((value * 100) + 100).ToString() + "h";
                DataDump_MaintenaceInterval_Internal = value;
                OnPropertyChanged("DataDump_MaintenaceInterval");
                OnPropertyChanged("DataDump_String_MaintenaceInterval");
            }
        }
        /// <summary>
        /// Alarm 1 type code, from 0 for off through 13. The on and off value setters below switch
        /// on this stored code to choose their unit and scale.
        /// </summary>
        public ushort DataDump_Alarm1Type
        {
            get
            {
                return DataDump_Alarm1Type_Internal;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm1Type = "Off";
                        break;
                    case 1:
                        DataDump_String_Alarm1Type = "V.Low (bank 1)";
                        break;
                    case 2:
                        DataDump_String_Alarm1Type = "V.High (bank 1)";
                        break;
                    case 3:
                        DataDump_String_Alarm1Type = "SOC.Low (bank 1)";
                        break;
                    case 4:
                        DataDump_String_Alarm1Type = "Time.Low (bank 1)";
                        break;
                    case 5:
                        DataDump_String_Alarm1Type = "I.Charge (bank 1)";
                        break;
                    case 6:
                        DataDump_String_Alarm1Type = "I.Discharge (bank 1)";
                        break;
                    case 7:
                        DataDump_String_Alarm1Type = "T.Low (bank 1)";
                        break;
                    case 8:
                        DataDump_String_Alarm1Type = "T.High (bank 1)";
                        break;
                    case 9:
                        DataDump_String_Alarm1Type = "Midpoint (bank 1)";
                        break;
                    case 10:
                        DataDump_String_Alarm1Type = "V.Low (bank 2)";
                        break;
                    case 11:
                        DataDump_String_Alarm1Type = "V.High (bank 2)";
                        break;
                    case 12:
                        DataDump_String_Alarm1Type = "V.Low (bank 3)";
                        break;
                    case 13:
                        DataDump_String_Alarm1Type = "V.High (bank 3)";
                        break;
                    default:
                        DataDump_String_Alarm1Type = "";
                        break;
                }
                // Storing the type does not reformat the on/off strings already built. After
                // changing the type, those values must be set again to be decoded with the new
                // meaning.
                DataDump_Alarm1Type_Internal = value;
                OnPropertyChanged("DataDump_Alarm1Type");
                OnPropertyChanged("DataDump_String_Alarm1Type");
            }
        }
        /// <summary>
        /// Decodes the alarm 1 switch-on threshold according to the alarm 1 type already stored.
        /// Setting this before the type formats it with whatever type was stored last. Each branch
        /// also copies the raw value into a member dedicated to that alarm type, so thresholds for
        /// different types are kept apart.
        /// </summary>
        public ushort DataDump_Alarm1OnValue
        {
            get
            {
                return DataDump_Alarm1OnValue_Internal;
            }
            set
            {
                // tempNum is shared by the voltage and midpoint branches; the other branches build
                // their text directly.
                double tempNum;
                switch (DataDump_Alarm1Type_Internal)
                {
                    // Bank 1 low voltage: 0.1 V steps above 7.0 V, so code 50 gives 12.0 and shows
                    // "12.0V". The "0.0" format always keeps one decimal.
                    case 1:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OnValue = tempNum.ToString("0.0") + "V";
                        // Only the member for the current type is updated; the members for other
                        // types keep their earlier values.
                        Alarm1VLowBank1OnValue = value;
                        break;
                    case 2:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OnValue = tempNum.ToString("0.0") + "V";
                        Alarm1VHighBank1OnValue = value;
                        break;
                    // State-of-charge threshold is a whole percentage with no offset, for example
                    // 20 shows "20%".
                    case 3:
                        DataDump_String_Alarm1OnValue = value.ToString() + "%";
                        Alarm1SOCLowOnValue = value;
                        break;
                    // Low time remaining: codes below 59 count single minutes, and from 59 on each
                    // step adds 10 minutes starting at one hour.
                    case 4:
                        int tempAdd;
                        int tempNum2;
                        if (value < 59)
                        {
                            // Code 0 gives "1 min." and 58 gives "59 min.".
                            DataDump_String_Alarm1OnValue = (value + 1).ToString() + " min.";
                        }
                        else
                        {
                            // Steps past the one-hour mark; whole sixes become extra hours and the
                            // remainder becomes tens of minutes. Code 70 gives 11 steps, 1 + 11 /
                            // 6 = 2 hours and 11 % 6 * 10 = 50 minutes, which shows "2 hour 50
                            // min.".
                            tempNum2 = value - 59;
                            tempAdd = 1 + tempNum2 / 6;
                            tempNum2 = tempNum2 % 6 * 10;
                            DataDump_String_Alarm1OnValue = (tempAdd).ToString() + " hour";
                            // Exact hours drop the minute part, so code 59 shows "1 hour" and 65
                            // shows "2 hour".
                            if (tempNum2 != 0)
                            {
                                DataDump_String_Alarm1OnValue = DataDump_String_Alarm1OnValue + " " + (tempNum2).ToString() + " min.";
                            }

                        }
                        Alarm1TimeLowOnValue = value;
                        break;
                    // Charge current uses the capacity-style scale divided by ten, giving tenths
                    // of an amp. Code 500 gives 51.0A, 1000 gives (50 + 1000) / 10 = 105.0A, and
                    // 1300 gives (1100 + 2000) / 10 = 310.0A. This scale tops out at code 1590,
                    // not 1990 as capacity does.
                    case 5:
                        if (value < 990)
                        {
                            DataDump_String_Alarm1OnValue = ((double)(value + 10) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            DataDump_String_Alarm1OnValue = (((double)((value - 990) * 5) + 1000.0) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            DataDump_String_Alarm1OnValue = (((double)((value - 1190) * 10) + 2000.0) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            // Every code from 1590 up shows the 600.0A cap.
                            DataDump_String_Alarm1OnValue = "600.0A";
                        }
                        Alarm1IChargeOnValue = value;
                        break;
                    // Discharge current uses the same scale and cap as charge current; only the
                    // member that receives the raw value differs.
                    case 6:
                        if (value < 990)
                        {
                            DataDump_String_Alarm1OnValue = (((double)(value + 10)) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            DataDump_String_Alarm1OnValue = (((double)((value - 990) * 5) + 1000.0) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            DataDump_String_Alarm1OnValue = (((double)((value - 1190) * 10) + 2000.0) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            DataDump_String_Alarm1OnValue = "600.0A";
                        }
                        Alarm1IDischOnValue = value;
                        break;
                    // Low-temperature threshold uses the +20 offset and the UseCelsius choice, for
                    // example code 15 shows "-5°C".
                    case 7:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm1OnValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm1OnValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm1TLowOnValue = value;
                        break;
                    // High-temperature threshold uses the same encoding as the low one.
                    case 8:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm1OnValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm1OnValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm1THighOnValue = value;
                        break;
                    // Midpoint deviation is in 0.1% steps with no offset, so code 25 shows "2.5%".
                    case 9:
                        tempNum = ((double)value * 0.1);
                        DataDump_String_Alarm1OnValue =  tempNum.ToString("0.0") + "%";
                        Alarm1MidpntOnValue = value;
                        break;
                    // Bank 2 and bank 3 voltage thresholds use the same 7.0 V base and 0.1 V step
                    // as bank 1.
                    case 10:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OnValue = tempNum.ToString("0.0") + "V";
                        Alarm1VLowBank2OnValue = value;
                        break;
                    case 11:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OnValue = tempNum.ToString("0.0") + "V";
                        Alarm1VHighBank2OnValue = value;
                        break;
                    case 12:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OnValue = tempNum.ToString("0.0") + "V";
                        Alarm1VLowBank3OnValue = value;
                        break;
                    case 13:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OnValue = tempNum.ToString("0.0") + "V";
                        Alarm1VHighBank3OnValue = value;
                        break;
                    // Type 0 (off) or an unknown type leaves the text empty and stores the raw
                    // value in no per-type member.
                    default:
                        DataDump_String_Alarm1OnValue = "";
                        break;
                }
                // The raw threshold is always stored, even when the type gave it no meaning.
                DataDump_Alarm1OnValue_Internal = value;
                OnPropertyChanged("DataDump_Alarm1OnValue");
                OnPropertyChanged("DataDump_String_Alarm1OnValue");
            }
        }
        /// <summary>
        /// Switch-off threshold for alarm 1. It decodes with the same per-type scales as the on
        /// value and also depends on the alarm 1 type being set first.
        /// </summary>
        public ushort DataDump_Alarm1OffValue
        {
            get
            {
                return DataDump_Alarm1OffValue_Internal;
            }
            set
            {
                double tempNum;
                // Branch selection reads the stored type code, not a parameter, so this value has
                // no meaning of its own.
                switch (DataDump_Alarm1Type_Internal)
                {
                    case 1:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OffValue = tempNum.ToString("0.0") + "V";
                        Alarm1VLowBank1OffValue = value;
                        break;
                    case 2:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OffValue = tempNum.ToString("0.0") + "V";
                        Alarm1VHighBank1OffValue = value;
                        break;
                    case 3:
                        DataDump_String_Alarm1OffValue = value.ToString() + "%";
                        Alarm1SOCLowOffValue = value;
                        break;
                    // Same minute and hour encoding as the on value: code 62 gives 3 steps past
                    // the hour and shows "1 hour 30 min.".
                    case 4:
                        int tempAdd;
                        int tempNum2;
                        if (value < 59)
                        {
                            DataDump_String_Alarm1OffValue = (value + 1).ToString() + " min.";
                        }
                        else
                        {
                            tempNum2 = value - 59;
                            tempAdd = 1 + tempNum2 / 6;
                            tempNum2 = tempNum2 % 6 * 10;
                            DataDump_String_Alarm1OffValue = (tempAdd).ToString() + " hour";
                            if (tempNum2 != 0)
                            {
                                DataDump_String_Alarm1OffValue = DataDump_String_Alarm1OffValue + " " + (tempNum2).ToString() + " min.";
                            }

                        }
                        Alarm1TimeLowOffValue = value;
                        break;
                    // Same current scale as the on value, for example code 990 gives 100.0A.
                    case 5:
                        if (value < 990)
                        {
                            DataDump_String_Alarm1OffValue = ((double)(value + 10) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            DataDump_String_Alarm1OffValue = (((double)((value - 990) * 5) + 1000.0) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            DataDump_String_Alarm1OffValue = (((double)((value - 1190) * 10) + 2000.0) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            DataDump_String_Alarm1OffValue = "600.0A";
                        }
                        Alarm1IChargeOffValue = value;
                        break;
                    case 6:
                        if (value < 990)
                        {
                            DataDump_String_Alarm1OffValue = (((double)(value + 10)) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            DataDump_String_Alarm1OffValue = (((double)((value - 990) * 5) + 1000.0) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            // The added 2000 is an int, but the product has already been cast to
                            // double, so the result matches the other branches, for example 1590 -
                            // 1 = 1589 gives 599.0A.
                            DataDump_String_Alarm1OffValue = (((double)((value - 1190)*10) + 2000)/10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            DataDump_String_Alarm1OffValue = "600.0A";
                        }
                        Alarm1IDischOffValue = value;
                        break;
                    // Temperature off values follow the same +20 offset and unit choice.
                    case 7:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm1OffValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm1OffValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm1TLowOffValue = value;
                        break;
                    case 8:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm1OffValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm1OffValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm1THighOffValue = value;
                        break;
                    // Midpoint off value in 0.1% steps, matching the on value.
                    case 9:
                        tempNum = ((double)value * 0.1);
                        DataDump_String_Alarm1OffValue = tempNum.ToString("0.0") + "%";
                        Alarm1MidpntOffValue = value;
                        break;
                    case 10:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OffValue = tempNum.ToString("0.0") + "V";
                        Alarm1VLowBank2OffValue = value;
                        break;
                    case 11:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OffValue = tempNum.ToString("0.0") + "V";
                        Alarm1VHighBank2OffValue = value;
                        break;
                    case 12:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OffValue = tempNum.ToString("0.0") + "V";
                        Alarm1VLowBank3OffValue = value;
                        break;
                    case 13:
                        tempNum = ((double)value * 0.1) + 7.0;
                        DataDump_String_Alarm1OffValue = tempNum.ToString("0.0") + "V";
                        Alarm1VHighBank3OffValue = value;
                        break;
                    // Type 0 or unknown gives empty text and updates no per-type member.
                    default:
                        DataDump_String_Alarm1OffValue = "";
                        break;
                }
                // The raw value is kept regardless of type, mirroring the on value.
                DataDump_Alarm1OffValue_Internal = value;
                OnPropertyChanged("DataDump_Alarm1OffValue");
                OnPropertyChanged("DataDump_String_Alarm1OffValue");
            }
        }
        /// <summary>
        /// Alarm 1 switch-on delay from a fixed 27-entry table whose steps widen with the code. It
        /// rises 5 s apart up to 15 s, then 15 s apart to 1 min, 30 s apart to 5 min, 1 min apart
        /// to 10 min, 5 min apart to 30 min, 10 min apart to 50 min, ending at 1 hour for code 26.
        /// </summary>
        public ushort DataDump_Alarm1OnDelay
        {
            get
            {
                return DataDump_Alarm1OnDelay_Internal;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm1OnDelay = "0 sec.";
                        break;
                    case 1:
                        DataDump_String_Alarm1OnDelay = "5 sec.";
                        break;
                    case 2:
                        DataDump_String_Alarm1OnDelay = "10 sec.";
                        break;
                    case 3:
                        DataDump_String_Alarm1OnDelay = "15 sec.";
                        break;
                    case 4:
                        DataDump_String_Alarm1OnDelay = "30 sec.";
                        break;
                    case 5:
                        DataDump_String_Alarm1OnDelay = "45 sec.";
                        break;
                    case 6:
                        DataDump_String_Alarm1OnDelay = "1 min.";
                        break;
                    case 7:
                        DataDump_String_Alarm1OnDelay = "1 min. 30 sec.";
                        break;
                    case 8:
                        DataDump_String_Alarm1OnDelay = "2 min.";
                        break;
                    case 9:
                        DataDump_String_Alarm1OnDelay = "2 min. 30 sec.";
                        break;
                    case 10:
                        DataDump_String_Alarm1OnDelay = "3 min.";
                        break;
                    case 11:
                        DataDump_String_Alarm1OnDelay = "3 min. 30 sec.";
                        break;
                    case 12:
                        DataDump_String_Alarm1OnDelay = "4 min.";
                        break;
                    case 13:
                        DataDump_String_Alarm1OnDelay = "4 min. 30 sec.";
                        break;
                    // From code 14 onward the 30-second half steps stop: 14 is 5 min and 15 jumps
                    // to 6 min.
                    case 14:
                        DataDump_String_Alarm1OnDelay = "5 min.";
                        break;
                    case 15:
                        DataDump_String_Alarm1OnDelay = "6 min.";
                        break;
                    case 16:
                        DataDump_String_Alarm1OnDelay = "7 min.";
                        break;
                    case 17:
                        DataDump_String_Alarm1OnDelay = "8 min.";
                        break;
                    case 18:
                        DataDump_String_Alarm1OnDelay = "9 min.";
                        break;
                    case 19:
                        DataDump_String_Alarm1OnDelay = "10 min.";
                        break;
                    case 20:
                        DataDump_String_Alarm1OnDelay = "15 min.";
                        break;
                    case 21:
                        DataDump_String_Alarm1OnDelay = "20 min.";
                        break;
                    case 22:
                        DataDump_String_Alarm1OnDelay = "25 min.";
                        break;
                    case 23:
                        DataDump_String_Alarm1OnDelay = "30 min.";
                        break;
                    case 24:
                        DataDump_String_Alarm1OnDelay = "40 min.";
                        break;
                    case 25:
                        DataDump_String_Alarm1OnDelay = "50 min.";
                        break;
                    case 26:
                        DataDump_String_Alarm1OnDelay = "1 hour";
                        break;
                    // Codes above 26 leave the delay text empty rather than guessing a duration.
                    default:
                        DataDump_String_Alarm1OnDelay = "";
                        break;
                }
                // The raw code is stored even when it has no label, so the getter still returns it
                // for writing back to the device.
                DataDump_Alarm1OnDelay_Internal = value;
                OnPropertyChanged("DataDump_Alarm1OnDelay");
                OnPropertyChanged("DataDump_String_Alarm1OnDelay");
            }
        }
    }
}
