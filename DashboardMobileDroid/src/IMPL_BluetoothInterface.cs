/*
 * Android Bluetooth LE side of IBluetoothInterface. StartScanAndSetupCallback runs a continuous
 * scan that collects devices whose names contain "QuickLink". A one-second UpdateList timer then
 * reports averaged signal strength to the DeviceAdd_Page and drops devices not seen for 10 s. Both
 * connect methods take the device from ListOfFoundDevices, bond if needed and open a GATT
 * connection; the manager-page variant first scans briefly for one name if the device is not
 * listed. The GATT callbacks then chain: connection, service discovery, choice of characteristic,
 * MTU request, descriptor write, with incoming values passed to the decoder. Async methods and
 * callbacks share state through polled integer flags such as WriteStatus, MtuStatus and StopScan.
 */
using Android.Bluetooth;
using Android.Bluetooth.LE;
using Android.Content;
using Android.Locations;
using Android.Runtime;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

[assembly: Dependency(typeof(Dashboard_Mobile.Droid.BluetoothInterface))]
namespace Dashboard_Mobile.Droid
{
    /// <summary>
    /// One entry per device name. rssi holds the sum of the RSSI samples since the last UpdateList
    /// tick, and sampleCount holds how many there were, so UpdateList can average them.
    /// </summary>
    public class ResultAndStampDroid
    {
        public ScanResult scannedDevice;
        public DateTime timestamp;
        public int rssi = 0;
        /// <summary>
        /// Starts at 1 because the constructor already stores the first sample in rssi.
        /// </summary>
        public int sampleCount = 1;

        public ResultAndStampDroid(ScanResult FoundDevice, DateTime stamp, int rssival)
        {
            scannedDevice = FoundDevice;
            timestamp = stamp;
            rssi = rssival;
        }
    }



    class BluetoothInterface : IBluetoothInterface
    {
        private BluetoothAdapter BtAdapter;
        private BluetoothDevice BtDevice;
        private BluetoothGatt BtGatt;
        private BluetoothGattCharacteristic BtCharacteristic;
        private QuickLinkEncoderDecoder UsedQuickLinkDecoder;
        /// <summary>
        /// Both flags use 0 for waiting, 1 for success and 2 for failure. The GATT callbacks set
        /// them, and the code that issued the request resets them to 0 first and then polls.
        /// </summary>
        private int WriteStatus = 0;
        private int MtuStatus = 0;


        /// <summary>
        /// Target of the manager-page scan: BLECallbacks_OnSingleLookingForSpecific compares
        /// results against it and sets StopScan to 1 on a match.
        /// </summary>
        private DeviceList CompareDevice;
        private int StopScan = 0;

        /// <summary>
        /// Shared by both scan flows and both connect methods, with entries matched by device name.
        /// </summary>
        private List<ResultAndStampDroid> ListOfFoundDevices = new List<ResultAndStampDroid>();


        /// <summary>
        /// Returns 0 when the scan started, 1 when there is no adapter or it cannot be turned on, and 2 when permission is
        /// still denied after about 10 s or a scan is already running.
        /// </summary>
        public async Task<uint> StartScanAndSetupCallback(DeviceAdd_Page origin)
        {
            BtAdapter = BluetoothAdapter.DefaultAdapter;
            BtDevice = null;
            // Starting at true means UpdateList notifies the page on its first tick only if
            // location is off.
            isLocationOn = true;


            if (BtAdapter == null)
            { // Failure no Bluetooth on device
                return 1;
            }
            if (!BtAdapter.IsEnabled)
            {
                if (!BtAdapter.Enable())
                {
                    return 1;
                }
                // Enable only requests the change, so this polls every 100 ms until the adapter
                // reports it is on; the wait has no timeout.
                while (!BtAdapter.IsEnabled)
                {
                    await Task.Delay(100);
                }
            }

            originPage = origin;

            locationManager = (LocationManager)global::Android.App.Application.Context.GetSystemService(Context.LocationService);

            
            if (ScanIsRunning == 0)
            {
                // Ask for permission
                int Timeout = 0;
                // SetBluetoothPermission sets PermissionDenied to 1. This waits for it to return
                // to 0, checking every 100 ms, and gives up with 2 after the 101st delay, about 10
                // s.
                while (MainActivity.PermissionDenied != 0)
                {
                    await Task.Delay(100);
                    Timeout++;
                    if (Timeout > 100)
                    {
                        return 2;
                    }
                }

                ContinueScanner = BtAdapter.BluetoothLeScanner;
                ContinueCallbacks = new BluetoothCallbacks();
                // A new callback object gets the handlers only when a scan starts. The running scan
                // keeps it, so StopScanForDevices uses ContinueCallbacks from that start.
                ContinueCallbacks.OnSingleResultFound += ContinueCallbacks_OnSingleResultFound;
                ContinueCallbacks.OnBatchResultfound += ContinueCallbacks_OnBatchResultfound;
                ContinueCallbacks.OnErrorScanning += ContinueCallbacks_OnErrorScanning;
                // The scan's events are handled through the callbacks attached just above.
                ContinueScanner.StartScan(ContinueCallbacks);
                ScanIsRunning = 1;
                // Device.StartTimer calls UpdateList every 1000 ms for as long as it returns true,
                // which is as long as ScanIsRunning stays 1.
                Device.StartTimer(new TimeSpan(0, 0, 0, 0, 1000), UpdateList);
                return 0;
            }
            else
            { // Already running
                return 2;
            }
        }

