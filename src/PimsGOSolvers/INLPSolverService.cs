using System.IO;
using PimsGOxlp;

namespace PimsGOSolvers
{
    /// <summary>Progress of a multi-start run, shown by the host window.</summary>
    public interface INLPProgressStatus
    {
        void LoadInitialMultiStartObjValues();
        void StepMSPointProgress();
        void SetMaxMSPointProgress(int maxval);
        void StepMSNLPProgress();
        void SetMaxMSNLPProgress(int maxval);
        void SetMSPointProgessComplete();
        void SetMSNLPProgressComplete();
        void ResetMSPointProgress();
        void ResetMSNLPProgress();
    }

    public enum eNLPSolverSolutionStatus
    {
        NLPSolverSolutionStatus_Optimal,
        NLPSolverSolutionStatus_Normal,
        NLPSolverSolutionStatus_Infeasible,
        NLPSolverSolutionStatus_Unbounded,
        NLPSolverSolutionStatus_Errors,
        NLPSolverSolutionStatus_Overflow,
        NLPSolverSolutionStatus_Unfinished,
    }

    /// <summary>The NLP solver as the form and the algorithm use it.</summary>
    public interface INLPSolverService
    {
        void ActivateSolver();
        /// <summary>Copies the problem (bounds, rows, products, objective, values as start point) into the solver.</summary>
        void LoadBaseNLP(IXLPMgr nlp, string name);
        void LogNLPServiceSummary(StreamWriter os);
        /// <summary>Sets one of the MS_ multi-start options.</summary>
        void SetSolverOption(string name, string value);
        void MultiStartSolveNLP();
        eNLPSolverSolutionStatus GetSolutionStatus();
        double GetNLPObjectiveValue();
        /// <summary>The kept local optima's objectives, best first, -1e35 after the last.</summary>
        void GetMultiStartObjValues(double[] values);
        bool ServiceActive();
        void ReleaseSolver();
        void UpdateBounds(string column, double lower, double upper);
        void SetStartingPoint(string column, double value);
        /// <summary>One local solve from the starting point within the current bounds.</summary>
        void SolveNLP();
        double GetColumnValue(string column);
    }
}
