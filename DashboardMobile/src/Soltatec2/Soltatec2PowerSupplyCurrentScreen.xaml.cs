/*
 * Shows the connected charger's selectable power-supply current limits as a list and writes the
 * chosen one back to the shared device object. The constructor picks four labels by device ID,
 * marks the row whose position equals the stored current setting, and centres the list on that
 * row. Tapping a different row moves the mark to it, stores its position in the device and sets
 * SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2PowerSupplyCurrentScreen : ContentPage
    {
        /// <summary>
        /// Kept from the constructor so the tap handler can read and write the same device object
        /// the caller passed in.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2PowerSupplyCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            this.HomeScreenDecoder = UsedDecoder;

            int index = 0;
            string[] dataText = new string[0];
            bool visValue = false;

            // Each label's array position is the stored setting value, so on an NCx12400 a stored
            // value of 2 shows "40A" marked.
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case (ushort)DeviceList.Chargers.Model_NCx12200:
                    dataText = new string[4]{ "5A"
                                            , "10A"
                                            , "20A"
                                            , "40A"};
                    break;
                case (ushort)DeviceList.Chargers.Model_NCx12400:
                    dataText = new string[4]{ "5A"
                                            , "20A"
                                            , "40A"
                                            , "60A" };
                    break;
                case (ushort)DeviceList.Chargers.Model_NCx12200EU:
                    dataText = new string[4]{ "5A"
                                            , "10A"
                                            , "15A"
                                            , "20A" };
                    break;
                case (ushort)DeviceList.Chargers.Model_NCx12400EU:
                    dataText = new string[4]{ "5A"
                                            , "10A"
                                            , "20A"
                                            , "30A" };
                    break;
                default:
                    break;
            }

            // The loop builds one row per label; for an unlisted device dataText stays empty
            // and no rows are built.
            for (short i = 0; i < dataText.Length; i++)
            {
                // If the stored value is outside the label range, no row is marked and index stays
                // 0, so the list scrolls to the first row.
                if (UsedDecoder.UsedDevice.DataDump_PowerSupplyCurrent == i)
                {
                    visValue = true;
                    index = i;
                }
                else
                {
                    visValue = false;
                }
                dataRange.Items.Add(new ValueAndVisible(dataText[i], visValue, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
            // Needed because ElementAt on an empty list throws, and an unlisted device yields no
            // rows.
            if (dataRange.Items.Any())
                listView.ScrollTo(dataRange.Items.ElementAt(index), ScrollToPosition.Center, false);
        }

        void ReturnToPage(System.Object sender, EventArgs e)
        {
            // Nothing is saved here; a tap has already written the new value to the device.
            Navigation.PopAsync();
        }

        void listView_ItemTapped(System.Object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible rowItem = e.Item as ValueAndVisible;

            // Tapping the already marked row changes nothing and leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_PowerSupplyCurrent != rowItem.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    // Rows are matched by label text, and the labels in each table differ, so
                    // exactly one row ends up marked.
                    if (rowItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_PowerSupplyCurrent = rowItem.FunctionValue;
                // Set only after the new value is stored.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