        public void StopScanForDevices()
        {
            // A stop only happens after a start; the timer then ends at its next tick because
            // UpdateList sees ScanIsRunning at 0.
            if (ScanIsRunning == 1)
            {
                ContinueScanner.StopScan(ContinueCallbacks);
                ScanIsRunning = 0;
            }
        }

        private int ScanIsRunning = 0;

        bool UpdateList()
        {
            // The same fixed 8-byte array is passed in every DeviceList reported below.
            byte[] EmptyArray = new byte[] { 255, 255, 255, 255, 255, 255, 255, 255 };
  
            List<string> LostDevices = new List<string>();
            try
            {
                // The page is told only when the location state differs from the last value
                // reported. An exception here is swallowed, and the devices are still processed.
                if (locationManager.IsLocationEnabled != isLocationOn)
                {
                    originPage.LocationStatus(locationManager.IsLocationEnabled);
                    isLocationOn = locationManager.IsLocationEnabled;
                }
            }
            catch (Exception)
            {

            }

            // An entry whose last advertisement is more than 10 s older than now is reported
            // removed; for example, one last seen 11 s ago goes on this tick.
            DateTime Compare = DateTime.Now.Subtract(new TimeSpan(0, 0, 10));
            foreach (ResultAndStampDroid entry in ListOfFoundDevices)
            {
                if (entry.timestamp < Compare)
                {
                    originPage.DeviceRemove(entry.scannedDevice.Device.Name);
                    LostDevices.Add(entry.scannedDevice.Device.Name);
                }
                else
                {
                    // A count of 0 means no new advertisement since the last tick, so nothing is
                    // reported, but the entry stays until the 10 s cutoff. Example: samples -60
                    // and -70 give a sum of -130 over 2, and -65 is reported. Integer division
                    // truncates toward zero, so -131/2 also gives -65.
                    if (entry.sampleCount != 0)
                    {
                        int avarageRSSI = entry.rssi / entry.sampleCount;
                        entry.rssi = 0;
                        entry.sampleCount = 0;
                        originPage.DeviceFound(new DeviceList(entry.scannedDevice.Device.Name, "", EmptyArray, 0, 0, avarageRSSI));
                    }
                }
            }
            // Removal waits until after the foreach because changing a List while enumerating it
            // throws. For each lost name, only the last matching entry is removed.
            foreach (string LostEntry in LostDevices)
            {
                for (int i = ListOfFoundDevices.Count - 1; i >= 0; i--)
                {
                    if (ListOfFoundDevices.ElementAt(i).scannedDevice.Device.Name == LostEntry)
                    {
                        ListOfFoundDevices.RemoveAt(i);
                        break;
                    }
                }
            }

            // This return value decides whether the timer fires again.
            if (ScanIsRunning == 1)
            {
                return true;
            }
            return false;
        }

        private bool isLocationOn = true;
        DeviceAdd_Page originPage;

        private int PermissionRequests = 0;

        LocationManager locationManager;

        
        BluetoothLeScanner ContinueScanner;
        BluetoothCallbacks ContinueCallbacks;


