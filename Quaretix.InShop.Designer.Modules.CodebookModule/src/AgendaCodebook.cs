using System.Collections.Generic;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
	/// <summary>
	/// Seznam zaznamu agendy (kolekce Agenda.Collection) se sloupci poli agendy, ktera maji GridPath; novy a vybrany
	/// zaznam se otevre v editoru AgendaEdit, smazani obstara ciselnik (BaseCodebook.DeleteItem). Bez prava
	/// Agenda.ChangeRight je seznam i editor jen ke cteni.
	/// </summary>
	public class AgendaCodebook : BaseCodebook
	{
		public AgendaCodebook(Agenda agenda)
		{
			Agenda = agenda;
			setColumns(false);
			HeaderText = agenda.DefaultTitle;
		}

		public Agenda Agenda { get; private set; }

		private void setColumns(bool translated)
		{
			List<string> columns = new List<string>();
			List<string> headers = new List<string>();
			foreach (AgendaField field in Agenda.Fields)
				if (field.GridPath != null)
				{
					columns.Add(field.GridPath);
					headers.Add(translated ? field.GetLabel(Agenda.Name) : field.DefaultLabel);
				}
			DataGrid.VisibleColumns = columns.ToArray();
			DataGrid.ColumnHeaders = headers.ToArray();
		}

		public override void PrepareGUI()
		{
			ReadOnly = !Infrastructure.IsAccessGranted(Agenda.ChangeRight);
			base.PrepareGUI();
			HeaderText = Agenda.Title;
			setColumns(true);
		}

		public override void PrepareData()
		{
			DataCollection = new SortedCollection(Agenda.Collection(Infrastructure.BusinessCore));
		}

		public override MasterEditForm GetMasterEditFormForEdit(EditorModes editorMode, int index)
		{
			return CreateMasterEditForm(editorMode, index, typeof(AgendaEdit));
		}

		public override string ModalWindowCaption
		{
			get { return Infrastructure != null ? Agenda.Title : string.Empty; }
		}
	}
}
