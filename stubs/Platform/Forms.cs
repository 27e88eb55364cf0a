/*
 * Stand-in for Xamarin.Forms' Android and iOS platform code: Forms.Init gives Xamarin.Forms its
 * device services, and LoadApplication shows the app on the screen stand-in.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

[assembly: Xamarin.Forms.Dependency(typeof(Xamarin.Forms.Platform.SystemResourcesProvider))]

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new Platform.PlatformServices(Device.Android);
        }

        public static void Init()
        {
            Device.PlatformServices = new Platform.PlatformServices(Device.iOS);
        }
    }
}

namespace Xamarin.Forms.Platform
{
    // Work for the main thread goes to the screen; DependencyService finds the heads' and this
    // assembly's [assembly: Dependency] types through GetAssemblies.
    class PlatformServices : SynchronizationContext, IPlatformServices
    {
        public PlatformServices(string runtimePlatform)
        {
            RuntimePlatform = runtimePlatform;
            SetSynchronizationContext(this);
        }

        public string RuntimePlatform { get; }
        /// <summary>
        /// Always false in this stub, whereas Xamarin.Forms compares the current thread with the
        /// main one.
        /// </summary>
        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public void BeginInvokeOnMainThread(Action action) => Screen.Post(action);
        public override void Post(SendOrPostCallback callback, object state) => Screen.Post(() => callback(state));
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// This member and most below throw NotSupportedException in this stub, where Xamarin.Forms
        /// on a device computes hashes, opens URIs, starts timers and measures views.
        /// </summary>
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void QuitApplication() => Environment.Exit(0);
        public Ticker CreateTicker() => throw new NotSupportedException();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>
        /// Here this only hands the app to Screen.Show, while Xamarin.Forms builds native renderers
        /// for the main page.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            Screen.Show(application);
        }
    }
}

namespace Xamarin.Forms.Platform.iOS
{
    public class FormsApplicationDelegate : global::UIKit.UIApplicationDelegate
    {
        protected void LoadApplication(Application application)
        {
            Screen.Show(application);
        }
    }
}
