using System.Collections.Generic;

namespace Quaretix.InShop.DataTransfer
{
	/// <summary>
	/// Transformace metody DataTransformation v poradi, v jakem se provedou.
	/// </summary>
	public class XslTransformationList : List<XslTransformationData>
	{
	}
}
