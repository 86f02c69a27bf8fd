using System;
using System.Collections.Generic;
using System.Linq;
using PimsGOxlp;

namespace PimsGOalgorithm
{
    /// <summary>A W column standing for the product X*Y, with its four McCormick envelope rows.</summary>
    public class GPoolWTerm
    {
        public IXLPVariable W, X, Y;
        public IXLPEquation[] Envelope;
        /// <summary>Made for an RLT row rather than for a product of the source problem.</summary>
        public bool FromRLT;
        /// <summary>Made for a multi-bilinear (MRLT) row.</summary>
        public bool FromMRLT;
    }

    /// <summary>
    /// An RLT row of the relaxation: a source row (in g(x) {&lt;=,=,&gt;=} 0 form) times a multiplier:
    /// Side 0 the column q, -1 the bound factor (q - lq), +1 the bound factor (uq - q).
    /// </summary>
    public class GPoolRLTRow
    {
        public IXLPEquation Row, Source;
        public IXLPVariable Multiplier;
        public int Side;
        public string Kind;
        /// <summary>Right-hand side the source row is read with (the objective cut differs from its row).</summary>
        public double SourceRhs;
    }

    /// <summary>
    /// The convex relaxation (a linear problem) and the maps needed to renew its envelope and RLT
    /// rows and W bounds when column bounds change.
    /// </summary>
    public class GPoolConvexRlxStructures
    {
        public IXLPMgr ConvexRelaxationXNLP;
        public readonly Dictionary<string, GPoolWTerm> WTerms = new Dictionary<string, GPoolWTerm>();
        public readonly List<GPoolRLTRow> RLTRows = new List<GPoolRLTRow>();
        /// <summary>Collector column name -> the equality row where it collects the other columns' flows.</summary>
        public readonly Dictionary<string, IXLPEquation> CollectorColumnRows = new Dictionary<string, IXLPEquation>();
        /// <summary>Names of the source columns that stand in a product term, in model order.</summary>
        public readonly List<string> ProductColumns = new List<string>();
        public double MaximumBoundMagnitude = 1.0e5;
        public bool RelaxEnvelopeRhs;
        public double EnvelopeRhsEps;
        public int IncludeWVarBounds;
        /// <summary>The generation SummaryLevel, handed on to the algorithm's listing.</summary>
        public int SummaryLevel = 1;

        readonly Dictionary<IXLPVariable, GPoolWTerm> termOfW = new Dictionary<IXLPVariable, GPoolWTerm>();

        /// <summary>The W term of a W column; null for other columns.</summary>
        public GPoolWTerm WTermOf(IXLPVariable w)
        {
            GPoolWTerm t;
            termOfW.TryGetValue(w, out t);
            return t;
        }

        double Clamp(double b)
        {
            return Math.Max(-MaximumBoundMagnitude, Math.Min(MaximumBoundMagnitude, b));
        }

        /// <summary>Bounds of a column for the relaxation: W columns from their factors' bounds.</summary>
        public void Bounds(IXLPVariable v, out double lo, out double up)
        {
            lo = Clamp(v.BoundLower);
            up = Clamp(v.BoundUpper);
            GPoolWTerm t = WTermOf(v);
            if (t == null)
                return;
            double plo, pup;
            ProductBounds(t, out plo, out pup);
            lo = Math.Max(lo, plo);
            up = Math.Min(up, pup);
            if (lo > up)
                lo = up = (plo + pup) / 2;
        }

        void ProductBounds(GPoolWTerm t, out double lo, out double up)
        {
            double lx, ux, ly, uy;
            Bounds(t.X, out lx, out ux);
            Bounds(t.Y, out ly, out uy);
            double[] p = t.X == t.Y && lx < 0 && ux > 0
                ? new[] { 0.0, lx * lx, ux * ux }
                : new[] { lx * ly, lx * uy, ux * ly, ux * uy };
            lo = p.Min();
            up = p.Max();
        }

        /// <summary>The W column for the product of the given columns (two or more: W of all but the last times the last), made when missing.</summary>
        public IXLPVariable GetW(IList<IXLPVariable> factors, bool fromRLT, bool fromMRLT)
        {
            var f = factors.OrderBy(v => v.Name, StringComparer.Ordinal).ToList();
            string key = string.Join("*", f.Select(v => v.Name));
            GPoolWTerm t;
            if (!WTerms.TryGetValue(key, out t))
            {
                IXLPVariable x = f.Count > 2 ? GetW(f.Take(f.Count - 1).ToList(), fromRLT, fromMRLT) : f[0];
                IXLPVariable y = f[f.Count - 1];
                var w = ConvexRelaxationXNLP.AddVariable("W_" + string.Join("_", f.Select(v => v.Name)),
                    -XLPMgr.Infinity, XLPMgr.Infinity, 0.0);
                t = new GPoolWTerm { W = w, X = x, Y = y, FromRLT = fromRLT, FromMRLT = fromMRLT };
                WTerms[key] = t;
                termOfW[w] = t;
                UpdateWBounds(t);
                w.Value = x.Value * y.Value;
            }
            return t.W;
        }

        public void UpdateWBounds(GPoolWTerm t)
        {
            double lo = -XLPMgr.Infinity, up = XLPMgr.Infinity;
            if (IncludeWVarBounds > 0)
                ProductBounds(t, out lo, out up);
            t.W.BoundLower = lo;
            t.W.BoundUpper = up;
        }

