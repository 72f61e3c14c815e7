/*
 * Two parameterless commands, SetLayoutLTR and SetLayoutRTL, that return nothing.
 */
namespace BraviVo.Interfaces
{
	public interface IPathManager
	{
		void SetLayoutLTR();
		void SetLayoutRTL();
	}
}
