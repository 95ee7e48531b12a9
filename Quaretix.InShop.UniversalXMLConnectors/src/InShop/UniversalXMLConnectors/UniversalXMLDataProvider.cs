/*
 * Exchanges data with an external system for every query parameter of every channel entity. Each
 * parameter first has its request stylesheet transformed, and then each bound endpoint is called:
 * a manual binding only ensures that an output file exists, GET downloads a file, and POST sends a
 * prepared file as JSON or form data. Select fills the source data location and checks that
 * required files exist. Update posts the files, saves the replies as .res files and turns them
 * into a single States value through XSLT analysers. Outcomes reach the caller through the Select
 * and Update completed or failed events, not through exceptions. One
 * UniversalXMLDataProviderResult is passed along to collect the success flag, the last exception
 * and the reply paths.
 */
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.UniversalXMLConnectors.ConfigurationSection;
using Quaretix.InShop.UniversalXMLConnectors.Utils;
using Quaretix.InShop.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Linq;

namespace Quaretix.InShop.UniversalXMLConnectors
{
	/// <summary>
	/// An accumulator passed through CallExternalES. Only the POST path writes to it: it sets
	/// Result to false, stores Exception and appends reply paths.
	/// </summary>
	public class UniversalXMLDataProviderResult
	{
		public bool Result;
		/// <summary>
		/// Holds only the most recent error, because each later failure overwrites it.
		/// </summary>
		public Exception Exception;
		/// <summary>
		/// Full paths of the saved .res reply files, in the order they were written.
		/// AnalyzeUpdateResult reads them.
		/// </summary>
		public List<string> PathOutputFiles;

		/// <summary>
		/// Starts with Result false. CallExternalES and Update use the other constructor, which
		/// starts with true.
		/// </summary>
		public UniversalXMLDataProviderResult()
		{
			Result = false;
			Exception = null;
			PathOutputFiles = new List<string>();
		}

		public UniversalXMLDataProviderResult(bool result)
		{
			Result = result;
			Exception = null;
			PathOutputFiles = new List<string>();
		}
	}

	public class UniversalXMLDataProvider : UniversalXMLDataProviderBase
	{
		private DebugLogger _dLogger = null;

		public UniversalXMLDataProvider(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
		{
			// The log is deleted every time a provider is built, so it only holds messages since
			// the latest construction. Every DebugEvent message is written to it.
			string logName = "UniversalXMLProviderLog.txt";
			string logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, logName);
			logPath.TryDelete();
			_dLogger = new DebugLogger(logPath);
			DebugEvent += ((sender, args) => _dLogger.Write(args.Message));
		}

		public override void Select(Channel channel)
		{
			try
			{
				debugMessage("starting Select");

				// All four locations are emptied first, so the existence check at the end only
				// sees files produced by this Select.
				channel.Locations.TemplateLocation.TryClear();
				channel.Locations.SourceDataLocation.TryClear();
				channel.Locations.TargetDataLocation.TryClear();
				channel.Locations.RequestLocation.TryClear();

				if (Configuration.PreferenceWraper.ImportDataFromFiles)
				{
					CopyFiles(channel.Locations);
				}
				else
				{

					// Select passes null, so each call starts its own result and that result is
					// discarded. A failed call shows only as a missing file in the check below.
					foreach (ExchangeEntity item in channel.Entites)
					{
						foreach (QueryParameter qp in item.Exchange.Parameters)
						{
							TransformRequestStylesheet(channel.Locations.StylesheetLocation, qp.Value, channel.Locations.RequestLocation);

							foreach (UniversalBinding ub in qp.UniversalBindings)
							{
								CallExternalES(ub, channel.UniversalBindings, qp, channel.Locations, null);

							}
						}
					}
				}

                // Only source files whose entities carry the check attribute must exist; Select
                // reports Uknow on success and raises failure through OnSelectFailed rather than
                // throwing.
                if (!CheckFiles(DataProvider.CheckFilesMethod.Exists, GetSourceDataFilesWithCheckAttribute(channel, channel.Entites))) throw new DataProviderException("Aplikace externího systému nevygenerovala požadované datové soubory.");

                OnSelectCompleted(new EventArgs<States>(States.Uknow));
			}
			catch (Exception ex)
			{
				// Every exception, including the DataProviderException from the file check, is
				// reported through OnSelectFailed.
				debugMessage(string.Format("select failed, error: {0}", ex.ToString()));
				OnSelectFailed(new EventArgs<Exception>(ex));
			}
		}


