using System;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Vyznam svazani vyrobku (CoupledProduct.Significance), kombinace priznaku: nakup, prodej a
	/// web; svazani automatickeho seskupovani ma vsechny tri (7 = cspUpload). Dalsi druhy svazani:
	/// hlavni vyrobek, souvisejici a nezbytne prislusenstvi. Cisla jsou ulozena v databazi, nemenit.
	/// </summary>
	[Flags]
	public enum EnumCoupledSignficance
	{
		Purchase = 1,
		Sale = 2,
		Web = 4,
		cspUpload = Purchase | Sale | Web,
		cspMain = 8,
		cspRelated = 16,
		cspNeeded = 32
	}
}
