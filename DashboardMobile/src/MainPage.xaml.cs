/*
 * Shows the saved device list and connects to a tapped device over Bluetooth, then opens the
 * screen that matches the device. The list is read from an XML history file in local app data, and
 * the same XDocument and item collection go to the decoder's background loop. A tap drives a state
 * machine on the item's ConnectState: it connects through the platform Bluetooth service, waits
 * for the decoder to report a device ID, then waits for that model's required PGNs before pushing
 * its screen. The one AppQuickLinkDecoder instance is shared with every pushed page, and
 * alarm-list events recolour the selected device's indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace Dashboard_Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Resolved through DependencyService in the constructor; it is stored here but not used
        /// elsewhere in this page.
        /// </summary>
        private INotificationManager notificationManager;
        /// <summary>
        /// In-memory copy of the history file; the delete handler edits it and saves it back to
        /// path, so it must stay the same document that was loaded.
        /// </summary>
        private XDocument XMLFile;
        /// <summary>
        /// Re-entry guard for the tap handler: 1 while a connect attempt is in progress, 0
        /// otherwise. Further taps return at once until it is reset.
        /// </summary>
        private int IsConnecting;
        /// <summary>
        /// Device from the most recent tap; the alarm handlers and the Appearing handler colour
        /// only this item.
        /// </summary>
        DeviceList SelectedDevice;
        ListOfDevices MainPageDeviceList = new ListOfDevices();
        /// <summary>
        /// XML file holding a ListOfDevices root with one DeviceList element per saved device.
        /// </summary>
        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "history");
        /// <summary>
        /// Given to the decoder as HomeScreenAlarmList, so alarms the decoder adds or removes raise
        /// the events handled below.
        /// </summary>
        AlarmList ListOfAlarms = new AlarmList();

        /// <summary>
        /// Shared with the background decoder task and every device screen this page pushes, so
        /// they all see the same device state.
        /// </summary>
        QuickLinkEncoderDecoder AppQuickLinkDecoder = new QuickLinkEncoderDecoder();
        
        List<uint> ExpertModularList = new List<uint>() { 
            126976, 126978, // Pgn60928, Pgn60930 - Address claim, product information
            127000, 127001, 127002, 127008, 127010, 127012, 127018, 127020, 127022, 127028 //Pgn 61440 , Pgn61441, Pgn61442, Pgn61448, Pgn61450, Pgn61452, Pgn61458, Pgn61460, Pgn61462, Pgn61468 //Battery
            };

        List<uint> Soltatec2List = new List<uint>() { 
            126976, 126978, 126990, 126994, // Pgn60928, Pgn60930, Pgn60942, Pgn60946 - Address claim, product information
            127000, 127006, 127008, 127010, 127016, 127018, 127020, 127026, 127028 //Pgn 61440, Pgn61446, Pgn61448, Pgn61450, Pgn61456, Pgn61458, Pgn61460, Pgn61466, Pgn61468 //Battery
            };

        List<uint> SoltatecDCList = new List<uint>() {
            126976, 126978, 126990, 126994, // Pgn60928, Pgn60930, Pgn60942, Pgn60946 - Address claim, product information
            127100, 127104 //Pgn61696, Pgn61700
            };

        /// <summary>
        /// Copied into the decoder's indicateOrNotify field in the constructor.
        /// </summary>
        int IndicateOrNotify = 1;
        public MainPage()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            notificationManager = DependencyService.Get<INotificationManager>();

            AppQuickLinkDecoder.indicateOrNotify = IndicateOrNotify;
            AppQuickLinkDecoder.UsedDevice.UseCelsius = 1;
            AppQuickLinkDecoder.UsedDevice.String_AppVersion = VersionTracking.CurrentVersion;

            AppQuickLinkDecoder.HomeScreenAlarmList = ListOfAlarms;

            this.Appearing += MainPage_Appearing;
            
            ListOfAlarms.OnAlarmAddedToList += ListOfAlarms_OnAlarmAddedToList;
            ListOfAlarms.OnAlarmRemovedFromList += ListOfAlarms_OnAlarmRemovedFromList;

            // A fresh install has no history file, so an empty root is written before the load is
            // tried.
            if (!File.Exists(path))
            {
                Generate_XML(path);
            }
            // If the file exists but cannot be parsed, it is deleted and replaced with an empty
            // list, and all saved devices are lost. Exceptions from LoadDeviceListFromXML below
            // are outside this try and leave the constructor.
            try
            {
                XMLFile = XDocument.Load(path);
            }
            catch (Exception)
            {
                System.IO.File.Delete(path);
                Generate_XML(path);
                XMLFile = XDocument.Load(path);
            }
            LoadDeviceListFromXML(XMLFile, MainPageDeviceList.Items);
            UIDeviceList.ItemsSource = MainPageDeviceList.Items;

            // The decoder loop runs off the UI thread for the life of the page and receives the
            // same collection the ListView shows.
            Task.Run(() =>
            {
                AppQuickLinkDecoder.MainDecoderCode(MainPageDeviceList.Items,XMLFile);
            });
        }

        /// <summary>
        /// Runs each time the page returns to view, for example after a device screen is popped, so
        /// the indicator shows alarms raised while that screen was open.
        /// </summary>
        private void MainPage_Appearing(object sender, EventArgs e)
        {
            if ((SelectedDevice != null) && (AppQuickLinkDecoder.HomeScreenAlarmList.Items.Count) > 0 && (SelectedDevice.ConnectState != 0))
            {
                SelectedDevice.ConnectColor = (Color)Application.Current.Resources["IndicatorRedColor"];
                SelectedDevice.AlarmOn = 1;
            }

         
            // Scrolls to the first item whose BluetoothName matches the last tapped device,
            // without animation.
            if (AppQuickLinkDecoder.selectedDeviceString != "")
            {
                foreach (DeviceList item in MainPageDeviceList.Items)
                {
                    if (item.BluetoothName == AppQuickLinkDecoder.selectedDeviceString)
                    {
                        UIDeviceList.ScrollTo(item, position: ScrollToPosition.Center, animate: false);
                        break;
                    }

                }
            }

        }

        /// <summary>
        /// Turns the selected device red once the alarm list is not empty. A device with
        /// ConnectState 0 is left unchanged.
        /// </summary>
        private void ListOfAlarms_OnAlarmAddedToList(SOLRODORAlarm obj)
        {
            if ((SelectedDevice != null) && (AppQuickLinkDecoder.HomeScreenAlarmList.Items.Count) > 0 && (SelectedDevice.ConnectState != 0))
            {
                SelectedDevice.ConnectColor = (Color)Application.Current.Resources["IndicatorRedColor"];
                SelectedDevice.AlarmOn = 1;
            }

        }
        /// <summary>
        /// Turns the indicator green and clears AlarmOn only after the last alarm is removed. While
        /// any alarm remains, the device stays red.
        /// </summary>
        private void ListOfAlarms_OnAlarmRemovedFromList(int obj)
        {
            if ((SelectedDevice != null) && (AppQuickLinkDecoder.HomeScreenAlarmList.Items.Count == 0) && (SelectedDevice.ConnectState != 0))
            {
                SelectedDevice.ConnectColor = (Color)Application.Current.Resources["IndicatorGreenColor"];
                SelectedDevice.AlarmOn = 0;
            }
                
        }

        /// <summary>
        /// Each DeviceList element must have BluetoothName, DeviceName, NAME (hex text) and
        /// DeviceID children. A missing child makes .Value throw NullReferenceException, and
        /// non-numeric DeviceID text makes uint.Parse throw. Every entry starts with connect state
        /// 0.
        /// </summary>
        void LoadDeviceListFromXML(XDocument XML, ObservableCollection<DeviceList> List)
        {
            foreach (XElement Device in XML.Descendants("DeviceList"))
            {
                string It_BluetoothName = Device.Element("BluetoothName").Value;
                string It_DeviceName = Device.Element("DeviceName").Value;
                byte[] It_Name = StringToByteArrayFastest(Device.Element("NAME").Value);
                uint It_DeviceID = uint.Parse(Device.Element("DeviceID").Value);
                List.Add(new DeviceList(It_BluetoothName, It_DeviceName, It_Name, 0, It_DeviceID));
            }

        }


        /// <summary>
        /// Clearing the selection stops the row staying highlighted. Connection is handled by the
        /// Tapped handler on the row's Grid.
        /// </summary>
        void DeviceList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // De-elect the list
            var Listview = (ListView)sender;
            Listview.SelectedItem = null;
        }



        /// <summary>
        /// The sender must be a row Grid whose BindingContext is a DeviceList. IsConnecting is set
        /// before the first await, so taps made during the permission dialogs and the polling loops
        /// are ignored.
        /// </summary>
        private async void DeviceList_ItemTapped(object sender, EventArgs e)
        {
            Grid TappedGrid = sender as Grid;
            if (IsConnecting == 1) return;
            SelectedDevice = TappedGrid.BindingContext as DeviceList;
            AppQuickLinkDecoder.selectedDeviceString = SelectedDevice.BluetoothName;

            int Timeout = 0, TimeoutOccured = 0;

            IsConnecting = 1;
                        
            MainPageWaitWheel.IsEnabled = true;
            MainPageWaitWheel.IsRunning = true;
            DeviceAddPageButton.IsEnabled = false;

            uint ConnectStatus = 0;

            //If this device is connected, show the device info
            switch (SelectedDevice.ConnectState)
            {
                // Only one device is connected at a time: the current link is dropped and every
                // other item is reset before the new one is marked connecting (orange, state 1).
                case 0: // was disconnected

                    DependencyService.Get<IBluetoothInterface>().DisconnectBluetooth();

                    foreach (DeviceList item in MainPageDeviceList.Items)
                    {
                        if (item.ConnectState!=0)
                        {
                            item.ConnectState = 0;
                            item.ConnectColor = (Color)Application.Current.Resources["PrimaryLightColor"];
                        }
                    }

                    SelectedDevice.ConnectColor = (Color)Application.Current.Resources["IndicatorOrangeColor"];
                    SelectedDevice.ConnectState = 1;

                    // Decoder state, alarms and banks are cleared so values from the previous
                    // device don't appear under the new one.
                    AppQuickLinkDecoder.ResetDecoder();

                    AppQuickLinkDecoder.HomeScreenAlarmList.Items.Clear();

                    AppQuickLinkDecoder.UsedDevice.ClearBanks();

                    // A status of 1 or 2 shows the explanation first and then calls
                    // SetBluetoothPermission. Any other status goes straight on to connecting.
                    ConnectStatus = DependencyService.Get<IBluetoothInterface>().RequestBluetoothPermission(0);
                    if (ConnectStatus == 1)
                    {
                        await DisplayAlert("Location Permission", "Location permission is needed to scan for Bluetooth LE devices.", "I understand");
                        DependencyService.Get<IBluetoothInterface>().SetBluetoothPermission();
                    }
                    else if (ConnectStatus == 2)
                    {
                        await DisplayAlert("Location Permission", "Location permission is needed to scan for Bluetooth LE devices.\n\n" +
                            "If location permission is denied, the permission must be manually granted in the settings of the phone.",
                            "I understand");
                        DependencyService.Get<IBluetoothInterface>().SetBluetoothPermission();
                    }


                    // A status of 1 means the connect failed and 2 means location services are
                    // off. Both restore the idle UI and clear IsConnecting before returning; any
                    // other value goes on to wait for the device ID.
                    ConnectStatus =  await DependencyService.Get<IBluetoothInterface>().ConnectToDongleDeviceManagerPage(SelectedDevice, AppQuickLinkDecoder);
                    if (ConnectStatus == 1)
                    {
                        await DisplayAlert("Cannot connect to\n" + SelectedDevice.BluetoothName, null, "OK");
                        SelectedDevice.ConnectColor = (Color)Application.Current.Resources["PrimaryLightColor"];
                        SelectedDevice.ConnectState = 0;
                        MainPageWaitWheel.IsEnabled = false;
                        MainPageWaitWheel.IsRunning = false;
                        DeviceAddPageButton.IsEnabled = true;
                        IsConnecting = 0;
                        return;
                    }
                    else if (ConnectStatus == 2)
                    {
                        await DisplayAlert("Warning", "Device location services are turned off, can't connect to device.", "OK");
                        SelectedDevice.ConnectColor = (Color)Application.Current.Resources["PrimaryLightColor"];
                        SelectedDevice.ConnectState = 0;
                        MainPageWaitWheel.IsEnabled = false;
                        MainPageWaitWheel.IsRunning = false;
                        DeviceAddPageButton.IsEnabled = true;
                        IsConnecting = 0;
                        return;
                    }
                    break;


                // Choosing "Keep Trying" leaves the device in state 1 and falls through to the
                // device-ID wait below.
                case 1: // device is trying to connect
                    if (await DisplayAlert("Device is trying to connect\n\rStop connecting?", null, "Stop", "Keep Trying"))
                    {
                        DependencyService.Get<IBluetoothInterface>().DisconnectBluetooth();
                        AppQuickLinkDecoder.ResetDecoder();
                        SelectedDevice.ConnectColor = (Color)Application.Current.Resources["PrimaryLightColor"];
                        SelectedDevice.ConnectState = 0;
                        MainPageWaitWheel.IsEnabled = false;
                        MainPageWaitWheel.IsRunning = false;
                        DeviceAddPageButton.IsEnabled = true;
                        IsConnecting = 0;
                        return;
                    }
                    break;

                case 2: // device is connected
                    AppQuickLinkDecoder.ResetDecoder();
                    break;

                // An unknown ConnectState clears the guard and returns. The wait wheel and the add
                // button were already changed above, and this path leaves them that way.
                default:
                    IsConnecting = 0;
                    return;
            }

            // Wait some time to see if there is a valid response
            while (AppQuickLinkDecoder.UsedDevice.SOLRODOR_DeviceID == 0)
            {
                await Task.Delay(100);

                if (++Timeout > 100)
                {
                    break;
                }
            }

            // ReceivedPGNs is cleared once the ID has been seen, so the PGN check below counts
            // only what arrives from now on. Timeout is reset so the PGN wait gets its own budget.
            AppQuickLinkDecoder.DongleNameString = SelectedDevice.BluetoothName;
            AppQuickLinkDecoder.ReceivedPGNs.Clear();

       
            Timeout = 0;
            // Check if setup was detected
            switch ((AppQuickLinkDecoder.UsedDevice.SOLRODOR_DeviceID))
            {
                // The Bluetooth link is dropped only on this path. The unsupported-device path
                // below keeps it open.
                case 0: // device not connected or if the device is connected to another phone
                    await DisplayAlert("Failed to connect", null, "OK");
                    SelectedDevice.ConnectColor = (Color)Application.Current.Resources["PrimaryLightColor"];
                    SelectedDevice.ConnectState = 0;
                    AppQuickLinkDecoder.UsedDevice.CurrentState = 0;
                    DependencyService.Get<IBluetoothInterface>().DisconnectBluetooth();
                    break;

                case 536: // Device is a Dalderen Soltatec 40
                case 537: // Device is a Toucan 40

                case 544: // Device is a Dalderen Soltatec 60
                case 545: // Device is a Toucan 60
                    {
                        // MatchPGNList returns true until every entry in Soltatec2List has been
                        // received. The loop polls every 100 ms, so it waits about 10 s at most
                        // (Timeout > 100).
                        while (MatchPGNList(AppQuickLinkDecoder.ReceivedPGNs,Soltatec2List))
                        {
                            await Task.Delay(100);
                            // Check if device is ready
                            if (++Timeout % 50 == 0)
                            {
                                if (AppQuickLinkDecoder.UsedDevice.CurrentState == 4) AppQuickLinkDecoder.UsedDevice.CurrentState = 5;
                            }
                            if (Timeout > 100) // about 10 seconds of timeout
                            {
                                TimeoutOccured = 1;
                                break;
                            }
                        }
                        // The screen opens only if every PGN in the list arrived. On a timeout the
                        // shared failure block below resets the device.
                        if (TimeoutOccured == 0) await Navigation.PushAsync(new Soltatec2.Soltatec2Screen(AppQuickLinkDecoder));
                        break;
                    }
                case 796: // Device is a Dalderen DC 60
                case 798: // Device is a Toucan DC 60
                    {
                        // Same wait as above, checked against SoltatecDCList, with state 4 moved
                        // to 5 at ticks 50 and 100.
                        while (MatchPGNList(AppQuickLinkDecoder.ReceivedPGNs, SoltatecDCList))
                        {
                            await Task.Delay(100);
                            // Check if device is ready
                            if (++Timeout % 50 == 0)
                            {
                                if (AppQuickLinkDecoder.UsedDevice.CurrentState == 4) AppQuickLinkDecoder.UsedDevice.CurrentState = 5;
                            }
                            if (Timeout > 100) // about 10 seconds of timeout
                            {
                                TimeoutOccured = 1;
                                break;
                            }
                        }
                        if (TimeoutOccured == 0) await Navigation.PushAsync(new SoltatecDC.SoltatecDCScreen(AppQuickLinkDecoder));
                        break;
                    }
                case 2596: // Device is a Link
                    {
                        // Same wait checked against ExpertModularList, but the state 4 to 5 step
                        // runs at ticks 40 and 80 instead of 50 and 100.
                        while (MatchPGNList(AppQuickLinkDecoder.ReceivedPGNs, ExpertModularList))
                        {
                            await Task.Delay(100);
                            // Check if device is ready
                            if (++Timeout % 40 == 0)
                            {
                                if (AppQuickLinkDecoder.UsedDevice.CurrentState == 4) AppQuickLinkDecoder.UsedDevice.CurrentState = 5;
                            }
                            if (Timeout > 100) // about 10 seconds of timeout
                            {
                                TimeoutOccured = 1;
                                break;
                            }
                        }
                        if (TimeoutOccured == 0) await Navigation.PushAsync(new ExpertModular.ExpertModularScreen(AppQuickLinkDecoder));
                        break;
                    }
                default:
                    await DisplayAlert("Device is not supported by this app", null, "OK");
                    SelectedDevice.ConnectColor = (Color)Application.Current.Resources["PrimaryLightColor"];
                    SelectedDevice.ConnectState = 0;
                    AppQuickLinkDecoder.UsedDevice.CurrentState = 0;
                    break;
            }

            // Covers a timeout from any of the three PGN waits. TimeoutOccured is set only inside
            // those loops.
            if (TimeoutOccured != 0)
            {
                await DisplayAlert("Failed to connect", null, "OK");
                SelectedDevice.ConnectColor = (Color)Application.Current.Resources["PrimaryLightColor"];
                SelectedDevice.ConnectState = 0;
                AppQuickLinkDecoder.UsedDevice.CurrentState = 0;
            }

            // Every path that reaches the end restores the wait wheel, the add button and the
            // re-entry guard, including after a pushed device screen is awaited.
            MainPageWaitWheel.IsEnabled = false;
            MainPageWaitWheel.IsRunning = false;
            DeviceAddPageButton.IsEnabled = true;
            
            IsConnecting = 0;
        }

        /// <summary>
        /// Drops any link and marks every device disconnected before opening the add page, which
        /// receives the shared decoder. PushAsync is not awaited, so this returns before navigation
        /// finishes.
        /// </summary>
        void On_AddDevice_Menu_Click(Object sender, System.EventArgs e)
        {
            DependencyService.Get<IBluetoothInterface>().DisconnectBluetooth();
            AppQuickLinkDecoder.ResetDecoder();

            foreach (DeviceList item in MainPageDeviceList.Items)
            {
                item.ConnectColor = (Color)Application.Current.Resources["PrimaryLightColor"];
                item.ConnectState = 0;
            }


            Navigation.PushAsync(new DeviceAdd_Page(AppQuickLinkDecoder));
        }

        /// <summary>
        /// This local SelectedDevice is the row whose swipe item was pressed and hides the
        /// tapped-device field. Bluetooth is disconnected only when that row is connected (state
        /// 2).
        /// </summary>
        async void On_DeleteButton_Click(Object sender, System.EventArgs e)
        {
            var SwipeItem = (SwipeItem)sender;
            var SelectedDevice = (DeviceList)SwipeItem.BindingContext;

            var action = await DisplayAlert("Confirm", "Remove device : " + SelectedDevice.DeviceName + "?", "Remove", "Cancel");
            if (action == false) return;
            
            if (SelectedDevice.ConnectState == 2)
            {
                DependencyService.Get<IBluetoothInterface>().DisconnectBluetooth();
                AppQuickLinkDecoder.ResetDecoder();
            }            

            // Only the first XML entry with a matching BluetoothName is removed, and the file is
            // saved right away. With no match, nothing is written.
            foreach (XElement xe in XMLFile.Descendants("DeviceList"))
            {
                if (xe.Element("BluetoothName").Value == SelectedDevice.BluetoothName)
                {
                    xe.Remove();
                    XMLFile.Save(path);
                    break;
                }
            }

            // Walks backward and removes the first match it meets, which is the last matching item
            // in the collection. BluetoothName acts as the key in both stores.
            for (int i = MainPageDeviceList.Items.Count - 1; i >= 0; i--)
            {
                if (MainPageDeviceList.Items.ElementAt(i).BluetoothName == SelectedDevice.BluetoothName)
                {
                    MainPageDeviceList.Items.RemoveAt(i);
                    break;
                }
            }


        }

        /// <summary>
        /// Writes an XML file whose only content is an empty ListOfDevices root, matching what
        /// LoadDeviceListFromXML expects to find.
        /// </summary>
        void Generate_XML(string filepath)
        {
            using (XmlWriter writer = XmlWriter.Create(filepath))
            {
                writer.WriteStartElement("ListOfDevices");
                writer.WriteEndElement();
                writer.Flush();
            }
        }

        /// <summary>
        /// Each pair of hex digits becomes one byte, high nibble first. For example "1F" gives (1
        /// &lt;&lt; 4) + 15 = 31. An empty string gives an empty array, and an odd length throws.
        /// </summary>
        public static byte[] StringToByteArrayFastest(string hex)
        {
            if (hex.Length % 2 == 1) throw new Exception("The binary key cannot have an odd number of digits");

            byte[] arr = new byte[hex.Length >> 1];

            for (int i = 0; i < hex.Length >> 1; ++i)
            {
                arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
            }

            return arr;
        }

        /// <summary>
        /// Character codes below 58 are digits (subtract 48). Codes below 97 are treated as
        /// uppercase (subtract 55, so 'A' = 65 becomes 10). Anything else is treated as lowercase
        /// (subtract 87, so 'a' = 97 becomes 10).
        /// </summary>
        public static int GetHexVal(char hex)
        {
            int val = (int)hex;
            return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
        }

        // check if this device has all the required PGNs to use this app
        // return False once every required PGN was received
        bool MatchPGNList(List<uint> ReceivedList, List<uint> CompareList)
        {
            // Counts received entries that appear in CompareList and compares the count with the
            // required list's size. Each occurrence is counted, so a PGN received twice adds 2
            // toward the total.
            uint counter = 0;
            foreach (uint item in ReceivedList)
            {
                if (CompareList.Contains(item)) counter++;
            }
            if (counter == (CompareList.Count)) return false;
            else return true;
        }

    }
}
