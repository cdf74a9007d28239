using System;

namespace Evrenia.FrameworkDAL.Poco.Module
{
    /// <summary>
    /// A module of the ERP (MMODULE), the owner of business transaction classes.
    /// </summary>
    [Serializable]
    public class Module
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
