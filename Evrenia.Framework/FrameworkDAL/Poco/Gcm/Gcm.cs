using System;

namespace Evrenia.FrameworkDAL.Poco.Gcm
{
    /// <summary>
    /// A general code master entry: one value of a shared lookup list (shapes, levels, types).
    /// </summary>
    [Serializable]
    public class Gcm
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
