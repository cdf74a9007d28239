using System;

namespace Evrenia.LogisticsDAL.Poco
{
    /// <summary>
    /// A vehicle that carries goods.
    /// </summary>
    [Serializable]
    public class Vehicle
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
