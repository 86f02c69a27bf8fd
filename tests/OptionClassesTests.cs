/*
 * Checks the option classes behind the option dialogs. The flat host arrays must unpack into a
 * generation control and an algorithm control and pack back unchanged. A bound update control
 * keeps separate values for reset and for cancel. On the Haverly model, the generation control's
 * quality bound evaluator tightens a pool quality's bounds from its feed range.
 */
using System.Linq;
using PimsGOalgorithm;
using PimsGOxlp;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    public class OptionClassesTests
    {
        [Fact]
        public void MainArraysRoundTripThroughTheOptionClasses()
        {
            int[] iDflt;
            double[] dDflt;
            TestModels.DefaultArrays(out iDflt, out dDflt);
            // Every slot gets a value tied to its index: ints alternate 0 and 1, and doubles are i
            // + 0.5. A value read from or written to the wrong slot therefore breaks the
            // comparison.
            int[] iOpt = iDflt.Select((v, i) => i % 2).ToArray();
            double[] dOpt = dDflt.Select((v, i) => i + 0.5).ToArray();
            GPoolGenerationControl gen = null;
            GPoolAlgorithmControl alg = null;
            GOOptionsForm.MainArraysToOptionClasses(iOpt, dOpt, iDflt, dDflt, ref gen, ref alg);
            // The arrays hold the generation block first, then the algorithm block, then the bound
            // update block; gi and gd are the offsets of the second block.
            int gi = GPoolGenerationControl.IntOptArrayLength, gd = GPoolGenerationControl.DbleOptArrayLength;
            Assert.Equal(dOpt[GPoolGenerationControl.IdxD_InitialNLPObjLowerBound], gen.InitialNLPObjLowerBound);
            Assert.Equal(dOpt[gd + GPoolAlgorithmControl.IdxD_MultiStartMinPlotValue], alg.MultiStartMinPlotValue);
            Assert.Equal((GPoolAlgBoundUpdControl.UpdateSelectionFilterType)iOpt[gi + GPoolAlgorithmControl.IntOptArrayLength
                + GPoolAlgBoundUpdControl.IdxI_FilterCriterionPriority], alg.AlgBoundUpdateControls.FilterCriterionPriority);
            int[] iBack = new int[iOpt.Length];
            double[] dBack = new double[dOpt.Length];
            GOOptionsForm.OptionClassesToMainArrays(gen, alg, ref iBack, ref dBack);
            Assert.Equal(iOpt, iBack);
            Assert.Equal(dOpt, dBack);
        }

        [Fact]
        public void ResetGivesDefaultsAndCancelGivesTheValuesAtConstruction()
        {
            var b = new GPoolAlgBoundUpdControl();
            int[] opt = b.DefaultIntOptionsArray.ToArray();
            opt[GPoolAlgBoundUpdControl.IdxI_NumberBoundUpdatePasses] = 7;
            // The double array {1, 2, 3, 4} becomes the active values, so the threshold read after
            // restore is the 2 at index 1.
            b.SetActiveAndDefaultOptionsArrays(opt, b.DefaultIntOptionsArray, new double[] { 1, 2, 3, 4 }, b.DefaultDbleOptionsArray);
            b.NumberBoundUpdatePasses = 9;
            b.ObjContributionCriterionThreshold = 5;
            // Restore goes back to the arrays given to SetActiveAndDefaultOptionsArrays, not to
            // the class defaults that SetParamsToDefaults applies below.
            b.RestoreInitialParams();
            Assert.Equal(7, b.NumberBoundUpdatePasses);
            Assert.Equal(2, b.ObjContributionCriterionThreshold);
            b.SetParamsToDefaults();
            Assert.Equal(20, b.NumberBoundUpdatePasses);
            Assert.Equal(0, b.ObjContributionCriterionThreshold);
        }

        [Fact]
        public void EvaluatorNarrowsThePoolQualityToItsFeedRangeAndNeverWidens()
        {
            IXLPMgr mgr = TestModels.Haverly();
            IXLPVariable q = mgr.IVariableCollection["QPOOL"];
            q.BoundLower = 0;
            q.BoundUpper = 10;
            var evaluator = new GPoolGenerationControl().QBndEvaluator;
            // The evaluator returns the variable it tightened; here QPOOL moves from [0, 10] to
            // [1, 3].
            Assert.Equal(new[] { q }, evaluator.EvaluateQualityBounds(mgr));
            Assert.Equal(new[] { 1.0, 3.0 }, new[] { q.BoundLower, q.BoundUpper });
            // A lower bound of 2 already lies inside [1, 3], so the evaluator must keep it rather
            // than loosen it back to 1.
            q.BoundLower = 2;
            evaluator.EvaluateQualityBounds(mgr);
            Assert.Equal(new[] { 2.0, 3.0 }, new[] { q.BoundLower, q.BoundUpper });
            mgr.RemoveEquation(mgr.IEquationCollection["PBAL"]);    // flows no longer balance: no bound follows
            q.BoundLower = 0;
            Assert.Empty(evaluator.EvaluateQualityBounds(mgr));
            Assert.Equal(0, q.BoundLower);
        }
    }
}
