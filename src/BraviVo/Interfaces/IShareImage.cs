/*
 * Three Share overloads take QR content, a URL or an image stream; the other calls give a QR
 * stream, decode a file to text and resize image bytes.
 */
using System.IO;
using System.Threading.Tasks;

namespace BraviVo.Interfaces
{
	public interface IShareImage
	{
		Task Share(string qrContent, string message, bool imageHasPriority = false);
		Stream GetStream(string qrContent);
		Task Share(string url);
		Task Share(Stream imgStream, string fileName = "output.png", string contentType = "image/png");
		string Decode(string filePath);
		MemoryStream ResizeImage(byte[] imageData);
	}
}
