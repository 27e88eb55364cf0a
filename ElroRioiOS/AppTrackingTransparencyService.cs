/*
 * iOS implementation of the app's tracking-permission service, registered with Xamarin.Forms'
 * DependencyService by the assembly attribute. It reads or requests App Tracking Transparency
 * authorization and turns the iOS status into a Xamarin.Essentials PermissionStatus through one
 * shared mapping.
 */
using System;
using System.Threading.Tasks;
using AppTrackingTransparency;
using ElroRio.Interfaces;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(ElroRio.iOS.AppTrackingTransparencyService))]

namespace ElroRio.iOS
{
    public class AppTrackingTransparencyService : IAppTrackingTransparencyService
    {
        public Task<PermissionStatus> CheckStatusAsync()
        {
            return Task.FromResult(ToPermissionStatus(ATTrackingManager.TrackingAuthorizationStatus));
        }

        public void Request(Action<PermissionStatus> completionAction)
        {
            // The answer comes back through the callback, not as a return value; completionAction
            // gets the mapped status.
            ATTrackingManager.RequestTrackingAuthorization(status => completionAction(ToPermissionStatus(status)));
        }

        static PermissionStatus ToPermissionStatus(ATTrackingManagerAuthorizationStatus status)
        {
            switch (status)
            {
                case ATTrackingManagerAuthorizationStatus.Authorized:
                    return PermissionStatus.Granted;
                case ATTrackingManagerAuthorizationStatus.Denied:
                    return PermissionStatus.Denied;
                case ATTrackingManagerAuthorizationStatus.Restricted:
                    return PermissionStatus.Restricted;
                // NotDetermined, and any other value, maps to Unknown.
                default:
                    return PermissionStatus.Unknown;
            }
        }
    }
}
