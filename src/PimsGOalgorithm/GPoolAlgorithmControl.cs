/*
 * Holds the run settings in one integer and one double array, addressed by fixed index constants,
 * and exposes each slot as a typed read/write property over the inherited iOpt and dOpt arrays.
 * The parameterless constructor fills fresh arrays with built-in defaults and passes them to
 * SetArrays; the four-array constructor passes caller arrays instead. Every getter and setter goes
 * straight to its array slot, so a property write and a read of the same index see one value. The
 * multi-start settings fill a contiguous tail of each array, and the NumInt/NumDbl entry counts
 * give its size.
 */
namespace PimsGOalgorithm
{
    /// <summary>
    /// Options of the passes and solves. The multi-start slots are contiguous from
    /// IdxI_MultiStart1stNLPLimit / IdxD_MultiStartDistFactor in the order of MultiStartOptionsForm.
    /// </summary>
    public class GPoolAlgorithmControl : GPoolOptionArrays
    {
        /// <summary>
        /// Stored as an int in slot IdxI_CRMatrixUpdateMode. The default constructor never sets
        /// that slot, so it stays 0 and reads back as IncrementalMode.
        /// </summary>
        public enum eCRMatrixUpdateMode { IncrementalMode = 0, IncrementalModeBndsOnly = 1, IncrementalModeCutsBndsOnly = 2, NoUpdatesMode = 3 }
        /// <summary>
        /// MultiStartExceptNLP and GPoolMultiStartStandaloneOnly share the value 0. A stored 0
        /// therefore compares equal to either name, and converting it to text yields only one of
        /// them.
        /// </summary>
        public enum eMultiStartStrategy
        {
            MultiStartExceptNLP = 0, GPoolMultiStartStandaloneOnly = 0, MultiStartNone = 1,
            MultiStartAtFirstLocalOnly = 2, AllNLPMultiStarts = 3
        }

        /// <summary>
        /// Each integer slot has its own index from 0 to 41, and IntOptArrayLength is 42, one past
        /// the last index. The multi-start block runs from index 24 (MultiStart1stNLPLimit) to 41
        /// (MultiStartShowPlot): 41 - 24 + 1 = 18, which matches NumIntMultiStartOptionEntries.
        /// MultiStartStrategy at 23 lies just outside that block. A new slot must go before
        /// IntOptArrayLength, and that length must be raised with it.
        /// </summary>
        public const int IdxI_CRMatrixUpdateMode = 0, IdxI_TimingsLevel = 1, IdxI_NumPassBeforeCRObjDeltaCheck = 2,
            IdxI_LPAlgorithmBaseCR = 3, IdxI_LPAlgorithmBoundUpdates = 4, IdxI_NLPReSolveUpdatePassFrequency = 5,
            IdxI_ConvexRlxReSolveUpdatePassFrequency = 6, IdxI_LogBoundUpdateMatrixEdits = 7, IdxI_LogRLTDropping = 8,
            IdxI_PerformInitialNLPSolution = 9, IdxI_SolveMinCaseBaseCR = 10, IdxI_IntegrateNLPSolver = 11,
            IdxI_UpdateNLPwithValues = 12, IdxI_UpdateNLPwithBounds = 13, IdxI_ReWriteXmpsAtSolution = 14,
            IdxI_PostCRInactiveRLTAnalysisRepeat = 15, IdxI_PerformInactiveRLTAnalysisAfterEachBndUpdate = 16,
            IdxI_RLTviolationTestStrict = 17, IdxI_CEviolationTestStrict = 18, IdxI_CRselectiveCEdeactivation = 19,
            IdxI_ApplyCRObjUpperBnd = 20, IdxI_CRPartialDeactivationStrategy = 21,
            IdxI_CRSuccRLTReDeactivationStrategy = 22, IdxI_MultiStartStrategy = 23,
            IdxI_MultiStart1stNLPLimit = 24, IdxI_MultiStartNon1stNLPLimit = 25, IdxI_MultiStartMaxSolverTime = 26,
            IdxI_MultiStartMaxSolverNoImprove = 27, IdxI_MultiStartRandSeed = 28, IdxI_MultiStartPointDistFunc = 29,
            IdxI_MultiStarVarToRandomize = 30, IdxI_MultiStartMaxLocalSave = 31, IdxI_MultiStartMaxTrialPoints = 32,
            IdxI_MultiStartMeritFilter = 33, IdxI_MultiStartDistFilter = 34, IdxI_MultiStartBasinOverlap = 35,
            IdxI_MultiStartK1 = 36, IdxI_MultiStartK2 = 37, IdxI_MultiStartWaitCycle = 38,
            IdxI_MultiStartCompareAlg = 39, IdxI_MultiStartLinearMerit = 40, IdxI_MultiStartShowPlot = 41,
            IntOptArrayLength = 42, NumIntMultiStartOptionEntries = 18;
        /// <summary>
        /// Double slots run from 0 to 15, and DbleOptArrayLength is 16. The multi-start block
        /// covers indices 9 (MultiStartDistFactor) to 15 (MultiStartYAxisMinValue): 15 - 9 + 1 = 7,
        /// which equals NumDblMultiStartOptionEntries. Adding a multi-start double means keeping
        /// this block contiguous and updating the count.
        /// </summary>
        public const int IdxD_InitialNLPObjBound = 0, IdxD_NLPResolveTolerance = 1, IdxD_MultiPassStopTolerance = 2,
            IdxD_RelativeDeltaCRObjValTol = 3, IdxD_LPBoundViolationTol = 4, IdxD_LPBoundUpdateObjRelaxFactor = 5,
            IdxD_OptimalityGapStopTolerance = 6, IdxD_RelativeDeltaSuccCRObjValTol = 7, IdxD_DefaultCRObjUpperBnd = 8,
            IdxD_MultiStartDistFactor = 9, IdxD_MultiStartBasinDecrease = 10, IdxD_MultiStartThresholdDecrease = 11,
            IdxD_MultiStartCompareTol = 12, IdxD_MultiStartMinPlotValue = 13, IdxD_MultiStartYAxisMinFixed = 14,
            IdxD_MultiStartYAxisMinValue = 15, DbleOptArrayLength = 16, NumDblMultiStartOptionEntries = 7;

