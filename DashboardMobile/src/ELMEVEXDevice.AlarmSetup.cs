/*
 * Turns raw ushort alarm settings from a device data dump into display text and raises change
 * notifications for both forms. Each property keeps its raw number in a backing field. Its setter
 * picks a text from a fixed table or a formula, stores the number, then notifies under both the
 * raw name and the text name. The on and off threshold setters read the alarm type's backing field
 * to choose their unit and scale, so the type must be assigned before the thresholds. Changing the
 * type afterwards does not rewrite threshold text that was already formatted. The threshold
 * setters also copy the raw value into a field named for the type that is current at that moment.
 */
using Xamarin.Essentials;
using System.Timers;
using System.Runtime.CompilerServices;

namespace Dashboard_Mobile
{
    public partial class ELMEVEXDevice : ELMEVEXDeviceUpdate
    {

        /// <summary>
        /// Raw code for alarm 1's off delay. The getter returns only the stored code; the readable
        /// form is kept in DataDump_String_Alarm1OffDelay, which only this setter writes in this
        /// class part.
        /// </summary>
        public ushort DataDump_Alarm1OffDelay
        {
            get
            {
                return DataDump_Alarm1OffDelay_Internal;
            }
            
            set
            {
                // Codes 0 to 26 index a non-linear time scale. The steps are 5 s up to 15 s (codes
                // 0-3), 15 s up to 1 min (3-6), 30 s up to 5 min (6-14), 1 min up to 10 min
                // (14-19), 5 min up to 30 min (19-23), then 10 min up to 1 hour (23-26). For
                // example, code 7 gives "1 min. 30 sec." and code 21 gives "20 min.".
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm1OffDelay = "0 sec.";
                        break;
                    case 1:
                        DataDump_String_Alarm1OffDelay = "5 sec.";
                        break;
                    case 2:
                        DataDump_String_Alarm1OffDelay = "10 sec.";
                        break;
                    case 3:
                        DataDump_String_Alarm1OffDelay = "15 sec.";
                        break;
                    case 4:
                        DataDump_String_Alarm1OffDelay = "30 sec.";
                        break;
                    case 5:
                        DataDump_String_Alarm1OffDelay = "45 sec.";
                        break;
                    case 6:
                        DataDump_String_Alarm1OffDelay = "1 min.";
                        break;
                    case 7:
                        DataDump_String_Alarm1OffDelay = "1 min. 30 sec.";
                        break;
                    case 8:
                        DataDump_String_Alarm1OffDelay = "2 min.";
                        break;
                    case 9:
                        DataDump_String_Alarm1OffDelay = "2 min. 30 sec.";
                        break;
                    case 10:
                        DataDump_String_Alarm1OffDelay = "3 min.";
                        break;
                    case 11:
                        DataDump_String_Alarm1OffDelay = "3 min. 30 sec.";
                        break;
                    case 12:
                        DataDump_String_Alarm1OffDelay = "4 min.";
                        break;
                    case 13:
                        DataDump_String_Alarm1OffDelay = "4 min. 30 sec.";
                        break;
                    case 14:
                        DataDump_String_Alarm1OffDelay = "5 min.";
                        break;
                    case 15:
                        DataDump_String_Alarm1OffDelay = "6 min.";
                        break;
                    case 16:
                        DataDump_String_Alarm1OffDelay = "7 min.";
                        break;
                    case 17:
                        DataDump_String_Alarm1OffDelay = "8 min.";
                        break;
                    case 18:
                        DataDump_String_Alarm1OffDelay = "9 min.";
                        break;
                    case 19:
                        DataDump_String_Alarm1OffDelay = "10 min.";
                        break;
                    case 20:
                        DataDump_String_Alarm1OffDelay = "15 min.";
                        break;
                    case 21:
                        DataDump_String_Alarm1OffDelay = "20 min.";
                        break;
                    case 22:
                        DataDump_String_Alarm1OffDelay = "25 min.";
                        break;
                    case 23:
                        DataDump_String_Alarm1OffDelay = "30 min.";
                        break;
                    case 24:
                        DataDump_String_Alarm1OffDelay = "40 min.";
                        break;
                    case 25:
                        DataDump_String_Alarm1OffDelay = "50 min.";
                        break;
                    case 26:
                        DataDump_String_Alarm1OffDelay = "1 hour";
                        break;
                    // Codes above 26 do not raise an error. They blank the text, and the raw code
                    // is still stored below, so the number and its text can disagree only in this
                    // way.
                    default:
                        DataDump_String_Alarm1OffDelay = "";
                        break;
                }
                // The text and the raw value are both updated before either notification fires, so
                // a handler that reads the other property sees the new pair.
                DataDump_Alarm1OffDelay_Internal = value;
                // Both names are raised because the string property is assigned directly above and
                // is signalled here by name. Bindings to the number and to the text both refresh
                // from one assignment.
                OnPropertyChanged("DataDump_Alarm1OffDelay");
                OnPropertyChanged("DataDump_String_Alarm1OffDelay");
            }
        }

