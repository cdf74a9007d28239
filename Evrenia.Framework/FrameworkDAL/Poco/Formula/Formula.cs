using System;

namespace Evrenia.FrameworkDAL.Poco.Formula
{
    /// <summary>
    /// A formula: an expression that charges and quantities are worked out with.
    /// </summary>
    [Serializable]
    public class Formula
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        private string expression;
        private byte formulatype;
        private byte formuladatatype;
        private double formuladatasize;
        private string formulasection;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string Expression { get { return expression; } set { expression = value; } }
        /// <summary>
        /// The expression under the name the charge queries read it by (the same column as Expression).
        /// </summary>
        public virtual string FormulaExpression { get { return expression; } set { expression = value; } }
        public virtual byte FormulaType { get { return formulatype; } set { formulatype = value; } }
        public virtual byte FormulaDataType { get { return formuladatatype; } set { formuladatatype = value; } }
        public virtual double FormulaDataSize { get { return formuladatasize; } set { formuladatasize = value; } }
        public virtual string FormulaSection { get { return formulasection; } set { formulasection = value; } }
        #endregion
    }
}
