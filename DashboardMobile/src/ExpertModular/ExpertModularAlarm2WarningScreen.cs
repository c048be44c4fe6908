/*
 * Lets the user pick the device's Alarm 2 warning setting from three choices, stored on the
 * decoder passed in. The constructor builds one row per choice, marks the row matching the stored
 * value and scrolls to it. Tapping a different row moves the mark, writes that row's number back
 * to the device and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2WarningScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm2WarningScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int currentSelection = 0;
            string[] tempValues = new String[] { "Off", "Visible", "Visible + Audible" };
            bool isVisible = false;
            // The loop index is also the stored setting value. For example, a stored 1 marks
            // "Visible" and scrolls there. A stored value above 2 marks no row, and the scroll
            // goes to the first row.
            for (ushort i = 0; i < 3; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm2Warning == i)
                {
                    isVisible = true;
                    currentSelection = i;
                }
                else
                {
                    isVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(tempValues[i], isVisible, i));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(currentSelection), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible itemToBeUpdated = e.Item as ValueAndVisible;
            // Tapping the row that is already selected changes nothing and leaves SetupChanged as
            // it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2Warning != itemToBeUpdated.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    // Rows are matched by label text, which works because the three labels differ.
                    if (itemToBeUpdated.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm2Warning = itemToBeUpdated.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
