// Stand-in for java.io and java.lang: File, FileDescriptor, byte streams over System.IO streams, and the exceptions the app meets.
using System;
using System.IO;

namespace Java.Lang
{
	public class Exception : System.Exception
	{
		public Exception(string message) : base(message) { }
		public void PrintStackTrace() => Console.Error.WriteLine(this);
	}

	public class IllegalArgumentException : Exception
	{
		public IllegalArgumentException(string message) : base(message) { }
	}
}

namespace Java.IO
{
	public class File
	{
		public File(string pathname) { Path = pathname; }
		public File(string parent, string child) : this(System.IO.Path.Combine(parent, child)) { }
		public string Path { get; }
		public string AbsolutePath => System.IO.Path.GetFullPath(Path);
		public override string ToString() => Path;
	}

	public class FileDescriptor
	{
		internal readonly string Path;
		internal FileDescriptor(string path) { Path = path; }
	}

	public class IOException : Lang.Exception
	{
		public IOException(string message) : base(message) { }
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message) : base(message) { }
	}

	public class InputStream
	{
		readonly Stream stream;
		protected InputStream(Stream stream) { this.stream = stream; }

		/// <summary>
		/// The count of bytes read, or -1 at the end.
		/// </summary>
		public int Read(byte[] b)
		{
			int n = stream.Read(b, 0, b.Length);
			// An empty buffer also gives -1 here, where Java returns 0 for a zero-length read.
			return n > 0 ? n : -1;
		}

		public void Close() => stream.Dispose();
	}

	public class OutputStream
	{
		readonly Stream stream;
		protected OutputStream(Stream stream) { this.stream = stream; }
		public void Write(byte[] b, int off, int len) => stream.Write(b, off, len);
		public void Close() => stream.Dispose();
	}

	public class FileInputStream : InputStream
	{
		public FileInputStream(string name) : base(System.IO.File.Exists(name) ? System.IO.File.OpenRead(name) : throw new FileNotFoundException(name + " (No such file or directory)")) { }
	}

	public class FileOutputStream : OutputStream
	{
		/// <summary>
		/// Opening by path truncates the file, while Java writes to the already open descriptor
		/// without truncating it.
		/// </summary>
		public FileOutputStream(FileDescriptor fd) : base(new FileStream(fd.Path, FileMode.Create)) { }
	}
}
