// Stand-in for AndroidX.Core: runtime permissions (a request shows the system dialog, which the phone's
// user answers Allow unless the phone was started with --deny-location; a permission the manifest does
// not declare is denied without asking, as on Android) and NotificationCompat.Builder.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        internal static readonly HashSet<string> Granted = new HashSet<string>();

        public static Permission CheckSelfPermission(Context context, string permission)
        {
            lock (Granted)
                return Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        /// <summary>Phone hook: the user taps Deny in the permission dialog.</summary>
        public static bool UserDenies { get; set; }

        /// <summary>Answers on the main thread through the activity's OnRequestPermissionsResult.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var declared = Application.Manifest.Elements("uses-permission").Select(e => (string)e.Attribute(Application.AndroidNs + "name")).ToList();
            var results = new Permission[permissions.Length];
            for (int i = 0; i < permissions.Length; i++)
            {
                bool grant = declared.Contains(permissions[i]) && !UserDenies;
                if (grant)
                    lock (Content.ContextCompat.Granted)
                        Content.ContextCompat.Granted.Add(permissions[i]);
                results[i] = grant ? Permission.Granted : Permission.Denied;
            }
            new Handler(Looper.MainLooper).Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            readonly string channelId;
            string title, text;

            public Builder(Context context, string channelId)
            {
                this.channelId = channelId;
            }

            public Builder SetContentIntent(PendingIntent intent) => this;
            public Builder SetContentTitle(string title) { this.title = title; return this; }
            public Builder SetContentText(string text) { this.text = text; return this; }
            public Builder SetLargeIcon(Bitmap icon) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetPriority(int priority) => this;
            public Builder SetVisibility(int visibility) => this;
            public Builder SetDefaults(int defaults) => this;
            public Builder SetVibrate(long[] pattern) => this;

            public Notification Build() => new Notification(channelId, title, text);
        }
    }
}