		public override void Update(Channel channel)
		{
			States result = States.Uknow;
			// A single result object, starting as true, is carried through every call. Its flags
			// and .res paths therefore add up over all entities, parameters and bindings.
			UniversalXMLDataProviderResult udapr = new UniversalXMLDataProviderResult(true);

			try
			{
				foreach (ExchangeEntity item in channel.Entites)
				{
					foreach (QueryParameter qp in item.Exchange.Parameters)
					{
						TransformRequestStylesheet(channel.Locations.StylesheetLocation, qp.Value, channel.Locations.RequestLocation);

						foreach (UniversalBinding ub in qp.UniversalBindings)
						{

							udapr = CallExternalES(ub, channel.UniversalBindings, qp, channel.Locations, udapr);
							// A failing binding is logged and the loops continue. Nothing resets
							// Result to true, so one failure affects the final report.
							if ((udapr != null) && ((!udapr.Result) || (udapr.Exception != null)))
							{
								if (udapr.Exception != null) LogManager.DataProviderMessage(MessageType.Error, "CallExternalES error", udapr.Exception);
								else LogManager.DataProviderMessage(MessageType.Error, "CallExternalES error");
							}
						}
					}
				}

				// Replies are analysed even after errors. The analysed state is only used when no
				// error was recorded.
				result = AnalyzeUpdateResult(channel, udapr.PathOutputFiles);
				// An exception with Result false reports failure; an exception alone, or Result
				// false alone, reports Ignored; otherwise the analysed state is reported.
				if ((udapr != null) && (!udapr.Result) && (udapr.Exception != null))
				{
					OnUpdateFailed(new EventArgs<Exception>(udapr.Exception));

				}
				else if ((udapr != null) && ((!udapr.Result) || (udapr.Exception != null)))
				{
					OnUpdateCompleted(new EventArgs<States>(States.Ignored));
				}
				else
				{
					OnUpdateCompleted(new EventArgs<States>(result));
				}
			}
			catch (Exception ex)
			{
				debugMessage(string.Format("Error in Update: {0}", ex.ToString()));
				OnUpdateFailed(new EventArgs<Exception>(ex));

			}
		}

		/// <summary>
		/// Builds the effective binding by first applying the channel-level binding with the same
		/// name, if there is one, onto a fresh binding, and then applying the entity's own binding.
		/// It then adds the defaults, formats Address and Method against the binding, and
		/// dispatches on the connection type. It returns the given result, or a new one that starts
		/// as true.
		/// </summary>
		private UniversalXMLDataProviderResult CallExternalES(UniversalBinding ubActual, List<UniversalBinding> ubParents,
														QueryParameter qpActual, Locations locations,
														UniversalXMLDataProviderResult result)
		{
			if (result == null)
				result = new UniversalXMLDataProviderResult(true);

			UniversalBinding ub = new UniversalBinding();
			UniversalBinding ubParent = Quaretix.InShop.DataConnectors.DataExchangeLayer.UniversalBinding.GetUniversalBinding(ubParents, ubActual.Name, null);
			if (ubParent != null)
			{
				ub = ubParent.Clone(ub);
			}

			ub = ubActual.Clone(ub);

			// This runs before formatting, so the added parameter and output-file metadata are
			// already on the binding the formatter receives. It also guarantees that the
			// output-file metadata looked up by the call methods exists.
			CheckSpecialMetaAndParemeters(ub, qpActual);
			ub.Address = UniversalXMLConnectors.Utils.PathFormator.Format(ub.Address, ub);
			ub.Method = UniversalXMLConnectors.Utils.PathFormator.Format(ub.Method, ub);


			switch (ub.enumConnectionType)
			{
				case UniversalBinding.eConnectionType.Manual:
					CallExternalES_Manual(ub, locations, result);
					break;

				case UniversalBinding.eConnectionType.WebService_GET:
					CallExternalES_WebService_GET(ub, locations, result);
					break;

				case UniversalBinding.eConnectionType.WebService_POST_JSON:
					CallExternalES_WebService_POST(ub, locations, "application/json", result);
					break;

				case UniversalBinding.eConnectionType.WebService_POST_FORM:
					CallExternalES_WebService_POST(ub, locations, "application/x-www-form-urlencoded", result);
					break;

				// An unknown connection type throws, and the caller's catch reports it as a failed
				// Select or Update.
				default:
					throw new NotImplementedException();

			}

			return result;
		}

