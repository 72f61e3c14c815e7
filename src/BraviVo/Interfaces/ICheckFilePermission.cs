/*
 * Declares a single platform check, CheckPermission, which answers true or false.
 */
namespace BraviVo.Interfaces
{
	public interface ICheckFilePermission
	{
		bool CheckPermission();
	}
}
