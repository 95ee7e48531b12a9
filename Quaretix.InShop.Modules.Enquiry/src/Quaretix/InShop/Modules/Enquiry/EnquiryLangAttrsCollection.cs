/*
 * Typed collection of EnquiryLangAttrs over BasicCollection. The constructors forward to the base
 * class, and the read-only indexer casts what GetObject returns at a position.
 */
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Enquiry
{
    /// <summary>
    /// Collection of EnquiryLangAttrs
    /// </summary>
    public class EnquiryLangAttrsCollection : BasicCollection
    {
        public EnquiryLangAttrsCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner){}
        public EnquiryLangAttrsCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName){}
		//проперти Collection:
		public EnquiryLangAttrs this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if the base collection holds another type
				// at that index.
				return (EnquiryLangAttrs)GetObject(index);
			}
		}
		public EnquiryLangAttrsCollection(BasicCollection inParentCollection) : base(inParentCollection){}
    }
}
