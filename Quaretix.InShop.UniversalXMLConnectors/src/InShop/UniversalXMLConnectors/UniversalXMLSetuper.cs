/*
 * Adapts the base setup to the universal XML connector. It reads the connector's preference
 * wrapper from the configuration, then copies binding settings from lists the caller supplies into
 * the matching bindings held by the import and export channels. A binding is matched by name, and
 * a query parameter's binding also by the parameter's value, before ApplySettings copies the
 * parent's settings into it. Entity lookups that throw are ignored, so a missing entity leaves the
 * configuration as it was. Binding lists move as XML text through the two static helpers, under
 * the root element UniversalBindings.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.UniversalXMLConnectors
{
    public class UniversalXMLSetuper : BaseSetuper
    {
        #region Constructors

        /// <summary>
        /// Both serialization and deserialization use this root element name, so text written by
        /// BindingsToString reads back through GetBindingsFromString.
        /// </summary>
        private const string _XMLRootBindingName = "UniversalBindings";

        private UniversalXMLPreferenceWraper _preferenceWraper = null;

        /// <summary>
        /// The preference wrapper is fetched once here from the base configuration and kept for the
        /// lifetime of the setup object.
        /// </summary>
        public UniversalXMLSetuper(string configurationPath)
            : base(configurationPath)
        {
            _preferenceWraper = (UniversalXMLPreferenceWraper)Configuration.GetPreferenceWraper<UniversalXMLPreferenceWraper>();
        }

        #endregion Constructors

        public UniversalXMLPreferenceWraper PreferenceWraper
        {
            get
            { 
                return _preferenceWraper;
            }
        }

        #region Overrided methods

        public override ValidResult Valid()
        {
            ValidResult lResult = base.Valid();
            return lResult;
        }

        /// <summary>
        /// Calls base.Valid directly rather than this class's Valid, and treats the connection as
        /// usable when that result has a Count of zero.
        /// </summary>
        public override bool IsConnected()
        {
            ValidResult lResult = base.Valid();
            return lResult.Count == 0;
        }

        /// <summary>
        /// Nothing extra is prepared before saving.
        /// </summary>
        protected override void PrepareToSave()
        {
        }

        /// <summary>
        /// For every import binding, finds a parent binding with the same name (no value filter)
        /// and copies its settings into it. Import bindings that have no parent keep their current
        /// settings.
        /// </summary>
        public void SetParentBindings(List<UniversalBinding> lParentBindings)
        {
            foreach (UniversalBinding lImportBinding in Configuration.Channels.Import.UniversalBindings)
            {
                UniversalBinding lParentBinding = UniversalBinding.GetUniversalBinding(lParentBindings, lImportBinding.Name, null);
                if (lParentBinding != null)
                {
                    lImportBinding.ApplySettings(lParentBinding);
                }
            }
            // The export channel then receives the same list instance as import, so later edits to
            // either channel's bindings show in both.
            Configuration.Channels.Export.UniversalBindings = Configuration.Channels.Import.UniversalBindings;
        }

        /// <summary>
        /// Applies settings only to the codebook parameters of the ImportCodebooks entity whose
        /// type equals MapType. For example, with MapType Currency only a parameter whose guiID is
        /// "CodebookCurrency" is updated.
        /// </summary>
        public void SetCodebookBindings(eTabMappingType MapType, List<UniversalBinding> Bindings)
        {
            ExchangeEntity lImportCodeBooksEntity = null;
            try
            {
                // A lookup that throws is treated like a missing entity, and the method then
                // changes nothing.
                lImportCodeBooksEntity = Configuration.Channels.Import.GetExchangeEntity("ImportCodebooks");
            }
            catch
            { 
            }

            if (lImportCodeBooksEntity != null)
            {
                if (lImportCodeBooksEntity.Exchange != null)
                {
                    foreach (QueryParameter lqparam in lImportCodeBooksEntity.Exchange.Parameters)
                    {
                        // Only parameters that are enabled and configured through the GUI take
                        // part.
                        if (lqparam.IsEnable)
                        {
                            if (lqparam.guiConfigure)
                            {
                                if (lqparam.guiID.StartsWith("Codebook"))
                                {
                                    // Strips the eight-character "Codebook" prefix, so
                                    // "CodebookPayment" becomes "Payment" and maps to
                                    // eTabMappingType.Payment. An unrecognized remainder yields
                                    // Unknown, which the next test rejects.
                                    eTabMappingType CodeBookType = UniversalXMLTabMapping.StringToTabMappingType(lqparam.guiID.Substring(8));
                                    if ((MapType == CodeBookType) && (CodeBookType != eTabMappingType.Unknown))
                                    {
                                        foreach (UniversalBinding lCodebooksBinding in lqparam.UniversalBindings)
                                        {
                                            // A parent must match both the binding name and the
                                            // parameter's current value.
                                            UniversalBinding lParentBinding = UniversalBinding.GetUniversalBinding(Bindings, lCodebooksBinding.Name, lqparam.Value);
                                            if (lParentBinding != null)
                                            {
                                                lCodebooksBinding.ApplySettings(lParentBinding);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The entity is looked up by the enum member's name, so ImportOrder looks up
        /// "ImportOrder". If the lookup throws, a null entity is passed on and no binding changes.
        /// </summary>
        public void SetImportBindings(eImportExportObjectNames IEType, List<UniversalBinding> Bindings)
        {
            ExchangeEntity lImportEntity = null;
            try
            {
                lImportEntity = Configuration.Channels.Import.GetExchangeEntity(IEType.ToString());               
            }
            catch {}
            
            SetEntitytBindings(lImportEntity, Bindings);
        }

        /// <summary>
        /// Works like SetImportBindings but searches the export channel.
        /// </summary>
        public void SetExportBindings(eImportExportObjectNames IEType, List<UniversalBinding> Bindings)
        {
            ExchangeEntity lExportEntity = null;
            try
            {
                lExportEntity = Configuration.Channels.Export.GetExchangeEntity(IEType.ToString());              
            }
            catch { }
            
            SetEntitytBindings(lExportEntity, Bindings);
        }

        /// <summary>
        /// Copies settings into the bindings of every enabled, GUI-configured parameter of the
        /// entity, matching parents by binding name and parameter value. A null entity or a null
        /// exchange is ignored.
        /// </summary>
        private void SetEntitytBindings(ExchangeEntity ExEntity, List<UniversalBinding> Bindings)
        {
            if (ExEntity != null)
            {
                if (ExEntity.Exchange != null)
                {
                    foreach (QueryParameter lqparam in ExEntity.Exchange.Parameters)
                    {
                        if (lqparam.IsEnable)
                        {
                            if (lqparam.guiConfigure)
                            {
                                eTabMappingType TabMapType = UniversalXMLTabMapping.StringToTabMappingType(lqparam.guiID);
                                foreach (UniversalBinding lUniversalBinding in lqparam.UniversalBindings)
                                {
                                    UniversalBinding lParentBinding = UniversalBinding.GetUniversalBinding(Bindings, lUniversalBinding.Name, lqparam.Value);
                                    if (lParentBinding != null)
                                    {
                                        lUniversalBinding.ApplySettings(lParentBinding);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for null or empty text but an empty list when the text cannot be
        /// deserialized, so callers can tell missing input from unreadable input.
        /// </summary>
        public static List<UniversalBinding> GetBindingsFromString(string s)
        {
            if (String.IsNullOrEmpty(s)) return null;
            List<UniversalBinding> lBindings;

            UniversalBinding[] lBindingsArray = null;
            try
            {
                lBindingsArray = (UniversalBinding[])XmlSerializerCache.XMLDeserialize(s, typeof(UniversalBinding[]), _XMLRootBindingName);
            }
            catch (Exception) { }
            if (lBindingsArray != null)
            {
                lBindings = new List<UniversalBinding>(lBindingsArray);
            }
            else
            {
                lBindings = new List<UniversalBinding>();
            }
            return lBindings;
        }

        /// <summary>
        /// Returns an empty string for a null list or when serialization throws; otherwise it
        /// returns XML whose root element is UniversalBindings.
        /// </summary>
        public static string BindingsToString(List<UniversalBinding> lBindings)
        {
            string res = string.Empty;

            if (lBindings != null)
            {
                try
                {
                    res = XmlSerializerCache.XMLSerialize<UniversalBinding[]>(lBindings.ToArray(), _XMLRootBindingName);
                }
                catch (Exception) { }
            }
            return res;
        }

        #endregion
    }
}