        /// <summary>
        /// A new entry is added only for a non-null name containing "QuickLink". An existing entry
        /// with the same name is refreshed instead, including entries added by the manager-page
        /// scan.
        /// </summary>
        private void ContinueCallbacks_OnSingleResultFound(ScanResult obj)
        {
            if (ListOfFoundDevices.Count == 0)
            {
                if (obj.Device.Name != null && obj.Device.Name.Contains("QuickLink"))
                {
                    ListOfFoundDevices.Add(new ResultAndStampDroid(obj, DateTime.Now, obj.Rssi));
                }
            }
            else
            {
                int doubleRes = 0;
                for (int i = 0; i < ListOfFoundDevices.Count; i++)
                {
                    if (ListOfFoundDevices.ElementAt(i).scannedDevice.Device.Name == obj.Device.Name)
                    {
                        // Keeps the latest ScanResult, refreshes the timestamp used for the 10 s
                        // cutoff, and adds the RSSI to the running sum.
                        ListOfFoundDevices.ElementAt(i).scannedDevice = obj;
                        ListOfFoundDevices.ElementAt(i).timestamp = DateTime.Now;
                        ListOfFoundDevices.ElementAt(i).rssi += obj.Rssi;
                        ListOfFoundDevices.ElementAt(i).sampleCount++;
                        doubleRes++;
                    }
                }
                if (doubleRes == 0)
                {
                    if (obj.Device.Name != null && obj.Device.Name.Contains("QuickLink"))
                    {
                        ListOfFoundDevices.Add(new ResultAndStampDroid(obj, DateTime.Now, obj.Rssi));
                    }
                }
            }
        }

        private void ContinueCallbacks_OnBatchResultfound(IList<ScanResult> obj)
        {
            Console.WriteLine(obj);
        }

        private void ContinueCallbacks_OnErrorScanning(ScanFailure obj)
        {
            Console.WriteLine(obj);
        }

        /// <summary>
        /// Returns 1 when bonding cannot start or ends unbonded. Returns 0 as soon as ConnectGatt
        /// has been called; the connection itself completes later through the GATT callbacks.
        /// </summary>
        public async Task<uint> ConnectToDongleDeviceAddPage(DeviceList DeviceToConnect, QuickLinkEncoderDecoder UsedDecoder)
        {
            UsedQuickLinkDecoder = UsedDecoder;
       


            int i = 0;
            for (i = 0; i < ListOfFoundDevices.Count; i++)
            {
                if (ListOfFoundDevices.ElementAt(i).scannedDevice.Device.Name == DeviceToConnect.BluetoothName)
                {
                    BtDevice = ListOfFoundDevices.ElementAt(i).scannedDevice.Device;
                    break;
                }
            }

            if (BtDevice == null)
            {
                return 1;
            }

            if (BtDevice.BondState != Bond.Bonded)
            {
                // CreateBond returns false when bonding cannot begin. After a short pause the
                // state is polled while it is Bonding, and None afterwards means no bond was made.
                bool result = BtDevice.CreateBond();
                await Task.Delay(50);
                if (result == false)
                {
                    return 1;
                }
                while (BtDevice.BondState == Bond.Bonding)
                {
                    await Task.Delay(100);
                }
                if (BtDevice.BondState == Bond.None)
                {
                    return 1;
                }
            }

            var gattCallback = new GATTCallBacks();
            gattCallback.OnServicesDiscoveredOccured += GattCallback_OnServicesDiscoveredOccured;
            gattCallback.OnCharacteristicsChangeOccured += GattCallback_OnCharacteristicsChangeOccured;
            gattCallback.OnConnectStateChangeOccured += GattCallback_OnConnectStateChangeOccured;
            gattCallback.OnCharacteristicWriteOccured += GattCallback_OnCharacteristicWriteOccured;
            gattCallback.OnMtuChangedOccured += GattCallback_OnMtuChangedOccured;

            // An earlier client is closed, so only one connection stays registered.
            if (BtGatt != null)
            {
                BtGatt.Close();
            }
            // With autoConnect true, Android connects when the device becomes available rather
            // than failing at once if it is out of range.
            BtGatt = BtDevice.ConnectGatt(global::Android.App.Application.Context, true, gattCallback);
            return 0;
        }