        /// <summary>
        /// Raw warning mode for alarm 1. Code 0 is off, 1 is visible and 2 is visible plus audible;
        /// any other code gives empty text.
        /// </summary>
        public ushort DataDump_Alarm1Warning
        {
            get
            {
                return DataDump_Alarm1Warning_Internal;
            }
            
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm1Warning = "Off";
                        break;
                    case 1:
                        DataDump_String_Alarm1Warning = "Visible";
                        break;
                    case 2:
                        DataDump_String_Alarm1Warning = "Visible + Audible";
                        break;
                    default:
                        DataDump_String_Alarm1Warning = "";
                        break;
                }
                // The order is the same as every setter here: text first, then the backing field,
                // then the two notifications.
                DataDump_Alarm1Warning_Internal = value;
                OnPropertyChanged("DataDump_Alarm1Warning");
                OnPropertyChanged("DataDump_String_Alarm1Warning");
            }
        }

        /// <summary>
        /// Raw output contact for alarm 1. Code 1 is the internal contact, and codes 2 to 9 are
        /// external contacts 1 to 8, so the external number is the code minus 1. For example, code
        /// 4 gives "External 3".
        /// </summary>
        public ushort DataDump_Alarm1Contact
        {
            get
            {
                return DataDump_Alarm1Contact_Internal;
            }
            
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm1Contact = "Off";
                        break;
                    case 1:
                        DataDump_String_Alarm1Contact = "Internal";
                        break;
                    case 2:
                        DataDump_String_Alarm1Contact = "External 1";
                        break;
                    case 3:
                        DataDump_String_Alarm1Contact = "External 2";
                        break;
                    case 4:
                        DataDump_String_Alarm1Contact = "External 3";
                        break;
                    case 5:
                        DataDump_String_Alarm1Contact = "External 4";
                        break;
                    case 6:
                        DataDump_String_Alarm1Contact = "External 5";
                        break;
                    case 7:
                        DataDump_String_Alarm1Contact = "External 6";
                        break;
                    case 8:
                        DataDump_String_Alarm1Contact = "External 7";
                        break;
                    case 9:
                        DataDump_String_Alarm1Contact = "External 8";
                        break;
                    // Codes 10 and above give an empty label but are still stored.
                    default:
                        DataDump_String_Alarm1Contact = "";
                        break;
                }
                DataDump_Alarm1Contact_Internal = value;
                OnPropertyChanged("DataDump_Alarm1Contact");
                OnPropertyChanged("DataDump_String_Alarm1Contact");
            }
        }

        /// <summary>
        /// Selects what alarm 2 measures. The stored code is read later by the
        /// DataDump_Alarm2OnValue and DataDump_Alarm2OffValue setters to pick their unit. Codes 1-9
        /// are bank 1 quantities, 10-11 are bank 2 voltages and 12-13 are bank 3 voltages.
        /// </summary>
        public ushort DataDump_Alarm2Type
        {
            get
            {
                return DataDump_Alarm2Type_Internal;
            }
            
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm2Type = "Off";
                        break;
                    case 1:
                        DataDump_String_Alarm2Type = "V.Low (bank 1)";
                        break;
                    case 2:
                        DataDump_String_Alarm2Type = "V.High (bank 1)";
                        break;
                    case 3:
                        DataDump_String_Alarm2Type = "SOC.Low (bank 1)";
                        break;
                    case 4:
                        DataDump_String_Alarm2Type = "Time.Low (bank 1)";
                        break;
                    case 5:
                        DataDump_String_Alarm2Type = "I.Charge (bank 1)";
                        break;
                    case 6:
                        DataDump_String_Alarm2Type = "I.Discharge (bank 1)";
                        break;
                    case 7:
                        DataDump_String_Alarm2Type = "T.Low (bank 1)";
                        break;
                    case 8:
                        DataDump_String_Alarm2Type = "T.High (bank 1)";
                        break;
                    case 9:
                        DataDump_String_Alarm2Type = "Midpoint (bank 1)";
                        break;
                    case 10:
                        DataDump_String_Alarm2Type = "V.Low (bank 2)";
                        break;
                    case 11:
                        DataDump_String_Alarm2Type = "V.High (bank 2)";
                        break;
                    case 12:
                        DataDump_String_Alarm2Type = "V.Low (bank 3)";
                        break;
                    case 13:
                        DataDump_String_Alarm2Type = "V.High (bank 3)";
                        break;
                    default:
                        DataDump_String_Alarm2Type = "";
                        break;
                }
                // Only this backing field changes. Threshold strings already built under the
                // previous type keep that old formatting until their own setters run again.
                DataDump_Alarm2Type_Internal = value;
                OnPropertyChanged("DataDump_Alarm2Type");
                OnPropertyChanged("DataDump_String_Alarm2Type");
            }
        }

        /// <summary>
        /// Raw threshold at which alarm 2 turns on. What the number means depends on the alarm
        /// type, which is taken from the backing field at the moment of assignment rather than
        /// passed in.
        /// </summary>
        public ushort DataDump_Alarm2OnValue
        {
            get
            {
                return DataDump_Alarm2OnValue_Internal;
            }
            
            set
            {
                double tempDouble;
                // Because the switch reads stored state, call order matters. When loading a dump,
                // assign DataDump_Alarm2Type before this property, or the text is formatted under
                // a stale or zero type.
                switch (DataDump_Alarm2Type_Internal)
                {
                    // Voltage codes count tenths of a volt above 7 V. Code 0 gives "7.0V", 50
                    // gives "12.0V" and 123 gives "19.3V". The "0.0" format rounds away binary
                    // error from multiplying by 0.1 and uses the current culture's decimal
                    // separator.
                    case 1:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OnValue = tempDouble.ToString("0.0") + "V";
                        // The raw code is also copied into the value kept for this specific type,
                        // so the shared dump value and the per-type value for bank 1 low voltage
                        // are both set.
                        Alarm2VLowBank1OnValue = value;
                        break;
                    case 2:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VHighBank1OnValue = value;
                        break;
                    // State-of-charge codes are shown as whole percent with no scaling. For
                    // example, code 30 gives "30%".
                    case 3:
                        DataDump_String_Alarm2OnValue = value.ToString() + "%";
                        Alarm2SOCLowOnValue = value;
                        break;
                    // Time codes use 1-minute steps below code 59 and 10-minute steps from code 59
                    // on.
                    case 4:
                        // Codes 0 to 58 show the code plus one as minutes. Code 0 gives "1 min."
                        // and code 58 gives "59 min.", so there is no zero-minute setting.
                        if (value < 59)
                        {
                            DataDump_String_Alarm2OnValue = (value + 1).ToString() + " min.";
                        }
                        else
                        {
                            int hours;
                            int minutes;
                            // Past code 59, the offset counts 10-minute steps from one hour;
                            // integer division gives the hours and the remainder gives the
                            // minutes. Code 59 gives "1 hour". Code 61 has offset 2, giving "1
                            // hour 20 min.". Code 65 has offset 6, which gives hours 2 and minutes
                            // 0, so it shows "2 hour".
                            int timeAlarm = value;
                            timeAlarm = timeAlarm - 59;
                            hours = 1 + timeAlarm / 6;
                            minutes = (timeAlarm%6) * 10;
                            DataDump_String_Alarm2OnValue = hours.ToString() + " hour";
                            // On whole hours the minute part is left out entirely rather than
                            // shown as "0 min.".
                            if (minutes != 0)
                            {
                                DataDump_String_Alarm2OnValue = DataDump_String_Alarm2OnValue + " " + minutes.ToString() + " min.";
                            }
                        }
                        Alarm2TimeLowOnValue = value;
                        break;
                    // Charge current codes use three step sizes: 0.1 A below code 990, 0.5 A from
                    // 990, and 1 A from 1190. From code 1590 up, the text is fixed at 600.0 A.
                    case 5:
                        // The ushort is promoted to int and divided by 10.0, so the tenth is kept.
                        // Code 0 gives "1.0A" and code 989 gives "99.9A".
                        if (value < 990)
                        {
                            DataDump_String_Alarm2OnValue = ((value + 10) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            // Each code from 990 adds 0.5 A, starting at 100.0 A. Code 990 gives
                            // "100.0A", code 1000 gives (10*5+1000)/10 = "105.0A", and code 1189
                            // gives "199.5A".
                            DataDump_String_Alarm2OnValue = ((((value - 990) * 5) + 1000) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            // Each code from 1190 adds 1 A, starting at 200.0 A. Code 1190 gives
                            // "200.0A" and code 1589 gives (399*10+2000)/10 = "599.0A".
                            DataDump_String_Alarm2OnValue = ((((value - 1190) * 10) + 2000) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            // Every code from 1590 up shows this same text, so larger codes cannot
                            // be told apart in the display even though the raw code is stored.
                            DataDump_String_Alarm2OnValue = "600.0A";
                        }
                        // The raw code, not the amperes, is what gets copied into the per-type
                        // charge value.
                        Alarm2IChargeOnValue = value;
                        break;
                    // Discharge current uses exactly the same three-segment scale as charge
                    // current; only the per-type destination differs.
                    case 6:
                        if (value < 990)
                        {
                            DataDump_String_Alarm2OnValue = ((value + 10) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            DataDump_String_Alarm2OnValue = ((((value - 990) * 5) + 1000) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            DataDump_String_Alarm2OnValue = ((((value - 1190) * 10) + 2000) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            DataDump_String_Alarm2OnValue = "600.0A";
                        }
                        Alarm2IDischOnValue = value;
                        break;
                    // Temperature codes are offset by 20 °C. Code 0 gives "-20°C" and code 45
                    // gives "25°C". Subtracting from a ushort produces an int, so codes below 20
                    // become negative instead of wrapping around.
                    case 7:
                        // Only UseCelsius equal to 1 selects Celsius. Any other value passes the
                        // same offset Celsius figure to UnitConverters.CelsiusToFahrenheit, and
                        // that result's own ToString sets the digits shown.
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm2OnValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm2OnValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm2TLowOnValue = value;
                        break;
                    // The high-temperature type uses the same offset and unit choice as the low
                    // one and differs only in the per-type destination.
                    case 8:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm2OnValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm2OnValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm2THighOnValue = value;
                        break;
                    // Midpoint codes count tenths of a percent with no offset. For example, code
                    // 25 gives "2.5%".
                    case 9:
                        tempDouble = (value * 0.1);
                        DataDump_String_Alarm2OnValue = tempDouble.ToString("0.0") + "%";
                        Alarm2MidpntOnValue = value;
                        break;
                    // Bank 2 and bank 3 voltages use the same 7 V offset and 0.1 V step as bank 1.
                    // For example, code 65 gives "13.5V".
                    case 10:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VLowBank2OnValue = value;
                        break;
                    case 11:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VHighBank2OnValue = value;
                        break;
                    case 12:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VLowBank3OnValue = value;
                        break;
                    case 13:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VHighBank3OnValue = value;
                        break;
                    // Type 0, meaning alarm off, and any code above 13 give empty text and make no
                    // per-type copy. The raw value is still kept below.
                    default:
                        DataDump_String_Alarm2OnValue = "";
                        break;
                }
                // The raw number is stored even when the type produced no text, so re-reading the
                // property returns what the device sent.
                DataDump_Alarm2OnValue_Internal = value;
                OnPropertyChanged("DataDump_Alarm2OnValue");
                OnPropertyChanged("DataDump_String_Alarm2OnValue");
            }
        }

        /// <summary>
        /// Raw threshold at which alarm 2 turns off. It mirrors the on-value setter case by case,
        /// with the same scales and the same reliance on the stored alarm type, but writes the
        /// per-type off values.
        /// </summary>
        public ushort DataDump_Alarm2OffValue
        {
            get
            {
                return DataDump_Alarm2OffValue_Internal;
            }
            
            set
            {
                double tempDouble;
                // As with the on value, assign the type first, or this text is built under
                // whatever type was stored before.
                switch (DataDump_Alarm2Type_Internal)
                {
                    // Code 80 gives 80*0.1+7 = "15.0V".
                    case 1:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OffValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VLowBank1OffValue = value;
                        break;
                    case 2:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OffValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VHighBank1OffValue = value;
                        break;
                    case 3:
                        DataDump_String_Alarm2OffValue = value.ToString() + "%";
                        Alarm2SOCLowOffValue = value;
                        break;
                    case 4:
                        // Code 9 gives "10 min."; the +1 makes the minutes one more than the code.
                        if (value < 59)
                        {
                            DataDump_String_Alarm2OffValue = (value + 1).ToString() + " min.";
                        }
                        else
                        {
                            int hours;
                            int minutes;
                            // Code 70 has offset 11, giving hours 1+11/6 = 2 and minutes (11%6)*10
                            // = 50, so it shows "2 hour 50 min.".
                            int timeAlarm = value;
                            timeAlarm = timeAlarm - 59;
                            hours = 1 + timeAlarm / 6;
                            minutes = (timeAlarm % 6) * 10;
                            DataDump_String_Alarm2OffValue = hours.ToString() + " hour";
                            if (minutes != 0)
                            {
                                DataDump_String_Alarm2OffValue = DataDump_String_Alarm2OffValue + " " + minutes.ToString() + " min.";
                            }
                        }
                        Alarm2TimeLowOffValue = value;
                        break;
                    // Code 500 is below 990 and gives (500+10)/10.0 = "51.0A".
                    case 5:
                        if (value < 990)
                        {
                            DataDump_String_Alarm2OffValue = ((value + 10) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            // Code 1100 gives ((110*5)+1000)/10.0 = "155.0A".
                            DataDump_String_Alarm2OffValue = ((((value - 990) * 5) + 1000) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            // Code 1300 gives ((110*10)+2000)/10.0 = "310.0A".
                            DataDump_String_Alarm2OffValue = ((((value - 1190) * 10) + 2000) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            DataDump_String_Alarm2OffValue = "600.0A";
                        }
                        Alarm2IChargeOffValue = value;
                        break;
                    // Discharge off thresholds follow the same segments. A maintainer changing one
                    // current scale must change all eight copies (charge and discharge, on and
                    // off, alarms 2 and 3) to keep them consistent.
                    case 6:
                        if (value < 990)
                        {
                            DataDump_String_Alarm2OffValue = ((value + 10) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            DataDump_String_Alarm2OffValue = ((((value - 990) * 5) + 1000) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            DataDump_String_Alarm2OffValue = ((((value - 1190) * 10) + 2000) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            DataDump_String_Alarm2OffValue = "600.0A";
                        }
                        Alarm2IDischOffValue = value;
                        break;
                    // Code 20 is the zero point and gives "0°C", or its converted value when
                    // UseCelsius is not 1.
                    case 7:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm2OffValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm2OffValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm2TLowOffValue = value;
                        break;
                    case 8:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm2OffValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm2OffValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm2THighOffValue = value;
                        break;
                    // Code 100 gives "10.0%" because there is no offset.
                    case 9:
                        tempDouble = (value * 0.1);
                        DataDump_String_Alarm2OffValue = tempDouble.ToString("0.0") + "%";
                        Alarm2MidpntOffValue = value;
                        break;
                    // The bank 2 low-voltage off threshold uses the same 7 V base; code 0 gives
                    // "7.0V".
                    case 10:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OffValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VLowBank2OffValue = value;
                        break;
                    case 11:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OffValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VHighBank2OffValue = value;
                        break;
                    case 12:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OffValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VLowBank3OffValue = value;
                        break;
                    case 13:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm2OffValue = tempDouble.ToString("0.0") + "V";
                        Alarm2VHighBank3OffValue = value;
                        break;
                    // Unknown or off types leave the per-type off values untouched.
                    default:
                        DataDump_String_Alarm2OffValue = "";
                        break;
                }
                // The shared dump value is overwritten whatever the type, so it always holds the
                // most recent raw off threshold.
                DataDump_Alarm2OffValue_Internal = value;
                OnPropertyChanged("DataDump_Alarm2OffValue");
                OnPropertyChanged("DataDump_String_Alarm2OffValue");
            }
        }

        /// <summary>
        /// Raw code for alarm 2's on delay. It uses the same 27-entry table as alarm 1's off delay;
        /// for example, code 20 gives "15 min." and code 13 gives "4 min. 30 sec.".
        /// </summary>
        public ushort DataDump_Alarm2OnDelay
        {
            get
            {
                return DataDump_Alarm2OnDelay_Internal;
            }
            
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm2OnDelay = "0 sec.";
                        break;
                    case 1:
                        DataDump_String_Alarm2OnDelay = "5 sec.";
                        break;
                    case 2:
                        DataDump_String_Alarm2OnDelay = "10 sec.";
                        break;
                    case 3:
                        DataDump_String_Alarm2OnDelay = "15 sec.";
                        break;
                    case 4:
                        DataDump_String_Alarm2OnDelay = "30 sec.";
                        break;
                    case 5:
                        DataDump_String_Alarm2OnDelay = "45 sec.";
                        break;
                    case 6:
                        DataDump_String_Alarm2OnDelay = "1 min.";
                        break;
                    case 7:
                        DataDump_String_Alarm2OnDelay = "1 min. 30 sec.";
                        break;
                    case 8:
                        DataDump_String_Alarm2OnDelay = "2 min.";
                        break;
                    case 9:
                        DataDump_String_Alarm2OnDelay = "2 min. 30 sec.";
                        break;
                    case 10:
                        DataDump_String_Alarm2OnDelay = "3 min.";
                        break;
                    case 11:
                        DataDump_String_Alarm2OnDelay = "3 min. 30 sec.";
                        break;
                    case 12:
                        DataDump_String_Alarm2OnDelay = "4 min.";
                        break;
                    case 13:
                        DataDump_String_Alarm2OnDelay = "4 min. 30 sec.";
                        break;
                    case 14:
                        DataDump_String_Alarm2OnDelay = "5 min.";
                        break;
                    case 15:
                        DataDump_String_Alarm2OnDelay = "6 min.";
                        break;
                    case 16:
                        DataDump_String_Alarm2OnDelay = "7 min.";
                        break;
                    case 17:
                        DataDump_String_Alarm2OnDelay = "8 min.";
                        break;
                    case 18:
                        DataDump_String_Alarm2OnDelay = "9 min.";
                        break;
                    case 19:
                        DataDump_String_Alarm2OnDelay = "10 min.";
                        break;
                    case 20:
                        DataDump_String_Alarm2OnDelay = "15 min.";
                        break;
                    case 21:
                        DataDump_String_Alarm2OnDelay = "20 min.";
                        break;
                    case 22:
                        DataDump_String_Alarm2OnDelay = "25 min.";
                        break;
                    case 23:
                        DataDump_String_Alarm2OnDelay = "30 min.";
                        break;
                    case 24:
                        DataDump_String_Alarm2OnDelay = "40 min.";
                        break;
                    case 25:
                        DataDump_String_Alarm2OnDelay = "50 min.";
                        break;
                    case 26:
                        DataDump_String_Alarm2OnDelay = "1 hour";
                        break;
                    // Codes 27 and above blank the text, but the raw code is still stored.
                    default:
                        DataDump_String_Alarm2OnDelay = "";
                        break;
                }
                DataDump_Alarm2OnDelay_Internal = value;
                OnPropertyChanged("DataDump_Alarm2OnDelay");
                OnPropertyChanged("DataDump_String_Alarm2OnDelay");
            }
        }

        /// <summary>
        /// Raw code for alarm 2's off delay. It uses the same table; code 26 gives "1 hour" and
        /// code 5 gives "45 sec.".
        /// </summary>
        public ushort DataDump_Alarm2OffDelay
        {
            get
            {
                return DataDump_Alarm2OffDelay_Internal;
            }
            
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm2OffDelay = "0 sec.";
                        break;
                    case 1:
                        DataDump_String_Alarm2OffDelay = "5 sec.";
                        break;
                    case 2:
                        DataDump_String_Alarm2OffDelay = "10 sec.";
                        break;
                    case 3:
                        DataDump_String_Alarm2OffDelay = "15 sec.";
                        break;
                    case 4:
                        DataDump_String_Alarm2OffDelay = "30 sec.";
                        break;
                    case 5:
                        DataDump_String_Alarm2OffDelay = "45 sec.";
                        break;
                    case 6:
                        DataDump_String_Alarm2OffDelay = "1 min.";
                        break;
                    case 7:
                        DataDump_String_Alarm2OffDelay = "1 min. 30 sec.";
                        break;
                    case 8:
                        DataDump_String_Alarm2OffDelay = "2 min.";
                        break;
                    case 9:
                        DataDump_String_Alarm2OffDelay = "2 min. 30 sec.";
                        break;
                    case 10:
                        DataDump_String_Alarm2OffDelay = "3 min.";
                        break;
                    case 11:
                        DataDump_String_Alarm2OffDelay = "3 min. 30 sec.";
                        break;
                    case 12:
                        DataDump_String_Alarm2OffDelay = "4 min.";
                        break;
                    case 13:
                        DataDump_String_Alarm2OffDelay = "4 min. 30 sec.";
                        break;
                    case 14:
                        DataDump_String_Alarm2OffDelay = "5 min.";
                        break;
                    case 15:
                        DataDump_String_Alarm2OffDelay = "6 min.";
                        break;
                    case 16:
                        DataDump_String_Alarm2OffDelay = "7 min.";
                        break;
                    case 17:
                        DataDump_String_Alarm2OffDelay = "8 min.";
                        break;
                    case 18:
                        DataDump_String_Alarm2OffDelay = "9 min.";
                        break;
                    case 19:
                        DataDump_String_Alarm2OffDelay = "10 min.";
                        break;
                    case 20:
                        DataDump_String_Alarm2OffDelay = "15 min.";
                        break;
                    case 21:
                        DataDump_String_Alarm2OffDelay = "20 min.";
                        break;
                    case 22:
                        DataDump_String_Alarm2OffDelay = "25 min.";
                        break;
                    case 23:
                        DataDump_String_Alarm2OffDelay = "30 min.";
                        break;
                    case 24:
                        DataDump_String_Alarm2OffDelay = "40 min.";
                        break;
                    case 25:
                        DataDump_String_Alarm2OffDelay = "50 min.";
                        break;
                    case 26:
                        DataDump_String_Alarm2OffDelay = "1 hour";
                        break;
                    default:
                        DataDump_String_Alarm2OffDelay = "";
                        break;
                }
                // The raw code is kept after the table lookup, as in the other delay setters.
                DataDump_Alarm2OffDelay_Internal = value;
                OnPropertyChanged("DataDump_Alarm2OffDelay");
                OnPropertyChanged("DataDump_String_Alarm2OffDelay");
            }
        }

        /// <summary>
        /// Raw warning mode for alarm 2, with the same three codes as alarm 1: 0 is off, 1 is
        /// visible, 2 is visible plus audible.
        /// </summary>
        public ushort DataDump_Alarm2Warning
        {
            get
            {
                return DataDump_Alarm2Warning_Internal;
            }
            
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm2Warning = "Off";
                        break;
                    case 1:
                        DataDump_String_Alarm2Warning = "Visible";
                        break;
                    case 2:
                        DataDump_String_Alarm2Warning = "Visible + Audible";
                        break;
                    default:
                        DataDump_String_Alarm2Warning = "";
                        break;
                }
                DataDump_Alarm2Warning_Internal = value;
                OnPropertyChanged("DataDump_Alarm2Warning");
                OnPropertyChanged("DataDump_String_Alarm2Warning");
            }
        }

        /// <summary>
        /// Raw output contact for alarm 2. Code 1 is internal, and codes 2 to 9 are external
        /// contacts 1 to 8; for example, code 9 gives "External 8".
        /// </summary>
        public ushort DataDump_Alarm2Contact
        {
            get
            {
                return DataDump_Alarm2Contact_Internal;
            }
            
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm2Contact = "Off";
                        break;
                    case 1:
                        DataDump_String_Alarm2Contact = "Internal";
                        break;
                    case 2:
                        DataDump_String_Alarm2Contact = "External 1";
                        break;
                    case 3:
                        DataDump_String_Alarm2Contact = "External 2";
                        break;
                    case 4:
                        DataDump_String_Alarm2Contact = "External 3";
                        break;
                    case 5:
                        DataDump_String_Alarm2Contact = "External 4";
                        break;
                    case 6:
                        DataDump_String_Alarm2Contact = "External 5";
                        break;
                    case 7:
                        DataDump_String_Alarm2Contact = "External 6";
                        break;
                    case 8:
                        DataDump_String_Alarm2Contact = "External 7";
                        break;
                    case 9:
                        DataDump_String_Alarm2Contact = "External 8";
                        break;
                    default:
                        DataDump_String_Alarm2Contact = "";
                        break;
                }
                DataDump_Alarm2Contact_Internal = value;
                OnPropertyChanged("DataDump_Alarm2Contact");
                OnPropertyChanged("DataDump_String_Alarm2Contact");
            }
        }

        /// <summary>
        /// Selects what alarm 3 measures, using the same 14 type codes as alarm 2.
        /// DataDump_Alarm3OnValue reads this stored code to pick its unit.
        /// </summary>
        public ushort DataDump_Alarm3Type
        {
            get
            {
                return DataDump_Alarm3Type_Internal;
            }
            
            set
            {
                switch (value)
                {
                    case 0:
                        DataDump_String_Alarm3Type = "Off";
                        break;
                    case 1:
                        DataDump_String_Alarm3Type = "V.Low (bank 1)";
                        break;
                    case 2:
                        DataDump_String_Alarm3Type = "V.High (bank 1)";
                        break;
                    case 3:
                        DataDump_String_Alarm3Type = "SOC.Low (bank 1)";
                        break;
                    case 4:
                        DataDump_String_Alarm3Type = "Time.Low (bank 1)";
                        break;
                    case 5:
                        DataDump_String_Alarm3Type = "I.Charge (bank 1)";
                        break;
                    case 6:
                        DataDump_String_Alarm3Type = "I.Discharge (bank 1)";
                        break;
                    case 7:
                        DataDump_String_Alarm3Type = "T.Low (bank 1)";
                        break;
                    case 8:
                        DataDump_String_Alarm3Type = "T.High (bank 1)";
                        break;
                    case 9:
                        DataDump_String_Alarm3Type = "Midpoint (bank 1)";
                        break;
                    case 10:
                        DataDump_String_Alarm3Type = "V.Low (bank 2)";
                        break;
                    case 11:
                        DataDump_String_Alarm3Type = "V.High (bank 2)";
                        break;
                    case 12:
                        DataDump_String_Alarm3Type = "V.Low (bank 3)";
                        break;
                    case 13:
                        DataDump_String_Alarm3Type = "V.High (bank 3)";
                        break;
                    default:
                        DataDump_String_Alarm3Type = "";
                        break;
                }
                // As for alarm 2, setting the type does not refresh DataDump_String_Alarm3OnValue;
                // only a later on-value assignment does.
                DataDump_Alarm3Type_Internal = value;
                OnPropertyChanged("DataDump_Alarm3Type");
                OnPropertyChanged("DataDump_String_Alarm3Type");
            }
        }

        /// <summary>
        /// Raw threshold at which alarm 3 turns on. It uses the same scales as alarm 2's thresholds
        /// and writes into the alarm 3 per-type values.
        /// </summary>
        public ushort DataDump_Alarm3OnValue
        {
            get
            {
                return DataDump_Alarm3OnValue_Internal;
            }
            
            set
            {
                double tempDouble;
                // This switch reads alarm 3's own stored type, not alarm 2's, so each alarm's
                // thresholds depend only on its own type.
                switch (DataDump_Alarm3Type_Internal)
                {
                    // Code 55 gives 5.5+7 = "12.5V".
                    case 1:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm3OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm3VLowBank1OnValue = value;
                        break;
                    case 2:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm3OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm3VHighBank1OnValue = value;
                        break;
                    case 3:
                        DataDump_String_Alarm3OnValue = value.ToString() + "%";
                        Alarm3SOCLowOnValue = value;
                        break;
                    // Code 59 is where the display changes from minutes to hours; code 58 shows
                    // "59 min." and code 59 shows "1 hour".
                    case 4:
                        if (value < 59)
                        {
                            DataDump_String_Alarm3OnValue = (value + 1).ToString() + " min.";
                        }
                        else
                        {
                            int hours;
                            int minutes;
                            // Code 62 has offset 3, giving hours 1 and minutes 30, so it shows "1
                            // hour 30 min.".
                            int timeAlarm = value;
                            timeAlarm = timeAlarm - 59;
                            hours = 1 + timeAlarm / 6;
                            minutes = (timeAlarm % 6) * 10;
                            DataDump_String_Alarm3OnValue = hours.ToString() + " hour";
                            if (minutes != 0)
                            {
                                DataDump_String_Alarm3OnValue = DataDump_String_Alarm3OnValue + " " + minutes.ToString() + " min.";
                            }
                        }
                        Alarm3TimeLowOnValue = value;
                        break;
                    // The boundaries 990, 1190 and 1590 mark where the step size changes from 0.1
                    // A to 0.5 A, then to 1 A, then to the fixed top value.
                    case 5:
                        if (value < 990)
                        {
                            DataDump_String_Alarm3OnValue = ((value + 10) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            // Code 1189 is the last 0.5 A step and gives (199*5+1000)/10.0 =
                            // "199.5A".
                            DataDump_String_Alarm3OnValue = ((((value - 990) * 5) + 1000) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            // Code 1589 is the last 1 A step and gives "599.0A"; the fixed text
                            // below follows.
                            DataDump_String_Alarm3OnValue = ((((value - 1190) * 10) + 2000) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            // The top text is set directly instead of computed, so codes of 1590
                            // and above never go past 600.0A.
                            DataDump_String_Alarm3OnValue = "600.0A";
                        }
                        Alarm3IChargeOnValue = value;
                        break;
                    case 6:
                        if (value < 990)
                        {
                            DataDump_String_Alarm3OnValue = ((value + 10) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1190)
                        {
                            DataDump_String_Alarm3OnValue = ((((value - 990) * 5) + 1000) / 10.0).ToString("0.0") + "A";
                        }
                        else if (value < 1590)
                        {
                            DataDump_String_Alarm3OnValue = ((((value - 1190) * 10) + 2000) / 10.0).ToString("0.0") + "A";
                        }
                        else
                        {
                            DataDump_String_Alarm3OnValue = "600.0A";
                        }
                        Alarm3IDischOnValue = value;
                        break;
                    // Code 10 gives -10°C. The unit follows UseCelsius as it stands when this
                    // setter runs, and changing UseCelsius later does not rewrite the text.
                    case 7:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm3OnValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm3OnValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm3TLowOnValue = value;
                        break;
                    case 8:
                        if (UseCelsius == 1)
                        {
                            DataDump_String_Alarm3OnValue = (value - 20).ToString() + "°C";
                        }
                        else
                        {
                            DataDump_String_Alarm3OnValue = UnitConverters.CelsiusToFahrenheit(value - 20).ToString() + "°F";
                        }
                        Alarm3THighOnValue = value;
                        break;
                    // Code 333 gives 33.3 and shows "33.3%".
                    case 9:
                        tempDouble = (value * 0.1);
                        DataDump_String_Alarm3OnValue = tempDouble.ToString("0.0") + "%";
                        Alarm3MidpntOnValue = value;
                        break;
                    // Voltages for bank 2 and bank 3 share the bank 1 formula; only the per-type
                    // destination changes.
                    case 10:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm3OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm3VLowBank2OnValue = value;
                        break;
                    case 11:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm3OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm3VHighBank2OnValue = value;
                        break;
                    case 12:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm3OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm3VLowBank3OnValue = value;
                        break;
                    case 13:
                        tempDouble = (value * 0.1) + 7;
                        DataDump_String_Alarm3OnValue = tempDouble.ToString("0.0") + "V";
                        Alarm3VHighBank3OnValue = value;
                        break;
                    // Alarm type 0 or an unknown type gives an empty string.
                    default:
                        DataDump_String_Alarm3OnValue = "";
                        break;
                }
                // The raw value is stored and then both names are raised, matching every other
                // setter here.
                DataDump_Alarm3OnValue_Internal = value;
                OnPropertyChanged("DataDump_Alarm3OnValue");
                OnPropertyChanged("DataDump_String_Alarm3OnValue");
            }
        }
    }
}
