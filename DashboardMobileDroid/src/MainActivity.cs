using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Dashboard_Mobile.Droid
{
    /// <summary>
    /// The activity Android starts. The Bluetooth interface waits on PermissionDenied and asks for
    /// permissions through MyActivity.
    /// </summary>
    [Activity(Label = "Dashboard Mobile", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static MainActivity MyActivity;

        /// <summary>1 while a location permission request is unanswered or was denied, else 0.</summary>
        public static int PermissionDenied = 0;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            MyActivity = this;
            global::Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            PermissionDenied = (grantResults.Length > 0 && grantResults[0] == Permission.Granted) ? 0 : 1;
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
