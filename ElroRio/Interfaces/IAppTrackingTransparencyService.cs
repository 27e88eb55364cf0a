/*
 * Platform hook for reading the tracking permission and asking for it with a callback.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ElroRio.Interfaces
{
    public interface IAppTrackingTransparencyService
    {
        Task<PermissionStatus> CheckStatusAsync();
        void Request(Action<PermissionStatus> completionAction);
    }
}
