/*
 * Lists nearby Bluetooth devices and connects to the one the user taps, using the platform's
 * IBluetoothInterface service and a QuickLinkEncoderDecoder that the caller shares with this page.
 * When the page appears, it asks for permission and then starts a scan with
 * StartScanAndSetupCallback(this). The platform code then calls DeviceFound, DeviceRemove and
 * LocationStatus back on this page, which keeps the bound list and a warning label up to date. A
 * tap stops the scan and asks the user to confirm. It then connects and polls the decoder until
 * UsedDevice.CurrentState equals 4, popping back on success or restarting the scan on failure.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using static Xamarin.Essentials.Permissions;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;

namespace Dashboard_Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceAdd_Page : ContentPage
    {
        /// <summary>
        /// Set as the ItemsSource of AddDeviceList, so adds, removes and RSSI updates from the scan
        /// callbacks show in the list.
        /// </summary>
        public ObservableCollection<DeviceList> ListOfFoundDevices;
        /// <summary>
        /// Stays 0 until permission and scan setup succeed, so each later Appearing event retries
        /// the setup.
        /// </summary>
        private int HasAppeared;
        /// <summary>
        /// Starts at 1 and is passed to the first permission request only; Page_Appearing sets it
        /// to 0 right after that call.
        /// </summary>
        public int ResetRequests;
        private QuickLinkEncoderDecoder quickLinkDecoder;
        public DeviceAdd_Page(QuickLinkEncoderDecoder MainPageDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            ResetRequests = 1;
            ListOfFoundDevices = new ObservableCollection<DeviceList>();
            AddDeviceList.ItemsSource = ListOfFoundDevices;
            quickLinkDecoder = MainPageDecoder;
            Appearing += Page_Appearing;
        }

        private async void AddDeviceList_ItemTapped(object sender, EventArgs e)
        {
            // The scan is stopped while the user decides and connects. Every outcome except a
            // successful pop or an unlisted error code restarts it with StartScanAndSetupCallback.
            DependencyService.Get<IBluetoothInterface>().StopScanForDevices();

            Frame item = sender as Frame;
            DeviceList SelectedDevice = item.BindingContext as DeviceList;
            // DisplayAlert returns true for "Connect" and false for "Cancel"; a cancel goes
            // straight to restarting the scan.
            if (await DisplayAlert("Connect to Device\n" + SelectedDevice.BluetoothName+"?",  null, "Connect", "Cancel"))
            {

                int timeout = 0;
                int StayOnPage = 0;
                // Disabling the grid blocks further taps until the connection attempt finishes.
                DeviceGrid.IsEnabled = false;
                BottomOfScreenLabel.Text = "Connecting";
                uint connectionError = await DependencyService.Get<IBluetoothInterface>().ConnectToDongleDeviceAddPage(SelectedDevice, quickLinkDecoder);
                if (connectionError == 0)
                {
                    // Polls every 100 ms and gives up once timeout reaches 51, which is about 5.1
                    // seconds. It then disconnects, resets the decoder and stays on the page.
                    while (quickLinkDecoder.UsedDevice.CurrentState != 4)
                    {
                        await Task.Delay(100);
                        timeout++;
                        if (timeout > 50)
                        {
                            DependencyService.Get<IBluetoothInterface>().DisconnectBluetooth();
                            quickLinkDecoder.ResetDecoder();
                            await DisplayAlert("Failed to pair with device", null, "OK");
                            StayOnPage = 1;
                            break;
                        }
                    }
                    if (StayOnPage == 0)
                    {
                        DeviceGrid.IsEnabled = true;
                        BottomOfScreenLabel.Text = "Scanning for Devices";
                        // Records the chosen name on the shared decoder before popping back to the
                        // caller.
                        quickLinkDecoder.selectedDeviceString = SelectedDevice.BluetoothName;
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await DependencyService.Get<IBluetoothInterface>().StartScanAndSetupCallback(this);
                    }
                }
                else if (connectionError == 1)
                {
                    await DisplayAlert("Failed to pair with device", null, "OK");
                    await DependencyService.Get<IBluetoothInterface>().StartScanAndSetupCallback(this);
                }
                else if (connectionError == 2)
                {
                    await DisplayAlert("Failed to pair with device 2", null, "OK");
                    await DependencyService.Get<IBluetoothInterface>().StartScanAndSetupCallback(this);
                }
                else if (connectionError == 3)
                {
                    // Error code 3 is handled exactly like code 0: wait for the state, then pop or
                    // rescan.
                    while (quickLinkDecoder.UsedDevice.CurrentState != 4)
                    {
                        await Task.Delay(100);
                        timeout++;
                        if (timeout > 50)
                        {
                            DependencyService.Get<IBluetoothInterface>().DisconnectBluetooth();
                            quickLinkDecoder.ResetDecoder();
                            await DisplayAlert("Failed to pair with device", null, "OK");
                            StayOnPage = 1;
                            break;
                        }
                    }
                    if (StayOnPage == 0)
                    {
                        DeviceGrid.IsEnabled = true;
                        BottomOfScreenLabel.Text = "Scanning for Devices";
                        quickLinkDecoder.selectedDeviceString = SelectedDevice.BluetoothName;
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await DependencyService.Get<IBluetoothInterface>().StartScanAndSetupCallback(this);
                    }
                }

                // Re-enables the grid and label for the failure paths, which skip the re-enable
                // inside the success branch. Any error code other than 0 to 3 reaches here without
                // restarting the scan.
                DeviceGrid.IsEnabled = true;
                BottomOfScreenLabel.Text = "Scanning for Devices";
            }
            else
            {
                await DependencyService.Get<IBluetoothInterface>().StartScanAndSetupCallback(this);
            }

        }

        private async void Page_Appearing(object sender, EventArgs e)
        {
            if (HasAppeared == 0)
            {
                // A result of 1 shows the location rationale before SetBluetoothPermission is
                // called. A result of 2 stops the scan, marks the page as appeared and pops it on
                // the main thread.
                uint reqResult = DependencyService.Get<IBluetoothInterface>().RequestBluetoothPermission(ResetRequests);
                ResetRequests = 0;
                if(reqResult == 1)
                {
                    await DisplayAlert("Location Permission Needed", "Location permission is needed to scan for Bluetooth LE devices.\nIf location permission is denied, the permission must be manually granted in the settings of this device.", "I understand");
                    DependencyService.Get<IBluetoothInterface>().SetBluetoothPermission();
                }
                else if(reqResult == 2)
                {
                    DependencyService.Get<IBluetoothInterface>().StopScanForDevices();
                    HasAppeared = 1;
                    await Device.InvokeOnMainThreadAsync(() =>
                    {
                        Navigation.PopAsync();
                    });
                    return;
                }

                // Asks again after the rationale. Any nonzero result returns with HasAppeared
                // still 0, so the next appearance retries.
                reqResult =  DependencyService.Get<IBluetoothInterface>().RequestBluetoothPermission(ResetRequests);
                if (reqResult != 0)
                {
                    return;
                }

                reqResult =  await DependencyService.Get<IBluetoothInterface>().StartScanAndSetupCallback(this);
                if(reqResult != 0)
                {
                    // A failed scan start is only logged. HasAppeared stays 0, so the setup runs
                    // again the next time the page appears.
                    System.Console.WriteLine("couldn't start device scan, code=" + reqResult);
                    return;
                }
                HasAppeared = 1;
            }
        }

        /// <summary>
        /// Devices are matched by BluetoothName. A repeat sighting only updates the stored entry's
        /// RSSI, so each name appears at most once in the list.
        /// </summary>
        public void DeviceFound(DeviceList founddevice)
        {
            int FoundInList = 0;
            for (int i = 0; i < ListOfFoundDevices.Count; i++)
            {
                if (ListOfFoundDevices.ElementAt(i).BluetoothName == founddevice.BluetoothName)
                {
                    ListOfFoundDevices.ElementAt(i).RSSI = founddevice.RSSI;
                    FoundInList++;
                    break;
                }
            }

            if (FoundInList == 0)
            {
                ListOfFoundDevices.Add(founddevice);
            }
        }

        public void DeviceRemove(String removeddevicename)
        {
            // Walks from the end and removes only the first match. Because DeviceFound keeps names
            // unique, at most one entry can match anyway.
            for (int i = ListOfFoundDevices.Count - 1; i >= 0; i--)
            {
                if (ListOfFoundDevices.ElementAt(i).BluetoothName == removeddevicename)
                {
                    ListOfFoundDevices.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Shows ServicesOffLabel when status is false and hides it when status is true.
        /// </summary>
        public void LocationStatus(Boolean status)
        {
            if(status == true)
            {
                ServicesOffLabel.IsVisible = false;
            }
            else
            {
                ServicesOffLabel.IsVisible = true;
            }
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            // Stops the scan before leaving the page through this handler.
            DependencyService.Get<IBluetoothInterface>().StopScanForDevices();
            Navigation.PopAsync();
        }

    }

}
