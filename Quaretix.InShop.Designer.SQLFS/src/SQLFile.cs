/*
 * Holds one file's content bytes, an optional thumbnail and its metadata (size, pixel dimensions,
 * original name, extension and path, level and owner ids), and tracks whether anything changed and
 * when. Content is loaded lazily: reading Data, or calling AssignDataFromArray, runs PrepareData,
 * which raises RawDataNeeded for a record with a non-empty id until a handler has run once. Change
 * tracking is suspended while that handler runs, so content loaded from storage does not mark the
 * record changed. Assigning content records its size and recomputes a 64-bit hash folded from MD5,
 * and ChangedOn moves when the size or the hash differs. Images are decoded from content or
 * thumbnail with System.Drawing, and type names come from the Windows shell.
 */
namespace Quaretix.InShop.Designer.SQLFS
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Security.Cryptography;
	using System.Runtime.InteropServices;

	#region file types definitions


    #endregion
    public class SQLFile
    {
        /// <summary>
        /// Each new instance gets a random id. PrepareData treats Guid.Empty as having nothing
        /// stored to load.
        /// </summary>
        private Guid id = System.Guid.NewGuid();

        /// <summary>
        /// int.MinValue marks dimensions that were never set.
        /// </summary>
        private int dataWidth = int.MinValue;
        private int dataHeight = int.MinValue;

        private byte[] originalImage = null;
        /// <summary>
        /// Inside the Assign methods the raw field is used; everywhere else content is read through
        /// Data so that a pending load runs first.
        /// </summary>
        private byte[] data = null;

        private bool dataAssigned = false;

        private bool isNew = true;

        /// <summary>
        /// Becomes true once content has been loaded or replaced locally, after which PrepareData
        /// no longer raises RawDataNeeded.
        /// </summary>
        private bool dataRetrieved = false;

        private bool changed = false;

        /// <summary>
        /// True only while a RawDataNeeded handler runs, so content it assigns leaves changed,
        /// ChangedOn and the hash as they were.
        /// </summary>
        private bool disableChangeState = false;

        private DateTime changedOn = DateTime.MinValue;

        /// <summary>
        /// Int64.MinValue is also what evalHashCode returns for null or empty content, so an empty
        /// record and an unset hash hold the same value.
        /// </summary>
        private long dataHashCode = Int64.MinValue;

        #region Properties
        public bool DataAssigned
        {
            get
            {
                return dataAssigned;
            }
            set
            {
                dataAssigned = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return isNew;
            }
            set
            {
                isNew = value;
            }
        }

        public Guid ID
        {
            get
            {
                return id;
            }
            set
            {
                // Only a real difference sets changed; assigning the current value leaves the flag
                // alone. The other tracked setters below follow the same rule.
                if (id != value)
                {
                    id = value;
                    changed = true;
                }
            }
        }

        public int DataWidth
        {
            get
            {
                return dataWidth;
            }
            set
            {
                if (dataWidth != value)
                {
                    dataWidth = value;
                    changed = true;
                }
            }
        }

        public int DataHeight
        {
            get
            {
                return dataHeight;
            }
            set
            {
                if (dataHeight != value)
                {
                    dataHeight = value;
                    changed = true;
                }
            }
        }

        private string fileDescription;

        public string FileDescription
        {
            get
            {
                return fileDescription;
            }
            set
            {
                fileDescription = value;
            }
        }

        /// <summary>
        /// Asks the shell for the type name that belongs to an extension. SHGFI_USEFILEATTRIBUTES
        /// lets it work on a wildcard name such as "*.txt" without any file existing, so Extension
        /// is expected to carry its leading dot. Any exception gives an empty string.
        /// </summary>
        public static string GetFileDescription(string Extension)
        {
            try
            {
                SHFILEINFO shFileInfo = new SHFILEINFO();
                SHFileInfo.SHGetFileInfo(
                    "*" + Extension,
                    0x0,
                    ref shFileInfo,
                    (uint)Marshal.SizeOf(shFileInfo),                   
                    SHFileInfo.SHGFI_TYPENAME | SHFileInfo.SHGFI_USEFILEATTRIBUTES);

                return shFileInfo.szTypeName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Level, SubLevelID, IDOwner and IDISObjectType flag changed on a real difference, but
        /// AssignFromSqlFile does not copy them.
        /// </summary>
        private SQLLevels level;
        private int subLevelID;
        private int? idOwner = null;
        private int? idISObjectType = null;

        public SQLLevels Level
        {
            get
            {
                return level;
            }
            set
            {
                if (level != value)
                {
                    level = value;
                    changed = true;
                }
            }
        }

        public int SubLevelID
        {
            get
            {
                return subLevelID;
            }
            set
            {
                if (subLevelID != value)
                {
                    subLevelID = value;
                    changed = true;
                }
            }
        }

        public int? IDOwner
        {
            get
            {
                return idOwner;
            }
            set
            {
                if (idOwner != value)
                {
                    idOwner = value;
                    changed = true;
                }
            }
        }

        public int? IDISObjectType
        {
            get
            {
                return idISObjectType;
            }
            set
            {
                if (idISObjectType != value)
                {
                    idISObjectType = value;
                    changed = true;
                }
            }
        }

        /// <summary>
        /// ImageType, Size, FileDescription, ChangedOn and DataHashCode have plain setters that
        /// never touch changed.
        /// </summary>
        private int imageType;

        public int ImageType
        {
            get
            {
                return imageType;
            }
            set
            {
                imageType = value;
            }
        }

        private string originalFileName;

        public string OriginalFileName
        {
            get
            {
                return originalFileName;
            }
            set
            {
                if (originalFileName != value)
                {
                    originalFileName = value;
                    changed = true;
                }
            }
        }

        private string originalExtension;

        public string OriginalExtension
        {
            get
            {
                return originalExtension;
            }
            set
            {
                if (originalExtension != value)
                {
                    originalExtension = value;
                    changed = true;
                }
            }
        }

        private string originalPath;

        public string OriginalPath
        {
            get
            {
                return originalPath;
            }
            set
            {
                if (originalPath != value)
                {
                    originalPath = value;
                    changed = true;
                }
            }
        }

        private int size;

        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        /// <summary>
        /// Set only through the thumbnail assign methods, ClearThumbnail and AssignFromSqlFile. The
        /// Thumbnail getter never triggers a load.
        /// </summary>
        private byte[] thumbnail;

        public DateTime ChangedOn
        {
            get
            {
                return changedOn;
            }
            set
            {
                changedOn = value;
            }
        }

        public long DataHashCode
        {
            get
            {
                return dataHashCode;
            }
            set
            {
                dataHashCode = value;
            }
        }

        #endregion

        /// <summary>
        /// Rewinds to position 0, so the whole stream is taken whatever its current position. The
        /// stream must therefore be seekable and report its Length.
        /// </summary>
        public void AssignThumbnailFromStream(Stream stream)
        {
            thumbnail = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(thumbnail, 0, thumbnail.Length);
            if (!disableChangeState)
                changed = true;
        }

        /// <summary>
        /// Flags changed even while disableChangeState is set, unlike AssignThumbnailFromStream.
        /// </summary>
        public void ClearThumbnail()
        {
            thumbnail = null;
            changed = true;
        }

        /// <summary>
        /// Unlike AssignDataFromArray this does not call PrepareData, so a RawDataNeeded handler
        /// can supply content through it. Under disableChangeState only the content, size and the
        /// assigned flags update. Otherwise ChangedOn moves when the size differs, and
        /// recalcDataHash may move it again.
        /// </summary>
        public void AssignDataFromStream(Stream stream)
        {
            data = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(data, 0, data.Length);
            if (size != data.Length && !disableChangeState)
            {
                changedOn = System.DateTime.Now;
            }
            size = data.Length;
            if (!disableChangeState)
            {
                changed = true;
                recalcDataHash();
            }
            dataAssigned = true;
            // The assigned content replaces the stored one, so a later read must not load it.
            dataRetrieved = true;
        }

        /// <summary>
        /// ChangedOn moves only when the hash differs. Reassigning identical bytes leaves ChangedOn
        /// alone, although the caller still sets changed.
        /// </summary>
        private void recalcDataHash()
        {
            var newHash = evalHashCode(data);
            if (newHash != dataHashCode)
            {
                changedOn = System.DateTime.Now;
                dataHashCode = newHash;
            }
        }

        /// <summary>
        /// MD5 yields 16 bytes, so the 16-byte path runs: bytes 0–7 and 8–15 are read as two Int64
        /// values in machine byte order and XORed together. The shorter and 24-byte branches handle
        /// other hash lengths.
        /// </summary>
        private static Int64 getMD5Hash(byte[] arr)
        {
            using (MD5 md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(arr);
                if(hash.Length >= 4 && hash.Length < 8)
                {
                    Int32 res = BitConverter.ToInt32(hash, 0);
                    return res;
                }
                var res1 = BitConverter.ToInt64(hash, 0);
                if (hash.Length < 16)
                    return res1;
                var res2 = BitConverter.ToInt64(hash, 8);
                var resFinal = res1 ^ res2;
                if(hash.Length >= 24)
                {
                    var res3 = BitConverter.ToInt64(hash, 16);
                    resFinal ^= res3;
                }
                return resFinal;
            }
        }

        /// <summary>
        /// Same folding as the other overload, applied to the slice of count bytes starting at
        /// startIndex.
        /// </summary>
        private static Int64 getMD5Hash(byte[] arr, int startIndex, int count)
        {
            using (MD5 md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(arr, startIndex, count);
                if (hash.Length >= 4 && hash.Length < 8)
                {
                    Int32 res = BitConverter.ToInt32(hash, 0);
                    return res;
                }
                var res1 = BitConverter.ToInt64(hash, 0);
                if (hash.Length < 16)
                    return res1;
                var res2 = BitConverter.ToInt64(hash, 8);
                var resFinal = res1 ^ res2;
                if (hash.Length >= 24)
                {
                    var res3 = BitConverter.ToInt64(hash, 16);
                    resFinal ^= res3;
                }
                return resFinal;
            }
        }

        /// <summary>
        /// Content up to 100000 bytes is hashed whole. Longer content hashes its first 100000 bytes
        /// and its last 1024 bytes separately and XORs the two results. For 250000 bytes that is
        /// 0–99999 and 248976–249999. Bytes in the middle do not affect the result, so a change
        /// confined to them leaves the hash unchanged.
        /// </summary>
        public static Int64 evalHashCode(byte[] aData)
        {
            if (aData == null || aData.Length == 0)
                return Int64.MinValue;

            const int moreComplexSize = 100000;
            const int tailSize = 1024;

            if(aData.Length <= moreComplexSize)
                return getMD5Hash(aData);
            var res1 = getMD5Hash(aData, 0, moreComplexSize);
            var res2 = getMD5Hash(aData, aData.Length - tailSize, tailSize);
            var resultAgg = res1 ^ res2;
            return resultAgg;
        }

        /// <summary>
        /// PrepareData runs first, so a pending load happens before the overwrite rather than on a
        /// later Data read. The array is copied, so later edits by the caller do not reach this
        /// record. A null arr throws at arr.Length.
        /// </summary>
        public void AssignDataFromArray(byte[] arr)
        {
            PrepareData();
            data = new byte[arr.Length];
            Array.Copy(arr, data, arr.Length);
            if (size != data.Length && !disableChangeState)
            {
                changedOn = System.DateTime.Now;
            }
            size = data.Length;
            if (!disableChangeState)
            {
                changed = true;
                recalcDataHash();
            }
            dataAssigned = true;
        }

        /// <summary>
        /// Reading file.Data may trigger the source record's own load. Content is copied only when
        /// the source marks it assigned, and a null source thumbnail leaves this record's thumbnail
        /// as it was. Some values go through tracked setters and some straight to fields, but
        /// changed is forced true at the end. ChangedOn becomes now instead of being copied, and
        /// the hash is copied without being recomputed. The id, level and owner values are not
        /// copied.
        /// </summary>
        public void AssignFromSqlFile(SQLFile file)
        {
            if (file.Data != null && file.DataAssigned)
                this.data = (byte[])file.Data.Clone();
            if (file.Thumbnail != null)
                this.thumbnail = (byte[])file.Thumbnail.Clone();
            this.DataAssigned = true;
            this.DataHeight = file.DataHeight;
            this.dataRetrieved = file.dataRetrieved;
            this.DataWidth = file.DataWidth;
            this.FileDescription = file.FileDescription;
            this.imageType = file.imageType;
            this.OriginalExtension = file.OriginalExtension;
            this.originalFileName = file.originalFileName;
            this.OriginalPath = file.OriginalPath;
            this.Size = file.Size;
            this.changedOn = System.DateTime.Now;
            this.dataHashCode = file.DataHashCode;
            this.changed = true;
        }

        /// <summary>
        /// The local string shadows the size field, hence this.size. For example, 1536 gives "1.5
        /// kB" and 3145728 gives "3 MB", with separators from the current culture.
        /// </summary>
        public string GetFileSizeString()
        {
            string size = string.Empty;
            if (this.size < 1024)
                size = this.size.ToString() + " b";
            else if (this.size < 1048576)
                size = ((double)this.size / 1024).ToString("#,##0.##") + " kB";
            else
                size = ((double)this.size / 1048576).ToString("#,##0.##") + " MB";
            return size;
        }

        /// <summary>
        /// Setting dataRetrieved makes a later Data read return null instead of loading the stored
        /// content. The hash and ChangedOn stay as they were.
        /// </summary>
        public void ClearData()
        {
            data = null;
            size = 0;
            changed = true;
            dataRetrieved = true;
        }

        /// <summary>
        /// A missing file is ignored silently, and the record stays as it was.
        /// </summary>
        public void AssignDataFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                AssignDataFromStream(stream);
            }            
        }

        /// <summary>
        /// There is no existence check here, so a missing file throws from the FileStream
        /// constructor.
        /// </summary>
        public void AssignThumnailFromFile(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                AssignThumbnailFromStream(stream);
            }
        }

        /// <summary>
        /// Undecodable thumbnail bytes give null instead of throwing. The decoded image is copied,
        /// as it cannot outlive the stream it was read from.
        /// </summary>
        public Image GetThumbnailAsImage()
        {            
            Image img = null;
            // A missing thumbnail returns null before any stream is created.
            if (thumbnail == null)
                return null;
            using (MemoryStream ms = new MemoryStream(thumbnail))
            {
                try
                {
                    using (Image orig = Image.FromStream(ms))
                        img = new Bitmap(orig);
                }
                catch (Exception)
                {
                    img = null;
                }
            }
            return img;
        }

        /// <summary>
        /// Draws the decoded bitmap into a new Bitmap with the same size, pixel format and
        /// resolution, but an indexed (palette) image into 32bpp ARGB, as Graphics cannot draw into
        /// an indexed one. GDI+ keeps reading the source stream for the image's lifetime, and that
        /// stream is disposed when the using block ends. Undecodable content gives null.
        /// </summary>
        public Image GetImageAsImage()
        {
            Image img = null;
            // Reading Data here may raise RawDataNeeded.
            if (Data == null)
                return null;
            using (MemoryStream ms = new MemoryStream(Data))
            {
                try
                {
                    Image orig = Image.FromStream(ms);
                    if (orig != null  && orig is System.Drawing.Bitmap)
                    {
						// For example, an 8bpp indexed image becomes a 32bpp ARGB copy, while a
						// 24bpp RGB image keeps 24bpp.
						Bitmap outImage = new Bitmap(orig.Width, orig.Height, (orig.PixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) != 0 ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : orig.PixelFormat);
						
						// Resolution is copied only when both values are positive; otherwise the
						// new Bitmap keeps its default resolution.
						if (orig.VerticalResolution > 0 && orig.HorizontalResolution > 0)
							(outImage as Bitmap).SetResolution(orig.HorizontalResolution, orig.VerticalResolution);						
						
						using (Graphics g = Graphics.FromImage(outImage))
						{
							g.DrawImageUnscaled(orig, 0, 0);
						}
						return outImage;
                    }
					else
					{							
						// A non-Bitmap image, such as a metafile, is returned as decoded, without
						// a copy.
						return orig;
					}
                }
                catch (Exception)
                {
                    img = null;
                }
            }
            return img;
        }

        /// <summary>
        /// Writes Thumbnail.
        /// Stream should be open.
        /// </summary>
        /// <param name="stream"></param>
        public void WriteThumnailToStream(Stream stream)
        {
            // Writes the whole thumbnail at the stream's current position. A null thumbnail
            // throws.
            stream.Write(Thumbnail, 0, Thumbnail.Length);
        }
        /// <summary>
        /// Writes Original Data.
        /// Stream should be open.
        /// </summary>
        /// <param name="stream"></param>
        public void WriteDataToStream(Stream stream)
        {
            // Reading Data may trigger RawDataNeeded before the write.
            stream.Write(Data, 0, Data.Length);
        }

        public bool IsThumbnailAssigned()
        {
            return Thumbnail != null;
        }

        /// <summary>
        /// Goes through Data, so it may load content. It can disagree with the DataAssigned flag,
        /// which AssignFromSqlFile sets even when no content was copied.
        /// </summary>
        public bool IsDataAssigned()
        {
            return Data != null;
        }

        /// <summary>
        /// Nothing in this class clears the flag; only a caller setting it false does.
        /// </summary>
        public bool Changed
        {
            get
            {
                return changed;
            }
            set
            {
                changed = value;
            }
        }

        /// <summary>
        /// While a handler runs, disableChangeState is true, so content assigned from it does not
        /// set changed, ChangedOn or the hash.
        /// </summary>
        public event EventHandler RawDataNeeded;

        /// <summary>
        /// With no handler subscribed, dataRetrieved stays false, so a handler added later still
        /// gets its chance on the next read.
        /// </summary>
        private void PrepareData()
        {
            if (id == Guid.Empty) dataRetrieved = true;
            if (dataRetrieved)
                return;            
            if (RawDataNeeded != null)
            {
                disableChangeState = true;
                RawDataNeeded(this, new EventArgs());
                dataRetrieved = true;
                disableChangeState = false;
            }
        }

		/// <summary>
		/// Exposed through ThumbnailLock for callers to synchronize on. The thumbnail members of
		/// this class do not take it themselves.
		/// </summary>
		private object _thumbnailLock = new object();

        #region Accessors
        /// <summary>
        /// There is no setter; content changes only through the Assign and Clear methods.
        /// </summary>
        public byte[] Data
        {
            get
            {
                PrepareData();
                return data;
            }
        }

        /// <summary>
        /// Plain storage with no change tracking and no lazy loading.
        /// </summary>
        public byte[] OriginalImage
        {
            get
            {
                return originalImage;
            }
            set
            {
                originalImage = value;
            }
        }

		public byte[] Thumbnail
		{
			get
			{
				return thumbnail;
			}
		}

		public object ThumbnailLock
		{
			get
			{
				return _thumbnailLock;
			}
		}

        #endregion Accessors
    }

}
