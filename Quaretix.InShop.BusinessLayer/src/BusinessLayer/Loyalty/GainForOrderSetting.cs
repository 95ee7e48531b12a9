using EnumRoundType = Quaretix.InShop.Modules.PriceModule.CalcPrice.EnumRoundType;

namespace Quaretix.InShop.BusinessLayer.Loyalty
{
	/// <summary>
	/// Ziskavani bodu za objednavku: za kazdych MainRate z ceny objednavky (s DPH nebo bez) MainRateMultiple
	/// bodu, pocet sazeb zaokrouhlen podle RoundType; zakaznicky koeficient body nasobi. Podsekce
	/// GAINFORORDER sekce LOYALTY.
	/// </summary>
	public class GainForOrderSetting
	{
		private const string SUBSECTION = "GAINFORORDER";

		public GainForOrderSetting()
		{
			MainRateMultiple = 1;
			MainRate = 100;
			PointsRoundingEnabled = true;
			RoundType = EnumRoundType.Floor;
		}

		public bool Enabled { get; set; }

		/// <summary>
		/// Body se pocitaji z ceny objednavky (jinak jen z bodu vyrobku).
		/// </summary>
		public bool CalculateFromOrderPriceEnabled { get; set; }

		/// <summary>
		/// Pocet bodu za kazdou sazbu MainRate.
		/// </summary>
		public double MainRateMultiple { get; set; }

		/// <summary>
		/// Cena objednavky, za kterou se pripise MainRateMultiple bodu.
		/// </summary>
		public double MainRate { get; set; }

		public OrderPointsSubmittingEnum OrderPointsSubmitting { get; set; }

		/// <summary>
		/// Body se pocitaji z ceny objednavky s DPH.
		/// </summary>
		public bool OrderPriceWithVat { get; set; }

		/// <summary>
		/// Pocet sazeb v cene se zaokrouhli na cele cislo (RoundType).
		/// </summary>
		public bool PointsRoundingEnabled { get; set; }

		public EnumRoundType RoundType { get; set; }

		public bool CancelPointsWhenCancellingOrder { get; set; }

		public bool CancelPointsWhenUnexecutableOrder { get; set; }

		public CustomerCoefficientUsageEnum CustomerCoefficientUsage { get; set; }

		/// <summary>
		/// Vysledny pocet bodu se vzdy zaokrouhli na cele cislo (RoundType).
		/// </summary>
		public bool AlwaysRoundPointsToInt { get; set; }

		/// <summary>
		/// Body za objednavku v cene price pro zakaznika s koeficientem customerCoeff (pouzije se jen
		/// pri CustomerCoefficientUsage GainForOrder). Bez nenulove sazby MainRate 0 bodu.
		/// </summary>
		public double getGainForPrice(double price, double customerCoeff)
		{
			if (MainRate <= 0)
				return 0;
			double rates = price / MainRate;
			if (PointsRoundingEnabled)
				rates = Quaretix.InShop.Modules.PriceModule.CalcPrice.Round(rates, RoundType);
			double points = rates * MainRateMultiple;
			if (CustomerCoefficientUsage == CustomerCoefficientUsageEnum.GainForOrder)
				points *= customerCoeff;
			if (AlwaysRoundPointsToInt)
				points = Quaretix.InShop.Modules.PriceModule.CalcPrice.Round(points, RoundType);
			return points;
		}

		internal void Load(GlobalSettSection section)
		{
			Enabled = section.FindValue(SUBSECTION, "ENABLED", Enabled);
			CalculateFromOrderPriceEnabled = section.FindValue(SUBSECTION, "CALCULATEFROMORDERPRICE", CalculateFromOrderPriceEnabled);
			MainRateMultiple = section.FindValue(SUBSECTION, "MAINRATEMULTIPLE", MainRateMultiple);
			MainRate = section.FindValue(SUBSECTION, "MAINRATE", MainRate);
			OrderPointsSubmitting = section.FindValue(SUBSECTION, "ORDERPOINTSSUBMITTING", OrderPointsSubmitting);
			OrderPriceWithVat = section.FindValue(SUBSECTION, "ORDERPRICEWITHVAT", OrderPriceWithVat);
			PointsRoundingEnabled = section.FindValue(SUBSECTION, "POINTSROUNDING", PointsRoundingEnabled);
			RoundType = section.FindValue(SUBSECTION, "ROUNDTYPE", RoundType);
			CancelPointsWhenCancellingOrder = section.FindValue(SUBSECTION, "CANCELWHENCANCELLING", CancelPointsWhenCancellingOrder);
			CancelPointsWhenUnexecutableOrder = section.FindValue(SUBSECTION, "CANCELWHENUNEXECUTABLE", CancelPointsWhenUnexecutableOrder);
			CustomerCoefficientUsage = section.FindValue(SUBSECTION, "CUSTOMERCOEFFICIENTUSAGE", CustomerCoefficientUsage);
			AlwaysRoundPointsToInt = section.FindValue(SUBSECTION, "ALWAYSROUNDTOINT", AlwaysRoundPointsToInt);
		}

		internal void Save(GlobalSettSection section)
		{
			section.SetValue(SUBSECTION, "ENABLED", Enabled);
			section.SetValue(SUBSECTION, "CALCULATEFROMORDERPRICE", CalculateFromOrderPriceEnabled);
			section.SetValue(SUBSECTION, "MAINRATEMULTIPLE", MainRateMultiple);
			section.SetValue(SUBSECTION, "MAINRATE", MainRate);
			section.SetValue(SUBSECTION, "ORDERPOINTSSUBMITTING", (int)OrderPointsSubmitting);
			section.SetValue(SUBSECTION, "ORDERPRICEWITHVAT", OrderPriceWithVat);
			section.SetValue(SUBSECTION, "POINTSROUNDING", PointsRoundingEnabled);
			section.SetValue(SUBSECTION, "ROUNDTYPE", (int)RoundType);
			section.SetValue(SUBSECTION, "CANCELWHENCANCELLING", CancelPointsWhenCancellingOrder);
			section.SetValue(SUBSECTION, "CANCELWHENUNEXECUTABLE", CancelPointsWhenUnexecutableOrder);
			section.SetValue(SUBSECTION, "CUSTOMERCOEFFICIENTUSAGE", (int)CustomerCoefficientUsage);
			section.SetValue(SUBSECTION, "ALWAYSROUNDTOINT", AlwaysRoundPointsToInt);
		}
	}
}
