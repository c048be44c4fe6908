/*
 * Shows the terms-of-use page without a navigation bar, and its return handler pops the page off
 * the navigation stack to go back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsOfUseScreen : ContentPage
    {
        public TermsOfUseScreen()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
    }
}
