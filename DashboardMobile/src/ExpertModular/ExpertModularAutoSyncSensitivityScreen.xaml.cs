/*
 * Shows auto-sync sensitivity values 0 to 10 in a list, marks the device's current value and
 * scrolls it to the middle. Tapping a different value moves the mark and writes the new value
 * straight into the shared device settings. It also flags the setup as changed.
 */
using System;

using Xamarin.Forms;
using System.Linq;
using Xamarin.Essentials;
using System.Runtime.ExceptionServices;
using System.Net.Http;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
	// Learn more about making custom code visible in the Xamarin.Forms previewer
	// by visiting https://aka.ms/xamarinforms-previewer
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularAutoSyncSensitivityScreen : ContentPage
	{
		/// <summary>
		/// Kept so the tap handler writes to the same device object the caller passed in.
		/// </summary>
		QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAutoSyncSensitivityScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

			HomeScreenDecoder = UsedDecoder;

            // Items are added in value order, so a value's list index equals the value; stored 7
            // scrolls to index 7. A stored value outside 0 to 10 marks nothing and leaves the
            // scroll at index 0.
            int tempCel = 0;
		    for (short x= 0;x<11;x++)
            {
                if (UsedDecoder.UsedDevice.DataDump_AutoSyncSensitivity == x)
                {
                    dataRange.Items.Add(new ValueAndVisible(x, true, (ushort)x));
                    tempCel = (int)x;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(x, false, (ushort)x));
                }
            }

       
            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(tempCel), Xamarin.Forms.ScrollToPosition.Center, false);
        }

        

         void ReturnToPage(object sender, System.EventArgs e)

        {
            // Nothing is saved here, because each tap has already written its value to the device.
            Navigation.PopAsync();
        }

         void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible t_var = e.Item as ValueAndVisible;

            // Tapping the already selected value does nothing, so the setup-changed flag is not
            // set.
            if (HomeScreenDecoder.UsedDevice.DataDump_AutoSyncSensitivity != t_var.FunctionValue)
            {

                foreach (ValueAndVisible currentItem in dataRange.Items)
                {
                    if (t_var.IntValue == currentItem.IntValue)
                    {
                        currentItem.isVisible = true;
                    }
                    else
                    {
                        currentItem.isVisible = false;
                    }
                }


                HomeScreenDecoder.UsedDevice.DataDump_AutoSyncSensitivity = (ushort)t_var.FunctionValue;

               
                // Set only after a real change.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }

	   

    }
}
