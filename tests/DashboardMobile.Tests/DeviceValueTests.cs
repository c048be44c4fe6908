using Dashboard_Mobile;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// The function dump's raw codes as ELMEVEXDevice turns them into the texts the setup rows show.
    /// </summary>
    public class DeviceValueTests
    {
        [Theory]
        [InlineData(58, "59 min.")]
        [InlineData(59, "1 hour")]
        [InlineData(62, "1 hour 30 min.")]
        public void TimeLowCodeShowsMinutesThenHours(ushort code, string shown)
        {
            // Type 4 picks the time format. From code 59 on, each code adds 10 minutes: 62 is 60 +
            // 3 × 10 = 90 minutes.
            var device = new ELMEVEXDevice { DataDump_Alarm1Type = 4 };
            device.DataDump_Alarm1OffValue = code;
            Assert.Equal(shown, device.DataDump_String_Alarm1OffValue);
        }

        [Theory]
        [InlineData(989, "99.9A")]
        [InlineData(990, "100.0A")]
        [InlineData(1189, "199.5A")]
        [InlineData(1190, "200.0A")]
        [InlineData(1589, "599.0A")]
        [InlineData(1590, "600.0A")]
        public void CurrentCodeRunsOnTheOneTo600AmpScale(ushort code, string shown)
        {
            // Type 5 picks the current scale. It runs in 0.1 A steps up to 989, 0.5 A steps from
            // 990 (1189 is 100 + 199 × 0.5), and 1 A steps from 1190.
            var device = new ELMEVEXDevice { DataDump_Alarm3Type = 5 };
            device.DataDump_Alarm3OnValue = code;
            Assert.Equal(shown, device.DataDump_String_Alarm3OnValue);
        }
    }
}
