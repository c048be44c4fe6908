/*
 * Holds one device's readings and settings in three layers: raw integers and byte flags, scaled
 * float values, and display strings. The wrapping properties store into a private _Internal field
 * and pass their own name to OnPropertyChanged, together with the name of each string they derive.
 * Plain auto-properties raise nothing when written, so their changes are announced only through
 * the setters that fill them. Derived text is computed once, when a value is set, from whatever
 * shared state is stored at that moment: the temperature setters read UseCelsius, and the DC input
 * status reads the stored high-voltage flag. UseCelsius and SOLRODOR_DCI1HighVoltage must
 * therefore be written before the values that depend on them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Dashboard_Mobile
{
	public partial class ELMEVEXDevice : ELMEVEXDeviceUpdate
	{
		public byte SOLRODOR_BrandID { get; set; }
		
		public ushort SOLRODOR_DeviceID { get; set; }
		
		public uint SOLRODOR_Identity { get; set; }
		
		public Byte[] SOLRODOR_NAMERawBytes { get; set; }
		
		/// <summary>
		/// Backing store for SOLRODOR_SerialNumber. Assigning it directly skips the
		/// OnPropertyChanged call in that property's setter.
		/// </summary>
		private UInt32 SOLRODOR_SerialNumber_Internal { get; set; }
		
    	
		public DeviceList SelectedDevice { get; set; }

		private String SOLRODOR_DeviceName_Internal { get; set; }
	
		private UInt16 SOLRODOR_FirmwareVersion_Internal { get; set; }
	
		/// <summary>
		/// Backing store for SOLRODOR_HardwareVersion. Writing it directly leaves
		/// String_HardwareVersion holding the old dotted text.
		/// </summary>
		private UInt16 SOLRODOR_HardwareVersion_Internal { get; set; }
	
		public UInt16 SOLRODOR_BootloaderVersion { get; set; }
	
		/// <summary>
		/// Backing store for SOLRODOR_AuxiliaryVersion. Writing it directly leaves
		/// String_AuxiliaryVersion holding the old dotted text.
		/// </summary>
		private UInt16 SOLRODOR_AuxiliaryVersion_Internal { get; set; }
	
		/// <summary>
		/// Backing store for SOLRODOR_OperatingMode. String_OperatingMode is derived only in that
		/// property's setter, so a direct write here leaves the text out of step with the code.
		/// </summary>
		private byte SOLRODOR_OperatingMode_Internal { get; set; }
	
		public byte SOLRODOR_InstallerLock { get; set; }
	
		public UInt16 SOLRODOR_BB1Voltage { get; set; }
	
		public UInt32 SOLRODOR_BB1Current { get; set; }
	
		public byte SOLRODOR_BB1Temp { get; set; }
	
		public UInt32 SOLRODOR_BB1Power { get; set; }
	
		public UInt32 SOLRODOR_BB1AmpHour { get; set; }
	
		public UInt16 SOLRODOR_BB1StateOfHealth { get; set; }
	
		public UInt16 SOLRODOR_BB1StateOfCharge { get; set; }
	
		public UInt16 SOLRODOR_BB1TimeRemaining { get; set; }
	
		public UInt16 SOLRODOR_BB1Type { get; set; }
	
		public UInt16 SOLRODOR_BB1Capacity { get; set; }
	
		private byte SOLRODOR_BB1ChargeStage_Internal { get; set; }
	
		public UInt16 SOLRODOR_BB2Voltage { get; set; }
	
		public UInt32 SOLRODOR_BB2Current { get; set; }
	
		public byte SOLRODOR_BB2Temp { get; set; }
	
		public UInt32 SOLRODOR_BB2Power { get; set; }
	
		public UInt32 SOLRODOR_BB2AmpHour { get; set; }
	
		public UInt16 SOLRODOR_BB2StateOfHealth { get; set; }
	
		public UInt16 SOLRODOR_BB2StateOfCharge { get; set; }
	
		public UInt16 SOLRODOR_BB2TimeRemaining { get; set; }
	
		public UInt16 SOLRODOR_BB2Type { get; set; }
	
		public UInt16 SOLRODOR_BB2Capacity { get; set; }
	
		private byte SOLRODOR_BB2ChargeStage_Internal { get; set; }
	
		public UInt16 SOLRODOR_BB3Voltage { get; set; }
	
		public UInt32 SOLRODOR_BB3Current { get; set; }
	
		public byte SOLRODOR_BB3Temp { get; set; }
	
		public UInt32 SOLRODOR_BB3Power { get; set; }
	
		public UInt32 SOLRODOR_BB3AmpHour { get; set; }
	
		public UInt16 SOLRODOR_BB3StateOfHealth { get; set; }
	
		public UInt16 SOLRODOR_BB3StateOfCharge { get; set; }
	
		public UInt16 SOLRODOR_BB3TimeRemaining { get; set; }
	
		public UInt16 SOLRODOR_BB3Type { get; set; }
	
		public UInt16 SOLRODOR_BB3Capacity { get; set; }
	
		private byte SOLRODOR_BB3ChargeStage_Internal { get; set; }
	
		public UInt16 SOLRODOR_DCI1Voltage { get; set; }
	
		public UInt32 SOLRODOR_DCI1Current { get; set; }
	
		public byte SOLRODOR_DCI1Name { get; set; }
	
		public byte SOLRODOR_BB1HighTemperature { get; set; }
	
		public byte SOLRODOR_BB1LowTemperature { get; set; }
	
		public byte SOLRODOR_BB1HighDischargeCurrent { get; set; }
	
		public byte SOLRODOR_BB1HighChargeCurrent { get; set; }
	
		public byte SOLRODOR_BB1HighVoltage { get; set; }
	
		public byte SOLRODOR_BB1LowVoltage { get; set; }
	
		private byte SOLRODOR_BB1ChargingStatus_Internal { get; set; }
	
		public byte SOLRODOR_BB1LowTimeRemaining { get; set; }
	
		public byte SOLRODOR_BB1LowStateOfHealth { get; set; }
	
		public byte SOLRODOR_BB1FullyDischarged { get; set; }
	
		public byte SOLRODOR_BB1LowStateOfCharge { get; set; }
	
		public byte SOLRODOR_BB1Enabled { get; set; }
	
		public byte SOLRODOR_BB1ChargeStageFlag0_49 { get; set; }
	
		public byte SOLRODOR_BB1ChargeStageFlag50_79 { get; set; }
	
		public byte SOLRODOR_BB1ChargeStageFlag80_99 { get; set; }
	
		public byte SOLRODOR_BB1ChargeStageFlag100 { get; set; }
	
		public byte SOLRODOR_BB2HighTemperature { get; set; }
	
		public byte SOLRODOR_BB2LowTemperature { get; set; }
	
		public byte SOLRODOR_BB2HighDischargeCurrent { get; set; }
	
		public byte SOLRODOR_BB2HighChargeCurrent { get; set; }
	
		public byte SOLRODOR_BB2HighVoltage { get; set; }
	
		public byte SOLRODOR_BB2LowVoltage { get; set; }
	
		private byte SOLRODOR_BB2ChargingStatus_Internal { get; set; }
	
		public byte SOLRODOR_BB2LowTimeRemaining { get; set; }
	
		public byte SOLRODOR_BB2LowStateOfHealth { get; set; }
	
		public byte SOLRODOR_BB2FullyDischarged { get; set; }
	
		public byte SOLRODOR_BB2LowStateOfCharge { get; set; }
	
		public byte SOLRODOR_BB2Enabled { get; set; }
	
		public byte SOLRODOR_BB2ChargeStageFlag0_49 { get; set; }
	
		public byte SOLRODOR_BB2ChargeStageFlag50_79 { get; set; }
	
		public byte SOLRODOR_BB2ChargeStageFlag80_99 { get; set; }
	
		public byte SOLRODOR_BB2ChargeStageFlag100 { get; set; }
	
		public byte SOLRODOR_BB3HighTemperature { get; set; }
	
		public byte SOLRODOR_BB3LowTemperature { get; set; }
	
		public byte SOLRODOR_BB3HighDischargeCurrent { get; set; }
	
		public byte SOLRODOR_BB3HighChargeCurrent { get; set; }
	
		public byte SOLRODOR_BB3HighVoltage { get; set; }
	
		public byte SOLRODOR_BB3LowVoltage { get; set; }
	
		private byte SOLRODOR_BB3ChargingStatus_Internal { get; set; }
	
		public byte SOLRODOR_BB3LowTimeRemaining { get; set; }
	
		public byte SOLRODOR_BB3LowStateOfHealth { get; set; }
	
		public byte SOLRODOR_BB3FullyDischarged { get; set; }
	
		public byte SOLRODOR_BB3LowStateOfCharge { get; set; }
	
		public byte SOLRODOR_BB3Enabled { get; set; }
	
		public byte SOLRODOR_BB3ChargeStageFlag0_49 { get; set; }
	
		public byte SOLRODOR_BB3ChargeStageFlag50_79 { get; set; }
	
		public byte SOLRODOR_BB3ChargeStageFlag80_99 { get; set; }
	
		public byte SOLRODOR_BB3ChargeStageFlag100 { get; set; }
	
		/// <summary>
		/// Backing store for the high flag. The SOLRODOR_DCI1LowVoltage setter reads it when it
		/// works out String_DCInputStatus.
		/// </summary>
		private byte SOLRODOR_DCI1HighVoltage_Internal { get; set; }
	
		/// <summary>
		/// Backing store for the low flag. The SOLRODOR_DCI1LowVoltage setter writes it first and
		/// then compares it with the stored high flag.
		/// </summary>
		private byte SOLRODOR_DCI1LowVoltage_Internal { get; set; }
	
		public byte SOLRODOR_DCI1Enabled { get; set; }
	
		/// <summary>
		/// These private float stores back the Float_ properties below. Some setters change the
		/// value before keeping it: Float_BB1Current rounds it, and the state-of-charge setters
		/// replace the listed values. So a getter can return something other than what was
		/// assigned.
		/// </summary>
		private float Float_BB1Voltage_Internal { get; set; }
	
		private float Float_BB1Current_Internal { get; set; }
	
		private float Float_BB1Temp_Internal { get; set; }
	
		private float Float_BB1Power_Internal { get; set; }
	
		private float Float_BB1AmpHour_Internal { get; set; }
	
		private float Float_BB1StateOfHealth_Internal { get; set; }
	
		private float Float_BB1StateOfCharge_Internal { get; set; }
	
		private float Float_BB1Capacity_Internal { get; set; }
	
		private float Float_BB2Voltage_Internal { get; set; }
	
		private float Float_BB2Current_Internal { get; set; }
	
		private float Float_BB2Temp_Internal { get; set; }
	
		private float Float_BB2Power_Internal { get; set; }
	
		private float Float_BB2AmpHour_Internal { get; set; }
	
		private float Float_BB2StateOfHealth_Internal { get; set; }
	
		private float Float_BB2StateOfCharge_Internal { get; set; }
	
		private float Float_BB2Capacity_Internal { get; set; }
	
		private float Float_BB3Voltage_Internal { get; set; }
	
		private float Float_BB3Current_Internal { get; set; }
	
		private float Float_BB3Temp_Internal { get; set; }
	
		private float Float_BB3Power_Internal { get; set; }
	
		private float Float_BB3AmpHour_Internal { get; set; }
	
		private float Float_BB3StateOfHealth_Internal { get; set; }
	
		private float Float_BB3StateOfCharge_Internal { get; set; }
	
		private float Float_BB3Capacity_Internal { get; set; }
	
		private float Float_DCI1Voltage_Internal { get; set; }
	
		private float Float_DCI1Current_Internal { get; set; }
	
		private float DataDump_Float_BB1PeukertExponent_Internal { get; set; }



		public int CurrentState { get; set; }
		public int UseDeprecatedCommands { get; set; }
		public int PreviousMode { get; set; }
		
		public int OnState { get; set; }

		public uint ReceivedDataFrameMask { get; set; }
		public uint SendDataFrameMask { get; set; }

		public int ShowDataDump { get; set; }
		
		public int SetupChanged { get; set; }
	
		public int DumpWriteCompleted { get; set; }
		
		public int ResetCompleted { get; set; }
		
		public int PinUpdateCompleted { get; set; }

		public int NameChangeCompleted { get; set; }

		public int OperatingModeChangeCompleted { get; set; }
		
		public List<byte> RawDataDump { get; set; }

		public int TimeOutCounter { get; set; }
		public int ReceivedAck { get; set; }
		public ushort ReceivedDataSize { get; set; }
		public ushort DataAddressOffset { get; set; }

		/// <summary>
		/// Read by the three temperature setters: 1 selects Celsius text and any other value
		/// selects Fahrenheit. It is consulted only when a temperature is set, so changing it does
		/// not rewrite the existing temperature strings until the next reading arrives.
		/// </summary>
		public int UseCelsius { get; set; }

		/// <summary>
		/// Backing store for Bool_InstallerLock. The lock menu text and its color follow it only
		/// when it is written through the property.
		/// </summary>
		private bool Bool_InstallerLock_Internal { get; set; }

		private bool Bool_NightModeOn_Internal { get; set; }

		private bool Bool_MultipleBanksEnabled_Internal { get; set; }

		/// <summary>
		/// Plain auto-property written by the Bool_InstallerLock setter. Its change is announced
		/// from there, not from here.
		/// </summary>
		public Color Color_LockedText { get; set; }
		
		private Color Color_GreyedOut_Internal { get; set; }



		/// <summary>
		/// Written by the Float_BB1Current setter. This one holds the magnitude-dependent text,
		/// while String_BB1CurrentCharger holds the value as passed with one decimal.
		/// </summary>
		public string String_BB1CurrentModular { get; set; }
		public string String_BB1CurrentCharger { get; set; }
		/// <summary>
		/// Written by the Float_BB1AmpHour setter. The BB2 and BB3 amp-hour setters build no
		/// matching text.
		/// </summary>
		public string String_BB1AmpHours { get; set; }
		/// <summary>
		/// Written by the Float_BB1StateOfCharge setter: either a whole-number percentage or "--".
		/// </summary>
		public string String_BB1StateOfCharge { get; set; }
		/// <summary>
		/// Each temperature text is filled by the matching Float_BBnTemp setter, in the unit chosen
		/// by UseCelsius at that moment, followed by the degree sign.
		/// </summary>
		public string String_BB1Temp { get; set; }
		public string String_BB2Temp { get; set; }
		public string String_BB3Temp { get; set; }
		public string String_BB1ChargingStatus { get; set; }
		public string String_BB2ChargingStatus { get; set; }
		public string String_BB3ChargingStatus { get; set; }
		public string String_BB1ChargeStage { get; set; }
		public string String_BB2ChargeStage { get; set; }
		public string String_BB3ChargeStage { get; set; }
		
		/// <summary>
		/// Backing stores for the String_BBnTimeRemaining properties, which notify on every write.
		/// </summary>
		private string String_BB1TimeRemaining_Internal { get; set; }
		private string String_BB2TimeRemaining_Internal { get; set; }
		private string String_BB3TimeRemaining_Internal { get; set; }
		
		/// <summary>
		/// Filled by the version setters below with dotted text. Assigning these directly does not
		/// change the numeric versions.
		/// </summary>
		public string String_FirmwareVersion { get; set; }
		public string String_HardwareVersion { get; set; }
		public string String_AuxiliaryVersion { get; set; }
		public string String_Alarm1 { get; set; }
		public string String_Alarm2 { get; set; }
		public string String_Alarm3 { get; set; }
		public string String_Alarm4 { get; set; }
		public string String_CycleCount { get; set; }
		public string String_SynchronizationCount { get; set; }
		public string String_Alarm1Count { get; set; }
		public string String_Alarm2Count { get; set; }
		public string String_Alarm3Count { get; set; }
		public string String_Alarm4Count { get; set; }
		public string String_AppVersion { get; set; }
		/// <summary>
		/// Set by the SOLRODOR_DCI1LowVoltage setter to "OK", "Out of Range" or "Unknown".
		/// </summary>
		public string String_DCInputStatus { get; set; }
		
		public string DataDump_String_BB1Type { get; set; }
		public string DataDump_String_BB1Capacity { get; set; }
		public string DataDump_String_BB1NominalDischargeRate { get; set; }
		public string DataDump_String_BB1NominalTemperature { get; set; }
		public string DataDump_String_BB1AverageTemperature { get; set; }
		public string DataDump_String_BB1Name { get; set; }
		public string DataDump_String_BB2InputFunction { get; set; }
		public string DataDump_String_BB2Type { get; set; }
		public string DataDump_String_BB2Name { get; set; }
		public string DataDump_String_BB3InputFunction { get; set; }
		public string DataDump_String_BB3Type { get; set; }
		public string DataDump_String_BB3Name { get; set; }
		
		public string DataDump_String_MaintenanceCountEnabled { get; set; }
		public string DataDump_String_MaintenaceInterval { get; set; }
		
		public string DataDump_String_Alarm1Type { get; set; }
		public string DataDump_String_Alarm1OnValue { get; set; }  
		public string DataDump_String_Alarm1OffValue { get; set; } 
		public string DataDump_String_Alarm1OnDelay { get; set; }
		public string DataDump_String_Alarm1OffDelay { get; set; }
		public string DataDump_String_Alarm1Warning { get; set; }
		public string DataDump_String_Alarm1Contact { get; set; }
		
		public string DataDump_String_Alarm2Type { get; set; }
		public string DataDump_String_Alarm2OnValue { get; set; } 
		public string DataDump_String_Alarm2OffValue { get; set; } 
		public string DataDump_String_Alarm2OnDelay { get; set; }
		public string DataDump_String_Alarm2OffDelay { get; set; }
		public string DataDump_String_Alarm2Warning { get; set; }
		public string DataDump_String_Alarm2Contact { get; set; }
		
		public string DataDump_String_Alarm3Type { get; set; }
		public string DataDump_String_Alarm3OnValue { get; set; } 
		public string DataDump_String_Alarm3OffValue { get; set; } 
		public string DataDump_String_Alarm3OnDelay { get; set; }
		public string DataDump_String_Alarm3OffDelay { get; set; }
		public string DataDump_String_Alarm3Warning { get; set; }
		public string DataDump_String_Alarm3Contact { get; set; }
		
		public string DataDump_String_Alarm4Type { get; set; }
		public string DataDump_String_Alarm4OnValue { get; set; } 
		public string DataDump_String_Alarm4OffValue { get; set; } 
		public string DataDump_String_Alarm4OnDelay { get; set; }
		public string DataDump_String_Alarm4OffDelay { get; set; }
		public string DataDump_String_Alarm4Warning { get; set; }
		public string DataDump_String_Alarm4Contact { get; set; }
		
		public string DataDump_String_ShowVoltage { get; set; }
		public string DataDump_String_ShowCurrent { get; set; }
		public string DataDump_String_ShowPower { get; set; }
		public string DataDump_String_ShowAmpHours { get; set; }
		public string DataDump_String_ShowTimeRemaining { get; set; }
		public string DataDump_String_ShowTemperature { get; set; }
	
		public string DataDump_String_ShowBank2Voltage { get; set; }
		public string DataDump_String_ShowBank3Voltage { get; set; }
		public string DataDump_String_AutoHideParameter { get; set; }
		public string DataDump_String_BacklightTimer { get; set; }
		public string DataDump_String_BacklightAutoOn { get; set; }
		public string DataDump_String_AlarmContactPolarity { get; set; }
		public string DataDump_String_TemperatureUnits { get; set; }
		public string DataDump_String_AutoSyncMode { get; set; }
		public string DataDump_String_AutoSyncVoltage { get; set; }
		public string DataDump_String_AutoSyncCurrent {get; set; }
		public string DataDump_String_AutoSyncTime { get; set; }
		
		public string DataDump_String_Bank1SeriesCellCount { get; set; }
		public string DataDump_String_Bank2SeriesCellCount { get; set; }
		public string DataDump_String_Bank3SeriesCellCount { get; set; }

		/// <summary>
		/// Set by the Bool_InstallerLock setter to the action the menu offers next: unlock while
		/// locked, lock while unlocked.
		/// </summary>
		public string String_LockMenu { get; set; }

		/// <summary>
		/// Set by the SOLRODOR_OperatingMode setter from the mode code. Codes that are not listed
		/// there give an empty string.
		/// </summary>
		public string String_OperatingMode { get; set; }

		/// <summary>
		/// The numeric value and its dotted text are kept in step only through this setter. Writing
		/// SOLRODOR_FirmwareVersion_Internal directly leaves String_FirmwareVersion stale.
		/// </summary>
		public UInt16 SOLRODOR_FirmwareVersion {
			get { return SOLRODOR_FirmwareVersion_Internal; }
			set { SOLRODOR_FirmwareVersion_Internal = value;
				  // The "000" format pads to at least three digits, so the length is never below
				  // three and Substring(0, Length - 2) always gets at least one character. The
				  // largest UInt16, 65535, becomes "655.3.5".
				  String firmwareVersion = value.ToString("000");
				  // The raw number is split into major, minor and patch by its last two digits:
				  // 123 becomes "1.2.3" and 1234 becomes "12.3.4". Values below 100 are padded
				  // with leading zeros to three digits, so 45 becomes "0.4.5" and 5 becomes
				  // "0.0.5".
				  String firmwareVersionFormated = firmwareVersion.Substring(0, firmwareVersion.Length - 2) + "."
					                     			            + firmwareVersion.Substring(firmwareVersion.Length - 2, 1) + "."
					                     			            + firmwareVersion.Substring(firmwareVersion.Length - 1);
				  String_FirmwareVersion = firmwareVersionFormated;
				  // Both the number and its text are announced, because String_FirmwareVersion is
				  // a plain auto-property that raises nothing itself.
				  OnPropertyChanged("SOLRODOR_FirmwareVersion");
				  OnPropertyChanged("String_FirmwareVersion");
				}
		}
		
		public UInt16 SOLRODOR_HardwareVersion { get { return SOLRODOR_HardwareVersion_Internal; }
											set { SOLRODOR_HardwareVersion_Internal = value;
											      // Formats with "000" for the same reason as the
											      // firmware setter: it keeps Length - 2 at one or
											      // more.
											      String hardwareVersion = value.ToString("000");
											      // Same digit split as the firmware version: 205
											      // becomes "2.0.5". A value below 100 is padded with
											      // leading zeros the same way.
											      String hardwareVersionFormated = hardwareVersion.Substring(0, hardwareVersion.Length - 2) + "."
												                                               + hardwareVersion.Substring(hardwareVersion.Length - 2, 1) + "."
												                                               + hardwareVersion.Substring(hardwareVersion.Length - 1);
											      // String_HardwareVersion raises nothing itself, so
											      // its change is announced right after the number's.
											      String_HardwareVersion = hardwareVersionFormated;
											      OnPropertyChanged("SOLRODOR_HardwareVersion");
											      OnPropertyChanged("String_HardwareVersion");
												}
		}
		public UInt16 SOLRODOR_AuxiliaryVersion { get { return SOLRODOR_AuxiliaryVersion_Internal; }
											set { SOLRODOR_AuxiliaryVersion_Internal = value;
											      String auxiliaryVersion = value.ToString("000");
											      // Same digit split as the firmware version: 310
											      // becomes "3.1.0". A value below 100 is padded with
											      // leading zeros the same way.
											      String auxiliaryVersionFormated = auxiliaryVersion.Substring(0, auxiliaryVersion.Length - 2) + "."
												                                               + auxiliaryVersion.Substring(auxiliaryVersion.Length - 2, 1) + "."
												                                               + auxiliaryVersion.Substring(auxiliaryVersion.Length - 1);
											      // String_AuxiliaryVersion is likewise a plain
											      // auto-property, so it is announced here alongside
											      // the number.
											      String_AuxiliaryVersion = auxiliaryVersionFormated;
											      OnPropertyChanged("SOLRODOR_AuxiliaryVersion");
											      OnPropertyChanged("String_AuxiliaryVersion");
												}
		}

		public bool Bool_InstallerLock { get { return Bool_InstallerLock_Internal; }
											set { Bool_InstallerLock_Internal = value;
											      // When locked, the menu offers unlocking and the
											      // text color is set from the hex value. When
											      // unlocked, the menu offers locking and the text is
											      // white.
											      if(value == true) { String_LockMenu = "Unlock Setup & Reset Menu";
										             				  Color_LockedText = Xamarin.Forms.Color.FromHex("ADADAD");
											      				     }
											      else {  String_LockMenu = "Lock Setup & Reset Menu";
								                          			  Color_LockedText = Xamarin.Forms.Color.White;
												     }
											      // All three names are announced because
											      // String_LockMenu and Color_LockedText are plain
											      // auto-properties that change only through this
											      // setter.
											      OnPropertyChanged("Bool_InstallerLock");
											      OnPropertyChanged("String_LockMenu");
											      OnPropertyChanged("Color_LockedText");
										        }
		}
		
		/// <summary>
		/// Color_GreyedOut, Bool_NightModeOn and Bool_MultipleBanksEnabled only store and notify;
		/// nothing here derives other state from them.
		/// </summary>
		public Color Color_GreyedOut { get { return Color_GreyedOut_Internal; }
									   set {  Color_GreyedOut_Internal = value;
									          OnPropertyChanged("Color_GreyedOut");
									       }
		}

		public bool Bool_NightModeOn { get { return Bool_NightModeOn_Internal; }
									   set { Bool_NightModeOn_Internal = value;
									         OnPropertyChanged("Bool_NightModeOn");
									       }
		}
		
		public bool Bool_MultipleBanksEnabled { get { return Bool_MultipleBanksEnabled_Internal; }
									   			set { Bool_MultipleBanksEnabled_Internal = value;
									         		  OnPropertyChanged("Bool_MultipleBanksEnabled");
									       			}
		}

		public byte SOLRODOR_OperatingMode { get { return SOLRODOR_OperatingMode_Internal; }
											set { SOLRODOR_OperatingMode_Internal = value;
											      // Each listed code maps to a fixed text, for example
											      // 0 gives "Standby", 10 gives "On" and 127 gives
											      // "Device in error". A code between the listed ones,
											      // such as 4 or 12, falls through to the empty
											      // string.
											      if(value == 0){ String_OperatingMode = "Standby"; }
											      else if(value == 1){ String_OperatingMode = "Device Booting"; }
											      else if(value == 2){ String_OperatingMode = "Device waiting for slave(s)"; }
											      else if(value == 3){ String_OperatingMode = "Device waiting for master"; }
											      else if(value == 10){ String_OperatingMode = "On"; }
											      else if(value == 11){ String_OperatingMode = "Night Mode"; }
											      else if(value == 127){ String_OperatingMode = "Device in error"; }
											      else { String_OperatingMode = ""; }
											      // Both notifications come after String_OperatingMode
											      // is assigned, so a listener on either name reads
											      // the new text.
											      OnPropertyChanged("String_OperatingMode");
											      OnPropertyChanged("SOLRODOR_OperatingMode");
												}
		}
		
		public UInt32 SOLRODOR_SerialNumber {
			get { return SOLRODOR_SerialNumber_Internal; }
			// Only stores and notifies; no text form of the serial number is kept.
			set { SOLRODOR_SerialNumber_Internal = value;
				   OnPropertyChanged("SOLRODOR_SerialNumber");
				}
		}
		

		/// <summary>
		/// Voltages are stored as given, with no rounding and no text form.
		/// </summary>
		public float Float_BB1Voltage { get { return Float_BB1Voltage_Internal; }
								set { Float_BB1Voltage_Internal = value;
							 		  OnPropertyChanged("Float_BB1Voltage");
							    }
		}

		public float Float_BB1Current { get { return Float_BB1Current_Internal; }
								set {  //Top Number in the Modular View
         							   // String_BB1CurrentCharger always shows one decimal of the
         							   // value as passed, before any rounding: 45.67 gives "45.7"
         							   // and 123.6 gives "123.6".
         							   String_BB1CurrentCharger = value.ToString("0.0");
									   //Amp Meter View and Logging
        							   if(value < 10) //Show two decimals
					                   {
										   Float_BB1Current_Internal = value;
                            			   String_BB1CurrentModular = Float_BB1Current_Internal.ToString("0.00");
					                   }
					                   else if(value < 100) //Only one decimal
					                   {
                                           // Math.Round uses its default midpoint rule, which
                                           // rounds halves to the even digit. The rounded value
                                           // replaces the stored one, so the getter no longer
                                           // returns the input.
                                           Float_BB1Current_Internal = (float)Math.Round((double)value, 1);
                            			   String_BB1CurrentModular = Float_BB1Current_Internal.ToString("0.0");
					                   }
					                   else //No Decimal
					                   {
						                       // Whole-number rounding follows the same default
						                       // rule: 100.5 is stored as 100 and 101.5 as 102.
						                       Float_BB1Current_Internal = (float)Math.Round((double)value);
        						           String_BB1CurrentModular = Float_BB1Current_Internal.ToString("0");
					                   }
							 		       // Three names are announced because both current texts
							 		       // are plain auto-properties set only here.
							 		       OnPropertyChanged("Float_BB1Current");
									       OnPropertyChanged("String_BB1CurrentModular");
									       OnPropertyChanged("String_BB1CurrentCharger");
							        }
		}

		public float Float_BB1Temp { get { return Float_BB1Temp_Internal; }
								set { Float_BB1Temp_Internal = value;
									// Celsius text keeps one decimal, so 21.46 gives "21.5"
									// followed by character 176, the degree sign. Any UseCelsius
									// value other than 1 converts through
									// UnitConverters.CelsiusToFahrenheit and prints the double
									// with default formatting, so the number of decimals follows
									// the converted value.
									if(UseCelsius == 1){ String_BB1Temp = value.ToString("0.0") + (char)176 + "C"; }
									else {  double tempValue = UnitConverters.CelsiusToFahrenheit(value); 
                                            String_BB1Temp = tempValue.ToString() + (char)176 + "F"; }
									OnPropertyChanged("Float_BB1Temp");
									OnPropertyChanged("String_BB1Temp");
									}
		}

		public float Float_BB1Power { get { return Float_BB1Power_Internal; }
								set { Float_BB1Power_Internal = value;
										OnPropertyChanged("Float_BB1Power");
									}
		}

		public float Float_BB1AmpHour { get { return Float_BB1AmpHour_Internal; }
								// Values below 100 keep one decimal and larger ones keep none:
								// 12.34 gives "12.3" and 150.6 gives "151". Negative values always
								// take the first branch.
								set { if(value < 100)
										{ String_BB1AmpHours = value.ToString("0.0"); }
									  else
										{ String_BB1AmpHours = value.ToString("0"); }
									  // The value is stored unrounded; only the text is shortened.
									  Float_BB1AmpHour_Internal = value;
									  OnPropertyChanged("Float_BB1AmpHour");
									  OnPropertyChanged("String_BB1AmpHours");
									}
		}

		public float Float_BB1StateOfHealth { get { return Float_BB1StateOfHealth_Internal; }
								set { Float_BB1StateOfHealth_Internal = value;
										OnPropertyChanged("Float_BB1StateOfHealth");
									}
		}
		
		public float Float_BB1StateOfCharge { get { return Float_BB1StateOfCharge_Internal; }
											// Only exact float matches count, so 655.34 is not
											// caught and shows "655". After a match the getter
											// returns 100 while the text reads "--". Any other
											// value, such as 87.6, is stored as given and shows
											// "88".
											set { if(value == 655.33f || value == 655.35f ) //So, it shows 100% (ends up showing -- instead of 100%)
												  {
													  Float_BB1StateOfCharge_Internal = 100f;
												      String_BB1StateOfCharge = "--";
												  }
												  else
												  {
													  Float_BB1StateOfCharge_Internal = value;
												      String_BB1StateOfCharge = value.ToString("0");
												  }
												  OnPropertyChanged("Float_BB1StateOfCharge");
												  OnPropertyChanged("String_BB1StateOfCharge");
												}
		}
		
		/// <summary>
		/// The time-remaining text is taken as already formatted. Nothing here derives it from
		/// SOLRODOR_BB1TimeRemaining.
		/// </summary>
		public string String_BB1TimeRemaining { get { return String_BB1TimeRemaining_Internal; }
											set { String_BB1TimeRemaining_Internal = value;
											      OnPropertyChanged("String_BB1TimeRemaining");
											    }
		}
		
		/// <summary>
		/// Capacity, like power and state of health, is a plain notifying store for each bank.
		/// </summary>
		public float Float_BB1Capacity { get { return Float_BB1Capacity_Internal; }
											set { Float_BB1Capacity_Internal = value;
											      OnPropertyChanged("Float_BB1Capacity");
											    }
		}


		public float Float_BB2Voltage { get { return Float_BB2Voltage_Internal; }
								set { Float_BB2Voltage_Internal = value;
							 		  OnPropertyChanged("Float_BB2Voltage");
							    }
		}

		/// <summary>
		/// Unlike the BB1 current and amp-hour setters, the BB2 and BB3 setters store and notify
		/// without rounding or building text.
		/// </summary>
		public float Float_BB2Current { get { return Float_BB2Current_Internal; }
								set { Float_BB2Current_Internal = value;
							 		  OnPropertyChanged("Float_BB2Current");
							    }
		}

		public float Float_BB2Temp { get { return Float_BB2Temp_Internal; }
								set { Float_BB2Temp_Internal = value;
									// BB2 and BB3 Celsius text uses default float formatting
									// rather than BB1's fixed one decimal, so 21.46 shows as
									// "21.46" with the degree sign.
									if(UseCelsius == 1){ String_BB2Temp = value.ToString() + (char)176 + "C"; }
									else {  double tempValue = UnitConverters.CelsiusToFahrenheit(value); 
                                            String_BB2Temp = tempValue.ToString() + (char)176 + "F"; }
									OnPropertyChanged("Float_BB2Temp");
									OnPropertyChanged("String_BB2Temp");
									}
		}

		public float Float_BB2Power { get { return Float_BB2Power_Internal; }
								set { Float_BB2Power_Internal = value;
										OnPropertyChanged("Float_BB2Power");
									}
		}

		public float Float_BB2AmpHour { get { return Float_BB2AmpHour_Internal; }
								set { Float_BB2AmpHour_Internal = value;
										OnPropertyChanged("Float_BB2AmpHour");
									}
		}

		public float Float_BB2StateOfHealth { get { return Float_BB2StateOfHealth_Internal; }
								set { Float_BB2StateOfHealth_Internal = value;
										OnPropertyChanged("Float_BB2StateOfHealth");
									}
		}
		
		public float Float_BB2StateOfCharge { get { return Float_BB2StateOfCharge_Internal; }
											// Only 655.35 is treated specially here: it is stored
											// as -1 and no text is built. 655.33, which BB1 maps
											// to 100, passes through unchanged.
											set { if(value == 655.35f)
												  {
													  Float_BB2StateOfCharge_Internal = -1;
												  }
												  else
												  {
													  Float_BB2StateOfCharge_Internal = value;
												  }
												  OnPropertyChanged("Float_BB2StateOfCharge");
												}
		}
		
		/// <summary>
		/// Stored as given, like String_BB1TimeRemaining.
		/// </summary>
		public string String_BB2TimeRemaining { get { return String_BB2TimeRemaining_Internal; }
											set { String_BB2TimeRemaining_Internal = value;
											      OnPropertyChanged("String_BB2TimeRemaining");
											    }
		}
		
		public float Float_BB2Capacity { get { return Float_BB2Capacity_Internal; }
											set { Float_BB2Capacity_Internal = value;
											      OnPropertyChanged("Float_BB2Capacity");
											    }
		}


		public float Float_BB3Voltage { get { return Float_BB3Voltage_Internal; }
								set { Float_BB3Voltage_Internal = value;
							 		  OnPropertyChanged("Float_BB3Voltage");
							    }
		}

		public float Float_BB3Current { get { return Float_BB3Current_Internal; }
								set { Float_BB3Current_Internal = value;
							 		  OnPropertyChanged("Float_BB3Current");
							    }
		}

		public float Float_BB3Temp { get { return Float_BB3Temp_Internal; }
								set { Float_BB3Temp_Internal = value;
									if(UseCelsius == 1){ String_BB3Temp = value.ToString() + (char)176 + "C"; }
									else {  double tempValue = UnitConverters.CelsiusToFahrenheit(value); 
                                            String_BB3Temp = tempValue.ToString() + (char)176 + "F"; }
									OnPropertyChanged("Float_BB3Temp");
									OnPropertyChanged("String_BB3Temp");
									}
		}

		public float Float_BB3Power { get { return Float_BB3Power_Internal; }
								set { Float_BB3Power_Internal = value;
										OnPropertyChanged("Float_BB3Power");
									}
		}

		public float Float_BB3AmpHour { get { return Float_BB3AmpHour_Internal; }
								set { Float_BB3AmpHour_Internal = value;
										OnPropertyChanged("Float_BB3AmpHour");
									}
		}

		public float Float_BB3StateOfHealth { get { return Float_BB3StateOfHealth_Internal; }
								set { Float_BB3StateOfHealth_Internal = value;
										OnPropertyChanged("Float_BB3StateOfHealth");
									}
		}
		
		public float Float_BB3StateOfCharge { get { return Float_BB3StateOfCharge_Internal; }
											// Same rule as BB2: 655.35 becomes -1 and any other
											// value is kept.
											set { if(value == 655.35f)
												  {
													  Float_BB3StateOfCharge_Internal = -1;
												  }
												  else
												  {
													  Float_BB3StateOfCharge_Internal = value;
												  }
												  OnPropertyChanged("Float_BB3StateOfCharge");
												}
		}
		
		public string String_BB3TimeRemaining { get { return String_BB3TimeRemaining_Internal; }
											set { String_BB3TimeRemaining_Internal = value;
											      OnPropertyChanged("String_BB3TimeRemaining");
											    }
		}
		
		public float Float_BB3Capacity { get { return Float_BB3Capacity_Internal; }
											set { Float_BB3Capacity_Internal = value;
											      OnPropertyChanged("Float_BB3Capacity");
											    }
		}
		

		/// <summary>
		/// DC input voltage and current are stored and announced with no derived text. The input
		/// status comes from the byte flags below instead.
		/// </summary>
		public float Float_DCI1Voltage { get { return Float_DCI1Voltage_Internal; }
										set { Float_DCI1Voltage_Internal = value;
											  OnPropertyChanged("Float_DCI1Voltage");
										    }
		}
		
		public float Float_DCI1Current { get { return Float_DCI1Current_Internal; }
										set { Float_DCI1Current_Internal = value;
											  OnPropertyChanged("Float_DCI1Current");
										    }
		}

		
		
		public byte SOLRODOR_DCI1HighVoltage { get { return SOLRODOR_DCI1HighVoltage_Internal; }
									set { SOLRODOR_DCI1HighVoltage_Internal = value;
										  OnPropertyChanged("SOLRODOR_DCI1HighVoltage");
										}
		}
		
		public byte SOLRODOR_DCI1LowVoltage { get { return SOLRODOR_DCI1LowVoltage_Internal; }
									set { SOLRODOR_DCI1LowVoltage_Internal = value;
										  // DC input status is worked out only here, from this new
										  // low flag and whatever high flag is already stored. The
										  // high flag must be set before this one, or the status
										  // reflects the previous high value. Setting
										  // SOLRODOR_DCI1HighVoltage alone never updates the status.
										  // Any flag value other than 0 or 1, with neither flag
										  // equal to 1, gives "Unknown".
										  if(SOLRODOR_DCI1LowVoltage_Internal == 0 && SOLRODOR_DCI1HighVoltage_Internal == 0 ){ String_DCInputStatus = "OK"; }
										  else if(SOLRODOR_DCI1LowVoltage_Internal == 1 || SOLRODOR_DCI1HighVoltage_Internal == 1 ){ String_DCInputStatus = "Out of Range"; }
										  else { String_DCInputStatus = "Unknown"; }
										  // Examples: high 0 and low 0 give "OK"; high 1 and low 0
										  // give "Out of Range"; high 2 and low 0 give "Unknown";
										  // high 2 and low 1 give "Out of Range". The status text
										  // is announced before the low flag.
										  OnPropertyChanged("String_DCInputStatus");
										  OnPropertyChanged("SOLRODOR_DCI1LowVoltage");
										}
		}

	}
}
