/*
 * Holds the numeric options that steer the pooling-problem relaxation build, stored as int and
 * double arrays in the inherited GPoolOptionArrays, which keeps an active, a default and an
 * initial copy. Each typed property indexes the active arrays through the IdxI_/IdxD_ constants,
 * so a property, ActiveIntOptionsArray and RestoreInitialParams all see the same values. The
 * parameterless constructor sets the built-in values and passes them as both active and default,
 * so SetParamsToDefaults returns to them. Display writes the options to a log by reflection.
 */
using System.IO;
using System.Reflection;

namespace PimsGOalgorithm
{
    /// <summary>Options of the transformer and the relaxation build.</summary>
    public class GPoolGenerationControl : GPoolOptionArrays
    {
        /// <summary>
        /// Stored as an int in the options array; the relaxation build adds no MRLT rows for 0,
        /// multiplies rows by quality columns for 2, and treats any other value like 1, which
        /// multiplies by factors shared by two or more product terms.
        /// </summary>
        public enum eMRLTStrategy { NoBTRowsMBilinRepl = 0, FlowAnalysisQualitySetsOnly = 1, FullQualityPartitions = 2 }

        /// <summary>
        /// Slot indexes into the int array; IntOptArrayLength must stay one past the highest index,
        /// or a new option's property indexes past the end of the array.
        /// </summary>
        public const int IdxI_TimingsLevel = 0, IdxI_SummaryLevel = 1, IdxI_TransformOriginal = 2,
            IdxI_PerformGenLinSubstitutions = 3, IdxI_PerformRBALSubstitutions = 4, IdxI_PerformNLReplacements = 5,
            IdxI_PerformSingletonRowEliminations = 6, IdxI_PerformFixedVariableEliminations = 7,
            IdxI_PerformRangeRowSplitting = 8, IdxI_PerformMultiBlTermRowsReduction = 9,
            IdxI_PerformTrilinearReductionToBilinear = 10, IdxI_PerformPinchedQualityBndAnalysis = 11,
            IdxI_AllowObjectiveInRLTGen = 12, IdxI_IncludeWVarBounds = 13, IdxI_RelaxConvexEnvelopeRhs = 14,
            IdxI_GenRLTOriginalRows = 15, IdxI_GenRLTCollateralLinear = 16, IdxI_MultiBilinearTermRowStrategy = 17,
            IdxI_MRLTFullQSetMultiply = 18, IdxI_RLTFilteredGenLevel = 19, IdxI_StopAfterCRBuild = 20,
            IntOptArrayLength = 21;
        /// <summary>
        /// Slot indexes into the double array; DbleOptArrayLength must stay one past the highest
        /// index.
        /// </summary>
        public const int IdxD_MaximumBoundMagnitude = 0, IdxD_InitialNLPObjLowerBound = 1,
            IdxD_ConvexEnvelopeRHSEpsFactor = 2, DbleOptArrayLength = 3;

        /// <summary>RunConvexRelax confidence (not in the arrays).</summary>
        public double InitialConfidence;
        public string ModelNameRoot;
        public QualityBoundEvaluator QBndEvaluator = new QualityBoundEvaluator();

        public GPoolGenerationControl()
        {
            // Slots not set here stay 0, so range splitting, RBAL substitutions, NL replacements,
            // trilinear reduction, pinched-bound analysis, RLT filtering and StopAfterCRBuild
            // start off.
            int[] i = new int[IntOptArrayLength];
            double[] d = new double[DbleOptArrayLength];
            i[IdxI_TimingsLevel] = 1;
            i[IdxI_SummaryLevel] = 1;
            i[IdxI_TransformOriginal] = 1;
            i[IdxI_PerformGenLinSubstitutions] = 1;
            i[IdxI_PerformSingletonRowEliminations] = 1;
            i[IdxI_PerformFixedVariableEliminations] = 1;
            i[IdxI_AllowObjectiveInRLTGen] = 1;
            // Level 2 also renews W column bounds after bound updates, per the IncludeWVarBounds
            // summary below.
            i[IdxI_IncludeWVarBounds] = 2;
            i[IdxI_GenRLTOriginalRows] = 1;
            // Level 2 makes the relaxation build skip LRLT rows on any row with a column whose
            // name starts with "Q"; level 1 keeps them all.
            i[IdxI_GenRLTCollateralLinear] = 2;
            i[IdxI_MultiBilinearTermRowStrategy] = 1;
            d[IdxD_MaximumBoundMagnitude] = 100000.0;
            // Below the -1.0e20 cutoff the relaxation build uses, so by default the objective gets
            // no LRLT rows.
            d[IdxD_InitialNLPObjLowerBound] = -1.0e30;
            d[IdxD_ConvexEnvelopeRHSEpsFactor] = 0.001;
            // The same arrays serve as active and default values; SetArrays clones each, so the
            // four stored arrays do not alias one another.
            SetArrays(i, i, d, d);
        }

        /// <summary>
        /// The properties index these arrays with the constants above, so each int array needs at
        /// least IntOptArrayLength entries and each double array at least DbleOptArrayLength.
        /// </summary>
        public GPoolGenerationControl(int[] intOpt, int[] intDflt, double[] dblOpt, double[] dblDflt)
        {
            SetArrays(intOpt, intDflt, dblOpt, dblDflt);
        }

