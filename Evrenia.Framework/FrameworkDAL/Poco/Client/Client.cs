using System;

namespace Evrenia.FrameworkDAL.Poco.Client
{
    /// <summary>
    /// A client: the company the organisation units belong to, by its names.
    /// </summary>
    [Serializable]
    public class Client
    {
        #region Fields
        private int id;
        private string name;
        private string shortName;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string ShortName { get { return shortName; } set { shortName = value; } }
        #endregion
    }
}
