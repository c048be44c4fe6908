// Stand-in for the platform services of Xamarin.Forms.Platform.Android (Device.PlatformServices, the
// animation Ticker, Device.Info, the system styles): the one UI thread is the main Looper, timers are
// real timers, and native sizes are plain estimates from the text and font size.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    class AndroidPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light in this stub, unlike Xamarin.Forms on Android, which follows the system's
        /// night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => new Handler(Looper.MainLooper).Post(action);

        public Ticker CreateTicker() => new AndroidTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        /// <summary>Android's text sizes in dp.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Always throws in this stub, unlike Xamarin.Forms, which downloads the stream over HTTP.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("The phone has no network.");

        /// <summary>
        /// Always throws in this stub, unlike Xamarin.Forms, which returns the app's isolated
        /// storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => Xamarin.Essentials.Launcher.OpenAsync(uri.ToString());

        /// <summary>Calls back on the UI thread after each interval until the callback returns false.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            new Handler(Looper.MainLooper).PostDelayed(() =>
            {
                if (callback())
                    StartTimer(interval, callback);
            }, (long)interval.TotalMilliseconds);
        }

        public void QuitApplication() => Environment.Exit(0);

        /// <summary>A plain estimate of what the Android view would measure.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            switch (view)
            {
                case Label label:
                    return TextSize(label.FormattedText?.ToString() ?? label.Text, label.FontSize, widthConstraint, label.Padding.HorizontalThickness, label.Padding.VerticalThickness);
                case Button button:
                    {
                        SizeRequest text = TextSize(button.Text, button.FontSize, widthConstraint, 32, 0);
                        double image = button.ImageSource != null ? 24 + (string.IsNullOrEmpty(button.Text) ? 0 : 10) : 0;
                        return new SizeRequest(new Size(Math.Max(48, text.Request.Width + image), Math.Max(48, text.Request.Height)));
                    }
                case Entry entry:
                    return new SizeRequest(new Size(Math.Max(100, TextSize(entry.Text, entry.FontSize, widthConstraint, 8, 0).Request.Width), 45));
                case Image _:
                case ImageButton _:
                    return new SizeRequest(new Size(24, 24));
                case ActivityIndicator _:
                    return new SizeRequest(new Size(48, 48));
                case Switch _:
                    return new SizeRequest(new Size(50, 30));
                case CollectionView _:
                case ListView _:
                    {
                        double width = double.IsInfinity(widthConstraint) ? 0 : widthConstraint;
                        return new SizeRequest(new Size(width, (Platform.GetRenderer(view) as IItemsRenderer)?.MeasureRows(width) ?? 0));
                    }
                default:
                    // A view without content of its own takes the room it is offered.
                    return new SizeRequest(new Size(double.IsInfinity(widthConstraint) ? 0 : widthConstraint, double.IsInfinity(heightConstraint) ? 0 : heightConstraint));
            }
        }

        /// <summary>Characters about 0.55 of the font size wide, lines 1.2 of it high, wrapped at the width offered.</summary>
        static SizeRequest TextSize(string text, double fontSize, double widthConstraint, double padWidth, double padHeight)
        {
            if (fontSize <= 0)
                fontSize = 14;
            double charWidth = fontSize * 0.55, lineHeight = fontSize * 1.2;
            double available = Math.Max(charWidth, widthConstraint - padWidth);
            double width = 0;
            int lines = 0;
            foreach (string line in (text ?? "").Split('\n'))
            {
                double lineWidth = line.Length * charWidth;
                int wrapped = Math.Max(1, (int)Math.Ceiling(lineWidth / available));
                lines += wrapped;
                width = Math.Max(width, Math.Min(lineWidth, available));
            }
            if (string.IsNullOrEmpty(text))
                lines = 1;
            return new SizeRequest(new Size(width + padWidth, lines * lineHeight + padHeight), new Size(Math.Min(width, charWidth) + padWidth, lineHeight + padHeight));
        }
    }

    /// <summary>Ticks about every 16 ms on the UI thread while animations run.</summary>
    class AndroidTicker : Ticker
    {
        Timer timer;
        int posted;

        protected override void EnableTimer()
        {
            timer = new Timer(_ =>
            {
                if (Interlocked.Exchange(ref posted, 1) == 0)
                    new Handler(Looper.MainLooper).Post(() => { posted = 0; SendSignals(); });
            }, null, 0, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Platform.ScreenWidth * Platform.Density, Platform.ScreenHeight * Platform.Density);
        public override Size ScaledScreenSize => new Size(Platform.ScreenWidth, Platform.ScreenHeight);
        public override double ScalingFactor => Platform.Density;
    }

    /// <summary>The Device.Styles that the platform provides, with Android's text sizes.</summary>
    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            void Add(string key, double fontSize) =>
                resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } } };
            Add(Device.Styles.BodyStyleKey, 16);
            Add(Device.Styles.TitleStyleKey, 24);
            Add(Device.Styles.SubtitleStyleKey, 16);
            Add(Device.Styles.CaptionStyleKey, 12);
            Add(Device.Styles.ListItemTextStyleKey, 16);
            Add(Device.Styles.ListItemDetailTextStyleKey, 14);
            return resources;
        }
    }
}
