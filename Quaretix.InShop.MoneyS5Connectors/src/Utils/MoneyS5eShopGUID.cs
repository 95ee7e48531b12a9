/*
 * Holds one shop row read by MoneyS5Access.GetEShopGUIDs, namely its GUID, code and name, and
 * offers a display string that combines the name and the code.
 */
namespace Quaretix.InShop.MoneyS5Connectors.Utils
{
    public class MoneyS5eShopGUID
    {
        private string _GUID;
        private string _Kod;
        private string _Nazev;

        public MoneyS5eShopGUID(string GUID, string Kod, string Nazev)
        {
            this._GUID = GUID;
            _Kod = Kod;
            _Nazev = Nazev;
        }
        public string GUID
        {
            get { return this._GUID; }
            set { this._GUID = value; }
        }
        public string Kod
        {
            get { return _Kod; }
            set { _Kod = value; }
        }

        public string Nazev
        {
            get { return _Nazev; }
            set { _Nazev = value; }
        }
        /// <summary>
        /// The setter ignores assigned values. For Nazev "Main" and Kod "E1" the getter returns
        /// "Main (E1)"; null parts become empty text in the concatenation.
        /// </summary>
        public string Name
        {
            set
            {                }
            get
            {
                return Nazev + " (" + Kod + ")";
            }
        }

    }
}
