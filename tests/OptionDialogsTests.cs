/*
 * Exercises the option dialogs of the global optimiser without a user. Handlers are called by name
 * through the form driver, checkboxes and radios are set directly, and buttons are clicked through
 * the protected OnClick. Modal dialogs are answered by a timer that finds each new form. The tests
 * check that edits reach the generation, algorithm and bound-update control objects, that Reset
 * and Cancel return the defaults and the opening values, and that opening a dialog leaves stored
 * values alone. Values are compared in the flat int and double layout the host passes, built by
 * concatenating the three blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PimsGOalgorithm;
using Xunit;
using Filter = PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType;

namespace PimsGOManagedLibrary.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel, so no other dialog test opens
    /// forms while OnNewForms is watching Application.OpenForms.
    /// </summary>
    [Collection("Dialogs")]
    public class OptionDialogsTests
    {
        /// <summary>
        /// Lengths of the generation block, which comes first in the host arrays; an index into the
        /// algorithm block is offset by these.
        /// </summary>
        static int GI = GPoolGenerationControl.IntOptArrayLength, GD = GPoolGenerationControl.DbleOptArrayLength;

        /// <summary>
        /// Generation, algorithm and bound-update blocks in that order, the layout the index sums
        /// below rely on.
        /// </summary>
        static int[] Ints(GPoolGenerationControl g, GPoolAlgorithmControl a)
        {
            return g.ActiveIntOptionsArray.Concat(a.ActiveIntOptionsArray).Concat(a.AlgBoundUpdateControls.ActiveIntOptionsArray).ToArray();
        }

        static double[] Doubles(GPoolGenerationControl g, GPoolAlgorithmControl a)
        {
            return g.ActiveDbleOptionsArray.Concat(a.ActiveDbleOptionsArray).Concat(a.AlgBoundUpdateControls.ActiveDbleOptionsArray).ToArray();
        }

        // Runs act from a timer on each form this thread opens from now on (modal ones too); an
        // exception goes to fail and closes that form, so a dialog never stays open.
        internal static Timer OnNewForms(Action<Form> act, Action<Exception> fail)
        {
            // Forms already open at the time of the call are marked as seen, so only forms opened
            // afterwards are handed to act.
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A Windows Forms timer ticks on this thread's message loop, and a modal dialog runs
            // such a loop, so the tick still fires while ShowDialog is blocking.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A copy is iterated because act or the catch may close forms and change
                // OpenForms. InvokeRequired skips forms owned by other threads, and seen.Add is
                // false for a form already handled, so act runs at most once per form.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (!f.InvokeRequired && seen.Add(f))
                        try { act(f); } catch (Exception x) { fail(x); f.Close(); }
            };
            // The caller disposes the timer with using, which ends the watching.
            timer.Start();
            return timer;
        }

        // Raises the button's Click event, so the designer wiring is exercised too.
        static void Click(object form, string button)
        {
            // OnClick is protected, so it is reached through reflection on Control; it raises
            // Click and runs whatever handler the designer attached.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(FormDriver.Control<Button>(form, button), new object[] { EventArgs.Empty });
        }

        [Fact]
        public void OptionsDialogEditsReachTheHostArrays()
        {
            // The default arrays are copies of the opening values, so the dialog starts with
            // active and default values equal.
            int[] iOpt = Ints(new GPoolGenerationControl(), new GPoolAlgorithmControl()), iDflt = (int[])iOpt.Clone();
            double[] dOpt = Doubles(new GPoolGenerationControl(), new GPoolAlgorithmControl()), dDflt = (double[])dOpt.Clone();
            Exception error = null;
            using (OnNewForms(f =>
            {
                FormDriver.Type(f, "OptGapStopTol_textbox", "0.5", "OptGapStopTol_textbox_Leave");
                FormDriver.Control<NumericUpDown>(f, "NumPasses_numericUpDown").Value = 7;
                FormDriver.Control<CheckBox>(f, "AllowRLTObj_checkBox").Checked = false;
                FormDriver.Handler(f, "AlgClosebutton_Click");
            }, e => error = e))
                new PIMSGOExec().GOOptionFormShowDialog(ref iOpt, ref dOpt, iDflt, dDflt);
            // An exception in the action is captured rather than left on the timer tick, so it is
            // checked here after the dialog has closed.
            Assert.Null(error);
            Assert.Equal(0.5, dOpt[GD + GPoolAlgorithmControl.IdxD_OptimalityGapStopTolerance]);
            Assert.Equal(7, iOpt[GI + GPoolAlgorithmControl.IntOptArrayLength + GPoolAlgBoundUpdControl.IdxI_NumberBoundUpdatePasses]);
            // An unticked checkbox is stored as 0 in the generation block.
            Assert.Equal(0, iOpt[GPoolGenerationControl.IdxI_AllowObjectiveInRLTGen]);
        }

        [Fact]
        public void SubDialogButtonsEditTheDialogsOptionsAndTheTabsShowThem()
        {
            var alg = new GPoolAlgorithmControl();
            // Both flags are set to the opposite of their defaults, so each assertion passes only
            // if the sub-dialog edit went through.
            bool strict = !alg.RLTviolationTestStrict, dropNRLT = !alg.AlgBoundUpdateControls.DropInactiveNRLT;
            var opened = new List<Type>();
            Exception error = null;
            using (var form = new GOOptionsForm(new GPoolGenerationControl(), alg))
            {
                using (OnNewForms(f =>
                {
                    opened.Add(f.GetType());
                    if (f is NLPStrategyForm) FormDriver.Control<RadioButton>(f, "MS_AllNLP_radioButton").Checked = true;
                    if (f is BoundUpdateOptionsForm) FormDriver.Control<CheckBox>(f, "DropNRLT_checkbox").Checked = dropNRLT;
                    if (f is GOAlgorithmStrategyForm) FormDriver.Control<CheckBox>(f, "StrictRLTViol_checkBox").Checked = strict;
                    if (f is MultiStartOptionsForm) FormDriver.Type(f, "MS_K1_textBox", "9", "MS_K1_textBox_Leave");
                    f.Close();
                }, e => error = e))
                    foreach (string b in new[] { "NLPStrategy_button", "BoundUpdateCandConfig_button", "AlgorithmStrategy_button", "MSOptionForm_button" })
                        Click(form, b);
                // After the sub-dialogs close, the main dialog's own controls are expected to show
                // their changes; the combo index equals the enum value of the strategy.
                Assert.Equal((int)GPoolAlgorithmControl.eMultiStartStrategy.AllNLPMultiStarts, FormDriver.Control<ComboBox>(form, "MSStrategy_comboBox").SelectedIndex);
                Assert.Equal(dropNRLT, FormDriver.Control<CheckBox>(form, "DropNRLT_checkbox").Checked);
                Assert.Equal(strict, FormDriver.Control<CheckBox>(form, "StrictRLTViol_checkBox").Checked);
            }
            Assert.Null(error);
            // The order shows that each button opened its own dialog once and in turn.
            Assert.Equal(new[] { typeof(NLPStrategyForm), typeof(BoundUpdateOptionsForm), typeof(GOAlgorithmStrategyForm), typeof(MultiStartOptionsForm) }, opened);
            Assert.Equal(GPoolAlgorithmControl.eMultiStartStrategy.AllNLPMultiStarts, alg.MultiStartStrategy);
            Assert.Equal(dropNRLT, alg.AlgBoundUpdateControls.DropInactiveNRLT);
            Assert.Equal(strict, alg.RLTviolationTestStrict);
            Assert.Equal(9, alg.MultiStartK1);
        }

        [Fact]
        public void TurningRLTDeactivationOffClearsTheRefreshBoxItStores()
        {
            var alg = new GPoolAlgorithmControl();
            // Both options start on, so the refresh box opens ticked.
            alg.PerformInactiveRLTAnalysisAfterEachBndUpdate = true;
            alg.AlgBoundUpdateControls.RefreshActiveRLTConstraintSetBndUpd = true;
            using (var form = new GOOptionsForm(new GPoolGenerationControl(), alg))
            {
                Assert.True(FormDriver.Control<CheckBox>(form, "RefreshBURLTSet_checkBox").Checked);
                // Unticking deactivation must untick the dependent refresh box and clear the value
                // it stores, not only change the box.
                FormDriver.Control<CheckBox>(form, "UseRLTDeactivation_checkBox").Checked = false;
                Assert.False(FormDriver.Control<CheckBox>(form, "RefreshBURLTSet_checkBox").Checked);
            }
            Assert.False(alg.AlgBoundUpdateControls.RefreshActiveRLTConstraintSetBndUpd);
        }

        [Fact]
        public void ResetRestoresTheDefaultsAndCancelTheOpeningValues()
        {
            var gen = new GPoolGenerationControl();
            var alg = new GPoolAlgorithmControl();
            int[] iOpt = Ints(gen, alg);
            // dDflt keeps the class default for the gap tolerance while dOpt gets 2, so Reset has
            // a visible change to make.
            double[] dOpt = Doubles(gen, alg), dDflt = (double[])dOpt.Clone();
            int gap = GD + GPoolAlgorithmControl.IdxD_OptimalityGapStopTolerance;
            dOpt[gap] = 2;
            // Loads the active and default values into gen and alg; the form below edits these
            // same objects.
            GOOptionsForm.MainArraysToOptionClasses(iOpt, dOpt, (int[])iOpt.Clone(), dDflt, ref gen, ref alg);
            using (var form = new GOOptionsForm(gen, alg))
            {
                // Reset changes the option object and the text box at once.
                FormDriver.Handler(form, "AlgReset_button_Click");
                Assert.Equal(dDflt[gap], alg.OptimalityGapStopTolerance);
                Assert.Equal(dDflt[gap].ToString(), FormDriver.Control<TextBox>(form, "OptGapStopTol_textbox").Text);
                FormDriver.Type(form, "MaxCandidates_textbox", "50", "MaxCandidates_textbox_Leave");
                FormDriver.Control<CheckBox>(form, "AllowRLTObj_checkBox").Checked = false;
                // Cancel must undo both the reset and the later edits, leaving the gap at 2 as at
                // opening rather than at the default.
                FormDriver.Handler(form, "GenCancel_button_Click");
            }
            int[] iOut = new int[iOpt.Length];
            double[] dOut = new double[dOpt.Length];
            // Packing the objects back into fresh arrays shows that every slot equals the opening
            // arrays.
            GOOptionsForm.OptionClassesToMainArrays(gen, alg, ref iOut, ref dOut);
            Assert.Equal(iOpt, iOut);
            Assert.Equal(dOpt, dOut);
        }

        [Fact]
        public void GenerationDialogChangesItsOptions()
        {
            var gen = new GPoolGenerationControl();
            using (var form = new GPoolGenOptionsForm(gen))
            {
                FormDriver.Type(form, "CERlxEpsFactor_textbox", "0.01", "CERlxEpsFactor_textbox_Leave");
                FormDriver.Control<CheckBox>(form, "RlxCnvxEnvelopeRHS_checkBox").Checked = true;
                // The high trace radio is stored as summary level 2.
                FormDriver.Control<RadioButton>(form, "HighTrace_radiobutton").Checked = true;
                FormDriver.Control<CheckBox>(form, "NoTransforms_checkBox").Checked = true;
            }
            Assert.Equal(0.01, gen.ConvexEnvelopeRHSEpsFactor);
            Assert.True(gen.RelaxConvexEnvelopeRhs);
            Assert.Equal(2, gen.SummaryLevel);
            Assert.False(gen.TransformOriginal);
        }

        [Fact]
        public void GenerationDialogShowsTheStoredRLTRowSettingsAndKeepsThem()
        {
            // A stored 2 can only be shown as a ticked box; opening the dialog must not rewrite
            // it.
            var gen = new GPoolGenerationControl { GenRLTOriginalRows = 0, GenRLTCollateralLinear = 2 };
            using (var form = new GPoolGenOptionsForm(gen))
            {
                Assert.False(FormDriver.Control<CheckBox>(form, "RLTOrigRows_checkbox").Checked);
                Assert.True(FormDriver.Control<CheckBox>(form, "RLTCollLinear_checkBox").Checked);
            }
            Assert.Equal(0, gen.GenRLTOriginalRows);
            Assert.Equal(2, gen.GenRLTCollateralLinear);
        }

        [Fact]
        public void GenerationDialogUnderNoTransformsKeepsTheStoredTransformFlags()
        {
            var gen = new GPoolGenerationControl { TransformOriginal = false, PerformRBALSubstitutions = true };
            using (var form = new GPoolGenOptionsForm(gen))
                Assert.True(FormDriver.Control<CheckBox>(form, "NoTransforms_checkBox").Checked);
            Assert.False(gen.TransformOriginal);
            Assert.True(gen.PerformRBALSubstitutions && gen.PerformGenLinSubstitutions && gen.PerformSingletonRowEliminations && gen.PerformFixedVariableEliminations);
        }

        [Fact]
        public void NLPStrategyNoBoundShownAsInfinityStaysWhenLeftUnedited()
        {
            // -1.0E30 is the value this dialog shows as -INF.
            var alg = new GPoolAlgorithmControl { InitialNLPObjBound = -1.0E30 };
            Form opened = null;
            using (OnNewForms(f => { opened = f; f.Close(); }, e => { }))
            using (var form = new NLPStrategyForm(alg))
            {
                // Leaving the box unedited must neither raise a message box about the text nor
                // turn -INF into another number.
                FormDriver.Handler(form, "NLPsupremumvaltextbox_Leave");
                Assert.Equal("-INF", FormDriver.Control<TextBox>(form, "NLPsupremumvaltextbox").Text);
            }
            Assert.Null(opened);
            Assert.Equal(-1.0E30, alg.InitialNLPObjBound);
        }

        [Fact]
        public void AlgorithmParametersDialogChangesItsOptionsAndOpensTheBoundUpdateDialog()
        {
            var alg = new GPoolAlgorithmControl();
            using (var form = new GOAlgorithmParametersForm(alg))
            {
                FormDriver.Type(form, "NLPResolveToltextbox", "0.25", "NLPResolveToltextbox_Leave");
                FormDriver.Control<RadioButton>(form, "CRPrimalRadiobutton").Checked = true;
                // This button is expected to open the bound-update dialog modeless, since Click
                // returns and the form is then found in OpenForms; the using closes it before the
                // assertions.
                Click(form, "BoundUpdateCandConfig_button");
                using (var bounds = Application.OpenForms.OfType<BoundUpdateOptionsForm>().Single(f => !f.InvokeRequired))
                    FormDriver.Type(bounds, "MaxCandidates_textbox", "40", "MaxCandidates_textbox_Leave");
            }
            Assert.Equal(0.25, alg.NLPResolveTolerance);
            // The primal radio is stored as 1.
            Assert.Equal(1, alg.LPAlgorithmBaseCR);
            Assert.Equal(40, alg.AlgBoundUpdateControls.MaxCandidateVarListSizePct);
        }

        [Fact]
        public void NoTransformsClearsEveryTransformFlag()
        {
            var gen = new GPoolGenerationControl();
            // Every public property of the generation control whose name starts with Perform; the
            // count check below ties these nine properties to the nine checkboxes.
            var flags = typeof(GPoolGenerationControl).GetProperties().Where(p => p.Name.StartsWith("Perform")).ToList();
            using (var form = new GOOptionsForm(gen, new GPoolAlgorithmControl()))
            {
                foreach (string box in new[] { "RBALSub", "GenLinEqElim", "OneBilinRepl", "FixedVarElim", "SingletonRowElim",
                    "SplitRangeRows", "MRLTDecomp", "TrilinearityReduction", "QualityBndAnalysis" })
                    FormDriver.Control<CheckBox>(form, box + "_checkBox").Checked = true;
                // Ticking every box first means the false values checked later come from No
                // transforms and not from defaults.
                Assert.All(flags, p => Assert.True((bool)p.GetValue(gen)));
                FormDriver.Control<CheckBox>(form, "NoTransforms_checkBox").Checked = true;
            }
            // A Perform property added without a matching box makes this count fail instead of
            // escaping the loop above.
            Assert.Equal(9, flags.Count);
            Assert.All(flags, p => Assert.False((bool)p.GetValue(gen)));
            Assert.False(gen.TransformOriginal);
        }

        // The candidate priorities in the order of the combo's items, and the radios of the bound update candidates dialog that name them.
        static readonly Filter[] Listed = { Filter.ActiveRLTs, Filter.ActiveRLTCEs, Filter.BndGradient, Filter.ObjContrib, Filter.LargestBndRed, Filter.OnlyQSPGVars };
        static readonly string[] Radios = { "ActiveRLTVars_radioButton", "ActiveRLTCEvars_radioButton", "BoundGradient_radioButton",
            "ObjectiveContr_radiobutton", "LrgstBndReduc_radiobutton", "QSPGVars_radioButton" };

        [Fact]
        public void CandidatePriorityItemStoresTheFilterItNamesAndShowsItAgain()
        {
            var gen = new GPoolGenerationControl();
            var alg = new GPoolAlgorithmControl();
            using (var form = new GOOptionsForm(gen, alg))
                Assert.Equal(-1, FormDriver.Control<ComboBox>(form, "CandSelecOrderPrio_comboBox").SelectedIndex);
            Assert.Equal(Filter.MinRangeBnds, alg.AlgBoundUpdateControls.FilterCriterionPriority);
            for (int i = 0; i < Listed.Length; i++)
            {
                // Each pass sets item i in one form, then opens a second form to see the stored
                // filter shown again as item i.
                using (var form = new GOOptionsForm(gen, alg))
                    FormDriver.Control<ComboBox>(form, "CandSelecOrderPrio_comboBox").SelectedIndex = i;
                Assert.Equal(Listed[i], alg.AlgBoundUpdateControls.FilterCriterionPriority);
                using (var form = new GOOptionsForm(gen, alg))
                    Assert.Equal(i, FormDriver.Control<ComboBox>(form, "CandSelecOrderPrio_comboBox").SelectedIndex);
            }
        }

        [Fact]
        public void CandidatePriorityRadioShowsAgainAndOpeningChangesNothing()
        {
            var alg = new GPoolAlgorithmControl();
            // Opening and disposing the dialog without edits must leave the default filter.
            using (new BoundUpdateOptionsForm(alg)) { }
            Assert.Equal(Filter.MinRangeBnds, alg.AlgBoundUpdateControls.FilterCriterionPriority);
            for (int i = 0; i < Radios.Length; i++)
            {
                using (var form = new BoundUpdateOptionsForm(alg))
                    FormDriver.Control<RadioButton>(form, Radios[i]).Checked = true;
                Assert.Equal(Listed[i], alg.AlgBoundUpdateControls.FilterCriterionPriority);
                using (var form = new BoundUpdateOptionsForm(alg))
                    Assert.True(FormDriver.Control<RadioButton>(form, Radios[i]).Checked);
                // Reopening with a radio already ticked must not write back a different filter.
                Assert.Equal(Listed[i], alg.AlgBoundUpdateControls.FilterCriterionPriority);
            }
        }

        [Fact]
        public void UpdateModeRadioStoresItsModeAndShowsItAgain()
        {
            var alg = new GPoolAlgorithmControl();
            string[] radios = { "BatchModeRadioButton", "IncrementalModeRadioButton", "IncrBndsOnly_radioButton", "DoNotUpdateRadioButton" };
            // The update mode's enum value equals the radio's position in the array.
            for (int mode = 0; mode < radios.Length; mode++)
            {
                using (var form = new GOAlgorithmParametersForm(alg))
                    FormDriver.Control<RadioButton>(form, radios[mode]).Checked = true;
                Assert.Equal((GPoolAlgorithmControl.eCRMatrixUpdateMode)mode, alg.CRMatrixUpdateMode);
                using (var form = new GOAlgorithmParametersForm(alg))
                    Assert.True(FormDriver.Control<RadioButton>(form, radios[mode]).Checked);
            }
        }

        [Fact]
        public void OutOfRangeEntryRestoresTheStoredValue()
        {
            var alg = new GPoolAlgorithmControl();
            int stored = alg.AlgBoundUpdateControls.MaxCandidateVarListSizePct;
            using (var form = new GOOptionsForm(new GPoolGenerationControl(), alg))
            {
                // 150 is rejected, while the 40 entered in another test is accepted; the box shows
                // the stored value again and the option keeps it.
                FormDriver.Type(form, "MaxCandidates_textbox", "150", "MaxCandidates_textbox_Leave");
                Assert.Equal(stored.ToString(), FormDriver.Control<TextBox>(form, "MaxCandidates_textbox").Text);
            }
            Assert.Equal(stored, alg.AlgBoundUpdateControls.MaxCandidateVarListSizePct);
        }
    }
}
