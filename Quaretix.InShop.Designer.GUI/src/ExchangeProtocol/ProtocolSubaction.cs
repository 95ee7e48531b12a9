/*
 * Extends the base action's XML loading with five record counts read from attributes of the same
 * node; every count starts at -1 and keeps that meaning until load runs.
 */
using System.Xml;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.GUI.ExchangeProtocol
{
    /// <summary>
    /// Podakce s pocty zpracovanych zaznamu (uzel SUBACTION s atributy count, countForInsert,
    /// countForUpdate, successInserted, successUpdated); chybejici pocet je -1.
    /// </summary>
    public class ProtocolSubaction : ProtocolAction
    {
        public int Count = -1;
        public int CountForInsert = -1;
        public int CountForUpdate = -1;
        public int SuccessInserted = -1;
        public int SuccessUpdated = -1;

        internal override void load(XmlNode node, Quaretix.InShop.Designer.Languages.LanguageManager languageManager)
        {
            // The base fields are read first from the same node. Each count below is then always
            // overwritten, with -1 as the AsIntegerDef fallback, so a repeated load never keeps an
            // earlier value.
            base.load(node, languageManager);
            Count = Functions.AsIntegerDef(Functions.getNodeValue(node, "@count"), -1);
            CountForInsert = Functions.AsIntegerDef(Functions.getNodeValue(node, "@countForInsert"), -1);
            CountForUpdate = Functions.AsIntegerDef(Functions.getNodeValue(node, "@countForUpdate"), -1);
            SuccessInserted = Functions.AsIntegerDef(Functions.getNodeValue(node, "@successInserted"), -1);
            SuccessUpdated = Functions.AsIntegerDef(Functions.getNodeValue(node, "@successUpdated"), -1);
        }
    }
}
