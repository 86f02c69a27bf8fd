// Stand-in for the commercial successive linear programming (SLP) NLP solver and its .NET
// configuration library, which are not available here. It solves the loaded problem to a local
// optimum by successive linear programming, with the LPs handed to Google.OrTools (CLP).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Google.OrTools.LinearSolver;

namespace XSLPDotNETOSconfig
{
    /// <summary>
    /// An NLP: columns with bounds, rows with bounds, linear coefficients and product terms of two
    /// or three columns, an objective row (maximised) and a start point. Bounds at or beyond 1e30
    /// in magnitude are infinite.
    /// </summary>
    public class XSLP
    {
        public const int StatusOptimal = 1, StatusInfeasible = 2, StatusUnfinished = 4, StatusUnbounded = 5;
        const double Inf = 1.0e30, FeasTol = 1.0e-7;
        const int MaxIterations = 1000;

        class Row
        {
            public double Lo, Up;
            public Dictionary<int, double> Linear = new Dictionary<int, double>();
            public List<Tuple<double, int[]>> Products = new List<Tuple<double, int[]>>();
        }

        readonly Dictionary<string, int> colIndex = new Dictionary<string, int>();
        readonly List<double> lo = new List<double>(), up = new List<double>(), start = new List<double>();
        readonly Dictionary<string, Row> rowByName = new Dictionary<string, Row>();
        readonly List<Row> rows = new List<Row>();
        Row objective;
        double[] values = new double[0];
        readonly IntPtr handle;

