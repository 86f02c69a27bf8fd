namespace PimsGOalgorithm
{
    /// <summary>
    /// Option arrays shared by the three option classes. The typed properties of a subclass read and
    /// write the active arrays directly, so the arrays always hold the working values.
    /// </summary>
    public abstract class GPoolOptionArrays
    {
        protected int[] iOpt, iDflt, iInit;
        protected double[] dOpt, dDflt, dInit;

        /// <summary>Keeps copies of the active and default arrays; the active ones are also kept for RestoreInitialParams.</summary>
        protected void SetArrays(int[] intOpt, int[] intDflt, double[] dblOpt, double[] dblDflt)
        {
            iOpt = (int[])intOpt.Clone();
            iInit = (int[])intOpt.Clone();
            iDflt = (int[])intDflt.Clone();
            dOpt = (double[])dblOpt.Clone();
            dInit = (double[])dblOpt.Clone();
            dDflt = (double[])dblDflt.Clone();
        }

        public int[] ActiveIntOptionsArray { get { return iOpt; } }
        public double[] ActiveDbleOptionsArray { get { return dOpt; } }
        public int[] DefaultIntOptionsArray { get { return iDflt; } }
        public double[] DefaultDbleOptionsArray { get { return dDflt; } }

        public void SetParamsToDefaults()
        {
            iDflt.CopyTo(iOpt, 0);
            dDflt.CopyTo(dOpt, 0);
        }

        /// <summary>Back to the values given at construction (Cancel).</summary>
        public void RestoreInitialParams()
        {
            iInit.CopyTo(iOpt, 0);
            dInit.CopyTo(dOpt, 0);
        }

        protected bool Flag(int idx) { return iOpt[idx] != 0; }
        protected void Flag(int idx, bool value) { iOpt[idx] = value ? 1 : 0; }
    }
}
