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
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string Expression { get { return expression; } set { expression = value; } }
        #endregion
    }
}
