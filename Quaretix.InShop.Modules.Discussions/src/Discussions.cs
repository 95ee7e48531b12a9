/*
 * Holds the business object for a single discussion post, together with a core class that creates
 * and loads discussion entities and keeps ballot and vote session records. Discussions keeps its
 * column values in one DiscussionsAttributes instance, which it also hands to the base class. Most
 * getters first call CheckAttributes with the attribute name, and setters store the result of
 * SetAttrribute. Related objects are resolved on demand from their ID attributes and cached in
 * private fields. DiscussionCore holds a BusinessCore and its DBEngineMod, set by Initialize,
 * which must run before any other member because the parameterless constructor leaves both null.
 * Its session methods call stored procedures and swallow every database exception.
 */
using System;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Discussions
{
	public class Discussions : BaseBusinessObject
	{
		/// <summary>
		/// Konstruktor, načte Discussions s daným primární klíčem
		/// </summary>
		/// <param name="inBusinessCore">Tělo aplikace</param>
		/// <param name="PrimaryKey">Primární klíč Discussions objektu</param>
		public Discussions(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
		{
		}

		/// <summary>
		/// Konstruktor, načte Discussions z daného propojovacího objektu
		/// </summary>
		/// <param name="inBusinessCore">Tělo aplikace</param>
		/// <param name="Data">Propojovací objekt datové vrstvy</param>
		/// <param name="Property">Název vlastnosti</param>
		public Discussions(BusinessCore inBusinessCore, MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
		{
		}

		/// <summary>
		/// Konstruktor, vytvoří prázdný Discussions objekt
		/// </summary>
		/// <param name="inBusinessCore">Tělo aplikace</param>
		internal Discussions(BusinessCore inBusinessCore) : base(inBusinessCore)
		{
		}

		/// <summary>
		/// Atributy
		/// </summary>
		private DiscussionsAttributes _Attributes = new DiscussionsAttributes();
		/// <summary>
		/// This exposes the same _Attributes instance that the typed properties read and write, so
		/// values loaded or saved by the base class are the ones those properties see.
		/// </summary>
		override protected MicroCore.BaseAttributes Attributes
		{
			get
			{
				return _Attributes;
			}
		}

		/// <summary>
		/// Function of BusinessObject - see description there.
		/// </summary>
		protected override void CreateAttributes()
		{
			// The attributes object is replaced only when it is null, so an instance that already
			// holds loaded values is kept.
			if (_Attributes == null)
				_Attributes = new DiscussionsAttributes();
		}

		public int IDDiscItem
		{
			get
			{
				// Unlike the other getters, this one reads the key directly, without calling
				// CheckAttributes first.
				return _Attributes.IDDiscItem;
			}
		}

		public int IDParentItem
		{
			get
			{
				// The name passed to CheckAttributes is the attribute about to be read. Each of
				// the following getters follows this same pattern with its own name.
				CheckAttributes("IDParentItem");
				return _Attributes.IDParentItem;
			}
		}

		public int IDForum
		{
			get
			{
				CheckAttributes("IDForum");
				return _Attributes.IDForum;
			}
		}

		public int IDAccount
		{
			get
			{
				CheckAttributes("IDAccount");
				return _Attributes.IDAccount;
			}
		}

		public int IDISObject
		{
			get
			{
				CheckAttributes("IDISObject");
				return _Attributes.IDISObject;
			}
		}

		public int IDISObjectType
		{
			get
			{
				CheckAttributes("IDISObjectType");
				return _Attributes.IDISObjectType;
			}
			set
			{
				// SetAttrribute receives the backing field by reference together with the new
				// value, and its return value becomes the stored value. Every setter below uses
				// this same form.
				_Attributes.IDISObjectType = SetAttrribute(ref _Attributes.IDISObjectType, value);
			}
		}

		public short SendReply
		{
			get
			{
				CheckAttributes("SendReply");
				return _Attributes.SendReply;
			}
			set
			{
				_Attributes.SendReply = SetAttrribute(ref _Attributes.SendReply, value);
			}
		}

		public string Author
		{
			get
			{
				CheckAttributes("Author");
				return _Attributes.Author;
			}
			set
			{
				_Attributes.Author = SetAttrribute(ref _Attributes.Author, value);
			}
		}
		public string Email
		{
			get
			{
				CheckAttributes("Email");
				return _Attributes.Email;
			}
			set
			{
				_Attributes.Email = SetAttrribute(ref _Attributes.Email, value);
			}
		}
		public string IPAddress
		{
			get
			{
				CheckAttributes("IPAddress");
				return _Attributes.IPAddress;
			}
			set
			{
				_Attributes.IPAddress = SetAttrribute(ref _Attributes.IPAddress, value);
			}
		}
		public string Subject
		{
			get
			{
				CheckAttributes("Subject");
				return _Attributes.Subject;
			}
			set 
			{
				_Attributes.Subject = SetAttrribute(ref _Attributes.Subject, value);
			}
		}
		public string Content
		{
			get
			{
				CheckAttributes("Content");
				return _Attributes.Content;
			}
			set 
			{
				_Attributes.Content = SetAttrribute(ref _Attributes.Content, value);
			}
		}
		public int NodeLevel
		{
			get
			{
				CheckAttributes("NodeLevel");
				return _Attributes.NodeLevel;
			}
			set 
			{
				_Attributes.NodeLevel = SetAttrribute(ref _Attributes.NodeLevel, value);
			}
		}
		public DateTime LastChanged
		{
			get
			{
				// The raw column datLastChanged is read rather than a typed attribute. When that
				// column is null, Added is returned, so a post with no change date reports its
				// creation time.
				object o = GetColumnValue("datLastChanged");
				return (o == null) ? Added : Convert.ToDateTime(o);
			}
		}
		public int CntChildren
		{
			get
			{
				CheckAttributes("CntChildren");
				// The admin grid shows an Int32.MinValue here as 0.
				return _Attributes.CntChildren;
			}
			set 
			{
				_Attributes.CntChildren = SetAttrribute(ref _Attributes.CntChildren, value);
			}
		}
		public bool Hidden
		{
			get
			{
				CheckAttributes("Hidden");
				return _Attributes.Hidden;
			}
			set 
			{
				_Attributes.Hidden = SetAttrribute(ref _Attributes.Hidden, value);
			}
		}
		public bool Forbidden
		{
			get
			{
				CheckAttributes("Forbidden");
				return _Attributes.Forbidden;
			}
			set 
			{
				_Attributes.Forbidden = SetAttrribute(ref _Attributes.Forbidden, value);
			}
		}
		public string WWW
		{
			get
			{
				CheckAttributes("www");
				return _Attributes.WWW;
			}
			set 
			{
				_Attributes.WWW = SetAttrribute(ref _Attributes.WWW, value);
			}
		}
		public DateTime Added
		{
			get 
			{
				CheckAttributes("Added");
				return _Attributes.Added;
			}
			set 
			{
				_Attributes.Added = SetAttrribute(ref _Attributes.Added, value);
			}
		}
		public bool Atr1
		{
			get
			{
				CheckAttributes("Atr1");
				return _Attributes.Atr1;
			}
			set 
			{
				_Attributes.Atr1 = SetAttrribute(ref _Attributes.Atr1, value);
			}
		}
		public bool Atr2
		{
			get
			{
				CheckAttributes("Atr2");
				return _Attributes.Atr2;
			}
			set 
			{
				_Attributes.Atr2 = SetAttrribute(ref _Attributes.Atr2, value);
			}
		}
		public bool Atr3
		{
			get
			{
				CheckAttributes("Atr3");
				return _Attributes.Atr3;
			}
			set 
			{
				_Attributes.Atr3 = SetAttrribute(ref _Attributes.Atr3, value);
			}
		}
		public int Atr4
		{
			get
			{
				CheckAttributes("Atr4");
				return _Attributes.Atr4;
			}
			set 
			{
				_Attributes.Atr4 = SetAttrribute(ref _Attributes.Atr4, value);
			}
		}
		public int Atr5
		{
			get
			{
				CheckAttributes("Atr5");
				return _Attributes.Atr5;
			}
			set 
			{
				_Attributes.Atr5 = SetAttrribute(ref _Attributes.Atr5, value);
			}
		}
		public int Atr6
		{
			get
			{
				CheckAttributes("Atr6");
				return _Attributes.Atr6;
			}
			set 
			{
				_Attributes.Atr6 = SetAttrribute(ref _Attributes.Atr6, value);
			}
		}
		public string Atr7
		{
			get
			{
				CheckAttributes("Atr7");
				return _Attributes.Atr7;
			}
			set 
			{
				_Attributes.Atr7 = SetAttrribute(ref _Attributes.Atr7, value);
			}
		}
		public string Atr8
		{
			get
			{
				CheckAttributes("Atr8");
				return _Attributes.Atr8;
			}
			set 
			{
				_Attributes.Atr8 = SetAttrribute(ref _Attributes.Atr8, value);
			}
		}
		public string Atr9
		{
			get
			{
				CheckAttributes("Atr9");
				return _Attributes.Atr9;
			}
			set 
			{
				_Attributes.Atr9 = SetAttrribute(ref _Attributes.Atr9, value);
			}
		}
		public int BltVoice
		{
			get
			{
				CheckAttributes("BltVoice");
				return _Attributes.BltVoice;
			}
			set
			{
				_Attributes.BltVoice = SetAttrribute(ref _Attributes.BltVoice, value);
			}
		}
		public int BltSuma
		{
			get
			{
				CheckAttributes("BltSuma");
				return _Attributes.BltSuma;
			}
			set 
			{
				_Attributes.BltSuma = SetAttrribute( ref _Attributes.BltSuma, value);
			}
		}
		public int BltCount
		{
			get
			{
				CheckAttributes("BltCount");
				return _Attributes.BltCount;
			}
			set 
			{
				_Attributes.BltCount = SetAttrribute(ref _Attributes.BltCount, value);
			}
		}
		public int Mark
		{
			get
			{
				CheckAttributes("Mark");
				return _Attributes.Mark;
			}
			set 
			{
				_Attributes.Mark = SetAttrribute(ref _Attributes.Mark, value);
			}
		}
		public string Pros
		{
			get
			{
				CheckAttributes("Pros");
				return _Attributes.Pros;
			}
			set 
			{
				_Attributes.Pros = SetAttrribute(ref _Attributes.Pros, value);
			}
		}
		public string Cons
		{
			get
			{
				CheckAttributes("Cons");
				return _Attributes.Cons;
			}
			set 
			{
				_Attributes.Cons = SetAttrribute(ref _Attributes.Cons, value);
			}
		}
		
		private Discussions _ParentItem = null;
		public Discussions ParentItem
		{
			get
			{
				// The cached _ParentItem and IDParentItem go to GetPropertyValue, and the result
				// is stored back so the next read passes the cached object again.
				return _ParentItem = (Discussions)base.GetPropertyValue("ParentItem", _ParentItem, IDParentItem);
			}
			set 
			{
				// The new parent's PrimaryKey is written into IDParentItem by reference, or
				// int.MinValue when the parent is null. The Forum, Account, ISObject and
				// ISObjectType setters below write their IDs in the same way.
				_ParentItem = (Discussions)base.SetProperty(_ParentItem, value, ref _Attributes.IDParentItem, value != null ? value.PrimaryKey : int.MinValue);
			}
		}

		private Forum _Forum = null;
		public Forum Forum
		{
			get
			{
				// Forum is resolved and cached in the same way as ParentItem, but from IDForum.
				return _Forum = (Forum)base.GetPropertyValue("Forum", _Forum, IDForum);
			}
			set 
			{
				_Forum = (Forum)base.SetProperty(_Forum, value, ref _Attributes.IDForum, value != null ? value.PrimaryKey : int.MinValue);
			}
		}

		private InShop.BusinessLayer.Account _Account = null;
		public InShop.BusinessLayer.Account Account
		{
			get
			{
				return _Account = (InShop.BusinessLayer.Account)base.GetPropertyValue("Account", _Account, IDAccount);
			}
			set 
			{
				_Account = (InShop.BusinessLayer.Account)base.SetProperty(_Account, value, ref _Attributes.IDAccount, value != null ? value.PrimaryKey : int.MinValue);
			}
		}

		private InShop.BusinessLayer.ISObject _ISObject = null;
		public InShop.BusinessLayer.ISObject ISObject
		{
			get
			{
				return _ISObject = (InShop.BusinessLayer.ISObject)base.GetPropertyValue("ISObject", _ISObject, IDISObject);
			}
			set 
			{
				_ISObject = (InShop.BusinessLayer.ISObject)base.SetProperty(_ISObject, value, ref _Attributes.IDISObject, value != null ? value.PrimaryKey : int.MinValue);
			}
		}

		private InShop.BusinessLayer.ISObjectType _ISObjectType = null;
		public InShop.BusinessLayer.ISObjectType ISObjectType
		{
			get
			{
				return _ISObjectType = (InShop.BusinessLayer.ISObjectType)base.GetPropertyValue("ISObjectType", _ISObjectType, IDISObjectType);
			}
			set 
			{
				_ISObjectType = (InShop.BusinessLayer.ISObjectType)base.SetProperty(_ISObjectType, value, ref _Attributes.IDISObjectType, value != null ? value.PrimaryKey : int.MinValue);
			}
		}
		
		private DiscussionsCollection _DiscussionsCollection = null;
		public DiscussionsCollection DiscussionsCollection
		{
			get
			{
				// The collection is created once per instance with the definition DiscussionTree
				// and this post as its owner, and later reads return the same object.
				// GetDiscCollection(Discussions, int) in DiscussionCore builds a
				// ChildDiscussionsCollection with the same definition instead.
				if (_DiscussionsCollection == null)
					_DiscussionsCollection = new DiscussionsCollection(_BusinessCore, "DiscussionTree", this);
				return _DiscussionsCollection;
			}
		}

		override protected void SaveAttrs(bool CheckVersion)
		{
			// Saving is left to the base class, with the version check flag passed through
			// unchanged.
			base.SaveAttrs(CheckVersion);
		}

		/// <summary>
		/// Příznak, zdali byl product nastaven.
		/// </summary>
		private bool _ProductLaoded = false;

		private InShop.BusinessLayer.Product _Product = null;

		/// <summary>
		/// Vraci produkt, jehoz ISObject koresponduje s ISObject tohoto discusion vlakna.
		/// </summary>
		public InShop.BusinessLayer.Product Product
		{
			get
			{
				// For any IDISObjectType other than 4, the getter returns null and clears the
				// cached product.
				if (IDISObjectType != 4)
				{
					_Product = null;
				}
				else
				{
                    if (!_ProductLaoded)
                    {
                        // The product is first requested as a linked property. Only when that
                        // gives null does the code fall back to a database lookup by IDISObject.
                        _Product = (InShop.BusinessLayer.Product)GetPropertyValue("Product", _Product); // jestli je to properta na produkt

                        if (_Product == null)
                        {
                            // nejsme z product modulu nacteme produkt
                            int IDProduct = 0;
                            // The query selects the product whose ISObject matches this post's
                            // IDISObject, skipping deleted rows. A NULL bitisdeleted counts as not
                            // deleted because of isnull(...,0).
                            string query = string.Format("SELECT intIDProduct FROM Product inner join isobject on isobject.intidisobject = product.intidisobject where isnull(bitisdeleted,0)=0 and isobject.intidisobject = {0}", IDISObject);
                            object iDobj = _BusinessCore.DBEngineMod.ExecuteScalar(System.Data.CommandType.Text, query);
                            // When no row matches, the scalar result is null, so IDProduct stays 0
                            // and no product is loaded.
                            if (iDobj != null)
                                IDProduct = System.Convert.ToInt32(iDobj);

                            if (IDProduct > 0)
                                _Product = _BusinessCore.GetProduct(IDProduct, true);
                        }
                        // Because the flag is set even after a miss, later reads return the cached
                        // null without querying the database again.
                        _ProductLaoded = true;
                    }
                }
                return _Product;
			}
		}
	}

	public class DiscussionCore
	{
		/// <summary>
		/// Initialize must be called before use, since this constructor leaves both fields null.
		/// </summary>
		public DiscussionCore()
		{
		}

		/// <summary>
		/// Konstruktor, provede inicializaci Core objektu
		/// </summary>
		/// <param name="newBusinessCore">Tělo aplikace</param>
		public DiscussionCore(BusinessCore newBusinessCore)
		{
			Initialize(newBusinessCore);
		}

		/// <summary>
		/// Inicializace core objektu
		/// </summary>
		/// <param name="newBusinessCore">Tělo aplikace</param>
		public void Initialize(BusinessCore newBusinessCore)
		{
			myBusinessCore = newBusinessCore;
			// The core's DBEngineMod is kept in a field, and the ballot and vote session methods
			// use that engine.
			myDBEngine = myBusinessCore.DBEngineMod;
		}

		private BusinessCore myBusinessCore;
		private Quaretix.InShop.DatabaseLayer.DBEngine myDBEngine;

		/// <summary>
		/// Vytvoří prázdný Forum objekt
		/// </summary>
		/// <returns>Nový Forum objekt</returns>
		public Forum CreateForum()
		{
			return new Forum(myBusinessCore);
		}
		/// <summary>
		/// Vrátí Forum podle PK
		/// </summary>
		/// <param name="IDForum">PK forum</param>
		/// <returns>Forum</returns>
		public Forum GetForum(int IDForum)
		{
			// This overload has no try/catch, so any exception from the constructor reaches the
			// caller, whereas the string overload returns null on any exception.
			return new Forum(myBusinessCore, IDForum);
		}
		/// <summary>
		/// Vrátí Forum podle BUID ID
		/// </summary>
		/// <param name="ForumTextID"></param>
		/// <returns></returns>
		public Forum GetForum(string ForumTextID)
		{
			try
			{
				return new Forum(myBusinessCore, ForumTextID, 1, true);
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Vytvoří prázdný ForumInProfile objekt
		/// </summary>
		/// <returns>Nový ForumInProfile objekt</returns>
		public ForumInProfile CreateForumInProfile()
		{
			return new ForumInProfile(myBusinessCore);
		}
		/// <summary>
		/// Vrátí ForumInProfile podle PK
		/// </summary>
		/// <param name="IDForumInProfile">PK ForumInProfile</param>
		/// <returns>ForumInProfile</returns>
		public ForumInProfile GetForumInProfile(int IDForumInProfile)
		{
			return new ForumInProfile(myBusinessCore, IDForumInProfile);
		}

		/// <summary>
		/// Vytvoří prázdný DiscItem
		/// </summary>
		/// <returns>Nový DiscItemobjekt</returns>
		public Discussions CreateDiscusions()
		{
			return new Discussions(myBusinessCore);
		}
		/// <summary>
		/// Vrátí Discussions podle PK
		/// </summary>
		/// <param name="IDDiscItem">PK Discussions</param>
		/// <returns>Discussions</returns>
		public Discussions GetDiscussions(int IDDiscItem)
		{
			try
			{
				// Any exception thrown while constructing or loading the post is turned into a
				// null return.
				return new Discussions(myBusinessCore, IDDiscItem);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Vrátí vlákna Discussions podle příslušného ISObjectu a Forum
		/// </summary>
		/// <param name="ISObject">ISObject</param>
		/// <returns>DiscussionsCollection</returns>
		public DiscussionsCollection GetDiscCollection(ISObject ISObject, int Forum)
		{
			DiscussionsCollection col = null;
			// The collection is built from the Disc definition for the given ISObject, and the
			// forum filter is assigned only after construction.
			col = new DiscussionsCollection(myBusinessCore, "Disc", ISObject);
			col.IDForum = Forum;
			return col;
		}
		/// <summary>
		/// Vrátí vlákna Discussions podle příslušného Discussions
		/// </summary>
		/// <param name="DiscItem">DiscItem</param>
		/// <returns>DiscussionsCollection</returns>
		public DiscussionsCollection GetDiscCollection(Discussions DiscItem, int Forum)
		{
			DiscussionsCollection col = null;
			// ChildDiscussionsCollection holds the replies under the given post (the collection of
			// a post's replies, as DiscussionsCollection of the post), still typed as the base collection.
			col = new ChildDiscussionsCollection(myBusinessCore, "DiscussionTree", DiscItem);
			col.IDForum = Forum;
			return col;
		}

		/// <summary>
		/// Vytvoří prázdný ballot
		/// </summary>
		/// <returns></returns>
		public Ballot CreateBallot()
		{
			return new Ballot(myBusinessCore);
		}
		/// <summary>
		/// Vrátí hlasování podle PK
		/// </summary>
		/// <param name="IDBallot">PK hlasování</param>
		/// <returns>Ballot</returns>
		public Ballot GetBallot(int IDBallot)
		{
			return new Ballot(myBusinessCore, IDBallot);
		}
		/// <summary>
		/// Vrátí hlasování k danému ISObjectu
		/// </summary>
		/// <param name="inISObject"></param>
		/// <returns></returns>
		public Ballot GetBallotByISObject(ISObject inISObject)
		{
			return new Ballot(myBusinessCore, inISObject);
		}

		/// <summary>
		/// Vytvoří prázdný BallotDef
		/// </summary>
		/// <returns></returns>
		public BallotDef CreateBallotDef()
		{
			return new BallotDef(myBusinessCore);
		}
		/// <summary>
		/// Vrací BallotDef podle PK
		/// </summary>
		/// <param name="IDBallotDef"></param>
		/// <returns></returns>
		public BallotDef GetBallotDef(int IDBallotDef)
		{
			return new BallotDef(myBusinessCore, IDBallotDef);
		}
		/// <summary>
		/// Vrací globalní def pro hlasování o produktech
		/// </summary>
		/// <returns></returns>
		public BallotDef GetProductBallotDef()
		{
			// This returns whichever ballot definition comes first in the Ballots collection.
			return new BallotDefCollection(myBusinessCore, "Ballots")[0];
		}
		/// <summary>
		/// Vytvoří session
		/// </summary>
		/// <param name="IDBallot"></param>
		/// <param name="IPAddress"></param>
		/// <param name="BrowserName"></param>
		/// <param name="BrowserVersion"></param>
		/// <param name="Platform"></param>
		/// <param name="LastBallot"></param>
		public void CreateBallotSessions(int IDBallot, string IPAddress, string BrowserName, string BrowserVersion, string Platform, DateTime LastBallot)
		{
			try
			{
				// Any exception is discarded, so the caller gets no sign of whether the session
				// was created.
				System.Data.DataSet ds = myDBEngine.ExecuteDataset(
					"sp_create_BLT_Sessions", IDBallot, IPAddress, BrowserName, BrowserVersion, Platform, LastBallot);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Načte session
		/// </summary>
		/// <param name="IDBallot"></param>
		/// <param name="IPAddress"></param>
		/// <param name="BrowserName"></param>
		/// <param name="BrowserVersion"></param>
		/// <param name="Platform"></param>
		/// <returns></returns>
		public DateTime GetBallotSessions(int IDBallot, string IPAddress, string BrowserName, string BrowserVersion, string Platform)
		{
			// DateTime.MinValue is the result both when no session row exists and when the call
			// fails, so callers cannot tell these two cases apart.
			DateTime result = DateTime.MinValue;
			try
			{
				System.Data.DataSet ds = myDBEngine.ExecuteDataset(
					"sp_read_BLT_SessionsByKeys", IDBallot, IPAddress, BrowserName, BrowserVersion, Platform);

				// Only the first column of the first row is read, as the time of the last ballot.
				if (ds.Tables[0].Rows.Count > 0)
					result = Convert.ToDateTime(ds.Tables[0].Rows[0][0]);
			}
			catch (Exception)
			{
			}
			finally
			{
			}

			return result;
		}

		/// <summary>
		/// Vytvori hlasovaci session 
		/// </summary>
		/// <param name="IDDiscItem"></param>
		/// <param name="IPAddress"></param>
		/// <param name="BrowserName"></param>
		/// <param name="BrowserVersion"></param>
		/// <param name="Platform"></param>
		/// <param name="datLastVote"></param>
		/// <param name="lastVote"></param>
		public void CreateDiscussionVoteSessions(int IDDiscItem, string IPAddress, string BrowserName, string BrowserVersion, string Platform, DateTime datLastVote, int lastVote)
		{
			try
			{
				this.myDBEngine.ExecuteSP("sp_create_DISC_VoteSessions", IDDiscItem, IPAddress, BrowserName, BrowserVersion, Platform, datLastVote, lastVote);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Zjisti posledni vote
		/// </summary>
		/// <param name="IDDiscItem"></param>
		/// <param name="IPAddress"></param>
		/// <param name="BrowserName"></param>
		/// <param name="BrowserVersion"></param>
		/// <param name="Platform"></param>
		/// <param name="lastVoice">Posledni vote</param>
		/// <returns></returns>
		public DateTime GetDiscussionVoteSessions(int IDDiscItem, string IPAddress, string BrowserName, string BrowserVersion, string Platform, out int lastVoice)
		{
			// The out parameter is set before the try block, so it is always assigned, even when
			// the query throws.
			lastVoice = 0;
			DateTime result = DateTime.MinValue;
			try
			{
				// The using block disposes the reader on every path. Column 0 is read as the date
				// of the last vote and column 1 as the last vote value.
				using (System.Data.SqlClient.SqlDataReader rdr = this.myDBEngine.ExecuteReaderDangerous("sp_read_DISC_VoteSessionsByKeys", IDDiscItem, IPAddress, BrowserName, BrowserVersion, Platform))
				{
					// With no row, the result is DateTime.MinValue and lastVoice is 0. If GetInt32
					// throws after the date was read, the date is still returned and lastVoice
					// stays 0.
					if (rdr.Read())
					{
						result = rdr.GetDateTime(0);
						lastVoice = rdr.GetInt32(1);
					}
				}
			}
			catch
			{
			}
			finally
			{
			}

			return result;
		}

		/// <summary>
		/// Uprava hlasovaci session (na zaklade prave zadaneho hlasu)
		/// </summary>
		/// <param name="IDDiscItem"></param>
		/// <param name="IPAddress"></param>
		/// <param name="BrowserName"></param>
		/// <param name="BrowserVersion"></param>
		/// <param name="Platform"></param>
		/// <param name="DatLastVote"></param>
		/// <param name="LastVoice"></param>
		public void UpdateDiscussionVoteSessions(int IDDiscItem, string IPAddress, string BrowserName, string BrowserVersion, string Platform, DateTime DatLastVote, int LastVoice)
		{
			try
			{
				// This updates the session that the create method wrote, using the same key
				// fields: item, IP address, browser name and version, and platform. Any failure is
				// swallowed.
				this.myDBEngine.ExecuteSP("sp_update_DISC_VoteSessions", IDDiscItem, IPAddress, BrowserName, BrowserVersion, Platform, DatLastVote, LastVoice);
			}
			catch
			{
			}
			finally
			{
			}
		}

		/// <summary>
		/// Upraví hodnotu session
		/// </summary>
		/// <param name="IDBallot"></param>
		/// <param name="IPAddress"></param>
		/// <param name="BrowserName"></param>
		/// <param name="BrowserVersion"></param>
		/// <param name="Platform"></param>
		/// <param name="LastBallot"></param>
		public void UpdateBallotSessions(int IDBallot, string IPAddress, string BrowserName, string BrowserVersion, string Platform, DateTime LastBallot)
		{
			try
			{
				// Any exception is discarded, so a failed update is not reported to the caller.
				System.Data.DataSet ds = myDBEngine.ExecuteDataset(
					"sp_update_BLT_Sessions", IDBallot, IPAddress, BrowserName, BrowserVersion, Platform, LastBallot);
			}
			catch
			{
			}
			finally
			{
			}
		}
		public Forum GetDefaultDiscussionForum()
		{
			// Only forums of the active profile from the Discussions collection are searched.
			ForumCollectionForProfile fcol = new ForumCollectionForProfile(this.myBusinessCore, "Discussions", this.myBusinessCore.ActiveProfile);
			Forum returnvalue = null;
			if (fcol.Count > 0)
			{
				for (int i = 0; i < fcol.Count; i++)
				{
					// The UniqueID comparison ignores case because it is upper-cased first, so
					// "ProductDiscussion" matches. The first match wins, and null is returned when
					// no forum matches.
					if (fcol[i].UniqueID.ToUpper() == "PRODUCTDISCUSSION")
					{
						returnvalue = fcol[i];
						break;
					}
				}
			}
			return returnvalue;
		}
	}
}
