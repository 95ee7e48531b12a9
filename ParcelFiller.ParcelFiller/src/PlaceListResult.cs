/*
 * Holds the outcome of one PlacePackets run, including success, fail reason, unplaced packets,
 * method, check counters and the decisions recorded during placement.
 */
using System.Collections.Generic;
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelFiller
{
    public class PlaceListResult
    {
        public bool Result;
        public EnumFailReason Reason;

        public List<IPacket> UnplacedPackets;
        public EnumFillingMethod Method;
        public double UsedPercent;
        public DecisionList Decisions;



        public int InBoxCheckCount { get; set; }
        public int CollisionCheckCount { get; set; }
        public int PlacedPacketsCount { get; set; }

        /// <summary>
        /// Decisions is built from the same options that PlacePackets uses, so a recorded list can
        /// later be replayed against equal options.
        /// </summary>
        public PlaceListResult(FoldingOptions options)
        {
            Decisions = new DecisionList(options);
        }
    }
}
