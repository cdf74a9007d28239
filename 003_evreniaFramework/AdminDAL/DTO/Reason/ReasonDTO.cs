using System;

namespace Evrenia.AdminDAL.DTO.Reason
{
    /// <summary>
    /// A reason picked on a document. Serializable because report entities that are binary-serialized
    /// carry lists of it.
    /// </summary>
    [Serializable]
    public class ReasonDTO
    {
        #region Private Variables

        private int id;
        #endregion

        #region Public Properties

        public int Id { get { return id; } set { id = value; } }
        #endregion
    }
}
