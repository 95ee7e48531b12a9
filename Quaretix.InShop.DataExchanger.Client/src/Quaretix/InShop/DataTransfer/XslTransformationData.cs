namespace Quaretix.InShop.DataTransfer
{
	/// <summary>
	/// Jedna XSL transformace: vstupni soubor (v XslInputDir), sablona (v XslTransformationTemplatesDir,
	/// neni-li cesta uplna) a vystupni soubor (v XslOutputDir).
	/// </summary>
	public class XslTransformationData
	{
		public string Name;
		public string Description;
		public string InputFile;
		public string Template;
		public string OutputFile;

		public XslTransformationData(string Name, string Description, string InputFile, string Template, string OutputFile)
		{
			this.Name = Name;
			this.Description = Description;
			this.InputFile = InputFile;
			this.Template = Template;
			this.OutputFile = OutputFile;
		}
	}
}
