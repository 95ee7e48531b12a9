using System;
using System.Windows.Forms;

using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.GUI.Dialogs
{
	/// <summary>
	/// InputQuery s textboxem
	/// </summary>
	public static class InputQuery
	{
		/// <summary>
		/// Zobrazuje formulář InputQueryForm
		/// </summary>
		/// <param name="WindowCaption">Popisek okna</param>
		/// <param name="ThickPanelCaption">Popisek panelu</param>
		/// <param name="ThinPanelCaption">Popisek panelu</param>
		/// <param name="LabeledEditCaption">Popisek textboxu</param>
		/// <param name="LabeledEditValue">Default hodnota textboxu</param>
		/// <param name="infrastructure">Infrastruktura</param>
		/// <param name="result">Výsledná hodnota</param>
		/// <returns>True při potvrzení OK, jinak false</returns>
		public static bool Show(string WindowCaption,
								string ThickPanelCaption,
								string ThinPanelCaption,
								string LabeledEditCaption,
								string LabeledEditValue,
                                DesignerInfrastructure infrastructure,
								out string result)
		{
			// Cancel leaves result empty, so callers must check the return value rather than test
			// the string.
			result = string.Empty;
            bool retVal;

            // Vytvoření formuláře
            InputQueryForm frmInputQuery = new InputQueryForm();
            try
            {

                // Nastavení formuláři
                frmInputQuery.Text = WindowCaption;
                // The ThickPanelCaption parameter is accepted but never applied to the form.
                frmInputQuery.ThinPanel.Text = ThinPanelCaption;
                frmInputQuery.LabeledEdit.Text = LabeledEditValue;
                frmInputQuery.LabeledEdit.LabelText = LabeledEditCaption;

                if (infrastructure != null)
                {
                    // Without infrastructure the buttons keep the captions set in the form
                    // designer; string ids 10 and 13 give localized OK and Cancel.
                    frmInputQuery.ButtonOK.Text = infrastructure.LanguageManager.GetString(10);
                    frmInputQuery.ButtonCancel.Text = infrastructure.LanguageManager.GetString(13);
                }


                // Zobraz dialog a potvrdí-li se, vrátí hodnotu
                if (frmInputQuery.ShowDialog() == DialogResult.OK)
                {
                    retVal = true;
                    // Text is read before Dispose in the finally block, because the form's
                    // controls are gone afterwards.
                    result = frmInputQuery.LabeledEdit.Text;
                }
                else
                    retVal = false;
            }
            finally
            {
                // The form is disposed even if ShowDialog or a caption setter throws, so no window
                // handle leaks.
                frmInputQuery.Dispose();
            }

			return retVal;
		}

        /// <summary>
        /// Zobrazuje formulář InputQueryForm
        /// </summary>
        /// <param name="WindowCaption">Popisek okna</param>
        /// <param name="ThickPanelCaption">Popisek panelu</param>
        /// <param name="ThinPanelCaption">Popisek panelu</param>
        /// <param name="LabeledEditCaption">Popisek textboxu</param>
        /// <param name="LabeledEditValue">Default hodnota textboxu</param>
        /// <param name="checkCaption">Popisek checkboxu</param>
        /// <param name="infrastructure">Infrastruktura</param>
        /// <param name="result">Výsledná hodnota</param>
        /// <param name="checkState">Hodonta checkboxu</param>
        /// <returns>True při potvrzení OK, jinak false</returns>
        public static bool Show(string WindowCaption,
                                string ThickPanelCaption,
                                string ThinPanelCaption,
                                string LabeledEditCaption,
                                string LabeledEditValue,
                                string checkCaption,
                                DesignerInfrastructure infrastructure,
                                out string result,
                                ref bool checkState)
        {
            // As with the plain prompt, result is empty and checkState stays unchanged unless the
            // user confirms.
            result = string.Empty;
            bool retVal;

            // Vytvoření formuláře
            InputQueryCheckForm frmInputQuery = new InputQueryCheckForm();
            try
            {
                // Nastavení formuláři
                frmInputQuery.Text = WindowCaption;
                frmInputQuery.ThinPanel.Text = ThinPanelCaption;
                frmInputQuery.LabeledEdit.Text = LabeledEditValue;
                frmInputQuery.LabeledEdit.LabelText = LabeledEditCaption;
                frmInputQuery.CheckCaption = checkCaption;
                // The caller's check value seeds the box; it is written back through ref only on
                // OK.
                frmInputQuery.CheckState = checkState;

                if (infrastructure != null)
                {
                    frmInputQuery.ButtonOK.Text = infrastructure.LanguageManager.GetString(10);
                    frmInputQuery.ButtonCancel.Text = infrastructure.LanguageManager.GetString(13);
                }


                // Zobraz dialog a potvrdí-li se, vrátí hodnotu
                if (frmInputQuery.ShowDialog() == DialogResult.OK)
                {
                    retVal = true;
                    result = frmInputQuery.LabeledEdit.Text;
                    // On Cancel the caller's checkState keeps its incoming value.
                    checkState = frmInputQuery.CheckState;
                }
                else
                    retVal = false;
            }
            finally
            {
                frmInputQuery.Dispose();
            }

            return retVal;
        }

		/// <summary>
		/// Zobrazuje formulář pro Integer hodnotu
		/// </summary>
		/// <param name="WindowCaption">Popisek okna</param>
		/// <param name="ThickPanelCaption">Popisek panelu</param>
		/// <param name="ThinPanelCaption">Popisek panelu</param>
		/// <param name="InputLabel">Popisek</param>
		/// <param name="inputValue">Vstupní hodnota</param>
        /// <param name="infrastructure">Infrastruktura</param>
        /// <param name="result">Výsledná hodnota</param>
		/// <returns>True při potvrzení OK, jinak false</returns>
        public static bool QueryCount(string WindowCaption,
                                        string ThickPanelCaption,
                                        string ThinPanelCaption,
                                        string InputLabel,
                                        int inputValue,
                                        DesignerInfrastructure infrastructure,
                                        out int result)
        {
            // Unlike the text prompts, result starts as the input value, so Cancel hands back the
            // original number.
            result = inputValue;
            bool retVal;

            // Vytvoření formuláře
            InputQueryCountForm frmInputQuery = new InputQueryCountForm();
            try
            {
                frmInputQuery.Text = WindowCaption;
			    // Nastavení popisků formuláře
			    frmInputQuery.ThinPanel.Text = ThinPanelCaption;
			    frmInputQuery.InputCaption = InputLabel;
			    // NumericUpDown throws ArgumentOutOfRangeException if the value lies outside its
			    // Minimum and Maximum; this happens inside the try, so the form is still disposed.
			    frmInputQuery.UpDown.Value = inputValue;

                if (infrastructure != null)
                {
                    frmInputQuery.ButtonOK.Text = infrastructure.LanguageManager.GetString(10); 
                    frmInputQuery.ButtonCancel.Text = infrastructure.LanguageManager.GetString(13);
                }

			    // Zobraz dialog a potvrdí-li se, vrátí hodnotu
                if (frmInputQuery.ShowDialog() == DialogResult.OK)
                {
                    retVal = true;
                    // The cast drops any fractional part the control may hold, for example 2.7
                    // becomes 2.
                    result = (int)frmInputQuery.UpDown.Value;
                }
			    else
                    retVal = false;
            }
            finally
            {
                frmInputQuery.Dispose();
            }

			return retVal;
		}

        /// <summary>
        /// Zobrazuje formulář pro Integer hodnotu
        /// </summary>
        /// <param name="WindowCaption">Popisek okna</param>
        /// <param name="ThickPanelCaption">Popisek panelu</param>
        /// <param name="ThinPanelCaption">Popisek panelu</param>
        /// <param name="InputLabel">Popisek</param>
        /// <param name="inputValue">Vstupní hodnota</param>
        /// <param name="infrastructure">Infrastruktura</param>
        /// <param name="result">Výsledná hodnota</param>
        /// <returns>True při potvrzení OK, jinak false</returns>
        public static bool QueryCount(string WindowCaption,
                                        string ThickPanelCaption,
                                        string ThinPanelCaption,
                                        string InputLabel,
                                        double inputValue,
                                        DesignerInfrastructure infrastructure,
                                        out double result)
        {
            // Cancel returns the original double untouched.
            result = inputValue;
            bool retVal;

            // Vytvoření formuláře
            InputQueryCountForm frmInputQuery = new InputQueryCountForm();
            try
            {
                frmInputQuery.Text = WindowCaption;
                // Nastavení popisků formuláře
                frmInputQuery.ThinPanel.Text = ThinPanelCaption;
                frmInputQuery.InputCaption = InputLabel;
                // Convert.ToDecimal throws OverflowException for NaN, infinity or magnitudes
                // beyond decimal range; the value must also fit the control's range.
                frmInputQuery.UpDown.Value = Convert.ToDecimal(inputValue);

                if (infrastructure != null)
                {
                    frmInputQuery.ButtonOK.Text = infrastructure.LanguageManager.GetString(10);
                    frmInputQuery.ButtonCancel.Text = infrastructure.LanguageManager.GetString(13);
                }

                // Zobraz dialog a potvrdí-li se, vrátí hodnotu
                if (frmInputQuery.ShowDialog() == DialogResult.OK)
                {
                    retVal = true;
                    // Going back through decimal means the result can differ slightly from the
                    // input, for example when decimal rounding drops digits of a double.
                    result = Convert.ToDouble(frmInputQuery.UpDown.Value);
                }
                else
                    retVal = false;
            }
            finally
            {
                frmInputQuery.Dispose();
            }

            return retVal;
        }
	}

}
