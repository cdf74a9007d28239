using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A business transaction sub class: a subdivision of a business transaction class that
    /// transaction types (MBIZTRANSACTIONTYPE.BIZTRANSACTIONSUBCLASSID) belong to.
    /// </summary>
    [Serializable]
    public class BIZTransactionSubClass
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass biztransactionclass;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass { get { return biztransactionclass; } set { biztransactionclass = value; } }
        #endregion
    }
}
