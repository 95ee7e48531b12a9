using System;
using System.IO;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Ladici log do textoveho souboru: kazdy radek s casem, soubor se otevira a zavira pro kazdy zapis
	/// a chybejici adresar se zalozi (jako DebugLogger UniversalXMLDataProvideru v 013).
	/// </summary>
	public class DebugLogger
	{
		private readonly string _fileName;
		private readonly object _lock = new object();

		public DebugLogger(string fileName)
		{
			_fileName = fileName;
		}

		public void Write(string line)
		{
			lock (_lock)
			{
				string dir = Path.GetDirectoryName(_fileName);
				if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) Directory.CreateDirectory(dir);

				using (StreamWriter sw = new StreamWriter(_fileName, true))
				{
					sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " - " + line);
				}
			}
		}

		public void LogError(string line, Exception e)
		{
			Write(line + e.ToString());
		}
	}
}
