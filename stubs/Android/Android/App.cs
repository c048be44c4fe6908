// Stand-in for Android.App of Mono.Android: the Application context (with the app's manifest), Activity
// and the Instrumentation that starts it, and notifications (posting one prints it on the phone).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        static XElement manifest;

        public Application()
        {
            Context = this;
        }

        public static Android.Content.Context Context { get; private set; }

        /// <summary>The app's Properties/AndroidManifest.xml, beside the program.</summary>
        internal static XElement Manifest =>
            manifest ?? (manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")));

        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>The back key: the activity finishes (the app closes).</summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// Only sets IsFinishing; on Android the activity is also destroyed.
        /// </summary>
        public void Finish()
        {
            IsFinishing = true;
        }

        public bool IsFinishing { get; private set; }

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
    }

    /// <summary>How Android drives an activity's life cycle.</summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.PerformCreate(icicle);
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x08000000,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent()
        {
        }

        /// <summary>
        /// Context, intent and flags are ignored; unlike Android, the result starts no activity.
        /// </summary>
        public static PendingIntent GetActivity(Android.Content.Context context, int requestCode, Android.Content.Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    public enum NotificationPriority
    {
        Max = 2,
    }

    public enum NotificationVisibility
    {
        Public = 1,
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2,
    }

    public enum NotificationImportance
    {
        Max = 5,
    }

    public sealed class Notification : Java.Lang.Object
    {
        internal Notification(string channelId, string title, string text)
        {
            ChannelId = channelId;
            Title = title;
            Text = text;
        }

        internal string ChannelId { get; }
        internal string Title { get; }
        internal string Text { get; }
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }
        public string Description { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }

        public void EnableVibration(bool vibration)
        {
        }

        public void EnableLights(bool lights)
        {
        }

        public void SetShowBadge(bool showBadge)
        {
        }
    }

    public sealed class NotificationManager : Java.Lang.Object
    {
        readonly HashSet<string> channels = new HashSet<string>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (channels)
                channels.Add(channel.Id);
        }

        /// <summary>Shows the notification on the phone. From API 26 one without a created channel is dropped.</summary>
        public void Notify(int id, Notification notification)
        {
            lock (channels)
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O && !channels.Contains(notification.ChannelId))
                    return;
            // The id is ignored, so unlike Android a second Notify with the same id does not
            // replace the first.
            Console.WriteLine("Notification: " + notification.Title + ": " + notification.Text);
        }
    }
}