        private void GattCallback_OnMtuChangedOccured(BluetoothGatt gatt, int mtu, GattStatus status)
        {
            if (status == GattStatus.Success)
            {
                MtuStatus = 1;
            }
            else
            {
                MtuStatus = 2;
            }
        }

        private void GattCallback_OnCharacteristicWriteOccured(BluetoothGatt Gatt, BluetoothGattCharacteristic Char, GattStatus Stat)
        {
            if (Stat == GattStatus.Success)
            {
                WriteStatus = 1;
            }
            else
            {
                WriteStatus = 2;
            }
        }

        /// <summary>
        /// Returns 0 when fine location is granted. Returns 2 when it was already requested through
        /// SetBluetoothPermission since the last reset, and 1 when it has not been requested yet. A
        /// value of 1 first clears the request count and PermissionDenied.
        /// </summary>
        public uint RequestBluetoothPermission(int value)
        {
            if (value == 1)
            { // Reset permission requests
                PermissionRequests = 0;
                MainActivity.PermissionDenied = 0;
            }

            if ((int)global::AndroidX.Core.Content.ContextCompat.CheckSelfPermission(global::Android.App.Application.Context, global::Android.Manifest.Permission.AccessFineLocation) == (int)global::Android.Content.PM.Permission.Granted)
            {
                return 0;
            }
            else
            {
                if (PermissionRequests > 0)
                {
                    return 2;
                }
            }
            return 1;
        }

        public void SetBluetoothPermission()
        {
            // StartScanAndSetupCallback waits until this is 0 again. Within this class that
            // happens only through RequestBluetoothPermission(1).
            MainActivity.PermissionDenied = 1;
            var requiredPermissions = new string[] { Android.Manifest.Permission.AccessFineLocation };
            global::AndroidX.Core.App.ActivityCompat.RequestPermissions(MainActivity.MyActivity, requiredPermissions, 0);
            PermissionRequests++;
        }

        /// <summary>
        /// Data is dropped without notice until service discovery has set BtCharacteristic. The
        /// limit of 20 is the ATT payload for the default MTU of 23, which is 23 minus a 3-byte
        /// header.
        /// </summary>
        public void SendDataViaBluetooth(byte[] ToSendData)
        {
            if (BtCharacteristic != null)
            {
                if (ToSendData.Length <= 20)
                {
                    SendSingleBluetoothPacket(ToSendData);
                }
                else
                {
                    SendMultipleBluetoothPackets(ToSendData);
                }
            }
        }

        private void SendSingleBluetoothPacket(byte[] ToSendData)
        {
            BtCharacteristic.SetValue(ToSendData);
            // A single write does not wait for its write callback.
            BtGatt.WriteCharacteristic(BtCharacteristic);
        }

        /// <summary>
        /// Full 20-byte chunks are sent one at a time, and each waits for its write callback before
        /// the next is sent. With 45 bytes, two chunks of 20 go out, then a tail of 5.
        /// </summary>
        private async void SendMultipleBluetoothPackets(byte[] ToSendData)
        {
            List<byte> CompletedMessageAsList = ToSendData.ToList();
            int MessageSize = 20;
            int i = 0;
            // Integer division gives the number of full chunks. A failed write stops the remaining
            // chunks, and the method is async void, so callers cannot await it or see the failure.
            // The wait for each callback has no timeout.
            while (i < (CompletedMessageAsList.Count / MessageSize))
            {
                byte[] SmallMessage = CompletedMessageAsList.GetRange(i * MessageSize, MessageSize).ToArray();
                WriteStatus = 0;
                BtCharacteristic.SetValue(SmallMessage);
                BtGatt.WriteCharacteristic(BtCharacteristic);

                while (WriteStatus == 0)
                {
                    await Task.Delay(1);
                }
                if (WriteStatus != 1)
                {
                    return;
                }


                i++;
            }
            if ((CompletedMessageAsList.Count % MessageSize) != 0)
            {
                // The remaining bytes after the full chunks; this last write is not awaited.
                byte[] SmallMessage = CompletedMessageAsList.GetRange(i * MessageSize, (CompletedMessageAsList.Count - (i * MessageSize))).ToArray();
                BtCharacteristic.SetValue(SmallMessage);
                BtGatt.WriteCharacteristic(BtCharacteristic);
            }
        }

