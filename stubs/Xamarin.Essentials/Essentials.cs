/*
 * Stand-in for Xamarin.Essentials' device side: the installed version is read from the head's
 * AndroidManifest.xml or Info.plist beside the app, and the browser is a printed line.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Granted = 3,
        Restricted = 4
    }

    public static class AppInfo
    {
        /// <summary>
        /// Reads the version from a file beside the app, or gives null when neither file exists,
        /// where Xamarin.Essentials asks the installed package.
        /// </summary>
        public static string VersionString
        {
            get
            {
                string manifest = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
                if (File.Exists(manifest))
                {
                    return (string)XDocument.Load(manifest).Root.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android"));
                }
                string plist = Path.Combine(AppContext.BaseDirectory, "Info.plist");
                if (File.Exists(plist))
                {
                    XElement key = XDocument.Load(plist).Descendants("key").FirstOrDefault(k => k.Value == "CFBundleShortVersionString");
                    return key?.ElementsAfterSelf().First().Value;
                }
                return null;
            }
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("browser: " + uri);
            return Task.CompletedTask;
        }
    }
}
