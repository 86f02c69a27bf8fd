using System;
using System.Collections.Generic;

namespace PimsGOalgorithm
{
    /// <summary>Progress of a GO run (lower bound from the NLP, upper bound from the relaxation).</summary>
    public class GPoolAlgorithmState
    {
        public enum eGPoolAlgorithmHalt
        {
            GPoolAlgHaltNo = 0,
            GPoolAlgHaltUserInterrupt = 1,
            GPoolAlgHaltCRInfeasible = 2,
            GPoolAlgHaltCRFailure = 3,
        }

        public enum eGPoolAlgCompletionStatus
        {
            GPoolAlgorithmCompletedNotApplicable,
            GPoolAlgorithmCompletedMaximumPasses,
            GPoolAlgorithmCompletedBndsWithinTolerance,
            GPoolAlgorithmCompletedCROptimalityGapSmall,
        }

        public int AlgorithmHalt;
        public bool AlgorithmInitialized;
        public eGPoolAlgCompletionStatus AlgCompletionStatus;
        public int CurrentBoundMinMaxPass;
        public int BoundMinMaxPassesCompleted;
        public double ConvexRlxObjectiveValue = 1.0e30;
        public double NLPObjectiveValue = -1.0e30;
        public double OptimalityGapRelPct;
        public double LastPassBoundDeltaNorm;
        /// <summary>1 optimal, 2 infeasible, 4 unfinished, 5 unbounded.</summary>
        public int LastLPSolutionStatus;
        /// <summary>0 when the LP solver ran without error.</summary>
        public int LastLPSolverStatus;

        public void Reset()
        {
            AlgorithmHalt = (int)eGPoolAlgorithmHalt.GPoolAlgHaltNo;
            AlgorithmInitialized = false;
            AlgCompletionStatus = eGPoolAlgCompletionStatus.GPoolAlgorithmCompletedNotApplicable;
            CurrentBoundMinMaxPass = BoundMinMaxPassesCompleted = 0;
            ConvexRlxObjectiveValue = 1.0e30;
            NLPObjectiveValue = -1.0e30;
            OptimalityGapRelPct = LastPassBoundDeltaNorm = 0.0;
            LastLPSolutionStatus = LastLPSolverStatus = 0;
        }

        /// <summary>(CR - NLP) / |NLP| * 100 once both bounds exist.</summary>
        public void UpdateGap()
        {
            if (ConvexRlxObjectiveValue == 1.0e30 || NLPObjectiveValue <= -1.0e20)
                OptimalityGapRelPct = 1.0e30;
            else
                OptimalityGapRelPct = (ConvexRlxObjectiveValue - NLPObjectiveValue)
                                      / Math.Max(Math.Abs(NLPObjectiveValue), 1.0e-10) * 100.0;
        }
    }

    /// <summary>What the bound updates keep between passes.</summary>
    public class GPoolAlgBoundUpdData
    {
        public QualityBoundEvaluator QualBoundUpdateEvaluator;
        /// <summary>Bound range reduction of each column in the last pass.</summary>
        public readonly Dictionary<string, double> LastPassReduction = new Dictionary<string, double>();
        /// <summary>Columns of the RLT (and envelope) rows binding in the last relaxation solve.</summary>
        public List<string> ActiveRLTCandidates;
    }

    /// <summary>The progress monitor of a run: GOMainBetaForm's "IAlgProgressStatus Members".</summary>
    public interface IAlgProgressStatus
    {
        void StepPassProgress();
        void SetMaxPassProgress(int maxval);
        void SetBndUpdProgressValue(int progval);
        void StepBndUpdProgress();
        void SetMaxBndUpdProgress(int maxval);
        void SetPassProgessComplete();
        void SetBndUpdProgressComplete();
        void ResetPassProgress();
        void ResetBndUpdProgress();
        void SetStatusMessage(String msg);
        void UpdateStatusDisplay();
        void RefreshProgressGraph();
        bool CheckPassInterrupt();
    }
}
