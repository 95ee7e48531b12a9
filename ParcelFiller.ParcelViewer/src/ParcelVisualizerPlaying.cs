/*
 * Holds playback state: a Playing flag and LastIndex, the last shown packet index (-1 shows all).
 */
namespace ParcelFiller.ParcelViewer
{
    public partial class ParcelVisualizer
    {
        
        public class PlayStatus
        {
            public bool Playing = false;
            public int LastIndex = -1;
        }
    }
}