		/// <summary>
		/// Makes no external call; it only makes sure the output file exists in the source data
		/// location. A name ending in .xml (checked case-insensitively) gets a document with an
		/// empty DATA root, and any other name gets an empty file. An existing file is left
		/// untouched. A creation error is swallowed, so the missing file surfaces later in the
		/// Select file check.
		/// </summary>
		private void CallExternalES_Manual(UniversalBinding ubTransact, Locations locations, UniversalXMLDataProviderResult result)
		{
			Metadata md = ubTransact.GetMetadataByName(UniversalXMLConnectors.Utils.PathFormator.SpecMetadata_output_file);

			string filePath = System.IO.Path.Combine(locations.SourceDataLocation, md.Value);
			string fileExtension = System.IO.Path.GetExtension(filePath);

			if (!File.Exists(filePath))
			{
				try
				{
					if (string.Compare(fileExtension, ".xml", true) != 0)
					{
						File.Create(filePath).Dispose();
					}
					else
					{
						var xmlDoc = new XmlDocument();
						var xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "DATA", null);
						xmlDoc.AppendChild(xmlNode);
						xmlDoc.Save(filePath);
					}
				}
				catch { }
			}

		}

		/// <summary>
		/// If GetUri returns null, nothing is downloaded and the result is left unchanged.
		/// Otherwise the reply is stored in the source data location under the output-file name.
		/// </summary>
		private void CallExternalES_WebService_GET(UniversalBinding ubTransact, Locations locations, UniversalXMLDataProviderResult result)
		{
			Uri uri = GetUri(ubTransact);

			if (uri != null)
			{
				FileDownloader downloadService = new FileDownloader();
				Metadata md = ubTransact.GetMetadataByName(UniversalXMLConnectors.Utils.PathFormator.SpecMetadata_output_file);
				int timeout = ubTransact.Timeout;
				// The timeout is in milliseconds; a zero (unset) timeout becomes 10 s for both the
				// download and the wait.
				if (timeout == 0) timeout = 10000;
				downloadService.Download(uri, locations.SourceDataLocation, md.Value, FileDownloader.eDownloadType.WebRequest_Async, timeout);
				downloadService.WaitingForAllDownloaded(new TimeSpan(0, 0, 0, 0, timeout));
			}
		}