        /// <summary>
        /// Notifications are turned off locally and on the peripheral before disconnecting, and the
        /// decoder's alarm list is emptied.
        /// </summary>
        public void DisconnectBluetooth()
        {
            if (BtCharacteristic != null && BtGatt != null)
            {
                BtGatt.SetCharacteristicNotification(BtCharacteristic, false);
                // Standard Client Characteristic Configuration descriptor, where notification and
                // indication switches are written.
                Java.Util.UUID ClientConfigUuid = Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");
                BluetoothGattDescriptor DescriptorToShutDown = BtCharacteristic.GetDescriptor(ClientConfigUuid);
                DescriptorToShutDown.SetValue(BluetoothGattDescriptor.DisableNotificationValue.ToArray());
                BtGatt.WriteDescriptor(DescriptorToShutDown);

                BtGatt.Disconnect();
            }
            if (UsedQuickLinkDecoder != null)
            {
                UsedQuickLinkDecoder.HomeScreenAlarmList.Items.Clear();
            }
            BtAdapter = BluetoothAdapter.DefaultAdapter;
        }

        public string GetBluetoothName()
        {
            if (BtDevice != null)
            {
                return BtDevice.Name;
            }
            return null;
        }

        /// <summary>
        /// Returns 0 once ConnectGatt is called. Returns 1 for no adapter, no matching device or a
        /// failed bond, and 2 when location is off. Any earlier GATT client is torn down first.
        /// </summary>
        public async Task<uint> ConnectToDongleDeviceManagerPage(DeviceList DeviceToConnect, QuickLinkEncoderDecoder UsedDecoder)
        {
            //     connect to device
            int Timeout = 0;
            int DeviceAlreadyInList = 0;
            BtAdapter = BluetoothAdapter.DefaultAdapter;
            BtDevice = null;

            if (BtGatt != null)
            {
                BtGatt.Disconnect();
                BtGatt.Close();
                BtGatt.Dispose();
                BtGatt = null;
            }

            if (BtAdapter == null)
            { // Failure no Bluetooth on device
                return 1;
            }
            locationManager = (LocationManager) global::Android.App.Application.Context.GetSystemService(Context.LocationService);
            // If reading the location state throws, the method carries on as though location were
            // on.
            try
            {
                if (locationManager.IsLocationEnabled == false)
                { // Failure GPS not enabled
                    return 2;
                }
            }
            catch (Exception)
            {

            }
            if (!BtAdapter.IsEnabled)
            {
                if (!BtAdapter.Enable())
                {
                    return 1;
                }
                while (!BtAdapter.IsEnabled)
                {
                    await Task.Delay(100);
                }
            }
            CompareDevice = DeviceToConnect;
            BluetoothLeScanner BLEScanner = BtAdapter.BluetoothLeScanner;
            BluetoothCallbacks BLECallbacks = new BluetoothCallbacks();
            BLECallbacks.OnSingleResultFound += BLECallbacks_OnSingleLookingForSpecific;
            BLECallbacks.OnBatchResultfound += BLECallbacks_OnBatchResultfound;
            BLECallbacks.OnErrorScanning += BLECallbacks_OnErrorScanning;


            // A device already in the list is used without scanning.
            foreach (ResultAndStampDroid entry in ListOfFoundDevices)
            {
                if (entry.scannedDevice.Device.Name == DeviceToConnect.BluetoothName)
                {
                    BtDevice = entry.scannedDevice.Device;
                    DeviceAlreadyInList++;
                    break;
                }
            }
            if (DeviceAlreadyInList == 0)
            {
                StopScan = 0;
                BLEScanner.StartScan(BLECallbacks);
                // Checks every 250 ms and stops after the 21st delay, about 5.25 s, or earlier
                // when the callback sets StopScan.
                while (StopScan == 0)
                {
                    await Task.Delay(250);
                    Timeout++;
                    if (Timeout > 20)
                    {
                        break;
                    }
                }
                BLEScanner.StopScan(BLECallbacks);

                // Returns 1 here only when the list is empty; otherwise the lookup below decides.
                if (ListOfFoundDevices.Count == 0)
                { // Failure
                    return 1;
                }
            }

            UsedQuickLinkDecoder = UsedDecoder;

            foreach (ResultAndStampDroid entry in ListOfFoundDevices)
            {
                if (entry.scannedDevice.Device.Name == DeviceToConnect.BluetoothName)
                {
                    BtDevice = entry.scannedDevice.Device;
                    break;
                }
            }

            if(BtDevice == null)
            {
                return 1;
            }

            if (BtDevice.BondState != Bond.Bonded)
            {
                bool result = BtDevice.CreateBond();
                await Task.Delay(50);
                if (result == false)
                {
                    return 1;
                }
                while (BtDevice.BondState == Bond.Bonding)
                {
                    await Task.Delay(100);
                }
                if(BtDevice.BondState == Bond.None)
                {
                    return 1;
                }
            }

            var gattCallback = new GATTCallBacks();
            gattCallback.OnServicesDiscoveredOccured += GattCallback_OnServicesDiscoveredOccured;
            gattCallback.OnCharacteristicsChangeOccured += GattCallback_OnCharacteristicsChangeOccured;
            gattCallback.OnConnectStateChangeOccured += GattCallback_OnConnectStateChangeOccured;
            gattCallback.OnCharacteristicWriteOccured += GattCallback_OnCharacteristicWriteOccured;
            gattCallback.OnMtuChangedOccured += GattCallback_OnMtuChangedOccured;


            BtGatt = BtDevice.ConnectGatt(global::Android.App.Application.Context, true, gattCallback);
            return 0;
        }




