using System;

namespace Evrenia.FrameworkDAL.Poco.Entity
{
    /// <summary>
    /// An entity of the framework: a kind of record (document, master) that other records name as
    /// their type or link type.
    /// </summary>
    [Serializable]
    public class Entity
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
