/*
 * Shows a list of 198 time steps for the device's DataDump_Alarm2OnValue, marks the stored one and
 * writes a tapped choice back. The constructor builds the labels, marks the entry equal to the
 * stored value and scrolls to it. A tap on a different entry moves the mark, stores the new value
 * and sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OnValueTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm2OnValueTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // Stays 0 when the stored value is outside 0..197, so the list then opens at its top
            // with nothing marked.
            int usedvalueforscrooltoposition = 0;
            string UsedStringValue;
            bool UsedBoolValue;


            for (short i = 0; i < 198; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm2OnValue == i)
                {
                    UsedBoolValue = true;
                    usedvalueforscrooltoposition = i;
                }
                else UsedBoolValue = false;

                // Indexes 0..58 read "1 min." to "59 min." and later ones go up in 10-minute
                // steps, e.g. 60 gives 1 hour 10 min. and 197 gives "24 hour".
                if (i < 59)
                {
                    UsedStringValue = (i + 1) + " min.";
                }
                else
                {
                    int minuttenstring2 = i - 59;
                    int urenstring = 1 + (minuttenstring2) / 6;
                    minuttenstring2 = ((minuttenstring2) % 6) * 10;
                    UsedStringValue = urenstring + " hour";

                    if (minuttenstring2 != 0)
                    {
                        UsedStringValue += " " + minuttenstring2 + " min.";
                    }
                }

                dataRange.Items.Add(new ValueAndVisible(UsedStringValue, UsedBoolValue, (ushort)i));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(usedvalueforscrooltoposition), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var usedvalue = e.Item as ValueAndVisible;

            // Tapping the entry that is already stored changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue != usedvalue.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // Each label is unique, so only the tapped entry stays marked.
                    if (usedvalue.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else item.isVisible = false;
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = usedvalue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