        private void BLECallbacks_OnBatchResultfound(IList<ScanResult> obj)
        {
            Console.WriteLine(obj);
        }

        private void BLECallbacks_OnErrorScanning(ScanFailure obj)
        {
            Console.WriteLine(obj);
        }

        private void BLECallbacks_OnSingleLookingForSpecific(ScanResult obj)
        {
            // StopScan turns to 1 after the first exact name match, so at most one entry is added
            // per scan.
            if (StopScan == 0)
            {
                if ((obj.Device.Name != null) && (obj.Device.Name == CompareDevice.BluetoothName))
                {
                    ListOfFoundDevices.Add(new ResultAndStampDroid(obj, DateTime.Now, obj.Rssi));
                    StopScan = 1;
                }

            }
        }

        /// <summary>
        /// Runs after discovery. It finds the main service by UUID, picks the indicate or notify
        /// characteristic, stores it with the GATT client for sending, enables value updates,
        /// requests the MTU and then writes the descriptor.
        /// </summary>
        private async void GattCallback_OnServicesDiscoveredOccured(BluetoothGatt GattDevice, GattStatus Result)
        {
            BluetoothGattService MainService = GattDevice.GetService(Java.Util.UUID.FromString("65333333-A115-11E2-9E9A-0800200CA100"));
            if (MainService != null)
            {
                BluetoothGattCharacteristic CharacteristicToUse = null;
                IList<BluetoothGattCharacteristic> ListOfCharacteristics = MainService.Characteristics;
                Java.Util.UUID CorrectUUID = Java.Util.UUID.FromString("65333333-0000-0000-0000-000000000000");

                // indicateOrNotify 0 selects the indicate characteristic and 1 the notify one. Any
                // other value leaves CorrectUUID at its initial value, and the UUIDs are compared
                // as strings.
                if (UsedQuickLinkDecoder.indicateOrNotify == 0)
                { // indicate
                    CorrectUUID = Java.Util.UUID.FromString("65333333-A115-11E2-9E9A-0800200CA101");
                }
                else if (UsedQuickLinkDecoder.indicateOrNotify == 1)
                { // notify
                    CorrectUUID = Java.Util.UUID.FromString("65333333-A115-11E2-9E9A-0800200CA102");
                }
                for (int i = 0; i < ListOfCharacteristics.Count; i++)
                {
                    if (ListOfCharacteristics.ElementAt(i).Uuid.ToString() == CorrectUUID.ToString())
                    {
                        CharacteristicToUse = ListOfCharacteristics.ElementAt(i);
                        // BtCharacteristic is set only when the characteristic is
                        // found. SendDataViaBluetooth does nothing until then.
                        BtGatt = GattDevice;
                        BtCharacteristic = CharacteristicToUse;
                        break;
                    }
                }


                if (CharacteristicToUse != null)
                {
                    // This only routes updates to OnCharacteristicChanged; the peripheral sends
                    // them after the descriptor write below stores the enable value.
                    GattDevice.SetCharacteristicNotification(CharacteristicToUse, true);
                    Java.Util.UUID ClientConfigUuid = Java.Util.UUID.FromString("00002902-0000-1000-8000-00805f9b34fb");
                    BluetoothGattDescriptor descriptor = CharacteristicToUse.GetDescriptor(ClientConfigUuid);
                    // For any other indicateOrNotify value the descriptor value is left unchanged
                    // before the write.
                    if (UsedQuickLinkDecoder.indicateOrNotify == 0)
                    { // indicate
                        descriptor.SetValue(BluetoothGattDescriptor.EnableIndicationValue.ToArray());
                    }
                    else if (UsedQuickLinkDecoder.indicateOrNotify == 1)
                    { // notify
                        descriptor.SetValue(BluetoothGattDescriptor.EnableNotificationValue.ToArray());

                    }
                    MtuStatus = 0;
                    // Android GATT runs one operation at a time, so the MTU result is awaited
                    // before the descriptor write. If RequestMtu returns false, there is nothing
                    // to wait for, and the wait has no timeout.
                    if (GattDevice.RequestMtu(23))
                    {
                        while (MtuStatus == 0)
                        {
                            await Task.Delay(50);
                        }
                    }

                    GattDevice.WriteDescriptor(descriptor);
                }
            }
        }

