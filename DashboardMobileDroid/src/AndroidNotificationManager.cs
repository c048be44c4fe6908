/*
 * Posts local Android notifications for the shared INotificationManager interface and is
 * registered as its Xamarin.Forms dependency. The constructor calls Initialize, which creates the
 * notification channel and sets the static Instance, but only for the first object.
 * SendNotification makes sure the channel exists, then Show builds the notification. Tapping the
 * notification opens MainActivity with the title and message as extras under TitleKey and
 * MessageKey.
 */
using System;

using Xamarin.Forms;

[assembly: Dependency(typeof(Dashboard_Mobile.Droid.AndroidNotificationManager))]
namespace Dashboard_Mobile.Droid
{
    class AndroidNotificationManager : INotificationManager
    {
        /// <summary>
        /// Show builds each notification for this ID, so it must match the channel registered in
        /// CreateNotificationChannel.
        /// </summary>
        const string channelId = "default";
        const string channelName = "Default";
        const string channelDescription = "The default channel for notifications.";

        /// <summary>
        /// Keys for the intent extras set in Show; they are public so the activity that receives
        /// the intent can read them back.
        /// </summary>
        public const string TitleKey = "title";
        public const string MessageKey = "message";

        bool channelInitialized = false;
        /// <summary>
        /// Both counters go up by one on every Show. Each notification therefore gets its own
        /// notify ID, and its pending intent gets its own request code. A repeated notify ID would
        /// replace the earlier notification.
        /// </summary>
        int messageId = 0;
        int pendingIntentId = 0;

        /// <summary>
        /// Set only by CreateNotificationChannel and used by Show, so the channel step must run
        /// before the first Show.
        /// </summary>
        global::Android.App.NotificationManager manager;

        public static AndroidNotificationManager Instance { get; private set; }


        public AndroidNotificationManager()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Only the first instance creates the channel and becomes Instance. A later instance
            // keeps manager null here, but its SendNotification still creates the channel because
            // its channelInitialized is false.
            if (Instance == null)
            {
                CreateNotificationChannel();
                Instance = this;
            }
        }

        public void SendNotification(string title, string message)
        {
            if (!channelInitialized)
            {
                CreateNotificationChannel();
            }

            Show(title, message);
        }

        public void Show(string title, string message)
        {
            var intent = new Android.Content.Intent(Android.App.Application.Context, typeof(MainActivity));
            intent.PutExtra(TitleKey, title);
            intent.PutExtra(MessageKey, message);

            // UpdateCurrent overwrites the extras of a pending intent that has the same request
            // code. The rising pendingIntentId keeps the title and message of each notification
            // apart.
            var pendingIntent = Android.App.PendingIntent.GetActivity(Android.App.Application.Context, pendingIntentId++, intent, Android.App.PendingIntentFlags.UpdateCurrent);

            // From Android 8 the channel's importance governs how the notification is shown, while
            // priority, defaults and visibility here apply on older versions. SetAutoCancel
            // removes the notification when it is tapped.
            var notification = new AndroidX.Core.App.NotificationCompat.Builder(Android.App.Application.Context, channelId)
                .SetContentIntent(pendingIntent)
                .SetContentTitle(title)
                .SetContentText(message)
                .SetLargeIcon(global::Android.Graphics.BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, Resource.Drawable.default_icon))
                .SetSmallIcon(Resource.Drawable.default_icon)
                .SetAutoCancel(true)
                .SetPriority((int)Android.App.NotificationPriority.Max)
                .SetVisibility((int)Android.App.NotificationVisibility.Public)
                .SetDefaults((int)Android.App.NotificationDefaults.Sound | (int)Android.App.NotificationDefaults.Vibrate)
                .SetVibrate(new long[0])
                .Build();

            manager.Notify(messageId++, notification);
        }

        void CreateNotificationChannel()
        {
            // The manager is fetched on every version, but notification channels exist only from
            // API level 26, hence the version check below.
            manager = (Android.App.NotificationManager)Android.App.Application.Context.GetSystemService(Android.App.Application.NotificationService);

            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 26)
            {
                var javaChannelName = new Java.Lang.String(channelName);
                var channel = new Android.App.NotificationChannel(channelId, javaChannelName, Android.App.NotificationImportance.Max)
                {
                    Description = channelDescription
                };
                channel.EnableVibration(true);
                channel.EnableLights(true);
                channel.LockscreenVisibility = Android.App.NotificationVisibility.Public;
                channel.SetShowBadge(true);
                manager.CreateNotificationChannel(channel);
            }

            // The flag is set below API 26 as well, so SendNotification does not repeat the
            // manager lookup.
            channelInitialized = true;
        }




    }
}
