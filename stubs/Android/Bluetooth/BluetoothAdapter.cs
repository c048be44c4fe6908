// Stands in for Mono.Android's Android.Bluetooth adapter and remote device: the phone's Bluetooth radio,
// switched on, with the QuickLink dongles the phone put in range (DonglesInRange.Add).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Bluetooth.LE;

namespace Android.Bluetooth
{
    public enum Bond
    {
        None = 10,
        Bonding = 11,
        Bonded = 12
    }

    /// <summary>
    /// The dongles the radio can reach. The phone adds one per device file; a dongle whose file gives a
    /// range leaves that many seconds after it was added.
    /// </summary>
    public static class DonglesInRange
    {
        internal static readonly List<BluetoothDevice> Devices = new List<BluetoothDevice>();

        public static void Add(string deviceFilePath)
        {
            BluetoothDevice device = new BluetoothDevice(new QuickLinkDongle(DeviceFile.Load(deviceFilePath)));
            lock (Devices)
            {
                Devices.Add(device);
            }
        }

        internal static List<BluetoothDevice> All()
        {
            lock (Devices)
            {
                return Devices.Where(d => (DateTime.Now - d.Added).TotalSeconds < d.Dongle.File.Range).ToList();
            }
        }
    }

    public class BluetoothAdapter
    {
        private static readonly BluetoothAdapter Adapter = new BluetoothAdapter();
        private readonly BluetoothLeScanner Scanner = new BluetoothLeScanner();

        public static BluetoothAdapter DefaultAdapter
        {
            get { return Adapter; }
        }

        public bool IsEnabled { get; private set; } = true;

        public bool Enable()
        {
            IsEnabled = true;
            return true;
        }

        public BluetoothLeScanner BluetoothLeScanner
        {
            get { return Scanner; }
        }
    }

    /// <summary>
    /// One dongle as the phone sees it. Bonding is "Just Works": Bonding at once, Bonded a moment later,
    /// and it stays bonded.
    /// </summary>
    public class BluetoothDevice
    {
        internal readonly QuickLinkDongle Dongle;
        internal readonly DateTime Added = DateTime.Now;
        private int Scans;

        internal BluetoothDevice(QuickLinkDongle dongle)
        {
            Dongle = dongle;
        }

        public string Name
        {
            get { return Dongle.File.Name; }
        }

        public Bond BondState { get; private set; } = Bond.None;

        /// <summary>The signal of the next scan result: the device file's values in turn.</summary>
        internal int NextRssi()
        {
            return Dongle.File.Rssi[Scans++ % Dongle.File.Rssi.Length];
        }

        public bool CreateBond()
        {
            if (BondState != Bond.None)
            {
                return false;
            }
            BondState = Bond.Bonding;
            Task.Run(async () =>
            {
                await Task.Delay(300);
                BondState = Bond.Bonded;
            });
            return true;
        }

        public BluetoothGatt ConnectGatt(Android.Content.Context context, bool autoConnect, BluetoothGattCallback callback)
        {
            BluetoothGatt gatt = new BluetoothGatt(this, callback);
            gatt.Connect();
            return gatt;
        }
    }
}
