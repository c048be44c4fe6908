// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: LoadApplication shows the app's
// MainPage on the activity; the back key goes to the page first.
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        Xamarin.Forms.Application application;

        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            this.application = application;
            Platform.Load(application);
        }

        public override void OnBackPressed()
        {
            if (application?.MainPage?.SendBackButtonPressed() ?? false)
                return;
            base.OnBackPressed();
        }
    }
}
