/*
 * Holds the option values that steer how bound-update passes pick candidate columns and which rows
 * those passes leave out. Integer options sit in one array indexed by the IdxI_ constants, and
 * real thresholds in another indexed by the IdxD_ constants. Each property reads or writes its
 * slot, and flags go through the inherited Flag accessors. The algorithm reads these values
 * through its BndCtl property on every pass, so a change takes effect on the next pass.
 */
namespace PimsGOalgorithm
{
    /// <summary>Options choosing the bound-update candidates of a pass.</summary>
    public class GPoolAlgBoundUpdControl : GPoolOptionArrays
    {
        /// <summary>
        /// Several names share one value: ObjContrib and ObjectiveContribution both equal 1, so
        /// either spelling selects the same behaviour. Only ObjContrib, LargestBndRed, MinRangeBnds
        /// and BndGradient have a ranking criterion and a threshold in the candidate selection.
        /// </summary>
        public enum UpdateSelectionFilterType
        {
            None = 0, ObjContrib = 1, ObjectiveContribution = 1, LargestBndRed = 2, LargestBoundReduction = 2,
            MinRangeBnds = 3, BndGradient = 4, BoundGradient = 4, OnlyQSPGVars = 5, QSPG = 5,
            ActiveRLTs = 6, ActiveRLTCEs = 7
        }

        /// <summary>
        /// Each integer option needs its own index below IntOptArrayLength. A new option takes the
        /// next index and raises the length, or the array built in the constructor is too short for
        /// it.
        /// </summary>
        public const int IdxI_NumberBoundUpdatePasses = 0, IdxI_MaxCandidateVarListSizePct = 1,
            IdxI_MaxCandidateVarListSize = 2, IdxI_FilterCriterionPriority = 3, IdxI_CombineUpdateSelectionCriteria = 4,
            IdxI_PadActiveSelectionListToMax = 5, IdxI_UpdatePassScreenAll = 6, IdxI_UpdatePassScreenPURC = 7,
            IdxI_UpdatePassScreenSELL = 8, IdxI_UpdatePassScreenSxxx = 9, IdxI_UpdatePassScreenWvar = 10,
            IdxI_OriginalModeCandidateList = 11, IdxI_DropInactiveNRLT = 12, IdxI_DropInactiveLRLT = 13,
            IdxI_PerformDetailedQualityBoundUpdates = 14, IdxI_QualBndIncidFlowsInCandList = 15,
            IdxI_RLTDroppingCEstrategy = 16, IdxI_IncludeMRLTVarsAsCandidates = 17,
            IdxI_RefreshActiveRLTVarCandListEachPass = 18, IdxI_RefreshActiveRLTConstraintSetBndUpd = 19,
            IntOptArrayLength = 20;
        /// <summary>
        /// Each threshold is compared with &gt;= against a candidate's criterion value. All four
        /// stay at 0.0, because the constructor never sets this array.
        /// </summary>
        public const int IdxD_LargestBndReductionCriterionThreshold = 0, IdxD_ObjContributionCriterionThreshold = 1,
            IdxD_MinBoundRangeCriterionThreshold = 2, IdxD_BoundGradientCriterionThreshold = 3, DbleOptArrayLength = 4;

        /// <summary>
        /// Slots not set below stay 0. For MaxCandidateVarListSize, 0 means there is no absolute
        /// cap.
        /// </summary>
        public GPoolAlgBoundUpdControl()
        {
            int[] i = new int[IntOptArrayLength];
            i[IdxI_NumberBoundUpdatePasses] = 20;
            i[IdxI_MaxCandidateVarListSizePct] = 100;
            // 3 is MinRangeBnds, so by default candidates are ranked by their bound range.
            i[IdxI_FilterCriterionPriority] = 3;
            i[IdxI_UpdatePassScreenAll] = 1;
            i[IdxI_UpdatePassScreenPURC] = 1;
            i[IdxI_UpdatePassScreenSELL] = 1;
            i[IdxI_UpdatePassScreenSxxx] = 1;
            i[IdxI_UpdatePassScreenWvar] = 1;
            i[IdxI_DropInactiveLRLT] = 1;
            i[IdxI_RLTDroppingCEstrategy] = 1;
            double[] d = new double[DbleOptArrayLength];
            // The same array is passed as both the active and the default values.
            SetArrays(i, i, d, d);
        }

        /// <summary>Replaces the active and default options; RestoreInitialParams then returns to these.</summary>
        public void SetActiveAndDefaultOptionsArrays(int[] intOpt, int[] intDflt, double[] dblOpt, double[] dblDflt)
        {
            SetArrays(intOpt, intDflt, dblOpt, dblDflt);
        }

