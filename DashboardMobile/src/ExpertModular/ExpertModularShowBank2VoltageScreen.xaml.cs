/*
 * Lets the user set the device's DataDump_ShowBank2Voltage value to Off or On. The constructor
 * builds a two-row list whose row index equals the stored value, marks the row matching the
 * current value and scrolls to it. Tapping a different row moves the mark, writes that row's value
 * to the shared device object and sets SetupChanged to 1.
 */
using Xamarin.Forms;
using System;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularShowBank2VoltageScreen : ContentPage
    {

        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible {};

        public ExpertModularShowBank2VoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int visibalities = 0;
            string[] tempStrings = {"Off", "On"};
            bool tempVisible = false;

            for (short iter = 0; iter < 2; iter ++)
            {
                // If the stored value is neither 0 nor 1, no row is marked and visibalities stays
                // 0, so the list scrolls to "Off".
                if (UsedDecoder.UsedDevice.DataDump_ShowBank2Voltage == iter)
                {
                    tempVisible = true;
                    visibalities = iter;
                }
                else
                {
                    tempVisible = false;
                }

                dataRange.Items.Add(
                    new ValueAndVisible(
                        tempStrings[iter],
                        tempVisible,
                        (ushort)iter
                        )
                    );
            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(System.Linq.Enumerable.ElementAt(dataRange.Items, visibalities), ScrollToPosition.Center, false);
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            // Leaving the page undoes nothing, because a tapped choice is already written to the
            // device.
            this.Navigation.PopAsync();
        }

        void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {

            ValueAndVisible TabbedItem = e.Item as ValueAndVisible;

            // Tapping the row that is already selected changes nothing, so SetupChanged is only
            // set on a real change.
            if(HomeScreenDecoder.UsedDevice.DataDump_ShowBank2Voltage != TabbedItem.FunctionValue)
            {
                foreach(ValueAndVisible subItem in dataRange.Items)
                {
                    // Rows are matched by label text, and the two labels differ, so exactly one
                    // row ends up marked.
                    if(TabbedItem.StringValue == subItem.StringValue)
                    {
                        subItem.isVisible = true;
                    }
                    else
                    {
                        subItem.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_ShowBank2Voltage = TabbedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
