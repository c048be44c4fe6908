// Stand-in for the Android views that the renderers wrap: Android.Widget.EditText with its KeyListener
// and input type (Android.Text), and Android.Webkit.WebView, which loads the app's assets.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        ClassNumber = 2,
        NumberFlagDecimal = 8192,
    }
}

namespace Android.Text.Method
{
    public interface IKeyListener
    {
        /// <summary>The characters of typed that this listener lets into the text.</summary>
        string Filter(string typed);
    }

    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        readonly string accepted;

        DigitsKeyListener(string accepted)
        {
            this.accepted = accepted;
        }

        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);

        public string Filter(string typed) => new string(typed.Where(c => accepted.IndexOf(c) >= 0).ToArray());
    }
}

namespace Android.Widget
{
    public class EditText : Java.Lang.Object
    {
        string text = "";

        public event EventHandler TextChanged;

        public Android.Text.Method.IKeyListener KeyListener { get; set; }
        public Android.Text.InputTypes InputType { get; set; } = Android.Text.InputTypes.ClassText;

        /// <summary>The longest text the user can type; 0 for no limit.</summary>
        internal int MaxLength { get; set; }

        public string Text
        {
            get => text;
            set
            {
                if (value == text)
                    return;
                text = value ?? "";
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Phone hook: one key typed on the keyboard, let in only if the KeyListener accepts it.</summary>
        public void TypeKey(char key)
        {
            string typed = KeyListener == null ? key.ToString() : KeyListener.Filter(key.ToString());
            if (typed.Length > 0 && (MaxLength <= 0 || Text.Length < MaxLength))
                Text += typed;
        }
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public class WebView : Java.Lang.Object
    {
        const string AssetPrefix = "file:///android_asset/";

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>Phone hook: the text the loaded page shows.</summary>
        public string Text { get; private set; } = "";

        /// <summary>Loads the app's assets (its Assets folder beside the program); there is no network.</summary>
        public void LoadUrl(string url)
        {
            string file = url.StartsWith(AssetPrefix) ? Path.Combine(AppContext.BaseDirectory, "Assets", Uri.UnescapeDataString(url.Substring(AssetPrefix.Length))) : null;
            if (file == null || !File.Exists(file))
            {
                Text = "Webpage not available: " + url;
                return;
            }
            string html = Regex.Replace(File.ReadAllText(file), "<head>.*?</head>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ").Trim());
        }
    }
}
