/*
 * Holds a problem in memory: columns, rows made of linear coefficients and product terms,
 * key-value options, and the XLPMgr that owns them all. Columns and rows are kept in name-indexed
 * lists that preserve model order and reject duplicate names. Copy relies on that uniqueness to
 * relink each term to the new columns by name. Rows compute their own activity and partial
 * derivatives from the current column values. XLPMgr runs these over every row and writes the
 * problem or its solution as text. Magnitudes at or beyond Infinity (1e30) mean no bound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace PimsGOxlp
{
    public class XLPVariable : IXLPVariable
    {
        public XLPVariable(string name, double lower, double upper, double value)
        {
            Name = name;
            BoundLower = lower;
            BoundUpper = upper;
            Value = value;
        }

        public string Name { get; private set; }
        public double Value { get; set; }
        public double BoundLower { get; set; }
        public double BoundUpper { get; set; }
        public override string ToString() { return Name; }
    }

    public class XLPEquation : IXLPEquation
    {
        /// <summary>
        /// Type codes. Costed and free rows have no limits, and they are the rows whose RHS
        /// Evaluate subtracts.
        /// </summary>
        public const short EqnTypeCosted = 1;
        public const short EqnTypeLE = 2;
        public const short EqnTypeGE = 3;
        public const short EqnTypeEQ = 4;
        public const short EqnTypeFree = 5;

        /// <summary>
        /// Keyed by column object. XLPVariable does not override equality, so a column from another
        /// problem, even one with the same name, is a different key.
        /// </summary>
        readonly Dictionary<IXLPVariable, double> linear = new Dictionary<IXLPVariable, double>();
        readonly List<XLPProductTerm> products = new List<XLPProductTerm>();
        /// <summary>
        /// Filled only by EvaluateJacobian.
        /// </summary>
        readonly Dictionary<IXLPVariable, double> jacobian = new Dictionary<IXLPVariable, double>();

        public XLPEquation(string name, short eqnType, double rhs)
        {
            Name = name;
            EqnType = eqnType;
            Rhs = rhs;
        }

        public string Name { get; private set; }
        public short EqnType { get; set; }
        public double Rhs { get; set; }
        public double Range { get; set; }
        public bool HasRange { get; set; }
        public IDictionary<IXLPVariable, double> LinearTerms { get { return linear; } }
        public IList<XLPProductTerm> ProductTerms { get { return products; } }
        public double Activity { get; set; }
        public IDictionary<IXLPVariable, double> Jacobian { get { return jacobian; } }
        /// <summary>
        /// Any product term makes the row nonlinear, even one with a zero coefficient.
        /// </summary>
        public bool IsNonlinear { get { return products.Count > 0; } }

        public double RowLower
        {
            get
            {
                // Only the size of Range matters here; the row type decides which side it extends.
                // Example: a <= row with Rhs 8 and Range ±3 allows [5, 8].
                double r = Math.Abs(Range);
                switch (EqnType)
                {
                    case EqnTypeLE: return HasRange ? Rhs - r : -XLPMgr.Infinity;
                    case EqnTypeGE: return Rhs;
                    // For an equality row the sign of Range picks the side: Rhs 10 with Range -4
                    // gives [6, 10], and with +4 gives [10, 14]. Without a range both limits are
                    // Rhs.
                    case EqnTypeEQ: return HasRange && Range < 0 ? Rhs - r : Rhs;
                    // Free and costed rows are unbounded.
                    default: return -XLPMgr.Infinity;
                }
            }
        }

        public double RowUpper
        {
            get
            {
                double r = Math.Abs(Range);
                switch (EqnType)
                {
                    case EqnTypeLE: return Rhs;
                    case EqnTypeGE: return HasRange ? Rhs + r : XLPMgr.Infinity;
                    case EqnTypeEQ: return HasRange && Range > 0 ? Rhs + r : Rhs;
                    default: return XLPMgr.Infinity;
                }
            }
        }

        public void AddLinear(IXLPVariable v, double coef)
        {
            double old;
            linear.TryGetValue(v, out old);
            // Merges with an existing coefficient. A sum of zero stays as an entry and still
            // counts in LinearTerms.Count.
            linear[v] = old + coef;
        }

        public double Evaluate()
        {
            double act = 0.0;
            foreach (var t in linear)
                act += t.Value * t.Key.Value;
            foreach (var p in products)
            {
                double prod = p.Coefficient;
                foreach (var f in p.Factors)
                    prod *= f.Value;
                act += prod;
            }
            // Example: 2x + 3x*y at x = 1, y = 2 gives 8; as a free row with Rhs 5 it returns 3.
            return EqnType == EqnTypeFree || EqnType == EqnTypeCosted ? act - Rhs : act;
        }

        public void EvaluateJacobian()
        {
            // Clearing first drops columns no longer in the row. Linear coefficients are seeded
            // before product contributions are added onto them.
            jacobian.Clear();
            foreach (var t in linear)
                jacobian[t.Key] = t.Value;
            foreach (var p in products)
                for (int i = 0; i < p.Factors.Length; i++)
                {
                    // The derivative with respect to one factor is the coefficient times the other
                    // factors. A square c*x*x adds c*x once per occurrence, 2cx in total.
                    double d = p.Coefficient;
                    for (int j = 0; j < p.Factors.Length; j++)
                        if (j != i)
                            d *= p.Factors[j].Value;
                    double old;
                    jacobian.TryGetValue(p.Factors[i], out old);
                    jacobian[p.Factors[i]] = old + d;
                }
        }

        public override string ToString() { return Name; }
    }

    /// <summary>Named items in model order with a name index; shared by columns and rows.</summary>
    public class XLPNamedList<T> : IEnumerable<T> where T : class
    {
        /// <summary>
        /// The list keeps model order and the dictionary gives name lookup; Add and Remove keep the
        /// two in step.
        /// </summary>
        readonly List<T> items = new List<T>();
        readonly Dictionary<string, T> byName = new Dictionary<string, T>();
        readonly Func<T, string> nameOf;

        public XLPNamedList(Func<T, string> nameOf) { this.nameOf = nameOf; }

        public int Count { get { return items.Count; } }
        public T this[int index] { get { return items[index]; } }
        public T this[string name]
        {
            get
            {
                T item = Lookup(name);
                if (item == null)
                    throw new KeyNotFoundException("No entry named " + name);
                return item;
            }
        }

        public T Lookup(string name)
        {
            T item;
            byName.TryGetValue(name, out item);
            return item;
        }

        public void Add(T item)
        {
            // A duplicate name throws before anything is stored, so neither structure changes.
            if (byName.ContainsKey(nameOf(item)))
                throw new ArgumentException("Duplicate name " + nameOf(item));
            items.Add(item);
            byName[nameOf(item)] = item;
        }

        public void Remove(T item)
        {
            // The index entry is removed only when the item was in the list.
            if (items.Remove(item))
                byName.Remove(nameOf(item));
        }

        public void Clear()
        {
            items.Clear();
            byName.Clear();
        }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class XLPVariableList : XLPNamedList<IXLPVariable>, IXLPVariableList
    {
        public XLPVariableList() : base(v => v.Name) { }
        public IXLPVariable VarNameLookup(string name) { return Lookup(name); }
    }

    public class XLPEquationList : XLPNamedList<IXLPEquation>, IXLPEquationList
    {
        public XLPEquationList() : base(e => e.Name) { }
        public IXLPEquation EqnNameLookup(string name) { return Lookup(name); }
        /// <summary>
        /// Linear scan over all rows.
        /// </summary>
        public int EqnTypeCount(short eqnType) { return this.Count(e => e.EqnType == eqnType); }
    }

    public class XLPOptionTable : IXLPOptionTable
    {
        /// <summary>
        /// A list keeps entries in insertion order; keys compare without regard to case.
        /// </summary>
        readonly List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>();

        public string GetOptionString(string key)
        {
            foreach (var kv in options)
                if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase))
                    return kv.Value;
            return null;
        }

        public void SetOption(string key, string value)
        {
            // Every case variant of the key is dropped and the new entry is appended, so setting a
            // key again moves it to the end.
            options.RemoveAll(kv => string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
            options.Add(new KeyValuePair<string, string>(key, value));
        }

        public void Clear() { options.Clear(); }
        public IEnumerable<KeyValuePair<string, string>> Entries { get { return options; } }

        public void Display(StreamWriter os)
        {
            os.WriteLine("OPTIONS ({0})", options.Count);
            foreach (var kv in options)
                os.WriteLine("    {0,-16} {1}", kv.Key, kv.Value);
            os.WriteLine();
        }
    }

    public class XLPMgr : IXLPMgr, IXLPNonLinearModel
    {
        /// <summary>Bound magnitude that stands for no bound.</summary>
        public const double Infinity = 1.0e30;

        readonly XLPVariableList variables = new XLPVariableList();
        readonly XLPEquationList equations = new XLPEquationList();
        readonly XLPOptionTable optionTable = new XLPOptionTable();

        public string Name { get; set; }
        public IXLPVariableList IVariableCollection { get { return variables; } }
        public IXLPEquationList IEquationCollection { get { return equations; } }
        public IXLPEquation ObjectiveRow { get; set; }
        public bool MatrixIncludesObjective { get; set; }
        public IXLPOptionTable IOptionTable { get { return optionTable; } }
        public IXLPNonLinearModel INonLinearModel { get { return this; } }

        /// <summary>
        /// Throws ArgumentException when a column of that name exists.
        /// </summary>
        public IXLPVariable AddVariable(string name, double lower, double upper, double value)
        {
            var v = new XLPVariable(name, lower, upper, value);
            variables.Add(v);
            return v;
        }

        public IXLPEquation AddEquation(string name, short eqnType, double rhs)
        {
            var e = new XLPEquation(name, eqnType, rhs);
            equations.Add(e);
            return e;
        }

        /// <summary>Removes the column and every term that uses it.</summary>
        public void RemoveVariable(IXLPVariable v)
        {
            foreach (IXLPEquation e in equations)
            {
                e.LinearTerms.Remove(v);
                // Walks backwards so RemoveAt does not shift terms not yet checked. A product
                // containing v is dropped whole, not reduced to its other factors.
                for (int i = e.ProductTerms.Count - 1; i >= 0; i--)
                    if (Array.IndexOf(e.ProductTerms[i].Factors, v) >= 0)
                        e.ProductTerms.RemoveAt(i);
            }
            variables.Remove(v);
        }

        public void RemoveEquation(IXLPEquation e)
        {
            equations.Remove(e);
            // Keeps ObjectiveRow from pointing at a row that is no longer in the problem.
            if (ObjectiveRow == e)
                ObjectiveRow = null;
        }

        public void Clear()
        {
            variables.Clear();
            equations.Clear();
            optionTable.Clear();
            ObjectiveRow = null;
            MatrixIncludesObjective = false;
            Name = null;
        }

        public IXLPMgr Copy()
        {
            // Columns are copied before rows so the name lookups for terms find the new columns; a
            // term over a column missing from the list would throw KeyNotFoundException. Jacobians
            // are not copied, and they stay empty until EvaluateJacobian runs.
            var c = new XLPMgr { Name = Name, MatrixIncludesObjective = MatrixIncludesObjective };
            foreach (IXLPVariable v in variables)
                c.AddVariable(v.Name, v.BoundLower, v.BoundUpper, v.Value);
            foreach (IXLPEquation e in equations)
            {
                var ce = c.AddEquation(e.Name, e.EqnType, e.Rhs);
                ce.Range = e.Range;
                ce.HasRange = e.HasRange;
                ce.Activity = e.Activity;
                foreach (var t in e.LinearTerms)
                    ce.AddLinear(c.variables[t.Key.Name], t.Value);
                foreach (var p in e.ProductTerms)
                    ce.ProductTerms.Add(new XLPProductTerm(p.Coefficient,
                        p.Factors.Select(f => c.variables[f.Name]).ToArray()));
                // The objective is matched by reference and pointed at its copy.
                if (e == ObjectiveRow)
                    c.ObjectiveRow = ce;
            }
            // Options are copied in their current order through SetOption.
            foreach (var kv in optionTable.Entries)
                c.optionTable.SetOption(kv.Key, kv.Value);
            return c;
        }

        public void EvaluateModel()
        {
            foreach (IXLPEquation e in equations)
                e.Activity = e.Evaluate();
        }

        public void EvaluateJacobian()
        {
            // The cast holds because rows enter this list only through AddEquation, which creates
            // XLPEquation objects.
            foreach (XLPEquation e in equations)
                e.EvaluateJacobian();
        }

        public void DisplayHeading(StreamWriter os)
        {
            int nonlinear = equations.Count(e => e.IsNonlinear);
            int products = equations.Sum(e => e.ProductTerms.Count);
            os.WriteLine();
            os.WriteLine("Problem {0}: {1} columns, {2} rows ({3} nonlinear, {4} product terms), objective {5}",
                Name, variables.Count, equations.Count, nonlinear, products,
                ObjectiveRow == null ? "(none)" : ObjectiveRow.Name);
            os.WriteLine();
        }

        /// <summary>
        /// Ten significant digits in the invariant culture, so the text does not depend on locale
        /// settings.
        /// </summary>
        static string Num(double d) { return d.ToString("G10", CultureInfo.InvariantCulture); }

        static string Bound(double d)
        {
            // Values at or past ±1e30 print as infinite.
            return d >= Infinity ? "+INF" : d <= -Infinity ? "-INF" : Num(d);
        }

        /// <summary>The row's terms written as an algebraic sum.</summary>
        static string TermsText(IXLPEquation e)
        {
            var sb = new StringBuilder();
            foreach (var t in e.LinearTerms)
                sb.AppendFormat(" {0} {1}*{2}", t.Value < 0 ? "-" : "+", Num(Math.Abs(t.Value)), t.Key.Name);
            foreach (var p in e.ProductTerms)
                sb.AppendFormat(" {0} {1}*{2}", p.Coefficient < 0 ? "-" : "+", Num(Math.Abs(p.Coefficient)),
                    string.Join("*", p.Factors.Select(f => f.Name)));
            // A row with no terms prints as " 0".
            return sb.Length == 0 ? " 0" : sb.ToString();
        }

        public void AlgebraicDisplay(StreamWriter os)
        {
            os.WriteLine("ROWS");
            foreach (IXLPEquation e in equations)
            {
                string rel;
                switch (e.EqnType)
                {
                    case XLPEquation.EqnTypeLE: rel = "<= " + Num(e.Rhs); break;
                    case XLPEquation.EqnTypeGE: rel = ">= " + Num(e.Rhs); break;
                    case XLPEquation.EqnTypeEQ: rel = "= " + Num(e.Rhs); break;
                    // Free and costed rows both print as "(free)", without their RHS.
                    default: rel = "(free)"; break;
                }
                if (e.HasRange)
                    rel += "  range [" + Num(e.RowLower) + ", " + Num(e.RowUpper) + "]";
                os.WriteLine("  {0}{1}:{2} {3}", e.Name, e == ObjectiveRow ? " (objective, max)" : "",
                    TermsText(e), rel);
            }
            os.WriteLine("COLUMNS");
            foreach (IXLPVariable v in variables)
                os.WriteLine("  {0} <= {1} <= {2}   value {3}", Bound(v.BoundLower), v.Name, Bound(v.BoundUpper), Num(v.Value));
            os.WriteLine();
        }

        public void WriteSolutionToFile(string path)
        {
            // Activities are refreshed first so the written row values match the current column
            // values.
            EvaluateModel();
            // The using block closes the file even if a write throws; an existing file at the path
            // is overwritten.
            using (var w = new StreamWriter(path))
            {
                w.WriteLine("COLUMNS");
                foreach (IXLPVariable v in variables)
                    w.WriteLine("{0} {1}", v.Name, Num(v.Value));
                w.WriteLine("ROWS");
                foreach (IXLPEquation e in equations)
                    w.WriteLine("{0} {1}", e.Name, Num(e.Activity));
            }
        }
    }
}
