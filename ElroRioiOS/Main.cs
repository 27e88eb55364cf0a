/*
 * iOS process entry point that hands control to UIApplication with AppDelegate as its delegate.
 */
using UIKit;

namespace ElroRio.iOS
{
    public class Application
    {
        static void Main(string[] args)
        {
            UIApplication.Main(args, null, typeof(AppDelegate));
        }
    }
}
