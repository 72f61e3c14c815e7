/*
 * Supplies the Android Shell toolbar look: SetAppearance paints the toolbar background from a
 * color resource and tints the first menu icon by the shell's StyleId, while ResetAppearance and
 * Dispose do nothing; actualShell must be assigned before SetAppearance runs.
 */
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace BraviVo.Droid
{
    public class CustomToolbarAppearanceTracker : IShellToolbarAppearanceTracker
    {
        public bool ShallApplyColor = false;
        public Xamarin.Forms.Shell actualShell = null;

        #region IDisposable implementation

        public void Dispose()
        {
        }

        #endregion IDisposable implementation

        #region IShellToolbarAppearanceTracker implementation

        public void ResetAppearance(AndroidX.AppCompat.Widget.Toolbar toolbar, IShellToolbarTracker toolbarTracker)
        {

        }

        public void SetAppearance(AndroidX.AppCompat.Widget.Toolbar toolbar, IShellToolbarTracker toolbarTracker, Xamarin.Forms.ShellAppearance appearance)
        {
            toolbar.SetBackgroundResource(Resource.Color.primaryColor);

            // The size check keeps GetItem(0) from running on an empty menu; a null StyleId leaves
            // the icon untouched.
            if (actualShell.StyleId != null && toolbar.Menu.Size() > 0)
            {
                // SrcIn keeps the icon's shape but recolors it, red when StyleId is "1" and white
                // for any other value.
                toolbar.Menu.GetItem(0).Icon.SetColorFilter(actualShell.StyleId == "1" ? Android.Graphics.Color.Red : Android.Graphics.Color.White, PorterDuff.Mode.SrcIn);
            }
        }

        #endregion IShellToolbarAppearanceTracker implementation
    }
}
