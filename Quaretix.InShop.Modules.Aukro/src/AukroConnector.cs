/*
 * Synchronises a shop's auction provider with a remote auction web service through one generated
 * proxy. It logs in, copies the service's category tree and sell-form attribute definitions into
 * local business objects, and verifies, publishes, cancels and refreshes single auctions. Each
 * connector is built from a BusinessCore and an AuctionProvider, which supplies the user name,
 * password hash, country code and API key for every call. A successful login stores a session id
 * in _Session, and later calls such as checkAuction, newAuction and cancelAuction pass it on. The
 * long synchronisation methods report through waitSet, waitProgress or waitSetStep and waitEnd;
 * invoking an event that has no handler throws, so handlers must be attached before those methods
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.ComponentModel;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.Aukro;
using Quaretix.InShop.Modules.Aukro.AukroService3;
using ZCore;

namespace Quaretix.InShop.Modules.Aukro
{
	/// <summary>
	/// Each instance owns its own proxy and session id, so two connectors for the same provider log
	/// in separately and never share a session.
	/// </summary>
	public class AukroConnector
	{
		#region event section
		/// <summary>
		/// Callback signatures for the progress events below: advance by one, hide, set a label and
		/// maximum, and jump to an absolute step.
		/// </summary>
		public delegate void delegStep();		
		public delegate void delegEnd();
		/// <summary>
		/// name is the label shown for the running phase and maxProgress its step count; for
		/// example, category sync passes the number of categories the service returned.
		/// </summary>
		public delegate void delegSet( string name, int maxProgress );
        public delegate void delegSetStep(int Step);
		#endregion
		#region pomocne metody a tridy
		/// <summary>
		/// Thrown by getCatVer and getAtrVer when the service answers with an error string instead
		/// of a version; the exception message is that string.
		/// </summary>
		public class AukroException : Exception 
		{
			public AukroException(string s) : base(s) { }
			public AukroException(string s, Exception ex) : base(s, ex) { }
		}
		#endregion

		#region promenne
		private BusinessCore _BCore;
		/// <summary>
		/// Every remote call in this class goes through this proxy, so its Url and Timeout apply to
		/// all of them.
		/// </summary>
		private AukroService3.AukroService3 _WebApiCon;
		/// <summary>
		/// authenticate adds this many hours to _SessionStart; with a start at 10:00, the first
		/// call after 12:00 forces a new login.
		/// </summary>
		public const int _SessionLive = 2;						// doba zivota session id v hodinach
		/// <summary>
		/// Stays empty until the first successful getLogin; authenticate treats an empty value as a
		/// reason to log in immediately.
		/// </summary>
		private string _Session = string.Empty;					// aktualni session id
		private DateTime _SessionStart = DateTime.Now;			// kdy bylo session naposledy inicializovano
		private AuctionProvider _AuctionProvider;				//aktulni Auction Provider
		/// <summary>
		/// Receives the exception message from a failed getLogin; a later successful login does not
		/// clear it.
		/// </summary>
		public string LastError;
		#endregion
		#region eventy
		public event delegStep waitProgress;						// progres bar - posun o 1
		public event delegSet waitSet;								// udaje o popisku a max postup progresu
		public event delegEnd waitEnd;								// progres bar - skryt	
        public event delegSetStep waitSetStep;                      // progress bar - posun o paremetr ("n" krok)
        #endregion


		//stanovení maximální velikosti obrázku, poté je resizován
        private const int MAX_AUKRO_IMG_HEIGHT	= 600;
        /// <summary>
        /// get50kStringImg passes these limits to getImgBytes as the bounding box; a 1600x900
        /// picture has ratios 2 and 1.5, so it is divided by 2 and becomes 800x450.
        /// </summary>
        private const int MAX_AUKRO_IMG_WIDTH	= 800;
        
		#region konstruktory
        /// <summary>
        /// Stores the core and the provider, and creates the proxy with a timeout of 30000
        /// milliseconds, that is 30 seconds per call.
        /// </summary>
        public AukroConnector(BusinessCore BC, AuctionProvider auctionCon)
        {
            this._BCore = BC;
            this._WebApiCon = new AukroService3.AukroService3();
			this._WebApiCon.Timeout = 30000;
            this._AuctionProvider = auctionCon;
        }
		#endregion

        /// <summary>
        /// The fixed service path is always appended to whatever host is given, so the value should
        /// name only the host and port.
        /// </summary>
        public string url
        {
            // the shop's domain with its port; an address given with its scheme (https) keeps it
            set { _WebApiCon.Url = string.Format(value.Contains("://") ? "{0}/inshop/WebServices/AukroService3.asmx" : "http://{0}/inshop/WebServices/AukroService3.asmx",value); }
            // Returns the complete service address built by the setter, not the raw value that was
            // passed in.
            get { return this._WebApiCon.Url; }
        }

		#region acces na aukro
		/// <summary>
		/// metoda vrací výsledek testu přihlášení, 
		/// pokud je úspěšné vrací ok
		/// </summary>
		/// <returns></returns>
		public string testLogin(string okMessage)
		{
			// GetLogin is used only as a probe: the returned session is discarded and _Session is
			// left unchanged. Any exception's message is returned in place of okMessage, so
			// callers compare the result with the text they passed in.
			try
			{
                this._WebApiCon.GetLogin(_AuctionProvider.UserName, _AuctionProvider.UserHashPassword, _AuctionProvider.CountryCode, _AuctionProvider.WebAPIkey);
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
			return okMessage;
		}

		/// <summary>
		/// Metoda provádí autentifikaci na aukro serveru a nahrazuje neplatné session id 
		/// win budto novým idecm nebo Stringem:empty v případě chyby
		/// </summary>
		public bool getLogin()
		{
			// On success the new session replaces _Session; on failure _Session keeps its previous
			// value and the message goes to LastError.
			try
			{
                _Session = _WebApiCon.GetLogin(_AuctionProvider.UserName, _AuctionProvider.UserHashPassword, _AuctionProvider.CountryCode, _AuctionProvider.WebAPIkey);
			}
			catch (Exception ex)
			{
				LastError = ex.Message;
				return false;
			}
			return true;
		}

		/// <summary>
		/// metoda ověří vypršení platnosti přihlášení a případně provádí 
		/// nové přihlášení do aukra
		/// </summary>
		/// <returns></returns>
		private bool authenticate()
		{
			// Logs in when no session has been obtained yet or when more than _SessionLive hours
			// have passed since _SessionStart; otherwise the cached id is reused without a remote
			// call.
			if (_Session == "" || DateTime.Now > _SessionStart.AddHours(_SessionLive))
				return getLogin();
			return true;
		}

		/// <summary>
		/// Metoda vrací verzi aukční databáze aukra
		/// </summary>
		/// <returns>AukService Version</returns>
		public string getCatVer()
		{
			// The service reports failure inside the reply: text beginning with
			// "AukroServiceError" becomes an AukroException, and any other text is returned as the
			// version. Transport failures still surface as the proxy's own exceptions.
			string aukroSERVICE = this._WebApiCon.getCategoryVersion(1, _AuctionProvider.CountryCode,  _AuctionProvider.WebAPIkey);
			if (aukroSERVICE.StartsWith("AukroServiceError"))
				throw new AukroException(aukroSERVICE);
			else
				return aukroSERVICE;
		}

		/// <summary>
		/// Metoda vrací verzi databáze sellvormatu aukra
		/// </summary>
		/// <returns>AukroFormat Version</returns>
		public string getAtrVer()
		{
			// Uses the same in-reply error check as getCatVer, applied here to the sell-form
			// attribute version.
			string aukroSERVICE = this._WebApiCon.getAttributeVersion(1, _AuctionProvider.CountryCode, _AuctionProvider.WebAPIkey);
			if (aukroSERVICE.StartsWith("AukroServiceError"))
				throw new AukroException(aukroSERVICE);
			else
				return aukroSERVICE;
		}
		#endregion
		#region pomocne metody

		/// <summary>
		/// Metoda odstraní parametry anchor html tagu a vrátí 
		/// text bez tags
		/// </summary>
		/// <param name="htmltext">texte</param>
		/// <returns></returns>
		public static string removeExtURLs(string htmltext)
		{
			// Each pass deletes from the first "<a " up to and including the first "</a>" in the
			// string, so the link text goes with the tags: "x<a href=y>link</a>z" becomes "xz".
			// The search is case-sensitive, so "<A " is kept.
			string anchorSTART = 
				@"<a ";
			string anchorEND = @"</a>";

			int stIndex;
			while((stIndex= htmltext.IndexOf(anchorSTART)) >=  0) 
			{
                // The span runs from the opening tag to the end of the first closing tag anywhere
                // in the string, so this relies on that closing tag following the opening one.
                int len = htmltext.IndexOf(anchorEND) - stIndex + anchorEND.Length;
				htmltext = htmltext.Remove(stIndex, len);
			}
			return htmltext;
		}


		/// <summary>
		/// metoda vrací seznam stringu &lt;a hrel &gt; ;... které musí být odstraněny, jinak by aukro prodavajícím
		/// honbil '<' '>'
		/// </summary>
		/// <param name="htmltext"></param>
		/// <returns></returns>
		public static List<string> strings2remove(string htmltext)
		{
			// Collects the same spans that removeExtURLs deletes. For "a<a 1>p</a>b<a 2>q</a>",
			// the first pass takes "<a 1>p</a>" and leaves "b<a 2>q</a>", and the second pass
			// takes "<a 2>q</a>".
			List<string> strings = new List<string>();

			string anchorSTART =
				@"<a ";
			string anchorEND = @"</a>";

			int stIndex;
			while ((stIndex = htmltext.IndexOf(anchorSTART)) >= 0)
			{
				int len = htmltext.IndexOf(anchorEND) - stIndex + anchorEND.Length;
				strings.Add(htmltext.Substring(stIndex, len));
				// Cuts off the prefix together with the matched anchor, so in the next pass the
				// indexes are relative to the remaining tail.
				htmltext = htmltext.Remove(0, len + stIndex);
			}
			return strings;
		}


		/// <summary>
		/// transformuje objekt typu image do stejnojmenne jpg byteArray
		/// z puvodu inshop1, jen pridana podmínka 
		/// while (imgByte.Length > maxBytes);
		/// pro snizeni objemu jpg fotografie
		/// </summary>
		/// <param name="img"></param>
		/// <returns></returns>
		public static byte[] getImgBytes(Image img, string CopyPath, int MaxWidth, int MaxHeight, int maxBytes)
		{
			// Quality starts at 100 and drops by one on each encoding pass until the result fits
			// in maxBytes.
			long Quality = 100;
			byte[] retnArray;
    

			GraphicsUnit gu = GraphicsUnit.Pixel;
			Bitmap bitmap = new Bitmap(img);
			RectangleF bmpRECT = bitmap.GetBounds(ref gu);
			Size bmpSIZE = new Size();

			// A zero limit means that side is unbounded: it is replaced by the image's own size,
			// which gives a ratio of 1.
			if (MaxWidth == 0)
				MaxWidth = (int)bmpRECT.Width;

			if (MaxHeight == 0)
				MaxHeight = (int)bmpRECT.Height;

			// The larger ratio decides the scale so that both sides fit. For example, 1000x1200
			// into 800x600 gives ratios 1.25 and 2, so the image is divided by 2 and becomes
			// 500x600.
			float sWidth = bmpRECT.Width / MaxWidth;
			float sHeight = bmpRECT.Height / MaxHeight;

			float scale;
			if (sWidth > sHeight)
				scale = sWidth;
			else
				scale = sHeight;

			// A scale below 1 is raised to 1, so a small image such as 400x300 in an 800x600 box
			// keeps its size and is never enlarged.
			if (scale < 1)
				scale = 1;

			bmpSIZE.Width = (int)(bmpRECT.Width / scale);
			bmpSIZE.Height = (int)(bmpRECT.Height / scale);

			// The resize happens here by drawing the source into a new bitmap of bmpSIZE; dst is
			// the bitmap that each pass encodes.
			Bitmap dst = new Bitmap(bitmap, bmpSIZE);

			System.Drawing.Imaging.Encoder qualityEncoder = System.Drawing.Imaging.Encoder.Quality;
			EncoderParameters encoderParams = new EncoderParameters(1);
			string mimeType = "image/jpeg";
			ImageCodecInfo jgpEncoder = getEncoderInfo(mimeType);

			byte[] imgByte;
			do
			{
				// img is disposed at the start of every pass: on the first pass this is the
				// caller's image, so the caller must not use it afterwards. On later passes it is
				// the image loaded from CopyPath, and disposing it releases the file lock so that
				// Save can overwrite the file.
				img.Dispose();

				// The postfix decrement passes the current value and then lowers it, so the first
				// pass encodes at quality 100 and the second at 99.
				encoderParams.Param[0] = new EncoderParameter(qualityEncoder, Quality--);
				dst.Save(CopyPath, jgpEncoder, encoderParams);

				img = Image.FromFile(CopyPath);
				// The size compared with maxBytes is that of the bytes the Image converter
				// produces from the reloaded JPEG.
				imgByte = (byte[])TypeDescriptor.GetConverter(img).ConvertTo(img, typeof(byte[]));
				retnArray = imgByte;
			} while (imgByte.Length > maxBytes);

			
			bitmap.Dispose();
			dst.Dispose();
			return retnArray;
		}



		/// <summary>
		/// nalezení JPG kodéru pro resize
		/// </summary>
		/// <param name="mimeType"></param>
		/// <returns></returns>
		public static ImageCodecInfo getEncoderInfo(string mimeType)
		{
			// Does a linear search over the installed GDI+ encoders for an exact MIME string
			// match, and returns null when none matches.
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (j = 0; j < encoders.Length; ++j)
			{
				if (encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			return null;

		}


        /// <summary>
        /// transformace objektu typu IMG do stringu
        /// napr pro update fotek na XML WEB SERVICE
        /// </summary>
        /// <param name="image"></param>
        /// <param name="byteSize"></param>
        /// <returns></returns>
        public static string get50kStringImg(Image image, int byteSize)
        {
            // A null image gives an empty string instead of an exception. Otherwise the picture is
            // fitted into 800x600, encoded below byteSize bytes and returned as Base64, whose text
            // is four thirds of the byte count: 30000 bytes give 40000 characters.
            if (image == null)
                return string.Empty;

            byte[] img;
			// A new GUID per call gives each call its own temp file; getImgBytes overwrites that
			// file on every quality pass.
			String tmpFile = System.IO.Path.GetTempPath() + Guid.NewGuid().ToString() + ".jpg";
			img = getImgBytes(image, tmpFile, MAX_AUKRO_IMG_WIDTH, MAX_AUKRO_IMG_HEIGHT, byteSize);

            return Convert.ToBase64String(img);
        }

        /// <summary>
        /// transformace objektu typu string do IMG
        /// napr pro resizovani obrazku pri odebrani z databáze
        /// </summary>
        public static Image getImageFromString(string strImg)
        {
            // Reverses get50kStringImg: null or empty text returns null, and otherwise the Base64
            // is decoded and ImageConverter builds an image from the bytes. Text that is not valid
            // Base64 makes Convert throw a FormatException.
            if (!String.IsNullOrEmpty(strImg))
            {
                ImageConverter converter = new ImageConverter();
                return (converter.ConvertFrom(Convert.FromBase64String(strImg)) as Image);
            }
            return null;
        }
		#endregion

        #region serverove connectory
        /// <summary>
        /// metoda provádí aktualizaci kategorií, je volaná z auction Provideru
        /// </summary>
        public void aktualizujKategorie()
        {
            // Runs four passes that depend on this order: add categories that are missing locally,
            // attach parked new ones once their parent exists, update categories that were already
            // stored, then mark those the service no longer sends as deleted.
            AuctionCategoryCollection apCats = this._AuctionProvider.Categories;
            apCats.Refresh();
            CatInfoType[] catsInfo = this._WebApiCon.GetCategories(_AuctionProvider.CountryCode, this._AuctionProvider.WebAPIkey);

			/// "vytrenovani pole"
			AuctionCategory aCat;
			// Maps each remote category id to its stored category; Add throws if two stored
			// categories share a remote id.
			Dictionary<int, AuctionCategory> indexProv = new Dictionary<int, AuctionCategory>();
			for (int i = 0; i < apCats.Count; i++)
			{
				indexProv.Add((apCats[i] as AuctionCategory).IDCategory_Aukro, (apCats[i] as AuctionCategory));
			}
			bool changed = false;

			// idAukro2Inshop maps a remote id to its local primary key once the category is saved
			// or already known. addParentNull holds new categories whose parent was not yet
			// mapped. storedCatsByAukroID records every id the service returned, which is used
			// later to find stale categories.
			Dictionary<int, int> idAukro2Inshop = new Dictionary<int, int>();
            List<AuctionCategory> addParentNull = new List<AuctionCategory>();
            Dictionary<int, CatInfoType> storedCatsByAukroID = new Dictionary<int, CatInfoType>();

			/// "Pridani novych polozek + Aktualizace positions"
			/// algoritmus zkontroluje vsechny Kategorie AUKRA z db a pokud  database nema, tak
			/// ji přida do mnou definovanych kategorii, taktéž zkontroluje, zda prirazene kategorie v db
			/// mohou mít další sub-kategorie
			waitSet("Kontrola nových kategorií", catsInfo.Length);
            // A new category is saved at once only when its parent is the root (parent id 0) or
            // already mapped. Otherwise it is parked in addParentNull with the remote parent id
            // held for now in IDParentCategory.
            foreach (CatInfoType catInfo in catsInfo)
            {
                if (!indexProv.ContainsKey(catInfo.catId))
                {
                    aCat = new AuctionCategory(_BCore);
                    aCat.IDCategory_Aukro = catInfo.catId;
                    aCat.IDProvider = _AuctionProvider.PrimaryKey;
                    aCat.Position = catInfo.catPosition;
                    aCat.Name = catInfo.catName;

                    if (!idAukro2Inshop.ContainsKey(catInfo.catParent) && catInfo.catParent != 0)
                    {
                        aCat.IDParentCategory = catInfo.catParent;
                        addParentNull.Add(aCat);
                    }
                    else
                    {
                        // int.MinValue is the parent value this class stores for a top-level
                        // category.
                        if (catInfo.catParent == 0)
						aCat.IDParentCategory = int.MinValue;
					else
						aCat.IDParentCategory = idAukro2Inshop[catInfo.catParent];
                        aCat.Save();
                        // The mapping is added after Save so that PrimaryKey already holds the new
                        // local id.
                        idAukro2Inshop.Add(catInfo.catId, aCat.PrimaryKey);
                    }
                }
                else
                    idAukro2Inshop.Add(catInfo.catId, indexProv[catInfo.catId].IDAuctionCategory);
                // Add throws if the service returns the same category id twice.
                storedCatsByAukroID.Add(catInfo.catId, catInfo);
                waitProgress();
            }
            waitEnd();

			/// "pridani chybejicich kategorii seznamu"
			/// tato služba by netřeba, protože je 100% jistota, že kategorie jsou uspořadané
			/// podle nejmenšího pořadí, ale pro jistotu je to zde
			int iCount = addParentNull.Count;
			int tCount = iCount;
			waitSet("Přidání nepřiřazených kategorií", tCount);
			// Repeats passes over the parked categories: each pass saves those whose remote parent
			// is now mapped. For example, a grandchild listed before its parked parent is skipped
			// in the first pass and saved in the second.
			while (iCount > 0)
			{
				// iCount is reset on each pass and recounts only the categories still unresolved;
				// tCount - iCount therefore gives waitSetStep the absolute number done so far, not
				// an increment.
				iCount = 0;
				foreach(AuctionCategory catAukro in addParentNull)
				{
					if (!idAukro2Inshop.ContainsKey(catAukro.IDCategory_Aukro))
						if (idAukro2Inshop.ContainsKey(catAukro.IDParentCategory))
						{
							// The remote parent id held since the first pass is swapped for the
							// parent's local key just before saving.
							catAukro.IDParentCategory = idAukro2Inshop[catAukro.IDParentCategory];
							catAukro.Save();
							idAukro2Inshop.Add(catAukro.IDCategory_Aukro, catAukro.PrimaryKey);
						}
						else iCount++;
				}
                //kind of progress bar
                this.waitSetStep(tCount - iCount);
			}
			waitEnd();

			/// "Aktualizace stávajících kategorií" 
			waitSet("Aktualizace stávajících kategorií", catsInfo.Length);
            // Only categories stored before this run are updated, because indexProv was not
            // extended when new ones were added above.
            foreach (CatInfoType catInfo in catsInfo)
            {
                if (indexProv.ContainsKey(catInfo.catId))
                {
                    // A category whose parent is neither the root nor in the pre-run index is left
                    // untouched in this run, because the lookups below index indexProv by the
                    // parent id.
                    if (!indexProv.ContainsKey(catInfo.catParent) && catInfo.catParent != 0)
					{
						waitProgress();
						continue;
					}
					#region aktualizace kategorie
					// changed is reset for each category, so a category is saved only when at
					// least one of its fields differs from the service.
					changed = false;
                    aCat = indexProv[catInfo.catId];
                    if (catInfo.catParent == 0)
                    {
                        if (aCat.IDParentCategory != int.MinValue)
                        {
                            aCat.IDParentCategory = int.MinValue;
                            changed = true;
                        }
                    }
                    else
                        if (indexProv[catInfo.catParent].IDAuctionCategory != (aCat.IDParentCategory))
                        {
						    // A parent whose local id is 0 is stored as int.MinValue, the same
						    // value used for a top-level category.
						    if (indexProv[catInfo.catParent].IDAuctionCategory == 0)
							    aCat.IDParentCategory = int.MinValue;
						    else
							    aCat.IDParentCategory = indexProv[catInfo.catParent].IDAuctionCategory;

                            changed = true;
                        }
                    if (aCat.Name != catInfo.catName)
                    {
                        aCat.Name = catInfo.catName;
                        changed = true;
                    }

                    if (aCat.Position != catInfo.catPosition)
                    {
                        aCat.Position = catInfo.catPosition;
                        changed = true;
                    }
                    // IDProvider is assigned to every existing category but is persisted only when
                    // another field has changed.
                    aCat.IDProvider = this._AuctionProvider.IDProvider;
                    if (changed)
                        aCat.Save();

                    #endregion
                }
                waitProgress();                
            }
            waitEnd();
		
            /// "Odstranění zastaralých kategorií"
            waitSet("Odstranění zastaralých kategorií", indexProv.Count);
            List<AuctionCategory> addChildren = new List<AuctionCategory>();
            // A category missing from the service reply is marked deleted. If it still has
            // children it is not saved yet but queued in addChildren; otherwise it is saved at
            // once.
            foreach (AuctionCategory checkCat in indexProv.Values)
            {
                if (!storedCatsByAukroID.ContainsKey(checkCat.IDCategory_Aukro))
                {
					/// označím kategorii jako smazanou 
					checkCat.SignedAsDeleted(true);
					/// ovšem musím brát ohled na podkategorie
					if (checkCat.ChildCategories.Count > 0)
						addChildren.Add(checkCat);
					else
						checkCat.Save();
				}
                waitProgress();
            }

			List<AuctionCategory> addchildcats = addChildren;
			// Repeats over the queue: each category's children are reloaded, the deletion is saved
			// once none remain, and the rest are carried into the next pass.
			while (addChildren.Count > 0)
			{
				addchildcats = new List<AuctionCategory>();
				foreach (AuctionCategory ccat in addChildren)
				{
					ccat.ChildCategories.Refresh();
					if (ccat.ChildCategories.Count == 0)
					{
						ccat.SignedAsDeleted(true);
						ccat.Save();
					}
					else addchildcats.Add(ccat);
				}

				addChildren = addchildcats;
			}

            waitEnd();
        }

		/// <summary>
		/// zruší aukci
		/// </summary>
		/// <param name="auction">Aukce, která se má zrušit</param>
		/// <returns></returns>
		public bool cancelAuction(Auction auction)
		{
			// Calls getLogin every time instead of using authenticate, then sends _Session; if
			// that login fails, the previous session id is what gets sent. The service's boolean
			// is returned unchanged.
			this.getLogin();
			return this._WebApiCon.cancelAuction(this._Session, auction.IDProviderAuction);
		}

        /// <summary>
        /// oprava atributů aukcí
        /// </summary>
        public void RepairAuctionProperties()
        {

            // Fills missing column links: each auction property whose intIDAttributeColumn is null
            // gets the column whose intAuctionFID equals its intIDProviderAttribute under the same
            // provider as its auction.
            this._BCore.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.Text,
            @"UPDATE [Aukro_AuctionProperty]
                SET intIDAttributeColumn = [AUKRO_AttributeColumn].intIDAttributeColumn
                FROM    [Aukro_AuctionProperty] INNER JOIN
                [Aukro_Auction] on 
                [Aukro_Auction].[intIDAuction] = [Aukro_AuctionProperty].intIDAuction
                INNER JOIN [AUKRO_AttributeColumn] ON
                AUKRO_AttributeColumn.intAuctionFID = [Aukro_AuctionProperty].intIDProviderAttribute
                AND [Aukro_Auction].intIDProvider = AUKRO_AttributeColumn.intIDProvider
                WHERE [Aukro_AuctionProperty].intIDAttributeColumn is null");	


            // Fills missing auction categories from the property whose intIDProviderAttribute is
            // 2. Its text value is cast to int and matched with the remote category id of the same
            // provider; a non-numeric value makes SQL Server's CAST fail the whole statement.
            this._BCore.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.Text,
            @"UPDATE [Aukro_Auction]
                SET  intIDAuctionCategory = [AUKRO_AuctionCategory].[intIDAuctionCategory]
                FROM [Aukro_Auction] INNER JOIN [Aukro_AuctionProperty]
                ON [Aukro_Auction].intIDAuction = [Aukro_AuctionProperty].[intIDAuction]
                AND [Aukro_AuctionProperty].intIDProviderAttribute = 2
                INNER JOIN [AUKRO_AuctionCategory]
                ON  [AUKRO_AuctionCategory].[intIDCategory_Aukro] = CAST ([Aukro_AuctionProperty].strValue as int)
                AND [AUKRO_AuctionCategory].[intIDProvider] = [Aukro_Auction].[intIDProvider]
                WHERE [Aukro_Auction].[intIDAuctionCategory] is null");
        }


        /// <summary>
        /// Metoda aktualizuje seznam atributu, jen je volána od auction Provider, stará se tak o aktualizaci atributu
        /// polozky aukra
        /// </summary>
        public void aktualizujSeznamAtributu()
        {
            aktualizujSeznamAtributu(null);
        }

        /// <summary>
        /// sender is not read; both overloads run the same synchronisation.
        /// </summary>
        public void aktualizujSeznamAtributu(object sender)
        {
            this._AuctionProvider.Categories.Refresh();
            // Maps each remote category id to its local category id, so every sell-form field can
            // be attached to its local category; a field whose category is unknown gets
            // int.MinValue.
            Dictionary<int, int> cats = new Dictionary<int, int>();
            int catID;

            for (int iaux = 0; iaux < this._AuctionProvider.Categories.Count; iaux++)
                cats.Add((this._AuctionProvider.Categories[iaux] as AuctionCategory).IDCategory_Aukro, (this._AuctionProvider.Categories[iaux] as AuctionCategory).IDAuctionCategory);

            AttributeColumnCollection colAtribs = this._AuctionProvider.Aukro_Attributes;
            colAtribs.Refresh();
            SellFormType[] fomStruct = this._WebApiCon.GetAttributes(_AuctionProvider.CountryCode, this._AuctionProvider.WebAPIkey);

            AttributeColumn aAtrib;
            AttributeColumnOption aAtrOpt;
            // indexProv is keyed by stored AuctionFID, storedColumns receives every incoming
            // sellFormId (Add throws on a duplicate), and indexOptions is cleared and refilled for
            // each attribute.
            Dictionary<int, AttributeColumn> indexProv = new Dictionary<int, AttributeColumn>();
            Dictionary<int, SellFormType> storedColumns = new Dictionary<int, SellFormType>();
			Dictionary<int, AttributeColumnOption> indexOptions = new Dictionary<int, AttributeColumnOption>();

			for (int iAux = 0; iAux < colAtribs.Count; iAux++)
            {
                aAtrib = colAtribs[iAux];
                indexProv.Add(aAtrib.AuctionFID, aAtrib);
            }


            waitSet("Aktualizace atributů aukra", fomStruct.Length);
            // Each field is first recorded in storedColumns. It is then either created together
            // with its options or compared property by property and saved only when something
            // changed.
            foreach (SellFormType formType in fomStruct)
            {
                
                storedColumns.Add(formType.sellFormId, formType);    
                if (!indexProv.ContainsKey(formType.sellFormId))
                {
                    aAtrib = new AttributeColumn(this._BCore);
                    aAtrib.Description = formType.sellFormFieldDesc;
                    aAtrib.IDCategory = cats.ContainsKey(formType.sellFormCat)? cats[formType.sellFormCat]: int.MinValue;
                    aAtrib.IDProvider = this._AuctionProvider.IDProvider;
                    aAtrib.IDResultType = formType.sellFormResType;
                    aAtrib.IDType = formType.sellFormType;
                    aAtrib.Position = formType.sellFormPos;
                    // Required is true only when sellFormOpt equals 1; any other value means
                    // optional.
                    aAtrib.Required = formType.sellFormOpt == 1;
                    aAtrib.Title = formType.sellFormTitle;
                    aAtrib.Unit = formType.sellFormUnit;
                    aAtrib.AuctionFID = formType.sellFormId;
                    aAtrib.Save();
                    indexProv.Add(aAtrib.AuctionFID, aAtrib);

					// Options arrive as two parallel "|"-separated strings, values and
					// descriptions, paired by index. The " - Nevybráno - " entry is skipped, and
					// positions are 1-based incoming indexes, so a skipped entry leaves a gap:
					// values "a|b|c" with descriptions " - Nevybráno - |X|Y" create X at position
					// 2 and Y at position 3.
					if (formType.sellFormOptsValues != "")
					{
						string[] optsValues = formType.sellFormOptsValues.Split(new char[] { '|' });
						string[] optsDescription = formType.sellFormDesc.Split(new char[] { '|' });
						for (int iAux = 0; iAux < optsDescription.Length; iAux++)
						{
							if (optsDescription[iAux] == " - Nevybráno - ")
								continue;
							aAtrOpt = new AttributeColumnOption(_BCore);
							aAtrOpt.Description = optsDescription[iAux];
							aAtrOpt.Value = optsValues[iAux];
							aAtrOpt.Position = iAux + 1;
							aAtrOpt.IDAttributeColumn = aAtrib.PrimaryKey;
							aAtrOpt.Save();
						}
					}

					if(formType.sellFormId == 9) // atribut se seznamem zemí se plní ze seznamu zemí služby
					{
                         // The country options come from a separate service call; each value is
                         // the numeric country id as text, and positions follow the service's
                         // order.
                         CountryInfoType[] Countries = _WebApiCon.GetCountries(_AuctionProvider.CountryCode, _AuctionProvider.WebAPIkey);
                         for (int i = 0; i < Countries.Length; i++)
                         {
					         aAtrOpt = new AttributeColumnOption(_BCore);
					         aAtrOpt.Description = Countries[i].countryName;
					         aAtrOpt.Value = Convert.ToString(Countries[i].countryId);
					         aAtrOpt.Position = i + 1;
					         aAtrOpt.IDAttributeColumn = aAtrib.PrimaryKey;
					         aAtrOpt.Save();
                         }
                    }
                }
                else
                {
					/// "uložení a kontrola objektu AttributeColumnu"
					bool changed = false;
                    // Every stored property is compared with the incoming one, and the column is
                    // saved at most once.
                    aAtrib = indexProv[formType.sellFormId];
					if (aAtrib.Description != formType.sellFormFieldDesc)
						{ aAtrib.Description = formType.sellFormFieldDesc; changed = true; }
					catID = cats.ContainsKey(formType.sellFormCat) ? cats[formType.sellFormCat] : int.MinValue;
					if (aAtrib.IDCategory != catID)
						{ aAtrib.IDCategory = catID; changed = true; }
					if (aAtrib.IDProvider != this._AuctionProvider.IDProvider)
						{ aAtrib.IDProvider = this._AuctionProvider.IDProvider; changed = true; }
					if (aAtrib.IDResultType != formType.sellFormResType)
						{ aAtrib.IDResultType = formType.sellFormResType; changed = true; }
					if (aAtrib.IDType != formType.sellFormType)
						{ aAtrib.IDType = formType.sellFormType; changed = true; }
					if (aAtrib.Position != formType.sellFormPos)
						{ aAtrib.Position = formType.sellFormPos;  changed = true; }
					if (aAtrib.Required != (formType.sellFormOpt == 1))
						{ aAtrib.Required = formType.sellFormOpt == 1; changed = true; }
					if (aAtrib.Title != formType.sellFormTitle)
						{ aAtrib.Title = formType.sellFormTitle; changed = true; }
					if (aAtrib.Unit != formType.sellFormUnit)
						{ aAtrib.Unit = formType.sellFormUnit; changed = true; }
					if (aAtrib.AuctionFID != formType.sellFormId)
						{ aAtrib.AuctionFID = formType.sellFormId; changed = true; }
					if (changed)
					{
						aAtrib.Save();
					}

					/// "uložení the aktualizace seznamu AttributeColumnOption"
					/// nove prichazejici hodnoty nejsou serazeny podle pozice, podle čeho by měly být
					/// samotná pozice však také nemuže sloužit k unikátnímu odlišení, proto se porovnává
					/// hodnota a title připadně ukládá
                    if (formType.sellFormOptsValues != "")
                    {
						string[] optsValues = formType.sellFormOptsValues.Split(new char[] { '|' });
						string[] optsDescription = formType.sellFormDesc.Split(new char[] { '|' });
						indexOptions.Clear();
						// Stored options are matched in order to incoming ones, skipping the
						// placeholder, not by value. Any
						// option past the new count is marked as deleted. The Position key in
						// indexOptions throws on a duplicate position.
						int iOpt = 0;
						for(int iAux = 0; iAux < aAtrib.Options.Count; iAux++)
						{
							aAtrOpt = aAtrib.Options[iAux];
							indexOptions.Add(aAtrib.Options[iAux].Position, aAtrib.Options[iAux]);
							// Example: stored options P1 and P2 with incoming descriptions " -
							// Nevybráno - |X|Y" give P1 the value X at position 2 and P2 the value
							// Y at position 3. iOpt ends at 3, so the loop below adds nothing.
							while (iOpt < optsDescription.Length && optsDescription[iOpt] == " - Nevybráno - ")
								iOpt++;
							if (iOpt < optsValues.Length)
							{
								changed = false;
								if (aAtrOpt.Value != optsValues[iOpt])
								{
									aAtrOpt.Value = optsValues[iOpt];
									changed = true;
								}
								if (aAtrOpt.Description != optsDescription[iOpt])
								{
									aAtrOpt.Description = optsDescription[iOpt];
									changed = true;
								}
								if (aAtrOpt.Position != (iOpt + 1))
								{
									aAtrOpt.Position = (iOpt + 1);
									changed = true;
								}
								if (aAtrOpt.Description == " - Nevybráno - ")
								{
									aAtrOpt.SignedAsDeleted(true);
									changed = true;
								}
								if (changed)
									aAtrOpt.Save();
							}
							else
							{
								// A stored option beyond the incoming list is marked deleted and
								// saved, not removed.
								aAtrOpt.SignedAsDeleted(true);
								aAtrOpt.Save();
							}
							iOpt++;
						}

						// Only incoming indexes past the last one matched above are added as new.
						for(int iAux = iOpt; iAux < optsValues.Length; iAux++)
						{
							if (optsDescription[iAux] == " - Nevybráno - ")
								continue;
							aAtrOpt = new AttributeColumnOption(_BCore);
							aAtrOpt.Description = optsDescription[iAux];
							aAtrOpt.Value = optsValues[iAux];
							aAtrOpt.Position = iAux + 1;
							aAtrOpt.IDAttributeColumn = aAtrib.PrimaryKey;
							aAtrOpt.Save();
						}
					}

					if (formType.sellFormId == 9) // atribut se seznamem zemí se plní ze seznamu zemí služby
					{
						// Countries are matched to stored options only by index: option i gets
						// country i's id, name and position i+1. Extra stored options are marked
						// deleted, and countries beyond the stored count are appended by the loop
						// below.
						CountryInfoType[] Countries = _WebApiCon.GetCountries(_AuctionProvider.CountryCode, _AuctionProvider.WebAPIkey);
						indexOptions.Clear();

						for (int i = 0; i < aAtrib.Options.Count; i++)
						{
							aAtrOpt = aAtrib.Options[i];
							indexOptions.Add(aAtrib.Options[i].Position, aAtrib.Options[i]);

							if (i < Countries.Length)
							{
								changed = false;
								if (aAtrOpt.Value != Convert.ToString(Countries[i].countryId))
								{
									aAtrOpt.Value = Convert.ToString(Countries[i].countryId);
									changed = true;
								}
								if (aAtrOpt.Description != Countries[i].countryName)
								{
									aAtrOpt.Description = Countries[i].countryName;
									changed = true;
								}
								if (aAtrOpt.Position != i + 1)
								{
									aAtrOpt.Position = i + 1;
									changed = true;
								}
								if (changed)
									aAtrOpt.Save();
							}
							else
							{
								aAtrOpt.SignedAsDeleted(true);
								aAtrOpt.Save();
							}
						}

						for (int i = aAtrib.Options.Count; i < Countries.Length; i++)
						{
							aAtrOpt = new AttributeColumnOption(_BCore);
							aAtrOpt.Description = Countries[i].countryName;
							aAtrOpt.Value = Convert.ToString(Countries[i].countryId);
							aAtrOpt.Position = i + 1;
							aAtrOpt.IDAttributeColumn = aAtrib.PrimaryKey;
							aAtrOpt.Save();
						}
					}
				}

                // One progress step per incoming field, whether it was created or updated.
                waitProgress();
            }
            waitEnd();

            /// "smazání zbylých element" pomocí atributu signedDeleted
            waitSet("Mažu zastaralé atributy", colAtribs.Count);
            // A stored attribute whose FID the service no longer returns is marked deleted and
            // saved rather than removed.
            for (int iAux = 0; iAux < colAtribs.Count; iAux++)
            {
                aAtrib = colAtribs[iAux];
                if (!storedColumns.ContainsKey(aAtrib.AuctionFID))
                {
                    aAtrib.SignedAsDeleted(true);
                    aAtrib.Save();
                }
                waitProgress();
            }
            waitEnd();
        }

        /// <summary>
        /// Starts every value slot at a neutral value (empty strings, zeros, no image), so only the
        /// slot chosen by the result type carries data.
        /// </summary>
        private FieldsValue newFValue()
        {
            FieldsValue returnVal = new FieldsValue();
            returnVal.fvalueDate = "";
            returnVal.fvalueDatetime = 0;
            returnVal.fvalueFloat = 0;
            returnVal.fvalueImage = null;
            returnVal.fvalueInt = 0;
            returnVal.fvalueString = "";
            return returnVal;
        }


        /// <summary>
        /// generuje atributy vystavovane aukce
        /// </summary>
        /// <returns></returns>
        private FieldsValue[] getFieldsValues(AuctionPropertyCollectionForAuction auctionParameters , out string error, AuctionCategory category)
        {
            // Turns each auction property into one service field keyed by its column's FID; the
            // value slot is chosen by the column's result type, and empty values are left out.
            error = string.Empty;
            int resultType;

            FieldsValue fv;
            List<FieldsValue> retVal = new List<FieldsValue>();
            AuctionProperty parametr;

            for (int iAux = 0; iAux < auctionParameters.Count; iAux++)
            {
                fv = newFValue();
                parametr = auctionParameters[iAux];
                // Reading AttributeColumn may throw; the whole conversion then stops, returning
                // null and an error that names the property's provider attribute.
                try
                {
                    if (parametr != null && parametr.AttributeColumn != null)
                    {
                        fv.fid = parametr.AttributeColumn.AuctionFID;
                        resultType = parametr.AttributeColumn.IDResultType;
                    }
                    else
                        resultType = -1;
                }
                catch
                {
                    error = "Nespravne prirazeny intIDAttributeColumn v property cislo " + Convert.ToString(parametr.IDProviderAttribute) + "!";
                    return null;
                }
                // Result types map as follows: 1 string, 2 integer, 3 float, 7 image, 9 date-time
                // held as a float, 13 date as a string. -1 marks a property without a column; that
                // case and any other type are not exported. An empty string, a missing number or
                // an empty image is also skipped.
                switch (resultType)
                {
                    case -1:
                        break; // radsi takove property nebudeme exportovat
                    case 1:
                        fv.fvalueString = parametr.GetString();
                        if (fv.fvalueString != string.Empty)
                            retVal.Add(fv);
                        break;
                    case 2: 
                        int? value = parametr.GetInteger();
                         if (value.HasValue)
                         {
                             fv.fvalueInt = value.Value;
                             fv.fvalueIntSpecified = true;
                             retVal.Add(fv);
                         }
                        break;
                    case 3:
                        float? value2 = parametr.GetFloat();                            
                        if (value2.HasValue)
                        {
                            fv.fvalueFloat = value2.Value;
                            fv.fvalueFloatSpecified = true;
                            retVal.Add(fv);
                        }
                        break;
                    case 7:
                        fv.fvalueImage = parametr.GetImage();
                        if (fv.fvalueImage.Length != 0)
                            retVal.Add(fv);
                        break;
                    case 9:
						float? value3 = parametr.GetDateTime();
						if (value3.HasValue)
						{
							fv.fvalueDatetime = value3.Value;
							fv.fvalueDatetimeSpecified = true;
							retVal.Add(fv);
						}
						break;
                    case 13:
                        fv.fvalueDate = parametr.GetDate();
                        if (fv.fvalueDate != string.Empty)
                            retVal.Add(fv);
                        break;
                    default:
                        Console.WriteLine("Default case");
                        break; 

                }
            }
            return retVal.ToArray();
            
        }

		public string vratObjednavky()
		{
			long[] ids = { 1869314726 };
			long[] ids2 = { 1869314726 };
			ShipmentDataStruct[] dopravy = this._WebApiCon.getShipments(_AuctionProvider.CountryCode, this._AuctionProvider.WebAPIkey);

			// tuto info pouzit jen ve vyhrane pripade
			PostBuyFormDataStruct[] objednavky = authenticate() ? this._WebApiCon.getOrders(this._Session, ids, 56 /*i-Shop ID */, this._AuctionProvider.WebAPIkey): null;

			/// -----> datovy zaznam obsahuje informace i o tom, zda je obchod uskutečněn!!!!
			/// id zaznamu je shodno s id objednavek
			ItemPostBuyDataStruct[] postBuyData = this._WebApiCon.getPostBuyData(_Session, ids2);

            BidListStruct2[] bidList = authenticate()? this._WebApiCon.getBidList(_Session, 1869314726): null;

			DealsStruct[] deals2 = this._WebApiCon.getDeals(_Session, 1869314726, 10597377);

			return "";
		}

		/// <summary>
		/// Metoda vrací seznam prodaných položek
		/// </summary>
		public void vratProdane()
		{
			long[] ids = { 1869314726 };
			this._Session = this._WebApiCon.GetLogin(_AuctionProvider.UserName, _AuctionProvider.UserHashPassword, _AuctionProvider.CountryCode, _AuctionProvider.WebAPIkey);
			MyAccountStruct2[] sellItems = this._WebApiCon.getSoldItems(this._Session);

			 long[] transs = this._WebApiCon.getTranss(this._Session, ids);
		}


		/// <summary>
		/// Asks the service to generate orders for the provider's shop object, identified by its
		/// external id and nest id; exceptions are not caught here, unlike in createOrderManual.
		/// </summary>
		public RequestResult generateOrders()
		{
			return this._WebApiCon.GenerateOrders(this._AuctionProvider.ISObject.ExternalID, this._AuctionProvider.ISObject.IDNest);
		}

		/// <summary>
		/// Metoda se použije v aparátu na vytvoření objednávek pomocí wb services, jednotlivé kategorie generují
		/// objednávky ze stavu platby "payment"
		/// </summary>
		/// <param name="co"></param>
		/// <returns></returns>
		public RequestResult createOrderManual(CreateOrder co)
		{
			// Any exception becomes a failed RequestResult that carries the message, so callers
			// check Result instead of catching.
			try
			{
				return this._WebApiCon.ManualCreateOrder(co);
			}
			catch (Exception ex)
			{
				RequestResult rs = new RequestResult();
				rs.Result = false;
				rs.Error = ex.Message;
				return rs;
			}

		}

		/// <summary>
		/// Uses the current _Session without logging in, and returns the contact whose user id
		/// equals the deal's buyer, or null when none does.
		/// </summary>
		public MyContactList getContact(AuctionDeal deal)
		{
			long[] ids = { deal.Auction.IDProviderAuction };
			MyContactList[] contacts = this._WebApiCon.getContacts(this._Session, ids);

			foreach (MyContactList contact in contacts)
				if (contact.contactUserId == deal.BuyerAukroID)
					return contact;
			return null;
		}

        /// <summary>
        /// metoda provádí verifikaci aukce na AUKRU, je volána z objektu Auction při jejím publikování
        /// </summary>
        public bool verifikujAukci(Auction aukce, out float price, out string error)
        {
             // Converts the properties, logs in afresh, then has the service check the auction.
             // Its reply is text: a reply starting with "Error" means failure, and anything else
             // carries the price.
             error = string.Empty;
             FieldsValue[] atributes = getFieldsValues(aukce.AuctionParameters, out error, aukce.AuctionCategory);
             price = 0;
             if (error != string.Empty)
                 return false;
             if (!getLogin())
             {
                 error = "Login in aukro failed!";
                 return false;
             }
			 error = this._WebApiCon.checkAuction(this._Session, atributes, this._AuctionProvider.CountryCode, this._AuctionProvider.WebAPIkey, aukce.ISObject.ExternalID, aukce.ISObject.IDNest);
			 // For an error reply that ends in "fid: " followed by a number, the attribute name
			 // from Auction.FIDToString is appended in brackets, so "... fid: 12" becomes "...
			 // fid: 12 (name)". Any parsing problem keeps the original text.
			 if (error.StartsWith("Error"))
			 {
				 try
				 {
					 int chyba = error.IndexOf("fid: ");
					 if (chyba != -1)
					 {
						 string Cislo = error.Substring(chyba + 5);
						 int idFid = -1;
						 if (Int32.TryParse(Cislo, out idFid))
						 {
							 string jmenoAtributu = Auction.FIDToString(idFid);
							 if (!string.IsNullOrEmpty(jmenoAtributu))
							 {
								 error += " (" + jmenoAtributu + ")";
							 }
						 }
					 }
				 }
				 catch (Exception)
				 {
				 }
				 return false;
			 }
			 try
			 {
				 // A success reply is read as a price, a space, then text: "25 OK" gives price 25
				 // and error "OK". If either step fails, price is 0 and true is still returned.
				 price = Convert.ToSingle(error.Split(" ".ToCharArray())[0]);
				 error = error.Split(" ".ToCharArray())[1];
			 }
			 catch
			 {
				 price = 0;
			 }
			 return true;
        }

        /// <summary>
        /// metoda vystavuje polozku na aukro uzivatelskym prostredim
        /// </summary>
        public bool vystavAukci(Auction aukce, out string error)
        {
            // Refuses an auction that already has a remote id (anything other than int.MinValue),
            // so an auction is published once and re-publishing needs a copy.
            error = string.Empty;
            FieldsValue[] atributes = getFieldsValues(aukce.AuctionParameters, out error, aukce.AuctionCategory);
            if (error != string.Empty)
                return false;
            if (aukce.IDProviderAuction != int.MinValue)
            {
                error = "This auctions is publicated yet! Make copy to re-publicate.";
                return false;
            }
            if (!getLogin())
            {
                error = "Login in aukro failed!";
                return false;
            }
            // The service returns the new auction id as text, or an error message. A reply that
            // parses as a long is stored, Status is set to 1 and the auction is saved; otherwise
            // the reply becomes the error.
            string idA = this._WebApiCon.newAuction(this._Session, atributes, this._AuctionProvider.CountryCode, this._AuctionProvider.WebAPIkey, aukce.ISObject.ExternalID, aukce.ISObject.IDNest);
		    try
		    {
				aukce.IDProviderAuction = Convert.ToInt64(idA);
				aukce.Status = 1;
				aukce.Save();
				return true;
		    }
		    catch
		    {
                error = idA;
				return false;
		    }
        }

        /// <summary>
        /// metoda updaetuje informace o aukci na lokalním místě
        /// Ihl_Export.AUKRO_Service3.ItemInfoExt itInfo ziskane volanim this._WebApiCon.getItemInfoExt(logData (length==0? null: logData), id);
        /// </summary>
        /// <param name="aukce"></param>
        /// <param name="itInfo"></param>
        public bool updateAuctionFromAukro(Auction aukce, ItemInfoExt itInfo)
        {
            // Start and end arrive as seconds since the Unix epoch in UTC and are converted to
            // local time; a value of 86400 is one day after the epoch.
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            aukce.Begin = unixStart.AddSeconds(itInfo.itStartingTime).ToLocalTime();
            aukce.End = unixStart.AddSeconds(itInfo.itEndingTime).ToLocalTime();
            // Status follows the local clock: 1 before the start, 2 while the auction runs, and 3
            // once it has ended.
            if (aukce.Begin > DateTime.Now)
                aukce.Status = 1;
            else if (aukce.End > DateTime.Now)
                aukce.Status = 2;
            else
                aukce.Status = 3;

			// A pending or running auction takes its current quantity and every price from the
			// reply. An ended one keeps its buy-now prices and takes only the current and starting
			// quantity and prices. true is always returned.
			if (aukce.Status != 3)
			{
				aukce.QuantityAct   = itInfo.itQuantity;
				aukce.StartPrice    = itInfo.itStartingPrice;
				aukce.BuyNowPrice   = itInfo.itBuyNowPrice;
				aukce.PriceAct      = itInfo.itPrice;
				aukce.PriceStart    = itInfo.itStartingPrice;
				aukce.PriceBuyNow   = itInfo.itBuyNowPrice;
			}
			else
			{
				aukce.QuantityAct   = itInfo.itQuantity;
				aukce.QuantityStart = itInfo.itStartingQuantity;
				aukce.PriceAct      = itInfo.itPrice;
				aukce.PriceStart   = itInfo.itStartingPrice;
			}
            aukce.Save();

            return true;
        }
        /// <summary>
        /// meotda updatuje doplňky aukce pro profesionálnií záložku aukro
        /// </summary>
        /// <param name="aukce"></param>
        /// <returns></returns>
		public bool updateOnLocalAndServer(Auction aukce)
		{
			// Logs in, then asks the service to update the auction and return its current info. A
			// null reply leaves the local auction unchanged and still counts as success; otherwise
			// the local copy is refreshed through updateAuctionFromAukro.
			if (!getLogin()) return false;

			ItemInfoExt itInfo = this._WebApiCon.updateAuctionOnServer(
			_Session, this._AuctionProvider.CountryCode, this._AuctionProvider.WebAPIkey, this._AuctionProvider.UserName, 
			this._AuctionProvider.UserHashPassword, aukce.ISObject.ExternalID,  aukce.IDProviderAuction, aukce.ISObject.IDNest);

			if (itInfo == null)
				return true;
			return updateAuctionFromAukro(aukce, itInfo);

		}
        #endregion
	}
}
