/*
 * Deletes a level's thumbnail, main picture and attachment files, either all at once for a Level
 * or one picture at a time. RemoveFiles turns each stored file name into a path under its
 * catalogue folder with getThumbPath or getPicturePath, checks that the file exists and that the
 * Level does not report the name as ambiguous, then deletes and logs it; attachments are left to
 * the base remover. RemovePicture runs the same path and existence checks for a single file and
 * leaves the ambiguity decision to CanRemoveFile. A path that fails to map or resolves outside its
 * folder becomes an empty string, which every caller treats as nothing to delete.
 */
namespace Quaretix.InShop.ShopManager
{
    using System;
    using System.IO;

    using Quaretix.InShop.BusinessLayer;
    using static Quaretix.InShop.BusinessLayer.BusinessCore;
    using Quaretix.InShop.BusinessLayer.FileRemoving;
    using Quaretix.InShop.DatabaseLayer;
    using Quaretix.InShop.Misc.FileLog;
    using Quaretix.InShop.BusinessLayer.Globalization;
    using Quaretix.InShop.Misc.General;
    using Quaretix.InShop.Modules;

    // Zarazka pro smazani nahledu, obrazku a priloh u levelu.
    internal class LevelFileRemover : ISObjectBaseFileRemover, ILevelPictureRemover
    {
        public LevelFileRemover(ServerFileRemover mainRemover) :
            base(mainRemover)
        { }

        /// <summary>
        /// Passes an empty reason, so the log lines end with "Reason: " followed by nothing.
        /// </summary>
        public bool RemoveFiles(BaseBusinessObject owner)
        { return this.RemoveFiles(owner, string.Empty); }

        public bool RemoveFiles(BaseBusinessObject owner, string Reason)
        {
            // Any owner that is not a Level is left untouched and reported with false.
            if (owner is Level)
            {
                Level level = owner as Level;

                // 1) Delete the thumb
                string thumb = level.Thumbnail;
                if (!string.IsNullOrEmpty(thumb))
                {
                    string thumbPath = this.getThumbPath(thumb);
                    if (!string.IsNullOrEmpty(thumbPath) && File.Exists(thumbPath))
                    {
                        // When the Level reports the name as ambiguous, the file stays on disk and
                        // only a log line is written.
                        if (!level.IsAmbiguousThumbnail(level.Thumbnail))
                        {
                            File.Delete(thumbPath);
                            this.log("RemoveFiles( IDLevel: " + level.IDLevel.ToString() + ") - Deleted thumb file: " + thumbPath + ", Reason: " + Reason);
                        }
                        else
                        {
                            this.log("RemoveFiles( IDLevel: " + level.IDLevel.ToString() + ") - Ambiguous thumb file: " + thumbPath + ", Reason: " + Reason);
                        }
                    }
                }

                // 2) Delete the image
                string picture = level.Picture;
                if (!string.IsNullOrEmpty(picture))
                {
                    string imagePath = this.getPicturePath(picture);
                    if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath))
                    {
                        if (!level.IsAmbiguousPicture(level.Picture))
                        {
                            File.Delete(imagePath);
                            this.log("RemoveFiles( IDLevel: " + level.IDLevel.ToString() + ") - Deleted picture file: " + imagePath + ", Reason: " + Reason);

                        }
                        else
                        {
                            this.log("RemoveFiles( IDLevel: " + level.IDLevel.ToString() + ") - Ambiguous picture file: " + imagePath + ", Reason: " + Reason);
                        }
                    }
                }

                // 3) Delete Attachments
                base.RemoveFiles(owner, Reason);

                // True means the Level was handled, even when no file existed or every file was
                // kept as ambiguous.
                return true;
            }

            return false;
        }

        private string getThumbPath(string thumb)
        {
            try
            {
                // Any exception from combining, mapping or the folder check falls into the catch
                // and yields an empty string rather than propagating.
                string url = UrlPath.Combine("~/catalogue", "levels", "thumbs", thumb);
                url = this.MapPath(url);
                // A name such as "../x" maps to a path outside the thumbs folder and is turned
                // into an empty string, so nothing is deleted for it.
                if (!isInsideFolder(url, this.MapPath("~/catalogue/levels/thumbs")))
                    return string.Empty;
                return url;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Works like getThumbPath but resolves against the pictures folder; the parameter holds a
        /// picture file name.
        /// </summary>
        private string getPicturePath(string thumb)
        {
            try
            {
                string url = UrlPath.Combine("~/catalogue", "levels", "pictures", thumb);
                url = this.MapPath(url);
                if (!isInsideFolder(url, this.MapPath("~/catalogue/levels/pictures")))
                    return string.Empty;
                return url;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static bool isInsideFolder(string path, string folder)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(folder))
                return false;

            // The separator appended after trimming means a folder ending in "thumbs" does not
            // match a sibling path such as "thumbs2/a.jpg". The comparison also ignores case.
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        public void RemovePicture(Level level, string fileName, EnumProductPicture type)
        { this.RemovePicture(level, fileName, type, string.Empty); }

        public void RemovePicture(Level level, string fileName, EnumProductPicture type, string Reason)
        {
            string path = fileName;

            if (UrlPath.StartsHttpProtocol(path) || UrlPath.StartsHttpsProtocol(path))
                // Nelze mazat cizi (i pres http) soubory.
                return;

            // Every type other than Thumbnail, AddPicture included, is looked up in the pictures
            // folder.
            if (type == EnumProductPicture.Thumbnail)
                path = this.getThumbPath(fileName);
            else
                path = this.getPicturePath(fileName);

            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                // Kdyz soubor nebyl spolu se serverem zkopirovan, tak se server-side nemuze odmazat!   
                return;

            if (this.CanRemoveFile(level, fileName, type))
            {
                File.Delete(path);
                this.log("RemovePicture( IDLevel: " + level.IDLevel + ") - Deleted " + type.ToString() + " file: " + path + ", Reason: " + Reason);
            }
            else
            {
                this.log("RemovePicture(IDLevel: " + level.IDLevel + ") - Ambiguous " + type.ToString() + " file: " + path + ", Reason: " + Reason);
            }
        }

        /// <summary>
        /// Types other than AddPicture and Thumbnail keep the default of true and are always
        /// removable. An exception from the Level's ambiguity check returns false, so the file is
        /// kept.
        /// </summary>
        private bool CanRemoveFile(Level level, string fileName, EnumProductPicture type)
        {
            bool canRemove = true;
            try
            {
                switch (type)
                {
                    case EnumProductPicture.AddPicture:
                        canRemove = !level.IsAmbiguousPicture(fileName);
                        break;

                    case EnumProductPicture.Thumbnail:
                        canRemove = !level.IsAmbiguousThumbnail(fileName);
                        break;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return canRemove;
        }
    }
}
