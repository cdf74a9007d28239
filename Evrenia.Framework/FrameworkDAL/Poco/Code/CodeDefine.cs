using System;

namespace Evrenia.FrameworkDAL.Poco.Code
{
    /// <summary>
    /// A code category (MCODEDEFINE): how the codes of a kind of item are made; AutoLoadId is
    /// the item the category loads by default.
    /// </summary>
    [Serializable]
    public class CodeDefine
    {
        #region Fields
        private int id;
        private string categoryCode;
        private string categoryName;
        private int autoLoadId;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string CategoryCode { get { return categoryCode; } set { categoryCode = value; } }
        public virtual string CategoryName { get { return categoryName; } set { categoryName = value; } }
        public virtual int AutoLoadId { get { return autoLoadId; } set { autoLoadId = value; } }
        #endregion
    }
}
