/*
 * Shows bank 1's settings for the device held by the given QuickLinkEncoderDecoder and routes each
 * tapped setting to its own editor page. If the device's installer lock flag is set, the tap opens
 * the lock/unlock page instead. The same decoder instance is passed to every page pushed from
 * here, so all of them read and change one shared device object.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank1SettingsScreen : ContentPage
    {
        /// <summary>
        /// Kept from the constructor so each tap handler can read the device's lock flag and pass
        /// the same decoder to the next page.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        
        public ExpertModularBank1SettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Page bindings resolve against the device object rather than the page, so changes
            // made on the pushed editor pages show here.
            Bank1PageContent.BindingContext = UsedDecoder.UsedDevice;
            // The lock indicator is bound separately but to the same device object, so it tracks
            // Bool_InstallerLock.
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;
        }
        void ReturnToPage(object sender, EventArgs e)
        {                                 
            // Returns to the previous page on the navigation stack; the task is not awaited.
            Navigation.PopAsync();
        }
        void Bank1Type_Tapped(object sender, EventArgs e)
        {
            // The flag is read on every tap rather than stored, so unlocking on the lock page and
            // coming back enables editing without rebuilding this page.
            if(!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
                Navigation.PushAsync(new ExpertModularBank1TypeScreen(HomeScreenDecoder));
            else
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
        void Bank1Capacity_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
                Navigation.PushAsync(new ExpertModularBank1CapacityScreen(HomeScreenDecoder));
            else
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
        void Bank1NominalDischargeRate_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
                Navigation.PushAsync(new ExpertModularBank1DischargeScreen(HomeScreenDecoder));
            else
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
        void Bank1NominalTemperature_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
                Navigation.PushAsync(new ExpertModularBank1NominalTemperatureScreen(HomeScreenDecoder));
            else
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
        void Bank1PeukertExponent_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
                Navigation.PushAsync(new ExpertModularBank1PeukertExponentScreen(HomeScreenDecoder));
            else
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
        void Bank1AverageTemperature_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
                Navigation.PushAsync(new ExpertModularBank1AverageTemperatureScreen(HomeScreenDecoder));
            else
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
        void Bank1Name_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
                Navigation.PushAsync(new ExpertModularBank1NameScreen(HomeScreenDecoder));
            else
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        /// <summary>
        /// Opens the lock/unlock page whatever the current lock state.
        /// </summary>
        void OpenLockUnlockMenu(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }
}
