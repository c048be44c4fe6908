using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Dashboard_Mobile;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// The frame rules of what the dongle sends, read by the app's own decoder
    /// loop: the notifications go in through ReceivedDataBytes as the Bluetooth side hands them over.
    /// </summary>
    public class DecoderFrameTests
    {
        /// <summary>Device name "done" (0x1F000): the last frame of each run.</summary>
        const string Done = "AA 80 FF 00 F0 20 64 6F 6E 65 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 00 CB 99";

        /// <summary>
        /// Runs the decoder on these notifications and returns it once the closing name frame is read.
        /// The device counts as known (its ID set), so the decoder only reads and requests nothing;
        /// ResetDecoder then parks its loop.
        /// </summary>
        static QuickLinkEncoderDecoder Decode(params string[] notifications)
        {
            var decoder = new QuickLinkEncoderDecoder { HomeScreenAlarmList = new AlarmList() };
            decoder.UsedDevice.SOLRODOR_DeviceID = 2596;
            foreach (string notification in notifications.Append(Done))
                decoder.ReceivedDataBytes(notification.Split(' ').Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray());
            Task.Run(() => decoder.MainDecoderCode(new ObservableCollection<DeviceList>(), new XDocument()));
            bool read = SpinWait.SpinUntil(() => decoder.UsedDevice.SOLRODOR_DeviceName == "done", 10000);
            decoder.ResetDecoder();
            Assert.True(read, "the decoder did not read the frames");
            return decoder;
        }

        [Fact]
        public void EscapedBytesAreRestoredAlsoAcrossNotificationsAndInTheChecksum()
        {
            var decoder = Decode(
                // 0x1F018 with data 00 00 99 04 AA 38 7A A9, split inside the escape of 0x99
                "AA 80 FF 18 F0 08 00 00 A9", "B9 04 A9 8A 38 7A A9 89 CF 99",
                // 0x1F02C whose checksum 0x99 goes out escaped
                "AA 80 FF 2C F0 08 00 00 34 05 00 12 7A FF A9 B9 99");
            Assert.Equal(0x0499, decoder.UsedDevice.SOLRODOR_BB1Voltage);
            Assert.Equal(0x7A38AAu, decoder.UsedDevice.SOLRODOR_BB1Current);
            Assert.Equal(0xA9, decoder.UsedDevice.SOLRODOR_BB1Temp);
            Assert.Equal(0x0534, decoder.UsedDevice.SOLRODOR_BB3Voltage);
        }

        [Fact]
        public void FramesBreakingARuleAreDroppedAndTheNextFrameIsRead()
        {
            var decoder = Decode(
                // 0x1F022 with a wrong checksum
                "AA 80 FF 22 F0 08 00 00 28 05 00 12 7A FF B0 99",
                // 0x1F019 whose length says 9 for 8 data bytes
                "AA 80 FF 19 F0 09 FF FF 80 0F 7A 60 02 7A 8C 99",
                // 0x1F02C with 7 bytes, one short of its minimum
                "AA 80 FF 2C F0 07 00 00 28 05 00 12 7A A5 99",
                // a frame cut off by the next start byte, then 0x1F00E with its minimum of 4 bytes
                "AA 80 FF 22 F0 08 00", "AA 80 FF 0E F0 04 0B FF FF 7F F7 99");
            Assert.DoesNotContain(0x1F022u, decoder.ReceivedPGNs);
            Assert.DoesNotContain(0x1F019u, decoder.ReceivedPGNs);
            Assert.DoesNotContain(0x1F02Cu, decoder.ReceivedPGNs);
            Assert.Equal(0, decoder.UsedDevice.SOLRODOR_BB2Voltage);
            Assert.Contains(0x1F00Eu, decoder.ReceivedPGNs);
            Assert.Equal(11, decoder.UsedDevice.SOLRODOR_OperatingMode);
        }
    }
}
