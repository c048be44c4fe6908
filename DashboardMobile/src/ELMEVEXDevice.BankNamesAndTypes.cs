/*
 * Turns raw numeric values from the device into display text and keeps bound views in step. Each
 * public setter stores the raw number in a private backing member, rebuilds any matching string,
 * then raises PropertyChanged for both, so the UI refreshes the raw and formatted forms together.
 * Voltage formatting and battery-type names depend on SOLRODOR_DeviceID, so the device ID must be
 * in place before those values arrive; otherwise they are formatted by the wrong rule or not at
 * all. GetBatteryNameString and GetBatteryTypeString map stored codes to labels on demand, and
 * ClearBanks returns all three battery banks to their empty state. Change notification comes from
 * the ELMEVEXDeviceUpdate base class at the end of the file.
 */
using System.ComponentModel;

namespace Dashboard_Mobile
{
     public partial class ELMEVEXDevice: ELMEVEXDeviceUpdate
    { 

        /// <summary>
        /// Name codes for the three battery banks start at 0xFF, which lies outside the 0 to 24
        /// codes GetBatteryNameString maps, so passing it there yields an empty string; ClearBanks
        /// assigns the same value.
        /// </summary>
        private byte SOLRODOR_BB1Name_Internal { get; set; } = 0xFF;
        private byte SOLRODOR_BB2Name_Internal { get; set; } = 0xFF;
        private byte SOLRODOR_BB3Name_Internal { get; set; } = 0xFF;

        /// <summary>
        /// Raw step count for the program 4 float voltage; the setter also refreshes
        /// DataDump_String_Program4FloatVoltage.
        /// </summary>
        public ushort DataDump_Program4FloatVoltage
        {
            get
            {
                return DataDump_Program4FloatVoltage_Internal;
            }
            set
            {
                // The offset depends on the device: 796 decodes as 12.0 V plus 0.1 V per step, so
                // 25 gives "14.5V"; 798 decodes as 24.0 V plus 0.1 V per step, so 25 gives
                // "26.5V". For any other ID the string keeps its previous value, so SOLRODOR_DeviceID
                // must be set before this.
                switch(SOLRODOR_DeviceID)
                {
                    case 796:
                        {
                            double VoltageValue = ((value * 0.1) + 12.0);
                            // ToString("0.0") rounds to one decimal, which hides floating-point
                            // noise such as 25 * 0.1 giving 2.5000000000000004. It uses the
                            // current culture, so some locales show a comma, as in "14,5V".
                            DataDump_String_Program4FloatVoltage = VoltageValue.ToString("0.0") + "V";
                        }
                        break;
                    case 798:
                        {
                            double VoltageValue = ((value * 0.1) + 24.0);
                            DataDump_String_Program4FloatVoltage = VoltageValue.ToString("0.0") + "V";
                        }
                        break;
                }
                // The raw value is stored and both notifications are raised even when the device
                // ID matched no case, so bindings re-read a string that may still describe an
                // earlier value.
                DataDump_Program4FloatVoltage_Internal = value;
                OnPropertyChanged("DataDump_Program4FloatVoltage");
                OnPropertyChanged("DataDump_String_Program4FloatVoltage");
            }
        }

        /// <summary>
        /// Raw step count for the program 4 exit current; unlike the float voltage, its scale does
        /// not depend on the device.
        /// </summary>
        public ushort DataDump_Program4ExitCurrent 
        { 
            get
            {
                return DataDump_Program4ExitCurrent_Internal;
            }
            set
            {
                // Each step is 0.5 A above a 1.0 A base: 0 gives "1.0A", 7 gives 1.0 + 3.5 =
                // "4.5A", and the ushort maximum 65535 gives "32768.5A".
                double CurrentValue = ((value * 0.5) + 1.0);
                DataDump_String_Program4ExitCurrent = CurrentValue.ToString("0.0") + "A";
                DataDump_Program4ExitCurrent_Internal = value;
                OnPropertyChanged("DataDump_Program4ExitCurrent");
                OnPropertyChanged("DataDump_String_Program4ExitCurrent");
            }
        }

