// Stands in for a QuickLink dongle and the device behind it: it reads the
// app's frames, answers each from the device file and from what the app wrote, and broadcasts its status
// table about once a second while the app listens. It holds no values of its own.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.Bluetooth
{
    internal class QuickLinkDongle
    {
        private const byte SourceAddress = 0x80;
        private const byte DestinationAddress = 0xFF;
        /// <summary>Bytes per notification at the dongle's MTU.</summary>
        private const int Payload = BluetoothGatt.DongleMtu - 3;

        private class Notification
        {
            public BluetoothGatt Gatt;
            public BluetoothGattCharacteristic Characteristic;
            public byte[] Value;
        }

        internal readonly DeviceFile File;
        private readonly object Sync = new object();
        private readonly List<uint> TableOrder = new List<uint>();
        private readonly Dictionary<uint, byte[]> Messages = new Dictionary<uint, byte[]>();
        private readonly Dictionary<uint, byte[]> Dumps = new Dictionary<uint, byte[]>();
        private int Pin;
        private byte[] StagedFunctionDump;
        private readonly List<byte> Incoming = new List<byte>();
        private BluetoothGatt Talker;
        private BluetoothGattCharacteristic TalkOn;
        private Timer Broadcast;
        private readonly BlockingCollection<Notification> Outgoing = new BlockingCollection<Notification>();
        private readonly List<DeviceFile.Change> Changes;
        private DateTime? FirstListened;

        internal QuickLinkDongle(DeviceFile file)
        {
            File = file;
            foreach (KeyValuePair<uint, byte[]> message in file.Messages)
            {
                TableOrder.Add(message.Key);
                Messages[message.Key] = message.Value.ToArray();
            }
            foreach (KeyValuePair<uint, byte[]> dump in file.Dumps)
            {
                Dumps[dump.Key] = dump.Value.ToArray();
            }
            Pin = file.Pin;
            Changes = file.Changes.ToList();
            new Thread(SendNotifications) { IsBackground = true, Name = "QuickLink " + file.Name }.Start();
        }

        /// <summary>
        /// The app enabled notifications (or indications) on this characteristic: talk to it from now on,
        /// starting with the status table.
        /// </summary>
        internal void StartTalking(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic)
        {
            lock (Sync)
            {
                Talker = gatt;
                TalkOn = characteristic;
                Incoming.Clear();
                FirstListened = FirstListened ?? DateTime.Now;
                Broadcast?.Dispose();
                Broadcast = new Timer(_ =>
                {
                    lock (Sync)
                    {
                        ApplyChanges();
                        SendTable();
                    }
                }, null, 0, 1000);
            }
        }

        internal void StopTalking(BluetoothGatt gatt)
        {
            lock (Sync)
            {
                if (Talker != gatt)
                {
                    return;
                }
                Talker = null;
                TalkOn = null;
                Broadcast?.Dispose();
                Broadcast = null;
            }
        }

        /// <summary>
        /// One write from the app. Frames may span writes: the app writes a frame longer than 20 bytes
        /// in 20-byte pieces.
        /// </summary>
        internal void Receive(byte[] value)
        {
            lock (Sync)
            {
                foreach (byte b in value)
                {
                    if (b == 0xAA)
                    {
                        Incoming.Clear();
                        Incoming.Add(b);
                    }
                    else if (Incoming.Count > 0)
                    {
                        Incoming.Add(b);
                        if (b == 0x99)
                        {
                            byte[] frame = Incoming.ToArray();
                            Incoming.Clear();
                            ReadFrame(frame);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// AA | SA DA PGNlo PGNhi LEN DATA CHK (escaped: A9, value ^ 0x20) | 99. A frame whose length or
        /// checksum is wrong is dropped.
        /// </summary>
        private void ReadFrame(byte[] frame)
        {
            List<byte> bytes = new List<byte>();
            bool escape = false;
            for (int i = 1; i < frame.Length - 1; i++)
            {
                byte b = frame[i];
                if (b == 0xA9)
                {
                    escape = true;
                    continue;
                }
                if (escape)
                {
                    b ^= 0x20;
                    escape = false;
                }
                bytes.Add(b);
            }
            if (bytes.Count < 6 || bytes[4] != bytes.Count - 6 || bytes.Sum(b => b) % 256 != 0)
            {
                return;
            }
            uint pgn = (uint)(bytes[3] << 8 | bytes[2]);
            if (pgn >= 0xF000)
            {
                pgn |= 0x10000;
            }
            Answer(bytes[0], pgn, bytes.GetRange(5, bytes[4]).ToArray());
        }

        private void Answer(byte source, uint pgn, byte[] data)
        {
            switch (pgn)
            {
                case 0xEA00: // request for the PGN in data[0..2]: a dump, or a message such as the NAME (EE00)
                    if (data.Length >= 3)
                    {
                        uint requested = (uint)(data[2] << 16 | data[1] << 8 | data[0]);
                        if (Dumps.ContainsKey(requested))
                        {
                            SendDump(requested, requested);
                        }
                        else if (Messages.ContainsKey(requested))
                        {
                            Send(requested, Messages[requested]);
                        }
                    }
                    break;
                case 0xD400: // dump request: 2 status, 1 history, 0 function
                    if (data.Length >= 1 && data[0] == 2)
                    {
                        SendDump(DeviceFile.StatusDump, DeviceFile.StatusDump);
                    }
                    else if (data.Length >= 1 && data[0] == 1)
                    {
                        SendDump(DeviceFile.HistoryDump, DeviceFile.HistoryDump);
                    }
                    else if (data.Length >= 1 && data[0] == 0)
                    {
                        SendDump(DeviceFile.FunctionDump, 0xD600);
                    }
                    break;
                case 0xEF00: // SendAll
                case 0x1F003:
                    SendTable();
                    break;
                case 0xD500: // function dump write: announce
                case 0x1FFE0:
                    if (File.Announce == "silent")
                    {
                        break;
                    }
                    if (File.Announce == "ack" && Dumps.ContainsKey(DeviceFile.FunctionDump))
                    {
                        StagedFunctionDump = Dumps[DeviceFile.FunctionDump].ToArray();
                        Acknowledge(source, pgn, true);
                    }
                    else
                    {
                        Acknowledge(source, pgn, false);
                    }
                    break;
                case 0xD600: // function dump write: one block, [offset lo, offset hi, 0x40, 0x00] + 64 bytes
                case 0x1FFE2:
                    int offset = data.Length >= 2 ? data[1] << 8 | data[0] : 0;
                    if (StagedFunctionDump != null && data.Length == 68 && data[2] == 0x40 && offset + 64 <= StagedFunctionDump.Length)
                    {
                        Array.Copy(data, 4, StagedFunctionDump, offset, 64);
                        Acknowledge(source, pgn, true);
                    }
                    else
                    {
                        Acknowledge(source, pgn, false);
                    }
                    break;
                case 0xD700: // function dump write: finalize
                case 0x1FFE3:
                    if (StagedFunctionDump != null)
                    {
                        Dumps[DeviceFile.FunctionDump] = StagedFunctionDump;
                        StagedFunctionDump = null;
                        Acknowledge(source, pgn, true);
                    }
                    else
                    {
                        Acknowledge(source, pgn, false);
                    }
                    break;
                case 0xE400: // reset
                case 0x1FFF8:
                    Acknowledge(source, pgn, data.Length == 8);
                    break;
                case 0xE300: // lock (1) or unlock (0) with the PIN in data[4..7]
                case 0x1FFFA:
                    LockOrUnlock(source, pgn, data);
                    break;
                case 0xEB00: // write fields of PGN data[0..2], length data[3]; 0xFF leaves a byte as it is
                    Write(source, pgn, data);
                    break;
                case 0x1F001: // rename, deprecated: the 32 name bytes of 0x1F000
                    if (Messages.ContainsKey(0x1F000) && data.Length == Messages[0x1F000].Length)
                    {
                        Messages[0x1F000] = data;
                        Acknowledge(source, pgn, true);
                        Send(0x1F000, data);
                    }
                    else
                    {
                        Acknowledge(source, pgn, false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The lock state is bits 7-6 of byte 3 of 0x1F00E (01 locked, 00 unlocked). Locking sets the PIN;
        /// unlocking needs it. The app sends the PIN as four bytes: a = ~pin + 0x79B9, b = pin + 0x9E37,
        /// then P1 ^= P0, P2 ^= P1, P3 ^= P2, P0 ^= P3; b comes back as
        /// (P3 ^ P2) &lt;&lt; 8 | (P2 ^ P1).
        /// </summary>
        private void LockOrUnlock(byte source, uint pgn, byte[] data)
        {
            if (data.Length != 8 || data[0] > 1 || !Messages.ContainsKey(0x1F00E) || Messages[0x1F00E].Length < 4)
            {
                Acknowledge(source, pgn, false);
                return;
            }
            int pin = (((data[7] ^ data[6]) << 8 | (data[6] ^ data[5])) - 0x9E37) & 0xFFFF;
            bool locking = data[0] == 1;
            if (locking || (Pin >= 0 && pin == Pin))
            {
                if (locking)
                {
                    Pin = pin;
                }
                byte[] mode = Messages[0x1F00E];
                mode[3] = (byte)((mode[3] & 0x3F) | (locking ? 0x40 : 0x00));
                Acknowledge(source, pgn, true);
            }
            else
            {
                Acknowledge(source, pgn, false);
            }
            Send(0x1F00E, Messages[0x1F00E]);
        }

        private void Write(byte source, uint pgn, byte[] data)
        {
            uint target = data.Length >= 4 ? (uint)(data[2] << 16 | data[1] << 8 | data[0]) : 0;
            if (data.Length < 4 || !Messages.ContainsKey(target) || data.Length != 4 + data[3] || data[3] > Messages[target].Length)
            {
                Acknowledge(source, pgn, false);
                return;
            }
            byte[] message = Messages[target];
            for (int i = 0; i < data[3]; i++)
            {
                if (data[4 + i] != 0xFF)
                {
                    message[i] = data[4 + i];
                }
            }
            Acknowledge(source, pgn, true);
            Send(target, message);
        }

        /// <summary>0xE800: [0 ACK / 1 NAK, FF, FF, FF, requester, acknowledged PGN (3 bytes LE)].</summary>
        private void Acknowledge(byte source, uint pgn, bool positive)
        {
            Send(0xE800, new byte[] { (byte)(positive ? 0 : 1), 0xFF, 0xFF, 0xFF, source, (byte)pgn, (byte)(pgn >> 8), (byte)(pgn >> 16) });
        }

        /// <summary>The device file's value changes whose time has come replace their messages.</summary>
        private void ApplyChanges()
        {
            foreach (DeviceFile.Change change in Changes.Where(c => (DateTime.Now - FirstListened.Value).TotalSeconds >= c.Seconds).ToList())
            {
                if (!Messages.ContainsKey(change.Pgn))
                {
                    TableOrder.Add(change.Pgn);
                }
                Messages[change.Pgn] = change.Data.ToArray();
                Changes.Remove(change);
            }
        }

        /// <summary>Every message of the status table but the NAME, in the device file's order.</summary>
        private void SendTable()
        {
            foreach (uint pgn in TableOrder)
            {
                if (pgn != 0xEE00)
                {
                    Send(pgn, Messages[pgn]);
                }
            }
        }

        /// <summary>The dump in 64-byte blocks, ascending: [offset lo, offset hi, 0x40, 0x00] + 64 bytes.</summary>
        private void SendDump(uint dump, uint onPgn)
        {
            if (!Dumps.ContainsKey(dump))
            {
                return;
            }
            byte[] bytes = Dumps[dump];
            for (int offset = 0; offset < bytes.Length; offset += 64)
            {
                List<byte> block = new List<byte> { (byte)offset, (byte)(offset >> 8), 0x40, 0x00 };
                block.AddRange(bytes.Skip(offset).Take(64));
                Send(onPgn, block.ToArray());
            }
        }

        /// <summary>
        /// Frames one message (the wire PGN is its low 16 bits; every byte between AA and 99 escaped) and
        /// queues it as notifications of at most 20 bytes.
        /// </summary>
        private void Send(uint pgn, byte[] data)
        {
            if (Talker == null)
            {
                return;
            }
            List<byte> body = new List<byte> { SourceAddress, DestinationAddress, (byte)pgn, (byte)(pgn >> 8), (byte)data.Length };
            body.AddRange(data);
            body.Add((byte)(0x100 - body.Sum(b => b) % 256));
            List<byte> frame = new List<byte> { 0xAA };
            foreach (byte b in body)
            {
                if (b == 0x99 || b == 0xA9 || b == 0xAA)
                {
                    frame.Add(0xA9);
                    frame.Add((byte)(b ^ 0x20));
                }
                else
                {
                    frame.Add(b);
                }
            }
            frame.Add(0x99);
            for (int i = 0; i < frame.Count; i += Payload)
            {
                Outgoing.Add(new Notification { Gatt = Talker, Characteristic = TalkOn, Value = frame.Skip(i).Take(Payload).ToArray() });
            }
        }

        /// <summary>Hands the queued notifications to the app one by one, about 8 ms apart.</summary>
        private void SendNotifications()
        {
            foreach (Notification notification in Outgoing.GetConsumingEnumerable())
            {
                Thread.Sleep(8);
                lock (Sync)
                {
                    if (notification.Gatt != Talker)
                    {
                        continue;
                    }
                }
                notification.Gatt.Notify(notification.Characteristic, notification.Value);
            }
        }
    }
}
