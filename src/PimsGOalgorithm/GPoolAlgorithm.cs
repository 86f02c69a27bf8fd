/*
 * Drives a global search on a maximisation problem by alternating NLP solves, which set the
 * incumbent objective and best point, with solves of an LP loaded from the convex relaxation.
 * InitializeGPoolAlgorithm must run first: it may solve the NLP, then adds cap and cut objective
 * rows, loads the LP and solves it, and sets AlgorithmInitialized only on success.
 * MultiPassAlgorithm then repeats passes that minimise and maximise candidate columns to tighten
 * their bounds, renews the relaxation, may re-solve both problems and tests the stop rules. The lp
 * handle, the deactivated-row set and the best point carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PimsGOManagedLibrary;
using PimsGOSolvers;
using PimsGOxlp;

namespace PimsGOalgorithm
{
    /// <summary>
    /// In the implementation, MultiPassAlgorithm and UpdateNLPWithBestStartingPointAndBounds do
    /// nothing until InitializeGPoolAlgorithm has solved the relaxation. FinalizeAlgorithm clears
    /// that state again.
    /// </summary>
    public interface IGPoolAlgorithm
    {
        GPoolAlgorithmControl AlgorithmControl { get; }
        GPoolAlgorithmState AlgorithmState { get; }
        GPoolAlgBoundUpdData AlgBoundUpdData { get; }
        IAlgProgressStatus AlgorithmProgressMonitor { get; set; }
        bool InitialCR { get; set; }
        GPoolConvexRlxStructures ConvexRlxStructures { get; set; }
        void InitializeGPoolAlgorithm();
        void MultiPassAlgorithm();
        void UpdateNLPWithBestStartingPointAndBounds();
        void FinalizeAlgorithm();
    }

    /// <summary>
    /// Global optimisation of a pooling problem (maximisation): the NLP gives a lower bound, the
    /// convex relaxation an upper bound, and passes of bound tightening over the relaxation close
    /// the gap between them.
    /// </summary>
    public class GPoolAlgorithm : IGPoolAlgorithm
    {
        /// <summary>
        /// Names of the two rows AddObjectiveRows adds to the relaxation. Rows with these names are
        /// removed first, so a second initialisation replaces them rather than adding copies.
        /// </summary>
        const string ObjCapRow = "GO_CROBJCAP", ObjCutRow = "GO_CROBJCUT";

        /// <summary>
        /// The NLP itself. Its columns are matched to the relaxation's columns by name whenever
        /// bounds, start points or solution values move between the two.
        /// </summary>
        readonly IXLPMgr working;
        readonly INLPSolverService nlp;
        readonly XpressControlData lpControls;
        readonly StreamWriter log;
        /// <summary>
        /// Assigned in InitializeGPoolAlgorithm. Every solve, bound change and row toggle goes
        /// through it, so the methods that use it need initialisation first.
        /// </summary>
        XpressLibWrapper lp;
        /// <summary>
        /// Null until an accepted NLP solve improves the incumbent. After that it holds a value for
        /// every column of the working problem, used as the next start point and copied out at the
        /// end.
        /// </summary>
        Dictionary<string, double> bestNLPPoint;
        Dictionary<string, double> reducedCosts = new Dictionary<string, double>();
        /// <summary>
        /// The bounds handed to the NLP at its last solve, per column, so BoundsMovedSinceNLPSolve
        /// can measure how far the relaxation has tightened since then.
        /// </summary>
        readonly Dictionary<string, double[]> boundsAtNLPSolve = new Dictionary<string, double[]>();
        /// <summary>
        /// Rows InactiveRowAnalysis has switched off. ReloadLP switches them off again after each
        /// reload, and BoundUpdatePass leaves them off when it restores the rows it dropped for a
        /// pass.
        /// </summary>
        readonly HashSet<string> inactiveRows = new HashSet<string>();
        /// <summary>
        /// Picks the first-solve multi-start limit and, under MultiStartAtFirstLocalOnly, whether
        /// multi-start runs at all. It is cleared after the first NLP solve, whatever that solve's
        /// status.
        /// </summary>
        bool firstNLPSolve = true;
        Stopwatch runTime = new Stopwatch();

        public GPoolAlgorithm(GPoolAlgorithmControl control, IXLPMgr working, INLPSolverService nlpService,
            GPoolConvexRlxStructures structures, XpressControlData lpControls, StreamWriter log)
        {
            AlgorithmControl = control;
            this.working = working;
            nlp = nlpService;
            ConvexRlxStructures = structures;
            this.lpControls = lpControls;
            this.log = log;
            AlgorithmState = new GPoolAlgorithmState();
            AlgBoundUpdData = new GPoolAlgBoundUpdData();
        }

        public GPoolAlgorithmControl AlgorithmControl { get; private set; }
        public GPoolAlgorithmState AlgorithmState { get; private set; }
        public GPoolAlgBoundUpdData AlgBoundUpdData { get; private set; }
        public IAlgProgressStatus AlgorithmProgressMonitor { get; set; }
        public bool InitialCR { get; set; }
        public GPoolConvexRlxStructures ConvexRlxStructures { get; set; }

        GPoolAlgBoundUpdControl BndCtl { get { return AlgorithmControl.AlgBoundUpdateControls; } }
        IXLPMgr CR { get { return ConvexRlxStructures.ConvexRelaxationXNLP; } }
        int SummaryLevel { get; set; }

        /// <summary>Progress calls go to the monitor, none under the initial-confidence run.</summary>
        void Progress(Action<IAlgProgressStatus> call)
        {
            if (AlgorithmProgressMonitor != null && !InitialCR)
                call(AlgorithmProgressMonitor);
        }

        void Log(int level, string format, params object[] args)
        {
            if (log != null && SummaryLevel >= level)
                log.WriteLine(format, args);
        }

        /// <summary>
        /// Checked after each candidate and after each pass, so a halt raised while a pass runs
        /// stops it at the next check.
        /// </summary>
        bool Halted { get { return AlgorithmState.AlgorithmHalt != (int)GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltNo; } }

        public void InitializeGPoolAlgorithm()
        {
            AlgorithmState.Reset();
            SummaryLevel = ConvexRlxStructures.SummaryLevel;
            inactiveRows.Clear();
            AlgBoundUpdData.LastPassReduction.Clear();
            AlgBoundUpdData.ActiveRLTCandidates = null;
            firstNLPSolve = true;
            bestNLPPoint = null;
            runTime = Stopwatch.StartNew();
            Log(1, "GO algorithm initialisation");
            Progress(m => m.SetStatusMessage(Strings.GPoolAlgInit));

            // The control's bound is the starting incumbent. An NLP objective replaces it only
            // when strictly larger, or when equal while no point has yet been saved.
            AlgorithmState.NLPObjectiveValue = AlgorithmControl.InitialNLPObjBound;
            // Under InitialCR, or without the integrated solver, no NLP is solved here and the
            // incumbent stays at that bound.
            if (!InitialCR && AlgorithmControl.IntegrateNLPSolver)
            {
                nlp.ActivateSolver();
                nlp.LoadBaseNLP(working, AlgorithmControl.ModelXMPSname);
                if (AlgorithmControl.PerformInitialNLPSolution)
                    SolveNLP();
            }

            lp = lpControls.Problem;
            // The objective rows must exist before LoadLP copies the relaxation. The cut row
            // starts off because only bound-update passes switch it on.
            AddObjectiveRows();
            lp.LoadLP(CR);
            lp.SetRowActive(ObjCutRow, false);
            lp.SetRowActive(ObjCapRow, AlgorithmControl.ApplyCRObjUpperBnd);
            // A failed solve returns before AlgorithmInitialized is set, so MultiPassAlgorithm
            // will not run. LP status 2 is reported as an infeasible relaxation, and any other
            // status as a solve failure.
            if (!SolveCR())
            {
                // under the initial confidence the caller loosens the bounds and retries
                if (!InitialCR)
                    AlgorithmState.AlgorithmHalt = (int)(AlgorithmState.LastLPSolutionStatus == 2
                        ? GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltCRInfeasible
                        : GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltCRFailure);
                Log(1, "Convex relaxation not solved: LP status {0}", AlgorithmState.LastLPSolutionStatus);
                return;
            }
            // This solve is only logged and stores no state. SetObjectiveRow(true) is restored
            // before the gap is computed.
            if (AlgorithmControl.SolveMinCaseBaseCR)
            {
                lp.SetObjectiveRow(false);
                if (lp.SolveLP(AlgorithmControl.LPAlgorithmBaseCR) == 1)
                    Log(1, "Minimum of the base convex relaxation objective = {0:G10}", lp.ObjectiveValue);
                lp.SetObjectiveRow(true);
            }
            AlgorithmState.UpdateGap();
            AlgorithmState.AlgorithmInitialized = true;
            Log(1, "Initial NLP objective = {0:G10}, convex relaxation objective = {1:G10}, gap = {2:G6} %",
                AlgorithmState.NLPObjectiveValue, AlgorithmState.ConvexRlxObjectiveValue, AlgorithmState.OptimalityGapRelPct);
            Progress(m => { m.UpdateStatusDisplay(); m.RefreshProgressGraph(); });
        }

        /// <summary>Objective cap (objective &lt;= DefaultCRObjUpperBnd) and cut (objective &gt;= best NLP) rows: the
        /// objective's linear terms, their bounds moved by its RHS.</summary>
        void AddObjectiveRows()
        {
            // The cut row's -Infinity bound leaves it free until BoundUpdatePass sets it from the
            // incumbent. The cap's bound is DefaultCRObjUpperBnd plus the objective's Rhs, the
            // same shift the cut gets: with a bound of 100 and Rhs 5, the linear terms must stay
            // within 105. Only linear terms are copied.
            foreach (string name in new[] { ObjCapRow, ObjCutRow })
            {
                IXLPEquation old = CR.IEquationCollection.EqnNameLookup(name);
                if (old != null)
                    CR.RemoveEquation(old);
                IXLPEquation e = CR.AddEquation(name, name == ObjCapRow ? XLPEquation.EqnTypeLE : XLPEquation.EqnTypeGE,
                    name == ObjCapRow ? AlgorithmControl.DefaultCRObjUpperBnd + CR.ObjectiveRow.Rhs : -XLPMgr.Infinity);
                foreach (var t in CR.ObjectiveRow.LinearTerms)
                    e.AddLinear(t.Key, t.Value);
            }
        }

        /// <summary>Solves the relaxation; on success records its objective, values and reduced costs.</summary>
        bool SolveCR()
        {
            var watch = Stopwatch.StartNew();
            lp.SetObjectiveRow(true);
            int status = lp.SolveLP(AlgorithmControl.LPAlgorithmBaseCR);
            AlgorithmState.LastLPSolutionStatus = status;
            AlgorithmState.LastLPSolverStatus = lp.LastSolverStatus;
            if (AlgorithmControl.TimingsLevel > 0)
                Log(1, "-- convex relaxation solve: {0:F3} s", watch.Elapsed.TotalSeconds);
            Log(4, "CR solve: status {0}, objective {1:G10}", status, status == 1 ? lp.ObjectiveValue : 0.0);
            // Status 1 is the only one treated as solved. On any other status, the previous
            // objective, values and reduced costs stay in place.
            if (status != 1)
                return false;
            // The analysis re-solves the LP, possibly more than once, so the final status is
            // checked again below instead of relying on the first solve. Under InitialCR no rows
            // are switched off.
            if (!InitialCR)
                InactiveRowAnalysis();
            if (lp.LastSolutionStatus != 1)
                return false;
            AlgorithmState.ConvexRlxObjectiveValue = lp.ObjectiveValue;
            // Solution values are stored in the relaxation's columns because SolutionBinding later
            // evaluates rows from them, after bound-update solves have overwritten the LP's own
            // solution.
            foreach (IXLPVariable v in CR.IVariableCollection)
                v.Value = lp.ColumnValue(v.Name);
            CR.INonLinearModel.EvaluateModel();
            reducedCosts = CR.IVariableCollection.Cast<IXLPVariable>().ToDictionary(v => v.Name, v => lp.ReducedCost(v.Name));
            AlgBoundUpdData.ActiveRLTCandidates = null;
            return true;
        }

        /// <summary>
        /// The tolerance is relative, scaled by the bound's magnitude when that exceeds 1. With
        /// tolerance 1e-6, an upper bound of 500 allows activity up to 500.0005; strict tests use
        /// 1e-9.
        /// </summary>
        bool Violated(IXLPEquation row, bool strict)
        {
            double act = lp.RowActivity(row.Name);
            double tol = strict ? 1.0e-9 : AlgorithmControl.LPBoundViolationTol;
            return act < row.RowLower - tol * Math.Max(1.0, Math.Abs(row.RowLower))
                || act > row.RowUpper + tol * Math.Max(1.0, Math.Abs(row.RowUpper));
        }

        /// <summary>The activity lies on one of the row's bounds.</summary>
        static bool AtBound(IXLPEquation row, double act)
        {
            // Same scaling as Violated: a lower bound of 0 matches within 1e-7, and an upper bound
            // of 2000 within 2e-4.
            const double tol = 1.0e-7;
            return Math.Abs(act - row.RowLower) <= tol * Math.Max(1.0, Math.Abs(row.RowLower))
                || Math.Abs(act - row.RowUpper) <= tol * Math.Max(1.0, Math.Abs(row.RowUpper));
        }

        /// <summary>Binding at the LP's last solution.</summary>
        bool Binding(IXLPEquation row) { return AtBound(row, lp.RowActivity(row.Name)); }

        /// <summary>Rows of the relaxation the analysis may deactivate, with their strictness.</summary>
        IEnumerable<Tuple<IXLPEquation, bool>> DeactivationCandidates()
        {
            // Strategy 1 offers only envelope rows. Otherwise every RLT row is offered, plus
            // envelope rows when CRselectiveCEdeactivation is set. Each row comes with the
            // strictness its violation test will use.
            if (AlgorithmControl.CRPartialDeactivationStrategy != 1)
                foreach (GPoolRLTRow r in ConvexRlxStructures.RLTRows)
                    yield return Tuple.Create(r.Row, AlgorithmControl.RLTviolationTestStrict);
            if (AlgorithmControl.CRselectiveCEdeactivation || AlgorithmControl.CRPartialDeactivationStrategy == 1)
                foreach (GPoolWTerm t in ConvexRlxStructures.WTerms.Values)
                    foreach (IXLPEquation e in t.Envelope)
                        yield return Tuple.Create(e, AlgorithmControl.CEviolationTestStrict);
        }

        void SetActive(IXLPEquation row, bool active)
        {
            // The LP and inactiveRows must change together, since ReloadLP and BoundUpdatePass
            // rebuild row states from the set.
            lp.SetRowActive(row.Name, active);
            if (active)
                inactiveRows.Remove(row.Name);
            else
                inactiveRows.Add(row.Name);
            if (AlgorithmControl.LogRLTDropping && log != null)
                log.WriteLine("    {0} {1}", active ? "reactivated" : "deactivated", row.Name);
        }

        /// <summary>
        /// Slack RLT (and envelope) rows are deactivated and the relaxation re-solved; rows the new
        /// solution violates come back, for at most PostCRInactiveRLTAnalysisRepeat rounds.
        /// </summary>
        void InactiveRowAnalysis()
        {
            int repeat = AlgorithmControl.PostCRInactiveRLTAnalysisRepeat;
            if (repeat <= 0)
                return;
            var candidates = DeactivationCandidates().ToList();
            var returned = new HashSet<string>();
            double prevObj = lp.ObjectiveValue;
            // Rows not binding at the solution just found are switched off. Rows already off are
            // left as they are.
            foreach (var c in candidates)
                if (!inactiveRows.Contains(c.Item1.Name) && !Binding(c.Item1))
                    SetActive(c.Item1, false);
            for (int round = 0; round < repeat; round++)
            {
                // If the reduced LP fails, all candidates are switched back on and the full LP is
                // solved again, so the caller checks the full relaxation's status.
                if (lp.SolveLP(AlgorithmControl.LPAlgorithmBaseCR) != 1)
                {
                    foreach (var c in candidates)
                        SetActive(c.Item1, true);
                    lp.SolveLP(AlgorithmControl.LPAlgorithmBaseCR);
                    break;
                }
                var back = candidates.Where(c => inactiveRows.Contains(c.Item1.Name) && Violated(c.Item1, c.Item2)).ToList();
                // No switched-off row is violated, so the current solution also satisfies those
                // rows and the analysis ends.
                if (back.Count == 0)
                    break;
                foreach (var c in back)
                {
                    SetActive(c.Item1, true);
                    returned.Add(c.Item1.Name);
                }
                double obj = lp.ObjectiveValue;
                // On the last round, or when the objective has barely moved (1000 to 1000.05 is a
                // 5e-5 relative change), the LP is re-solved once with the returned rows so its
                // solution reflects them.
                if (round == repeat - 1
                    || Math.Abs(obj - prevObj) / Math.Max(1.0, Math.Abs(prevObj)) < AlgorithmControl.RelativeDeltaSuccCRObjValTol)
                {
                    lp.SolveLP(AlgorithmControl.LPAlgorithmBaseCR);
                    break;
                }
                prevObj = obj;
                // Strategy 1 switches off again any returned rows that are slack at this solution.
                if (AlgorithmControl.CRSuccRLTReDeactivationStrategy == 1)
                    foreach (var c in candidates)
                        if (!inactiveRows.Contains(c.Item1.Name) && returned.Contains(c.Item1.Name) && !Binding(c.Item1))
                            SetActive(c.Item1, false);
            }
            AlgorithmState.LastLPSolutionStatus = lp.LastSolutionStatus;
            AlgorithmState.LastLPSolverStatus = lp.LastSolverStatus;
        }

        /// <summary>Writes the working NLP's MS_ options from the algorithm controls.</summary>
        void SetMultiStartOptions(bool first)
        {
            // Every value is sent as its ToString text. Only MS_MAXSOLVE depends on whether this
            // is the first solve.
            GPoolAlgorithmControl c = AlgorithmControl;
            var options = new Dictionary<string, object>
            {
                { "MS_MAXSOLVE", first ? c.MultiStart1stNLPLimit : c.MultiStartNon1stNLPLimit },
                { "MS_RANDOMSEED", c.MultiStartRandSeed }, { "MS_MAXLOCAL", c.MultiStartMaxLocalSave },
                { "MS_RANDOMVAR", c.MultiStarVarToRandomize }, { "MS_MAXTRIAL", c.MultiStartMaxTrialPoints },
                { "MS_DISTFILTER", c.MultiStartDistFilter }, { "MS_MERITFILTER", c.MultiStartMeritFilter },
                { "MS_BASINOVERLAP", c.MultiStartBasinOverlap }, { "MS_BASINDECREASE", c.MultiStartBasinDecrease },
                { "MS_DISTFACTOR", c.MultiStartDistFactor }, { "MS_THRESHOLDDECR", c.MultiStartThresholdDecrease },
                { "MS_POINTGEN", c.MultiStartPointDistFunc }, { "MS_K1", c.MultiStartK1 }, { "MS_K2", c.MultiStartK2 },
                { "MS_LINEARMERIT", c.MultiStartLinearMerit }, { "MS_SHOWPLOT", c.MultiStartShowPlot },
                { "MS_MAXSOLVENOIMP", c.MultiStartMaxSolverNoImprove }, { "MS_COMPAREALG", c.MultiStartCompareAlg },
                { "MS_COMPARETOL", c.MultiStartCompareTol },
            };
            foreach (var kv in options)
                nlp.SetSolverOption(kv.Key, kv.Value.ToString());
        }

        /// <summary>An NLP solve (multi-start per MultiStartStrategy) within the current relaxation bounds.</summary>
        void SolveNLP()
        {
            var watch = Stopwatch.StartNew();
            Progress(m => m.SetStatusMessage(Strings.RunningNLP));
            // Bounds come from the relaxation for the columns it has, and from the working problem
            // otherwise. The start point (the best point, or the column's own value) is clipped
            // into those bounds, so 12 with bounds [0, 10] starts at 10.
            foreach (IXLPVariable v in working.IVariableCollection)
            {
                IXLPVariable c = CR.IVariableCollection.VarNameLookup(v.Name);
                double lo = c != null ? c.BoundLower : v.BoundLower, up = c != null ? c.BoundUpper : v.BoundUpper;
                nlp.UpdateBounds(v.Name, lo, up);
                double start = bestNLPPoint != null ? bestNLPPoint[v.Name] : v.Value;
                nlp.SetStartingPoint(v.Name, Math.Min(Math.Max(start, lo), up));
                boundsAtNLPSolve[v.Name] = new[] { lo, up };
            }
            var strategy = AlgorithmControl.MultiStartStrategy;
            // Multi-start runs on every solve under AllNLPMultiStarts, or only on the first solve
            // under MultiStartAtFirstLocalOnly. Other strategies always use a single local solve.
            bool multiStart = strategy == GPoolAlgorithmControl.eMultiStartStrategy.AllNLPMultiStarts
                || (strategy == GPoolAlgorithmControl.eMultiStartStrategy.MultiStartAtFirstLocalOnly && firstNLPSolve);
            if (multiStart)
            {
                SetMultiStartOptions(firstNLPSolve);
                nlp.MultiStartSolveNLP();
            }
            else
                nlp.SolveNLP();
            firstNLPSolve = false;
            eNLPSolverSolutionStatus status = nlp.GetSolutionStatus();
            if (AlgorithmControl.TimingsLevel > 0)
                Log(1, "-- NLP solve: {0:F3} s", watch.Elapsed.TotalSeconds);
            Log(4, "NLP solve: status {0}, objective {1:G10}", status, nlp.GetNLPObjectiveValue());
            // Only Optimal or Normal status is accepted. Otherwise the incumbent and the best
            // point stay unchanged.
            if (status != eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Optimal
                && status != eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Normal)
                return;
            double obj = nlp.GetNLPObjectiveValue();
            // Higher is better here. Equality is accepted while no point is saved, so an NLP that
            // matches the starting bound still yields a best point.
            if (obj > AlgorithmState.NLPObjectiveValue || (bestNLPPoint == null && obj == AlgorithmState.NLPObjectiveValue))
            {
                AlgorithmState.NLPObjectiveValue = obj;
                bestNLPPoint = working.IVariableCollection.Cast<IXLPVariable>().ToDictionary(v => v.Name, v => nlp.GetColumnValue(v.Name));
            }
        }

        public void MultiPassAlgorithm()
        {
            // Nothing runs under InitialCR, before a successful initialisation, or after a halt.
            if (InitialCR || !AlgorithmState.AlgorithmInitialized || Halted)
                return;
            int maxPasses = BndCtl.NumberBoundUpdatePasses;
            Progress(m => { m.ResetPassProgress(); m.SetMaxPassProgress(Math.Max(1, maxPasses)); });
            // With no previous objective, only the gap and pass-limit rules can apply before the
            // first pass.
            if (!StopRule(maxPasses, null))
                while (true)
                {
                    int pass = ++AlgorithmState.CurrentBoundMinMaxPass;
                    Progress(m => m.SetStatusMessage(String.Format(Strings.PassProgress, pass, maxPasses, (int)runTime.Elapsed.TotalSeconds)));
                    // With frequency 3, the relaxation is re-solved on passes 3, 6, 9 and so on; 0
                    // turns re-solving off.
                    bool resolveCR = AlgorithmControl.ConvexRlxReSolveUpdatePassFrequency > 0
                        && pass % AlgorithmControl.ConvexRlxReSolveUpdatePassFrequency == 0;
                    // the objective at the last re-solve; none (1e30) on a pass that does not re-solve
                    double crBefore = resolveCR ? AlgorithmState.ConvexRlxObjectiveValue : 1.0e30;
                    // A false result means a halt during the pass, which ends the run with no
                    // completion status.
                    if (!BoundUpdatePass(pass))
                        return;
                    // Bounds have changed, so the relaxation is renewed and reloaded before any
                    // further solve.
                    RenewRelaxation();
                    // The NLP is re-solved on its own frequency, and only when the relaxation's
                    // bounds have moved past NLPResolveTolerance since its last solve.
                    if (AlgorithmControl.IntegrateNLPSolver && AlgorithmControl.NLPReSolveUpdatePassFrequency > 0
                        && pass % AlgorithmControl.NLPReSolveUpdatePassFrequency == 0 && BoundsMovedSinceNLPSolve())
                        SolveNLP();
                    if (resolveCR && !SolveCR())
                    {
                        AlgorithmState.AlgorithmHalt = (int)GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltCRFailure;
                        return;
                    }
                    AlgorithmState.BoundMinMaxPassesCompleted = pass;
                    AlgorithmState.UpdateGap();
                    Log(1, "Pass {0}: NLP objective = {1:G10}, convex relaxation objective = {2:G10}, gap = {3:G6} %, bound delta norm = {4:G6}",
                        pass, AlgorithmState.NLPObjectiveValue, AlgorithmState.ConvexRlxObjectiveValue,
                        AlgorithmState.OptimalityGapRelPct, AlgorithmState.LastPassBoundDeltaNorm);
                    Progress(m => { m.StepPassProgress(); m.UpdateStatusDisplay(); m.RefreshProgressGraph(); });
                    if (Halted)
                        return;
                    if (StopRule(maxPasses, crBefore))
                        break;
                    // An interrupt from the monitor ends the run without a completion status and
                    // without marking pass progress complete.
                    bool interrupt = false;
                    Progress(m => interrupt = m.CheckPassInterrupt());
                    if (interrupt)
                        return;
                }
            Progress(m => m.SetPassProgessComplete());
        }

        /// <summary>
        /// The stop rules, in order: a small gap; after a pass (crBefore set) a small relative change
        /// of the relaxation objective since its last re-solve (on passes that re-solve it, from
        /// NumPassBeforeCRObjDeltaCheck on) or bound delta norm; the pass limit.
        /// </summary>
        bool StopRule(int maxPasses, double? crBefore)
        {
            // The gap is refreshed first, then rules are tried in order and only the first match
            // sets a status; the result is true once any completion status is set. Example: a last
            // re-solve objective of 1000 and a new one of 999.5 give a relative change of 5e-4,
            // tested against RelativeDeltaCRObjValTol. The bound delta norm is tested on every
            // pass, whether or not it re-solved.
            AlgorithmState.UpdateGap();
            int pass = AlgorithmState.CurrentBoundMinMaxPass;
            if (AlgorithmState.OptimalityGapRelPct <= AlgorithmControl.OptimalityGapStopTolerance)
                Complete(GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedCROptimalityGapSmall);
            else if (crBefore.HasValue && ((pass >= AlgorithmControl.NumPassBeforeCRObjDeltaCheck && crBefore.Value != 1.0e30
                         && Math.Abs(crBefore.Value - AlgorithmState.ConvexRlxObjectiveValue) / Math.Max(1.0, Math.Abs(crBefore.Value))
                            < AlgorithmControl.RelativeDeltaCRObjValTol)
                     || AlgorithmState.LastPassBoundDeltaNorm < AlgorithmControl.MultiPassStopTolerance))
                Complete(GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedBndsWithinTolerance);
            else if (pass >= maxPasses)
                Complete(GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedMaximumPasses);
            return AlgorithmState.AlgCompletionStatus != GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedNotApplicable;
        }

        /// <summary>
        /// On any completion, if requested and a working directory is set, a copy of the working
        /// problem is written with the relaxation's bounds and the best NLP point. The working
        /// problem itself is not altered.
        /// </summary>
        void Complete(GPoolAlgorithmState.eGPoolAlgCompletionStatus status)
        {
            AlgorithmState.AlgCompletionStatus = status;
            if (status == GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedCROptimalityGapSmall)
                Progress(m => m.SetStatusMessage(String.Format(Strings.GlobalOptimizationConvergence, runTime.Elapsed)));
            Log(1, "GO algorithm completed: {0} after {1} passes", status, AlgorithmState.BoundMinMaxPassesCompleted);
            if (AlgorithmControl.ReWriteXmpsAtSolution && AlgorithmControl.WorkingDir != null)
            {
                IXLPMgr solved = working.Copy();
                CopyBoundsAndValues(solved, true, true);
                XMPSManager.WriteMPSFile(solved, Path.Combine(AlgorithmControl.WorkingDir, AlgorithmControl.ModelXMPSname + "_GO.mps"));
            }
        }

        bool BoundsMovedSinceNLPSolve()
        {
            // Euclidean norm of all bound moves of columns still in the relaxation: a lower bound
            // raised by 3 and an upper bound lowered by 4 give 5, which is compared with
            // NLPResolveTolerance.
            double sum = 0.0;
            foreach (var kv in boundsAtNLPSolve)
            {
                IXLPVariable c = CR.IVariableCollection.VarNameLookup(kv.Key);
                if (c != null)
                    sum += Math.Pow(c.BoundLower - kv.Value[0], 2) + Math.Pow(c.BoundUpper - kv.Value[1], 2);
            }
            return Math.Sqrt(sum) > AlgorithmControl.NLPResolveTolerance;
        }

        /// <summary>The envelope/RLT renewal per CRMatrixUpdateMode, then the relaxation reloaded.</summary>
        void RenewRelaxation()
        {
            // NoUpdatesMode skips renewal. Otherwise the two flags passed to Renew follow from the
            // mode, and the LP is reloaded because it was built from the relaxation before
            // renewal.
            var mode = AlgorithmControl.CRMatrixUpdateMode;
            if (mode == GPoolAlgorithmControl.eCRMatrixUpdateMode.NoUpdatesMode)
                return;
            ConvexRlxStructures.Renew(mode != GPoolAlgorithmControl.eCRMatrixUpdateMode.IncrementalModeBndsOnly,
                mode == GPoolAlgorithmControl.eCRMatrixUpdateMode.IncrementalMode);
            ReloadLP();
        }

        void ReloadLP()
        {
            // Loading rebuilds the LP from the relaxation, so the deactivated rows and the cap and
            // cut settings chosen at initialisation are applied again.
            lp.LoadLP(CR);
            foreach (string row in inactiveRows)
                lp.SetRowActive(row, false);
            lp.SetRowActive(ObjCutRow, false);
            lp.SetRowActive(ObjCapRow, AlgorithmControl.ApplyCRObjUpperBnd);
        }

        /// <summary>Minimises and maximises each candidate over the relaxation under the objective cut.</summary>
        bool BoundUpdatePass(int pass)
        {
            List<string> candidates = SelectCandidates();
            Progress(m => { m.ResetBndUpdProgress(); m.SetMaxBndUpdProgress(Math.Max(1, candidates.Count)); });
            // Under NoUpdatesMode, the bounds are saved here and restored at the end. Tightening
            // then helps only later LPs of this pass and the reduction figures, not the relaxation
            // beyond it.
            var saved = AlgorithmControl.CRMatrixUpdateMode == GPoolAlgorithmControl.eCRMatrixUpdateMode.NoUpdatesMode
                ? CR.IVariableCollection.Cast<IXLPVariable>().ToDictionary(v => v.Name, v => new[] { v.BoundLower, v.BoundUpper }) : null;
            var dropped = RowsLeftOutOfBoundUpdates();
            foreach (string row in dropped)
                lp.SetRowActive(row, false);
            // An incumbent at or below -1e20 counts as none, and the cut row stays off.
            if (AlgorithmState.NLPObjectiveValue > -1.0e20)
            {
                double best = AlgorithmState.NLPObjectiveValue;
                // The cut lets the objective fall slightly below the incumbent. With incumbent
                // 1000 and factor 1e-4 it sits at 999.9; with factor 0, the floor of 1e-7 × 1000
                // puts it at 999.9999, shifted by Rhs as the cap is.
                double relax = Math.Max(AlgorithmControl.LPBoundUpdateObjRelaxFactor * Math.Abs(best), 1.0e-7 * Math.Max(1.0, Math.Abs(best)));
                lp.SetRowActive(ObjCutRow, true);
                lp.SetRowBounds(ObjCutRow, best - relax + CR.ObjectiveRow.Rhs, XLPMgr.Infinity);
            }
            double norm = 0.0;
            AlgBoundUpdData.LastPassReduction.Clear();
            foreach (string name in candidates)
            {
                IXLPVariable v = CR.IVariableCollection[name];
                double lo = v.BoundLower, up = v.BoundUpper;
                // Candidates are processed in order, and each LP already sees the bounds tightened
                // for earlier candidates. An LP failure returns the old bound, so nothing moves.
                double newLo = Optimise(name, false, lo), newUp = Optimise(name, true, up);
                // Bounds only move inward, and the upper bound never falls below the lower: [0,
                // 10] with LP results 2 and 9 becomes [2, 9], while results 5 and 4 give [5, 5].
                if (newLo > lo || newUp < up)
                {
                    newLo = Math.Max(lo, newLo);
                    newUp = Math.Max(newLo, Math.Min(up, newUp));
                    v.BoundLower = newLo;
                    v.BoundUpper = newUp;
                    lp.SetColumnBounds(name, newLo, newUp);
                    if (AlgorithmControl.LogBoundUpdateMatrixEdits)
                        Log(0, "    bounds of {0}: [{1:G10}, {2:G10}]", name, newLo, newUp);
                    Log(3, "    pass {0}: {1} [{2:G8}, {3:G8}] -> [{4:G8}, {5:G8}]", pass, name, lo, up, newLo, newUp);
                }
                // The range is clipped to the infinity value and floored at 1 in the norm: a
                // reduction of 2 on a range of 10 adds 0.04 to the squared sum.
                double range = Math.Min(up, XLPMgr.Infinity) - Math.Max(lo, -XLPMgr.Infinity);
                double reduction = (newLo - lo) + (up - newUp);
                AlgBoundUpdData.LastPassReduction[name] = reduction;
                norm += Math.Pow(reduction / Math.Max(1.0, range), 2);
                // Dropped rows that the latest LP solution violates are brought back for the
                // remaining candidates of this pass.
                if (AlgorithmControl.PerformInactiveRLTAnalysisAfterEachBndUpdate && BndCtl.RefreshActiveRLTConstraintSetBndUpd)
                    RefreshDroppedRows(dropped);
                Progress(m => m.StepBndUpdProgress());
                if (Halted)
                    return false;
            }
            AlgorithmState.LastPassBoundDeltaNorm = Math.Sqrt(norm);
            if (BndCtl.PerformDetailedQualityBoundUpdates && AlgBoundUpdData.QualBoundUpdateEvaluator != null)
                NarrowQualityBounds();
            if (saved != null)
                foreach (IXLPVariable v in CR.IVariableCollection)
                {
                    v.BoundLower = saved[v.Name][0];
                    v.BoundUpper = saved[v.Name][1];
                    lp.SetColumnBounds(v.Name, v.BoundLower, v.BoundUpper);
                }
            // Dropped rows come back on, except those InactiveRowAnalysis is holding off. The cut
            // is then switched off, so later relaxation solves are not restricted by it.
            foreach (string row in dropped)
                lp.SetRowActive(row, !inactiveRows.Contains(row));
            lp.SetRowActive(ObjCutRow, false);
            Progress(m => m.SetBndUpdProgressComplete());
            return true;
        }

        /// <summary>The quality bound evaluator on the working problem under the relaxation's bounds; narrowed bounds go to the relaxation.</summary>
        void NarrowQualityBounds()
        {
            // The probe is a copy of the working problem carrying the relaxation's bounds, without
            // the best point. Each variable the evaluator returns has its bounds written into the
            // relaxation and the LP as given.
            IXLPMgr probe = working.Copy();
            CopyBoundsAndValues(probe, false, true);
            foreach (IXLPVariable q in AlgBoundUpdData.QualBoundUpdateEvaluator.EvaluateQualityBounds(probe))
            {
                IXLPVariable c = CR.IVariableCollection[q.Name];
                c.BoundLower = q.BoundLower;
                c.BoundUpper = q.BoundUpper;
                lp.SetColumnBounds(q.Name, q.BoundLower, q.BoundUpper);
            }
        }

        /// <summary>Min or max of one column over the relaxation; the old bound when the LP fails.</summary>
        double Optimise(string column, bool maximise, double fallback)
        {
            // Non-zero solver statuses are recorded. On any LP status other than 1, the caller's
            // bound comes back unchanged.
            lp.SetObjectiveColumn(column, maximise);
            int status = lp.SolveLP(AlgorithmControl.LPAlgorithmBoundUpdates);
            if (lp.LastSolverStatus != 0)
                AlgorithmState.LastLPSolverStatus = lp.LastSolverStatus;
            Log(4, "    {0} {1}: status {2}", maximise ? "max" : "min", column, status);
            return status == 1 ? lp.ObjectiveValue : fallback;
        }

        /// <summary>RLT rows (DropInactiveNRLT / LRLT) and envelope rows (RLTDroppingCEstrategy) left out of the bound-update LPs.</summary>
        List<string> RowsLeftOutOfBoundUpdates()
        {
            var rows = new List<string>();
            // A relaxation objective of 1e30 is taken as no solution to test rows against, so
            // nothing is dropped.
            if (AlgorithmState.ConvexRlxObjectiveValue == 1.0e30)
                return rows;
            foreach (GPoolRLTRow r in ConvexRlxStructures.RLTRows)
                if (((r.Kind == "NRLT" && BndCtl.DropInactiveNRLT) || (r.Kind == "LRLT" && BndCtl.DropInactiveLRLT))
                    && !SolutionBinding(r.Row))
                    rows.Add(r.Row.Name);
            // Strategy 1 drops the envelope rows InactiveRowAnalysis has switched off. Any larger
            // value drops those not binding at the stored relaxation solution.
            if (BndCtl.RLTDroppingCEstrategy > 0)
                foreach (GPoolWTerm t in ConvexRlxStructures.WTerms.Values)
                    foreach (IXLPEquation e in t.Envelope)
                        if (BndCtl.RLTDroppingCEstrategy == 1 ? inactiveRows.Contains(e.Name) : !SolutionBinding(e))
                            rows.Add(e.Name);
            return rows;
        }

        /// <summary>Binding at the last relaxation solution (values kept in the CR columns).</summary>
        bool SolutionBinding(IXLPEquation row) { return AtBound(row, row.Evaluate()); }

        void RefreshDroppedRows(List<string> dropped)
        {
            // The test uses the latest LP solution with the loose tolerance. Rows brought back
            // stay in the dropped list and are settled at the end of the pass.
            foreach (string row in dropped)
            {
                IXLPEquation e = CR.IEquationCollection[row];
                if (Violated(e, false))
                    lp.SetRowActive(row, true);
            }
        }

        /// <summary>The candidate columns of a pass, filtered and ordered per the bound update controls.</summary>
        public List<string> SelectCandidates()
        {
            var structures = ConvexRlxStructures;
            var all = new List<string>();
            // Original mode returns the product columns with no screening, thresholds, ordering or
            // cap.
            if (BndCtl.OriginalModeCandidateList)
                return new List<string>(structures.ProductColumns);
            if (BndCtl.UpdatePassScreenAll)
                all.AddRange(structures.ProductColumns);
            else
                foreach (IXLPVariable v in CR.IVariableCollection)
                {
                    // W-term columns need the Wvar screen, and MRLT terms also need
                    // IncludeMRLTVarsAsCandidates; other RLT terms are never picked here. Other
                    // names are tested by prefix in the order PURC, SELL, then any S.
                    GPoolWTerm w = structures.WTermOf(v);
                    bool pick = w != null
                        ? BndCtl.UpdatePassScreenWvar && (w.FromMRLT ? BndCtl.IncludeMRLTVarsAsCandidates : !w.FromRLT)
                        : v.Name.StartsWith("PURC") ? BndCtl.UpdatePassScreenPURC
                        : v.Name.StartsWith("SELL") ? BndCtl.UpdatePassScreenSELL
                        : v.Name.StartsWith("S") && BndCtl.UpdatePassScreenSxxx;
                    if (pick)
                        all.Add(v.Name);
                }
            // For each working equation with a product factor whose name starts with Q, its linear
            // and product-factor columns not starting with Q are added.
            if (BndCtl.QualBndIncidFlowsInCandList)
                foreach (IXLPEquation e in working.IEquationCollection)
                    if (e.ProductTerms.Any(t => t.Factors.Any(f => f.Name.StartsWith("Q"))))
                        all.AddRange(e.LinearTerms.Keys.Concat(e.ProductTerms.SelectMany(p => p.Factors))
                            .Select(f => f.Name).Where(n => !n.StartsWith("Q")));
            all = all.Distinct().ToList();

            var type = BndCtl.FilterCriterionPriority;
            Func<string, double> criterion = Criterion(type);
            // A column stays if it meets the priority type's threshold or, with combining, any of
            // the four thresholds. Types without a criterion keep every column.
            var kept = all.Where(n => PassesThreshold(type, n) ||
                (BndCtl.CombineUpdateSelectionCriteria && AllThresholdTypes().Any(t => PassesThreshold(t, n)))).ToList();
            // OnlyQSPGVars keeps only names whose first letter is Q, S, P or G.
            if (type == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.OnlyQSPGVars)
                kept = kept.Where(n => "QSPG".IndexOf(n[0]) >= 0).ToList();
            if (type == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTs
                || type == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTCEs)
            {
                // The list is cached until a relaxation solve clears it, unless rebuilding on each
                // pass is requested.
                if (AlgBoundUpdData.ActiveRLTCandidates == null || BndCtl.RefreshActiveRLTVarCandListEachPass)
                    AlgBoundUpdData.ActiveRLTCandidates = ActiveRowColumns(type == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTCEs);
                kept = kept.Where(AlgBoundUpdData.ActiveRLTCandidates.Contains).ToList();
            }
            if (criterion != null)
                kept = kept.OrderByDescending(criterion).ToList();
            // The cap counts the screened list before filtering: 40 columns at 25 % allow 10, and
            // a size limit of 6 lowers that to 6.
            int max = (int)Math.Ceiling(all.Count * BndCtl.MaxCandidateVarListSizePct / 100.0);
            if (BndCtl.MaxCandidateVarListSize > 0)
                max = Math.Min(max, BndCtl.MaxCandidateVarListSize);
            if (kept.Count > max)
                kept = kept.Take(max).ToList();
            // Padding adds screened columns that were not kept, in list order, until the cap is
            // reached.
            if (BndCtl.PadActiveSelectionListToMax)
                kept.AddRange(all.Where(n => !kept.Contains(n)).Take(Math.Max(0, max - kept.Count)).ToList());
            return kept;
        }

        static IEnumerable<GPoolAlgBoundUpdControl.UpdateSelectionFilterType> AllThresholdTypes()
        {
            return new[]
            {
                GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ObjContrib,
                GPoolAlgBoundUpdControl.UpdateSelectionFilterType.LargestBndRed,
                GPoolAlgBoundUpdControl.UpdateSelectionFilterType.MinRangeBnds,
                GPoolAlgBoundUpdControl.UpdateSelectionFilterType.BndGradient,
            };
        }

        /// <summary>
        /// Types other than the four returned here have no criterion, so they neither order nor
        /// filter the list.
        /// </summary>
        Func<string, double> Criterion(GPoolAlgBoundUpdControl.UpdateSelectionFilterType type)
        {
            switch (type)
            {
                case GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ObjContrib:
                    return n =>
                    {
                        double c;
                        // Columns absent from the objective's linear terms score 0.
                        CR.ObjectiveRow.LinearTerms.TryGetValue(CR.IVariableCollection[n], out c);
                        return Math.Abs(c) * Range(n);
                    };
                case GPoolAlgBoundUpdControl.UpdateSelectionFilterType.LargestBndRed:
                    return n =>
                    {
                        double r;
                        // These reductions are from the previous pass, since selection runs before
                        // the pass clears them. On the first pass every score is 0.
                        return AlgBoundUpdData.LastPassReduction.TryGetValue(n, out r) ? r : 0.0;
                    };
                case GPoolAlgBoundUpdControl.UpdateSelectionFilterType.MinRangeBnds:
                    return Range;
                case GPoolAlgBoundUpdControl.UpdateSelectionFilterType.BndGradient:
                    return n =>
                    {
                        double r;
                        return reducedCosts.TryGetValue(n, out r) ? Math.Abs(r) : 0.0;
                    };
                default:
                    return null;
            }
        }

        bool PassesThreshold(GPoolAlgBoundUpdControl.UpdateSelectionFilterType type, string name)
        {
            Func<string, double> criterion = Criterion(type);
            if (criterion == null)
                return true;
            double threshold;
            switch (type)
            {
                case GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ObjContrib: threshold = BndCtl.ObjContributionCriterionThreshold; break;
                case GPoolAlgBoundUpdControl.UpdateSelectionFilterType.LargestBndRed: threshold = BndCtl.LargestBndReductionCriterionThreshold; break;
                case GPoolAlgBoundUpdControl.UpdateSelectionFilterType.MinRangeBnds: threshold = BndCtl.MinBoundRangeCriterionThreshold; break;
                default: threshold = BndCtl.BoundGradientCriterionThreshold; break;
            }
            return criterion(name) >= threshold;
        }

        double Range(string name)
        {
            IXLPVariable v = CR.IVariableCollection[name];
            double m = ConvexRlxStructures.MaximumBoundMagnitude;
            // Infinite bounds are clipped to the structures' maximum magnitude: [-infinity, 50]
            // with magnitude 1000 gives 1050.
            return Math.Min(v.BoundUpper, m) - Math.Max(v.BoundLower, -m);
        }

        /// <summary>Columns of the RLT rows (and, with envelopes, of the envelope rows) binding at the last relaxation solution.</summary>
        List<string> ActiveRowColumns(bool withEnvelopes)
        {
            // Binding is tested against the values stored at the last relaxation solve. When a
            // binding row's column is a W term, that term's X and Y columns are added too.
            var rows = ConvexRlxStructures.RLTRows.Select(r => r.Row);
            if (withEnvelopes)
                rows = rows.Concat(ConvexRlxStructures.WTerms.Values.SelectMany(t => t.Envelope));
            var names = new HashSet<string>();
            foreach (IXLPEquation e in rows.Where(SolutionBinding))
                foreach (IXLPVariable v in e.LinearTerms.Keys)
                {
                    GPoolWTerm w = ConvexRlxStructures.WTermOf(v);
                    names.Add(v.Name);
                    if (w != null)
                    {
                        names.Add(w.X.Name);
                        names.Add(w.Y.Name);
                    }
                }
            return names.ToList();
        }

        void CopyBoundsAndValues(IXLPMgr target, bool values, bool bounds)
        {
            foreach (IXLPVariable v in target.IVariableCollection)
            {
                // Columns are matched by name. Values are copied only once a best point exists,
                // and only for columns that have an entry in it.
                IXLPVariable c = CR.IVariableCollection.VarNameLookup(v.Name);
                if (bounds && c != null)
                {
                    v.BoundLower = c.BoundLower;
                    v.BoundUpper = c.BoundUpper;
                }
                if (values && bestNLPPoint != null && bestNLPPoint.ContainsKey(v.Name))
                    v.Value = bestNLPPoint[v.Name];
            }
        }

        public void UpdateNLPWithBestStartingPointAndBounds()
        {
            // Without structures, or before initialisation, this does nothing. The controls choose
            // whether values, bounds or both reach the working problem.
            if (ConvexRlxStructures == null || !AlgorithmState.AlgorithmInitialized)
                return;
            CopyBoundsAndValues(working, AlgorithmControl.UpdateNLPwithValues, AlgorithmControl.UpdateNLPwithBounds);
        }

        public void FinalizeAlgorithm()
        {
            if (AlgorithmState.AlgorithmInitialized)
                Log(1, "GO algorithm finished: NLP objective = {0:G10}, convex relaxation objective = {1:G10}, status {2}",
                    AlgorithmState.NLPObjectiveValue, AlgorithmState.ConvexRlxObjectiveValue, AlgorithmState.AlgCompletionStatus);
            // Clearing the flag stops MultiPassAlgorithm and
            // UpdateNLPWithBestStartingPointAndBounds from doing anything until the next
            // initialisation.
            AlgorithmState.AlgorithmInitialized = false;
            if (log != null)
                log.Flush();
        }
    }
}
