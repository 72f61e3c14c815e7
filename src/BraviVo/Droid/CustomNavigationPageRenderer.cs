/*
 * Android renderer for every NavigationPage that paints the activity's action bar with a
 * horizontal gradient between two blues when an element is first attached.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Xamarin.Forms.Platform;

[assembly: ExportRenderer(typeof(Xamarin.Forms.NavigationPage), typeof(BraviVo.Droid.CustomNavigationPageRenderer))]

namespace BraviVo.Droid
{
    public class CustomNavigationPageRenderer: NavigationRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<NavigationPage> e)
        {
            base.OnElementChanged(e);
            // OldElement is null only on first attachment, so the gradient is set once per
            // renderer. The cast below requires the renderer's Context to be MainActivity.
            if (e.OldElement == null)
            {
                var page = Element;
                // RightLeft orientation puts the first colour, RGB(0,93,151), at the right edge
                // and RGB(54,56,149) at the left.
                if (page != null)
                {
                    ((MainActivity)Context).ActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.GradientDrawable(Android.Graphics.Drawables.GradientDrawable.Orientation.RightLeft, new int[] { Xamarin.Forms.Color.FromRgb(0, 93, 151).ToAndroid(), Xamarin.Forms.Color.FromRgb(54, 56, 149).ToAndroid() }));
                }
            }
        }
    }
}
