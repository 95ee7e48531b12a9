using System.IO;
using System.Text;
using System.Xml.Xsl;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// XSL transformace souboru vymeny: vystup podle xsl:output sablony (xml i text, napr. CSV),
	/// v kodovani, ktere sablona urci (jinak UTF-8).
	/// </summary>
	public static class XslTransformation
	{
		public static void Transform(string inputFile, string templateFile, string outputFile)
		{
			XslCompiledTransform xslt = new XslCompiledTransform();
			xslt.Load(templateFile, new XsltSettings(true, false), new System.Xml.XmlUrlResolver());
			Encoding encoding = xslt.OutputSettings != null && xslt.OutputSettings.Encoding != null && xslt.OutputSettings.Encoding.CodePage != Encoding.UTF8.CodePage ? xslt.OutputSettings.Encoding : new UTF8Encoding(false);
			string dir = Path.GetDirectoryName(Path.GetFullPath(outputFile));
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			using (StreamWriter writer = new StreamWriter(outputFile, false, encoding))
				xslt.Transform(inputFile, null, writer);
		}
	}
}
