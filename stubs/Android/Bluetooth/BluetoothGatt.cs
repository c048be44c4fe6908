// Stands in for Mono.Android's Android.Bluetooth GATT client (BluetoothGatt, its callback, services,
// characteristics, descriptors) connected to one QuickLink dongle: service ...CA100 with ...CA101 (indicate)
// and ...CA102 (notify), each with its 0x2902 descriptor; callbacks come a few ms later on another thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Java.Util;

namespace Android.Bluetooth
{
    public enum GattStatus
    {
        Success = 0
    }

    public enum ProfileState
    {
        Disconnected = 0,
        Connected = 2
    }

    public abstract class BluetoothGattCallback
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }
        public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status) { }
        public virtual void OnMtuChanged(BluetoothGatt gatt, int mtu, GattStatus status) { }
        public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }
        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }
    }

    public class BluetoothGattService
    {
        internal readonly UUID Uuid;
        public IList<BluetoothGattCharacteristic> Characteristics { get; } = new List<BluetoothGattCharacteristic>();

        internal BluetoothGattService(UUID uuid)
        {
            Uuid = uuid;
        }
    }

    public class BluetoothGattCharacteristic
    {
        public UUID Uuid { get; }
        /// <summary>True for ...CA101, whose client configuration takes the indication value.</summary>
        internal readonly bool Indicates;
        internal readonly List<BluetoothGattDescriptor> Descriptors = new List<BluetoothGattDescriptor>();
        private byte[] Value;

        internal BluetoothGattCharacteristic(UUID uuid, bool indicates)
        {
            Uuid = uuid;
            Indicates = indicates;
        }

        public bool SetValue(byte[] value)
        {
            Value = value;
            return true;
        }

        public byte[] GetValue()
        {
            return Value;
        }

        public BluetoothGattDescriptor GetDescriptor(UUID uuid)
        {
            return Descriptors.FirstOrDefault(d => d.Uuid.ToString() == uuid.ToString());
        }
    }

    public class BluetoothGattDescriptor
    {
        public static IList<byte> EnableNotificationValue { get { return new byte[] { 0x01, 0x00 }; } }
        public static IList<byte> EnableIndicationValue { get { return new byte[] { 0x02, 0x00 }; } }
        public static IList<byte> DisableNotificationValue { get { return new byte[] { 0x00, 0x00 }; } }

        internal readonly UUID Uuid;
        internal readonly BluetoothGattCharacteristic Characteristic;
        private byte[] Value;

        internal BluetoothGattDescriptor(UUID uuid, BluetoothGattCharacteristic characteristic)
        {
            Uuid = uuid;
            Characteristic = characteristic;
        }

        public bool SetValue(byte[] value)
        {
            Value = value;
            return true;
        }

        internal byte[] GetValue()
        {
            return Value;
        }
    }

    /// <summary>
    /// One connection to one dongle. As on Android, one write (characteristic or descriptor) can be
    /// pending at a time; a write while one is pending returns false and is dropped. The written value is
    /// taken when the write is called, handed to the dongle a few ms later, and then OnCharacteristicWrite
    /// follows on that other thread.
    /// </summary>
    public class BluetoothGatt : IDisposable
    {
        internal const string ServiceUuid = "65333333-a115-11e2-9e9a-0800200ca100";
        internal const string IndicateUuid = "65333333-a115-11e2-9e9a-0800200ca101";
        internal const string NotifyUuid = "65333333-a115-11e2-9e9a-0800200ca102";
        internal const string ClientConfigUuid = "00002902-0000-1000-8000-00805f9b34fb";
        /// <summary>The dongle's ATT MTU: 20-byte payloads both ways.</summary>
        internal const int DongleMtu = 23;

        private readonly BluetoothDevice Device;
        private readonly BluetoothGattCallback Callback;
        private readonly object Sync = new object();
        private bool Connected;
        private bool Pending;
        private bool Closed;
        private BluetoothGattService Service;
        private readonly HashSet<BluetoothGattCharacteristic> NotifyLocally = new HashSet<BluetoothGattCharacteristic>();

        internal BluetoothGatt(BluetoothDevice device, BluetoothGattCallback callback)
        {
            Device = device;
            Callback = callback;
        }

        internal void Connect()
        {
            Later(50, () =>
            {
                Connected = true;
                Callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Connected);
            });
        }

        public bool DiscoverServices()
        {
            if (!Connected)
            {
                return false;
            }
            Later(20, () =>
            {
                BluetoothGattService service = new BluetoothGattService(UUID.FromString(ServiceUuid));
                foreach (string uuid in new[] { IndicateUuid, NotifyUuid })
                {
                    BluetoothGattCharacteristic characteristic = new BluetoothGattCharacteristic(UUID.FromString(uuid), uuid == IndicateUuid);
                    characteristic.Descriptors.Add(new BluetoothGattDescriptor(UUID.FromString(ClientConfigUuid), characteristic));
                    service.Characteristics.Add(characteristic);
                }
                Service = service;
                Callback.OnServicesDiscovered(this, GattStatus.Success);
            });
            return true;
        }

        public BluetoothGattService GetService(UUID uuid)
        {
            if (Service != null && Service.Uuid.ToString() == uuid.ToString())
            {
                return Service;
            }
            return null;
        }

        public bool RequestMtu(int mtu)
        {
            if (!Connected)
            {
                return false;
            }
            Later(10, () => Callback.OnMtuChanged(this, Math.Min(mtu, DongleMtu), GattStatus.Success));
            return true;
        }

        public bool SetCharacteristicNotification(BluetoothGattCharacteristic characteristic, bool enable)
        {
            lock (Sync)
            {
                if (enable)
                {
                    NotifyLocally.Add(characteristic);
                }
                else
                {
                    NotifyLocally.Remove(characteristic);
                }
            }
            return true;
        }

        /// <summary>
        /// Writing the client configuration of ...CA101 with the indication value, or of ...CA102 with
        /// the notification value, starts the dongle talking on it; the disable value stops it.
        /// </summary>
        public bool WriteDescriptor(BluetoothGattDescriptor descriptor)
        {
            byte[] value = descriptor.GetValue();
            if (value == null || !StartWrite())
            {
                return false;
            }
            value = value.ToArray();
            Later(5, () =>
            {
                if (Connected && descriptor.Uuid.ToString() == ClientConfigUuid)
                {
                    IList<byte> enable = descriptor.Characteristic.Indicates ? BluetoothGattDescriptor.EnableIndicationValue : BluetoothGattDescriptor.EnableNotificationValue;
                    if (value.SequenceEqual(enable))
                    {
                        Device.Dongle.StartTalking(this, descriptor.Characteristic);
                    }
                    else if (value.SequenceEqual(BluetoothGattDescriptor.DisableNotificationValue))
                    {
                        Device.Dongle.StopTalking(this);
                    }
                }
                EndWrite();
            });
            return true;
        }

        public bool WriteCharacteristic(BluetoothGattCharacteristic characteristic)
        {
            byte[] value = characteristic.GetValue();
            if (value == null || !StartWrite())
            {
                return false;
            }
            value = value.ToArray();
            Later(5, () =>
            {
                if (Connected)
                {
                    Device.Dongle.Receive(value);
                }
                EndWrite();
                Callback.OnCharacteristicWrite(this, characteristic, GattStatus.Success);
            });
            return true;
        }

        public void Disconnect()
        {
            lock (Sync)
            {
                if (!Connected)
                {
                    return;
                }
                Connected = false;
            }
            Device.Dongle.StopTalking(this);
            Later(20, () => Callback.OnConnectionStateChange(this, GattStatus.Success, ProfileState.Disconnected));
        }

        /// <summary>Unregisters the client, as Android's close does: the link ends and no callback follows.</summary>
        public void Close()
        {
            Disconnect();
            Closed = true;
        }

        /// <summary>
        /// Releases the managed peer only, as Mono.Android's Dispose does; the link ends with Disconnect.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// A notification or indication from the dongle, delivered only while connected and enabled
        /// locally. The app reads the value from the characteristic it is handed; each notification
        /// gets its own characteristic object carrying that value, so a write the app is preparing on
        /// the service's characteristic (SetValue) cannot overwrite it in between.
        /// </summary>
        internal void Notify(BluetoothGattCharacteristic characteristic, byte[] value)
        {
            lock (Sync)
            {
                if (!Connected || !NotifyLocally.Contains(characteristic))
                {
                    return;
                }
            }
            BluetoothGattCharacteristic notified = new BluetoothGattCharacteristic(characteristic.Uuid, characteristic.Indicates);
            notified.SetValue(value);
            Callback.OnCharacteristicChanged(this, notified);
        }

        private bool StartWrite()
        {
            lock (Sync)
            {
                if (!Connected || Pending)
                {
                    return false;
                }
                Pending = true;
                return true;
            }
        }

        private void EndWrite()
        {
            lock (Sync)
            {
                Pending = false;
            }
        }

        private void Later(int milliseconds, Action action)
        {
            Task.Run(async () =>
            {
                await Task.Delay(milliseconds);
                if (!Closed)
                {
                    action();
                }
            });
        }
    }
}
