/*
 * Declares the Bluetooth operations the app relies on: requesting and setting permission, scanning
 * for devices on behalf of an add page, connecting a chosen device with a QuickLink decoder,
 * sending raw bytes and disconnecting.
 */
using System.Threading.Tasks;

namespace Dashboard_Mobile
{
    public interface IBluetoothInterface
    {
        uint RequestBluetoothPermission(int value);
        void SetBluetoothPermission();
        Task<uint> ConnectToDongleDeviceAddPage(DeviceList DeviceToConnect, QuickLinkEncoderDecoder UsedDecoder);
        Task<uint> ConnectToDongleDeviceManagerPage(DeviceList DeviceToConnect, QuickLinkEncoderDecoder UsedDecoder);
        void SendDataViaBluetooth(byte[] ToSendData);
        void DisconnectBluetooth();
        string GetBluetoothName();
        Task<uint> StartScanAndSetupCallback(DeviceAdd_Page originpage);
        void StopScanForDevices();
    }
}
