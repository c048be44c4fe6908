/*
 * Drives a device's setup hub page through a shared QuickLinkEncoderDecoder. The constructor asks
 * the decoder for a function dump, and each Appearing event polls ShowDataDump until the dump has
 * arrived. The bank and power-supply sub-screens receive the same decoder. Leaving the page, or
 * tapping Save, checks SetupChanged and, after the user confirms, writes the dump back and polls
 * DumpWriteCompleted.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Threading.Tasks;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2SetupScreen : ContentPage
    {
        /// <summary>
        /// The same decoder instance is handed to every sub-screen, so they all work on one
        /// UsedDevice.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        string cancelString = "Cancel";
        string saveString = "Save";
        string dontSaveString = "Don't Save";

        public Soltatec2SetupScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Clearing SetupChanged here makes the Save frame and the exit prompt start hidden;
            // Appearing re-reads the flag each time the page comes back into view.
            UsedDecoder.UsedDevice.SetupChanged = 0;

            this.Appearing += Soltatec2SetupScreen_Appearing;

            // The dump is requested before the page first appears, so the Appearing handler only
            // has to wait for ShowDataDump to become nonzero.
            HomeScreenDecoder.RequestFunctionDump();

        }

        /// <summary>
        /// Runs on every appearance, including returns from sub-screens, so the wait and the Save
        /// visibility check are repeated each time.
        /// </summary>
        private async void Soltatec2SetupScreen_Appearing(object sender, EventArgs e)
        {
            SetupPageContent.IsVisible = false;
            SetupWaitWheel.IsRunning = true;
            SetupWaitWheel.IsEnabled = true;

            int count = 0;
            // Polls every 100 ms; the page gives up once count exceeds 100, about 101 waits or
            // roughly 10 seconds, and then pops itself.
            while (HomeScreenDecoder.UsedDevice.ShowDataDump == 0)
            {
                await Task.Delay(100);
                count ++;
                if (count > 100)
                {
                    HomeScreenDecoder.UsedDevice.CurrentState = 4;
                    await DisplayAlert("Error retrieving Setup data", null, "OK");
                    await Navigation.PopAsync();
                    return;
                }
            }

            
            // A zero power-supply enable gives White and any other value gives ADADAD; the colour
            // is stored on UsedDevice rather than applied to this page.
            if (HomeScreenDecoder.UsedDevice.DataDump_PowerSupplyEnable == 0)
            {
                HomeScreenDecoder.UsedDevice.Color_GreyedOut = Color.White;
            }
            else
            {
                HomeScreenDecoder.UsedDevice.Color_GreyedOut = Color.FromHex("ADADAD");
            }

            SetupPageContent.IsVisible = true;
            SetupWaitWheel.IsRunning = false;
            SetupWaitWheel.IsEnabled = false;

            // The Save frame and its text show only when SetupChanged is exactly 1.
            SaveFrame.IsVisible = HomeScreenDecoder.UsedDevice.SetupChanged == 1;
            SaveText.IsVisible = SaveFrame.IsVisible;
        }

        /// <summary>
        /// On iOS, Cancel returns cancelString, which matches neither branch below, so the page
        /// stays open. Android offers only Save or Don't Save, and any other platform discards
        /// without asking.
        /// </summary>
        private async void ReturnToPage(object sender, EventArgs e)
        {
            HomeScreenDecoder.UsedDevice.CurrentState = 4;

            if (HomeScreenDecoder.UsedDevice.SetupChanged == 1)
            {
                string pressedResult;


                if (Device.RuntimePlatform == Device.iOS)
                {
                    pressedResult = await DisplayActionSheet("Save Settings?\n\nWarning! Incorrect settings may damage your battery.", cancelString, null, saveString, dontSaveString);
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    bool result = await DisplayAlert("Save Settings?", "Warning! Incorrect settings may damage your battery.", saveString, dontSaveString);
                    if (result == true)
                    {
                        pressedResult = saveString;
                    }
                    else
                    {
                        pressedResult = dontSaveString;
                    }
                }
                else
                {
                    pressedResult = dontSaveString;
                }
                if (pressedResult == saveString)
                {
                    // Any nonzero installer lock blocks the write and leaves the page without
                    // saving.
                    if (HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock == 0)
                    {
                        // The call is not awaited; WriteFunctionDump pops the page itself once the
                        // write succeeds.
                        WriteFunctionDump();
                    }
                    else
                    {
                        await DisplayAlert("Installer Lock", "Installer Lock is enabled, cannot save setup.", "OK");
                        await Navigation.PopAsync();
                    }
                }
                else if (pressedResult == dontSaveString)
                {
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        void Bank1_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Soltatec2Bank1SettingsScreen(HomeScreenDecoder));
        }

        void Bank2_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Soltatec2Bank2SettingsScreen(HomeScreenDecoder));
        }

        void Bank3_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Soltatec2Bank3SettingsScreen(HomeScreenDecoder));
        }

        void PowerSupply_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Soltatec2PowerSupplyScreen(HomeScreenDecoder));
        }

        async void Save_Tapped(object sender, EventArgs e)
        {
            bool result = await DisplayAlert("Save Settings?", "Warning! Incorrect settings may damage your battery.", saveString, cancelString);
            if (result == true)
            {
                HomeScreenDecoder.UsedDevice.CurrentState = 4;
                WriteFunctionDump();
            }
        }

        /// <summary>
        /// Disables the page, starts the write, then polls every 100 ms; a DumpWriteCompleted value
        /// of 1 means success and any other nonzero value leads to the retry prompt.
        /// </summary>
        async void WriteFunctionDump()
        {

            ReturnButton.IsEnabled = false;
            SetupPageContent.IsEnabled = false;
            SetupWaitWheel.IsRunning = true;
            SetupWaitWheel.IsEnabled = true;


            HomeScreenDecoder.StartFunctionDumpWrite();

            // Unlike the load wait, this loop has no count limit and ends only when
            // DumpWriteCompleted changes.
            while (HomeScreenDecoder.UsedDevice.DumpWriteCompleted == 0)
            {
                await Task.Delay(100);
            }

            if (HomeScreenDecoder.UsedDevice.DumpWriteCompleted == 1)
            {
                ReturnButton.IsEnabled = true;
                SetupPageContent.IsEnabled = true;
                SetupWaitWheel.IsRunning = false;
                SetupWaitWheel.IsEnabled = false;

                await Navigation.PopAsync();
            }
            else
            {
                bool resultRetry = await DisplayAlert("Failed to Save Setup", "An error occured while saving setup data. Would you like to try again?", "Try Again", dontSaveString);
                if (resultRetry == true)
                {
                    // Retry re-enters the whole method, so the write is started again with
                    // StartFunctionDumpWrite.
                    WriteFunctionDump();
                }
                else
                {
                    await Navigation.PopAsync();
                }
            }
        }
    }
}
