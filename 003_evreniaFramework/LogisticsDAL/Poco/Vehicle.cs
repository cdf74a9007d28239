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
        private string number;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Number { get { return number; } set { this.number = value; } }

        #endregion
    }
}
