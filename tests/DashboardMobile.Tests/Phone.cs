using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace DashboardMobile.Tests
{
    /// <summary>
    /// The app on the phone (stubs/Phone), started as Android starts it, in a process and data folder of
    /// its own, driven by a piped script. Dispose removes the data folder.
    /// </summary>
    public class Phone : IDisposable
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));

        public string History => Path.Combine(Data, "history");

        public static readonly string Root = FindRoot();

        public static string DeviceFile(string name) => Path.Combine(Root, "stubs", "devices", name + ".txt");

        public void Dispose() => Directory.Delete(Data, true);

        static string FindRoot()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "DashboardMobile.sln")))
                root = Path.GetDirectoryName(root);
            return root;
        }

        /// <summary>
        /// Runs the built phone with the dongles of these device files in range and this script; returns
        /// what it printed. A null history leaves the app's data folder as it is.
        /// </summary>
        public string Run(string history, string[] devices, params string[] script)
        {
            Directory.CreateDirectory(Data);
            if (history != null)
                File.WriteAllText(History, history);
            string configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(Root, "stubs", "Phone", "bin", configuration, "net10.0", "Phone.dll"));
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(Data);
            foreach (string device in devices)
            {
                start.ArgumentList.Add("--device");
                start.ArgumentList.Add(device);
            }
            using (var phone = Process.Start(start))
            {
                phone.StandardInput.Write(string.Join("\n", script.Append("quit")) + "\n");
                phone.StandardInput.Close();
                var output = phone.StandardOutput.ReadToEndAsync();
                Assert.True(phone.WaitForExit(180000), "the phone did not quit");
                return output.Result;
            }
        }

        /// <summary>The screens the script's `show` commands printed, in order.</summary>
        public static string[] Shown(string output) => output.Split("> show").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();

        /// <summary>The screen the last `show` printed.</summary>
        public static string LastShown(string output) => output.Substring(output.LastIndexOf("> show"));
    }
}
