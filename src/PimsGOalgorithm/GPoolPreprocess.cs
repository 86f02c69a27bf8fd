/*
 * Builds a linear convex relaxation of a pooling problem from a source problem with product terms.
 * The collect steps first group product terms by their sorted factor names and derive which
 * columns multiply which, splitting rows into nonlinear and collateral linear sets. A new "_CR"
 * problem then gets copies of the source columns and a W column per unique term, every source row
 * with its products replaced by W columns, RLT rows built from those row sets and then envelopes,
 * optionally thinned by an LP solve. Each step reads the maps filled by the steps before it, so
 * they must run in order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PimsGOSolvers;
using PimsGOxlp;

namespace PimsGOalgorithm
{
    /// <summary>
    /// Each Collect, Initialize, Transform and Construct member reads what the members listed above
    /// it fill in, so callers run them in this order.
    /// </summary>
    public interface IGPoolPreprocess
    {
        StreamWriter LogStream { get; set; }
        IXLPMgr XNLPSourceProblem { get; set; }
        GPoolConvexRlxStructures ConvexRlxStructures { get; }
        void CollectUniqueProductTerms();
        void DumpUniqueBilinearTermsCollection();
        void DumpUniqueTrilinearTermsCollection();
        void CollectBuildCollateralizationMaps();
        void DumpBilinearTermRowsCollections();
        void InitializeConvexRelaxationStructures();
        void DumpConvexRelaxationStructures();
        void TransformOriginalNonlinearRows();
        void ConstructCnvxRlxRLTRows();
        void ConstructAllConvexEnvelopes();
        void IdentifyCollectorColumnRows();
        void DumpConvexRelaxationProblem();
    }

    /// <summary>
    /// Builds the convex relaxation of a pooling problem: a W column per product term, products
    /// replaced by W columns, RLT rows and McCormick envelopes.
    /// </summary>
    public class GPoolPreprocess : IGPoolPreprocess
    {
        /// <summary>
        /// Read at each step, not copied, so option changes between steps take effect.
        /// </summary>
        readonly GPoolGenerationControl control;
        /// <summary>Unique product terms (sorted factor names joined by '*') -> the rows they stand in.</summary>
        readonly Dictionary<string, List<IXLPEquation>> bilinearTerms = new Dictionary<string, List<IXLPEquation>>();
        /// <summary>
        /// Holds every product term whose factor count is not two, keyed the same way as the
        /// bilinear map.
        /// </summary>
        readonly Dictionary<string, List<IXLPEquation>> trilinearTerms = new Dictionary<string, List<IXLPEquation>>();
        /// <summary>Column -> the columns it forms products with.</summary>
        readonly Dictionary<string, SortedSet<string>> partners = new Dictionary<string, SortedSet<string>>();
        /// <summary>
        /// Source rows that report IsNonlinear, the objective among them if it has product terms.
        /// </summary>
        readonly List<IXLPEquation> nonlinearRows = new List<IXLPEquation>();
        /// <summary>
        /// Linear rows other than the objective that touch at least one product column.
        /// </summary>
        readonly List<IXLPEquation> collateralRows = new List<IXLPEquation>();

        /// <summary>
        /// ConvexRlxStructures stays null until InitializeConvexRelaxationStructures runs, so later
        /// steps fail before it.
        /// </summary>
        public GPoolPreprocess(IXLPMgr source, GPoolGenerationControl control, IXLPMgr original)
        {
            XNLPSourceProblem = source;
            this.control = control;
        }

        public StreamWriter LogStream { get; set; }
        public IXLPMgr XNLPSourceProblem { get; set; }
        public GPoolConvexRlxStructures ConvexRlxStructures { get; private set; }

        /// <summary>
        /// The action always runs; the elapsed time is written only when TimingsLevel is above 0
        /// and a log stream is set.
        /// </summary>
        void Timed(string step, Action action)
        {
            var watch = Stopwatch.StartNew();
            action();
            if (control.TimingsLevel > 0 && LogStream != null)
                LogStream.WriteLine("-- {0}: {1:F3} s", step, watch.Elapsed.TotalSeconds);
        }

        bool Dumping { get { return control.SummaryLevel >= 2 && LogStream != null; } }

        /// <summary>
        /// Ordinal sorting makes the key independent of factor order: factors Y and X both give
        /// "X*Y", and a squared column gives "X*X".
        /// </summary>
        static string Key(IEnumerable<IXLPVariable> factors)
        {
            return string.Join("*", factors.Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
        }

        public void CollectUniqueProductTerms()
        {
            Timed("CollectUniqueProductTerms", () =>
            {
                bilinearTerms.Clear();
                trilinearTerms.Clear();
                foreach (IXLPEquation e in XNLPSourceProblem.IEquationCollection)
                    foreach (XLPProductTerm p in e.ProductTerms)
                    {
                        // Each row is listed at most once per key even if it holds the same
                        // product twice.
                        var terms = p.Factors.Length == 2 ? bilinearTerms : trilinearTerms;
                        string key = Key(p.Factors);
                        if (!terms.ContainsKey(key))
                            terms[key] = new List<IXLPEquation>();
                        if (!terms[key].Contains(e))
                            terms[key].Add(e);
                    }
            });
        }

        void DumpTerms(string title, Dictionary<string, List<IXLPEquation>> terms)
        {
            if (!Dumping)
                return;
            LogStream.WriteLine("{0} ({1})", title, terms.Count);
            foreach (var kv in terms)
                LogStream.WriteLine("    {0,-24} rows: {1}", kv.Key, string.Join(" ", kv.Value.Select(e => e.Name)));
            LogStream.WriteLine();
        }

        public void DumpUniqueBilinearTermsCollection() { DumpTerms("Unique bilinear terms", bilinearTerms); }

        public void DumpUniqueTrilinearTermsCollection() { DumpTerms("Unique trilinear terms", trilinearTerms); }

        public void CollectBuildCollateralizationMaps()
        {
            Timed("CollectBuildCollateralizationMaps", () =>
            {
                partners.Clear();
                nonlinearRows.Clear();
                collateralRows.Clear();
                // Every factor gets every other factor of the key as partner: "A*B*C" gives A {B,
                // C}, B {A, C}, C {A, B}; the count test makes a repeated factor its own partner,
                // so "X*X" gives X {X}.
                foreach (string key in bilinearTerms.Keys.Concat(trilinearTerms.Keys))
                {
                    string[] f = key.Split('*');
                    foreach (string a in f)
                        foreach (string b in f)
                            if (a != b || f.Count(n => n == a) > 1)
                            {
                                if (!partners.ContainsKey(a))
                                    partners[a] = new SortedSet<string>(StringComparer.Ordinal);
                                partners[a].Add(b);
                            }
                }
                foreach (IXLPEquation e in XNLPSourceProblem.IEquationCollection)
                {
                    // A nonlinear row is never also collateral, and the objective is kept out of
                    // the collateral set even when linear.
                    if (e.IsNonlinear)
                        nonlinearRows.Add(e);
                    else if (e != XNLPSourceProblem.ObjectiveRow && e.LinearTerms.Keys.Any(v => partners.ContainsKey(v.Name)))
                        collateralRows.Add(e);
                }
            });
        }

        public void DumpBilinearTermRowsCollections()
        {
            if (!Dumping)
                return;
            LogStream.WriteLine("Rows with product terms ({0}): {1}", nonlinearRows.Count, string.Join(" ", nonlinearRows.Select(e => e.Name)));
            LogStream.WriteLine("Collateral linear rows ({0}): {1}", collateralRows.Count, string.Join(" ", collateralRows.Select(e => e.Name)));
            foreach (var kv in partners)
                LogStream.WriteLine("    {0,-16} forms products with {1}", kv.Key, string.Join(" ", kv.Value));
            LogStream.WriteLine();
        }

        public void InitializeConvexRelaxationStructures()
        {
            Timed("InitializeConvexRelaxationStructures", () =>
            {
                // A source name of null gives just "_CR"; columns keep their bounds and current
                // values.
                var cr = new XLPMgr { Name = (XNLPSourceProblem.Name ?? "") + "_CR" };
                foreach (IXLPVariable v in XNLPSourceProblem.IVariableCollection)
                    cr.AddVariable(v.Name, v.BoundLower, v.BoundUpper, v.Value);
                ConvexRlxStructures = new GPoolConvexRlxStructures
                {
                    ConvexRelaxationXNLP = cr,
                    MaximumBoundMagnitude = control.MaximumBoundMagnitude,
                    RelaxEnvelopeRhs = control.RelaxConvexEnvelopeRhs,
                    EnvelopeRhsEps = control.ConvexEnvelopeRHSEpsFactor,
                    IncludeWVarBounds = control.IncludeWVarBounds,
                    SummaryLevel = control.SummaryLevel,
                };
                // Kept in source column order; only columns that appear in some product term are
                // listed.
                foreach (IXLPVariable v in XNLPSourceProblem.IVariableCollection)
                    if (partners.ContainsKey(v.Name))
                        ConvexRlxStructures.ProductColumns.Add(v.Name);
                // Called once per unique key, bilinear keys first, before any row is copied; the
                // returned column is discarded here, and the later transform asks GetW again for
                // each product.
                foreach (string key in bilinearTerms.Keys.Concat(trilinearTerms.Keys))
                    ConvexRlxStructures.GetW(key.Split('*').Select(n => cr.IVariableCollection[n]).ToList(), false, false);
            });
        }

        public void DumpConvexRelaxationStructures()
        {
            if (!Dumping)
                return;
            LogStream.WriteLine("W columns ({0})", ConvexRlxStructures.WTerms.Count);
            foreach (GPoolWTerm t in ConvexRlxStructures.WTerms.Values)
                LogStream.WriteLine("    {0} = {1}*{2}  [{3:G6}, {4:G6}]", t.W.Name, t.X.Name, t.Y.Name, t.W.BoundLower, t.W.BoundUpper);
            LogStream.WriteLine();
        }

        /// <summary>Copies each source row into the relaxation, products replaced by their W columns.</summary>
        public void TransformOriginalNonlinearRows()
        {
            Timed("TransformOriginalNonlinearRows", () =>
            {
                IXLPMgr cr = ConvexRlxStructures.ConvexRelaxationXNLP;
                foreach (IXLPEquation e in XNLPSourceProblem.IEquationCollection)
                {
                    // Every source row is copied, linear ones included, under the same name, type,
                    // right-hand side and range.
                    IXLPEquation c = cr.AddEquation(e.Name, e.EqnType, e.Rhs);
                    c.Range = e.Range;
                    c.HasRange = e.HasRange;
                    foreach (var t in e.LinearTerms)
                        c.AddLinear(cr.IVariableCollection[t.Key.Name], t.Value);
                    // Each product becomes a linear term on the W column with the product's
                    // coefficient, so 2*A*B + C becomes 2*W + C.
                    foreach (XLPProductTerm p in e.ProductTerms)
                        c.AddLinear(ConvexRlxStructures.GetW(p.Factors.Select(f => cr.IVariableCollection[f.Name]).ToList(), false, false), p.Coefficient);
                    if (e == XNLPSourceProblem.ObjectiveRow)
                        cr.ObjectiveRow = c;
                }
                // Only true when the source objective row was met in the loop above.
                cr.MatrixIncludesObjective = cr.ObjectiveRow != null;
            });
        }

        void AddRLT(string kind, IXLPEquation source, short type, double rhs, string q, int side)
        {
            IXLPMgr cr = ConvexRlxStructures.ConvexRelaxationXNLP;
            // Name is kind, then L, U or nothing for the side, then source row and multiplier, as
            // "LRLTL_R5_X"; a name already present means the same row and multiplier pair was
            // added before, so it is skipped.
            string name = kind + (side < 0 ? "L" : side > 0 ? "U" : "") + "_" + source.Name + "_" + q;
            if (cr.IEquationCollection.EqnNameLookup(name) != null)
                return;
            // The row starts with right-hand side 0 and is registered before UpdateRLTRow is
            // called on it.
            var r = new GPoolRLTRow
            {
                Kind = kind, Source = source, SourceRhs = rhs, Side = side,
                Multiplier = cr.IVariableCollection[q],
                Row = cr.AddEquation(name, type, 0.0),
            };
            ConvexRlxStructures.RLTRows.Add(r);
            ConvexRlxStructures.UpdateRLTRow(r);
        }

        /// <summary>An equality row times q; an L or G row times both bound factors of q.</summary>
        void AddRLTs(string kind, IXLPEquation source, short type, double rhs, IEnumerable<string> multipliers)
        {
            // An equality row gives one row per multiplier with side 0; any other type gives two,
            // sides -1 and 1, so three multipliers on an L row give six rows.
            foreach (string q in multipliers)
                if (type == XLPEquation.EqnTypeEQ)
                    AddRLT(kind, source, type, rhs, q, 0);
                else
                {
                    AddRLT(kind, source, type, rhs, q, -1);
                    AddRLT(kind, source, type, rhs, q, 1);
                }
        }

        /// <summary>
        /// An L row takes its upper activity limit, a G row its lower limit, and other types their
        /// plain right-hand side.
        /// </summary>
        static double SideRhs(IXLPEquation e)
        {
            return e.EqnType == XLPEquation.EqnTypeLE ? e.RowUpper : e.EqnType == XLPEquation.EqnTypeGE ? e.RowLower : e.Rhs;
        }

        /// <summary>
        /// Union of the partners of the row's product columns; columns that form no products add
        /// nothing.
        /// </summary>
        IEnumerable<string> PartnersOf(IEnumerable<IXLPVariable> columns)
        {
            return columns.Where(v => partners.ContainsKey(v.Name)).SelectMany(v => partners[v.Name]).Distinct();
        }

        /// <summary>
        /// Quality columns are recognized by name alone: any name beginning with "Q".
        /// </summary>
        static bool IsQuality(string name) { return name.StartsWith("Q"); }

        public void ConstructCnvxRlxRLTRows()
        {
            Timed("ConstructCnvxRlxRLTRows", () =>
            {
                IXLPEquation objective = XNLPSourceProblem.ObjectiveRow;
                // Only the exact level 1 adds NRLT rows; any other value skips them.
                if (control.GenRLTOriginalRows == 1)
                    foreach (IXLPEquation e in collateralRows.Where(r => r.EqnType == XLPEquation.EqnTypeEQ))
                        AddRLTs("NRLT", e, e.EqnType, e.Rhs, PartnersOf(e.LinearTerms.Keys));
                if (control.GenRLTCollateralLinear > 0)
                {
                    var rows = collateralRows.Where(r => r.EqnType == XLPEquation.EqnTypeLE || r.EqnType == XLPEquation.EqnTypeGE)
                        .Select(r => Tuple.Create(r, r.EqnType, SideRhs(r))).ToList();
                    // The linear objective joins as a G row whose right-hand side is the bound
                    // plus its own Rhs; with the default bound of -1.0e30 it stays out.
                    if (control.AllowObjectiveInRLTGen && objective != null && !objective.IsNonlinear
                        && control.InitialNLPObjLowerBound > -1.0e20)
                        rows.Add(Tuple.Create(objective, XLPEquation.EqnTypeGE, control.InitialNLPObjLowerBound + objective.Rhs));
                    foreach (var r in rows)
                        if (control.GenRLTCollateralLinear == 1 || !r.Item1.LinearTerms.Keys.Any(v => IsQuality(v.Name)))
                            AddRLTs("LRLT", r.Item1, r.Item2, r.Item3, PartnersOf(r.Item1.LinearTerms.Keys));
                }
                var strategy = control.MultiBilinearTermRowStrategy;
                // The full-set switch only upgrades strategy 1; strategy 0 stays off.
                if (control.MRLTFullQSetMultiply && strategy == GPoolGenerationControl.eMRLTStrategy.FlowAnalysisQualitySetsOnly)
                    strategy = GPoolGenerationControl.eMRLTStrategy.FullQualityPartitions;
                if (strategy != GPoolGenerationControl.eMRLTStrategy.NoBTRowsMBilinRepl)
                    foreach (IXLPEquation e in nonlinearRows.Where(r => r.ProductTerms.Count >= 2 && r != objective))
                    {
                        // Distinct within each term, so a squared factor counts once per term.
                        IEnumerable<string> factors = e.ProductTerms.SelectMany(p => p.Factors.Select(f => f.Name).Distinct());
                        // With A*B + A*C, strategy 1 gives multiplier A because it appears in two
                        // terms; strategy 2 gives every Q-named factor or linear column of the row
                        // instead.
                        var multipliers = strategy == GPoolGenerationControl.eMRLTStrategy.FullQualityPartitions
                            ? factors.Concat(e.LinearTerms.Keys.Select(v => v.Name)).Where(IsQuality).Distinct()
                            : factors.GroupBy(n => n).Where(g => g.Count() >= 2).Select(g => g.Key);
                        AddRLTs("MRLT", e, e.EqnType, SideRhs(e), multipliers.ToList());
                    }
            });
        }

        public void ConstructAllConvexEnvelopes()
        {
            Timed("ConstructAllConvexEnvelopes", () =>
            {
                ConvexRlxStructures.ConstructEnvelopes();
                // Filtering runs only at the exact level 1, after envelopes exist, so the LP sees
                // the full relaxation.
                if (control.RLTFilteredGenLevel == 1)
                    FilterRLTRows();
            });
        }

        /// <summary>Keeps only the RLT rows that the relaxation's solution without them violates.</summary>
        void FilterRLTRows()
        {
            IXLPMgr cr = ConvexRlxStructures.ConvexRelaxationXNLP;
            var rlt = ConvexRlxStructures.RLTRows;
            var lp = new XpressLibWrapper();
            lp.LoadLP(cr);
            foreach (GPoolRLTRow r in rlt)
                lp.SetRowActive(r.Row.Name, false);
            lp.SetObjectiveRow(true);
            // Any solve status other than 1 leaves every RLT row in place.
            if (lp.SolveLP(2) != 1)
                return;
            // Iterates over a copy because rows are removed from the list during the loop.
            foreach (GPoolRLTRow r in rlt.ToList())
            {
                double act = lp.RowActivity(r.Row.Name);
                // Scales with the right-hand side but never falls below 1.0e-6: Rhs 0 gives
                // 1.0e-6, Rhs 500 gives 5.0e-4.
                double tol = 1.0e-6 * Math.Max(1.0, Math.Abs(r.Row.Rhs));
                // A row already satisfied within tolerance by the solution found without it is
                // dropped from both the list and the problem.
                if (act >= r.Row.RowLower - tol && act <= r.Row.RowUpper + tol)
                {
                    rlt.Remove(r);
                    cr.RemoveEquation(r.Row);
                }
            }
        }

        /// <summary>Equality rows where one column's flow equals the sum of the others' (x = y1 + y2 ...).</summary>
        public void IdentifyCollectorColumnRows()
        {
            Timed("IdentifyCollectorColumnRows", () =>
            {
                ConvexRlxStructures.CollectorColumnRows.Clear();
                foreach (IXLPEquation e in XNLPSourceProblem.IEquationCollection)
                {
                    // Needs at least three terms, so a plain two-column equality is never a
                    // collector row.
                    if (e.EqnType != XLPEquation.EqnTypeEQ || e.IsNonlinear || e.LinearTerms.Count < 3)
                        continue;
                    var pos = e.LinearTerms.Where(t => t.Value > 0).ToList();
                    var neg = e.LinearTerms.Where(t => t.Value < 0).ToList();
                    // A lone positive coefficient is checked first, so in X - Y1 - Y2 = 0 column X
                    // is the collector; zero coefficients count as neither sign.
                    var single = pos.Count == 1 ? pos : neg.Count == 1 ? neg : null;
                    // If a column leads several such rows, the first in source row order is kept.
                    if (single != null && !ConvexRlxStructures.CollectorColumnRows.ContainsKey(single[0].Key.Name))
                        ConvexRlxStructures.CollectorColumnRows[single[0].Key.Name] = e;
                }
            });
        }

        public void DumpConvexRelaxationProblem()
        {
            IXLPMgr cr = ConvexRlxStructures.ConvexRelaxationXNLP;
            // Heading and counts need SummaryLevel 1 and a log stream; the full algebraic listing
            // also needs level 2.
            if (LogStream == null || control.SummaryLevel < 1)
                return;
            cr.DisplayHeading(LogStream);
            LogStream.WriteLine("RLT rows: {0}, W columns: {1}, collector rows: {2}", ConvexRlxStructures.RLTRows.Count,
                ConvexRlxStructures.WTerms.Count, ConvexRlxStructures.CollectorColumnRows.Count);
            if (Dumping)
                cr.AlgebraicDisplay(LogStream);
        }
    }
}
