/*
 * Maps business object types to the objects that delete their files on the server.
 * ServerFileRemover is a lazily created singleton that records the application's physical path and
 * the connection string of the first BusinessCore passed to it, and it hands itself to each
 * remover it creates. GetFileRemover caches one remover per supported type in static fields.
 * ProductFileRemover deletes a product's thumbnail and picture files under the catalogue folders,
 * skips names the product reports as ambiguous, and then lets its base class handle the rest.
 */
using System;
using Quaretix.InShop.BusinessLayer.FileRemoving;
using Quaretix.InShop.BusinessLayer;
using System.IO;
using Quaretix.InShop.Modules;
using System.Web;

namespace Quaretix.InShop.ShopManager
{
    internal class ServerFileRemover : IGetFileRemover
    {
        /// <summary>
        /// Starts as the app domain path and is overwritten with the request's physical path when
        /// the singleton is created inside a request. The field is static, so a value set through
        /// AppPath is shared by all users of the class.
        /// </summary>
        private static String _AppPath = HttpRuntime.AppDomainAppPath;
        private static ProductFileRemover _productFileRemover;
        private static LevelFileRemover _levelFileRemover;
        private static ISObjectBaseFileRemover _isFileRemover;
        private static URLReferenceFileRemover _urlFileRemover;

        private static ServerFileRemover _Instance;
        private string _DBConnectionString;

        public string DBConnectionString
        {
            get { return _DBConnectionString; }
        }

        public string AppPath
        {
            get { return _AppPath; }
            set { _AppPath = value; }
        }

        public static ServerFileRemover GetInstance(BusinessCore core)
        {
            // Only the first call creates the instance. Later calls return it and ignore their
            // core argument, so DBConnectionString always comes from the first core.
            if (_Instance == null)
                _Instance = new ServerFileRemover(core);

            return _Instance;
        }

        private ServerFileRemover(BusinessCore core)
        {   
            if( HttpContext.Current != null )
                _AppPath = HttpContext.Current.Request.PhysicalApplicationPath;
            _DBConnectionString = core.DBEngineMod.ConnectionString;
        }

        #region IGetFileRemover Members

        public IFileRemover GetFileRemover(Type type)
        {
            // Exact matches for Product and Level are tested before the ISObjectBase subclass
            // test, so those types get their own removers even if they would also pass that test.
            // Any unsupported type gives null.
            if (type == typeof(Product))
            {
                if (_productFileRemover == null)
                    _productFileRemover = new ProductFileRemover(this);

                return _productFileRemover;
            }
            else if (type == typeof(Level))
            {
                if (_levelFileRemover == null)
                    _levelFileRemover = new LevelFileRemover(this);
                return _levelFileRemover;
            }
            else if (type == typeof(ISObjectBase) || type.IsSubclassOf(typeof(ISObjectBase)))
            {
                if (_isFileRemover == null)
                     _isFileRemover = new ISObjectBaseFileRemover(this);
                return _isFileRemover;
            }
            else if (type == typeof(URLReference))
            {
                if( _urlFileRemover == null )
                    _urlFileRemover = new URLReferenceFileRemover( this );
                return _urlFileRemover;
            }
            else
                return null;
        }

        #endregion
    }

    internal class ProductFileRemover : ISObjectBaseFileRemover, IProductPictureRemover, IFileRemover
    {
        public ProductFileRemover(ServerFileRemover mainRemover)
            :base( mainRemover )
        {
           
        }

        #region IFileRemover Members

        /// <summary>
        /// Declared with new rather than override, so which method runs depends on the reference
        /// type the caller uses. This version ends by calling the base method so that the base
        /// cleanup still happens.
        /// </summary>
        public new bool RemoveFiles(BaseBusinessObject owner)
        {
            if (owner is Product)
            {
                Product prod = owner as Product;

                string thumb = prod.Thumbnail;
                if (!string.IsNullOrEmpty(thumb))
                {
                    string path = getThumbPath(thumb);
                    // The thumbnail is deleted only when the path resolved, the file exists and
                    // the product does not report the name as ambiguous; the picture below follows
                    // the same rule.
                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        if (!prod.IsAmbiguousThumbnail(prod.Thumbnail))
                        {
                            File.Delete(path);
                            this.log("ProductFileRemover: RemoveFiles - " + path);
                        }
                    }
                }
                string pic = prod.Picture;
                if (!string.IsNullOrEmpty(pic))
                {
                    string path = getPicturePath(pic);
                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        if (!prod.IsAmbiguousPicture(prod.Picture))
                        {
                            File.Delete(path);
                            this.log("ProductFileRemover: RemoveFiles - " + path);
                        }
                    }
                }

                // Runs for every Product, even when neither file was deleted. Non-Product owners
                // return false without reaching the base method.
                base.RemoveFiles(owner);
                return true;
            }
            else
                return false;
        }
        #endregion
        
        private string getThumbPath(String thumb)
        {
            try
            {
                // Builds ~/catalogue/products/thumbs/<name> and maps it to a physical path. Any
                // exception gives an empty string, which the callers treat as nothing to delete.
                string path = UrlPath.Combine("~/catalogue", "products", "thumbs", thumb);
                path = MapPath(path);
                return path;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private string getPicturePath(String thumb)
        {
            try
            {
                string path = UrlPath.Combine("~/catalogue", "products", "pictures", thumb);
                path = MapPath(path);
                return path;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #region IProductPictureRemover Members

        public void RemovePicture(Product product, String fileName, BusinessCore.EnumProductPicture type)
        {
            string path = fileName;
            // Returns at once for names that UrlPath reports as http or https addresses, so only
            // local catalogue files are looked up.
            if (UrlPath.StartsHttpProtocol(path) || UrlPath.StartsHttpsProtocol(path)) return;
            if (type == BusinessCore.EnumProductPicture.Thumbnail)   // thumbnail             
                path = this.getThumbPath(fileName);
            else  // picture             
                path = this.getPicturePath(fileName);

            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return;

            if (CanRemoveFile(product, fileName, type))
            {
                File.Delete(path);
                this.log("ProductFileRemover: RemovePicture - " + path);
            }
        }

        private bool CanRemoveFile(Product product, String fileName, BusinessCore.EnumProductPicture type)
        {
            bool res = true;
            // Any other enum value keeps res true, so such a file is deleted without an ambiguity
            // check.
            switch (type)
            {
                case BusinessCore.EnumProductPicture.Picture:  // picture                             
                    res = !product.IsAmbiguousPicture(fileName);
                    break;
                case BusinessCore.EnumProductPicture.Thumbnail:   // thumbnail                 
                    res = !product.IsAmbiguousThumbnail(fileName);
                    break;
            }

            return res;
        }
        #endregion
    }
}
