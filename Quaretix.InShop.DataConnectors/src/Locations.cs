using System;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace Quaretix.InShop.DataConnectors
{
    /// <summary>
    /// Paths to data, style sheets, etc used by connectors.
    /// </summary>
    public class Locations
    {
        #region Members

        private string _stylesheetLocation;
        private string _templateLocation;
        private string _requestLocation;
        private string _sourceDataLocation;
        private string _sourceFileLocation;
        private string _sourceDataLocationCopy;
        private string _targetDataLocation;
        private string _targetFileLocation;
        private string _sourceFileLocationImgCategory;
        private string _sourceFileLocationImgProduct;

        private string _sourceFileLocationFromDB;

        private string _sourceFileCustomerData;
        private string _sourceFileOrderData;
        private string _sourceFileProductData;

        private string _esConnectorTemplatePath;

        private string _catalogueSchemaFileName;
        private string _ordersSchemaFileName;
        private string _customerSchemaFileName;

        private string _dllFileLocation;

        private string _dataLocation;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the stylesheet location.
        /// </summary>
        /// <value>The stylesheet location.</value>
        [XmlElement]
        public string StylesheetLocation
        {
            get { return _stylesheetLocation; }
            set { _stylesheetLocation = value; }
        }

        /// <summary>
        /// Gets or sets the request location.
        /// </summary>
        /// <value>The request location.</value>
        [XmlElement]
        public string RequestLocation
        {
            get { return _requestLocation; }
            set { _requestLocation = value; }
        }

        /// <summary>
        /// Gets or sets the template location.
        /// </summary>
        /// <value>The template location.</value>
        [XmlElement]
        public string TemplateLocation
        {
            get { return _templateLocation; }
            set { _templateLocation = value; }
        }

        /// <summary>
        /// Gets or sets the source data location.
        /// </summary>
        /// <value>The source data location.</value>
        [XmlElement]
        public string SourceDataLocation
        {
            get { return _sourceDataLocation; }
            set { _sourceDataLocation = value; }
        }

        /// <summary>
        /// Gets or sets the source menedzer file location.
        /// </summary>
        /// <value>The source menedzer file location.</value>
        [XmlElement]
        public string SourceFileLocation
        {
            get { return _sourceFileLocation; }
            set { _sourceFileLocation = value; }
        }

        /// <summary>
        /// Gets or sets the source data copy file location.
        /// </summary>
        /// <value>The source data copy file location.</value>
        [XmlElement]
        public string SourceDataLocationCopy
        {
            get { return _sourceDataLocationCopy; }
            set { _sourceDataLocationCopy = value; }
        }

        /// <summary>
        /// Gets or sets the target data location.
        /// </summary>
        /// <value>The target data location.</value>
        [XmlElement]
        public string TargetDataLocation
        {
            get { return _targetDataLocation; }
            set { _targetDataLocation = value; }
        }

        /// <summary>
        /// Gets or sets the target menedzer file location.
        /// </summary>
        /// <value>The target menedzer file location.</value>
        [XmlElement]
        public string TargetFileLocation
        {
            get { return _targetFileLocation; }
            set { _targetFileLocation = value; }
        }

        /// <summary>
        /// Gets or sets the target menedzer file location images of the categories.
        /// </summary>
        /// <value>The source menedzer file location.</value>
        [XmlElement]
        public string SourceFileLocationImgCategory
        {
            get { return _sourceFileLocationImgCategory; }
            set { _sourceFileLocationImgCategory = value; }
        }

        /// <summary>
        /// Gets or sets the target menedzer file location images of the products.
        /// </summary>
        /// <value>The source menedzer file location.</value>
        [XmlElement]
        public string SourceFileLocationImgProduct
        {
            get { return _sourceFileLocationImgProduct; }
            set { _sourceFileLocationImgProduct = value; }
        }

        /// <summary>
        /// zdrojovy adresář pro export produktu nebo kategorie, který čte rovnou z databáze
        /// </summary>
        [XmlElement]
        public string SourceFileLocationFromDB
        {
            get { return _sourceFileLocationFromDB; }
            set { _sourceFileLocationFromDB = value; }
        }

        /// <summary>
        /// Informace o stažení customer file.
        /// </summary>
        [XmlElement]
        public string SourceFileCustomerData
        {
            get { return _sourceFileCustomerData; }
            set { _sourceFileCustomerData = value; }
        }

        /// <summary>
        /// Informace o stažení orders file.
        /// </summary>
        [XmlElement]
        public string SourceFileOrderData
        {
            get { return _sourceFileOrderData; }
            set { _sourceFileOrderData = value; }
        }

        /// <summary>
        /// Информация о скачивания экспорт файла (Product) в котором указана путь, куда сохранять информацию об экспорте.  
        /// </summary>
        [XmlElement]
        public string SourceFileProductData
        {
            get { return _sourceFileProductData; }
            set { _sourceFileProductData = value; }
        }

        /// <summary>
        /// Информация о пути шаблона конфигурационного файла для ES коннекторов.  
        /// </summary>
        [XmlElement]
        public string ESConnectorTemplatePath
        {
            get { return _esConnectorTemplatePath; }
            set { _esConnectorTemplatePath = value; }
        }
        
        /// <summary>
        /// Путь к схеме справочников 
        /// </summary>
        [XmlElement]
        public string CatalogueSchemaFileName
        {
            get { return _catalogueSchemaFileName; }
            set { _catalogueSchemaFileName = value; }
        }

        /// <summary>
        /// Путь к схеме документа заказа 
        /// </summary>
        [XmlElement]
        public string OrdersSchemaFileName
        {
            get { return _ordersSchemaFileName; }
            set { _ordersSchemaFileName = value; }
        }

        /// <summary>
        /// Путь к схеме документа клиентов
        /// </summary>
        [XmlElement]
        public string CustomerSchemaFileName
        {
            get { return _customerSchemaFileName; }
            set { _customerSchemaFileName = value; }
        }

        /// <summary>
        /// Путь к dll-файлу со встроенными XSL-функциями
        /// </summary>
        [XmlElement]
        public string DllFileLocation
        {
            get { return _dllFileLocation; }
            set { _dllFileLocation = value; }
        }

        /// <summary>
        /// Путь к данным
        /// </summary>
        [XmlElement]
        public string DataLocation
        {
            get { return _dataLocation; }
            set { _dataLocation = value; }
        }
        #endregion

        /// <summary>
        /// For each string property that contains \Import\ (or \Export\ when import is false),
        /// inserts the warehouse subfolder after that segment. Example: C:\Data\Import\in.xml with
        /// subfolder W1 gives C:\Data\Import\W1\in.xml.
        /// </summary>
        public void UpdateByWarehouse(bool import, string WarehouseSubdir)
        {
            if (!string.IsNullOrEmpty(WarehouseSubdir))
            {
                string slash = "\\Import\\";
                if (!import) slash = "\\Export\\";
                // Uses reflection over every public property, so any string property added later
                // is changed too.
                PropertyInfo[] pis = this.GetType().GetProperties();
                foreach (var pi in pis)
                {
                    try
                    {
                        // Non-string properties throw on this cast, and the empty catch skips
                        // them.
                        string val = (string)pi.GetValue(this, null);
                        if (!string.IsNullOrEmpty(val))
                        {
                            int i = val.IndexOf(slash);
                            if (i != -1)
                            {
                                string newVal = val.Substring(0, i);
                                newVal += slash;
                                newVal = newVal + WarehouseSubdir + "\\";
                                newVal += val.Substring(i + slash.Length);
                                // The property is changed before the attribute check, so it keeps
                                // the new value even if the check below throws.
                                pi.SetValue(this, newVal, null);

                                // Reads the attributes of the old path; when it does not exist
                                // this throws, and no folder is created for it.
                                FileAttributes fa = File.GetAttributes(val);
                                if ((fa & FileAttributes.Directory) == FileAttributes.Directory)
                                {
                                    // Creates the new subfolder only when the old path is an
                                    // existing folder.
                                    Directory.CreateDirectory(newVal);
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
            }
        }
    }
}
