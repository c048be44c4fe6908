/*
 * Lets the user pick the bank 1 nominal discharge rate from a 20-row list. The shared decoder's
 * device supplies the current rate, whose row is marked and scrolled into view. A tap on a
 * different row moves the mark, writes that row's value back to the device and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularBank1DischargeScreen : ContentPage
	{
		QuickLinkEncoderDecoder HomeScreenDecoder;
		public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
 
		public ExpertModularBank1DischargeScreen (QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent ();
			Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
			HomeScreenDecoder = UsedDecoder;

			// If the stored rate is outside 0 to 19, no row is marked and the list scrolls to the
			// first row.
			int placeHolder = 0;

			for(short i = 0;i < 20;i++){
				if(UsedDecoder.UsedDevice.DataDump_Bank1NominalDischargeRate == i){
					// Each row shows i+1 but stores i, so a stored rate of 4 appears as 5.
					dataRange.Items.Add(new ValueAndVisible((short)(i+1),true, (ushort)i));
					placeHolder = i;
				}else{
					dataRange.Items.Add(new ValueAndVisible((short)(i+1),false, (ushort)i));
				}
			}
			listView.ItemsSource = dataRange.Items;
			listView.ScrollTo(dataRange.Items.ElementAt(placeHolder), ScrollToPosition.Center, false);
		}

		void ReturnToPage (object sender, EventArgs e)
		{
			this.Navigation.PopAsync ();      
		}

		void listView_ItemTapped (object sender, ItemTappedEventArgs e)
		{
			ValueAndVisible Pressed = e.Item as ValueAndVisible;
			// Tapping the row for the already-stored rate changes nothing, so SetupChanged stays
			// as it was.
			if (HomeScreenDecoder.UsedDevice.DataDump_Bank1NominalDischargeRate != Pressed.FunctionValue) {
				foreach (ValueAndVisible i in dataRange.Items) {
					// Displayed values are unique (1 to 20), so exactly the tapped row ends up
					// marked.
					if (Pressed.IntValue == i.IntValue) {
						i.isVisible = true;
					} else {
						i.isVisible = false;
					}
				}
				HomeScreenDecoder.UsedDevice.DataDump_Bank1NominalDischargeRate = Pressed.FunctionValue;
				HomeScreenDecoder.UsedDevice.SetupChanged = 0x1;
			}
		}
	}
}