        public XSLP()
        {
            handle = GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak));
        }

        /// <summary>A pointer to this instance that a host can pass on.</summary>
        public IntPtr Handle { get { return handle; } }

        public static XSLP FromHandle(IntPtr handle)
        {
            return (XSLP)GCHandle.FromIntPtr(handle).Target;
        }

        /// <summary>StatusOptimal (local optimum), StatusInfeasible, StatusUnfinished or StatusUnbounded.</summary>
        public int Status { get; private set; }
        public double Objective { get; private set; }
        public int Iterations { get; private set; }

        public void Clear()
        {
            colIndex.Clear();
            lo.Clear();
            up.Clear();
            start.Clear();
            rowByName.Clear();
            rows.Clear();
            objective = null;
            values = new double[0];
        }

        public void AddColumn(string name, double lower, double upper)
        {
            colIndex.Add(name, lo.Count);
            lo.Add(lower);
            up.Add(upper);
            start.Add(0.0);
        }

        public void SetBounds(string column, double lower, double upper)
        {
            lo[colIndex[column]] = lower;
            up[colIndex[column]] = upper;
        }

        public void SetStart(string column, double value) { start[colIndex[column]] = value; }

        public void AddRow(string name, double lower, double upper)
        {
            var r = new Row { Lo = lower, Up = upper };
            rowByName.Add(name, r);
            rows.Add(r);
        }

        public void AddLinear(string row, string column, double coef)
        {
            var lin = rowByName[row].Linear;
            int j = colIndex[column];
            double old;
            lin.TryGetValue(j, out old);
            lin[j] = old + coef;
        }

        public void AddProduct(string row, double coef, params string[] columns)
        {
            rowByName[row].Products.Add(Tuple.Create(coef, columns.Select(c => colIndex[c]).ToArray()));
        }

        /// <summary>The row to maximise; it is not a constraint.</summary>
        public void SetObjectiveRow(string row) { objective = rowByName[row]; }

        /// <summary>Value of the column at the last solution.</summary>
        public double Value(string column) { return values[colIndex[column]]; }

        static double Eval(Row r, double[] x)
        {
            double a = r.Linear.Sum(t => t.Value * x[t.Key]);
            foreach (var p in r.Products)
                a += p.Item1 * p.Item2.Aggregate(1.0, (m, j) => m * x[j]);
            return a;
        }

        static Dictionary<int, double> Gradient(Row r, double[] x)
        {
            var g = new Dictionary<int, double>(r.Linear);
            foreach (var p in r.Products)
                for (int i = 0; i < p.Item2.Length; i++)
                {
                    double d = p.Item1, old;
                    for (int k = 0; k < p.Item2.Length; k++)
                        if (k != i)
                            d *= x[p.Item2[k]];
                    g.TryGetValue(p.Item2[i], out old);
                    g[p.Item2[i]] = old + d;
                }
            return g;
        }

        IEnumerable<Row> Constraints { get { return rows.Where(r => r != objective); } }

        static double Violation(Row r, double a) { return Math.Max(0.0, Math.Max(r.Lo - a, a - r.Up)); }

        double Merit(double[] x, double mu)
        {
            return (objective == null ? 0.0 : Eval(objective, x)) - mu * Constraints.Sum(r => Violation(r, Eval(r, x)));
        }

        bool Feasible(double[] x)
        {
            return Constraints.All(r => Violation(r, Eval(r, x)) <= FeasTol * (1.0 + Math.Min(Math.Abs(r.Lo), Math.Abs(r.Up))));
        }

        static double Bound(double b) { return b >= Inf ? double.PositiveInfinity : b <= -Inf ? double.NegativeInfinity : b; }

        /// <summary>
        /// Solves the LP linearised at x within the step bounds, with penalised elastic slacks on
        /// the rows; y receives the LP point and the return value is its linearised merit.
        /// </summary>
        Solver.ResultStatus SolveLinearised(double[] x, double[] delta, bool[] nonlinear, double mu, double[] y, out double merit)
        {
            using (Solver s = Solver.CreateSolver("CLP"))
            {
                int n = x.Length;
                var v = new Variable[n];
                for (int j = 0; j < n; j++)
                    v[j] = nonlinear[j] ? s.MakeNumVar(Math.Max(Bound(lo[j]), x[j] - delta[j]), Math.Min(Bound(up[j]), x[j] + delta[j]), "x" + j)
                        : s.MakeNumVar(Bound(lo[j]), Bound(up[j]), "x" + j);
                Objective obj = s.Objective();
                double constant = 0.0;
                foreach (Row r in rows)
                {
                    var g = Gradient(r, x);
                    double c0 = Eval(r, x) - g.Sum(t => t.Value * x[t.Key]);
                    if (r == objective)
                    {
                        foreach (var t in g)
                            obj.SetCoefficient(v[t.Key], t.Value);
                        constant = c0;
                        continue;
                    }
                    Constraint c = s.MakeConstraint(Bound(r.Lo) - c0, Bound(r.Up) - c0, "");
                    foreach (var t in g)
                        c.SetCoefficient(v[t.Key], t.Value);
                    Variable sp = s.MakeNumVar(0.0, double.PositiveInfinity, ""), sn = s.MakeNumVar(0.0, double.PositiveInfinity, "");
                    c.SetCoefficient(sp, 1.0);
                    c.SetCoefficient(sn, -1.0);
                    obj.SetCoefficient(sp, -mu);
                    obj.SetCoefficient(sn, -mu);
                }
                if (s.NumConstraints() == 0)
                    s.MakeConstraint(double.NegativeInfinity, double.PositiveInfinity, "");
                obj.SetMaximization();
                Solver.ResultStatus status = s.Solve();
                for (int j = 0; j < n; j++)
                    y[j] = Math.Min(Math.Max(v[j].SolutionValue(), lo[j]), up[j]);
                merit = status == Solver.ResultStatus.OPTIMAL ? obj.Value() + constant : 0.0;
                return status;
            }
        }

        /// <summary>Successive linear programming from the start point to a local optimum.</summary>
        public void Solve()
        {
            int n = lo.Count;
            var x = new double[n];
            var nonlinear = new bool[n];
            var delta = new double[n];
            var maxDelta = new double[n];
            foreach (Row r in rows)
                foreach (var p in r.Products)
                    foreach (int j in p.Item2)
                        nonlinear[j] = true;
            for (int j = 0; j < n; j++)
            {
                x[j] = Math.Min(Math.Max(start[j], lo[j]), up[j]);
                bool finite = lo[j] > -Inf && up[j] < Inf;
                maxDelta[j] = finite ? Math.Max(up[j] - lo[j], 1e-6) : 10.0 * (1.0 + Math.Abs(x[j]));
                delta[j] = 0.5 * maxDelta[j];
            }
            double mu = 10.0 * (1.0 + (objective == null ? 0.0 : objective.Linear.Values.Select(Math.Abs).DefaultIfEmpty(0.0).Max()));
            double merit = Merit(x, mu);
            var y = new double[n];
            Status = StatusUnfinished;
            for (Iterations = 0; Iterations < MaxIterations; Iterations++)
            {
                double lpMerit;
                Solver.ResultStatus lp = SolveLinearised(x, delta, nonlinear, mu, y, out lpMerit);
                if (lp != Solver.ResultStatus.OPTIMAL)
                {
                    Status = lp == Solver.ResultStatus.INFEASIBLE ? StatusInfeasible : lp == Solver.ResultStatus.UNBOUNDED ? StatusUnbounded : StatusUnfinished;
                    break;
                }
                double predicted = lpMerit - merit, step = 0.0, stepNonlinear = 0.0;
                for (int j = 0; j < n; j++)
                {
                    step = Math.Max(step, Math.Abs(y[j] - x[j]) / (1.0 + Math.Abs(x[j])));
                    if (nonlinear[j])
                        stepNonlinear = Math.Max(stepNonlinear, Math.Abs(y[j] - x[j]));
                }
                if (step < 1e-9 || predicted <= 1e-9 * (1.0 + Math.Abs(merit)))
                {
                    if (Feasible(x))
                        Status = StatusOptimal;
                    else if (mu < 1e12)
                    {
                        mu *= 10.0;
                        merit = Merit(x, mu);
                        continue;
                    }
                    else
                        Status = StatusInfeasible;
                    break;
                }
                double newMerit = Merit(y, mu);
                if (newMerit > merit)
                {
                    Array.Copy(y, x, n);
                    merit = newMerit;
                    for (int j = 0; j < n; j++)
                        delta[j] = Math.Min(2.0 * delta[j], maxDelta[j]);
                }
                else
                    for (int j = 0; j < n; j++)
                        delta[j] = Math.Max(0.5 * Math.Min(delta[j], stepNonlinear), 1e-12 * (1.0 + Math.Abs(x[j])));
            }
            values = x;
            Objective = objective == null ? 0.0 : Eval(objective, x);
        }
    }
}
