/*
 * Implements the exchange operations: exporting database objects to files, importing files into
 * the database, sending packages to the shop server or its FTP, running server commands and
 * driving an external data connector. Each public method passes StartExchange a list of main
 * action names and a delegate that begins that many main actions in the same order. For example,
 * Upload begins four: export, send, remote import and finish. Private steps share the _UserData
 * settings, and they capture _Result.Errors.Count before each main action so that EndMainAction
 * receives the count as it stood at its start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataExchange.Server;
using Quaretix.InShop.DataTransfer;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Metody vymeny. Kazda bezi ve vlastnim vlakne a skonci udalosti onExchangeCompleted; hlavni akce
	/// (jmena Texts.EnumMainActions) ohlasi predem v OnBeforeAction.
	/// </summary>
	public partial class MainExchanger
	{
		#region Konfigurace a adresare
		/// <summary>
		/// Konfigurace vymeny: uplna cesta, nebo soubor v adresari ExchangeClient.
		/// </summary>
		private XmlDocument LoadExchangeConfig(string file)
		{
			if (string.IsNullOrEmpty(file))
				throw new UserMessageException("Neni zadana konfigurace vymeny.");
			XmlDocument document = new XmlDocument();
			// A relative name resolves against ExchangeClientDir, not the current directory.
			document.Load(Path.IsPathRooted(file) ? file : Path.Combine(ExchangeClientDir, file));
			return document;
		}

		private List<ExchangeObject> ExchangeObjects(XmlDocument config)
		{
			return ExchangeObject.Load(config, _BusinessCore.Config);
		}

		private static string ManagerTempDir(string name)
		{
			// Gives a fixed folder under the system temp path, e.g. "Manager\Upload"; every run
			// reuses the same folder.
			string dir = Path.Combine(Path.Combine(Path.GetTempPath(), "Manager"), name);
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Maps the exchange mode to the upload mode string: Complete gives "all", DateFrom gives
		/// "datefrom", and any other mode gives "changes".
		/// </summary>
		private string UploadMode
		{
			get
			{
				switch (_UserData.ExchangeMode)
				{
					case EnumExchangeMode.Complete: return "all";
					case EnumExchangeMode.DateFrom: return "datefrom";
					default: return "changes";
				}
			}
		}

		/// <summary>
		/// Same as UploadMode, except that the fallback is "new" rather than "changes".
		/// </summary>
		private string DownloadMode
		{
			get
			{
				switch (_UserData.ExchangeMode)
				{
					case EnumExchangeMode.Complete: return "all";
					case EnumExchangeMode.DateFrom: return "datefrom";
					default: return "new";
				}
			}
		}
		#endregion

		#region Kroky
		/// <summary>
		/// Hlavni akce exportu objektu z databaze do adresare; vraci vytvorene soubory.
		/// </summary>
		private List<string> ExportObjects(List<ExchangeObject> objects, string destDir, EnumExchangeFile fileType, string mode)
		{
			// The tables list is built in the same order as objects, so tables[i] belongs to
			// objects[i] in the loop.
			List<ObjectTable> tables = objects.ConvertAll(o => new ObjectTable(o.Name, o.Config.RootItem.Description));
			Guid main = BeginMainAction(objects.Count, tables);
			int errors = _Result.Errors.Count;
			StoreExporter exporter = new StoreExporter(_BusinessCore.DBEngineMod, ExchangeClientDir);
			List<string> files = new List<string>();
			for (int i = 0; i < objects.Count; i++)
			{
				ExchangeObject obj = objects[i];
				Guid sub = BeginSubAction(main, tables[i].guid, EnumAction.ExportData, tables[i].Description, 0, false, LoggingActionCategory.Database);
				// Only mode "changes" asks for changed records; a start date is passed only in
				// DateFrom mode, otherwise DateTime.MinValue.
				DataTable rows = exporter.Read(obj, mode == "changes", _UserData.ExchangeMode == EnumExchangeMode.DateFrom ? _UserData.From : DateTime.MinValue, _UserData.SelectedUIDs);
				SubActionProgress(sub, rows.Rows.Count, rows.Rows.Count, null);
				files.AddRange(exporter.Write(obj, rows, destDir, fileType, mode, _UserData.TxtExportAttribs));
				// Each object's row count is recorded under its name after it has been written.
				_UserData.RecordCounts.Add(obj.Name, rows.Rows.Count, true);
				_Protocol.SubAction(obj.Name, "SUCCESS", rows.Rows.Count, -1, -1, -1, -1);
				EndSubAction(main, sub, EnumFinishState.OK);
			}
			EndMainAction(errors);
			return files;
		}

		/// <summary>
		/// Hlavni akce importu souboru objektu z adresare do databaze. Soubor, ktery chybi, se preskoci.
		/// </summary>
		private void ImportObjects(List<ExchangeObject> objects, string inputDir, Func<ExchangeObject, string, List<ImportRecord>> read)
		{
			// Mirrors ExportObjects: tables[i] matches objects[i]. When read is null, each
			// object's XML file is read from inputDir.
			List<ImportObjectTable> tables = objects.ConvertAll(o => new ImportObjectTable(o.Name, o.Config.RootItem.Description));
			Guid main = BeginMainAction(objects.Count, tables);
			int errors = _Result.Errors.Count;
			StoreImporter importer = new StoreImporter(_BusinessCore.DBEngineMod);
			importer.InsertDisabled = _UserData.InsertDisabled;
			importer.TxtTransformAssembly = _UserData.TxtTransformAssembly;
			importer.TxtTransformType = _UserData.TxtTransformType;
			for (int i = 0; i < objects.Count; i++)
			{
				ExchangeObject obj = objects[i];
				Guid sub = BeginSubAction(main, tables[i].Guid, EnumAction.UpdateData, tables[i].Description, 0, false, LoggingActionCategory.Database);
				string fileMode = null;
				// fileMode is set only by the XML reader; with a custom read delegate it stays
				// null.
				List<ImportRecord> records = read != null ? read(obj, inputDir) : ReadXmlRecords(obj, inputDir, out fileMode);
				// A null result means the object's file was not found; the object is logged as
				// SKIPPED and still ends OK.
				if (records == null)
				{
					_Protocol.SubAction(obj.Name, "SKIPPED", -1, -1, -1, -1, -1);
					EndSubAction(main, sub, EnumFinishState.OK);
					continue;
				}
				// A negative ForcedImportType means no forced mode, so the mode comes from the
				// file, compared case-insensitively. "delete" gives Delete, "replace" gives
				// Replace, and anything else, including null, gives InsertOrUpdateUnknow.
				EnumImportMode mode = (EnumImportMode)_UserData.ForcedImportType;
				if (mode < 0)
					mode = string.Equals(fileMode, "delete", StringComparison.OrdinalIgnoreCase) ? EnumImportMode.Delete
						: string.Equals(fileMode, "replace", StringComparison.OrdinalIgnoreCase) ? EnumImportMode.Replace : EnumImportMode.InsertOrUpdateUnknow;
				Preloading(sub, records.Count, records.Count, null);
				// Progress is reported per record position against the total, and the importer can
				// poll _CancelAction to stop early.
				ImportResult result = importer.Import(obj, records, mode, position => SubActionProgress(sub, position, records.Count, null), () => _CancelAction);
				// Per-record errors are reported as item errors, and they turn the sub action into
				// MULTIPLE_ERROR without stopping the other objects.
				foreach (KeyValuePair<string, Exception> error in result.Errors)
					ItemError(obj.Name, error.Key, error.Value);
				_UserData.RecordCounts.Add(obj.Name, result.Count, true);
				_Protocol.SubAction(obj.Name, result.Errors.Count > 0 ? "WITHERRORS" : "SUCCESS", result.Count, result.CountForInsert, result.CountForUpdate, result.SuccessInserted, result.SuccessUpdated);
				EndSubAction(main, sub, result.Errors.Count > 0 ? EnumFinishState.MULTIPLE_ERROR : EnumFinishState.OK);
			}
			EndMainAction(errors);
		}

		private static List<ImportRecord> ReadXmlRecords(ExchangeObject obj, string inputDir, out string mode)
		{
			mode = null;
			string file = Path.Combine(inputDir, obj.FileName + ".xml");
			// Returning null, rather than an empty list, lets ImportObjects mark the object as
			// skipped.
			if (!File.Exists(file))
				return null;
			return StoreImporter.ReadXml(obj, file, out mode);
		}

		/// <summary>
		/// Import souboru adresare: CSV podle schematu ImportCSVSchema (pri exportu CSV), jinak XML podle
		/// konfigurace ImportXmlDocument.
		/// </summary>
		private void ImportDirectory(string inputDir)
		{
			// The CSV path is taken only when the export file type is CSV and a non-empty CSV
			// schema is loaded; otherwise the XML config named by ImportXmlDocument is used.
			if ((EnumExchangeFile)_UserData.ExportFileType == EnumExchangeFile.CSV && _UserData.ImportCSVSchema != null && _UserData.ImportCSVSchema.DocumentElement != null)
			{
				XmlDocument schema = _UserData.ImportCSVSchema;
				StoreImporter reader = new StoreImporter(_BusinessCore.DBEngineMod) { TxtTransformAssembly = _UserData.TxtTransformAssembly, TxtTransformType = _UserData.TxtTransformType };
				ImportObjects(ExchangeObjects(schema), inputDir, (obj, dir) =>
				{
					// The schema element named after the object supplies the CSV file name in its
					// File attribute; a missing file yields null, so the object is skipped.
					XmlElement item = (XmlElement)schema.DocumentElement.SelectSingleNode(obj.Name);
					return File.Exists(Path.Combine(dir, item.GetAttribute("File"))) ? reader.ReadCsv(obj, item, dir) : null;
				});
			}
			else
				ImportObjects(ExchangeObjects(LoadExchangeConfig(_UserData.ImportXmlDocument)), inputDir, null);
		}

		/// <summary>
		/// Soubory produktu k odeslani (relativni cesta, plna cesta): seznam ImportFileInfoPath
		/// (FILES/FILE@Path vuci ImportFileRootDir), pri CreateImportFileList se seznam nejdrive sestavi
		/// ze souboru adresare Files v ImportFileRootDir.
		/// </summary>
		private Dictionary<string, string> ProductFiles()
		{
			// Keys are compared case-insensitively, so list entries differing only in case
			// collapse to one, and the last entry wins.
			Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			string root = _UserData.ImportFileRootDir ?? string.Empty;
			string list = _UserData.ImportFileInfoPath;
			// The list is regenerated only when CreateImportFileList is set, a list path is given
			// and root\Files exists; it then lists every file under Files recursively.
			if (_UserData.CreateImportFileList && !string.IsNullOrEmpty(list) && Directory.Exists(Path.Combine(root, "Files")))
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml("<FILES/>");
				foreach (string file in Directory.GetFiles(Path.Combine(root, "Files"), "*", SearchOption.AllDirectories))
				{
					XmlElement item = document.CreateElement("FILE");
					// Stores the path relative to root, e.g. root "C:\Shop" and file
					// "C:\Shop\Files\a\b.jpg" give "Files\a\b.jpg".
					item.SetAttribute("Path", file.Substring(root.Length).TrimStart('/', '\\'));
					document.DocumentElement.AppendChild(item);
				}
				// Creates the list file's folder first, since Save does not create directories.
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(list)));
				document.Save(list);
			}
			if (!string.IsNullOrEmpty(list) && File.Exists(list))
			{
				XmlDocument document = new XmlDocument();
				document.Load(list);
				foreach (XmlElement item in document.SelectNodes("/FILES/FILE"))
				{
					string path = item.GetAttribute("Path");
					// Rooted paths are used as they are; relative ones resolve against root, and
					// the list path stays the dictionary key.
					string full = Path.IsPathRooted(path) ? path : Path.Combine(root, path);
					// A missing file throws unless ContinueOnFilesUploadError is set, in which
					// case it is left out without an error entry.
					if (File.Exists(full))
						files[path] = full;
					else if (!_UserData.ContinueOnFilesUploadError)
						throw new FileNotFoundException("Soubor produktu neexistuje.", full);
				}
			}
			return files;
		}

		/// <summary>
		/// Odesle soubory produktu na FTP obchodu (Shop.Connection: FtpIsEnabled, FtpAddress, FtpUser, FtpPassword).
		/// </summary>
		private void FtpUpload(Guid main, Dictionary<string, string> files)
		{
			// The total byte count is computed first so that progress can be reported as bytes
			// sent out of the total.
			long total = 0;
			foreach (string file in files.Values)
				total += new FileInfo(file).Length;
			Guid sub = BeginSubAction(main, Guid.Empty, EnumAction.SendData, "FTP", total, true, LoggingActionCategory.Files);
			long sent = 0;
			foreach (KeyValuePair<string, string> file in files)
			{
				CheckCancel();
				string relative = file.Key.Replace('\\', '/');
				string dir = string.Empty;
				// Creates each parent level in turn, e.g. "Files/a/b.jpg" requests "/Files" and
				// then "/Files/a"; a file at the root creates nothing.
				foreach (string part in Path.GetDirectoryName(relative).Replace('\\', '/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
				{
					dir += "/" + part;
					// Any WebException from MakeDirectory is ignored, so a directory that already
					// exists does not stop the upload.
					try { using (FtpRequest(dir, WebRequestMethods.Ftp.MakeDirectory).GetResponse()) { } }
					catch (WebException) { }
				}
				try
				{
					// The whole file is read into memory and written in one request.
					FtpWebRequest request = FtpRequest("/" + relative, WebRequestMethods.Ftp.UploadFile);
					byte[] content = File.ReadAllBytes(file.Value);
					using (Stream stream = request.GetRequestStream())
						stream.Write(content, 0, content.Length);
					using (request.GetResponse()) { }
					sent += content.Length;
					SubActionProgress(sub, sent, total, null);
				}
				catch (WebException e)
				{
					// Without ContinueOnFilesUploadError the first failed file aborts the
					// exchange; with it the failure becomes an item error and the remaining files
					// are still sent, with no progress added for the failed file.
					if (!_UserData.ContinueOnFilesUploadError)
						throw;
					ItemError("FILES", file.Key, e);
				}
			}
			_Protocol.SubAction("FtpUpload", "SUCCESS", files.Count, -1, -1, -1, -1);
			EndSubAction(main, sub, EnumFinishState.OK);
		}

		private FtpWebRequest FtpRequest(string path, string method)
		{
			string server = ConnectionValue("FtpAddress");
			if (server.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
				server = server.Substring(6);
			FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + server.TrimEnd('/') + path);
			request.Method = method;
			request.Credentials = new NetworkCredential(ConnectionValue("FtpUser"), ConnectionValue("FtpPassword"));
			// FTPS is used only when FTPSIsEnabled is exactly "1".
			request.EnableSsl = ConnectionValue("FTPSIsEnabled") == "1";
			return request;
		}

		private bool FtpEnabled
		{
			// FTP counts as enabled only when the flag is "1" and an address is set; this decides
			// whether product files travel in the package or over FTP.
			get { return ConnectionValue("FtpIsEnabled") == "1" && !string.IsNullOrEmpty(ConnectionValue("FtpAddress")); }
		}

		/// <summary>
		/// Export podle ExportXmlDocument, odeslani baliku na server a jeho import na serveru.
		/// </summary>
		private void Upload(string mode)
		{
			XmlDocument config = LoadExchangeConfig(_UserData.ExportXmlDocument);
			List<ExchangeObject> objects = ExchangeObjects(config);
			// Without DestDir the export goes to the shared temp folder, and the exported files
			// are deleted at the end.
			string exportDir = string.IsNullOrEmpty(_UserData.DestDir) ? ManagerTempDir("Upload") : _UserData.DestDir;
			// Taken before the export so the same instant names the package and is later passed to
			// MarkExported.
			DateTime started = DateTime.Now;
			List<string> files = ExportObjects(objects, exportDir, EnumExchangeFile.XML, mode);

			Guid main = BeginMainAction(3, null);
			int errors = _Result.Errors.Count;
			// Product files are collected only when WithPictures is set; null means none are sent.
			Dictionary<string, string> productFiles = _UserData.WithPictures ? ProductFiles() : null;
			byte[] package = null;
			// Product files go into the zip only when FTP is disabled; otherwise they are sent by
			// FtpUpload after the package.
			SubAction(main, EnumAction.CompressData, null, () => package = ExchangePackage.Pack(files, FtpEnabled ? null : productFiles));
			// The steps below read server and package, which are assigned inside earlier SubAction
			// delegates, so the order of these steps must stay as it is.
			ExchangeLogin server = null;
			SubAction(main, EnumAction.LoginUpdate, null, () => server = ServerLogin(true));
			// The name is "upload_" followed by the start time as 14 digits; the server is later
			// asked to import the package by this same name.
			string packageName = "upload_" + started.ToString("yyyyMMddHHmmss") + ".zip";
			Guid send = BeginSubAction(main, Guid.Empty, EnumAction.SendData, null, package.Length, true, LoggingActionCategory.Server);
			string key = string.Empty;
			// Encryption happens only when it is switched on and a key exists; the key is then
			// sent as Base64, and otherwise an empty key string is sent.
			if (_UserData.IsExchangeEncryption && _UserData.ExchangeEncryptionKey != null)
			{
				package = ExchangePackage.Encrypt(package, _UserData.ExchangeEncryptionKey);
				key = Convert.ToBase64String(_UserData.ExchangeEncryptionKey);
			}
			CheckResult(server.UploadData(packageName, package, config.OuterXml, mode, key), "UploadData");
			SubActionProgress(send, package.Length, package.Length, null);
			_Protocol.SubAction("UploadData", "SUCCESS", files.Count, -1, -1, -1, -1);
			EndSubAction(main, send, EnumFinishState.OK);
			if (productFiles != null && productFiles.Count > 0 && FtpEnabled)
				FtpUpload(main, productFiles);
			EndMainAction(errors);

			// The later main actions use _ActionGuids[_ActionIndex] as the parent, not the Guid
			// returned by BeginMainAction.
			BeginMainAction(1, null);
			errors = _Result.Errors.Count;
			SubAction(_ActionGuids[_ActionIndex], EnumAction.UpdateData, null, () => CheckResult(server.ImportUploadedData(packageName), "ImportUploadedData"));
			EndMainAction(errors);

			BeginMainAction(1, null);
			errors = _Result.Errors.Count;
			StoreExporter exporter = new StoreExporter(_BusinessCore.DBEngineMod, ExchangeClientDir);
			// Marking as exported happens only after the server has imported the package, and it
			// uses the start time taken before the export.
			SubAction(_ActionGuids[_ActionIndex], EnumAction.WriteSentChanges, null, () => objects.ForEach(o => exporter.MarkExported(o, started)));
			// Files are removed only when they were written to the temp folder; a user-chosen
			// DestDir keeps them.
			if (string.IsNullOrEmpty(_UserData.DestDir))
				SubAction(_ActionGuids[_ActionIndex], EnumAction.DeleteTempFiles, null, () => files.ForEach(f => File.Delete(f)));
			EndMainAction(errors);
		}

		/// <summary>
		/// Stazeni dat podle ImportXmlDocument ze serveru do LocalInDir, jejich import a potvrzeni serveru.
		/// </summary>
		private void Download()
		{
			XmlDocument config = LoadExchangeConfig(_UserData.ImportXmlDocument);
			List<ExchangeObject> objects = ExchangeObjects(config);
			Guid main = BeginMainAction(3, null);
			int errors = _Result.Errors.Count;
			ExchangeLogin server = null;
			SubAction(main, EnumAction.LoginUpdate, null, () => server = ServerLogin(true));
			byte[] package = null;
			SubAction(main, EnumAction.DownloadData, null, () => package = server.DownloadData(config.OuterXml, DownloadMode, _UserData.From));
			// The temp download folder is emptied by Unpack before extracting, so the import sees
			// only this package's files.
			_UserData.LocalInDir = ManagerTempDir("Download");
			List<string> files = null;
			SubAction(main, EnumAction.UnpackData, null, () => files = ExchangePackage.Unpack(package, _UserData.LocalInDir));
			if (_UserData.CopyDownloadedXMLs && !string.IsNullOrEmpty(_UserData.CopyDownloadedXMLsDestDir))
				SubAction(main, EnumAction.CopyDownloadedFiles, null, () =>
				{
					Directory.CreateDirectory(_UserData.CopyDownloadedXMLsDestDir);
					// Copies are flattened to file names and overwrite existing ones, so files
					// with the same name from different subfolders leave only the last one.
					files.ForEach(f => File.Copy(f, Path.Combine(_UserData.CopyDownloadedXMLsDestDir, Path.GetFileName(f)), true));
				});
			EndMainAction(errors);

			// Import runs as its own main action between download and confirmation, which gives
			// the three main actions listed by DownloadFromServer.
			ImportObjects(objects, _UserData.LocalInDir, null);

			BeginMainAction(1, null);
			errors = _Result.Errors.Count;
			// The server is told the download succeeded only after the local import has run.
			SubAction(_ActionGuids[_ActionIndex], EnumAction.FinishImport, null, () => CheckResult(server.ConfirmDownload(config.OuterXml), "ConfirmDownload"));
			EndMainAction(errors);
		}

		/// <summary>
		/// Prikaz serveru s parametry vymeny (vybrane polozky, skupiny uctu, test).
		/// </summary>
		private void ServerCommand(string command, EnumAction action)
		{
			Guid main = BeginMainAction(2, null);
			int errors = _Result.Errors.Count;
			ExchangeLogin server = null;
			SubAction(main, EnumAction.LoginUpdate, null, () => server = ServerLogin(true));
			string testRecipients = null;
			// The preview is shown only for SendMailing with WithPreview set; it can set test
			// recipients or cancel the whole exchange.
			if (action == EnumAction.SendMailing && _UserData.WithPreview)
				SubAction(main, EnumAction.MailingPreview, null, () => testRecipients = ShowMailingPreview());
			StringBuilder parameters = new StringBuilder();
			// Builds an XML string without a declaration, e.g.
			// "<PARAMETERS><Preview>0</Preview><LanguageCode
			// /><UniqueID>u1</UniqueID></PARAMETERS>".
			using (XmlWriter writer = XmlWriter.Create(parameters, new XmlWriterSettings() { OmitXmlDeclaration = true }))
			{
				writer.WriteStartElement("PARAMETERS");
				writer.WriteElementString("Preview", _UserData.WithPreview ? "1" : "0");
				writer.WriteElementString("LanguageCode", _UserData.LanguageCode ?? string.Empty);
				// Null selections or groups simply add no elements.
				foreach (string uid in _UserData.SelectedUIDs ?? new string[0])
					writer.WriteElementString("UniqueID", uid);
				foreach (string group in _UserData.AccountGroups ?? new List<string>())
					writer.WriteElementString("AccountGroup", group);
				// A null value means sending to everyone, so the element is left out; an empty
				// string still writes an empty TestRecipients element.
				if (testRecipients != null)
					writer.WriteElementString("TestRecipients", testRecipients);
				writer.WriteEndElement();
			}
			SubAction(main, action, null, () => CheckResult(server.RunCommand(command, parameters.ToString()), command));
			EndMainAction(errors);
		}
		/// <summary>
		/// Nahled mailingu (implementace IMailingPreviewForm z programu) ve vlakne volajiciho; vraci adresy
		/// zkusebniho odeslani, null pro odeslani vsem; zruseni nahledu prerusi vymenu.
		/// </summary>
		private string ShowMailingPreview()
		{
			// Takes the first concrete type implementing IMailingPreviewForm found in any loaded
			// assembly, in load order.
			Type formType = null;
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				// When some types fail to load, the types that did load are still searched; the
				// failed slots are null, which the predicate skips.
				try { types = assembly.GetTypes(); }
				catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
				formType = Array.Find(types, t => t != null && !t.IsAbstract && typeof(IMailingPreviewForm).IsAssignableFrom(t));
				if (formType != null)
					break;
			}
			if (formType == null)
				throw new UserMessageException("Nahled mailingu neni k dispozici.");
			// Starts as Cancel, so the exchange is cancelled unless the dialog explicitly returns
			// OK.
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;
			string recipients = null;
			Raise(() =>
			{
				IMailingPreviewForm form = (IMailingPreviewForm)Activator.CreateInstance(formType);
				form.ShopUrl = ConnectionValue("WWWAddress");
				result = form.ShowDialog();
				// Recipients are set only in test mode; an empty string there stands for a test
				// run with no addresses.
				if (form.OnlyTest)
					recipients = form.TestRecipients ?? string.Empty;
				((IDisposable)form).Dispose();
			});
			if (result != System.Windows.Forms.DialogResult.OK)
				throw new OperationCanceledException();
			return recipients;
		}
		#endregion

		#region Metody vymeny
		/// <summary>
		/// Stazeni dat (objednavky, zakaznici, ... podle ImportXmlDocument) ze serveru do databaze.
		/// </summary>
		public void DownloadFromServer()
		{
			// The three names match the main actions that Download begins: receive and unpack,
			// local import, and confirmation.
			StartExchange("DownloadFromServer", new string[] { "DownloadDataAction", "LocalImportAction", "FinishDownloadAction" }, Download);
		}

		/// <summary>
		/// Jen objednavky (konfigurace ImportXmlDocument obsahuje objednavky).
		/// </summary>
		public void DownloadOrder()
		{
			// Runs the same download; the ImportXmlDocument config decides which objects are
			// fetched.
			DownloadFromServer();
		}

		public void DownloadPasswordHashes()
		{
			DownloadFromServer();
		}

		/// <summary>
		/// Export podle ExportXmlDocument a odeslani na server (soubory produktu s WithFiles).
		/// </summary>
		public void UploadToServer()
		{
			// The four names match the main actions that Upload begins: export, send, remote
			// import, and marking and cleanup.
			StartExchange("UploadToServer", new string[] { "DBFileExportAction", "UploadDataAction", "RemoteImportAction", "FinishUploadAction" }, () => Upload(UploadMode));
		}

		/// <summary>
		/// Odeslani celeho skladu (vsechny zaznamy, server sklad nahradi).
		/// </summary>
		public void UploadStoreToServer()
		{
			// Mode "store" is not "changes", so every record is exported, while the date filter of
			// DateFrom mode still applies.
			StartExchange("UploadStoreToServer", new string[] { "DBFileExportAction", "UploadDataAction", "RemoteImportAction", "FinishUploadAction" }, () => Upload("store"));
		}

		/// <summary>
		/// Odeslani zmen na server a stazeni novych dat ze serveru.
		/// </summary>
		public void SynchronisationData()
		{
			StartExchange("SynchronisationData", new string[] { "DBFileExportAction", "UploadDataAction", "RemoteImportAction", "FinishUploadAction", "DownloadDataAction", "LocalImportAction", "FinishDownloadAction" }, () =>
			{
				// Upload runs fully before Download, so the seven names are Upload's four followed
				// by Download's three.
				Upload(UploadMode);
				Download();
			});
		}

		/// <summary>
		/// Jen export z databaze do souboru v DestDir podle ExportXmlDocument.
		/// </summary>
		public void OnlyExportFromDB()
		{
			// Unlike Upload, this export uses the configured ExportFileType and writes to DestDir,
			// not to a temp folder.
			StartExchange("OnlyExportFromDB", new string[] { "LocalExportAction" }, () =>
				ExportObjects(ExchangeObjects(LoadExchangeConfig(_UserData.ExportXmlDocument)), _UserData.DestDir, (EnumExchangeFile)_UserData.ExportFileType, UploadMode));
		}

		/// <summary>
		/// Jen import souboru z InputDir do databaze.
		/// </summary>
		public void OnlyImportToDB(string InputDir)
		{
			// Only the single main action begun inside ImportObjects is reported.
			StartExchange("OnlyImportToDB", new string[] { "LocalImportAction" }, () => ImportDirectory(InputDir));
		}

		/// <summary>
		/// Prihlaseni k serveru obchodu a dotaz na jeho verzi.
		/// </summary>
		public void TestConnection()
		{
			StartExchange("TestConnection", new string[] { "TestConnectionAction" }, () =>
			{
				Guid main = BeginMainAction(2, null);
				ExchangeLogin server = null;
				SubAction(main, EnumAction.CheckDataAccess, null, () => server = ServerLogin(false));
				string version = null;
				// Depends on server having been set by the login step above.
				SubAction(main, EnumAction.LoginUpdate, null, () => version = server.TestConnection());
				Debug("Server obchodu: " + version);
				EndMainAction(_Result.Errors.Count);
			});
		}

		/// <summary>
		/// Prihlaseni k FTP obchodu a vypis jeho korenoveho adresare.
		/// </summary>
		public void TestFTP()
		{
			StartExchange("TestFTP", new string[] { "TestConnectionAction" }, () =>
			{
				Guid main = BeginMainAction(1, null);
				// The listing response is discarded; the step passes if no exception is thrown.
				SubAction(main, EnumAction.CheckFtpAccess, null, () => { using (FtpRequest("/", WebRequestMethods.Ftp.ListDirectory).GetResponse()) { } });
				EndMainAction(_Result.Errors.Count);
			});
		}

		/// <summary>
		/// XSL transformace UserData.XslTransformations (vstup z XslInputDir, vystup do XslOutputDir);
		/// transformace, jejiz vstup chybi, se preskoci.
		/// </summary>
		public void DataTransformation()
		{
			StartExchange("DataTransformation", new string[] { "XslTransformAction" }, () =>
			{
				// A null list runs no transformations but still begins one main action with zero
				// sub actions.
				XslTransformationList transformations = _UserData.XslTransformations ?? new XslTransformationList();
				Guid main = BeginMainAction(transformations.Count, null);
				foreach (XslTransformationData data in transformations)
				{
					Guid sub = BeginSubAction(main, Guid.Empty, EnumAction.TransformData, data.Description, 1, false, LoggingActionCategory.Files);
					// A missing input file is logged as SKIPPED, and its sub action still
					// completes OK.
					string input = Path.Combine(_UserData.XslInputDir ?? string.Empty, data.InputFile);
					if (File.Exists(input))
					{
						// A relative template resolves against XslTransformationTemplatesDir, or
						// ExchangeClientDir when that is null.
						string template = Path.IsPathRooted(data.Template) ? data.Template : Path.Combine(_UserData.XslTransformationTemplatesDir ?? ExchangeClientDir, data.Template);
						XslTransformation.Transform(input, template, Path.Combine(_UserData.XslOutputDir ?? string.Empty, data.OutputFile));
						_Protocol.SubAction(data.Name, "SUCCESS", 1, -1, -1, -1, -1);
					}
					else
						_Protocol.SubAction(data.Name, "SKIPPED", -1, -1, -1, -1, -1);
					SubActionProgress(sub, 1, 1, null);
					EndSubAction(main, sub, EnumFinishState.OK);
				}
				EndMainAction(_Result.Errors.Count);
			});
		}

		/// <summary>
		/// Import z ekonomickeho systemu: datovy konektor (UserData.DataConnector) pripravi data (ctecka
		/// konektoru po zaznamech, jinak soubory v cilovem adresari jeho importu) a ta se importuji podle
		/// ImportXmlDocument; bez konektoru se importuji soubory z InputDir.
		/// </summary>
		public void ImportFromESToInShop(string InputDir)
		{
			StartExchange("ImportFromESToInShop", new string[] { "ImportFromESToInshop", "LocalImportAction" }, () =>
			{
				DataConnector connector = _UserData.DataConnector;
				IContinuousDataAccessProvider continuous = connector as IContinuousDataAccessProvider;
				// Starts as InputDir; a connector without its own reader replaces it with its
				// import target folder.
				string dir = InputDir;
				Guid main = BeginMainAction(1, null);
				int errors = _Result.Errors.Count;
				if (connector != null)
				{
					connector.InvokeInfo = InvokeInfo;
					// a continuous connector only takes its import channel here (its reader needs it)
					SubAction(main, EnumAction.ReadFromES, null, () =>
					{
						RunConnector(connector, connector.ExecuteImport);
						// A connector with its own reader keeps dir as InputDir and serves the
						// records itself below.
						if (continuous == null || !continuous.ImplementXmlReaderElementOperations)
							dir = connector.Configuration.Channels.Import.Locations.TargetDataLocation;
					});
				}
				EndMainAction(errors);
				// The custom read delegate never returns null, so no object is skipped on this
				// path.
				if (connector != null && continuous != null && continuous.ImplementXmlReaderElementOperations)
					ImportObjects(ExchangeObjects(LoadExchangeConfig(_UserData.ImportXmlDocument)), dir ?? string.Empty, (obj, d) =>
					{
						// A fresh reader is created per object, and its file is expected as
						// FileName plus ".xml" in dir.
						IXmlInshopDocumentReader reader = continuous.GetXmlReader();
						reader.Load(Path.Combine(d, obj.FileName + ".xml"));
						try
						{
							List<ImportRecord> records = new List<ImportRecord>();
							for (int i = 0; i < reader.RecordNodes.Count; i++)
							{
								XmlNode node = reader.getNode(i);
								// Null nodes are skipped, and every node is released after it is
								// read so that the reader can drop it.
								if (node != null)
									records.Add(StoreImporter.ReadNode(node));
								reader.releaseNode(i);
							}
							return records;
						}
						finally
						{
							// Release runs even when reading a node throws.
							reader.Release();
						}
					});
				else
					ImportDirectory(dir);
			});
		}

		/// <summary>
		/// Export do ekonomickeho systemu: zaznamy podle ExportXmlDocument zapise zapisovac datoveho
		/// konektoru, jinak se ulozi do zdrojoveho adresare exportu konektoru a konektor je zpracuje.
		/// </summary>
		public void ExportFromInShopToES()
		{
			StartExchange("ExportFromInShopToES", new string[] { "DBFileExportAction", "ExportFromInshopToES" }, () =>
			{
				DataConnector connector = _UserData.DataConnector;
				// Unlike import, export requires a connector.
				if (connector == null)
					throw new UserMessageException("Neni nastaven datovy konektor ekonomickeho systemu.");
				connector.InvokeInfo = InvokeInfo;
				List<ExchangeObject> objects = ExchangeObjects(LoadExchangeConfig(_UserData.ExportXmlDocument));
				// The connector's export source folder receives the XML files; without one, a temp
				// folder is used.
				string dir = connector.Configuration.Channels.Export.Locations.SourceDataLocation;
				if (string.IsNullOrEmpty(dir))
					dir = ManagerTempDir("ExportToES");
				List<string> files = ExportObjects(objects, dir, EnumExchangeFile.XML, UploadMode);
				Guid main = BeginMainAction(1, null);
				int errors = _Result.Errors.Count;
				IContinuousDataAccessProvider continuous = connector as IContinuousDataAccessProvider;
				SubAction(main, EnumAction.WriteToES, null, () =>
				{
					// a continuous connector only takes its export channel (its writer needs it), then writes
					RunConnector(connector, connector.ExecuteExport);
					// Only connectors that implement writer operations get the records written
					// here; other connectors process the exported files themselves.
					if (continuous != null && continuous.ImplementXmlWriterElementOperations)
						foreach (ExchangeObject obj in objects)
						{
							IXmlInshopDocumentWriter writer = continuous.GetXmlWriter();
							// The first flag is true only when the upload mode is "changes".
							writer.StartWriteWithMode(UploadMode == "changes", false, false, obj.Name, obj.Config);
							XmlDocument document = new XmlDocument();
							document.Load(Path.Combine(dir, obj.FileName + ".xml"));
							foreach (XmlNode node in document.DocumentElement.ChildNodes)
							{
								// Only element children are copied, and only their attributes;
								// child elements and text of a record are not passed on.
								if (node.NodeType != XmlNodeType.Element)
									continue;
								XmlElement element = writer.CreateElement(node.Name);
								foreach (XmlAttribute attribute in node.Attributes)
									element.SetAttribute(attribute.Name, attribute.Value);
								// A rejected record becomes an item error keyed by its UniqueID
								// attribute, and the remaining records are still written.
								if (!writer.InsertElement(element))
									ItemError(obj.Name, element.GetAttribute("UniqueID"), new UserMessageException("Zaznam nebyl do ekonomickeho systemu zapsan."));
							}
							writer.CloseRootElement();
							writer.Save();
						}
				});
				EndMainAction(errors);
			});
		}

		/// <summary>
		/// Spusti operaci konektoru; jeho hlaseni chyby (ExecuteFailed) ukonci vymenu chybou.
		/// </summary>
		private void RunConnector(DataConnector connector, Action operation)
		{
			Exception failure = null;
			// Only the first reported failure is kept; a report without an exception becomes a
			// UserMessageException carrying its message.
			EventHandler<ExecutedFailEventArgs> failed = (sender, e) => { if (failure == null) failure = e.Exception ?? new UserMessageException(e.Message); };
			EventHandler<DebugEventArgs> debug = (sender, e) => Debug(e.Message);
			connector.ExecuteFailed += failed;
			connector.DebugEvent += debug;
			// The handlers are detached in finally so that repeated runs on the same connector do
			// not stack up handlers.
			try
			{
				operation();
			}
			finally
			{
				connector.ExecuteFailed -= failed;
				connector.DebugEvent -= debug;
			}
			// A failure reported through the event is thrown only after the operation returns,
			// with its message prefixed.
			if (failure != null)
				throw new UserMessageException("Datovy konektor: " + failure.Message, failure);
		}

		/// <summary>
		/// Kontrola datoveho konektoru: konfigurace, adresare a entity kanalu importu a exportu.
		/// </summary>
		public void DataConsistencyCheck(bool Repair)
		{
			StartExchange("DataConsistencyCheck", new string[] { "DataCheckAction" }, () =>
			{
				Guid main = BeginMainAction(1, null);
				int errors = _Result.Errors.Count;
				SubAction(main, EnumAction.CheckDataConnector, null, () =>
				{
					DataConnector connector = _UserData.DataConnector;
					if (connector == null || connector.Configuration == null)
						throw new UserMessageException("Neni nastaven datovy konektor ekonomickeho systemu.");
					// Null or empty locations are ignored; a missing folder is created when Repair
					// is set, and otherwise reported as an item error.
					foreach (string dir in new string[] { connector.Configuration.Channels.Import.Locations.TargetDataLocation, connector.Configuration.Channels.Export.Locations.SourceDataLocation })
						if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
						{
							if (Repair)
								Directory.CreateDirectory(dir);
							else
								ItemError("DataConnector", dir, new DirectoryNotFoundException("Adresar konektoru neexistuje: " + dir));
						}
					// An error is reported only when both channels have no entities at all.
					if (connector.Configuration.Channels.Import.Entites.Count + connector.Configuration.Channels.Export.Entites.Count == 0)
						ItemError("DataConnector", connector.ToString(), new UserMessageException("Konfigurace konektoru nema zadne entity."));
				});
				EndMainAction(errors);
			});
		}

		/// <summary>
		/// Odeslani nastaveni mailingu (ExportXmlDocument) na server.
		/// </summary>
		public void SendMailingConfig()
		{
			// Mode "all" exports every record, whatever the exchange mode.
			StartExchange("SendMailingConfig", new string[] { "DBFileExportAction", "UploadDataAction", "RemoteImportAction", "FinishUploadAction" }, () => Upload("all"));
		}

		/// <summary>
		/// Odeslani noveho mailingu serverem (skupiny uctu AccountGroups, Preview).
		/// </summary>
		public void SendNewMailing()
		{
			StartExchange("SendNewMailing", new string[] { "RemoteImportAction" }, () => ServerCommand("SendNewMailing", EnumAction.SendMailing));
		}

		public void CompleteMailing()
		{
			StartExchange("CompleteMailing", new string[] { "RemoteImportAction" }, () => ServerCommand("CompleteMailing", EnumAction.FinishMailing));
		}

		/// <summary>
		/// Odeslani aukci (ExportXmlDocument) na server a jejich vystaveni.
		/// </summary>
		public void UploadAuctions()
		{
			StartExchange("UploadAuctions", new string[] { "DBFileExportAction", "UploadDataAction", "RemoteImportAction", "FinishUploadAction", "AuctionPublishAction" }, () =>
			{
				// Publishing is run only after the upload sequence has finished.
				Upload("changes");
				ServerCommand("PublishAuctions", EnumAction.PublishAuctions);
			});
		}

		public void CancelDeliveringParcelsForOrders()
		{
			StartExchange("CancelDeliveringParcelsForOrders", new string[] { "RemoteImportAction" }, () => ServerCommand("CancelDeliveringParcelsForOrders", EnumAction.UpdateData));
		}

		public void CancelDeliveringParcel()
		{
			StartExchange("CancelDeliveringParcel", new string[] { "RemoteImportAction" }, () => ServerCommand("CancelDeliveringParcel", EnumAction.UpdateData));
		}

		public void CreateDeliveringParcelsForOrders()
		{
			StartExchange("CreateDeliveringParcelsForOrders", new string[] { "RemoteImportAction" }, () => ServerCommand("CreateDeliveringParcelsForOrders", EnumAction.UpdateData));
		}

		/// <summary>
		/// Odeslani baliku objednavek (ExportXmlDocument, vybrane SelectedUIDs) na server.
		/// </summary>
		public void UploadDeliveringParcelsForOrders()
		{
			StartExchange("UploadDeliveringParcelsForOrders", new string[] { "DBFileExportAction", "UploadDataAction", "RemoteImportAction", "FinishUploadAction" }, () => Upload("changes"));
		}

		public void UploadAndOrderDeliveringParcelSets()
		{
			StartExchange("UploadAndOrderDeliveringParcelSets", new string[] { "DBFileExportAction", "UploadDataAction", "RemoteImportAction", "FinishUploadAction", "RemoteExportAction" }, () =>
			{
				Upload("changes");
				ServerCommand("OrderDeliveringParcelSets", EnumAction.SendData);
			});
		}

		/// <summary>
		/// Naplneni databaze ukazkovymi daty (soubory adresare ExchangeClient/DemoData podle ImportXmlDocument,
		/// jinak demodata_cfg.xml).
		/// </summary>
		public void FillDemoData()
		{
			StartExchange("FillDemoData", new string[] { "LocalImportAction" }, () =>
			{
				// A missing config name is written back to _UserData, so it persists after this
				// run.
				if (string.IsNullOrEmpty(_UserData.ImportXmlDocument))
					_UserData.ImportXmlDocument = "demodata_cfg.xml";
				ImportObjects(ExchangeObjects(LoadExchangeConfig(_UserData.ImportXmlDocument)), Path.Combine(ExchangeClientDir, "DemoData"), null);
			});
		}

		/// <summary>
		/// Stahne stranky obchodu (objekt PAGES) do adresare Path; bezi v tomto vlakne.
		/// </summary>
		public void DownloadPages(string Path)
		{
			// Runs on the calling thread without StartExchange, so no actions are reported; Unpack
			// deletes the contents of Path before extracting the pages.
			ExchangeLogin server = ServerLogin(false);
			byte[] package = server.DownloadData("<IMPORT><PAGES/></IMPORT>", "all", DateTime.MinValue);
			ExchangePackage.Unpack(package, Path);
		}
		#endregion
	}
}
