/*
 * DependencyService implementation that switches the whole window between left-to-right and
 * right-to-left layout through the decor view of the window stored by MainActivity. It depends on
 * MainActivity.OnCreate having set _window.
 */
using Android.Views;
using BraviVo.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(BraviVo.Droid.PathManager_ANDROID))]

namespace BraviVo.Droid
{
    public class PathManager_ANDROID : IPathManager
    {
        public void SetLayoutLTR()
        {
            MainActivity._window.DecorView.LayoutDirection = LayoutDirection.Ltr;
        }

        public void SetLayoutRTL()
        {
            MainActivity._window.DecorView.LayoutDirection = LayoutDirection.Rtl;
        }
    }
}
