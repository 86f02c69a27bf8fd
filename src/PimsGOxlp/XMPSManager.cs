/*
 * Loads an MPS-style text file into the IXLPMgr in XLPDataMgr, and WriteMPSFile writes a problem
 * back out in the same layout. ReadMPSFile clears the manager and reads line by line. A line whose
 * first character is not whitespace switches the current section, and indented lines are handled
 * according to that section. Product terms from COLUMNS are queued with their line number and
 * built only after the last line has been read, so a factor column may first appear further down
 * the file. Each variable's Value is then set to 0, held within its bounds. MPSFileSpec and
 * XLPDataMgr must be set before reading, and lineNo is shared with Malformed so that errors can
 * name their line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PimsGOxlp
{
    /// <summary>
    /// Reads a free-format XMPS file: NAME, OPTIONS, ROWS, COLUMNS, RHS, RANGES, BOUNDS, ENDATA.
    /// A COLUMNS coefficient starting with '=' is a product term: "FPX XQUAL =-2*QPOOL" adds
    /// -2*QPOOL*FPX to row XQUAL.
    /// </summary>
    public class XMPSManager : IXMPSManager
    {
        public IXLPMgr XLPDataMgr { get; set; }
        /// <summary>
        /// Path read by ReadMPSFile and put at the front of every error message.
        /// </summary>
        public string MPSFileSpec { get; set; }

        /// <summary>
        /// WriteMPSFile inverts this map to turn equation types back into letters, so each type
        /// needs exactly one letter here.
        /// </summary>
        static readonly Dictionary<string, short> RowTypes = new Dictionary<string, short>
        {
            { "N", XLPEquation.EqnTypeFree }, { "C", XLPEquation.EqnTypeCosted },
            { "L", XLPEquation.EqnTypeLE }, { "G", XLPEquation.EqnTypeGE }, { "E", XLPEquation.EqnTypeEQ },
        };

        /// <summary>
        /// 1-based position in the file that counts blank and comment lines too, so the line
        /// numbers in messages match an editor.
        /// </summary>
        int lineNo;

        /// <summary>
        /// Returns the exception instead of throwing it, so callers write "throw Malformed(...)".
        /// The message looks like "model.mps(12): unknown row R7".
        /// </summary>
        Exception Malformed(string what)
        {
            return new FormatException(String.Format("{0}({1}): {2}", MPSFileSpec, lineNo, what));
        }

        double Number(string s)
        {
            double d;
            // NumberStyles.Float with the invariant culture accepts "-1.5e3" but rejects "1,000",
            // because thousands separators are not allowed.
            if (!Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                throw Malformed("not a number: " + s);
            return d;
        }

        IXLPEquation Row(IXLPMgr mgr, string name)
        {
            // Rows must already be declared in ROWS before COLUMNS, RHS or RANGES can name them.
            IXLPEquation e = mgr.IEquationCollection.EqnNameLookup(name);
            if (e == null)
                throw Malformed("unknown row " + name);
            return e;
        }

        public void ReadMPSFile()
        {
            IXLPMgr mgr = XLPDataMgr;
            // Clearing first makes a read replace the problem instead of merging into it.
            mgr.Clear();
            // Each entry holds the source line, the row, the column, and the product text without
            // its '='.
            var pending = new List<Tuple<int, IXLPEquation, IXLPVariable, string>>();
            string section = null;
            lineNo = 0;
            foreach (string raw in File.ReadAllLines(MPSFileSpec))
            {
                lineNo++;
                // Only a '*' in the very first character makes a comment line. An indented '*' is
                // read as data.
                if (raw.Trim().Length == 0 || raw.StartsWith("*"))
                    continue;
                string[] f = raw.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // raw[0] exists because blank lines were skipped above. Data lines must therefore
                // be indented.
                if (!Char.IsWhiteSpace(raw[0]))
                {
                    // Section names are case-insensitive. Extra fields on a header line are
                    // ignored, except the model name after NAME.
                    section = f[0].ToUpperInvariant();
                    if (section == "NAME")
                        mgr.Name = f.Length > 1 ? f[1] : "";
                    else if (section == "ENDATA")
                        break;
                    else if (!new[] { "OPTIONS", "ROWS", "COLUMNS", "RHS", "RANGES", "BOUNDS" }.Contains(section))
                        throw Malformed("unknown section " + f[0]);
                    continue;
                }
                // Data before any header, or indented lines under NAME, reach the default case and
                // throw.
                switch (section)
                {
                    case "OPTIONS":
                        // Exactly two fields, so an option value cannot contain spaces.
                        if (f.Length != 2)
                            throw Malformed("OPTIONS line is KEY VALUE");
                        mgr.IOptionTable.SetOption(f[0], f[1]);
                        break;
                    case "ROWS":
                        short type;
                        // The type letter is case-insensitive, but the row name is kept exactly as
                        // written.
                        if (f.Length != 2 || !RowTypes.TryGetValue(f[0].ToUpperInvariant(), out type))
                            throw Malformed("ROWS line is TYPE NAME with type N, C, E, L or G");
                        mgr.AddEquation(f[1], type, 0.0);
                        // Any N or C row marks the matrix as having an objective.
                        if (type == XLPEquation.EqnTypeFree || type == XLPEquation.EqnTypeCosted)
                            mgr.MatrixIncludesObjective = true;
                        break;
                    case "COLUMNS":
                        // Three fields give the column and one row/value pair. Five fields give
                        // two pairs.
                        if (f.Length != 3 && f.Length != 5)
                            throw Malformed("COLUMNS line is COLUMN ROW VALUE [ROW VALUE]");
                        // A column is created the first time it is named, and later lines add to
                        // that same variable.
                        IXLPVariable v = mgr.IVariableCollection.VarNameLookup(f[0])
                                         ?? mgr.AddVariable(f[0], 0.0, XLPMgr.Infinity, 0.0);
                        for (int i = 1; i < f.Length; i += 2)
                        {
                            IXLPEquation e = Row(mgr, f[i]);
                            // Only the row and column can be resolved now. The factors are looked
                            // up after the whole file is read.
                            if (f[i + 1].StartsWith("="))
                                pending.Add(Tuple.Create(lineNo, e, v, f[i + 1].Substring(1)));
                            else
                                e.AddLinear(v, Number(f[i + 1]));
                        }
                        break;
                    case "RHS":
                    case "RANGES":
                        // Accepts 2 to 5 fields: an optional set name, then one or two row/value
                        // pairs.
                        if (f.Length < 2 || f.Length > 5)
                            throw Malformed(section + " line is [SET] ROW VALUE [ROW VALUE]");
                        // An odd field count means the first field is a set name and is skipped.
                        // "RHS R1 10" has 3 fields and starts at 1, while "R1 10 R2 5" has 4 and
                        // starts at 0. Set names are never used, so every set applies to the same
                        // rows.
                        for (int i = f.Length % 2; i < f.Length; i += 2)
                        {
                            IXLPEquation e = Row(mgr, f[i]);
                            double val = Number(f[i + 1]);
                            // A later RHS or RANGES line for the same row overwrites the earlier
                            // value.
                            if (section == "RHS")
                                e.Rhs = val;
                            else
                            {
                                e.Range = val;
                                // HasRange marks the row so that WriteMPSFile writes the range
                                // back.
                                e.HasRange = true;
                            }
                        }
                        break;
                    case "BOUNDS":
                        ReadBound(mgr, f);
                        break;
                    default:
                        throw Malformed("data outside a section");
                }
            }
            foreach (var p in pending)
            {
                // Restoring the queued line number makes errors from ParseProduct point at the
                // original COLUMNS line.
                lineNo = p.Item1;
                p.Item2.ProductTerms.Add(ParseProduct(mgr, p.Item3, p.Item4));
            }
            // Starts each variable at 0 held within its bounds. Bounds [2,5] give 2, [-inf,-3]
            // give -3, and [-1,4] give 0.
            foreach (IXLPVariable v in mgr.IVariableCollection)
                v.Value = Math.Min(Math.Max(0.0, v.BoundLower), v.BoundUpper);
        }

        void ReadBound(IXLPMgr mgr, string[] f)
        {
            string type = f[0].ToUpperInvariant();
            // UP, LO and FX take a trailing value. FR, MI and PL do not.
            bool valued = type == "UP" || type == "LO" || type == "FX";
            if (!valued && type != "FR" && type != "MI" && type != "PL")
                throw Malformed("unknown bound type " + f[0]);
            // n is 2 for "TYPE COLUMN" and 3 for "TYPE SET COLUMN". For "UP BND X 4", n is 3, so
            // the column is f[2] and the value is f[3].
            int n = f.Length - (valued ? 1 : 0);      // fields without the value
            if (n != 2 && n != 3)
                throw Malformed("BOUNDS line is TYPE [SET] COLUMN [VALUE]");
            // Bounds can only name columns that an earlier COLUMNS line created.
            IXLPVariable v = mgr.IVariableCollection.VarNameLookup(f[n - 1]);
            if (v == null)
                throw Malformed("unknown column " + f[n - 1]);
            double val = valued ? Number(f[n]) : 0.0;
            switch (type)
            {
                case "UP": v.BoundUpper = val; break;
                case "LO": v.BoundLower = val; break;
                case "FX": v.BoundLower = v.BoundUpper = val; break;
                // Free bounds use ±XLPMgr.Infinity, which is the same threshold WriteMPSFile tests
                // to write FR, MI, or no UP.
                case "FR": v.BoundLower = -XLPMgr.Infinity; v.BoundUpper = XLPMgr.Infinity; break;
                case "MI": v.BoundLower = -XLPMgr.Infinity; break;
                case "PL": v.BoundUpper = XLPMgr.Infinity; break;
            }
        }

        /// <summary>The objective row named by the OBJROW option, else the first C or N row.</summary>
        public static IXLPEquation ObjectiveRowOf(IXLPMgr mgr)
        {
            // A null option falls back to the first C or N row in collection order. The result is
            // null when there is no such row.
            string name = mgr.IOptionTable.GetOptionString("OBJROW");
            return name != null ? mgr.IEquationCollection[name] : mgr.IEquationCollection.Cast<IXLPEquation>()
                .FirstOrDefault(e => e.EqnType == XLPEquation.EqnTypeCosted || e.EqnType == XLPEquation.EqnTypeFree);
        }

        /// <summary>Writes a problem in the format ReadMPSFile reads (products under their first factor).</summary>
        public static void WriteMPSFile(IXLPMgr mgr, string path)
        {
            // The "R" round-trip format makes each number read back exactly as it was stored.
            Func<double, string> num = d => d.ToString("R", CultureInfo.InvariantCulture);
            var letters = new Dictionary<short, string>();
            foreach (var kv in RowTypes)
                letters[kv.Value] = kv.Key;
            // The rows are listed once, so every section walks them in the same order.
            var rows = mgr.IEquationCollection.Cast<IXLPEquation>().ToList();
            using (var w = new StreamWriter(path))
            {
                w.WriteLine("NAME          {0}", mgr.Name);
                // OPTIONS is written only when the option table is an XLPOptionTable that has
                // entries.
                var options = mgr.IOptionTable as XLPOptionTable;
                if (options != null && options.Entries.Any())
                {
                    w.WriteLine("OPTIONS");
                    foreach (var kv in options.Entries)
                        w.WriteLine("    {0}    {1}", kv.Key, kv.Value);
                }
                w.WriteLine("ROWS");
                foreach (IXLPEquation e in rows)
                    w.WriteLine(" {0}  {1}", letters[e.EqnType], e.Name);
                w.WriteLine("COLUMNS");
                // Writes each product term under its first factor. A term with coefficient -2 and
                // factors [FPX, QPOOL] becomes "FPX XQUAL =-2*QPOOL", and ParseProduct rebuilds it
                // with FPX prepended.
                foreach (IXLPVariable v in mgr.IVariableCollection)
                {
                    int n = 0;
                    foreach (IXLPEquation e in rows)
                    {
                        double coef;
                        if (e.LinearTerms.TryGetValue(v, out coef))
                        {
                            w.WriteLine("    {0}    {1}    {2}", v.Name, e.Name, num(coef));
                            n++;
                        }
                        foreach (XLPProductTerm p in e.ProductTerms.Where(p => p.Factors[0] == v))
                        {
                            w.WriteLine("    {0}    {1}    ={2}*{3}", v.Name, e.Name, num(p.Coefficient),
                                string.Join("*", p.Factors.Skip(1).Select(f => f.Name)));
                            n++;
                        }
                    }
                    // A column with no entries gets an explicit 0 in the objective row, or the
                    // first row. The reader creates columns only from COLUMNS lines, so without
                    // this the column would disappear and its BOUNDS line would fail.
                    if (n == 0 && rows.Count > 0)
                        w.WriteLine("    {0}    {1}    0", v.Name, (mgr.ObjectiveRow ?? rows[0]).Name);
                }
                w.WriteLine("RHS");
                // Rows with a zero RHS are omitted. The "RHS" set name makes 3 fields, and the
                // reader skips it.
                foreach (IXLPEquation e in rows.Where(e => e.Rhs != 0.0))
                    w.WriteLine("    RHS    {0}    {1}", e.Name, num(e.Rhs));
                w.WriteLine("RANGES");
                foreach (IXLPEquation e in rows.Where(e => e.HasRange))
                    w.WriteLine("    RNG    {0}    {1}", e.Name, num(e.Range));
                w.WriteLine("BOUNDS");
                foreach (IXLPVariable v in mgr.IVariableCollection)
                {
                    // Any bound at or beyond ±XLPMgr.Infinity counts as free.
                    bool freeLo = v.BoundLower <= -XLPMgr.Infinity, freeUp = v.BoundUpper >= XLPMgr.Infinity;
                    // Equal bounds become FX, and two free bounds become FR. Otherwise MI or LO is
                    // followed by UP. A lower bound of 0 and an infinite upper bound write
                    // nothing, so they read back as whatever AddVariable gives a new column.
                    if (v.BoundLower == v.BoundUpper)
                        w.WriteLine(" FX BND    {0}    {1}", v.Name, num(v.BoundLower));
                    else if (freeLo && freeUp)
                        w.WriteLine(" FR BND    {0}", v.Name);
                    else
                    {
                        if (freeLo)
                            w.WriteLine(" MI BND    {0}", v.Name);
                        else if (v.BoundLower != 0.0)
                            w.WriteLine(" LO BND    {0}    {1}", v.Name, num(v.BoundLower));
                        if (!freeUp)
                            w.WriteLine(" UP BND    {0}    {1}", v.Name, num(v.BoundUpper));
                    }
                }
                w.WriteLine("ENDATA");
            }
        }

        /// <summary>"QPOOL", "-QPOOL", "-2*QPOOL" or "Q1*Q2" times the column of the line.</summary>
        XLPProductTerm ParseProduct(IXLPMgr mgr, IXLPVariable column, string text)
        {
            var parts = text.Split('*').ToList();
            double coef = 1.0, d;
            // A leading numeric part is taken as the coefficient. Otherwise a leading '-' means
            // -1, so "-QPOOL" gives -1 and "QPOOL" gives 1.
            if (Double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                coef = d;
                parts.RemoveAt(0);
            }
            else if (parts[0].StartsWith("-"))
            {
                coef = -1.0;
                parts[0] = parts[0].Substring(1);
            }
            // After the coefficient is removed, one or two names must remain. "3" alone leaves
            // none and throws.
            if (parts.Count < 1 || parts.Count > 2)
                throw Malformed("product term needs one or two factor columns: =" + text);
            // The line's column is always the first factor, so a term has two or three factors.
            var factors = new List<IXLPVariable> { column };
            foreach (string name in parts)
            {
                IXLPVariable f = mgr.IVariableCollection.VarNameLookup(name);
                if (f == null)
                    throw Malformed("unknown column in product: " + name);
                factors.Add(f);
            }
            return new XLPProductTerm(coef, factors.ToArray());
        }
    }
}
