/*
 * Provides the NLP solver service on an XSLP instance. LoadBaseNLP copies a problem into the
 * solver, either from memory or read from a model file, and keeps its columns and constraint rows.
 * SolveNLP then runs one local solve from the stored start point. MultiStartSolveNLP repeats local
 * solves from random points filtered by merit and basin distance, keeps the best distinct local
 * optima, and makes the best one the solution. The MS_ option values, start point, solution,
 * objective and status are shared between these calls, so LoadBaseNLP must run before
 * UpdateBounds, SetStartingPoint and any solve. The derived class wraps an XSLP taken from a host
 * handle instead of a new one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PimsGOxlp;
using XSLPDotNETOSconfig;

namespace PimsGOSolvers
{
    /// <summary>The NLP service on an XSLP instance of its own; local solves and the multi-start.</summary>
    public class GPoolNLPtoXSLPAdapter : INLPSolverService
    {
        /// <summary>
        /// One kept local optimum. Radius is the basin radius used by the distance filter; no start
        /// point that falls inside it is solved from.
        /// </summary>
        class LocalOptimum
        {
            public double[] X;
            public double Objective, Radius;
        }

        readonly XSLP solver;
        readonly TextWriter solverLog;
        readonly int summaryLevel;
        readonly INLPProgressStatus progress;
        /// <summary>
        /// These are the multi-start defaults. SetSolverOption overwrites or adds entries, and
        /// MultiStartSolveNLP reads them once at its start, truncating the count-like values to
        /// int.
        /// </summary>
        readonly Dictionary<string, double> options = new Dictionary<string, double>
        {
            { "MS_MAXSOLVE", 20 }, { "MS_RANDOMSEED", 123456789 }, { "MS_MAXLOCAL", 10 }, { "MS_RANDOMVAR", 0 },
            { "MS_MAXTRIAL", 1000 }, { "MS_DISTFILTER", 2 }, { "MS_MERITFILTER", 2 }, { "MS_BASINOVERLAP", 1 },
            { "MS_BASINDECREASE", 0.2 }, { "MS_DISTFACTOR", 1.0 }, { "MS_THRESHOLDDECR", 0.2 }, { "MS_POINTGEN", 0 },
            { "MS_K1", 400 }, { "MS_K2", 10 }, { "MS_LINEARMERIT", 1 }, { "MS_SHOWPLOT", 0 },
            { "MS_MAXSOLVENOIMP", 20 }, { "MS_COMPAREALG", 2 }, { "MS_COMPARETOL", 0.001 },
        };
        /// <summary>
        /// This is only a flag reported by ServiceActive; no solve checks it.
        /// </summary>
        bool active;
        string problemName;
        IXLPMgr model;
        IXLPVariable[] columns = new IXLPVariable[0];
        Dictionary<string, int> colIndex = new Dictionary<string, int>();
        IXLPEquation[] constraints = new IXLPEquation[0];
        double[] startPoint = new double[0], solution = new double[0];
        eNLPSolverSolutionStatus status = eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Unfinished;
        double objective;
        /// <summary>
        /// The objectives of the optima kept by the last multi-start, best first, as read by
        /// GetMultiStartObjValues.
        /// </summary>
        List<double> localObjValues = new List<double>();

        readonly string workDir;

        /// <summary>
        /// This public constructor gives the adapter an XSLP of its own; the protected one accepts
        /// any XSLP.
        /// </summary>
        public GPoolNLPtoXSLPAdapter(string sysDir, string workDir, TextWriter solverLog, int summaryLevel, INLPProgressStatus progress)
            : this(new XSLP(), sysDir, workDir, solverLog, summaryLevel, progress)
        {
        }

        protected GPoolNLPtoXSLPAdapter(XSLP solver, string sysDir, string workDir, TextWriter solverLog, int summaryLevel, INLPProgressStatus progress)
        {
            this.solver = solver;
            this.workDir = workDir;
            this.solverLog = solverLog;
            this.summaryLevel = summaryLevel;
            this.progress = progress;
        }

        public void ActivateSolver() { active = true; }
        public bool ServiceActive() { return active; }
        public void ReleaseSolver() { active = false; }

        public void LoadBaseNLP(IXLPMgr nlp, string name)
        {
            problemName = name;
            // With no problem in memory, the model file of that name is read from workDir, and its
            // objective row is taken from the reader.
            if (nlp == null)
            {
                // no problem in memory (standalone multi-start): the model file of that name in the working directory
                nlp = new XLPMgr();
                new XMPSManager { XLPDataMgr = nlp, MPSFileSpec = Path.Combine(workDir, name) }.ReadMPSFile();
                nlp.ObjectiveRow = XMPSManager.ObjectiveRowOf(nlp);
            }
            // The columns and rows below are taken from this copy, so later bound updates and the
            // column values written by Merit go to the copy's objects.
            model = nlp.Copy();
            columns = model.IVariableCollection.Cast<IXLPVariable>().ToArray();
            // This maps each column name to its position. ToDictionary throws if two columns share
            // a name.
            colIndex = Enumerable.Range(0, columns.Length).ToDictionary(j => columns[j].Name);
            // The solver is cleared so that loading again replaces the earlier problem instead of
            // adding to it.
            solver.Clear();
            foreach (IXLPVariable v in columns)
            {
                solver.AddColumn(v.Name, v.BoundLower, v.BoundUpper);
                solver.SetStart(v.Name, v.Value);
            }
            var rows = new List<IXLPEquation>();
            foreach (IXLPEquation e in model.IEquationCollection)
            {
                // Free and costed rows other than the objective are skipped entirely. The
                // objective row goes to the solver but not into constraints, so Merit penalises
                // constraint rows only.
                if (e != model.ObjectiveRow && (e.EqnType == XLPEquation.EqnTypeFree || e.EqnType == XLPEquation.EqnTypeCosted))
                    continue;
                if (e != model.ObjectiveRow)
                    rows.Add(e);
                solver.AddRow(e.Name, e.RowLower, e.RowUpper);
                foreach (var t in e.LinearTerms)
                    solver.AddLinear(e.Name, t.Key.Name, t.Value);
                foreach (var p in e.ProductTerms)
                    solver.AddProduct(e.Name, p.Coefficient, p.Factors.Select(f => f.Name).ToArray());
            }
            if (model.ObjectiveRow != null)
                solver.SetObjectiveRow(model.ObjectiveRow.Name);
            constraints = rows.ToArray();
            // The start point comes from the current column values. The solution equals it until
            // the first solve.
            startPoint = columns.Select(v => v.Value).ToArray();
            solution = (double[])startPoint.Clone();
        }

        public void LogNLPServiceSummary(StreamWriter os)
        {
            // The product-term count covers the constraint rows plus the objective row.
            os.WriteLine("NLP service (successive linear programming): problem {0}, {1} columns, {2} rows, {3} product terms",
                problemName, columns.Length, constraints.Length, constraints.Sum(e => e.ProductTerms.Count)
                + (model != null && model.ObjectiveRow != null ? model.ObjectiveRow.ProductTerms.Count : 0));
        }

        /// <summary>Sets an MS_ option; the value is a number in the current culture's format.</summary>
        public void SetSolverOption(string name, string value)
        {
            // A value that does not parse throws FormatException. Count options are later
            // truncated to int, so 20.9 acts as 20.
            options[name] = double.Parse(value, CultureInfo.CurrentCulture);
        }

        public eNLPSolverSolutionStatus GetSolutionStatus() { return status; }
        public double GetNLPObjectiveValue() { return objective; }
        /// <summary>
        /// An unknown column name throws KeyNotFoundException.
        /// </summary>
        public double GetColumnValue(string column) { return solution[Index(column)]; }

        public void GetMultiStartObjValues(double[] values)
        {
            // This fills the caller's array. Positions past the kept optima get -1e35: with two
            // optima and an array of four, the result is [o1, o2, -1e35, -1e35].
            for (int i = 0; i < values.Length; i++)
                values[i] = i < localObjValues.Count ? localObjValues[i] : -1.0e35;
        }

        int Index(string column) { return colIndex[column]; }

        /// <summary>
        /// The new bounds go both to the kept variable, whose bounds MultiStartSolveNLP uses to
        /// build its sampling box, and to the solver.
        /// </summary>
        public void UpdateBounds(string column, double lower, double upper)
        {
            IXLPVariable v = columns[Index(column)];
            v.BoundLower = lower;
            v.BoundUpper = upper;
            solver.SetBounds(column, lower, upper);
        }

        /// <summary>
        /// The value is only stored here; it reaches the solver at the next SolveNLP.
        /// </summary>
        public void SetStartingPoint(string column, double value) { startPoint[Index(column)] = value; }

        public void SolveNLP()
        {
            status = SolveFrom(startPoint, out solution, out objective);
        }

        /// <summary>
        /// Every column's start is set from the given point before solving, so no start from an
        /// earlier solve carries over.
        /// </summary>
        eNLPSolverSolutionStatus SolveFrom(double[] start, out double[] x, out double obj)
        {
            for (int j = 0; j < columns.Length; j++)
                solver.SetStart(columns[j].Name, start[j]);
            solver.Solve();
            x = columns.Select(v => solver.Value(v.Name)).ToArray();
            // the solver leaves out the objective row's RHS, minus the constant of the objective
            obj = solver.Objective - (model.ObjectiveRow == null ? 0.0 : model.ObjectiveRow.Rhs);
            // Statuses other than optimal, infeasible and unbounded are reported as Unfinished.
            // The Normal, Errors and Overflow values never come from here.
            var st = solver.Status == XSLP.StatusOptimal ? eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Optimal
                : solver.Status == XSLP.StatusInfeasible ? eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Infeasible
                : solver.Status == XSLP.StatusUnbounded ? eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Unbounded
                : eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Unfinished;
            if (solverLog != null && summaryLevel > 0)
                solverLog.WriteLine("NLP solve: {0}, objective {1}, {2} iterations", st, obj, solver.Iterations);
            return st;
        }

        /// <summary>Objective minus a penalty for the row violations at x (linear or squared).</summary>
        double Merit(double[] x, bool linear)
        {
            for (int j = 0; j < columns.Length; j++)
                columns[j].Value = x[j];
            double penalty = 0.0;
            foreach (IXLPEquation e in constraints)
            {
                double a = e.Evaluate(), viol = Math.Max(0.0, Math.Max(e.RowLower - a, a - e.RowUpper));
                penalty += linear ? viol : viol * viol;
            }
            return (model.ObjectiveRow == null ? 0.0 : model.ObjectiveRow.Evaluate()) - penalty;
        }

        static double Distance(double[] a, double[] b)
        {
            return Math.Sqrt(a.Select((v, j) => (v - b[j]) * (v - b[j])).Sum());
        }

        /// <summary>
        /// compareAlg 0 compares the Euclidean distance against a relative tolerance, 1 checks each
        /// coordinate, and any other value compares objectives. For example, with tol 0.001 and
        /// objectives 100 and 100.05, the difference 0.05 is within 0.001 × 101 = 0.101, so they
        /// count as the same.
        /// </summary>
        bool SameOptimum(LocalOptimum b, double[] x, double obj, int compareAlg, double tol)
        {
            switch (compareAlg)
            {
                case 0: return Distance(b.X, x) <= tol * (1.0 + Math.Sqrt(b.X.Sum(v => v * v)));
                case 1: return b.X.Select((v, j) => Math.Abs(v - x[j]) <= tol * (1.0 + Math.Abs(v))).All(s => s);
                default: return Math.Abs(b.Objective - obj) <= tol * (1.0 + Math.Abs(b.Objective));
            }
        }

        /// <summary>A value in [lo, up] drawn per MS_POINTGEN around the midpoint or the start value.</summary>
        static double Draw(Random rnd, int pointGen, double lo, double up, double start)
        {
            double centre = pointGen >= 3 ? start : 0.5 * (lo + up), u = rnd.NextDouble();
            switch (pointGen)
            {
                case 1:
                case 3:
                    // NextDouble is below 1, so 1 − u stays in (0, 1] and the logarithm is always
                    // defined.
                    double z = Math.Sqrt(-2.0 * Math.Log(1.0 - u)) * Math.Cos(2.0 * Math.PI * rnd.NextDouble());
                    return Math.Min(Math.Max(centre + z * (up - lo) / 6.0, lo), up);
                case 2:
                case 4:
                    if (up <= lo)
                        return lo;
                    return u < (centre - lo) / (up - lo) ? lo + Math.Sqrt(u * (up - lo) * (centre - lo))
                        : up - Math.Sqrt((1.0 - u) * (up - lo) * (up - centre));
                default:
                    return lo + u * (up - lo);
            }
        }

        /// <summary>
        /// Local solves from random trial points that pass the merit and distance filters; the best
        /// distinct local optima are kept and the best becomes the solution.
        /// </summary>
        public void MultiStartSolveNLP()
        {
            int maxSolve = (int)options["MS_MAXSOLVE"], maxTrial = (int)options["MS_MAXTRIAL"], maxNoImp = (int)options["MS_MAXSOLVENOIMP"];
            int seed = (int)options["MS_RANDOMSEED"], randomVar = (int)options["MS_RANDOMVAR"], pointGen = (int)options["MS_POINTGEN"];
            int meritFilter = (int)options["MS_MERITFILTER"], distFilter = (int)options["MS_DISTFILTER"];
            int k1 = (int)options["MS_K1"], k2 = (int)options["MS_K2"], compareAlg = (int)options["MS_COMPAREALG"];
            // Taking the absolute value makes a negative MS_MAXLOCAL limit the count the same way
            // a positive one does.
            int maxLocal = Math.Abs((int)options["MS_MAXLOCAL"]);
            bool linearMerit = options["MS_LINEARMERIT"] == 1, overlap = options["MS_BASINOVERLAP"] == 1;
            double distFactor = options["MS_DISTFACTOR"], basinDecrease = options["MS_BASINDECREASE"];
            double thresholdDecr = options["MS_THRESHOLDDECR"], compareTol = options["MS_COMPARETOL"];
            // A seed of -1 gives a time-seeded generator; any other seed repeats the same trial
            // points.
            var rnd = seed == -1 ? new Random() : new Random(seed);
            int n = columns.Length;
            double[] lo = new double[n], up = new double[n], x0 = new double[n];
            for (int j = 0; j < n; j++)
            {
                // The start is clipped into the bounds. An infinite bound is replaced by a box of
                // 10·(1 + |x0|) on that side. For example, with x0 = 4, lower bound 0 and no upper
                // bound, the range is [0, 54].
                x0[j] = Math.Min(Math.Max(startPoint[j], columns[j].BoundLower), columns[j].BoundUpper);
                double box = 10.0 * (1.0 + Math.Abs(x0[j]));
                lo[j] = columns[j].BoundLower > -XLPMgr.Infinity ? columns[j].BoundLower : x0[j] - box;
                up[j] = columns[j].BoundUpper < XLPMgr.Infinity ? columns[j].BoundUpper : x0[j] + box;
            }
            // With MS_RANDOMVAR 0 every column is randomised. With 1, only names starting with "Q"
            // are. Any other value randomises only names that do not start with "Q".
            bool[] randomise = columns.Select(v => randomVar == 0 || (randomVar == 1) == v.Name.StartsWith("Q")).ToArray();

            if (progress != null)
            {
                progress.ResetMSPointProgress();
                progress.ResetMSNLPProgress();
                progress.SetMaxMSPointProgress(maxTrial);
                progress.SetMaxMSNLPProgress(maxSolve);
            }
            var locals = new List<LocalOptimum>();
            LocalOptimum best = null;
            status = eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Unfinished;
            double threshold = 0.0;
            int solves = 0, noImp = 0, meritRejects = 0, distRejects = 0;
            // The run stops at the trial limit, at the solve limit, or after MS_MAXSOLVENOIMP
            // solves in a row without a new best.
            for (int t = 0; t < maxTrial && solves < maxSolve && noImp < maxNoImp; t++)
            {
                double[] p = x0.Select((v, j) => randomise[j] ? Draw(rnd, pointGen, lo[j], up[j], v) : v).ToArray();
                if (progress != null)
                    progress.StepMSPointProgress();
                double merit = Merit(p, linearMerit);
                // The first trial sets the threshold and is never merit-rejected. Later points
                // with merit at or below the threshold are skipped. In mode 2, after k1 such
                // rejections the threshold drops by thresholdDecr·(1 + |threshold|): with
                // threshold −50 and a decrease of 0.2, it becomes −60.2.
                if (t == 0)
                    threshold = merit;
                else if (meritFilter > 0 && merit <= threshold)
                {
                    if (meritFilter == 2 && ++meritRejects >= k1)
                    {
                        threshold -= thresholdDecr * (1.0 + Math.Abs(threshold));
                        meritRejects = 0;
                    }
                    continue;
                }
                // Points inside any kept basin are skipped. In mode 2, after k2 such rejections
                // every radius shrinks by the basin-decrease fraction, so a radius of 10 with 0.2
                // becomes 8.
                if (distFilter > 0 && locals.Any(b => Distance(p, b.X) < b.Radius))
                {
                    if (distFilter == 2 && ++distRejects >= k2)
                    {
                        foreach (LocalOptimum b in locals)
                            b.Radius *= 1.0 - basinDecrease;
                        distRejects = 0;
                    }
                    continue;
                }
                // Both rejection counters restart only when a point reaches a solve.
                meritRejects = distRejects = 0;
                double[] x;
                double obj;
                eNLPSolverSolutionStatus st = SolveFrom(p, out x, out obj);
                solves++;
                if (progress != null)
                    progress.StepMSNLPProgress();
                // The threshold becomes the merit of the point just solved from.
                threshold = merit;
                // A failed solve counts as no improvement. Its status is reported only while no
                // optimum has been found.
                if (st != eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Optimal)
                {
                    if (best == null)
                        status = st;
                    noImp++;
                    continue;
                }
                // The basin radius is the distance travelled from the start point to the optimum,
                // scaled by MS_DISTFACTOR. A repeat optimum only ever widens its radius.
                double radius = distFactor * Distance(p, x);
                LocalOptimum known = locals.FirstOrDefault(b => SameOptimum(b, x, obj, compareAlg, compareTol));
                if (known != null)
                    known.Radius = Math.Max(known.Radius, radius);
                else
                    locals.Add(known = new LocalOptimum { X = x, Objective = obj, Radius = radius });
                // Overlapping basins are scaled so that they just touch. For radii 3 and 5 at
                // distance 4, b becomes 3·4/8 = 1.5 and the new basin becomes 4 − 1.5 = 2.5. The
                // new radius is updated inside the loop, so later pairs use the reduced value.
                if (overlap)
                    foreach (LocalOptimum b in locals)
                    {
                        double d = Distance(b.X, known.X);
                        if (b != known && b.Radius + known.Radius > d)
                        {
                            b.Radius *= d / (b.Radius + known.Radius);
                            known.Radius = d - b.Radius;
                        }
                    }
                // The comparison is strict, so a tie does not reset the no-improvement count. best
                // is a separate object, so it survives the pruning below.
                if (best == null || obj > best.Objective)
                {
                    best = new LocalOptimum { X = x, Objective = obj };
                    noImp = 0;
                }
                else
                    noImp++;
                // Only the MS_MAXLOCAL best optima by objective are kept, so the list stays sorted
                // best first.
                locals = locals.OrderByDescending(b => b.Objective).Take(maxLocal).ToList();
            }
            localObjValues = locals.Select(b => b.Objective).ToList();
            // If no solve was optimal, the solution and objective keep their earlier values, and
            // the status stays Unfinished or the last failure.
            if (best != null)
            {
                status = eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Optimal;
                solution = best.X;
                objective = best.Objective;
            }
            if (solverLog != null && summaryLevel > 0)
                solverLog.WriteLine("Multi-start: {0} local solves, {1} local optima, best {2}", solves, locals.Count, objective);
            if (progress != null)
            {
                progress.SetMSPointProgessComplete();
                progress.SetMSNLPProgressComplete();
                if (options["MS_SHOWPLOT"] == 1)
                    progress.LoadInitialMultiStartObjValues();
            }
        }
    }

    /// <summary>The NLP service on the host's own XSLP instance, found from its pointer.</summary>
    public class GOPimsSharedXSLPAdapter : GPoolNLPtoXSLPAdapter
    {
        /// <summary>
        /// The host's solver is resolved from its handle, so this adapter's Clear and solves act on
        /// that shared instance.
        /// </summary>
        public GOPimsSharedXSLPAdapter(IntPtr hostSolver, string sysDir, string workDir, TextWriter solverLog, int summaryLevel, INLPProgressStatus progress)
            : base(XSLP.FromHandle(hostSolver), sysDir, workDir, solverLog, summaryLevel, progress)
        {
        }
    }
}
