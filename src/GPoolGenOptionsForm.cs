/*
 * Edits a GPoolGenerationControl settings object through a dialog of check boxes, one text box and
 * radio buttons. The constructor copies each setting onto its control after InitializeComponent
 * has wired the handlers, so loading a value that differs from the designer default already runs
 * that control's handler. Each handler writes its control's state straight back into the settings
 * object, with no OK or Cancel step. Some handlers also set other boxes, whose own handlers then
 * run in turn: "no transforms" clears six transform boxes, checking a transform box clears "no
 * transforms", and the multi-term box toggles the RBAL box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using PimsGOalgorithm;


namespace PimsGOManagedLibrary
{
	/// <summary>
	/// Summary description for GPoolGenOptionsForm.
	/// </summary>
	public class GPoolGenOptionsForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.CheckBox GenWVarBnds_checkBox;
        private System.Windows.Forms.CheckBox RlxCnvxEnvelopeRHS_checkBox;
        private System.Windows.Forms.TextBox CERlxEpsFactor_textbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox AllowRLTObj_checkBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox NoTransforms_checkBox;
        private System.Windows.Forms.CheckBox RBALSub_checkBox;
        private System.Windows.Forms.CheckBox OneBilinRepl_checkBox;
        private System.Windows.Forms.CheckBox FixedVarElim_checkBox;
        private System.Windows.Forms.CheckBox SingletonRowElim_checkBox;
		private System.ComponentModel.Container components;

		/// <summary>
		/// The settings object given to the constructor; every handler writes into it as soon as a
		/// control changes, and the form does not dispose it.
		/// </summary>
		private PimsGOalgorithm.GPoolGenerationControl        pGenControl;
        private System.Windows.Forms.CheckBox GenLinEqElim_checkBox;
        private System.Windows.Forms.CheckBox RLTOrigRows_checkbox;
        private System.Windows.Forms.CheckBox RLTCollLinear_checkBox;
        private System.Windows.Forms.Button Close_button;
        private System.Windows.Forms.CheckBox SplitRangeRows_checkBox;
		private System.Windows.Forms.GroupBox SummLev_groupbox;
		private System.Windows.Forms.RadioButton NoTrace_radiobutton;
		private System.Windows.Forms.RadioButton LowTrace_radiobutton;
		private System.Windows.Forms.RadioButton MedTrace_radiobutton;
		private System.Windows.Forms.RadioButton HighTrace_radiobutton;
		private System.Windows.Forms.CheckBox QualityBndAnalysis_checkBox;
        private System.Windows.Forms.CheckBox MRLTDecomp_checkBox;
        private System.Windows.Forms.CheckBox TrilinearityReduction_checkBox;
        
        

		public GPoolGenOptionsForm(PimsGOalgorithm.GPoolGenerationControl pGPoolGenControl)
		{
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

			// values for required fields			ConvexEnvelopeRHSEpsFactor
			// IncludeWVarBounds
			// AllowObjectiveInRLTGen	RelaxConvexEnvelopeRhs
			// UseLinMinRange
			// TransformOriginal
			// PerformRBALSubstitutions
			// PerformGenLinSubstitutions
			// PerformNLReplacements 
			// PerformFixedVariableEliminations
			// PerformSingletonRowEliminations
            // GenRLTOriginalRows
            // GenRLTCollateralLinear
            // PerformRangeRowSplitting
            // PerformPinchedQualityBndAnalysis
			// SummaryLevel
            // PerformMultiBlTermRowsReduction
            // PerformTrilinearReductionToBilinear

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			pGenControl  =   pGPoolGenControl;
            // IncludeWVarBounds is numeric: any positive value shows checked, but the handler
            // stores only 1 or 0, and it runs only when the state differs from the designer
            // default (checked). For example, a stored 0 unchecks the box and writes 0 back, while
            // a stored 2 leaves both the box and the value 2 untouched.
            GenWVarBnds_checkBox.Checked = (pGenControl.IncludeWVarBounds > 0);
			// Formatted with the current culture so the Leave handler can parse it back in the
			// same format.
			CERlxEpsFactor_textbox.Text  = pGenControl.ConvexEnvelopeRHSEpsFactor.ToString();
			AllowRLTObj_checkBox.Checked = pGenControl.AllowObjectiveInRLTGen;
			RlxCnvxEnvelopeRHS_checkBox.Checked = pGenControl.RelaxConvexEnvelopeRhs;
			// Numeric like IncludeWVarBounds: any positive value shows checked, and the handler
			// stores 1 or 0.
			RLTOrigRows_checkbox.Checked = (pGenControl.GenRLTOriginalRows > 0);
			RLTCollLinear_checkBox.Checked = (pGenControl.GenRLTCollateralLinear > 0);
			// This is loaded before the individual transform boxes. If it is checked, its handler
			// clears them and their handlers clear the stored flags; the flags are put back below,
			// so "no transforms" shows its boxes unchecked and keeps what they stored.
			bool[] storedTransforms = { pGenControl.PerformRBALSubstitutions, pGenControl.PerformGenLinSubstitutions,
				pGenControl.PerformNLReplacements, pGenControl.PerformFixedVariableEliminations,
				pGenControl.PerformSingletonRowEliminations, pGenControl.PerformRangeRowSplitting };
			// If this becomes checked, its handler also sets TransformOriginal to false.
			NoTransforms_checkBox.Checked = !pGenControl.TransformOriginal;

            // These read the flags after the "no transforms" handler may have cleared some of
            // them. Checking any of these boxes here runs its handler, which unchecks "no
            // transforms" again and sets TransformOriginal back to true.
            RBALSub_checkBox.Checked = pGenControl.PerformRBALSubstitutions;
			GenLinEqElim_checkBox.Checked = pGenControl.PerformGenLinSubstitutions;
			OneBilinRepl_checkBox.Checked = pGenControl.PerformNLReplacements;
			FixedVarElim_checkBox.Checked = pGenControl.PerformFixedVariableEliminations;
			SingletonRowElim_checkBox.Checked = pGenControl.PerformSingletonRowEliminations;
            SplitRangeRows_checkBox.Checked = pGenControl.PerformRangeRowSplitting;
            QualityBndAnalysis_checkBox.Checked = pGenControl.PerformPinchedQualityBndAnalysis;
            // A stored true here also unchecks the RBAL box through the handler, which clears
            // PerformRBALSubstitutions, and it unchecks "no transforms".
            MRLTDecomp_checkBox.Checked = pGenControl.PerformMultiBlTermRowsReduction;
            TrilinearityReduction_checkBox.Checked = pGenControl.PerformTrilinearReductionToBilinear;
			// Runs only if no box loaded above has cleared "no transforms" again. It writes the
			// six saved transform flags back unchanged, so they survive while their boxes stay
			// unchecked.
			if (NoTransforms_checkBox.Checked)
			{
				pGenControl.PerformRBALSubstitutions = storedTransforms[0];
				pGenControl.PerformGenLinSubstitutions = storedTransforms[1];
				pGenControl.PerformNLReplacements = storedTransforms[2];
				pGenControl.PerformFixedVariableEliminations = storedTransforms[3];
				pGenControl.PerformSingletonRowEliminations = storedTransforms[4];
				pGenControl.PerformRangeRowSplitting = storedTransforms[5];
			}
			// Level 1 selects Med, which the designer already checks, so no handler runs. Level 0
			// selects No. Any other value selects High, whose handler writes 2, so a stored 5
			// becomes 2.
			if (pGenControl.SummaryLevel == 1)
				MedTrace_radiobutton.Checked = true;
			else if (pGenControl.SummaryLevel == 0)
				NoTrace_radiobutton.Checked = true;
			else
				HighTrace_radiobutton.Checked = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only when disposing is true; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GPoolGenOptionsForm));
			this.GenWVarBnds_checkBox = new System.Windows.Forms.CheckBox();
			this.RlxCnvxEnvelopeRHS_checkBox = new System.Windows.Forms.CheckBox();
			this.CERlxEpsFactor_textbox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.AllowRLTObj_checkBox = new System.Windows.Forms.CheckBox();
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
			this.RLTOrigRows_checkbox = new System.Windows.Forms.CheckBox();
			this.RLTCollLinear_checkBox = new System.Windows.Forms.CheckBox();
			this.Close_button = new System.Windows.Forms.Button();
			this.SummLev_groupbox = new System.Windows.Forms.GroupBox();
			this.NoTrace_radiobutton = new System.Windows.Forms.RadioButton();
			this.LowTrace_radiobutton = new System.Windows.Forms.RadioButton();
			this.MedTrace_radiobutton = new System.Windows.Forms.RadioButton();
			this.HighTrace_radiobutton = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SummLev_groupbox.SuspendLayout();
			this.SuspendLayout();
			// 
			// GenWVarBnds_checkBox
			// 
			this.GenWVarBnds_checkBox.Checked = true;
			this.GenWVarBnds_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.GenWVarBnds_checkBox, "GenWVarBnds_checkBox");
			this.GenWVarBnds_checkBox.Name = "GenWVarBnds_checkBox";
			this.GenWVarBnds_checkBox.CheckedChanged += new System.EventHandler(this.GenWVarBnds_checkBox_CheckedChanged);
			// 
			// RlxCnvxEnvelopeRHS_checkBox
			// 
			resources.ApplyResources(this.RlxCnvxEnvelopeRHS_checkBox, "RlxCnvxEnvelopeRHS_checkBox");
			this.RlxCnvxEnvelopeRHS_checkBox.Name = "RlxCnvxEnvelopeRHS_checkBox";
			this.RlxCnvxEnvelopeRHS_checkBox.CheckedChanged += new System.EventHandler(this.RlxCnvxEnvelopeRHS_checkBox_CheckedChanged);
			// 
			// CERlxEpsFactor_textbox
			// 
			resources.ApplyResources(this.CERlxEpsFactor_textbox, "CERlxEpsFactor_textbox");
			this.CERlxEpsFactor_textbox.Name = "CERlxEpsFactor_textbox";
			this.CERlxEpsFactor_textbox.Leave += new System.EventHandler(this.CERlxEpsFactor_textbox_Leave);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// AllowRLTObj_checkBox
			// 
			this.AllowRLTObj_checkBox.Checked = true;
			this.AllowRLTObj_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.AllowRLTObj_checkBox, "AllowRLTObj_checkBox");
			this.AllowRLTObj_checkBox.Name = "AllowRLTObj_checkBox";
			this.AllowRLTObj_checkBox.CheckedChanged += new System.EventHandler(this.AllowRLTObj_checkBox_CheckedChanged);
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
			this.RBALSub_checkBox.Checked = true;
			this.RBALSub_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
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
			// RLTOrigRows_checkbox
			// 
			this.RLTOrigRows_checkbox.Checked = true;
			this.RLTOrigRows_checkbox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.RLTOrigRows_checkbox, "RLTOrigRows_checkbox");
			this.RLTOrigRows_checkbox.Name = "RLTOrigRows_checkbox";
			this.RLTOrigRows_checkbox.CheckedChanged += new System.EventHandler(this.RLTOrigRows_checkbox_CheckedChanged);
			// 
			// RLTCollLinear_checkBox
			// 
			this.RLTCollLinear_checkBox.Checked = true;
			this.RLTCollLinear_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.RLTCollLinear_checkBox, "RLTCollLinear_checkBox");
			this.RLTCollLinear_checkBox.Name = "RLTCollLinear_checkBox";
			this.RLTCollLinear_checkBox.CheckedChanged += new System.EventHandler(this.RLTCollLinear_checkBox_CheckedChanged);
			// 
			// Close_button
			// 
			resources.ApplyResources(this.Close_button, "Close_button");
			this.Close_button.Name = "Close_button";
			this.Close_button.Click += new System.EventHandler(this.Close_button_Click);
			// 
			// SummLev_groupbox
			// 
			this.SummLev_groupbox.Controls.Add(this.NoTrace_radiobutton);
			this.SummLev_groupbox.Controls.Add(this.LowTrace_radiobutton);
			this.SummLev_groupbox.Controls.Add(this.MedTrace_radiobutton);
			this.SummLev_groupbox.Controls.Add(this.HighTrace_radiobutton);
			resources.ApplyResources(this.SummLev_groupbox, "SummLev_groupbox");
			this.SummLev_groupbox.Name = "SummLev_groupbox";
			this.SummLev_groupbox.TabStop = false;
			// 
			// NoTrace_radiobutton
			// 
			resources.ApplyResources(this.NoTrace_radiobutton, "NoTrace_radiobutton");
			this.NoTrace_radiobutton.Name = "NoTrace_radiobutton";
			this.NoTrace_radiobutton.CheckedChanged += new System.EventHandler(this.NoTrace_radiobutton_CheckedChanged);
			// 
			// LowTrace_radiobutton
			// 
			resources.ApplyResources(this.LowTrace_radiobutton, "LowTrace_radiobutton");
			this.LowTrace_radiobutton.Name = "LowTrace_radiobutton";
			this.LowTrace_radiobutton.CheckedChanged += new System.EventHandler(this.LowTrace_radiobutton_CheckedChanged);
			// 
			// MedTrace_radiobutton
			// 
			this.MedTrace_radiobutton.Checked = true;
			resources.ApplyResources(this.MedTrace_radiobutton, "MedTrace_radiobutton");
			this.MedTrace_radiobutton.Name = "MedTrace_radiobutton";
			this.MedTrace_radiobutton.TabStop = true;
			this.MedTrace_radiobutton.CheckedChanged += new System.EventHandler(this.MedTrace_radiobutton_CheckedChanged);
			// 
			// HighTrace_radiobutton
			// 
			resources.ApplyResources(this.HighTrace_radiobutton, "HighTrace_radiobutton");
			this.HighTrace_radiobutton.Name = "HighTrace_radiobutton";
			this.HighTrace_radiobutton.CheckedChanged += new System.EventHandler(this.HighTrace_radiobutton_CheckedChanged);
			// 
			// GPoolGenOptionsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.SummLev_groupbox);
			this.Controls.Add(this.Close_button);
			this.Controls.Add(this.RLTCollLinear_checkBox);
			this.Controls.Add(this.RLTOrigRows_checkbox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.AllowRLTObj_checkBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CERlxEpsFactor_textbox);
			this.Controls.Add(this.RlxCnvxEnvelopeRHS_checkBox);
			this.Controls.Add(this.GenWVarBnds_checkBox);
			this.Name = "GPoolGenOptionsForm";
			this.groupBox1.ResumeLayout(false);
			this.SummLev_groupbox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        /// <summary>
        /// Stores 1 or 0 rather than a bool, matching the positive test used when loading.
        /// </summary>
        private void GenWVarBnds_checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.GenWVarBnds_checkBox.Checked)
                this.pGenControl.IncludeWVarBounds = 1;
            else
                this.pGenControl.IncludeWVarBounds = 0;
        }

        private void RlxCnvxEnvelopeRHS_checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.RlxCnvxEnvelopeRHS_checkBox.Checked)
                this.pGenControl.RelaxConvexEnvelopeRhs = true;
            else
                this.pGenControl.RelaxConvexEnvelopeRhs = false;
        }

		private void RLTOrigRows_checkbox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.RLTOrigRows_checkbox.Checked)
				this.pGenControl.GenRLTOriginalRows = 1;
			else
				this.pGenControl.GenRLTOriginalRows = 0;
		}

		private void RLTCollLinear_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.RLTCollLinear_checkBox.Checked)
				this.pGenControl.GenRLTCollateralLinear = 1;
			else
				this.pGenControl.GenRLTCollateralLinear = 0;
		}

		private void AllowRLTObj_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.AllowRLTObj_checkBox.Checked)
				this.pGenControl.AllowObjectiveInRLTGen = true;
			else
				this.pGenControl.AllowObjectiveInRLTGen = false;
		}

		/// <summary>
		/// Checking any transform box unchecks "no transforms", whose handler sets
		/// TransformOriginal back to true. Unchecking only clears this flag and never checks "no
		/// transforms", even if every transform box ends up unchecked.
		/// </summary>
		private void RBALSub_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.RBALSub_checkBox.Checked)
			{
				this.pGenControl.PerformRBALSubstitutions = true;
				this.NoTransforms_checkBox.Checked = false;
			}
			else
				this.pGenControl.PerformRBALSubstitutions = false;
		}

		private void GenLinEqElim_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.GenLinEqElim_checkBox.Checked)
			{
				this.pGenControl.PerformGenLinSubstitutions = true;
				this.NoTransforms_checkBox.Checked = false;
			}
			else
				this.pGenControl.PerformGenLinSubstitutions = false;
		}

		private void OneBilinRepl_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.OneBilinRepl_checkBox.Checked)
			{
				this.pGenControl.PerformNLReplacements = true;
				this.NoTransforms_checkBox.Checked = false;
			}
			else
				this.pGenControl.PerformNLReplacements = false;
		}

		private void FixedVarElim_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.FixedVarElim_checkBox.Checked)
			{
				this.pGenControl.PerformFixedVariableEliminations = true;
				this.NoTransforms_checkBox.Checked = false;
			}
			else
				this.pGenControl.PerformFixedVariableEliminations = false;
		}

		private void SingletonRowElim_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.SingletonRowElim_checkBox.Checked)
			{
				this.pGenControl.PerformSingletonRowEliminations = true;
				this.NoTransforms_checkBox.Checked = false;
			}
			else
				this.pGenControl.PerformSingletonRowEliminations = false;
		}

		/// <summary>
		/// Checking sets TransformOriginal to false and unchecks the range-row box and the five
		/// substitution and elimination boxes. Each box that was checked then runs its handler and
		/// clears its flag. The quality-bound, multi-term and trilinear boxes are left alone.
		/// Unchecking only sets TransformOriginal to true and re-checks none of the six boxes.
		/// </summary>
		private void NoTransforms_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.NoTransforms_checkBox.Checked)
			{
				this.pGenControl.TransformOriginal                = false;

                this.RBALSub_checkBox.Checked             = false;
				this.GenLinEqElim_checkBox.Checked        = false;
				this.OneBilinRepl_checkBox.Checked        = false;
				this.FixedVarElim_checkBox.Checked        = false;
				this.SingletonRowElim_checkBox.Checked    = false;
                this.SplitRangeRows_checkBox.Checked      = false;
			}
			else
				this.pGenControl.TransformOriginal = true;
		}

		/// <summary>
		/// Nothing is saved here. Each setting has already been written by its own handler, and the
		/// epsilon text is written when its box loses focus.
		/// </summary>
		private void Close_button_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The factor is committed only when focus leaves the box, and the text is parsed with the
		/// current culture. For example, the text "abc" throws, so the box is highlighted while the
		/// modal message is shown. Its colour and text are then reset to the stored factor, which
		/// stays unchanged.
		/// </summary>
		private void CERlxEpsFactor_textbox_Leave(object sender, System.EventArgs e)
		{
			double Eps;
			try
			{
				Eps          = Convert.ToDouble(this.CERlxEpsFactor_textbox.Text);
				pGenControl.ConvexEnvelopeRHSEpsFactor = Eps;
			}
			catch (Exception)
			{
				CERlxEpsFactor_textbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				CERlxEpsFactor_textbox.BackColor = SystemColors.Window;
				this.CERlxEpsFactor_textbox.Text = pGenControl.ConvexEnvelopeRHSEpsFactor.ToString();
			}
		}


        private void SplitRangeRows_checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.SplitRangeRows_checkBox.Checked)
            {
                this.pGenControl.PerformRangeRowSplitting = true;
                this.NoTransforms_checkBox.Checked = false;
            }
            else
                this.pGenControl.PerformRangeRowSplitting = false;
        }
        /// <summary>
        /// Although "no transforms" does not clear this box, checking it still unchecks "no
        /// transforms" and so sets TransformOriginal to true.
        /// </summary>
        private void QualityBndAnalysis_checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.QualityBndAnalysis_checkBox.Checked)
            {
                this.pGenControl.PerformPinchedQualityBndAnalysis = true;
                this.NoTransforms_checkBox.Checked = false;
            }
            else
                this.pGenControl.PerformPinchedQualityBndAnalysis = false;
        }

        /// <summary>
        /// The four buttons share one group, so checking one unchecks the others. Their handlers
        /// also run, but the Checked test keeps them from writing, so only the newly chosen level
        /// is stored.
        /// </summary>
        private void HighTrace_radiobutton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.HighTrace_radiobutton.Checked)
                pGenControl.SummaryLevel = 2;
        }

        private void MedTrace_radiobutton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.MedTrace_radiobutton.Checked)
                pGenControl.SummaryLevel = 1;
        }

        /// <summary>
        /// Low stores the same level 1 as Med, so reopening the form after choosing Low shows Med
        /// selected.
        /// </summary>
        private void LowTrace_radiobutton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.LowTrace_radiobutton.Checked)
                pGenControl.SummaryLevel = 1;
        }

        private void NoTrace_radiobutton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.NoTrace_radiobutton.Checked)
                pGenControl.SummaryLevel = 0;
        }

        /// <summary>
        /// Multi-term reduction and RBAL substitution are kept opposite. Checking this box unchecks
        /// RBAL, which clears its flag. Unchecking it re-checks RBAL, whose handler sets its flag
        /// and turns "no transforms" off, so clearing this box switches transforms back on.
        /// </summary>
        private void MRLTDecomp_checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.MRLTDecomp_checkBox.Checked)
            {
                this.pGenControl.PerformMultiBlTermRowsReduction = true;
                this.RBALSub_checkBox.Checked = false;
                this.NoTransforms_checkBox.Checked = false;
            }
            else
            {
                this.pGenControl.PerformMultiBlTermRowsReduction = false;
                this.RBALSub_checkBox.Checked = true;
            }
        }

        /// <summary>
        /// Like the quality-bound box, this is not cleared by "no transforms", but checking it
        /// unchecks that box.
        /// </summary>
        private void TrilinearityReduction_checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.TrilinearityReduction_checkBox.Checked)
            {
                this.pGenControl.PerformTrilinearReductionToBilinear = true;
                this.NoTransforms_checkBox.Checked = false;
            }
            else
                this.pGenControl.PerformTrilinearReductionToBilinear = false;
        }
	}
}
