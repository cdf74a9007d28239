using System;

namespace Evrenia.FrameworkDAL.Poco.Lock
{
    /// <summary>
    /// A lock (MLOCK): a named set of validations that an import or a posting runs before it
    /// writes anything.
    /// </summary>
    [Serializable]
    public class Lock
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        #endregion
    }
}
