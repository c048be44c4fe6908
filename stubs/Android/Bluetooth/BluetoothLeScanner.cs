// Stands in for Mono.Android's Android.Bluetooth.LE scanner: while a scan runs, each dongle in range is
// reported about every 200 ms with its name and RSSI, on the main thread as Android does.
using System.Collections.Generic;
using System.Threading;

namespace Android.Bluetooth.LE
{
    public enum ScanCallbackType
    {
        AllMatches = 1
    }

    public enum ScanFailure
    {
    }

    public abstract class ScanCallback
    {
        public virtual void OnScanResult(ScanCallbackType callbackType, ScanResult result) { }
        public virtual void OnBatchScanResults(IList<ScanResult> results) { }
        public virtual void OnScanFailed(ScanFailure errorCode) { }
    }

    public class ScanResult
    {
        public BluetoothDevice Device { get; }
        public int Rssi { get; }

        internal ScanResult(BluetoothDevice device, int rssi)
        {
            Device = device;
            Rssi = rssi;
        }
    }

    public class BluetoothLeScanner
    {
        private readonly Dictionary<ScanCallback, Timer> Scans = new Dictionary<ScanCallback, Timer>();

        public void StartScan(ScanCallback callback)
        {
            lock (Scans)
            {
                // A second start with the same callback is ignored; Android reports OnScanFailed
                // with an already-started error instead.
                if (Scans.ContainsKey(callback))
                {
                    return;
                }
                Scans[callback] = new Timer(_ => Report(callback), null, 200, 200);
            }
        }

        public void StopScan(ScanCallback callback)
        {
            lock (Scans)
            {
                if (Scans.TryGetValue(callback, out Timer timer))
                {
                    timer.Dispose();
                    Scans.Remove(callback);
                }
            }
        }

        private void Report(ScanCallback callback)
        {
            foreach (BluetoothDevice device in DonglesInRange.All())
            {
                ScanResult result = new ScanResult(device, device.NextRssi());
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    bool scanning;
                    lock (Scans)
                    {
                        scanning = Scans.ContainsKey(callback);
                    }
                    if (scanning)
                    {
                        callback.OnScanResult(ScanCallbackType.AllMatches, result);
                    }
                });
            }
        }
    }
}
