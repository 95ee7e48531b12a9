/*
 * One allowed value of an attribute column, kept as a serializable attributes class plus a
 * business object over it. The option points to its column through IDAttributeColumn and carries
 * the value sent to the portal, a description and a position. Reads are checked by CheckAttributes
 * and writes go through SetAttrribute into the one attributes instance that the base class reaches
 * through Attributes.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Aukro
{
  //****c* Aukro/AttributeColumnOption
  // DESCRIPTION
  //   One value an attribute column may take: the value sent to the portal, its description and
  //   position.
  [Serializable]
  public class AttributeColumnOptionAttributes : BaseAttributes
  {
    public int IDAttributeColumnOption = int.MinValue;
    public int IDAttributeColumn = int.MinValue;
    public String Value = String.Empty;
    public String Description = String.Empty;
    /// <summary>
    /// Starts at int.MinValue, so an option whose position was never set has the lowest possible
    /// value.
    /// </summary>
    public int Position = int.MinValue;

    public override void SetPrimaryKey(int Value)
    {
      IDAttributeColumnOption = Value;
    }
    public override int GetPrimaryKey()
    {
      return this.IDAttributeColumnOption;
    }
  }

  public class AttributeColumnOption : BaseBusinessObject
  {
    private AttributeColumnOptionAttributes _Attributes = new AttributeColumnOptionAttributes();

    public AttributeColumnOption(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
    {
    }

    public AttributeColumnOption(BusinessCore inBusinessCore) : base(inBusinessCore)
    {
    }

    public AttributeColumnOption(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
    {
    }

    protected override BaseAttributes Attributes
    {
      get { return this._Attributes; }
    }

    protected override void CreateAttributes()
    {
      if (_Attributes == null)
        _Attributes = new AttributeColumnOptionAttributes();
    }

    /// <summary>
    /// Read-only here; the primary key is written only through SetPrimaryKey on the attributes.
    /// </summary>
    public int IDAttributeColumnOption
    {
      get { this.CheckAttributes("IDAttributeColumnOption"); return this._Attributes.IDAttributeColumnOption; }
    }

    /// <summary>
    /// Setting this moves the option to another column by id alone; no column object is cached or
    /// loaded here.
    /// </summary>
    public int IDAttributeColumn
    {
      get { this.CheckAttributes("IDAttributeColumn"); return this._Attributes.IDAttributeColumn; }
      set { this._Attributes.IDAttributeColumn = SetAttrribute(ref this._Attributes.IDAttributeColumn, value); }
    }

    public String Value
    {
      get { this.CheckAttributes("Value"); return this._Attributes.Value; }
      set { this._Attributes.Value = SetAttrribute(ref this._Attributes.Value, value); }
    }

    public String Description
    {
      get { this.CheckAttributes("Description"); return this._Attributes.Description; }
      set { this._Attributes.Description = SetAttrribute(ref this._Attributes.Description, value); }
    }

    public int Position
    {
      get { this.CheckAttributes("Position"); return this._Attributes.Position; }
      set { this._Attributes.Position = SetAttrribute(ref this._Attributes.Position, value); }
    }
  }
  //*******
}
