/*
 * Gives typed access to the Money preferences held in the base preference collection. Each
 * property stores under a key spelled exactly like the property name, so the key strings, not the
 * property names, decide which stored value is read. Strings are read through
 * GetSavePreference(...).Value, flags through GetAsBoolean, LevelsOrdering through GetAsEnum, and
 * most numbers through GetAsInteger. Every setter goes through SavePreference.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.MoneyConnectors
{
   public class MoneyPreferenceWraper : PreferenceWraper
   {
      /// <summary>
      /// The list is handed to the base class unchanged, and this class keeps no state of its own.
      /// </summary>
      public MoneyPreferenceWraper(List<Preference> preferenceCollection) : base(preferenceCollection)
      {
      }
      public String OrderDescription
      {
         // The value is read straight from the returned preference, with no conversion or fallback
         // applied here.
         get => this.GetSavePreference("OrderDescription").Value;
         set => this.SavePreference("OrderDescription", value);
      }

      public Boolean SetDeliveryAddressInOrder
      {
         get => this.GetAsBoolean("SetDeliveryAddressInOrder");
         // The setter passes the bool itself to SavePreference, and the base class decides how it
         // is stored.
         set => this.SavePreference("SetDeliveryAddressInOrder", value);
      }

      public Boolean IsDeliveryAddressAsItem
      {
         get => this.GetAsBoolean("IsDeliveryAddressAsItem");
         set => this.SavePreference("IsDeliveryAddressAsItem", value);
      }

      public String DeliveryAddressItemDescription
      {
         get => this.GetSavePreference("DeliveryAddressItemDescription").Value;
         set => this.SavePreference("DeliveryAddressItemDescription", value);
      }

      public String DefaultMoneyPriceList
      {
         get => this.GetSavePreference("DefaultMoneyPriceList").Value;
         set => this.SavePreference("DefaultMoneyPriceList", value);
      }

      public LevelOrdering LevelsOrdering
      {
         get => this.GetAsEnum<LevelOrdering>("LevelsOrdering");
         set => this.SavePreference("LevelsOrdering", value);
      }

      /// <summary>
      /// The four stock count flags are read independently; no getter combines them or checks one
      /// against another.
      /// </summary>
      public Boolean UseRealStateStockStage
      {
         get => this.GetAsBoolean("UseRealStateStockStage");
         set => this.SavePreference("UseRealStateStockStage", value);
      }

      public Boolean UseCountPlusOrders
      {
         get => this.GetAsBoolean("UseCountPlusOrders");
         set => this.SavePreference("UseCountPlusOrders", value);
      }

      public Boolean UseCountMinusReservation
      {
         get => this.GetAsBoolean("UseCountMinusReservation");
         set => this.SavePreference("UseCountMinusReservation", value);
      }

      public Boolean UseNotNegativeCount
      {
         get => this.GetAsBoolean("UseNotNegativeCount");
         set => this.SavePreference("UseNotNegativeCount", value);
      }
      public Boolean UseDiscountAsAction
      {
         get => this.GetAsBoolean("UseDiscountAsAction");
         set => this.SavePreference("UseDiscountAsAction", value);
      }
      public Boolean UseTreeAsDepartment
      {
         get => this.GetAsBoolean("UseTreeAsDepartment");
         set => this.SavePreference("UseTreeAsDepartment", value);
      }

      public Boolean UseCatNumfromPLU
      {
         get => this.GetAsBoolean("UseCatNumfromPLU");
         set => this.SavePreference("UseCatNumfromPLU", value);
      }


      public String CustomerMoneyCategory
      {
         get => this.GetSavePreference("CustomerMoneyCategory").Value;
         set => this.SavePreference("CustomerMoneyCategory", value);
      }

      /// <summary>
      /// The two product type settings pass 1 as the second argument of GetAsInteger, while the
      /// stock amount and the description source below pass 0.
      /// </summary>
      public Int32 ProductTypeForMoneySet
      {
         get => this.GetAsInteger("ProductTypeForMoneySet", 1);
         set => this.SavePreference("ProductTypeForMoneySet", value);
      }

      public Int32 ProductTypeForMoneyProduct
      {
         get => this.GetAsInteger("ProductTypeForMoneyProduct", 1);
         set => this.SavePreference("ProductTypeForMoneyProduct", value);
      }
      public Int32 DefaultAmountInStore
      {
         get => this.GetAsInteger("DefaultAmountInStore", 0);
         set => this.SavePreference("DefaultAmountInStore", value);
      }

      public Int32 OrderDescriptionFrom
      {
         get => this.GetAsInteger("OrderDescriptionFrom", 0);
         set => this.SavePreference("OrderDescriptionFrom", value);
      }

      /// <summary>
      /// The flag and the ID below are separate preferences, and neither getter looks at the other.
      /// </summary>
      public Boolean ImportWithSelectedLanguague
      {
         get => this.GetAsBoolean("ImportWithSelectedLanguague");
         set => this.SavePreference("ImportWithSelectedLanguague", value);
      }

      /// <summary>
      /// Unlike the other numbers, this one is parsed with Convert.ToInt32: a null value gives 0,
      /// while empty or non-numeric text throws FormatException.
      /// </summary>
      public Int32 ImportWithSelectedLanguagueID
      {
         get => Convert.ToInt32(this.GetSavePreference("ImportWithSelectedLanguagueID").Value);
         set => this.SavePreference("ImportWithSelectedLanguagueID", value);
      }
   }
}
