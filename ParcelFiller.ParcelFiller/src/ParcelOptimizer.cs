/*
 * Searches for the packing with the highest filled-volume percentage by running many PlacePackets
 * trials, each on a fresh Parcel with the same dimensions. A first look collects main branches;
 * each branch's recorded decision prefix is then replayed in parallel to explore variations,
 * optionally with a deeper second prefix. A thorough look repeats this in a loop, feeding earlier
 * winners back in, until a complete packing, a stop request or a time limit ends it. Progress,
 * better results and a cumulative fill histogram are reported through events, and Stop sets a flag
 * that the trial loops check.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ParcelFiller.ParcelInterfaces;

namespace ParcelFiller.ParcelFiller
{
    public class ParcelOptimizer
    {
        /// <summary>
        /// FillPercent is read from the parcel when the TryResult is built and is used for all
        /// ranking.
        /// </summary>
        public class TryResult
        {
            public Parcel Parcel;
            public PlaceListResult Result;
            public double FillPercent;
            public DateTime RunAt = DateTime.Now;
            /// <summary>
            /// A top entry is explored even when its decision prefix was already seen, see
            /// LookForBestVariation.
            /// </summary>
            public bool IsTop = false;

            public TryResult(Parcel parcel, PlaceListResult result)
            {
                this.Parcel = parcel;
                this.Result = result;
                this.FillPercent = parcel.FilledVolumePercentage;
            }
        }

        public class OptimizerOptions
        {
            /// <summary>
            /// OptimizerOptions.MaxSeconds bounds the whole thorough loop from Optimize's start,
            /// while each OptimizeOptions.MaxSeconds bounds one GetTopBranchesWithVariations call.
            /// </summary>
            public OptimizeOptions FirstLookOptions = new OptimizeOptions() { MaxSeconds = 5, TopBranchTreshold = 81 };
            public OptimizeOptions ThoroughLookOptions = new OptimizeOptions()
            {
                MaxSeconds = 300,
                TopBranchTreshold = 85,
                MaxMainBranches = 1000,
                MaxMainBranchVariations = 100,
                LookDeeper = true
            };

            public bool ThoroughLookEnabled = true;
            public bool ThoroughLookContinually = true;

            public int MaxSeconds = 300;

        }

        public class OptimizeOptions
        {
            /// <summary>
            /// MaxMainBranches and TopMainBranches are the trial count and the number of branches
            /// kept for main branches. MaxMainBranchVariations and TakeVariations are the same
            /// limits per variation search. TopBranchTreshold is the fill percent above which
            /// trials are collected for an early return.
            /// </summary>
            public int MaxMainBranches = 50;
            public int TopMainBranches = 20;

            public double TopBranchTreshold = 85;

            public int MaxMainBranchVariations = 5;
            public int TakeVariations = 2;
            public int MaxSeconds = 5;

            public bool LookDeeper = false;
        }


        private Histogram _currentHistogram = null;


        private TryResult _BestTryResult;


        /// <summary>
        /// A 0/1 flag read and written through Interlocked so that Stop can be called from another
        /// thread while parallel searches run.
        /// </summary>
        private long _stopRequest = 0;

        public void Stop()
        {
            Interlocked.Exchange(ref _stopRequest, 1);
        }

        private bool IsStopRequest()
        {
            long rq = Interlocked.Read(ref _stopRequest);
            return rq == 1;
        }

        /// <summary>
        /// While false, CheckBetterResult ignores trials, so the first look raises no per-trial
        /// OnBetterResultFound events.
        /// </summary>
        private bool _reportBestFoundEnabled = false;

        public event EventHandler<TryResultEventArgs> OnBetterResultFound;
        public event EventHandler<CountEventArgs> OnMainBranchesCountChanged;
        public event EventHandler<ProgressEventArgs> OnProgress;
        public event EventHandler<HistogramEventArgs> OnHistogramUpdated;

        /// <summary>
        /// Requires a non-null optimizerOptions, and it sets MakeDecisions and UseVariations on the
        /// options object it uses.
        /// </summary>
        public TryResult Optimize(Parcel parcel, List<IPacket> packets, FoldingOptions options, TryResult prevBestResult, OptimizerOptions optimizerOptions)
        {
            DateTime startTime = DateTime.Now;

            Interlocked.Exchange(ref _stopRequest, 0);

            if (options == null)
                options = new FoldingOptions();

            List<TryResult> prevBestResults = new List<TryResult>();

            if (prevBestResult!=null)
            {
                prevBestResults.Add(prevBestResult);
                _BestTryResult = prevBestResult;
                prevBestResult.IsTop = true;
                RaiseBetterResultFound();
            }

            OptimizeOptions opt = optimizerOptions.FirstLookOptions;

            ResetProgressCounter();

            _reportBestFoundEnabled = false;

            // Cleared so the first-look trials make fresh decisions instead of replaying a
            // recorded list.
            options.MakeDecisions = null;

            List<TryResult> results = GetTopBranchesWithVariations(parcel, packets, options, prevBestResults, opt, 5);

            if (prevBestResult != null)
                prevBestResult.IsTop = false;

            _fullHistogram.AddHistogram(_currentHistogram);
            RaiseHistogramUpdated();

            _reportBestFoundEnabled = true;

            if (results.Count > 0)
                CheckBetterResult(results[0]);


            if (!IsFinished(results))
            {
                if (optimizerOptions.ThoroughLookEnabled)
                {
                    if (!IsStopRequest())
                    {
                        opt = optimizerOptions.ThoroughLookOptions;

                        int turn = 1;

                        // Each turn passes the previous results in as prevBestResults so they
                        // compete with the new trials, and only results[0] stays marked top.
                        while (true)
                        {
                            MarkTopResult(results,1);
                            results = GetTopBranchesWithVariations(parcel, packets, options, results, opt, 4);
                            _fullHistogram.AddHistogram(_currentHistogram);
                            RaiseHistogramUpdated();

                            TimeSpan elapsed = DateTime.Now - startTime;
                            if (!IsFinished(results) && !IsStopRequest() && optimizerOptions.ThoroughLookContinually &&
                                !(optimizerOptions.MaxSeconds > 0 && elapsed.TotalSeconds >= optimizerOptions.MaxSeconds)
                                )
                            {
                                // opt refers to the caller's ThoroughLookOptions object, so this
                                // raised threshold stays in optimizerOptions after the call. Later
                                // turns collect early only the trials that beat the current best
                                // by more than 0.05.
                                opt.TopBranchTreshold = _BestTryResult.FillPercent +0.05;
                                turn++;
                            }
                            else
                            {
                                break;
                            }
                        }

                        
                    }
                }                
            }


            // Requires results to hold at least one entry, so the best result is the parcel that
            // is returned.
            Parcel prs = results[0].Parcel;


            prs.LastResult = results[0].Result;
            prs.Duration = DateTime.Now - startTime;

            return results[0];
        }

        /// <summary>
        /// Index 0 is always top, and another index is top only when it is below topCount, so
        /// topCount 1 marks just the first entry.
        /// </summary>
        private static void MarkTopResult(List<TryResult> allResults, int topCount)
        {
            if (allResults.Count > 0)
                allResults[0].IsTop = true;

            for (int i = 1; i < allResults.Count; i++)
            {
                bool top = i < topCount;
                allResults[i].IsTop = top;
            }
        }

        /// <summary>
        /// Lists are ordered best first, so a complete placement at index 0 means the search can
        /// end.
        /// </summary>
        private bool IsFinished(List<TryResult> results)
        {
            if (results.Count > 0 && results[0].Result.Result)
                return true;
            else
                return false;
        }

        private void RaiseMainBranchesCountChanged(int count)
        {
            if (OnMainBranchesCountChanged != null)
                OnMainBranchesCountChanged(this, new CountEventArgs(count));
        }

        /// <summary>
        /// One search phase: it runs main branches, then variations of them, and it merges in
        /// prevBestResults, returning at most maxTopCount entries ordered by fill. The announced
        /// count covers the main trials plus each main branch's variations. Example: thorough
        /// defaults give 1000 + 20*100 = 3000, and LookDeeper adds 2000 for a total of 5000.
        /// </summary>
        private List<TryResult> GetTopBranchesWithVariations(Parcel parcel, List<IPacket> packets,
            FoldingOptions options, List<TryResult> prevBestResults, OptimizeOptions optimizeOptions, int maxTopCount)
        {
            Container.RefreshRandom();

            DateTime startTime = DateTime.Now;

            if (options == null)
                options = new FoldingOptions();

            // This sets UseVariations on the caller's options object itself, before the copy is
            // taken.
            options.UseVariations = true;
            
            FoldingOptions firstOptions = new FoldingOptions(options);

            int thrd1Max = optimizeOptions.MaxMainBranches;
            int thrd1Top = optimizeOptions.TopMainBranches;

            ResetProgressCounter();

            _currentHistogram = new Histogram();

            int forSortVariations = thrd1Max + (thrd1Top * optimizeOptions.MaxMainBranchVariations);

            if(optimizeOptions.LookDeeper)
            {
                forSortVariations += (thrd1Top * optimizeOptions.MaxMainBranchVariations);
            }

            RaiseMainBranchesCountChanged(forSortVariations);

            List<TryResult> mainBranches = getBestBranches(-1, parcel, packets, firstOptions, 
                thrd1Max, thrd1Top, 150, startTime, optimizeOptions.MaxSeconds, optimizeOptions.TopBranchTreshold);

            List<TryResult> variationResults = new List<TryResult>();

            // When the best main branch already places everything it is returned alone. Otherwise
            // variations replay 50% of each branch's decisions, and LookDeeper then replays 90% of
            // the decisions of those variation results.
            if (mainBranches.Count > 0 && !mainBranches[0].Result.Result)
            {
                variationResults = SearchForBestVariations(parcel, packets, options, optimizeOptions, startTime, mainBranches, 50);

                if (optimizeOptions.LookDeeper)
                    variationResults = SearchForBestVariations(parcel, packets, options, optimizeOptions, startTime, variationResults, 90);
            }
            else if(mainBranches.Count > 0)
            {
                variationResults.Add(mainBranches[0]);
            }

            if (variationResults.Count > maxTopCount)
                variationResults = variationResults.Take(maxTopCount).ToList();

            foreach (TryResult result in variationResults)
            {
                _currentHistogram.AddHit((float)result.FillPercent);
            }

            // The earlier winners are merged after truncation, then re-sorted and truncated again,
            // so they can push new results out.
            if (prevBestResults != null && prevBestResults.Count > 0)
            {
                variationResults.AddRange(prevBestResults);
                variationResults.Sort(compareByFillPercentage);

                if (variationResults.Count > maxTopCount)
                    variationResults = variationResults.Take(maxTopCount).ToList();
            }

            return variationResults;
        }

        private List<TryResult> SearchForBestVariations(Parcel parcel, List<IPacket> packets,
            FoldingOptions options, OptimizeOptions optimizeOptions, DateTime startTime,
            List<TryResult> mainBranches, int decisionsPercent)
        {
            return SearchForBestVariations_TPL(parcel, packets, options, optimizeOptions, startTime, mainBranches, decisionsPercent);
        }

        /// <summary>
        /// Keyed by the replayed decision prefix as text; Optimize does not clear it, so prefixes
        /// seen in earlier runs on this instance are skipped too.
        /// </summary>
        ConcurrentDictionary<string, bool> _mainBranchesTable = new ConcurrentDictionary<string, bool>();

        private long _progressCounter = 0;
        private long _duplicityCounter = 0;

        private int _TotalTries = 0;

        private Histogram _fullHistogram = new Histogram();

        /// <summary>
        /// Iterations share allResults under a lock in LookForBestVariation; the sort runs only
        /// after Parallel.For returns.
        /// </summary>
        private List<TryResult> SearchForBestVariations_TPL(Parcel parcel, List<IPacket> packets,
            FoldingOptions options, OptimizeOptions optimizeOptions, DateTime startTime,
            List<TryResult> mainBranches, int decisionsPercent)
        {
            List<TryResult> allResults = new List<TryResult>();

            Parallel.For(0, mainBranches.Count, (iMainBranchIndex, state) =>
            {
                LookForBestVariation(parcel, packets, options, optimizeOptions, startTime, mainBranches, decisionsPercent, iMainBranchIndex, state, allResults);
            });

            allResults.Sort(compareByFillPercentage);

            return allResults;
        }

        /// <summary>
        /// A repeated prefix is skipped unless the branch is top. Otherwise getBestBranches runs
        /// MaxMainBranchVariations trials with that prefix, and the branch itself is added next to
        /// its variations. state.Stop prevents new iterations from starting after a complete
        /// placement or a stop request.
        /// </summary>
        private void LookForBestVariation(Parcel parcel, List<IPacket> packets, FoldingOptions options, OptimizeOptions optimizeOptions, DateTime startTime, List<TryResult> mainBranches, int decisionsPercent, int iMainBranchIndex, ParallelLoopState state, List<TryResult> allResults)
        {
            TryResult mainBranch = mainBranches[iMainBranchIndex];

            _currentHistogram.AddHit((float)mainBranch.FillPercent);

            FoldingOptions newOptions = new FoldingOptions(options);


            FoldingOptions branchOptions = getBranchOptions(newOptions, mainBranch, decisionsPercent);

            string dss = branchOptions.MakeDecisions.ToString(false);

            int thrd3Max = optimizeOptions.MaxMainBranchVariations;

            if (!_mainBranchesTable.TryAdd(dss, true) && !mainBranch.IsTop)
            {
                IncDuplicityCounter();

                // Skipped branches still advance progress by the trials they would have run, so
                // the counter keeps pace with the announced total.
                IncProgressCounter(thrd3Max);

                RaiseProgress(GetProgressCounter(), _TotalTries);
            }
            else
            {
                int thrd3Take = optimizeOptions.TakeVariations;

                List<TryResult> variations = getBestBranches(iMainBranchIndex, parcel, packets, branchOptions,
                    thrd3Max, thrd3Take, thrd3Max/2, startTime,optimizeOptions.MaxSeconds, optimizeOptions.TopBranchTreshold);

                lock (allResults)
                {
                    allResults.AddRange(variations);
                    allResults.Add(mainBranch);
                }

                if (IsFinished(variations))
                    state.Stop();
            }

            if (IsStopRequest())
                state.Stop();
        }

        /// <summary>
        /// Integer division rounds down: 13 decisions at 50% give 6, and at 90% they give 11 (1170
        /// / 100).
        /// </summary>
        private FoldingOptions getBranchOptions(FoldingOptions options, TryResult mainBranch, int decisionsPercent)
        {
            FoldingOptions result = new FoldingOptions(options);


            int count = mainBranch.Result.Decisions.Count * decisionsPercent / 100;

            result.MakeDecisions = mainBranch.Result.Decisions.TakeFirst(count);

            return result;
        }

        /// <summary>
        /// Runs up to maxCount trials, each with a new Parcel and ParcelFiller, and returns at once
        /// on a complete placement. A trial above bestTreshold is collected and raises the
        /// threshold to its fill plus 0.1. Example: with threshold 85 and topCount 20, a trial at
        /// 86 moves it to 86.1, and 40 collected trials return their best 20. Otherwise it returns
        /// the best topCount of all trials.
        /// </summary>
        private List<TryResult> getBestBranches(int mainIndex, Parcel parcel, List<IPacket> packets, FoldingOptions options, int maxCount, int topCount, int countWithoutPreferXY, DateTime startTime, int maxSeconds, double bestTreshold)
        {
            List<TryResult> allResults = new List<TryResult>();
            List<TryResult> topResults = new List<TryResult>();


            for (int i = 0; i < maxCount; i++)
            {
                Parcel testParcel = new Parcel(parcel.Name, parcel.Length, parcel.Width, parcel.Height);

                ParcelFiller filler = new ParcelFiller();

                filler.Parcel = testParcel;

                _TotalTries++;
                PlaceListResult plresult = filler.PlacePackets(packets, options);

                TryResult newResult = new TryResult(testParcel, plresult);

                IncProgressCounter();

                RaiseProgress(GetProgressCounter(), _TotalTries);

                CheckBetterResult(newResult);

                if (plresult.Result)
                {
                    // Set directly, even while _reportBestFoundEnabled is false, but no event is
                    // raised here beyond CheckBetterResult above.
                    _BestTryResult = newResult;
                    topResults=  new List<TryResult>();
                    topResults.Add(newResult);
                    return topResults;
                }

                topResults.Add(newResult);

                TimeSpan elapsed = DateTime.Now - startTime;


                if (bestTreshold > 0 && newResult.FillPercent > bestTreshold)
                {
                    allResults.Add(newResult);

                    bestTreshold = newResult.FillPercent + 0.1;

                    if (allResults.Count == 2 * topCount)
                    {
                        allResults.Sort(compareByFillPercentage);
                        return allResults.Take(topCount).ToList();
                    }
                }

                
                // The check comes after a trial, so at least one trial runs, and elapsed counts
                // from the phase start passed in, not from this call.
                if ((maxSeconds > 0 && elapsed.TotalSeconds > maxSeconds) || IsStopRequest())
                    break;
            }

            topResults.Sort(compareByFillPercentage);

            if (topResults.Count > topCount)
                allResults = topResults.Take(topCount).ToList();
            else
                allResults = topResults;

            return allResults;
        }

        private void RaiseProgress(int mainIndex, int i)
        {
            if (OnProgress != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(mainIndex, i);
                OnProgress(this, args);
            }
        }


        private object _bestResultLock = new object();


        private void RaiseBetterResultFound()
        {
            if (OnBetterResultFound != null)
            {
                OnBetterResultFound(this, new TryResultEventArgs(_BestTryResult));
            }
        }

        private void RaiseHistogramUpdated()
        {
            if (OnHistogramUpdated != null)
            {
                HistogramEventArgs args = new HistogramEventArgs();

                // Handlers receive the Clone result instead of the live _fullHistogram that later
                // phases keep adding to.
                args.Histogram = _fullHistogram.Clone() as Histogram;

                OnHistogramUpdated(this, args);
            }
        }

        /// <summary>
        /// Only a strictly higher fill percent replaces the best; equal results are not reported.
        /// The comparison is made before taking the lock.
        /// </summary>
        private void CheckBetterResult(TryResult tryResult)
        {
            if (!_reportBestFoundEnabled)
                return;

            if (_BestTryResult == null || tryResult.FillPercent > _BestTryResult.FillPercent)
            {
                lock (_bestResultLock)
                {
                    _BestTryResult = tryResult;
                    RaiseBetterResultFound();
                }
            }
        }

        /// <summary>
        /// Orders by fill percent, highest first; the same instance compares equal at once.
        /// </summary>
        private int compareByFillPercentage(TryResult item1, TryResult item2)
        {
            if (item1 == item2)
                return 0;

            return -item1.FillPercent.CompareTo(item2.FillPercent);
        }

        private void ResetProgressCounter()
        {
            Interlocked.Exchange(ref _progressCounter, 0);
        }

        private void IncProgressCounter()
        {
            Interlocked.Increment(ref _progressCounter);
        }

        private void IncProgressCounter(int dif)
        {
            int oldProg = GetProgressCounter();
            oldProg += dif;
            Interlocked.Exchange(ref _progressCounter, oldProg);
        }

        private void IncDuplicityCounter()
        {
            Interlocked.Increment(ref _duplicityCounter);
        }

        /// <summary>
        /// The long counter is narrowed to int for the progress events.
        /// </summary>
        private int GetProgressCounter()
        {
            long rq = Interlocked.Read(ref _progressCounter);
            return (int)rq;
        }
    }

    public class CountEventArgs : EventArgs
    {
        public int Count;

        public CountEventArgs(int count)
        {
            Count = count;
        }
    }

    public class TryResultEventArgs : EventArgs
    {
        public ParcelOptimizer.TryResult TryResult;

        public TryResultEventArgs(ParcelOptimizer.TryResult tryResult)
        {
            TryResult = tryResult;
        }

    }

    /// <summary>
    /// RaiseProgress passes the running progress counter as mainBranchIndex and the total trial
    /// count as tryCount.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public int CurrentIndex;
        public int TryCount;

        public ProgressEventArgs(int mainBranchIndex, int tryCount)
        {
            CurrentIndex = mainBranchIndex;
            TryCount = tryCount;
        }
    }

    public class HistogramEventArgs : EventArgs
    {
        public Histogram Histogram;

        public HistogramEventArgs()
        {
            
        }
    }
}
