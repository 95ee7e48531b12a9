using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Nahled mailingu pred odeslanim (stranka obchodu ShopUrl): OK = pokracovat, s OnlyTest jen zkusebni
	/// odeslani na TestRecipients; jinak se odeslani zrusi. Vymena najde implementaci mezi nactenymi
	/// sestavenimi programu.
	/// </summary>
	public interface IMailingPreviewForm
	{
		string ShopUrl { get; set; }

		bool OnlyTest { get; set; }

		string TestRecipients { get; set; }

		DialogResult ShowDialog();
	}
}
