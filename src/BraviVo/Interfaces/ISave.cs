/*
 * Four awaitable calls: save a MemoryStream, save and view or share it, or show a titled message
 * naming a file path.
 */
using System.IO;
using System.Threading.Tasks;

namespace BraviVo.Interfaces
{
	public interface ISave
	{
		Task SaveAndView(string fileName, string contentType, MemoryStream stream);
		Task Show(string title, string message, string filePath);
		Task SaveAndShare(MemoryStream stream);
		Task SaveFileAsync(string fileName, string contentType, MemoryStream stream);
	}
}
