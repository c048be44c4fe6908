// Stand-in for Xamarin.Forms.Forms (Xamarin.Forms.Platform.Android): Init sets the platform services,
// Device.Info, the system resources, the renderers of the loaded assemblies, and the Xamarin.Essentials
// hooks (the version from the manifest's android:versionName, the phone's display, opened addresses).
using System;
using Android.Content;
using Android.OS;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Device.SetIdiom(TargetIdiom.Phone);
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new PhoneDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Platform.Android.Platform.Init(activity);

            VersionTracking.CurrentVersion = (string)global::Android.App.Application.Manifest.Attribute(global::Android.App.Application.AndroidNs + "versionName");
            DeviceDisplay.MainDisplayInfo = new DisplayInfo(Platform.Android.Platform.ScreenWidth * Platform.Android.Platform.Density,
                Platform.Android.Platform.ScreenHeight * Platform.Android.Platform.Density, Platform.Android.Platform.Density);
            Launcher.Opened = uri => Console.WriteLine("Opened: " + uri);
            IsInitialized = true;
        }
    }
}
