/*
 * Implements both progress interfaces in one object, so a single instance can be given to the NLP
 * service and to the algorithm. Calls that set maxima, messages, resets or completion do nothing,
 * and only five step or load calls are counted.
 */
using System;
using PimsGOalgorithm;
using PimsGOSolvers;

namespace PimsGOManagedLibrary.Tests
{
    // Counts the progress calls of the algorithm and the NLP service; Interrupt answers CheckPassInterrupt.
    internal class ProgressRecorder : IAlgProgressStatus, INLPProgressStatus
    {
        /// <summary>
        /// Public fields so a test reads them after a run; Plots counts loads of the initial
        /// multistart objective values, not redraws.
        /// </summary>
        public int Points, Solves, Plots, Passes, BoundSteps;
        /// <summary>
        /// The default never asks for an interrupt; a test can assign a function that stops a run
        /// at a chosen pass.
        /// </summary>
        public Func<bool> Interrupt = () => false;
        public void StepPassProgress() { Passes++; }
        public void SetMaxPassProgress(int maxval) { }
        public void SetBndUpdProgressValue(int progval) { }
        public void StepBndUpdProgress() { BoundSteps++; }
        public void SetMaxBndUpdProgress(int maxval) { }
        public void SetPassProgessComplete() { }
        public void SetBndUpdProgressComplete() { }
        public void ResetPassProgress() { }
        public void ResetBndUpdProgress() { }
        public void SetStatusMessage(string msg) { }
        public void UpdateStatusDisplay() { }
        public void RefreshProgressGraph() { }
        public bool CheckPassInterrupt() { return Interrupt(); }
        public void LoadInitialMultiStartObjValues() { Plots++; }
        public void StepMSPointProgress() { Points++; }
        public void SetMaxMSPointProgress(int maxval) { }
        public void StepMSNLPProgress() { Solves++; }
        public void SetMaxMSNLPProgress(int maxval) { }
        public void SetMSPointProgessComplete() { }
        public void SetMSNLPProgressComplete() { }
        public void ResetMSPointProgress() { }
        public void ResetMSNLPProgress() { }
    }
}