        /// <summary>Adds the envelope rows of every W that has none yet, then sets all envelopes.</summary>
        public void ConstructEnvelopes()
        {
            foreach (GPoolWTerm t in WTerms.Values.ToList())
                if (t.Envelope == null)
                {
                    t.Envelope = new IXLPEquation[4];
                    for (int i = 0; i < 4; i++)
                        t.Envelope[i] = ConvexRelaxationXNLP.AddEquation("CE" + (i + 1) + "_" + t.W.Name,
                            i < 2 ? XLPEquation.EqnTypeGE : XLPEquation.EqnTypeLE, 0.0);
                }
            UpdateEnvelopes();
        }

        /// <summary>McCormick envelopes of every W from the current bounds of its factors.</summary>
        public void UpdateEnvelopes()
        {
            foreach (GPoolWTerm t in WTerms.Values)
            {
                double lx, ux, ly, uy;
                Bounds(t.X, out lx, out ux);
                Bounds(t.Y, out ly, out uy);
                // W >= ly X + lx Y - lx ly; W >= uy X + ux Y - ux uy; W <= uy X + lx Y - lx uy; W <= ly X + ux Y - ux ly
                double[,] c = { { ly, lx, -lx * ly }, { uy, ux, -ux * uy }, { uy, lx, -lx * uy }, { ly, ux, -ux * ly } };
                for (int i = 0; i < 4; i++)
                {
                    IXLPEquation e = t.Envelope[i];
                    e.LinearTerms.Clear();
                    e.AddLinear(t.W, 1.0);
                    e.AddLinear(t.X, -c[i, 0]);
                    e.AddLinear(t.Y, -c[i, 1]);
                    double rhs = c[i, 2];
                    if (RelaxEnvelopeRhs)
                        rhs += (i < 2 ? -1 : 1) * EnvelopeRhsEps * Math.Max(1.0, Math.Abs(rhs));
                    e.Rhs = rhs;
                }
            }
        }

        public void UpdateAllWBounds()
        {
            foreach (GPoolWTerm t in WTerms.Values)
                UpdateWBounds(t);
        }

        static void AddMonomial(Dictionary<string, Tuple<double, List<IXLPVariable>>> poly, double coef, List<IXLPVariable> f)
        {
            f = f.OrderBy(v => v.Name, StringComparer.Ordinal).ToList();
            string key = string.Join("*", f.Select(v => v.Name));
            Tuple<double, List<IXLPVariable>> old;
            poly[key] = Tuple.Create(poly.TryGetValue(key, out old) ? old.Item1 + coef : coef, f);
        }

        /// <summary>Monomials of (source row - rhs) times the multiplier: factor key -> (coefficient, columns).</summary>
        Dictionary<string, Tuple<double, List<IXLPVariable>>> RLTPolynomial(GPoolRLTRow r)
        {
            var cols = ConvexRelaxationXNLP.IVariableCollection;
            var source = r.Source.LinearTerms.Select(t => Tuple.Create(t.Value, new List<IXLPVariable> { cols[t.Key.Name] }))
                .Concat(r.Source.ProductTerms.Select(p => Tuple.Create(p.Coefficient, p.Factors.Select(f => cols[f.Name]).ToList())))
                .Concat(new[] { Tuple.Create(-r.SourceRhs, new List<IXLPVariable>()) });
            double lq, uq;
            Bounds(r.Multiplier, out lq, out uq);
            double a = r.Side == 1 ? -1.0 : 1.0;
            double b = r.Side == -1 ? -lq : r.Side == 1 ? uq : 0.0;
            var poly = new Dictionary<string, Tuple<double, List<IXLPVariable>>>();
            foreach (var m in source)
            {
                AddMonomial(poly, m.Item1 * a, new List<IXLPVariable>(m.Item2) { r.Multiplier });
                if (b != 0.0)
                    AddMonomial(poly, m.Item1 * b, m.Item2);
            }
            return poly;
        }

        /// <summary>Writes the RLT row's terms from the current multiplier bounds.</summary>
        public void UpdateRLTRow(GPoolRLTRow r)
        {
            bool fromMRLT = r.Kind == "MRLT";
            r.Row.LinearTerms.Clear();
            r.Row.Rhs = 0.0;
            foreach (var m in RLTPolynomial(r).Values)
            {
                if (m.Item1 == 0.0)
                    continue;
                if (m.Item2.Count == 0)
                    r.Row.Rhs = -m.Item1;
                else if (m.Item2.Count == 1)
                    r.Row.AddLinear(m.Item2[0], m.Item1);
                else
                    r.Row.AddLinear(GetW(m.Item2, true, fromMRLT), m.Item1);
            }
        }

        public void UpdateRLTRows()
        {
            foreach (GPoolRLTRow r in RLTRows)
                UpdateRLTRow(r);
        }

        /// <summary>Renews W bounds (IncludeWVarBounds 2), envelopes and RLT rows from the current bounds.</summary>
        public void Renew(bool envelopes, bool rltRows)
        {
            if (IncludeWVarBounds == 2)
                UpdateAllWBounds();
            if (envelopes)
                UpdateEnvelopes();
            if (rltRows)
                UpdateRLTRows();
        }
    }
}
