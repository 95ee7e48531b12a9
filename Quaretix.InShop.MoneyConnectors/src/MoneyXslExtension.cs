using System;
using System.Xml;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Quaretix.InShop.Utils;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DatabaseLayer;
using GotDotNet.XPath;
using System.Xml.XPath;

namespace Quaretix.InShop.MoneyConnectors
{

	public class MoneyXslExtension : DataConnectorXslExtension
	{
		private MoneyPreferenceWraper preferenceWraper;

		private DBEngine _DBEngine = null;
		private DBEngine DBTransferEngine
		{
			get
			{
				if (_DBEngine == null && RelationDatabase != null)
				{
					_DBEngine = RelationDatabase.GetDBEngine() as DBEngine;
				}

				return _DBEngine;
			}
		}

		private Hashtable StateNameByStateCode = null;

		public MoneyXslExtension (Configuration configuration, IRelationDatabase relationDatabase) : base (configuration, relationDatabase)
		{
			preferenceWraper = Configuration.GetPreferenceWraper<MoneyPreferenceWraper>();
		}

		#region Přemapování hodnot v XSLT

		public override string TranslateExternalID(string externalID, string relationTable, string defaultInShopID)
		{
			// A 38-character value wrapped in braces is taken as a Money GUID such as
			// "{XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}"; its default InShop ID is the same GUID
			// stripped to 32 lowercase hex digits. Orders are excluded and keep the caller's
			// default.
			if (externalID.StartsWith("{") && externalID.EndsWith("}") && externalID.Length == 38 && relationTable.ToLower() != "orders")
				return base.TranslateExternalID(externalID, relationTable, GetAsInShopGUID(externalID));
			else
				return base.TranslateExternalID(externalID, relationTable, defaultInShopID);
		}

		public override string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID)
		{
			// The reverse of TranslateExternalID: a 32-character value with no dash or underscore
			// is taken as an InShop GUID, and its default external ID is rebuilt in the braced
			// Money form. Orders again keep the caller's default.
			if (inShopID.Length == 32 && !inShopID.Contains("-") && !inShopID.Contains("_") && relationTable.ToLower() != "orders")
				return base.TranslateInShopID(inShopID, relationTable, GetAsMoneyGUID(inShopID));
			else
				return base.TranslateInShopID(inShopID, relationTable, defaultExternalID);
		}

		public override string CreateNewExternalID()
		{
			// Guid.ToString() gives 36 characters; after the dashes are removed the 32 hex digits
			// fill the Money GUID pattern exactly.
			string externalID = GetAsMoneyGUID(Guid.NewGuid().ToString().Replace("-",""));
			LogManager.TransformMessage(string.Format("Bylo vygenerováno nové MoneyID '{0}'.", externalID));
			return externalID;
		}

		public override string TranslateExternalCurrencyType(string externalCode)
		{
			if (string.IsNullOrEmpty(externalCode))
			{
				// jedná se myslím jednu buď o cenových skupinách zboží (přeřazuje importní schéma), anebo o řádek s adressou v Orders z InShopu (tam by se měla měna vůbec nevyplňovat, řime to až na Money strane) - takže by měla vracet nějakou základní měnu v Money
				externalCode = GetExternalHomeCurrency();
				if (string.IsNullOrEmpty(externalCode))
					throw new UnmappingValueException("Není nastavena základní měna Money.");
			}

			return base.TranslateExternalCurrencyType(externalCode);
		}

		public override bool CanTranslateExternalPricelistType(string externalCode)
		{
			if (string.IsNullOrEmpty(externalCode))
			{
				// jedná otypicky o vyjmutí výchozího ceníku z exportu objednávek
				externalCode = preferenceWraper.DefaultMoneyPriceList;
				if (string.IsNullOrEmpty(externalCode))
					throw new UnmappingValueException("Není určen výchozí ceník v Money.");
			}

			return base.CanTranslateExternalPricelistType(externalCode, true);
		}

		public override XPathNodeIterator TranslateExternalPricelistType(string externalCode)
		{
			if (string.IsNullOrEmpty(externalCode))
			{
				// jedná otypicky o vyjmutí výchozího ceníku z exportu objednávek
				externalCode = preferenceWraper.DefaultMoneyPriceList;
				if (string.IsNullOrEmpty(externalCode))
					throw new UnmappingValueException("Není určen výchozí ceník v Money.");
			}
				
			return base.TranslateExternalPricelistType(externalCode, true);
		}

		#endregion

		#region pomocné funkce pro extrakci ceníků z kancelářky do XML k výtažení cen 

		public string GetFirstName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return string.Empty;