        /// <summary>
        /// Neither constructor assigns these names, so they stay null until a caller sets them.
        /// </summary>
        public string LPModelFileStem, ModelXMPSname, WorkingDir, SystemDir;

        /// <summary>The candidate options; the four-array constructor leaves them at their defaults
        /// until SetActiveAndDefaultOptionsArrays.</summary>
        public GPoolAlgBoundUpdControl AlgBoundUpdateControls { get; } = new GPoolAlgBoundUpdControl();

        /// <summary>
        /// Builds the built-in default set. Arrays created with new are zero-filled, so every slot
        /// not assigned below defaults to 0. That covers CRMatrixUpdateMode, the two logging flags,
        /// SolveMinCaseBaseCR and the strict violation tests. It also covers both deactivation
        /// strategies, LPBoundUpdateObjRelaxFactor, and the plot and y-axis settings.
        /// </summary>
        public GPoolAlgorithmControl()
        {
            // Sized by the length constants, so every IdxI_/IdxD_ index below is in range.
            int[] i = new int[IntOptArrayLength];
            double[] d = new double[DbleOptArrayLength];
            i[IdxI_TimingsLevel] = 1;
            i[IdxI_NumPassBeforeCRObjDeltaCheck] = 5;
            // A value of 3 selects barrier for both LP solves, per the code list on
            // LPAlgorithmBaseCR.
            i[IdxI_LPAlgorithmBaseCR] = 3;
            i[IdxI_LPAlgorithmBoundUpdates] = 3;
            i[IdxI_NLPReSolveUpdatePassFrequency] = 1;
            i[IdxI_ConvexRlxReSolveUpdatePassFrequency] = 1;
            i[IdxI_PerformInitialNLPSolution] = 1;
            i[IdxI_IntegrateNLPSolver] = 1;
            i[IdxI_UpdateNLPwithValues] = 1;
            i[IdxI_UpdateNLPwithBounds] = 1;
            i[IdxI_ReWriteXmpsAtSolution] = 1;
            // Unlike the 0/1 flags around it, this slot holds a count (20) and is read as an int,
            // not through Flag.
            i[IdxI_PostCRInactiveRLTAnalysisRepeat] = 20;
            i[IdxI_CRselectiveCEdeactivation] = 1;
            i[IdxI_ApplyCRObjUpperBnd] = 1;
            // The value 2 reads back through MultiStartStrategy as MultiStartAtFirstLocalOnly.
            i[IdxI_MultiStartStrategy] = 2;
            i[IdxI_MultiStart1stNLPLimit] = 20;
            i[IdxI_MultiStartNon1stNLPLimit] = 20;
            i[IdxI_MultiStartMaxLocalSave] = 10;
            // A fixed nonzero seed. Callers that leave this slot alone get the same seed value on
            // every run.
            i[IdxI_MultiStartRandSeed] = 123456789;
            i[IdxI_MultiStartK1] = 400;
            i[IdxI_MultiStartK2] = 10;
            i[IdxI_MultiStartMaxTrialPoints] = 1000;
            i[IdxI_MultiStartDistFilter] = 2;
            i[IdxI_MultiStartMeritFilter] = 2;
            i[IdxI_MultiStartBasinOverlap] = 1;
            i[IdxI_MultiStartCompareAlg] = 2;
            i[IdxI_MultiStartMaxSolverNoImprove] = 20;
            i[IdxI_MultiStartWaitCycle] = 20;
            i[IdxI_MultiStartMaxSolverTime] = 1000;
            // A large negative value. GPoolAlgorithmState starts NLPObjectiveValue at -1.0e30, and
            // UpdateGap treats any value at or below -1.0e20 as having no NLP bound yet.
            d[IdxD_InitialNLPObjBound] = -1.0e30;
            d[IdxD_NLPResolveTolerance] = 1.0;
            d[IdxD_MultiPassStopTolerance] = 0.0001;
            d[IdxD_RelativeDeltaCRObjValTol] = 0.05;
            d[IdxD_LPBoundViolationTol] = 0.001;
            // OptimalityGapStopTolerance is 1.0. OptimalityGapRelPct from
            // GPoolAlgorithmState.UpdateGap is a percentage, e.g. CR 101 and NLP 100 give (101 -
            // 100) / 100 * 100 = 1.0.
            d[IdxD_OptimalityGapStopTolerance] = 1.0;
            d[IdxD_RelativeDeltaSuccCRObjValTol] = 0.1;
            // IdxD_DefaultCRObjUpperBnd is 1.0e7, far below the 1.0e30 that GPoolAlgorithmState
            // uses for a relaxation objective it has not yet set.
            d[IdxD_DefaultCRObjUpperBnd] = 1.0e7;
            d[IdxD_MultiStartDistFactor] = 1.0;
            d[IdxD_MultiStartBasinDecrease] = 0.2;
            d[IdxD_MultiStartThresholdDecrease] = 0.2;
            d[IdxD_MultiStartCompareTol] = 0.001;
            d[IdxD_MultiStartMinPlotValue] = -1.0e6;
            // The same integer array and the same double array are passed for both the active and
            // the default slots.
            SetArrays(i, i, d, d);
        }

