/*
 * Keeps an LP as plain lists: columns with their bounds, linear rows with coefficients keyed by
 * column position, and either an objective row or a single objective column. On every SolveLP it
 * builds a new OR-Tools CLP solver from these lists, solves, and copies column values, reduced
 * costs and row activities into arrays that are then read by name. A weak GCHandle turns the
 * instance into an IntPtr, which XpressControlData turns back into the object. LoadLP must come
 * before any bound change or solve, and results hold only until the next SolveLP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Google.OrTools.LinearSolver;
using PimsGOxlp;

namespace PimsGOSolvers
{
    /// <summary>
    /// The LP engine: keeps an LP (columns, linear rows, objective) and solves it with OrTools CLP,
    /// building the solver afresh from the kept description on every solve.
    /// </summary>
    public class XpressLibWrapper
    {
        /// <summary>
        /// Coefficient keys are column positions in colNames. An inactive row is built with free
        /// bounds.
        /// </summary>
        class Row
        {
            public string Name;
            public double Lower, Upper;
            public bool Active = true;
            public Dictionary<int, double> Coefs = new Dictionary<int, double>();
        }

        /// <summary>
        /// The handle is weak, so the pointer resolves only while something else holds the wrapper;
        /// after collection its target is null.
        /// </summary>
        readonly IntPtr problemPtr;
        readonly Dictionary<string, int> colIndex = new Dictionary<string, int>();
        readonly List<string> colNames = new List<string>();
        readonly List<double> colLower = new List<double>(), colUpper = new List<double>();
        readonly Dictionary<string, Row> rowByName = new Dictionary<string, Row>();
        readonly List<Row> rows = new List<Row>();
        Row objectiveRow;
        double objectiveRhs;
        int objectiveColumn = -1;
        /// <summary>
        /// The problem is maximised until SetObjectiveRow or SetObjectiveColumn says otherwise.
        /// </summary>
        bool maximize = true;
        double[] colValue = new double[0], reducedCost = new double[0], rowActivity = new double[0];

        public XpressLibWrapper()
        {
            problemPtr = GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak));
        }

        public IntPtr ProblemPtr { get { return problemPtr; } }

        public static XpressLibWrapper FromProblemPtr(IntPtr ptr)
        {
            return (XpressLibWrapper)GCHandle.FromIntPtr(ptr).Target;
        }

        /// <summary>1 optimal, 2 infeasible, 4 unfinished, 5 unbounded.</summary>
        public int LastSolutionStatus { get; private set; }
        /// <summary>0 when the solver ran without error.</summary>
        public int LastSolverStatus { get; private set; }
        public double ObjectiveValue { get; private set; }

        /// <summary>Loads the linear problem, replacing any earlier one; product terms are not allowed.</summary>
        public void LoadLP(IXLPMgr lp)
        {
            colIndex.Clear();
            colNames.Clear();
            colLower.Clear();
            colUpper.Clear();
            rowByName.Clear();
            rows.Clear();
            objectiveRow = null;
            objectiveColumn = -1;
            foreach (IXLPVariable v in lp.IVariableCollection)
            {
                // Add throws on a duplicate column name.
                colIndex.Add(v.Name, colNames.Count);
                colNames.Add(v.Name);
                colLower.Add(v.BoundLower);
                colUpper.Add(v.BoundUpper);
            }
            foreach (IXLPEquation e in lp.IEquationCollection)
            {
                // Free and costed rows are skipped, the same rule LoadBaseNLP applies.
                if (e != lp.ObjectiveRow && (e.EqnType == XLPEquation.EqnTypeFree || e.EqnType == XLPEquation.EqnTypeCosted))
                    continue;
                AddRow(e);
                if (e == lp.ObjectiveRow)
                {
                    // The objective row also stays in rows, so it binds as a constraint with its
                    // own row bounds as well.
                    objectiveRow = rows[rows.Count - 1];
                    objectiveRhs = e.Rhs;
                }
            }
        }

        /// <summary>
        /// Bound changes take effect at the next SolveLP, since the solver is rebuilt there from
        /// these lists.
        /// </summary>
        public void SetColumnBounds(string column, double lower, double upper)
        {
            int j = colIndex[column];
            colLower[j] = lower;
            colUpper[j] = upper;
        }

        public void SetRowBounds(string row, double lower, double upper)
        {
            rowByName[row].Lower = lower;
            rowByName[row].Upper = upper;
        }

        void AddRow(IXLPEquation row)
        {
            // A row with product terms throws. LoadLP then stops partway, leaving the rows added
            // so far loaded.
            if (row.IsNonlinear)
                throw new ArgumentException("Row " + row.Name + " has product terms");
            var r = new Row { Name = row.Name, Lower = row.RowLower, Upper = row.RowUpper };
            foreach (var t in row.LinearTerms)
                r.Coefs[colIndex[t.Key.Name]] = t.Value;
            rowByName.Add(r.Name, r);
            rows.Add(r);
        }

        /// <summary>An inactive row keeps its bounds but does not bind until reactivated.</summary>
        public void SetRowActive(string row, bool active) { rowByName[row].Active = active; }

        /// <summary>
        /// Clearing the objective column makes SolveLP fall back to the loaded objective row.
        /// </summary>
        public void SetObjectiveRow(bool maximize)
        {
            objectiveColumn = -1;
            this.maximize = maximize;
        }

        public void SetObjectiveColumn(string column, bool maximize)
        {
            objectiveColumn = colIndex[column];
            this.maximize = maximize;
        }

        static double Bound(double b)
        {
            // Values at or beyond ±XLPMgr.Infinity become true infinities for CLP; finite values
            // pass through unchanged.
            return b >= XLPMgr.Infinity ? double.PositiveInfinity : b <= -XLPMgr.Infinity ? double.NegativeInfinity : b;
        }

        /// <summary>Solves with 1 primal, 2 dual or 3 barrier; returns LastSolutionStatus.</summary>
        public int SolveLP(int algorithm)
        {
            using (Solver s = Solver.CreateSolver("CLP"))
            {
                Variable[] v = colNames.Select((n, j) => s.MakeNumVar(Bound(colLower[j]), Bound(colUpper[j]), n)).ToArray();
                // An inactive row gets the bounds (−∞, +∞), so it is present but never binds.
                Constraint[] c = rows.Select(r => s.MakeConstraint(r.Active ? Bound(r.Lower) : double.NegativeInfinity,
                    r.Active ? Bound(r.Upper) : double.PositiveInfinity, r.Name)).ToArray();
                for (int i = 0; i < rows.Count; i++)
                    foreach (var t in rows[i].Coefs)
                        c[i].SetCoefficient(v[t.Key], t.Value);
                if (rows.Count == 0)
                    s.MakeConstraint(double.NegativeInfinity, double.PositiveInfinity, "empty");
                Objective obj = s.Objective();
                // An objective column takes precedence over the objective row. With neither set,
                // the objective is zero.
                if (objectiveColumn >= 0)
                    obj.SetCoefficient(v[objectiveColumn], 1.0);
                else if (objectiveRow != null)
                {
                    foreach (var t in objectiveRow.Coefs)
                        obj.SetCoefficient(v[t.Key], t.Value);
                    // The offset is minus the objective row's RHS, so coefficient terms summing to
                    // 120 with RHS 20 give 100.
                    obj.SetOffset(-objectiveRhs);
                }
                obj.SetOptimizationDirection(maximize);
                var p = new MPSolverParameters();
                // 1 selects primal, 3 barrier, and any other value dual.
                p.SetIntegerParam(MPSolverParameters.IntegerParam.LP_ALGORITHM, algorithm == 1 ? (int)MPSolverParameters.LpAlgorithmValues.PRIMAL
                    : algorithm == 3 ? (int)MPSolverParameters.LpAlgorithmValues.BARRIER : (int)MPSolverParameters.LpAlgorithmValues.DUAL);
                Solver.ResultStatus status = s.Solve(p);
                // ABNORMAL, NOT_SOLVED and MODEL_INVALID give 1; every other result gives 0.
                LastSolverStatus = status == Solver.ResultStatus.ABNORMAL || status == Solver.ResultStatus.NOT_SOLVED
                    || status == Solver.ResultStatus.MODEL_INVALID ? 1 : 0;
                LastSolutionStatus = status == Solver.ResultStatus.OPTIMAL ? 1 : status == Solver.ResultStatus.INFEASIBLE ? 2
                    : status == Solver.ResultStatus.UNBOUNDED ? 5 : 4;
                // FEASIBLE is reported as status 4, yet its values are still read. For other
                // results all values are 0.
                bool solved = status == Solver.ResultStatus.OPTIMAL || status == Solver.ResultStatus.FEASIBLE;
                colValue = v.Select(x => solved ? x.SolutionValue() : 0.0).ToArray();
                reducedCost = v.Select(x => solved ? x.ReducedCost() : 0.0).ToArray();
                // Activities are computed from the column values, not asked of the solver, and
                // include the objective row.
                rowActivity = rows.Select(r => r.Coefs.Sum(t => t.Value * colValue[t.Key])).ToArray();
                ObjectiveValue = solved ? obj.Value() : 0.0;
                return LastSolutionStatus;
            }
        }

        public double ColumnValue(string column) { return colValue[colIndex[column]]; }
        public double ReducedCost(string column) { return reducedCost[colIndex[column]]; }
        /// <summary>
        /// The row's position is found by a linear search through rows.
        /// </summary>
        public double RowActivity(string row) { return rowActivity[rows.IndexOf(rowByName[row])]; }
    }

    /// <summary>The LP controls the algorithm uses, for the problem behind the pointer.</summary>
    public class XpressControlData
    {
        /// <summary>
        /// Problem is null when the wrapper behind the pointer has been collected.
        /// </summary>
        public XpressControlData(IntPtr problemPtr)
        {
            Problem = XpressLibWrapper.FromProblemPtr(problemPtr);
        }

        public XpressLibWrapper Problem { get; private set; }
    }
}
