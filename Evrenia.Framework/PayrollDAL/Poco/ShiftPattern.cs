/*
 * Persists a shift pattern holding only its Id. The property is virtual so NHibernate can proxy
 * it, and Serializable allows instances to be serialized.
 */
using System;

namespace Evrenia.PayrollDAL.Poco
{
    /// <summary>
    /// A pattern of working shifts.
    /// </summary>
    [Serializable]
    public class ShiftPattern
    {
        #region "Class Variables"

        private int id;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }

        #endregion
    }
}
