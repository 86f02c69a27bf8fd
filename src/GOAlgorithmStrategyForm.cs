/*
 * A Windows Forms dialog for editing algorithm strategy settings held in the GPoolAlgorithmControl
 * passed to its constructor. The constructor copies each stored setting into a control, and each
 * control's handler writes changes straight back to that same object, so edits take effect at once
 * and there is no cancel step. Check boxes and radio buttons apply on every change. Two numeric
 * text boxes are checked when focus leaves them, and the reactivation count is applied on every
 * keystroke. Because InitializeComponent wires the handlers before the constructor loads values,
 * loading a value that differs from the designer default fires its handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Resources;  // ensure correct referencepointing for resource file
using PimsGOSolvers;     // ensure correct reference pointing for solvers
using PimsGOalgorithm;
using SimpleCharting;

namespace PimsGOManagedLibrary
{
	public class GOAlgorithmStrategyForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox RLTReactivationSucc_textBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox StrictRLTViol_checkBox;
		private System.Windows.Forms.CheckBox StrictViolCE_checkBox;
		private System.Windows.Forms.CheckBox SelectiveCEdeact_checkBox;
		private System.Windows.Forms.TextBox DfltCRObjUpBnd_textBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox CR_RLTDeactStrategy_groupbox;
		private System.Windows.Forms.RadioButton FullDeact_radioButton;
		private System.Windows.Forms.RadioButton KeepActiveRLT_radioButton;
		private System.Windows.Forms.Button Close_button;
		private System.Windows.Forms.CheckBox UseRLTDeactivation_checkBox;
		private System.Windows.Forms.CheckBox ApplyCRObjUppBnd_checkBox;
		private System.Windows.Forms.TextBox RelDeltaSuccCRObjTol_textBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.CheckBox CRSuccDeactRLT_checkBox;

		/// <summary>
		/// The shared settings object; every handler below writes into it directly, so changes are
		/// visible to its other users before the form closes.
		/// </summary>
		private GPoolAlgorithmControl algControls;
		private System.ComponentModel.Container components;

		public GOAlgorithmStrategyForm(GPoolAlgorithmControl algCtrl)
		{
			// Runs before InitializeComponent so that ApplyResources picks resources for the same
			// culture the thread already uses for formatting.
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			InitializeComponent();

			// get a handle on algControl class
			algControls = algCtrl;

			 //initialize control options for the algorithm related strategies
			// Unchecking the designer-checked box clears the refresh flag in its handler; loading
			// the stored setting puts the flag back.
			bool refreshBndUpd = algControls.AlgBoundUpdateControls.RefreshActiveRLTConstraintSetBndUpd;
			UseRLTDeactivation_checkBox.Checked = algControls.PerformInactiveRLTAnalysisAfterEachBndUpdate;
			algControls.AlgBoundUpdateControls.RefreshActiveRLTConstraintSetBndUpd = refreshBndUpd;
			// Assigning Text fires TextChanged, which parses the value and stores it back
			// unchanged.
			RLTReactivationSucc_textBox.Text = algControls.PostCRInactiveRLTAnalysisRepeat.ToString();
			RelDeltaSuccCRObjTol_textBox.Text = algControls.RelativeDeltaSuccCRObjValTol.ToString();
			StrictRLTViol_checkBox.Checked = algControls.RLTviolationTestStrict;
			StrictViolCE_checkBox.Checked = algControls.CEviolationTestStrict;
			SelectiveCEdeact_checkBox.Checked = algControls.CRselectiveCEdeactivation;
			ApplyCRObjUppBnd_checkBox.Checked = algControls.ApplyCRObjUpperBnd;
            DfltCRObjUpBnd_textBox.Text = algControls.DefaultCRObjUpperBnd.ToString();
			// The designer leaves FullDeact checked, so a stored 0 fires nothing. Any nonzero
			// value checks KeepActive, whose handler stores 1; for example, a stored 2 becomes 1.
			if(algControls.CRPartialDeactivationStrategy == 0)
			{
				FullDeact_radioButton.Checked = true;
			}
			else
			{
				KeepActiveRLT_radioButton.Checked = true;
			}

			// The box starts unchecked, so a stored 0 fires nothing. Any nonzero value checks it,
			// and its handler rewrites the value as 1.
			if(algControls.CRSuccRLTReDeactivationStrategy == 0)
				CRSuccDeactRLT_checkBox.Checked = false;
			else
				CRSuccDeactRLT_checkBox.Checked = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GOAlgorithmStrategyForm));
			this.RLTReactivationSucc_textBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.StrictRLTViol_checkBox = new System.Windows.Forms.CheckBox();
			this.StrictViolCE_checkBox = new System.Windows.Forms.CheckBox();
			this.SelectiveCEdeact_checkBox = new System.Windows.Forms.CheckBox();
			this.ApplyCRObjUppBnd_checkBox = new System.Windows.Forms.CheckBox();
			this.DfltCRObjUpBnd_textBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.CR_RLTDeactStrategy_groupbox = new System.Windows.Forms.GroupBox();
			this.KeepActiveRLT_radioButton = new System.Windows.Forms.RadioButton();
			this.FullDeact_radioButton = new System.Windows.Forms.RadioButton();
			this.Close_button = new System.Windows.Forms.Button();
			this.UseRLTDeactivation_checkBox = new System.Windows.Forms.CheckBox();
			this.RelDeltaSuccCRObjTol_textBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.CRSuccDeactRLT_checkBox = new System.Windows.Forms.CheckBox();
			this.CR_RLTDeactStrategy_groupbox.SuspendLayout();
			this.SuspendLayout();
			// 
			// RLTReactivationSucc_textBox
			// 
			resources.ApplyResources(this.RLTReactivationSucc_textBox, "RLTReactivationSucc_textBox");
			this.RLTReactivationSucc_textBox.Name = "RLTReactivationSucc_textBox";
			this.RLTReactivationSucc_textBox.TextChanged += new System.EventHandler(this.RLTReactivationSucc_textBox_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// StrictRLTViol_checkBox
			// 
			resources.ApplyResources(this.StrictRLTViol_checkBox, "StrictRLTViol_checkBox");
			this.StrictRLTViol_checkBox.Name = "StrictRLTViol_checkBox";
			this.StrictRLTViol_checkBox.CheckedChanged += new System.EventHandler(this.StrictRLTViol_checkBox_CheckedChanged);
			// 
			// StrictViolCE_checkBox
			// 
			resources.ApplyResources(this.StrictViolCE_checkBox, "StrictViolCE_checkBox");
			this.StrictViolCE_checkBox.Name = "StrictViolCE_checkBox";
			this.StrictViolCE_checkBox.CheckedChanged += new System.EventHandler(this.StrictViolCE_checkBox_CheckedChanged);
			// 
			// SelectiveCEdeact_checkBox
			// 
			this.SelectiveCEdeact_checkBox.Checked = true;
			this.SelectiveCEdeact_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.SelectiveCEdeact_checkBox, "SelectiveCEdeact_checkBox");
			this.SelectiveCEdeact_checkBox.Name = "SelectiveCEdeact_checkBox";
			this.SelectiveCEdeact_checkBox.CheckedChanged += new System.EventHandler(this.SelectiveCEdeact_checkBox_CheckedChanged);
			// 
			// ApplyCRObjUppBnd_checkBox
			// 
			this.ApplyCRObjUppBnd_checkBox.Checked = true;
			this.ApplyCRObjUppBnd_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.ApplyCRObjUppBnd_checkBox, "ApplyCRObjUppBnd_checkBox");
			this.ApplyCRObjUppBnd_checkBox.Name = "ApplyCRObjUppBnd_checkBox";
			this.ApplyCRObjUppBnd_checkBox.CheckedChanged += new System.EventHandler(this.ApplyCRObjUppBnd_checkBox_CheckedChanged);
			// 
			// DfltCRObjUpBnd_textBox
			// 
			resources.ApplyResources(this.DfltCRObjUpBnd_textBox, "DfltCRObjUpBnd_textBox");
			this.DfltCRObjUpBnd_textBox.Name = "DfltCRObjUpBnd_textBox";
			this.DfltCRObjUpBnd_textBox.Leave += new System.EventHandler(this.DfltCRObjUpBnd_textBox_Leave);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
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
			// Close_button
			// 
			resources.ApplyResources(this.Close_button, "Close_button");
			this.Close_button.Name = "Close_button";
			this.Close_button.Click += new System.EventHandler(this.Close_button_Click);
			// 
			// UseRLTDeactivation_checkBox
			// 
			this.UseRLTDeactivation_checkBox.Checked = true;
			this.UseRLTDeactivation_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.UseRLTDeactivation_checkBox, "UseRLTDeactivation_checkBox");
			this.UseRLTDeactivation_checkBox.Name = "UseRLTDeactivation_checkBox";
			this.UseRLTDeactivation_checkBox.CheckedChanged += new System.EventHandler(this.UseRLTDeactivation_checkBox_CheckedChanged);
			// 
			// RelDeltaSuccCRObjTol_textBox
			// 
			resources.ApplyResources(this.RelDeltaSuccCRObjTol_textBox, "RelDeltaSuccCRObjTol_textBox");
			this.RelDeltaSuccCRObjTol_textBox.Name = "RelDeltaSuccCRObjTol_textBox";
			this.RelDeltaSuccCRObjTol_textBox.Leave += new System.EventHandler(this.RelDeltaSuccCRObjTol_textBox_Leave);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// CRSuccDeactRLT_checkBox
			// 
			resources.ApplyResources(this.CRSuccDeactRLT_checkBox, "CRSuccDeactRLT_checkBox");
			this.CRSuccDeactRLT_checkBox.Name = "CRSuccDeactRLT_checkBox";
			this.CRSuccDeactRLT_checkBox.CheckedChanged += new System.EventHandler(this.CRSuccDeactRLT_checkBox_CheckedChanged);
			// 
			// GOAlgorithmStrategyForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.CRSuccDeactRLT_checkBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.RelDeltaSuccCRObjTol_textBox);
			this.Controls.Add(this.UseRLTDeactivation_checkBox);
			this.Controls.Add(this.DfltCRObjUpBnd_textBox);
			this.Controls.Add(this.ApplyCRObjUppBnd_checkBox);
			this.Controls.Add(this.SelectiveCEdeact_checkBox);
			this.Controls.Add(this.RLTReactivationSucc_textBox);
			this.Controls.Add(this.Close_button);
			this.Controls.Add(this.CR_RLTDeactStrategy_groupbox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.StrictViolCE_checkBox);
			this.Controls.Add(this.StrictRLTViol_checkBox);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GOAlgorithmStrategyForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.CR_RLTDeactStrategy_groupbox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Turning the analysis off also clears the refresh flag. Turning it on leaves the flag as
		/// it is, which is why the constructor saves and restores it.
		/// </summary>
		private void UseRLTDeactivation_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			algControls.PerformInactiveRLTAnalysisAfterEachBndUpdate = UseRLTDeactivation_checkBox.Checked;
			if(!algControls.PerformInactiveRLTAnalysisAfterEachBndUpdate)
				algControls.AlgBoundUpdateControls.RefreshActiveRLTConstraintSetBndUpd = false;
		}

		private void StrictRLTViol_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			algControls.RLTviolationTestStrict = StrictRLTViol_checkBox.Checked;
		}

		private void StrictViolCE_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			algControls.CEviolationTestStrict = StrictViolCE_checkBox.Checked;
		}

		private void ApplyCRObjUppBnd_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			algControls.ApplyCRObjUpperBnd = ApplyCRObjUppBnd_checkBox.Checked;
		}

		private void SelectiveCEdeact_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			algControls.CRselectiveCEdeactivation = SelectiveCEdeact_checkBox.Checked;		
		}

		private void Close_button_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}

		private void DfltCRObjUpBnd_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double newValue = Convert.ToDouble(DfltCRObjUpBnd_textBox.Text);
				if(newValue >= 0.0)
				{
					algControls.DefaultCRObjUpperBnd = newValue;
				}
				else
				{
					DfltCRObjUpBnd_textBox.Text = algControls.DefaultCRObjUpperBnd.ToString();
				}
			}
			catch(Exception)
			{
				// The highlight stays visible only while the modal message box is open and is
				// reset right after it closes.
				DfltCRObjUpBnd_textBox.BackColor = System.Drawing.SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				DfltCRObjUpBnd_textBox.BackColor = System.Drawing.SystemColors.Window;
				DfltCRObjUpBnd_textBox.Text = algControls.DefaultCRObjUpperBnd.ToString();
			}
		}

		/// <summary>
		/// Runs on every keystroke. An empty box, non-numeric text and negative numbers are all
		/// ignored without feedback, so the last valid count stays stored. For example, typing "1",
		/// "12", "12a" stores 1, then 12, and keeps 12.
		/// </summary>
		private void RLTReactivationSucc_textBox_TextChanged(object sender, System.EventArgs e)
		{
			if(RLTReactivationSucc_textBox.Text == "")
				return;
			try
			{
				int newValue = Convert.ToInt32(RLTReactivationSucc_textBox.Text);
				if( newValue >= 0 )
				{
					algControls.PostCRInactiveRLTAnalysisRepeat = newValue;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Follows the same Leave-time rules as the default upper bound box: negatives revert
		/// silently, and unparsable text shows a message and reverts.
		/// </summary>
		private void RelDeltaSuccCRObjTol_textBox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double newValue = Convert.ToDouble(RelDeltaSuccCRObjTol_textBox.Text);
				if(newValue >= 0.0)
				{
					algControls.RelativeDeltaSuccCRObjValTol = newValue;
				}
				else
				{
					RelDeltaSuccCRObjTol_textBox.Text = algControls.RelativeDeltaSuccCRObjValTol.ToString();
				}
			}
			catch(Exception)
			{
				RelDeltaSuccCRObjTol_textBox.BackColor = System.Drawing.SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				RelDeltaSuccCRObjTol_textBox.BackColor = System.Drawing.SystemColors.Window;
				RelDeltaSuccCRObjTol_textBox.Text = algControls.RelativeDeltaSuccCRObjValTol.ToString();
			}
		}

		private void CRSuccDeactRLT_checkBox_CheckedChanged(object sender, EventArgs e)
		{
			// Maps the check state to the integer strategy: checked stores 1 and unchecked stores
			// 0.
			if(CRSuccDeactRLT_checkBox.Checked)
			{
				algControls.CRSuccRLTReDeactivationStrategy = 1;
			}
			else
			{
				algControls.CRSuccRLTReDeactivationStrategy = 0;
			}

		}

		private void FullDeact_radioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Both radio buttons fire when one is checked and the other unchecked. This guard lets
			// only the newly checked button write, so one switch gives one write.
			if(FullDeact_radioButton.Checked)
			{
				algControls.CRPartialDeactivationStrategy = 0;
			}
		}

		private void KeepActiveRLT_radioButton_CheckedChanged(object sender, EventArgs e)
		{
			if(KeepActiveRLT_radioButton.Checked)
			{
				algControls.CRPartialDeactivationStrategy = 1;
			}
		}



	}
}
