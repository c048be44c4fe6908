/*
 * Hub screen for a device's setup. The constructor clears the device's SetupChanged flag and asks
 * the shared decoder for a function dump. Each time the page appears, it shows a wait wheel and
 * polls ShowDataDump until the dump has arrived, giving up after about ten seconds. Tapping a tile
 * opens a settings sub-screen that shares the same decoder. Saving starts a dump write and polls
 * DumpWriteCompleted until it is nonzero, then either leaves the page or offers a retry.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCSetupScreen : ContentPage
    {
        //Intializing the names of the buttons on the dialogue
        string cancelString = "Cancel";
        /// <summary>
        /// These strings are both button labels and the values the chosen answer is compared
        /// against, so each label and its comparison must stay identical.
        /// </summary>
        string saveString = "Save";
        string dontSaveString = "Don't Save";
        private QuickLinkEncoderDecoder HomeScreenDecoder;


        public SoltatecDCSetupScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Clearing the flag hides the save option until something sets SetupChanged to 1.
            HomeScreenDecoder.UsedDevice.SetupChanged = 0;
            this.Appearing += SoltatecDCSetupScreen_Appearing;

            // The dump is requested only once, here. Later Appearing events, such as returning
            // from a sub-screen, only wait on ShowDataDump, which is already set after the first
            // dump.
            HomeScreenDecoder.RequestFunctionDump();
        }

        private async void SoltatecDCSetupScreen_Appearing(object sender, EventArgs e)
        {
            //Draw wait wheel
            SetupPageContent.IsVisible = false;
            SetupWaitWheel.IsRunning = true;
            SetupWaitWheel.IsEnabled = true;

            //Wait until device dumps setup data
            int count = 0;
            while (HomeScreenDecoder.UsedDevice.ShowDataDump == 0)
            {
                await Task.Delay(100);
                count++;
                // Each pass waits 100 ms, so failure comes after 101 waits, roughly 10.1 seconds.
                if (count > 100)
                {
                    HomeScreenDecoder.UsedDevice.CurrentState = 4;
                    await DisplayAlert("Error retrieving Setup data",null,"OK");
                    await Navigation.PopAsync();
                    return;
                }
            }

            //Remove wait wheel
            SetupPageContent.IsVisible = true;
            SetupWaitWheel.IsRunning = false;
            SetupWaitWheel.IsEnabled = false;

            // This runs on every appearance, so a change flagged while a sub-screen was open shows
            // the save option on return.
            SaveFrame.IsVisible = HomeScreenDecoder.UsedDevice.SetupChanged == 1;
            SaveText.IsVisible = SaveFrame.IsVisible;
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            HomeScreenDecoder.UsedDevice.CurrentState = 4;
            // With no pending changes the page closes at once, with no prompt.
            if (HomeScreenDecoder.UsedDevice.SetupChanged == 1)
            {
                string answer;
                if (Device.RuntimePlatform == Device.iOS)
                {
                    //Draw alert for iOS as an actionsheet
                    answer = await DisplayActionSheet("Save Settings?\n\nWarning! Incorrect settings may damage your battery.", cancelString, null, new string[] { saveString, dontSaveString });
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    //Draw alert for android as a normal alert
                    var DeviceEnableConfirmPopup = await DisplayAlert("Save Settings?", "Warning! Incorrect settings may damage your battery.", saveString, dontSaveString);
                    if (DeviceEnableConfirmPopup)
                    {
                        answer = saveString;
                    }
                    else
                    {
                        answer = dontSaveString;
                    }
                }
                else
                {
                    //Else, assume device cannont save the device data, and e.g. return without saving.
                    answer = dontSaveString;
                }

                //Save or leave without saving settings depending on input
                if (answer == saveString)
                {
                    // No pop is needed here because WriteFunctionDump leaves the page itself after
                    // a successful write.
                    WriteFunctionDump();
                }
                else if (answer == dontSaveString)
                {
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await Navigation.PopAsync();
            }

        }

        void Input_Tapped(System.Object sender, System.EventArgs e)
        {
            // Each sub-screen receives the same decoder, so its edits act on the device state that
            // this page saves.
            Navigation.PushAsync(new SoltatecDCInputSettingsScreen(HomeScreenDecoder));
        }

        void Output_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCOutputSettingsScreen(HomeScreenDecoder));
        }

        void SystemGlobal_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCSystemGlobalSettingsScreen(HomeScreenDecoder));
        }

        void QuickLink_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCQuickLinkSettingsScreen(HomeScreenDecoder));

        }

        private async void Save_Tapped(System.Object sender, System.EventArgs e)
        {
            //Ask for confirmation before continuing
            bool confirmSwitch = await DisplayAlert("Save Settings?", "Warning! Incorrect settings may damage your battery.", saveString, cancelString);
            if (confirmSwitch)
            {
                // Unlike ReturnToPage, CurrentState is set only after the user confirms.
                // Cancelling leaves the state unchanged.
                HomeScreenDecoder.UsedDevice.CurrentState = 4;
                WriteFunctionDump();
            }
        }

        /// <summary>
        /// This is async void and callers do not await it. Controls stay disabled during the write
        /// so the user cannot start a second write or navigate away.
        /// </summary>
        private async void WriteFunctionDump()
        {
            //Draw wait wheel
            ReturnButton.IsEnabled = false;
            SetupPageContent.IsEnabled = false;
            SetupWaitWheel.IsRunning = true;
            SetupWaitWheel.IsEnabled = true;

            //Start transfer of data
            HomeScreenDecoder.StartFunctionDumpWrite();

            //Await completion
            while (HomeScreenDecoder.UsedDevice.DumpWriteCompleted == 0)
                await Task.Delay(100);

            // The wait loop ends on any nonzero value. Only 1 counts as success, and every other
            // nonzero value takes the failure branch.
            if (HomeScreenDecoder.UsedDevice.DumpWriteCompleted == 1)
            {
                //Remove wait wheel
                ReturnButton.IsEnabled = true;
                SetupPageContent.IsEnabled = true;
                SetupWaitWheel.IsRunning = false;
                SetupWaitWheel.IsEnabled = false;

                //Exit the setup screen
                await Navigation.PopAsync();
            }
            else
            {
                //Ask for retry of transfer if error was given
                bool retrySwitch = await DisplayAlert("Failed to Save Setup", "An error occured while saving setup data. Would you like to try again?", "Try Again", dontSaveString);
                if (retrySwitch)
                {
                    // The retry restarts the whole write. Controls are still disabled from this
                    // attempt and stay disabled during the new one.
                    WriteFunctionDump();
                }
                else
                {
                    // The page is left with its controls still disabled, since it is being closed
                    // anyway.
                    await Navigation.PopAsync();
                }
            }
        }
    }
}
