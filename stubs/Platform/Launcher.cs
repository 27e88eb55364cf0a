/*
 * Stand-in for Android's launcher, and the Android head's Main: starts the activity named by the
 * first argument, else the one marked MainLauncher, then runs the screen.
 */
using System.Linq;
using System.Reflection;
using Android.App;

static class Launcher
{
    static void Main(string[] args)
    {
        Activity.Start(typeof(Launcher).Assembly.GetTypes().First(type => args.Length > 0
            ? type.Name == args[0] || type.FullName == args[0]
            : type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        Xamarin.Forms.Platform.Screen.Run();
    }
}
