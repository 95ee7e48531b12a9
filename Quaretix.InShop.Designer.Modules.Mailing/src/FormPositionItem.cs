namespace Quaretix.InShop.Designer.Modules.Mailing
{
    /// <summary>
    /// Pairs a key with a value; ToString returns only the key, so a list or combo box shows the
    /// key while the value travels with the item.
    /// </summary>
    class FormPositionItem
    {
        private string key;
        private string value;       

        /// <summary>
        /// Clé
        /// </summary>
        public string Key
        {
            get { return key; }
        }

        /// <summary>
        /// Valeur
        /// </summary>
        public string Value
        {
            get { return value; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="key">Clé</param>
        /// <param name="value">Valeur</param>
        public FormPositionItem(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        #region Méthodes

        /// <summary>
        /// Redéfinition de la méthode ToString
        /// </summary>
        /// <returns>string représentant la classe</returns>
        public override string ToString()
        {
            // Returns null when the key was null, which a bound list shows as an empty entry.
            return key;
        }

        #endregion

    }
}
