/*
 * Lets the user pick the alarm 1 off time from a list and writes the chosen index into the device
 * data held by the shared decoder. The constructor builds 198 labelled entries, marks the current
 * value and centres it, and a tap moves the mark, stores the new value and sets SetupChanged.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OffValueTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm1OffValueTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int returnIndex = 0;
            String TranslatedNumber;
            bool isVisible = false;

            //198 entries, functionValue 0 to 197
            for (short i = 0; i < 198; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1OffValue == i)
                {
                    isVisible = true;
                    returnIndex = i;
                }
                else
                {
                    isVisible = false;
                }

                // Indices 0 to 58 are labelled 1 to 59 minutes.
                if (i < 59)
                {
                    TranslatedNumber = (i + 1).ToString() + " min.";
                }
                else
                {
                    // From index 59 the labels go up in 10-minute steps starting at 1 hour; for
                    // example, i = 74 gives hourTemp 15, hour 3 and minute 30, so the label is "3
                    // hour 30 min.", and i = 197 gives "24 hour".
                    int hourTemp = i - 59;
                    int hour = 1 + hourTemp / 6;
                    int minute = (hourTemp % 6) * 10;
                    TranslatedNumber = hour.ToString() + " hour";
                    if (minute != 0) TranslatedNumber += " " + minute.ToString() + " min.";
                }

                dataRange.Items.Add(new ValueAndVisible(TranslatedNumber, isVisible, (ushort)i));
            }


            listView.ItemsSource = dataRange.Items;

            // If the stored value matches no index, returnIndex stays 0 and the list scrolls to
            // the first entry.
            listView.ScrollTo(dataRange.Items.ElementAt(returnIndex), ScrollToPosition.Center, false);
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            ValueAndVisible obj = e.Item as ValueAndVisible;
            // Tapping the entry that is already selected does nothing, so SetupChanged is left as
            // it is.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue != obj.FunctionValue)
            {
                //draw the data again
                foreach (ValueAndVisible value in dataRange.Items)
                {
                    // Entries are matched by label, and each label is unique, so only the tapped
                    // entry ends up marked.
                    if (obj.StringValue == value.StringValue)
                    {
                        value.isVisible = true;
                    }
                    else
                    {
                        value.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = obj.FunctionValue;

                HomeScreenDecoder.UsedDevice.SetupChanged = 1;

            }
        }
    }
}
