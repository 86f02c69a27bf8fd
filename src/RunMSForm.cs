/*
 * A modeless chart window that plots the objective value of each multistart solve. Load fills the
 * stored values with 1E30, meaning no value, scales the axes from firstObjFn and plots that first
 * value at pass 0. Each UpdateMSChart call records a value at index nSolve and may widen the
 * x-axis. Unless that value is filtered out, the call then clears and rebuilds the whole chart
 * from the stored array. A minPlotValue of 1E30 means there is no cutoff; any other value hides
 * points below it and adds a note to the subtitle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PimsGOalgorithm;
using PimsGOxlp;
using XSLPDotNETOSconfig;
using SimpleCharting;
using System.Resources;
using System.Threading;

namespace PimsGOManagedLibrary
{
	public class RunMSForm : Form
	{
		#region Constructors and Destructors
		public RunMSForm(int maxNum, double firstObjFn, double minPlotValue, bool YAxisMinFixed, double YAxisMinValue)
		{
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			// Required for Windows Form Designer support
			InitializeComponent();
			sChartDisplay.YAxisMinFixed = YAxisMinFixed;
			sChartDisplay.YAxisMinValue = YAxisMinValue;
			this.maxNum = maxNum;
			this.firstObjFn = firstObjFn;
			// maxNum limits how many passes can be recorded; with a maxNum of 0, every update is
			// ignored.
			objFnArr = new double[maxNum];
			this.minPlotValue = minPlotValue;
			if (this.minPlotValue != minPlotDefaultValue)
			{
				plotMessage = String.Format(Strings.OBJFNValsNotPlotted, minPlotValue.ToString()) + Environment.NewLine;
			}
			else
			{
				plotMessage = "";
			}
			if (YAxisMinFixed)
			{
				YMinMessage = String.Format(Strings.YAxisMinFixed, YAxisMinValue.ToString()) + Environment.NewLine;
			}
			else
			{
				YMinMessage = "";
			}
		}
		
		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(RunMSForm));
			this.sChartDisplay = new SimpleCharting.SChart();
			this.ExitButton = new System.Windows.Forms.Button();
			this.Print = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// sChartDisplay
			// 
			resources.ApplyResources(this.sChartDisplay, "sChartDisplay");
			this.sChartDisplay.BackColor = System.Drawing.Color.White;
			this.sChartDisplay.BorderStyle = SimpleCharting.BorderStyleType.Line;
			this.sChartDisplay.DisplayLegendsPerRow = 2;
			this.sChartDisplay.EnableContextMenu = true;
			this.sChartDisplay.LegendOption = SimpleCharting.LegendOptionType.NoLegend;
			this.sChartDisplay.LegendTextFont = new System.Drawing.Font("Tahoma", 8.25F);
			this.sChartDisplay.MinPlotValue = 0;
			this.sChartDisplay.Name = "sChartDisplay";
			this.sChartDisplay.PrinterLegendOption = SimpleCharting.LegendOptionType.TileLegend;
			this.sChartDisplay.ShowDataLabel = false;
			this.sChartDisplay.SubTitle = "";
			this.sChartDisplay.Title = "";
			this.sChartDisplay.TitleColor = System.Drawing.Color.Empty;
			this.sChartDisplay.YAxisMinFixed = false;
			this.sChartDisplay.YAxisMinValue = 0;
			this.sChartDisplay.ZoomRate = 1;
			this.sChartDisplay.ZoomRateMultiplier = 1;
			// 
			// ExitButton
			// 
			resources.ApplyResources(this.ExitButton, "ExitButton");
			this.ExitButton.BackColor = System.Drawing.SystemColors.Desktop;
			this.ExitButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.UseVisualStyleBackColor = false;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// Print
			// 
			resources.ApplyResources(this.Print, "Print");
			this.Print.BackColor = System.Drawing.SystemColors.Desktop;
			this.Print.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Print.Name = "Print";
			this.Print.UseVisualStyleBackColor = false;
			this.Print.Click += new System.EventHandler(this.PrintButton_Click);
			// 
			// RunMSForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.Print);
			this.Controls.Add(this.sChartDisplay);
			this.Controls.Add(this.ExitButton);
			this.Name = "RunMSForm";
			this.Load += new System.EventHandler(this.RunMSForm_Load);
			this.Resize += new System.EventHandler(this.RunMSForm_Resize);
			this.ResumeLayout(false);

		}

		#endregion

		private void RunMSForm_Load(object sender, System.EventArgs e)
		{
			// Load runs during the first Show, so it runs inside CreateMSChart, before any update.
			// Unreported passes keep the 1E30 sentinel, which both plotting loops skip.
			for (int i = 0; i < objFnArr.Length; i++)
			{
				objFnArr[i] = 1E30;
			}

			//start time
			strStartTime = DateTime.Now.ToString();
			sChartDisplay.BackColor = this.BackColor;
			sChartDisplay.CreateCoordinateSystem(SimpleCharting.CoordinateSystemType.CARTESIAN, 2);
			sChartDisplay.Title = Strings.MultiStartRunProgress;
			if (strModelName != null)
			{
				sChartDisplay.SubTitle = Strings.Model + ": "+ strModelName + "; ";
			}
			if (strCaseName != null)
			{
				sChartDisplay.SubTitle  += (strCaseName + "; ");
			}
			sChartDisplay.SubTitle += Environment.NewLine + strStartTime;
			SetPlottingMessage();
			sChartDisplay.MinPlotValue = minPlotValue;
			SimpleCharting.Axis yAxis = sChartDisplay.GetAxis(1, false);
			yAxis.Title = Strings.ObjectiveFunctionValue;
			yAxis.LabelTextFormat = "#.000";
			yAxis.LabelNumber = 5;
			yAxis.MarkNumber = 10;
			sChartDisplay.SetAxisScalingAlgorithm(1, false, ScalingAlgorithmType.SMART_WIDE_ALGORITHM);
			// The initial y range depends on the first value: 50 gives 0 to 100, -50 gives -100 to
			// 100, and 0 gives -1 to 1.
			if (firstObjFn > 0)
			{
				yAxis.StartValue = 0;
				yAxis.EndValue = firstObjFn * 2;
			}
			else if (firstObjFn < 0)
			{
				yAxis.StartValue = firstObjFn * 2;
				yAxis.EndValue = -firstObjFn * 2;
			}
			else
			{
				yAxis.StartValue = -1;
				yAxis.EndValue = 1;
			}

			if (minPlotValue != minPlotDefaultValue)
			{
				// A cutoff overrides the start of the range. For example, a cutoff of 10 with an
				// end of 100 gives an end of max(max(12, 20), 100) = 100, and a cutoff of -5 with
				// an end of 1 keeps the end at 1.
				yAxis.StartValue = minPlotValue;
				yAxis.EndValue = System.Math.Max(System.Math.Max(yAxis.StartValue +2, yAxis.StartValue*2), yAxis.EndValue);
			}

			SimpleCharting.Axis xAxis = sChartDisplay.GetAxis(0, false);
			xAxis.Title = Strings.Pass;
			xAxis.LabelTextFormat = "#";
			xAxis.LabelNumber = nXAxisNext5;
			xAxis.MarkNumber = nXAxisNext5;
			xAxis.StartValue = 0;
			xAxis.EndValue = nXAxisNext5;

			sChartDisplay.AutoSetup();

			LineChart lineChart0 = (LineChart)sChartDisplay.CreateChart(ChartType.LINE_CHART, 1);
			lineChart0.LinePen = new Pen(Color.DarkBlue);
			lineChart0.HideLine = true;
			lineChart0.DataMarkerSize = 4;
			lineChart0.DataMarkerStyle = MarkerStyleType.STAR;

			// Point 0 is the starting point, with the pass in the first series (0) and firstObjFn
			// in the second (1); the chart was sized for exactly this one point.
			lineChart0.SetData(0, 0, 0);
			lineChart0.SetData(1, 0, firstObjFn);
			lineChart0.ReadyToPaint = true;
			sChartDisplay.Refresh();

			if (OSType.IsVista)
			{
				this.Print.ForeColor = SystemColors.Control;
				this.ExitButton.ForeColor = SystemColors.Control;
			}
		}

		public void SetMSModelName(string strModelName)
		{
			this.strModelName = strModelName;
		}

		public void SetMSCaseName(string strCaseName)
		{
			this.strCaseName = strCaseName;
		}

		private void SetPlottingMessage()
		{
			// The notes are prepended, so they appear above the model, case and start-time lines.
			if (minPlotValue != minPlotDefaultValue)
			{
				sChartDisplay.SubTitle = YMinMessage + plotMessage + sChartDisplay.SubTitle;
			}
			else
			{
				sChartDisplay.SubTitle = YMinMessage + sChartDisplay.SubTitle;
			}
		}

		public void UpdateMSChart(double newObjFN, int nSolve)
		{
			double upperBound = 1E30;
			currentPass = nSolve;

			//change so now it's 0 based at start, so because and going only up to max num-1 put exit here 
			if (currentPass >= objFnArr.Length)
			{
				return;
			}
			objFnArr[currentPass] = newObjFN;
			//change so now it's 0 based at start
			currentPass ++;
			// The x limit grows by 5 up to pass 50 and by 10 after that; for example, pass 6 moves
			// it from 5 to 10, and pass 51 moves it from 50 to 60. It grows only one step per
			// call, so a jump from pass 1 to pass 20 raises it only to 10.
			if (currentPass > nXAxisNext5)
			{
				if (currentPass < 51)
				{
					nXAxisNext5 += 5;
				}
				else
				{
					nXAxisNext5 += 10;
				}
			}

			// A filtered value is still stored and still widens the axis, but the chart is not
			// redrawn until an unfiltered value arrives.
			if ((minPlotValue != minPlotDefaultValue && newObjFN < minPlotValue) || newObjFN == upperBound)
			{
				return;
			}

			// Passes may arrive out of order, so both loops below scan up to the highest plotted
			// pass rather than up to the latest one.
			if (m_nMaxCurrentPass < currentPass)
			{
				m_nMaxCurrentPass = currentPass;
			}

			try 
			{
				// The chart is cleared and rebuilt in full on every accepted update.
				sChartDisplay.Clear();
				sChartDisplay.CreateCoordinateSystem(SimpleCharting.CoordinateSystemType.CARTESIAN, 2);
				sChartDisplay.Title = Strings.MultiStartRunProgress;
				if (strModelName != null)
				{
					sChartDisplay.SubTitle = Strings.Model  + ": "+ strModelName + "; ";
				}
				if (strCaseName != null)
				{
					sChartDisplay.SubTitle  += (strCaseName + "; ");
				}
				sChartDisplay.SubTitle += Environment.NewLine + strStartTime;
				SetPlottingMessage();
				SimpleCharting.Axis yAxis = sChartDisplay.GetAxis(1, false);
				yAxis.Title = Strings.ObjectiveFunctionValue ;
				yAxis.LabelTextFormat = "#.000";
				yAxis.LabelNumber = 5;
				yAxis.MarkNumber = 10;
				sChartDisplay.SetAxisScalingAlgorithm(1, false, ScalingAlgorithmType.SMART_WIDE_ALGORITHM);

				SimpleCharting.Axis xAxis = sChartDisplay.GetAxis(0, false);
				xAxis.Title = Strings.Pass;
				xAxis.LabelTextFormat = "#";
				// The label count is one label per unit up to 20, then the limit divided by 5,
				// then the limit divided by 10 above 50; for example, 30 gives 6 labels and 60
				// also gives 6.
				int tempk = nXAxisNext5;
				if (nXAxisNext5 > 20) 
				{
					tempk = nXAxisNext5/5;
				}
				if (nXAxisNext5 > 50)
				{
					tempk = nXAxisNext5/10;
				}
				xAxis.LabelNumber = tempk;
				xAxis.MarkNumber = nXAxisNext5;
				xAxis.StartValue = 0;
				xAxis.EndValue = nXAxisNext5;

				
			
				// The first loop counts the plottable values so the chart can be sized to that
				// count plus one, the extra slot holding the starting point.
				int countsNewFn = 0;
				for (int i=1; i <= m_nMaxCurrentPass; i++)
				{
					if (objFnArr[i-1] < upperBound)
					{
						if ((minPlotValue == minPlotDefaultValue || objFnArr[i-1] >= minPlotValue))
						{
							countsNewFn ++;
						}
					}
				}

				// Draw a Line Chart using one data set
				LineChart lineChart0 = (LineChart)sChartDisplay.CreateChart(ChartType.LINE_CHART, countsNewFn+1);
				lineChart0.LinePen = new Pen(Color.DarkBlue);
				lineChart0.HideLine = true;
				lineChart0.DataMarkerSize = 4;
				lineChart0.DataMarkerStyle = MarkerStyleType.STAR;
				// add the first initial point
				lineChart0.SetData(0, 0, 0);
				lineChart0.SetData(1, 0, firstObjFn);
			
				// Set chart data
				int nCountWrite = 0; // not all are plottedm, so countWrite may not be nXAxis
				// The second loop applies the same filters and writes the pass number i as the x
				// value, so gaps left by skipped passes stay visible. The nCountWrite guard keeps
				// writes within the size counted above.
				for (int i=1; i <= m_nMaxCurrentPass; i++)
				{
					if (objFnArr[i-1] < upperBound)
					{
						if ((minPlotValue == minPlotDefaultValue || objFnArr[i-1] >= minPlotValue) && nCountWrite < countsNewFn)
						{
							nCountWrite ++;
							lineChart0.SetData(0,nCountWrite,i);
							lineChart0.SetData(1,nCountWrite,objFnArr[i-1]);
						}
					}
				}
				
				// Set a flag telling us that the data set setup is completed.
				lineChart0.ReadyToPaint = true;
				sChartDisplay.AutoSetup();
				
				// Display the data label on a data marker mode
				sChartDisplay.ShowDataLabel = true;
				// Paint and Display all.
				sChartDisplay.Repaint();
			
				sChartDisplay.Refresh();
				}
			catch 
			{
			}
		}

		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void PrintButton_Click(object sender, System.EventArgs e)
		{
			sChartDisplay.Print();
		}

		/// <summary>
		/// The chart fills the window, minus a 24-pixel width margin and a 104-pixel height margin,
		/// and each dimension is clamped at 0 for very small windows.
		/// </summary>
		private void RunMSForm_Resize(object sender, System.EventArgs e)
		{
			int lw = 0;
			int lh = 0;
			if (this.Size.Width - 24 > 0)
			{
				lw = this.Size.Width - 24;
			}

			if (this.Size.Height - 104 > 0)
			{
				lh = this.Size.Height - 104;
			}

			sChartDisplay.Size = new Size(lw, lh);

		}

		#region Variables
		private int currentPass;
		private int m_nMaxCurrentPass;
		private int maxNum;
		/// <summary>
		/// This field holds the current x-axis upper limit, which starts at 5 and only grows.
		/// </summary>
		private int nXAxisNext5 = 5;
		private double firstObjFn;
		/// <summary>
		/// This sentinel means both "no plotting cutoff" for minPlotValue and "no value yet" for
		/// objFnArr.
		/// </summary>
		private double minPlotDefaultValue = 1E30;
		private double minPlotValue;
		private string plotMessage;
		private string YMinMessage;
		private double[] objFnArr = null;
		private string strModelName;
		private string strCaseName;
		private string strStartTime;

		private SimpleCharting.SChart sChartDisplay;
		private System.Windows.Forms.Button ExitButton;
		private System.Windows.Forms.Button Print;
		private System.ComponentModel.Container components = null;
		#endregion
	}
}
