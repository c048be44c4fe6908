/*
 * Gives the page a parameterless constructor that builds its controls from the page's XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    public partial class Soltatec2Bank3SettingsScreen : ContentPage
    {
        public Soltatec2Bank3SettingsScreen()
        {
            InitializeComponent();
        }
    }
}
