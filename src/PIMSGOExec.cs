/*
 * A COM-visible entry point that a native host drives. Setter calls store the path, the system
 * directory and the model and case names in fields, and later calls pass those fields to the
 * forms, so the setters must come first. Settings travel as paired integer and double SafeArrays.
 * The dialog methods hand them to a form, show it modally, and pass the edited values back through
 * ref parameters, while RunConvexRelax reads them from a text file instead. lastGOexitStatus keeps
 * the status of the last environment or convex-relaxation run for GetGOExitStatus. CreateMSChart
 * and UpdateMSChart drive a separate, modeless progress chart.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using PimsGOalgorithm;
using System.IO;

namespace PimsGOManagedLibrary
{
	/// <summary>
	/// The fixed GUID gives the COM class a stable identity. ClassInterfaceType.None exposes only
	/// the members of IPimsGOExec.
	/// </summary>
	[Guid("69170D6E-C377-412a-AE1D-0ADCB09FEBCD")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class PIMSGOExec : IPimsGOExec
	{
		#region Constructors and Destructors
		public PIMSGOExec()
		{
		}
		#endregion

		#region Interface	
		// Set the system directory.
		public void SetSystemDirectory(string sysdir)
		{
			systemDir = sysdir;
		}

		public void SetXMPSPath(string pathstr)
		{
			pathString = pathstr;
		}


		/// <summary>
		/// This demo path leaves lastGOexitStatus unchanged.
		/// </summary>
		public void ShowRunGODemo()
		{
			mainBetaForm = new GOMainBetaForm(pathString, systemDir);
			mainBetaForm.SetModelName(strModelName);
			mainBetaForm.SetCaseName(strCaseName);
			mainBetaForm.ShowDialog();
			mainBetaForm.Dispose();
			mainBetaForm = null;
		}
			
		public void GetGOExitStatus(ref Int32 exitStatus)
		{
			exitStatus = lastGOexitStatus;
		}

		public void ShowRunGOEnvironment(Int64 pimsXslpCtrlPtr, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] ref Int32[] IntegerSettingsArray, 
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] ref Double[] DoubleSettingsArray,
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] Int32[] IntegerDefaultsArray, 
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] Double[] DoubleDefaultsArray)
		{
			// The host passes the address as a 64-bit integer, and it is only wrapped here before
			// being handed to the form.
			IntPtr pimsXslpCtrlIntPtr = new System.IntPtr(pimsXslpCtrlPtr);
			mainBetaForm = new GOMainBetaForm(pathString, systemDir, true, IntegerSettingsArray, DoubleSettingsArray, IntegerDefaultsArray, DoubleDefaultsArray);
			mainBetaForm.PimsXSLPControlPtr = pimsXslpCtrlIntPtr;
			mainBetaForm.SetModelName(strModelName);
			mainBetaForm.SetCaseName(strCaseName);
			mainBetaForm.ShowDialog();
			// Copying back must happen after the modal dialog closes but before Dispose, so the
			// caller's ref arrays and the exit status are read while the form still exists.
			mainBetaForm.ReturnMainArrays(ref IntegerSettingsArray, ref DoubleSettingsArray);
			lastGOexitStatus = mainBetaForm.GOExitStatus;
			mainBetaForm.Dispose();
			mainBetaForm = null;
		}

		public void GOOptionFormShowDialog([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] ref Int32[] IntegerSettingsArray, 
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] ref Double[] DoubleSettingsArray,
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] Int32[] IntegerDefaultsArray, 
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] Double[] DoubleDefaultsArray)
		{
			GPoolGenerationControl computeOpts = null;
			GPoolAlgorithmControl gpoolalgOpts = null;
			// Both option objects start as null and are created by this call through the ref
			// parameters. The defaults arrays are passed by value, so only the settings arrays are
			// written back afterwards.
			GOOptionsForm.MainArraysToOptionClasses(IntegerSettingsArray, DoubleSettingsArray, IntegerDefaultsArray, DoubleDefaultsArray, ref computeOpts, ref gpoolalgOpts);
			GOOptionsForm optionform = new GOOptionsForm(computeOpts, gpoolalgOpts);
			optionform.ShowDialog();
			GOOptionsForm.OptionClassesToMainArrays(computeOpts, gpoolalgOpts, ref IntegerSettingsArray, ref DoubleSettingsArray);
			optionform.Dispose();
			optionform = null;
			computeOpts = null;
			gpoolalgOpts = null;
		}

		public void MultiStartOptionFormShowDialog([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] ref Int32[] IntegerSettingsArray, 
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] ref Double[] DoubleSettingsArray,
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] Int32[] IntegerDefaultsArray, 
			[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] Double[] DoubleDefaultsArray) 
		{
			// No conversion step follows ShowDialog here. The ref arrays go straight into the
			// form's constructor.
			MultiStartOptionsForm optionform = new MultiStartOptionsForm(ref IntegerSettingsArray, ref DoubleSettingsArray, IntegerDefaultsArray, DoubleDefaultsArray);
			optionform.ShowDialog();
			optionform.Dispose();
			optionform = null;
		}

		public void SetMSModelName(string strModelName)
		{
			this.strModelName = strModelName;
		}

		public void SetMSCaseName(string strCaseName)
		{
			this.strCaseName = strCaseName;
		}
		
		public void CreateMSChart(Int32 maxNum, Double firstObjFn, Double minPlotValue, bool YAxisMinFixed, Double YAxisMinValue)
		{            
			// Show is not modal, so it returns at once and the chart stays open while the host
			// keeps calling UpdateMSChart. A second CreateMSChart replaces msForm, and the earlier
			// window stops receiving updates.
			msForm = new RunMSForm(maxNum, firstObjFn, minPlotValue, YAxisMinFixed, YAxisMinValue);
			if (strModelName != null)
			{
				msForm.SetMSModelName(strModelName);
			}
			if (strCaseName != null)
			{
				msForm.SetMSCaseName(strCaseName);
			}
			msForm.Show();
		}

		public void UpdateMSChart(Double newObjFn, Int32 nSolve)
		{		
			// If UpdateMSChart runs before CreateMSChart, the null check makes it a no-op.
			if (msForm != null)
			{
				msForm.UpdateMSChart(newObjFn, nSolve);
			}
		}


		public void RunConvexRelax(string strOptionFile, Double dInitConfidence)
		{
			// Each flat array holds the options of all three control classes back to back, so its
			// length is the sum of their counts.
			int intOptionsCount = PimsGOalgorithm.GPoolGenerationControl.IntOptArrayLength + PimsGOalgorithm.GPoolAlgorithmControl.IntOptArrayLength + PimsGOalgorithm.GPoolAlgBoundUpdControl.IntOptArrayLength;
			int doubleOptionsCount = PimsGOalgorithm.GPoolGenerationControl.DbleOptArrayLength + PimsGOalgorithm.GPoolAlgorithmControl.DbleOptArrayLength + PimsGOalgorithm.GPoolAlgBoundUpdControl.DbleOptArrayLength;

			int [] integerSettingsArray = new int[intOptionsCount];
			Double [] doubleSettingsArray = new Double[doubleOptionsCount];
			int [] integerDefaultsArray = new int[intOptionsCount];
			Double [] doubleDefaultsArray = new Double[doubleOptionsCount];
					
			string tmps;
			// The option file is looked up in pathString's directory, meaning everything before
			// the last backslash; for example, "dir\\model" with "opts.txt" gives "dir\\opts.txt".
			// pathString must contain a backslash, because otherwise LastIndexOf returns -1 and
			// Substring throws.
			int lastslash = pathString.LastIndexOf('\\');
			String pathdir = pathString.Substring(0,lastslash);
			String strFName = pathdir +"\\"+ strOptionFile;
			// If the file is missing, all four arrays stay zero-filled and are still passed to the
			// form.
			if (System.IO.File.Exists(strFName))
			{
				using (StreamReader textIn = new StreamReader(strFName))
				{
					int k = 0;
					// The file holds four blocks of one value per line, in this order: integer
					// settings, double settings, integer defaults, then double defaults. Each
					// block ends at a blank line or at the end of the file. A short block leaves
					// zeros, while a block longer than its array throws IndexOutOfRangeException.
					while ((tmps = textIn.ReadLine()) != null && tmps != "")
					{
						integerSettingsArray[k++] = Convert.ToInt32(tmps);
					}
					k = 0;
					while ((tmps = textIn.ReadLine()) != null && tmps != "")
					{
						doubleSettingsArray[k++] = Convert.ToDouble(tmps);
					}
					k = 0;
					while ((tmps = textIn.ReadLine()) != null && tmps != "")
					{
						integerDefaultsArray[k++] = Convert.ToInt32(tmps);
					}
					k = 0;
					while ((tmps = textIn.ReadLine()) != null && tmps != "")
					{
						doubleDefaultsArray[k++] = Convert.ToDouble(tmps);
					}
				}
			}
			
			mainBetaForm = new GOMainBetaForm(pathString, systemDir, true, integerSettingsArray, doubleSettingsArray, integerDefaultsArray, doubleDefaultsArray);		
			mainBetaForm.SetModelName(strModelName);
			mainBetaForm.SetCaseName(strCaseName);
			mainBetaForm.ExecuteInitialization(dInitConfidence);
			mainBetaForm.ReturnMainArrays(ref integerSettingsArray, ref doubleSettingsArray);

			// Return what the status is (if initialization returned error or not) 
			lastGOexitStatus = mainBetaForm.GetLastLPStatus();
			mainBetaForm.Dispose();
			mainBetaForm = null;
		}
		#endregion

		#region Variables
		protected GOMainBetaForm mainBetaForm;
		protected string pathString;
		protected string systemDir;
		protected string strModelName;
		protected string strCaseName;
		/// <summary>
		/// The value stays -1 until a run has finished and set it.
		/// </summary>
		protected int lastGOexitStatus = -1;
		RunMSForm msForm;
		#endregion
	}
}