        /// <summary>
        /// Backing values for the three bank source readings. The public wrappers below only store
        /// the value and raise PropertyChanged under the public name, which must match the property
        /// name exactly for bindings to update.
        /// </summary>
        private float Float_Bank1Source_Internal {get; set;}
        private float Float_Bank2Source_Internal {get; set;}
        private float Float_Bank3Source_Internal {get; set;}

        public float Float_Bank1Source
        {
            get
            {
                return Float_Bank1Source_Internal;
            }
            set
            {
                Float_Bank1Source_Internal = value;
                OnPropertyChanged("Float_Bank1Source");
            }
        }

        public float Float_Bank2Source
        {
            get
            {
                return Float_Bank2Source_Internal;
            }
            set
            {
                Float_Bank2Source_Internal = value;
                OnPropertyChanged("Float_Bank2Source");
            }
        }

        public float Float_Bank3Source
        {
            get
            {
                return Float_Bank3Source_Internal;
            }
            set
            {
                Float_Bank3Source_Internal = value;
                OnPropertyChanged("Float_Bank3Source");
            }
        }

        /// <summary>
        /// Maps a bank name code to its label. The outer switch on SOLRODOR_DeviceID has only a
        /// default branch, so every device uses the same table: 0 gives "Bank 1", 3 gives "Main",
        /// and 24 gives "Other". Any code above 24, including 0xFF, matches no case and returns the
        /// empty string the method starts with.
        /// </summary>
        public string GetBatteryNameString(ushort Value)
        {
            string returnString = "";
            switch (SOLRODOR_DeviceID)
            {
                default:
                    {
                        switch (Value)
                        {
                            case 0:
                                {
                                    returnString = "Bank 1";
                                }
                                break;
                            case 1:
                                {
                                    returnString = "Bank 2";
                                }
                                break;
                            case 2:
                                {
                                    returnString = "Bank 3";
                                }
                                break;
                            case 3:
                                {
                                    returnString = "Main";
                                }
                                break;
                            case 4:
                                {
                                    returnString = "Aux.";
                                }
                                break;
                            case 5:
                                {
                                    returnString = "Aux. 1";
                                }
                                break;
                            case 6:
                                {
                                    returnString = "Aux. 2";
                                }
                                break;
                            case 7:
                                {
                                    returnString = "Primary";
                                }
                                break;
                            case 8:
                                {
                                    returnString = "Secondary";
                                }
                                break;
                            case 9:
                                {
                                    returnString = "Start";
                                }
                                break;
                            case 10:
                                {
                                    returnString = "Service";
                                }
                                break;
                            case 11:
                                {
                                    returnString = "Accessory";
                                }
                                break;
                            case 12:
                                {
                                    returnString = "House";
                                }
                                break;
                            case 13:
                                {
                                    returnString = "Port";
                                }
                                break;
                            case 14:
                                {
                                    returnString = "Starboard";
                                }
                                break;
                            case 15:
                                {
                                    returnString = "Power";
                                }
                                break;
                            case 16:
                                {
                                    returnString = "Generator Start";
                                }
                                break;
                            case 17:
                                {
                                    returnString = "Bowthruster";
                                }
                                break;
                            case 18:
                                {
                                    returnString = "Radio";
                                }
                                break;
                            case 19:
                                {
                                    returnString = "Vehicle";
                                }
                                break;
                            case 20:
                                {
                                    returnString = "Trailer";
                                }
                                break;
                            case 21:
                                {
                                    returnString = "Drive";
                                }
                                break;
                            case 22:
                                {
                                    returnString = "Brake";
                                }
                                break;
                            case 23:
                                {
                                    returnString = "Solar";
                                }
                                break;
                            case 24:
                                {
                                    returnString = "Other";
                                }
                                break;
                        }
                    }
                    break;
            }
            return returnString;
        }

