/*
 * Declares a COM interface, reached through IUnknown under a fixed GUID, for driving the GO
 * executable from unmanaged callers. It sets paths, shows dialogs and run environments, charts
 * multi-start objective values and runs a convex relaxation. Settings cross as SAFEARRAYs of
 * 32-bit integers (VT_I4) and doubles (VT_R8); the settings arrays are passed by ref so edited
 * values can come back, while the defaults arrays only go in.
 */
using System;
using System.Runtime.InteropServices;

namespace PimsGOManagedLibrary
{
	// Define the COM-visible interface for the GO executable

	[ComVisible(true)]
	[Guid("AEDD3B28-63D3-4a1f-9D5D-97E6B0074AB2")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPimsGOExec
	{

		void SetSystemDirectory(string sysdir);
		void SetXMPSPath(string pathstr);
		void ShowRunGODemo();
		/// <summary>
		/// The status is written into the ref argument because the method itself returns nothing.
		/// </summary>
		void GetGOExitStatus(ref int exitStatus);

		//Bring up the PIMS-GO environment
		void ShowRunGOEnvironment(long pimsXslpCtrlPtr,[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]ref int[] IntegerSettingsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)]ref Double[] DoubleSettingsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]int[]IntegerDefaultsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)]Double[]DoubleDefaultsArray);

		//receive and return parameters
		void GOOptionFormShowDialog([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]ref int[] IntegerSettingsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)]ref Double[] DoubleSettingsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]int[]IntegerDefaultsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)]Double[]DoubleDefaultsArray);

		//multi-start options
		void MultiStartOptionFormShowDialog([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]ref int[] IntegerSettingsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)]ref Double[] DoubleSettingsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]int[]IntegerDefaultsArray, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_R8)]Double[]DoubleDefaultsArray);

		//for the Multi-start objective function chart
		void SetMSModelName(string strModelName);
		void SetMSCaseName(string strCaseName);
		/// <summary>
		/// YAxisMinValue goes with the YAxisMinFixed flag, and that bool marshals as a COM
		/// VARIANT_BOOL by default.
		/// </summary>
		void CreateMSChart(int maxNum, double firstObjFn, double minPlotValue, bool YAxisMinFixed, double YAxisMinValue);
		void UpdateMSChart(double newObjFn, int nSolve);

		void RunConvexRelax(string strOptionFile, double dInitConfidence);
	}
}
