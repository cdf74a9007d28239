using System;

namespace Evrenia.FrameworkDAL.Poco.Lock
{
    /// <summary>
    /// One validation of a lock (MLOCKVALIDATION): a SQL Expression whose rows are the
    /// offending records, with the Description reported for them; run in SlNo order.
    /// </summary>
    [Serializable]
    public class LockValidation
    {
        #region Fields
        private int id;
        private Lock @lock;
        private int slNo;
        private string expression;
        private string description;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual Lock Lock { get { return @lock; } set { @lock = value; } }
        public virtual int SlNo { get { return slNo; } set { slNo = value; } }
        public virtual string Expression { get { return expression; } set { expression = value; } }
        public virtual string Description { get { return description; } set { description = value; } }
        /// <summary>The order the validations run in: SlNo under the names callers sort by.</summary>
        public virtual int Order { get { return slNo; } }
        public virtual int Sortorder { get { return slNo; } }
        public virtual int DisplayOrder { get { return slNo; } }
        public virtual int LockValidationSequence { get { return slNo; } }
        public virtual int Value1 { get { return slNo; } }
        #endregion
    }
}
