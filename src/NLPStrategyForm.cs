/*
 * A dialog that edits a shared GPoolAlgorithmControl in place. The constructor copies the object's
 * initial-NLP flag, objective bound and multistart strategy into a check box, a text box and four
 * radio buttons. Each control's event handler writes straight back to that same object. There is
 * no OK or Cancel step, so every change is live as soon as its event fires, and closing only
 * dismisses the window. The bound uses -1.0E30 as its no-bound value, which the user sees as
 * "-INF".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PimsGOalgorithm;
using System.Resources;
using System.Threading;

namespace PimsGOManagedLibrary
{
	public class NLPStrategyForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox InitialNLPSolve_checkBox;
		private System.Windows.Forms.TextBox NLPsupremumvaltextbox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton MS_None_radioButton;
		private System.Windows.Forms.RadioButton MS_FirstOnly_radioButton;
		private System.Windows.Forms.RadioButton MS_MSOnly_radioButton;
		private System.Windows.Forms.RadioButton MS_AllNLP_radioButton;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button Closebutton;

		private GPoolAlgorithmControl gpAlgControls;

		#region Constructors and Destructors
		public NLPStrategyForm(GPoolAlgorithmControl algControls)
		{
			// The formatting culture is copied into the UI culture before InitializeComponent, so
			// the resources applied there load for the same culture the numbers are shown in.
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The caller's object is stored by reference, and the handlers mutate it directly, so
			// the caller sees every edit once ShowDialog returns.
			gpAlgControls = algControls;

			InitialNLPSolve_checkBox.Checked = gpAlgControls.PerformInitialNLPSolution;
			// This is an exact comparison with the sentinel, so a value such as -1.0E29 is shown
			// as a number rather than as "-INF".
			if (gpAlgControls.InitialNLPObjBound == -1.0E30)
			{
				NLPsupremumvaltextbox.Text = "-INF";
			}
			else
			{
				NLPsupremumvaltextbox.Text = gpAlgControls.InitialNLPObjBound.ToString();
			}
			// Multistart strategy
			switch (gpAlgControls.MultiStartStrategy)
			{
				case PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy.MultiStartExceptNLP:
				{
					// Checking a button here raises its CheckedChanged event and unchecks the
					// designer default, MS_FirstOnly. The unchecked button's handler does nothing,
					// so only the chosen strategy is written back.
					MS_MSOnly_radioButton.Checked = true;
					break;
				}           
				case PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy.MultiStartNone:
				{
					MS_None_radioButton.Checked = true;
					break;
				}            
				case PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy.MultiStartAtFirstLocalOnly:
				{
					MS_FirstOnly_radioButton.Checked = true;
					break;
				}
				case PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy.AllNLPMultiStarts:
				{
					MS_AllNLP_radioButton.Checked = true;
					break;
				}
				// An unrecognised strategy is shown as None. Because None starts unchecked,
				// checking it fires its handler, and the stored strategy becomes MultiStartNone.
				default:
				{
					MS_None_radioButton.Checked = true;
					break;
				}
			}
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
		#endregion

		#region Private Methods
		#region windows code
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NLPStrategyForm));
			this.InitialNLPSolve_checkBox = new System.Windows.Forms.CheckBox();
			this.NLPsupremumvaltextbox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.MS_AllNLP_radioButton = new System.Windows.Forms.RadioButton();
			this.MS_MSOnly_radioButton = new System.Windows.Forms.RadioButton();
			this.MS_FirstOnly_radioButton = new System.Windows.Forms.RadioButton();
			this.MS_None_radioButton = new System.Windows.Forms.RadioButton();
			this.Closebutton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this.InitialNLPSolve_checkBox, "InitialNLPSolve_checkBox");
			this.InitialNLPSolve_checkBox.Name = "InitialNLPSolve_checkBox";
			this.InitialNLPSolve_checkBox.CheckedChanged += new System.EventHandler(this.InitialNLPSolve_checkBox_CheckedChanged);
			resources.ApplyResources(this.NLPsupremumvaltextbox, "NLPsupremumvaltextbox");
			this.NLPsupremumvaltextbox.Name = "NLPsupremumvaltextbox";
			this.NLPsupremumvaltextbox.Leave += new System.EventHandler(this.NLPsupremumvaltextbox_Leave);
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.MS_AllNLP_radioButton);
			this.groupBox1.Controls.Add(this.MS_MSOnly_radioButton);
			this.groupBox1.Controls.Add(this.MS_FirstOnly_radioButton);
			this.groupBox1.Controls.Add(this.MS_None_radioButton);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// MS_AllNLP_radioButton
			// 
			resources.ApplyResources(this.MS_AllNLP_radioButton, "MS_AllNLP_radioButton");
			this.MS_AllNLP_radioButton.Name = "MS_AllNLP_radioButton";
			this.MS_AllNLP_radioButton.CheckedChanged += new System.EventHandler(this.MS_AllNLP_radioButton_CheckedChanged);
			// 
			// MS_MSOnly_radioButton
			// 
			resources.ApplyResources(this.MS_MSOnly_radioButton, "MS_MSOnly_radioButton");
			this.MS_MSOnly_radioButton.Name = "MS_MSOnly_radioButton";
			this.MS_MSOnly_radioButton.CheckedChanged += new System.EventHandler(this.MS_MSOnly_radioButton_CheckedChanged);
			// 
			// MS_FirstOnly_radioButton
			// 
			this.MS_FirstOnly_radioButton.Checked = true;
			resources.ApplyResources(this.MS_FirstOnly_radioButton, "MS_FirstOnly_radioButton");
			this.MS_FirstOnly_radioButton.Name = "MS_FirstOnly_radioButton";
			this.MS_FirstOnly_radioButton.TabStop = true;
			this.MS_FirstOnly_radioButton.CheckedChanged += new System.EventHandler(this.MS_FirstOnly_radioButton_CheckedChanged);
			// 
			// MS_None_radioButton
			// 
			resources.ApplyResources(this.MS_None_radioButton, "MS_None_radioButton");
			this.MS_None_radioButton.Name = "MS_None_radioButton";
			this.MS_None_radioButton.CheckedChanged += new System.EventHandler(this.MS_None_radioButton_CheckedChanged);
			// 
			// Closebutton
			// 
			resources.ApplyResources(this.Closebutton, "Closebutton");
			this.Closebutton.Name = "Closebutton";
			this.Closebutton.Click += new System.EventHandler(this.Closebutton_Click);
			// 
			// NLPStrategyForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.NLPsupremumvaltextbox);
			this.Controls.Add(this.Closebutton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.InitialNLPSolve_checkBox);
			this.Name = "NLPStrategyForm";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>
		/// The check box state is mirrored into PerformInitialNLPSolution each time it changes.
		/// </summary>
		private void InitialNLPSolve_checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (InitialNLPSolve_checkBox.Checked == true)
			{
				gpAlgControls.PerformInitialNLPSolution = true;
			}
			else
			{
				gpAlgControls.PerformInitialNLPSolution = false;
			}
		}

		/// <summary>
		/// The text is parsed with the current culture only when focus leaves the box; "-INF" is the
		/// no-bound value. On a parse failure the box is flashed, a message is shown, and the last
		/// accepted bound is put back, so gpAlgControls never holds an unparsed value.
		/// </summary>
		private void NLPsupremumvaltextbox_Leave(object sender, System.EventArgs e)
		{
			try
			{
				double checkNumber = NLPsupremumvaltextbox.Text == "-INF" ? -1.0E30 : Convert.ToDouble(NLPsupremumvaltextbox.Text);
				gpAlgControls.InitialNLPObjBound = checkNumber;
			}
			catch (Exception)
			{
				NLPsupremumvaltextbox.BackColor = SystemColors.Highlight;
				MessageBox.Show(Strings.InvalidEntryMsg);
				NLPsupremumvaltextbox.BackColor = SystemColors.Window;
				// The text is rebuilt from the stored bound with the same "-INF" mapping the
				// constructor uses.
				NLPsupremumvaltextbox.Text = gpAlgControls.InitialNLPObjBound == -1.0E30 ? "-INF" : gpAlgControls.InitialNLPObjBound.ToString();
			}
		}

		/// <summary>
		/// This event fires both for the button being checked and for the one being unchecked. The
		/// Checked test makes only the newly selected button write its strategy.
		/// </summary>
		private void MS_MSOnly_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (MS_MSOnly_radioButton.Checked == true)
			{
				gpAlgControls.MultiStartStrategy = PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy.MultiStartExceptNLP;
			}
		}

		private void MS_None_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (MS_None_radioButton.Checked == true)
			{
				gpAlgControls.MultiStartStrategy = PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy.MultiStartNone;
			}
		}

		private void MS_FirstOnly_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (MS_FirstOnly_radioButton.Checked == true)
			{
				gpAlgControls.MultiStartStrategy = PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy.MultiStartAtFirstLocalOnly;
			}
		}

		private void MS_AllNLP_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (MS_AllNLP_radioButton.Checked == true)
			{
				gpAlgControls.MultiStartStrategy = PimsGOalgorithm.GPoolAlgorithmControl.eMultiStartStrategy.AllNLPMultiStarts;
			}		
		}

		/// <summary>
		/// Closing needs no save step, because every handler has already written to gpAlgControls.
		/// </summary>
		private void Closebutton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#endregion
	}
}
