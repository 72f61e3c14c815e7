// Stand-in for Xamarin.Android's runtime attributes and resource id manager (Android.Runtime), which have no work to do here.
using System;

namespace Android.Runtime
{
	public sealed class PreserveAttribute : Attribute
	{
		public bool AllMembers { get; set; }
	}

	public sealed class GeneratedEnumAttribute : Attribute { }

	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}
}
