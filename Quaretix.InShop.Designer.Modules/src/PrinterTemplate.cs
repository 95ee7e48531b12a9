/*
 * Describes a printer template with a display name, a template name, an icon image and header and
 * footer texts. It is a plain data holder filled either by the five-argument constructor or by the
 * property setters. Nothing is validated, and the parameterless constructor leaves all five values
 * null.
 */
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules {
	#region PrinterTemplate

	public class PrinterTemplate {

		#region Fields and Properties

		private string name;
		private string templateName;
		private Image icon;
		private string templateHeader;
		private string templateFooter;
		
		#endregion

		#region Constructors

		public PrinterTemplate() {

		}

		public PrinterTemplate(string name, string templateName, Image icon, string templateHeader, string templateFooter) {
			this.name = name;
			this.templateName = templateName;
			this.icon = icon;
			this.templateHeader = templateHeader;
			this.templateFooter = templateFooter;
		}
		#endregion

		#region Properties

		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}

		public string TemplateName {
			get {
				return templateName;
			}
			set {
				templateName = value;
			}
		}

		/// <summary>
		/// Exposed as Image but stored in the icon field, the same field that the constructor's
		/// icon argument sets.
		/// </summary>
		public Image Image {
			get {
				return icon;
			}
			set {
				icon = value;
			}
		}

		public string TemplateHeader {
			get {
				return templateHeader;
			}
			set {
				templateHeader = value;
			}
		}

		public string TemplateFooter {
			get {
				return templateFooter;
			}
			set {
				templateFooter = value;
			}
		}
		#endregion
	}

	#endregion

}
