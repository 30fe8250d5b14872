using System.IO;
using System.Text;

namespace CalviVio
{
	/// <summary>
	/// Plain UTF-8 text files; a missing file reads as "".
	/// </summary>
	public class FileSystemUtility
	{
		public static void Write(string absolutePath, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(absolutePath));
			File.WriteAllText(absolutePath, text, new UTF8Encoding(false));
		}

		public static string Read(string absolutePath)
		{
			if (!File.Exists(absolutePath))
			{
				return string.Empty;
			}
			return File.ReadAllText(absolutePath, Encoding.UTF8);
		}
	}
}
