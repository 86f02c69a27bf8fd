/*
 * Builds the convex relaxation of small models and checks it. On Haverly the relaxation is linear
 * and bounds the maximum from above, and dropping the RLT rows never tightens that bound. The
 * envelope rows of a single product accept the true product and reject values off it.
 */
using System.Linq;
using PimsGOalgorithm;
using PimsGOSolvers;
using PimsGOxlp;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    public class RelaxationTests
    {
        static double SolveMax(IXLPMgr lp)
        {
            // A new LP wrapper per call, so the two relaxations do not share a loaded problem.
            var w = new XpressLibWrapper();
            w.LoadLP(lp);
            w.SetObjectiveRow(true);
            // SolveLP is expected to return 1 on a successful solve.
            Assert.Equal(1, w.SolveLP(2));
            return w.ObjectiveValue;
        }

        [Fact]
        public void HaverlyRelaxationIsLinearAndBoundsTheOptimumFromAbove()
        {
            IXLPMgr cr = TestModels.Relax(TestModels.Haverly(), new GPoolGenerationControl()).ConvexRlxStructures.ConvexRelaxationXNLP;
            Assert.All(cr.IEquationCollection.Cast<IXLPEquation>(), e => Assert.False(e.IsNonlinear));
            double withRlt = SolveMax(cr);
            // Haverly's global maximum is 400, so the relaxation's maximum must not fall below it.
            Assert.InRange(withRlt, 400 - 1e-6, 500);
            var mcCormickOnly = new GPoolGenerationControl { GenRLTOriginalRows = 0, GenRLTCollateralLinear = 0,
                MultiBilinearTermRowStrategy = GPoolGenerationControl.eMRLTStrategy.NoBTRowsMBilinRepl };
            double envelopesOnly = SolveMax(TestModels.Relax(TestModels.Haverly(), mcCormickOnly).ConvexRlxStructures.ConvexRelaxationXNLP);
            // With fewer rows the relaxation is looser, so its maximum can only be equal or
            // higher.
            Assert.True(envelopesOnly >= withRlt - 1e-6);
        }

        [Fact]
        public void EnvelopeRowsCutOffAPointThatViolatesTheProduct()
        {
            IXLPMgr m = TestModels.FromLines("NAME T", "ROWS", " N OBJ", " L R1", "COLUMNS", "    X OBJ 1", "    Y R1 =X", "RHS", "    RHS R1 4",
                "BOUNDS", " LO BND X 1", " UP BND X 3", " LO BND Y 2", " UP BND Y 5", "ENDATA");
            GPoolConvexRlxStructures s = TestModels.Relax(m, new GPoolGenerationControl()).ConvexRlxStructures;
            GPoolWTerm w = s.WTerms.Values.Single();
            var rows = w.Envelope;
            w.X.Value = 2; w.Y.Value = 3;
            // 6 is the exact product of 2 and 3. With X in [1, 3] and Y in [2, 5], the McCormick
            // bounds at this point allow W only from 5 to 7, so the 9 and 2 below lie outside.
            w.W.Value = 6;
            Assert.All(rows, e => Assert.InRange(e.Evaluate(), e.RowLower - 1e-9, e.RowUpper + 1e-9));
            w.W.Value = 9;
            Assert.Contains(rows, e => e.Evaluate() > e.RowUpper + 1e-9 || e.Evaluate() < e.RowLower - 1e-9);
            w.W.Value = 2;
            Assert.Contains(rows, e => e.Evaluate() > e.RowUpper + 1e-9 || e.Evaluate() < e.RowLower - 1e-9);
        }
    }
}
