/*
 * Runs the NLP and LP solver wrappers on small models. It covers a local solve on a host solver's
 * problem, a seeded multistart on Haverly, and an infeasible product row. A small LP is solved by
 * row and by column objectives, with bound and row-activity changes between solves.
 */
using System;
using System.Linq;
using PimsGOSolvers;
using PimsGOxlp;
using XSLPDotNETOSconfig;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    public class SolverTests
    {
        static GPoolNLPtoXSLPAdapter Service(IXLPMgr m, INLPProgressStatus progress = null)
        {
            // ActivateSolver must come before LoadBaseNLP; the progress sink, when given, receives
            // the multistart step calls.
            var s = new GPoolNLPtoXSLPAdapter("", "", null, 1, progress);
            s.ActivateSolver();
            s.LoadBaseNLP(m, "HAVERLYGO001.mps");
            return s;
        }

        [Fact]
        public void LocalSolveOnHostSolverReturnsFeasiblePointAndItsObjective()
        {
            IXLPMgr m = TestModels.Haverly();
            var host = new XSLP();
            // This adapter works on the host solver's handle, so the objective read from the host
            // must equal the service's.
            INLPSolverService s = new GOPimsSharedXSLPAdapter(host.Handle, "", "", null, 1, null);
            s.LoadBaseNLP(m, "HAVERLYGO001.mps");
            s.SolveNLP();
            Assert.Equal(eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Optimal, s.GetSolutionStatus());
            Assert.Equal(host.Objective, s.GetNLPObjectiveValue());
            foreach (IXLPVariable v in m.IVariableCollection)
                v.Value = s.GetColumnValue(v.Name);
            foreach (IXLPEquation e in m.IEquationCollection)
            {
                // The tolerance grows with the right-hand side: 1e-6 for any rhs up to 1 in size,
                // 2e-4 for an rhs of 200.
                double a = e.Evaluate(), tol = 1e-6 * Math.Max(1.0, Math.Abs(e.Rhs));
                Assert.InRange(a, e.RowLower - tol, e.RowUpper + tol);
            }
            Assert.Equal(m.ObjectiveRow.Evaluate(), s.GetNLPObjectiveValue(), 6);
            // A local solve may stop at a local optimum, so any value from about 100 to 400 is
            // accepted.
            Assert.InRange(s.GetNLPObjectiveValue(), 99.99, 400.01);
        }

        [Fact]
        public void SeededMultiStartFindsGlobalOptimumAndListsLocalOptimaBestFirst()
        {
            var progress = new ProgressRecorder();
            var s = Service(TestModels.Haverly(), progress);
            // A fixed seed makes the start points repeatable and at most 20 solves are allowed;
            // the plot request shows up as one plot load on the recorder.
            s.SetSolverOption("MS_RANDOMSEED", "7");
            s.SetSolverOption("MS_MAXSOLVE", "20");
            s.SetSolverOption("MS_COMPARETOL", 0.001.ToString());
            s.SetSolverOption("MS_SHOWPLOT", "1");
            s.MultiStartSolveNLP();
            Assert.Equal(eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Optimal, s.GetSolutionStatus());
            Assert.Equal(400.0, s.GetNLPObjectiveValue(), 4);
            Assert.Equal(200.0, s.GetColumnValue("SELLY"), 4);
            var values = new double[10];
            s.GetMultiStartObjValues(values);
            // The list ends at the first -1.0e35; if none is written, IndexOf gives -1 and the
            // range check fails.
            int count = Array.IndexOf(values, -1.0e35);
            // At least two local optima are expected, and the end marker must fit within the ten
            // slots.
            Assert.InRange(count, 2, 9);
            Assert.Equal(400.0, values[0], 4);
            // Sorted descending because this is a maximisation, with the best value, 400, first.
            Assert.Equal(values.Take(count).OrderByDescending(v => v), values.Take(count));
            // Every listed optimum needs a solve, no more than the 20 allowed are made, and each
            // solve starts from a generated point.
            Assert.InRange(progress.Solves, count, 20);
            Assert.True(progress.Points >= progress.Solves);
            Assert.Equal(1, progress.Plots);
        }

        [Fact]
        public void ProductRowThatCannotBeMetGivesInfeasible()
        {
            var m = new XLPMgr();
            IXLPVariable x = m.AddVariable("X", 0, 1, 0.5), y = m.AddVariable("Y", 0, 1, 0.5);
            m.ObjectiveRow = m.AddEquation("OBJ", XLPEquation.EqnTypeFree, 0);
            m.ObjectiveRow.AddLinear(x, 1);
            // X and Y lie in [0, 1], so their product is at most 1 and cannot equal 4.
            m.AddEquation("PROD", XLPEquation.EqnTypeEQ, 4).ProductTerms.Add(new XLPProductTerm(1, x, y));
            var s = Service(m);
            s.SolveNLP();
            Assert.Equal(eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Infeasible, s.GetSolutionStatus());
        }

        // max 3X + 2Y st X + Y <= 4, X + 3Y <= 7, 0 <= X <= 3, Y >= 0
        static XpressLibWrapper SmallLP()
        {
            var m = new XLPMgr();
            IXLPVariable x = m.AddVariable("X", 0, 3, 0), y = m.AddVariable("Y", 0, XLPMgr.Infinity, 0);
            m.ObjectiveRow = m.AddEquation("OBJ", XLPEquation.EqnTypeFree, 0);
            m.ObjectiveRow.AddLinear(x, 3);
            m.ObjectiveRow.AddLinear(y, 2);
            // A free row places no limit on X, so it does not change the optima checked below.
            m.AddEquation("FREE", XLPEquation.EqnTypeFree, 0).AddLinear(x, 1);
            IXLPEquation r1 = m.AddEquation("R1", XLPEquation.EqnTypeLE, 4), r2 = m.AddEquation("R2", XLPEquation.EqnTypeLE, 7);
            r1.AddLinear(x, 1);
            r1.AddLinear(y, 1);
            r2.AddLinear(x, 1);
            r2.AddLinear(y, 3);
            // The returned wrapper is reached through the control data built on another wrapper's
            // problem pointer.
            var lp = new XpressControlData(new XpressLibWrapper().ProblemPtr).Problem;
            lp.LoadLP(m);
            return lp;
        }

        [Fact]
        public void LPSolvesToItsOptimumAndAgainAfterBoundChange()
        {
            XpressLibWrapper lp = SmallLP();
            lp.SetObjectiveRow(true);
            Assert.Equal(1, lp.SolveLP(3));
            Assert.Equal(0, lp.LastSolverStatus);
            // The optimum is X = 3, Y = 1, giving 3·3 + 2·1 = 11, with R1 tight at 4 and R2 at 6.
            Assert.Equal(11.0, lp.ObjectiveValue, 6);
            Assert.Equal(4.0, lp.RowActivity("R1"), 6);
            // With X capped at 2, R2 binds first: Y = (7 − 2)/3 = 5/3, so the objective is 6 +
            // 10/3.
            lp.SetColumnBounds("X", 0, 2);
            Assert.Equal(1, lp.SolveLP(2));
            Assert.Equal(2.0 * 3 + 5.0 / 3 * 2, lp.ObjectiveValue, 6);
            Assert.Equal(5.0 / 3, lp.ColumnValue("Y"), 6);
            Assert.Throws<ArgumentException>(() => lp.LoadLP(TestModels.Haverly()));
        }

        [Fact]
        public void ColumnObjectiveGivesBoundsAndInactiveRowsFreeIt()
        {
            XpressLibWrapper lp = SmallLP();
            // Maximising Y alone puts X at 0, where R2 gives Y ≤ 7/3, tighter than R1's 4.
            lp.SetObjectiveColumn("Y", true);
            Assert.Equal(1, lp.SolveLP(2));
            Assert.Equal(7.0 / 3, lp.ObjectiveValue, 6);
            lp.SetObjectiveColumn("Y", false);
            // Minimising Y gives its lower bound, 0.
            lp.SolveLP(1);
            Assert.Equal(0.0, lp.ObjectiveValue, 6);
            lp.SetObjectiveColumn("Y", true);
            lp.SetRowActive("R1", false);
            lp.SetRowActive("R2", false);
            // With both rows inactive Y has no finite upper bound, so the solve is expected to
            // return 5 rather than 1.
            Assert.Equal(5, lp.SolveLP(2));
            lp.SetRowActive("R1", true);
            lp.SolveLP(2);
            // With only R1 active again, Y reaches 4 at X = 0.
            Assert.Equal(4.0, lp.ObjectiveValue, 6);
        }
    }
}
