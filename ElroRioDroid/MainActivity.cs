/*
 * Android entry activity, marked as the main launcher, that starts Xamarin.Forms and shows the
 * shared App.
 */
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ElroRio.Droid
{
    [Activity(Label = "ElroRio", Icon = "@drawable/logo", Theme = "@style/MainTheme", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Init comes before LoadApplication so Xamarin.Forms is ready for the App.
            Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