			// Only the text before the first space counts as the first name; a single word gives
			// an empty first name, and GetSurname then returns the whole word.
			if (name.IndexOf(' ') != -1)
				return name.Substring(0, name.IndexOf(' '));

			// v případě nezadanéh křestní jméno může zůstat prázdné, protože u firem se tam pak dosazuje název firmy a u soukromých osob by se mělo měnit pořadí - křestní jméno se skládá ze zbytku

			return string.Empty;
		}

		public string GetSurname(string name)
		{
			if (string.IsNullOrEmpty(name))
				return string.Empty;

			// IndexOf returns -1 when there is no space, so the +1 yields 0 and the whole name is
			// returned.
			return name.Substring(name.IndexOf(' ') + 1);
		}

		public string GetPhonePrefix(string phoneNumber)
		{
			if (string.IsNullOrEmpty(phoneNumber) || phoneNumber.Length < 4)
				return string.Empty;

			// The prefix is taken as "+" and exactly three digits, e.g. "+420123456789" gives
			// "+420". Shorter or longer country codes are cut at four characters.
			if (phoneNumber.StartsWith("+"))
				return phoneNumber.Substring(0, 4);

			return string.Empty;
		}

		public string GetPhoneBody(string phoneNumber)
		{
			if (string.IsNullOrEmpty(phoneNumber))
				return string.Empty;

			// GetPhoneBody mirrors GetPhonePrefix: "+420123456789" gives "123456789". A number
			// without "+" comes back unchanged.
			if (phoneNumber.StartsWith("+") && phoneNumber.Length > 4)
				return phoneNumber.Substring(4);

			return phoneNumber;
		}

		public string CreateProductMoneyID(string kmKartaGUID, string skladGUID)
		{
			// The stock GUID comes first. Two braced 38-character GUIDs joined by "_" give 77
			// characters, which is what IsStockItem tests for.
			return string.Format("{0}_{1}", skladGUID, kmKartaGUID); // pro ProductStocks
		}

		public string CreateProductInShopID(string kmKartaGUID, string skladGUID)
		{
			// The InShop default ID is stock then card, each as 32 hex digits, joined by "_" into
			// 65 characters, which ToMoneyStockID recognises.
			return TranslateExternalID(CreateProductMoneyID(kmKartaGUID, skladGUID), "Products", string.Format("{0}_{1}", GetAsInShopGUID(skladGUID), GetAsInShopGUID(kmKartaGUID))); // pro Products
		}

		public string GetOrderDescription()
		{
			return preferenceWraper.OrderDescription; // pro Orders - Description
		}

		public string ToMoneyStockID(string inShopID)
		{
			// 65 characters with "_" is the stock_card pair, 32 + 1 + 32, and each half is
			// converted back to the braced Money form. Anything else is treated as a single GUID.
			if (inShopID.Contains("_") && inShopID.Length == 65)
				return string.Format("{0}_{1}", GetAsMoneyGUID(inShopID.Split('_')[0]), GetAsMoneyGUID(inShopID.Split('_')[1]));
			else
				return GetAsMoneyGUID(inShopID); // pro Orders
		}

		public bool IsStockItem(string externalID)
		{
			return externalID.Length == 77 && externalID.Contains("_");
		}

		public string GetProductID(string externalID)
		{
			if (!IsStockItem(externalID))
				throw new DataConnectorException(string.Format("Produk s InShop ID '{0}' nepochází z Money.", externalID));

			// Index 1 is the card GUID and index 0 the stock GUID, in the order set by
			// CreateProductMoneyID.
			return externalID.Split('_')[1];
		}

		public string GetStockID(string externalID)
		{
			if (!IsStockItem(externalID))
				throw new DataConnectorException(string.Format("Produk s InShop ID '{0}' nepochází z Money.", externalID));

			return externalID.Split('_')[0];
		}

		public bool GetSetDeliveryAddressInOrder()
		{
			return preferenceWraper.SetDeliveryAddressInOrder;
		}

		public string GetProductIDES(int cardNumber, int stockNumber)
		{
			// Both numbers are written in lowercase hex and left-padded with zeros to 8 digits,
			// e.g. (255, 2) gives "$000000ff$00000002". A value needing more than 8 hex digits
			// makes Substring throw.
			string card = "00000000";
			string hcard = cardNumber.ToString("x");
			string hstock = stockNumber.ToString("x");

			return string.Format("${0}${1}", card.Substring(0, card.Length - hcard.Length) + hcard, card.Substring(0, card.Length - hstock.Length) + hstock);
		}

		public string GetThumb(string file, string uniqueNumber)
		{
			return FindPicture(file, "{0}_M.*", uniqueNumber);
		}

		public string GetPicture(string file, string uniqueNumber)
		{
			return FindPicture(file, "{0}_V.*", uniqueNumber);
		}

		public XPathNodeIterator CreateParameters(string parameterID, string valuesString)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement("values"));

			Dictionary<string, object> stack = new Dictionary<string, object> ();
			if (!string.IsNullOrEmpty(valuesString))
			{
				foreach (string text in valuesString.SplitCSV())
				{
					string value = text;
					// The value ID is "parameterID:hash" of the value text. Values that give the
					// same ID, including repeated values, are emitted only once, at their first
					// occurrence.
					string valueID = ParameterValueID(parameterID, value);

					if (stack.ContainsKey(valueID))
						continue;

					stack.Add(valueID, null);

					XmlElement pitem = doc.CreateElement("value");
					pitem.SetAttribute("id", valueID);
					pitem.AppendChild(doc.CreateTextNode(value));

					doc.DocumentElement.AppendChild(pitem);
				}
			}

			return doc.DocumentElement.CreateNavigator().Select("*");
		}

		public string ParameterValueID(string parameterID, string valueString)
		{
			// An invariant hash is used so that the same value gets the same ID on every run.
			return string.Format("{0}:{1}", parameterID, StringUtils.GetHashCodeInvariant(valueString));
		}

		public XPathNodeIterator OrderingLevels(XPathNodeIterator input)
		{
			if (preferenceWraper.LevelsOrdering == LevelOrdering.None)
				return input;

			string node = (preferenceWraper.LevelsOrdering == LevelOrdering.ByName) ? "Name" : "Descript";

			// Insertion sort on the chosen child element's text with string.CompareTo, which is
			// culture-sensitive. A node goes before the first node that is strictly greater, so
			// nodes with equal keys keep their input order.
			List<XPathNavigator> order = new List<XPathNavigator>();
			foreach (XPathNavigator nav in input)
			{
				// zaradime podle nazvu seznam stromu
				string name = nav.SelectSingleNode(node).Value;

				int index = 0;
				foreach (XPathNavigator orderednav in order)
				{
					if (name.CompareTo(orderednav.SelectSingleNode(node).Value) < 0)
					{
						order.Insert(index, nav);
						break;
					}

					index++;
				}

				// pokud je na konci seznamu, tak to tam pridame a skoncime
				if (index == order.Count)
					order.Add (nav);
			}

			XmlDocument newdoc = new XmlDocument();
			newdoc.LoadXml("<root/>");

			int number = 0;
			foreach (XPathNavigator nav in order)
			{
				// The sorted nodes are copied into a new document so that each one can carry an
				// Ordering attribute (0, 1, 2, …) without changing the source tree.
				using(XmlReader reader = nav.ReadSubtree())
				{
					XmlElement node2 = (XmlElement)newdoc.ReadNode(reader);
					node2.SetAttribute("Ordering", number.ToString());
					newdoc.DocumentElement.AppendChild(node2);
				}

				number++;
			}

			return newdoc.DocumentElement.CreateNavigator().Select("/root/*");
		}

		public bool GetIsDeliveryAddressAsItem()
		{
			return preferenceWraper.IsDeliveryAddressAsItem;
		}

		public string GetDeliveryAddressItemDescription()
		{
			return preferenceWraper.DeliveryAddressItemDescription;
		}
		/// <summary>
		/// Jestli používat přesný stav skladu, nebo kontrolní
		/// </summary>
		/// <returns></returns>
		public bool UseRealStateStockStage()
		{
			return preferenceWraper.UseRealStateStockStage;
		}
		/// <summary>
		/// Jestli používat hodnoty z Money pro zobrazení akce na webu
		/// </summary>
		/// <returns></returns>
		public bool UseDiscountAsAction()
		{
			return preferenceWraper.UseDiscountAsAction;
		}

		public string CalculateStockStage (float stage, float order, float reserve)
		{
			float newstage = stage;

			// Example: stage 10, orders 3, reservation 15 with both options on gives -2, which is
			// clamped to 0 only if UseNotNegativeCount is set.
			if (preferenceWraper.UseCountPlusOrders)
				newstage += order;

			if (preferenceWraper.UseCountMinusReservation)
				newstage -= reserve;

			// hodnota mena nez nula
			if (newstage < 0 && preferenceWraper.UseNotNegativeCount)
				newstage = 0;

			// Formatted with the current culture, so the decimal separator depends on the machine
			// settings.
			return newstage.ToString();
		}

		public string GetCustomerMoneyCategory()
		{
			return preferenceWraper.CustomerMoneyCategory;
		}

		public string GetAsMoneyGUID(string sourceString)
		{
			string pattern = "{????????-????-????-????-????????????}"; 
			char lookchar = '?';
			char replacechar = '0';

			StringBuilder result = new StringBuilder();

			int index = 0; // pro sourcestring
			// Source characters fill the '?' slots in order. A shorter source is padded with '0'
			// and a longer one is cut after 32 characters, e.g. "ab" gives
			// "{AB000000-0000-0000-0000-000000000000}".
			for (int i = 0; i < pattern.Length; i++)
			{
				if (pattern[i] == lookchar)
				{
					if (sourceString.Length > index)
						result.Append(sourceString[index++]);
					else
						result.Append(replacechar);
				}
				else
				{
					result.Append(pattern[i]);
				}
			}

			return result.ToString().ToUpper().Trim();
		}

		public string GetAsInShopGUID(string sourceString)
		{
			return sourceString.Replace("-","").Replace("{","").Replace("}","").ToLower().Trim();
		}

		public int GetProductTypeForMoneySet()
		{
			return preferenceWraper.ProductTypeForMoneySet;
		}

		public int GetProductTypeForMoneyProduct()
		{
			return preferenceWraper.ProductTypeForMoneyProduct;
		}

		public int GetDefaultAmountInStore()
		{
			return preferenceWraper.DefaultAmountInStore;
		}

		private string FindPicture(string file, string pattern, string uniqueNumber)
		{
			try
			{
				string result = string.Empty;

				// získá si informace o souborech, pro odfiltrování existence vícero zobrazovacích souborů (výpadek) a získá uživatelskou cestu(odkud se prohledávají soubory obrázků k přenosu)
				string[] fileNames = Directory.GetFiles(Configuration.Channels.Import.Locations.SourceFileLocation, string.Format(pattern, file));

				if (fileNames.Length == 0)
				{
					// jestli neexistuje vůbec druh obrázku (miniatura, fotografie)
					return string.Empty;
				}
				else if (fileNames.Length > 1)
				{
					DateTime latestDate = DateTime.MinValue;
					foreach (string fileName in fileNames)
					{
						FileInfo fileInfo = new FileInfo(fileName);
						// When several files match, the one with the latest last-access time wins.
						if (fileInfo.LastAccessTime > latestDate)
						{
							result = fileName;
							latestDate = fileInfo.LastAccessTime;
						}
					}
				}
				else
				{
					result = fileNames[0];
				}

				if (!string.IsNullOrEmpty(result) && File.Exists(result))
				{
					// Without a unique number the found file is returned under its own name.
					// Otherwise it is copied to "<uniqueNumber>_M" or "_V" with the found file's
					// extension, overwriting any earlier copy.
					if (string.IsNullOrEmpty(uniqueNumber)) // nedochází k přejmenovávání - to by mělo zaručit ID karty, jednotlivé typy vs. filenames by se neměly secvakat
						return result;

					// úprava uniqueNumber
					foreach (char ch in Path.GetInvalidFileNameChars())
						uniqueNumber = uniqueNumber.Replace(ch, '_');

					// úprava patternu, musí se použít extenze z nalezeného souboru
					pattern = pattern.Substring(0, pattern.LastIndexOf('.')) + Path.GetExtension(result);

					// vyrobí se název a zkopíruje soubor
					string newname = Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, string.Format (pattern, uniqueNumber));
					File.Copy(result, newname, true);
					return newname;
				}
				else
				{
					return string.Empty;
				}
			}
			catch(Exception ex)
			{
				LogManager.TransformMessage(MessageType.Warning, string.Format("Selhalo načtení obrázku zboží : {0}", ex.ToString()));
				return string.Empty;
			}
		}
		/// <summary>
		/// Opačný postup výpočtu ceny s DPH
		/// </summary>
		/// <param name="price"></param>
		/// <param name="priceWithVAT"></param>
		/// <returns></returns>
		public string ComputeVatRate(double price, double priceWithVAT)
		{
			// The rate is the gross price's excess over the net price, rounded to whole percent. For
			// example, 100 and 121 give 21. A net price of 0 gives a non-finite double, and its
			// cast to int is not a usable rate.
			return ((int)Math.Round(100 * priceWithVAT / price - 100)).ToString();
		}

		/// <summary>
		/// Pokud nelze vyscitat DPH sazbu z ceny a ceny s DPH, tak to považuji za chybu desinteligence a vracim
		/// sazbu, kterou user zadal, aby doslo k importu produktu
		/// </summary>
		/// <param name="rate"></param>
		/// <param name="price"></param>
		/// <param name="priceWithVAT"></param>
		/// <returns></returns>
		public string ComputeVatRateIfNotExists(string rate, double price, double priceWithVAT)
		{
			if (!string.IsNullOrEmpty(rate))
				return rate;
			else
				return ComputeVatRate(price, priceWithVAT);
		}

		public bool GetUseTreeAsDepartment()
		{
			return preferenceWraper.UseTreeAsDepartment;
		}

		/// <summary>
		/// Příznak pro použití pole kmKarta.Plu pro naplnění InShop.Products.CatNum
		/// </summary>
		/// <returns></returns>
		public bool UseCatNumfromPLU()
		{
			return preferenceWraper.UseCatNumfromPLU;
		}

		public int GetOderDescriptionFrom()
		{
			return preferenceWraper.OrderDescriptionFrom;
		}

		public bool IsExportVarSymbolAllowed()
		{
			return preferenceWraper.ExportVarSymbol;
		}

		/// <summary>
		/// Vrati hodnotu Nazev z tabulky CzStatni pro zadanou hodnotu sloupce Kod ; Dle zadaneho jazyka - metoda pro Unicode DB
		/// </summary>
		/// <param name="StateCode"></param>
		/// <returns></returns>
		public string ReadStateNameByStateCode(string StateCode)
		{
			return ReadStateNameByStateCode(StateCode, -1);
		}

		/// <summary>
		/// Vrati hodnotu Nazev z tabulky CzStatni pro zadanou hodnotu sloupce Kod ; Dle zadaneho jazyka - metoda pro Unicode DB
		/// </summary>
		/// <param name="StateCode"></param>
		/// <param name="LanguageID"></param>
		/// <returns></returns>
		public string ReadStateNameByStateCode(string StateCode, int LanguageID)
		{
			// The cache is created lazily, so this null check and creation are outside the lock.
			if(StateNameByStateCode == null)
				StateNameByStateCode = new Hashtable();

			// Language -1 selects the query without a language. Empty results are not cached and
			// are looked up again next time.
			string key = LanguageID.ToString() + "@" + StateCode;
			lock (StateNameByStateCode.SyncRoot)
			{
				if (StateNameByStateCode.ContainsKey(key))
				{
					return (string)StateNameByStateCode[key];
				}
				
				string result = string.Empty;
				if (DBTransferEngine != null)
				{
					if (LanguageID == -1)
					{
						result = ReadStateNameByStateCodeDB (DBTransferEngine, StateCode);
					}
					else
					{
						result = ReadStateNameByStateCodeDB(DBTransferEngine, StateCode, LanguageID);
					}
				}
				
				if (!string.IsNullOrEmpty(result))
				{
					StateNameByStateCode.Add(key, result);
				}
				return result;
			}
		}

		/// <summary>
		/// Židle? Story: v schéře exportu máme explicitně ComponentGroup a hlavně je tam atribut ItemImportMode, který nám určí, jestli se mají vkládat celé komponentové skupiny nebo jestli se mají využít stávající.
		/// Když jsem totiž začínal toto psát, tak jsem ten atribut zde opomenul a ve skriptu jsem naopak řešil další atribut z Preferences pro indikaci nutnosti importovat komponentové skupiny. ale..
		/// pak jsem si uvědomil, že pokud není atribut ItemImportMode None, pak k importu do InShopu řešit nemusím a není ani třeba počítat to a řešit elegantně co s export tím atributem, protože se mu to lépe nebude líbit..
		/// </summary>
		private object ComponentGroupFromImportSchema = null;
		public bool GetComponentGroupFromImportSchema()
		{
			if (ComponentGroupFromImportSchema == null)
			{
				// Defaults to true if the template cannot be read or has no ItemImportMode. The
				// result is cached after the first call, even if reading failed.
				ComponentGroupFromImportSchema = true; // default nastaveni kdyby to selhalo(soubor se nepodarilo nacist, atd) - tak se to bere jako "staromodne", jako atribut chybi
				try
				{
					using (XPathReader reader = new XPathReader(Configuration.Channels.Import.Locations.ESConnectorTemplatePath, "/EXCHANGE/ComponentGroup/@ItemImportMode"))
					{
						if (reader.ReadUntilMatch(false))
						{
							switch (reader.ReadContentAsString())
							{
								case "None":
									ComponentGroupFromImportSchema = false;
									break;
								default:
									ComponentGroupFromImportSchema = true;
									break;
							}
						}
					}
				}
				catch
				{
				}
			}
			return (bool)ComponentGroupFromImportSchema;
		}

		#endregion
	}

}
