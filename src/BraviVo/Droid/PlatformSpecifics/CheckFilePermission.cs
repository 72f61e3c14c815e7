/*
 * DependencyService implementation that reports storage permission by delegating to
 * CheckAppPermissions on the activity held in App.ParentWindow.
 */
using Xamarin.Forms;
using BraviVo.Interfaces;
using BraviVo.Droid;
using BraviVo.Droid.PlatformSpecifics;

[assembly: Dependency(typeof(CheckFilePermission))]

namespace BraviVo.Droid.PlatformSpecifics
{
    public class CheckFilePermission : ICheckFilePermission
    {
        MainActivity mainActivity;
        public bool CheckPermission()
        {
            // The cast requires App.ParentWindow to hold a MainActivity, which
            // MainActivity.OnCreate sets.
            mainActivity = (MainActivity)App.ParentWindow;
            if (mainActivity.CheckAppPermissions())
            {
                return true;
            }
            return false;
        }
    }
}
