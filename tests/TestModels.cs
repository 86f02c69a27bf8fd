using System;
using System.IO;
using System.Linq;
using PimsGOalgorithm;
using PimsGOxlp;

namespace PimsGOManagedLibrary.Tests
{
    // The example and test models, found by walking up from the test assembly to the checkout.
    internal static class TestModels
    {
        public static string Example(string file) { return Find("example", file); }

        /// <summary>A model of tests/models (HAVERLYGO003: Haverly with PURCB at -13, optimum 750 in two passes).</summary>
        public static string Model(string file) { return Find(Path.Combine("tests", "models"), file); }

        static string Find(string folder, string file)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, folder, file)))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(dir, folder, file);
        }

        public static IXLPMgr Read(string path)
        {
            var mgr = new XLPMgr();
            new XMPSManager { XLPDataMgr = mgr, MPSFileSpec = path }.ReadMPSFile();
            mgr.ObjectiveRow = XMPSManager.ObjectiveRowOf(mgr);
            return mgr;
        }

        public static IXLPMgr Haverly() { return Read(Example("HAVERLYGO001.mps")); }

        /// <summary>The host's settings arrays: the three option classes' defaults one after the other.</summary>
        public static void DefaultArrays(out int[] ints, out double[] dbls)
        {
            var gen = new GPoolGenerationControl();
            var alg = new GPoolAlgorithmControl();
            ints = gen.DefaultIntOptionsArray.Concat(alg.DefaultIntOptionsArray).Concat(alg.AlgBoundUpdateControls.DefaultIntOptionsArray).ToArray();
            dbls = gen.DefaultDbleOptionsArray.Concat(alg.DefaultDbleOptionsArray).Concat(alg.AlgBoundUpdateControls.DefaultDbleOptionsArray).ToArray();
        }

        /// <summary>A model from MPS lines (objective row OBJ, maximised).</summary>
        public static IXLPMgr FromLines(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            IXLPMgr m = Read(path);
            File.Delete(path);
            return m;
        }

        /// <summary>Transformer and preprocess steps in the order GOMainBetaForm.BuildConvexRelaxation runs them.</summary>
        public static GPoolPreprocess Relax(IXLPMgr model, GPoolGenerationControl gen)
        {
            var transformer = new GPoolTransformer(model, gen);
            transformer.InitializeTargetXNLP();
            transformer.PerformTransformationSuite(false);
            var pre = new GPoolPreprocess(transformer.TransformedXNLPProblem, gen, model);
            pre.CollectUniqueProductTerms();
            pre.CollectBuildCollateralizationMaps();
            pre.InitializeConvexRelaxationStructures();
            pre.TransformOriginalNonlinearRows();
            pre.ConstructCnvxRlxRLTRows();
            pre.ConstructAllConvexEnvelopes();
            pre.IdentifyCollectorColumnRows();
            return pre;
        }
    }
}