        private void GattCallback_OnCharacteristicsChangeOccured(BluetoothGattCharacteristic UpdatedCharacteristic)
        {
            // Incoming indications or notifications go to the decoder as raw bytes.
            UsedQuickLinkDecoder.ReceivedDataBytes(UpdatedCharacteristic.GetValue());
        }

        private void GattCallback_OnConnectStateChangeOccured(BluetoothGatt GattDevice, GattStatus Result)
        {
            // Service discovery is started only when the status is Success, and it leads to
            // GattCallback_OnServicesDiscoveredOccured.
            if (Result == GattStatus.Success)
            {
                GattDevice.DiscoverServices();
            }
        }
    }


    /// <summary>
    /// Turns the ScanCallback overrides into C# events so each scan can attach its own handlers.
    /// With no handler attached, a result is ignored.
    /// </summary>
    public class BluetoothCallbacks : ScanCallback
    {
        public event Action<ScanResult> OnSingleResultFound;
        public event Action<IList<ScanResult>> OnBatchResultfound;
        public event Action<ScanFailure> OnErrorScanning;

        public override void OnScanResult(ScanCallbackType callbackType, ScanResult result)
        {
            OnSingleResultFound?.Invoke(result);
        }

        public override void OnBatchScanResults(IList<ScanResult> results)
        {
            OnBatchResultfound?.Invoke(results);
        }

        public override void OnScanFailed(ScanFailure errorCode)
        {
            OnErrorScanning?.Invoke(errorCode);
        }
    }


    /// <summary>
    /// Turns the GATT callback overrides into events. The connection-state event passes only the
    /// client and status, not the new state.
    /// </summary>
    public class GATTCallBacks : BluetoothGattCallback
    {

        public event Action<BluetoothGatt, GattStatus> OnConnectStateChangeOccured;
        public event Action<BluetoothGattCharacteristic> OnCharacteristicsChangeOccured;
        public event Action<BluetoothGatt, GattStatus> OnServicesDiscoveredOccured;
        public event Action<BluetoothGatt, BluetoothGattCharacteristic, GattStatus> OnCharacteristicWriteOccured;
        public event Action<BluetoothGatt, int, GattStatus> OnMtuChangedOccured;
        

        public override void OnConnectionStateChange(BluetoothGatt gatt, [GeneratedEnum] GattStatus status, [GeneratedEnum] ProfileState newState)
        {
            OnConnectStateChangeOccured?.Invoke(gatt, status);
        }

        public override void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {

            OnCharacteristicsChangeOccured?.Invoke(characteristic);
        }

        public override void OnServicesDiscovered(BluetoothGatt GattDevice, [GeneratedEnum] GattStatus status)
        {
            OnServicesDiscoveredOccured?.Invoke(GattDevice, status);
        }

        public override void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, [GeneratedEnum] GattStatus status)
        {
            OnCharacteristicWriteOccured?.Invoke(gatt, characteristic, status);
        }

        public override void OnMtuChanged(BluetoothGatt gatt, int mtu, [GeneratedEnum] GattStatus status)
        {
            OnMtuChangedOccured?.Invoke(gatt, mtu, status);
        }
    }




}
