using System;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Radek podakce v ProgressGrid; u prenosu souboru je postup v bajtech (IsFileSize).
    /// </summary>
    public class ProgressSubAction : ProgressAction
    {
        public bool IsFileSize;

        public ProgressSubAction(Guid guid, Guid parentGuid, string description, string details, int imageIndex, long progress, long maximumProgress, bool isFileSize)
            : base(guid, parentGuid, description, details, imageIndex, progress, maximumProgress)
        {
            IsFileSize = isFileSize;
        }
    }
}
