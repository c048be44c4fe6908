using System;
using Xamarin.Forms;

namespace Dashboard_Mobile
{
    /// <summary>
    /// Uri is a bindable string only, and nothing shown here connects it to Source.
    /// </summary>
    public class CustomWebView: WebView
    {
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(
                "Uri",
                typeof(string), // le type de la propriété déclarée	
                typeof(CustomWebView), //Le type du controle qui ajoute la propriété
                null, Xamarin.Forms.BindingMode.TwoWay); //La propriété se met a jour dans les 2 sens

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