		/// <summary>
		/// Posts the file named by the output-file metadata from the target data location and saves
		/// the reply next to it. For example, parameter value "orders" gives orders.xml, and the
		/// reply is written to orders.xml.res. A null URI or an empty file name means nothing is
		/// sent.
		/// </summary>
		private void CallExternalES_WebService_POST(UniversalBinding ubTransact, Locations locations, string PostContentType, UniversalXMLDataProviderResult result)
		{
			Uri uri = GetUri(ubTransact);

			if (uri != null)
			{
				Metadata md = ubTransact.GetMetadataByName(UniversalXMLConnectors.Utils.PathFormator.SpecMetadata_output_file);

				if (!string.IsNullOrEmpty(md.Value))
				{
					string filePath = Path.Combine(Path.GetFullPath(locations.TargetDataLocation), md.Value);

					WebClient webClient = new System.Net.WebClient();
					webClient.Headers.Add(HttpRequestHeader.ContentType, PostContentType);
					webClient.Encoding = Encoding.UTF8;

					// This read is outside the try, so a missing request file propagates to
					// Update's catch and is reported as a failed update.
					byte[] dataToSend = ReadFile(filePath);
					byte[] byteRecv = null;

					try
					{
						byteRecv = webClient.UploadData(uri, dataToSend);
					}
					catch (WebException ex)
					{
						// The exception is recorded, but Result stays true unless reading the
						// error body fails. In that case Update reports Ignored, while the error
						// body is still saved and analysed.
						result.Exception = ex;
						try
						{
							HttpWebResponse response = (HttpWebResponse)ex.Response;
							if (response != null)
							{
								Stream streamreader = response.GetResponseStream();
								// Copies the error response body in 16 KB chunks until Read
								// returns 0.
								byte[] buffer = new byte[16384];
								using (MemoryStream ms = new MemoryStream())
								{
									int read;
									while ((read = streamreader.Read(buffer, 0, buffer.Length)) > 0)
									{
										ms.Write(buffer, 0, read);
									}
									byteRecv = ms.ToArray();
								}
							}
						}
						catch (Exception)
						{
							result.Result = false;
						}
					}
					catch (Exception ex)
					{
						// Setting both the exception and Result false makes Update report a
						// failure instead of Ignored.
						result.Exception = ex;
						result.Result = false;
					}
					finally
					{
						// The reply is saved as "<request file>.res", for example orders.xml.res,
						// and AnalyzeUpdateResult finds orders.xslt from this name. Without a reply
						// (no connection, no error body) nothing is saved, so the error above is reported.
						if (byteRecv != null)
						{
							string outFilePath = string.Format("{0}.res", filePath);
							using (FileStream fs = new FileStream(outFilePath, FileMode.Create))
							{
								fs.Write(byteRecv, 0, byteRecv.Length);
								fs.Flush();
							}
							result.PathOutputFiles.Add(outFilePath);
						}
					}
				}
			}
		}

		/// <summary>
		/// Always returns Uknow. Update calls the overload that takes the reply file list instead.
		/// </summary>
		protected override States AnalyzeUpdateResult(Channel channel)
		{
			return States.Uknow;
		}

