/*
 * Holds the DC charger setup values read from the device as raw 16-bit numbers and turns each one
 * into display text for binding. Every public setter follows the same path: it picks the text from
 * the raw value by a lookup table, a linear formula or a helper call, stores the raw value in its
 * backing property, then calls OnPropertyChanged for the raw name and for the text name. Voltage
 * and charge-current text also depends on SOLRODOR_DeviceID, and only the IDs 796 and 798 produce
 * text, so the ID has to be set first. DataDump_ChargeProgram copies one program's battery-type
 * text at the moment it is set, so the four program battery types must be set before it.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Essentials;
using Dashboard_Mobile;
using System.Runtime.CompilerServices;

namespace Dashboard_Mobile
{
    public partial class ELMEVEXDevice : ELMEVEXDeviceUpdate
    {
        // private variables used to store the raw data

        // Program 2
        private UInt16 DataDump_Program2BulkAbsorptionVoltage_Internal { get; set; }
        /// <summary>
        /// Each of these private auto-properties is the store behind one public UInt16 property of
        /// the same base name. Assigning one directly changes what that public getter returns, but
        /// it skips the text rebuild and the two OnPropertyChanged calls that the public setter
        /// performs.
        /// </summary>
        private UInt16 DataDump_Program2FloatVoltage_Internal { get; set; }
        /// <summary>
        /// Exit current is kept here as the unscaled raw number, for example 3 rather than 2.5. The
        /// half-ampere scaling is applied only when the matching text string is built.
        /// </summary>
        private UInt16 DataDump_Program2ExitCurrent_Internal { get; set; }

        // Program 3
        private UInt16 DataDump_Program3BatteryType_Internal { get; set; }
        /// <summary>
        /// Program 3 voltages are stored as raw 0.1 V steps without any offset. The 12 V or 24 V
        /// base is added only while building text, and which base applies depends on
        /// SOLRODOR_DeviceID at the time of the set.
        /// </summary>
        private UInt16 DataDump_Program3BulkAbsorptionVoltage_Internal { get; set; }
        private UInt16 DataDump_Program3FloatVoltage_Internal { get; set; }
        private UInt16 DataDump_Program3ExitCurrent_Internal { get; set; }

        // Program 4
        private UInt16 DataDump_Program4BatteryType_Internal { get; set; }
        /// <summary>
        /// Program 4 raw values are held unscaled, in the same way as program 3.
        /// </summary>
        private UInt16 DataDump_Program4BulkAbsorptionVoltage_Internal { get; set; }
        private UInt16 DataDump_Program4FloatVoltage_Internal { get; set; }
        private UInt16 DataDump_Program4ExitCurrent_Internal { get; set; }

        // String Version of the above

        // Output
        public string DataDump_String_OutputID { get; set; }
        /// <summary>
        /// Written by the DataDump_OutputName setter from GetBatteryNameString. Like every string
        /// here it has a public auto setter, so a direct write changes the text but raises no
        /// change notification from this class.
        /// </summary>
        public string DataDump_String_OutputName { get; set; }

        // Start
        public string DataDump_String_StartVoltage { get; set; }
        /// <summary>
        /// Start delay text comes from a fixed lookup table and needs nothing else. Start voltage
        /// text, by contrast, needs SOLRODOR_DeviceID to be 796 or 798, or it keeps its previous
        /// content.
        /// </summary>
        public string DataDump_String_StartDelay { get; set; }

        // Stop
        public string DataDump_String_StopVoltageSlow { get; set; }
        /// <summary>
        /// Slow stop delay text reads in minutes and hours. The fast stop delay below reads in
        /// seconds and minutes, although both use the same raw numbers from 0 to 300.
        /// </summary>
        public string DataDump_String_StopDelaySlow { get; set; }

        /// <summary>
        /// Fast stop voltage text uses the same 0.1 V step and the same per-device base as the slow
        /// stop voltage.
        /// </summary>
        public string DataDump_String_StopVoltageFast { get; set; }
        public string DataDump_String_StopDelayFast { get; set; }

        // General
        
        public string DataDump_String_MaxChargeCurrent { get; set; }
        /// <summary>
        /// Temperature text is the raw number followed by °C, with no scaling. Because the raw type
        /// is unsigned, this text never shows a value below zero.
        /// </summary>
        public string DataDump_String_BatteryTemperature { get; set; }
        /// <summary>
        /// Written only by the DataDump_ChargeProgram setter, as a copy of one of the four ProgramN
        /// battery-type strings. It is not refreshed when those strings change afterwards.
        /// </summary>
        public string DataDump_String_SelectedProgramBatteryType { get; set; }
    
        // Program 1
        public string DataDump_String_Program1BatteryType { get; set; }
        /// <summary>
        /// Program text strings hold formatted values such as "14.0V" or "2.5A". The raw setters
        /// rebuild them on each set.
        /// </summary>
        public string DataDump_String_Program1BulkAbsorptionVoltage { get; set; }
        public string DataDump_String_Program1FloatVoltage { get; set; }
        public string DataDump_String_Program1ExitCurrent { get; set; }

        // Program 2
        public string DataDump_String_Program2BatteryType { get; set; }
        /// <summary>
        /// Program 2 text is built by the same rules as program 1: device-based bases for the
        /// voltages, and a device-free formula for the exit current.
        /// </summary>
        public string DataDump_String_Program2BulkAbsorptionVoltage { get; set; }
        public string DataDump_String_Program2FloatVoltage { get; set; }
        public string DataDump_String_Program2ExitCurrent { get; set; }

        // Program 3
        public string DataDump_String_Program3BatteryType { get; set; }
        /// <summary>
        /// Program 3 battery-type text is what DataDump_ChargeProgram copies when the raw program
        /// number is 2.
        /// </summary>
        public string DataDump_String_Program3BulkAbsorptionVoltage { get; set; }
        public string DataDump_String_Program3FloatVoltage { get; set; }
        public string DataDump_String_Program3ExitCurrent { get; set; }

        // Program 4
        public string DataDump_String_Program4BatteryType { get; set; }
        /// <summary>
        /// Program 4 battery-type text is what DataDump_ChargeProgram copies when the raw program
        /// number is 3.
        /// </summary>
        public string DataDump_String_Program4BulkAbsorptionVoltage { get; set; }
        public string DataDump_String_Program4FloatVoltage { get; set; }
        public string DataDump_String_Program4ExitCurrent { get; set; }

        // Print to File Variables
        public string DataDump_String_BMSInputFunction { get; set; }
        /// <summary>
        /// The on and off delay strings share one table. It covers 0 to 10 one by one, then 15, 20,
        /// 25, 30, 40 and 50, then 60 to 300 in steps of 30 shown as minutes. Any other raw value
        /// leaves the string empty.
        /// </summary>
        public string DataDump_String_BMSInputOnDelay { get; set; }
        public string DataDump_String_BMSInputOffDelay { get; set; }

        /// <summary>
        /// Filled by the DataDump_StatusOutputFunction setter, whose name differs from this
        /// string's. Only raw values 0 to 4 change it.
        /// </summary>
        public string DataDump_String_StatusOutputIndicate { get; set; }

        // Public forms of the raw device data that automatically updates the string variables when you update the variable

        public UInt16 DataDump_BMSInputFunction
        {
            get
            {
                return DataDump_BMSInputFunction_Internal;
            }
            set
            {
                // Only 0 and 1 have text, and there is no default branch. A raw value of 2 or more
                // leaves the previous string in place, while the raw value and both notifications
                // still update.
                switch (value)
                {
                    case (0x00):
                        DataDump_String_BMSInputFunction = "Active Low";
                        break;
                    case (0x01):
                        DataDump_String_BMSInputFunction = "Active High";
                        break;
                }

                // The raw value is stored whether or not it matched a case, so the getter always
                // returns what was last received.
                DataDump_BMSInputFunction_Internal = value;

                // Both notifications fire after both writes, so a binding to either name reads the
                // new raw value together with its matching text.
                OnPropertyChanged("DataDump_BMSInputFunction");
                OnPropertyChanged("DataDump_String_BMSInputFunction");
            }
        }

        public UInt16 DataDump_BMSInputOnDelay
        {
            get
            {
                return DataDump_BMSInputOnDelay_Internal;
            }
            set
            {

                // The table has to match exactly. Values that fall between entries, such as 11 or
                // 45, take the default branch and clear the text instead of being rounded to a
                // neighbour.
                switch (value)
                {
                    case (0):
                        DataDump_String_BMSInputOnDelay = "0 sec.";
                        break;
                    case (1):
                        DataDump_String_BMSInputOnDelay = "1 sec.";
                        break;
                    case (2):
                        DataDump_String_BMSInputOnDelay = "2 sec.";
                        break;
                    case (3):
                        DataDump_String_BMSInputOnDelay = "3 sec.";
                        break;
                    case (4):
                        DataDump_String_BMSInputOnDelay = "4 sec.";
                        break;
                    case (5):
                        DataDump_String_BMSInputOnDelay = "5 sec.";
                        break;
                    case (6):
                        DataDump_String_BMSInputOnDelay = "6 sec.";
                        break;
                    case (7):
                        DataDump_String_BMSInputOnDelay = "7 sec.";
                        break;
                    case (8):
                        DataDump_String_BMSInputOnDelay = "8 sec.";
                        break;
                    case (9):
                        DataDump_String_BMSInputOnDelay = "9 sec.";
                        break;
                    case (10):
                        DataDump_String_BMSInputOnDelay = "10 sec.";
                        break;
                    case (15):
                        DataDump_String_BMSInputOnDelay = "15 sec.";
                        break;
                    case (20):
                        DataDump_String_BMSInputOnDelay = "20 sec.";
                        break;
                    case (25):
                        DataDump_String_BMSInputOnDelay = "25 sec.";
                        break;
                    case (30):
                        DataDump_String_BMSInputOnDelay = "30 sec.";
                        break;
                    case (40):
                        DataDump_String_BMSInputOnDelay = "40 sec.";
                        break;
                    case (50):
                        DataDump_String_BMSInputOnDelay = "50 sec.";
                        break;
                    case (60):
                        // From 60 upward the text switches from seconds to minutes, and 90 becomes
                        // "1 min. 30 sec.". The raw value therefore counts seconds across the
                        // whole table.
                        DataDump_String_BMSInputOnDelay = "1 min.";
                        break;
                    case (90):
                        DataDump_String_BMSInputOnDelay = "1 min. 30 sec.";
                        break;
                    case (120):
                        DataDump_String_BMSInputOnDelay = "2 min.";
                        break;
                    case (150):
                        DataDump_String_BMSInputOnDelay = "2 min. 30 sec.";
                        break;
                    case (180):
                        DataDump_String_BMSInputOnDelay = "3 min.";
                        break;
                    case (210):
                        DataDump_String_BMSInputOnDelay = "3 min. 30 sec.";
                        break;
                    case (240):
                        DataDump_String_BMSInputOnDelay = "4 min.";
                        break;
                    case (270):
                        DataDump_String_BMSInputOnDelay = "4 min. 30 sec.";
                        break;
                    case (300):
                        DataDump_String_BMSInputOnDelay = "5 min.";
                        break;
                    default:
                        // An empty string marks a raw value the table does not list. The raw value
                        // is still stored and both names are still notified.
                        DataDump_String_BMSInputOnDelay = "";
                        break;
                }

                // Stored even when the text came out empty.
                DataDump_BMSInputOnDelay_Internal = value;

                OnPropertyChanged("DataDump_BMSInputOnDelay");
                OnPropertyChanged("DataDump_String_BMSInputOnDelay");
            }
        }

        public UInt16 DataDump_BMSInputOffDelay
        {
            get
            {
                return DataDump_BMSInputOffDelay_Internal;
            }
            set
            {
                // Uses the same entries as the on-delay table, so a given raw value maps to
                // identical text in both.
                switch (value)
                {
                    case (0):
                        DataDump_String_BMSInputOffDelay = "0 sec.";
                        break;
                    case (1):
                        DataDump_String_BMSInputOffDelay = "1 sec.";
                        break;
                    case (2):
                        DataDump_String_BMSInputOffDelay = "2 sec.";
                        break;
                    case (3):
                        DataDump_String_BMSInputOffDelay = "3 sec.";
                        break;
                    case (4):
                        DataDump_String_BMSInputOffDelay = "4 sec.";
                        break;
                    case (5):
                        DataDump_String_BMSInputOffDelay = "5 sec.";
                        break;
                    case (6):
                        DataDump_String_BMSInputOffDelay = "6 sec.";
                        break;
                    case (7):
                        DataDump_String_BMSInputOffDelay = "7 sec.";
                        break;
                    case (8):
                        DataDump_String_BMSInputOffDelay = "8 sec.";
                        break;
                    case (9):
                        DataDump_String_BMSInputOffDelay = "9 sec.";
                        break;
                    case (10):
                        DataDump_String_BMSInputOffDelay = "10 sec.";
                        break;
                    case (15):
                        DataDump_String_BMSInputOffDelay = "15 sec.";
                        break;
                    case (20):
                        DataDump_String_BMSInputOffDelay = "20 sec.";
                        break;
                    case (25):
                        DataDump_String_BMSInputOffDelay = "25 sec.";
                        break;
                    case (30):
                        DataDump_String_BMSInputOffDelay = "30 sec.";
                        break;
                    case (40):
                        DataDump_String_BMSInputOffDelay = "40 sec.";
                        break;
                    case (50):
                        DataDump_String_BMSInputOffDelay = "50 sec.";
                        break;
                    case (60):
                        DataDump_String_BMSInputOffDelay = "1 min.";
                        break;
                    case (90):
                        DataDump_String_BMSInputOffDelay = "1 min. 30 sec.";
                        break;
                    case (120):
                        DataDump_String_BMSInputOffDelay = "2 min.";
                        break;
                    case (150):
                        DataDump_String_BMSInputOffDelay = "2 min. 30 sec.";
                        break;
                    case (180):
                        DataDump_String_BMSInputOffDelay = "3 min.";
                        break;
                    case (210):
                        DataDump_String_BMSInputOffDelay = "3 min. 30 sec.";
                        break;
                    case (240):
                        DataDump_String_BMSInputOffDelay = "4 min.";
                        break;
                    case (270):
                        DataDump_String_BMSInputOffDelay = "4 min. 30 sec.";
                        break;
                    case (300):
                        DataDump_String_BMSInputOffDelay = "5 min.";
                        break;
                    default:
                        // Unlisted off-delay values clear the text, just as unlisted on-delay
                        // values do.
                        DataDump_String_BMSInputOffDelay = "";
                        break;
                }

                DataDump_BMSInputOffDelay_Internal = value;

                // The raw name is notified first and the text name second, the same order used by
                // every setter here.
                OnPropertyChanged("DataDump_BMSInputOffDelay");
                OnPropertyChanged("DataDump_String_BMSInputOffDelay");
            }
        }

        public UInt16 DataDump_StatusOutputFunction
        {
            get
            {
                return DataDump_StatusOutputFunction_Internal;
            }
            set
            {
                // Five codes, 0 to 4, have text. With no default branch, a code outside that range
                // keeps whatever status text was shown last.
                switch(value)
                {
                    case(0x00):
                        DataDump_String_StatusOutputIndicate = "Error";
                        break;
                    case (0x01):
                        DataDump_String_StatusOutputIndicate = "Input Voltage OK";
                        break;
                    case (0x02):
                        DataDump_String_StatusOutputIndicate = "Charging";
                        break;
                    case (0x03):
                        DataDump_String_StatusOutputIndicate = "Charge Complete";
                        break;
                    case (0x04):
                        DataDump_String_StatusOutputIndicate = "Charging + Charge Complete";
                        break;
                }

                // The raw function code is kept even when it matched none of the five codes.
                DataDump_StatusOutputFunction_Internal = value;

                OnPropertyChanged("DataDump_StatusOutputFunction");
                // The name notified here is DataDump_String_StatusOutputIndicate, the string this
                // setter writes, not a name built from the property's own name.
                OnPropertyChanged("DataDump_String_StatusOutputIndicate");
            }
        }

        public UInt16 DataDump_OutputID
        {
            get
            {
                return DataDump_OutputID_Internal;
            }
            set
            {

                // Zero-based raw IDs become one-based bank labels, so 0 shows "Bank 1" and 2 shows
                // "Bank 3". Any value from 3 up clears the label.
                switch (value)
                {
                    case (0):
                        DataDump_String_OutputID = "Bank 1";
                        break;
                    case (1):
                        DataDump_String_OutputID = "Bank 2";
                        break;
                    case (2):
                        DataDump_String_OutputID = "Bank 3";
                        break;
                    default:
                        DataDump_String_OutputID = "";
                        break;
                }

                // Stored after the label is chosen, including for values that produced an empty
                // label.
                DataDump_OutputID_Internal = value;

                OnPropertyChanged("DataDump_OutputID");
                OnPropertyChanged("DataDump_String_OutputID");
            }
        }

        public UInt16 DataDump_OutputName
        {
            get
            {
                return DataDump_OutputName_Internal;
            }
            set
            {
                // Convert into a String

                DataDump_String_OutputName = GetBatteryNameString(value);

                // The text is produced from the setter argument before this store, so
                // GetBatteryNameString receives the new value directly. The getter still returns
                // the old value until this line runs.
                DataDump_OutputName_Internal = value;

                OnPropertyChanged("DataDump_OutputName");
                OnPropertyChanged("DataDump_String_OutputName");
            }
        }

        /// <summary>
        /// The text depends on SOLRODOR_DeviceID, so that ID must be set before this value. Otherwise
        /// the string keeps its old content and only the raw value changes.
        /// </summary>
        public UInt16 DataDump_StartVoltage
        {
            get
            {
                return DataDump_StartVoltage_Internal;
            }
            set
            {
                // The raw value counts 0.1 V steps above a base that depends on the device. With
                // ID 796, raw 125 gives 125 × 0.1 + 10 = 22.5 and the text "22.5V". With ID 798
                // the same raw 125 gives "32.5V".
                switch (SOLRODOR_DeviceID)
                {
                    case (796):
                        // UInt16 times 0.1 is computed as a double, so even raw 65535 gives 6563.5
                        // with no overflow. ToString("0.0") always shows one decimal place, using
                        // the current culture's decimal separator.
                        double value1 = value * 0.1 + 10;
                        DataDump_String_StartVoltage = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 20;
                        DataDump_String_StartVoltage = value2.ToString("0.0") + "V";
                        break;
                }

                // Stored even when the device ID matched neither case, in which situation the text
                // still shows the result of an earlier set.
                DataDump_StartVoltage_Internal = value;

                OnPropertyChanged("DataDump_StartVoltage");
                OnPropertyChanged("DataDump_String_StartVoltage");
            }
        }

        public UInt16 DataDump_StartDelay
        {
            get
            {
                return DataDump_StartDelay_Internal;

            }
            set
            {

                // Same table as the BMS on and off delays, with the raw value read as seconds.
                switch (value)
                {
                    case (0):
                        DataDump_String_StartDelay = "0 sec.";
                        break;
                    case (1):
                        DataDump_String_StartDelay = "1 sec.";
                        break;
                    case (2):
                        DataDump_String_StartDelay = "2 sec.";
                        break;
                    case (3):
                        DataDump_String_StartDelay = "3 sec.";
                        break;
                    case (4):
                        DataDump_String_StartDelay = "4 sec.";
                        break;
                    case (5):
                        DataDump_String_StartDelay = "5 sec.";
                        break;
                    case (6):
                        DataDump_String_StartDelay = "6 sec.";
                        break;
                    case (7):
                        DataDump_String_StartDelay = "7 sec.";
                        break;
                    case (8):
                        DataDump_String_StartDelay = "8 sec.";
                        break;
                    case (9):
                        DataDump_String_StartDelay = "9 sec.";
                        break;
                    case (10):
                        DataDump_String_StartDelay = "10 sec.";
                        break;
                    case (15):
                        DataDump_String_StartDelay = "15 sec.";
                        break;
                    case (20):
                        DataDump_String_StartDelay = "20 sec.";
                        break;
                    case (25):
                        DataDump_String_StartDelay = "25 sec.";
                        break;
                    case (30):
                        DataDump_String_StartDelay = "30 sec.";
                        break;
                    case (40):
                        DataDump_String_StartDelay = "40 sec.";
                        break;
                    case (50):
                        DataDump_String_StartDelay = "50 sec.";
                        break;
                    case (60):
                        // At 60 the text changes unit and reads "1 min." rather than "60 sec.".
                        DataDump_String_StartDelay = "1 min.";
                        break;
                    case (90):
                        DataDump_String_StartDelay = "1 min. 30 sec.";
                        break;
                    case (120):
                        DataDump_String_StartDelay = "2 min.";
                        break;
                    case (150):
                        DataDump_String_StartDelay = "2 min. 30 sec.";
                        break;
                    case (180):
                        DataDump_String_StartDelay = "3 min.";
                        break;
                    case (210):
                        DataDump_String_StartDelay = "3 min. 30 sec.";
                        break;
                    case (240):
                        DataDump_String_StartDelay = "4 min.";
                        break;
                    case (270):
                        DataDump_String_StartDelay = "4 min. 30 sec.";
                        break;
                    case (300):
                        DataDump_String_StartDelay = "5 min.";
                        break;
                    default:
                        // Raw values outside the table clear the start delay text.
                        DataDump_String_StartDelay = "";
                        break;
                }

                // The raw delay is stored whether or not the table had an entry for it.
                DataDump_StartDelay_Internal = value;

                OnPropertyChanged("DataDump_StartDelay");
                OnPropertyChanged("DataDump_String_StartDelay");
            }
        }

        public UInt16 DataDump_StopVoltageSlow
        {
            get
            {
                return DataDump_StopVoltageSlow_Internal;
            }
            set
            {
                // SOLRODOR_DeviceID must already hold 796 or 798 for this string to change.
                switch (SOLRODOR_DeviceID)
                {
                    // Slow stop voltage uses the same bases as the start voltage, 10 V for 796 and
                    // 20 V for 798. Raw 30 reads "13.0V" on 796 and "23.0V" on 798.
                    case (796):
                        double value1 = value * 0.1 + 10;
                        DataDump_String_StopVoltageSlow = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 20;
                        DataDump_String_StopVoltageSlow = value2.ToString("0.0") + "V";
                        break;
                }
                // The raw value is stored after the switch, even when no device case ran and the
                // text was left unchanged.
                DataDump_StopVoltageSlow_Internal = value;

                OnPropertyChanged("DataDump_StopVoltageSlow");
                OnPropertyChanged("DataDump_String_StopVoltageSlow");
            }
        }

        public UInt16 DataDump_StopDelaySlow
        {
            get
            {
                return DataDump_StopDelaySlow_Internal;
            }
            set
            {
                // Same raw entries as the start delay table, but each unit is shown as a minute
                // here. Raw 5 reads "5 min." and raw 90 reads "1 hour 30 min.".
                switch (value)
                {
                    case (0):
                        DataDump_String_StopDelaySlow = "0 min.";
                        break;
                    case (1):
                        DataDump_String_StopDelaySlow = "1 min.";
                        break;
                    case (2):
                        DataDump_String_StopDelaySlow = "2 min.";
                        break;
                    case (3):
                        DataDump_String_StopDelaySlow = "3 min.";
                        break;
                    case (4):
                        DataDump_String_StopDelaySlow = "4 min.";
                        break;
                    case (5):
                        DataDump_String_StopDelaySlow = "5 min.";
                        break;
                    case (6):
                        DataDump_String_StopDelaySlow = "6 min.";
                        break;
                    case (7):
                        DataDump_String_StopDelaySlow = "7 min.";
                        break;
                    case (8):
                        DataDump_String_StopDelaySlow = "8 min.";
                        break;
                    case (9):
                        DataDump_String_StopDelaySlow = "9 min.";
                        break;
                    case (10):
                        DataDump_String_StopDelaySlow = "10 min.";
                        break;
                    case (15):
                        DataDump_String_StopDelaySlow = "15 min.";
                        break;
                    case (20):
                        DataDump_String_StopDelaySlow = "20 min.";
                        break;
                    case (25):
                        DataDump_String_StopDelaySlow = "25 min.";
                        break;
                    case (30):
                        DataDump_String_StopDelaySlow = "30 min.";
                        break;
                    case (40):
                        DataDump_String_StopDelaySlow = "40 min.";
                        break;
                    case (50):
                        DataDump_String_StopDelaySlow = "50 min.";
                        break;
                    case (60):
                        // From 60 the text moves to hours. The wording is singular "1 hour" for 60
                        // and 90, and plural "hours" from 120 upward.
                        DataDump_String_StopDelaySlow = "1 hour";
                        break;
                    case (90):
                        DataDump_String_StopDelaySlow = "1 hour 30 min.";
                        break;
                    case (120):
                        DataDump_String_StopDelaySlow = "2 hours";
                        break;
                    case (150):
                        DataDump_String_StopDelaySlow = "2 hours 30 min.";
                        break;
                    case (180):
                        DataDump_String_StopDelaySlow = "3 hours";
                        break;
                    case (210):
                        DataDump_String_StopDelaySlow = "3 hours 30 min.";
                        break;
                    case (240):
                        DataDump_String_StopDelaySlow = "4 hours";
                        break;
                    case (270):
                        DataDump_String_StopDelaySlow = "4 hours 30 min.";
                        break;
                    case (300):
                        DataDump_String_StopDelaySlow = "5 hours";
                        break;
                    default:
                        // Unlisted values clear the slow stop delay text.
                        DataDump_String_StopDelaySlow = "";
                        break;
                }

                // Stored regardless of whether the table matched.
                DataDump_StopDelaySlow_Internal = value;

                OnPropertyChanged("DataDump_StopDelaySlow");
                OnPropertyChanged("DataDump_String_StopDelaySlow");
            }
        }

        public UInt16 DataDump_StopVoltageFast
        {
            get
            {
                return DataDump_StopVoltageFast_Internal;
            }
            set
            {
                // SOLRODOR_DeviceID must already hold 796 or 798 for this string to change.
                switch (SOLRODOR_DeviceID)
                {
                    // Scaling is identical to the slow stop voltage. Raw 0 reads "10.0V" on 796
                    // and "20.0V" on 798, the lowest text either device can show.
                    case (796):
                        double value1 = value * 0.1 + 10;
                        DataDump_String_StopVoltageFast = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 20;
                        DataDump_String_StopVoltageFast = value2.ToString("0.0") + "V";
                        break;
                }
                // Stored after the switch, whichever device case ran.
                DataDump_StopVoltageFast_Internal = value;

                OnPropertyChanged("DataDump_StopVoltageFast");
                OnPropertyChanged("DataDump_String_StopVoltageFast");
            }
        }

        public UInt16 DataDump_StopDelayFast
        {
            get
            {
                return DataDump_StopDelayFast_Internal;
            }
            set
            {
                // Fast stop delay reads in seconds, like the start delay. The slow stop delay
                // reads the same raw numbers as minutes instead.
                switch (value)
                {
                    case (0):
                        DataDump_String_StopDelayFast = "0 sec.";
                        break;
                    case (1):
                        DataDump_String_StopDelayFast = "1 sec.";
                        break;
                    case (2):
                        DataDump_String_StopDelayFast = "2 sec.";
                        break;
                    case (3):
                        DataDump_String_StopDelayFast = "3 sec.";
                        break;
                    case (4):
                        DataDump_String_StopDelayFast = "4 sec.";
                        break;
                    case (5):
                        DataDump_String_StopDelayFast = "5 sec.";
                        break;
                    case (6):
                        DataDump_String_StopDelayFast = "6 sec.";
                        break;
                    case (7):
                        DataDump_String_StopDelayFast = "7 sec.";
                        break;
                    case (8):
                        DataDump_String_StopDelayFast = "8 sec.";
                        break;
                    case (9):
                        DataDump_String_StopDelayFast = "9 sec.";
                        break;
                    case (10):
                        DataDump_String_StopDelayFast = "10 sec.";
                        break;
                    case (15):
                        DataDump_String_StopDelayFast = "15 sec.";
                        break;
                    case (20):
                        DataDump_String_StopDelayFast = "20 sec.";
                        break;
                    case (25):
                        DataDump_String_StopDelayFast = "25 sec.";
                        break;
                    case (30):
                        DataDump_String_StopDelayFast = "30 sec.";
                        break;
                    case (40):
                        DataDump_String_StopDelayFast = "40 sec.";
                        break;
                    case (50):
                        DataDump_String_StopDelayFast = "50 sec.";
                        break;
                    case (60):
                        DataDump_String_StopDelayFast = "1 min.";
                        break;
                    case (90):
                        DataDump_String_StopDelayFast = "1 min. 30 sec.";
                        break;
                    case (120):
                        DataDump_String_StopDelayFast = "2 min.";
                        break;
                    case (150):
                        DataDump_String_StopDelayFast = "2 min. 30 sec.";
                        break;
                    case (180):
                        DataDump_String_StopDelayFast = "3 min.";
                        break;
                    case (210):
                        DataDump_String_StopDelayFast = "3 min. 30 sec.";
                        break;
                    case (240):
                        DataDump_String_StopDelayFast = "4 min.";
                        break;
                    case (270):
                        DataDump_String_StopDelayFast = "4 min. 30 sec.";
                        break;
                    case (300):
                        DataDump_String_StopDelayFast = "5 min.";
                        break;
                    default:
                        // Unlisted values clear the fast stop delay text.
                        DataDump_String_StopDelayFast = "";
                        break;
                }

                // The raw fast delay is kept as received.
                DataDump_StopDelayFast_Internal = value;

                OnPropertyChanged("DataDump_StopDelayFast");
                OnPropertyChanged("DataDump_String_StopDelayFast");
            }
        }

        public UInt16 DataDump_ChargeProgram
        {
            get
            {
                return DataDump_ChargeProgram_Internal;
            }
            set
            {

                // Raw program numbers are zero-based: 0 selects program 1's battery-type text and
                // 3 selects program 4's. A raw value of 4 or more gives an empty string.
                switch (value)
                {
                    case (0x00):
                        // The current string is copied, not linked. If
                        // DataDump_Program1BatteryType is set later, the selected text keeps the
                        // older value until this setter runs again.
                        DataDump_String_SelectedProgramBatteryType = DataDump_String_Program1BatteryType;
                        break;
                    case (0x01):
                        DataDump_String_SelectedProgramBatteryType = DataDump_String_Program2BatteryType;
                        break;
                    case (0x02):
                        DataDump_String_SelectedProgramBatteryType = DataDump_String_Program3BatteryType;
                        break;
                    case (0x03):
                        DataDump_String_SelectedProgramBatteryType = DataDump_String_Program4BatteryType;
                        break;
                    default:
                        DataDump_String_SelectedProgramBatteryType = "";
                        break;
                }

                // Only the selected-type text is notified next, not the program strings it was
                // copied from.
                DataDump_ChargeProgram_Internal = value;
                OnPropertyChanged("DataDump_ChargeProgram");
                OnPropertyChanged("DataDump_String_SelectedProgramBatteryType");
            }
        }

        public UInt16 DataDump_MaxChargeCurrent
        {
            get
            {
                return DataDump_MaxChargeCurrent_Internal;
            }
            set
            {
                // SOLRODOR_DeviceID must already be set to 796 or 798. For any other device the string
                // keeps its old value.
                switch (SOLRODOR_DeviceID)
                {
                    // Unlike the voltages, current text is whole amperes with no decimal place.
                    case (796):
                        // Calculate using the Proper formula for the correct device
                        DataDump_String_MaxChargeCurrent = ((value) + 25).ToString() + "A";
                        break;
                    // Device 798 starts 10 A lower than 796, so raw 10 reads "25A" here and "35A"
                    // in the case above. UInt16 plus an int literal is int arithmetic, so the sum
                    // cannot wrap.
                    case (798):
                        DataDump_String_MaxChargeCurrent = ((value) + 15).ToString() + "A";
                        break;
                }

                // The raw value is stored even when SOLRODOR_DeviceID was neither 796 nor 798.
                DataDump_MaxChargeCurrent_Internal = value;
                OnPropertyChanged("DataDump_MaxChargeCurrent");
                OnPropertyChanged("DataDump_String_MaxChargeCurrent");
            }
        }

        public UInt16 DataDump_BatteryTemperature
        {
            get
            {
                return DataDump_BatteryTemperature_Internal;
            }
            set
            {
                // There is no device check, so this text is rebuilt on every set, even before
                // SOLRODOR_DeviceID is known. Raw 25 becomes "25°C".
                DataDump_String_BatteryTemperature = value.ToString() + "°C";                

                // The raw temperature is stored unchanged, with no offset applied.
                DataDump_BatteryTemperature_Internal = value;

                OnPropertyChanged("DataDump_BatteryTemperature");
                OnPropertyChanged("DataDump_String_BatteryTemperature");
            }
        }

        public UInt16 DataDump_Program1BatteryType
        {
            get
            {
                return DataDump_Program1BatteryType_Internal;
            }
            set
            {
                // Convert this value to a string based off the type of battery str being returned
                
                // Battery Type
                DataDump_String_Program1BatteryType = GetBatteryTypeString(value);
                    
                // Stored after GetBatteryTypeString has produced the text. DataDump_ChargeProgram
                // reads that text, so this value has to be set before the program is chosen.
                DataDump_Program1BatteryType_Internal = value;

                // The raw and text names are notified here.
                // DataDump_String_SelectedProgramBatteryType is not notified, even when program 1
                // is currently selected.
                OnPropertyChanged("DataDump_Program1BatteryType");
                OnPropertyChanged("DataDump_String_Program1BatteryType");
            }
        }

        public UInt16 DataDump_Program1BulkAbsorptionVoltage
        {
            get
            {
                return DataDump_Program1BulkAbsorptionVoltage_Internal;
            }
            set
            {
                // SOLRODOR_DeviceID must already hold 796 or 798, or the string stays as it was.
                switch (SOLRODOR_DeviceID)
                {
                    // Bulk-absorption voltage uses higher bases than the start and stop voltages:
                    // 12 V for 796 and 24 V for 798. Raw 20 reads "14.0V" or "26.0V".
                    case (796):
                        double value1 = value * 0.1 + 12;
                        DataDump_String_Program1BulkAbsorptionVoltage = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 24;
                        DataDump_String_Program1BulkAbsorptionVoltage = value2.ToString("0.0") + "V";
                        break;
                }

                // Stored after the switch, so a set made before the device ID is known still
                // records the raw step count.
                DataDump_Program1BulkAbsorptionVoltage_Internal = value;

                OnPropertyChanged("DataDump_Program1BulkAbsorptionVoltage");
                OnPropertyChanged("DataDump_String_Program1BulkAbsorptionVoltage");
            }
        }

        public UInt16 DataDump_Program1FloatVoltage
        {
            get
            {
                return DataDump_Program1FloatVoltage_Internal;
            }
            set
            {
                // SOLRODOR_DeviceID must already be set before this value, or the string keeps its old
                // content.
                switch (SOLRODOR_DeviceID)
                {
                    // Float voltage shares the bulk-absorption bases, so equal raw values read the
                    // same voltage. Raw 15 reads "13.5V" on 796 and "25.5V" on 798.
                    case (796):
                        double value1 = value * 0.1 + 12;
                        DataDump_String_Program1FloatVoltage = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 24;
                        DataDump_String_Program1FloatVoltage = value2.ToString("0.0") + "V";
                        break;
                }
                // The raw float value is kept even when the device ID matched neither case.
                DataDump_Program1FloatVoltage_Internal = value;

                OnPropertyChanged("DataDump_Program1FloatVoltage");
                OnPropertyChanged("DataDump_String_Program1FloatVoltage");
            }
        }

        /// <summary>
        /// The exit current does not depend on SOLRODOR_DeviceID, so it always produces text. Each unit
        /// adds 0.5 A on top of 1 A.
        /// </summary>
        public UInt16 DataDump_Program1ExitCurrent
        {
            get
            {
                return DataDump_Program1ExitCurrent_Internal;
            }
            set
            {
                // Computed as a double: raw 3 gives 3 × 0.5 + 1 = 2.5, shown as "2.5A". Raw 0
                // gives the lowest possible text, "1.0A".
                double outputvalue = (value) * 0.5 + 1;

                DataDump_String_Program1ExitCurrent = outputvalue.ToString("0.0") + "A";
                
                // Stored after the text, so both are current by the time the notifications fire.
                DataDump_Program1ExitCurrent_Internal = value;


                OnPropertyChanged("DataDump_Program1ExitCurrent");
                OnPropertyChanged("DataDump_String_Program1ExitCurrent");
            }
        }

        public UInt16 DataDump_Program2BatteryType
        {
            get
            {
                return DataDump_Program2BatteryType_Internal;
            }
            set
            {
                // Convert this value to a string based off the type of battery str being returned

                // Battery Type
                DataDump_String_Program2BatteryType = GetBatteryTypeString(value);

                // Program 2's text is what DataDump_ChargeProgram copies when the raw program
                // number is 1.
                DataDump_Program2BatteryType_Internal = value;

                OnPropertyChanged("DataDump_Program2BatteryType");
                OnPropertyChanged("DataDump_String_Program2BatteryType");
            }
        }

        public UInt16 DataDump_Program2BulkAbsorptionVoltage
        {
            get
            {
                return DataDump_Program2BulkAbsorptionVoltage_Internal;
            }
            set
            {
                // With an ID other than 796 or 798 neither case runs. The text then keeps its
                // previous value while the raw value still updates.
                switch (SOLRODOR_DeviceID)
                {
                    case (796):
                        double value1 = value * 0.1 + 12;
                        DataDump_String_Program2BulkAbsorptionVoltage = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 24;
                        DataDump_String_Program2BulkAbsorptionVoltage = value2.ToString("0.0") + "V";
                        break;
                }

                // The raw program 2 bulk value goes to the private store declared at the top of
                // this class.
                DataDump_Program2BulkAbsorptionVoltage_Internal = value;

                OnPropertyChanged("DataDump_Program2BulkAbsorptionVoltage");
                OnPropertyChanged("DataDump_String_Program2BulkAbsorptionVoltage");
            }
        }

        public UInt16 DataDump_Program2FloatVoltage
        {
            get
            {
                return DataDump_Program2FloatVoltage_Internal;
            }
            set
            {
                // SOLRODOR_DeviceID must be set first for this string to update.
                switch (SOLRODOR_DeviceID)
                {
                    // Raw 0 reads "12.0V" on 796 and "24.0V" on 798, the lowest float text for
                    // program 2.
                    case (796):
                        double value1 = value * 0.1 + 12;
                        DataDump_String_Program2FloatVoltage = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 24;
                        DataDump_String_Program2FloatVoltage = value2.ToString("0.0") + "V";
                        break;
                }

                // Stored whether or not a device case ran.
                DataDump_Program2FloatVoltage_Internal = value;

                OnPropertyChanged("DataDump_Program2FloatVoltage");
                OnPropertyChanged("DataDump_String_Program2FloatVoltage");
            }
        }

        public UInt16 DataDump_Program2ExitCurrent
        {
            get
            {
                return DataDump_Program2ExitCurrent_Internal;
            }
            set
            {
                // Needs no device ID. Raw 10 gives 10 × 0.5 + 1 = 6.0 and the text "6.0A".
                double outputvalue = (value) * 0.5 + 1;

                DataDump_String_Program2ExitCurrent = outputvalue.ToString("0.0") + "A";

                // Kept unscaled in its private store.
                DataDump_Program2ExitCurrent_Internal = value;

                OnPropertyChanged("DataDump_Program2ExitCurrent");
                OnPropertyChanged("DataDump_String_Program2ExitCurrent");
            }
        }

        public UInt16 DataDump_Program3BatteryType
        {
            get
            {
                return DataDump_Program3BatteryType_Internal;
            }
            set
            {
                // Convert this value to a string based off the type of battery str being returned

                // Battery Type
                DataDump_String_Program3BatteryType = GetBatteryTypeString(value);

                // Stored after the text. Program 3's text is copied by DataDump_ChargeProgram only
                // when that setter next runs with raw 2.
                DataDump_Program3BatteryType_Internal = value;

                OnPropertyChanged("DataDump_Program3BatteryType");
                OnPropertyChanged("DataDump_String_Program3BatteryType");
            }
        }

        public UInt16 DataDump_Program3BulkAbsorptionVoltage
        {
            get
            {
                return DataDump_Program3BulkAbsorptionVoltage_Internal;
            }
            set
            {
                // Program 3 bulk-absorption uses the same 12 V and 24 V bases. Raw 24 reads
                // "14.4V" on 796.
                switch (SOLRODOR_DeviceID)
                {
                    case (796):
                        double value1 = value * 0.1 + 12;
                        DataDump_String_Program3BulkAbsorptionVoltage = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 24;
                        DataDump_String_Program3BulkAbsorptionVoltage = value2.ToString("0.0") + "V";
                        break;
                }
                // Stored after the switch, so the raw value updates even if the text could not be
                // built.
                DataDump_Program3BulkAbsorptionVoltage_Internal = value;


                // Both names are notified even when the text did not change.
                OnPropertyChanged("DataDump_Program3BulkAbsorptionVoltage");
                OnPropertyChanged("DataDump_String_Program3BulkAbsorptionVoltage");
            }
        }

        public UInt16 DataDump_Program3FloatVoltage
        {
            get
            {
                return DataDump_Program3FloatVoltage_Internal;
            }
            set
            {
                // SOLRODOR_DeviceID must be set first for this string to update.
                switch (SOLRODOR_DeviceID)
                {
                    case (796):
                        double value1 = value * 0.1 + 12;
                        DataDump_String_Program3FloatVoltage = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 24;
                        DataDump_String_Program3FloatVoltage = value2.ToString("0.0") + "V";
                        break;
                }
                // The raw float value is kept as the device step count.
                DataDump_Program3FloatVoltage_Internal = value;

                OnPropertyChanged("DataDump_Program3FloatVoltage");
                OnPropertyChanged("DataDump_String_Program3FloatVoltage");
            }
        }

        public UInt16 DataDump_Program3ExitCurrent
        {
            get
            {
                return DataDump_Program3ExitCurrent_Internal;
            }
            set
            {
                // Exit-current text for program 3 needs no device ID. Raw 1 reads "1.5A".
                double outputvalue = (value) * 0.5 + 1;

                DataDump_String_Program3ExitCurrent = outputvalue.ToString("0.0") + "A";

                // Stored unscaled; only the text carries the amperes.
                DataDump_Program3ExitCurrent_Internal = value;

                OnPropertyChanged("DataDump_Program3ExitCurrent");
                OnPropertyChanged("DataDump_String_Program3ExitCurrent");
            }
        }

        public UInt16 DataDump_Program4BatteryType
        {
            get
            {
                return DataDump_Program4BatteryType_Internal;
            }
            set
            {
                // Convert this value to a string based off the type of battery str being returned
                    

                // Battery Type
                DataDump_String_Program4BatteryType = GetBatteryTypeString(value);

                // Program 4's text is what DataDump_ChargeProgram copies when the raw program
                // number is 3, so set this before the program number.
                DataDump_Program4BatteryType_Internal = value;

                OnPropertyChanged("DataDump_Program4BatteryType");
                OnPropertyChanged("DataDump_String_Program4BatteryType");
            }
        }

        public UInt16 DataDump_Program4BulkAbsorptionVoltage
        {
            get
            {
                return DataDump_Program4BulkAbsorptionVoltage_Internal;
            }
            set
            {
                // SOLRODOR_DeviceID must hold 796 or 798 for the string to change.
                switch (SOLRODOR_DeviceID)
                {
                    // Raw 28 gives 28 × 0.1 + 12, which is 14.8 and reads "14.8V" on 796. On 798
                    // it gives 28 × 0.1 + 24 and reads "26.8V".
                    case (796):
                        double value1 = value * 0.1 + 12;
                        DataDump_String_Program4BulkAbsorptionVoltage = value1.ToString("0.0") + "V";
                        break;
                    case (798):
                        double value2 = value * 0.1 + 24;
                        DataDump_String_Program4BulkAbsorptionVoltage = value2.ToString("0.0") + "V";
                        break;
                }

                // The raw value is stored even when SOLRODOR_DeviceID matched neither case.
                DataDump_Program4BulkAbsorptionVoltage_Internal = value;

                // The raw name is notified first, then the text name, as in every other setter
                // here.
                OnPropertyChanged("DataDump_Program4BulkAbsorptionVoltage");
                OnPropertyChanged("DataDump_String_Program4BulkAbsorptionVoltage");
            }
        }
    }
}
