using System;
using Quaretix.InShop.BusinessLayer;
using System.Data.Common;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.Modules.Enquiry
{
  public class EnquiryCollection : BasicCollection
  {
    private bool _Valid = false;

    protected EnquiryCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
      : base(inpBussinessCore, inpName, Owner) {
    }

    public EnquiryCollection(BusinessCore inpBussinessCore, string inpName)
      : base(inpBussinessCore, inpName) {
    }

    public EnquiryCollection(BasicCollection inParentCollection)
      : base(inParentCollection) { }




    public Enquiry this[int index]
    {
      get
      {
        return (Enquiry)GetObject(index);
      }
    }

 
    /// <summary>
    /// Setting true ensures an IsValid constraint on both the view filter and the dynamic SQL.
    /// Setting false removes them. The getter only reports the last value set.
    /// </summary>
    public Boolean ValidEnquiry
    {
      set
      {
        WhereFilterValue sFilter;
        if (value == true)
        {         
          // The lookup matches an IsValid constraint applied with Equal. If none is found, a
          // new constraint from config is added, so repeated sets reuse the existing filter.
          if ((sFilter = base.ViewFilter.FilterRoot.IsAppliedConstr("IsValid", EnumCompareOperator.Equal)) == null)
          {
            sFilter = base.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IsValid"));
          }
          // On the view filter the constraint becomes Equal 1.
          sFilter.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.Equal;
          sFilter.Value = 1;

          if ((sFilter = base.DynamicSql.FilterRoot.IsAppliedConstr("IsValid", EnumCompareOperator.IsNotNull)) == null)
          {
            sFilter = base.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IsValid"));
          }
          // On the dynamic SQL the constraint is set to IsNotNull, with Value 1.
          sFilter.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.IsNotNull;
          sFilter.Value = 1;
        }
        else
        {
          // Removal looks up the view filter constraint by Equal and the dynamic SQL one by IsNotNull.
          // When none is found, nothing is removed.
          if ((sFilter = base.ViewFilter.FilterRoot.IsAppliedConstr("IsValid", EnumCompareOperator.Equal)) != null)
          {
            base.ViewFilter.FilterRoot.RemoveFilterValue(sFilter);
          }

          if ((sFilter = base.DynamicSql.FilterRoot.IsAppliedConstr("IsValid", EnumCompareOperator.IsNotNull)) != null)
          {
            base.DynamicSql.FilterRoot.RemoveFilterValue(sFilter);
          }
        }
        _Valid = value;
      }
      get
      {
        return _Valid;
      }
    }
  }
}
