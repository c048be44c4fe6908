/*
 * Lists five status output functions, marks the one the device currently uses and centres it on
 * screen. Tapping a different entry moves the mark and writes that function code back into the
 * device object held by the decoder passed in, flagging the setup as changed.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace Dashboard_Mobile.SoltatecDC
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SoltatecDCStatusOutputScreen : ContentPage
	{
		//Member
		private QuickLinkEncoderDecoder HomeScreenDecoder;
		public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

		public SoltatecDCStatusOutputScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);

			//Get the pointer 
			HomeScreenDecoder = UsedDecoder;

			short StatusOutputValue = 0;
			// The strings and info texts are indexed by function code, so both arrays must keep
			// this order and length five.
			string[] StatusOutputString = new string[5] { "Error", "Input Voltage OK", "Charging", "Charge Complete", "Charging + Charge Complete" };
			string[] StatusOutputInfo = new string[5] { "When an error occurs, the status output will be activated",
															"When the input voltage value is within the configured operating range, the status output will be activated",
															"During the charge process, the status output will be activated",
															"When the charge process has been completed, the status output will be activated",
															"During the charge process or when the charge process has been completed, the status output will be activated"};
			Boolean Visibility = false;
			for (short i = 0; i <= 4; i++)
			{
				// If the device holds a code outside 0 to 4, no entry is marked and
				// StatusOutputValue stays 0.
				if (UsedDecoder.UsedDevice.DataDump_StatusOutputFunction == i)
				{
					Visibility = true;
					StatusOutputValue = i;
				}
				else
				{
					Visibility = false;
				}
				// The index doubles as the function code, so the entry at position 2 ("Charging")
				// carries FunctionValue 2.
				dataRange.Items.Add(new ValueAndVisible(StatusOutputString[i], Visibility, (ushort)i, StatusOutputInfo[i]));
			}
			listView.ItemsSource = dataRange.Items;

			// Example: a device code of 3 scrolls to "Charge Complete"; an unknown code scrolls to
			// "Error".
			listView.ScrollTo(dataRange.Items.ElementAt(StatusOutputValue), ScrollToPosition.Center, false);
		}

		private void ReturnToPage(object sender, EventArgs e)
		{
			Navigation.PopAsync();
		}

		private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			//Part 0
			ValueAndVisible TappedItem = e.Item as ValueAndVisible;

			//Part 1. Check if the current value in the list is the same in the item tapped
			if (HomeScreenDecoder.UsedDevice.DataDump_StatusOutputFunction != TappedItem.FunctionValue)
			{
				//Set new parameter
				foreach (ValueAndVisible item in dataRange.Items)
				{
					// Matching by display text works because all five strings differ, so exactly
					// one entry ends up marked.
					if (TappedItem.StringValue == item.StringValue)
					{
						item.isVisible = true;
					}
					else
					{
						item.isVisible = false;
					}
				}

				//Set Service for sending

				HomeScreenDecoder.UsedDevice.DataDump_StatusOutputFunction = TappedItem.FunctionValue;
				// Set only when the value really changed; re-tapping the current entry leaves both
				// fields untouched.
				HomeScreenDecoder.UsedDevice.SetupChanged = 1;
			}
		}
	}
}
