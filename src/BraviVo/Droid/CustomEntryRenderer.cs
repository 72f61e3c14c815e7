/*
 * Android renderer, exported for every Xamarin.Forms Entry, that replaces the native key listener
 * so only the digits 0 to 9 and a comma can be typed.
 */
using Android.Content;
using Android.Graphics;
using Android.Text.Method;
using Android.Text;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Entry), typeof(BraviVo.Droid.CustomEntryRenderer))]

namespace BraviVo.Droid
{
    public class CustomEntryRenderer : EntryRenderer
    {
        Context context;
        public CustomEntryRenderer(Context context) : base(context)
        {
            this.context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                // Typed characters outside this string are ignored. Because the renderer is
                // exported for the base Entry type, the filter applies to every Entry in the app.
                Control.KeyListener = DigitsKeyListener.GetInstance("1234567890,");
            }
        }
    }
}
