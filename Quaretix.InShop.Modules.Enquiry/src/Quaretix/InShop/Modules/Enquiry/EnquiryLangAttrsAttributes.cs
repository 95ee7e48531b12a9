using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Enquiry

{
    /// <summary>
    /// Represents attributes for language attributes - current ISObject type (language dependent).
    /// </summary>
    public class EnquiryLangAttrsAttributes : BaseAttributes
    {
        /// <summary>
        /// Function of BaseAtributes - see description there.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDEnquiryLangAttrs;
        }
        /// <summary>
        /// Function of BaseAtributes - see description there.
        /// </summary>
        public override void SetPrimaryKey(int Value)
        {
            IDEnquiryLangAttrs = Value;
        }
        /// <summary>
        /// Primary Key 
        /// </summary>
        public int IDEnquiryLangAttrs = int.MinValue;
        /// <summary>
        /// Foreign key for ISObject.IDObject
        /// </summary>
        public int IDEnquiry = int.MinValue;
        /// <summary>
        /// Foreign key for tbLanguage.IDLanguage
        /// </summary>
        public int IDLanguage = int.MinValue;
        /// <summary>
        /// Title of current ISObject type.
        /// </summary>
        public string Title = string.Empty;
        /// <summary>
        /// enquiry question.
        /// </summary>
        public string Question = string.Empty;
		/// <summary>
		/// Answer slots match the vote counts Count1 to Count10 by number. At least two must be
		/// filled for a language to pass the validity check.
		/// </summary>
		public string Answer1 = string.Empty;
		public string Answer2 = string.Empty;
		public string Answer3 = string.Empty;
		public string Answer4 = string.Empty;
		public string Answer5 = string.Empty;
		public string Answer6 = string.Empty;
		public string Answer7 = string.Empty;
		public string Answer8 = string.Empty;
		public string Answer9 = string.Empty;
		public string Answer10 = string.Empty;
    }
}
