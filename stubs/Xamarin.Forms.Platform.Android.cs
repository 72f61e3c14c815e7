// Stand-in for the Xamarin.Forms Android platform: Forms.Init, FormsAppCompatActivity, which renders the App's pages through the registered renderers, and those renderers' bases.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using Xamarin.Forms.Internals;
using AColor = Android.Graphics.Color;
using AMenuItem = Android.Views.MenuItem;
using AView = Android.Views.View;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
	}

	public static class Forms
	{
		public static Context Context { get; private set; }

		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
			Device.PlatformServices = new AndroidPlatformServices();
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
		}

		class SystemResourcesProvider : ISystemResourcesProvider
		{
			/// <summary>
			/// Gives an empty dictionary, so no system styles are defined, unlike Xamarin.Forms,
			/// which fills it with the platform's styles.
			/// </summary>
			public IResourceDictionary GetSystemResources() => new ResourceDictionary();
		}

		class AndroidPlatformServices : IPlatformServices
		{
			public bool IsInvokeRequired => false;
			/// <summary>
			/// Always Light here; Xamarin.Forms reports the device's current theme.
			/// </summary>
			public OSAppTheme RequestedTheme => OSAppTheme.Light;
			public string RuntimePlatform => Device.Android;
			/// <summary>
			/// Runs the action at once on the calling thread, where Xamarin.Forms posts it to the
			/// main thread's queue to run later.
			/// </summary>
			public void BeginInvokeOnMainThread(Action action) => action();
			public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
			public Ticker CreateTicker() => throw new NotSupportedException();
			public string GetHash(string input) => throw new NotSupportedException();
			public string GetMD5Hash(string input) => throw new NotSupportedException();
			public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
			public Color GetNamedColor(string name) => throw new NotSupportedException();
			public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
			public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
			public void OpenUriAction(Uri uri) => throw new NotSupportedException();
			/// <summary>
			/// Throws in this stub, so code that starts a Device timer fails here, while
			/// Xamarin.Forms runs the callback at each interval.
			/// </summary>
			public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
			public void QuitApplication() => throw new NotSupportedException();
			public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsAppCompatActivity : Activity
	{
		public static int TabLayoutResource { get; set; }
		public static int ToolbarResource { get; set; }

		/// <summary>
		/// Renders the application's MainPage now and whenever it is set.
		/// </summary>
		protected void LoadApplication(Application application)
		{
			Host.Show($"{GetType().Name} loaded {application.GetType().Name}");
			application.PropertyChanged += (s, e) =>
			{
				if (e.PropertyName == nameof(Application.MainPage))
					Platform.Render(this, application.MainPage);
			};
			Platform.Render(this, application.MainPage);
		}
	}

	public static class Platform
	{
		static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

		public static IVisualElementRenderer GetRenderer(VisualElement bindable) => renderers.TryGetValue(bindable, out var renderer) ? renderer : null;

		/// <summary>
		/// Gives each element of the tree the renderer registered for it.
		/// </summary>
		internal static void Render(Context context, Element element)
		{
			if (element == null)
				return;
			if (element is VisualElement visual && Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(visual, context) is IVisualElementRenderer renderer)
			{
				renderers.AddOrUpdate(visual, renderer);
				renderer.SetElement(visual);
			}
			foreach (var child in ((IElementController)element).LogicalChildren)
				Render(context, child);
		}
	}

	public interface IVisualElementRenderer : IRegisterable
	{
		VisualElement Element { get; }
		void SetElement(VisualElement element);
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}

	public class VisualElementRenderer<TElement> : AView, IVisualElementRenderer where TElement : VisualElement
	{
		public VisualElementRenderer(Context context) : base(context) { }
		public TElement Element { get; private set; }
		VisualElement IVisualElementRenderer.Element => Element;

		public void SetElement(VisualElement element)
		{
			var oldElement = Element;
			Element = (TElement)element;
			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
	{
		protected ViewRenderer(Context context) : base(context) { }
		public TNativeView Control { get; private set; }
		protected abstract TNativeView CreateNativeControl();

		protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
		{
			if (Control == null)
				Control = CreateNativeControl();
		}
	}

	public class EntryRenderer : ViewRenderer<Entry, EditText>
	{
		public EntryRenderer(Context context) : base(context) { }
		protected override EditText CreateNativeControl() => new EditText(Context);
	}

	public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
	{
		public DatePickerRenderer(Context context) : base(context) { }
		protected override EditText CreateNativeControl() => new EditText(Context);
	}

	public class NavigationRenderer : VisualElementRenderer<NavigationPage>
	{
		public NavigationRenderer() : base(Forms.Context) { }
	}

	public interface IShellToolbarTracker { }

	public interface IShellToolbarAppearanceTracker : IDisposable
	{
		void SetAppearance(Toolbar toolbar, IShellToolbarTracker toolbarTracker, ShellAppearance appearance);
		void ResetAppearance(Toolbar toolbar, IShellToolbarTracker toolbarTracker);
	}

	/// <summary>
	/// Shows the shell's toolbar with a menu item, each with an icon, for each of the current page's toolbar items.
	/// </summary>
	public class ShellRenderer : VisualElementRenderer<Shell>
	{
		public ShellRenderer(Context context) : base(context) { Toolbar = new Toolbar(context); }
		public Toolbar Toolbar { get; }
		/// <summary>
		/// Gives null in this stub, so unless a subclass overrides it no appearance is applied; the
		/// Xamarin.Forms ShellRenderer creates a default tracker here.
		/// </summary>
		protected virtual IShellToolbarAppearanceTracker CreateToolbarAppearanceTracker() => null;

		protected override void OnElementChanged(ElementChangedEventArgs<Shell> e)
		{
			Toolbar.Menu.Clear();
			foreach (var item in Element.CurrentPage?.ToolbarItems ?? new ToolbarItem[0])
				Toolbar.Menu.Add(new AMenuItem { Icon = new Drawable() });
			// The tracker and appearance arguments are always null here, unlike Xamarin.Forms,
			// which passes the real toolbar tracker and the shell's appearance.
			CreateToolbarAppearanceTracker()?.SetAppearance(Toolbar, null, null);
		}
	}

	public static class ColorExtensions
	{
		public static AColor ToAndroid(this Color self) => new AColor((int)Math.Round(self.R * 255), (int)Math.Round(self.G * 255), (int)Math.Round(self.B * 255), (int)Math.Round(self.A * 255));
	}
}
