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
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
