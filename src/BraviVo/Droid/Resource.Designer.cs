#pragma warning disable 1591

namespace BraviVo.Droid {
	
	
	/// <summary>
	///  This class was automatically generated and should not be edited.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public partial class Resource {
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
