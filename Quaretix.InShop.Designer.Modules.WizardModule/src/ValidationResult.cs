namespace Quaretix.InShop.Designer.Modules.WizardModule
{
	/// <summary>
	/// Vysledek validace z kontrolu
	/// </summary>
	public class ValidationResult
	{
		public bool Result;
		public string ResultMsg;

		// -----------------------------------------------------------------------------------------
		public ValidationResult()
		{
			// A new result starts as valid; setError switches it to failed.
			Result = true;
			ResultMsg = string.Empty;
		}

		/// <summary>
		/// Nastavi chybu
		/// </summary>
		/// <param name="errorMsg"></param>
		public void setError(string errorMsg)
		{
			Result = false;
			ResultMsg = errorMsg;
		}

		/// <summary>
		/// ValidationResult s textem
		/// </summary>
		/// <param name="resultMsg"></param>
		public ValidationResult(string resultMsg)
		{
			// Unlike the default constructor, this one produces a failed result that carries the
			// message.
			Result = false;
			ResultMsg = resultMsg;
		}
	}
}
