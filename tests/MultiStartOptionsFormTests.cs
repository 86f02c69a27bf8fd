/*
 * Drives the multistart options dialog through its event handlers. It checks this against the
 * caller's int and double option arrays, which are passed by ref. Edits are written into those
 * arrays as soon as a box loses focus, and Cancel puts back the values they held at construction.
 * The combo and seed box show stored and default values, and a box can be emptied without raising
 * a dialog.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    [Collection("Dialogs")]
    public class MultiStartOptionsFormTests
    {
        /// <summary>
        /// Fresh copies each call, so a test can compare against the opening values after the form
        /// has changed the caller's arrays.
        /// </summary>
        static int[] Ints() { return new int[] { 10, 10, 60, 5, 7, 1, 2, 10, 100, 1, 1, 0, 3, 4, 2, 0, 0, 1 }; }
        static double[] Doubles() { return new double[] { 0.75, 0.2, 0.2, 1e-4, 1e30, 0, 0 }; }

        [Fact]
        public void EditsLandInCallersArraysAndCancelRestoresThem()
        {
            int[] iOpt = Ints();
            double[] dOpt = Doubles();
            using (var form = new MultiStartOptionsForm(ref iOpt, ref dOpt, Ints(), Doubles()))
            {
                FormDriver.Type(form, "MS_K1_textBox", "9", "MS_K1_textBox_Leave");
                FormDriver.Type(form, "MSDistFactor_textBox", "0.5", "MSDistFactor_textBox_Leave");
                // The edits are already in the caller's arrays before the dialog closes, so
                // nothing waits for an OK.
                Assert.Equal(9, iOpt[12]);
                Assert.Equal(0.5, dOpt[0]);
                FormDriver.Handler(form, "Cancel_button_Click");
            }
            Assert.Equal(Ints(), iOpt);
            Assert.Equal(Doubles(), dOpt);
        }

        [Fact]
        public void OpensOnAnyStoredVariableSetAndResetKeepsTheDefaultSeed()
        {
            int[] iOpt = Ints(), dflt = Ints();
            // A stored value of 3 is expected to select combo item 2, and dflt[4] becomes the seed
            // that Reset must bring back even with automatic seeding ticked.
            iOpt[6] = 3;
            dflt[4] = 123;
            double[] dOpt = Doubles();
            using (var form = new MultiStartOptionsForm(ref iOpt, ref dOpt, dflt, Doubles()))
            {
                Assert.Equal(2, FormDriver.Control<ComboBox>(form, "MSVarsToRandomize_comboBox").SelectedIndex);
                FormDriver.Control<CheckBox>(form, "AutoSeed_checkBox").Checked = true;
                FormDriver.Handler(form, "ResetDefaults_button_Click");
                Assert.Equal("123", FormDriver.Control<TextBox>(form, "MS_RandSeed_textBox").Text);
            }
            Assert.Equal(123, iOpt[4]);
        }

        [Fact]
        public void SampleCountBoxCanBeEmptiedAndRetyped()
        {
            int[] iOpt = Ints();
            double[] dOpt = Doubles();
            Form opened = null;
            // Any form that opens is recorded and closed so the test cannot hang, for example a
            // message box about the empty entry; the null check at the end shows none opened.
            using (OptionDialogsTests.OnNewForms(f => { opened = f; f.Close(); }, e => { }))
            using (var form = new MultiStartOptionsForm(ref iOpt, ref dOpt, Ints(), Doubles()))
            {
                var box = FormDriver.Control<TextBox>(form, "NumMSSamp1stNLP_textBox");
                box.Text = "";
                Assert.Equal("", box.Text);
                box.Text = "30";
                FormDriver.Handler(form, "NumMSSamp1stNLP_textBox_Leave");
            }
            Assert.Null(opened);
            // One sample count entry is written to two slots, 0 and 7.
            Assert.Equal(30, iOpt[0]);
            Assert.Equal(30, iOpt[7]);
        }
    }
}
