/*
 * Per-direction mode, stored as DownloadMode and UploadMode in ProcessingDataType.
 */
namespace Quaretix.InShop.DataExchange
{
    public enum ExchMode
   {
       All,
       Changes,
       SelectedItems
   }
}
