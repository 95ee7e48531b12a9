/*
 * Extends the included-template contract with read-only access to the current and parent
 * templates' parameter attribute collections.
 */
using System.Web.UI;

using Quaretix.InShop.Misc;
 

 
namespace Quaretix.InShop.Modules
{
	#region ICalledTemplate interface
	public interface ICalledTemplate: IIncludedTemplate
	{
		AttributeCollection CurrentParameters
		{
			get;
		}
	
		AttributeCollection ParentParameters
		{
			get;
		}
	}
	#endregion
}