        /// <summary>
        /// The pass-limit rule fires once the pass counter reaches this value. It is also tried
        /// before the first pass, so a limit the counter already meets runs no pass at all.
        /// </summary>
        public int NumberBoundUpdatePasses { get { return iOpt[IdxI_NumberBoundUpdatePasses]; } set { iOpt[IdxI_NumberBoundUpdatePasses] = value; } }
        /// <summary>
        /// The cap is ceil(count × pct / 100), taken over the screened list before thresholds: 7
        /// columns at 50 % allow 4.
        /// </summary>
        public int MaxCandidateVarListSizePct { get { return iOpt[IdxI_MaxCandidateVarListSizePct]; } set { iOpt[IdxI_MaxCandidateVarListSizePct] = value; } }
        public int MaxCandidateVarListSize { get { return iOpt[IdxI_MaxCandidateVarListSize]; } set { iOpt[IdxI_MaxCandidateVarListSize] = value; } }
        public UpdateSelectionFilterType FilterCriterionPriority { get { return (UpdateSelectionFilterType)iOpt[IdxI_FilterCriterionPriority]; } set { iOpt[IdxI_FilterCriterionPriority] = (int)value; } }
        /// <summary>
        /// When set, a column that fails the priority threshold is still kept if it meets any of
        /// the four criterion thresholds.
        /// </summary>
        public bool CombineUpdateSelectionCriteria { get { return Flag(IdxI_CombineUpdateSelectionCriteria); } set { Flag(IdxI_CombineUpdateSelectionCriteria, value); } }
        /// <summary>
        /// Tops the kept list up to the cap with screened columns that were not kept, in list
        /// order.
        /// </summary>
        public bool PadActiveSelectionListToMax { get { return Flag(IdxI_PadActiveSelectionListToMax); } set { Flag(IdxI_PadActiveSelectionListToMax, value); } }
        /// <summary>
        /// When set, all product columns are taken and the PURC, SELL, Sxxx and Wvar screens are
        /// not consulted.
        /// </summary>
        public bool UpdatePassScreenAll { get { return Flag(IdxI_UpdatePassScreenAll); } set { Flag(IdxI_UpdatePassScreenAll, value); } }
        public bool UpdatePassScreenPURC { get { return Flag(IdxI_UpdatePassScreenPURC); } set { Flag(IdxI_UpdatePassScreenPURC, value); } }
        public bool UpdatePassScreenSELL { get { return Flag(IdxI_UpdatePassScreenSELL); } set { Flag(IdxI_UpdatePassScreenSELL, value); } }
        public bool UpdatePassScreenSxxx { get { return Flag(IdxI_UpdatePassScreenSxxx); } set { Flag(IdxI_UpdatePassScreenSxxx, value); } }
        public bool UpdatePassScreenWvar { get { return Flag(IdxI_UpdatePassScreenWvar); } set { Flag(IdxI_UpdatePassScreenWvar, value); } }
        /// <summary>
        /// Overrides every other selection option: the product columns are returned unfiltered and
        /// uncapped.
        /// </summary>
        public bool OriginalModeCandidateList { get { return Flag(IdxI_OriginalModeCandidateList); } set { Flag(IdxI_OriginalModeCandidateList, value); } }
        /// <summary>
        /// NRLT and LRLT rows whose flag is set are left out of the bound-update LPs when they are
        /// not binding at the last relaxation solution.
        /// </summary>
        public bool DropInactiveNRLT { get { return Flag(IdxI_DropInactiveNRLT); } set { Flag(IdxI_DropInactiveNRLT, value); } }
        public bool DropInactiveLRLT { get { return Flag(IdxI_DropInactiveLRLT); } set { Flag(IdxI_DropInactiveLRLT, value); } }
        public bool PerformDetailedQualityBoundUpdates { get { return Flag(IdxI_PerformDetailedQualityBoundUpdates); } set { Flag(IdxI_PerformDetailedQualityBoundUpdates, value); } }
        public bool QualBndIncidFlowsInCandList { get { return Flag(IdxI_QualBndIncidFlowsInCandList); } set { Flag(IdxI_QualBndIncidFlowsInCandList, value); } }
        /// <summary>Envelope rows in bound-update LPs: 0 all, 1 those active in the CR subset, 2 those binding in the CR.</summary>
        public int RLTDroppingCEstrategy { get { return iOpt[IdxI_RLTDroppingCEstrategy]; } set { iOpt[IdxI_RLTDroppingCEstrategy] = value; } }
        /// <summary>
        /// Without this, W-term columns from MRLT rows are never screened in, and other RLT-derived
        /// W terms never are either way.
        /// </summary>
        public bool IncludeMRLTVarsAsCandidates { get { return Flag(IdxI_IncludeMRLTVarsAsCandidates); } set { Flag(IdxI_IncludeMRLTVarsAsCandidates, value); } }
        /// <summary>
        /// Otherwise the active-row column list is reused until the next successful relaxation
        /// solve clears it.
        /// </summary>
        public bool RefreshActiveRLTVarCandListEachPass { get { return Flag(IdxI_RefreshActiveRLTVarCandListEachPass); } set { Flag(IdxI_RefreshActiveRLTVarCandListEachPass, value); } }
        /// <summary>
        /// Has effect only when the algorithm control PerformInactiveRLTAnalysisAfterEachBndUpdate
        /// is also set.
        /// </summary>
        public bool RefreshActiveRLTConstraintSetBndUpd { get { return Flag(IdxI_RefreshActiveRLTConstraintSetBndUpd); } set { Flag(IdxI_RefreshActiveRLTConstraintSetBndUpd, value); } }
        public double LargestBndReductionCriterionThreshold { get { return dOpt[IdxD_LargestBndReductionCriterionThreshold]; } set { dOpt[IdxD_LargestBndReductionCriterionThreshold] = value; } }
        public double ObjContributionCriterionThreshold { get { return dOpt[IdxD_ObjContributionCriterionThreshold]; } set { dOpt[IdxD_ObjContributionCriterionThreshold] = value; } }
        public double MinBoundRangeCriterionThreshold { get { return dOpt[IdxD_MinBoundRangeCriterionThreshold]; } set { dOpt[IdxD_MinBoundRangeCriterionThreshold] = value; } }
        public double BoundGradientCriterionThreshold { get { return dOpt[IdxD_BoundGradientCriterionThreshold]; } set { dOpt[IdxD_BoundGradientCriterionThreshold] = value; } }
    }
}
