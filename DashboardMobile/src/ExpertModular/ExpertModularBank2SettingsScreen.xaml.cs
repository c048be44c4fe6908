/*
 * Xamarin.Forms page for the bank 2 settings of the device held by the shared decoder. It binds
 * its content and lock indicator to that device, and shows the type and name rows only when the
 * bank 2 input function is 1. Taps on a setting open its edit screen, or the lock/unlock screen
 * while the installer lock is on.
 */
using System;
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Net.Http;
using Xamarin.Forms.PlatformConfiguration;
using SkiaSharp;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank2SettingsScreen : ContentPage
    {
        /// <summary>
        /// Passed unchanged to every screen pushed from here, so all of them read and change the
        /// same device object.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ExpertModularBank2SettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            Bank2PageContent.BindingContext = UsedDecoder.UsedDevice;
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;

            Appearing += ExpertModularBank2SettingsScreen_Appearing;
            // Called once directly so row visibility is right before the first display. The
            // Appearing handler re-runs it after each return, for example after the input function
            // screen changes the value.
            ExpertModularBank2SettingsScreen_Appearing(new object(), new EventArgs());
        }

        private void ExpertModularBank2SettingsScreen_Appearing(object sender, EventArgs e)
        {
            // Only the value 1 shows the type and name rows; any other value hides all four.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2InputFunction == 1)
            {
                Bank2TypeFrame.IsVisible = true;
                Bank2NameFrame.IsVisible = true;
                Bank2TypeLabel.IsVisible = true;
                Bank2NameLabel.IsVisible = true;
            }
            else
            {
                Bank2TypeFrame.IsVisible = false;
                Bank2NameFrame.IsVisible = false;
                Bank2TypeLabel.IsVisible = false;
                Bank2NameLabel.IsVisible = false;
            }
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void Bank2InputFunction_Tapped(object sender, EventArgs e)
        {
            // Each edit tap checks the installer lock first; while it is on, the user is sent to
            // the lock/unlock screen instead of the editor.
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularBank2InputFunctionScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void Bank2Type_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularBank2TypeScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void Bank2Name_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularBank2NameScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        /// <summary>
        /// Opens the lock/unlock screen whatever the current lock state.
        /// </summary>
        private void OpenLockUnlockMenu(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }
}
