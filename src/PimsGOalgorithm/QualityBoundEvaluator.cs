using System;
using System.Collections.Generic;
using System.Linq;
using PimsGOxlp;

namespace PimsGOalgorithm
{
    /// <summary>
    /// A pooled quality lies between the lowest and highest quality feeding it. A quality row of a
    /// quality column Q (name Q*) is an equality row with rhs 0,
    ///     sum a_i*F_i + sum b_k*F_k*QF_k + c*sum O_j*Q = 0,
    /// whose flows balance in another equality row with rhs 0 and no products, k*(sum F - sum O) = 0,
    /// all flows non-negative. Then Q is a weighted mean of the feed qualities -a_i/c and
    /// -b_k/c*QF_k (QF_k within its bounds), so their [min, max] bounds Q.
    /// Haverly: PQUAL 3*PURCA + PURCB - QPOOL*FPX - QPOOL*FPY = 0 with PBAL gives QPOOL in [1, 3].
    /// </summary>
    public class QualityBoundEvaluator
    {
        /// <summary>Narrows (never widens) the bounds of each quality column to what its quality
        /// rows imply; returns the columns whose bounds changed.</summary>
        public List<IXLPVariable> EvaluateQualityBounds(IXLPMgr problem)
        {
            var changed = new List<IXLPVariable>();
            var rows = problem.IEquationCollection.Cast<IXLPEquation>()
                .Where(e => e.EqnType == XLPEquation.EqnTypeEQ && e.Rhs == 0.0).ToList();
            foreach (IXLPEquation row in rows)
            {
                foreach (IXLPVariable q in row.ProductTerms.SelectMany(t => t.Factors).Where(IsQuality).Distinct().ToList())
                {
                    double lo, up;
                    if (!FeedRange(row, q, rows, out lo, out up))
                        continue;
                    lo = Math.Max(lo, q.BoundLower);
                    up = Math.Min(up, q.BoundUpper);
                    if (lo > up || (lo == q.BoundLower && up == q.BoundUpper))
                        continue;
                    q.BoundLower = lo;
                    q.BoundUpper = up;
                    if (!changed.Contains(q))
                        changed.Add(q);
                }
            }
            return changed;
        }

        static bool IsQuality(IXLPVariable v)
        {
            return v.Name.StartsWith("Q", StringComparison.Ordinal);
        }

        // [lo, up] of the feed qualities of q when row is a quality row of q.
        static bool FeedRange(IXLPEquation row, IXLPVariable q, List<IXLPEquation> rows, out double lo, out double up)
        {
            lo = double.MaxValue;
            up = double.MinValue;
            double c = 0.0;
            var outs = new List<IXLPVariable>();
            var feeds = new List<IXLPVariable>();
            var quals = new List<double>();     // feed qualities times -c
            foreach (XLPProductTerm t in row.ProductTerms)
            {
                if (t.Factors.Length != 2)
                    return false;
                int k = Array.IndexOf(t.Factors, q);
                if (k >= 0)
                {
                    if (outs.Count > 0 && t.Coefficient != c)
                        return false;
                    c = t.Coefficient;
                    outs.Add(t.Factors[1 - k]);
                    continue;
                }
                int j = IsQuality(t.Factors[0]) ? 0 : IsQuality(t.Factors[1]) ? 1 : -1;
                if (j < 0)
                    return false;
                feeds.Add(t.Factors[1 - j]);
                quals.Add(t.Coefficient * t.Factors[j].BoundLower);
                quals.Add(t.Coefficient * t.Factors[j].BoundUpper);
            }
            foreach (KeyValuePair<IXLPVariable, double> lt in row.LinearTerms)
            {
                feeds.Add(lt.Key);
                quals.Add(lt.Value);
            }
            if (c == 0.0 || feeds.Count == 0 || !rows.Any(b => Balances(b, feeds, outs)))
                return false;
            foreach (double v in quals)
            {
                lo = Math.Min(lo, -v / c);
                up = Math.Max(up, -v / c);
            }
            return true;
        }

        // b is k*(sum feeds - sum outs) = 0 with every flow non-negative.
        static bool Balances(IXLPEquation b, List<IXLPVariable> feeds, List<IXLPVariable> outs)
        {
            double k;
            if (b.ProductTerms.Count > 0 || b.LinearTerms.Count != feeds.Count + outs.Count
                || !b.LinearTerms.TryGetValue(feeds[0], out k) || k == 0.0)
                return false;
            return feeds.All(f => f.BoundLower >= 0.0 && b.LinearTerms.TryGetValue(f, out double a) && a == k)
                && outs.All(o => o.BoundLower >= 0.0 && b.LinearTerms.TryGetValue(o, out double a) && a == -k);
        }
    }
}