		/// <summary>
		/// Each .res file is judged by an XSLT whose output text must be a States name; the highest
		/// state over all files wins, and a parse failure or exception counts as Failed.
		/// </summary>
		protected States AnalyzeUpdateResult(Channel channel, List<string> PathOutputFiles)
		{
			States result = States.Uknow;
			foreach (string fullPath in PathOutputFiles)
			{
				LogManager.BackupFile(BackupFolder.Miscellaneously, fullPath);
				try
				{
					// Strips two extensions: C:\t\orders.xml.res becomes orders.xml and then
					// orders, which gives orders.xslt. If that file does not exist, the reply is
					// skipped and the state is left unchanged.
					string xsltFilename = string.Format("{0}.xslt", System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetFileNameWithoutExtension(fullPath)));
					string xsltPath = System.IO.Path.Combine(channel.Locations.StylesheetLocation, xsltFilename);

					if (File.Exists(xsltPath))
					{
						LogManager.BackupFile(BackupFolder.StyleSheet, xsltPath);
						using (MemoryStream msInputData = new MemoryStream())
						{
							// The stylesheet runs over a fixed empty DATA document, not over the
							// reply, so no reply content reaches it through its input.
							XmlDocument xdForAnalyze = new XmlDocument();
							xdForAnalyze.LoadXml("<DATA></DATA>");
							xdForAnalyze.Save(msInputData);
							msInputData.Position = 0;

							using (XmlReader reader = XmlReader.Create(msInputData))
							{
								XslCompiledTransform transform = new XslCompiledTransform(true);
								// XsltSettings(true, true) enables the document() function and
								// embedded script for this stylesheet.
								transform.Load(xsltPath, new XsltSettings(true, true), new XmlUrlResolver());

								using (MemoryStream msAnalyserResult = new MemoryStream())
								{
									XsltArgumentList parameters = new XsltArgumentList();
									// Stylesheets reach the extension object through the namespace
									// URI "xslExtension".
									parameters.AddExtensionObject("xslExtension", new UniversalXMLXslExtension(this.Configuration, base.RelationDatabase));

									transform.Transform(reader, parameters, msAnalyserResult);
									msAnalyserResult.Position = 0;
									States actualResult;
									try
									{
										using (StreamReader sr = new StreamReader(msAnalyserResult))
										{
											string analyserResult = sr.ReadToEnd();
											// The whole output text is parsed as a States member.
											// Any text that does not parse counts as Failed.
											actualResult = (States)States.Parse(typeof(States), analyserResult);
										}
									}
									catch
									{
										LogManager.DataProviderMessage(MessageType.Error, "AnalyzeUpdateResult xslt output error");
										actualResult = States.Failed;
									}

									// States are compared by their underlying values, so the
									// largest value found across all replies wins.
									if (result < actualResult)
									{
										result = actualResult;
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					LogManager.DataProviderMessage(MessageType.Error, "AnalyzeUpdateResult error", ex);
					// An exception sets the state to Failed, but a later reply with a larger state
					// can still raise it.
					result = States.Failed;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the whole file into a buffer sized to the file's length. The loop is needed
		/// because a single Read may return fewer bytes, and it ends once the buffer is full or
		/// Read returns 0.
		/// </summary>
		private byte[] ReadFile(string filePath)
		{
			byte[] buffer;
			FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
			try
			{
				int length = (int)fileStream.Length;
				buffer = new byte[length];
				int count;
				int sum = 0;
				while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
					sum += count;  // sum is a buffer offset for next reading
			}
			finally
			{
				fileStream.Close();
			}
			return buffer;
		}


		private Uri GetUri(UniversalBinding ubTransact)
		{
			Uri uri = null;
			try
			{
				if (!string.IsNullOrEmpty(ubTransact.Address))
				{
					uri = new System.Uri(ubTransact.Address);
				}
				if (!string.IsNullOrEmpty(ubTransact.Method))
				{
					if (uri == null) uri = new System.Uri(ubTransact.Method); else uri = new System.Uri(uri, ubTransact.Method);
				}
			}
			catch { uri = null; }

			return uri;
		}

		/// <summary>
		/// Existing entries are kept. Only a missing empty-parameter entry is added, along with
		/// missing output-file metadata named after the parameter value, for example "orders"
		/// becomes "orders.xml".
		/// </summary>
		private void CheckSpecialMetaAndParemeters(UniversalBinding ubTransact, QueryParameter qpActual)
		{
			Quaretix.InShop.DataConnectors.Configurations.Parameter localParameter = ubTransact.GetParameterByIdentifier(UniversalXMLConnectors.Utils.PathFormator.SpecParameter_empty);
			if (localParameter == null)
			{
				ubTransact.Parameters.Add(new Quaretix.InShop.DataConnectors.Configurations.Parameter(UniversalXMLConnectors.Utils.PathFormator.SpecParameter_empty, UniversalXMLConnectors.Utils.PathFormator.SpecParameter_empty, string.Empty));
			}

			Metadata md = ubTransact.GetMetadataByName(UniversalXMLConnectors.Utils.PathFormator.SpecMetadata_output_file);
			if (md == null)
			{
				ubTransact.Metadata.Add(new Metadata(MetadataTypes.OutputFile, UniversalXMLConnectors.Utils.PathFormator.SpecMetadata_output_file, string.Format("{0}.xml", qpActual.Value)));
			}
		}

		protected void CopyFiles(Locations loc)
		{
			throw new NotImplementedException("CopyFiles");
		}
	}
}
