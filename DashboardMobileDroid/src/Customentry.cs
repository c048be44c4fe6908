using System.Globalization;

using Android.Content;
using Android.Text.Method;
using Android.Text;
using Android.Widget;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Dashboard_Mobile;


[assembly: ExportRenderer(typeof(Dashboard_Mobile.CustomEntryBox), typeof(Dashboard_Mobile.Droid.Customentry))]
namespace Dashboard_Mobile.Droid
{
    class Customentry : EntryRenderer
    {
        public Customentry(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Control is null until the native view has been created.
            if (Control != null)
            {
                CultureInfo currentculture = CultureInfo.CurrentCulture; //getting current culture of device
                string DecimalSeprator = currentculture.NumberFormat.NumberDecimalSeparator; //getting devices number seprator for decimal numbers
                // Digits and the device culture's decimal separator; no minus sign or grouping
                // characters.
                string allowedchars = "0123456789" + DecimalSeprator; //adding sepratosr to allowed characters

                Control.KeyListener = DigitsKeyListener.GetInstance(allowedchars);
                // Asks for the numeric keyboard with a decimal key. Android then replaces the
                // KeyListener above with its own digits listener for that keyboard, and
                // CustomEntryBox swaps a "." or "," for the culture separator.
                Control.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            }
        }

    }
}
