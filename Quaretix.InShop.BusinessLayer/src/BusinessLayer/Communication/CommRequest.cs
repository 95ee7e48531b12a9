/*
 * Business object for one logged exchange with an external service. It stores the service id, a
 * status code, the creation time, and the request and response text. Every property delegates to a
 * CommRequestAttributes field through CheckAttributes on read and SetAttrribute on write. The
 * service is held only as the plain key IDCommService, with no navigation property to CommService.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer.Communication
{
	/// <summary>
	/// Pozadavek obchodu na API sluzby (tabulka COMM_Request): sluzba, stav (zaporny = chyba), cas vytvoreni, pozadavek a odpoved.
	/// </summary>
	public class CommRequest : BaseBusinessObject
	{
		private CommRequestAttributes _Attributes = new CommRequestAttributes();

		protected override BaseAttributes Attributes { get { return _Attributes; } }

		protected override void CreateAttributes() { if (_Attributes == null) _Attributes = new CommRequestAttributes(); }

		public int IDCommRequest
		{
			get { CheckAttributes("IDCommRequest"); return _Attributes.IDCommRequest; }
			set { _Attributes.IDCommRequest = SetAttrribute(ref _Attributes.IDCommRequest, value); }
		}

		/// <summary>
		/// Plain key of the owning CommService. No object reference is resolved here, so callers
		/// must load the service themselves.
		/// </summary>
		public int IDCommService
		{
			get { CheckAttributes("IDCommService"); return _Attributes.IDCommService; }
			set { _Attributes.IDCommService = SetAttrribute(ref _Attributes.IDCommService, value); }
		}

		/// <summary>
		/// Starts at int.MinValue in the attributes, so a new request has a negative status until
		/// one is assigned.
		/// </summary>
		public int Status
		{
			get { CheckAttributes("Status"); return _Attributes.Status; }
			set { _Attributes.Status = SetAttrribute(ref _Attributes.Status, value); }
		}

		/// <summary>
		/// Not filled in automatically; a new object keeps DateTime.MinValue until a caller sets
		/// it.
		/// </summary>
		public DateTime DateCreated
		{
			get { CheckAttributes("DateCreated"); return _Attributes.DateCreated; }
			set { _Attributes.DateCreated = SetAttrribute(ref _Attributes.DateCreated, value); }
		}

		/// <summary>
		/// Request and Response are free text and default to empty strings, never null, on a new
		/// object.
		/// </summary>
		public string Request
		{
			get { CheckAttributes("Request"); return _Attributes.Request; }
			set { _Attributes.Request = SetAttrribute(ref _Attributes.Request, value); }
		}

		public string Response
		{
			get { CheckAttributes("Response"); return _Attributes.Response; }
			set { _Attributes.Response = SetAttrribute(ref _Attributes.Response, value); }
		}

		public CommRequest(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

		public CommRequest(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

		public CommRequest(BusinessCore inBusinessCore) : base(inBusinessCore) { }
	}
}
