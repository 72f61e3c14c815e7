/*
 * Each test launches the app and sets a page as the MainPage, which makes the platform render it
 * through the registered renderers. The test then takes the renderer created for one element and
 * checks the native control or bar that renderer styled.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text.Method;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static BraviVo.Droid.Tests.Device;
using AColor = Android.Graphics.Color;

namespace BraviVo.Droid.Tests
{
	public class RendererTests
	{
		/// <summary>
		/// Launch must come first: setting MainPage renders only through the handler that
		/// LoadApplication attached. IsType fails when the renderer registered for the element is
		/// not TRenderer.
		/// </summary>
		static TRenderer Show<TRenderer>(Page page, VisualElement element)
		{
			Xamarin.Forms.Application.Current.MainPage = page;
			return Assert.IsType<TRenderer>(Platform.GetRenderer(element));
		}

		[Fact]
		public void Entry_TakesDigitsAndCommasOnly()
		{
			Launch();
			var entry = new Entry();
			var renderer = Show<CustomEntryRenderer>(new ContentPage { Content = entry }, entry);
			// Exactly the ten digits and the comma are accepted, so dots and signs cannot be
			// typed.
			Assert.Equal("1234567890,", Assert.IsType<DigitsKeyListener>(renderer.Control.KeyListener).Accepted);
		}

		[Fact]
		public void DatePicker_UnderlineIsBlack_ByTintOrOnOldDevicesByFilter()
		{
			Launch();
			var picker = new DatePicker();
			var renderer = Show<CustomDatePickerRenderer>(new ContentPage { Content = picker }, picker);
			Assert.Equal(AColor.ParseColor("#000000"), renderer.Control.BackgroundTintList.DefaultColor);

			// Lowering the SDK after launch affects renderers created afterwards; on KitKat no
			// tint list is set, and a black SrcAtop colour filter on the background takes its
			// place.
			Build.VERSION.SdkInt = BuildVersionCodes.Kitkat;
			picker = new DatePicker();
			renderer = Show<CustomDatePickerRenderer>(new ContentPage { Content = picker }, picker);
			Assert.Null(renderer.Control.BackgroundTintList);
			Assert.Equal((AColor.ParseColor("#000000"), PorterDuff.Mode.SrcAtop), renderer.Control.Background.ColorFilter);
		}

		[Fact]
		public void NavigationPage_ActionBarIsAGradient()
		{
			var main = Launch();
			var navigation = new NavigationPage(new ContentPage());
			Show<CustomNavigationPageRenderer>(navigation, navigation);
			var gradient = Assert.IsType<GradientDrawable>(main.ActionBar.Background);
			Assert.Equal(GradientDrawable.Orientation.RightLeft, gradient.GetOrientation());
			// The two colours run from right to left: RGB (0, 93, 151) and then (54, 56, 149).
			Assert.Equal(new int[] { AColor.Rgb(0, 93, 151), AColor.Rgb(54, 56, 149) }, gradient.GetColors());
		}

		/// <summary>
		/// StyleId "1" gives a red icon filter, "2" gives white, and no StyleId leaves the icon
		/// without any filter.
		/// </summary>
		[Theory]
		[InlineData("1", true)]
		[InlineData("2", false)]
		[InlineData(null, null)]
		public void ShellToolbar_IsPrimaryColor_FirstIconRedForStyle1(string styleId, bool? red)
		{
			Launch();
			// One toolbar item on the shell's page makes sure that menu item 0 exists to be
			// checked.
			var shell = new Shell { StyleId = styleId, Items = { new ShellContent { Content = new ContentPage { ToolbarItems = { new ToolbarItem() } } } } };
			var toolbar = Show<CustomShellRenderer>(shell, shell).Toolbar;
			Assert.Equal(Resource.Color.primaryColor, toolbar.BackgroundResource);
			Assert.Equal(red == null ? null : (red.Value ? AColor.Red : AColor.White, PorterDuff.Mode.SrcIn), toolbar.Menu.GetItem(0).Icon.ColorFilter);
		}
	}
}
