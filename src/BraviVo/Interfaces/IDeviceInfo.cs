/*
 * Three read-only strings a platform implementation supplies: Model, UniqueID and Platform.
 */
namespace BraviVo.Interfaces
{
	public interface IDeviceInfo
	{
		string Model { get; }
		string UniqueID { get; }
		string Platform { get; }
	}
}
