/*
 * Reads MPS models into XLPMgr and checks the parsed products, bounds and options, evaluated
 * activities and Jacobian entries, the solution file, and parse errors. Most tests load the
 * Haverly example and assert its known structure or its values at a hand-set point.
 */
using System;
using System.IO;
using System.Linq;
using PimsGOxlp;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    public class XLPModelTests
    {
        [Fact]
        public void ReadsHaverlyWithProductsBoundsAndOptions()
        {
            IXLPMgr m = TestModels.Haverly();
            // The 7 rows include the objective PROFIT, as MatrixIncludesObjective confirms.
            Assert.Equal(9, m.IVariableCollection.Count);
            Assert.Equal(7, m.IEquationCollection.Count);
            Assert.Equal("PROFIT", m.IOptionTable.GetOptionString("OBJROW"));
            Assert.Null(m.IOptionTable.GetOptionString("MINOBJ"));
            Assert.True(m.MatrixIncludesObjective);
            IXLPEquation pqual = m.IEquationCollection["PQUAL"];
            // Factor names are joined in term order, so factor order is checked as well.
            Assert.Equal(new[] { "FPX*QPOOL", "FPY*QPOOL" },
                pqual.ProductTerms.Select(p => string.Join("*", p.Factors.Select(f => f.Name))));
            Assert.All(pqual.ProductTerms, p => Assert.Equal(-1.0, p.Coefficient));
            Assert.Equal(XLPEquation.EqnTypeLE, m.IEquationCollection["XQUAL"].EqnType);
            IXLPVariable q = m.IVariableCollection["QPOOL"];
            // The third value is QPOOL's starting Value, read with its bounds.
            Assert.Equal(new[] { 1.0, 3.0, 1.0 }, new[] { q.BoundLower, q.BoundUpper, q.Value });
            Assert.Equal(100.0, m.IVariableCollection["SELLX"].BoundUpper);
            Assert.Null(m.IEquationCollection.EqnNameLookup("OBJFN"));
        }

        [Fact]
        public void EvaluatesActivitiesAndJacobianAtAPoint()
        {
            IXLPMgr m = TestModels.Haverly();
            var v = m.IVariableCollection;
            v["PURCA"].Value = 50; v["PURCB"].Value = 150; v["FPY"].Value = 200; v["QPOOL"].Value = 1.5;
            v["SELLY"].Value = 200;
            m.INonLinearModel.EvaluateModel();
            m.INonLinearModel.EvaluateJacobian();
            IXLPEquation pqual = m.IEquationCollection["PQUAL"], yqual = m.IEquationCollection["YQUAL"];
            // PQUAL's linear part balances the -1.5*200 from QPOOL*FPY, so its activity is 0.
            Assert.Equal(0.0, pqual.Activity, 9);
            Assert.Equal(1.5 * 200 - 1.5 * 200, yqual.Activity, 9);
            // For the -1 products, the derivative in QPOOL is -(FPX + FPY) = -200 and in FPX or
            // FPY it is -QPOOL = -1.5; PURCA's linear 3 passes through.
            Assert.Equal(-200.0, pqual.Jacobian[v["QPOOL"]], 9);
            Assert.Equal(-1.5, pqual.Jacobian[v["FPY"]], 9);
            Assert.Equal(-1.5, pqual.Jacobian[v["FPX"]], 9);
            Assert.Equal(3.0, pqual.Jacobian[v["PURCA"]], 9);
            // PROFIT is linear: -300 - 2400 + 3000 = 300.
            Assert.Equal(-6 * 50 - 16 * 150 + 15 * 200, m.IEquationCollection["PROFIT"].Activity, 9);
        }

        [Fact]
        public void SolutionFileHoldsColumnValuesAndRowActivities()
        {
            IXLPMgr m = TestModels.Haverly();
            m.IVariableCollection["SELLY"].Value = 2.5;
            string path = Path.GetTempFileName();
            // No EvaluateModel call precedes the write, yet PROFIT's line reads 15 × 2.5 = 37.5;
            // each line is a name, a space and a number.
            m.WriteSolutionToFile(path);
            string[] lines = File.ReadAllLines(path);
            Assert.Contains("SELLY 2.5", lines);
            Assert.Contains("PROFIT 37.5", lines);
            File.Delete(path);
        }

        [Fact]
        public void MalformedLineThrowsWithItsLineNumberAndRereadReplaces()
        {
            string path = Path.GetTempFileName();
            // The tenth line's UP bound has no value, so the error names that line in parentheses.
            File.WriteAllLines(path, new[] { "NAME T", "ROWS", " N OBJ", " L R1", "COLUMNS", "    X OBJ 1 R1 1", "RHS", "    RHS R1 4", "BOUNDS", " UP BND X", "ENDATA" });
            var mgr = TestModels.Haverly();
            var reader = new XMPSManager { XLPDataMgr = mgr, MPSFileSpec = path };
            var e = Assert.Throws<FormatException>(() => reader.ReadMPSFile());
            Assert.Contains("(10)", e.Message);
            // The same reader and Haverly manager read a corrected file; the counts show the new
            // model replaces Haverly's instead of adding to it.
            File.WriteAllLines(path, new[] { "NAME T", "ROWS", " N OBJ", " L R1", "COLUMNS", "    X OBJ 1 R1 1", "    Y R1 =2*X", "RHS", "    RHS R1 4", "ENDATA" });
            reader.ReadMPSFile();
            Assert.Equal(2, mgr.IVariableCollection.Count);
            Assert.Equal(4.0, mgr.IEquationCollection["R1"].Rhs);
            Assert.Equal(2.0, mgr.IEquationCollection["R1"].ProductTerms.Single().Coefficient);
            File.Delete(path);
        }
    }
}
