// Stand-in for Android's views and widgets (Android.Views, Android.Widget, Android.Text.Method, AndroidX's Toolbar): each keeps what it is given.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Method;

namespace Android.Views
{
	public class Window
	{
		public View DecorView { get; } = new View();
		public WindowManagerFlags Flags { get; private set; }
		public Color StatusBarColor { get; private set; }
		public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = Flags & ~mask | flags & mask;
		/// <summary>
		/// The colour is kept whatever the flags; Android draws it only when the window has
		/// DrawsSystemBarBackgrounds set.
		/// </summary>
		public void SetStatusBarColor(Color color) => StatusBarColor = color;
	}

	public class View
	{
		public View(Context context = null) { Context = context; }
		public Context Context { get; }
		public StatusBarVisibility SystemUiVisibility { get; set; }
		public LayoutDirection LayoutDirection { get; set; }
		public Drawable Background { get; set; }
		public ColorStateList BackgroundTintList { get; set; }
		public int BackgroundResource { get; private set; }
		public void SetBackgroundResource(int resid) => BackgroundResource = resid;
	}

	public class Menu : List<MenuItem>
	{
		public int Size() => Count;
		public MenuItem GetItem(int index) => this[index];
	}

	public class MenuItem
	{
		public Drawable Icon { get; set; }
	}

	[Flags]
	public enum StatusBarVisibility { Visible = 0 }

	[Flags]
	public enum SystemUiFlags { Visible = 0, LayoutStable = 0x100, LayoutFullscreen = 0x400 }

	[Flags]
	public enum WindowManagerFlags { Fullscreen = 0x400, DrawsSystemBarBackgrounds = unchecked((int)0x80000000) }

	public enum LayoutDirection { Ltr = 0, Rtl = 1 }
}

namespace Android.Widget
{
	public class EditText : Views.View
	{
		public EditText(Context context) : base(context) { Background = new Drawable(); }
		public IKeyListener KeyListener { get; set; }
	}

	public record Toast(Context Context, string Text, ToastLength Duration)
	{
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);
		/// <summary>
		/// Shown at once and kept in Host.Shown; Android queues toasts and shows them one after
		/// another.
		/// </summary>
		public void Show() => Host.Show(this);
	}

	public enum ToastLength { Short, Long }
}

namespace Android.Text.Method
{
	public interface IKeyListener { }

	/// <summary>
	/// Accepts only the characters it was made with.
	/// </summary>
	public record DigitsKeyListener(string Accepted) : IKeyListener
	{
		public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);
	}
}

namespace AndroidX.AppCompat.Widget
{
	public class Toolbar : Android.Views.View
	{
		public Toolbar(Context context) : base(context) { }
		public Android.Views.Menu Menu { get; } = new Android.Views.Menu();
	}
}
