/*
 * Shows the optimizer's generation, algorithm, bound-update and advanced strategy settings in a
 * four-tab dialog and edits three option objects in place: the generation controls, the algorithm
 * controls, and the bound-update controls taken from the algorithm controls. The constructor fills
 * the drop-down lists, then RefreshFieldContent copies every stored setting into its widget. After
 * that, each widget's change or Leave handler writes straight back into the option objects, so the
 * objects change at once and not only when the form closes. Cancel restores the initial parameters
 * of all three objects, Reset loads defaults, and the buttons that open sub-forms refresh the
 * widgets once those close. Two static helpers move every setting between the three objects and
 * flat int and double arrays, laid out one class block after another.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace PimsGOManagedLibrary
{
	/// <summary>
	///  class GOOptionsForm : implements all configurable optional of the PimsGOManaged library in
	///                        a tabbed dialog.
	/// </summary>
	public class GOOptionsForm : Form
	{
		private TabControl GenConfigTab;
		private TabPage GOConfigGenOptTab;
		private TabPage GOConfigAlgTab;
		private GroupBox groupBox1;
		private CheckBox TrilinearityReduction_checkBox;
		private CheckBox MRLTDecomp_checkBox;
		private CheckBox QualityBndAnalysis_checkBox;
		private CheckBox SplitRangeRows_checkBox;
		private CheckBox SingletonRowElim_checkBox;
		private CheckBox FixedVarElim_checkBox;
		private CheckBox OneBilinRepl_checkBox;
		private CheckBox GenLinEqElim_checkBox;
		private CheckBox RBALSub_checkBox;
		private CheckBox NoTransforms_checkBox;
		private CheckBox AllowRLTObj_checkBox;
		private CheckBox GenWVarBnds_checkBox;
		private TextBox CRDeltaObjStopTol_textBox;
		private Label label2;
		private TextBox OptGapStopTol_textbox;
		private TextBox DeltaNormStopToltextbox;
		private TextBox NLPResolveToltextbox;
		private Label label11;
		private Label label4;
		private Label label3;
        private Label label12;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Generation option object edited in place. It is null until the constructor assigns it
		/// after InitializeComponent, so no handler that reads it may run during
		/// InitializeComponent.
		/// </summary>
		private PimsGOalgorithm.GPoolGenerationControl pGenControl;
		private Button GenClosebutton;
		private Button AlgClosebutton;
		private Button MSOptionForm_button;
		private TabPage GOAdvBndUpdTab;
		private TabPage GOAdvStrategyTab;
		private Label label5;
		private ComboBox DynLPUpdMode_comboBox;
		private GroupBox groupBox4;
		private GroupBox groupBox5;
		private ComboBox CRLPAlg_comboBox;
		private ComboBox BndUpdLPAlg_comboBox;
		private Label label8;
		private Label label9;
		private NumericUpDown NumPasses_numericUpDown;
		private ComboBox SummaryLev_comboBox;
		private Label label7;
		private GroupBox groupBox2;
		private Label label10;
		private ComboBox MSStrategy_comboBox;
		private ComboBox LRLTStrategy_comboBox;
		private ComboBox MRLTStrategy_comboBox;
		private ComboBox NRLTStrategy_comboBox;
		private GroupBox RLTgroupBox;
		private Label label1;
		private Label label13;
		private Label label14;
		private GroupBox ScreenUpdateGroupBox;
		private CheckBox WvarScreen_checkBox;
		private CheckBox Sxxxi_checkBox;
		private CheckBox SELLi_checkBox;
		private CheckBox PURCi_checkBox;
		private CheckBox AllCandidates_checkBox;
		private CheckBox OrigMode_checkbox;
		private GroupBox groupBox3;
		private ComboBox CandSelecOrderPrio_comboBox;
		private Label label15;
		private GroupBox groupBox6;
		private ComboBox RLTCEDropStrategy_comboBox;
		private Label label16;
		private CheckBox RefreshBURLTSet_checkBox;
		private CheckBox ActiveRLTCandListRefresh_checkBox;
		private CheckBox PadListToMax_checkbox;
		private CheckBox CombineSelCrit_checkbox;
		private CheckBox DropLRLT_checkbox;
		private CheckBox DropNRLT_checkbox;
		private TextBox BoundGradientThresh_textBox;
		private Label label17;
		private TextBox BoundRangeThresh_textbox;
		private Label label18;
		private TextBox MaxCandidates_textbox;
		private TextBox ObjContrThresh_textbox;
		private TextBox LargestBndRedThresh_textbox;
		private Label label19;
		private Label label20;
		private Label label21;
		private Button GenCancel_button;
		private Button GenReset_button;
		private Button BndUpdCancel_button;
		private Button BndUpdReset_button;
		private Button BndUpdOK_button;
		private Button AdvStratCancel_button;
		private Button AdvStratReset_button;
		private Button AdvStratOK_button;
		private CheckBox CRSuccDeactRLT_checkBox;
		private Label label22;
		private TextBox RelDeltaSuccCRObjTol_textBox;
		private CheckBox UseRLTDeactivation_checkBox;
		private TextBox DfltCRObjUpBnd_textBox;
		private CheckBox ApplyCRObjUppBnd_checkBox;
		private CheckBox SelectiveCEdeact_checkBox;
		private TextBox RLTReactivationSucc_textBox;
		private GroupBox CR_RLTDeactStrategy_groupbox;
		private RadioButton KeepActiveRLT_radioButton;
		private RadioButton FullDeact_radioButton;
		private Label label23;
		private CheckBox StrictViolCE_checkBox;
		private CheckBox StrictRLTViol_checkBox;
		private Label label24;
		/// <summary>
		/// Algorithm option object edited in place by most handlers. The constructor parameter of
		/// the same name hides this field, which is why the constructor assigns it through this.
		/// </summary>
		private PimsGOalgorithm.GPoolAlgorithmControl gpAlgControls;
		private TextBox BndUpdObjRlxFactor_textBox;
		private Label label6;
		private Button AlgCancel_button;
		private Button AlgReset_button;
		private GroupBox CandSelectThresh_groupBox;
		private Button NLPStrategy_button, BoundUpdateCandConfig_button, AlgorithmStrategy_button;
		/// <summary>
		/// Bound-update options read once in the constructor from
		/// gpAlgControls.AlgBoundUpdateControls. The candidate-selection widgets and the Reset and
		/// Cancel buttons work through this cached reference.
		/// </summary>
		private PimsGOalgorithm.GPoolAlgBoundUpdControl algBndUpdControls;

        /// <summary>
        /// Positions 0 to 17 of each integer multistart setting within msIOptArray.
        /// ShowGenericMultiStartForm fills slots by these constants in one branch and copies
        /// defaults as a contiguous block in the same call, so the constant order has to match the
        /// block order.
        /// </summary>
        const int i_ms_MaxSolve1stCall = 0;
        const int i_ms_MaxSolveNon1stCall = 1;
        const int i_ms_MaxSolverTime = 2;
        const int i_ms_MaxSolverCallNoImp = 3;
        const int i_ms_RandSeed = 4;
        const int i_ms_PtDistrFunc = 5;
        const int i_ms_VarsToRandomize = 6;
        const int i_ms_MaxLocalPtSaved = 7;
        const int i_ms_MaxTrialPt = 8;
        const int i_ms_MeritFilter = 9;
        const int i_ms_DistanceFilter = 10;
        const int i_ms_BasinOverlap = 11;
        const int i_ms_K1 = 12;
        const int i_ms_K2 = 13;
        const int i_ms_WaitCycle = 14;
        const int i_ms_CompareAlg = 15;
        const int i_ms_LinearMerit = 16;
        const int i_ms_ShowPlot = 17;
        /// <summary>
        /// Positions 0 to 6 of the double multistart settings. They restart at zero because they
        /// index msDOptArray, a separate array from the one the integer constants index.
        /// </summary>
        const int i_ms_DistanceFactor = 0;
        const int i_ms_BasinDecrease = 1;
        const int i_ms_ThreshDecrease = 2;
        const int i_ms_CompareTol = 3;
        const int i_ms_MinPlotValue = 4;
        const int i_ms_YAxisMinFixed = 5;
        const int i_ms_YAxisMinValue = 6;

        /// <summary>
        /// Working copies of the multistart settings and their defaults, handed to
        /// MultiStartOptionsForm by reference. They are allocated on first use and kept for the
        /// life of this form, so opening the dialog a second time reuses them.
        /// </summary>
        int[] msIOptArray;
        double[] msDOptArray;
        int[] msDefaultIOptArray;
        double[] msDefaultDOptArray;

		/// <summary>
		/// Copies CurrentCulture into CurrentUICulture for the whole calling thread before
		/// InitializeComponent, because ComponentResourceManager.ApplyResources reads the UI
		/// culture when it loads texts and layout. The constructor then stores the option objects,
		/// fills each drop-down list and sets the pass counter range. Only after that does it call
		/// RefreshFieldContent, since setting SelectedIndex on an empty list, or setting Value
		/// outside the range, throws ArgumentOutOfRangeException.
		/// </summary>
		public GOOptionsForm(PimsGOalgorithm.GPoolGenerationControl pGPoolGenControl, 
                             PimsGOalgorithm.GPoolAlgorithmControl gpAlgControls)
		{
            // use the current culture for the user interface
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Assigned after InitializeComponent. The designer sets every default Checked value
            // before it attaches the CheckedChanged handlers, so no handler runs while these
            // references are still null; keep that order when editing the designer code.
            this.pGenControl = pGPoolGenControl;
            this.gpAlgControls = gpAlgControls;
            // All three references must be set before RefreshFieldContent, because its widget
            // writes fire handlers that dereference them.
            this.algBndUpdControls = this.gpAlgControls.AlgBoundUpdateControls;

			// initialize/instantiate selection lists ...
			// ... Solve all bound update NLPs after each pass
			this.DynLPUpdMode_comboBox.Items.Add(Strings.Incremental);
			// Item order is value order. DynLPUpdMode_comboBox_SelectedIndexChanged casts the
			// index straight to eCRMatrixUpdateMode and RefreshFieldContent casts back, so
			// Incremental stays at 0, IncrBounds at 1, Batch at 2 and DoNotUpdate at 3.
			this.DynLPUpdMode_comboBox.Items.Add(Strings.IncrBounds);
			this.DynLPUpdMode_comboBox.Items.Add(Strings.Batch);
			this.DynLPUpdMode_comboBox.Items.Add(Strings.DoNotUpdate);
			// ... specify the algorithm (primal, dual, barrier) for bound updates
			this.BndUpdLPAlg_comboBox.Items.Add(Strings.Primal);
			// Indexes 0 to 2 stand for algorithm codes 1 to 3. The handler adds one and
			// RefreshFieldContent subtracts one, so Dual at index 1 is stored as 2.
			this.BndUpdLPAlg_comboBox.Items.Add(Strings.Dual);
			this.BndUpdLPAlg_comboBox.Items.Add(Strings.Barrier);
			// ... specify the algorithm (primal, dual,  barrier) for the base CR
			this.CRLPAlg_comboBox.Items.Add(Strings.Primal);
			// Same offset-by-one mapping as the bound-update list, stored in LPAlgorithmBaseCR.
			this.CRLPAlg_comboBox.Items.Add(Strings.Dual);
			this.CRLPAlg_comboBox.Items.Add(Strings.Barrier);
			// ... specify the level of iteration log output
			this.SummaryLev_comboBox.Items.Add(Strings.None);
			// The index is stored as SummaryLevel itself. Index 4, Debug, is the only level that
			// switches on both logging flags, both in RefreshFieldContent and in
			// SummaryLev_comboBox_SelectedIndexChanged.
			this.SummaryLev_comboBox.Items.Add(Strings.Low);
			this.SummaryLev_comboBox.Items.Add(Strings.Medium);
			this.SummaryLev_comboBox.Items.Add(Strings.High);
			this.SummaryLev_comboBox.Items.Add(Strings.Debug);
			// ... specify the type of multistart if enabled
			this.MSStrategy_comboBox.Items.Add(Strings.Only);
			// The index is cast directly to eMultiStartStrategy in both directions, so this order
			// has to be the enum's order.
			this.MSStrategy_comboBox.Items.Add(Strings.None);
			this.MSStrategy_comboBox.Items.Add(Strings.FirstNLPOnly);
			this.MSStrategy_comboBox.Items.Add(Strings.AllNLP);
			// ... specify RLT generation from original row terms strategy
			this.NRLTStrategy_comboBox.Items.Add(Strings.No);
			// No is index 0 and Yes is index 1, stored unchanged in GenRLTOriginalRows.
			this.NRLTStrategy_comboBox.Items.Add(Strings.Yes);
			// ... specify RLT generation from collateral linear terms strategy
			this.LRLTStrategy_comboBox.Items.Add(Strings.None);
			// The index is stored unchanged in GenRLTCollateralLinear.
			this.LRLTStrategy_comboBox.Items.Add(Strings.CollateralizebyFlowandQuality);
			this.LRLTStrategy_comboBox.Items.Add(Strings.CollateralizebyFlowOnly);
			// ... specify RLT generation from multilinear terms strategy
			this.MRLTStrategy_comboBox.Items.Add(Strings.None);
			// Unlike most lists, this index goes through a switch: 0 is NoBTRowsMBilinRepl, 1 is
			// FlowAnalysisQualitySetsOnly and 2 is FullQualityPartitions. RefreshFieldContent and
			// MRLTStrategy_comboBox_SelectedIndexChanged must both follow this mapping.
			this.MRLTStrategy_comboBox.Items.Add(Strings.CollateralizebyFlowOnly);
			this.MRLTStrategy_comboBox.Items.Add(Strings.CollateralizebyFlowandQuality);
			// candidate selection ordering/selecion criterion priorities
			this.CandSelecOrderPrio_comboBox.Items.Add(Strings.ActiveRLTVariables);                  // 1st prio
			// The index maps to an UpdateSelectionFilterType through switches in
			// RefreshFieldContent and CandSelecOrderPrio_comboBox_SelectedIndexChanged, not
			// through a cast, so inserting or moving an item means updating both switches.
			this.CandSelecOrderPrio_comboBox.Items.Add(Strings.ActiveRLTCEVariables);                // 2nd prio
			this.CandSelecOrderPrio_comboBox.Items.Add(Strings.BoundGradient);                       // 3rd prio
			this.CandSelecOrderPrio_comboBox.Items.Add(Strings.ObjectiveContribution);               // 4th prio
			this.CandSelecOrderPrio_comboBox.Items.Add(Strings.LargestBoundReduction);               // 5th prio
			this.CandSelecOrderPrio_comboBox.Items.Add(Strings.QSPGVarsOnly);                        // 6th prio
			// RLT/CE constraint selection or drop strategy after refresh/purge step selects among
			// three different ways how to drop active RLT and/or CE constraints
			this.RLTCEDropStrategy_comboBox.Items.Add(Strings.AlwaysIncludeAll);                     // 1. option selection
			// The index is stored unchanged in RLTDroppingCEstrategy, so only 0 to 2 are
			// meaningful here.
			this.RLTCEDropStrategy_comboBox.Items.Add(Strings.CurrentCRSubset);                      // 2. option selection
			this.RLTCEDropStrategy_comboBox.Items.Add(Strings.ActiveinCurrentCR);                    // 3. option selection

            // set parameter ranges
            NumPasses_numericUpDown.Minimum = 0;
            // Set before RefreshFieldContent so that a stored pass count of, say, 250 is accepted.
            // A stored count above 1000 or below 0 makes the Value assignment there throw.
            NumPasses_numericUpDown.Maximum = 1000;

			// 
			// now update/ set all items/fields using current configuration
			//
			RefreshFieldContent();
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing)
        {
            // Only an explicit Dispose releases the designer container. A finalizer call arrives
            // with disposing false and leaves the managed members alone.
            if( disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// RefreshFieldContent() : updates and refreshes the displayed information.
		/// </summary>
		protected void RefreshFieldContent()
		{
            // Each assignment below that changes a widget's state raises that widget's change
            // handler, which writes the value back into the option objects. For most settings this
            // stores the same value again; the exceptions are noted where they occur.
            DynLPUpdMode_comboBox.SelectedIndex = (int) gpAlgControls.CRMatrixUpdateMode;
            // LPAlgorithmBoundUpdates values 1 to 3 select indexes 0 to 2. A value of 0 gives -1,
            // which clears the selection, and a value of 4 or more throws
            // ArgumentOutOfRangeException.
            BndUpdLPAlg_comboBox.SelectedIndex = gpAlgControls.LPAlgorithmBoundUpdates - 1;
            CRLPAlg_comboBox.SelectedIndex = gpAlgControls.LPAlgorithmBaseCR - 1;
            MSStrategy_comboBox.SelectedIndex = (int) gpAlgControls.MultiStartStrategy;
            // Only SummaryLevel 4, the Debug entry, turns on the two logging flags; every other
            // level turns them off. As a result, opening the form rewrites both flags even if the
            // user edits nothing.
            if(pGenControl.SummaryLevel == 4) // debug
            {
                gpAlgControls.LogBoundUpdateMatrixEdits = true;
                gpAlgControls.LogRLTDropping = true;
            }
            else
            {
                gpAlgControls.LogBoundUpdateMatrixEdits = false;
                gpAlgControls.LogRLTDropping = false;
            }
            // SummaryLevel must be an index from 0 to 4 into the five summary items. Any handler
            // this fires repeats the logging decision made just above.
            SummaryLev_comboBox.SelectedIndex = pGenControl.SummaryLevel;
            OptGapStopTol_textbox.Text = gpAlgControls.OptimalityGapStopTolerance.ToString();
            DeltaNormStopToltextbox.Text = gpAlgControls.MultiPassStopTolerance.ToString();
            CRDeltaObjStopTol_textBox.Text = gpAlgControls.RelativeDeltaCRObjValTol.ToString();
            NLPResolveToltextbox.Text = gpAlgControls.NLPResolveTolerance.ToString();
            // Converting an int to decimal loses nothing, but a Value outside the Minimum and
            // Maximum set in the constructor throws.
            NumPasses_numericUpDown.Value = (decimal) algBndUpdControls.NumberBoundUpdatePasses;
            MSStrategy_comboBox.SelectedIndex = (int) gpAlgControls.MultiStartStrategy;
            CRLPAlg_comboBox.SelectedIndex = gpAlgControls.LPAlgorithmBaseCR - 1;
            BndUpdLPAlg_comboBox.SelectedIndex = gpAlgControls.LPAlgorithmBoundUpdates - 1;
			LargestBndRedThresh_textbox.Text = algBndUpdControls.LargestBndReductionCriterionThreshold.ToString();
			ObjContrThresh_textbox.Text = algBndUpdControls.ObjContributionCriterionThreshold.ToString();
			BoundRangeThresh_textbox.Text = algBndUpdControls.MinBoundRangeCriterionThreshold.ToString();
			BoundGradientThresh_textBox.Text = algBndUpdControls.BoundGradientCriterionThreshold.ToString();
			// Shown as an integer percentage. MaxCandidates_textbox_Leave accepts only 0 to 100
			// when reading it back.
			MaxCandidates_textbox.Text = algBndUpdControls.MaxCandidateVarListSizePct.ToString();
			// Filter type to index: ActiveRLTs 0, ActiveRLTCEs 1, BndGradient 2, ObjContrib 3,
			// LargestBndRed 4, OnlyQSPGVars 5, as the items are listed. This must mirror
			// CandSelecOrderPrio_comboBox_SelectedIndexChanged. A type not listed here selects
			// none.
			switch(algBndUpdControls.FilterCriterionPriority)
			{
				case PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.LargestBndRed: 
	                CandSelecOrderPrio_comboBox.SelectedIndex = 4;
					break;
				case PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.BndGradient:  
                    CandSelecOrderPrio_comboBox.SelectedIndex = 2;
					break;
				case PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ObjContrib:
                    CandSelecOrderPrio_comboBox.SelectedIndex = 3;
					break;
				case PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTCEs:
                    CandSelecOrderPrio_comboBox.SelectedIndex = 1;
					break;
				case PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTs:
                    CandSelecOrderPrio_comboBox.SelectedIndex = 0;
					break;
				case PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.OnlyQSPGVars:
                    CandSelecOrderPrio_comboBox.SelectedIndex = 5;
					break;
				default:
					// -1 clears the selection. The handler this fires takes its default branch and
					// leaves FilterCriterionPriority as it was.
					CandSelecOrderPrio_comboBox.SelectedIndex = -1;
					break;
			}
			CombineSelCrit_checkbox.Checked = algBndUpdControls.CombineUpdateSelectionCriteria;
			PadListToMax_checkbox.Checked = algBndUpdControls.PadActiveSelectionListToMax;
			DropNRLT_checkbox.Checked =  algBndUpdControls.DropInactiveNRLT;
			DropLRLT_checkbox.Checked = algBndUpdControls.DropInactiveLRLT;
			ActiveRLTCandListRefresh_checkBox.Checked = algBndUpdControls.RefreshActiveRLTVarCandListEachPass;
			RefreshBURLTSet_checkBox.Checked = algBndUpdControls.RefreshActiveRLTConstraintSetBndUpd;
			AllCandidates_checkBox.Checked = algBndUpdControls.UpdatePassScreenAll;
			SELLi_checkBox.Checked = algBndUpdControls.UpdatePassScreenSELL;
			PURCi_checkBox.Checked = algBndUpdControls.UpdatePassScreenPURC;
			Sxxxi_checkBox.Checked = algBndUpdControls.UpdatePassScreenSxxx;
			WvarScreen_checkBox.Checked = algBndUpdControls.UpdatePassScreenWvar;
			// Original mode greys out the priority list, the threshold group and three checkboxes,
			// the same enabling that OrigMode_checkbox_CheckedChanged applies, so both copies have
			// to change together. The designer starts this box checked, so when the stored flag is
			// true no CheckedChanged fires and this branch alone sets the enabling.
			if (algBndUpdControls.OriginalModeCandidateList)
			{
				OrigMode_checkbox.Checked = true;
				CandSelecOrderPrio_comboBox.Enabled = false;
				CandSelectThresh_groupBox.Enabled = false;
				PadListToMax_checkbox.Enabled = false;
				CombineSelCrit_checkbox.Enabled = false;
				ActiveRLTCandListRefresh_checkBox.Enabled = false;
			} else {
				OrigMode_checkbox.Checked = false;
				CandSelecOrderPrio_comboBox.Enabled = true;
				CandSelectThresh_groupBox.Enabled = true;
				PadListToMax_checkbox.Enabled = true;
				CombineSelCrit_checkbox.Enabled = true;
				ActiveRLTCandListRefresh_checkBox.Enabled = true;
			}
			// A stored strategy outside 0 to 2 throws here, and -1 clears the selection.
			RLTCEDropStrategy_comboBox.SelectedIndex = algBndUpdControls.RLTDroppingCEstrategy;
			NRLTStrategy_comboBox.SelectedIndex = pGenControl.GenRLTOriginalRows;
			LRLTStrategy_comboBox.SelectedIndex = pGenControl.GenRLTCollateralLinear;
			// An unrecognised strategy shows index 0. If that changes the selection, the handler
			// stores NoBTRowsMBilinRepl in place of the unrecognised value.
			switch (pGenControl.MultiBilinearTermRowStrategy)
			{
				case PimsGOalgorithm.GPoolGenerationControl.eMRLTStrategy.NoBTRowsMBilinRepl : 
					MRLTStrategy_comboBox.SelectedIndex = 0;
					break;
				case PimsGOalgorithm.GPoolGenerationControl.eMRLTStrategy.FlowAnalysisQualitySetsOnly : 
					// The first time index 1 or 2 is shown, the selection changes from -1 and
					// fires the handler, which also sets MRLTFullQSetMultiply false.
					MRLTStrategy_comboBox.SelectedIndex = 1;
					break;
				case PimsGOalgorithm.GPoolGenerationControl.eMRLTStrategy.FullQualityPartitions :
					MRLTStrategy_comboBox.SelectedIndex = 2;
					break;
				default:
					MRLTStrategy_comboBox.SelectedIndex = 0;
					break;
			}
			// Set before the nine transform boxes. When TransformOriginal is false, the
			// NoTransforms handler already clears them and the branch below repeats that; when it
			// is true, unchecking NoTransforms makes its handler store TransformOriginal true
			// again.
			NoTransforms_checkBox.Checked = !pGenControl.TransformOriginal;
			if(pGenControl.TransformOriginal == false)
			{
				RBALSub_checkBox.Checked = false;
				GenLinEqElim_checkBox.Checked = false;
				OneBilinRepl_checkBox.Checked = false;
				FixedVarElim_checkBox.Checked = false;
				SingletonRowElim_checkBox.Checked = false;
				SplitRangeRows_checkBox.Checked = false;
				MRLTDecomp_checkBox.Checked = false;
				TrilinearityReduction_checkBox.Checked = false;
				QualityBndAnalysis_checkBox.Checked = false;
			} else {
				// Checking any of these boxes runs its handler, which unchecks NoTransforms. That
				// box is already unchecked at this point, so no further event follows and
				// TransformOriginal stays true.
				RBALSub_checkBox.Checked = pGenControl.PerformRBALSubstitutions;
				GenLinEqElim_checkBox.Checked = pGenControl.PerformGenLinSubstitutions;
				OneBilinRepl_checkBox.Checked = pGenControl.PerformNLReplacements;
				FixedVarElim_checkBox.Checked = pGenControl.PerformFixedVariableEliminations;
				SingletonRowElim_checkBox.Checked = pGenControl.PerformSingletonRowEliminations;
				SplitRangeRows_checkBox.Checked = pGenControl.PerformRangeRowSplitting;
				MRLTDecomp_checkBox.Checked = pGenControl.PerformMultiBlTermRowsReduction;
				TrilinearityReduction_checkBox.Checked = pGenControl.PerformTrilinearReductionToBilinear;
				QualityBndAnalysis_checkBox.Checked = pGenControl.PerformPinchedQualityBndAnalysis;
			}
			AllowRLTObj_checkBox.Checked = pGenControl.AllowObjectiveInRLTGen;
			// Any positive IncludeWVarBounds shows as checked, and the designer starts the box
			// checked. A stored 2 therefore raises no event and survives until the box's state
			// actually changes, after which the handler writes only 1 or 0.
			GenWVarBnds_checkBox.Checked = pGenControl.IncludeWVarBounds > 0;
			// Unchecking the designer-checked box clears the refresh box in its handler; the
			// stored refresh setting is shown again after it.
			bool refreshBndUpd = RefreshBURLTSet_checkBox.Checked;
			UseRLTDeactivation_checkBox.Checked = gpAlgControls.PerformInactiveRLTAnalysisAfterEachBndUpdate;
			// Restoring the box also fires its own handler, so
			// RefreshActiveRLTConstraintSetBndUpd, which the earlier handler chain may have set
			// false, is written back to the stored setting as well.
			RefreshBURLTSet_checkBox.Checked = refreshBndUpd;
			// Shown as an integer count. RLTReactivationSucc_textBox_Leave accepts only values of
			// 0 or more when reading it back.
			RLTReactivationSucc_textBox.Text = gpAlgControls.PostCRInactiveRLTAnalysisRepeat.ToString();
			RelDeltaSuccCRObjTol_textBox.Text = gpAlgControls.RelativeDeltaSuccCRObjValTol.ToString();
			StrictRLTViol_checkBox.Checked = gpAlgControls.RLTviolationTestStrict;
			StrictViolCE_checkBox.Checked = gpAlgControls.CEviolationTestStrict;
			SelectiveCEdeact_checkBox.Checked = gpAlgControls.CRselectiveCEdeactivation;
			ApplyCRObjUppBnd_checkBox.Checked = gpAlgControls.ApplyCRObjUpperBnd;
			// The Leave handler uses the same format when it restores the text.
			DfltCRObjUpBnd_textBox.Text = gpAlgControls.DefaultCRObjUpperBnd.ToString();
			// 0 selects full deactivation and any other value selects the keep-active button. The
			// designer starts with the full button checked, so a stored 2 switches buttons, and
			// the keep-active handler then stores 1 in its place.
			if(gpAlgControls.CRPartialDeactivationStrategy == 0)
			{
				FullDeact_radioButton.Checked = true;
			} else {
				KeepActiveRLT_radioButton.Checked = true;
			}
			// Any nonzero strategy shows as checked. The designer starts the box unchecked, so a
			// stored 2 changes the box's state and its handler rewrites the value as 1.
			CRSuccDeactRLT_checkBox.Checked = gpAlgControls.CRSuccRLTReDeactivationStrategy != 0;
            BndUpdObjRlxFactor_textBox.Text = gpAlgControls.LPBoundUpdateObjRelaxFactor.ToString();
		}
		/// <summary>
		/// converts and copys parameters from the arrays for the 3 main option classes to arrays
		/// that are passed as arguments to this routine. It is assumed that 
		/// (1) all integer and double arrays are at least of the same length that is the sum of the 
		///     3 main option classes
		/// (2) one integer and one double for each of the option settings of the 3 option classes
		///     follow in a row. All integer parameter are thus located first, followed by all double
		///     parameters
		/// </summary>
		/// <param name="fullIntOptArray"></param>
		/// <param name="fullDblOptArray"></param>
		/// <param name="genControls"></param>
		/// <param name="algControls"></param>
		public static 
		void MainArraysToOptionClasses(int[] fullIntOptArray, double[] fullDblOptArray, 
                                       int[] fullIntDefltArray, double[] fullDblDefltArray, 
                                       ref PimsGOalgorithm.GPoolGenerationControl genControls, 
                                       ref PimsGOalgorithm.GPoolAlgorithmControl algControls)
			{ 
			 // Scratch arrays sized to each class's declared block lengths: one active and one
			 // default array per value type per class, twelve in all.
			 int[] intOptionArray1 = new int[PimsGOalgorithm.GPoolGenerationControl.IntOptArrayLength];
			 int[] intDefaultArray1 = new int[PimsGOalgorithm.GPoolGenerationControl.IntOptArrayLength];
			 double[] dblOptionArray1 = new double[PimsGOalgorithm.GPoolGenerationControl.DbleOptArrayLength];
			 double[] dblDefaultArray1 = new double[PimsGOalgorithm.GPoolGenerationControl.DbleOptArrayLength];
			 int[] intOptionArray2 = new int[PimsGOalgorithm.GPoolAlgorithmControl.IntOptArrayLength];
			 int[] intDefaultArray2 = new int[PimsGOalgorithm.GPoolAlgorithmControl.IntOptArrayLength];
			 double[] dblOptionArray2 = new double[PimsGOalgorithm.GPoolAlgorithmControl.DbleOptArrayLength];
			 double[] dblDefaultArray2 = new double[PimsGOalgorithm.GPoolAlgorithmControl.DbleOptArrayLength];
			 int[] intOptionArray3 = new int[PimsGOalgorithm.GPoolAlgBoundUpdControl.IntOptArrayLength];
			 int[] intDefaultArray3 = new int[PimsGOalgorithm.GPoolAlgBoundUpdControl.IntOptArrayLength];
			 double[] dblOptionArray3 = new double[PimsGOalgorithm.GPoolAlgBoundUpdControl.DbleOptArrayLength];
			 double[] dblDefaultArray3 = new double[PimsGOalgorithm.GPoolAlgBoundUpdControl.DbleOptArrayLength];
			 
			 // The int and double cursors advance separately because each class has its own int
			 // and double block lengths. For example, with int lengths 10, 40 and 20, the int
			 // blocks start at 0, 10 and 50, and each int array needs at least 70 entries.
			 int intMainArrayIdx = 0;
			 int dblMainArrayIdx = 0;
			 // copy parameter blocks to 3 different int and double arrays
			 System.Array.Copy(fullIntOptArray, intMainArrayIdx, intOptionArray1, 0, PimsGOalgorithm.GPoolGenerationControl.IntOptArrayLength);
			 System.Array.Copy(fullIntDefltArray, intMainArrayIdx, intDefaultArray1, 0, PimsGOalgorithm.GPoolGenerationControl.IntOptArrayLength);
			 System.Array.Copy(fullDblOptArray, dblMainArrayIdx, dblOptionArray1, 0, PimsGOalgorithm.GPoolGenerationControl.DbleOptArrayLength);
			 System.Array.Copy(fullDblDefltArray, dblMainArrayIdx, dblDefaultArray1, 0, PimsGOalgorithm.GPoolGenerationControl.DbleOptArrayLength);
			 intMainArrayIdx += PimsGOalgorithm.GPoolGenerationControl.IntOptArrayLength;
			 dblMainArrayIdx += PimsGOalgorithm.GPoolGenerationControl.DbleOptArrayLength;
			 // The second block starts where the generation block ended, in both the int arrays
			 // and the double arrays.
			 System.Array.Copy(fullIntOptArray, intMainArrayIdx, intOptionArray2, 0, PimsGOalgorithm.GPoolAlgorithmControl.IntOptArrayLength);
			 System.Array.Copy(fullIntDefltArray, intMainArrayIdx, intDefaultArray2, 0, PimsGOalgorithm.GPoolAlgorithmControl.IntOptArrayLength);
			 System.Array.Copy(fullDblOptArray, dblMainArrayIdx, dblOptionArray2, 0, PimsGOalgorithm.GPoolAlgorithmControl.DbleOptArrayLength);
			 System.Array.Copy(fullDblDefltArray, dblMainArrayIdx, dblDefaultArray2, 0, PimsGOalgorithm.GPoolAlgorithmControl.DbleOptArrayLength);
			 intMainArrayIdx += PimsGOalgorithm.GPoolAlgorithmControl.IntOptArrayLength;
			 dblMainArrayIdx += PimsGOalgorithm.GPoolAlgorithmControl.DbleOptArrayLength;
			 // The bound-update block comes last, after the generation and algorithm blocks.
			 System.Array.Copy(fullIntOptArray, intMainArrayIdx, intOptionArray3, 0, PimsGOalgorithm.GPoolAlgBoundUpdControl.IntOptArrayLength);
			 System.Array.Copy(fullIntDefltArray, intMainArrayIdx, intDefaultArray3, 0, PimsGOalgorithm.GPoolAlgBoundUpdControl.IntOptArrayLength);
			 System.Array.Copy(fullDblOptArray, dblMainArrayIdx, dblOptionArray3, 0, PimsGOalgorithm.GPoolAlgBoundUpdControl.DbleOptArrayLength);
			 System.Array.Copy(fullDblDefltArray, dblMainArrayIdx, dblDefaultArray3, 0, PimsGOalgorithm.GPoolAlgBoundUpdControl.DbleOptArrayLength);
			 
			 // now copy the 3 different int/double arrays to the 3 different option classes
			 genControls = new PimsGOalgorithm.GPoolGenerationControl(intOptionArray1, intDefaultArray1,
                                                                      dblOptionArray1, dblDefaultArray1);
			 // Both ref arguments receive newly built objects. The objects the caller passed in
			 // are not touched, so anyone still holding them keeps the old settings.
			 algControls = new PimsGOalgorithm.GPoolAlgorithmControl(intOptionArray2, intDefaultArray2,
                                                                     dblOptionArray2, dblDefaultArray2);
			 // The bound-update block is loaded into the object that the new algorithm controls
			 // expose, so this call has to come after those controls are constructed.
			 algControls.AlgBoundUpdateControls.SetActiveAndDefaultOptionsArrays(intOptionArray3, intDefaultArray3,
                                                                                 dblOptionArray3, dblDefaultArray3);
			 
	}
		/// <summary>
		/// (static routine) copies parameters from the 3 option classes into arrays
		/// that are passed as arguments to this routine. It is assumed that 
		/// (1) all integer and double arrays are at least of the same length that is the sum of the 
		///     3 main option classes
		/// (2) one integer and one double for each of the option settings of the 3 option classes
		///     follow in a row. All integer parameter are thus located first, followed by all double
		///     parameters
		/// </summary>
		/// <param name="genControls"></param>
		/// <param name="algControls"></param>
		/// <param name="IntegerSettingsArray"></param>
		/// <param name="DoubleSettingsArray"></param>
		public static 
		void OptionClassesToMainArrays(PimsGOalgorithm.GPoolGenerationControl genControls, 
			PimsGOalgorithm.GPoolAlgorithmControl algControls, ref int[] IntegerSettingsArray, 
			ref double[] DoubleSettingsArray)
		{
			// Reverses MainArraysToOptionClasses for active values only: it uses the same block
			// order and offsets but writes no defaults. CopyTo writes each class's whole active
			// array and throws ArgumentException if the destination cannot hold it at the given
			// offset.
			int intMainArrayIdx = 0;
			int dblMainArrayIdx = 0;
			// copy first class
            genControls.ActiveIntOptionsArray.CopyTo(IntegerSettingsArray, intMainArrayIdx);
            genControls.ActiveDbleOptionsArray.CopyTo(DoubleSettingsArray, dblMainArrayIdx);
			// The offset advances by the declared block length, not by the copied array's Length.
			// The two must be equal for each block to sit where MainArraysToOptionClasses reads
			// it.
			intMainArrayIdx += PimsGOalgorithm.GPoolGenerationControl.IntOptArrayLength;
			dblMainArrayIdx += PimsGOalgorithm.GPoolGenerationControl.DbleOptArrayLength;
            // copy second class
			algControls.ActiveIntOptionsArray.CopyTo(IntegerSettingsArray, intMainArrayIdx);
			algControls.ActiveDbleOptionsArray.CopyTo(DoubleSettingsArray, dblMainArrayIdx);
			// The third block is written at the sum of the generation and algorithm block lengths.
			intMainArrayIdx += PimsGOalgorithm.GPoolAlgorithmControl.IntOptArrayLength;
			dblMainArrayIdx += PimsGOalgorithm.GPoolAlgorithmControl.DbleOptArrayLength;
			// copy third class
            algControls.AlgBoundUpdateControls.ActiveIntOptionsArray.CopyTo(IntegerSettingsArray, intMainArrayIdx);
            algControls.AlgBoundUpdateControls.ActiveDbleOptionsArray.CopyTo(DoubleSettingsArray, dblMainArrayIdx);
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GOOptionsForm));
            this.GenConfigTab = new System.Windows.Forms.TabControl();
            this.GOConfigAlgTab = new System.Windows.Forms.TabPage();
            this.AlgCancel_button = new System.Windows.Forms.Button();
            this.AlgReset_button = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.MSStrategy_comboBox = new System.Windows.Forms.ComboBox();
            this.MSOptionForm_button = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.SummaryLev_comboBox = new System.Windows.Forms.ComboBox();
            this.NumPasses_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.BndUpdLPAlg_comboBox = new System.Windows.Forms.ComboBox();
            this.CRLPAlg_comboBox = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.DeltaNormStopToltextbox = new System.Windows.Forms.TextBox();
            this.NLPResolveToltextbox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.CRDeltaObjStopTol_textBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.OptGapStopTol_textbox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.DynLPUpdMode_comboBox = new System.Windows.Forms.ComboBox();
            this.AlgClosebutton = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.GOConfigGenOptTab = new System.Windows.Forms.TabPage();
            this.RLTgroupBox = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.NRLTStrategy_comboBox = new System.Windows.Forms.ComboBox();
            this.LRLTStrategy_comboBox = new System.Windows.Forms.ComboBox();
            this.MRLTStrategy_comboBox = new System.Windows.Forms.ComboBox();
            this.GenCancel_button = new System.Windows.Forms.Button();
            this.GenReset_button = new System.Windows.Forms.Button();
            this.GenClosebutton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TrilinearityReduction_checkBox = new System.Windows.Forms.CheckBox();
            this.MRLTDecomp_checkBox = new System.Windows.Forms.CheckBox();
            this.QualityBndAnalysis_checkBox = new System.Windows.Forms.CheckBox();
            this.SplitRangeRows_checkBox = new System.Windows.Forms.CheckBox();
            this.SingletonRowElim_checkBox = new System.Windows.Forms.CheckBox();
            this.FixedVarElim_checkBox = new System.Windows.Forms.CheckBox();
            this.OneBilinRepl_checkBox = new System.Windows.Forms.CheckBox();
            this.GenLinEqElim_checkBox = new System.Windows.Forms.CheckBox();
            this.RBALSub_checkBox = new System.Windows.Forms.CheckBox();
            this.NoTransforms_checkBox = new System.Windows.Forms.CheckBox();
            this.AllowRLTObj_checkBox = new System.Windows.Forms.CheckBox();
            this.GenWVarBnds_checkBox = new System.Windows.Forms.CheckBox();
            this.GOAdvBndUpdTab = new System.Windows.Forms.TabPage();
            this.BndUpdCancel_button = new System.Windows.Forms.Button();
            this.BndUpdReset_button = new System.Windows.Forms.Button();
            this.BndUpdOK_button = new System.Windows.Forms.Button();
            this.CandSelectThresh_groupBox = new System.Windows.Forms.GroupBox();
            this.BoundGradientThresh_textBox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.BoundRangeThresh_textbox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.MaxCandidates_textbox = new System.Windows.Forms.TextBox();
            this.ObjContrThresh_textbox = new System.Windows.Forms.TextBox();
            this.LargestBndRedThresh_textbox = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.RLTCEDropStrategy_comboBox = new System.Windows.Forms.ComboBox();
            this.DropNRLT_checkbox = new System.Windows.Forms.CheckBox();
            this.DropLRLT_checkbox = new System.Windows.Forms.CheckBox();
            this.CombineSelCrit_checkbox = new System.Windows.Forms.CheckBox();
            this.PadListToMax_checkbox = new System.Windows.Forms.CheckBox();
            this.ActiveRLTCandListRefresh_checkBox = new System.Windows.Forms.CheckBox();
            this.RefreshBURLTSet_checkBox = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.CandSelecOrderPrio_comboBox = new System.Windows.Forms.ComboBox();
            this.OrigMode_checkbox = new System.Windows.Forms.CheckBox();
            this.ScreenUpdateGroupBox = new System.Windows.Forms.GroupBox();
            this.WvarScreen_checkBox = new System.Windows.Forms.CheckBox();
            this.Sxxxi_checkBox = new System.Windows.Forms.CheckBox();
            this.SELLi_checkBox = new System.Windows.Forms.CheckBox();
            this.PURCi_checkBox = new System.Windows.Forms.CheckBox();
            this.AllCandidates_checkBox = new System.Windows.Forms.CheckBox();
            this.GOAdvStrategyTab = new System.Windows.Forms.TabPage();
            this.BndUpdObjRlxFactor_textBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CRSuccDeactRLT_checkBox = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.RelDeltaSuccCRObjTol_textBox = new System.Windows.Forms.TextBox();
            this.UseRLTDeactivation_checkBox = new System.Windows.Forms.CheckBox();
            this.DfltCRObjUpBnd_textBox = new System.Windows.Forms.TextBox();
            this.ApplyCRObjUppBnd_checkBox = new System.Windows.Forms.CheckBox();
            this.SelectiveCEdeact_checkBox = new System.Windows.Forms.CheckBox();
            this.RLTReactivationSucc_textBox = new System.Windows.Forms.TextBox();
            this.CR_RLTDeactStrategy_groupbox = new System.Windows.Forms.GroupBox();
            this.KeepActiveRLT_radioButton = new System.Windows.Forms.RadioButton();
            this.FullDeact_radioButton = new System.Windows.Forms.RadioButton();
            this.label23 = new System.Windows.Forms.Label();
            this.StrictViolCE_checkBox = new System.Windows.Forms.CheckBox();
            this.StrictRLTViol_checkBox = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.AdvStratCancel_button = new System.Windows.Forms.Button();
            this.AdvStratReset_button = new System.Windows.Forms.Button();
            this.AdvStratOK_button = new System.Windows.Forms.Button();
            this.NLPStrategy_button = new System.Windows.Forms.Button();
            this.BoundUpdateCandConfig_button = new System.Windows.Forms.Button();
            this.AlgorithmStrategy_button = new System.Windows.Forms.Button();
            this.GenConfigTab.SuspendLayout();
            this.GOConfigAlgTab.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumPasses_numericUpDown)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.GOConfigGenOptTab.SuspendLayout();
            this.RLTgroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.GOAdvBndUpdTab.SuspendLayout();
            this.CandSelectThresh_groupBox.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.ScreenUpdateGroupBox.SuspendLayout();
            this.GOAdvStrategyTab.SuspendLayout();
            this.CR_RLTDeactStrategy_groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // GenConfigTab
            // 
            this.GenConfigTab.Controls.Add(this.GOConfigAlgTab);
            this.GenConfigTab.Controls.Add(this.GOConfigGenOptTab);
            this.GenConfigTab.Controls.Add(this.GOAdvBndUpdTab);
            this.GenConfigTab.Controls.Add(this.GOAdvStrategyTab);
            resources.ApplyResources(this.GenConfigTab, "GenConfigTab");
            this.GenConfigTab.Name = "GenConfigTab";
            this.GenConfigTab.SelectedIndex = 0;
            // 
            // GOConfigAlgTab
            // 
            this.GOConfigAlgTab.Controls.Add(this.AlgCancel_button);
            this.GOConfigAlgTab.Controls.Add(this.AlgReset_button);
            this.GOConfigAlgTab.Controls.Add(this.groupBox2);
            this.GOConfigAlgTab.Controls.Add(this.label7);
            this.GOConfigAlgTab.Controls.Add(this.SummaryLev_comboBox);
            this.GOConfigAlgTab.Controls.Add(this.NumPasses_numericUpDown);
            this.GOConfigAlgTab.Controls.Add(this.groupBox5);
            this.GOConfigAlgTab.Controls.Add(this.groupBox4);
            this.GOConfigAlgTab.Controls.Add(this.label5);
            this.GOConfigAlgTab.Controls.Add(this.DynLPUpdMode_comboBox);
            this.GOConfigAlgTab.Controls.Add(this.AlgClosebutton);
            this.GOConfigAlgTab.Controls.Add(this.label12);
            this.GOConfigAlgTab.Controls.Add(this.NLPStrategy_button);
            resources.ApplyResources(this.GOConfigAlgTab, "GOConfigAlgTab");
            this.GOConfigAlgTab.Name = "GOConfigAlgTab";
            // 
            // AlgCancel_button
            // 
            resources.ApplyResources(this.AlgCancel_button, "AlgCancel_button");
            this.AlgCancel_button.Name = "AlgCancel_button";
            this.AlgCancel_button.Click += new System.EventHandler(this.AlgCancel_button_Click);
            // 
            // AlgReset_button
            // 
            resources.ApplyResources(this.AlgReset_button, "AlgReset_button");
            this.AlgReset_button.Name = "AlgReset_button";
            this.AlgReset_button.Click += new System.EventHandler(this.AlgReset_button_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.MSStrategy_comboBox);
            this.groupBox2.Controls.Add(this.MSOptionForm_button);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // MSStrategy_comboBox
            // 
            this.MSStrategy_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.MSStrategy_comboBox, "MSStrategy_comboBox");
            this.MSStrategy_comboBox.Name = "MSStrategy_comboBox";
            this.MSStrategy_comboBox.SelectedIndexChanged += new System.EventHandler(this.MSStrategy_comboBox_SelectedIndexChanged);
            // 
            // MSOptionForm_button
            // 
            resources.ApplyResources(this.MSOptionForm_button, "MSOptionForm_button");
            this.MSOptionForm_button.Name = "MSOptionForm_button";
            this.MSOptionForm_button.Click += new System.EventHandler(this.MSOptionForm_button_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // SummaryLev_comboBox
            // 
            this.SummaryLev_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.SummaryLev_comboBox, "SummaryLev_comboBox");
            this.SummaryLev_comboBox.Name = "SummaryLev_comboBox";
            this.SummaryLev_comboBox.SelectedIndexChanged += new System.EventHandler(this.SummaryLev_comboBox_SelectedIndexChanged);
            // 
            // NumPasses_numericUpDown
            // 
            resources.ApplyResources(this.NumPasses_numericUpDown, "NumPasses_numericUpDown");
            this.NumPasses_numericUpDown.Name = "NumPasses_numericUpDown";
            this.NumPasses_numericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumPasses_numericUpDown.ValueChanged += new System.EventHandler(this.NumPasses_numericUpDown_ValueChanged);
            this.NumPasses_numericUpDown.Leave += new System.EventHandler(this.NumPasses_numericUpDown_ValueChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.label8);
            this.groupBox5.Controls.Add(this.BndUpdLPAlg_comboBox);
            this.groupBox5.Controls.Add(this.CRLPAlg_comboBox);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // BndUpdLPAlg_comboBox
            // 
            this.BndUpdLPAlg_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.BndUpdLPAlg_comboBox, "BndUpdLPAlg_comboBox");
            this.BndUpdLPAlg_comboBox.Name = "BndUpdLPAlg_comboBox";
            this.BndUpdLPAlg_comboBox.SelectedIndexChanged += new System.EventHandler(this.BndUpdLPAlg_comboBox_SelectedIndexChanged);
            // 
            // CRLPAlg_comboBox
            // 
            this.CRLPAlg_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CRLPAlg_comboBox, "CRLPAlg_comboBox");
            this.CRLPAlg_comboBox.Name = "CRLPAlg_comboBox";
            this.CRLPAlg_comboBox.SelectedIndexChanged += new System.EventHandler(this.CRLPAlg_comboBox_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.DeltaNormStopToltextbox);
            this.groupBox4.Controls.Add(this.NLPResolveToltextbox);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.CRDeltaObjStopTol_textBox);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.OptGapStopTol_textbox);
            this.groupBox4.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // DeltaNormStopToltextbox
            // 
            resources.ApplyResources(this.DeltaNormStopToltextbox, "DeltaNormStopToltextbox");
            this.DeltaNormStopToltextbox.Name = "DeltaNormStopToltextbox";
            this.DeltaNormStopToltextbox.Leave += new System.EventHandler(this.DeltaNormStopToltextbox_Leave);
            // 
            // NLPResolveToltextbox
            // 
            resources.ApplyResources(this.NLPResolveToltextbox, "NLPResolveToltextbox");
            this.NLPResolveToltextbox.Name = "NLPResolveToltextbox";
            this.NLPResolveToltextbox.Leave += new System.EventHandler(this.NLPResolveToltextbox_Leave);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // CRDeltaObjStopTol_textBox
            // 
            resources.ApplyResources(this.CRDeltaObjStopTol_textBox, "CRDeltaObjStopTol_textBox");
            this.CRDeltaObjStopTol_textBox.Name = "CRDeltaObjStopTol_textBox";
            this.CRDeltaObjStopTol_textBox.Leave += new System.EventHandler(this.CRDeltaObjStopTol_textBox_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // OptGapStopTol_textbox
            // 
            resources.ApplyResources(this.OptGapStopTol_textbox, "OptGapStopTol_textbox");
            this.OptGapStopTol_textbox.Name = "OptGapStopTol_textbox";
            this.OptGapStopTol_textbox.Leave += new System.EventHandler(this.OptGapStopTol_textbox_Leave);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // DynLPUpdMode_comboBox
            // 
            this.DynLPUpdMode_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.DynLPUpdMode_comboBox, "DynLPUpdMode_comboBox");
            this.DynLPUpdMode_comboBox.Name = "DynLPUpdMode_comboBox";
            this.DynLPUpdMode_comboBox.SelectedIndexChanged += new System.EventHandler(this.DynLPUpdMode_comboBox_SelectedIndexChanged);
            // 
            // AlgClosebutton
            // 
            resources.ApplyResources(this.AlgClosebutton, "AlgClosebutton");
            this.AlgClosebutton.Name = "AlgClosebutton";
            this.AlgClosebutton.Click += new System.EventHandler(this.AlgClosebutton_Click);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // GOConfigGenOptTab
            // 
            this.GOConfigGenOptTab.Controls.Add(this.RLTgroupBox);
            this.GOConfigGenOptTab.Controls.Add(this.GenCancel_button);
            this.GOConfigGenOptTab.Controls.Add(this.GenReset_button);
            this.GOConfigGenOptTab.Controls.Add(this.GenClosebutton);
            this.GOConfigGenOptTab.Controls.Add(this.groupBox1);
            this.GOConfigGenOptTab.Controls.Add(this.AllowRLTObj_checkBox);
            this.GOConfigGenOptTab.Controls.Add(this.GenWVarBnds_checkBox);
            resources.ApplyResources(this.GOConfigGenOptTab, "GOConfigGenOptTab");
            this.GOConfigGenOptTab.Name = "GOConfigGenOptTab";
            // 
            // RLTgroupBox
            // 
            this.RLTgroupBox.Controls.Add(this.label14);
            this.RLTgroupBox.Controls.Add(this.label13);
            this.RLTgroupBox.Controls.Add(this.label1);
            this.RLTgroupBox.Controls.Add(this.NRLTStrategy_comboBox);
            this.RLTgroupBox.Controls.Add(this.LRLTStrategy_comboBox);
            this.RLTgroupBox.Controls.Add(this.MRLTStrategy_comboBox);
            resources.ApplyResources(this.RLTgroupBox, "RLTgroupBox");
            this.RLTgroupBox.Name = "RLTgroupBox";
            this.RLTgroupBox.TabStop = false;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // NRLTStrategy_comboBox
            // 
            this.NRLTStrategy_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.NRLTStrategy_comboBox, "NRLTStrategy_comboBox");
            this.NRLTStrategy_comboBox.Name = "NRLTStrategy_comboBox";
            this.NRLTStrategy_comboBox.SelectedIndexChanged += new System.EventHandler(this.NRLTStrategy_comboBox_SelectedIndexChanged);
            // 
            // LRLTStrategy_comboBox
            // 
            this.LRLTStrategy_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.LRLTStrategy_comboBox, "LRLTStrategy_comboBox");
            this.LRLTStrategy_comboBox.Name = "LRLTStrategy_comboBox";
            this.LRLTStrategy_comboBox.SelectedIndexChanged += new System.EventHandler(this.LRLTStrategy_comboBox_SelectedIndexChanged);
            // 
            // MRLTStrategy_comboBox
            // 
            this.MRLTStrategy_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.MRLTStrategy_comboBox, "MRLTStrategy_comboBox");
            this.MRLTStrategy_comboBox.Name = "MRLTStrategy_comboBox";
            this.MRLTStrategy_comboBox.SelectedIndexChanged += new System.EventHandler(this.MRLTStrategy_comboBox_SelectedIndexChanged);
            // 
            // GenCancel_button
            // 
            resources.ApplyResources(this.GenCancel_button, "GenCancel_button");
            this.GenCancel_button.Name = "GenCancel_button";
            this.GenCancel_button.Click += new System.EventHandler(this.GenCancel_button_Click);
            // 
            // GenReset_button
            // 
            resources.ApplyResources(this.GenReset_button, "GenReset_button");
            this.GenReset_button.Name = "GenReset_button";
            this.GenReset_button.Click += new System.EventHandler(this.GenReset_button_Click);
            // 
            // GenClosebutton
            // 
            resources.ApplyResources(this.GenClosebutton, "GenClosebutton");
            this.GenClosebutton.Name = "GenClosebutton";
            this.GenClosebutton.Click += new System.EventHandler(this.GenClosebutton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TrilinearityReduction_checkBox);
            this.groupBox1.Controls.Add(this.MRLTDecomp_checkBox);
            this.groupBox1.Controls.Add(this.QualityBndAnalysis_checkBox);
            this.groupBox1.Controls.Add(this.SplitRangeRows_checkBox);
            this.groupBox1.Controls.Add(this.SingletonRowElim_checkBox);
            this.groupBox1.Controls.Add(this.FixedVarElim_checkBox);
            this.groupBox1.Controls.Add(this.OneBilinRepl_checkBox);
            this.groupBox1.Controls.Add(this.GenLinEqElim_checkBox);
            this.groupBox1.Controls.Add(this.RBALSub_checkBox);
            this.groupBox1.Controls.Add(this.NoTransforms_checkBox);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // TrilinearityReduction_checkBox
            // 
            resources.ApplyResources(this.TrilinearityReduction_checkBox, "TrilinearityReduction_checkBox");
            this.TrilinearityReduction_checkBox.Name = "TrilinearityReduction_checkBox";
            this.TrilinearityReduction_checkBox.CheckedChanged += new System.EventHandler(this.TrilinearityReduction_checkBox_CheckedChanged);
            // 
            // MRLTDecomp_checkBox
            // 
            this.MRLTDecomp_checkBox.Checked = true;
            this.MRLTDecomp_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.MRLTDecomp_checkBox, "MRLTDecomp_checkBox");
            this.MRLTDecomp_checkBox.Name = "MRLTDecomp_checkBox";
            this.MRLTDecomp_checkBox.CheckedChanged += new System.EventHandler(this.MRLTDecomp_checkBox_CheckedChanged);
            // 
            // QualityBndAnalysis_checkBox
            // 
            this.QualityBndAnalysis_checkBox.Checked = true;
            this.QualityBndAnalysis_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.QualityBndAnalysis_checkBox, "QualityBndAnalysis_checkBox");
            this.QualityBndAnalysis_checkBox.Name = "QualityBndAnalysis_checkBox";
            this.QualityBndAnalysis_checkBox.CheckedChanged += new System.EventHandler(this.QualityBndAnalysis_checkBox_CheckedChanged);
            // 
            // SplitRangeRows_checkBox
            // 
            resources.ApplyResources(this.SplitRangeRows_checkBox, "SplitRangeRows_checkBox");
            this.SplitRangeRows_checkBox.Name = "SplitRangeRows_checkBox";
            this.SplitRangeRows_checkBox.CheckedChanged += new System.EventHandler(this.SplitRangeRows_checkBox_CheckedChanged);
            // 
            // SingletonRowElim_checkBox
            // 
            this.SingletonRowElim_checkBox.Checked = true;
            this.SingletonRowElim_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.SingletonRowElim_checkBox, "SingletonRowElim_checkBox");
            this.SingletonRowElim_checkBox.Name = "SingletonRowElim_checkBox";
            this.SingletonRowElim_checkBox.CheckedChanged += new System.EventHandler(this.SingletonRowElim_checkBox_CheckedChanged);
            // 
            // FixedVarElim_checkBox
            // 
            this.FixedVarElim_checkBox.Checked = true;
            this.FixedVarElim_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.FixedVarElim_checkBox, "FixedVarElim_checkBox");
            this.FixedVarElim_checkBox.Name = "FixedVarElim_checkBox";
            this.FixedVarElim_checkBox.CheckedChanged += new System.EventHandler(this.FixedVarElim_checkBox_CheckedChanged);
            // 
            // OneBilinRepl_checkBox
            // 
            resources.ApplyResources(this.OneBilinRepl_checkBox, "OneBilinRepl_checkBox");
            this.OneBilinRepl_checkBox.Name = "OneBilinRepl_checkBox";
            this.OneBilinRepl_checkBox.CheckedChanged += new System.EventHandler(this.OneBilinRepl_checkBox_CheckedChanged);
            // 
            // GenLinEqElim_checkBox
            // 
            this.GenLinEqElim_checkBox.Checked = true;
            this.GenLinEqElim_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.GenLinEqElim_checkBox, "GenLinEqElim_checkBox");
            this.GenLinEqElim_checkBox.Name = "GenLinEqElim_checkBox";
            this.GenLinEqElim_checkBox.CheckedChanged += new System.EventHandler(this.GenLinEqElim_checkBox_CheckedChanged);
            // 
            // RBALSub_checkBox
            // 
            resources.ApplyResources(this.RBALSub_checkBox, "RBALSub_checkBox");
            this.RBALSub_checkBox.Name = "RBALSub_checkBox";
            this.RBALSub_checkBox.CheckedChanged += new System.EventHandler(this.RBALSub_checkBox_CheckedChanged);
            // 
            // NoTransforms_checkBox
            // 
            resources.ApplyResources(this.NoTransforms_checkBox, "NoTransforms_checkBox");
            this.NoTransforms_checkBox.Name = "NoTransforms_checkBox";
            this.NoTransforms_checkBox.CheckedChanged += new System.EventHandler(this.NoTransforms_checkBox_CheckedChanged);
            // 
            // AllowRLTObj_checkBox
            // 
            this.AllowRLTObj_checkBox.Checked = true;
            this.AllowRLTObj_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.AllowRLTObj_checkBox, "AllowRLTObj_checkBox");
            this.AllowRLTObj_checkBox.Name = "AllowRLTObj_checkBox";
            this.AllowRLTObj_checkBox.CheckedChanged += new System.EventHandler(this.AllowRLTObj_checkBox_CheckedChanged);
            // 
            // GenWVarBnds_checkBox
            // 
            this.GenWVarBnds_checkBox.Checked = true;
            this.GenWVarBnds_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.GenWVarBnds_checkBox, "GenWVarBnds_checkBox");
            this.GenWVarBnds_checkBox.Name = "GenWVarBnds_checkBox";
            this.GenWVarBnds_checkBox.CheckedChanged += new System.EventHandler(this.GenWVarBnds_checkBox_CheckedChanged);
            // 
            // GOAdvBndUpdTab
            // 
            this.GOAdvBndUpdTab.Controls.Add(this.BndUpdCancel_button);
            this.GOAdvBndUpdTab.Controls.Add(this.BndUpdReset_button);
            this.GOAdvBndUpdTab.Controls.Add(this.BndUpdOK_button);
            this.GOAdvBndUpdTab.Controls.Add(this.BoundUpdateCandConfig_button);
            this.GOAdvBndUpdTab.Controls.Add(this.CandSelectThresh_groupBox);
            this.GOAdvBndUpdTab.Controls.Add(this.groupBox6);
            this.GOAdvBndUpdTab.Controls.Add(this.groupBox3);
            this.GOAdvBndUpdTab.Controls.Add(this.ScreenUpdateGroupBox);
            resources.ApplyResources(this.GOAdvBndUpdTab, "GOAdvBndUpdTab");
            this.GOAdvBndUpdTab.Name = "GOAdvBndUpdTab";
            // 
            // BndUpdCancel_button
            // 
            resources.ApplyResources(this.BndUpdCancel_button, "BndUpdCancel_button");
            this.BndUpdCancel_button.Name = "BndUpdCancel_button";
            this.BndUpdCancel_button.Click += new System.EventHandler(this.BndUpdCancel_button_Click);
            // 
            // BndUpdReset_button
            // 
            resources.ApplyResources(this.BndUpdReset_button, "BndUpdReset_button");
            this.BndUpdReset_button.Name = "BndUpdReset_button";
            this.BndUpdReset_button.Click += new System.EventHandler(this.BndUpdReset_button_Click);
            // 
            // BndUpdOK_button
            // 
            resources.ApplyResources(this.BndUpdOK_button, "BndUpdOK_button");
            this.BndUpdOK_button.Name = "BndUpdOK_button";
            this.BndUpdOK_button.Click += new System.EventHandler(this.BndUpdOK_button_Click);
            // 
            // CandSelectThresh_groupBox
            // 
            this.CandSelectThresh_groupBox.Controls.Add(this.BoundGradientThresh_textBox);
            this.CandSelectThresh_groupBox.Controls.Add(this.label17);
            this.CandSelectThresh_groupBox.Controls.Add(this.BoundRangeThresh_textbox);
            this.CandSelectThresh_groupBox.Controls.Add(this.label18);
            this.CandSelectThresh_groupBox.Controls.Add(this.MaxCandidates_textbox);
            this.CandSelectThresh_groupBox.Controls.Add(this.ObjContrThresh_textbox);
            this.CandSelectThresh_groupBox.Controls.Add(this.LargestBndRedThresh_textbox);
            this.CandSelectThresh_groupBox.Controls.Add(this.label19);
            this.CandSelectThresh_groupBox.Controls.Add(this.label20);
            this.CandSelectThresh_groupBox.Controls.Add(this.label21);
            resources.ApplyResources(this.CandSelectThresh_groupBox, "CandSelectThresh_groupBox");
            this.CandSelectThresh_groupBox.Name = "CandSelectThresh_groupBox";
            this.CandSelectThresh_groupBox.TabStop = false;
            // 
            // BoundGradientThresh_textBox
            // 
            resources.ApplyResources(this.BoundGradientThresh_textBox, "BoundGradientThresh_textBox");
            this.BoundGradientThresh_textBox.Name = "BoundGradientThresh_textBox";
            this.BoundGradientThresh_textBox.Leave += new System.EventHandler(this.BoundGradientThresh_textBox_Leave);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // BoundRangeThresh_textbox
            // 
            resources.ApplyResources(this.BoundRangeThresh_textbox, "BoundRangeThresh_textbox");
            this.BoundRangeThresh_textbox.Name = "BoundRangeThresh_textbox";
            this.BoundRangeThresh_textbox.Leave += new System.EventHandler(this.BoundRangeThresh_textbox_Leave);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // MaxCandidates_textbox
            // 
            resources.ApplyResources(this.MaxCandidates_textbox, "MaxCandidates_textbox");
            this.MaxCandidates_textbox.Name = "MaxCandidates_textbox";
            this.MaxCandidates_textbox.Leave += new System.EventHandler(this.MaxCandidates_textbox_Leave);
            // 
            // ObjContrThresh_textbox
            // 
            resources.ApplyResources(this.ObjContrThresh_textbox, "ObjContrThresh_textbox");
            this.ObjContrThresh_textbox.Name = "ObjContrThresh_textbox";
            this.ObjContrThresh_textbox.Leave += new System.EventHandler(this.ObjContrThresh_textbox_Leave);
            // 
            // LargestBndRedThresh_textbox
            // 
            resources.ApplyResources(this.LargestBndRedThresh_textbox, "LargestBndRedThresh_textbox");
            this.LargestBndRedThresh_textbox.Name = "LargestBndRedThresh_textbox";
            this.LargestBndRedThresh_textbox.Leave += new System.EventHandler(this.LargestBndRedThresh_textbox_Leave);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.RLTCEDropStrategy_comboBox);
            this.groupBox6.Controls.Add(this.DropNRLT_checkbox);
            this.groupBox6.Controls.Add(this.DropLRLT_checkbox);
            this.groupBox6.Controls.Add(this.CombineSelCrit_checkbox);
            this.groupBox6.Controls.Add(this.PadListToMax_checkbox);
            this.groupBox6.Controls.Add(this.ActiveRLTCandListRefresh_checkBox);
            this.groupBox6.Controls.Add(this.RefreshBURLTSet_checkBox);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // RLTCEDropStrategy_comboBox
            // 
            this.RLTCEDropStrategy_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.RLTCEDropStrategy_comboBox, "RLTCEDropStrategy_comboBox");
            this.RLTCEDropStrategy_comboBox.Name = "RLTCEDropStrategy_comboBox";
            this.RLTCEDropStrategy_comboBox.SelectedIndexChanged += new System.EventHandler(this.RLTCEDropStrategy_comboBox_SelectedIndexChanged);
            // 
            // DropNRLT_checkbox
            // 
            resources.ApplyResources(this.DropNRLT_checkbox, "DropNRLT_checkbox");
            this.DropNRLT_checkbox.Name = "DropNRLT_checkbox";
            this.DropNRLT_checkbox.CheckedChanged += new System.EventHandler(this.DropNRLT_checkbox_CheckedChanged);
            // 
            // DropLRLT_checkbox
            // 
            this.DropLRLT_checkbox.Checked = true;
            this.DropLRLT_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.DropLRLT_checkbox, "DropLRLT_checkbox");
            this.DropLRLT_checkbox.Name = "DropLRLT_checkbox";
            this.DropLRLT_checkbox.CheckedChanged += new System.EventHandler(this.DropLRLT_checkbox_CheckedChanged);
            // 
            // CombineSelCrit_checkbox
            // 
            resources.ApplyResources(this.CombineSelCrit_checkbox, "CombineSelCrit_checkbox");
            this.CombineSelCrit_checkbox.Name = "CombineSelCrit_checkbox";
            this.CombineSelCrit_checkbox.CheckedChanged += new System.EventHandler(this.CombineSelCrit_checkbox_CheckedChanged);
            // 
            // PadListToMax_checkbox
            // 
            resources.ApplyResources(this.PadListToMax_checkbox, "PadListToMax_checkbox");
            this.PadListToMax_checkbox.Name = "PadListToMax_checkbox";
            this.PadListToMax_checkbox.CheckedChanged += new System.EventHandler(this.PadListToMax_checkbox_CheckedChanged);
            // 
            // ActiveRLTCandListRefresh_checkBox
            // 
            resources.ApplyResources(this.ActiveRLTCandListRefresh_checkBox, "ActiveRLTCandListRefresh_checkBox");
            this.ActiveRLTCandListRefresh_checkBox.Name = "ActiveRLTCandListRefresh_checkBox";
            this.ActiveRLTCandListRefresh_checkBox.CheckedChanged += new System.EventHandler(this.ActiveRLTCandListRefresh_checkBox_CheckedChanged);
            // 
            // RefreshBURLTSet_checkBox
            // 
            resources.ApplyResources(this.RefreshBURLTSet_checkBox, "RefreshBURLTSet_checkBox");
            this.RefreshBURLTSet_checkBox.Name = "RefreshBURLTSet_checkBox";
            this.RefreshBURLTSet_checkBox.CheckedChanged += new System.EventHandler(this.RefreshBURLTSet_checkBox_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.CandSelecOrderPrio_comboBox);
            this.groupBox3.Controls.Add(this.OrigMode_checkbox);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // CandSelecOrderPrio_comboBox
            // 
            this.CandSelecOrderPrio_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.CandSelecOrderPrio_comboBox, "CandSelecOrderPrio_comboBox");
            this.CandSelecOrderPrio_comboBox.Name = "CandSelecOrderPrio_comboBox";
            this.CandSelecOrderPrio_comboBox.SelectedIndexChanged += new System.EventHandler(this.CandSelecOrderPrio_comboBox_SelectedIndexChanged);
            // 
            // OrigMode_checkbox
            // 
            this.OrigMode_checkbox.Checked = true;
            this.OrigMode_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.OrigMode_checkbox, "OrigMode_checkbox");
            this.OrigMode_checkbox.Name = "OrigMode_checkbox";
            this.OrigMode_checkbox.CheckedChanged += new System.EventHandler(this.OrigMode_checkbox_CheckedChanged);
            // 
            // ScreenUpdateGroupBox
            // 
            this.ScreenUpdateGroupBox.Controls.Add(this.WvarScreen_checkBox);
            this.ScreenUpdateGroupBox.Controls.Add(this.Sxxxi_checkBox);
            this.ScreenUpdateGroupBox.Controls.Add(this.SELLi_checkBox);
            this.ScreenUpdateGroupBox.Controls.Add(this.PURCi_checkBox);
            this.ScreenUpdateGroupBox.Controls.Add(this.AllCandidates_checkBox);
            resources.ApplyResources(this.ScreenUpdateGroupBox, "ScreenUpdateGroupBox");
            this.ScreenUpdateGroupBox.Name = "ScreenUpdateGroupBox";
            this.ScreenUpdateGroupBox.TabStop = false;
            // 
            // WvarScreen_checkBox
            // 
            this.WvarScreen_checkBox.Checked = true;
            this.WvarScreen_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.WvarScreen_checkBox, "WvarScreen_checkBox");
            this.WvarScreen_checkBox.Name = "WvarScreen_checkBox";
            this.WvarScreen_checkBox.CheckedChanged += new System.EventHandler(this.WvarScreen_checkBox_CheckedChanged);
            // 
            // Sxxxi_checkBox
            // 
            this.Sxxxi_checkBox.Checked = true;
            this.Sxxxi_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.Sxxxi_checkBox, "Sxxxi_checkBox");
            this.Sxxxi_checkBox.Name = "Sxxxi_checkBox";
            this.Sxxxi_checkBox.CheckedChanged += new System.EventHandler(this.Sxxxi_checkBox_CheckedChanged);
            // 
            // SELLi_checkBox
            // 
            this.SELLi_checkBox.Checked = true;
            this.SELLi_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.SELLi_checkBox, "SELLi_checkBox");
            this.SELLi_checkBox.Name = "SELLi_checkBox";
            this.SELLi_checkBox.CheckedChanged += new System.EventHandler(this.SELLi_checkBox_CheckedChanged);
            // 
            // PURCi_checkBox
            // 
            this.PURCi_checkBox.Checked = true;
            this.PURCi_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.PURCi_checkBox, "PURCi_checkBox");
            this.PURCi_checkBox.Name = "PURCi_checkBox";
            this.PURCi_checkBox.CheckedChanged += new System.EventHandler(this.PURCi_checkBox_CheckedChanged);
            // 
            // AllCandidates_checkBox
            // 
            this.AllCandidates_checkBox.Checked = true;
            this.AllCandidates_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.AllCandidates_checkBox, "AllCandidates_checkBox");
            this.AllCandidates_checkBox.Name = "AllCandidates_checkBox";
            this.AllCandidates_checkBox.CheckedChanged += new System.EventHandler(this.AllCandidates_checkBox_CheckedChanged);
            // 
            // GOAdvStrategyTab
            // 
            this.GOAdvStrategyTab.Controls.Add(this.BndUpdObjRlxFactor_textBox);
            this.GOAdvStrategyTab.Controls.Add(this.label6);
            this.GOAdvStrategyTab.Controls.Add(this.CRSuccDeactRLT_checkBox);
            this.GOAdvStrategyTab.Controls.Add(this.label22);
            this.GOAdvStrategyTab.Controls.Add(this.RelDeltaSuccCRObjTol_textBox);
            this.GOAdvStrategyTab.Controls.Add(this.UseRLTDeactivation_checkBox);
            this.GOAdvStrategyTab.Controls.Add(this.DfltCRObjUpBnd_textBox);
            this.GOAdvStrategyTab.Controls.Add(this.ApplyCRObjUppBnd_checkBox);
            this.GOAdvStrategyTab.Controls.Add(this.SelectiveCEdeact_checkBox);
            this.GOAdvStrategyTab.Controls.Add(this.RLTReactivationSucc_textBox);
            this.GOAdvStrategyTab.Controls.Add(this.CR_RLTDeactStrategy_groupbox);
            this.GOAdvStrategyTab.Controls.Add(this.label23);
            this.GOAdvStrategyTab.Controls.Add(this.StrictViolCE_checkBox);
            this.GOAdvStrategyTab.Controls.Add(this.StrictRLTViol_checkBox);
            this.GOAdvStrategyTab.Controls.Add(this.label24);
            this.GOAdvStrategyTab.Controls.Add(this.AdvStratCancel_button);
            this.GOAdvStrategyTab.Controls.Add(this.AdvStratReset_button);
            this.GOAdvStrategyTab.Controls.Add(this.AdvStratOK_button);
            this.GOAdvStrategyTab.Controls.Add(this.AlgorithmStrategy_button);
            resources.ApplyResources(this.GOAdvStrategyTab, "GOAdvStrategyTab");
            this.GOAdvStrategyTab.Name = "GOAdvStrategyTab";
            // 
            // BndUpdObjRlxFactor_textBox
            // 
            resources.ApplyResources(this.BndUpdObjRlxFactor_textBox, "BndUpdObjRlxFactor_textBox");
            this.BndUpdObjRlxFactor_textBox.Name = "BndUpdObjRlxFactor_textBox";
            this.BndUpdObjRlxFactor_textBox.Leave += new System.EventHandler(this.BndUpdObjRlxFactor_textBox_Leave);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // CRSuccDeactRLT_checkBox
            // 
            resources.ApplyResources(this.CRSuccDeactRLT_checkBox, "CRSuccDeactRLT_checkBox");
            this.CRSuccDeactRLT_checkBox.Name = "CRSuccDeactRLT_checkBox";
            this.CRSuccDeactRLT_checkBox.CheckedChanged += new System.EventHandler(this.CRSuccDeactRLT_checkBox_CheckedChanged);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // RelDeltaSuccCRObjTol_textBox
            // 
            resources.ApplyResources(this.RelDeltaSuccCRObjTol_textBox, "RelDeltaSuccCRObjTol_textBox");
            this.RelDeltaSuccCRObjTol_textBox.Name = "RelDeltaSuccCRObjTol_textBox";
            this.RelDeltaSuccCRObjTol_textBox.Leave += new System.EventHandler(this.RelDeltaSuccCRObjTol_textBox_Leave);
            // 
            // UseRLTDeactivation_checkBox
            // 
            this.UseRLTDeactivation_checkBox.Checked = true;
            this.UseRLTDeactivation_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.UseRLTDeactivation_checkBox, "UseRLTDeactivation_checkBox");
            this.UseRLTDeactivation_checkBox.Name = "UseRLTDeactivation_checkBox";
            this.UseRLTDeactivation_checkBox.CheckedChanged += new System.EventHandler(this.UseRLTDeactivation_checkBox_CheckedChanged);
            // 
            // DfltCRObjUpBnd_textBox
            // 
            resources.ApplyResources(this.DfltCRObjUpBnd_textBox, "DfltCRObjUpBnd_textBox");
            this.DfltCRObjUpBnd_textBox.Name = "DfltCRObjUpBnd_textBox";
            this.DfltCRObjUpBnd_textBox.Leave += new System.EventHandler(this.DfltCRObjUpBnd_textBox_Leave);
            // 
            // ApplyCRObjUppBnd_checkBox
            // 
            this.ApplyCRObjUppBnd_checkBox.Checked = true;
            this.ApplyCRObjUppBnd_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.ApplyCRObjUppBnd_checkBox, "ApplyCRObjUppBnd_checkBox");
            this.ApplyCRObjUppBnd_checkBox.Name = "ApplyCRObjUppBnd_checkBox";
            this.ApplyCRObjUppBnd_checkBox.CheckedChanged += new System.EventHandler(this.ApplyCRObjUppBnd_checkBox_CheckedChanged);
            // 
            // SelectiveCEdeact_checkBox
            // 
            this.SelectiveCEdeact_checkBox.Checked = true;
            this.SelectiveCEdeact_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.SelectiveCEdeact_checkBox, "SelectiveCEdeact_checkBox");
            this.SelectiveCEdeact_checkBox.Name = "SelectiveCEdeact_checkBox";
            this.SelectiveCEdeact_checkBox.CheckedChanged += new System.EventHandler(this.SelectiveCEdeact_checkBox_CheckedChanged);
            // 
            // RLTReactivationSucc_textBox
            // 
            resources.ApplyResources(this.RLTReactivationSucc_textBox, "RLTReactivationSucc_textBox");
            this.RLTReactivationSucc_textBox.Name = "RLTReactivationSucc_textBox";
            this.RLTReactivationSucc_textBox.Leave += new System.EventHandler(this.RLTReactivationSucc_textBox_Leave);
            // 
            // CR_RLTDeactStrategy_groupbox
            // 
            this.CR_RLTDeactStrategy_groupbox.Controls.Add(this.KeepActiveRLT_radioButton);
            this.CR_RLTDeactStrategy_groupbox.Controls.Add(this.FullDeact_radioButton);
            resources.ApplyResources(this.CR_RLTDeactStrategy_groupbox, "CR_RLTDeactStrategy_groupbox");
            this.CR_RLTDeactStrategy_groupbox.Name = "CR_RLTDeactStrategy_groupbox";
            this.CR_RLTDeactStrategy_groupbox.TabStop = false;
            // 
            // KeepActiveRLT_radioButton
            // 
            resources.ApplyResources(this.KeepActiveRLT_radioButton, "KeepActiveRLT_radioButton");
            this.KeepActiveRLT_radioButton.Name = "KeepActiveRLT_radioButton";
            this.KeepActiveRLT_radioButton.CheckedChanged += new System.EventHandler(this.KeepActiveRLT_radioButton_CheckedChanged);
            // 
            // FullDeact_radioButton
            // 
            this.FullDeact_radioButton.Checked = true;
            resources.ApplyResources(this.FullDeact_radioButton, "FullDeact_radioButton");
            this.FullDeact_radioButton.Name = "FullDeact_radioButton";
            this.FullDeact_radioButton.TabStop = true;
            this.FullDeact_radioButton.CheckedChanged += new System.EventHandler(this.FullDeact_radioButton_CheckedChanged);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // StrictViolCE_checkBox
            // 
            resources.ApplyResources(this.StrictViolCE_checkBox, "StrictViolCE_checkBox");
            this.StrictViolCE_checkBox.Name = "StrictViolCE_checkBox";
            this.StrictViolCE_checkBox.CheckedChanged += new System.EventHandler(this.StrictViolCE_checkBox_CheckedChanged);
            // 
            // StrictRLTViol_checkBox
            // 
            resources.ApplyResources(this.StrictRLTViol_checkBox, "StrictRLTViol_checkBox");
            this.StrictRLTViol_checkBox.Name = "StrictRLTViol_checkBox";
            this.StrictRLTViol_checkBox.CheckedChanged += new System.EventHandler(this.StrictRLTViol_checkBox_CheckedChanged);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // AdvStratCancel_button
            // 
            resources.ApplyResources(this.AdvStratCancel_button, "AdvStratCancel_button");
            this.AdvStratCancel_button.Name = "AdvStratCancel_button";
            this.AdvStratCancel_button.Click += new System.EventHandler(this.AdvStratCancel_button_Click);
            // 
            // AdvStratReset_button
            // 
            resources.ApplyResources(this.AdvStratReset_button, "AdvStratReset_button");
            this.AdvStratReset_button.Name = "AdvStratReset_button";
            this.AdvStratReset_button.Click += new System.EventHandler(this.AdvStratReset_button_Click);
            // 
            // AdvStratOK_button
            // 
            resources.ApplyResources(this.AdvStratOK_button, "AdvStratOK_button");
            this.AdvStratOK_button.Name = "AdvStratOK_button";
            this.AdvStratOK_button.Click += new System.EventHandler(this.AdvStratOK_button_Click);
            resources.ApplyResources(this.NLPStrategy_button, "NLPStrategy_button");
            this.NLPStrategy_button.Click += new System.EventHandler(this.NLPStrategy_button_Click);
            resources.ApplyResources(this.BoundUpdateCandConfig_button, "BoundUpdateCandConfig_button");
            this.BoundUpdateCandConfig_button.Click += new System.EventHandler(this.BoundUpdateCandConfig_button_Click);
            resources.ApplyResources(this.AlgorithmStrategy_button, "AlgorithmStrategy_button");
            this.AlgorithmStrategy_button.Click += new System.EventHandler(this.AlgorithmStrategy_button_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.GenConfigTab);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GOOptionsForm";
            this.GenConfigTab.ResumeLayout(false);
            this.GOConfigAlgTab.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NumPasses_numericUpDown)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.GOConfigGenOptTab.ResumeLayout(false);
            this.RLTgroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.GOAdvBndUpdTab.ResumeLayout(false);
            this.CandSelectThresh_groupBox.ResumeLayout(false);
            this.CandSelectThresh_groupBox.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ScreenUpdateGroupBox.ResumeLayout(false);
            this.GOAdvStrategyTab.ResumeLayout(false);
            this.GOAdvStrategyTab.PerformLayout();
            this.CR_RLTDeactStrategy_groupbox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region general routines

		/// <summary>
		/// (GenWVarBnds_checkBox_CheckedChanged) : transfers the check box state to the generation controls.
		/// </summary>
		private void GenWVarBnds_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Stores 1 or 0 only. RefreshFieldContent shows any positive value as checked.
			if (GenWVarBnds_checkBox.Checked)
				pGenControl.IncludeWVarBounds = 1;
			else
				pGenControl.IncludeWVarBounds = 0;
		}

		/// <summary>
		/// Writes the box state into AllowObjectiveInRLTGen. RefreshFieldContent shows that value
		/// back without change.
		/// </summary>
		private void AllowRLTObj_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (AllowRLTObj_checkBox.Checked)
				pGenControl.AllowObjectiveInRLTGen = true;
			else
				pGenControl.AllowObjectiveInRLTGen = false;
		}
		/// <summary>
		/// The nine transform handlers share one pattern. Checking a box stores true and unchecks
		/// NoTransforms, whose handler then sets TransformOriginal true. Unchecking stores false
		/// only and leaves NoTransforms alone, so clearing every box one by one does not set
		/// TransformOriginal false.
		/// </summary>
		private void RBALSub_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (RBALSub_checkBox.Checked)
			{
				pGenControl.PerformRBALSubstitutions = true;
				// If NoTransforms is already unchecked, no event is raised and the chain stops
				// here.
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformRBALSubstitutions = false;
			}
		}

		/// <summary>
		/// Same check-clears-NoTransforms pattern, for PerformGenLinSubstitutions.
		/// </summary>
		private void GenLinEqElim_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(GenLinEqElim_checkBox.Checked)
			{
				pGenControl.PerformGenLinSubstitutions = true;
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformGenLinSubstitutions = false;
			}
		}

		/// <summary>
		/// Same pattern, for PerformNLReplacements. The designer leaves this box unchecked by
		/// default.
		/// </summary>
		private void OneBilinRepl_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(OneBilinRepl_checkBox.Checked)
			{
				pGenControl.PerformNLReplacements = true;
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformNLReplacements = false;
			}
		}

		/// <summary>
		/// Same pattern, for PerformFixedVariableEliminations.
		/// </summary>
		private void FixedVarElim_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(FixedVarElim_checkBox.Checked)
			{
				pGenControl.PerformFixedVariableEliminations = true;
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformFixedVariableEliminations = false;
			}
		}

		/// <summary>
		/// Same pattern, for PerformSingletonRowEliminations.
		/// </summary>
		private void SingletonRowElim_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(SingletonRowElim_checkBox.Checked)
			{
				pGenControl.PerformSingletonRowEliminations = true;
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformSingletonRowEliminations = false;
			}
		}

		/// <summary>
		/// Checking clears TransformOriginal and all nine transform boxes. Each box handler then
		/// sees an unchecked box and only stores false, so none of them re-enters this handler.
		/// Unchecking sets TransformOriginal true but leaves the nine boxes and their flags
		/// unchanged.
		/// </summary>
		private void NoTransforms_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(NoTransforms_checkBox.Checked)
			{
				pGenControl.TransformOriginal = false;
				RBALSub_checkBox.Checked = false;
				GenLinEqElim_checkBox.Checked = false;
				OneBilinRepl_checkBox.Checked = false;
				FixedVarElim_checkBox.Checked = false;
				SingletonRowElim_checkBox.Checked = false;
				SplitRangeRows_checkBox.Checked = false;
				MRLTDecomp_checkBox.Checked = false;
				TrilinearityReduction_checkBox.Checked = false;
				QualityBndAnalysis_checkBox.Checked = false;
			} else {
				pGenControl.TransformOriginal = true;
			}
		}

		/// <summary>
		/// Same check-clears-NoTransforms pattern, for PerformRangeRowSplitting.
		/// </summary>
		private void SplitRangeRows_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(SplitRangeRows_checkBox.Checked)
			{
				pGenControl.PerformRangeRowSplitting = true;
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformRangeRowSplitting = false;
			}
		}

		/// <summary>
		/// Same pattern, for PerformPinchedQualityBndAnalysis.
		/// </summary>
		private void QualityBndAnalysis_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(QualityBndAnalysis_checkBox.Checked)
			{
				pGenControl.PerformPinchedQualityBndAnalysis = true;
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformPinchedQualityBndAnalysis = false;
			}
		}

		/// <summary>
		/// Same pattern, for PerformMultiBlTermRowsReduction.
		/// </summary>
		private void MRLTDecomp_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(MRLTDecomp_checkBox.Checked)
			{
				pGenControl.PerformMultiBlTermRowsReduction = true;
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformMultiBlTermRowsReduction = false;
			}
		}

		/// <summary>
		/// Same pattern, for PerformTrilinearReductionToBilinear.
		/// </summary>
		private void TrilinearityReduction_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(TrilinearityReduction_checkBox.Checked)
			{
				pGenControl.PerformTrilinearReductionToBilinear = true;
				NoTransforms_checkBox.Checked = false;
			} else {
				pGenControl.PerformTrilinearReductionToBilinear = false;
			}
		}


		/// <summary>
		/// (NLPResolveToltextbox_Leave) : after entering NLP resolve tolerance, this routine repeats
		/// the displayed value if value not valid (i.e., negative).
		/// </summary>
		private void NLPResolveToltextbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(NLPResolveToltextbox.Text);
				if(temp >= 0 ) gpAlgControls.NLPResolveTolerance = temp;
				else NLPResolveToltextbox.Text = gpAlgControls.NLPResolveTolerance.ToString();
			}
			catch (Exception)
			{
				// The highlight shows only while the modal message box is open, because the colour
				// is reset as soon as MessageBox.Show returns.
				NLPResolveToltextbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				NLPResolveToltextbox.BackColor = SystemColors.Window;
				NLPResolveToltextbox.Text = gpAlgControls.NLPResolveTolerance.ToString();
			}
		}

		/// <summary>
		/// Same parse-and-restore pattern as NLPResolveToltextbox_Leave, applied to
		/// MultiPassStopTolerance.
		/// </summary>
		private void DeltaNormStopToltextbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(DeltaNormStopToltextbox.Text);
				if(temp >= 0 ) gpAlgControls.MultiPassStopTolerance = temp;
				else DeltaNormStopToltextbox.Text = gpAlgControls.MultiPassStopTolerance.ToString();
			}
			catch (Exception)
			{
				DeltaNormStopToltextbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				DeltaNormStopToltextbox.BackColor = SystemColors.Window;
				DeltaNormStopToltextbox.Text = gpAlgControls.MultiPassStopTolerance.ToString();
			}
		}

		/// <summary>
		/// Same pattern, applied to OptimalityGapStopTolerance. Zero is accepted.
		/// </summary>
		private void OptGapStopTol_textbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(OptGapStopTol_textbox.Text);
				if(temp >= 0 ) gpAlgControls.OptimalityGapStopTolerance = temp;
				else OptGapStopTol_textbox.Text = gpAlgControls.OptimalityGapStopTolerance.ToString();
			}
			catch (Exception)
			{
				OptGapStopTol_textbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				OptGapStopTol_textbox.BackColor = SystemColors.Window;
				OptGapStopTol_textbox.Text = gpAlgControls.OptimalityGapStopTolerance.ToString();
			}
		}

		/// <summary>
		/// Same pattern, applied to RelativeDeltaCRObjValTol.
		/// </summary>
		private void CRDeltaObjStopTol_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(CRDeltaObjStopTol_textBox.Text);
				if(temp >= 0 ) gpAlgControls.RelativeDeltaCRObjValTol = temp;
				else CRDeltaObjStopTol_textBox.Text = gpAlgControls.RelativeDeltaCRObjValTol.ToString();
			}
			catch (Exception)
			{
				CRDeltaObjStopTol_textBox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				CRDeltaObjStopTol_textBox.BackColor = SystemColors.Window;
				CRDeltaObjStopTol_textBox.Text = gpAlgControls.RelativeDeltaCRObjValTol.ToString();
			}
		}

		/// <summary>
		/// Opens BoundUpdateOptionsForm modally on the algorithm controls. ShowDialog blocks until
		/// that form closes, so RefreshFieldContent then shows whatever it left in the option
		/// objects.
		/// </summary>
		private void BoundUpdateCandConfig_button_Click(object sender, System.EventArgs e)
		{
			// instantiate form that offers configuration for dynamic LP updates ...
			BoundUpdateOptionsForm optionsForm = new BoundUpdateOptionsForm(gpAlgControls);
			// ... and finally show the form
			optionsForm.ShowDialog();
			RefreshFieldContent();
		}

		/// <summary>
		/// Closes without restoring anything, because every edit was already written into the
		/// option objects.
		/// </summary>
		private void AlgClosebutton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Closes the same way as AlgClosebutton_Click.
		/// </summary>
		private void GenClosebutton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Same modal-then-refresh sequence as BoundUpdateCandConfig_button_Click, here for
		/// GOAlgorithmStrategyForm.
		/// </summary>
		private void AlgorithmStrategy_button_Click(object sender, System.EventArgs e)
		{
			GOAlgorithmStrategyForm gpAlgorithmStratForm = new GOAlgorithmStrategyForm(gpAlgControls);
			gpAlgorithmStratForm.ShowDialog();
			RefreshFieldContent();
		}

		#endregion

        /// <summary>
		/// (ShowGenericMultiStartFormOrig) : fills the multistart option arrays from the algorithm
		///   controls, shows a MultiStartOptionsForm with these and hard-coded defaults, and copies
		///   the edited settings back to the algorithm controls.
		/// </summary>
		private void ShowGenericMultiStartFormOrig()
		{
            // The double array gets length i_ms_DistanceFilter, which is 10, and the int array
            // gets 20. The -1E+35 and -999 fills happen only on first allocation and remain only
            // in slots that are never assigned below.
            if (msDOptArray == null)
            {
                msDOptArray = new Double[i_ms_DistanceFilter];
                for (int i = 0; i < i_ms_DistanceFilter; i++)
                    msDOptArray[i] = -1E+35;
            }
            if (msIOptArray == null)
            {
                msIOptArray = new int[20];
                for (int i = 0; i < 20; i++)
                    msIOptArray[i] = -999;
            }

            // Loads the 18 integer settings into slots 0 to 17. After a first allocation, slots 18
            // and 19 keep -999.
            msIOptArray[i_ms_MaxSolve1stCall] = gpAlgControls.MultiStart1stNLPLimit;
            msIOptArray[i_ms_MaxSolveNon1stCall] = gpAlgControls.MultiStartNon1stNLPLimit;
            msIOptArray[i_ms_MaxSolverTime] = gpAlgControls.MultiStartMaxSolverTime;
            msIOptArray[i_ms_MaxSolverCallNoImp] = gpAlgControls.MultiStartMaxSolverNoImprove;
            msIOptArray[i_ms_RandSeed] = gpAlgControls.MultiStartRandSeed;
            msIOptArray[i_ms_PtDistrFunc] = gpAlgControls.MultiStartPointDistFunc;
            msIOptArray[i_ms_VarsToRandomize] = gpAlgControls.MultiStarVarToRandomize;
            msIOptArray[i_ms_MaxLocalPtSaved] = gpAlgControls.MultiStartMaxLocalSave;
            msIOptArray[i_ms_MaxTrialPt] = gpAlgControls.MultiStartMaxTrialPoints;
            msIOptArray[i_ms_MeritFilter] = gpAlgControls.MultiStartMeritFilter;
            msIOptArray[i_ms_DistanceFilter] = gpAlgControls.MultiStartDistFilter;
            msIOptArray[i_ms_BasinOverlap] = gpAlgControls.MultiStartBasinOverlap;
            msIOptArray[i_ms_K1] = gpAlgControls.MultiStartK1;
            msIOptArray[i_ms_K2] = gpAlgControls.MultiStartK2;
            msIOptArray[i_ms_WaitCycle] = gpAlgControls.MultiStartWaitCycle;
            msIOptArray[i_ms_CompareAlg] = gpAlgControls.MultiStartCompareAlg;
            msIOptArray[i_ms_LinearMerit] = gpAlgControls.MultiStartLinearMerit;
            msIOptArray[i_ms_ShowPlot] = gpAlgControls.MultiStartShowPlot;

            // Loads the seven double settings into slots 0 to 6. After a first allocation, slots 7
            // to 9 keep -1E+35.
            msDOptArray[i_ms_DistanceFactor] = gpAlgControls.MultiStartDistFactor;
            msDOptArray[i_ms_BasinDecrease] = gpAlgControls.MultiStartBasinDecrease;
            msDOptArray[i_ms_ThreshDecrease] = gpAlgControls.MultiStartThresholdDecrease;
            msDOptArray[i_ms_CompareTol] = gpAlgControls.MultiStartCompareTol;
            msDOptArray[i_ms_MinPlotValue] = gpAlgControls.MultiStartMinPlotValue;
            msDOptArray[i_ms_YAxisMinFixed] = gpAlgControls.MultiStartYAxisMinFixed;
            msDOptArray[i_ms_YAxisMinValue] = gpAlgControls.MultiStartYAxisMinValue;

            // Defaults are rebuilt on every call. Unset slots stay 0, including the double
            // defaults for YAxisMinFixed and YAxisMinValue.
            msDefaultDOptArray = new double[i_ms_DistanceFilter];
            msDefaultIOptArray = new int[20];

            msDefaultIOptArray[i_ms_MaxSolve1stCall] = 20;
            msDefaultIOptArray[i_ms_MaxSolveNon1stCall] = 0;
            msDefaultIOptArray[i_ms_MaxSolverTime] = 1000;
            msDefaultIOptArray[i_ms_MaxSolverCallNoImp] = 20;
            msDefaultIOptArray[i_ms_RandSeed] = 123456789;
            msDefaultIOptArray[i_ms_PtDistrFunc] = 0;
            msDefaultIOptArray[i_ms_VarsToRandomize] = 0;
            msDefaultIOptArray[i_ms_MaxLocalPtSaved] = 10;
            msDefaultIOptArray[i_ms_MaxTrialPt] = 1000;
            msDefaultIOptArray[i_ms_MeritFilter] = 2;
            msDefaultIOptArray[i_ms_DistanceFilter] = 2;
            msDefaultIOptArray[i_ms_BasinOverlap] = 1;
            msDefaultIOptArray[i_ms_K1] = 400;
            msDefaultIOptArray[i_ms_K2] = 10;
            msDefaultIOptArray[i_ms_WaitCycle] = 20;
            msDefaultIOptArray[i_ms_CompareAlg] = 2;
            msDefaultIOptArray[i_ms_LinearMerit] = 0;
            msDefaultIOptArray[i_ms_ShowPlot] = 1;

            msDefaultDOptArray[i_ms_DistanceFactor] = 1.0;
            msDefaultDOptArray[i_ms_BasinDecrease] = 0.2;
            msDefaultDOptArray[i_ms_ThreshDecrease] = 0.2;
            msDefaultDOptArray[i_ms_CompareTol] = 0.001;
            msDefaultDOptArray[i_ms_MinPlotValue] = -1E+6;

			// The value arrays are passed by ref, so the sub-form may replace either one. The
			// copy-back below reads whatever the fields hold when ShowDialog returns, whichever
			// way the sub-form was closed.
			MultiStartOptionsForm optionsForm = new MultiStartOptionsForm(ref msIOptArray, ref msDOptArray, msDefaultIOptArray, msDefaultDOptArray);
			optionsForm.ShowDialog();
			optionsForm.Dispose();

            // Every slot is copied back into its matching property, so entries the user did not
            // change are rewritten with the same value.
            gpAlgControls.MultiStart1stNLPLimit = msIOptArray[i_ms_MaxSolve1stCall];
            gpAlgControls.MultiStartNon1stNLPLimit = msIOptArray[i_ms_MaxSolveNon1stCall];
            gpAlgControls.MultiStartMaxSolverTime = msIOptArray[i_ms_MaxSolverTime];
            gpAlgControls.MultiStartMaxSolverNoImprove = msIOptArray[i_ms_MaxSolverCallNoImp];
            gpAlgControls.MultiStartRandSeed = msIOptArray[i_ms_RandSeed];
            gpAlgControls.MultiStartPointDistFunc = msIOptArray[i_ms_PtDistrFunc];
            gpAlgControls.MultiStarVarToRandomize = msIOptArray[i_ms_VarsToRandomize];
            gpAlgControls.MultiStartMaxLocalSave = msIOptArray[i_ms_MaxLocalPtSaved];
            gpAlgControls.MultiStartMaxTrialPoints = msIOptArray[i_ms_MaxTrialPt];
            gpAlgControls.MultiStartMeritFilter = msIOptArray[i_ms_MeritFilter];
            gpAlgControls.MultiStartDistFilter = msIOptArray[i_ms_DistanceFilter];
            gpAlgControls.MultiStartBasinOverlap = msIOptArray[i_ms_BasinOverlap];
            gpAlgControls.MultiStartK1 = msIOptArray[i_ms_K1];
            gpAlgControls.MultiStartK2 = msIOptArray[i_ms_K2];
            gpAlgControls.MultiStartWaitCycle = msIOptArray[i_ms_WaitCycle];
            gpAlgControls.MultiStartCompareAlg = msIOptArray[i_ms_CompareAlg];
            gpAlgControls.MultiStartLinearMerit = msIOptArray[i_ms_LinearMerit];
            gpAlgControls.MultiStartShowPlot = msIOptArray[i_ms_ShowPlot];
            
            gpAlgControls.MultiStartDistFactor = msDOptArray[i_ms_DistanceFactor];
            gpAlgControls.MultiStartBasinDecrease = msDOptArray[i_ms_BasinDecrease];
            gpAlgControls.MultiStartThresholdDecrease = msDOptArray[i_ms_ThreshDecrease];
            gpAlgControls.MultiStartCompareTol = msDOptArray[i_ms_CompareTol];
            gpAlgControls.MultiStartMinPlotValue = msDOptArray[i_ms_MinPlotValue];
            gpAlgControls.MultiStartYAxisMinFixed = msDOptArray[i_ms_YAxisMinFixed];
            gpAlgControls.MultiStartYAxisMinValue = msDOptArray[i_ms_YAxisMinValue];
		}
        /// <summary>
        /// new function to show current multistart options from the new GPoolAlgorithmControl structures
        /// </summary>
		private void ShowGenericMultiStartForm()
		{
            // The default arrays are allocated together with their value arrays, and only while
            // the value array is still null.
            if (msDOptArray == null)
            {
                msDOptArray = new Double[PimsGOalgorithm.GPoolAlgorithmControl.NumDblMultiStartOptionEntries];
                msDefaultDOptArray = new Double[PimsGOalgorithm.GPoolAlgorithmControl.NumDblMultiStartOptionEntries];
            }
            if (msIOptArray == null)
            {
                msIOptArray = new int[PimsGOalgorithm.GPoolAlgorithmControl.NumIntMultiStartOptionEntries];
                msDefaultIOptArray = new int[PimsGOalgorithm.GPoolAlgorithmControl.NumIntMultiStartOptionEntries];
            }
            // When an active array exists, the multistart settings form one contiguous slice
            // starting at IdxI_MultiStart1stNLPLimit, copied to slot 0 onward. For example, if
            // that index were 30 and the slice held 18 entries, entries 30 to 47 would be shown,
            // with their defaults taken from the same positions.
            if (gpAlgControls.ActiveIntOptionsArray != null)
            {
                System.Array.Copy(gpAlgControls.ActiveIntOptionsArray, PimsGOalgorithm.GPoolAlgorithmControl.IdxI_MultiStart1stNLPLimit, msIOptArray, 0,
                                  PimsGOalgorithm.GPoolAlgorithmControl.NumIntMultiStartOptionEntries);
                System.Array.Copy(gpAlgControls.DefaultIntOptionsArray, PimsGOalgorithm.GPoolAlgorithmControl.IdxI_MultiStart1stNLPLimit, msDefaultIOptArray, 0,
                                  PimsGOalgorithm.GPoolAlgorithmControl.NumIntMultiStartOptionEntries);
            }
            else
            {
                // Without an active array, the properties fill the slots by the i_ms_ constants,
                // while the defaults still come from the DefaultIntOptionsArray slice. Both
                // layouts must therefore list the settings in the same order.
                msIOptArray[i_ms_MaxSolve1stCall] = gpAlgControls.MultiStart1stNLPLimit;
                msIOptArray[i_ms_MaxSolveNon1stCall] = gpAlgControls.MultiStartNon1stNLPLimit;
                msIOptArray[i_ms_MaxSolverTime] = gpAlgControls.MultiStartMaxSolverTime;
                msIOptArray[i_ms_MaxSolverCallNoImp] = gpAlgControls.MultiStartMaxSolverNoImprove;
                msIOptArray[i_ms_RandSeed] = gpAlgControls.MultiStartRandSeed;
                msIOptArray[i_ms_PtDistrFunc] = gpAlgControls.MultiStartPointDistFunc;
                msIOptArray[i_ms_VarsToRandomize] = gpAlgControls.MultiStarVarToRandomize;
                msIOptArray[i_ms_MaxLocalPtSaved] = gpAlgControls.MultiStartMaxLocalSave;
                msIOptArray[i_ms_MaxTrialPt] = gpAlgControls.MultiStartMaxTrialPoints;
                msIOptArray[i_ms_MeritFilter] = gpAlgControls.MultiStartMeritFilter;
                msIOptArray[i_ms_DistanceFilter] = gpAlgControls.MultiStartDistFilter;
                msIOptArray[i_ms_BasinOverlap] = gpAlgControls.MultiStartBasinOverlap;
                msIOptArray[i_ms_K1] = gpAlgControls.MultiStartK1;
                msIOptArray[i_ms_K2] = gpAlgControls.MultiStartK2;
                msIOptArray[i_ms_WaitCycle] = gpAlgControls.MultiStartWaitCycle;
                msIOptArray[i_ms_CompareAlg] = gpAlgControls.MultiStartCompareAlg;
                msIOptArray[i_ms_LinearMerit] = gpAlgControls.MultiStartLinearMerit;
                msIOptArray[i_ms_ShowPlot] = gpAlgControls.MultiStartShowPlot;
                System.Array.Copy(gpAlgControls.DefaultIntOptionsArray, PimsGOalgorithm.GPoolAlgorithmControl.IdxI_MultiStart1stNLPLimit, msDefaultIOptArray, 0,
                                  PimsGOalgorithm.GPoolAlgorithmControl.NumIntMultiStartOptionEntries);
            }
            // The double settings follow the same rule, keyed on ActiveDbleOptionsArray and the
            // slice at IdxD_MultiStartDistFactor.
            if (gpAlgControls.ActiveDbleOptionsArray != null)
            {
                System.Array.Copy(gpAlgControls.ActiveDbleOptionsArray, PimsGOalgorithm.GPoolAlgorithmControl.IdxD_MultiStartDistFactor, msDOptArray, 0,
                                  PimsGOalgorithm.GPoolAlgorithmControl.NumDblMultiStartOptionEntries);
                System.Array.Copy(gpAlgControls.DefaultDbleOptionsArray, PimsGOalgorithm.GPoolAlgorithmControl.IdxD_MultiStartDistFactor, msDefaultDOptArray, 0,
                                  PimsGOalgorithm.GPoolAlgorithmControl.NumDblMultiStartOptionEntries);
            }
            else
            {
                msDOptArray[i_ms_DistanceFactor] = gpAlgControls.MultiStartDistFactor;
                msDOptArray[i_ms_BasinDecrease] = gpAlgControls.MultiStartBasinDecrease;
                msDOptArray[i_ms_ThreshDecrease] = gpAlgControls.MultiStartThresholdDecrease;
                msDOptArray[i_ms_CompareTol] = gpAlgControls.MultiStartCompareTol;
                msDOptArray[i_ms_MinPlotValue] = gpAlgControls.MultiStartMinPlotValue;
                msDOptArray[i_ms_YAxisMinFixed] = gpAlgControls.MultiStartYAxisMinFixed;
                msDOptArray[i_ms_YAxisMinValue] = gpAlgControls.MultiStartYAxisMinValue;
                System.Array.Copy(gpAlgControls.DefaultDbleOptionsArray, PimsGOalgorithm.GPoolAlgorithmControl.IdxD_MultiStartDistFactor, msDefaultDOptArray, 0,
                                  PimsGOalgorithm.GPoolAlgorithmControl.NumDblMultiStartOptionEntries);
            }
			// Blocks until the sub-form closes. Its result is not examined, so the array contents
			// at that moment are written back.
			MultiStartOptionsForm optionsForm = new MultiStartOptionsForm(ref msIOptArray, ref msDOptArray, msDefaultIOptArray, msDefaultDOptArray);
			optionsForm.ShowDialog();
			optionsForm.Dispose();
            // The write-back path is chosen by the int array alone. In this branch both slices are
            // copied back into the active arrays before SetOptionsFromArrays is called on the
            // algorithm controls.
            if (gpAlgControls.ActiveIntOptionsArray != null)
            {
                System.Array.Copy(msIOptArray, 0, gpAlgControls.ActiveIntOptionsArray, PimsGOalgorithm.GPoolAlgorithmControl.IdxI_MultiStart1stNLPLimit,
                                  PimsGOalgorithm.GPoolAlgorithmControl.NumIntMultiStartOptionEntries);
                System.Array.Copy(msDOptArray, 0, gpAlgControls.ActiveDbleOptionsArray, PimsGOalgorithm.GPoolAlgorithmControl.IdxD_MultiStartDistFactor,
                                  PimsGOalgorithm.GPoolAlgorithmControl.NumDblMultiStartOptionEntries);
                gpAlgControls.SetOptionsFromArrays();
            }
            else
            {
                // Without an active array, each property is written from its i_ms_ slot, the same
                // mapping used to fill the slots above.
                gpAlgControls.MultiStart1stNLPLimit = msIOptArray[i_ms_MaxSolve1stCall];
                gpAlgControls.MultiStartNon1stNLPLimit = msIOptArray[i_ms_MaxSolveNon1stCall];
                gpAlgControls.MultiStartMaxSolverTime = msIOptArray[i_ms_MaxSolverTime];
                gpAlgControls.MultiStartMaxSolverNoImprove = msIOptArray[i_ms_MaxSolverCallNoImp];
                gpAlgControls.MultiStartRandSeed = msIOptArray[i_ms_RandSeed];
                gpAlgControls.MultiStartPointDistFunc = msIOptArray[i_ms_PtDistrFunc];
                gpAlgControls.MultiStarVarToRandomize = msIOptArray[i_ms_VarsToRandomize];
                gpAlgControls.MultiStartMaxLocalSave = msIOptArray[i_ms_MaxLocalPtSaved];
                gpAlgControls.MultiStartMaxTrialPoints = msIOptArray[i_ms_MaxTrialPt];
                gpAlgControls.MultiStartMeritFilter = msIOptArray[i_ms_MeritFilter];
                gpAlgControls.MultiStartDistFilter = msIOptArray[i_ms_DistanceFilter];
                gpAlgControls.MultiStartBasinOverlap = msIOptArray[i_ms_BasinOverlap];
                gpAlgControls.MultiStartK1 = msIOptArray[i_ms_K1];
                gpAlgControls.MultiStartK2 = msIOptArray[i_ms_K2];
                gpAlgControls.MultiStartWaitCycle = msIOptArray[i_ms_WaitCycle];
                gpAlgControls.MultiStartCompareAlg = msIOptArray[i_ms_CompareAlg];
                gpAlgControls.MultiStartLinearMerit = msIOptArray[i_ms_LinearMerit];
                gpAlgControls.MultiStartShowPlot = msIOptArray[i_ms_ShowPlot];
                gpAlgControls.MultiStartDistFactor = msDOptArray[i_ms_DistanceFactor];
                gpAlgControls.MultiStartBasinDecrease = msDOptArray[i_ms_BasinDecrease];
                gpAlgControls.MultiStartThresholdDecrease = msDOptArray[i_ms_ThreshDecrease];
                gpAlgControls.MultiStartCompareTol = msDOptArray[i_ms_CompareTol];
                gpAlgControls.MultiStartMinPlotValue = msDOptArray[i_ms_MinPlotValue];
                gpAlgControls.MultiStartYAxisMinFixed = msDOptArray[i_ms_YAxisMinFixed];
                gpAlgControls.MultiStartYAxisMinValue = msDOptArray[i_ms_YAxisMinValue];
            }
		}


		/// <summary>
		/// Shows the multistart dialog through ShowGenericMultiStartForm. Unlike the other sub-form
		/// buttons, this one does not call RefreshFieldContent afterwards.
		/// </summary>
		private void MSOptionForm_button_Click(object sender, System.EventArgs e)
		{
			ShowGenericMultiStartForm();
		}

		/// <summary>
		/// Same modal-then-refresh sequence as the other sub-form buttons, here for
		/// NLPStrategyForm.
		/// </summary>
		private void NLPStrategy_button_Click(object sender, System.EventArgs e)
		{
            NLPStrategyForm nlpStrategyForm = new NLPStrategyForm(gpAlgControls);
            nlpStrategyForm.ShowDialog();
            RefreshFieldContent();
		}

		/// <summary>
		/// SelectedIndex is stored directly as SummaryLevel, from 0 for None to 4 for Debug, and
		/// both logging flags follow it. A cleared selection would store -1 and turn logging off.
		/// </summary>
		private void SummaryLev_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			pGenControl.SummaryLevel = this.SummaryLev_comboBox.SelectedIndex;
			if(pGenControl.SummaryLevel == 4) // debug
			{
				gpAlgControls.LogBoundUpdateMatrixEdits = true;
				gpAlgControls.LogRLTDropping = true;
			} else {
				gpAlgControls.LogBoundUpdateMatrixEdits = false;
				gpAlgControls.LogRLTDropping = false;
			}
		}

		/// <summary>
		/// Wired to both ValueChanged and Leave. The decimal-to-int cast truncates toward zero, so
		/// a value of 2.9 would store 2. It reaches the bound-update controls through
		/// gpAlgControls, not the cached algBndUpdControls.
		/// </summary>
		private void NumPasses_numericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.AlgBoundUpdateControls.NumberBoundUpdatePasses = (int) NumPasses_numericUpDown.Value;
		}

		/// <summary>
		/// Casts the index straight to the enum, so the item order set in the constructor decides
		/// the stored mode.
		/// </summary>
		private void DynLPUpdMode_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.CRMatrixUpdateMode = 
				(PimsGOalgorithm.GPoolAlgorithmControl.eCRMatrixUpdateMode) DynLPUpdMode_comboBox.SelectedIndex;
		}

		/// <summary>
		/// Casts the index straight to eMultiStartStrategy, relying on the item order set in the
		/// constructor.
		/// </summary>
		private void MSStrategy_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.MultiStartStrategy = 
				(PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy) this.MSStrategy_comboBox.SelectedIndex;
		}

		/// <summary>
		/// Loads defaults into the algorithm and bound-update controls only, leaving generation
		/// settings untouched, and then re-reads every widget.
		/// </summary>
		private void AlgReset_button_Click(object sender, System.EventArgs e)
		{
			this.gpAlgControls.SetParamsToDefaults();
			this.algBndUpdControls.SetParamsToDefaults();
			RefreshFieldContent();
		}

		/// <summary>
		/// Every Cancel button restores all three option objects, whichever tab it sits on, and
		/// then closes the form.
		/// </summary>
		private void AlgCancel_button_Click(object sender, System.EventArgs e)
		{
			this.gpAlgControls.RestoreInitialParams();
			this.algBndUpdControls.RestoreInitialParams();
			this.pGenControl.RestoreInitialParams();
			this.Close();
		}

		/// <summary>
		/// Closes only, because the handlers already wrote every change.
		/// </summary>
		private void BndUpdOK_button_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Does the same as AlgReset_button_Click, from the bound-update tab.
		/// </summary>
		private void BndUpdReset_button_Click(object sender, System.EventArgs e)
		{
			this.gpAlgControls.SetParamsToDefaults();
			this.algBndUpdControls.SetParamsToDefaults();
			RefreshFieldContent();
		}

		private void BndUpdCancel_button_Click(object sender, System.EventArgs e)
		{
			this.gpAlgControls.RestoreInitialParams();
			this.algBndUpdControls.RestoreInitialParams();
			this.pGenControl.RestoreInitialParams();
			this.Close();
		}

		/// <summary>
		/// Resets only the generation controls. RefreshFieldContent then also rewrites the
		/// algorithm logging flags from the reset SummaryLevel.
		/// </summary>
		private void GenReset_button_Click(object sender, System.EventArgs e)
		{
			this.pGenControl.SetParamsToDefaults();
			RefreshFieldContent();
		}

		private void GenCancel_button_Click(object sender, System.EventArgs e)
		{
			this.gpAlgControls.RestoreInitialParams();
			this.algBndUpdControls.RestoreInitialParams();
			this.pGenControl.RestoreInitialParams();
			this.Close();
		}

		/// <summary>
		/// Closes only, keeping every change already written.
		/// </summary>
		private void AdvStratOK_button_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Does the same as AlgReset_button_Click, from the advanced strategy tab.
		/// </summary>
		private void AdvStratReset_button_Click(object sender, System.EventArgs e)
		{
			this.gpAlgControls.SetParamsToDefaults();
			this.algBndUpdControls.SetParamsToDefaults();
			RefreshFieldContent();
		}

		/// <summary>
		/// Does the same as the other Cancel buttons.
		/// </summary>
		private void AdvStratCancel_button_Click(object sender, System.EventArgs e)
		{
			this.gpAlgControls.RestoreInitialParams();
			this.algBndUpdControls.RestoreInitialParams();
			this.pGenControl.RestoreInitialParams();
			this.Close();
		}

		/// <summary>
		/// Indexes 0 to 2 become algorithm codes 1 to 3. A cleared selection, -1, would store 0.
		/// </summary>
		private void CRLPAlg_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.LPAlgorithmBaseCR = CRLPAlg_comboBox.SelectedIndex + 1;
		}

		/// <summary>
		/// Same offset-by-one mapping, into LPAlgorithmBoundUpdates.
		/// </summary>
		private void BndUpdLPAlg_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.LPAlgorithmBoundUpdates = BndUpdLPAlg_comboBox.SelectedIndex + 1;
		}

		/// <summary>
		/// Keep this enabling in step with the matching block in RefreshFieldContent. Only the
		/// priority list, the threshold group and three checkboxes depend on it; the screening and
		/// drop settings stay editable in both modes.
		/// </summary>
		private void OrigMode_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(OrigMode_checkbox.Checked)
			{
				this.algBndUpdControls.OriginalModeCandidateList = true;
				this.CandSelecOrderPrio_comboBox.Enabled = false;
				this.CandSelectThresh_groupBox.Enabled = false;
				this.PadListToMax_checkbox.Enabled = false;
				this.CombineSelCrit_checkbox.Enabled = false;
				this.ActiveRLTCandListRefresh_checkBox.Enabled = false;
			} else {
				this.algBndUpdControls.OriginalModeCandidateList = false;
				this.CandSelecOrderPrio_comboBox.Enabled = true;
				this.CandSelectThresh_groupBox.Enabled = true;
				this.PadListToMax_checkbox.Enabled = true;
				this.CombineSelCrit_checkbox.Enabled = true;
				this.ActiveRLTCandListRefresh_checkBox.Enabled = true;
			}
		}

		private void CandSelecOrderPrio_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Maps index to filter type, the inverse of the switch in RefreshFieldContent. Any
			// other index, including -1 for a cleared selection, leaves FilterCriterionPriority
			// unchanged.
			switch (this.CandSelecOrderPrio_comboBox.SelectedIndex)
			{
				case 0: 
					this.algBndUpdControls.FilterCriterionPriority = PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTs;
					break;
				case 1:
					this.algBndUpdControls.FilterCriterionPriority = PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTCEs;
					break;
				case 2:
					this.algBndUpdControls.FilterCriterionPriority = PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.BndGradient;
					break;
				case 3:
					this.algBndUpdControls.FilterCriterionPriority = PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ObjContrib;
					break;
				case 4:
					this.algBndUpdControls.FilterCriterionPriority = PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.LargestBndRed;
					break;
				case 5:
					this.algBndUpdControls.FilterCriterionPriority = PimsGOalgorithm.GPoolAlgBoundUpdControl.UpdateSelectionFilterType.OnlyQSPGVars;
					break;
				default:
					break;
			}
			return;
		}

		/// <summary>
		/// The screening flags are independent: checking AllCandidates does not change the four
		/// specific boxes, and each box stores only its own flag.
		/// </summary>
		private void AllCandidates_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.AllCandidates_checkBox.Checked)
				this.algBndUpdControls.UpdatePassScreenAll = true;
			else
				this.algBndUpdControls.UpdatePassScreenAll = false;
		}

		/// <summary>
		/// Stores the box state in UpdatePassScreenPURC.
		/// </summary>
		private void PURCi_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.PURCi_checkBox.Checked)
				this.algBndUpdControls.UpdatePassScreenPURC = true;
			else
				this.algBndUpdControls.UpdatePassScreenPURC = false;
		}

		/// <summary>
		/// Stores the box state in UpdatePassScreenSELL.
		/// </summary>
		private void SELLi_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.SELLi_checkBox.Checked)
				this.algBndUpdControls.UpdatePassScreenSELL = true;
			else
				this.algBndUpdControls.UpdatePassScreenSELL = false;
		}

		/// <summary>
		/// Stores the box state in UpdatePassScreenSxxx.
		/// </summary>
		private void Sxxxi_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.Sxxxi_checkBox.Checked)
				this.algBndUpdControls.UpdatePassScreenSxxx = true;
			else
				this.algBndUpdControls.UpdatePassScreenSxxx = false;
		}

		/// <summary>
		/// Stores the box state in UpdatePassScreenWvar. The designer starts this box checked.
		/// </summary>
		private void WvarScreen_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.WvarScreen_checkBox.Checked)
				this.algBndUpdControls.UpdatePassScreenWvar = true;
			else
				this.algBndUpdControls.UpdatePassScreenWvar = false;
		}

		/// <summary>
		/// Stores the box state directly. The box is disabled while original mode is on, but its
		/// stored value is kept.
		/// </summary>
		private void ActiveRLTCandListRefresh_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.algBndUpdControls.RefreshActiveRLTVarCandListEachPass = 
				this.ActiveRLTCandListRefresh_checkBox.Checked;
		}

		/// <summary>
		/// Also runs when UseRLTDeactivation_checkBox_CheckedChanged unchecks this box, which is
		/// how turning the analysis off clears the stored flag as well.
		/// </summary>
		private void RefreshBURLTSet_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.algBndUpdControls.RefreshActiveRLTConstraintSetBndUpd = 
				this.RefreshBURLTSet_checkBox.Checked;
		}

		/// <summary>
		/// Stores the box state in DropInactiveNRLT.
		/// </summary>
		private void DropNRLT_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(DropNRLT_checkbox.Checked)
				this.algBndUpdControls.DropInactiveNRLT = true;
			else
				this.algBndUpdControls.DropInactiveNRLT = false;
		}

		/// <summary>
		/// Stores the box state in DropInactiveLRLT. The designer starts this box checked.
		/// </summary>
		private void DropLRLT_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(DropLRLT_checkbox.Checked)
				this.algBndUpdControls.DropInactiveLRLT = true;
			else
				this.algBndUpdControls.DropInactiveLRLT = false;
		}

		/// <summary>
		/// Stores the box state in CombineUpdateSelectionCriteria. The box is disabled in original
		/// mode.
		/// </summary>
		private void CombineSelCrit_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(CombineSelCrit_checkbox.Checked)
				this.algBndUpdControls.CombineUpdateSelectionCriteria = true;
			else
				this.algBndUpdControls.CombineUpdateSelectionCriteria = false;
		}

		/// <summary>
		/// Stores the box state in PadActiveSelectionListToMax. The box is disabled in original
		/// mode.
		/// </summary>
		private void PadListToMax_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(PadListToMax_checkbox.Checked)
				this.algBndUpdControls.PadActiveSelectionListToMax = true;
			else
				this.algBndUpdControls.PadActiveSelectionListToMax = false;
		}

		/// <summary>
		/// The index is stored directly, so -1 from a cleared selection would be stored unchanged.
		/// </summary>
		private void RLTCEDropStrategy_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.algBndUpdControls.RLTDroppingCEstrategy = this.RLTCEDropStrategy_comboBox.SelectedIndex;
		}

		/// <summary>
		/// Convert.ToInt32 rejects decimal text such as 12.5 with FormatException and text too
		/// large for an int, such as 3000000000, with OverflowException, and the catch handles
		/// both. A parsed value outside 0 to 100, such as 150, silently restores the stored
		/// percentage.
		/// </summary>
		private void MaxCandidates_textbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				int temp = Convert.ToInt32(MaxCandidates_textbox.Text);
				if(temp >= 0 && temp <= 100 ) 
					this.algBndUpdControls.MaxCandidateVarListSizePct =  temp; 
				else
					MaxCandidates_textbox.Text = this.algBndUpdControls.MaxCandidateVarListSizePct.ToString();
			}
			catch (Exception)
			{
				MaxCandidates_textbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				MaxCandidates_textbox.BackColor = SystemColors.Window;
				MaxCandidates_textbox.Text = this.algBndUpdControls.MaxCandidateVarListSizePct.ToString();
			}
		}

		/// <summary>
		/// Same double parse-and-restore pattern; the value must be 0 or more.
		/// </summary>
		private void LargestBndRedThresh_textbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(this.LargestBndRedThresh_textbox.Text);
				if(temp >= 0 ) this.algBndUpdControls.LargestBndReductionCriterionThreshold = temp;
				else this.LargestBndRedThresh_textbox.Text = this.algBndUpdControls.LargestBndReductionCriterionThreshold.ToString();
			}
			catch (Exception)
			{
				LargestBndRedThresh_textbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				LargestBndRedThresh_textbox.BackColor = SystemColors.Window;
				LargestBndRedThresh_textbox.Text = this.algBndUpdControls.LargestBndReductionCriterionThreshold.ToString();
			}
		}

		/// <summary>
		/// Same pattern, applied to ObjContributionCriterionThreshold.
		/// </summary>
		private void ObjContrThresh_textbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(this.ObjContrThresh_textbox.Text);
				if(temp >= 0 ) this.algBndUpdControls.ObjContributionCriterionThreshold = temp;
				else ObjContrThresh_textbox.Text = this.algBndUpdControls.ObjContributionCriterionThreshold.ToString();
			}
			catch (Exception)
			{
				ObjContrThresh_textbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				ObjContrThresh_textbox.BackColor = SystemColors.Window;
				ObjContrThresh_textbox.Text = this.algBndUpdControls.ObjContributionCriterionThreshold.ToString();
			}
		}

		/// <summary>
		/// Same pattern, applied to MinBoundRangeCriterionThreshold.
		/// </summary>
		private void BoundRangeThresh_textbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(this.BoundRangeThresh_textbox.Text);
				if(temp >= 0 ) this.algBndUpdControls.MinBoundRangeCriterionThreshold = temp;
				else BoundRangeThresh_textbox.Text = this.algBndUpdControls.MinBoundRangeCriterionThreshold.ToString();
			}
			catch (Exception)
			{
				BoundRangeThresh_textbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				BoundRangeThresh_textbox.BackColor = SystemColors.Window;
				BoundRangeThresh_textbox.Text = this.algBndUpdControls.MinBoundRangeCriterionThreshold.ToString();
			}
		}

		/// <summary>
		/// Same pattern, applied to BoundGradientCriterionThreshold.
		/// </summary>
		private void BoundGradientThresh_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(this.BoundGradientThresh_textBox.Text);
				if(temp >= 0 ) this.algBndUpdControls.BoundGradientCriterionThreshold = temp;
				else BoundGradientThresh_textBox.Text = this.algBndUpdControls.BoundGradientCriterionThreshold.ToString();
			}
			catch (Exception)
			{
				BoundGradientThresh_textBox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				BoundGradientThresh_textBox.BackColor = SystemColors.Window;
				BoundGradientThresh_textBox.Text = this.algBndUpdControls.BoundGradientCriterionThreshold.ToString();
			}
		}

		/// <summary>
		/// The index is stored directly in GenRLTOriginalRows: 0 for No, 1 for Yes.
		/// </summary>
		private void NRLTStrategy_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.pGenControl.GenRLTOriginalRows = this.NRLTStrategy_comboBox.SelectedIndex;
		}

		/// <summary>
		/// The index is stored directly in GenRLTCollateralLinear.
		/// </summary>
		private void LRLTStrategy_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.pGenControl.GenRLTCollateralLinear = this.LRLTStrategy_comboBox.SelectedIndex;
		}

		/// <summary>
		/// Cases 1, 2 and the default also clear MRLTFullQSetMultiply, while case 0 leaves it as it
		/// is. Any index other than 1 or 2, including -1, stores NoBTRowsMBilinRepl.
		/// </summary>
		private void MRLTStrategy_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (MRLTStrategy_comboBox.SelectedIndex)
			{
				case 0 :
					this.pGenControl.MultiBilinearTermRowStrategy = 
						PimsGOalgorithm.GPoolGenerationControl.eMRLTStrategy.NoBTRowsMBilinRepl;
					break;
				case 1 :
					this.pGenControl.MultiBilinearTermRowStrategy = 
						PimsGOalgorithm.GPoolGenerationControl.eMRLTStrategy.FlowAnalysisQualitySetsOnly;
					pGenControl.MRLTFullQSetMultiply = false;
					break;
				case 2 :
					this.pGenControl.MultiBilinearTermRowStrategy =
						PimsGOalgorithm.GPoolGenerationControl.eMRLTStrategy.FullQualityPartitions;
					pGenControl.MRLTFullQSetMultiply = false;
					break;
				default:
					this.pGenControl.MultiBilinearTermRowStrategy = 
						PimsGOalgorithm.GPoolGenerationControl.eMRLTStrategy.NoBTRowsMBilinRepl;
					pGenControl.MRLTFullQSetMultiply = false;
					break;
			}
		}

		private void UseRLTDeactivation_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turning the analysis off also clears the bound-update refresh flag, and its box.
			this.gpAlgControls.PerformInactiveRLTAnalysisAfterEachBndUpdate = UseRLTDeactivation_checkBox.Checked;
			// Turning the analysis back on does not re-check the refresh box; it stays cleared
			// until the user checks it.
			if(gpAlgControls.PerformInactiveRLTAnalysisAfterEachBndUpdate == false)
				RefreshBURLTSet_checkBox.Checked = false;
		}

		/// <summary>
		/// Stores the box state in RLTviolationTestStrict.
		/// </summary>
		private void StrictRLTViol_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.RLTviolationTestStrict = StrictRLTViol_checkBox.Checked;
		}

		/// <summary>
		/// Stores the box state in CEviolationTestStrict.
		/// </summary>
		private void StrictViolCE_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.CEviolationTestStrict = StrictViolCE_checkBox.Checked;
		}

		/// <summary>
		/// Stores the box state in ApplyCRObjUpperBnd. The bound value itself is edited in
		/// DfltCRObjUpBnd_textBox.
		/// </summary>
		private void ApplyCRObjUppBnd_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.ApplyCRObjUpperBnd = ApplyCRObjUppBnd_checkBox.Checked;
		}

		/// <summary>
		/// Stores the box state in CRselectiveCEdeactivation.
		/// </summary>
		private void SelectiveCEdeact_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.gpAlgControls.CRselectiveCEdeactivation = SelectiveCEdeact_checkBox.Checked;
		}

		private void DfltCRObjUpBnd_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(this.DfltCRObjUpBnd_textBox.Text);
				// Zero and positive bounds are accepted. A negative entry restores the stored
				// value.
				if(temp >= 0 ) this.gpAlgControls.DefaultCRObjUpperBnd = temp;
				else this.DfltCRObjUpBnd_textBox.Text = 
						 gpAlgControls.DefaultCRObjUpperBnd.ToString();
			}
			catch (Exception)
			{
				// Same highlight, message and restore sequence as the other numeric fields.
				DfltCRObjUpBnd_textBox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				DfltCRObjUpBnd_textBox.BackColor = SystemColors.Window;
				DfltCRObjUpBnd_textBox.Text = gpAlgControls.DefaultCRObjUpperBnd.ToString();
			}
		}

		/// <summary>
		/// Empty text is left as it is and nothing is stored. The box can stay blank while
		/// PostCRInactiveRLTAnalysisRepeat keeps its old value until the next refresh.
		/// </summary>
		private void RLTReactivationSucc_textBox_Leave(object sender, System.EventArgs e)
		{
			
			if (RLTReactivationSucc_textBox.Text == "") // avoid exceptions
				return;

			try
			{
				// A negative value restores the stored count; text that is no count is reported.
				int temp = Convert.ToInt32(RLTReactivationSucc_textBox.Text);
				if(temp >= 0 ) this.gpAlgControls.PostCRInactiveRLTAnalysisRepeat = temp;
				else RLTReactivationSucc_textBox.Text = gpAlgControls.PostCRInactiveRLTAnalysisRepeat.ToString();
			}
			catch (Exception)
			{
				RLTReactivationSucc_textBox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				RLTReactivationSucc_textBox.BackColor = SystemColors.Window;
				RLTReactivationSucc_textBox.Text = gpAlgControls.PostCRInactiveRLTAnalysisRepeat.ToString();
			}
		}

		/// <summary>
		/// Same double parse-and-restore pattern; zero and above are stored.
		/// </summary>
		private void RelDeltaSuccCRObjTol_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double temp = Convert.ToDouble(this.RelDeltaSuccCRObjTol_textBox.Text);
				if(temp >= 0 ) this.gpAlgControls.RelativeDeltaSuccCRObjValTol = temp;
				else this.RelDeltaSuccCRObjTol_textBox.Text = 
						 this.gpAlgControls.RelativeDeltaSuccCRObjValTol.ToString();
			}
			catch (Exception)
			{
				RelDeltaSuccCRObjTol_textBox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				RelDeltaSuccCRObjTol_textBox.BackColor = SystemColors.Window;
				RelDeltaSuccCRObjTol_textBox.Text = gpAlgControls.RelativeDeltaSuccCRObjValTol.ToString();
			}
		}

		/// <summary>
		/// Stores 1 or 0 only. RefreshFieldContent shows any nonzero value as checked.
		/// </summary>
		private void CRSuccDeactRLT_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (CRSuccDeactRLT_checkBox.Checked)
				gpAlgControls.CRSuccRLTReDeactivationStrategy = 1;
			else
				gpAlgControls.CRSuccRLTReDeactivationStrategy = 0;
		}

		/// <summary>
		/// Radio buttons in the same group box uncheck each other, so both handlers run when the
		/// choice changes. Only the handler whose button became checked writes, and this one stores
		/// 0.
		/// </summary>
		private void FullDeact_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.FullDeact_radioButton.Checked)
				this.gpAlgControls.CRPartialDeactivationStrategy = 0;
		}

		/// <summary>
		/// Stores 1 when this button becomes checked; its partner's handler ignores the uncheck.
		/// </summary>
		private void KeepActiveRLT_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.KeepActiveRLT_radioButton.Checked)
				this.gpAlgControls.CRPartialDeactivationStrategy = 1;
		}

		/// <summary>
		/// A factor of 0 or more is stored, a negative entry restores the stored factor, and text
		/// that does not parse is reported and then restored.
		/// </summary>
		private void BndUpdObjRlxFactor_textBox_Leave(object sender, System.EventArgs e)
		{
            try
            {
                double temp = Convert.ToDouble(this.BndUpdObjRlxFactor_textBox.Text);
                if (temp >= 0) this.gpAlgControls.LPBoundUpdateObjRelaxFactor = temp;
                else this.BndUpdObjRlxFactor_textBox.Text =
                         this.gpAlgControls.LPBoundUpdateObjRelaxFactor.ToString();
            }
            catch (Exception)
            {
                BndUpdObjRlxFactor_textBox.BackColor = SystemColors.Highlight;
                MessageBox.Show(Strings.InvalidEntryMsg);
                BndUpdObjRlxFactor_textBox.BackColor = SystemColors.Window;
                BndUpdObjRlxFactor_textBox.Text = gpAlgControls.LPBoundUpdateObjRelaxFactor.ToString();
            }
        }
	}
}
