/*
 * Shows a splash screen, waits ten seconds, then opens the main activity.
 */
using System.Threading;
using Android.App;
using Android.Runtime;

namespace ElroRio.Droid
{
    /// <summary>
    /// NoHistory keeps this screen off the back stack, so Back from the main activity never returns
    /// here.
    /// </summary>
    [Activity(Theme = "@style/SplashTheme", MainLauncher = false, NoHistory = true, Icon = "@drawable/logo")]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Thread.Sleep(10000);
            StartActivity(typeof(MainActivity)); 
        }
    }
}
