/*
 * Tests that drive the main window and the host entry point the way the host does. Each test
 * copies a model into a new temp folder of its own and passes its path with a backslash before the
 * file name. The window tests press Execute through the form's own handler. They then pump
 * messages until the private worker thread ends, and read the result text boxes and the exit
 * status. The PIMSGOExec tests instead go through IPimsGOExec: one edits options while the
 * environment window is open, and one runs the convex relaxation from an options file and reads
 * the solution file it writes.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PimsGOalgorithm;
using Xunit;

namespace PimsGOManagedLibrary.Tests
{
    public class MainWindowTests
    {
        // The Haverly model copied to a folder of its own; the path as the host passes it (backslash before the file name).
        static string HostModelPath(string source = null, string name = null)
        {
            source = source ?? TestModels.Example("HAVERLYGO001.mps");
            name = name ?? Path.GetFileName(source);
            // A GUID in "N" format, 32 hex digits with no dashes, gives each call a new folder, so
            // tests never see each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "pimsgo" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(source, Path.Combine(dir, name));
            // The backslash is joined by hand, not with Path.Combine, to match the host's form;
            // the relaxation test splits the path again at the last backslash.
            return dir + "\\" + name;
        }

        static Thread Worker(GOMainBetaForm form)
        {
            // The worker thread is read from a private field so Execute can wait for it to end.
            return (Thread)typeof(GOMainBetaForm).GetField("algorithmThread", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }

        // Presses Execute (twice when asked, as a double click does) and pumps the window until the worker ends, closing the message boxes it shows.
        static void Execute(GOMainBetaForm form, bool pressTwice = false)
        {
            form.Show();
            // The form is shown and its pending messages handled before the click is simulated, as
            // they would be for a real user.
            Application.DoEvents();
            FormDriver.Handler(form, "ExecuteAlgorithmButton_Click");
            var worker = Worker(form);
            if (pressTwice)
            {
                FormDriver.Handler(form, "ExecuteAlgorithmButton_Click");
                // A second press while the run is going must leave the same thread in the field,
                // not start another.
                Assert.Same(worker, Worker(form));
            }
            // The two-minute deadline bounds the wait; if the worker is still alive then, the
            // assertion below fails.
            var deadline = DateTime.Now.AddMinutes(2);
            while (worker.IsAlive && DateTime.Now < deadline)
            {
                // The open forms are copied with ToList before each close is posted, and the close
                // itself runs later, during DoEvents.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    f.BeginInvoke(new Action(f.Close));
                Application.DoEvents();
                Thread.Sleep(1);
            }
            Assert.False(worker.IsAlive);
        }

        [Fact]
        public void ExecuteOnHaverlyEndsAtTheGlobalOptimumWithExitStatusZero()
        {
            var form = new GOMainBetaForm(HostModelPath(), "");
            Execute(form, pressTwice: true);
            Assert.Equal("400", FormDriver.Control<TextBox>(form, "NLPObjVal_textBox").Text);
            Assert.Equal("400", FormDriver.Control<TextBox>(form, "CRObjValue_textbox").Text);
            // The exit status must be 0 after the run and must stay 0 after Exit is pressed.
            Assert.Equal(0, form.GOExitStatus);
            FormDriver.Handler(form, "ExitButton_Click");
            Assert.Equal(0, form.GOExitStatus);
        }

        [Fact]
        public void PassLimitReachedEndsWithExitStatusTwo()
        {
            int[] ints;
            double[] dbls;
            TestModels.DefaultArrays(out ints, out dbls);
            // The integer options are laid out as the generation block, then the algorithm block,
            // then the bound update block, so the index adds both lengths before the pass count's
            // own index.
            ints[GPoolGenerationControl.IntOptArrayLength + GPoolAlgorithmControl.IntOptArrayLength + GPoolAlgBoundUpdControl.IdxI_NumberBoundUpdatePasses] = 1;
            var form = new GOMainBetaForm(HostModelPath(TestModels.Model("HAVERLYGO003.mps")), "", true, ints, dbls, ints, dbls);
            Execute(form);
            // Stopping at the one-pass limit is expected to give exit status 2.
            Assert.Equal(2, form.GOExitStatus);
            FormDriver.Handler(form, "ExitButton_Click");
        }

        [Fact]
        public void StandaloneMultiStartReportsItsOptimum()
        {
            int[] ints;
            double[] dbls;
            TestModels.DefaultArrays(out ints, out dbls);
            ints[GPoolGenerationControl.IntOptArrayLength + GPoolAlgorithmControl.IdxI_MultiStartStrategy] =
                (int)GPoolAlgorithmControl.eMultiStartStrategy.GPoolMultiStartStandaloneOnly;
            var form = new GOMainBetaForm(HostModelPath(), "", true, ints, dbls, ints, dbls);
            Execute(form);
            Assert.Equal("400", FormDriver.Control<TextBox>(form, "NLPObjVal_textBox").Text);
            Assert.Contains("400", FormDriver.Control<TextBox>(form, "textBox1").Text);
            FormDriver.Handler(form, "ExitButton_Click");
        }

        [Fact]
        public void EnvironmentHandsBackTheEditedSettings()
        {
            int[] ints, defaults;
            double[] dbls, dblDefaults;
            TestModels.DefaultArrays(out defaults, out dblDefaults);
            // The copies are edited through ref, while defaults and dblDefaults keep the starting
            // values.
            ints = (int[])defaults.Clone();
            dbls = (double[])dblDefaults.Clone();
            IPimsGOExec go = new PIMSGOExec();
            go.SetXMPSPath(HostModelPath());
            // ShowRunGOEnvironment returns only after the window closes, so the edits are made
            // from a Windows Forms timer, whose Tick runs on this thread's message loop during
            // that call.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<GOMainBetaForm>().FirstOrDefault();
                if (form == null)
                    return;
                // Stopping the timer keeps the edits and the Exit press from happening a second
                // time.
                timer.Stop();
                // what the Configure dialog does to the window's option objects
                var alg = (GPoolAlgorithmControl)typeof(GOMainBetaForm).GetField("pGPoolAlgControl",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                alg.AlgBoundUpdateControls.NumberBoundUpdatePasses = 7;
                alg.OptimalityGapStopTolerance = 0.5;
                FormDriver.Handler(form, "ExitButton_Click");
            };
            timer.Start();
            go.ShowRunGOEnvironment(0, ref ints, ref dbls, defaults, dblDefaults);
            int status = 0;
            go.GetGOExitStatus(ref status);
            // Closing with Exit and no run is expected to report -1.
            Assert.Equal(-1, status);
            Assert.Equal(7, ints[GPoolGenerationControl.IntOptArrayLength + GPoolAlgorithmControl.IntOptArrayLength + GPoolAlgBoundUpdControl.IdxI_NumberBoundUpdatePasses]);
            Assert.Equal(0.5, dbls[GPoolGenerationControl.DbleOptArrayLength + GPoolAlgorithmControl.IdxD_OptimalityGapStopTolerance]);
        }

        [Theory]
        [InlineData("HAVERLYGO001.mps", "GOCR_Solution.001")]
        [InlineData("HAV.mps", "GOCR_Solution.000")]
        public void ConvexRelaxationRunWritesTheSolutionFileAndReturnsTheLPStatus(string modelName, string solutionName)
        {
            string model = HostModelPath(null, modelName);
            // The model's folder is the path up to the last backslash, which HostModelPath put
            // there.
            string dir = model.Substring(0, model.LastIndexOf('\\'));
            int[] ints;
            double[] dbls;
            TestModels.DefaultArrays(out ints, out dbls);
            // The file holds the integer array, a blank line, the doubles in "R" format so they
            // read back exactly, a blank line, then both arrays again in the same form.
            File.WriteAllLines(Path.Combine(dir, "opts.txt"), ints.Select(i => i.ToString()).Concat(new[] { "" })
                .Concat(dbls.Select(d => d.ToString("R"))).Concat(new[] { "" })
                .Concat(ints.Select(i => i.ToString())).Concat(new[] { "" }).Concat(dbls.Select(d => d.ToString("R"))));
            IPimsGOExec go = new PIMSGOExec();
            go.SetXMPSPath(model);
            go.RunConvexRelax("opts.txt", 0.2);
            int status = 0;
            go.GetGOExitStatus(ref status);
            Assert.Equal(1, status);
            // The solution file's extension depends on the model name, as the test data pairs
            // them; the file must list the PROFIT row and the W_FPX_QPOOL column, each followed by
            // a space.
            string solution = File.ReadAllText(Path.Combine(dir, solutionName));
            Assert.Contains("PROFIT ", solution);
            Assert.Contains("W_FPX_QPOOL ", solution);
        }
    }
}
