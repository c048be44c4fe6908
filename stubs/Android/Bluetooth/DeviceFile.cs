// Stands in for the device behind a QuickLink dongle: its name, signal, PIN, messages and dumps, read from
// one device file (stubs/devices/*.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Android.Bluetooth
{
    /// <summary>
    /// Device file: plain text, one item a line; '#' starts a comment, blank lines are skipped.
    ///   name TEXT         the advertised Bluetooth name (the app lists it only if it contains "QuickLink")
    ///   rssi N [N ...]    the signal strength the scan results report in turn, in dBm
    ///   range SECONDS     the dongle is in range only for this long after the phone starts (default: always)
    ///   pin HHHH          the PIN as typed on the lock screen (four digits, read as hex like the app does)
    ///   announce ANSWER   how the device answers the function dump write announce (0xD500, 0x1FFE0):
    ///                     ack (the default), nak (a negative acknowledge) or silent (no answer)
    ///   PGN XX XX ...     a PGN in hex (EE00, 1F018), then its data bytes in hex:
    ///     EE00                the NAME, sent when the app requests it (0xEA00)
    ///     1FFEA, 1FFE6, 1FFE2 the status, history and function dump; lines of the same dump append in
    ///                         order; a dump goes out in 64-byte blocks (the last one filled with 00)
    ///     any other PGN       a message of the status table, broadcast in file order about once a
    ///                         second and on each SendAll; a later line for the same PGN replaces it
    ///   after SECONDS PGN XX ...  from SECONDS after the app first listens, this message of the status table
    ///                     takes these bytes (the device's value changes)
    /// </summary>
    internal class DeviceFile
    {
        public const uint StatusDump = 0x1FFEA;
        public const uint HistoryDump = 0x1FFE6;
        public const uint FunctionDump = 0x1FFE2;

        public class Change
        {
            public double Seconds;
            public uint Pgn;
            public byte[] Data;
        }

        public string Name;
        public int[] Rssi = { 0 };
        public double Range = double.PositiveInfinity;
        public int Pin = -1;
        public string Announce = "ack";
        public readonly List<KeyValuePair<uint, byte[]>> Messages = new List<KeyValuePair<uint, byte[]>>();
        public readonly Dictionary<uint, byte[]> Dumps = new Dictionary<uint, byte[]>();
        public readonly List<Change> Changes = new List<Change>();

        public static DeviceFile Load(string path)
        {
            DeviceFile file = new DeviceFile();
            Dictionary<uint, List<byte>> dumps = new Dictionary<uint, List<byte>>();
            int lineNumber = 0;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                lineNumber++;
                string line = rawLine.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                string rest = parts.Length > 1 ? parts[1].Trim() : "";
                try
                {
                    switch (parts[0].ToLowerInvariant())
                    {
                        case "name":
                            file.Name = rest;
                            break;
                        case "rssi":
                            file.Rssi = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                                .Select(r => int.Parse(r, CultureInfo.InvariantCulture)).ToArray();
                            break;
                        case "range":
                            file.Range = double.Parse(rest, CultureInfo.InvariantCulture);
                            break;
                        case "after":
                            string[] change = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                            if (change.Length < 3)
                            {
                                throw new FormatException();
                            }
                            file.Changes.Add(new Change
                            {
                                Seconds = double.Parse(change[0], CultureInfo.InvariantCulture),
                                Pgn = uint.Parse(change[1], NumberStyles.HexNumber),
                                Data = change.Skip(2).Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray()
                            });
                            break;
                        case "pin":
                            file.Pin = int.Parse(rest, NumberStyles.HexNumber);
                            break;
                        case "announce":
                            if (rest != "ack" && rest != "nak" && rest != "silent")
                            {
                                throw new FormatException();
                            }
                            file.Announce = rest;
                            break;
                        default:
                            uint pgn = uint.Parse(parts[0], NumberStyles.HexNumber);
                            byte[] data = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                                .Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray();
                            if (pgn == StatusDump || pgn == HistoryDump || pgn == FunctionDump)
                            {
                                if (!dumps.ContainsKey(pgn))
                                {
                                    dumps[pgn] = new List<byte>();
                                }
                                dumps[pgn].AddRange(data);
                            }
                            else
                            {
                                file.Messages.RemoveAll(m => m.Key == pgn);
                                file.Messages.Add(new KeyValuePair<uint, byte[]>(pgn, data));
                            }
                            break;
                    }
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    throw new FormatException(path + ":" + lineNumber + ": cannot read \"" + rawLine + "\"");
                }
            }
            foreach (KeyValuePair<uint, List<byte>> dump in dumps)
            {
                while (dump.Value.Count % 64 != 0)
                {
                    dump.Value.Add(0x00);
                }
                file.Dumps[dump.Key] = dump.Value.ToArray();
            }
            if (file.Name == null)
            {
                throw new FormatException(path + ": no name line");
            }
            return file;
        }
    }
}
