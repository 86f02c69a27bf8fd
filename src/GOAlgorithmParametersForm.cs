/*
 * Shows and edits the settings of a GPoolAlgorithmControl object in a dialog. The constructor
 * copies each setting into its text box, check box or radio button. From then on, each control's
 * event handler writes the user's change straight back into that same object, so there is no
 * separate apply or cancel step. Most numeric text boxes commit when focus leaves them, while the
 * pass count commits on every keystroke. Input that does not parse shows a message and restores
 * the last stored value. A second dialog for bound update options can be opened on the same
 * settings object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PimsGOalgorithm;

namespace PimsGOManagedLibrary
{
    public class GOAlgorithmParametersForm : Form
    {
        private Button ExitButton;
        private Label label1;
        private TextBox NumberOfPassesValueTextBox;
        private GroupBox LPUpdateModeGroupBox;
        private RadioButton IncrementalModeRadioButton;
        private RadioButton BatchModeRadioButton;
        private RadioButton DoNotUpdateRadioButton;
        private System.ComponentModel.Container components = null;
        private Label label3;
        private Label label4;
        private TextBox NLPResolveToltextbox;
        private TextBox DeltaNormStopToltextbox;
        private Label label7;
        private GroupBox CRLPAlggroupBox;
        private RadioButton CRPrimalRadiobutton;
        private RadioButton CRLPAlgDualradiobutton;
        private GroupBox groupBox1;
        private Label label5;
        private TextBox NLPsupremumvaltextbox;
        private RadioButton BndUpdBarrier_radioButton;
        private RadioButton BndUpdDualAlg_radioButton;
        private RadioButton BndUpdPrimalAlg_radioButton;
        private RadioButton IncrBndsOnly_radioButton;
        private Label label6;
        private TextBox BndUpdObjRlxFactor_textBox;
        private RadioButton CRLPAlgBarrier_radioButton;
        private CheckBox BndUpdEditLogging_checkbox;
        private Label label8;
        private Label label9;
        private Label label10;
        private TextBox ReSolveFreqCR_textbox;
        private TextBox ReSolveFreqNLP_textbox;
        private Label label11;
        private TextBox OptGapStopTol_textbox;
        private CheckBox InitialNLPSolve_checkBox;
        private Button BoundUpdateCandConfig_button;
        private CheckBox LogRLTDrop_checkbox;
        private CheckBox ReWriteXMPS_checkbox;
        private Label label2;
        private TextBox CRDeltaObjStopTol_textBox;
        /// <summary>
        /// Settings object passed in by the caller. The form keeps this reference and every handler
        /// edits it in place, so the caller sees each change as soon as its control commits.
        /// </summary>
        private GPoolAlgorithmControl gpAlgControls;

        public GOAlgorithmParametersForm(GPoolAlgorithmControl algControls)
        {
            // cause the dialog to use the system culture info
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            // The UI culture is set before this call because ApplyResources inside it picks
            // localized text and layout by the current UI culture.
            InitializeComponent();

            // Assigned before any control value is set, because setting the text box, radio
            // buttons and check boxes below raises their change events, and those handlers read
            // this field.
            this.gpAlgControls = algControls;
            // Setting the text raises TextChanged, which writes the same count back when it is
            // above zero.
            this.NumberOfPassesValueTextBox.Text = algControls.AlgBoundUpdateControls.NumberBoundUpdatePasses.ToString();

            // The radio names and the enum values do not match by name. Batch shows
            // IncrementalMode, Incremental shows IncrementalModeBndsOnly, IncrBndsOnly shows
            // IncrementalModeCutsBndsOnly, and the pairing must stay the same as in the matching
            // CheckedChanged handlers.
            switch (algControls.CRMatrixUpdateMode)
            {
                // A radio button whose checked state changes here raises CheckedChanged, so its
                // handler stores the same mode again. The designer already checks Batch before the
                // handlers are attached, so IncrementalMode raises no event.
                case GPoolAlgorithmControl.eCRMatrixUpdateMode.IncrementalMode:
                    this.BatchModeRadioButton.Checked = true;
                    break;
                case GPoolAlgorithmControl.eCRMatrixUpdateMode.IncrementalModeBndsOnly:
                    this.IncrementalModeRadioButton.Checked = true;
                    break;
                case GPoolAlgorithmControl.eCRMatrixUpdateMode.IncrementalModeCutsBndsOnly:
                    this.IncrBndsOnly_radioButton.Checked = true;
                    break;
                case GPoolAlgorithmControl.eCRMatrixUpdateMode.NoUpdatesMode:
                    this.DoNotUpdateRadioButton.Checked = true;
                    break;
            }
            this.NLPResolveToltextbox.Text = gpAlgControls.NLPResolveTolerance.ToString();
            this.DeltaNormStopToltextbox.Text = gpAlgControls.MultiPassStopTolerance.ToString();
            this.NLPsupremumvaltextbox.Text = gpAlgControls.InitialNLPObjBound.ToString();
            this.OptGapStopTol_textbox.Text = gpAlgControls.OptimalityGapStopTolerance.ToString();
            this.CRDeltaObjStopTol_textBox.Text = gpAlgControls.RelativeDeltaCRObjValTol.ToString();
            this.BndUpdObjRlxFactor_textBox.Text = gpAlgControls.LPBoundUpdateObjRelaxFactor.ToString();

            // A value of 1 shows Primal, 2 shows Dual, and any other value shows Barrier, whose
            // handler stores 3. For a value such as 0, the designer has already checked Barrier,
            // so no event fires and the stored 0 is kept.
            if (gpAlgControls.LPAlgorithmBaseCR == 1)
            {
                this.CRPrimalRadiobutton.Checked = true;
            }
            else if (gpAlgControls.LPAlgorithmBaseCR == 2)
            {
                this.CRLPAlgDualradiobutton.Checked = true;
            }
            else
            {
                this.CRLPAlgBarrier_radioButton.Checked = true;
            }

            // Uses the same 1, 2 and other mapping for the bound update algorithm, again with the
            // designer default on Barrier.
            if (gpAlgControls.LPAlgorithmBoundUpdates == 1)
            {
                this.BndUpdPrimalAlg_radioButton.Checked = true;
            }
            else if (gpAlgControls.LPAlgorithmBoundUpdates == 2)
            {
                this.BndUpdDualAlg_radioButton.Checked = true;
            }
            else
            {
                this.BndUpdBarrier_radioButton.Checked = true;
            }

            // Changing a check box here raises its CheckedChanged handler, which copies the same
            // flag back.
            this.BndUpdEditLogging_checkbox.Checked = gpAlgControls.LogBoundUpdateMatrixEdits;
            this.LogRLTDrop_checkbox.Checked = gpAlgControls.LogRLTDropping;
            this.ReWriteXMPS_checkbox.Checked = gpAlgControls.ReWriteXmpsAtSolution;
            this.ReSolveFreqNLP_textbox.Text = gpAlgControls.NLPReSolveUpdatePassFrequency.ToString();
            this.ReSolveFreqCR_textbox.Text = gpAlgControls.ConvexRlxReSolveUpdatePassFrequency.ToString();
            this.InitialNLPSolve_checkBox.Checked = gpAlgControls.PerformInitialNLPSolution;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GOAlgorithmParametersForm));
            this.ExitButton = new Button();
            this.label1 = new Label();
            this.NumberOfPassesValueTextBox = new TextBox();
            this.LPUpdateModeGroupBox = new GroupBox();
            this.IncrBndsOnly_radioButton = new RadioButton();
            this.DoNotUpdateRadioButton = new RadioButton();
            this.BatchModeRadioButton = new RadioButton();
            this.IncrementalModeRadioButton = new RadioButton();
            this.label3 = new Label();
            this.label4 = new Label();
            this.NLPResolveToltextbox = new TextBox();
            this.DeltaNormStopToltextbox = new TextBox();
            this.label7 = new Label();
            this.CRLPAlggroupBox = new GroupBox();
            this.CRLPAlgDualradiobutton = new RadioButton();
            this.CRPrimalRadiobutton = new RadioButton();
            this.CRLPAlgBarrier_radioButton = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.BndUpdBarrier_radioButton = new RadioButton();
            this.BndUpdDualAlg_radioButton = new RadioButton();
            this.BndUpdPrimalAlg_radioButton = new RadioButton();
            this.label5 = new Label();
            this.NLPsupremumvaltextbox = new TextBox();
            this.label6 = new Label();
            this.BndUpdObjRlxFactor_textBox = new TextBox();
            this.BndUpdEditLogging_checkbox = new CheckBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.ReSolveFreqCR_textbox = new TextBox();
            this.ReSolveFreqNLP_textbox = new TextBox();
            this.label11 = new Label();
            this.OptGapStopTol_textbox = new TextBox();
            this.InitialNLPSolve_checkBox = new CheckBox();
            this.BoundUpdateCandConfig_button = new Button();
            this.LogRLTDrop_checkbox = new CheckBox();
            this.ReWriteXMPS_checkbox = new CheckBox();
            this.label2 = new Label();
            this.CRDeltaObjStopTol_textBox = new TextBox();
            this.LPUpdateModeGroupBox.SuspendLayout();
            this.CRLPAlggroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ExitButton
            // 
            resources.ApplyResources(this.ExitButton, "ExitButton");
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // NumberOfPassesValueTextBox
            // 
            resources.ApplyResources(this.NumberOfPassesValueTextBox, "NumberOfPassesValueTextBox");
            this.NumberOfPassesValueTextBox.Name = "NumberOfPassesValueTextBox";
            this.NumberOfPassesValueTextBox.TextChanged += new EventHandler(this.NumberOfPassesValueTextBox_TextChanged);
            // 
            // LPUpdateModeGroupBox
            // 
            this.LPUpdateModeGroupBox.Controls.Add(this.IncrBndsOnly_radioButton);
            this.LPUpdateModeGroupBox.Controls.Add(this.DoNotUpdateRadioButton);
            this.LPUpdateModeGroupBox.Controls.Add(this.BatchModeRadioButton);
            this.LPUpdateModeGroupBox.Controls.Add(this.IncrementalModeRadioButton);
            resources.ApplyResources(this.LPUpdateModeGroupBox, "LPUpdateModeGroupBox");
            this.LPUpdateModeGroupBox.Name = "LPUpdateModeGroupBox";
            this.LPUpdateModeGroupBox.TabStop = false;
            // 
            // IncrBndsOnly_radioButton
            // 
            resources.ApplyResources(this.IncrBndsOnly_radioButton, "IncrBndsOnly_radioButton");
            this.IncrBndsOnly_radioButton.Name = "IncrBndsOnly_radioButton";
            this.IncrBndsOnly_radioButton.CheckedChanged += new EventHandler(this.IncrBndsOnly_radioButton_CheckedChanged);
            // 
            // DoNotUpdateRadioButton
            // 
            resources.ApplyResources(this.DoNotUpdateRadioButton, "DoNotUpdateRadioButton");
            this.DoNotUpdateRadioButton.Name = "DoNotUpdateRadioButton";
            this.DoNotUpdateRadioButton.CheckedChanged += new EventHandler(this.DoNotUpdateRadioButton_CheckedChanged);
            // 
            // BatchModeRadioButton
            // 
            this.BatchModeRadioButton.Checked = true;
            resources.ApplyResources(this.BatchModeRadioButton, "BatchModeRadioButton");
            this.BatchModeRadioButton.Name = "BatchModeRadioButton";
            this.BatchModeRadioButton.TabStop = true;
            this.BatchModeRadioButton.CheckedChanged += new EventHandler(this.BatchModeRadioButton_CheckedChanged);
            // 
            // IncrementalModeRadioButton
            // 
            resources.ApplyResources(this.IncrementalModeRadioButton, "IncrementalModeRadioButton");
            this.IncrementalModeRadioButton.Name = "IncrementalModeRadioButton";
            this.IncrementalModeRadioButton.CheckedChanged += new EventHandler(this.IncrementalModeRadioButton_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // NLPResolveToltextbox
            // 
            resources.ApplyResources(this.NLPResolveToltextbox, "NLPResolveToltextbox");
            this.NLPResolveToltextbox.Name = "NLPResolveToltextbox";
            this.NLPResolveToltextbox.Leave += new EventHandler(this.NLPResolveToltextbox_Leave);
            // 
            // DeltaNormStopToltextbox
            // 
            resources.ApplyResources(this.DeltaNormStopToltextbox, "DeltaNormStopToltextbox");
            this.DeltaNormStopToltextbox.Name = "DeltaNormStopToltextbox";
            this.DeltaNormStopToltextbox.Leave += new EventHandler(this.DeltaNormStopToltextbox_Leave);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // CRLPAlggroupBox
            // 
            this.CRLPAlggroupBox.Controls.Add(this.CRLPAlgDualradiobutton);
            this.CRLPAlggroupBox.Controls.Add(this.CRPrimalRadiobutton);
            this.CRLPAlggroupBox.Controls.Add(this.CRLPAlgBarrier_radioButton);
            resources.ApplyResources(this.CRLPAlggroupBox, "CRLPAlggroupBox");
            this.CRLPAlggroupBox.Name = "CRLPAlggroupBox";
            this.CRLPAlggroupBox.TabStop = false;
            // 
            // CRLPAlgDualradiobutton
            // 
            resources.ApplyResources(this.CRLPAlgDualradiobutton, "CRLPAlgDualradiobutton");
            this.CRLPAlgDualradiobutton.Name = "CRLPAlgDualradiobutton";
            this.CRLPAlgDualradiobutton.CheckedChanged += new EventHandler(this.CRLPAlgDualradiobutton_CheckedChanged);
            // 
            // CRPrimalRadiobutton
            // 
            resources.ApplyResources(this.CRPrimalRadiobutton, "CRPrimalRadiobutton");
            this.CRPrimalRadiobutton.Name = "CRPrimalRadiobutton";
            this.CRPrimalRadiobutton.CheckedChanged += new EventHandler(this.CRPrimalRadiobutton_CheckedChanged);
            // 
            // CRLPAlgBarrier_radioButton
            // 
            this.CRLPAlgBarrier_radioButton.Checked = true;
            resources.ApplyResources(this.CRLPAlgBarrier_radioButton, "CRLPAlgBarrier_radioButton");
            this.CRLPAlgBarrier_radioButton.Name = "CRLPAlgBarrier_radioButton";
            this.CRLPAlgBarrier_radioButton.TabStop = true;
            this.CRLPAlgBarrier_radioButton.CheckedChanged += new EventHandler(this.CRLPAlgBarrier_radioButton_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.BndUpdBarrier_radioButton);
            this.groupBox1.Controls.Add(this.BndUpdDualAlg_radioButton);
            this.groupBox1.Controls.Add(this.BndUpdPrimalAlg_radioButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // BndUpdBarrier_radioButton
            // 
            this.BndUpdBarrier_radioButton.Checked = true;
            resources.ApplyResources(this.BndUpdBarrier_radioButton, "BndUpdBarrier_radioButton");
            this.BndUpdBarrier_radioButton.Name = "BndUpdBarrier_radioButton";
            this.BndUpdBarrier_radioButton.TabStop = true;
            this.BndUpdBarrier_radioButton.CheckedChanged += new EventHandler(this.BndUpdBarrier_radioButton_CheckedChanged);
            // 
            // BndUpdDualAlg_radioButton
            // 
            resources.ApplyResources(this.BndUpdDualAlg_radioButton, "BndUpdDualAlg_radioButton");
            this.BndUpdDualAlg_radioButton.Name = "BndUpdDualAlg_radioButton";
            this.BndUpdDualAlg_radioButton.CheckedChanged += new EventHandler(this.BndUpdDualAlg_radioButton_CheckedChanged);
            // 
            // BndUpdPrimalAlg_radioButton
            // 
            resources.ApplyResources(this.BndUpdPrimalAlg_radioButton, "BndUpdPrimalAlg_radioButton");
            this.BndUpdPrimalAlg_radioButton.Name = "BndUpdPrimalAlg_radioButton";
            this.BndUpdPrimalAlg_radioButton.CheckedChanged += new EventHandler(this.BndUpdPrimalAlg_radioButton_CheckedChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // NLPsupremumvaltextbox
            // 
            resources.ApplyResources(this.NLPsupremumvaltextbox, "NLPsupremumvaltextbox");
            this.NLPsupremumvaltextbox.Name = "NLPsupremumvaltextbox";
            this.NLPsupremumvaltextbox.Leave += new EventHandler(this.NLPsupremumvaltextbox_Leave);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // BndUpdObjRlxFactor_textBox
            // 
            resources.ApplyResources(this.BndUpdObjRlxFactor_textBox, "BndUpdObjRlxFactor_textBox");
            this.BndUpdObjRlxFactor_textBox.Name = "BndUpdObjRlxFactor_textBox";
            this.BndUpdObjRlxFactor_textBox.Leave += new EventHandler(this.BndUpdObjRlxFactor_textBox_Leave);
            // 
            // BndUpdEditLogging_checkbox
            // 
            resources.ApplyResources(this.BndUpdEditLogging_checkbox, "BndUpdEditLogging_checkbox");
            this.BndUpdEditLogging_checkbox.Name = "BndUpdEditLogging_checkbox";
            this.BndUpdEditLogging_checkbox.CheckedChanged += new EventHandler(this.BndUpdEditLogging_checkbox_CheckedChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.label8.Click += new EventHandler(this.label8_Click);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // ReSolveFreqCR_textbox
            // 
            resources.ApplyResources(this.ReSolveFreqCR_textbox, "ReSolveFreqCR_textbox");
            this.ReSolveFreqCR_textbox.Name = "ReSolveFreqCR_textbox";
            this.ReSolveFreqCR_textbox.Leave += new EventHandler(this.ReSolveFreqCR_textbox_Leave);
            // 
            // ReSolveFreqNLP_textbox
            // 
            resources.ApplyResources(this.ReSolveFreqNLP_textbox, "ReSolveFreqNLP_textbox");
            this.ReSolveFreqNLP_textbox.Name = "ReSolveFreqNLP_textbox";
            this.ReSolveFreqNLP_textbox.Leave += new EventHandler(this.ReSolveFreqNLP_textbox_Leave);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // OptGapStopTol_textbox
            // 
            resources.ApplyResources(this.OptGapStopTol_textbox, "OptGapStopTol_textbox");
            this.OptGapStopTol_textbox.Name = "OptGapStopTol_textbox";
            this.OptGapStopTol_textbox.Leave += new EventHandler(this.OptGapStopTol_textbox_Leave);
            // 
            // InitialNLPSolve_checkBox
            // 
            resources.ApplyResources(this.InitialNLPSolve_checkBox, "InitialNLPSolve_checkBox");
            this.InitialNLPSolve_checkBox.Name = "InitialNLPSolve_checkBox";
            this.InitialNLPSolve_checkBox.CheckedChanged += new EventHandler(this.InitialNLPSolve_checkBox_CheckedChanged);
            // 
            // BoundUpdateCandConfig_button
            // 
            resources.ApplyResources(this.BoundUpdateCandConfig_button, "BoundUpdateCandConfig_button");
            this.BoundUpdateCandConfig_button.Name = "BoundUpdateCandConfig_button";
            this.BoundUpdateCandConfig_button.Click += new EventHandler(this.BoundUpdateCandConfig_button_Click);
            // 
            // LogRLTDrop_checkbox
            // 
            resources.ApplyResources(this.LogRLTDrop_checkbox, "LogRLTDrop_checkbox");
            this.LogRLTDrop_checkbox.Name = "LogRLTDrop_checkbox";
            this.LogRLTDrop_checkbox.CheckedChanged += new EventHandler(this.LogRLTDrop_checkbox_CheckedChanged);
            // 
            // ReWriteXMPS_checkbox
            // 
            resources.ApplyResources(this.ReWriteXMPS_checkbox, "ReWriteXMPS_checkbox");
            this.ReWriteXMPS_checkbox.Name = "ReWriteXMPS_checkbox";
            this.ReWriteXMPS_checkbox.CheckedChanged += new EventHandler(this.ReWriteXMPS_checkbox_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // CRDeltaObjStopTol_textBox
            // 
            resources.ApplyResources(this.CRDeltaObjStopTol_textBox, "CRDeltaObjStopTol_textBox");
            this.CRDeltaObjStopTol_textBox.Name = "CRDeltaObjStopTol_textBox";
            this.CRDeltaObjStopTol_textBox.Leave += new EventHandler(this.CRDeltaObjStopTol_textBox_Leave);
            // 
            // GOAlgorithmParametersForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.CRDeltaObjStopTol_textBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ReWriteXMPS_checkbox);
            this.Controls.Add(this.LogRLTDrop_checkbox);
            this.Controls.Add(this.BoundUpdateCandConfig_button);
            this.Controls.Add(this.InitialNLPSolve_checkBox);
            this.Controls.Add(this.OptGapStopTol_textbox);
            this.Controls.Add(this.ReSolveFreqNLP_textbox);
            this.Controls.Add(this.ReSolveFreqCR_textbox);
            this.Controls.Add(this.BndUpdObjRlxFactor_textBox);
            this.Controls.Add(this.NLPsupremumvaltextbox);
            this.Controls.Add(this.DeltaNormStopToltextbox);
            this.Controls.Add(this.NLPResolveToltextbox);
            this.Controls.Add(this.NumberOfPassesValueTextBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.BndUpdEditLogging_checkbox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.CRLPAlggroupBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.LPUpdateModeGroupBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GOAlgorithmParametersForm";
            this.LPUpdateModeGroupBox.ResumeLayout(false);
            this.CRLPAlggroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Runs on every keystroke rather than on Leave, so intermediate text is committed: typing
        /// 12 first stores 1, then 12. Empty text, text that is not an integer or overflows Int32,
        /// and values of zero or less are ignored without a message. Such text stays in the box as
        /// typed.
        /// </summary>
        private void NumberOfPassesValueTextBox_TextChanged(Object sender, EventArgs e)
        {
            if (this.NumberOfPassesValueTextBox.Text == "")
                return;
            try
            {
                int newNumPasses = System.Convert.ToInt32(NumberOfPassesValueTextBox.Text);
                if (newNumPasses >  0)
                {
                    this.gpAlgControls.AlgBoundUpdateControls.NumberBoundUpdatePasses = newNumPasses;
                }
            }
            catch (Exception)
            {
                return;
            }
            return;
        }

        /// <summary>
        /// Each mode handler acts only on the button that became checked. The button losing its
        /// check also raises CheckedChanged and is filtered out by the Checked test.
        /// </summary>
        void BatchModeRadioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (BatchModeRadioButton.Checked)
            {
                this.gpAlgControls.CRMatrixUpdateMode = GPoolAlgorithmControl.eCRMatrixUpdateMode.IncrementalMode;
            }
        }

        void IncrementalModeRadioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (IncrementalModeRadioButton.Checked)
            {
                this.gpAlgControls.CRMatrixUpdateMode = GPoolAlgorithmControl.eCRMatrixUpdateMode.IncrementalModeBndsOnly;
            }
        }

        void DoNotUpdateRadioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (DoNotUpdateRadioButton.Checked)
            {
                this.gpAlgControls.CRMatrixUpdateMode = GPoolAlgorithmControl.eCRMatrixUpdateMode.NoUpdatesMode;
            }
        }

        /// <summary>
        /// Only closes the window. Every change has already been written into gpAlgControls, so
        /// closing undoes nothing.
        /// </summary>
        private void ExitButton_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Parses with the current culture when focus leaves the box, and zero is accepted. A
        /// negative value silently puts back the stored value. Text that does not parse, including
        /// an empty box, takes the catch path.
        /// </summary>
        private void NLPResolveToltextbox_Leave(System.Object sender, System.EventArgs e)
        {
            try
            {
                double dtol = System.Convert.ToDouble(NLPResolveToltextbox.Text);
                if (dtol >= 0)
                {
                    this.gpAlgControls.NLPResolveTolerance = dtol;
                }
                else
                {
                    NLPResolveToltextbox.Text = this.gpAlgControls.NLPResolveTolerance.ToString();
                }
            }
            catch (Exception)
            {
                // The highlight is visible only while the modal MessageBox.Show blocks, because
                // the colour is reset as soon as it returns.
                NLPResolveToltextbox.BackColor = System.Drawing.SystemColors.Highlight;
                MessageBox.Show(PimsGOManagedLibrary.Strings.InvalidEntryMsg);
                NLPResolveToltextbox.BackColor = System.Drawing.SystemColors.Window;
                NLPResolveToltextbox.Text = this.gpAlgControls.NLPResolveTolerance.ToString();
            }
        }

        /// <summary>
        /// Uses the same parse, range check and restore pattern for the multi-pass stop tolerance.
        /// </summary>
        private void DeltaNormStopToltextbox_Leave(System.Object sender, System.EventArgs e)
        {
            try
            {
                double dtol = System.Convert.ToDouble(DeltaNormStopToltextbox.Text);
                if (dtol >= 0)
                {
                    this.gpAlgControls.MultiPassStopTolerance = dtol;
                }
                else
                {
                    DeltaNormStopToltextbox.Text = this.gpAlgControls.MultiPassStopTolerance.ToString();
                }
            }
            catch (Exception)
            {
                DeltaNormStopToltextbox.BackColor = System.Drawing.SystemColors.Highlight;
                System.Windows.Forms.MessageBox.Show(PimsGOManagedLibrary.Strings.InvalidEntryMsg);
                DeltaNormStopToltextbox.BackColor = System.Drawing.SystemColors.Window;
                DeltaNormStopToltextbox.Text = this.gpAlgControls.MultiPassStopTolerance.ToString();
            }
        }

        /// <summary>
        /// The CR algorithm codes written by these handlers are 1 here, 2 for Dual and 3 for
        /// Barrier. The constructor reads them back to choose the checked button.
        /// </summary>
        private void CRPrimalRadiobutton_CheckedChanged(Object sender, EventArgs e)
        {
            if (CRPrimalRadiobutton.Checked)
            {
                this.gpAlgControls.LPAlgorithmBaseCR = 1;
            }
        }

        private void CRLPAlgDualradiobutton_CheckedChanged(Object sender, EventArgs e)
        {
            if (CRLPAlgDualradiobutton.Checked)
            {
                this.gpAlgControls.LPAlgorithmBaseCR = 2;
            }
        }

        /// <summary>
        /// Bound update algorithm codes are 3 here, 2 for Dual and 1 for Primal, matching the
        /// constructor's mapping.
        /// </summary>
        private void BndUpdBarrier_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (BndUpdBarrier_radioButton.Checked)
            {
                this.gpAlgControls.LPAlgorithmBoundUpdates = 3;
            }
        }

        private void BndUpdDualAlg_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (BndUpdDualAlg_radioButton.Checked)
            {
                this.gpAlgControls.LPAlgorithmBoundUpdates = 2;
            }
        }

        private void BndUpdPrimalAlg_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (BndUpdPrimalAlg_radioButton.Checked)
            {
                this.gpAlgControls.LPAlgorithmBoundUpdates = 1;
            }
        }

        /// <summary>
        /// Unlike the tolerance handlers, this one has no sign check: any parsed double, negative
        /// included, is stored as the initial objective bound.
        /// </summary>
        private void NLPsupremumvaltextbox_Leave(System.Object sender, System.EventArgs e)
        {
            try
            {
                double dtol = System.Convert.ToDouble(NLPsupremumvaltextbox.Text);
                this.gpAlgControls.InitialNLPObjBound = dtol;
            }
            catch (Exception)
            {
                NLPsupremumvaltextbox.BackColor = System.Drawing.SystemColors.Highlight;
                System.Windows.Forms.MessageBox.Show(PimsGOManagedLibrary.Strings.InvalidEntryMsg);
                NLPsupremumvaltextbox.BackColor = System.Drawing.SystemColors.Window;
                NLPsupremumvaltextbox.Text = this.gpAlgControls.InitialNLPObjBound.ToString();
            }
        }

        /// <summary>
        /// Stores IncrementalModeCutsBndsOnly, following the button-to-mode pairing described in
        /// the constructor.
        /// </summary>
        private void IncrBndsOnly_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (IncrBndsOnly_radioButton.Checked)
            {
                this.gpAlgControls.CRMatrixUpdateMode = GPoolAlgorithmControl.eCRMatrixUpdateMode.IncrementalModeCutsBndsOnly;
            }
        }

        /// <summary>
        /// Follows the same pattern: a relaxation factor of zero is accepted, and a negative value
        /// restores the stored factor.
        /// </summary>
        private void BndUpdObjRlxFactor_textBox_Leave(System.Object sender, System.EventArgs e)
        {
            try
            {
                double factor = System.Convert.ToDouble(BndUpdObjRlxFactor_textBox.Text);
                if (factor >= 0)
                {
                    this.gpAlgControls.LPBoundUpdateObjRelaxFactor = factor;
                }
                else
                {
                    BndUpdObjRlxFactor_textBox.Text = this.gpAlgControls.LPBoundUpdateObjRelaxFactor.ToString();
                }
            }
            catch (Exception)
            {
                BndUpdObjRlxFactor_textBox.BackColor = System.Drawing.SystemColors.Highlight;
                System.Windows.Forms.MessageBox.Show(PimsGOManagedLibrary.Strings.InvalidEntryMsg);
                BndUpdObjRlxFactor_textBox.BackColor = System.Drawing.SystemColors.Window;
                BndUpdObjRlxFactor_textBox.Text = this.gpAlgControls.LPBoundUpdateObjRelaxFactor.ToString();
            }
        }

        private void CRLPAlgBarrier_radioButton_CheckedChanged(Object sender, EventArgs e)
        {
            if (CRLPAlgBarrier_radioButton.Checked)
            {
                this.gpAlgControls.LPAlgorithmBaseCR = 3;
            }
        }

        /// <summary>
        /// Copies the check state into the setting. The constructor's initial assignment also lands
        /// here whenever it changes the box.
        /// </summary>
        private void BndUpdEditLogging_checkbox_CheckedChanged(Object sender, EventArgs e)
        {
            if (BndUpdEditLogging_checkbox.Checked)
                this.gpAlgControls.LogBoundUpdateMatrixEdits = true;
            else
                this.gpAlgControls.LogBoundUpdateMatrixEdits = false;
        }

        /// <summary>
        /// Follows the same pattern for the optimality gap stop tolerance, accepting zero and
        /// restoring on a negative value or a parse failure.
        /// </summary>
        private void OptGapStopTol_textbox_Leave(System.Object sender, System.EventArgs e)
        {
            try
            {
                double dtol = System.Convert.ToDouble(OptGapStopTol_textbox.Text);
                if (dtol >= 0)
                {
                    this.gpAlgControls.OptimalityGapStopTolerance = dtol;
                }
                else
                {
                    OptGapStopTol_textbox.Text = this.gpAlgControls.OptimalityGapStopTolerance.ToString();
                }
            }
            catch (Exception)
            {
                OptGapStopTol_textbox.BackColor = System.Drawing.SystemColors.Highlight;
                MessageBox.Show(PimsGOManagedLibrary.Strings.InvalidEntryMsg);
                OptGapStopTol_textbox.BackColor = System.Drawing.SystemColors.Window;
                OptGapStopTol_textbox.Text = this.gpAlgControls.OptimalityGapStopTolerance.ToString();
            }
        }

        /// <summary>
        /// Follows the same pattern for the relative change in the CR objective value, stored in
        /// RelativeDeltaCRObjValTol.
        /// </summary>
        private void CRDeltaObjStopTol_textBox_Leave(System.Object sender, System.EventArgs e)
        {
            try
            {
                double dtol = System.Convert.ToDouble(CRDeltaObjStopTol_textBox.Text);
                if (dtol >= 0)
                {
                    this.gpAlgControls.RelativeDeltaCRObjValTol = dtol;
                }
                else
                {
                    CRDeltaObjStopTol_textBox.Text = this.gpAlgControls.RelativeDeltaCRObjValTol.ToString();
                }
            }
            catch (Exception)
            {
                CRDeltaObjStopTol_textBox.BackColor = System.Drawing.SystemColors.Highlight;
                MessageBox.Show(PimsGOManagedLibrary.Strings.InvalidEntryMsg);
                CRDeltaObjStopTol_textBox.BackColor = System.Drawing.SystemColors.Window;
                CRDeltaObjStopTol_textBox.Text = this.gpAlgControls.RelativeDeltaCRObjValTol.ToString();
            }
        }

        /// <summary>
        /// Integer version of the pattern. Text with a fraction, such as 2.5, does not parse with
        /// Convert.ToInt32 and takes the error path, while zero is stored as given.
        /// </summary>
        private void ReSolveFreqCR_textbox_Leave(System.Object sender, System.EventArgs e)
        {
            try
            {
                int numfreq = System.Convert.ToInt32(ReSolveFreqCR_textbox.Text);
                if (numfreq >= 0)
                {
                    this.gpAlgControls.ConvexRlxReSolveUpdatePassFrequency = numfreq;
                }
                else
                {
                    ReSolveFreqCR_textbox.Text = this.gpAlgControls.ConvexRlxReSolveUpdatePassFrequency.ToString();
                }
            }
            catch (Exception)
            {
                ReSolveFreqCR_textbox.BackColor = System.Drawing.SystemColors.Highlight;
                MessageBox.Show(PimsGOManagedLibrary.Strings.InvalidEntryMsg);
                ReSolveFreqCR_textbox.BackColor = System.Drawing.SystemColors.Window;
                ReSolveFreqCR_textbox.Text = this.gpAlgControls.ConvexRlxReSolveUpdatePassFrequency.ToString();
            }
        }

        private void ReSolveFreqNLP_textbox_Leave(System.Object sender, System.EventArgs e)
        {
            try
            {
                int numfreq = System.Convert.ToInt32(ReSolveFreqNLP_textbox.Text);
                if (numfreq >= 0)
                {
                    this.gpAlgControls.NLPReSolveUpdatePassFrequency = numfreq;
                    // A positive frequency also turns IntegrateNLPSolver on. Storing 0 leaves
                    // IntegrateNLPSolver as it was, so an earlier true value stays set.
                    if (numfreq > 0)
                    {
                        this.gpAlgControls.IntegrateNLPSolver = true;
                    }
                }
                else
                {
                    ReSolveFreqNLP_textbox.Text = this.gpAlgControls.NLPReSolveUpdatePassFrequency.ToString();
                }
            }
            catch (Exception)
            {
                ReSolveFreqNLP_textbox.BackColor = System.Drawing.SystemColors.Highlight;
                MessageBox.Show(PimsGOManagedLibrary.Strings.InvalidEntryMsg);
                ReSolveFreqNLP_textbox.BackColor = System.Drawing.SystemColors.Window;
                ReSolveFreqNLP_textbox.Text = this.gpAlgControls.NLPReSolveUpdatePassFrequency.ToString();
            }
        }

        /// <summary>
        /// Checking the box turns on both the initial solve and IntegrateNLPSolver, while
        /// unchecking turns off only the initial solve.
        /// </summary>
        private void InitialNLPSolve_checkBox_CheckedChanged(Object sender, EventArgs e)
        {
            if (InitialNLPSolve_checkBox.Checked)
            {
                this.gpAlgControls.PerformInitialNLPSolution = true;
                this.gpAlgControls.IntegrateNLPSolver = true;
            }
            else
                this.gpAlgControls.PerformInitialNLPSolution = false;
        }

        /// <summary>
        /// Opens the bound update options dialog modelessly on the same settings object, so both
        /// windows can edit it at once while this form stays open.
        /// </summary>
        private void BoundUpdateCandConfig_button_Click(object sender, EventArgs e)
        {
            BoundUpdateOptionsForm boundUpdtOptForm = new BoundUpdateOptionsForm(this.gpAlgControls);
            boundUpdtOptForm.Show();
            this.Show();
        }

        /// <summary>
        /// Copies the check state into LogRLTDropping.
        /// </summary>
        private void LogRLTDrop_checkbox_CheckedChanged(object sender, EventArgs e)
        {
            if (LogRLTDrop_checkbox.Checked)
            {
                this.gpAlgControls.LogRLTDropping = true;
            }
            else
            {
                this.gpAlgControls.LogRLTDropping = false;
            }
        }

        /// <summary>
        /// Copies the check state into ReWriteXmpsAtSolution.
        /// </summary>
        private void ReWriteXMPS_checkbox_CheckedChanged(object sender, EventArgs e)
        {
            if (ReWriteXMPS_checkbox.Checked)
            {
                this.gpAlgControls.ReWriteXmpsAtSolution = true;
            }
            else
            {
                this.gpAlgControls.ReWriteXmpsAtSolution = false;
            }
        }

        private void label8_Click(object sender, EventArgs e)
        {
        }
    }
}
