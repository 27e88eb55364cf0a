/*
 * Stand-in for the iOS device: UIApplication starts the app delegate and runs the screen, and
 * the tracking prompt asks the person on standard input.
 */
using System;

namespace UIKit
{
    public class UIApplication
    {
        public static void Main(string[] args, Type principalClass, Type delegateClass)
        {
            ((UIApplicationDelegate)Activator.CreateInstance(delegateClass)).FinishedLaunching(new UIApplication(), new Foundation.NSDictionary());
            Xamarin.Forms.Platform.Screen.Run();
        }
    }

    public class UIApplicationDelegate
    {
        public virtual bool FinishedLaunching(UIApplication application, Foundation.NSDictionary launchOptions)
        {
            return true;
        }
    }
}

namespace Foundation
{
    public class NSDictionary
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
        }
    }
}

namespace AppTrackingTransparency
{
    public enum ATTrackingManagerAuthorizationStatus
    {
        NotDetermined = 0,
        Restricted = 1,
        Denied = 2,
        Authorized = 3
    }

    public static class ATTrackingManager
    {
        public static ATTrackingManagerAuthorizationStatus TrackingAuthorizationStatus { get; private set; }

        // Asks only while undetermined, as iOS does; later requests get the remembered answer.
        public static void RequestTrackingAuthorization(Action<ATTrackingManagerAuthorizationStatus> completion)
        {
            if (TrackingAuthorizationStatus == ATTrackingManagerAuthorizationStatus.NotDetermined)
            {
                Console.WriteLine("tracking prompt: allow or deny?");
                TrackingAuthorizationStatus = Console.ReadLine()?.Trim() == "allow"
                    ? ATTrackingManagerAuthorizationStatus.Authorized
                    : ATTrackingManagerAuthorizationStatus.Denied;
            }
            completion(TrackingAuthorizationStatus);
        }
    }
}
