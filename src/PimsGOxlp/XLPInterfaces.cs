using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace PimsGOxlp
{
    /// <summary>A column: name, bounds and current value.</summary>
    public interface IXLPVariable
    {
        string Name { get; }
        double Value { get; set; }
        double BoundLower { get; set; }
        double BoundUpper { get; set; }
    }

    /// <summary>The columns of a problem, in model order.</summary>
    public interface IXLPVariableList : IEnumerable
    {
        int Count { get; }
        IXLPVariable this[int index] { get; }
        /// <summary>The column of that name; throws when absent.</summary>
        IXLPVariable this[string name] { get; }
        /// <summary>The column of that name, or null.</summary>
        IXLPVariable VarNameLookup(string name);
    }

    /// <summary>A product term of a row: Coefficient times the product of two or three columns.</summary>
    public class XLPProductTerm
    {
        public double Coefficient;
        public IXLPVariable[] Factors;

        public XLPProductTerm(double coefficient, params IXLPVariable[] factors)
        {
            Coefficient = coefficient;
            Factors = factors;
        }
    }

    /// <summary>
    /// A row: type, right-hand side, optional range, linear coefficients and product terms.
    /// </summary>
    public interface IXLPEquation
    {
        string Name { get; }
        /// <summary>One of the XLPEquation.EqnType... codes.</summary>
        short EqnType { get; set; }
        double Rhs { get; set; }
        /// <summary>The RANGES entry; only meaningful when HasRange.</summary>
        double Range { get; set; }
        bool HasRange { get; set; }
        /// <summary>Linear coefficients by column, in the order they were added.</summary>
        IDictionary<IXLPVariable, double> LinearTerms { get; }
        IList<XLPProductTerm> ProductTerms { get; }
        /// <summary>Row activity at the column values, set by EvaluateModel.</summary>
        double Activity { get; set; }
        /// <summary>Partial derivatives at the column values, set by EvaluateJacobian.</summary>
        IDictionary<IXLPVariable, double> Jacobian { get; }
        /// <summary>Smallest activity the row allows (-XLPMgr.Infinity when none).</summary>
        double RowLower { get; }
        /// <summary>Largest activity the row allows (XLPMgr.Infinity when none).</summary>
        double RowUpper { get; }
        bool IsNonlinear { get; }
        /// <summary>Adds coef to the linear coefficient of the column.</summary>
        void AddLinear(IXLPVariable v, double coef);
        /// <summary>Activity at the given column values; of a free (objective) row less its RHS, which holds minus its constant.</summary>
        double Evaluate();
    }

    /// <summary>The rows of a problem, in model order.</summary>
    public interface IXLPEquationList : IEnumerable
    {
        int Count { get; }
        IXLPEquation this[int index] { get; }
        /// <summary>The row of that name; throws when absent.</summary>
        IXLPEquation this[string name] { get; }
        /// <summary>The row of that name, or null.</summary>
        IXLPEquation EqnNameLookup(string name);
        /// <summary>How many rows have that type.</summary>
        int EqnTypeCount(short eqnType);
    }

    /// <summary>KEY VALUE options of a model (the OPTIONS section).</summary>
    public interface IXLPOptionTable
    {
        /// <summary>The value of the option, or null when absent.</summary>
        string GetOptionString(string key);
        void SetOption(string key, string value);
        void Display(StreamWriter os);
    }

    /// <summary>Evaluation of the rows at the column values.</summary>
    public interface IXLPNonLinearModel
    {
        void EvaluateModel();
        void EvaluateJacobian();
    }

    /// <summary>A problem: columns, rows, objective row and options.</summary>
    public interface IXLPMgr
    {
        string Name { get; set; }
        IXLPVariableList IVariableCollection { get; }
        IXLPEquationList IEquationCollection { get; }
        IXLPEquation ObjectiveRow { get; set; }
        bool MatrixIncludesObjective { get; set; }
        IXLPOptionTable IOptionTable { get; }
        IXLPNonLinearModel INonLinearModel { get; }

        IXLPVariable AddVariable(string name, double lower, double upper, double value);
        IXLPEquation AddEquation(string name, short eqnType, double rhs);
        void RemoveVariable(IXLPVariable v);
        void RemoveEquation(IXLPEquation e);
        /// <summary>Empties the problem: columns, rows, objective and options.</summary>
        void Clear();
        /// <summary>A deep copy of the whole problem.</summary>
        IXLPMgr Copy();

        void DisplayHeading(StreamWriter os);
        void AlgebraicDisplay(StreamWriter os);
        void WriteSolutionToFile(string path);
    }

    /// <summary>Reads an XMPS file into a problem.</summary>
    public interface IXMPSManager
    {
        IXLPMgr XLPDataMgr { get; set; }
        string MPSFileSpec { get; set; }
        void ReadMPSFile();
    }
}
