namespace Quaretix.InShop.Modules.Aukro
{
  //****i* Aukro/IAuctionEditedItem
  // DESCRIPTION
  //   An item edited in the auction editor: its parameters by the portal's attribute id and the
  //   prefilling from the provider's predefined settings.
  public interface IAuctionEditedItem
  {
    string GetPropertyValue(int IDProviderAttribute);
    void SetPropertyValue(int IDProviderAttribute, string value);
    void PrefillValuesFromProvider(AuctionProvider provider);
  }
  //*******
}
