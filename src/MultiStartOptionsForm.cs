/*
 * A Windows Forms dialog that edits multistart solver options kept in two caller-owned arrays, one
 * of integers and one of doubles, indexed by the constants below. The constructor keeps references
 * to those arrays, takes a snapshot of them, fills the combo boxes and calls RefreshFieldContent
 * to load every control. Each text box checks its value and writes it back on Leave, and each
 * check box and combo box writes on change, so the caller's arrays change while the dialog is
 * open. Cancel copies the snapshot back before closing. Reset Defaults copies the default arrays
 * in and reloads the controls. Close only checks the sample count before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PimsGOManagedLibrary
{
	/// <summary>
	/// Summary description for MultiStartOptionsForm.
	/// </summary>
	public class MultiStartOptionsForm: System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox NumMSSamp1stNLP_textBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button Closebutton;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox MS_RandSeed_textBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox MS_K1_textBox;
		private System.Windows.Forms.TextBox MS_K2_textBox;
		private System.Windows.Forms.TextBox MSMaxLocalSolSaved_textBox;
		private System.Windows.Forms.TextBox MS_MaxTrialPt_textBox;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.CheckBox MSBasinOverlap_checkBox;
		private System.Windows.Forms.TextBox MS_BasinDecrease_textBox;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox MS_SolnCompareTol_textBox;
		private System.Windows.Forms.TextBox MS_Threshhold_decr_textBox;

		/// <summary>
		/// msDOptArray and msIOptArray are the caller's own arrays, not copies, so every handler's
		/// write reaches the caller at once. The Initial arrays hold the snapshot that Cancel
		/// restores, and the Default arrays hold what Reset Defaults copies in.
		/// </summary>
		private double[] msDOptArray, msInitialDOptArray, msDefaultDOptArray;
		private int[] msIOptArray, msInitialIOptArray, msDefaultIOptArray;

		/// <summary>
		/// Positions in the integer option array. Check-box options are stored as 1 or 0, and
		/// combo-box options store the selected item index.
		/// </summary>
		const int i_ms_MaxSolve1stCall   =  0;
		/// <summary>
		/// No control of its own; NumMSSamp1stNLP_textBox_Leave writes it together with index 0, so
		/// both hold the same count.
		/// </summary>
		const int i_ms_MaxSolveNon1stCall =  1;
		const int i_ms_MaxSolverTime  =  2;
		const int i_ms_MaxSolverCallNoImp =   3;
		/// <summary>
		/// A seed of -1 is the automatic-seed marker that ticks AutoSeed_checkBox.
		/// </summary>
		const int i_ms_RandSeed =  4;
		const int i_ms_PtDistrFunc    =  5;
		const int i_ms_VarsToRandomize    =  6;
		/// <summary>
		/// The magnitude is the number of local solutions to keep, and a negative value means the
		/// Save box is ticked. For example, -25 shows as 25 with the box checked.
		/// </summary>
		const int i_ms_MaxLocalPtSaved    =  7;
		const int i_ms_MaxTrialPt =  8;
		const int i_ms_MeritFilter =  9;
		const int i_ms_DistanceFilter =  10;
		const int i_ms_BasinOverlap =  11;
		const int i_ms_K1 =  12;
		const int i_ms_K2 =  13;
		const int i_ms_WaitCycle = 14;
		const int i_ms_CompareAlg = 15;
		const int i_ms_LinearMerit = 16;
		const int i_ms_ShowPlot = 17;

		/// <summary>
		/// Positions in the double option array. At index 4, 1e30 means no minimum plot value and
		/// is shown as an empty box.
		/// </summary>
		const int i_ms_DistanceFactor =  0;
		const int i_ms_BasinDecrease  =  1;
		const int i_ms_ThreshDecrease =  2;
		const int i_ms_CompareTol =  3;
		const int i_ms_MinPlotValue   =  4;
		const int i_ms_YAxisMinFixed  =  5;
		const int i_ms_YAxisMinValue  =  6;

		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox MSDistFactor_textBox;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox MSMaxSlvNoImprove_textBox;
		private System.Windows.Forms.TextBox MSMaxTimeLimit_textBox;
		private System.Windows.Forms.Button Cancel_button;
		private System.Windows.Forms.Button ResetDefaults_button;
		private System.Windows.Forms.CheckBox SaveMSSolutions_checkBox;
		private System.Windows.Forms.CheckBox AutoSeed_checkBox;
		private System.Windows.Forms.ComboBox MSDistFunc_comboBox;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.ComboBox MSVarsToRandomize_comboBox;
		private System.Windows.Forms.ComboBox MSMeritFilter_comboBox;
		private System.Windows.Forms.ComboBox MSDistFilter_comboBox;
		private System.Windows.Forms.ComboBox MSSolnCompareAlg_comboBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox minPlotValue;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox MSLinearMerit_checkBox;
		private System.Windows.Forms.CheckBox MS_ShowPlot_checkBox;
		private System.Windows.Forms.TextBox MSWaitCycle_textBox;
		/// <summary>
		/// Edits reach the caller through the kept array references. The int array may have at most
		/// 20 entries and the double array at most 10, or the snapshot copies throw
		/// IndexOutOfRangeException.
		/// </summary>
		public MultiStartOptionsForm(ref int[] iOptArray, 
									 ref double[] dOptArray, 
									 int[] iOptDefltArray, 
									 double[] dOptDefltArray)
		{
			//
			// Required for Windows Form Designer support
			//

			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

			// Runs after the UI culture is copied from the current culture, so
			// ComponentResourceManager loads the resources for that culture.
			InitializeComponent();

			msDOptArray	= dOptArray;
			msIOptArray	= iOptArray;
			msDefaultIOptArray = iOptDefltArray;
			msDefaultDOptArray = dOptDefltArray;

			// The double snapshot's size comes from i_ms_DistanceFilter, which is 10, and the int
			// snapshot uses 20; each must be at least as long as the caller's array.
			msInitialDOptArray = new double[i_ms_DistanceFilter];
			msInitialIOptArray = new int[20];
			for (int c=0; c<msIOptArray.Length; c++)
				msInitialIOptArray[c] = msIOptArray[c];
			for (int c=0; c<msDOptArray.Length; c++)
				msInitialDOptArray[c] = msDOptArray[c];

			// combo boxes:
			MSDistFunc_comboBox.Items.Add(Strings.Uniform);
			// Item order is the stored value, because each SelectedIndexChanged handler writes
			// SelectedIndex straight into the array: Uniform is 0, Normal 1, and so on. Reordering
			// these lines changes the stored numbers.
			MSDistFunc_comboBox.Items.Add(Strings.Normal);
			MSDistFunc_comboBox.Items.Add(Strings.Triangular);
			MSDistFunc_comboBox.Items.Add(Strings.NormalatInitialPoint);
			MSDistFunc_comboBox.Items.Add(Strings.TriangularatInitialPoint);
			MSMeritFilter_comboBox.Items.Add(Strings.Off);
			MSMeritFilter_comboBox.Items.Add(Strings.On);
			MSMeritFilter_comboBox.Items.Add(Strings.Dynamic);
			MSDistFilter_comboBox.Items.Add(Strings.Off);
			MSDistFilter_comboBox.Items.Add(Strings.On);
			MSDistFilter_comboBox.Items.Add(Strings.Dynamic);
			MSSolnCompareAlg_comboBox.Items.Add(Strings.DistanceBased);
			MSSolnCompareAlg_comboBox.Items.Add(Strings.AllVarValues);
			MSSolnCompareAlg_comboBox.Items.Add(Strings.ObjectiveFnValue);
			MSVarsToRandomize_comboBox.Items.Add(Strings.AllVariables);
			MSVarsToRandomize_comboBox.Items.Add(Strings.QualityVars);
			MSVarsToRandomize_comboBox.Items.Add(Strings.NonQualityVars);



			// Must come after the combo boxes are filled, since setting SelectedIndex on an empty
			// ComboBox throws ArgumentOutOfRangeException.
			RefreshFieldContent();

		}

		/// <summary>
		/// Copies every option into its control. Setting control properties fires the wired change
		/// handlers, which write back into the arrays, so this both displays and can rewrite
		/// values.
		/// </summary>
		private void RefreshFieldContent()
		{
			// Setting NumMSSamp1stNLP_textBox.Text below fires its TextChanged handler. For a
			// count of 2 or more, that handler overwrites index 7 and sets index 1 equal to index
			// 0, so index 7 is saved here and put back afterwards. For example, a stored 40 solves
			// with -10 saved solutions would otherwise become 40 or -40, depending on the Save
			// box's earlier state.
			int storsize = msIOptArray[i_ms_MaxLocalPtSaved];

			NumMSSamp1stNLP_textBox.Text = msIOptArray[i_ms_MaxSolve1stCall].ToString();
			MSMaxSlvNoImprove_textBox.Text = msIOptArray[i_ms_MaxSolverCallNoImp].ToString();
			MSMaxTimeLimit_textBox.Text = msIOptArray[i_ms_MaxSolverTime].ToString();
			MS_RandSeed_textBox.Text = msIOptArray[i_ms_RandSeed].ToString();
			// When the state changes, AutoSeed_checkBox_CheckedChanged runs. Checking disables and
			// clears the seed box. Unchecking, for example after Reset Defaults, re-enables the
			// box with the stored seed.
			if (msIOptArray[i_ms_RandSeed] == -1)
				AutoSeed_checkBox.Checked = true;
			else
				AutoSeed_checkBox.Checked = false;

			msIOptArray[i_ms_MaxLocalPtSaved] = storsize;
			MSMaxLocalSolSaved_textBox.Text = (System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved])).ToString();
			MS_MaxTrialPt_textBox.Text = msIOptArray[i_ms_MaxTrialPt].ToString();

			// 1e30 shows as an empty box; any other value is shown with up to six significant
			// digits.
			double mpval = msDOptArray[i_ms_MinPlotValue];
			if (mpval != 1e30)
				minPlotValue.Text = String.Format("{0:G6}",mpval);
			else
				minPlotValue.Text = "";

			// Only a stored 1 checks these boxes; any other value shows as unchecked.
			MSBasinOverlap_checkBox.Checked = (msIOptArray[i_ms_BasinOverlap] == 1);
			MSLinearMerit_checkBox.Checked = (msIOptArray[i_ms_LinearMerit] == 1);
			MS_ShowPlot_checkBox.Checked = (msIOptArray[i_ms_ShowPlot] == 1);
			MS_K1_textBox.Text = msIOptArray[i_ms_K1].ToString();
			MS_K2_textBox.Text = msIOptArray[i_ms_K2].ToString();

			MS_BasinDecrease_textBox.Text = msDOptArray[i_ms_BasinDecrease].ToString();
			MS_Threshhold_decr_textBox.Text = msDOptArray[i_ms_ThreshDecrease].ToString();
			MS_SolnCompareTol_textBox.Text = msDOptArray[i_ms_CompareTol].ToString();
			MSWaitCycle_textBox.Text = msIOptArray[i_ms_WaitCycle].ToString();
			MSDistFactor_textBox.Text = msDOptArray[i_ms_DistanceFactor].ToString();

			// The sign of index 7 sets the Save box. Its CheckedChanged handler then reapplies
			// that same sign, so the magnitude already shown stays as it is.
			if (msIOptArray[i_ms_MaxLocalPtSaved] < 0)
				SaveMSSolutions_checkBox.Checked = true;
			else
				SaveMSSolutions_checkBox.Checked = false;

			// A stored value outside the item range falls back to a fixed item: index 1 here and
			// for the two filters and the compare algorithm, index 2 for the variables combo.
			// Setting SelectedIndex fires the change handler, which writes that fallback into the
			// array. For example, a stored 7 for the distribution function becomes 1.
			if (msIOptArray[i_ms_PtDistrFunc] >= 0 && msIOptArray[i_ms_PtDistrFunc] <= 4)
				MSDistFunc_comboBox.SelectedIndex = msIOptArray[i_ms_PtDistrFunc];
			else
				MSDistFunc_comboBox.SelectedIndex = 1;
			if (msIOptArray[i_ms_MeritFilter] >= 0 && msIOptArray[i_ms_MeritFilter] <= 2)
				MSMeritFilter_comboBox.SelectedIndex = msIOptArray[i_ms_MeritFilter];
			else
				MSMeritFilter_comboBox.SelectedIndex = 1;
			if (msIOptArray[i_ms_DistanceFilter] >= 0 && msIOptArray[i_ms_DistanceFilter] <= 2)
				MSDistFilter_comboBox.SelectedIndex = msIOptArray[i_ms_DistanceFilter];
			else
				MSDistFilter_comboBox.SelectedIndex = 1;
			if (msIOptArray[i_ms_CompareAlg] >= 0 && msIOptArray[i_ms_CompareAlg] <= 2)
				MSSolnCompareAlg_comboBox.SelectedIndex = msIOptArray[i_ms_CompareAlg];
			else
				MSSolnCompareAlg_comboBox.SelectedIndex = 1;
			if (msIOptArray[i_ms_VarsToRandomize] >= 0 && msIOptArray[i_ms_VarsToRandomize] <= 2)
				MSVarsToRandomize_comboBox.SelectedIndex = msIOptArray[i_ms_VarsToRandomize];
			else
				MSVarsToRandomize_comboBox.SelectedIndex = 2;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on an explicit Dispose call, not on the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiStartOptionsForm));
			this.label1 = new System.Windows.Forms.Label();
			this.NumMSSamp1stNLP_textBox = new System.Windows.Forms.TextBox();
			this.Closebutton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.MS_RandSeed_textBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.MS_K1_textBox = new System.Windows.Forms.TextBox();
			this.MS_K2_textBox = new System.Windows.Forms.TextBox();
			this.MSMaxLocalSolSaved_textBox = new System.Windows.Forms.TextBox();
			this.MS_MaxTrialPt_textBox = new System.Windows.Forms.TextBox();
			this.MS_Threshhold_decr_textBox = new System.Windows.Forms.TextBox();
			this.MS_BasinDecrease_textBox = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.MSBasinOverlap_checkBox = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.MS_SolnCompareTol_textBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.MSDistFactor_textBox = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.MSMaxSlvNoImprove_textBox = new System.Windows.Forms.TextBox();
			this.MSMaxTimeLimit_textBox = new System.Windows.Forms.TextBox();
			this.MSWaitCycle_textBox = new System.Windows.Forms.TextBox();
			this.Cancel_button = new System.Windows.Forms.Button();
			this.ResetDefaults_button = new System.Windows.Forms.Button();
			this.SaveMSSolutions_checkBox = new System.Windows.Forms.CheckBox();
			this.AutoSeed_checkBox = new System.Windows.Forms.CheckBox();
			this.MSDistFunc_comboBox = new System.Windows.Forms.ComboBox();
			this.MSVarsToRandomize_comboBox = new System.Windows.Forms.ComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.MSMeritFilter_comboBox = new System.Windows.Forms.ComboBox();
			this.MSDistFilter_comboBox = new System.Windows.Forms.ComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.MSSolnCompareAlg_comboBox = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.minPlotValue = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.MS_ShowPlot_checkBox = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.MSLinearMerit_checkBox = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// NumMSSamp1stNLP_textBox
			// 
			resources.ApplyResources(this.NumMSSamp1stNLP_textBox, "NumMSSamp1stNLP_textBox");
			this.NumMSSamp1stNLP_textBox.Name = "NumMSSamp1stNLP_textBox";
			this.NumMSSamp1stNLP_textBox.TextChanged += new System.EventHandler(this.NumMSSamp1stNLP_textBox_TextChanged);
			this.NumMSSamp1stNLP_textBox.Leave += new System.EventHandler(this.NumMSSamp1stNLP_textBox_Leave);
			// 
			// Closebutton
			// 
			resources.ApplyResources(this.Closebutton, "Closebutton");
			this.Closebutton.Name = "Closebutton";
			this.Closebutton.Click += new System.EventHandler(this.Closebutton_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// MS_RandSeed_textBox
			// 
			resources.ApplyResources(this.MS_RandSeed_textBox, "MS_RandSeed_textBox");
			this.MS_RandSeed_textBox.Name = "MS_RandSeed_textBox";
			this.MS_RandSeed_textBox.Leave += new System.EventHandler(this.MS_RandSeed_textBox_Leave);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// MS_K1_textBox
			// 
			resources.ApplyResources(this.MS_K1_textBox, "MS_K1_textBox");
			this.MS_K1_textBox.Name = "MS_K1_textBox";
			this.MS_K1_textBox.Leave += new System.EventHandler(this.MS_K1_textBox_Leave);
			// 
			// MS_K2_textBox
			// 
			resources.ApplyResources(this.MS_K2_textBox, "MS_K2_textBox");
			this.MS_K2_textBox.Name = "MS_K2_textBox";
			this.MS_K2_textBox.Leave += new System.EventHandler(this.MS_K2_textBox_Leave);
			// 
			// MSMaxLocalSolSaved_textBox
			// 
			resources.ApplyResources(this.MSMaxLocalSolSaved_textBox, "MSMaxLocalSolSaved_textBox");
			this.MSMaxLocalSolSaved_textBox.Name = "MSMaxLocalSolSaved_textBox";
			this.MSMaxLocalSolSaved_textBox.Leave += new System.EventHandler(this.MSMaxLocalSolSaved_textBox_Leave);
			// 
			// MS_MaxTrialPt_textBox
			// 
			resources.ApplyResources(this.MS_MaxTrialPt_textBox, "MS_MaxTrialPt_textBox");
			this.MS_MaxTrialPt_textBox.Name = "MS_MaxTrialPt_textBox";
			this.MS_MaxTrialPt_textBox.Leave += new System.EventHandler(this.MS_MaxTrialPt_textBox_Leave);
			// 
			// MS_Threshhold_decr_textBox
			// 
			resources.ApplyResources(this.MS_Threshhold_decr_textBox, "MS_Threshhold_decr_textBox");
			this.MS_Threshhold_decr_textBox.Name = "MS_Threshhold_decr_textBox";
			this.MS_Threshhold_decr_textBox.Leave += new System.EventHandler(this.MS_Threshhold_decr_textBox_Leave);
			// 
			// MS_BasinDecrease_textBox
			// 
			resources.ApplyResources(this.MS_BasinDecrease_textBox, "MS_BasinDecrease_textBox");
			this.MS_BasinDecrease_textBox.Name = "MS_BasinDecrease_textBox";
			this.MS_BasinDecrease_textBox.Leave += new System.EventHandler(this.MS_BasinDecrease_textBox_Leave);
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// MSBasinOverlap_checkBox
			// 
			resources.ApplyResources(this.MSBasinOverlap_checkBox, "MSBasinOverlap_checkBox");
			this.MSBasinOverlap_checkBox.Name = "MSBasinOverlap_checkBox";
			this.MSBasinOverlap_checkBox.CheckedChanged += new System.EventHandler(this.MSBasinOverlap_checkBox_CheckedChanged);
			// 
			// label15
			// 
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			this.label15.Click += new System.EventHandler(this.label15_Click);
			// 
			// MS_SolnCompareTol_textBox
			// 
			resources.ApplyResources(this.MS_SolnCompareTol_textBox, "MS_SolnCompareTol_textBox");
			this.MS_SolnCompareTol_textBox.Name = "MS_SolnCompareTol_textBox";
			this.MS_SolnCompareTol_textBox.Leave += new System.EventHandler(this.MS_SolnCompareTol_textBox_Leave);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// MSDistFactor_textBox
			// 
			resources.ApplyResources(this.MSDistFactor_textBox, "MSDistFactor_textBox");
			this.MSDistFactor_textBox.Name = "MSDistFactor_textBox";
			this.MSDistFactor_textBox.Leave += new System.EventHandler(this.MSDistFactor_textBox_Leave);
			// 
			// label16
			// 
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			// 
			// label17
			// 
			resources.ApplyResources(this.label17, "label17");
			this.label17.Name = "label17";
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			// 
			// MSMaxSlvNoImprove_textBox
			// 
			resources.ApplyResources(this.MSMaxSlvNoImprove_textBox, "MSMaxSlvNoImprove_textBox");
			this.MSMaxSlvNoImprove_textBox.Name = "MSMaxSlvNoImprove_textBox";
			this.MSMaxSlvNoImprove_textBox.Leave += new System.EventHandler(this.MSMaxSlvNoImprove_textBox_Leave);
			// 
			// MSMaxTimeLimit_textBox
			// 
			resources.ApplyResources(this.MSMaxTimeLimit_textBox, "MSMaxTimeLimit_textBox");
			this.MSMaxTimeLimit_textBox.Name = "MSMaxTimeLimit_textBox";
			this.MSMaxTimeLimit_textBox.Leave += new System.EventHandler(this.MSMaxTimeLimit_textBox_Leave);
			// 
			// MSWaitCycle_textBox
			// 
			resources.ApplyResources(this.MSWaitCycle_textBox, "MSWaitCycle_textBox");
			this.MSWaitCycle_textBox.Name = "MSWaitCycle_textBox";
			this.MSWaitCycle_textBox.Leave += new System.EventHandler(this.MSWaitCycle_textBox_Leave);
			// 
			// Cancel_button
			// 
			resources.ApplyResources(this.Cancel_button, "Cancel_button");
			this.Cancel_button.Name = "Cancel_button";
			this.Cancel_button.Click += new System.EventHandler(this.Cancel_button_Click);
			// 
			// ResetDefaults_button
			// 
			resources.ApplyResources(this.ResetDefaults_button, "ResetDefaults_button");
			this.ResetDefaults_button.Name = "ResetDefaults_button";
			this.ResetDefaults_button.Click += new System.EventHandler(this.ResetDefaults_button_Click);
			// 
			// SaveMSSolutions_checkBox
			// 
			resources.ApplyResources(this.SaveMSSolutions_checkBox, "SaveMSSolutions_checkBox");
			this.SaveMSSolutions_checkBox.Name = "SaveMSSolutions_checkBox";
			this.SaveMSSolutions_checkBox.CheckedChanged += new System.EventHandler(this.SaveMSSolutions_checkBox_CheckedChanged);
			// 
			// AutoSeed_checkBox
			// 
			resources.ApplyResources(this.AutoSeed_checkBox, "AutoSeed_checkBox");
			this.AutoSeed_checkBox.Name = "AutoSeed_checkBox";
			this.AutoSeed_checkBox.CheckedChanged += new System.EventHandler(this.AutoSeed_checkBox_CheckedChanged);
			// 
			// MSDistFunc_comboBox
			// 
			this.MSDistFunc_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.MSDistFunc_comboBox, "MSDistFunc_comboBox");
			this.MSDistFunc_comboBox.Name = "MSDistFunc_comboBox";
			this.MSDistFunc_comboBox.SelectedIndexChanged += new System.EventHandler(this.MSDistFunc_comboBox_SelectedIndexChanged);
			// 
			// MSVarsToRandomize_comboBox
			// 
			this.MSVarsToRandomize_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.MSVarsToRandomize_comboBox, "MSVarsToRandomize_comboBox");
			this.MSVarsToRandomize_comboBox.Name = "MSVarsToRandomize_comboBox";
			this.MSVarsToRandomize_comboBox.SelectedIndexChanged += new System.EventHandler(this.MSVarsToRandomize_comboBox_SelectedIndexChanged);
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
			// label22
			// 
			resources.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			// 
			// MSMeritFilter_comboBox
			// 
			this.MSMeritFilter_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.MSMeritFilter_comboBox, "MSMeritFilter_comboBox");
			this.MSMeritFilter_comboBox.Name = "MSMeritFilter_comboBox";
			this.MSMeritFilter_comboBox.SelectedIndexChanged += new System.EventHandler(this.MSMeritFilter_comboBox_SelectedIndexChanged);
			// 
			// MSDistFilter_comboBox
			// 
			this.MSDistFilter_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.MSDistFilter_comboBox, "MSDistFilter_comboBox");
			this.MSDistFilter_comboBox.Name = "MSDistFilter_comboBox";
			this.MSDistFilter_comboBox.SelectedIndexChanged += new System.EventHandler(this.MSDistFilter_comboBox_SelectedIndexChanged);
			// 
			// label23
			// 
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			// 
			// MSSolnCompareAlg_comboBox
			// 
			this.MSSolnCompareAlg_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.MSSolnCompareAlg_comboBox, "MSSolnCompareAlg_comboBox");
			this.MSSolnCompareAlg_comboBox.Name = "MSSolnCompareAlg_comboBox";
			this.MSSolnCompareAlg_comboBox.SelectedIndexChanged += new System.EventHandler(this.MSSolnCompareAlg_comboBox_SelectedIndexChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// minPlotValue
			// 
			resources.ApplyResources(this.minPlotValue, "minPlotValue");
			this.minPlotValue.Name = "minPlotValue";
			this.minPlotValue.Leave += new System.EventHandler(this.MS_MinPlotValue_textBox_Leave);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label23);
			this.groupBox1.Controls.Add(this.MSSolnCompareAlg_comboBox);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.MS_SolnCompareTol_textBox);
			this.groupBox1.Controls.Add(this.AutoSeed_checkBox);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.MS_RandSeed_textBox);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.MS_ShowPlot_checkBox);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.minPlotValue);
			this.groupBox2.Controls.Add(this.NumMSSamp1stNLP_textBox);
			this.groupBox2.Controls.Add(this.MS_MaxTrialPt_textBox);
			this.groupBox2.Controls.Add(this.MSMaxTimeLimit_textBox);
			this.groupBox2.Controls.Add(this.MSMaxSlvNoImprove_textBox);
			this.groupBox2.Controls.Add(this.SaveMSSolutions_checkBox);
			this.groupBox2.Controls.Add(this.MSMaxLocalSolSaved_textBox);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Controls.Add(this.label17);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.label7);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// MS_ShowPlot_checkBox
			// 
			resources.ApplyResources(this.MS_ShowPlot_checkBox, "MS_ShowPlot_checkBox");
			this.MS_ShowPlot_checkBox.Name = "MS_ShowPlot_checkBox";
			this.MS_ShowPlot_checkBox.CheckedChanged += new System.EventHandler(this.MS_ShowPlot_CheckedChanged);
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.groupBox6);
			this.groupBox3.Controls.Add(this.groupBox5);
			this.groupBox3.Controls.Add(this.groupBox4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.MSLinearMerit_checkBox);
			this.groupBox6.Controls.Add(this.MSMeritFilter_comboBox);
			this.groupBox6.Controls.Add(this.MS_Threshhold_decr_textBox);
			this.groupBox6.Controls.Add(this.label21);
			this.groupBox6.Controls.Add(this.label12);
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			// 
			// MSLinearMerit_checkBox
			// 
			resources.ApplyResources(this.MSLinearMerit_checkBox, "MSLinearMerit_checkBox");
			this.MSLinearMerit_checkBox.Name = "MSLinearMerit_checkBox";
			this.MSLinearMerit_checkBox.CheckedChanged += new System.EventHandler(this.MSLinearMerit_CheckedChanged);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.MSDistFilter_comboBox);
			this.groupBox5.Controls.Add(this.label19);
			this.groupBox5.Controls.Add(this.MSDistFactor_textBox);
			this.groupBox5.Controls.Add(this.label13);
			this.groupBox5.Controls.Add(this.label5);
			this.groupBox5.Controls.Add(this.MS_BasinDecrease_textBox);
			this.groupBox5.Controls.Add(this.MSBasinOverlap_checkBox);
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Controls.Add(this.label18);
			this.groupBox4.Controls.Add(this.MSWaitCycle_textBox);
			this.groupBox4.Controls.Add(this.MS_K1_textBox);
			this.groupBox4.Controls.Add(this.MS_K2_textBox);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// MultiStartOptionsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.label22);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.MSVarsToRandomize_comboBox);
			this.Controls.Add(this.MSDistFunc_comboBox);
			this.Controls.Add(this.ResetDefaults_button);
			this.Controls.Add(this.Cancel_button);
			this.Controls.Add(this.Closebutton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MultiStartOptionsForm";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Checks the sample count. A negative value restores both boxes from the array. A value of
		/// 0 or 1 stays in the box but is not stored, and Closebutton_Click rejects it later. A
		/// value of 2 or more is stored.
		/// </summary>
		private void NumMSSamp1stNLP_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				int nSamp = Convert.ToInt32(NumMSSamp1stNLP_textBox.Text);
				if(nSamp<0)
				{
					NumMSSamp1stNLP_textBox.Text = msIOptArray[i_ms_MaxSolve1stCall].ToString();
					MSMaxLocalSolSaved_textBox.Text = (System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved])).ToString();
				}
				else
				{
					if (nSamp >= 2)
					{
						// The count goes to both the first-call and later-call limits and also
						// becomes the number of saved local solutions, negated when Save is
						// checked. For example, 50 with Save checked stores 50, 50 and -50, and
						// the saved-solutions box shows 50.
						msIOptArray[i_ms_MaxSolve1stCall] = nSamp;
						msIOptArray[i_ms_MaxSolveNon1stCall] = nSamp;
						int newStorSize;
						if (SaveMSSolutions_checkBox.Checked)
							newStorSize = -nSamp;
						else
							newStorSize = nSamp;
						msIOptArray[i_ms_MaxLocalPtSaved] = newStorSize;
						MSMaxLocalSolSaved_textBox.Text = (System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved])).ToString();
					}
				}

			}
			catch
			{
				// Reached when the text is empty, not an integer, or beyond Int32; both boxes are
				// then refilled from the array.
				HighlightError(NumMSSamp1stNLP_textBox);
 				NumMSSamp1stNLP_textBox.Text = msIOptArray[i_ms_MaxSolve1stCall].ToString();
				MSMaxLocalSolSaved_textBox.Text = (System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved])).ToString();
			}
		}

		private void MS_RandSeed_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				int rSeed = Convert.ToInt32(MS_RandSeed_textBox.Text);
				// -1 is accepted as the automatic-seed marker. Values below -1 revert to the
				// stored seed without a message.
				if (rSeed >=-1) 
					msIOptArray[i_ms_RandSeed] = rSeed;
				else
					MS_RandSeed_textBox.Text = msIOptArray[i_ms_RandSeed].ToString();
			}
			catch
			{
				HighlightError(MS_RandSeed_textBox);
				MS_RandSeed_textBox.Text = msIOptArray[i_ms_RandSeed].ToString();
			}
		}

		private void MSMaxLocalSolSaved_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				// The box holds only a magnitude, and the sign comes from the Save box: 20 with
				// Save checked stores -20. Negative input reverts to the stored magnitude.
				int sSize = Convert.ToInt32(MSMaxLocalSolSaved_textBox.Text);
				if (sSize >=0 ) 
				{
					if (SaveMSSolutions_checkBox.Checked)
						sSize = -sSize;
					msIOptArray[i_ms_MaxLocalPtSaved] = sSize;
				}
				else
					MSMaxLocalSolSaved_textBox.Text = (System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved])).ToString();
			}
			catch
			{
				HighlightError(MSMaxLocalSolSaved_textBox);
				MSMaxLocalSolSaved_textBox.Text = (System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved])).ToString();
			}
		}

		private void MS_MaxTrialPt_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				// The same pattern as the integer handlers below: negative input reverts without a
				// message, while unparsable input shows the error and reverts.
				int mSize = Convert.ToInt32(MS_MaxTrialPt_textBox.Text);
				if (mSize >=0) 
					msIOptArray[i_ms_MaxTrialPt] = mSize;
				else
					MS_MaxTrialPt_textBox.Text = msIOptArray[i_ms_MaxTrialPt].ToString();
			}
			catch
			{
				HighlightError(MS_MaxTrialPt_textBox);
				MS_MaxTrialPt_textBox.Text = msIOptArray[i_ms_MaxTrialPt].ToString();
			}
		}

		private void MS_MinPlotValue_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				string mpstr = minPlotValue.Text;
				// An empty box stores the 1e30 marker, which RefreshFieldContent shows as empty
				// again. Other text must parse as a double in the current culture.
				if (mpstr == "")
					msDOptArray[i_ms_MinPlotValue] = 1e30;
				else
				{
					double mpval = Convert.ToDouble(minPlotValue.Text);
					msDOptArray[i_ms_MinPlotValue] = mpval;
				}
			}
			catch
			{
				HighlightError(minPlotValue);
 				minPlotValue.Text = String.Format("{0:G6}",msDOptArray[i_ms_MinPlotValue]);
			}
		}

		private void MSBasinOverlap_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Stores 1 when checked and 0 when not, the encoding RefreshFieldContent reads back.
			if (MSBasinOverlap_checkBox.Checked)
				msIOptArray[i_ms_BasinOverlap] = 1;
			else
				msIOptArray[i_ms_BasinOverlap] = 0;

		}

		private void MS_K1_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				int k1val = Convert.ToInt32(MS_K1_textBox.Text);
				if (k1val >=0) 
					msIOptArray[i_ms_K1] = k1val;
				else
					MS_K1_textBox.Text = msIOptArray[i_ms_K1].ToString();
			}
			catch
			{
				HighlightError(MS_K1_textBox);
				MS_K1_textBox.Text = msIOptArray[i_ms_K1].ToString();
			}
		}

		private void MS_K2_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				int k2val = Convert.ToInt32(MS_K2_textBox.Text);
				if (k2val >=0) 
					msIOptArray[i_ms_K2] = k2val;
				else
					MS_K2_textBox.Text = msIOptArray[i_ms_K2].ToString();
			}
			catch 
			{
				HighlightError(MS_K2_textBox);
				MS_K2_textBox.Text = msIOptArray[i_ms_K2].ToString();
			}
		}

		private void MS_BasinDecrease_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				// No range check here: any parseable double, negative included, is stored. The
				// threshold handler below works the same way.
				double basinc = Convert.ToDouble(MS_BasinDecrease_textBox.Text);
				msDOptArray[i_ms_BasinDecrease] = basinc;
			}
			catch 
			{
				HighlightError(MS_BasinDecrease_textBox);
				MS_BasinDecrease_textBox.Text = msDOptArray[i_ms_BasinDecrease].ToString();
			}
		}

		private void MS_Threshhold_decr_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double decFac = Convert.ToDouble(MS_Threshhold_decr_textBox.Text);
				msDOptArray[i_ms_ThreshDecrease] = decFac;
			}
			catch 
			{
				HighlightError(MS_Threshhold_decr_textBox);
				MS_Threshhold_decr_textBox.Text = msDOptArray[i_ms_ThreshDecrease].ToString();
			}
		}

		private void MS_SolnCompareTol_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				double compTol = Convert.ToDouble(MS_SolnCompareTol_textBox.Text);
				// Zero is accepted; only negative values revert.
				if (compTol >= 0.0)
					msDOptArray[i_ms_CompareTol] = compTol;
				else
					MS_SolnCompareTol_textBox.Text = msDOptArray[i_ms_CompareTol].ToString();
			}
			catch 
			{
				HighlightError(MS_SolnCompareTol_textBox);
				MS_SolnCompareTol_textBox.Text = msDOptArray[i_ms_CompareTol].ToString();
			}
		}

		private void MSMaxSlvNoImprove_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				int mNoSolve = Convert.ToInt32(MSMaxSlvNoImprove_textBox.Text);
				// The three limits below accept zero and revert negative input.
				if (mNoSolve >=0) 
					msIOptArray[i_ms_MaxSolverCallNoImp] = mNoSolve;
				else
					MSMaxSlvNoImprove_textBox.Text = msIOptArray[i_ms_MaxSolverCallNoImp].ToString();
			}
			catch 
			{
				HighlightError(MSMaxSlvNoImprove_textBox);
				MSMaxSlvNoImprove_textBox.Text = msIOptArray[i_ms_MaxSolverCallNoImp].ToString();
			}
		}

		private void MSMaxTimeLimit_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				int slvtm = Convert.ToInt32(MSMaxTimeLimit_textBox.Text);
				if (slvtm >=0) 
					msIOptArray[i_ms_MaxSolverTime] = slvtm;
				else
					MSMaxTimeLimit_textBox.Text = msIOptArray[i_ms_MaxSolverTime].ToString();
			}
			catch 
			{
				HighlightError(MSMaxTimeLimit_textBox);
				MSMaxTimeLimit_textBox.Text = msIOptArray[i_ms_MaxSolverTime].ToString();
			}
		}

		private void MSWaitCycle_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				int mwaitc = Convert.ToInt32(MSWaitCycle_textBox.Text);
				if (mwaitc >=0) 
					msIOptArray[i_ms_WaitCycle] = mwaitc;
				else
					MSWaitCycle_textBox.Text = msIOptArray[i_ms_WaitCycle].ToString();
			}
			catch 
			{
				HighlightError(MSWaitCycle_textBox);
				MSWaitCycle_textBox.Text = msIOptArray[i_ms_WaitCycle].ToString();
			}
			
		}

		private void MSDistFactor_textBox_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				double dFactor = Convert.ToDouble(MSDistFactor_textBox.Text);
				// Zero is accepted; a negative factor reverts to the stored one.
				if (dFactor >= 0.0)
					msDOptArray[i_ms_DistanceFactor] = dFactor;
				else
					MSDistFactor_textBox.Text = msDOptArray[i_ms_DistanceFactor].ToString();
			}
			catch 
			{
				HighlightError(MSDistFactor_textBox);
				MSDistFactor_textBox.Text = msDOptArray[i_ms_DistanceFactor].ToString();
			}
			
		}

		private void Closebutton_Click(object sender, System.EventArgs e)
		{
			// Edits are already in the caller's arrays, so closing keeps them. A count below 2,
			// which the Leave handler never stores, is reported; both boxes are then restored and
			// the dialog stays open.
			int nSamp = Convert.ToInt32(NumMSSamp1stNLP_textBox.Text);
			if (nSamp < 2)
			{
				HighlightError(NumMSSamp1stNLP_textBox);
				NumMSSamp1stNLP_textBox.Text = msIOptArray[i_ms_MaxSolve1stCall].ToString();
				MSMaxLocalSolSaved_textBox.Text = (System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved])).ToString();
				return;
			}
			Close();
		}

		private void Cancel_button_Click(object sender, System.EventArgs e)
		{
			// The handlers wrote straight into the caller's arrays, so Cancel must copy the
			// opening snapshot back element by element. Assigning new arrays to the fields would
			// not reach the caller.
			for (int c=0; c<msIOptArray.Length; c++)
				msIOptArray[c] = msInitialIOptArray[c];
			for (int c=0; c<msDOptArray.Length; c++)
				msDOptArray[c] = msInitialDOptArray[c];
			Close();
		}

		private void ResetDefaults_button_Click(object sender, System.EventArgs e)
		{
			// Defaults are copied element by element into the caller's arrays, then
			// RefreshFieldContent reloads the controls and the dialog stays open. The default
			// arrays must be at least as long as the option arrays.
			for (int c=0; c<msIOptArray.Length; c++)
				msIOptArray[c] = msDefaultIOptArray[c];
			for (int c=0; c<msDOptArray.Length; c++)
				msDOptArray[c] = msDefaultDOptArray[c];
			RefreshFieldContent();
		}

		private void SaveMSSolutions_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the sign of index 7 changes, and Math.Abs keeps the count. For example, 30
			// becomes -30 when checked and returns to 30 when unchecked.
			if (SaveMSSolutions_checkBox.Checked)
				msIOptArray[i_ms_MaxLocalPtSaved] = -System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved]);
			else
				msIOptArray[i_ms_MaxLocalPtSaved] = System.Math.Abs(msIOptArray[i_ms_MaxLocalPtSaved]);
		}

		private void AutoSeed_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking stores the -1 marker, then clears and disables the seed box and its label.
			if (AutoSeed_checkBox.Checked)
			{
				msIOptArray[i_ms_RandSeed] = -1;
				MS_RandSeed_textBox.Enabled = false;
				MS_RandSeed_textBox.Clear();
				label3.Enabled = false;
			}
			else
			{
				// When auto-seed is turned off, the seed the dialog opened with is restored. If
				// that seed was itself -1, the default is used instead, so the -1 marker is not
				// shown as a manual seed. A seed already stored (the fields reloaded after Reset
				// Defaults) stays.
				if (msIOptArray[i_ms_RandSeed] == -1 && msInitialIOptArray[i_ms_RandSeed] != -1)
					msIOptArray[i_ms_RandSeed] = msInitialIOptArray[i_ms_RandSeed];
				else if (msIOptArray[i_ms_RandSeed] == -1)
					msIOptArray[i_ms_RandSeed] = msDefaultIOptArray[i_ms_RandSeed];
				// Shows whichever seed the branch above left in the array.
				MS_RandSeed_textBox.Text = msIOptArray[i_ms_RandSeed].ToString();
				MS_RandSeed_textBox.Enabled = true;
				label3.Enabled = true;
			}
		}

		private void MSDistFunc_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is stored as it is, so values follow the item order set in the
			// constructor. The three handlers below work the same way.
			msIOptArray[i_ms_PtDistrFunc] = MSDistFunc_comboBox.SelectedIndex;
		}

		private void MSVarsToRandomize_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			msIOptArray[i_ms_VarsToRandomize] = MSVarsToRandomize_comboBox.SelectedIndex;
		}

		private void MSMeritFilter_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			msIOptArray[i_ms_MeritFilter] = MSMeritFilter_comboBox.SelectedIndex;
		}

		private void MSDistFilter_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			msIOptArray[i_ms_DistanceFilter] = MSDistFilter_comboBox.SelectedIndex;
		}

		private void MSSolnCompareAlg_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			msIOptArray[i_ms_CompareAlg] = MSSolnCompareAlg_comboBox.SelectedIndex;
		}

		private void label15_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Routing typing through the Leave logic makes the stored-solutions box track the sample
		/// count live. Text that is not yet a number (an emptied box) waits for Leave.
		/// </summary>
		private void NumMSSamp1stNLP_textBox_TextChanged(object sender, System.EventArgs e)
		{
			int nSamp;
			// Typing 150 key by key stores nothing after 1, because it is below 2. After 15 and
			// after 150 the count is stored and the saved-solutions box is updated.
			if (Int32.TryParse(NumMSSamp1stNLP_textBox.Text, out nSamp))
				NumMSSamp1stNLP_textBox_Leave(sender,e);
		}

		private void HighlightError(TextBox tb)
		{
			// MessageBox.Show is modal, so the inverted colors show only while the message is
			// open. Afterwards the box gets its normal colors back and regains focus, and each
			// caller then puts the stored value back into it.
			tb.BackColor = SystemColors.Highlight;
			tb.ForeColor = SystemColors.HighlightText;
			MessageBox.Show(Strings.InvalidEntryMsg);
			tb.BackColor = SystemColors.Window;
			tb.ForeColor = SystemColors.WindowText;
			tb.Focus();
			tb.SelectAll();
		}

		private void MSLinearMerit_CheckedChanged(object sender, System.EventArgs e)
		{
			if (MSLinearMerit_checkBox.Checked)
				msIOptArray[i_ms_LinearMerit] = 1;
			else
				msIOptArray[i_ms_LinearMerit] = 0;
		}

		private void MS_ShowPlot_CheckedChanged(object sender, System.EventArgs e)
		{
			// Uses the same 1 or 0 encoding as the other check boxes.
			if (MS_ShowPlot_checkBox.Checked)
				msIOptArray[i_ms_ShowPlot] = 1;
			else
				msIOptArray[i_ms_ShowPlot] = 0;
		}

	}

}
