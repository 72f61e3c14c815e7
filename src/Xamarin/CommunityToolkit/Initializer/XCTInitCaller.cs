using Android.Runtime;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.Initializer;
using Xamarin.Forms;


namespace Xamarin.CommunityToolkit.Initializer
{
    /// <summary>
    /// Preserve(AllMembers) stops the linker removing CallInit, which calls XCT.Init to initialize
    /// the Community Toolkit.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal sealed class XCTInitCaller
    {
        public void CallInit()
        {
            XCT.Init();
        }

    }
}
