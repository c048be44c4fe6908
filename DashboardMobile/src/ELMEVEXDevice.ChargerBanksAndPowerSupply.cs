/*
 * Turns raw ushort settings from a device data dump into display texts for the chargers and the
 * power supply. It covers bank 1's float and temperature settings, every listed bank 2 and bank 3
 * setting, and the power-supply voltage, current and enable. Each setter picks a text, stores the
 * raw value in its _Internal backing member, then raises PropertyChanged for both the raw name and
 * the DataDump_String_ name. Voltage and current texts depend on SOLRODOR_DeviceID, so the ID must
 * be set before these values. Exit-current texts also read the same bank's max charge current,
 * which must therefore be assigned first. Further private raw stores close the class part.
 */
using Xamarin.Essentials;

namespace Dashboard_Mobile
{
    public partial class ELMEVEXDevice : ELMEVEXDeviceUpdate
    {
        /// <summary>
        /// Only raw 2 and 3 have a label, and 0 or 1 clear it like any other value. This setter
        /// reads no other property, so it can be assigned in any order relative to
        /// SOLRODOR_DeviceID or the other bank settings.
        /// </summary>
        public ushort DataDump_Bank1FloatEnable
        {
            // Returns the stored raw number, not the label; bindings that need the readable form
            // use the DataDump_String_ counterpart.
            get { return DataDump_Bank1FloatEnable_Internal; }
            set
            {
                switch (value)
                {
                    case 2: DataDump_String_Bank1FloatEnable = "No (2-Stage)"; break;
                    case 3: DataDump_String_Bank1FloatEnable = "Yes (3-Stage)"; break;

                    // The default branch writes an empty string, so an out-of-range value blanks
                    // the label instead of leaving the text from an earlier read on screen.
                    default: DataDump_String_Bank1FloatEnable = ""; break;
                }

                // The label is written before the raw value is stored and before either
                // notification, so a listener reacting to the raw-name change can already read the
                // matching text.
                DataDump_Bank1FloatEnable_Internal = value;
                // There is no comparison with the previous value: both notifications fire on every
                // assignment, even when the same number is written again.
                OnPropertyChanged("DataDump_Bank1FloatEnable");
                // The property name is passed as a literal string, so renaming the
                // DataDump_String_ member without updating this text would leave bound views
                // unrefreshed.
                OnPropertyChanged("DataDump_String_Bank1FloatEnable");
            }
        }

        /// <summary>
        /// Maps 0, 1 and 2 to Low, Normal and High; 3 or any larger value clears the label through
        /// the default branch. Like float enable, the result does not depend on the device ID.
        /// </summary>
        public ushort DataDump_Bank1TemperatureCompensation
        {
            get { return DataDump_Bank1TemperatureCompensation_Internal; }
            set
            {
                switch (value)
                {
                    case 0: DataDump_String_Bank1TemperatureCompensation = "Low"; break;
                    case 1: DataDump_String_Bank1TemperatureCompensation = "Normal"; break;
                    case 2: DataDump_String_Bank1TemperatureCompensation = "High"; break;

                    default: DataDump_String_Bank1TemperatureCompensation = ""; break;
                }

                DataDump_Bank1TemperatureCompensation_Internal = value;
                OnPropertyChanged("DataDump_Bank1TemperatureCompensation");
                OnPropertyChanged("DataDump_String_Bank1TemperatureCompensation");
            }
        }