        /// <summary>
        /// The caller's arrays go to SetArrays unchanged. This constructor checks neither their
        /// lengths nor their contents, so the indexed properties assume at least IntOptArrayLength
        /// and DbleOptArrayLength entries.
        /// </summary>
        public GPoolAlgorithmControl(int[] intOpt, int[] intDflt, double[] dblOpt, double[] dblDflt)
        {
            SetArrays(intOpt, intDflt, dblOpt, dblDflt);
        }

        /// <summary>The typed properties read the stored arrays directly, so a patched array shows at once.</summary>
        public void SetOptionsFromArrays()
        {
        }

        /// <summary>
        /// The cast does no range check. A stored integer outside 0..3 becomes an unnamed
        /// eCRMatrixUpdateMode value instead of raising an error.
        /// </summary>
        public eCRMatrixUpdateMode CRMatrixUpdateMode { get { return (eCRMatrixUpdateMode)iOpt[IdxI_CRMatrixUpdateMode]; } set { iOpt[IdxI_CRMatrixUpdateMode] = (int)value; } }
        public int TimingsLevel { get { return iOpt[IdxI_TimingsLevel]; } set { iOpt[IdxI_TimingsLevel] = value; } }
        public int NumPassBeforeCRObjDeltaCheck { get { return iOpt[IdxI_NumPassBeforeCRObjDeltaCheck]; } set { iOpt[IdxI_NumPassBeforeCRObjDeltaCheck] = value; } }
        /// <summary>1 primal, 2 dual, 3 barrier.</summary>
        public int LPAlgorithmBaseCR { get { return iOpt[IdxI_LPAlgorithmBaseCR]; } set { iOpt[IdxI_LPAlgorithmBaseCR] = value; } }
        /// <summary>
        /// Uses the same integer codes as LPAlgorithmBaseCR but has its own slot, so the relaxation
        /// solve and the bound-update solves can use different LP algorithms.
        /// </summary>
        public int LPAlgorithmBoundUpdates { get { return iOpt[IdxI_LPAlgorithmBoundUpdates]; } set { iOpt[IdxI_LPAlgorithmBoundUpdates] = value; } }
        public int NLPReSolveUpdatePassFrequency { get { return iOpt[IdxI_NLPReSolveUpdatePassFrequency]; } set { iOpt[IdxI_NLPReSolveUpdatePassFrequency] = value; } }
        public int ConvexRlxReSolveUpdatePassFrequency { get { return iOpt[IdxI_ConvexRlxReSolveUpdatePassFrequency]; } set { iOpt[IdxI_ConvexRlxReSolveUpdatePassFrequency] = value; } }
        /// <summary>
        /// Flag-backed booleans go through Flag, not through iOpt, for both get and set. Every such
        /// slot in the default set holds 0 or 1.
        /// </summary>
        public bool LogBoundUpdateMatrixEdits { get { return Flag(IdxI_LogBoundUpdateMatrixEdits); } set { Flag(IdxI_LogBoundUpdateMatrixEdits, value); } }
        public bool LogRLTDropping { get { return Flag(IdxI_LogRLTDropping); } set { Flag(IdxI_LogRLTDropping, value); } }
        public bool PerformInitialNLPSolution { get { return Flag(IdxI_PerformInitialNLPSolution); } set { Flag(IdxI_PerformInitialNLPSolution, value); } }
        public bool SolveMinCaseBaseCR { get { return Flag(IdxI_SolveMinCaseBaseCR); } set { Flag(IdxI_SolveMinCaseBaseCR, value); } }
        public bool IntegrateNLPSolver { get { return Flag(IdxI_IntegrateNLPSolver); } set { Flag(IdxI_IntegrateNLPSolver, value); } }
        public bool UpdateNLPwithValues { get { return Flag(IdxI_UpdateNLPwithValues); } set { Flag(IdxI_UpdateNLPwithValues, value); } }
        public bool UpdateNLPwithBounds { get { return Flag(IdxI_UpdateNLPwithBounds); } set { Flag(IdxI_UpdateNLPwithBounds, value); } }
        public bool ReWriteXmpsAtSolution { get { return Flag(IdxI_ReWriteXmpsAtSolution); } set { Flag(IdxI_ReWriteXmpsAtSolution, value); } }
        /// <summary>
        /// A plain integer. The default constructor sets it to 20, while slots 16 to 18 after it
        /// are flags left at 0.
        /// </summary>
        public int PostCRInactiveRLTAnalysisRepeat { get { return iOpt[IdxI_PostCRInactiveRLTAnalysisRepeat]; } set { iOpt[IdxI_PostCRInactiveRLTAnalysisRepeat] = value; } }
        public bool PerformInactiveRLTAnalysisAfterEachBndUpdate { get { return Flag(IdxI_PerformInactiveRLTAnalysisAfterEachBndUpdate); } set { Flag(IdxI_PerformInactiveRLTAnalysisAfterEachBndUpdate, value); } }
        public bool RLTviolationTestStrict { get { return Flag(IdxI_RLTviolationTestStrict); } set { Flag(IdxI_RLTviolationTestStrict, value); } }
        public bool CEviolationTestStrict { get { return Flag(IdxI_CEviolationTestStrict); } set { Flag(IdxI_CEviolationTestStrict, value); } }
        public bool CRselectiveCEdeactivation { get { return Flag(IdxI_CRselectiveCEdeactivation); } set { Flag(IdxI_CRselectiveCEdeactivation, value); } }
        public bool ApplyCRObjUpperBnd { get { return Flag(IdxI_ApplyCRObjUpperBnd); } set { Flag(IdxI_ApplyCRObjUpperBnd, value); } }
        public int CRPartialDeactivationStrategy { get { return iOpt[IdxI_CRPartialDeactivationStrategy]; } set { iOpt[IdxI_CRPartialDeactivationStrategy] = value; } }
        public int CRSuccRLTReDeactivationStrategy { get { return iOpt[IdxI_CRSuccRLTReDeactivationStrategy]; } set { iOpt[IdxI_CRSuccRLTReDeactivationStrategy] = value; } }
        /// <summary>
        /// Like CRMatrixUpdateMode, the cast accepts any stored integer. With the default of 2 the
        /// getter returns MultiStartAtFirstLocalOnly, and assigning GPoolMultiStartStandaloneOnly
        /// stores 0.
        /// </summary>
        public eMultiStartStrategy MultiStartStrategy { get { return (eMultiStartStrategy)iOpt[IdxI_MultiStartStrategy]; } set { iOpt[IdxI_MultiStartStrategy] = (int)value; } }
        /// <summary>
        /// The first NLP limit and the later NLP limit are separate slots (24 and 25), each
        /// defaulting to 20.
        /// </summary>
        public int MultiStart1stNLPLimit { get { return iOpt[IdxI_MultiStart1stNLPLimit]; } set { iOpt[IdxI_MultiStart1stNLPLimit] = value; } }
        public int MultiStartNon1stNLPLimit { get { return iOpt[IdxI_MultiStartNon1stNLPLimit]; } set { iOpt[IdxI_MultiStartNon1stNLPLimit] = value; } }
        public int MultiStartMaxSolverTime { get { return iOpt[IdxI_MultiStartMaxSolverTime]; } set { iOpt[IdxI_MultiStartMaxSolverTime] = value; } }
        public int MultiStartMaxSolverNoImprove { get { return iOpt[IdxI_MultiStartMaxSolverNoImprove]; } set { iOpt[IdxI_MultiStartMaxSolverNoImprove] = value; } }
        public int MultiStartRandSeed { get { return iOpt[IdxI_MultiStartRandSeed]; } set { iOpt[IdxI_MultiStartRandSeed] = value; } }
        public int MultiStartPointDistFunc { get { return iOpt[IdxI_MultiStartPointDistFunc]; } set { iOpt[IdxI_MultiStartPointDistFunc] = value; } }
        /// <summary>
        /// Index 30, inside the contiguous multi-start block; the default constructor leaves it at
        /// 0.
        /// </summary>
        public int MultiStarVarToRandomize { get { return iOpt[IdxI_MultiStarVarToRandomize]; } set { iOpt[IdxI_MultiStarVarToRandomize] = value; } }
        public int MultiStartMaxLocalSave { get { return iOpt[IdxI_MultiStartMaxLocalSave]; } set { iOpt[IdxI_MultiStartMaxLocalSave] = value; } }
        public int MultiStartMaxTrialPoints { get { return iOpt[IdxI_MultiStartMaxTrialPoints]; } set { iOpt[IdxI_MultiStartMaxTrialPoints] = value; } }
        public int MultiStartMeritFilter { get { return iOpt[IdxI_MultiStartMeritFilter]; } set { iOpt[IdxI_MultiStartMeritFilter] = value; } }
        public int MultiStartDistFilter { get { return iOpt[IdxI_MultiStartDistFilter]; } set { iOpt[IdxI_MultiStartDistFilter] = value; } }
        public int MultiStartBasinOverlap { get { return iOpt[IdxI_MultiStartBasinOverlap]; } set { iOpt[IdxI_MultiStartBasinOverlap] = value; } }
        /// <summary>
        /// K1 defaults to 400 and K2 to 10. Both are stored as plain integers with no relation
        /// enforced between them.
        /// </summary>
        public int MultiStartK1 { get { return iOpt[IdxI_MultiStartK1]; } set { iOpt[IdxI_MultiStartK1] = value; } }
        public int MultiStartK2 { get { return iOpt[IdxI_MultiStartK2]; } set { iOpt[IdxI_MultiStartK2] = value; } }
        public int MultiStartWaitCycle { get { return iOpt[IdxI_MultiStartWaitCycle]; } set { iOpt[IdxI_MultiStartWaitCycle] = value; } }
        public int MultiStartCompareAlg { get { return iOpt[IdxI_MultiStartCompareAlg]; } set { iOpt[IdxI_MultiStartCompareAlg] = value; } }
        public int MultiStartLinearMerit { get { return iOpt[IdxI_MultiStartLinearMerit]; } set { iOpt[IdxI_MultiStartLinearMerit] = value; } }
        public int MultiStartShowPlot { get { return iOpt[IdxI_MultiStartShowPlot]; } set { iOpt[IdxI_MultiStartShowPlot] = value; } }
        /// <summary>
        /// Defaults to -1.0e30 in the parameterless constructor. The four-array constructor takes
        /// whatever the caller's double array holds at index 0.
        /// </summary>
        public double InitialNLPObjBound { get { return dOpt[IdxD_InitialNLPObjBound]; } set { dOpt[IdxD_InitialNLPObjBound] = value; } }
        public double NLPResolveTolerance { get { return dOpt[IdxD_NLPResolveTolerance]; } set { dOpt[IdxD_NLPResolveTolerance] = value; } }
        public double MultiPassStopTolerance { get { return dOpt[IdxD_MultiPassStopTolerance]; } set { dOpt[IdxD_MultiPassStopTolerance] = value; } }
        public double RelativeDeltaCRObjValTol { get { return dOpt[IdxD_RelativeDeltaCRObjValTol]; } set { dOpt[IdxD_RelativeDeltaCRObjValTol] = value; } }
        public double LPBoundViolationTol { get { return dOpt[IdxD_LPBoundViolationTol]; } set { dOpt[IdxD_LPBoundViolationTol] = value; } }
        /// <summary>
        /// The default constructor never assigns this slot, so it reads 0.0 unless a caller's array
        /// or a setter supplies a value.
        /// </summary>
        public double LPBoundUpdateObjRelaxFactor { get { return dOpt[IdxD_LPBoundUpdateObjRelaxFactor]; } set { dOpt[IdxD_LPBoundUpdateObjRelaxFactor] = value; } }
        public double OptimalityGapStopTolerance { get { return dOpt[IdxD_OptimalityGapStopTolerance]; } set { dOpt[IdxD_OptimalityGapStopTolerance] = value; } }
        public double RelativeDeltaSuccCRObjValTol { get { return dOpt[IdxD_RelativeDeltaSuccCRObjValTol]; } set { dOpt[IdxD_RelativeDeltaSuccCRObjValTol] = value; } }
        public double DefaultCRObjUpperBnd { get { return dOpt[IdxD_DefaultCRObjUpperBnd]; } set { dOpt[IdxD_DefaultCRObjUpperBnd] = value; } }
        public double MultiStartDistFactor { get { return dOpt[IdxD_MultiStartDistFactor]; } set { dOpt[IdxD_MultiStartDistFactor] = value; } }
        public double MultiStartBasinDecrease { get { return dOpt[IdxD_MultiStartBasinDecrease]; } set { dOpt[IdxD_MultiStartBasinDecrease] = value; } }
        public double MultiStartThresholdDecrease { get { return dOpt[IdxD_MultiStartThresholdDecrease]; } set { dOpt[IdxD_MultiStartThresholdDecrease] = value; } }
        public double MultiStartCompareTol { get { return dOpt[IdxD_MultiStartCompareTol]; } set { dOpt[IdxD_MultiStartCompareTol] = value; } }
        /// <summary>
        /// Defaults to -1.0e6, while the two y-axis slots after it stay at 0.0.
        /// </summary>
        public double MultiStartMinPlotValue { get { return dOpt[IdxD_MultiStartMinPlotValue]; } set { dOpt[IdxD_MultiStartMinPlotValue] = value; } }
        /// <summary>
        /// Stored as a double at index 14 even though it sits among the plot switches. Callers read
        /// it as a number, not through Flag.
        /// </summary>
        public double MultiStartYAxisMinFixed { get { return dOpt[IdxD_MultiStartYAxisMinFixed]; } set { dOpt[IdxD_MultiStartYAxisMinFixed] = value; } }
        public double MultiStartYAxisMinValue { get { return dOpt[IdxD_MultiStartYAxisMinValue]; } set { dOpt[IdxD_MultiStartYAxisMinValue] = value; } }
    }
}
