/*
 * A command-line host that creates one PIMSGOExec and points it at the program's own directory.
 * When the second argument is an existing file, it also points the executor at that model. It then
 * runs the dialog, chart or solve named by the first argument. Integer and double settings arrays
 * are built from fresh option objects and cloned, so after a dialog or run each changed entry can
 * be printed against its default. The process exits with 2 for a missing or unknown command and 0
 * otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PimsGOalgorithm;
using PimsGOManagedLibrary;
using XSLPDotNETOSconfig;

// The host's part: one IPimsGOExec job per command.
static class Program
{
    const string Usage = "usage: PimsGOExample demo MODEL | environment MODEL [--shared] | options | msoptions"
        + " | mschart [--ymin Y] VALUE... | convexrelax MODEL OPTIONFILE CONFIDENCE | genoptions | algparams";

    [STAThread]
    static int Main(string[] args)
    {
        // With no arguments the usage text is printed and the exit code is 2, the same as for an
        // unknown command in the default branch.
        if (args.Length == 0)
        {
            Console.WriteLine(Usage);
            return 2;
        }
        IPimsGOExec go = new PIMSGOExec();
        go.SetSystemDirectory(AppDomain.CurrentDomain.BaseDirectory);
        // This runs only when args[1] names an existing file. For mschart, args[1] is "--ymin" or
        // a number, so the model setup is normally skipped there.
        if (args.Length > 1 && File.Exists(args[1]))
        {
            // the host passes the model path with a backslash before the file name
            string full = Path.GetFullPath(args[1]);
            go.SetXMPSPath(Path.GetDirectoryName(full) + "\\" + Path.GetFileName(full));
            go.SetMSModelName(Path.GetFileNameWithoutExtension(full));
            go.SetMSCaseName("Case 1");
        }
        // The value -1 is printed only if GetGOExitStatus leaves it unchanged; the value is read
        // only in the environment and convexrelax branches.
        int status = -1;
        int[] ints, intDefaults;
        double[] dbls, dblDefaults;
        // The defaults are kept apart from the working copies, because the copies go by ref and
        // may come back changed or replaced. PrintChanges then compares them position by position.
        DefaultArrays(out intDefaults, out dblDefaults);
        ints = (int[])intDefaults.Clone();
        dbls = (double[])dblDefaults.Clone();
        switch (args[0])
        {
            case "demo":
                go.ShowRunGODemo();
                break;
            case "environment":
                // The flag may appear anywhere in the arguments. Without it, 0 is passed in place
                // of a solver handle.
                XSLP shared = args.Contains("--shared") ? new XSLP() : null;
                go.ShowRunGOEnvironment(shared != null ? shared.Handle.ToInt64() : 0, ref ints, ref dbls, intDefaults, dblDefaults);
                // Only the handle number reaches ShowRunGOEnvironment, so the XSLP object is kept
                // reachable until that call has returned.
                GC.KeepAlive(shared);
                go.GetGOExitStatus(ref status);
                Console.WriteLine("GO exit status: " + status);
                PrintChanges(intDefaults, ints, dblDefaults, dbls);
                break;
            case "options":
                go.GOOptionFormShowDialog(ref ints, ref dbls, intDefaults, dblDefaults);
                PrintChanges(intDefaults, ints, dblDefaults, dbls);
                break;
            case "msoptions":
                // The multi-start settings are read as contiguous slices of the algorithm
                // control's default arrays. The integers start at MultiStart1stNLPLimit and the
                // doubles at MultiStartDistFactor, and each slice runs for its entry count.
                int[] msInts = new int[GPoolAlgorithmControl.NumIntMultiStartOptionEntries];
                double[] msDbls = new double[GPoolAlgorithmControl.NumDblMultiStartOptionEntries];
                var alg = new GPoolAlgorithmControl();
                Array.Copy(alg.DefaultIntOptionsArray, GPoolAlgorithmControl.IdxI_MultiStart1stNLPLimit, msInts, 0, msInts.Length);
                Array.Copy(alg.DefaultDbleOptionsArray, GPoolAlgorithmControl.IdxD_MultiStartDistFactor, msDbls, 0, msDbls.Length);
                int[] msIntDefaults = (int[])msInts.Clone();
                double[] msDblDefaults = (double[])msDbls.Clone();
                go.MultiStartOptionFormShowDialog(ref msInts, ref msDbls, msIntDefaults, msDblDefaults);
                PrintChanges(msIntDefaults, msInts, msDblDefaults, msDbls);
                break;
            case "mschart":
                // "--ymin" counts only with at least three arguments. Then args[2] is Y and the
                // values start at args[3]. For example, "mschart --ymin 5 1 2" gives Y 5 and
                // values [1, 2], while "mschart 1 2 3" gives values [1, 2, 3].
                bool yMin = args.Length > 2 && args[1] == "--ymin";
                // double.Parse uses the current culture and throws on text that is not a number.
                double[] values = args.Skip(yMin ? 3 : 1).Select(double.Parse).ToArray();
                go.CreateMSChart(values.Length, values.Length > 0 ? values[0] : 0.0, 1e30, yMin, yMin ? double.Parse(args[2]) : 0.0);
                // Each value is sent with its zero-based position.
                for (int i = 0; i < values.Length; i++)
                    go.UpdateMSChart(values[i], i);
                // The console host never calls Application.Run, so window messages are pumped here
                // until every open form has closed.
                while (Application.OpenForms.Count > 0)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                break;
            case "convexrelax":
                // The option file sits in the model's directory under the name given in args[2].
                // It is written from the defaults only when absent, so an existing file is used as
                // it stands.
                string optionFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[1])), args[2]);
                if (!File.Exists(optionFile))
                    WriteOptionFile(optionFile, ints, dbls, intDefaults, dblDefaults);
                go.RunConvexRelax(args[2], double.Parse(args[3]));
                go.GetGOExitStatus(ref status);
                Console.WriteLine("GO exit status (last LP status): " + status);
                // After the run, any GOCR_Solution.* files in that same directory are listed.
                foreach (string f in Directory.GetFiles(Path.GetDirectoryName(optionFile), "GOCR_Solution.*"))
                    Console.WriteLine("solution file: " + f);
                break;
            case "genoptions":
            case "algparams":
                var genControl = new GPoolGenerationControl();
                var algControl = new GPoolAlgorithmControl();
                // The forms edit the control objects directly. Both the controls and the defaults
                // are freshly constructed, so any difference printed below is what the dialog
                // changed.
                if (args[0] == "genoptions")
                    new GPoolGenOptionsForm(genControl).ShowDialog();
                else
                    new GOAlgorithmParametersForm(algControl).ShowDialog();
                OptionArrays(genControl, algControl, out ints, out dbls);
                PrintChanges(intDefaults, ints, dblDefaults, dbls);
                break;
            default:
                Console.WriteLine(Usage);
                return 2;
        }
        return 0;
    }

    // The settings arrays of the three option classes, one after the other, at their defaults.
    static void DefaultArrays(out int[] ints, out double[] dbls)
    {
        OptionArrays(new GPoolGenerationControl(), new GPoolAlgorithmControl(), out ints, out dbls);
    }

    // The settings arrays of the three option classes, one after the other, as they stand.
    static void OptionArrays(GPoolGenerationControl gen, GPoolAlgorithmControl alg, out int[] ints, out double[] dbls)
    {
        // The order is generation, then algorithm, then bound-update controls. The indices printed
        // by PrintChanges are positions in this concatenation.
        ints = gen.ActiveIntOptionsArray.Concat(alg.ActiveIntOptionsArray).Concat(alg.AlgBoundUpdateControls.ActiveIntOptionsArray).ToArray();
        dbls = gen.ActiveDbleOptionsArray.Concat(alg.ActiveDbleOptionsArray).Concat(alg.AlgBoundUpdateControls.ActiveDbleOptionsArray).ToArray();
    }

    // Four blocks, one value a line, each ended by a blank line: the format RunConvexRelax reads.
    static void WriteOptionFile(string path, int[] ints, double[] dbls, int[] intDefaults, double[] dblDefaults)
    {
        // The blocks are written in this order: current integers, current doubles, default
        // integers, default doubles. Doubles use the "R" round-trip format, and all numbers use
        // the current culture.
        using (var w = new StreamWriter(path))
            foreach (var block in new[] { ints.Select(i => i.ToString()), dbls.Select(d => d.ToString("R")),
                                          intDefaults.Select(i => i.ToString()), dblDefaults.Select(d => d.ToString("R")) })
            {
                foreach (string line in block)
                    w.WriteLine(line);
                w.WriteLine();
            }
    }

    /// <summary>
    /// Only positions that differ are printed. Each "before" array must be at least as long as the
    /// array compared with it, because the loops run over the new arrays' lengths.
    /// </summary>
    static void PrintChanges(int[] intsBefore, int[] ints, double[] dblsBefore, double[] dbls)
    {
        for (int i = 0; i < ints.Length; i++)
            if (ints[i] != intsBefore[i])
                Console.WriteLine("integer setting {0}: {1} -> {2}", i, intsBefore[i], ints[i]);
        for (int i = 0; i < dbls.Length; i++)
            if (dbls[i] != dblsBefore[i])
                Console.WriteLine("double setting {0}: {1} -> {2}", i, dblsBefore[i], dbls[i]);
    }
}
