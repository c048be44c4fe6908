#pragma warning disable IDE1006 // Naming Styles
#nullable enable
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2 {
    /// <summary>
    /// Displays BANK 2 Settings
    /// Modifying:
    /// Float Voltage
    /// Temperature Compensation
    /// </summary>
    public partial class Soltatec2Bank2SettingsScreen : ContentPage {
    }
}
