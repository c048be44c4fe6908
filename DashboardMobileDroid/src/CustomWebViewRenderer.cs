/*
 * Android renderer for CustomWebView. When a new element is attached, it lets file pages reach any
 * origin and loads a file from the app's bundled assets under Content, using the element's Uri as
 * the file name.
 */
using System;
using System.Net;

using Android.Content;

using Dashboard_Mobile;
using Dashboard_Mobile.Droid;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomWebView), typeof(CustomWebViewRenderer))]
namespace Dashboard_Mobile.Droid
{
    public class CustomWebViewRenderer : WebViewRenderer
    {
        public CustomWebViewRenderer(Context context) : base(context)
        {
            // Do nothing.
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            // NewElement is null when the element is being detached, and then nothing is loaded.
            if (e.NewElement != null)
            {
                var customWebView = Element as CustomWebView;
                Control.Settings.AllowUniversalAccessFromFileURLs = true;
                Control.LoadUrl(String.Format("file:///android_asset/Content/{0}", WebUtility.UrlEncode(customWebView.Uri)));
            }
        }
    }
}
