namespace BraviVo.Services
{
	public class AuthService
	{
		/// <summary>
		/// The activity that interactive sign-in is shown from.
		/// </summary>
		public static object ParentWindow { get; set; }
	}
}
