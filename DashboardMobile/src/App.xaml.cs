/*
 * Starts the app by loading App.xaml resources, initializing the platform notification service,
 * then showing MainPage inside a colored navigation page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            DependencyService.Get<INotificationManager>().Initialize();
            // Requires InitializeComponent to have run, because the casts read TextOnPrimaryColor
            // from the resources it loads.
            MainPage = new NavigationPage(new MainPage()) { BarBackgroundColor =
            (Color)Current.Resources["TextOnPrimaryColor"], BarTextColor =
                    (Color)Current.Resources["TextOnPrimaryColor"]};
            
        }
        
        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
