/*
 * Keeps a local copy of a daily exchange-rate text file under App_Data and turns it into
 * CurrencyRateInfo entries quoted against CZK. The sync and async LoadCurrencies paths first
 * decide whether the cached file is too stale to use. If it is, they download it (blocking or
 * awaited), then parse it line by line and append a CZK entry with rate 1. After a successful
 * parse, a file older than 12 hours starts a background download that replaces the file for later
 * calls. Downloads are staged in a temp file; the current file is moved to .bak and the temp file
 * moved into place, with the static _locker serializing the async and background replacements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;
using System.Web;
using System.IO;
using System.Net;
using Quaretix.InShop.Misc.XmlSerializer;
using System.Xml.Serialization;
using System.Globalization;
using System.ComponentModel;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules;
using System.Threading.Tasks;
using Quaretix.InShop.Utils;

namespace Quaretix.InShop.ShopManager
{
	/// <summary>
	/// All instances share the static _locker, so file replacement is serialized across every
	/// loader in the process.
	/// </summary>
	public class CNBCurrencyRateLoader : ICurrencyRateLoader
	{
		private const string FILENAME = "CNB-Rates.txt";
		private const string MAINURL = "https://www.cnb.cz/cs/financni_trhy/devizovy_trh/kurzy_devizoveho_trhu/denni_kurz.txt";
		/// <summary>
		/// A cached file older than this many hours forces a download before any parsing.
		/// </summary>
		private const int MAX_FILE_OLD_HOURS = 48;
		/// <summary>
		/// After a successful parse, a file older than this many hours starts a background refresh,
		/// so the file is usually renewed well before the 48-hour hard limit.
		/// </summary>
		private const int MAX_FILE_REFRESH_HOURS = 12;

		private InShopModuleInfrastructure _Infrastructure;

		#region CurrencyRateLoader members

		public CNBCurrencyRateLoader(InShopModuleInfrastructure infrastructure)
		{
			_Infrastructure = infrastructure;
		}

		public string Name
		{
			get { return "CNBCurrencyRateLoader"; }
		}

		public IList<CurrencyRateInfo> LoadCurrencies()
		{
			return LoadCurrencies(new CurrencyRateLoaderOptions());
		}

		public IList<CurrencyRateInfo> LoadCurrencies(CurrencyRateLoaderOptions options)
		{
			// Delegates with forceRefresh false, so a fresh enough cached file is parsed without
			// downloading.
			return LoadCurrencies(false);
		}

		public async Task<IList<CurrencyRateInfo>> LoadCurrenciesAsync(ILogger logger)
		{
			return await LoadCurrenciesAsync(new CurrencyRateLoaderOptions(), logger);
		}

		public async Task<IList<CurrencyRateInfo>> LoadCurrenciesAsync(CurrencyRateLoaderOptions options, ILogger logger)
		{
			return await LoadCurrenciesAsync(false, logger);
		}
		
		#endregion

		#region Interface implementation

		/// <summary>
		/// With forceRefresh false, a parse failure triggers exactly one retry with forceRefresh
		/// true. With true, the download happens first and any parse error is logged and rethrown,
		/// so the recursion never goes deeper than one level.
		/// </summary>
		private List<CurrencyRateInfo> LoadCurrencies(bool forceRefresh)
		{
			List<CurrencyRateInfo> rates = new List<CurrencyRateInfo>();
			string fileName = getFileName();
			// Example: file last written at 10:00 and now 15:00 means the 14:30 rule in
			// isImmediateDownloadRequired fires and the file is downloaded before parsing.
			if (forceRefresh || isImmediateDownloadRequired(fileName))
			{
				// A failed download throws here before parsing, even when an older file is still
				// on disk.
				bool isDownloaded = DownloadFile(fileName);
				if (!isDownloaded)
					throw new ECurrenciesListDownloadError();
			}
			try
			{
				rates = loadCurrencies(fileName);
				// Rates are returned from the current file while a background download refreshes
				// it; the new file is only seen by later calls.
				if (isNewDownloadRequired(fileName))
					invokeDownloadFile(fileName);
			}
			catch(Exception ex)
			{
				// A malformed or unreadable file is treated as corrupt: re-download it once and
				// parse again.
				if (!forceRefresh)
					rates = LoadCurrencies(true);
				else 
				{
					_Infrastructure.BaseShopManager.LogToDB(ex);
					throw;
				}
			}

			return rates;
		}

		/// <summary>
		/// Mirrors the sync LoadCurrencies, awaiting the download and the file read. The background
		/// refresh still goes through invokeDownloadFile and its WebClient completion event.
		/// </summary>
		private async Task<List<CurrencyRateInfo>> LoadCurrenciesAsync(bool forceRefresh, ILogger logger)
		{
			List<CurrencyRateInfo> rates = new List<CurrencyRateInfo>();
			string fileName = getFileName();
			if (forceRefresh || isImmediateDownloadRequired(fileName))
			{
				bool isDownloaded = await DownloadFileAsync(fileName, logger);
				if (!isDownloaded)
					throw new ECurrenciesListDownloadError();
			}
			try
			{
				rates = await loadCurrenciesAsync(fileName, logger);
				if (isNewDownloadRequired(fileName))
					invokeDownloadFile(fileName);
			}
			catch(Exception ex)
			{
				if (!forceRefresh)
					rates = await LoadCurrenciesAsync(true, logger);
				else
				{
					_Infrastructure.BaseShopManager.LogToDB(ex);
					throw;
				}
			}

			return rates;
		}

		private List<CurrencyRateInfo> loadCurrencies(string fileName)
		{
			List<CurrencyRateInfo> list = new List<CurrencyRateInfo>();
			using (StreamReader reader = new StreamReader(fileName, System.Text.Encoding.UTF8))
			{
				int lineCounter = 0;
				DateTime dateValid = DateTime.MinValue;
				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine();

					if (lineCounter == 0)
					{
						// First line contains date valid since
						dateValid = parseDateValid(line);
					}

					if (lineCounter > 1 && !string.IsNullOrEmpty(line))
					{
						CurrencyRateInfo info = parseCurrencyLine(line);
						list.Add(info);
					}

					lineCounter++;
				}
			}
			
			// Add CZK currency because rate values are related only to CZK
			CurrencyRateInfo czCurrency = new CurrencyRateInfo();
			czCurrency.CurrencyCode = "CZK";
			czCurrency.ForAmount = 1;
			czCurrency.MainCurrencyCode = "CZK";
			czCurrency.RateToMainCurrency = 1;
			list.Add(czCurrency);

			return list;
		}

		/// <summary>
		/// Async twin of loadCurrencies with the same line rules. The stream is opened for async
		/// I/O and allows other readers while it is open.
		/// </summary>
		private async Task<List<CurrencyRateInfo>> loadCurrenciesAsync(string fileName, ILogger logger)
		{
			List<CurrencyRateInfo> list = new List<CurrencyRateInfo>();

			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
			{
				using (StreamReader streamReader = new StreamReader(fs))
				{
					int lineCounter = 0;
					DateTime dateValid = DateTime.MinValue;
					while (!streamReader.EndOfStream)
					{
						string line = await streamReader.ReadLineAsync();

						if (lineCounter == 0)
						{
							// First line contains date valid since
							dateValid = parseDateValid(line);
						}

						if (lineCounter > 1 && !string.IsNullOrEmpty(line))
						{
							CurrencyRateInfo info = parseCurrencyLine(line);
							list.Add(info);
						}

						lineCounter++;
					}
				}
			}

			// Add CZK currency because rate values are related only to CZK
			CurrencyRateInfo czCurrency = new CurrencyRateInfo();
			czCurrency.CurrencyCode = "CZK";
			czCurrency.ForAmount = 1;
			czCurrency.MainCurrencyCode = "CZK";
			czCurrency.RateToMainCurrency = 1;
			list.Add(czCurrency);

			return list;
		}

		/// <summary>
		/// Vyparsuje platnost kurzu z hlavičky souboru
		/// </summary>
		/// <param name="line"></param>
		/// <returns></returns>
		private DateTime parseDateValid(string line)
		{
		    // Odstrani vsechno, co je za datem i kdyz tam uz nemusi byt
			string correctLine = line;
			// Keeps only the text before the first space. A space at index 0 is not a cut point,
			// so a line starting with a space is only trimmed.
			int spaceIndex = correctLine.IndexOf(' ');
			if (spaceIndex > 0)
				correctLine = correctLine.Substring(0, spaceIndex);
			correctLine = correctLine.Trim();

			DateTime parsedValue = DateTime.MinValue;
			CultureInfo cz = CultureInfo.GetCultureInfo("cs-CZ");
			// On a parse failure DateTime.MinValue is returned instead of an exception, so a bad
			// header never stops the rates from loading.
			if (DateTime.TryParse(correctLine, cz, DateTimeStyles.AssumeLocal, out parsedValue))
				return parsedValue;
			return parsedValue;
		}

		/// <summary>
		/// Vyparsuje řádek s informací o kodu měny a jejím kurzu
		/// </summary>
		/// <param name="line"></param>
		/// <returns></returns>
		private CurrencyRateInfo parseCurrencyLine(string line)
		{
			//zeme|mena|mnozstvi|kod|kurz
			//Austrálie|dolar|1|AUD|14,859

			string[] values = line.Split('|');
			// Extra fields beyond five are ignored; fewer than five throws.
			if (values.Length < 5)
				throw new FormatException("Soubor s kurzy měn má neplatný formát: " + line);

			// The amount is converted with the current thread culture, unlike the rate below,
			// which always uses cs-CZ.
			decimal rateAmount = Convert.ToDecimal(values[2]);

			decimal rateToMainCurrency = 1.0m;
			CultureInfo cz = CultureInfo.GetCultureInfo("cs-CZ");
			// cs-CZ uses a comma as the decimal separator, so "14,859" becomes 14.859.
			// AllowDecimalPoint alone rejects signs, group separators and surrounding whitespace.
			if (!decimal.TryParse(values[4], NumberStyles.AllowDecimalPoint, cz, out rateToMainCurrency))
				throw new FormatException("Kurz měny nebyl rozpoznán jako číslo: " + values[4]);

			CurrencyRateInfo info = new CurrencyRateInfo();
			info.CurrencyCode = values[3];
			info.RateToMainCurrency = rateToMainCurrency;
			info.MainCurrencyCode = "CZK";
			// The rate applies to ForAmount units: amount 100 with rate 15,2 means 100 units are
			// worth 15.2 CZK.
			info.ForAmount = rateAmount;

			return info;
		}

		private string getFileName()
		{
			// Depends on HttpRuntime.AppDomainAppPath, so the path is only valid inside a hosted
			// ASP.NET application.
			string fileName = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", FILENAME);
			return fileName;
		}

		private string getUrl()
		{
			// the application's setting (web.config applicationSettings) gives the address; its default
			// is this computer
			return Quaretix.InShop.ShopManager.Properties.Settings.Default.CNBCurrencyRateLoaderUrl;
		}

		private bool isImmediateDownloadRequired(string fileName)
		{
			if (!File.Exists(fileName))
				return true;

			DateTime lastChange = File.GetLastWriteTime(fileName);
			TimeSpan ts1430 = new TimeSpan(14, 30, 0);
			// Example: file written at 09:00 and the clock now at 14:45 returns true; at 14:00 the
			// same file is still accepted. The check compares times of day only, not dates.
			if (lastChange.TimeOfDay < ts1430 && DateTime.Now.TimeOfDay > ts1430)
				return true;
			// Example: a file written 50 hours ago always returns true.
			if (lastChange < DateTime.Now.AddHours(-MAX_FILE_OLD_HOURS))
				return true;
			
			return false;
		}

		/// <summary>
		/// Softer staleness test used after a successful parse; a 13-hour-old file returns true
		/// here but not in isImmediateDownloadRequired.
		/// </summary>
		private bool isNewDownloadRequired(string fileName)
		{
			if (!File.Exists(fileName))
				return true;
			DateTime lastChange = File.GetLastWriteTime(fileName);
			if (lastChange < DateTime.Now.AddHours(-MAX_FILE_REFRESH_HOURS))
				return true;

			return false;
		}

		private bool DownloadFile(string fileName)
		{
			string url = getUrl();

			// Blocks on the shared async download. The null logger sends errors to LogToDB, and
			// ConfigureAwait(false) inside lets the awaited continuation run without the caller's
			// synchronization context.
			Task<bool> task = downloadFileAsync(fileName, url, null, _Infrastructure.BaseShopManager);
			task.Wait();
			return task.Result;
		}

		private async Task<bool> DownloadFileAsync(string fileName, ILogger logger)
		{
			string url = getUrl();

			logger.Write(Name + ": downloading rates from " + url);

			return await downloadFileAsync(fileName, url, logger, _Infrastructure.BaseShopManager);
		}

		/// <summary>
		/// Returns true only once the downloaded bytes have become fileName. Any network or I/O
		/// exception is logged and reported as false, never thrown.
		/// </summary>
		static async Task<bool> downloadFileAsync(string fileName, string url, ILogger logger, IBaseShopManager baseShopManager)
		{
			try
			{
				// The .dl.tmp suffix differs from the .tmp used by the background download, so the
				// two paths never delete each other's staging file.
				string tempFile = fileName + ".dl.tmp";

				var fileBytes = await MyHttpClient.Client.GetByteArrayAsync(url).ConfigureAwait(false);
				// The bytes are fetched outside the lock; only the file swap is serialized.
				lock (_locker)
				{
					if (File.Exists(tempFile))
					{
						File.Delete(tempFile);
					}

					File.WriteAllBytes(tempFile, fileBytes);

					if (File.Exists(tempFile))
					{
						// The existing file must be moved away first because File.Move throws when
						// the destination exists.
						if (File.Exists(fileName))
							backupFile(fileName);

						File.Move(tempFile, fileName);

						return true;
					}
				}

				return false;
			}
			catch (Exception ex)
			{
				if(logger != null)
					logger.Write("CNBCurrencyRateLoader.downloadFileAsync()", ex);
				else
					baseShopManager.LogToDB(ex);
				return false;
			}
		}

		static bool downloadFile(string fileName, string url, IBaseShopManager baseShopManager)
		{
			try
			{
				string tempFile = fileName + ".tmp";
				if (File.Exists(tempFile))
				{
					File.Delete(tempFile);
				}

				WebClient wc = new WebClient();
				wc.Proxy = null;
				wc.DownloadFile(url, tempFile);

				if (File.Exists(tempFile))
				{
					if (File.Exists(fileName))
						backupFile(fileName);

					File.Move(tempFile, fileName);

					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				baseShopManager.LogToDB(ex);
				return false;
			}
		}

		/// <summary>
		/// Static, so every instance and the static download method lock the same object.
		/// </summary>
		static private object _locker = new object();
		/// <summary>
		/// Starts the background download and returns immediately; true only means it was started.
		/// The lock covers removing a stale .tmp and starting; the swap happens later in
		/// client_DownloadFileCompleted.
		/// </summary>
		private bool invokeDownloadFile(string fileName)
		{
			try
			{
				lock (_locker)
				{

					string tempFile = fileName + ".tmp";
					if (File.Exists(tempFile))
					{
						File.Delete(tempFile);
					}

					string url = getUrl();
					WebClient wc = new WebClient();
					wc.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
					// Passed as UserState so the completion handler knows which temp file to move
					// and where.
					DownloadContext context = new DownloadContext();
					context.fileName = fileName;
					context.tempFileName = tempFile;
					wc.DownloadFileAsync(new Uri(url), tempFile, context);
					
					return true;
				}
			}
			catch (Exception ex)
			{
				_Infrastructure.BaseShopManager.LogToDB(ex);
				return false;
			}
		}

		/// <summary>
		/// Cancelled downloads are ignored and errors are logged. On success the temp file replaces
		/// the cached file under the lock, with the previous file kept as .bak.
		/// </summary>
		private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (!e.Cancelled)
			{
				if (e.Error != null)
					_Infrastructure.BaseShopManager.LogToDB(e.Error);
				else
				{
					lock (_locker)
					{
						try
						{
							DownloadContext context = e.UserState as DownloadContext;
							if(context != null)
							{
								string tempFile = context.tempFileName;

								if (File.Exists(tempFile))
								{
									if (File.Exists(context.fileName))
										backupFile(context.fileName);

									File.Move(tempFile, context.fileName);
								}
							}
						}
						catch (Exception ex)
						{
							_Infrastructure.BaseShopManager.LogToDB(ex);
						}
					}
				}
			}
		}

		private class DownloadContext
		{
			public string fileName;
			public string tempFileName;
		}

		/// <summary>
		/// Keeps a single backup: an existing .bak is deleted first because File.Move fails on an
		/// existing destination.
		/// </summary>
		private static void backupFile(string fileName)
		{
			string backupFile = fileName + ".bak";
			if (File.Exists(backupFile))
				File.Delete(backupFile);

			File.Move(fileName, backupFile);
		}

		#endregion
	}
}
