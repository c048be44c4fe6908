/*
 * Lists the values 0 to 99 for the device's alarm 3 off value, then marks and centres the one the
 * device holds. Tapping another value moves the mark, writes that value into the device shared
 * through the decoder and flags the setup as changed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularAlarm3OffValueSoCScreen : ContentPage
	{
		QuickLinkEncoderDecoder HomeScreenDecoder;

		public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

		public ExpertModularAlarm3OffValueSoCScreen (QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent ();
			NavigationPage.SetHasNavigationBar(this, false);
			HomeScreenDecoder = UsedDecoder;


			// If the stored value lies outside 0 to 99, nothing is marked and the list scrolls to
			// its first item.
			int setFirstElement = 0;
			for (short i = 0; i < 100; i++)
			{
				if (UsedDecoder.UsedDevice.DataDump_Alarm3OffValue == i)
				{
					dataRange.Items.Add(new ValueAndVisible(i, true, (ushort)i));
					// Each item sits at the index equal to its value, so ElementAt below finds it;
					// for example, value 42 is item 42.
					setFirstElement = i;
				}
				else
				{
					dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
				}
			}
			listView.ItemsSource = dataRange.Items;
			listView.ScrollTo(dataRange.Items.ElementAt(setFirstElement), ScrollToPosition.Center, false);
		}

		private void ReturnToPage(object sender, EventArgs e)
		{
			this.Navigation.PopAsync();
		}

		private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			ValueAndVisible item = e.Item as ValueAndVisible;
			// Tapping the value already stored changes nothing and leaves SetupChanged as it was.
			if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue != item.FunctionValue)
			{
				foreach (ValueAndVisible element in dataRange.Items)
				{
					if (item.IntValue == element.IntValue)
					{
						element.isVisible = true;
					}
					else
					{
						element.isVisible = false;
					}
				}
				HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = item.FunctionValue;
				HomeScreenDecoder.UsedDevice.SetupChanged = 1;
				
			}
		}
	}
}
