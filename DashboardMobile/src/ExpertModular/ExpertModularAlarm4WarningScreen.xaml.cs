/*
 * Lists the three alarm 4 warning modes and writes the tapped mode back to the shared decoder's
 * device. The constructor adds one ValueAndVisible per mode, marks the entry whose index equals
 * the device's current value, and scrolls to it. Tapping a different entry moves the mark and sets
 * SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Dashboard_Mobile.MainPage;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularAlarm4WarningScreen : ContentPage
	{
		QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm4WarningScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent ();
			NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // If the stored value is outside 0 to 2, no entry is marked and the list scrolls to
            // the first entry, since this stays 0.
            ushort meUshortCaution = 0;
            string[] meString = { "Off", "Visible", "Visible + Audible" };
            bool changeIt = false;

            for (ushort i = 0; i < 3; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm4Warning == i)
                {
                    changeIt = true;
                    meUshortCaution = i;
                }
                else
                    changeIt = false;
                // The index i becomes the entry's FunctionValue, which a tap writes back to the
                // device.
                dataRange.Items.Add(new ValueAndVisible(meString[i], changeIt, i));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(meUshortCaution), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible choicePage = e.Item as ValueAndVisible;

            // Tapping the already-selected mode does nothing, so SetupChanged is set only on a
            // real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Warning != choicePage.FunctionValue)
            {
                // Entries are matched by their label, and the three labels differ, so only the
                // tapped entry stays marked.
                foreach (var uniqueItem in dataRange.Items)
                {
                    if (choicePage.StringValue == uniqueItem.StringValue)
                    {
                        uniqueItem.isVisible = true;
                    }
                    else
                        uniqueItem.isVisible = false;
                };

                //------Sending sound to the backend
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4Warning = (ushort)choicePage.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
