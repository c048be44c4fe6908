/*
 * Shows a policy page with its navigation bar hidden; ReturnToPage goes back by popping this page
 * off the navigation stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PolicyScreen : ContentPage
    {
        public PolicyScreen()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
        private void ReturnToPage(object sender, EventArgs e) {
            Navigation.PopAsync();
        }
    }
}