        /// <summary>
        /// The label is a linear map of the raw step. For example, on 0x218 or 0x220, raw 5 gives 5
        /// × 0.1 + 13.9 = 14.4, shown as "14.4V". On 0x219 or 0x221, the same raw 5 gives 5 × 0.2 +
        /// 27.8 = 28.8, shown as "28.8V". The second pair of IDs uses exactly twice the step and
        /// offset.
        /// </summary>
        public ushort DataDump_Bank2ChargingVoltage
        {
            get { return DataDump_Bank2ChargingVoltage_Internal; }
            set
            {
                // dtmp is only a scratch value for the formatted text; the raw ushort, not dtmp,
                // is what gets stored.
                double dtmp;

                // Only the four device IDs listed here produce a text. For any other SOLRODOR_DeviceID,
                // including one not read yet, the previous text stays and only the raw value
                // changes. The ID must be known before the raw settings are assigned, because
                // changing SOLRODOR_DeviceID later does not rebuild texts already made.
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        dtmp = (double)value * 0.1 + 13.9;
                        // The "0.0" format rounds to one decimal, which hides binary noise: raw 3
                        // gives a product slightly above 0.3, yet 14.2 still prints as "14.2V".
                        // The decimal separator follows the current culture.
                        DataDump_String_Bank2ChargingVoltage = dtmp.ToString("0.0") + "V";
                        break;
                    case 0x219:
                    case 0x221:
                        // Example: raw 10 gives 10 × 0.2 + 27.8 = 29.8, shown as "29.8V"; raw 0
                        // gives the floor of "27.8V".
                        dtmp = (double)value * 0.2 + 27.8;
                        DataDump_String_Bank2ChargingVoltage = dtmp.ToString("0.0") + "V";
                        break;
                }

                DataDump_Bank2ChargingVoltage_Internal = value;
                OnPropertyChanged("DataDump_Bank2ChargingVoltage");
                OnPropertyChanged("DataDump_String_Bank2ChargingVoltage");
            }
        }

