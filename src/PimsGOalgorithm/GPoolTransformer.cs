/*
 * Reformulates a deep copy of a problem through a fixed sequence of optional passes. Each pass is
 * switched on by a flag of the generation control and reports a count of changes to an optional
 * trace log. The copy is made by InitializeTargetXNLP, or on the first PerformTransformationSuite
 * call, so TransformedXNLPProblem is null until one of them has run. Every pass edits that shared
 * copy in place and sees whatever rows and columns earlier passes left. Replace rewrites a column
 * as an affine function of another column, and Define adds a named product column together with
 * its defining row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PimsGOxlp;

namespace PimsGOalgorithm
{
    /// <summary>
    /// Driving order: set tracing, create the working copy, run the passes, then read the result.
    /// </summary>
    public interface IGPoolTransformer
    {
        int TraceLevel { get; set; }
        StreamWriter LogStream { get; set; }
        void InitializeTargetXNLP();
        void PerformTransformationSuite(bool initialCR);
        IXLPMgr TransformedXNLPProblem { get; }
    }

    /// <summary>
    /// Reformulates a copy of the original problem by the transformations the generation options
    /// enable (eliminations, substitutions, row splitting and product reductions).
    /// </summary>
    public class GPoolTransformer : IGPoolTransformer
    {
        /// <summary>
        /// Only read, through Copy; the passes edit the copy, not this problem.
        /// </summary>
        readonly IXLPMgr original;
        readonly GPoolGenerationControl control;
        /// <summary>
        /// Working copy that every pass edits; null until InitializeTargetXNLP runs.
        /// </summary>
        IXLPMgr target;

        public GPoolTransformer(IXLPMgr original, GPoolGenerationControl control)
        {
            this.original = original;
            this.control = control;
        }

        public int TraceLevel { get; set; }
        public StreamWriter LogStream { get; set; }
        public IXLPMgr TransformedXNLPProblem { get { return target; } }

        public void InitializeTargetXNLP()
        {
            // Calling this again throws away earlier transformations and starts over from a fresh
            // copy of the original.
            target = original.Copy();
        }

        void Trace(string what, int count)
        {
            // Tracing needs both a positive level and a stream; otherwise the counts are dropped.
            if (TraceLevel > 0 && LogStream != null)
                LogStream.WriteLine("-- {0}: {1}", what, count);
        }

        public void PerformTransformationSuite(bool initialCR)
        {
            // An existing copy is reused, so a second call transforms the already transformed
            // problem again.
            if (target == null)
                InitializeTargetXNLP();
            // With TransformOriginal off, the result is an unchanged copy of the original.
            if (!control.TransformOriginal)
                return;
            if (control.PerformFixedVariableEliminations)
                Trace("Fixed column eliminations", EliminateFixedColumns());
            if (control.PerformSingletonRowEliminations)
                Trace("Singleton row eliminations", EliminateSingletonRows());
            if (control.PerformRangeRowSplitting)
                Trace("Range rows split", SplitRangeRows());
            // Plain substitutions skip rows named RBAL and the RBAL pass takes only those rows, so
            // each row group is handled by exactly one of the two passes.
            if (control.PerformGenLinSubstitutions)
                Trace("Linear substitutions", Substitute(false));
            if (control.PerformRBALSubstitutions)
                Trace("RBAL substitutions", Substitute(true));
            if (control.PerformPinchedQualityBndAnalysis)
                Trace("Pinched quality bounds", PinchQualityBounds());
            // Trilinear terms are split before the two later passes because both look only at
            // two-factor terms, so they also see the products created here.
            if (control.PerformTrilinearReductionToBilinear)
                Trace("Trilinear reductions", ReduceTrilinearTerms());
            if (control.PerformMultiBlTermRowsReduction)
                Trace("Multi-bilinear row reductions", ReduceMultiBilinearRows());
            if (control.PerformNLReplacements)
                Trace("Product replacements", ReplaceRepeatedProducts());
        }

        /// <summary>
        /// A value counts as finite only when its magnitude is below 1e30; ±1e30 itself means no
        /// bound.
        /// </summary>
        static bool Finite(double b) { return Math.Abs(b) < XLPMgr.Infinity; }

        /// <summary>
        /// Only narrows: an infinite candidate, or one looser than the current bound, is ignored.
        /// Example: bounds [0, 10] with lo -5 and up 4 become [0, 4].
        /// </summary>
        static void Tighten(IXLPVariable v, double lo, double up)
        {
            if (Finite(lo) && lo > v.BoundLower)
                v.BoundLower = lo;
            if (Finite(up) && up < v.BoundUpper)
                v.BoundUpper = up;
        }

        bool Used(IXLPVariable v)
        {
            // Scans every row, the objective included, for a linear or product occurrence of v.
            return target.IEquationCollection.Cast<IXLPEquation>().Any(e =>
                e.LinearTerms.ContainsKey(v) || e.ProductTerms.Any(p => p.Factors.Contains(v)));
        }

        /// <summary>Replaces v by (c0 + c1*x) in every row: constants go to the RHS; x null means v = c0.</summary>
        void Replace(IXLPVariable v, double c0, double c1, IXLPVariable x, bool keepObjectiveLinear)
        {
            foreach (IXLPEquation e in target.IEquationCollection)
            {
                double coef;
                // Linear case, example: coefficient 3 on v with v = 2 + 0.5x removes the term,
                // lowers Rhs by 6 and adds 1.5 to x's coefficient, merged with any existing x
                // term. With keepObjectiveLinear the objective's linear term on v is left as it
                // is.
                if (e.LinearTerms.TryGetValue(v, out coef) && !(keepObjectiveLinear && e == target.ObjectiveRow))
                {
                    e.LinearTerms.Remove(v);
                    e.Rhs -= coef * c0;
                    if (x != null)
                        e.AddLinear(x, coef * c1);
                }
                // Matching terms are listed first because the loop removes from ProductTerms. A
                // term c*v*z becomes c*c0*z plus c*c1*z*x, and AddTerm lowers each to the right
                // degree.
                foreach (XLPProductTerm p in e.ProductTerms.Where(p => p.Factors.Contains(v)).ToList())
                {
                    e.ProductTerms.Remove(p);
                    var others = p.Factors.ToList();
                    others.Remove(v);
                    AddTerm(e, p.Coefficient * c0, others);
                    if (x != null)
                        AddTerm(e, p.Coefficient * c1, others.Concat(new[] { x }).ToList());
                }
            }
        }

        /// <summary>
        /// Places coef times the product of factors by degree. No factors means a constant, which
        /// moves to the RHS, hence the subtraction. One factor becomes a linear coefficient merged
        /// by AddLinear, and more factors become a new product term. A zero coefficient adds
        /// nothing.
        /// </summary>
        static void AddTerm(IXLPEquation e, double coef, List<IXLPVariable> factors)
        {
            if (coef == 0.0)
                return;
            if (factors.Count == 0)
                e.Rhs -= coef;
            else if (factors.Count == 1)
                e.AddLinear(factors[0], coef);
            else
                e.ProductTerms.Add(new XLPProductTerm(coef, factors.ToArray()));
        }

        int EliminateFixedColumns()
        {
            int n = 0;
            // The column list is copied because RemoveVariable changes the collection during the
            // loop.
            foreach (IXLPVariable v in target.IVariableCollection.Cast<IXLPVariable>().ToList())
                if (v.BoundLower == v.BoundUpper && Finite(v.BoundLower))
                {
                    v.Value = v.BoundLower;
                    // The objective's linear term is kept, so a fixed column that appears there
                    // stays in the problem; it is still counted.
                    Replace(v, v.BoundLower, 0.0, null, true);
                    if (!Used(v))
                        target.RemoveVariable(v);
                    n++;
                }
            return n;
        }

        int EliminateSingletonRows()
        {
            int n = 0;
            foreach (IXLPEquation e in target.IEquationCollection.Cast<IXLPEquation>().ToList())
            {
                // Only a linear, non-objective row that has limits and exactly one column
                // qualifies. It becomes bounds on that column and is then removed.
                if (e == target.ObjectiveRow || e.IsNonlinear || e.LinearTerms.Count != 1
                    || e.EqnType == XLPEquation.EqnTypeFree || e.EqnType == XLPEquation.EqnTypeCosted)
                    continue;
                var t = e.LinearTerms.First();
                // Row limits are divided by the coefficient; the min/max below swaps them when the
                // coefficient is negative.
                double lo = e.RowLower / t.Value, up = e.RowUpper / t.Value;
                // A divided infinite limit would look finite (1e30/2 = 5e29), so it is reset to an
                // infinity of the proper sign. Example: -2x <= 10 gives up = -5 and lo =
                // +Infinity, so Tighten gets [-5, +INF] and sets only x >= -5.
                if (!Finite(e.RowLower)) lo = t.Value > 0 ? -XLPMgr.Infinity : XLPMgr.Infinity;
                if (!Finite(e.RowUpper)) up = t.Value > 0 ? XLPMgr.Infinity : -XLPMgr.Infinity;
                Tighten(t.Key, Math.Min(lo, up), Math.Max(lo, up));
                target.RemoveEquation(e);
                n++;
            }
            return n;
        }

        int SplitRangeRows()
        {
            int n = 0;
            foreach (IXLPEquation e in target.IEquationCollection.Cast<IXLPEquation>().Where(r => r.HasRange).ToList())
            {
                // The limits are read before HasRange and EqnType change, since RowLower and
                // RowUpper depend on both. Example: a >= row with Rhs 5 and Range 3 allows [5, 8];
                // it becomes <= 8, and a new row ending in _G gets >= 5.
                double lo = e.RowLower, up = e.RowUpper;
                e.HasRange = false;
                e.EqnType = XLPEquation.EqnTypeLE;
                e.Rhs = up;
                // AddEquation throws when a row of that name already exists.
                IXLPEquation g = target.AddEquation(e.Name + "_G", XLPEquation.EqnTypeGE, lo);
                foreach (var t in e.LinearTerms)
                    g.AddLinear(t.Key, t.Value);
                // Each copied term is a new object, but it holds the same factor array as the
                // original.
                foreach (XLPProductTerm p in e.ProductTerms)
                    g.ProductTerms.Add(new XLPProductTerm(p.Coefficient, p.Factors));
                n++;
            }
            return n;
        }

        /// <summary>a*x + b*y = r with two columns: y = r/b - (a/b) x substituted everywhere.</summary>
        int Substitute(bool rbalRows)
        {
            int n = 0;
            foreach (IXLPEquation e in target.IEquationCollection.Cast<IXLPEquation>().ToList())
            {
                if (e.EqnType != XLPEquation.EqnTypeEQ || e.IsNonlinear || e.LinearTerms.Count != 2 || e.HasRange
                    || e.Name.StartsWith("RBAL") != rbalRows || e == target.ObjectiveRow)
                    continue;
                // The column that sits in fewer product terms becomes y and is eliminated. OrderBy
                // is stable, so on a tie the first-added column is chosen.
                var terms = e.LinearTerms.OrderBy(t => ProductCount(t.Key)).ToList();
                IXLPVariable y = terms[0].Key, x = terms[1].Key;
                // Example: 2x + 4y = 8 with y in [0, 1] gives y = 2 - 0.5x. The ends of y map to x
                // = 4 and x = 2, so x is tightened to [2, 4].
                double b = terms[0].Value, a = terms[1].Value, r = e.Rhs;
                // y's bounds become bounds on x: a x = r - b y (an infinite end of y leaves that end of x free)
                double[] ends = new[] { y.BoundLower, y.BoundUpper }.Select(end => Finite(end) ? (r - b * end) / a : -Math.Sign(b / a) * end).ToArray();
                Tighten(x, ends.Min(), ends.Max());
                // The row is removed first; otherwise Replace would turn it into 0*x = 0.
                target.RemoveEquation(e);
                Replace(y, r / b, -a / b, x, false);
                // After Replace no row holds y, so removing the column removes no live terms.
                target.RemoveVariable(y);
                n++;
            }
            return n;
        }

        int ProductCount(IXLPVariable v)
        {
            // Counts product terms over all rows that contain v; a factor repeated within one term
            // still counts once.
            return target.IEquationCollection.Cast<IXLPEquation>().Sum(e => e.ProductTerms.Count(p => p.Factors.Contains(v)));
        }

        int PinchQualityBounds()
        {
            // The evaluator narrows quality bounds in place, and its list of changed columns gives
            // the count. Afterwards every Q-named column whose bounds have met takes that value.
            int n = control.QBndEvaluator.EvaluateQualityBounds(target).Count;
            foreach (IXLPVariable v in target.IVariableCollection.Cast<IXLPVariable>().ToList())
                if (v.Name.StartsWith("Q") && v.BoundLower == v.BoundUpper)
                    v.Value = v.BoundLower;
            return n;
        }

        /// <summary>A new column w with row w - x*y = 0 (bounds from x and y), made once per pair.</summary>
        IXLPVariable Define(string prefix, IXLPVariable x, IXLPVariable y)
        {
            // Factor order is part of the name, so (x, y) and (y, x) give different columns. An
            // existing column of that name is returned without adding another row.
            string name = prefix + "_" + x.Name + "_" + y.Name;
            IXLPVariable w = target.IVariableCollection.VarNameLookup(name);
            if (w != null)
                return w;
            // Bounds of w are the extreme corner products when all four bounds are finite, and
            // free otherwise. Example: x in [1, 3] and y in [-2, 4] give corners -2, 4, -6 and 12,
            // so w is in [-6, 12].
            double[] p = { x.BoundLower * y.BoundLower, x.BoundLower * y.BoundUpper, x.BoundUpper * y.BoundLower, x.BoundUpper * y.BoundUpper };
            bool finite = new[] { x.BoundLower, x.BoundUpper, y.BoundLower, y.BoundUpper }.All(Finite);
            w = target.AddVariable(name, finite ? p.Min() : -XLPMgr.Infinity, finite ? p.Max() : XLPMgr.Infinity, x.Value * y.Value);
            IXLPEquation d = target.AddEquation(prefix + "DEF_" + x.Name + "_" + y.Name, XLPEquation.EqnTypeEQ, 0.0);
            d.AddLinear(w, 1.0);
            d.ProductTerms.Add(new XLPProductTerm(-1.0, x, y));
            return w;
        }

        int ReduceTrilinearTerms()
        {
            int n = 0;
            // Rows are listed first because Define adds rows; those new rows are not visited.
            foreach (IXLPEquation e in target.IEquationCollection.Cast<IXLPEquation>().ToList())
                for (int i = 0; i < e.ProductTerms.Count; i++)
                {
                    XLPProductTerm p = e.ProductTerms[i];
                    if (p.Factors.Length != 3)
                        continue;
                    // c*x*y*z becomes c*w*z with w = T_x_y. The new term has two factors, so the
                    // index loop does not reduce it again.
                    IXLPVariable w = Define("T", p.Factors[0], p.Factors[1]);
                    e.ProductTerms[i] = new XLPProductTerm(p.Coefficient, w, p.Factors[2]);
                    n++;
                }
            return n;
        }

        /// <summary>c1 x*y1 + c2 x*y2 + ... in one row becomes x*S with S - c1 y1 - c2 y2 - ... = 0.</summary>
        int ReduceMultiBilinearRows()
        {
            int n = 0;
            foreach (IXLPEquation e in target.IEquationCollection.Cast<IXLPEquation>().ToList())
            {
                // Squares x*x are left out; only products of two distinct columns qualify.
                var bilinear = e.ProductTerms.Where(p => p.Factors.Length == 2 && p.Factors[0] != p.Factors[1]).ToList();
                // The shared column is the one found in the most such terms (at least two), with
                // ties going to the first seen. Example: 2 x*y1 + 3 x*y2 + y1*z picks x.
                var shared = bilinear.SelectMany(p => p.Factors).GroupBy(v => v).Where(g => g.Count() >= 2)
                    .OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault();
                if (shared == null)
                    continue;
                var group = bilinear.Where(p => p.Factors.Contains(shared)).ToList();
                IXLPVariable s = target.AddVariable("M_" + e.Name + "_" + shared.Name, -XLPMgr.Infinity, XLPMgr.Infinity, 0.0);
                IXLPEquation d = target.AddEquation("MDEF_" + e.Name + "_" + shared.Name, XLPEquation.EqnTypeEQ, 0.0);
                d.AddLinear(s, 1.0);
                double lo = 0, up = 0, val = 0;
                foreach (XLPProductTerm p in group)
                {
                    IXLPVariable y = p.Factors[0] == shared ? p.Factors[1] : p.Factors[0];
                    d.AddLinear(y, -p.Coefficient);
                    // Interval sum over the partner columns. Example: 2y1 with y1 in [0, 5] and
                    // -1y2 with y2 in [1, 4] give lo = 0 - 4 = -4 and up = 10 - 1 = 9.
                    lo += p.Coefficient * (p.Coefficient > 0 ? y.BoundLower : y.BoundUpper);
                    up += p.Coefficient * (p.Coefficient > 0 ? y.BoundUpper : y.BoundLower);
                    val += p.Coefficient * y.Value;
                    e.ProductTerms.Remove(p);
                }
                // S starts free, and only a finite sum becomes a bound.
                if (Finite(lo)) s.BoundLower = lo;
                if (Finite(up)) s.BoundUpper = up;
                s.Value = val;
                // Continuing the example, e now holds x*S, and the MDEF row states S - 2y1 - 3y2 =
                // 0.
                e.ProductTerms.Add(new XLPProductTerm(1.0, shared, s));
                n++;
            }
            return n;
        }

        /// <summary>A product standing in two or more rows is replaced there by one column W with W - x*y = 0.</summary>
        int ReplaceRepeatedProducts()
        {
            var rowsOf = new Dictionary<string, List<IXLPEquation>>();
            foreach (IXLPEquation e in target.IEquationCollection)
                foreach (XLPProductTerm p in e.ProductTerms.Where(p => p.Factors.Length == 2))
                {
                    // The key is both factor names in ordinal order joined by *, so x*y and y*x
                    // share a key. Each row is listed once per key.
                    string key = string.Join("*", p.Factors.Select(f => f.Name).OrderBy(s => s, StringComparer.Ordinal));
                    if (!rowsOf.ContainsKey(key))
                        rowsOf[key] = new List<IXLPEquation>();
                    if (!rowsOf[key].Contains(e))
                        rowsOf[key].Add(e);
                }
            int n = 0;
            // Only products found in at least two distinct rows are replaced. The column is named
            // N_ plus the sorted names, and the indexer throws if a name is missing.
            foreach (var kv in rowsOf.Where(kv => kv.Value.Count >= 2))
            {
                string[] names = kv.Key.Split('*');
                IXLPVariable x = target.IVariableCollection[names[0]], y = target.IVariableCollection[names[1]];
                IXLPVariable w = Define("N", x, y);
                foreach (IXLPEquation e in kv.Value)
                    foreach (XLPProductTerm p in e.ProductTerms.Where(p => p.Factors.Length == 2 && p.Factors.Contains(x) && p.Factors.Contains(y)).ToList())
                    {
                        e.ProductTerms.Remove(p);
                        e.AddLinear(w, p.Coefficient);
                    }
                n++;
            }
            return n;
        }
    }
}
