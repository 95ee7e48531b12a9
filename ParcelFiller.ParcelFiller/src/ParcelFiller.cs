/*
 * Runs one packing attempt of a packet list into Parcel and reports the outcome as a
 * PlaceListResult. PlacePackets checks total volume and per-packet size, then uses a
 * FoldingContext for each decision, such as skipping the first packet or taking the next one. It
 * fills the parcel either from a corner or row by row, and FillMainRow sends leftover packets
 * through two more placement passes. The instance keeps the context's TreeNavigator after a run,
 * and it records the duration and fail reason on the Parcel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ParcelFiller.ParcelInterfaces;

using Quaretix.ValleTra.Utils.Optimalization;

namespace ParcelFiller.ParcelFiller
{
    public class ParcelFiller
    {
        public Parcel Parcel { get; set; }



        /// <summary>
        /// Set only at the end of PlacePackets when the context created a navigator; otherwise it
        /// keeps its earlier value, or null.
        /// </summary>
        public ITreeNavigator TreeNavigator
        {
            get { return _TreeNavigator; }
        }


        private ITreeNavigator _TreeNavigator;

        private string _logFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Balikovac", "Parcel.log");


        /// <summary>
        /// The Parcel property must be assigned before this call. The caller's packets are
        /// renumbered, and Parcel.Packets is cleared before placement, but not when the volume
        /// check fails.
        /// </summary>
        public virtual PlaceListResult PlacePackets(List<IPacket> packets, FoldingOptions options)
        {
            DateTime start = DateTime.Now;

            if (options == null)
                options = new FoldingOptions();

            PlaceListResult placeListResult = new PlaceListResult(options);
            placeListResult.Result = false;

            // Ids are overwritten with list positions on every call, so they follow the caller's
            // current order.
            for (int i = 0; i < packets.Count; i++)
                packets[i].Id = i;

            // Options are already defaulted before PlaceListResult is created, so the DecisionList
            // records the options that packing actually uses.
            if (options == null)
                options = new FoldingOptions();


            // A recorded DecisionList may be replayed only with options equal to those it was
            // recorded with, and ResetCurrent is called before the replay.
            if (options.MakeDecisions != null)
            {
                if(!options.Equals(options.MakeDecisions.WithOptions, false))
                    throw new Exception("Decisions were made with another options!");

                options.MakeDecisions.ResetCurrent();
            }

            FoldingContext context = new FoldingContext(options, placeListResult.Decisions);

            if (context.TreeNavigator != null)
            {
                context.TreeNavigator.StartNewPath();
            }

            PacketList packetList = new PacketList(packets);

            // Cheap early rejection: if the summed packet volume exceeds the parcel volume, no
            // arrangement can succeed.
            if (packetList.SumVolume > Parcel.Volume)
            {
                placeListResult.Reason = EnumFailReason.InsufficientVolume;
                return placeListResult;
            }

            Parcel.Packets.Clear();


            SortedBox sortedParcel = new SortedBox(Parcel);

            // Any single packet that fails FitsIn against the SortedBox view fails the whole run,
            // and those packets are reported as unplaced.
            PacketList tooBigPackets = packetList.GetListOfUnFittingIn(sortedParcel);


            if(tooBigPackets != null && tooBigPackets.Count>0)
            {
                placeListResult.Reason = EnumFailReason.PacketSizeExceedsParcel;
                placeListResult.UnplacedPackets = tooBigPackets;
                return placeListResult;
            }

            // The list is sorted longest first, so a true OmitFirst decision moves the longest
            // packet to the back of the queue.
            bool omitFirst = context.GetNextBoolDecisionValue(20, DecisionType.OmitFirst);

            if (omitFirst)
            {
                packetList.MoveFirstToEnd();
            }

            placeListResult.Result = true;


            List<IPacket> unfittableList;

            // When options.Method is null, filling starts from the left lower corner.
            EnumFillingMethod method = EnumFillingMethod.FillFromCorner;

            if (options.Method.HasValue)
                method = options.Method.Value;

            if (method == EnumFillingMethod.FillMainRow)
            {
                unfittableList = PlacePacketsByFillingMainRowMethod(packetList, context);
                placeListResult.Method = EnumFillingMethod.FillMainRow;
            }
            else
            {
                unfittableList = Parcel.PlacePacketsFromCorner(packetList, false, Corner.LeftLowerCorner, context);
                placeListResult.Method = EnumFillingMethod.FillFromCorner;
            }

            if (context.TreeNavigator != null)
            {
                context.FinishDecisions();
                _TreeNavigator = context.TreeNavigator;
            }

            placeListResult.PlacedPacketsCount = Parcel.PlacedPackets;
            placeListResult.InBoxCheckCount = context.InBoxCheckCount;
            placeListResult.CollisionCheckCount = context.CollisionCheckCount;


            // Overwrites the provisional true set earlier: success now means nothing remained
            // unplaced. On success Reason keeps its default value.
            PacketList unplacedPackets = new PacketList(unfittableList);
            placeListResult.Result = unplacedPackets.Count == 0;

            if(!placeListResult.Result)
            {
                placeListResult.Reason = EnumFailReason.RemainsPackets;
                placeListResult.UnplacedPackets = unfittableList;
            }


            Parcel.FailReason = placeListResult.Reason;
            Parcel.Duration = DateTime.Now - start;

            return placeListResult;
        }

        /// <summary>
        /// Feeds packets one at a time to Parcel.AddPacket, where a TakeNext decision picks the
        /// first or the second remaining packet. Rejected packets go first to a corner pass, and
        /// then to FillInRemainingPlace. Returns an empty list when every packet was added.
        /// </summary>
        private List<IPacket> PlacePacketsByFillingMainRowMethod(PacketList packetList, FoldingContext context)
        {
            List<IPacket> unfittableList = new List<IPacket>();


            List<IPacket> unplacedByRow = new List<IPacket>();

            List<IPacket> result = new List<IPacket>();

            FoldingOptions options = context.Options;

            int count = packetList.Count;

            // Runs the original count of times and removes one packet per pass, so packetList is
            // empty afterwards.
            for (int i = 0; i < count; i++)
            {
                int takeIndex = 0;
                if (packetList.Count > 1)
                {
                    bool decision = context.GetNextBoolDecisionValue(30, DecisionType.TakeNext);

                    if (decision)
                        takeIndex = 1;
                }


                IPacket packet = packetList[takeIndex];

                if (!Parcel.AddPacket(packet, context))
                {
                    unfittableList.Add(packet);
                }
                packetList.RemoveAt(takeIndex);
            }

            if (unfittableList.Count > 0)
            {
                bool placeNotFittableFirst = false;


                unplacedByRow = unfittableList;

                if (!placeNotFittableFirst)
                {
                    unplacedByRow = Parcel.PlaceRemainingPacketsFromCorner(unplacedByRow, context);
                }

                if (unplacedByRow.Count > 0)
                {
                    unplacedByRow = Parcel.FillInRemainingPlace(unplacedByRow, context);
                }

                result = unplacedByRow;
            }

            return result;
        }
    }
}
