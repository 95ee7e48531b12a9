using System;
using System.Collections;

namespace Quaretix.InShop.Modules
{
  /// <summary>
  /// Vyraz prevedeny parserem do postfixove (RPN) podoby: seznam operandu a operatoru a priznak,
  /// zda vyraz obsahuje tag obchodu. Uklada se do cache pod hashem textu vyrazu.
  /// </summary>
  public class RPNExpression
  {
    private readonly ArrayList _List;
    private readonly bool _IsShopTag;

    public RPNExpression(ArrayList list, bool isShopTag)
    {
      _List = list;
      _IsShopTag = isShopTag;
    }

    /// <summary>
    /// Operandy a operatory v postfixovem poradi.
    /// </summary>
    public ArrayList List
    {
      get { return _List; }
    }

    public bool IsShopTag
    {
      get { return _IsShopTag; }
    }
  }
}
