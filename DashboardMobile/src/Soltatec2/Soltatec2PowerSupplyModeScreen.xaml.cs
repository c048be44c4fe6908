/*
 * Shows a two-entry picker for the device's power supply mode and writes the chosen value back
 * into the decoder's device data. The constructor builds the list, marks the entry whose index
 * equals the current DataDump_PowerSupplyEnable as visible, and scrolls to it. Tapping a different
 * entry moves the mark, stores its value and sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2PowerSupplyModeScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler edits the same device object the caller passed in.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        
        public Soltatec2PowerSupplyModeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            string[] StringOptions = { "Off", "On"};
            string[] DetailsOptions = { "Operates as an automatic battery charger",
                                        "Operates as a power supply with fixed output voltage" };
            int ElementToSetinFront = 0;
            bool VisibleSet = false;

            // The index lp is also the stored value, so 0 is Off and 1 is On; both arrays are
            // indexed by lp, so each needs two entries.
            for (short lp = 0; lp < 2; lp++)
            {
                if (UsedDecoder.UsedDevice.DataDump_PowerSupplyEnable == lp)
                {
                    VisibleSet = true;
                    ElementToSetinFront = lp;
                }
                else
                {
                    VisibleSet = false;
                }
                dataRange.Items.Add(new ValueAndVisible(StringOptions[lp], VisibleSet, (ushort)lp, DetailsOptions[lp]));
            }
            listView.ItemsSource = dataRange.Items;
            // If the stored value is neither 0 nor 1, no entry is marked and the list scrolls to
            // Off, since ElementToSetinFront stays 0.
            listView.ScrollTo(dataRange.Items.ElementAt(ElementToSetinFront), ScrollToPosition.MakeVisible, false);

        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible lp = (e.Item as ValueAndVisible);
            // Tapping the mode that is already selected does nothing, so SetupChanged stays as it
            // was.
            if (HomeScreenDecoder.UsedDevice.DataDump_PowerSupplyEnable != lp.FunctionValue)
            {
                foreach (ValueAndVisible p in dataRange.Items)
                {
                    if (lp.StringValue == (p.StringValue))
                    {
                        p.isVisible = true;
                    }
                    else
                    {
                        p.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_PowerSupplyEnable = lp.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