        /// <summary>
        /// Same device-ID rule and formula shape as charging voltage, with lower offsets. Raw 0
        /// gives "13.0V" on 0x218/0x220 and "26.0V" on 0x219/0x221. Raw 4 gives 13.4 and 26.8
        /// respectively.
        /// </summary>
        public ushort DataDump_Bank2FloatVoltage
        {
            get { return DataDump_Bank2FloatVoltage_Internal; }
            set
            {
                double dtmp;

                // Like the charging voltage switch, there is no default branch, so for an unlisted
                // ID the text from a previous assignment stays.
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        dtmp = (double)value * 0.1 + 13.0;
                        DataDump_String_Bank2FloatVoltage = dtmp.ToString("0.0") + "V";
                        break;
                    case 0x219:
                    case 0x221:
                        dtmp = (double)value * 0.2 + 26.0;
                        DataDump_String_Bank2FloatVoltage = dtmp.ToString("0.0") + "V";
                        break;
                }
                // Storing happens after the text so that both notifications below describe a
                // consistent pair.
                DataDump_Bank2FloatVoltage_Internal = value;
                OnPropertyChanged("DataDump_Bank2FloatVoltage");
                OnPropertyChanged("DataDump_String_Bank2FloatVoltage");
            }
        }

        /// <summary>
        /// Maps a max-current index of 0 to 3 to an amp label, with a separate table per device ID.
        /// The same index means different currents: index 1 is "10A" on 0x218, 0x219 and 0x221, but
        /// "20A" on 0x220. Index 0 is "5A" everywhere.
        /// </summary>
        public ushort DataDump_Bank2MaxChargeCurrent
        {
            get { return DataDump_Bank2MaxChargeCurrent_Internal; }
            set
            {
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:   //ELMEVEX
                        // The inner switches have no default, so an index above 3 leaves the
                        // previous label in place rather than clearing it, unlike the float-enable
                        // setters.
                        switch (value)
                        {
                            case 0: DataDump_String_Bank2MaxChargeCurrent = "5A"; break;
                            case 1: DataDump_String_Bank2MaxChargeCurrent = "10A"; break;
                            case 2: DataDump_String_Bank2MaxChargeCurrent = "20A"; break;
                            case 3: DataDump_String_Bank2MaxChargeCurrent = "40A"; break;
                        }
                        break;

                    case 0x220:   //DCuC
                        switch (value)
                        {
                            case 0: DataDump_String_Bank2MaxChargeCurrent = "5A"; break;
                            case 1: DataDump_String_Bank2MaxChargeCurrent = "20A"; break;
                            case 2: DataDump_String_Bank2MaxChargeCurrent = "40A"; break;
                            case 3: DataDump_String_Bank2MaxChargeCurrent = "60A"; break;
                        }
                        break;

                    case 0x219:   //ELMEVEX-M
                        switch (value)
                        {
                            case 0: DataDump_String_Bank2MaxChargeCurrent = "5A"; break;
                            case 1: DataDump_String_Bank2MaxChargeCurrent = "10A"; break;
                            case 2: DataDump_String_Bank2MaxChargeCurrent = "15A"; break;
                            case 3: DataDump_String_Bank2MaxChargeCurrent = "20A"; break;
                        }
                        break;

                    case 0x221:   //DCuC-M
                        switch (value)
                        {
                            case 0: DataDump_String_Bank2MaxChargeCurrent = "5A"; break;
                            case 1: DataDump_String_Bank2MaxChargeCurrent = "10A"; break;
                            case 2: DataDump_String_Bank2MaxChargeCurrent = "20A"; break;
                            case 3: DataDump_String_Bank2MaxChargeCurrent = "30A"; break;
                        }
                        break;
                }

                // Storing this raw index does not rebuild DataDump_String_Bank2ExitCurrent,
                // although the exit-current label depends on it. After changing the max current,
                // assign the exit current again to get a matching label.
                DataDump_Bank2MaxChargeCurrent_Internal = value;
                OnPropertyChanged("DataDump_Bank2MaxChargeCurrent");
                OnPropertyChanged("DataDump_String_Bank2MaxChargeCurrent");
            }
        }

        /// <summary>
        /// Exit current is a three-step choice (raw 0, 1 or 2) whose amps scale with the bank's max
        /// charge current index (0 to 3). For example, on 0x218 (ELMEVEX), max index 2 with raw 1 gives
        /// "2A", and max index 3 with raw 1 gives "4A". Raw 3 or above, a max index above 3, or an
        /// unlisted device ID leaves the text as it was. The raw value is still stored and both
        /// notifications still fire.
        /// </summary>
        public ushort DataDump_Bank2ExitCurrent
        {
            get { return DataDump_Bank2ExitCurrent_Internal; }
            set
            {
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:   //ELMEVEX
                        // Reads the stored raw max-current index at the moment of this call,
                        // through the getter, not its text.
                        switch (DataDump_Bank2MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    // In every table of this setter, raw 2 is twice raw 1. Raw 1
                                    // is twice raw 0, except in the index 0 rows, where the steps
                                    // are 0.3A, 0.5A and 1A.
                                    case 0: DataDump_String_Bank2ExitCurrent = "0.3A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "0.5A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                }
                                break;

                            case 1:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "0.5A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                }
                                break;

                            case 2:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "4A"; break;
                                }
                                break;

                            case 3:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "4A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "8A"; break;
                                }
                                break;
                        }
                        break;

                    case 0x220:  //DCuC
                        // On 0x220 the rows from index 1 upward double with each index (1/2/4,
                        // then 2/4/8), but index 3 gives 3/6/12 rather than 4/8/16.
                        switch (DataDump_Bank2MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "0.3A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "0.5A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                }
                                break;

                            case 1:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "4A"; break;
                                }
                                break;

                            case 2:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "4A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "8A"; break;
                                }
                                break;

                            case 3:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "3A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "6A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "12A"; break;
                                }
                                break;
                        }
                        break;


                    case 0x219:   //ELMEVEX-M
                        // On 0x219 the index 2 row (0.75A, 1.5A, 3A) is the only one with
                        // quarter-amp labels, and index 3 tops out at "4A".
                        switch (DataDump_Bank2MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "0.3A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "0.5A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                }
                                break;

                            case 1:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "0.5A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                }
                                break;

                            case 2:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "0.75A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "1.5A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "3A"; break;
                                }
                                break;

                            case 3:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "4A"; break;
                                }
                                break;
                        }
                        break;

                    case 0x221:   //DCuC-M
                        // On 0x221 the rows for indexes 0 to 2 equal those of 0x218; only index 3
                        // differs, giving 1.5/3/6 instead of 2/4/8.
                        switch (DataDump_Bank2MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "0.3A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "0.5A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                }
                                break;

                            case 1:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "0.5A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                }
                                break;

                            case 2:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "1A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "2A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "4A"; break;
                                }
                                break;

                            case 3:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank2ExitCurrent = "1.5A"; break;
                                    case 1: DataDump_String_Bank2ExitCurrent = "3A"; break;
                                    case 2: DataDump_String_Bank2ExitCurrent = "6A"; break;
                                }
                                break;
                        }
                        break;
                }

                // The raw exit step is stored whatever the branch outcome, so the getter can
                // return a value whose text was never built.
                DataDump_Bank2ExitCurrent_Internal = value;
                OnPropertyChanged("DataDump_Bank2ExitCurrent");
                OnPropertyChanged("DataDump_String_Bank2ExitCurrent");
            }
        }

        /// <summary>
        /// Restart thresholds use the same step sizes as charging voltage with offsets 12.5 and
        /// 25.0. Raw 10 gives 13.5 on 0x218/0x220 and 27.0 on 0x219/0x221, both shown with one
        /// decimal and a "V".
        /// </summary>
        public ushort DataDump_Bank2RestartVoltage
        {
            get { return DataDump_Bank2RestartVoltage_Internal; }
            set
            {
                double dtmp;

                // An unlisted or not yet read device ID skips both branches, keeping the old text
                // while the raw value below still changes.
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        dtmp = (double)value * 0.1 + 12.5;
                        DataDump_String_Bank2RestartVoltage = dtmp.ToString("0.0") + "V";
                        break;
                    case 0x219:
                    case 0x221:
                        dtmp = (double)value * 0.2 + 25.0;
                        DataDump_String_Bank2RestartVoltage = dtmp.ToString("0.0") + "V";
                        break;
                }
                DataDump_Bank2RestartVoltage_Internal = value;
                OnPropertyChanged("DataDump_Bank2RestartVoltage");
                OnPropertyChanged("DataDump_String_Bank2RestartVoltage");
            }
        }

        /// <summary>
        /// Same mapping as bank 1's float enable: 2 and 3 are labelled, and every other value
        /// blanks the text.
        /// </summary>
        public ushort DataDump_Bank2FloatEnable
        {
            get { return DataDump_Bank2FloatEnable_Internal; }
            set
            {
                switch (value)
                {
                    case 2: DataDump_String_Bank2FloatEnable = "No (2-Stage)"; break;
                    case 3: DataDump_String_Bank2FloatEnable = "Yes (3-Stage)"; break;

                    default: DataDump_String_Bank2FloatEnable = ""; break;
                }

                DataDump_Bank2FloatEnable_Internal = value;
                OnPropertyChanged("DataDump_Bank2FloatEnable");
                OnPropertyChanged("DataDump_String_Bank2FloatEnable");
            }
        }

        /// <summary>
        /// Same Low/Normal/High mapping as bank 1; values from 3 upward give an empty label.
        /// </summary>
        public ushort DataDump_Bank2TemperatureCompensation
        {
            get { return DataDump_Bank2TemperatureCompensation_Internal; }
            set
            {
                switch (value)
                {
                    case 0: DataDump_String_Bank2TemperatureCompensation = "Low"; break;
                    case 1: DataDump_String_Bank2TemperatureCompensation = "Normal"; break;
                    case 2: DataDump_String_Bank2TemperatureCompensation = "High"; break;

                    default: DataDump_String_Bank2TemperatureCompensation = ""; break;
                }

                DataDump_Bank2TemperatureCompensation_Internal = value;
                OnPropertyChanged("DataDump_Bank2TemperatureCompensation");
                OnPropertyChanged("DataDump_String_Bank2TemperatureCompensation");
            }
        }

        /// <summary>
        /// Uses bank 2's charging formula unchanged. The banks share only SOLRODOR_DeviceID, and
        /// each writes its own DataDump_String_Bank3 text and notifications.
        /// </summary>
        public ushort DataDump_Bank3ChargingVoltage
        {
            get { return DataDump_Bank3ChargingVoltage_Internal; }
            set
            {
                double dtmp;

                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        dtmp = (double)value * 0.1 + 13.9;
                        DataDump_String_Bank3ChargingVoltage = dtmp.ToString("0.0") + "V";
                        break;
                    case 0x219:
                    case 0x221:
                        dtmp = (double)value * 0.2 + 27.8;
                        DataDump_String_Bank3ChargingVoltage = dtmp.ToString("0.0") + "V";
                        break;
                }
                DataDump_Bank3ChargingVoltage_Internal = value;
                OnPropertyChanged("DataDump_Bank3ChargingVoltage");
                OnPropertyChanged("DataDump_String_Bank3ChargingVoltage");
            }
        }

        /// <summary>
        /// Bank 3 copy of the float-voltage map; for example, raw 7 on 0x219 gives 7 × 0.2 + 26.0 =
        /// 27.4, shown as "27.4V".
        /// </summary>
        public ushort DataDump_Bank3FloatVoltage
        {
            get { return DataDump_Bank3FloatVoltage_Internal; }
            set
            {
                double dtmp;

                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        dtmp = (double)value * 0.1 + 13.0;
                        DataDump_String_Bank3FloatVoltage = dtmp.ToString("0.0") + "V";
                        break;
                    case 0x219:
                    case 0x221:
                        dtmp = (double)value * 0.2 + 26.0;
                        DataDump_String_Bank3FloatVoltage = dtmp.ToString("0.0") + "V";
                        break;
                }
                DataDump_Bank3FloatVoltage_Internal = value;
                OnPropertyChanged("DataDump_Bank3FloatVoltage");
                OnPropertyChanged("DataDump_String_Bank3FloatVoltage");
            }
        }

        /// <summary>
        /// Same per-device amp tables as bank 2's max current. As there, an index above 3 leaves
        /// the text unchanged, and changing this value does not refresh bank 3's exit-current text.
        /// </summary>
        public ushort DataDump_Bank3MaxChargeCurrent
        {
            get { return DataDump_Bank3MaxChargeCurrent_Internal; }
            set
            {
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:   //ELMEVEX
                        switch (value)
                        {
                            case 0: DataDump_String_Bank3MaxChargeCurrent = "5A"; break;
                            case 1: DataDump_String_Bank3MaxChargeCurrent = "10A"; break;
                            case 2: DataDump_String_Bank3MaxChargeCurrent = "20A"; break;
                            case 3: DataDump_String_Bank3MaxChargeCurrent = "40A"; break;
                        }
                        break;

                    case 0x220:   //DCuC
                        switch (value)
                        {
                            case 0: DataDump_String_Bank3MaxChargeCurrent = "5A"; break;
                            case 1: DataDump_String_Bank3MaxChargeCurrent = "20A"; break;
                            case 2: DataDump_String_Bank3MaxChargeCurrent = "40A"; break;
                            case 3: DataDump_String_Bank3MaxChargeCurrent = "60A"; break;
                        }
                        break;

                    case 0x219:   //ELMEVEX-M
                        switch (value)
                        {
                            case 0: DataDump_String_Bank3MaxChargeCurrent = "5A"; break;
                            case 1: DataDump_String_Bank3MaxChargeCurrent = "10A"; break;
                            case 2: DataDump_String_Bank3MaxChargeCurrent = "15A"; break;
                            case 3: DataDump_String_Bank3MaxChargeCurrent = "20A"; break;
                        }
                        break;

                    case 0x221:   //DCuC-M
                        switch (value)
                        {
                            case 0: DataDump_String_Bank3MaxChargeCurrent = "5A"; break;
                            case 1: DataDump_String_Bank3MaxChargeCurrent = "10A"; break;
                            case 2: DataDump_String_Bank3MaxChargeCurrent = "20A"; break;
                            case 3: DataDump_String_Bank3MaxChargeCurrent = "30A"; break;
                        }
                        break;
                }
                DataDump_Bank3MaxChargeCurrent_Internal = value;
                OnPropertyChanged("DataDump_Bank3MaxChargeCurrent");
                OnPropertyChanged("DataDump_String_Bank3MaxChargeCurrent");
            }
        }

        /// <summary>
        /// Reads DataDump_Bank3MaxChargeCurrent, not bank 2's, so each bank's exit label follows
        /// its own max current. The tables themselves match bank 2's exit-current tables entry for
        /// entry.
        /// </summary>
        public ushort DataDump_Bank3ExitCurrent
        {
            get { return DataDump_Bank3ExitCurrent_Internal; }
            set
            {
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:   //ELMEVEX
                        // A max index of 4 or more matches no case, so the exit text keeps
                        // whatever it held before.
                        switch (DataDump_Bank3MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "0.3A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "0.5A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                }
                                break;

                            case 1:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "0.5A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                }
                                break;

                            case 2:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "4A"; break;
                                }
                                break;

                            case 3:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "4A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "8A"; break;
                                }
                                break;
                        }
                        break;

                    case 0x220:   //DCuC
                        switch (DataDump_Bank3MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "0.3A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "0.5A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                }
                                break;

                            case 1:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "4A"; break;
                                }
                                break;

                            case 2:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "4A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "8A"; break;
                                }
                                break;

                            case 3:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "3A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "6A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "12A"; break;
                                }
                                break;
                        }
                        break;


                    case 0x219:   //ELMEVEX-M
                        switch (DataDump_Bank3MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "0.3A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "0.5A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                }
                                break;

                            case 1:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "0.5A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                }
                                break;

                            case 2:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "0.75A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "1.5A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "3A"; break;
                                }
                                break;

                            case 3:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "4A"; break;
                                }
                                break;
                        }
                        break;

                    case 0x221:   //DCuC-M
                        switch (DataDump_Bank3MaxChargeCurrent)
                        {
                            case 0:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "0.3A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "0.5A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                }
                                break;

                            case 1:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "0.5A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                }
                                break;

                            case 2:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "1A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "2A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "4A"; break;
                                }
                                break;

                            case 3:
                                switch (value)
                                {
                                    case 0: DataDump_String_Bank3ExitCurrent = "1.5A"; break;
                                    case 1: DataDump_String_Bank3ExitCurrent = "3A"; break;
                                    case 2: DataDump_String_Bank3ExitCurrent = "6A"; break;
                                }
                                break;
                        }
                        break;
                }

                // As in bank 2, the raw value is kept and both notifications fire even when no
                // table entry matched.
                DataDump_Bank3ExitCurrent_Internal = value;
                OnPropertyChanged("DataDump_Bank3ExitCurrent");
                OnPropertyChanged("DataDump_String_Bank3ExitCurrent");
            }
        }

        /// <summary>
        /// Bank 3 restart threshold with the bank 2 formulas: raw 0 shows "12.5V" or "25.0V",
        /// depending on the device pair.
        /// </summary>
        public ushort DataDump_Bank3RestartVoltage
        {
            get { return DataDump_Bank3RestartVoltage_Internal; }
            set
            {
                double dtmp;

                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        dtmp = (double)value * 0.1 + 12.5;
                        DataDump_String_Bank3RestartVoltage = dtmp.ToString("0.0") + "V";
                        break;
                    case 0x219:
                    case 0x221:
                        dtmp = (double)value * 0.2 + 25.0;
                        DataDump_String_Bank3RestartVoltage = dtmp.ToString("0.0") + "V";
                        break;
                }
                DataDump_Bank3RestartVoltage_Internal = value;
                OnPropertyChanged("DataDump_Bank3RestartVoltage");
                OnPropertyChanged("DataDump_String_Bank3RestartVoltage");
            }
        }

        /// <summary>
        /// Float enable for bank 3; only 2 and 3 produce a label, and any other value clears it.
        /// </summary>
        public ushort DataDump_Bank3FloatEnable
        {
            get { return DataDump_Bank3FloatEnable_Internal; }
            set
            {
                switch (value)
                {
                    case 2: DataDump_String_Bank3FloatEnable = "No (2-Stage)"; break;
                    case 3: DataDump_String_Bank3FloatEnable = "Yes (3-Stage)"; break;

                    default: DataDump_String_Bank3FloatEnable = ""; break;
                }

                DataDump_Bank3FloatEnable_Internal = value;
                OnPropertyChanged("DataDump_Bank3FloatEnable");
                OnPropertyChanged("DataDump_String_Bank3FloatEnable");
            }
        }

        /// <summary>
        /// Temperature compensation for bank 3, mapped exactly as for banks 1 and 2.
        /// </summary>
        public ushort DataDump_Bank3TemperatureCompensation
        {
            get { return DataDump_Bank3TemperatureCompensation_Internal; }
            set
            {
                switch (value)
                {
                    case 0: DataDump_String_Bank3TemperatureCompensation = "Low"; break;
                    case 1: DataDump_String_Bank3TemperatureCompensation = "Normal"; break;
                    case 2: DataDump_String_Bank3TemperatureCompensation = "High"; break;

                    default: DataDump_String_Bank3TemperatureCompensation = ""; break;
                }

                DataDump_Bank3TemperatureCompensation_Internal = value;
                OnPropertyChanged("DataDump_Bank3TemperatureCompensation");
                OnPropertyChanged("DataDump_String_Bank3TemperatureCompensation");
            }
        }

        /// <summary>
        /// Power-supply voltage moves in whole-volt steps: 1 V on 0x218/0x220 and 2 V on
        /// 0x219/0x221. Raw 2 gives 12.5 or 25.0; raw 0 gives "10.5V" or "21.0V". The "0.0" format
        /// still prints one decimal even when the step is whole.
        /// </summary>
        public ushort DataDump_PowerSupplyVoltage
        {
            get { return DataDump_PowerSupplyVoltage_Internal; }
            set
            {
                double dtmp;

                // The same unlisted-ID behaviour applies: without a matching case the previous
                // text stays.
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        dtmp = (double)value * 1.0 + 10.5;
                        DataDump_String_PowerSupplyVoltage = dtmp.ToString("0.0") + "V";
                        break;
                    case 0x219:
                    case 0x221:
                        dtmp = (double)value * 2.0 + 21.0;
                        DataDump_String_PowerSupplyVoltage = dtmp.ToString("0.0") + "V";
                        break;
                }
                DataDump_PowerSupplyVoltage_Internal = value;
                OnPropertyChanged("DataDump_PowerSupplyVoltage");
                OnPropertyChanged("DataDump_String_PowerSupplyVoltage");
            }
        }

        /// <summary>
        /// Uses the same per-device index-to-amp tables as the banks' max charge current; for
        /// example, index 3 is "40A" on 0x218 and "30A" on 0x221. An index above 3 leaves the text
        /// unchanged.
        /// </summary>
        public ushort DataDump_PowerSupplyCurrent
        {
            get { return DataDump_PowerSupplyCurrent_Internal; }
            set
            {
                switch (SOLRODOR_DeviceID)
                {
                    case 0x218:   //ELMEVEX
                        switch (value)
                        {
                            case 0: DataDump_String_PowerSupplyCurrent = "5A"; break;
                            case 1: DataDump_String_PowerSupplyCurrent = "10A"; break;
                            case 2: DataDump_String_PowerSupplyCurrent = "20A"; break;
                            case 3: DataDump_String_PowerSupplyCurrent = "40A"; break;
                        }
                        break;

                    case 0x220:   //DCuC
                        switch (value)
                        {
                            case 0: DataDump_String_PowerSupplyCurrent = "5A"; break;
                            case 1: DataDump_String_PowerSupplyCurrent = "20A"; break;
                            case 2: DataDump_String_PowerSupplyCurrent = "40A"; break;
                            case 3: DataDump_String_PowerSupplyCurrent = "60A"; break;
                        }
                        break;

                    case 0x219:   //ELMEVEX-M
                        switch (value)
                        {
                            case 0: DataDump_String_PowerSupplyCurrent = "5A"; break;
                            case 1: DataDump_String_PowerSupplyCurrent = "10A"; break;
                            case 2: DataDump_String_PowerSupplyCurrent = "15A"; break;
                            case 3: DataDump_String_PowerSupplyCurrent = "20A"; break;
                        }
                        break;

                    case 0x221:   //DCuC-M
                        switch (value)
                        {
                            case 0: DataDump_String_PowerSupplyCurrent = "5A"; break;
                            case 1: DataDump_String_PowerSupplyCurrent = "10A"; break;
                            case 2: DataDump_String_PowerSupplyCurrent = "20A"; break;
                            case 3: DataDump_String_PowerSupplyCurrent = "30A"; break;
                        }
                        break;
                }
                DataDump_PowerSupplyCurrent_Internal = value;
                OnPropertyChanged("DataDump_PowerSupplyCurrent");
                OnPropertyChanged("DataDump_String_PowerSupplyCurrent");
            }
        }

        /// <summary>
        /// Maps 0 to Off and 1 to On. Any other value empties the label, and as with the other
        /// enum-like settings, the device ID is not consulted.
        /// </summary>
        public ushort DataDump_PowerSupplyEnable
        {
            get { return DataDump_PowerSupplyEnable_Internal; }
            set
            {
                switch (value)
                {
                    case 0: DataDump_String_PowerSupplyEnable = "Off"; break;
                    case 1: DataDump_String_PowerSupplyEnable = "On"; break;

                    default: DataDump_String_PowerSupplyEnable = ""; break;
                }

                DataDump_PowerSupplyEnable_Internal = value;
                OnPropertyChanged("DataDump_PowerSupplyEnable");
                OnPropertyChanged("DataDump_String_PowerSupplyEnable");
            }
        }

        /// <summary>
        /// A plain auto-property: it has no text counterpart, and assigning it raises no
        /// PropertyChanged, so a bound view will not refresh when it changes.
        /// </summary>
        public ushort DataDump_SystemRemoteSwitchPolarity { get; set; }

        /// <summary>
        /// Private auto-properties holding raw dump values; only members of ELMEVEXDevice can read
        /// or write them, and setting one raises no notification by itself.
        /// </summary>
        private ushort DataDump_BMSInputFunction_Internal { get; set; }

        /// <summary>
        /// Both delay values are held as raw ushort steps, with no unit conversion applied here.
        /// </summary>
        private ushort DataDump_BMSInputOnDelay_Internal { get; set; }
        private ushort DataDump_BMSInputOffDelay_Internal { get; set; }

        private ushort DataDump_StatusOutputFunction_Internal { get; set; }

        /// <summary>
        /// Output settings are held raw here, with no label built for them.
        /// </summary>
        private ushort DataDump_OutputID_Internal { get; set; }
        private ushort DataDump_OutputName_Internal { get; set; }
        private ushort DataDump_StartVoltage_Internal { get; set; }
        private ushort DataDump_StartDelay_Internal { get; set; }
        private ushort DataDump_StopVoltageSlow_Internal { get; set; }
        private ushort DataDump_StopDelaySlow_Internal { get; set; }
        private ushort DataDump_StopVoltageFast_Internal { get; set; }
        private ushort DataDump_StopDelayFast_Internal { get; set; }

        /// <summary>
        /// Charge program, max charge current and battery temperature are each held as a separate
        /// raw value, apart from the per-bank properties above.
        /// </summary>
        private ushort DataDump_ChargeProgram_Internal { get; set; }
        private ushort DataDump_MaxChargeCurrent_Internal { get; set; }
        private ushort DataDump_BatteryTemperature_Internal { get; set; }

        /// <summary>
        /// Program 1 settings are held as four separate raw values, one per field.
        /// </summary>
        private ushort DataDump_Program1BatteryType_Internal { get; set; }
        private ushort DataDump_Program1BulkAbsorptionVoltage_Internal { get; set; }
        private ushort DataDump_Program1FloatVoltage_Internal { get; set; }
        private ushort DataDump_Program1ExitCurrent_Internal { get; set; }

        /// <summary>
        /// Program 2 battery type is held as a raw value in the same way as program 1's.
        /// </summary>
        private ushort DataDump_Program2BatteryType_Internal { get; set; }
    }
}
