/*
 * A picker page for the exit current of one of four charge programs, stored as an index on the
 * device object held by the shared decoder. The constructor builds 19 rows, each showing 1 plus
 * half its index, and flags the row whose index equals the program's stored value. Tapping a
 * different row moves that flag to it, writes the row's index back to the device and sets
 * SetupChanged to 1. The device is changed as soon as a row is tapped, so leaving the page needs
 * no save step.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCExitCurrentScreen : ContentPage
    {
        /// <summary>
        /// Shared decoder whose UsedDevice holds the four per-program exit current indexes; writes
        /// go straight into that object, so anything else holding the same decoder sees them.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Selects which field is read and written: 0 to 3 map to Program1 to Program4, and any
        /// other value matches no switch case.
        /// </summary>
        ushort ChargeProgramNumber;
        /// <summary>
        /// Filled once by the constructor with 19 rows, indexes 0 to 18.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public SoltatecDCExitCurrentScreen(QuickLinkEncoderDecoder UsedDecoder, ushort ChargeProgram)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            ChargeProgramNumber = ChargeProgram;
            // With a ChargeProgramNumber outside 0 to 3 no case runs, so this stays false and no
            // row is flagged.
            bool Was_found = false;
            // i serves both as the index stored on the device and as the basis of the shown value.
            for (short i = 0; i < 19; i++)
            {
                switch (ChargeProgramNumber)
                {
                    case 0:
                        if (UsedDecoder.UsedDevice.DataDump_Program1ExitCurrent == i)
                            Was_found = true;
                        else
                            Was_found = false;
                        break;
                    case 1:
                        if (UsedDecoder.UsedDevice.DataDump_Program2ExitCurrent == i)
                            Was_found = true;
                        else
                            Was_found = false;
                        break;
                    case 2:
                        if (UsedDecoder.UsedDevice.DataDump_Program3ExitCurrent == i)
                            Was_found = true;
                        else
                            Was_found = false;
                        break;
                    case 3:
                        if (UsedDecoder.UsedDevice.DataDump_Program4ExitCurrent == i)
                            Was_found = true;
                        else
                            Was_found = false;
                        break;
                }

                // The shown value steps by 0.5 from 1.0: i = 0 gives 1.0, i = 5 gives 3.5, i = 18
                // gives 10.0. The flag marks the stored row, and i is kept as FunctionValue, the
                // value later written back.
                dataRange.Items.Add(new ValueAndVisible((1 + ((float)i / 2)), Was_found, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
        }

        private void ReturnToPage(object sender, System.EventArgs e)
        {
            // Nothing needs saving here, because taps have already been written to the device.
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            ValueAndVisible EntryReceived = e.Item as ValueAndVisible;

            switch (ChargeProgramNumber)
            {
                case 0:
                    // Only acts when the tapped index differs from the stored one, so tapping the
                    // current row leaves the device and SetupChanged untouched.
                    if(HomeScreenDecoder.UsedDevice.DataDump_Program1ExitCurrent != EntryReceived.FunctionValue)
                    {
                        // Each row has a distinct FloatValue, so this leaves exactly one row, the
                        // tapped one, with isVisible set.
                        foreach(ValueAndVisible iterator in dataRange.Items)
                        {
                            if (EntryReceived.FloatValue == iterator.FloatValue)
                                iterator.isVisible = true;
                            else
                                iterator.isVisible = false;
                        }
                        HomeScreenDecoder.UsedDevice.DataDump_Program1ExitCurrent = EntryReceived.FunctionValue;
                        // Marks the device setup as edited; nothing on this page clears it.
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                // Cases 1 to 3 repeat case 0 against the Program2 to Program4 fields.
                case 1:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program2ExitCurrent != EntryReceived.FunctionValue)
                    {
                        foreach (ValueAndVisible iterator in dataRange.Items)
                        {
                            if (EntryReceived.FloatValue == iterator.FloatValue)
                                iterator.isVisible = true;
                            else
                                iterator.isVisible = false;
                        }
                        HomeScreenDecoder.UsedDevice.DataDump_Program2ExitCurrent = EntryReceived.FunctionValue;
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                case 2:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program3ExitCurrent != EntryReceived.FunctionValue)
                    {
                        foreach (ValueAndVisible iterator in dataRange.Items)
                        {
                            if (EntryReceived.FloatValue == iterator.FloatValue)
                                iterator.isVisible = true;
                            else
                                iterator.isVisible = false;
                        }
                        HomeScreenDecoder.UsedDevice.DataDump_Program3ExitCurrent = EntryReceived.FunctionValue;
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                case 3:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program4ExitCurrent != EntryReceived.FunctionValue)
                    {
                        foreach (ValueAndVisible iterator in dataRange.Items)
                        {
                            if (EntryReceived.FloatValue == iterator.FloatValue)
                                iterator.isVisible = true;
                            else
                                iterator.isVisible = false;
                        }
                        HomeScreenDecoder.UsedDevice.DataDump_Program4ExitCurrent = EntryReceived.FunctionValue;
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
            }
        }
    }
}
