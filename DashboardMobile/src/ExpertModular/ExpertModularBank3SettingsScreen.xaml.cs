/*
 * Code-behind for a settings page for one bank of a device held by a shared decoder. It binds the
 * page content and lock indicator to that device and shows or hides the type and name rows
 * according to the bank's input function value. Each tap opens an editing screen, or the
 * lock/unlock screen while the installer lock is set. Every pushed screen gets the same decoder,
 * so changes made there appear here.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank3SettingsScreen : ContentPage
    {
        /// <summary>
        /// Decoder supplied by the caller and handed on to each screen opened from this page.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ExpertModularBank3SettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            Bank3PageContent.BindingContext = UsedDecoder.UsedDevice;
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;

            this.Appearing += ExpertModularBank3SettingsScreen_Appearing;
            // Runs the visibility check at construction so the rows are right before the first
            // display; the Appearing handler repeats it whenever the page shows again, such as
            // after returning from the input function screen.
            ExpertModularBank3SettingsScreen_Appearing(new object(), new EventArgs());
        }

        private void ExpertModularBank3SettingsScreen_Appearing(object sender, EventArgs e)
        {
            // Only an input function of 1 shows the type and name rows; any other value, including
            // 0, hides all four.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3InputFunction == 1)
            {
                Bank3TypeFrame.IsVisible = true;
                Bank3NameFrame.IsVisible = true;
                Bank3TypeLabel.IsVisible = true;
                Bank3NameLabel.IsVisible = true;
            }
            else
            {
                Bank3TypeFrame.IsVisible = false;
                Bank3NameFrame.IsVisible = false;
                Bank3TypeLabel.IsVisible = false;
                Bank3NameLabel.IsVisible = false;
            }
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void Bank3InputFunction_Tapped(object sender, EventArgs e)
        {
            // While the installer lock is set, the lock/unlock screen opens instead of the editor;
            // the type and name handlers below use the same rule.
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularBank3InputFunctionScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void Bank3Type_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularBank3TypeScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void Bank3Name_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularBank3NameScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void OpenLockUnlockMenu(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }
}
