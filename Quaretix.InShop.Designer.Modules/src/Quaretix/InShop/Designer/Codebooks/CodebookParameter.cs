using System;

namespace Quaretix.InShop.Designer.Codebooks {

	#region CodebookParameter

	/// <summary>
	/// Hodnota vlastnosti ciselniku predana pri jeho vytvoreni (CodebookHelper): Name je jmeno
	/// verejne vlastnosti ciselniku (napr. "ShowDetailClientArea", "ModuleID", "SourceLevel").
	/// </summary>
	public class CodebookParameter {

		public CodebookParameter(string name, object value) {
			Name = name;
			Value = value;
		}

		public string Name { get; private set; }

		public object Value { get; private set; }
	}

	#endregion
}
