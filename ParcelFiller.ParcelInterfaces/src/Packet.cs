/*
 * Packet is a Box carrying item data (name, weight, counts, links to the source packet and
 * placement settings) that can be written to and read from child elements of an XML node.
 * Construction either takes explicit sizes or loads them from XML, and both paths can end with
 * SortSizes, so stored dimensions need not match the order given. SaveToXml and LoadFromXml use
 * the same element names, so a saved packet reloads with equal name, sizes and KeepUpSide.
 */
using System;
using System.Xml;

namespace ParcelFiller.ParcelInterfaces
{
    /// <summary>
    /// Товар
    /// </summary>
    public class Packet : Box, IPacket
    {
        private string _name;

        private int _idItem = 0;

        public int IDItem { get=>_idItem; set=>_idItem=value; }

        /// <summary>
        /// Внутренний номер, назначается в Программе-Компаньоне
        /// </summary>
        public int Id { get; set; }


        /// <summary>
        /// Название товара
        /// </summary>
        public string Name { get => _name; set => _name = value; }
        /// <summary>
        /// Каталожный номер
        /// </summary>
        public string CatalogueNumber { get; set; }
        /// <summary>
        /// Краткое описание
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Масса
        /// </summary>
        public double Weight { get; private set; }
        /// <summary>
        /// Признак: хрупкий товар
        /// </summary>
        public bool Fragile { get; set; }
        /// <summary>
        /// Сколько товаров не упаковано еще (валиден только для исходных пакетов)
        /// </summary>
        public double Count { get; set; }
        /// <summary>
        /// Сколько насчитал алгоритм для рарзмещения как весь пакет
        /// </summary>
        public int PackedCount { get; set; }

        /// <summary>
        /// Исходный пакет (посл извечения из пакета)
        /// </summary>
        public IPacket OriginalPacket { get; set; }
        /// <summary>
        /// Настройки - для алгоритма размещения
        /// </summary>
        public IPacketMultiplicator Multiplicator { get; set; }

        /// <summary>
        /// Все товары из строки упаковки
        /// </summary>
        public bool IsAllPacking { get; set; }
        
        /// <summary>
        /// Кол-во товаров в строке упаковки
        /// </summary>
        public double CountInPacking { get; set; }

        public Packet(string name, float length, float width, float height, float weight, bool keepUpSide, bool sortedDimensions)
            : base(length, width, height, keepUpSide)
        {
            _name = name;
            Weight = weight;
            // The XML constructor does not set this, so a packet loaded from XML starts with
            // PackedCount 0.
            PackedCount = 1;
            // Sorting is ascending; with keepUpSide only length and width swap. Example: 30,10,20
            // without keepUpSide becomes 10,20,30; with it, 10,30 and height stays 20.
            if (sortedDimensions)
                SortSizes();
        }

        /// <summary>
        /// Same as the full constructor with sortedDimensions true.
        /// </summary>
        public Packet(string name, float length, float width, float height, float weight, bool keepUpSide)
            : this (name, length, width, height, weight, keepUpSide, true)
        {
        }

        /// <summary>
        /// Uses the protected parameterless Box constructor, so every size starts empty until
        /// LoadFromXml fills it.
        /// </summary>
        public Packet(XmlNode node)
        {
            LoadFromXml(node);
            // Runs after KeepUpSide has been loaded, so the sort respects it.
            SortSizes();
        }

        private static void AddNode(XmlNode parentNode, string name, float value)
        {
            // The "R" round-trip format keeps the full float value; both this and TryParse use the
            // current culture.
            AddNode(parentNode, name, value.ToString("R"));
        }

        private static void AddNode(XmlNode parentNode, string name, double value)
        {
            AddNode(parentNode, name, value.ToString("R"));
        }

        private static float GetNodeValue(XmlNode parentNode, string name, float defValue)
        {
            string str = GetNodeValue(parentNode, name);
            if (!string.IsNullOrEmpty(str))
            {
                // Unparseable text falls back to defValue rather than throwing.
                if (float.TryParse(str, out float value))
                    return value;
            }
            return defValue;
        }

        private static double GetNodeValue(XmlNode parentNode, string name, double defValue)
        {
            string str = GetNodeValue(parentNode, name);
            if (!string.IsNullOrEmpty(str))
            {
                if (double.TryParse(str, out double value))
                    return value;
            }
            return defValue;
        }

        private static bool GetNodeValue(XmlNode parentNode, string name, bool defValue)
        {
            string str = GetNodeValue(parentNode, name);
            if (!string.IsNullOrEmpty(str))
            {
                str = str.ToLower();
                // Any other non-empty text, such as "yes", gives false, not defValue.
                bool value = str == "1" || str == "true";
                return value;
            }
            // Missing or empty element gives defValue.
            return defValue;
        }

        private static string GetNodeValue(XmlNode parentNode, string name)
        {
            // name is an XPath relative to parentNode; only the first match is read.
            XmlNode node = parentNode.SelectSingleNode(name);
            if (node != null)
                return node.InnerText;
            return null;
        }

        private static void AddNode(XmlNode parentNode, string name, string value)
        {
            // parentNode must belong to a document, since OwnerDocument creates the element.
            XmlElement lengthNode = parentNode.OwnerDocument.CreateElement(name);
            parentNode.AppendChild(lengthNode);
            lengthNode.InnerText = value;
        }

        /// <summary>
        /// Сохранить объект в ХМЛ документ
        /// </summary>
        /// <param name="node">корневой тэг, с которого можно начать добавлять установки</param>
        public void SaveToXml(XmlNode node)
        {
            AddNode(node, "name", Name);
            AddNode(node, "length", Length);
            AddNode(node, "width", Width);
            AddNode(node, "height", Height);
            AddNode(node, "weight", Weight);
            // Omitted when false; loading defaults to false, so the value still round-trips.
            if (KeepUpSide)
                AddNode(node, "keepupside", "1");
        }

        public void LoadFromXml(XmlNode node)
        {
            Name = GetNodeValue(node, "name");
            Length = GetNodeValue(node, "length", 0f);
            Width = GetNodeValue(node, "width", 0f);
            Height = GetNodeValue(node, "height", 0f);
            // The 0f default picks the float overload, so weight is parsed as float and then
            // widened to double.
            Weight = GetNodeValue(node, "weight", 0f);
            // Assigned through the Box setter, which also passes the value down to any inner box.
            KeepUpSide = GetNodeValue(node, "keepupside", false);
        }
    }
}
