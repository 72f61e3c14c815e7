/*
 * Android IDeviceInfo, resolved through DependencyService, that reports the device model, the
 * Secure.ANDROID_ID value as a unique ID and a fixed platform name.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using BraviVo.Interfaces;
using Plugin.CurrentActivity;

[assembly: Xamarin.Forms.Dependency(typeof(BraviVo.Droid.DeviceInfo))]

namespace BraviVo.Droid
{
    public class DeviceInfo : IDeviceInfo
    {
        public string Model => Build.Model;

        /// <summary>
        /// Read fresh on every access from the application context's content resolver, with no
        /// caching.
        /// </summary>
        public string UniqueID => Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId);

        public string Platform => "android";

    }
}
