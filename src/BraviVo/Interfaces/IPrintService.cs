/*
 * A caller hands over a content stream and a file name to print.
 */
using System.IO;

namespace BraviVo.Interfaces
{
	public interface IPrintService
	{
		void Print(Stream inputStream, string fileName);
	}
}
