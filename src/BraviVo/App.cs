using Xamarin.Forms;

namespace BraviVo
{
	/// <summary>
	/// The shared Forms application; the Android head sets ParentWindow to its MainActivity.
	/// </summary>
	public class App : Application
	{
		public static object ParentWindow { get; set; }
	}
}
