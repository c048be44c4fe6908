// The phone: starts the app the way Android does (Application context, then the launcher activity's
// OnCreate) on its one UI thread, prints the screen whenever it changes, and reads the user's commands,
// one a line, from standard input. Options: --device FILE (a dongle in range; repeatable), --data DIR
// (the app's data folder), --deny-location (the user denies the location permission).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;

namespace Phone
{
    static class Program
    {
        static Activity activity;

        static void Main(string[] args)
        {
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DashboardMobile");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--device")
                    Android.Bluetooth.DonglesInRange.Add(args[++i]);
                else if (args[i] == "--data")
                    data = args[++i];
                else if (args[i] == "--deny-location")
                    AndroidX.Core.App.ActivityCompat.UserDenies = true;
                else
                {
                    Console.Error.WriteLine("usage: Phone [--device FILE]... [--data DIR] [--deny-location] < commands");
                    Environment.Exit(2);
                }
            }
            // The app's LocalApplicationData is its own folder.
            data = Path.GetFullPath(data);
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);

            Looper.PrepareMainLooper();
            var ui = new Handler(Looper.MainLooper);
            ui.Post(Start);
            new Thread(() => Commands.Run(ui, () => activity)) { IsBackground = true }.Start();
            Screen.WatchForChanges(ui);
            Looper.Loop();
        }

        /// <summary>Android's start: the Application context, then the launcher activity and its OnCreate.</summary>
        static void Start()
        {
            new Application();
            Type launcher = Assembly.Load("DashboardMobileDroid").GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            activity = (Activity)Activator.CreateInstance(launcher);
            new Instrumentation().CallActivityOnCreate(activity, null);
        }
    }
}
