// Stand-in for Xamarin.Essentials: the served package only throws off its platforms. Holds the members
// the app calls; the platform (stubs/Android) tells it the app's version, the phone's display and where
// an opened address goes.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        /// <summary>Set by the platform from the manifest's android:versionName.</summary>
        public static string CurrentVersion { get; set; }
    }

    public static class Launcher
    {
        /// <summary>The phone's handler of an opened address.</summary>
        public static Action<string> Opened { get; set; }

        public static Task OpenAsync(string uri)
        {
            Opened?.Invoke(uri);
            return Task.CompletedTask;
        }
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>Set by the platform to the phone's display.</summary>
        public static DisplayInfo MainDisplayInfo { get; set; }
    }

    public static class UnitConverters
    {
        public static double CelsiusToFahrenheit(double celsius) => celsius * 9.0 / 5.0 + 32.0;
    }

    public static class Permissions
    {
    }
}
