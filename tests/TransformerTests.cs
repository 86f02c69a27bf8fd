/*
 * Runs small models through GPoolTransformer and checks the rows and columns each
 * GPoolGenerationControl option rewrites. Transform returns the transformed problem, and Only
 * turns off the eliminations that a default control performs, so that one option's effect is seen
 * alone.
 */
using System.Linq;
using PimsGOalgorithm;
using PimsGOxlp;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    public class TransformerTests
    {
        static IXLPMgr Transform(IXLPMgr m, GPoolGenerationControl gen)
        {
            var t = new GPoolTransformer(m, gen);
            t.InitializeTargetXNLP();
            t.PerformTransformationSuite(false);
            return t.TransformedXNLPProblem;
        }

        /// <summary>
        /// Starts with fixed-variable, singleton-row and general linear substitutions off, then
        /// lets the caller enable just the options under test.
        /// </summary>
        static GPoolGenerationControl Only(System.Action<GPoolGenerationControl> enable)
        {
            var gen = new GPoolGenerationControl
            {
                PerformFixedVariableEliminations = false, PerformSingletonRowEliminations = false, PerformGenLinSubstitutions = false,
            };
            enable(gen);
            return gen;
        }

        [Fact]
        public void EliminationsAndSubstitutionsFollowTheOptions()
        {
            // K is fixed at 3 and sits in P1 both linearly and in the product Y*K; S1 holds only
            // Z; R1 ties X and Y; RBAL1 balances U against V.
            string[] mps = { "NAME T", "ROWS", " N OBJ", " E R1", " E RBAL1", " L S1", " L P1", "COLUMNS",
                "    X OBJ 1 R1 1", "    Y OBJ 2 R1 1", "    Y P1 =K", "    U RBAL1 1 OBJ 1", "    V RBAL1 -1",
                "    Z S1 2 P1 1", "    K P1 1", "RHS", "    RHS R1 10 P1 20", "    RHS S1 8",
                "BOUNDS", " UP BND X 8", " UP BND Y 6", " FX BND K 3", "ENDATA" };
            IXLPMgr t = Transform(TestModels.FromLines(mps), new GPoolGenerationControl());
            var rows = t.IEquationCollection;
            var cols = t.IVariableCollection;
            // fixed K: linear term to the RHS, K*Y becomes 3*Y; K removed
            Assert.Null(cols.VarNameLookup("K"));
            // P1's right-hand side 20 minus K's coefficient 1 times 3 gives 17.
            Assert.Equal(17.0, rows["P1"].Rhs);
            Assert.Equal(3.0, rows["P1"].LinearTerms[cols["Y"]]);
            Assert.False(rows["P1"].IsNonlinear);
            // singleton S1: 2 Z <= 8 becomes Z <= 4
            Assert.Null(rows.EqnNameLookup("S1"));
            Assert.Equal(4.0, cols["Z"].BoundUpper);
            // R1: X = 10 - Y substituted, X's bounds carried to Y, the RBAL row left alone
            Assert.Null(rows.EqnNameLookup("R1"));
            Assert.Null(cols.VarNameLookup("X"));
            // X = 10 - Y with 0 <= X <= 8 gives 2 <= Y <= 10, and Y's own upper bound 6 is
            // tighter.
            Assert.Equal(new[] { 2.0, 6.0 }, new[] { cols["Y"].BoundLower, cols["Y"].BoundUpper });
            // The objective X + 2Y becomes (10 - Y) + 2Y = Y + 10, and the constant 10 appears as
            // a right-hand side of -10.
            Assert.Equal(1.0, rows["OBJ"].LinearTerms[cols["Y"]]);
            Assert.Equal(-10.0, rows["OBJ"].Rhs);
            Assert.NotNull(rows.EqnNameLookup("RBAL1"));

            // With only RBAL substitutions on, RBAL1 goes while R1 and K remain.
            IXLPMgr rbal = Transform(TestModels.FromLines(mps), Only(g => g.PerformRBALSubstitutions = true));
            Assert.Null(rbal.IEquationCollection.EqnNameLookup("RBAL1"));
            Assert.NotNull(rbal.IEquationCollection.EqnNameLookup("R1"));
            Assert.NotNull(rbal.IVariableCollection.VarNameLookup("K"));
        }

        [Fact]
        public void RangeSplittingAndProductReductions()
        {
            // R1 is ranged (RHS 10, range 4) around X*Y*Z; R2 has two products sharing A; R3 and
            // R4 share D*E.
            IXLPMgr m = TestModels.FromLines("NAME T", "ROWS", " N OBJ", " L R1", " L R2", " L R3", " L R4", "COLUMNS",
                "    X OBJ 1 R1 =Y*Z", "    Y OBJ 1", "    Z OBJ 1", "    A R2 =B", "    A R2 =2*C", "    B OBJ 1", "    C OBJ 1",
                "    D R3 =E", "    D R4 =E", "    E OBJ 1", "RHS", "    RHS R1 10", "RANGES", "    RNG R1 4", "ENDATA");
            IXLPMgr t = Transform(m, Only(g =>
            {
                g.PerformRangeRowSplitting = true; g.PerformTrilinearReductionToBilinear = true;
                g.PerformMultiBlTermRowsReduction = true; g.PerformNLReplacements = true;
            }));
            var rows = t.IEquationCollection;
            Assert.Equal(new[] { XLPEquation.EqnTypeLE, XLPEquation.EqnTypeGE }, new[] { rows["R1"].EqnType, rows["R1_G"].EqnType });
            // The LE half keeps 10 and the GE half gets 10 - 4 = 6.
            Assert.Equal(new[] { 10.0, 6.0 }, new[] { rows["R1"].Rhs, rows["R1_G"].Rhs });
            Assert.Equal(-1.0, rows["TDEF_X_Y"].ProductTerms.Single().Coefficient);
            // X*Y*Z became T_X_Y*Z in both halves of R1, a product of two rows: replaced by one column
            Assert.True(rows["R1"].LinearTerms.ContainsKey(t.IVariableCollection["N_T_X_Y_Z"]));
            Assert.False(rows["R1"].IsNonlinear);
            XLPProductTerm reduced = rows["R2"].ProductTerms.Single();
            // A*B + 2*A*C is factored into A times the new column M_R2_A, defined by MDEF_R2_A.
            Assert.Equal(new[] { "A", "M_R2_A" }, reduced.Factors.Select(f => f.Name));
            Assert.Equal(new[] { 1.0, -1.0, -2.0 }, rows["MDEF_R2_A"].LinearTerms.Values);
            Assert.False(rows["R3"].IsNonlinear || rows["R4"].IsNonlinear);
            // D*E occurs in two rows, so both get one linear column, defined by NDEF_D_E.
            Assert.NotNull(rows.EqnNameLookup("NDEF_D_E"));
        }

        [Fact]
        public void PinchedQualityBoundsOnlyWhenTransformationsAreOn()
        {
            IXLPMgr m = TestModels.Haverly();
            // Haverly's QPOOL bounds are 1..3; widening them gives the analysis something to
            // tighten.
            m.IVariableCollection["QPOOL"].BoundLower = 0;
            m.IVariableCollection["QPOOL"].BoundUpper = 10;
            IXLPVariable q = Transform(m, Only(g => g.PerformPinchedQualityBndAnalysis = true)).IVariableCollection["QPOOL"];
            Assert.Equal(new[] { 1.0, 3.0 }, new[] { q.BoundLower, q.BoundUpper });
            // The same m is transformed again, so this also shows the first run left m's own QPOOL
            // bounds at 0..10.
            q = Transform(m, Only(g => { g.PerformPinchedQualityBndAnalysis = true; g.TransformOriginal = false; })).IVariableCollection["QPOOL"];
            Assert.Equal(new[] { 0.0, 10.0 }, new[] { q.BoundLower, q.BoundUpper });
        }
    }
}
