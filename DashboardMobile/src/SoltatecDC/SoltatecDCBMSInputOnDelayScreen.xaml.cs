/*
 * Shows a picker page of 26 fixed delay choices for the device's BMS input-on delay, marking the
 * entry that equals the decoder's current value and scrolling it to the center. Tapping a
 * different entry moves the mark to it, writes its value into the shared device object and sets
 * SetupChanged to 1. The back handler only pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SoltatecDCBMSInputOnDelayScreen : ContentPage
	{
		QuickLinkEncoderDecoder HomeScreenDecoder;
		public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

		public SoltatecDCBMSInputOnDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			HomeScreenDecoder = UsedDecoder;

			// If no entry matches the current value, this stays 0 and the list scrolls to "0
			// sec.".
			short itemFound = 0;
			// Values are seconds, index-aligned with tempStr; for example, index 17 holds 60,
			// shown as "1 min.".
			ushort[] temp = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 30, 40, 50, 60, 90, 120, 150, 180, 210, 240, 270, 300 };
			string[] tempStr = { "0 sec.", "1 sec.", "2 sec.", "3 sec.", "4 sec.", "5 sec.", "6 sec.", "7 sec.", "8 sec.", "9 sec.", "10 sec.",
				"15 sec.", "20 sec.", "25 sec.", "30 sec.", "40 sec.", "50 sec.", "1 min.",
				"1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.", "4 min. 30 sec.", "5 min." };
			bool isVisible = false;

			for (short x = 0; x < 26; x++)
            {
				if (UsedDecoder.UsedDevice.DataDump_BMSInputOnDelay == temp[x])
                {
					isVisible = true;
					itemFound = Convert.ToInt16(x);
                }
                else
                {
					isVisible = false;
                }
				dataRange.Items.Add(new ValueAndVisible(tempStr[x], isVisible, temp[x]));
			}
			listView.ItemsSource = dataRange.Items;
			listView.ScrollTo(dataRange.Items.ElementAt(itemFound), ScrollToPosition.Center, false);
		}

		void ReturnToPage(System.Object sender, System.EventArgs e)
		{
			Navigation.PopAsync();
		}

		void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
		{
			ValueAndVisible objData = e.Item as ValueAndVisible;
			// Tapping the entry that is already set changes nothing, so SetupChanged is not
			// raised.
			if (HomeScreenDecoder.UsedDevice.DataDump_BMSInputOnDelay != objData.FunctionValue)
			{
				foreach (ValueAndVisible data in dataRange.Items)
				{
					// Entries are matched by label, and each label is unique, so exactly one entry
					// ends up marked.
					if (objData.StringValue == data.StringValue)
					{
						data.isVisible = true;
					}
					else
					{
						data.isVisible = false;
					}
				}
				HomeScreenDecoder.UsedDevice.DataDump_BMSInputOnDelay = objData.FunctionValue;
				HomeScreenDecoder.UsedDevice.SetupChanged = 1;
			}
		}
    }
}
