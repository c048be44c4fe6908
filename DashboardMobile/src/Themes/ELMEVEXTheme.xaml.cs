/*
 * Backs a XAML resource dictionary whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ELMEVEXTheme : Xamarin.Forms.ResourceDictionary
    {
        public ELMEVEXTheme()
        {
            // Fills this dictionary with the resources declared in its XAML.
            InitializeComponent();
        }
    }
}
