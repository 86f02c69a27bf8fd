namespace PimsGOManagedLibrary {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.IO;
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using PimsGOalgorithm;
    using PimsGOxlp;
    using PimsGOSolvers;
    using SimpleCharting;
    using System.Collections;
    using System.Collections.Generic;
    
    /// <summary>
    /// Beta version of main window for GO algorithm
    /// </summary>
    public class GOMainBetaForm : System.Windows.Forms.Form, IAlgProgressStatus, INLPProgressStatus {
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button ExitButton;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label CRObjValLabel;
        private System.Windows.Forms.TextBox CRObjValue_textbox;
        private System.Windows.Forms.TextBox NLPObjVal_textBox;
        private System.Windows.Forms.Label NLPObjVallabel;
        private System.Windows.Forms.Label LastDeltaNormlabel;
        private System.Windows.Forms.TextBox LastDeltaNorm_textBox;
        private System.Windows.Forms.Label GOGaplabel;
        private System.Windows.Forms.TextBox GlobalOptimalityGap_textBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label label2;
        private const long TICKS_PER_SEC = 10000000; // time in 100ns units
        
        // filespecs    
        protected string xmpsFileSpecRoot;              // protected so it can be over-ridden as necessary
        protected string xmpsFileSpec;
        protected string xmpsSummFileSpec;
        protected string xlpFname;

        // bool to let user decide whether or not to display timings for selected components.
        protected bool doTimings;
        
        // supports reading lp model from xlp file instead of mps file.
        protected bool readXLPfile;
        
        // provide capability to output mps file
        protected bool writeXLPfile;
        
        // stream to write output
        protected FileStream logFileStream;
        protected StreamWriter logStream;
        
        // manage window close.
        protected bool closeForm;
        
        // main problems
        protected IXLPMgr pXLPOrigNLP;              // original problem
        protected IXLPMgr pXLPReformNLP;            // reformulated problem
        protected IXLPMgr pXLPWorkingSourceNLP;     // pointer to working source (either of the above)
        protected IXLPMgr pXLPScratch;              // working storage area
        protected IXLPMgr pXLPCnvxRelx;             // new convex relaxation problem
        
        protected bool showXnlpSummaryForms = true;
        
        // major object bundles
        protected IGPoolPreprocess pGPoolPreprocessor;
        protected IGPoolTransformer pGPoolTransformer;
        protected IGPoolAlgorithm pGPoolAlgorithm;
        protected GPoolAlgorithmControl pGPoolAlgControl;
        protected GPoolGenerationControl pGPoolGenControl;

        protected XpressLibWrapper defaultXpressWrapper;
        protected XpressControlData configuredXpressControls;
        
        // error state
        protected int errorstate;
        
        // atrificial testing of lp algorithm embedded within convex
        // rleaxation (Convex bnds, LP Oracle pass bnds)
        protected int testCnvxRlxLPalgorithm;
        
        private IntPtr pimsXSLPptr = IntPtr.Zero;
        protected INLPSolverService nlpSolverService;
        
        // thread to support suspend of algorithm
        private Thread algorithmThread;
        
        // history lists for generating chart.
        private ArrayList crObjValHistoryList;
        private ArrayList nlpObjValHistoryList;
        private ArrayList multiStartObjValueList;
        
        // next horizontal axis upper value  used to display chart
        private int nXAxisNext5 = 5;

        // variables for primal heuristic use
        private int nPassStart;
        
        private System.Windows.Forms.Button ExecuteAlgorithmButton;
        private System.Windows.Forms.Button GOConfigure_button;
        
        private IGPoolAlgorithm gpAlgorithm;

        private bool problemLoaded;
        private string systemDir;
        private SimpleCharting.SChart sChartDisplay;
        private System.Windows.Forms.Button PauseAlgbutton;
        private System.Windows.Forms.Label Status;
        private System.Windows.Forms.Button PrintButton;

        // call status
        private int goExitStatus = -1;
        private int lpLastStatus = -1;

        // alternate names for variables and equations
        protected Dictionary<string, string> m_AlternateVarNames = new Dictionary<string, string>();
        protected Dictionary<string, string> m_AlternateEqnNames = new Dictionary<string, string>();

        #region Thread safe UI updates

        private delegate void ResetProgressBar1Callback();
        private delegate void ResetProgressBar2Callback();
        private delegate void SetCRObjValueTextCallback(string text);
        private delegate void SetGlobalOptimalityGapTextCallback(string text);
        private delegate void SetLabel1TextCallback(string text);
        private delegate void SetLabel2TextCallback(string text);
        private delegate void SetLastDeltaNormTextCallback(string text);
        private delegate void SetMaxProgressBar1Callback(int mval);
        private delegate void SetMaxProgressBar2Callback(int mval);
        private delegate void SetNLPObjValTextCallback(string text);
        private delegate void SetProgressBar1CompleteCallback();
        private delegate void SetProgressBar1ValueCallback(int pval);
        private delegate void SetProgressBar2CompleteCallback();
        private delegate void SetProgressBar2ValueCallback(int pval);
        private delegate void SetTextCallback(string text);
        private delegate void RefreshProgressGraphCallback();
        private delegate void StepProgressBar1Callback();
        private delegate void StepProgressBar2Callback();

        /// <summary>
        /// Show a message unless running under initial confidence setting.
        /// </summary>
        /// <param name="text">message to be shown</param>
        private void ShowMessageBox(String text)
        {
            // Under the initial-confidence setting no dialogs are shown, so a batch run never
            // waits for a click.
            if(bInitialCR) return;

            MessageBox.Show(text);
        }

        /// <summary>
        /// Set the status text
        /// </summary>
        /// <param name="text"></param>
        private void SetText(String text)
        {
            if(bInitialCR) return;

            // Invoke is synchronous, so the calling thread waits until the UI thread has applied
            // the text. The setter then re-enters itself on the UI thread.
            if (textBox1.InvokeRequired)
            {
                SetTextCallback callback = new SetTextCallback(SetText);
                this.Invoke(callback, new object[] { text });
                return;
            }
            textBox1.Text = text;
            textBox1.Update();
        }

        /// <summary>
        /// Set the label of the first progress bar
        /// </summary>
        /// <param name="text"></param>
        private void SetLabel1(String text)
        {
            if(bInitialCR) return;

            if (label1.InvokeRequired)
            {
                SetLabel1TextCallback callback = new SetLabel1TextCallback(SetLabel1);
                this.Invoke(callback, new object[] { text });
                return;
            }
            label1.Text = text;
            label1.Update();
        }

        /// <summary>
        /// Set the label of the second progress bar
        /// </summary>
        /// <param name="text"></param>
        private void SetLabel2(String text)
        {
            if(bInitialCR) return;

            if (label2.InvokeRequired)
            {
                SetLabel2TextCallback callback = new SetLabel2TextCallback(SetLabel2);
                this.Invoke(callback, new object[] { text });
                return;
            }
            label2.Text = text;
            label2.Update();
        }

        /// <summary>
        /// Reset the first progress bar to a 0..100 scale
        /// </summary>
        private void ResetProgressBar1()
        {
            if(bInitialCR) return;

            if (progressBar1.InvokeRequired)
            {
                ResetProgressBar1Callback callback = new ResetProgressBar1Callback(ResetProgressBar1);
                this.Invoke(callback);
                return;
            }
            progressBar1.Visible = true;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            // The bars restart at 1 rather than 0, so a freshly reset bar shows a sliver.
            progressBar1.Value = 1;
            progressBar1.Step = 1;
        }

        /// <summary>
        /// Set the maximum of the first progress bar
        /// </summary>
        /// <param name="mval"></param>
        private void SetMaxProgressBar1(int mval)
        {
            if(bInitialCR) return;

            if (progressBar1.InvokeRequired)
            {
                SetMaxProgressBar1Callback callback = new SetMaxProgressBar1Callback(SetMaxProgressBar1);
                this.Invoke(callback, new object[] { mval });
                return;
            }
            progressBar1.Maximum = mval;
            progressBar1.Update();
        }

        /// <summary>
        /// Step the first progress bar
        /// </summary>
        private void StepProgressBar1()
        {
            if(bInitialCR) return;

            if (progressBar1.InvokeRequired)
            {
                StepProgressBar1Callback callback = new StepProgressBar1Callback(StepProgressBar1);
                this.Invoke(callback);
                return;
            }
            progressBar1.PerformStep();
            progressBar1.Update();
        }

        /// <summary>
        /// Set the value of the first progress bar
        /// </summary>
        /// <param name="pval"></param>
        private void SetProgressBar1Value(int pval)
        {
            if(bInitialCR) return;

            if (progressBar1.InvokeRequired)
            {
                SetProgressBar1ValueCallback callback = new SetProgressBar1ValueCallback(SetProgressBar1Value);
                this.Invoke(callback, new object[] { pval });
                return;
            }
            progressBar1.Value = pval;
            progressBar1.Update();
        }

        /// <summary>
        /// Fill the first progress bar
        /// </summary>
        private void SetProgressBar1Complete()
        {
            if(bInitialCR) return;

            if (progressBar1.InvokeRequired)
            {
                SetProgressBar1CompleteCallback callback = new SetProgressBar1CompleteCallback(SetProgressBar1Complete);
                this.Invoke(callback);
                return;
            }
            progressBar1.Value = progressBar1.Maximum;
            progressBar1.Update();
        }

        /// <summary>
        /// Reset the second progress bar to a 0..100 scale
        /// </summary>
        private void ResetProgressBar2()
        {
            if(bInitialCR) return;

            if (progressBar2.InvokeRequired)
            {
                ResetProgressBar2Callback callback = new ResetProgressBar2Callback(ResetProgressBar2);
                this.Invoke(callback);
                return;
            }
            progressBar2.Visible = true;
            progressBar2.Minimum = 0;
            progressBar2.Maximum = 100;
            progressBar2.Value = 1;
            progressBar2.Step = 1;
        }

        /// <summary>
        /// Set the maximum of the second progress bar
        /// </summary>
        /// <param name="mval"></param>
        private void SetMaxProgressBar2(int mval)
        {
            if(bInitialCR) return;

            if (progressBar2.InvokeRequired)
            {
                SetMaxProgressBar2Callback callback = new SetMaxProgressBar2Callback(SetMaxProgressBar2);
                this.Invoke(callback, new object[] { mval });
                return;
            }
            progressBar2.Maximum = mval;
            progressBar2.Update();
        }

        /// <summary>
        /// Step the second progress bar
        /// </summary>
        private void StepProgressBar2()
        {
            if(bInitialCR) return;

            if (progressBar2.InvokeRequired)
            {
                StepProgressBar2Callback callback = new StepProgressBar2Callback(StepProgressBar2);
                this.Invoke(callback);
                return;
            }
            progressBar2.PerformStep();
            progressBar2.Update();
        }

        /// <summary>
        /// Set the value of the second progress bar when within its range
        /// </summary>
        /// <param name="pval"></param>
        private void SetProgressBar2Value(int pval)
        {
            if(bInitialCR) return;

            if (progressBar2.InvokeRequired)
            {
                SetProgressBar2ValueCallback callback = new SetProgressBar2ValueCallback(SetProgressBar2Value);
                this.Invoke(callback, new object[] { pval });
                return;
            }
            // Out-of-range values are ignored here, because ProgressBar.Value throws
            // ArgumentOutOfRangeException outside Minimum..Maximum. The bar 1 setter has no such
            // guard.
            if (pval <= progressBar2.Maximum && pval >= progressBar2.Minimum)
            {
                progressBar2.Value = pval;
                progressBar2.Update();
            }
        }

        /// <summary>
        /// Fill the second progress bar
        /// </summary>
        private void SetProgressBar2Complete()
        {
            if(bInitialCR) return;

            if (progressBar2.InvokeRequired)
            {
                SetProgressBar2CompleteCallback callback = new SetProgressBar2CompleteCallback(SetProgressBar2Complete);
                this.Invoke(callback);
                return;
            }
            progressBar2.Value = progressBar2.Maximum;
            progressBar2.Update();
        }

        /// <summary>
        /// Set the last delta norm display
        /// </summary>
        /// <param name="text"></param>
        private void SetLastDeltaNormText(String text)
        {
            if(bInitialCR) return;

            if (LastDeltaNorm_textBox.InvokeRequired)
            {
                SetLastDeltaNormTextCallback callback = new SetLastDeltaNormTextCallback(SetLastDeltaNormText);
                this.Invoke(callback, new object[] { text });
                return;
            }
            LastDeltaNorm_textBox.Text = text;
            LastDeltaNorm_textBox.Update();
        }

        /// <summary>
        /// Set the global optimality gap display
        /// </summary>
        /// <param name="text"></param>
        private void SetGlobalOptimalityGapText(String text)
        {
            if(bInitialCR) return;

            if (GlobalOptimalityGap_textBox.InvokeRequired)
            {
                SetGlobalOptimalityGapTextCallback callback = new SetGlobalOptimalityGapTextCallback(SetGlobalOptimalityGapText);
                this.Invoke(callback, new object[] { text });
                return;
            }
            GlobalOptimalityGap_textBox.Text = text;
            GlobalOptimalityGap_textBox.Update();
        }

        /// <summary>
        /// Set the NLP objective value display
        /// </summary>
        /// <param name="text"></param>
        private void SetNLPObjValText(String text)
        {
            if(bInitialCR) return;

            if (NLPObjVal_textBox.InvokeRequired)
            {
                SetNLPObjValTextCallback callback = new SetNLPObjValTextCallback(SetNLPObjValText);
                this.Invoke(callback, new object[] { text });
                return;
            }
            NLPObjVal_textBox.Text = text;
            NLPObjVal_textBox.Update();
        }

        /// <summary>
        /// Set the convex relaxation objective value display
        /// </summary>
        /// <param name="text"></param>
        private void SetCRObjValueText(String text)
        {
            if(bInitialCR) return;

            if (CRObjValue_textbox.InvokeRequired)
            {
                SetCRObjValueTextCallback callback = new SetCRObjValueTextCallback(SetCRObjValueText);
                this.Invoke(callback, new object[] { text });
                return;
            }
            CRObjValue_textbox.Text = text;
            CRObjValue_textbox.Update();
        }
        #endregion

        /// <summary>
        /// Create GOAlgDemo form based on provided options
        /// </summary>
        /// <param name="xmpsSpec"></param>
        /// <param name="sysDir"></param>
        public GOMainBetaForm(string xmpsSpec, string sysDir) {
            
            // The UI culture is set to the current culture so the localized Strings resources
            // match number and date formatting. Cross-thread checks are turned off for the whole
            // process because the algorithm thread also touches controls.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            Control.CheckForIllegalCrossThreadCalls = false;
            
            InitializeComponent();
            sChartDisplay.BackColor = this.BackColor;
            
            xmpsFileSpec = xmpsSpec;
            ConfirmMPSFileNames();
            
            systemDir = sysDir;

            defaultXpressWrapper = new XpressLibWrapper();
            configuredXpressControls = new XpressControlData(defaultXpressWrapper.ProblemPtr);
            
            pGPoolGenControl = new GPoolGenerationControl();
            pGPoolAlgControl = new GPoolAlgorithmControl();
            
            ConfigConstruct();
        }

        /// <summary>
        /// Create GOMainBetaForm form based on provided options
        /// </summary>
        /// <param name="xmpsSpec">the model (MPS) to be loaded and solved</param>
        /// <param name="sysDir">diretory where application is installed</param>
        /// <param name="fullIntOptArray">Array of integer options</param>
        /// <param name="fullDblOptArray">Array of double options</param>
        /// <param name="fullIntDefltArray">Array of default integer options</param>
        /// <param name="fullDblDefltArray">Array of default double options</param>
        public GOMainBetaForm(string xmpsSpec, string sysDir, bool bShowDialog, int[] fullIntOptArray, double[] fullDblOptArray, int[] fullIntDefltArray, double[] fullDblDefltArray)
        {       
            Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            Control.CheckForIllegalCrossThreadCalls = false;
            // Controls and the chart exist only when bShowDialog is true. Without them, every UI
            // setter must return early through bInitialCR or never be reached.
            if(bShowDialog)
            {
                InitializeComponent();
                sChartDisplay.BackColor = this.BackColor;
            }
            xmpsFileSpec = xmpsSpec;
            ConfirmMPSFileNames();
            
            systemDir = sysDir;

            defaultXpressWrapper = new XpressLibWrapper();
            configuredXpressControls = new XpressControlData(defaultXpressWrapper.ProblemPtr);
            
            // This constructor builds both option objects from the supplied arrays. The other
            // constructor uses plain defaults.
            GOOptionsForm.MainArraysToOptionClasses(
                fullIntOptArray, fullDblOptArray, fullIntDefltArray, fullDblDefltArray,
                ref pGPoolGenControl, ref pGPoolAlgControl);
            
            ConfigConstruct();
        }
        
        /// <summary>
        /// Perform any final language specific configurations in addition to the resources that are automatically updated.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // On Vista the button text uses the control colour to contrast with the dark
            // desktop-coloured buttons.
            if (OSType.IsVista)
            {
                // invert default foreground colors for buttons for Vista
                GOConfigure_button.ForeColor = SystemColors.Control;
                ExecuteAlgorithmButton.ForeColor = SystemColors.Control;
                PauseAlgbutton.ForeColor = SystemColors.Control;
                PrintButton.ForeColor = SystemColors.Control;
                ExitButton.ForeColor = SystemColors.Control;
            }
        }
     
        /// <summary>
        /// Check fault/error status upon exit.
        /// </summary>
        public int GOExitStatus { get { return goExitStatus; }}
        
        /// <summary>
        /// Return the external reference to the underlying NLP library for embedding purposes, if it is being used
        /// </summary>
        public IntPtr PimsXSLPControlPtr { get { return pimsXSLPptr; } set { pimsXSLPptr = value; } }

        private bool algStopper;
        private bool goAlgRunCompleted;

        // filespec support
        /// <summary>
        /// Support filenames & other filespec machinations
        /// </summary>
        private void ConfirmMPSFileNames() {
            // For "model.mps" the root is "model" and the listing is "model.lst"; ".MPS" gives
            // ".LST". Any other name keeps xmpsFileSpecRoot unset and simply appends ".lst", so
            // "model.dat" becomes "model.dat.lst".
            if (xmpsFileSpec.EndsWith(".mps")) {
                xmpsFileSpecRoot = xmpsFileSpec.Replace(".mps", null);
                xmpsSummFileSpec = xmpsFileSpecRoot + ".lst";
            } else if(xmpsFileSpec.EndsWith(".MPS")){
                    xmpsFileSpecRoot = xmpsFileSpec.Replace(".MPS", null);
                    xmpsSummFileSpec = xmpsFileSpecRoot + ".LST";
            } else {
                xmpsSummFileSpec = xmpsFileSpec + ".lst";
            }
        }
        
        /// <summary>
        /// Load the XMPS file
        /// </summary>
        /// <param name="pXLPnlp">resident object if available.</param>
        protected void LoadXMPS(IXLPMgr pXLPnlp) {
            
            try {
                
                if(pXLPnlp == null)
                    pXLPOrigNLP = new XLPMgr();
                else
                    pXLPOrigNLP = pXLPnlp;
                
                DateTime startT = DateTime.Now;
                DateTime endT;
                double elapsedSeconds;
                
                // default manager:
                IXMPSManager mpsMgr = new XMPSManager();
                mpsMgr.XLPDataMgr = pXLPOrigNLP;
                mpsMgr.MPSFileSpec = xmpsFileSpec;
                
                // perform model read
                try
                {
                    SetText(PimsGOManagedLibrary.Strings.ReadingXMPS + xmpsFileSpec);
                    startT = DateTime.Now;
                    // A missing file sets errorstate, but the read below still runs. Its failure
                    // is handled by the catch that returns.
                    if (!File.Exists(xmpsFileSpec))
                    {
                        // file does not exist in paths
                        SetText(String.Format(PimsGOManagedLibrary.Strings.XMPSFileNotFound, xmpsFileSpec));
                        errorstate = 1;
                    }
                    mpsMgr.ReadMPSFile();
                    
                    // verify that objective function is specified & available
                    String objectiveRow = pXLPOrigNLP.IOptionTable.GetOptionString("OBJROW");
                    // The objective row is chosen in this order: the OBJROW option, then an
                    // equation named OBJFN, and, when the matrix includes an objective, the first
                    // type 1 equation or, if there are none, the first type 5 one. If none of
                    // these yields a row, the read fails.
                    if (objectiveRow != null)
                        pXLPOrigNLP.ObjectiveRow = pXLPOrigNLP.IEquationCollection[objectiveRow];
                    else
                    {
                        // look for equation named OBJFN
                        IXLPEquation eqn = pXLPOrigNLP.IEquationCollection.EqnNameLookup("OBJFN");
                        if (eqn != null)
                            pXLPOrigNLP.ObjectiveRow = eqn;
                        else if (pXLPOrigNLP.MatrixIncludesObjective)
                        {
                            // look for costed (type 1)
                            if (pXLPOrigNLP.IEquationCollection.EqnTypeCount(XLPEquation.EqnTypeCosted) != 0)
                            {
                                foreach (IXLPEquation pEqn in pXLPOrigNLP.IEquationCollection)
                                    if (pEqn.EqnType == XLPEquation.EqnTypeCosted)
                                    {
                                        pXLPOrigNLP.ObjectiveRow = pEqn;
                                        break;
                                    }
                            }
                            else
                                // look for non-binding (type 5)
                                foreach (IXLPEquation pEqn in pXLPOrigNLP.IEquationCollection)
                                if (pEqn.EqnType == XLPEquation.EqnTypeFree)
                                {
                                    pXLPOrigNLP.ObjectiveRow = pEqn;
                                    break;
                                }
                        }
                    }
                    if (pXLPOrigNLP.ObjectiveRow == null)
                    {
                        throw new Exception(PimsGOManagedLibrary.Strings.NoObjFuncFound);
                    }
                    
                    pXLPWorkingSourceNLP = pXLPOrigNLP;
                    
                    if (doTimings) {   
                        // delta in seconds
                        endT = DateTime.Now;
                        // Ticks are 100 ns units, so dividing by 1e7 gives seconds; 25,000,000
                        // ticks is 2.5 s.
                        elapsedSeconds = (endT.Ticks - startT.Ticks) / (double) TICKS_PER_SEC;
                        logStream.WriteLine("--" + String.Format(PimsGOManagedLibrary.Strings.MPSReadTime, elapsedSeconds.ToString()));
                    }
                    
                } catch (Exception e) {
                    HandleException(e, logStream);
                    SetText(PimsGOManagedLibrary.Strings.XMPSReadFailed);
                    errorstate = 1;
                    return;
                }
                
                // evaluate model and dump for reference
                SetText(PimsGOManagedLibrary.Strings.EvalAndDisplayModel + xmpsSummFileSpec);
                IXLPNonLinearModel modelEvaluator;
                modelEvaluator = pXLPOrigNLP.INonLinearModel;
                
                endT = DateTime.Now;
                
                // repeat evaluation (here done once) to avoid machine peculiarities
                // of allocation and timing of first execution unit. needs to be averaged
                // out if we are to get a good idea of time.
                for (int iRepEval = 1; iRepEval <= 1; iRepEval++) {
                    modelEvaluator.EvaluateModel();
                    modelEvaluator.EvaluateJacobian();
                }
                if (doTimings) {
                    // delta in seconds
                    DateTime mdEvalEnd = DateTime.Now;
                    elapsedSeconds = (mdEvalEnd.Ticks - endT.Ticks) / (double) TICKS_PER_SEC;
                    logStream.WriteLine("--" + String.Format(PimsGOManagedLibrary.Strings.ModelEvalTime, elapsedSeconds.ToString()));
                }
                endT = DateTime.Now;
                
                // SummaryLevel 1 writes only the heading. Above 1, the algebraic form and the
                // option table are written too.
                if (pGPoolGenControl.SummaryLevel == 1)
                {
                    pXLPOrigNLP.DisplayHeading(logStream);
                }
                
                if (pGPoolGenControl.SummaryLevel > 1)
                {
                    pXLPOrigNLP.DisplayHeading(logStream);
                    pXLPOrigNLP.AlgebraicDisplay(logStream);
                    pXLPOrigNLP.IOptionTable.Display(logStream);
                }
                
                // set initial minobj estimate if available
                String minobj = pXLPOrigNLP.IOptionTable.GetOptionString("MINOBJ");
                // An unparsable MINOBJ falls back to -1.0e20. When MINOBJ is absent, the existing
                // lower bound is left untouched.
                if (minobj != null)
                    try
                    {
                        pGPoolGenControl.InitialNLPObjLowerBound = Convert.ToDouble(minobj);
                    }
                    catch (Exception)
                    {
                        // default (safe) if initial minobj estimate is not available
                        pGPoolGenControl.InitialNLPObjLowerBound = -1.0e20;
                    }
                
                // set model name root for any debugoutput
                pGPoolGenControl.ModelNameRoot = xmpsFileSpecRoot;
                if (doTimings) {
                    // delta in seconds
                    DateTime mdDisplayEnd = DateTime.Now;
                    elapsedSeconds = (mdDisplayEnd.Ticks - endT.Ticks) / (double) TICKS_PER_SEC;
                    logStream.WriteLine("--" + String.Format(PimsGOManagedLibrary.Strings.ModelDisplayTime, elapsedSeconds.ToString()));
                    
                    // delta in seconds
                    elapsedSeconds = (mdDisplayEnd.Ticks - startT.Ticks) / (double) TICKS_PER_SEC;
                    logStream.WriteLine("--" + String.Format(PimsGOManagedLibrary.Strings.TotalTime, elapsedSeconds.ToString()));
                }
            } catch (Exception e) {
                HandleException(e, logStream);
                SetText(PimsGOManagedLibrary.Strings.XMPSReadFailed);
                errorstate = 1;
                return;
            }
            SetText(PimsGOManagedLibrary.Strings.Success);
        }
        
        /// <summary>
        /// Retrieve the XMPS object to be processed
        /// </summary>
        /// <returns></returns>
        private IXLPMgr SelectNLPtoProcess() {
            if (pXLPReformNLP != null)
                return pXLPReformNLP;
            else
                return pXLPOrigNLP;
        }

        /// <summary>
        /// Construct the initial convex relaxation.
        /// </summary>
        protected void BuildConvexRelaxation() {
            
            pGPoolGenControl.Display(logStream);
            
            try {
                
                SetText(PimsGOManagedLibrary.Strings.PerformTranformations);
                if (pXLPOrigNLP == null)
                {
                    SetText(PimsGOManagedLibrary.Strings.NoXNLPProbActive);
                    return;
                }
                
                // The transformer works from the original problem, and its result replaces the
                // working source. Bar 1 shows 50 after the transformations and 100 after the
                // switch.
                pGPoolTransformer = new GPoolTransformer(pXLPOrigNLP, pGPoolGenControl);
                pGPoolTransformer.TraceLevel = 1;
                pGPoolTransformer.LogStream = logStream;
                pGPoolTransformer.InitializeTargetXNLP();
                ResetProgressBar1();
                pGPoolTransformer.PerformTransformationSuite(bInitialCR);
                SetProgressBar1Value(50);

                pXLPReformNLP = pGPoolTransformer.TransformedXNLPProblem;
                pGPoolTransformer = null;       // finalize it.
                
                if (pGPoolGenControl.SummaryLevel > 1)
                {
                    pXLPReformNLP.DisplayHeading(logStream);
                    pXLPReformNLP.AlgebraicDisplay(logStream);
                }

                // as in the past, when all transformation are complete, switch over to reformatted problem
                pXLPWorkingSourceNLP = pXLPReformNLP;
                SetProgressBar1Value(100);
                
            } catch (Exception e) {
                HandleException(e, logStream);
                SetText(PimsGOManagedLibrary.Strings.ProbFailedDump);
                errorstate = 1;
                return;
            }
            
            SetText(PimsGOManagedLibrary.Strings.ConstructingProb);
            IXLPMgr pNlp = SelectNLPtoProcess();
            if (pNlp == null)
            {
                SetText(PimsGOManagedLibrary.Strings.NoActiveNLPProb);
                errorstate = 1;
                return;
            }

            // add quality bounds for building CR env.
            int boundType = 1; // 0 for ConfidenceBounds, 1 for RangeBounds
            
            // These bound changes apply only on the initial-confidence path. A confidence of
            // -0.123, set by the last retry in InitializeAndExecuteAlgorithm, also skips
            // ForcePurchaseAndSales, so the final retry runs with no imposed bounds.
            if(bInitialCR)
            {
                switch(boundType)
                {
                    case 0:
                        QualityConfidenceBounds(pGPoolGenControl.InitialConfidence, pNlp);
                        break;
                    case 1:
                        // QualityRangeBounds is the only branch reached, because boundType is
                        // fixed at 1 just above. QualityConfidenceBounds stays reachable only by
                        // changing that value.
                        QualityRangeBounds(pGPoolGenControl.InitialConfidence, pNlp);
                        break;
                }
            
                // force purchases to be at least ~10%.
                if (pGPoolGenControl.InitialConfidence != -0.123)
                    ForcePurchaseAndSales(pNlp);
            }
            
            // A preprocessor is created once and later only given a new source. Code that needs a
            // fresh one, such as the retry loop, must set it to null first.
            if (pGPoolPreprocessor == null)
            {
                pGPoolPreprocessor = new GPoolPreprocess(pNlp, pGPoolGenControl, pXLPOrigNLP);
                pGPoolPreprocessor.LogStream = logStream;
            }
            else
                pGPoolPreprocessor.XNLPSourceProblem = pNlp;
            
            try
            {
                // These stages run in order: product terms, collateral maps, relaxation
                // structures, nonlinear rows, RLT rows, envelopes, collector rows. Each stage
                // relies on collections filled by the ones before it.
                SetText(PimsGOManagedLibrary.Strings.CollectNLPTerms);
                pGPoolPreprocessor.CollectUniqueProductTerms();
                pGPoolPreprocessor.DumpUniqueBilinearTermsCollection();
                pGPoolPreprocessor.DumpUniqueTrilinearTermsCollection();

                SetText(PimsGOManagedLibrary.Strings.CollectNLRows);
                pGPoolPreprocessor.CollectBuildCollateralizationMaps();
                pGPoolPreprocessor.DumpBilinearTermRowsCollections();
                
                SetText(PimsGOManagedLibrary.Strings.InitialConvexStructs);
                pGPoolPreprocessor.InitializeConvexRelaxationStructures();
                pGPoolPreprocessor.DumpConvexRelaxationStructures();

                SetText(PimsGOManagedLibrary.Strings.TransformNLRows);
                pGPoolPreprocessor.TransformOriginalNonlinearRows();

                SetText(PimsGOManagedLibrary.Strings.ConstructRLTTerms);
                pGPoolPreprocessor.ConstructCnvxRlxRLTRows();

                SetText(PimsGOManagedLibrary.Strings.ConstructEnvelopes);
                pGPoolPreprocessor.ConstructAllConvexEnvelopes();
                
                pGPoolPreprocessor.IdentifyCollectorColumnRows();
                
                SetText(PimsGOManagedLibrary.Strings.WriteAlgSummary);
                pGPoolPreprocessor.DumpConvexRelaxationProblem();
                
                SetText(PimsGOManagedLibrary.Strings.GenerationComplete);

                // The flush makes the listing complete up to the build even if the run later
                // aborts the thread.
                logStream.Flush();
                
            } catch (Exception e) {
                HandleException(e, logStream);
                SetText(PimsGOManagedLibrary.Strings.ConstructionFailed);
                errorstate = 1;
                MessageBox.Show(PimsGOManagedLibrary.Strings.ConstructionFailedConvexRelax);
            }
        }

        /// <summary>
        /// Cleanup on release
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            
            // The worker thread is aborted only after the base disposal, so it may still be
            // running while controls are being disposed.
            base.Dispose(disposing);
            
            if(algorithmThread != null)
            {
                algorithmThread.Abort();
                algorithmThread = null;
            }

            if (logFileStream != null)
            {
                logStream.Close();
                logFileStream.Close();

                logFileStream = null;
                logStream = null;
            }
        }

        /// <summary>
        /// Cleanup on close.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Closing aborts the worker without waiting. The streams are nulled so a later Dispose
            // skips closing them again.
            if(algorithmThread != null)
            {
                algorithmThread.Abort();
                algorithmThread = null;
            }
            
            if (logFileStream != null)
            {
                logStream.Close();
                logFileStream.Close();
                
                logFileStream = null;
                logStream = null;
            }
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GOMainBetaForm));
            this.ExecuteAlgorithmButton = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.ExitButton = new System.Windows.Forms.Button();
            this.CRObjValLabel = new System.Windows.Forms.Label();
            this.CRObjValue_textbox = new System.Windows.Forms.TextBox();
            this.NLPObjVal_textBox = new System.Windows.Forms.TextBox();
            this.NLPObjVallabel = new System.Windows.Forms.Label();
            this.LastDeltaNormlabel = new System.Windows.Forms.Label();
            this.LastDeltaNorm_textBox = new System.Windows.Forms.TextBox();
            this.GOGaplabel = new System.Windows.Forms.Label();
            this.GlobalOptimalityGap_textBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.GOConfigure_button = new System.Windows.Forms.Button();
            this.sChartDisplay = new SimpleCharting.SChart();
            this.PauseAlgbutton = new System.Windows.Forms.Button();
            this.Status = new System.Windows.Forms.Label();
            this.PrintButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ExecuteAlgorithmButton
            // 
            resources.ApplyResources(this.ExecuteAlgorithmButton, "ExecuteAlgorithmButton");
            this.ExecuteAlgorithmButton.BackColor = System.Drawing.SystemColors.Desktop;
            this.ExecuteAlgorithmButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ExecuteAlgorithmButton.Name = "ExecuteAlgorithmButton";
            this.ExecuteAlgorithmButton.UseVisualStyleBackColor = false;
            this.ExecuteAlgorithmButton.Click += new System.EventHandler(this.ExecuteAlgorithmButton_Click);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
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
            // CRObjValLabel
            // 
            resources.ApplyResources(this.CRObjValLabel, "CRObjValLabel");
            this.CRObjValLabel.Name = "CRObjValLabel";
            // 
            // CRObjValue_textbox
            // 
            this.CRObjValue_textbox.ForeColor = System.Drawing.Color.FromArgb(0, 192, 0);
            resources.ApplyResources(this.CRObjValue_textbox, "CRObjValue_textbox");
            this.CRObjValue_textbox.Name = "CRObjValue_textbox";
            this.CRObjValue_textbox.ReadOnly = true;
            // 
            // NLPObjVal_textBox
            // 
            this.NLPObjVal_textBox.ForeColor = System.Drawing.Color.Magenta;
            resources.ApplyResources(this.NLPObjVal_textBox, "NLPObjVal_textBox");
            this.NLPObjVal_textBox.Name = "NLPObjVal_textBox";
            this.NLPObjVal_textBox.ReadOnly = true;
            // 
            // NLPObjVallabel
            // 
            resources.ApplyResources(this.NLPObjVallabel, "NLPObjVallabel");
            this.NLPObjVallabel.Name = "NLPObjVallabel";
            // 
            // LastDeltaNormlabel
            // 
            resources.ApplyResources(this.LastDeltaNormlabel, "LastDeltaNormlabel");
            this.LastDeltaNormlabel.Name = "LastDeltaNormlabel";
            // 
            // LastDeltaNorm_textBox
            // 
            resources.ApplyResources(this.LastDeltaNorm_textBox, "LastDeltaNorm_textBox");
            this.LastDeltaNorm_textBox.Name = "LastDeltaNorm_textBox";
            this.LastDeltaNorm_textBox.ReadOnly = true;
            // 
            // GOGaplabel
            // 
            resources.ApplyResources(this.GOGaplabel, "GOGaplabel");
            this.GOGaplabel.Name = "GOGaplabel";
            // 
            // GlobalOptimalityGap_textBox
            // 
            resources.ApplyResources(this.GlobalOptimalityGap_textBox, "GlobalOptimalityGap_textBox");
            this.GlobalOptimalityGap_textBox.Name = "GlobalOptimalityGap_textBox";
            this.GlobalOptimalityGap_textBox.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // progressBar2
            // 
            resources.ApplyResources(this.progressBar2, "progressBar2");
            this.progressBar2.Name = "progressBar2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // GOConfigure_button
            // 
            resources.ApplyResources(this.GOConfigure_button, "GOConfigure_button");
            this.GOConfigure_button.BackColor = System.Drawing.SystemColors.Desktop;
            this.GOConfigure_button.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.GOConfigure_button.Name = "GOConfigure_button";
            this.GOConfigure_button.UseVisualStyleBackColor = false;
            this.GOConfigure_button.Click += new System.EventHandler(this.GOConfigure_button_Click);
            // 
            // sChartDisplay
            // 
            resources.ApplyResources(this.sChartDisplay, "sChartDisplay");
            this.sChartDisplay.BackColor = System.Drawing.Color.White;
            this.sChartDisplay.BorderStyle = SimpleCharting.BorderStyleType.None;
            this.sChartDisplay.DisplayLegendsPerRow = 2;
            this.sChartDisplay.EnableContextMenu = true;
            this.sChartDisplay.LegendOption = SimpleCharting.LegendOptionType.AllAboveData;
            this.sChartDisplay.LegendTextFont = new System.Drawing.Font("Tahoma", 8.25F);
            this.sChartDisplay.MinPlotValue = 0;
            this.sChartDisplay.Name = "sChartDisplay";
            this.sChartDisplay.PrinterLegendOption = SimpleCharting.LegendOptionType.AllTogether;
            this.sChartDisplay.ShowDataLabel = false;
            this.sChartDisplay.SubTitle = "";
            this.sChartDisplay.Title = "";
            this.sChartDisplay.TitleColor = System.Drawing.Color.Empty;
            this.sChartDisplay.YAxisMinFixed = false;
            this.sChartDisplay.YAxisMinValue = 0;
            this.sChartDisplay.ZoomRate = 1;
            this.sChartDisplay.ZoomRateMultiplier = 1;
            // 
            // PauseAlgbutton
            // 
            resources.ApplyResources(this.PauseAlgbutton, "PauseAlgbutton");
            this.PauseAlgbutton.BackColor = System.Drawing.SystemColors.Desktop;
            this.PauseAlgbutton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.PauseAlgbutton.Name = "PauseAlgbutton";
            this.PauseAlgbutton.UseVisualStyleBackColor = false;
            this.PauseAlgbutton.Click += new System.EventHandler(this.PauseAlgbutton_Click);
            // 
            // Status
            // 
            resources.ApplyResources(this.Status, "Status");
            this.Status.Name = "Status";
            // 
            // PrintButton
            // 
            this.PrintButton.BackColor = System.Drawing.SystemColors.Desktop;
            this.PrintButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            resources.ApplyResources(this.PrintButton, "PrintButton");
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.UseVisualStyleBackColor = false;
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // GOMainBetaForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.PrintButton);
            this.Controls.Add(this.Status);
            this.Controls.Add(this.PauseAlgbutton);
            this.Controls.Add(this.sChartDisplay);
            this.Controls.Add(this.GOConfigure_button);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.GlobalOptimalityGap_textBox);
            this.Controls.Add(this.LastDeltaNorm_textBox);
            this.Controls.Add(this.NLPObjVal_textBox);
            this.Controls.Add(this.CRObjValue_textbox);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.GOGaplabel);
            this.Controls.Add(this.LastDeltaNormlabel);
            this.Controls.Add(this.NLPObjVallabel);
            this.Controls.Add(this.CRObjValLabel);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.ExecuteAlgorithmButton);
            this.Name = "GOMainBetaForm";
            this.Load += new System.EventHandler(this.GOAlgDemoForm_Load);
            this.SizeChanged += new System.EventHandler(this.GOMainBetaForm_SizeChanged);
            this.Activated += new System.EventHandler(this.FormActivated);
            this.Resize += new System.EventHandler(this.GOMainBetaForm_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #region Event Handlers
        private void GOAlgDemoForm_Load(object sender, System.EventArgs e) {

            // create arrya lists
            crObjValHistoryList = new ArrayList();
            nlpObjValHistoryList = new ArrayList();
            // The start time captured when the form loads becomes part of every chart subtitle.
            strStartTime = System.DateTime.Now.ToString();

        }

        private void FormActivated(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// The exception is logged and a fatal-error dialog is shown even under the
        /// initial-confidence setting, because this path does not check it.
        /// </summary>
        private static void HandleException(Exception e, StreamWriter os) {
            os.WriteLine(String.Format(PimsGOManagedLibrary.Strings.ExceptionCaught, e.Message));
            os.WriteLine(String.Format(PimsGOManagedLibrary.Strings.ExceptionType, e.ToString()));
            os.WriteLine(String.Format(PimsGOManagedLibrary.Strings.ExceptionSource, e.Source));
            System.Windows.Forms.MessageBox.Show(PimsGOManagedLibrary.Strings.FatalError);
        }

        private void UpdateStatusFields() {
            // The displayed NLP objective is first raised to the initial NLP bound. This writes
            // back into the algorithm state, not only the display.
            if(gpAlgorithm.AlgorithmControl.InitialNLPObjBound > gpAlgorithm.AlgorithmState.NLPObjectiveValue)
                gpAlgorithm.AlgorithmState.NLPObjectiveValue = gpAlgorithm.AlgorithmControl.InitialNLPObjBound;
            
            // cx display strings
            if (gpAlgorithm.AlgorithmState.ConvexRlxObjectiveValue == 1.0e30)
                SetCRObjValueText("INF");
            else
                SetCRObjValueText(String.Format("{0:G7}", gpAlgorithm.AlgorithmState.ConvexRlxObjectiveValue));
            // 1.0e30 and -1.0e30 are sentinels for "no value". Either one makes the gap display
            // "INF" rather than being computed from the numbers.
            if (gpAlgorithm.AlgorithmState.NLPObjectiveValue == -1.0e30)
                SetNLPObjValText("-INF");
            else
                SetNLPObjValText(String.Format("{0:G7}", gpAlgorithm.AlgorithmState.NLPObjectiveValue));

            if (gpAlgorithm.AlgorithmState.ConvexRlxObjectiveValue == 1.0e30 ||
                gpAlgorithm.AlgorithmState.NLPObjectiveValue == -1.0e30) {
                SetGlobalOptimalityGapText("INF");
            } else {
                double gogap = gpAlgorithm.AlgorithmState.OptimalityGapRelPct;
                // Gaps below 1e-6, negative gaps included, are shown as 0. The text is then cut to
                // one digit after the first '.', so 12.3456 shows as "12.3%". When ToString
                // produces no '.', as for 0 or under a culture using a comma separator, the whole
                // string is kept.
                if (gogap < 0.000001)
                    gogap = 0.0;
                String sgogap = gogap.ToString();
                int istring;
                istring = sgogap.IndexOf(".", 0);
                if (istring >= 0)
                    sgogap = sgogap.Substring(0, istring + 2);
                SetGlobalOptimalityGapText(sgogap + "%");
            }
            // The last delta norm is shown with six significant digits, compared with seven for
            // the objective values.
            SetLastDeltaNormText(String.Format("{0:G6}", gpAlgorithm.AlgorithmState.LastPassBoundDeltaNorm));
        }
        #endregion

        #region IAlgProgressStatus Members

        /// <summary>
        /// Step forward the progress bar for main algorithm passes
        /// </summary>
        public void StepPassProgress()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            // The stop flag does not stop the thread here. It is turned into a user-interrupt halt
            // in the algorithm state at the next progress step. Under the initial-confidence
            // setting this method returns before reaching that check.
            if (algStopper)
                gpAlgorithm.AlgorithmState.AlgorithmHalt =
                    (int) GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltUserInterrupt;
            StepProgressBar1();
        }

        /// <summary>
        /// Set the maximum for the main algorithm pass progress supervisor
        /// </summary>
        /// <param name="maxval"></param>
        public void SetMaxPassProgress(int maxval)
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetMaxProgressBar1(maxval);
        }

        /// <summary>
        /// Set the value of the bound update progress supervisor
        /// </summary>
        /// <param name="progval"></param>
        public void SetBndUpdProgressValue(int progval)
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetProgressBar2Value(progval);
        }

        /// <summary>
        /// Step forward the progress bar for the bound update
        /// </summary>
        public void StepBndUpdProgress()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            // This is the same stop-flag-to-halt conversion as for pass steps, so a stop request
            // is seen during bound updates as well.
            if (algStopper)
                gpAlgorithm.AlgorithmState.AlgorithmHalt =
                    (int) GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltUserInterrupt;
            StepProgressBar2();
        }

        /// <summary>
        /// Set the maximum value for the bound update progress supervisor bar
        /// </summary>
        /// <param name="maxval"></param>
        public void SetMaxBndUpdProgress(int maxval)
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetMaxProgressBar2(maxval);
        }

        /// <summary>
        /// Mark completion of the pass progress supervisor
        /// </summary>
        public void SetPassProgessComplete()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetProgressBar1Complete();
        }

        /// <summary>
        /// Mark completion of the bound update progress monitor
        /// </summary>
        public void SetBndUpdProgressComplete()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetProgressBar2Complete();
        }

        /// <summary>
        /// Reset the main algorithm pass progress supervisor
        /// </summary>
        public void ResetPassProgress()
        {
            // suppress UI access when runninng under initial confidence setting.
            if(bInitialCR) return;

            // re-label supervisor
            SetLabel1(PimsGOManagedLibrary.Strings.PassProgress);
            
            // zero out the progress display
            SetProgressBar1Value(0);
        }

        /// <summary>
        /// Reset the bound update progress supervisor
        /// </summary>
        public void ResetBndUpdProgress()
        {
           // suppress UI access when running under initial confidence setting.
           if(bInitialCR) return;
        
           // re-label supervisor
            SetLabel2(PimsGOManagedLibrary.Strings.CandidateUpdate);
            
            // zero out the progress display
            SetProgressBar2Value(0);
        }

        /// <summary>
        /// Inform supervisor of progress in algorithm
        /// </summary>
        /// <param name="msg">Status message to be displayed</param>
        public void SetStatusMessage(String msg)
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetText(msg);
        }
        
        /// <summary>
        /// Update status display to reflect latest algorithm values.
        /// </summary>
        public void UpdateStatusDisplay()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            UpdateStatusFields();
        }

        /// <summary>
        /// Update convergence ribbon chart with latest values and re-display it.
        /// </summary>
        public void RefreshProgressGraph()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            if (sChartDisplay.InvokeRequired)
            {
                RefreshProgressGraphCallback callback = new RefreshProgressGraphCallback(RefreshProgressGraph);
                this.Invoke(callback);
                return;
            }
            UpdateChart();
        }
        
        /// <summary>
        /// Check if interrupt for pass should be executed
        /// </summary>
        /// <returns>true when end of pass interrupt pending, else false</returns>
        public bool CheckPassInterrupt()
        {
            // The pause request is consumed when it is read. Each press of the pause button
            // interrupts only one end of pass.
            if (interruptAtEndOfPass)
            {
                interruptAtEndOfPass = false;     // reset once read
                return true;
            }
            else
                return false;
        }
        #endregion
        #region INLPProgressStatus Members

        /// <summary>
        /// Retrieve the list of solutions evaluations for chart display means
        /// </summary>
        public void LoadInitialMultiStartObjValues()
        {
            // if never created, let's create it now
            if (multiStartObjValueList == null)
                multiStartObjValueList = new ArrayList();
            else
                multiStartObjValueList.Clear();     // or if reusing it, clear it out;
            
            // get the values from the NLP service and load them into array list.
            double[] objValuesArray = new double[System.Math.Abs(pGPoolAlgControl.MultiStartMaxLocalSave)];
            nlpSolverService.GetMultiStartObjValues(objValuesArray);
            // The array length is the absolute value of MultiStartMaxLocalSave, so -10 and 10 both
            // give 10 slots. A slot holding -1.0e35 ends the list, and the values after it are
            // ignored.
            foreach (double d in objValuesArray)
            {
                // value not set marks end of list
                if (d == -1.0e35)
                    break;
                multiStartObjValueList.Add(d);
            }
        }

        /// <summary>
        /// Step forward progress value for multi-start points
        /// </summary>
        public void StepMSPointProgress()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            StepProgressBar1();
        }

        /// <summary>
        /// Define limit for multi-start points progress supervisor
        /// </summary>
        /// <param name="maxval">the number of points</param>
        public void SetMaxMSPointProgress(int maxval)
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetMaxProgressBar1(maxval);
        }

        /// <summary>
        /// Step forward the progress supervisor based on NLP done from set of points
        /// </summary>
        public void StepMSNLPProgress()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            StepProgressBar2();
        }

        /// <summary>
        /// Assign limit for multi-start progress supervisor based on number of local NLP optimizations
        /// that have to take place.
        /// </summary>
        /// <param name="maxval"></param>
        public void SetMaxMSNLPProgress(int maxval)
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetMaxProgressBar2(maxval);
        }

        /// <summary>
        /// Set progress supervisor for point evaluations complete
        /// </summary>
        public void SetMSPointProgessComplete()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetProgressBar1Complete();
        }

        /// <summary>
        /// Set progress supervisor for NLP solutions complete
        /// </summary>
        public void SetMSNLPProgressComplete()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetProgressBar2Complete();
        }

        /// <summary>
        /// Reset progress supervisor for mult-start point evaluations
        /// </summary>
        public void ResetMSPointProgress()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetLabel1(PimsGOManagedLibrary.Strings.PointEvaluate);
            SetProgressBar1Value(0);
        }

        /// <summary>
        /// Reset progress supervisor for multi-start NLP solver run count
        /// </summary>
        public void ResetMSNLPProgress()
        {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            SetLabel2(PimsGOManagedLibrary.Strings.NLPSolutions);
            SetProgressBar2Value(0);
        }
        #endregion
        private int[] fullIntOptArray;
        private int[] fullIntDefltArray;
        private double[] fullDblOptArray;
        private double[] fullDblDefltArray;
        
        /// <summary>
        /// Assemble the internal option arrays required to interface from .NET stuff.
        /// </summary>
        private void AssembleInternalOptionsArrays() {
            int intlOptionsCount, doubleOptionsCount;
            intlOptionsCount = GPoolGenerationControl.IntOptArrayLength +
                               GPoolAlgorithmControl.IntOptArrayLength +
                               GPoolAlgBoundUpdControl.IntOptArrayLength;
            doubleOptionsCount = GPoolGenerationControl.DbleOptArrayLength +
                                 GPoolAlgorithmControl.DbleOptArrayLength +
                                 GPoolAlgBoundUpdControl.DbleOptArrayLength;

            fullIntOptArray = new int[intlOptionsCount];
            fullIntDefltArray = new int[intlOptionsCount];
            fullDblOptArray = new double[doubleOptionsCount];
            fullDblDefltArray = new double[doubleOptionsCount];
            
            int iOffset = 0;
            int dOffset = 0;
            
            //
            // Build Options Arrays
            //
            // Problem Generation Options
            //
            // Int options
            //
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_TimingsLevel] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_SummaryLevel] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_TransformOriginal] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformGenLinSubstitutions] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformRBALSubstitutions] = 0;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformNLReplacements] = 0;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformSingletonRowEliminations] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformFixedVariableEliminations] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformRangeRowSplitting] = 0;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformMultiBlTermRowsReduction] = 0;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformTrilinearReductionToBilinear] = 0;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_PerformPinchedQualityBndAnalysis] = 0;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_AllowObjectiveInRLTGen] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_IncludeWVarBounds] = 2;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_RelaxConvexEnvelopeRhs] = 0;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_GenRLTOriginalRows] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_GenRLTCollateralLinear] = 2;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_MultiBilinearTermRowStrategy] = 1;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_MRLTFullQSetMultiply] = 0;
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_RLTFilteredGenLevel] = 0;
            
            // consolidate all controls
            fullIntDefltArray[iOffset + GPoolGenerationControl.IdxI_StopAfterCRBuild] = 0;
            
            //
            // Double options
            //
            fullDblDefltArray[dOffset + GPoolGenerationControl.IdxD_MaximumBoundMagnitude] = 100000.0;
            fullDblDefltArray[dOffset + GPoolGenerationControl.IdxD_InitialNLPObjLowerBound] = -1.0e30;
            fullDblDefltArray[dOffset + GPoolGenerationControl.IdxD_ConvexEnvelopeRHSEpsFactor] = 0.001;
            
            //
            // Algorithm Control Options
            //
            iOffset += GPoolGenerationControl.IntOptArrayLength;
            dOffset += GPoolGenerationControl.DbleOptArrayLength;
            
            //
            // Int options
            //
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_CRMatrixUpdateMode] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_TimingsLevel] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_NumPassBeforeCRObjDeltaCheck] = 5;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_LPAlgorithmBaseCR] = 3;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_LPAlgorithmBoundUpdates] = 3;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_NLPReSolveUpdatePassFrequency] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_ConvexRlxReSolveUpdatePassFrequency] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_LogBoundUpdateMatrixEdits] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_LogRLTDropping] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_PerformInitialNLPSolution] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_SolveMinCaseBaseCR] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_IntegrateNLPSolver] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_UpdateNLPwithValues] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_UpdateNLPwithBounds] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_ReWriteXmpsAtSolution] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_PostCRInactiveRLTAnalysisRepeat] = 20;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_PerformInactiveRLTAnalysisAfterEachBndUpdate] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_RLTviolationTestStrict] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_CEviolationTestStrict] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_CRselectiveCEdeactivation] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_ApplyCRObjUpperBnd] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_CRPartialDeactivationStrategy] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_CRSuccRLTReDeactivationStrategy] = 0;
            
            // multistart controls
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartStrategy] = 2;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStart1stNLPLimit] = 20;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartNon1stNLPLimit] = 20;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartMaxLocalSave] = 10;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartRandSeed] = 123456789;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStarVarToRandomize] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartPointDistFunc] = 0;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartK1] = 400;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartK2] = 10;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartMaxTrialPoints] = 1000;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartDistFilter] = 2;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartMeritFilter] = 2;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartBasinOverlap] = 1;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartCompareAlg] = 2;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartMaxSolverNoImprove] = 20;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartWaitCycle] = 20;
            fullIntDefltArray[iOffset + GPoolAlgorithmControl.IdxI_MultiStartMaxSolverTime] = 1000;
            
            //
            // Double options
            //
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_InitialNLPObjBound] = -1.0e30;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_NLPResolveTolerance] = 1.0;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_MultiPassStopTolerance] = 0.0001;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_RelativeDeltaCRObjValTol] = 0.05;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_LPBoundViolationTol] = 0.001;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_LPBoundUpdateObjRelaxFactor] = 0.0;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_OptimalityGapStopTolerance] = 1.0;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_RelativeDeltaSuccCRObjValTol] = 0.1;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_DefaultCRObjUpperBnd] = 1.0e7;
            
            // multistart controls
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_MultiStartDistFactor] = 1.0;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_MultiStartBasinDecrease] = 0.2;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_MultiStartThresholdDecrease] = 0.2;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_MultiStartCompareTol] = 0.001;
            fullDblDefltArray[dOffset + GPoolAlgorithmControl.IdxD_MultiStartMinPlotValue] = -1.0e6;
            //
            // Algorithm Bound Update Algorithm Options
            //
            iOffset += GPoolAlgorithmControl.IntOptArrayLength;
            dOffset += GPoolAlgorithmControl.DbleOptArrayLength;
            
            //
            // Int options
            //
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_NumberBoundUpdatePasses] = 20;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_MaxCandidateVarListSizePct] = 100;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_MaxCandidateVarListSize] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_FilterCriterionPriority] = 3;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_CombineUpdateSelectionCriteria] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_PadActiveSelectionListToMax] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_UpdatePassScreenAll] = 1;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_UpdatePassScreenPURC] = 1;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_UpdatePassScreenSELL] = 1;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_UpdatePassScreenSxxx] = 1;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_UpdatePassScreenWvar] = 1;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_OriginalModeCandidateList] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_DropInactiveNRLT] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_DropInactiveLRLT] = 1;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_PerformDetailedQualityBoundUpdates] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_QualBndIncidFlowsInCandList] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_RLTDroppingCEstrategy] = 1;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_IncludeMRLTVarsAsCandidates] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_RefreshActiveRLTVarCandListEachPass] = 0;
            fullIntDefltArray[iOffset + GPoolAlgBoundUpdControl.IdxI_RefreshActiveRLTConstraintSetBndUpd] = 0;
            
            //
            // Double options
            //
            fullDblDefltArray[dOffset + GPoolAlgBoundUpdControl.IdxD_LargestBndReductionCriterionThreshold] = 0.0;
            fullDblDefltArray[dOffset + GPoolAlgBoundUpdControl.IdxD_ObjContributionCriterionThreshold] = 0.0;
            fullDblDefltArray[dOffset + GPoolAlgBoundUpdControl.IdxD_MinBoundRangeCriterionThreshold] = 0.0;
            fullDblDefltArray[dOffset + GPoolAlgBoundUpdControl.IdxD_BoundGradientCriterionThreshold] = 0.0;
            
            // move default options arrays to start of option arrays
            fullIntDefltArray.CopyTo(fullIntOptArray, 0);
            fullDblDefltArray.CopyTo(fullDblOptArray, 0);
        }
        
        /// <summary>
        /// Return the set of options used by the process - possiblt changed by option selection.
        /// </summary>
        /// <param name="iOptArray"></param>
        /// <param name="dOptArray"></param>
        public void ReturnMainArrays(ref int[] iOptArray, ref double[] dOptArray) {
            GOOptionsForm.OptionClassesToMainArrays(pGPoolGenControl, pGPoolAlgControl, ref iOptArray, ref dOptArray);
        }

        /// <summary>
        /// Set up and construct configuration controls
        /// </summary>
        private void ConfigConstruct() {

            // open trace file;
            logFileStream = new FileStream(xmpsSummFileSpec, FileMode.Create);
            // The FileStream opened on the line above uses FileMode.Create, so an existing listing
            // of the same name is overwritten. The form owns both streams and closes them in
            // DoExit, OnClosing and Dispose, whichever runs first.
            logStream = new StreamWriter(logFileStream);
            
            // This copy happens at construction. A MINOBJ read later by LoadXMPS updates only the
            // generation control, not this algorithm bound.
            pGPoolAlgControl.InitialNLPObjBound = pGPoolGenControl.InitialNLPObjLowerBound;

            pGPoolAlgControl.LPModelFileStem = xmpsFileSpecRoot;
            // parse out the file name
            String workDir = Directory.GetCurrentDirectory();
            String xdirectory = Path.GetDirectoryName(xmpsFileSpec);
            // A bare file name has no directory part, so the process's current directory is used
            // as the working directory.
            if (xdirectory == null || xdirectory == String.Empty)
                xdirectory = workDir;
            String file = Path.GetFileNameWithoutExtension(xmpsFileSpec);
            
            // figure out the working directory
            pGPoolAlgControl.ModelXMPSname = file;
            pGPoolAlgControl.WorkingDir = xdirectory;
            pGPoolAlgControl.SystemDir = systemDir;
            
            WriteGOListingHeader();
        }

        /// <summary>
        /// Write off ctl listing header
        /// </summary>
        private void WriteGOListingHeader() {
            logStream.WriteLine();
            logStream.WriteLine(PimsGOManagedLibrary.Strings.PimsGOTitle);                                    // Title
            logStream.WriteLine("- - - -   - - - - - -   - - - - - - - - - - - -   - - - - - - -");
            logStream.WriteLine();
            logStream.WriteLine(PimsGOManagedLibrary.Strings.ModelName + " = " + pGPoolAlgControl.ModelXMPSname);
            logStream.WriteLine();
        }
        
        /// <summary>
        /// Build the default M003 algorithm for the GO Algorithm
        /// </summary>
        private void DefaultAlgorithmConstruct() {

            // build the nlp solver service
            if (pimsXSLPptr == IntPtr.Zero)
            {
                // as traditional standalone process
                nlpSolverService = new GPoolNLPtoXSLPAdapter(pGPoolAlgControl.SystemDir,
                    pGPoolAlgControl.WorkingDir,
                    null,
                    pGPoolGenControl.SummaryLevel,
                    this);
            }
            else
            {
                // as embedded option
                nlpSolverService = new GOPimsSharedXSLPAdapter(pimsXSLPptr,
                    pGPoolAlgControl.SystemDir,
                    pGPoolAlgControl.WorkingDir,
                    null,
                    pGPoolGenControl.SummaryLevel,
                    this);
            }
            
            // build the algorithm replete with all required accessories
            gpAlgorithm = new GPoolAlgorithm(pGPoolAlgControl,
                pXLPWorkingSourceNLP,
                nlpSolverService,
                pGPoolPreprocessor.ConvexRlxStructures,
                configuredXpressControls,
                logStream);

            // pass the bound update evaluator into the alg menu
            gpAlgorithm.AlgBoundUpdData.QualBoundUpdateEvaluator = pGPoolGenControl.QBndEvaluator;
        }
        
        /// <summary>
        /// Cleanup before exiting program
        /// </summary>
        private void DoExit() {

            // just in case we started the thread
            if(algorithmThread != null)
            {
                // Abort is asynchronous, so this busy-waits until the thread has ended before
                // FinalizeAlgorithm touches the shared algorithm objects.
                algorithmThread.Abort();
                while (algorithmThread.IsAlive)
                {
                    // spin until it dies
                    // this prevent 'I can't evaluate' crashes down below.
                }

                algorithmThread = null;
            }
            
            //
            // it the situation where the algorithm ended when
            // algorithm completion status was not set, and GO Exit status
            // would be set incorrectly.
            if(gpAlgorithm != null)
                gpAlgorithm.FinalizeAlgorithm();

            // close trace file;
            if (logFileStream != null)
            {
                logStream.Close();
                logFileStream.Close();

                logFileStream = null;
                logStream = null;
            }
            
            gpAlgorithm = null;
            defaultXpressWrapper = null;
            configuredXpressControls = null;
            pGPoolPreprocessor = null;
            pGPoolTransformer = null;
            // The solver is released only while its service reports active. A release failure is
            // rethrown, wrapped with a localized message, and the form is then not closed.
            if(nlpSolverService != null && nlpSolverService.ServiceActive())
            {
                try
                {
                    nlpSolverService.ReleaseSolver();
                }
                catch(Exception e)
                {
                    throw new Exception(PimsGOManagedLibrary.Strings.NLPSolverReleaseFailed, e);
                }
            } // end if(nlpSolverService != null && ...)

            // -1 means the run never reached its end, and it overrides any status set earlier.
            if (!goAlgRunCompleted)
                goExitStatus = -1;
            
            // terminate forms
            Close();
        }
        
        /// <summary>
        /// Exit button pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitButton_Click(object sender, EventArgs e) {

            DoExit();
        }
        
        /// <summary>
        /// Build the problem
        /// </summary>
        private void BuildProblem()
        {
            // The model is reloaded from file unless this is the initial-confidence run and the
            // last LP status is 2. In that retry case the already loaded original problem is
            // reused and only the relaxation is rebuilt. Passing the existing pXLPOrigNLP reads
            // into the same manager, while a null argument would create a new one.
            problemLoaded = false;
            showXnlpSummaryForms = false;
            // lpLastStatus is not reset by FinalizeAlgorithm() but
            // if this branch is taken FinalizeAlgorithm() has been run.
            // in such a case the lpLastStatus takes precedence
            // ((if(pXLPOrigNLP == null) etc. will always be true
            // so it is redundant.

            // status 2: last LP solved
            if (!bInitialCR || GetLastLPStatus() != 2)
            {
                // LoadXMPS(null) will create new XLP mgr
                LoadXMPS(pXLPOrigNLP); 
                if (errorstate != 0)
                {
                    return;
                }
            }
            // The relaxation is always rebuilt here, after the load and only if the load left
            // errorstate at zero. problemLoaded becomes true only when both steps succeed.
            BuildConvexRelaxation();
            if (errorstate != 0)
            {
                return;
            }
            problemLoaded = true;
        }
        
        /// <summary>
        /// Impose better defaults that can be set by user
        /// </summary>
        private void SetMultiStartOptions()
        {
            // Options are passed as strings from ToString, so double values follow the current
            // culture's number format.
            nlpSolverService.SetSolverOption("MS_MAXSOLVE", pGPoolAlgControl.MultiStart1stNLPLimit.ToString());
            nlpSolverService.SetSolverOption("MS_RANDOMSEED", pGPoolAlgControl.MultiStartRandSeed.ToString());
            nlpSolverService.SetSolverOption("MS_MAXLOCAL", pGPoolAlgControl.MultiStartMaxLocalSave.ToString());
            nlpSolverService.SetSolverOption("MS_RANDOMVAR", pGPoolAlgControl.MultiStarVarToRandomize.ToString());
            nlpSolverService.SetSolverOption("MS_MAXTRIAL", pGPoolAlgControl.MultiStartMaxTrialPoints.ToString());
            nlpSolverService.SetSolverOption("MS_DISTFILTER", pGPoolAlgControl.MultiStartDistFilter.ToString());
            nlpSolverService.SetSolverOption("MS_MERITFILTER", pGPoolAlgControl.MultiStartMeritFilter.ToString());
            nlpSolverService.SetSolverOption("MS_BASINOVERLAP", pGPoolAlgControl.MultiStartBasinOverlap.ToString());
            nlpSolverService.SetSolverOption("MS_BASINDECREASE", pGPoolAlgControl.MultiStartBasinDecrease.ToString());
            nlpSolverService.SetSolverOption("MS_DISTFACTOR", pGPoolAlgControl.MultiStartDistFactor.ToString());
            nlpSolverService.SetSolverOption("MS_THRESHOLDDECR", pGPoolAlgControl.MultiStartThresholdDecrease.ToString());
            nlpSolverService.SetSolverOption("MS_POINTGEN", pGPoolAlgControl.MultiStartPointDistFunc.ToString());
            nlpSolverService.SetSolverOption("MS_K1", pGPoolAlgControl.MultiStartK1.ToString());
            nlpSolverService.SetSolverOption("MS_K2", pGPoolAlgControl.MultiStartK2.ToString());
            nlpSolverService.SetSolverOption("MS_LINEARMERIT", pGPoolAlgControl.MultiStartLinearMerit.ToString());
            nlpSolverService.SetSolverOption("MS_SHOWPLOT", pGPoolAlgControl.MultiStartShowPlot.ToString());
            nlpSolverService.SetSolverOption("MS_MAXSOLVENOIMP", pGPoolAlgControl.MultiStartMaxSolverNoImprove.ToString());
            nlpSolverService.SetSolverOption("MS_COMPAREALG", pGPoolAlgControl.MultiStartCompareAlg.ToString());
            nlpSolverService.SetSolverOption("MS_COMPARETOL", pGPoolAlgControl.MultiStartCompareTol.ToString());
            
            // Bar 1 counts trial points and bar 2 counts local NLP solves, matching the
            // MS_MAXTRIAL and MS_MAXSOLVE limits set above.
            SetMaxMSPointProgress(pGPoolAlgControl.MultiStartMaxTrialPoints);     // set the progress bar limit
            SetMaxMSNLPProgress(pGPoolAlgControl.MultiStart1stNLPLimit);
        }
        
        /// <summary>
        /// Run the multi-start capability only as standalone solver
        /// </summary>
        private void StandaloneMultiStartRun() {
            // build the nlp solver service
            nlpSolverService = new GPoolNLPtoXSLPAdapter(pGPoolAlgControl.SystemDir,
                pGPoolAlgControl.WorkingDir,
                null,
                pGPoolGenControl.SummaryLevel,
                this);
            
            //
            // Activate Solver
            //
            try
            {   
                logStream.WriteLine();
                logStream.WriteLine(PimsGOManagedLibrary.Strings.NLPSolverActivating);
                nlpSolverService.ActivateSolver();
                
                // The standalone solver reads the model by its bare name plus ".mps", which is
                // resolved against the working directory given to the adapter.
                String nlpMPSFileName = pGPoolAlgControl.ModelXMPSname + ".mps";
                logStream.WriteLine(PimsGOManagedLibrary.Strings.LoadNLPProb + ": " + nlpMPSFileName);
                nlpSolverService.LoadBaseNLP(
                    pXLPWorkingSourceNLP, nlpMPSFileName);
                nlpSolverService.LogNLPServiceSummary(logStream);
                
            } // end try
            catch(Exception e)
            {
                // Activation and load failures are rethrown wrapped, and the error escapes the
                // worker thread.
                throw new Exception(PimsGOManagedLibrary.Strings.NLPLoadFailed, e);
            } // end catch
            
            // run the local NLP optimization
            SetText(PimsGOManagedLibrary.Strings.RunningNLP);
            SetMultiStartOptions();
            nlpSolverService.MultiStartSolveNLP();
            
            // retrieve the solution information
            eNLPSolverSolutionStatus nlpStatus = nlpSolverService.GetSolutionStatus();
            String completionStatus = PimsGOManagedLibrary.Strings.Unknown;
            switch(nlpStatus)
            {
                case eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Optimal:
                    double optimal = nlpSolverService.GetNLPObjectiveValue();
                    completionStatus = PimsGOManagedLibrary.Strings.OptimalObj + " = " + optimal.ToString();
                    SetNLPObjValText(optimal.ToString());
                    double[] objValuesArray = new double[System.Math.Abs(pGPoolAlgControl.MultiStartMaxLocalSave)];
                    nlpSolverService.GetMultiStartObjValues(objValuesArray);
                    logStream.WriteLine(PimsGOManagedLibrary.Strings.MultiStartSolutions);
                    // Every slot is written, including any end-of-list -1.0e35 entries.
                    foreach (double d in objValuesArray)
                        logStream.WriteLine(d);
                    break;
                case eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Normal:
                case eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Infeasible:
                case eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Unbounded:
                case eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Errors:
                case eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Overflow:
                case eNLPSolverSolutionStatus.NLPSolverSolutionStatus_Unfinished:
                    completionStatus = nlpStatus.ToString();
                    break;
                default:
                    // Unknown condition - status remains "Unknown"
                    break;
            }
            
            SetCRObjValueText("N/A");
            // Update the GUI and show the solution status
            SetText(PimsGOManagedLibrary.Strings.MultiStartStatus + ": " + completionStatus);
            
            SetProgressBar1Complete();
            SetProgressBar2Complete();
            
            MessageBox.Show(textBox1.Text);
        }
        
        /// <summary>
        /// Perform initialization and algorithm execution.
        /// </summary>
        private void InitializeAndExecuteAlgorithm()
        {
            // -1 marks that no LP result exists yet. The retry loop at the end tests this value
            // against 2.
            lpLastStatus = -1;          // indicate no solve results present
            goAlgRunCompleted = false;
            DateTime runStart = DateTime.Now;
            TimeSpan runStartCpu = Process.GetCurrentProcess().TotalProcessorTime;
            if (pGPoolAlgControl.MultiStartStrategy ==
                GPoolAlgorithmControl.eMultiStartStrategy.GPoolMultiStartStandaloneOnly)
            {
                // The standalone multi-start mode skips the relaxation and the algorithm entirely
                // and returns straight after.
                StandaloneMultiStartRun();
                return;
            }
            
            if(!problemLoaded)
            {
                BuildProblem();
                if(errorstate != 0)
                {
                    return;
                }
                
                // The flag is cleared here, so the next Execute press, with problemLoaded now
                // true, goes straight to the algorithm.
                if(pGPoolGenControl.StopAfterCRBuild)
                {
                    pGPoolGenControl.StopAfterCRBuild = false;
                    return;
                }
            } // end (!problemLoaded)
            
            // The algorithm is built once and reused by later Execute presses. Initialization
            // below is repeated only while the state says it is not initialized.
            if(gpAlgorithm == null)
                DefaultAlgorithmConstruct();
            
            // only reinitialize if algorithm state initialized flag false.
            if (!gpAlgorithm.AlgorithmState.AlgorithmInitialized)
            {
                // initialize and execute the algorithm
                gpAlgorithm.AlgorithmProgressMonitor = this;
                // The algorithm receives the initial-confidence flag before initialization so it
                // can treat that run differently.
                gpAlgorithm.InitialCR = bInitialCR;
                gpAlgorithm.InitializeGPoolAlgorithm();
                // The initial LP status is recorded so that GetLastLPStatus reflects it even when
                // the algorithm stops right after initialization.
                lpLastStatus = gpAlgorithm.AlgorithmState.LastLPSolutionStatus;
                
                if(gpAlgorithm.AlgorithmState.AlgorithmHalt !=
                   (int) GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltNo)
                {
                    SetText(PimsGOManagedLibrary.Strings.AlgInitFailure);
                    ShowMessageBox(PimsGOManagedLibrary.Strings.AlgInitFailure);
                    // Exit statuses are 99 for a halt, 98 for an LP solver failure, 2 for maximum
                    // passes, 1 for bounds within tolerance, 0 for a small gap, 10 for an unknown
                    // completion, and -1 when the run did not finish.
                    goExitStatus = 99;
                    return;
                }
                
                UpdateStatusFields();
                SetText(PimsGOManagedLibrary.Strings.GPoolAlgInit);
            } // end if !gpAlgorithm.AlgorithmState.AlgorithmsInitialized

            // The starting pass is remembered so a resumed run continues from the pass already
            // reached.
            nPassStart = gpAlgorithm.AlgorithmState.CurrentBoundMinMaxPass;
            gpAlgorithm.MultiPassAlgorithm();

            //
            // Execute algorithm
            if (gpAlgorithm.AlgorithmState.AlgorithmHalt !=
                (int) GPoolAlgorithmState.eGPoolAlgorithmHalt.GPoolAlgHaltNo)
            {
                SetText(PimsGOManagedLibrary.Strings.AlgHalted);
                ShowMessageBox(PimsGOManagedLibrary.Strings.AlgHalted);
                goExitStatus = 99;
            }
            else if (gpAlgorithm.AlgorithmState.LastLPSolverStatus != 0)
            {
                SetText(PimsGOManagedLibrary.Strings.AbnormalLPSolverFailure); 
                ShowMessageBox(PimsGOManagedLibrary.Strings.AbnormalLPSolverFailure);
                goExitStatus = 98;
            }
            else
            {
                // A completion status that matches none of the three cases leaves goExitStatus
                // unchanged.
                if(gpAlgorithm.AlgorithmState.AlgCompletionStatus !=
                   GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedNotApplicable)
                {
                    int nPass = gpAlgorithm.AlgorithmState.BoundMinMaxPassesCompleted;
                    switch (gpAlgorithm.AlgorithmState.AlgCompletionStatus)
                    {
                        case GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedMaximumPasses:
                            ShowMessageBox(String.Format(PimsGOManagedLibrary.Strings.SpecifiedNumPassesComplete,
                                DateTime.Now - runStart, (Process.GetCurrentProcess().TotalProcessorTime - runStartCpu).TotalSeconds));
                            goExitStatus = 2;
                            break;

                        case GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedBndsWithinTolerance:
                            ShowMessageBox(String.Format(PimsGOManagedLibrary.Strings.BoundReductWithinTol, nPass.ToString()));
                            goExitStatus = 1;
                            break;

                        case GPoolAlgorithmState.eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedCROptimalityGapSmall:
                            ShowMessageBox(String.Format(PimsGOManagedLibrary.Strings.OptimalityGapWithinTol,
                                                         nPass.ToString()));
                            goExitStatus = 0;
                            // Only the small-gap outcome sets closeForm.
                            closeForm = true;
                            break;
                    } // end switch
                }
                else
                {
                    ShowMessageBox(PimsGOManagedLibrary.Strings.UnknownGOStatus);
                    goExitStatus = 10;
                }
            } // end else
            
            // put solution into NLP binding
            gpAlgorithm.UpdateNLPWithBestStartingPointAndBounds();
            
            // for our current CR initialization algorithm, if the LP algorithm fails with
            // the initial confidence setting, we loosen on it until it quits loosening 5 times.
            for(int cnt = 0; bInitialCR && GetLastLPStatus() == 2 && cnt < 5; cnt++)
            {
                // code adapted from above LoadXmps and BuildProblem
                gpAlgorithm.FinalizeAlgorithm();
                
                // Each retry squares the confidence, so a start of 0.2 gives 0.04, then 0.0016.
                // The third retry (cnt 3) forces 0.0 and the fifth (cnt 4) forces -0.123. Both of
                // those are at or below zero, so the bound routines return without tightening
                // anything.
                pGPoolGenControl.InitialConfidence = pGPoolGenControl.InitialConfidence * pGPoolGenControl.InitialConfidence;
                if(cnt == 3)
                    pGPoolGenControl.InitialConfidence = 0.0;
                if(cnt == 4)
                    pGPoolGenControl.InitialConfidence = -0.123;
                
                // Clearing the preprocessor makes BuildConvexRelaxation construct a new one from
                // the rebuilt problem. The algorithm then takes its new ConvexRlxStructures on the
                // next line instead of keeping the stale ones.
                pGPoolPreprocessor = null;
                BuildProblem();
                // set new structures into algorithm
                gpAlgorithm.ConvexRlxStructures = pGPoolPreprocessor.ConvexRlxStructures;
                // reinitialize GP algorithm
                gpAlgorithm.InitializeGPoolAlgorithm();
                // The loop condition reads lpLastStatus through GetLastLPStatus, so this refresh
                // is what decides whether another loosening round runs. At most five rounds run
                // (cnt 0 to 4).
                lpLastStatus = gpAlgorithm.AlgorithmState.LastLPSolutionStatus;
            }

            goAlgRunCompleted = true;
        } // end InitializeAndExecuteAlgorithm()
        
        
        /// <summary>
        /// Run the algorithm under the initial confidence setting and write
        /// the convex relaxation solution file.
        /// </summary>
        /// <param name="dInitConfidence">initial confidence to be used</param>
        public void ExecuteInitialization(double dInitConfidence){
            // This must be set before anything else runs, because every UI setter and progress
            // callback checks it and returns early.
            bInitialCR = true;                           //used as check to suppress textbox throw errors    

            //create/rename the solution file
            int pos = xmpsFileSpec.LastIndexOf("\\");
            // If the file name has no three characters there or they do not parse as a number,
            // "000" is used as the scenario suffix. The solution file is written next to the model file.
            String scenFilename;
            try {
                scenFilename = xmpsFileSpec.Substring(pos + 10, 3);
                System.Convert.ToDouble(scenFilename);
            } catch {
                scenFilename = "000";
            }

            pGPoolGenControl.InitialConfidence = dInitConfidence;
            InitializeAndExecuteAlgorithm();

            if(pGPoolPreprocessor != null)
            {
                IXLPMgr xmgr = pGPoolPreprocessor.ConvexRlxStructures.ConvexRelaxationXNLP;
                String convexSoln = "GOCR_Solution." + scenFilename;
                // The file name is the model's directory up to the last backslash plus
                // "GOCR_Solution." and the scenario suffix.
                xmgr.WriteSolutionToFile(xmpsFileSpec.Substring(0, pos + 1) + convexSoln);
            }
            
            // DoExit runs on the calling thread after the algorithm has run synchronously, so no
            // worker thread is involved here.
            DoExit();
        }

        #region UI_Controls
        /// <summary>
        /// Execute GO Algorithm button pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExecuteAlgorithmButton_Click(object sender, System.EventArgs e) {
            // A run still going on keeps its thread; Pause ends it after the current pass.
            if (algorithmThread != null && algorithmThread.IsAlive)
                return;
            
            // activate/initialize the progress bars
            progressBar1.Visible = true;
            progressBar1.Minimum = 0;
            progressBar1.Step = 1;
            progressBar2.Visible = true;
            progressBar2.Minimum = 0;
            progressBar2.Step = 1;
            
            // The algorithm runs on its own thread. Every UI update from it goes through the
            // Invoke-based setters, which block that thread until the UI thread has applied the
            // change.
            ThreadStart ts = new ThreadStart(InitializeAndExecuteAlgorithm);
            algorithmThread = new Thread(ts);
            algorithmThread.Start();
        }

        /// <summary>
        /// Configure options button pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GOConfigure_button_Click(object sender, System.EventArgs e) {
            SetText(PimsGOManagedLibrary.Strings.setAlgParameters);
            // The dialog edits the shared control objects directly, so changes apply to the next
            // build or run.
            GOOptionsForm opts = new GOOptionsForm(pGPoolGenControl, pGPoolAlgControl);
            opts.ShowDialog();
        }
        
        /// <summary>
        /// Stop Algorithm Button Pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopAlg_button_Click(object sender, System.EventArgs e) {
            algStopper = true;

            if(algorithmThread != null)
            {
                // Abort raises ThreadAbortException in the worker at an arbitrary point, so the
                // algorithm state may be left partway through a pass.
                algorithmThread.Abort();
                algorithmThread = null;
            }
        }
        #endregion
        #region Chart Methods

        // initialize the GO Chart Display
        private void CreateInitialChart() {
            // suppress UI access when running under initial confidence setting.
            if(bInitialCR) return;

            // The chart background follows the form so it blends in. This runs after
            // InitializeComponent has set it to white.
            this.sChartDisplay.BackColor = this.BackColor;
            
            // create coordinate system
            sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
            Axis xAxis;
            Axis yAxis;
            
            // set graph y axis start and end
            yAxis = sChartDisplay.GetAxis(1, false);
            yAxis.Title = PimsGOManagedLibrary.Strings.Value;
            yAxis.LabelTextFormat = "#.000";
            yAxis.LabelNumber = 5;
            yAxis.MarkNumber = 10;
            
            // set graph X axis start and end
            xAxis = sChartDisplay.GetAxis(0, false);
            xAxis.Title = PimsGOManagedLibrary.Strings.Pass;
            xAxis.LabelTextFormat = "00";
            xAxis.LabelNumber = 20;
            xAxis.MarkNumber = 20;
            xAxis.StartValue = 1;
            xAxis.EndValue = 20;
            
            sChartDisplay.AutoSetup();
        }

        /// <summary>
        /// Update the progress chart and display it
        /// </summary>
        private void UpdateChart() {
            // suppress UI access when running ufnder initial confidence setting.
            if(bInitialCR) return;

            int cntMultiStart = 0;
            if(multiStartObjValueList != null)
                cntMultiStart = multiStartObjValueList.Count;
            
            // remember best point for special display.
            int bestPos = 0;
            
            // get set of solutions we are going to chart
            double bestValue;
            // objValuesArraySize only sizes the array. cntMultiStart remains the real count of values
            // copied.
            int objValuesArraySize = cntMultiStart;
            if (objValuesArraySize < 1) objValuesArraySize = 1;
            // The array holds at least one slot even with no multi-start values. Later reads of
            // objValuesArray[0] are only made when cntMultiStart is above zero.
            double[] objValuesArray = new double[objValuesArraySize];
            if(cntMultiStart > 0)
            {
                for (int i = 0; i < cntMultiStart; i++)
                    objValuesArray[i] = (double)multiStartObjValueList[i];
                // The first unsorted entry is taken as the best solution. After the ascending
                // sort, the loop below finds where that value landed. With duplicates, the first
                // matching position wins; for example, the values 5, 3, 5 sort to 3, 5, 5 and the
                // best position is 1.
                bestValue = objValuesArray[0];                  // assume first index is best
                bestPos = 0;                                    // start at zero
                Array.Sort(objValuesArray);
                for(int i = 0; i < cntMultiStart; i++)
                    if(objValuesArray[i] == bestValue)
                    {
                        bestPos = i;                            // record position
                        break;
                    }
            }
            
            // add new values to history vector
            crObjValHistoryList.Add(gpAlgorithm.AlgorithmState.ConvexRlxObjectiveValue);
            double dMostRecentNlpObjVal = gpAlgorithm.AlgorithmState.NLPObjectiveValue;
            // A value at or below -1.0e20 means no NLP objective has been found yet. The same
            // magnitude is the default for MINOBJ when it cannot be parsed. In that case the
            // smallest sorted multi-start value is charted for this pass instead.
            if(dMostRecentNlpObjVal <= -1.0e20
               && cntMultiStart > 0)
            {
                // does not take into account direction of objective.
                // assume it is min, and so place best in that prime location.
                dMostRecentNlpObjVal = objValuesArray[0];
            }
            // After this add, cntMultiStart is reduced by one. Only the first count-minus-one
            // sorted values, which are the smallest, are drawn as multi-start points, so the
            // largest value is left off the chart. All later uses of cntMultiStart in this method
            // see the reduced count.
            nlpObjValHistoryList.Add(dMostRecentNlpObjVal);

            // all multistarts could not be better than main algorithm solution
            if(cntMultiStart > 0)
                cntMultiStart--;
            
            // clean up the display
            sChartDisplay.Clear();
            this.sChartDisplay.BackColor = this.BackColor;
            
            // create coordinate system
            sChartDisplay.CreateCoordinateSystem(CoordinateSystemType.Cartesian, 2);
            sChartDisplay.Title = PimsGOManagedLibrary.Strings.GlobalOptimizationConvergence;
            if(strModelName != null)
                sChartDisplay.SubTitle = PimsGOManagedLibrary.Strings.Model + ": " + strModelName + "; ";
            if(strCaseName != null)
                sChartDisplay.SubTitle += strCaseName + "; ";
            sChartDisplay.SubTitle += strStartTime;
            
            Axis yAxis;
            Axis xAxis;
            
            // set graph y axis start and end
            yAxis = sChartDisplay.GetAxis(1, false);
            yAxis.Title = PimsGOManagedLibrary.Strings.Value;
            yAxis.LabelTextFormat = "#.000";
            yAxis.LabelNumber = 5;
            yAxis.MarkNumber = 10;
            
            // The y range runs from the first NLP value, or the smallest multi-start value, to the
            // first convex relaxation value. ScaleUtility may widen minV and maxV from these
            // starting points.
            double firstValue = (double)nlpObjValHistoryList[0];
            if(cntMultiStart > 0)
                firstValue = objValuesArray[0];
            double lastValue = (double)crObjValHistoryList[0];
            double minV = firstValue;
            double maxV = lastValue;

            // set the scale so it is readable with 3 digit spacing
            ScaleUtility.SetAxisRange(firstValue, lastValue, ref minV, ref maxV);
            yAxis.StartValue = minV;
            yAxis.EndValue = maxV;
            
            // set graph X axis start and end
            xAxis = sChartDisplay.GetAxis(0, false);
            xAxis.Title = PimsGOManagedLibrary.Strings.Pass;
            xAxis.LabelTextFormat = "00";
            xAxis.StartValue = 0;
            if(cntMultiStart > 0)
                xAxis.StartValue = -1;
            // The x axis grows by at most 5 per refresh. Once 6 passes are completed, the end
            // moves from 5 to 10.
            if(gpAlgorithm.AlgorithmState.BoundMinMaxPassesCompleted > nXAxisNext5)
                nXAxisNext5 += 5;
            xAxis.EndValue = nXAxisNext5;
            // Up to an end of 20, every pass gets its own label and mark. Beyond that, only 5
            // labels and marks are shown. One extra of each is added for the multi-start region.
            if(nXAxisNext5 <= 20)
            {
                xAxis.LabelNumber = (int) xAxis.EndValue;
                xAxis.MarkNumber = (int) xAxis.EndValue;
            }
            else
            {
                xAxis.LabelNumber = 5;
                xAxis.MarkNumber = 5;
            }
            if(cntMultiStart > 0)
            {
                xAxis.LabelNumber++;
                xAxis.MarkNumber++;
            }
            
            // add charts to the coordinate system
            LineChart crLineChart = (LineChart) sChartDisplay.CreateChart(ChartType.Line, crObjValHistoryList.Count);
            crLineChart.DataMarkerSize = 2;
            crLineChart.LinePen = new Pen(Color.DarkBlue, 1);
            LineChart nlpLineChart = (LineChart) sChartDisplay.CreateChart(ChartType.Line, (nlpObjValHistoryList.Count + cntMultiStart));
            nlpLineChart.DataMarkerSize = 2;
            nlpLineChart.LinePen = new Pen(Color.Magenta, 1);
            LineChart bestChart = (LineChart) sChartDisplay.CreateChart(ChartType.Line, 1);
            bestChart.DataMarkerSize = 4;
            bestChart.DataMarkerStyle = MarkerStyleType.Triangular;          // really an upside down triangle
            bestChart.LinePen = new Pen(Color.Red, 1);
            
            // add in manually the multi-start values
            if(cntMultiStart > 0)
            {
                double skipFor = 0.0;
                // from left to right margin.
                if(cntMultiStart > 0)
                    skipFor = 1.0;
                
                for(int i = 0; i < cntMultiStart; i++)
                {
                    // Multi-start points are spread evenly across x from -1 up to just below 0,
                    // ahead of pass 0. With 4 points the x values are -1, -0.75, -0.5 and -0.25.
                    // That is why StartValue becomes -1 whenever multi-start data exist.
                    double xv = -skipFor + (i * skipFor / cntMultiStart);
                    nlpLineChart.SetData(0, i, xv);
                    nlpLineChart.SetData(1, i, objValuesArray[i]);
                } // end for(i..

                if(bestPos > -1)
                {
                    // The best point uses the same x formula, so its marker sits on its
                    // multi-start point. bestPos may index the value left out by the decrement
                    // above, in which case the marker has no matching line point.
                    double xbv = -skipFor + (bestPos * skipFor / cntMultiStart);
                    bestChart.SetData(1, 0, objValuesArray[bestPos]);
                    bestChart.SetData(0, 0, xbv);
                }
            } // end if(cntMultiStart > 0)
            
            // add data to the dual charts
            for (int iCRdata = 0; iCRdata < crObjValHistoryList.Count; iCRdata++)
            {
                crLineChart.SetData(0, iCRdata, iCRdata);      // x value
                crLineChart.SetData(1, iCRdata, (double)crObjValHistoryList[iCRdata]);    // y value
            }
            for (int iNLPdata = 0; iNLPdata < nlpObjValHistoryList.Count; iNLPdata++)
            {
                // NLP history points are stored after the multi-start points in the same series,
                // so their indexes are offset by cntMultiStart. Their x values are still the pass
                // numbers 0, 1, 2 and so on.
                nlpLineChart.SetData(0, iNLPdata + cntMultiStart, iNLPdata);    // x value - put in sequence
                nlpLineChart.SetData(1, iNLPdata + cntMultiStart, (double)nlpObjValHistoryList[iNLPdata]);    
            }

            sChartDisplay.AutoSetup();
            
            sChartDisplay.ShowDataLabel = true;
            crLineChart.DataLabelShowX = false;
            nlpLineChart.DataLabelShowX = false;
            crLineChart.ReadyToPaint = true;
            nlpLineChart.ReadyToPaint = true;
            if(cntMultiStart > 0)
                bestChart.ReadyToPaint = true;
            sChartDisplay.Repaint();
        }

        /// <summary>
        /// Set the name of the model that is being addressed.  Caller can use MessageBox or other to get this from
        /// GAMSMaster facility.
        /// </summary>
        public void SetModelName(String strModelName)
        {
            this.strModelName = strModelName;
        }

        /// <summary>
        /// Set the name of the case that is being addressed.  Caller can use MessageBox or other to get this from
        /// GAMSMaster facility.
        /// </summary>
        public void SetCaseName(String strCaseName)
        {
            this.strCaseName = strCaseName;
        }

        #endregion
        
        #region vars used by the Chart methods

        /// <summary>
        /// string to hold model name;
        /// </summary>
        string strModelName = null;
        
        /// <summary>
        /// string to hold case name;
        /// </summary>
        string strCaseName = null;
        string strStartTime = null;

        private bool bInitialCR = false;
        #endregion

        private void PauseAlgbutton_Click(object sender, System.EventArgs e) {
            interruptAtEndOfPass = true;
            return;
        }

        private bool interruptAtEndOfPass = false;
        private void GOMainBetaForm_SizeChanged(object sender, System.EventArgs e) {
            // The chart fills the width less 20 pixels and the height less 200, which leaves room
            // for the status controls.
            sChartDisplay.Width = this.Width - 20;
            sChartDisplay.Height = this.Height - 200;
        }

        private void PrintButton_Click(object sender, EventArgs e) {
            sChartDisplay.Print();
        }

        /// <summary>
        /// return the LP last status possibly reset after
        /// evaluating QBound solutions under InitialCR conditions.
        /// </summary>
        /// <returns>the LP last status</returns>
        public int GetLastLPStatus() {
            return lpLastStatus;
        }

        /// <summary>
        /// Reimpose quality bounds to their 20/80% levels about the average of the
        /// initial solution.
        /// </summary>
        /// <param name="dConfidence">multiplication factor currently .2 used for purchases</param>
        /// <param name="pNlp">NLP container</param>
        private void QualityConfidenceBounds(double dConfidence, IXLPMgr pNlp) {
           
            // short circuit
            if(dConfidence <= 0)
                return;
            
            // to trap accidental assignment of .80 when should be .20
            if(dConfidence > 1.0)
                dConfidence = 1.0 / dConfidence;
            
            // calculate reciprocal so algorithm remains value independent.
            double dConfidenceRecipro = 1.0 / dConfidence;
            
            // initialize vars
            IXLPMgr xlpMgr = pNlp;
            // Only variables whose names start with "Q" are changed, and the QVBL and QWBL
            // families are excluded.
            foreach(IXLPVariable xlpVar in xlpMgr.IVariableCollection) {
                // weed out non-quality variables
                if(xlpVar.Name.StartsWith("Q") && !xlpVar.Name.StartsWith("QVBL")
                   && !xlpVar.Name.StartsWith("QWBL")) {
                    
                    // adjustment of existing bounds so that if the bounds are wider, we spread them
                    // just like the following section deals with zero or too small a bound.
                    if(xlpVar.Value > xlpVar.BoundUpper)
                        xlpVar.Value = xlpVar.BoundUpper;
                    if(xlpVar.Value < xlpVar.BoundLower)
                        xlpVar.Value = xlpVar.BoundLower;
                        
                    // we use different strategies for qbounds > 0 than for qbounds < 0;
                    // we use value to determine which strategy to use.
                    double newLower, newUpper;
                    // For a value of 50 and a confidence of 0.2, the candidate bounds are 10 and
                    // 250. For -50 they are -250 and -10. A zero value instead scales the existing
                    // bounds by the confidence. A candidate only replaces a bound when it is
                    // stricter.
                    if (xlpVar.Value == 0.0) {
                        // the discriminator using value alone does not work for zero
                        // we change strategy
                        newUpper = xlpVar.BoundUpper * dConfidence;
                        newLower = xlpVar.BoundLower * dConfidence;
                    } else if (xlpVar.Value > 0.0) {
                        newLower = xlpVar.Value * dConfidence;
                        newUpper = xlpVar.Value * dConfidenceRecipro;
                    } else {
                        newLower = xlpVar.Value * dConfidenceRecipro;
                        newUpper = xlpVar.Value * dConfidence;
                    }
                        
                    // reset the strictest of the two bounds.
                    if(xlpVar.BoundLower < newLower)
                        xlpVar.BoundLower = newLower;
                    if(xlpVar.BoundUpper > newUpper)
                        xlpVar.BoundUpper = newUpper;
                }
            }
        }
        
        private void QualityRangeBounds(double dConfidence, IXLPMgr pNlp) {
            if(dConfidence <= 0.0)  
                return;

            if(dConfidence > 1.0) 
                dConfidence = 1.0 / dConfidence;

            double dConfidence2 = 1.0 - dConfidence; // if initial confidence is 20%, then dConfidence2 is 80%

            // initialize vrs
            IXLPMgr xlpMgr = pNlp;
            foreach(IXLPVariable xlpVar in xlpMgr.IVariableCollection) {
                // weed out non-quality variables
                if(xlpVar.Name.StartsWith("Q") && !xlpVar.Name.StartsWith("QVBL")
                    && !xlpVar.Name.StartsWith("QWBL")) {

                        double range;
                        double newLower, newUpper, midValue;

                        midValue = (xlpVar.BoundUpper + xlpVar.BoundLower)/2;

                        range = xlpVar.BoundUpper - xlpVar.BoundLower;

                        // Fixed variables, with zero range, are left untouched, including their
                        // values.
                        if (range != 0.0) {   // if range is zero, then skip to the next variable

                            // adjustment of existing bounds so that if the bounds are wider, we shrink them.
                            if(xlpVar.Value > xlpVar.BoundUpper)
                                xlpVar.Value = xlpVar.BoundUpper;

                            if(xlpVar.Value < xlpVar.BoundLower)
                                xlpVar.Value = xlpVar.BoundLower;

                            // With a confidence of 0.2 the window is 80% of the range on each side
                            // of the value. For bounds 0..100 and a value of 90 the candidates are
                            // 10..170, so only the lower bound tightens, to 10. Because the window
                            // totals 160% of the range, at most one side can tighten.
                            range *= dConfidence2;  // 'wiggle' room for the bounds.

                            newLower = xlpVar.Value - range;
                            newUpper = xlpVar.Value + range;

                            // reset the strictest of the two bounds.
                            if(xlpVar.BoundLower < newLower)
                                xlpVar.BoundLower = newLower;

                            if(xlpVar.BoundUpper > newUpper)
                                xlpVar.BoundUpper = newUpper;
                        }              
                } 
            }
        }

        /// <summary>
        /// For the CR initialization we want the purchase variables to be forced away
        /// from zero, so that degenerate solutions are avoided.  Purchase variables with a zero
        /// lower bound get a lower bound of 0.1, or 10% of the upper bound when that is small.
        /// </summary>
        /// <param name="pNlp"></param>
        private void ForcePurchaseAndSales(IXLPMgr pNlp) {
            double dConfidence = 0.1;

            // initialize vars
            IXLPMgr xlpMgr = pNlp;

            foreach (IXLPVariable xlpVar in xlpMgr.IVariableCollection)
            {
                if (xlpVar.Name.StartsWith("PURC") && xlpVar.BoundLower == 0.0)
                {
                    // A zero lower bound on a PURC variable becomes 0.1 when the upper bound
                    // exceeds 0.2. Otherwise it becomes 10% of the upper bound, so an upper bound
                    // of 0.15 gives 0.015.
                    if ((xlpVar.BoundUpper > 2.0 * dConfidence)) // use 20% as a cut-off value
                        xlpVar.BoundLower = dConfidence;
                    else
                        xlpVar.BoundLower = 0.1 * xlpVar.BoundUpper; // if upper bound <.20, then lower bound could be < .02.
                }
            }
        }
    }
}
