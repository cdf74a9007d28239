using System;

namespace Evrenia.FrameworkDAL.Poco.Region
{
    /// <summary>
    /// A region (state or province) of a country.
    /// </summary>
    [Serializable]
    public class Region
    {
        #region Fields
        private int id;
        private string name;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        #endregion
    }
}