        /// <summary>
        /// Maps a battery type code to its label using one of two tables chosen by
        /// SOLRODOR_DeviceID; a code the chosen table lacks returns "Unknown" instead of an empty
        /// string.
        /// </summary>
        public string GetBatteryTypeString(ushort Value)
        {
            // Starting from "Unknown" lets both tables fall through to that label without needing
            // their own default case.
            string returnString = "Unknown";
            switch (SOLRODOR_DeviceID)
            {
                // These four device IDs use compact codes 0 to 3, so 3 reads "LiFePO4" here, while
                // the same 3 from any other device reads "Unknown".
                case 536:
                case 537:
                case 544:
                case 545:
                    {
                        switch(Value)
                        {
                            case 0:
                                {
                                    returnString = "AGM";
                                }
                                break;
                            case 1:
                                {
                                    returnString = "Gel";
                                }
                                break;
                            case 2:
                                {
                                    returnString = "Flooded";
                                }
                                break;
                            case 3:
                                {
                                    returnString = "LiFePO4";
                                }
                                break;

                        }
                    }
                    break;
                // All other device IDs use spaced codes, so 5000 gives "LiFePO4" and 5200 gives
                // "LiFeYPO4". An in-between value such as 2100 matches nothing and stays
                // "Unknown".
                default:
                    {
                        switch(Value)
                        {
                            case 1000:
                                {
                                    returnString = "SLI";
                                }
                                break;
                            case 2000:
                                {
                                    returnString = "Flooded";
                                }
                                break;
                            case 2200:
                                {
                                    returnString = "Lead Calcium";
                                }
                                break;
                            case 2400:
                                {
                                    returnString = "Lead Antimony";
                                }
                                break;
                            case 3000:
                                {
                                    returnString = "Gel";
                                }
                                break;
                            case 3200:
                                {
                                    returnString = "AGM";
                                }
                                break;
                            case 3400:
                                {
                                    returnString = "Spiral";
                                }
                                break;
                            case 5000:
                                {
                                    returnString = "LiFePO4";
                                }
                                break;
                            case 5200:
                                {
                                    returnString = "LiFeYPO4";
                                }
                                break;
                        }
                    }
                    break;
            }
            return returnString;
        }

