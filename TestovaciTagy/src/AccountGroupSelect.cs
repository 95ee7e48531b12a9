/*
 * Defines the AccountGroupSelect page control: a MultiSelect whose only own member is an integer
 * Type setting, bindable in the designer's Data category and flagged NotParseable.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data.SqlTypes;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BusinessLogic.DS;

using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Modules
{
	[ToolboxData("<{0}:AccountGroupSelect runat=server />")]
	public class AccountGroupSelect : MultiSelect
	{
		/// <summary>
		/// Default used when the markup sets no Type.
		/// </summary>
		private int _Type = 2;

		#region Parameters

		[
			Bindable(true),
			Category("Data"),
			NotParseable(true)
		]
		public int Type
		{
			get
			{
				return _Type;
			}
			set
			{
				_Type = value;
			}
		}

		#endregion
	}
}
