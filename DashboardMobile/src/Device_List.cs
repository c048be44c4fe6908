/*
 * Holds the data behind a bindable list of scanned devices. DeviceList is one row: setting
 * DeviceID derives an icon name and a type label, and setting RSSI derives a signal-bar image. Its
 * constructors also pick an indicator color from the connection state, using colors from the
 * application's resources. Setters that notify go through ListUpdate.OnPropertyChanged so bound
 * views refresh, while plain auto-properties such as ConnectState, AlarmOn and NAME change
 * silently. ListOfDevices wraps an ObservableCollection of these rows, and the collection reports
 * its own additions and removals.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Dashboard_Mobile
{
    //Base class for list of objects that needs custom updating
    public class ListUpdate : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; with no subscribers, the null check makes
        /// this do nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

    //Class that creates the List Item when a device is scanned of type DeviceID
    public class DeviceList : ListUpdate
    {
        /// <summary>
        /// Soltatec2 charger models by device ID, as Soltatec2PowerSupplyCurrentScreen switches on them.
        /// </summary>
        public enum Chargers : ushort
        {
            /// <summary>
            /// In decimal these are 536, 544, 537 and 545, the same IDs the DeviceID setter maps to
            /// the Soltatec2 icon.
            /// </summary>
            Model_NCx12200 = 0x0218,
            Model_NCx12400 = 0x0220,
            Model_NCx12200EU = 0x0219,
            Model_NCx12400EU = 0x0221
        }
        
        //Name of device when connected
        private string bluetoothName;
        public byte[] NAME { get; set; }

        //Connection State - 0 = disconnected, 1 = connecting, 2 = connected, 3 = connection lost
        public int ConnectState { get; set; }

        //Color of Indicator Dot
        private Xamarin.Forms.Color ConnectColor_Internal { get; set; }

        //Device ID
        private UInt32 DeviceID_Internal { get; set; }

        //Image of Device
        public string IMG_DeviceType { get; set; }

        //String - type of Device
        public string String_DeviceType { get; set; }

        //If Alarm is on or off
        public int AlarmOn { get; set; }
        private int RSSI_Internal { get; set; }

        //Image of RSSI
        public string IMG_RSSI { get; set; }

        public int RSSI {
            get { return RSSI_Internal; }
            // Thresholds are checked from weakest up. For example, -85 is not below -93 or -90 but
            // is below -82, so it gets signal_strength_2; any value of -75 or higher gets
            // signal_strength_4.
            set { if (value<-93) IMG_RSSI = "signal_strength_0";
                else if (value<-90) IMG_RSSI = "signal_strength_1";
                else if (value<-82) IMG_RSSI = "signal_strength_2";
                else if (value<-75) IMG_RSSI = "signal_strength_3";
                else IMG_RSSI = "signal_strength_4";
                RSSI_Internal = value;
                // IMG_RSSI is notified here because its own auto-property setter raises nothing.
                OnPropertyChanged("RSSI");
                OnPropertyChanged("IMG_RSSI");
            }
        }
        public string BluetoothName
        {
            get { return bluetoothName; }
            set { bluetoothName = value;
                OnPropertyChanged("BluetoothName");
            }
        }

        //Actual device name, same format as BluetoothName
        private string deviceName;
        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }

        public Xamarin.Forms.Color ConnectColor { get { return ConnectColor_Internal; }
            set { ConnectColor_Internal = value;
                OnPropertyChanged("ConnectColor");
            }
        }

        /// <summary>
        /// Setting the ID also derives IMG_DeviceType and String_DeviceType through two switches;
        /// any ID not listed gets the unknown icon and label.
        /// </summary>
        public UInt32 DeviceID { get { return DeviceID_Internal; }
        set {
                DeviceID_Internal = value;
                // 536, 537, 544 and 545 share the Soltatec2 icon, 796 and 798 share another icon,
                // and 2596 has its own.
                switch (value) {
                    case 536:
                    case 537:
                    case 544:
                    case 545:
                        IMG_DeviceType = "Soltatec2Icon";
                        break;
                    case 796:
                    case 798:
                        IMG_DeviceType = "SoltatecDCIcon";
                        break;
                    case 2596:
                        IMG_DeviceType = "ExpertModularIcon";
                        break;
                    default:
                        IMG_DeviceType = "UnknownDeviceIcon";
                        break;
                }
                    
                // Labels are grouped differently from icons: all six charger IDs read "Battery
                // Charger".
                switch (value)
                {
                    case 536:
                    case 537:
                    case 544:
                    case 545:
                    case 796:
                    case 798:
                        String_DeviceType = "Battery Charger";
                        break;
                    case 2596:
                        String_DeviceType = "Battery Monitor";
                        break;
                    default:
                        String_DeviceType = "Unknown Device";
                        break;
                }
                // The derived properties are notified explicitly because their setters raise no
                // change events.
                OnPropertyChanged("DeviceID");
                OnPropertyChanged("IMG_DeviceType");
                OnPropertyChanged("String_DeviceType");
            } }

        /// <summary>
        /// Builds a row without a signal reading, so RSSI stays 0 and IMG_RSSI stays unset until
        /// RSSI is assigned. Needs Application.Current, with the four color keys in its resources.
        /// </summary>
        public DeviceList(string bluetoothname, string devicename, byte[] name, Int32 state, UInt32 id)
        {
            BluetoothName = bluetoothname;
            DeviceName = devicename;
            NAME = name;
            ConnectState = state;
            DeviceID = id;
            AlarmOn = 0;
            // State 0 and any unlisted value use PrimaryLightColor, 1 uses orange, 2 green and 3
            // red.
            switch (ConnectState)
            {
                case 0:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PrimaryLightColor"];
                    break;
                case 1:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["IndicatorOrangeColor"];
                    break;
                case 2:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["IndicatorGreenColor"];
                    break;
                case 3:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["IndicatorRedColor"];
                    // State 3 keeps the red color but stores ConnectState as 2, the same value
                    // used for connected.
                    ConnectState = 2;
                    break;
                default:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PrimaryLightColor"];
                    break;

            }
        }
        /// <summary>
        /// Same as the constructor above, but it also sets RSSI, which picks the signal image
        /// before the color is chosen.
        /// </summary>
        public DeviceList (string bluetoothname, string devicename, byte[] name, Int32 state, UInt32 id, Int32 rssival)
        {
            BluetoothName = bluetoothname;
            DeviceName = devicename;
            NAME = name;
            ConnectState = state;
            DeviceID = id;
            AlarmOn = 0;
            RSSI = rssival;
            switch (ConnectState)
            {
                case 0:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PrimaryLightColor"];
                    break;
                case 1:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["IndicatorOrangeColor"];
                    break;
                case 2:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["IndicatorGreenColor"];
                    break;
                case 3:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["IndicatorRedColor"];
                    ConnectState = 2;
                    break;
                default:
                    ConnectColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["PrimaryLightColor"];
                    break;

            }
        }
    }

    //The scanned device as detected in the SoltatecScreen/SingleDevice
    //Just a class wrapper for the ObservableCollection so we can update it if we ever need to

    public class ListOfDevices : ListUpdate
    {
        private ObservableCollection<DeviceList>  items;

        /// <summary>
        /// Replacing the whole collection raises "Items" so bindings re-read it; changes inside the
        /// collection are reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<DeviceList> Items
        {
            get { return items; }
            set { items = value; OnPropertyChanged("Items"); }
        }

        public ListOfDevices()
        {
            // Starts empty so that Items is not null after construction.
            Items = new ObservableCollection<DeviceList>();
        }
    }
}
