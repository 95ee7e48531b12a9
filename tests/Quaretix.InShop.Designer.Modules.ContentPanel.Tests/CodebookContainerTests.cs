using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Xunit;

namespace Quaretix.InShop.Designer.Modules.Tests
{
	/// <summary>
	/// CodebookContainer as the parameter control of the user filters (001) and the grid definition editor (048) call it:
	/// the property selection it hands out, answered as a user does.
	/// </summary>
	[Collection("Designer")]
	public class CodebookContainerTests
	{
		private readonly DesignerFixture designer;

		public CodebookContainerTests(DesignerFixture designer)
		{
			this.designer = designer;
		}

		[Fact]
		public void PropertySelectListsOnlyPropertiesOfTheAskedTypes()
		{
			BusinessCore core = designer.Infrastructure.BusinessCore;
			Property weight = new Property(core) { Name = "Hmotnost", Type = (int)EnumPropertyType.TypeDouble };
			weight.Save();
			Property color = new Property(core) { Name = "Barva", Type = (int)EnumPropertyType.TypeString };
			color.Save();

			IPropertySelector selector = (IPropertySelector)designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("CodebookContainer", "GetPropertySelect");
			List<string> shown = new List<string>();
			Property chosen = null;
			int okRight = 0, formWidth = 0;
			// the dialog's rows are read, the weight selected and the dialog confirmed
			DesignerWindow.WithModals(() => chosen = selector.ShowDialog(designer.Infrastructure, null, null, new[] { EnumPropertyType.TypeDouble, EnumPropertyType.TypeImage }), form =>
			{
				AVDataGrid grid = AboutBoxTests.Descendants(form).OfType<AVDataGrid>().Single();
				grid.ClearSelection();
				for (int row = 0; row < grid.RowCount; row++)
				{
					shown.Add(Convert.ToString(grid.Rows[row].Cells[0].Value));
					grid.Rows[row].Selected = shown[row] == "Hmotnost";
				}
				Button ok = DesignerWindow.Find<Button>(form, "btnOK");
				okRight = form.PointToClient(ok.PointToScreen(new Point(ok.Width, 0))).X;
				formWidth = form.ClientSize.Width;
				ok.PerformClick();
			});

			Assert.Equal(new[] { "Hmotnost" }, shown);
			Assert.Equal(weight.IDProperty, chosen.IDProperty);
			// the dialog's OK button stands inside the window
			Assert.InRange(okRight, 1, formWidth);
		}
	}
}
