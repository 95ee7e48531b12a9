/*
 * Holds the Heureka cart settings: a key, an enabled flag, a default payment and three binding
 * lists. The lists map shop delivery methods, shop payment methods and shop order states to
 * Heureka values. Shop-wide defaults are read through HeurekaCartReader, while per-language copies
 * are read and written on HeurekaInfrastructure with Load and UpdateInfrastructure, and the
 * binding lists travel as XML strings. AssignFromCart fills any list a language failed to load
 * with clones of the defaults. ValidateData reconciles the lists with the current delivery
 * methods, payment methods and Heureka order-state codes, and FindDeliveryBinding and
 * FindOrderBinding pick the binding that applies to an order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Quaretix.InShop.Designer.Modules.Heureka;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules.Heureka
{
    /// <summary>
    /// One instance holds either the defaults or one language's settings; after the language Load a
    /// binding list can be null, and AssignFromCart or ValidateData replaces that null with a list.
    /// </summary>
    public class HeurekaCartSettings
    {
        public HeurekaCartSettings()
        {
        }

        /// <summary>
        /// Clears this language's value of six cart tags through the tag's ResetLangValue.
        /// </summary>
        public static void ResetLangVersion(Language lang, HeurekaInfrastructure infrastructure)
        {
            infrastructure.DefaultHeurekaSetting.ResetLangValue("CartKey", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("CartEnabled", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("Cart_DefaultPayment", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("DeliveryBinding", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("PaymentBinding", lang.IDLanguage);
            infrastructure.DefaultHeurekaSetting.ResetLangValue("Cart_OrderStateBinding", lang.IDLanguage);
        }
        /// <summary>
        /// Runs in this order: delivery bindings, then payment bindings, then order-state bindings
        /// against the codebook's order_state codes; each list is created first if null.
        /// </summary>
        public void ValidateData(HeurekaCartCodeBook heurekaCartCodebook, PaymentMethodCollection payments, DeliveryMethodCollection deliveries)
        {
            ValidateDeliveryBinding(deliveries);
            ValidatePaymentBinding(payments);
            ValidOrderStateBindings(heurekaCartCodebook.order_state.codes);
        }
        /// <summary>
        /// Reads the shop-wide values with GetTagValue; the casts throw if a tag holds another
        /// type. A missing or unparsable binding string gives an empty list, so after this call
        /// none of the three lists is null.
        /// </summary>
        public void Load(HeurekaCartReader reader, int IDLanguage)
        {
            Key = (String)reader.DefaultHeurekaSetting.GetTagValue("CartKey");
            CartEnabled = (bool)reader.DefaultHeurekaSetting.GetTagValue("CartEnabled");
            DefaultPayment = (String)reader.DefaultHeurekaSetting.GetTagValue("Cart_DefaultPayment");

            string txt = (String)reader.DefaultHeurekaSetting.GetTagValue("Cart_DeliveryBinding");
            DeliveryBindings = DeSerializeObject(txt, typeof(List<DeliveryBinding>)) as List<DeliveryBinding>;
            if (DeliveryBindings == null)
                DeliveryBindings = new List<DeliveryBinding>();

            txt = (String)reader.DefaultHeurekaSetting.GetTagValue("Cart_PaymentBinding");
            PaymentBindings = DeSerializeObject(txt, typeof(List<PaymentBinding>)) as List<PaymentBinding>;
            if (PaymentBindings == null)
                PaymentBindings = new List<PaymentBinding>();

            txt = (String)reader.DefaultHeurekaSetting.GetTagValue("Cart_OrderStateBinding");
            OrderstateBindings = DeSerializeObject(txt, typeof(List<OrderStateBinding>)) as List<OrderStateBinding>;
            if (OrderstateBindings == null)
                OrderstateBindings = new List<OrderStateBinding>();
        }

        public bool CartEnabled { get; set; }

        public string DefaultPayment { get; set; }

        public bool UseCatalogueNumberAsId { get; set; }

        public String Key { get; set; }

        /// <summary>
        /// Settable only from this class or subclasses; callers change the contents, not the list
        /// reference.
        /// </summary>
        public List<DeliveryBinding> DeliveryBindings { get; protected set; }

        public List<PaymentBinding> PaymentBindings { get; protected set; }

        public List<OrderStateBinding> OrderstateBindings { get; protected set; }

        /// <summary>
        /// Only lists that are still null are filled, each with clones of the default's entries, so
        /// a language without stored XML starts from the defaults without sharing objects with
        /// them; lists already present, even empty ones, are kept.
        /// </summary>
        public void AssignFromCart(HeurekaCartSettings defaultCart)
        {
            if (PaymentBindings == null)
            {
                PaymentBindings = new List<PaymentBinding>();
                foreach (var b in defaultCart.PaymentBindings)
                {
                    PaymentBindings.Add(b.Clone());
                }
            }
            if (DeliveryBindings == null)
            {
                DeliveryBindings = new List<DeliveryBinding>();
                foreach (var b in defaultCart.DeliveryBindings)
                {
                    DeliveryBindings.Add(b.Clone());
                }
            }
            if (OrderstateBindings == null)
            {
                OrderstateBindings = new List<OrderStateBinding>();
                foreach (var b in defaultCart.OrderstateBindings)
                {
                    OrderstateBindings.Add(b.Clone());
                }
            }
        }

        /// <summary>
        /// Adds a disabled binding, with OrderState and DeliveryHeurekaType left at 0, for every
        /// Heureka code that has none; existing bindings, including those for codes no longer
        /// offered, are kept.
        /// </summary>
        private void ValidOrderStateBindings(Code[] heurekaOrderStates)
        {
            if (OrderstateBindings == null)
                OrderstateBindings = new List<OrderStateBinding>();

            foreach (var item in heurekaOrderStates)
            {
                var oBind = OrderstateBindings.Find((o) => { return o.HeurekaState == item.code; } );
                if (oBind == null)
                {
                    oBind = new OrderStateBinding();
                    oBind.HeurekaState = item.code;
                    oBind.Enabled = false;
                    OrderstateBindings.Add(oBind);
                }
            }
        }
        /// <summary>
        /// Reads one language's values with GetTagLangValue; here a missing or unparsable binding
        /// string leaves that list null.
        /// </summary>
        public virtual void Load(HeurekaInfrastructure infrastructure, int IDLanguage)
        {
            Key = (String)infrastructure.DefaultHeurekaSetting.GetTagLangValue("CartKey", IDLanguage);
            CartEnabled = (bool)infrastructure.DefaultHeurekaSetting.GetTagLangValue("CartEnabled", IDLanguage);
            DefaultPayment = (String)infrastructure.DefaultHeurekaSetting.GetTagLangValue("Cart_DefaultPayment", IDLanguage);

            string txt = (String)infrastructure.DefaultHeurekaSetting.GetTagLangValue("DeliveryBinding", IDLanguage);
            DeliveryBindings = DeSerializeObject(txt, typeof(List<DeliveryBinding>)) as List<DeliveryBinding>;

            txt = (String)infrastructure.DefaultHeurekaSetting.GetTagLangValue("PaymentBinding", IDLanguage);
            PaymentBindings = DeSerializeObject(txt, typeof(List<PaymentBinding>)) as List<PaymentBinding>;

            txt = (String)infrastructure.DefaultHeurekaSetting.GetTagLangValue("Cart_OrderStateBinding", IDLanguage);
            OrderstateBindings = DeSerializeObject(txt, typeof(List<OrderStateBinding>)) as List<OrderStateBinding>;
        }
        /// <summary>
        /// Entries are collected first and removed afterwards, since removing from a List&lt;T&gt;
        /// while a foreach enumerates it throws InvalidOperationException; a binding stays only if
        /// FindByUniqueID finds its UniqueID.
        /// </summary>
        private void DeleteInvalidDeliveryBindings(DeliveryMethodCollection coll)
        {
            List<DeliveryBinding> tobeDeleted = new List<DeliveryBinding>();
            foreach (DeliveryBinding b in DeliveryBindings)
            {
                if (coll.FindByUniqueID(b.UniqueID) == null)
                {
                    tobeDeleted.Add(b);
                }
            }
            foreach (DeliveryBinding del in tobeDeleted)
            {
                DeliveryBindings.Remove(del);
            }
        }

        private void DeleteInvalidPaymentBindings(PaymentMethodCollection coll)
        {
            List<PaymentBinding> tobeDeleted = new List<PaymentBinding>();
            foreach (PaymentBinding b in PaymentBindings)
            {
                if (coll.FindByUniqueID(b.UniqueID) == null)
                {
                    tobeDeleted.Add(b);
                }
            }
            foreach (PaymentBinding del in tobeDeleted)
            {
                PaymentBindings.Remove(del);
            }
        }
        /// <summary>
        /// Removal runs before the add loop, so the scan sees only surviving bindings. Example:
        /// bindings A and B with methods B and C leaves B unchanged and adds C with Enabled false,
        /// a null HeurekaType, and DepotID and DepotType set to 0.
        /// </summary>
        private void ValidateDeliveryBinding(DeliveryMethodCollection coll)
        {
            if (DeliveryBindings == null)
                DeliveryBindings = new List<DeliveryBinding>();
            
            if (DeliveryBindings != null)
            {
                DeleteInvalidDeliveryBindings(coll);
                // Each method is checked by a linear scan of the bindings.
                for (int i = 0; i < coll.Count; ++i)
                {
                    bool add = true;
                    foreach (DeliveryBinding b in DeliveryBindings)
                    {
                        if (b.UniqueID == coll[i].UniqueID)
                        {
                            add = false;
                            break;
                        }
                    }
                    if (add)
                    {
                        DeliveryBinding bind = new DeliveryBinding { UniqueID = coll[i].UniqueID };
                        DeliveryBindings.Add(bind);
                    }
                }
            }
        }
        /// <summary>
        /// Same remove-then-add pass as for deliveries: bindings for methods missing from coll are
        /// dropped, and every method in coll without a binding gets a disabled one with a null
        /// HeurekaType.
        /// </summary>
        private void ValidatePaymentBinding(PaymentMethodCollection coll)
        {
            if (PaymentBindings == null)
                PaymentBindings = new List<PaymentBinding>();

            if (PaymentBindings != null)
            {
                DeleteInvalidPaymentBindings(coll);

                for (int i = 0; i < coll.Count; ++i)
                {
                    bool add = true;
                    foreach (PaymentBinding b in PaymentBindings)
                    {
                        if (b.UniqueID == coll[i].UniqueID)
                        {
                            add = false;
                            break;
                        }
                    }
                    if (add)
                    {
                        PaymentBinding bind = new PaymentBinding { UniqueID = coll[i].UniqueID };
                        PaymentBindings.Add(bind);
                    }
                }
            }
        }

        /// <summary>
        /// Writes this instance under the given language, using the tag names that the
        /// infrastructure Load reads; a null list is stored as null.
        /// </summary>
        public virtual void UpdateInfrastructure(HeurekaInfrastructure infrastructure, Language lang)
        {
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("CartKey", lang.IDLanguage, Key);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("CartEnabled", lang.IDLanguage, CartEnabled);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("Cart_DefaultPayment", lang.IDLanguage, DefaultPayment);

            String ser = SerializeObject(DeliveryBindings);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("DeliveryBinding", lang.IDLanguage, ser);

            ser = SerializeObject(PaymentBindings);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("PaymentBinding", lang.IDLanguage, ser);

            ser = SerializeObject(OrderstateBindings);
            infrastructure.DefaultHeurekaSetting.SetTagLangValue("Cart_OrderStateBinding", lang.IDLanguage, ser);
        }

        /// <summary>
        /// Returns null for null input; otherwise it returns the XmlSerializer output for the
        /// object's runtime type.
        /// </summary>
        protected String SerializeObject(Object sObject)
        {
            if (sObject == null)
                return null;

            String Serialize;
            System.Xml.Serialization.XmlSerializer ser;
            ser = new System.Xml.Serialization.XmlSerializer(sObject.GetType());
            using (MemoryStream memStream = new MemoryStream())
            {
                using (System.Xml.XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memStream, Encoding.UTF8))
                {
                    ser.Serialize(xmlWriter, sObject);
                }
                // GetBuffer returns the whole underlying array, which can extend past the written
                // bytes with zeros, and the UTF-8 writer may put a byte-order mark first. The two
                // Substring calls therefore keep only the text from the first '<' (char 60)
                // through the last '>' (char 62).
                byte[] xmlData = memStream.GetBuffer();
                Serialize = Encoding.UTF8.GetString(xmlData);
                Serialize = Serialize.Substring(Serialize.IndexOf(Convert.ToChar(60)));
                Serialize = Serialize.Substring(0, Serialize.LastIndexOf(Convert.ToChar(62)) + 1);
            }
            return Serialize;
        }

        /// <summary>
        /// Returns null for null or empty text and for any input that throws while parsing, because
        /// every exception is caught; callers detect a failed read through the null result of their
        /// 'as' cast.
        /// </summary>
        protected Object DeSerializeObject(String xml, Type objType)
        {
            XmlSerializer ser;
            Object DeSerialize = null;
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    ser = new XmlSerializer(objType);
                    using (StringReader sReader = new StringReader(xml))
                    {
                        using (System.Xml.XmlTextReader xmlReader = new System.Xml.XmlTextReader(sReader))
                        {
                            // A document with a DTD throws here, and the catch turns that into a
                            // null result.
                            xmlReader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                            DeSerialize = ser.Deserialize(xmlReader);
                        }
                    }
                }
            }
            catch (Exception) { }
            return DeSerialize;
        }

        /// <summary>
        /// Filters bindings by shop order state. No match gives null, a single match is returned
        /// whatever the delivery, and several matches are narrowed by the order's delivery binding.
        /// </summary>
        public OrderStateBinding FindOrderBinding(int orderState, DeliveryBinding delBinding)
        {
            List<OrderStateBinding> os = new List<OrderStateBinding>();
            foreach (OrderStateBinding b in OrderstateBindings)
            {
                if (b.OrderState == orderState)
                {
                    os.Add(b);
                }
            }

            switch (os.Count)
            {
                case 0:
                    return null;
                case 1:
                    return os[0];
                default:
                    //hledani podle delivery
                    return GetValidForDelivery(os, delBinding);
            }
        }

        /// <summary>
        /// Receives at least two candidates, and a null delivery gives the first. An exact
        /// DeliveryHeurekaType match wins at once; otherwise the last candidate with type 0 (ALL)
        /// is used, or failing that the first. Example: with a HEUREKADEPOT delivery, types [0, 2]
        /// return the second candidate and types [1, 3] return the first.
        /// </summary>
        private OrderStateBinding GetValidForDelivery(List<OrderStateBinding> states, DeliveryBinding delBinding)
        {
            if (delBinding == null)
                return states[0];

            int iDel = (int)delBinding.GetDeliveryType();
            OrderStateBinding res = null;
            foreach (OrderStateBinding b in states)
            {
                if (b.DeliveryHeurekaType == 0)
                    res = b;
                else
                    if (b.DeliveryHeurekaType == iDel)
                    return b;
            }

            if (res == null)
                return states[0];
            return res;
        }

        /// <summary>
        /// Returns the first binding whose UniqueID equals delBinding under String.CompareTo, which
        /// is a culture-sensitive comparison; returns null if none matches.
        /// </summary>
        public DeliveryBinding FindDeliveryBinding(String delBinding)
        {
            foreach (DeliveryBinding b in DeliveryBindings)
            {
                if (b.UniqueID.CompareTo(delBinding) == 0)
                {
                    return b;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Maps a shop delivery method, by UniqueID, to a Heureka delivery type and a depot. It is
    /// stored through XmlSerializer, which needs the public parameterless constructor and the
    /// public settable properties.
    /// </summary>
    public class DeliveryBinding
    {
        public String UniqueID { get; set; }
        public Boolean Enabled { get; set; }
        public String HeurekaType { get; set; }
        public int DepotID { get; set; }
        public int DepotType { get; set; }

        /// <summary>
        /// Copies every property; all are strings, bools or ints, so the copy shares nothing
        /// mutable with the source.
        /// </summary>
        public DeliveryBinding Clone()
        {
            DeliveryBinding d = new DeliveryBinding();
            d.UniqueID = this.UniqueID;
            d.Enabled = this.Enabled;
            d.HeurekaType = this.HeurekaType;
            d.DepotID = this.DepotID;
            d.DepotType = this.DepotType;
            return d;
        }

        /// <summary>
        /// HeurekaType "1" gives HEUREKADEPOT when DepotType is the HEUREKA depot type and DEPOT
        /// otherwise. Any other value, null included, gives DELIVERYSERVICE. GetValidForDelivery
        /// compares the result as an int with DeliveryHeurekaType.
        /// </summary>
        public EnumDeliveryType GetDeliveryType()
        {
            switch (HeurekaType)
            { 
                case "1":
                    {
                        if (DepotType == (int)EnumDepotType.HEUREKA)
                            return EnumDeliveryType.HEUREKADEPOT;
                        return EnumDeliveryType.DEPOT;
                    }
                default:
                    return EnumDeliveryType.DELIVERYSERVICE;
            }
        }
        /// <summary>
        /// True exactly when GetDeliveryType returns DEPOT or HEUREKADEPOT.
        /// </summary>
        public bool IsPersonalHeurekaType
        {
            get
            {
                return getIsPersonalHeurekaType();
            }
        }

        private bool getIsPersonalHeurekaType()
        {
            return HeurekaType == "1";
        }
    }
    public class PaymentBinding
    {
        public String UniqueID { get; set; }
        public Boolean Enabled { get; set; }
        public String HeurekaType { get; set; }
        public PaymentBinding Clone()
        {
            PaymentBinding d = new PaymentBinding();
            d.UniqueID = this.UniqueID;
            d.Enabled = this.Enabled;
            d.HeurekaType = this.HeurekaType;
            return d;
        }
    }
    /// <summary>
    /// Maps a shop order state to a Heureka state code, optionally restricted to one delivery type,
    /// where 0 matches any delivery.
    /// </summary>
    public class OrderStateBinding
    {
        public int OrderState { get; set; }
        public Boolean Enabled { get; set; }
        public int DeliveryHeurekaType { get; set; }
        public String HeurekaState { get; set; }
        public OrderStateBinding Clone()
        {
            OrderStateBinding d = new OrderStateBinding();
            d.HeurekaState = this.HeurekaState;
            d.Enabled = this.Enabled;
            d.OrderState = this.OrderState;
            d.DeliveryHeurekaType = this.DeliveryHeurekaType;
            return d;
        }

    }

    /// <summary>
    /// Exposes the shop-wide Heureka tag to HeurekaCartSettings.Load.
    /// </summary>
    public class HeurekaCartReader
    {
        public Tag DefaultHeurekaSetting { get; set; }

        public TagGroups DefaultHeurekaGroupSetting { get; set; }

        public Quaretix.InShop.LayoutModule.UserText ProfileEnabled { get; set; }


        /// <summary>
        /// Finds the "Heureka" tag group and its "Heureka" tag, then loads a default cart from it,
        /// passing language 0.
        /// </summary>
        public static HeurekaCartSettings LoadHeurekaInfrastructure(Quaretix.InShop.LayoutModule.LayoutModule layoutManager)
        {

            HeurekaCartReader reader = new HeurekaCartReader();

            reader.DefaultHeurekaGroupSetting = layoutManager.GetTagGroups("Heureka");
            reader.DefaultHeurekaSetting = reader.DefaultHeurekaGroupSetting.Tags.
                FindTag("Heureka");

            HeurekaCartSettings defaultCart = new HeurekaCartSettings();

            defaultCart.Load(reader, 0);

            return defaultCart;
        }
    }
}
