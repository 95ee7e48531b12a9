using Quaretix.InShop.Misc.General;
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules.FriendlyURL
{
  /// <summary>
  /// Used for parsing of InShop referential URL (the ShopRoot.aspx?ID=X&amp;Action=Y&amp;Param=Z - i.e. "old" URL)
  /// </summary>
  internal class NativeUrlQueryStringParser
  {
    Dictionary<string, string> QueryString;

    static string[] ActionNames;
    static int[] ActionValues;
    
    /// <summary>
    /// Constructor 
    /// </summary>
    /// <param name="QueryString">Querystring (in form qs=val) from ShopRoot.aspx?ID=0001&amp;qs=val</param>
    public NativeUrlQueryStringParser(Dictionary<string, string> QueryString)
    {
      this.QueryString = QueryString;

      // Parse runs once here, so the public fields are filled before the caller can read them.
      Parse();
    }

    static NativeUrlQueryStringParser()
    {
      // Names and values are cached in matching order, so index x in ActionNames pairs with index
      // x in ActionValues.
      ActionNames = Enum.GetNames(typeof(InShopActionEnum));
      InShopActionEnum[] actionValues = (InShopActionEnum[])Enum.GetValues(typeof(InShopActionEnum));
      ActionValues = new int[actionValues.Length];
      for (int i = 0; i < actionValues.Length; i++)
        ActionValues[i] = (int)actionValues[i];
    }

    /// <summary>
    /// Holds the querystring parameters that are not used to determine the index page (like Action, Index, Language). These parameters are translated to the ?param=value part of the URL.
    /// </summary>
    public IDictionary<string, string> OtherParams
    {
      get
      {
        // A new filtered view is built on every get, reflecting the names read by Parse.
        return new FilteredDictionary(QueryString, _ForbiddenQueryStringParams);
      }
    }

    /// <summary>
    /// If the action parameter can be parsed to InShopActionEnum, this won't be null and will have the right value)
    /// </summary>
    public InShopActionEnum? Action;

    public string ActionString=string.Empty;
    public string ObjectIdString;

    /// <summary>
    /// ObjectId of Level or Product. If no ObjectId, this is either 0 or null.
    /// </summary>
    public int? ObjectId;

    /// <summary>
    /// "level" or "product", depending on type associated to ObjectId
    /// May be null.
    /// </summary>
    public string ObjectType;

    List<string> _ForbiddenQueryStringParams = new List<string>();

    private string ReadParam(string ParamName, bool MarkAsForbiddenParam)
    {
      string Value;
      if (QueryString.TryGetValue(ParamName, out Value))
      {
        // Every name read here is recorded so OtherParams leaves it out. This happens whenever the
        // key exists, even if its value is empty, and MarkAsForbiddenParam does not change this.
        _ForbiddenQueryStringParams.Add(ParamName);
        return Value;
      }
      else
        return null;
    }

    private void Parse()
    {
      ActionString = ReadParam("action", true);
      if (!String.IsNullOrEmpty(ActionString))
        Action = ParseAction(ActionString);

      // Only these two actions read an object id; for any other action, or none, ObjectId,
      // ObjectIdString and ObjectType stay null.
      switch(Action)
      {
        case InShopActionEnum.DoChangeLevel:
          ObjectIdString = ReadParam("Level", true);
          // A missing or non-numeric id leaves ObjectId null while ObjectType is still set.
          ObjectId = Quaretix.InShop.Misc.General.StringUtils.ToNullableInt(ObjectIdString);
          ObjectType = "level";
          break;

        case InShopActionEnum.DoViewProductDetail:
          ObjectIdString = ReadParam("ProductID", true);
          ObjectId = Quaretix.InShop.Misc.General.StringUtils.ToNullableInt(ObjectIdString);
          ObjectType = "product";
          break;

      }
    }

    private InShopActionEnum ParseAction(string Action)
    {
      // Index 0 is skipped, so the first name declared in InShopActionEnum can never be matched by
      // text; an unmatched name yields Unknown, not null. The compare ignores case.
      for (int x = 1; x < ActionNames.Length; x++)
      {
        if (String.Compare(Action, ActionNames[x], true) == 0)
          return (InShopActionEnum)ActionValues[x];
      }

      return InShopActionEnum.Unknown;
    }
  }
}