        public int TimingsLevel { get { return iOpt[IdxI_TimingsLevel]; } set { iOpt[IdxI_TimingsLevel] = value; } }
        public int SummaryLevel { get { return iOpt[IdxI_SummaryLevel]; } set { iOpt[IdxI_SummaryLevel] = value; } }
        /// <summary>
        /// Flag reads any non-zero slot as true and writes 1 or 0, so a stored 2 reads as true but
        /// is rewritten as 1 if set back.
        /// </summary>
        public bool TransformOriginal { get { return Flag(IdxI_TransformOriginal); } set { Flag(IdxI_TransformOriginal, value); } }
        public bool PerformGenLinSubstitutions { get { return Flag(IdxI_PerformGenLinSubstitutions); } set { Flag(IdxI_PerformGenLinSubstitutions, value); } }
        public bool PerformRBALSubstitutions { get { return Flag(IdxI_PerformRBALSubstitutions); } set { Flag(IdxI_PerformRBALSubstitutions, value); } }
        public bool PerformNLReplacements { get { return Flag(IdxI_PerformNLReplacements); } set { Flag(IdxI_PerformNLReplacements, value); } }
        public bool PerformSingletonRowEliminations { get { return Flag(IdxI_PerformSingletonRowEliminations); } set { Flag(IdxI_PerformSingletonRowEliminations, value); } }
        public bool PerformFixedVariableEliminations { get { return Flag(IdxI_PerformFixedVariableEliminations); } set { Flag(IdxI_PerformFixedVariableEliminations, value); } }
        public bool PerformRangeRowSplitting { get { return Flag(IdxI_PerformRangeRowSplitting); } set { Flag(IdxI_PerformRangeRowSplitting, value); } }
        public bool PerformMultiBlTermRowsReduction { get { return Flag(IdxI_PerformMultiBlTermRowsReduction); } set { Flag(IdxI_PerformMultiBlTermRowsReduction, value); } }
        public bool PerformTrilinearReductionToBilinear { get { return Flag(IdxI_PerformTrilinearReductionToBilinear); } set { Flag(IdxI_PerformTrilinearReductionToBilinear, value); } }
        public bool PerformPinchedQualityBndAnalysis { get { return Flag(IdxI_PerformPinchedQualityBndAnalysis); } set { Flag(IdxI_PerformPinchedQualityBndAnalysis, value); } }
        public bool AllowObjectiveInRLTGen { get { return Flag(IdxI_AllowObjectiveInRLTGen); } set { Flag(IdxI_AllowObjectiveInRLTGen, value); } }
        /// <summary>0 W columns unbounded, 1 bounds at build, 2 also renewed after every bound update.</summary>
        public int IncludeWVarBounds { get { return iOpt[IdxI_IncludeWVarBounds]; } set { iOpt[IdxI_IncludeWVarBounds] = value; } }
        public bool RelaxConvexEnvelopeRhs { get { return Flag(IdxI_RelaxConvexEnvelopeRhs); } set { Flag(IdxI_RelaxConvexEnvelopeRhs, value); } }
        public int GenRLTOriginalRows { get { return iOpt[IdxI_GenRLTOriginalRows]; } set { iOpt[IdxI_GenRLTOriginalRows] = value; } }
        public int GenRLTCollateralLinear { get { return iOpt[IdxI_GenRLTCollateralLinear]; } set { iOpt[IdxI_GenRLTCollateralLinear] = value; } }
        /// <summary>
        /// The cast does not check the range, so an out-of-range int reads back as an unnamed enum
        /// value.
        /// </summary>
        public eMRLTStrategy MultiBilinearTermRowStrategy { get { return (eMRLTStrategy)iOpt[IdxI_MultiBilinearTermRowStrategy]; } set { iOpt[IdxI_MultiBilinearTermRowStrategy] = (int)value; } }
        public bool MRLTFullQSetMultiply { get { return Flag(IdxI_MRLTFullQSetMultiply); } set { Flag(IdxI_MRLTFullQSetMultiply, value); } }
        public int RLTFilteredGenLevel { get { return iOpt[IdxI_RLTFilteredGenLevel]; } set { iOpt[IdxI_RLTFilteredGenLevel] = value; } }
        public bool StopAfterCRBuild { get { return Flag(IdxI_StopAfterCRBuild); } set { Flag(IdxI_StopAfterCRBuild, value); } }
        public double MaximumBoundMagnitude { get { return dOpt[IdxD_MaximumBoundMagnitude]; } set { dOpt[IdxD_MaximumBoundMagnitude] = value; } }
        public double InitialNLPObjLowerBound { get { return dOpt[IdxD_InitialNLPObjLowerBound]; } set { dOpt[IdxD_InitialNLPObjLowerBound] = value; } }
        public double ConvexEnvelopeRHSEpsFactor { get { return dOpt[IdxD_ConvexEnvelopeRHSEpsFactor]; } set { dOpt[IdxD_ConvexEnvelopeRHSEpsFactor] = value; } }

        /// <summary>Lists the options, one "name = value" line each.</summary>
        public void Display(StreamWriter os)
        {
            os.WriteLine();
            // DeclaredOnly keeps the inherited array properties out of the listing; an enum prints
            // by name and a bool as True or False.
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                os.WriteLine(p.Name + " = " + p.GetValue(this, null));
            // InitialConfidence is a field, not a property, so reflection over properties misses
            // it and it is written here by hand.
            os.WriteLine("InitialConfidence = " + InitialConfidence);
            os.WriteLine();
        }
    }
}
