/*
 * Android renderer, exported for every Xamarin.Forms DatePicker, that tints the native control's
 * background black once both the control and a new element exist.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.DatePicker), typeof(BraviVo.Droid.CustomDatePickerRenderer))]

namespace BraviVo.Droid
{
    public class CustomDatePickerRenderer : DatePickerRenderer
    {
        Context context;
        public CustomDatePickerRenderer(Context context) : base(context)
        {
            this.context = context;
        }
        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            if (Control != null && e.NewElement != null)
            {
                // BackgroundTintList exists only from API 21, so older devices fall back to a
                // SrcAtop colour filter on the background drawable, which gives the same black
                // tint.
                if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                {
                    Control.BackgroundTintList = ColorStateList.ValueOf(Android.Graphics.Color.ParseColor("#000000"));
                }
                else
                {
                    this.Control.Background.SetColorFilter(Android.Graphics.Color.ParseColor("#000000"), PorterDuff.Mode.SrcAtop);
                }
            }
        }
    }
}