        /// <summary>
        /// Returns all three banks to their starting state: every reading, alarm and charge-stage
        /// flag goes to 0, the bank is marked not enabled with zero capacity, and the name code
        /// goes back to 0xFF. Banks are reset in order 1, 2, 3 with the same list of members for
        /// each, so a member added to one bank must be added to the other two here as well.
        /// </summary>
        public void ClearBanks()
        {
            SOLRODOR_BB1Voltage = 0;
            SOLRODOR_BB1Current = 0;
            SOLRODOR_BB1Temp = 0;
            SOLRODOR_BB1Power = 0;
            SOLRODOR_BB1AmpHour = 0;
            SOLRODOR_BB1StateOfCharge = 0;
            SOLRODOR_BB1StateOfHealth = 0;
            SOLRODOR_BB1TimeRemaining = 0;

            // Alarm and charge-stage flags are cleared along with the readings, so no condition
            // from the previous data stays set.
            SOLRODOR_BB1HighTemperature = 0;
            SOLRODOR_BB1LowTemperature = 0;
            SOLRODOR_BB1HighDischargeCurrent = 0;
            SOLRODOR_BB1HighChargeCurrent = 0;
            SOLRODOR_BB1HighVoltage = 0;
            SOLRODOR_BB1LowVoltage = 0;
            SOLRODOR_BB1LowTimeRemaining = 0;
            SOLRODOR_BB1LowStateOfHealth = 0;
            SOLRODOR_BB1FullyDischarged = 0;
            SOLRODOR_BB1LowStateOfCharge = 0;
            SOLRODOR_BB1ChargeStageFlag0_49 = 0;
            SOLRODOR_BB1ChargeStageFlag50_79 = 0;
            SOLRODOR_BB1ChargeStageFlag80_99 = 0;
            SOLRODOR_BB1ChargeStageFlag100 = 0;

            // Enabled and capacity are zeroed like the readings, so a cleared bank reads as not
            // enabled until new data sets it.
            SOLRODOR_BB1Enabled = 0;
            SOLRODOR_BB1Capacity = 0;
            // The name goes to 0xFF rather than 0, since code 0 would label the bank "Bank 1" in
            // GetBatteryNameString.
            SOLRODOR_BB1Name = 0xFF;

            SOLRODOR_BB2Voltage = 0;
            SOLRODOR_BB2Current = 0;
            SOLRODOR_BB2Temp = 0;
            SOLRODOR_BB2Power = 0;
            SOLRODOR_BB2AmpHour = 0;
            SOLRODOR_BB2StateOfCharge = 0;
            SOLRODOR_BB2StateOfHealth = 0;
            SOLRODOR_BB2TimeRemaining = 0;
            SOLRODOR_BB2HighTemperature = 0;
            SOLRODOR_BB2LowTemperature = 0;
            SOLRODOR_BB2HighDischargeCurrent = 0;
            SOLRODOR_BB2HighChargeCurrent = 0;
            SOLRODOR_BB2HighVoltage = 0;
            SOLRODOR_BB2LowVoltage = 0;
            SOLRODOR_BB2LowTimeRemaining = 0;
            SOLRODOR_BB2LowStateOfHealth = 0;
            SOLRODOR_BB2FullyDischarged = 0;
            SOLRODOR_BB2LowStateOfCharge = 0;
            SOLRODOR_BB2ChargeStageFlag0_49 = 0;
            SOLRODOR_BB2ChargeStageFlag50_79 = 0;
            SOLRODOR_BB2ChargeStageFlag80_99 = 0;
            SOLRODOR_BB2ChargeStageFlag100 = 0;

            SOLRODOR_BB2Enabled = 0;
            SOLRODOR_BB2Capacity = 0;
            SOLRODOR_BB2Name = 0xFF;

            SOLRODOR_BB3Voltage = 0;
            SOLRODOR_BB3Current = 0;
            SOLRODOR_BB3Temp = 0;
            SOLRODOR_BB3Power = 0;
            SOLRODOR_BB3AmpHour = 0;
            SOLRODOR_BB3StateOfCharge = 0;
            SOLRODOR_BB3StateOfHealth = 0;
            SOLRODOR_BB3TimeRemaining = 0;
            SOLRODOR_BB3HighTemperature = 0;
            SOLRODOR_BB3LowTemperature = 0;
            SOLRODOR_BB3HighDischargeCurrent = 0;
            SOLRODOR_BB3HighChargeCurrent = 0;
            SOLRODOR_BB3HighVoltage = 0;
            SOLRODOR_BB3LowVoltage = 0;
            SOLRODOR_BB3LowTimeRemaining = 0;
            SOLRODOR_BB3LowStateOfHealth = 0;
            SOLRODOR_BB3FullyDischarged = 0;
            SOLRODOR_BB3LowStateOfCharge = 0;
            SOLRODOR_BB3ChargeStageFlag0_49 = 0;
            SOLRODOR_BB3ChargeStageFlag50_79 = 0;
            SOLRODOR_BB3ChargeStageFlag80_99 = 0;
            SOLRODOR_BB3ChargeStageFlag100 = 0;

            SOLRODOR_BB3Enabled = 0;
            SOLRODOR_BB3Capacity = 0;
            SOLRODOR_BB3Name = 0xFF;
        }

        /// <summary>
        /// Display names default to the labels GetBatteryNameString gives codes 0, 1 and 2. These
        /// are plain auto-properties, so assigning them raises no PropertyChanged, and a bound view
        /// shows a new name only when it re-reads the property.
        /// </summary>
        public string String_BB1Name { get; set; } = "Bank 1";
        public string String_BB2Name { get; set; } = "Bank 2";
        public string String_BB3Name { get; set; } = "Bank 3";
    }

    /// <summary>
    /// Base for the device class that supplies the PropertyChanged event; every setter in this file
    /// reports through OnPropertyChanged, passing the property name as a string.
    /// </summary>
    public class ELMEVEXDeviceUpdate : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        // Helper Method for PropertyChanged
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the event to a local first means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
