/*
 * Tests that relax a small pooling model, run the global optimisation algorithm on it and check
 * the state it ends in. Build and WeakRun produce a ready algorithm: the model is relaxed with the
 * generation options, and the algorithm is created over the relaxed problem with an XSLP adapter
 * and the given recorder. Each test calls InitializeGPoolAlgorithm before MultiPassAlgorithm or
 * SelectCandidates. The tests then change options on the same control objects and call again,
 * expecting the algorithm to read them at each call.
 */
using System;
using System.IO;
using System.Linq;
using PimsGOalgorithm;
using PimsGOSolvers;
using PimsGOxlp;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    public class AlgorithmTests
    {
        // Builds the relaxation and the algorithm as GOMainBetaForm.BuildProblem and DefaultAlgorithmConstruct do.
        static GPoolAlgorithm Build(IXLPMgr model, GPoolGenerationControl gen, GPoolAlgorithmControl alg, ProgressRecorder monitor)
        {
            // The relaxation's source problem and relaxation structures both come from this one
            // preprocess, so the algorithm and the NLP adapter work on matching column sets.
            GPoolPreprocess pre = TestModels.Relax(model, gen);
            alg.ModelXMPSname = "test";
            // The system temp folder serves as the working directory, so no model folder has to
            // exist.
            alg.WorkingDir = Path.GetTempPath();
            var nlp = new GPoolNLPtoXSLPAdapter(null, Path.GetTempPath(), null, gen.SummaryLevel, monitor);
            var a = new GPoolAlgorithm(alg, pre.XNLPSourceProblem, nlp, pre.ConvexRlxStructures,
                new XpressControlData(new XpressLibWrapper().ProblemPtr), StreamWriter.Null);
            // The qualifying bound evaluator lives on the generation options but is read from the
            // algorithm's bound update data, so it is copied across here.
            a.AlgBoundUpdData.QualBoundUpdateEvaluator = gen.QBndEvaluator;
            a.AlgorithmProgressMonitor = monitor;
            return a;
        }

        // Default options; null is the example Haverly model. ONESIDEDG001: a substitution with a one-sided
        // bound; OBJCONSTG001: a substitution's constant in the objective; TRILINEAR001: RLT rows of products
        // of three columns become products of four.
        [Theory]
        [InlineData(null, 400.0)]
        [InlineData("ONESIDEDG001.mps", 10.0)]
        [InlineData("OBJCONSTG001.mps", 10.0)]
        [InlineData("TRILINEAR001.mps", 2.0)]
        public void RunEndsAtTheGlobalOptimumWithASmallGap(string model, double optimum)
        {
            var monitor = new ProgressRecorder();
            GPoolAlgorithm a = Build(model == null ? TestModels.Haverly() : TestModels.Read(TestModels.Model(model)),
                new GPoolGenerationControl(), new GPoolAlgorithmControl(), monitor);
            a.InitializeGPoolAlgorithm();
            a.MultiPassAlgorithm();
            // AlgorithmHalt holds a plain int, so the enum value is cast to compare.
            Assert.Equal((int)GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltNo, a.AlgorithmState.AlgorithmHalt);
            Assert.Equal(GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedCROptimalityGapSmall, a.AlgorithmState.AlgCompletionStatus);
            // Precision 3 compares the values rounded to three decimals, so 400.0004 passes and
            // 400.002 fails.
            Assert.Equal(optimum, a.AlgorithmState.NLPObjectiveValue, 3);
            Assert.Equal(optimum, a.AlgorithmState.ConvexRlxObjectiveValue, 3);
            // the objective row of the relaxation's solution (written to GOCR_Solution) holds the same value
            Assert.Equal(optimum, a.ConvexRlxStructures.ConvexRelaxationXNLP.ObjectiveRow.Evaluate(), 3);
            Assert.Equal(1, a.AlgorithmState.LastLPSolutionStatus);
            Assert.Equal(0, a.AlgorithmState.LastLPSolverStatus);
        }

        // Envelopes only, no multi-start: the first NLP stops at a local optimum and passes are needed.
        static GPoolAlgorithm WeakRun(ProgressRecorder monitor, int passes)
        {
            var gen = new GPoolGenerationControl { GenRLTOriginalRows = 0, GenRLTCollateralLinear = 0,
                MultiBilinearTermRowStrategy = GPoolGenerationControl.eMRLTStrategy.NoBTRowsMBilinRepl };
            // Negative gap tolerances and a delta check that waits 1000 passes mean that, in these
            // runs, the pass test expects the run to end on the pass limit.
            var alg = new GPoolAlgorithmControl { MultiStartStrategy = GPoolAlgorithmControl.eMultiStartStrategy.MultiStartNone,
                OptimalityGapStopTolerance = -1, MultiPassStopTolerance = -1, NumPassBeforeCRObjDeltaCheck = 1000 };
            alg.AlgBoundUpdateControls.NumberBoundUpdatePasses = passes;
            return Build(TestModels.Haverly(), gen, alg, monitor);
        }

        [Fact]
        public void PassLimitEndsTheRunAndAnInterruptResumesFromThatPass()
        {
            var monitor = new ProgressRecorder();
            GPoolAlgorithm a = WeakRun(monitor, 3);
            // The interrupt fires while pass 1 is current, so the first call stops after one
            // completed pass with no completion status.
            monitor.Interrupt = () => a.AlgorithmState.CurrentBoundMinMaxPass == 1;
            a.InitializeGPoolAlgorithm();
            a.MultiPassAlgorithm();
            Assert.Equal(1, a.AlgorithmState.BoundMinMaxPassesCompleted);
            Assert.Equal(GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedNotApplicable, a.AlgorithmState.AlgCompletionStatus);
            // No new InitializeGPoolAlgorithm call comes first, so the run resumes from the kept
            // state, and the recorder is expected to count three passes over both calls, not four.
            a.MultiPassAlgorithm();
            Assert.Equal(3, a.AlgorithmState.BoundMinMaxPassesCompleted);
            Assert.Equal(3, monitor.Passes);
            Assert.Equal(GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedMaximumPasses, a.AlgorithmState.AlgCompletionStatus);
            // After three passes, the relaxation's objective may not fall below the known optimum
            // of 400, allowing 1e-6 of slack.
            Assert.True(a.AlgorithmState.ConvexRlxObjectiveValue >= 400 - 1e-6);
        }

        [Fact]
        public void RelaxationObjectiveChangeIsTestedOnlyOnPassesThatReSolveIt()
        {
            GPoolAlgorithm a = WeakRun(new ProgressRecorder(), 2);
            // With a re-solve every second pass and the change check allowed from pass 1, both
            // passes must still complete, so pass 1, which does not re-solve, must not end the
            // run.
            a.AlgorithmControl.ConvexRlxReSolveUpdatePassFrequency = 2;
            a.AlgorithmControl.NumPassBeforeCRObjDeltaCheck = 1;
            a.InitializeGPoolAlgorithm();
            a.MultiPassAlgorithm();
            Assert.Equal(2, a.AlgorithmState.BoundMinMaxPassesCompleted);
        }

        [Fact]
        public void InfeasibleRelaxationHaltsButOnlyRecordsTheStatusUnderTheInitialConfidence()
        {
            IXLPMgr m = TestModels.Haverly();
            // Raising SELLX's lower bound to 150 is expected to make the relaxation infeasible.
            m.IVariableCollection["SELLX"].BoundLower = 150;
            GPoolAlgorithm a = Build(m, new GPoolGenerationControl(), new GPoolAlgorithmControl(), new ProgressRecorder());
            a.InitializeGPoolAlgorithm();
            Assert.Equal((int)GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltCRInfeasible, a.AlgorithmState.AlgorithmHalt);
            Assert.Equal(2, a.AlgorithmState.LastLPSolutionStatus);
            // With InitialCR set, the same infeasible relaxation is expected to leave the halt
            // flag clear while still recording the LP status.
            a.InitialCR = true;
            a.InitializeGPoolAlgorithm();
            Assert.Equal((int)GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltNo, a.AlgorithmState.AlgorithmHalt);
            Assert.Equal(2, a.AlgorithmState.LastLPSolutionStatus);
        }

        [Fact]
        public void CandidatesAreFilteredOrderedAndCapped()
        {
            GPoolAlgorithm a = WeakRun(new ProgressRecorder(), 1);
            a.InitializeGPoolAlgorithm();
            GPoolAlgBoundUpdControl b = a.AlgorithmControl.AlgBoundUpdateControls;
            // MinRangeBnds (the default): widest range first
            Assert.Equal(new[] { "FPX", "FPY", "QPOOL" }, a.SelectCandidates());
            b.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.OnlyQSPGVars;
            Assert.Equal(new[] { "QPOOL" }, a.SelectCandidates());
            b.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.MinRangeBnds;
            // A threshold of 10 is expected to remove QPOOL, so its bound range is below 10 while
            // FPX and FPY stay.
            b.MinBoundRangeCriterionThreshold = 10;
            Assert.Equal(new[] { "FPX", "FPY" }, a.SelectCandidates());
            b.MaxCandidateVarListSize = 1;
            // The cap keeps only the head of the ordered list.
            Assert.Equal(new[] { "FPX" }, a.SelectCandidates());
            // Zero for both cap and threshold is expected to lift the limits: eight columns come
            // back, none of them the three ranged candidates above.
            b.UpdatePassScreenAll = false;
            b.MaxCandidateVarListSize = 0;
            b.MinBoundRangeCriterionThreshold = 0;
            b.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.None;
            Assert.Equal(new[] { "PURCA", "PURCB", "PURCCX", "PURCCY", "SELLX", "SELLY", "W_FPX_QPOOL", "W_FPY_QPOOL" }, a.SelectCandidates());
        }

        [Fact]
        public void MRLTWColumnsAreCandidatesWhenTheOptionSaysSo()
        {
            var alg = new GPoolAlgorithmControl();
            alg.AlgBoundUpdateControls.UpdatePassScreenAll = false;
            GPoolAlgorithm a = Build(TestModels.Haverly(), new GPoolGenerationControl(), alg, new ProgressRecorder());
            // The ?. gives null when a column has no W term, and "== true" counts that null as not
            // from MRLT.
            Func<int> mrltCandidates = () => a.SelectCandidates().Count(n =>
                a.ConvexRlxStructures.WTermOf(a.ConvexRlxStructures.ConvexRelaxationXNLP.IVariableCollection[n])?.FromMRLT == true);
            Assert.Equal(0, mrltCandidates());
            // The algorithm holds this same control object, so setting the option after Build
            // changes the next SelectCandidates result.
            alg.AlgBoundUpdateControls.IncludeMRLTVarsAsCandidates = true;
            Assert.True(mrltCandidates() > 0);
        }
    }
}
