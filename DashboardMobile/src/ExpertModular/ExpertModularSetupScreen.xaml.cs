/*
 * A setup hub page for a device reached through a shared decoder. Construction clears the device's
 * SetupChanged flag, resets alarms and requests a function dump. Each time the page appears it
 * polls until the device reports that the dump is shown, or gives up after about ten seconds.
 * Section taps push sub-screens that share the same decoder. Leaving the page or tapping Save can
 * write the setup back, but only when SOLRODOR_InstallerLock is 0; WriteFunctionDump then polls
 * DumpWriteCompleted until the write ends.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularSetupScreen : ContentPage
    {
        /// <summary>
        /// Passed to every pushed sub-screen, so all of them read and change the same UsedDevice
        /// object this page checks.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder; 
        /// <summary>
        /// ReturnToPage compares the dialog results against these label strings, so changing a
        /// label's text also changes which branch matches.
        /// </summary>
        string cancelString = "Cancel";
        string saveString = "Save";
        string dontSaveString = "Don't Save";

        public ExpertModularSetupScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false); 

            HomeScreenDecoder = UsedDecoder;  
            LockIndicator.BindingContext = UsedDecoder.UsedDevice; 
            // Cleared before the dump request because the Save banner and the exit prompt both
            // test for SetupChanged being exactly 1.
            UsedDecoder.UsedDevice.SetupChanged = 0; 
            // Appearing also fires when a pushed sub-screen is popped, so the Save banner is
            // refreshed after each section visit.
            this.Appearing += ExpertModularSetupScreen_Appearing;
            HomeScreenDecoder.SetAlarmsToDefault();
            HomeScreenDecoder.RequestFunctionDump(); 
        }

        async private void ExpertModularSetupScreen_Appearing(object sender, EventArgs e)
        {
            SetupPageContent.IsVisible = false;
            SetupWaitWheel.IsRunning = true;
            SetupWaitWheel.IsEnabled = true; 
            int count = 0; 
            // Polls every 100 ms. The timeout hits when count reaches 101, which is roughly ten
            // seconds of waiting.
            while(HomeScreenDecoder.UsedDevice.ShowDataDump == 0)
            {
                await Task.Delay(100);
                count++;
                if(count > 100)
                {
                    // The same CurrentState value is set on every path that leaves or saves this
                    // page.
                    HomeScreenDecoder.UsedDevice.CurrentState = 4; 
                    await DisplayAlert("Error retrieving Setup data", null, "OK");                    
                    await Navigation.PopAsync(); 
                    return;
                } 
            }
            SetupPageContent.IsVisible = true;
            SetupWaitWheel.IsRunning = false;
            SetupWaitWheel.IsEnabled = false;
            // The banner shows only for the value 1. Any other SetupChanged value hides both the
            // frame and its text.
            SaveFrame.IsVisible = (HomeScreenDecoder.UsedDevice.SetupChanged == 1);
            SaveText.IsVisible = SaveFrame.IsVisible;
        }  
            
        async void ReturnToPage(object sender, EventArgs e)
        {
            HomeScreenDecoder.UsedDevice.CurrentState = 4; 
            if (HomeScreenDecoder.UsedDevice.SetupChanged == 1)
            {
                string ButtonSelected;
                // On iOS, choosing Cancel returns cancelString, which matches neither branch
                // below, so the page stays open with its changes kept.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    ButtonSelected = await DisplayActionSheet("Save Settings?", cancelString, null, saveString,  dontSaveString);
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    // On Android the two-button alert returns true for Save and false for Don't
                    // Save, so no cancel path exists there.
                    if(await DisplayAlert("Save Settings?", null, saveString, dontSaveString))
                    {
                        ButtonSelected = saveString;
                    }
                    else
                    {
                        ButtonSelected = dontSaveString;
                    }                                                              
                }
                else
                {
                    // On other platforms there is no prompt, and changes are discarded on exit.
                    ButtonSelected = dontSaveString;
                }
                if(ButtonSelected == saveString)
                {
                    // A write starts only when the lock is 0. With the lock on, the alert is shown
                    // and the page is popped without writing.
                    if(HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock == 0)
                    {
                        // This call is not awaited. WriteFunctionDump pops the page itself once
                        // the write succeeds or the user gives up.
                        WriteFunctionDump(); 
                    }
                    else
                    {
                        await DisplayAlert("Installer Lock", "Installer Lock is enabled, cannot save setup.", "OK");
                        await Navigation.PopAsync();
                    }                    
                }
                else if(ButtonSelected == dontSaveString)
                {
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await Navigation.PopAsync();
            }            
        }



        private void Bank1_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularBank1SettingsScreen(HomeScreenDecoder));
        }

        private void Bank2_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularBank2SettingsScreen(HomeScreenDecoder));
        }

        private void Bank3_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularBank3SettingsScreen(HomeScreenDecoder)); 
        }

        private void System_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularSystemScreen(HomeScreenDecoder));
        }

        private void Alarm1_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularAlarm1Screen(HomeScreenDecoder));
        }

        private void Alarm2_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularAlarm2Screen(HomeScreenDecoder));
        }

        private void Alarm3_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularAlarm3Screen(HomeScreenDecoder));
        }

        private void Alarm4_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularAlarm4Screen(HomeScreenDecoder));
        }

        private void Display_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularDisplaySettingsScreen(HomeScreenDecoder));
        }

        private void Global_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularGlobalSettingsScreen(HomeScreenDecoder)); 
        }

        private void Advanced_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularAdvancedSettingsScreen(HomeScreenDecoder));
        }

        private async void Save_Tapped(object sender, EventArgs e)
        {
            // Cancel leaves the page and CurrentState untouched.
            if(await DisplayAlert("Save Settings?", null, saveString, cancelString))
            {
                HomeScreenDecoder.UsedDevice.CurrentState = 4; 
                if(HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock == 0)
                {
                    WriteFunctionDump();  
                }
                else
                {
                    await DisplayAlert("Installer Lock", "Installer Lock is enabled, cannot save setup.", "OK");
                }
            }                
        }

        /// <summary>
        /// As an async void method it returns to the caller at the first await. The page controls
        /// stay disabled while the write runs, so no further taps arrive during it.
        /// </summary>
        async void WriteFunctionDump()
        {
            ReturnButton.IsEnabled = false;
            SetupPageContent.IsEnabled = false;
            SetupWaitWheel.IsRunning = true;
            SetupWaitWheel.IsEnabled = true;             
            HomeScreenDecoder.StartFunctionDumpWrite();
            // There is no timeout here. The loop ends only when the device sets DumpWriteCompleted
            // to a nonzero value.
            while(HomeScreenDecoder.UsedDevice.DumpWriteCompleted == 0)
            {
                await Task.Delay(100); 
            }   
            // Only the value 1 counts as success. Any other nonzero value is treated as a failed
            // write.
            if(HomeScreenDecoder.UsedDevice.DumpWriteCompleted == 1)
            {
                ReturnButton.IsEnabled = true;
                SetupPageContent.IsEnabled = true;
                SetupWaitWheel.IsRunning = false;
                SetupWaitWheel.IsEnabled = false;
                await Navigation.PopAsync();
            }
            else
            {
                if(await DisplayAlert("Failed to Save Setup", "An error occured while saving setup data. Would you like to try again?", "Try Again", dontSaveString))
                {
                    // A retry calls this method again, which starts a new write and a new polling
                    // loop while the controls are still disabled.
                    WriteFunctionDump();
                }
                else
                {
                    await Navigation.PopAsync();                     
                }
            }
        }

        private void OpenLockUnlockMenu(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        } 

    }
}
