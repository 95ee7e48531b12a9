using System;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Radek hlavni akce v ProgressGrid: popis, podrobnosti, obrazek stavu (index v ImageList), postup
    /// a jeho maximum (-1 = nezname).
    /// </summary>
    public class ProgressAction
    {
        public Guid Guid;
        public Guid ParentGuid;
        public string Description;
        public string Details;
        public int ImageIndex;
        public long Progress;
        public long MaximumProgress;
        public int ActionCategory;
        internal DataGridViewRow Row;

        public ProgressAction(Guid guid, Guid parentGuid, string description, string details, int imageIndex, long progress, long maximumProgress)
        {
            Guid = guid;
            ParentGuid = parentGuid;
            Description = description;
            Details = details;
            ImageIndex = imageIndex;
            Progress = progress;
            MaximumProgress = maximumProgress;
        }
    }
}
