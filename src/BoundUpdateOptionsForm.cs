/*
 * Edits a set of bound-update settings through a dialog of checkboxes, radio buttons and text
 * boxes. The constructor copies each stored setting into its control. Handlers are already wired
 * at that point, so any Checked assignment that changes a control from its designer default runs
 * that control's handler, which writes the same value back. After loading, every handler writes to
 * the settings as soon as its control changes, so the form has no apply or cancel step. Text boxes
 * commit only when they lose focus, after parsing and a range check, and an original-mode checkbox
 * disables the threshold-based controls while it is on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PimsGOalgorithm;

namespace PimsGOManagedLibrary
{
	public class BoundUpdateOptionsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox ScreenUpdateGroupBox;
		private System.Windows.Forms.CheckBox Sxxxi_checkBox;
		private System.Windows.Forms.CheckBox SELLi_checkBox;
		private System.Windows.Forms.CheckBox PURCi_checkBox;
		private System.Windows.Forms.CheckBox AllCandidates_checkBox;
		private System.Windows.Forms.Button Close_button;
		private GPoolAlgorithmControl algControls;
		/// <summary>
		/// Settings object that every handler reads and writes; fetched once in the constructor
		/// from the control passed in.
		/// </summary>
		private GPoolAlgBoundUpdControl algBndUpdControls;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton LrgstBndReduc_radiobutton;
		private System.Windows.Forms.RadioButton ObjectiveContr_radiobutton;
		private System.Windows.Forms.TextBox LargestBndRedThresh_textbox;
		private System.Windows.Forms.TextBox ObjContrThresh_textbox;
		private System.Windows.Forms.TextBox MaxCandidates_textbox;
		private System.Windows.Forms.CheckBox OrigMode_checkbox;
		private System.Windows.Forms.CheckBox DropNRLT_checkbox;
		private System.Windows.Forms.CheckBox DropLRLT_checkbox;
		private System.Windows.Forms.CheckBox CombineSelCrit_checkbox;
		private System.Windows.Forms.CheckBox PadListToMax_checkbox;
		private System.Windows.Forms.CheckBox DetailedQualBnds_checkbox;
		private System.Windows.Forms.CheckBox QbndFlowsAreCandidates_checkBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox BoundRangeThresh_textbox;
		private System.Windows.Forms.CheckBox IncludeMRLTVarsInBU_checkBox;
		private System.Windows.Forms.TextBox BoundGradientThresh_textBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RadioButton BoundGradient_radioButton;
		private System.Windows.Forms.RadioButton ActiveRLTVars_radioButton;
		private System.Windows.Forms.RadioButton ActiveRLTCEvars_radioButton;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton RLTCEAlwaysAll_radioButton;
		private System.Windows.Forms.RadioButton RLTCEOnlyCRSet_radioButton;
		private System.Windows.Forms.RadioButton RLTCEActiveInCR_radioButton;
		private System.Windows.Forms.CheckBox ActiveRLTCandListRefresh_checkBox;
		private System.Windows.Forms.CheckBox RefreshBURLTSet_checkBox;
		private System.Windows.Forms.RadioButton QSPGVars_radioButton;
		private System.Windows.Forms.CheckBox WvarScreen_checkBox;

		/// <summary>
		/// Stays null because InitializeComponent never assigns it, so Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public BoundUpdateOptionsForm(GPoolAlgorithmControl algCtrl)
		{
			// Must run before InitializeComponent, which applies resources chosen by
			// CurrentUICulture, so text and layout follow the regional culture; the change stays
			// on the thread after this form.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

			// Wires every CheckedChanged handler, so each Checked assignment below that differs
			// from the designer default also runs its handler.
			InitializeComponent();

			// Save algorithm controls
			algControls = algCtrl;
			algBndUpdControls = algCtrl.AlgBoundUpdateControls;

			// Display the current controls settings
			LargestBndRedThresh_textbox.Text = algBndUpdControls.LargestBndReductionCriterionThreshold.ToString();
			ObjContrThresh_textbox.Text = algBndUpdControls.ObjContributionCriterionThreshold.ToString();
			BoundRangeThresh_textbox.Text = algBndUpdControls.MinBoundRangeCriterionThreshold.ToString();
			BoundGradientThresh_textBox.Text = algBndUpdControls.BoundGradientCriterionThreshold.ToString();
			MaxCandidates_textbox.Text = algBndUpdControls.MaxCandidateVarListSizePct.ToString();
			// The designer leaves ActiveRLTVars checked. Checking another radio in groupBox1
			// unchecks it, and its handler ignores the uncheck. If the stored filter is
			// ActiveRLTs, the assignment changes nothing and no handler runs.
			if (algBndUpdControls.FilterCriterionPriority == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.LargestBoundReduction)
			{
				LrgstBndReduc_radiobutton.Checked = true;
			}
			else if (algBndUpdControls.FilterCriterionPriority == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.BoundGradient)
			{
				BoundGradient_radioButton.Checked = true;
			}
			else if (algBndUpdControls.FilterCriterionPriority == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTs)
			{
				ActiveRLTVars_radioButton.Checked = true;
			}
			else if (algBndUpdControls.FilterCriterionPriority == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTCEs)
			{
				ActiveRLTCEvars_radioButton.Checked = true;
			}
			else if (algBndUpdControls.FilterCriterionPriority == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.QSPG)
			{
				QSPGVars_radioButton.Checked = true;
			}
			else if (algBndUpdControls.FilterCriterionPriority == GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ObjectiveContribution)
			{
				ObjectiveContr_radiobutton.Checked = true;
			}
			else
			{
				// A filter that no radio names (None, MinRangeBnds) checks none and stays stored.
				ActiveRLTVars_radioButton.Checked = false;
			}
			// This box starts unchecked in the designer, so only a stored true raises its handler,
			// which stores true again.
			CombineSelCrit_checkbox.Checked = algBndUpdControls.CombineUpdateSelectionCriteria;

			// The designer checks all five screen boxes, so only a stored false changes a box; its
			// handler then writes false back.
			AllCandidates_checkBox.Checked = algBndUpdControls.UpdatePassScreenAll;
			SELLi_checkBox.Checked = algBndUpdControls.UpdatePassScreenSELL;
			PURCi_checkBox.Checked = algBndUpdControls.UpdatePassScreenPURC;
			Sxxxi_checkBox.Checked = algBndUpdControls.UpdatePassScreenSxxx;
			WvarScreen_checkBox.Checked = algBndUpdControls.UpdatePassScreenWvar;

			// The designer default is checked, so a stored true raises no CheckedChanged and the
			// handler's disabling never runs; the block below does that work instead. A stored
			// false fires the handler, which enables the controls.
			OrigMode_checkbox.Checked = algBndUpdControls.OriginalModeCandidateList;
			if(OrigMode_checkbox.Checked)
			{
				groupBox1.Enabled = false;
				LargestBndRedThresh_textbox.Enabled = false;
				ObjContrThresh_textbox.Enabled = false;
				MaxCandidates_textbox.Enabled = false;
				PadListToMax_checkbox.Enabled = false;
				CombineSelCrit_checkbox.Enabled = false;
				BoundRangeThresh_textbox.Enabled = false;
				BoundGradientThresh_textBox.Enabled = false;
				ActiveRLTCandListRefresh_checkBox.Enabled = false;
			}

			DropLRLT_checkbox.Checked = algBndUpdControls.DropInactiveLRLT;
			DropNRLT_checkbox.Checked = algBndUpdControls.DropInactiveNRLT;
			// This must come before the next box. If the stored value is false, its handler forces
			// the next checkbox off. The next line then restores the value stored before, so both
			// settings are kept as stored.
			bool qualBndIncidFlows = algBndUpdControls.QualBndIncidFlowsInCandList;
			DetailedQualBnds_checkbox.Checked = algBndUpdControls.PerformDetailedQualityBoundUpdates;
			// Trace with detailed updates stored false and flows stored true: the line above
			// unchecks the first box, whose handler unchecks this one and stores false. This line
			// then re-checks it, and its handler stores true again.
			QbndFlowsAreCandidates_checkBox.Checked = qualBndIncidFlows;
			PadListToMax_checkbox.Checked = algBndUpdControls.PadActiveSelectionListToMax;
			IncludeMRLTVarsInBU_checkBox.Checked =  algBndUpdControls.IncludeMRLTVarsAsCandidates;
			ActiveRLTCandListRefresh_checkBox.Checked = algBndUpdControls.RefreshActiveRLTVarCandListEachPass;
			RefreshBURLTSet_checkBox.Checked = algBndUpdControls.RefreshActiveRLTConstraintSetBndUpd;

			// Codes 0 and 1 pick the first two radios. Any other value checks the third, whose
			// handler then stores 2, so a stored 5 becomes 2. A stored 1 matches the designer
			// default and fires nothing.
			if(algBndUpdControls.RLTDroppingCEstrategy == 0)
			{
				RLTCEAlwaysAll_radioButton.Checked = true;
			}
			else if(algBndUpdControls.RLTDroppingCEstrategy == 1)
			{
				RLTCEOnlyCRSet_radioButton.Checked = true;
			}
			else
			{
				RLTCEActiveInCR_radioButton.Checked = true;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// Designer-built layout: creates the controls, applies position and text from the form's
		/// resources, and wires every handler. Its Checked defaults decide which constructor
		/// assignments raise events: the five screen boxes, original mode, drop LRLT, detailed
		/// quality bounds, quality-bound flows, ActiveRLTVars and OnlyCRSet.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BoundUpdateOptionsForm));
			this.ScreenUpdateGroupBox = new System.Windows.Forms.GroupBox();
			this.WvarScreen_checkBox = new System.Windows.Forms.CheckBox();
			this.Sxxxi_checkBox = new System.Windows.Forms.CheckBox();
			this.SELLi_checkBox = new System.Windows.Forms.CheckBox();
			this.PURCi_checkBox = new System.Windows.Forms.CheckBox();
			this.AllCandidates_checkBox = new System.Windows.Forms.CheckBox();
			this.Close_button = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.QSPGVars_radioButton = new System.Windows.Forms.RadioButton();
			this.ActiveRLTCEvars_radioButton = new System.Windows.Forms.RadioButton();
			this.ActiveRLTVars_radioButton = new System.Windows.Forms.RadioButton();
			this.BoundGradient_radioButton = new System.Windows.Forms.RadioButton();
			this.ObjectiveContr_radiobutton = new System.Windows.Forms.RadioButton();
			this.LrgstBndReduc_radiobutton = new System.Windows.Forms.RadioButton();
			this.LargestBndRedThresh_textbox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.ObjContrThresh_textbox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.MaxCandidates_textbox = new System.Windows.Forms.TextBox();
			this.OrigMode_checkbox = new System.Windows.Forms.CheckBox();
			this.DropNRLT_checkbox = new System.Windows.Forms.CheckBox();
			this.DropLRLT_checkbox = new System.Windows.Forms.CheckBox();
			this.CombineSelCrit_checkbox = new System.Windows.Forms.CheckBox();
			this.PadListToMax_checkbox = new System.Windows.Forms.CheckBox();
			this.DetailedQualBnds_checkbox = new System.Windows.Forms.CheckBox();
			this.QbndFlowsAreCandidates_checkBox = new System.Windows.Forms.CheckBox();
			this.BoundRangeThresh_textbox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.IncludeMRLTVarsInBU_checkBox = new System.Windows.Forms.CheckBox();
			this.BoundGradientThresh_textBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.RLTCEActiveInCR_radioButton = new System.Windows.Forms.RadioButton();
			this.RLTCEOnlyCRSet_radioButton = new System.Windows.Forms.RadioButton();
			this.RLTCEAlwaysAll_radioButton = new System.Windows.Forms.RadioButton();
			this.ActiveRLTCandListRefresh_checkBox = new System.Windows.Forms.CheckBox();
			this.RefreshBURLTSet_checkBox = new System.Windows.Forms.CheckBox();
			this.ScreenUpdateGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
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
			// Close_button
			// 
			resources.ApplyResources(this.Close_button, "Close_button");
			this.Close_button.Name = "Close_button";
			this.Close_button.Click += new System.EventHandler(this.Close_button_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.QSPGVars_radioButton);
			this.groupBox1.Controls.Add(this.ActiveRLTCEvars_radioButton);
			this.groupBox1.Controls.Add(this.ActiveRLTVars_radioButton);
			this.groupBox1.Controls.Add(this.BoundGradient_radioButton);
			this.groupBox1.Controls.Add(this.ObjectiveContr_radiobutton);
			this.groupBox1.Controls.Add(this.LrgstBndReduc_radiobutton);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// QSPGVars_radioButton
			// 
			resources.ApplyResources(this.QSPGVars_radioButton, "QSPGVars_radioButton");
			this.QSPGVars_radioButton.Name = "QSPGVars_radioButton";
			this.QSPGVars_radioButton.CheckedChanged += new System.EventHandler(this.QSPGVars_radioButton_CheckedChanged);
			// 
			// ActiveRLTCEvars_radioButton
			// 
			resources.ApplyResources(this.ActiveRLTCEvars_radioButton, "ActiveRLTCEvars_radioButton");
			this.ActiveRLTCEvars_radioButton.Name = "ActiveRLTCEvars_radioButton";
			this.ActiveRLTCEvars_radioButton.CheckedChanged += new System.EventHandler(this.ActiveRLTCEvars_radioButton_CheckedChanged);
			// 
			// ActiveRLTVars_radioButton
			// 
			this.ActiveRLTVars_radioButton.Checked = true;
			resources.ApplyResources(this.ActiveRLTVars_radioButton, "ActiveRLTVars_radioButton");
			this.ActiveRLTVars_radioButton.Name = "ActiveRLTVars_radioButton";
			this.ActiveRLTVars_radioButton.TabStop = true;
			this.ActiveRLTVars_radioButton.CheckedChanged += new System.EventHandler(this.ActiveRLTVars_radioButton_CheckedChanged);
			// 
			// BoundGradient_radioButton
			// 
			resources.ApplyResources(this.BoundGradient_radioButton, "BoundGradient_radioButton");
			this.BoundGradient_radioButton.Name = "BoundGradient_radioButton";
			this.BoundGradient_radioButton.CheckedChanged += new System.EventHandler(this.BoundGradient_radioButton_CheckedChanged);
			// 
			// ObjectiveContr_radiobutton
			// 
			resources.ApplyResources(this.ObjectiveContr_radiobutton, "ObjectiveContr_radiobutton");
			this.ObjectiveContr_radiobutton.Name = "ObjectiveContr_radiobutton";
			this.ObjectiveContr_radiobutton.CheckedChanged += new System.EventHandler(this.ObjectiveContr_radiobutton_CheckedChanged);
			// 
			// LrgstBndReduc_radiobutton
			// 
			resources.ApplyResources(this.LrgstBndReduc_radiobutton, "LrgstBndReduc_radiobutton");
			this.LrgstBndReduc_radiobutton.Name = "LrgstBndReduc_radiobutton";
			this.LrgstBndReduc_radiobutton.CheckedChanged += new System.EventHandler(this.LrgstBndReduc_radiobutton_CheckedChanged);
			// 
			// LargestBndRedThresh_textbox
			// 
			resources.ApplyResources(this.LargestBndRedThresh_textbox, "LargestBndRedThresh_textbox");
			this.LargestBndRedThresh_textbox.Name = "LargestBndRedThresh_textbox";
			this.LargestBndRedThresh_textbox.Leave += new System.EventHandler(this.LargestBndRedThresh_textbox_Leave);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ObjContrThresh_textbox
			// 
			resources.ApplyResources(this.ObjContrThresh_textbox, "ObjContrThresh_textbox");
			this.ObjContrThresh_textbox.Name = "ObjContrThresh_textbox";
			this.ObjContrThresh_textbox.Leave += new System.EventHandler(this.ObjContrThresh_textbox_Leave);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// MaxCandidates_textbox
			// 
			resources.ApplyResources(this.MaxCandidates_textbox, "MaxCandidates_textbox");
			this.MaxCandidates_textbox.Name = "MaxCandidates_textbox";
			this.MaxCandidates_textbox.Leave += new System.EventHandler(this.MaxCandidates_textbox_Leave);
			// 
			// OrigMode_checkbox
			// 
			this.OrigMode_checkbox.Checked = true;
			this.OrigMode_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.OrigMode_checkbox, "OrigMode_checkbox");
			this.OrigMode_checkbox.Name = "OrigMode_checkbox";
			this.OrigMode_checkbox.CheckedChanged += new System.EventHandler(this.OrigMode_checkbox_CheckedChanged);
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
			// DetailedQualBnds_checkbox
			// 
			this.DetailedQualBnds_checkbox.Checked = true;
			this.DetailedQualBnds_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.DetailedQualBnds_checkbox, "DetailedQualBnds_checkbox");
			this.DetailedQualBnds_checkbox.Name = "DetailedQualBnds_checkbox";
			this.DetailedQualBnds_checkbox.CheckedChanged += new System.EventHandler(this.DetailedQualBnds_checkbox_CheckedChanged);
			// 
			// QbndFlowsAreCandidates_checkBox
			// 
			this.QbndFlowsAreCandidates_checkBox.Checked = true;
			this.QbndFlowsAreCandidates_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.QbndFlowsAreCandidates_checkBox, "QbndFlowsAreCandidates_checkBox");
			this.QbndFlowsAreCandidates_checkBox.Name = "QbndFlowsAreCandidates_checkBox";
			this.QbndFlowsAreCandidates_checkBox.CheckedChanged += new System.EventHandler(this.QbndFlowsAreCandidates_checkBox_CheckedChanged);
			// 
			// BoundRangeThresh_textbox
			// 
			resources.ApplyResources(this.BoundRangeThresh_textbox, "BoundRangeThresh_textbox");
			this.BoundRangeThresh_textbox.Name = "BoundRangeThresh_textbox";
			this.BoundRangeThresh_textbox.Leave += new System.EventHandler(this.BoundRangeThresh_textbox_Leave);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// IncludeMRLTVarsInBU_checkBox
			// 
			resources.ApplyResources(this.IncludeMRLTVarsInBU_checkBox, "IncludeMRLTVarsInBU_checkBox");
			this.IncludeMRLTVarsInBU_checkBox.Name = "IncludeMRLTVarsInBU_checkBox";
			this.IncludeMRLTVarsInBU_checkBox.CheckedChanged += new System.EventHandler(this.IncludeMRLTVarsInBU_checkBox_CheckedChanged);
			// 
			// BoundGradientThresh_textBox
			// 
			resources.ApplyResources(this.BoundGradientThresh_textBox, "BoundGradientThresh_textBox");
			this.BoundGradientThresh_textBox.Name = "BoundGradientThresh_textBox";
			this.BoundGradientThresh_textBox.Leave += new System.EventHandler(this.BoundGradientThresh_textBox_Leave);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.RLTCEActiveInCR_radioButton);
			this.groupBox2.Controls.Add(this.RLTCEOnlyCRSet_radioButton);
			this.groupBox2.Controls.Add(this.RLTCEAlwaysAll_radioButton);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// RLTCEActiveInCR_radioButton
			// 
			resources.ApplyResources(this.RLTCEActiveInCR_radioButton, "RLTCEActiveInCR_radioButton");
			this.RLTCEActiveInCR_radioButton.Name = "RLTCEActiveInCR_radioButton";
			this.RLTCEActiveInCR_radioButton.CheckedChanged += new System.EventHandler(this.RLTCEActiveInCR_radioButton_CheckedChanged);
			// 
			// RLTCEOnlyCRSet_radioButton
			// 
			this.RLTCEOnlyCRSet_radioButton.Checked = true;
			resources.ApplyResources(this.RLTCEOnlyCRSet_radioButton, "RLTCEOnlyCRSet_radioButton");
			this.RLTCEOnlyCRSet_radioButton.Name = "RLTCEOnlyCRSet_radioButton";
			this.RLTCEOnlyCRSet_radioButton.TabStop = true;
			this.RLTCEOnlyCRSet_radioButton.CheckedChanged += new System.EventHandler(this.RLTCEOnlyCRSet_radioButton_CheckedChanged);
			// 
			// RLTCEAlwaysAll_radioButton
			// 
			resources.ApplyResources(this.RLTCEAlwaysAll_radioButton, "RLTCEAlwaysAll_radioButton");
			this.RLTCEAlwaysAll_radioButton.Name = "RLTCEAlwaysAll_radioButton";
			this.RLTCEAlwaysAll_radioButton.CheckedChanged += new System.EventHandler(this.RLTCEAlwaysAll_radioButton_CheckedChanged);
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
			// BoundUpdateOptionsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.RefreshBURLTSet_checkBox);
			this.Controls.Add(this.ActiveRLTCandListRefresh_checkBox);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.BoundGradientThresh_textBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.IncludeMRLTVarsInBU_checkBox);
			this.Controls.Add(this.BoundRangeThresh_textbox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.QbndFlowsAreCandidates_checkBox);
			this.Controls.Add(this.DetailedQualBnds_checkbox);
			this.Controls.Add(this.PadListToMax_checkbox);
			this.Controls.Add(this.CombineSelCrit_checkbox);
			this.Controls.Add(this.DropLRLT_checkbox);
			this.Controls.Add(this.DropNRLT_checkbox);
			this.Controls.Add(this.OrigMode_checkbox);
			this.Controls.Add(this.MaxCandidates_textbox);
			this.Controls.Add(this.ObjContrThresh_textbox);
			this.Controls.Add(this.LargestBndRedThresh_textbox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.Close_button);
			this.Controls.Add(this.ScreenUpdateGroupBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BoundUpdateOptionsForm";
			this.ScreenUpdateGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Mirrors the box into its flag; the if/else is the same as assigning Checked directly.
		/// The four other screen boxes follow the same pattern.
		/// </summary>
		private void AllCandidates_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(AllCandidates_checkBox.Checked == true)
			{
				algBndUpdControls.UpdatePassScreenAll = true;
			}
			else
			{
				algBndUpdControls.UpdatePassScreenAll = false;
			}
		}

		private void PURCi_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(PURCi_checkBox.Checked == true)
			{
				algBndUpdControls.UpdatePassScreenPURC = true;
			}
			else
			{
				algBndUpdControls.UpdatePassScreenPURC = false;
			}
		}

		private void SELLi_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(SELLi_checkBox.Checked == true)
			{
				algBndUpdControls.UpdatePassScreenSELL = true;
			}
			else
			{
				algBndUpdControls.UpdatePassScreenSELL = false;
			}
		}

		private void Sxxxi_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(Sxxxi_checkBox.Checked == true)
			{
				algBndUpdControls.UpdatePassScreenSxxx = true;
			}
			else
			{
				algBndUpdControls.UpdatePassScreenSxxx = false;
			}
		}

		/// <summary>
		/// Commits the percentage only when focus leaves. Whole numbers from 0 to 100 inclusive are
		/// stored. An out-of-range number such as 150 or -1 silently restores the stored value.
		/// Text that does not parse as an Int32, such as "abc", an empty box or 12.5, shows a
		/// message and restores it.
		/// </summary>
		private void MaxCandidates_textbox_Leave(object sender, System.EventArgs e)
		{		
			try
			{
				int thresh = Convert.ToInt32(MaxCandidates_textbox.Text);
				if(thresh >= 0 && thresh <= 100)
				{
					algBndUpdControls.MaxCandidateVarListSizePct = thresh;
				}
				else
				{
					MaxCandidates_textbox.Text = algBndUpdControls.MaxCandidateVarListSizePct.ToString();
				}
			}
			catch (Exception)
			{
				// The highlight shows only while the modal message box is open, since the colour
				// is reset as soon as Show returns.
				MaxCandidates_textbox.BackColor = System.Drawing.SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				MaxCandidates_textbox.BackColor = System.Drawing.SystemColors.Window;
				MaxCandidates_textbox.Text = algBndUpdControls.MaxCandidateVarListSizePct.ToString();
			}
		}

		/// <summary>
		/// Only closes the form. Settings were written as each control changed, so there is nothing
		/// to apply here.
		/// </summary>
		private void Close_button_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		/// <summary>
		/// Acts only on the newly checked button. The sibling being unchecked also raises
		/// CheckedChanged but writes nothing, so each selection causes exactly one write. All six
		/// filter radios follow this rule.
		/// </summary>
		private void LrgstBndReduc_radiobutton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(LrgstBndReduc_radiobutton.Checked == true)
			{
				algBndUpdControls.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.LargestBoundReduction;
			}
		}

		private void ObjectiveContr_radiobutton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ObjectiveContr_radiobutton.Checked == true)
			{
				algBndUpdControls.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ObjectiveContribution;
			}					
		}

		/// <summary>
		/// Same pattern as the percentage box, but for a double with no upper bound. Zero and any
		/// positive value are stored, a negative value such as -0.5 restores the stored text, and
		/// unparsable text shows the message. Parsing follows the current culture, so the decimal
		/// separator must match it.
		/// </summary>
		private void LargestBndRedThresh_textbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double thresh = Convert.ToDouble(LargestBndRedThresh_textbox.Text);
				if(thresh >= 0)
				{
					algBndUpdControls.LargestBndReductionCriterionThreshold = thresh;
				}
				else
				{
					LargestBndRedThresh_textbox.Text = algBndUpdControls.LargestBndReductionCriterionThreshold.ToString();
				}
			}
			catch (Exception)
			{
				LargestBndRedThresh_textbox.BackColor = System.Drawing.SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				LargestBndRedThresh_textbox.BackColor = System.Drawing.SystemColors.Window;
				LargestBndRedThresh_textbox.Text = algBndUpdControls.LargestBndReductionCriterionThreshold.ToString();
			}			
		}

		/// <summary>
		/// Same checks as the bound-reduction threshold, applied to the objective-contribution
		/// threshold.
		/// </summary>
		private void ObjContrThresh_textbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double thresh = Convert.ToDouble(ObjContrThresh_textbox.Text);
				if(thresh >= 0)
				{
					algBndUpdControls.ObjContributionCriterionThreshold = thresh;
				}
				else
				{
					ObjContrThresh_textbox.Text = algBndUpdControls.ObjContributionCriterionThreshold.ToString();
				}
			}
			catch (Exception)
			{
				ObjContrThresh_textbox.BackColor = System.Drawing.SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				ObjContrThresh_textbox.BackColor = System.Drawing.SystemColors.Window;
				ObjContrThresh_textbox.Text = algBndUpdControls.ObjContributionCriterionThreshold.ToString();
			}			
		}

		/// <summary>
		/// Same checks again, applied to the minimum bound-range threshold.
		/// </summary>
		private void BoundRangeThresh_textbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double thresh = Convert.ToDouble(BoundRangeThresh_textbox.Text);
				if(thresh >= 0)
				{
					algBndUpdControls.MinBoundRangeCriterionThreshold = thresh;
				}
				else
				{
					BoundRangeThresh_textbox.Text = algBndUpdControls.MinBoundRangeCriterionThreshold.ToString();
				}
			}
			catch (Exception)
			{
				BoundRangeThresh_textbox.BackColor = System.Drawing.SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				BoundRangeThresh_textbox.BackColor = System.Drawing.SystemColors.Window;
				BoundRangeThresh_textbox.Text = algBndUpdControls.MinBoundRangeCriterionThreshold.ToString();
			}
		}

		/// <summary>
		/// Same checks again, applied to the bound-gradient threshold.
		/// </summary>
		private void BoundGradientThresh_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double thresh = Convert.ToDouble(BoundGradientThresh_textBox.Text);
				if(thresh >= 0)
				{
					algBndUpdControls.BoundGradientCriterionThreshold = thresh;
				}
				else
				{
					BoundGradientThresh_textBox.Text = algBndUpdControls.BoundGradientCriterionThreshold.ToString();
				}
			}
			catch (Exception)
			{
				BoundGradientThresh_textBox.BackColor = System.Drawing.SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				BoundGradientThresh_textBox.BackColor = System.Drawing.SystemColors.Window;
				BoundGradientThresh_textBox.Text = algBndUpdControls.BoundGradientCriterionThreshold.ToString();
			}
		}

		/// <summary>
		/// Runtime counterpart of the constructor's disable block; it toggles the same nine
		/// controls. Disabling groupBox1 also disables its six radios. Disabled controls keep their
		/// values, and the settings behind them are left as stored.
		/// </summary>
		private void OrigMode_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(OrigMode_checkbox.Checked)
			{
				// turn off the various controls related to the new threshold mode
				groupBox1.Enabled = false;
				LargestBndRedThresh_textbox.Enabled = false;
				ObjContrThresh_textbox.Enabled = false;
				MaxCandidates_textbox.Enabled = false;
				CombineSelCrit_checkbox.Enabled = false;
				PadListToMax_checkbox.Enabled = false;
				BoundRangeThresh_textbox.Enabled = false;
				BoundGradientThresh_textBox.Enabled = false;
				ActiveRLTCandListRefresh_checkBox.Enabled = false;
				algBndUpdControls.OriginalModeCandidateList = true; // enable this be the last action in the event handler, since this event handler was used to disable the others
			}
			else
			{
				// turn on the various controls related to the new threshold mode
				groupBox1.Enabled = true;
				LargestBndRedThresh_textbox.Enabled = true;
				ObjContrThresh_textbox.Enabled = true;
				MaxCandidates_textbox.Enabled = true;
				CombineSelCrit_checkbox.Enabled = true;
				PadListToMax_checkbox.Enabled = true;
				BoundRangeThresh_textbox.Enabled = true;
				BoundGradientThresh_textBox.Enabled = true;
				ActiveRLTCandListRefresh_checkBox.Enabled = true;
				// Enabling this must be our last action, since this event handler was used to disable the others
				algBndUpdControls.OriginalModeCandidateList = false; 
			}
		}

		private void DropNRLT_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(DropNRLT_checkbox.Checked == true)
			{
				algBndUpdControls.DropInactiveNRLT = true;
			}
			else
			{
				algBndUpdControls.DropInactiveNRLT = false;
			}
		}

		private void DropLRLT_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(DropLRLT_checkbox.Checked == true)
			{
				algBndUpdControls.DropInactiveLRLT = true;
			}
			else
			{
				algBndUpdControls.DropInactiveLRLT = false;
			}
		}

		/// <summary>
		/// This box is disabled in original mode, but its stored value is still loaded and kept.
		/// </summary>
		private void CombineSelCrit_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(CombineSelCrit_checkbox.Checked == true)
			{
				algBndUpdControls.CombineUpdateSelectionCriteria = true;
			}
			else
			{
				algBndUpdControls.CombineUpdateSelectionCriteria = false;
			}
		}

		private void PadListToMax_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(PadListToMax_checkbox.Checked == true)
			{
				algBndUpdControls.PadActiveSelectionListToMax = true;
			}
			else
			{
				algBndUpdControls.PadActiveSelectionListToMax = false;
			}
		}

		/// <summary>
		/// Unchecking also unchecks the quality-bound flows box, whose handler clears that flag
		/// too. Checking does not re-check it, so the user must turn that flag on again.
		/// </summary>
		private void DetailedQualBnds_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(DetailedQualBnds_checkbox.Checked == true)
			{
				algBndUpdControls.PerformDetailedQualityBoundUpdates = true;
			}
			else
			{
				algBndUpdControls.PerformDetailedQualityBoundUpdates = false;
				QbndFlowsAreCandidates_checkBox.Checked = false;
			}
		}

		/// <summary>
		/// Also runs when the detailed-bounds handler clears this box, which keeps the flag in line
		/// with the box.
		/// </summary>
		private void QbndFlowsAreCandidates_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(QbndFlowsAreCandidates_checkBox.Checked == true)
			{
				algBndUpdControls.QualBndIncidFlowsInCandList = true;
			}
			else
			{
				algBndUpdControls.QualBndIncidFlowsInCandList = false;
			}
		}

		private void IncludeMRLTVarsInBU_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(IncludeMRLTVarsInBU_checkBox.Checked == true)
			{
				algBndUpdControls.IncludeMRLTVarsAsCandidates = true;
			}
			else
			{
				algBndUpdControls.IncludeMRLTVarsAsCandidates = false;
			}
		}

		private void BoundGradient_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(BoundGradient_radioButton.Checked == true)
			{
				algBndUpdControls.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.BoundGradient;
			}			
		}

		private void ActiveRLTVars_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ActiveRLTVars_radioButton.Checked == true)
			{
				algBndUpdControls.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTs;
			}			
		}

		private void ActiveRLTCEvars_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ActiveRLTCEvars_radioButton.Checked == true)
			{
				algBndUpdControls.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.ActiveRLTCEs;
			}			
		}

		/// <summary>
		/// Codes 0, 1 and 2 here must match the mapping the constructor uses when loading; changing
		/// one code means changing both places.
		/// </summary>
		private void RLTCEAlwaysAll_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RLTCEAlwaysAll_radioButton.Checked == true)
			{
				algBndUpdControls.RLTDroppingCEstrategy = 0;
			}
		}

		private void RLTCEOnlyCRSet_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RLTCEOnlyCRSet_radioButton.Checked == true)
			{
				algBndUpdControls.RLTDroppingCEstrategy = 1;
			}
		}

		private void RLTCEActiveInCR_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RLTCEActiveInCR_radioButton.Checked == true)
			{
				algBndUpdControls.RLTDroppingCEstrategy = 2;
			}
		}

		/// <summary>
		/// Assigns the state directly rather than through if/else. The box is disabled in original
		/// mode but still holds its value.
		/// </summary>
		private void ActiveRLTCandListRefresh_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			algBndUpdControls.RefreshActiveRLTVarCandListEachPass = ActiveRLTCandListRefresh_checkBox.Checked;
		}

		private void RefreshBURLTSet_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			algBndUpdControls.RefreshActiveRLTConstraintSetBndUpd = RefreshBURLTSet_checkBox.Checked;
		}

		private void QSPGVars_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(QSPGVars_radioButton.Checked == true)
			{
				algBndUpdControls.FilterCriterionPriority = GPoolAlgBoundUpdControl.UpdateSelectionFilterType.QSPG;
			}		
		}

		/// <summary>
		/// Same mirroring as the other screen boxes, applied to the Wvar flag.
		/// </summary>
		private void WvarScreen_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(WvarScreen_checkBox.Checked == true)
			{
				algBndUpdControls.UpdatePassScreenWvar = true;
			}
			else
			{
				algBndUpdControls.UpdatePassScreenWvar = false;
			}		
		}
	}
}
