/*
 * Carries one shop's ID, code and name as text, as read by MoneySxAccess.GetEShopGUIDs, and builds
 * a combined display name from them.
 */
namespace Quaretix.InShop.MoneySxConnectors.Utils
{
    public class MoneySxeShopGUID
    {
        private string _GUID;
        private string _Kod;
        private string _Nazev;

        public MoneySxeShopGUID(string GUID, string Kod, string Nazev)
        {
            this._GUID = GUID;
            this._Kod = Kod;
            this._Nazev = Nazev;
        }

        public string GUID
        {
            get
            {
                return this._GUID;
            }
            set
            {
                this._GUID = value;
            }
        }

        public string Kod
        {
            get
            {
                return _Kod;
            }
            set
            {
                _Kod = value;
            }
        }

        public string Nazev
        {
            get
            {
                return _Nazev;
            }
            set
            {
                _Nazev = value;
            }
        }
        /// <summary>
        /// Computed on every read: Nazev "Shop" with Kod "A1" gives "Shop (A1)", and null parts
        /// become empty text. The setter is empty, so assignments are ignored.
        /// </summary>
        public string Name
        {
            get
            {
                return (Nazev + " (" + Kod + ")");
            }
            set { }
        }
    }
}
