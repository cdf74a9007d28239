/*
 * Flattens a reason and its reason type into one object of plain get/set properties over private
 * fields.
 */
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

        /// <summary>
        /// Id and ReasonId are separate fields with separate setters, so setting one never changes
        /// the other. Binary serialization writes private fields by name, so renaming any of these
        /// stops earlier serialized data from reading back.
        /// </summary>
        private int id;
        private int reasonid;
        private string reasoncode;
        private string reasonname;
        private int reasontypeid;
        private string reasontypecode;
        private string reasontypename;
        #endregion

        #region Public Properties

        public int Id { get { return id; } set { id = value; } }
        public int ReasonId { get { return reasonid; } set { reasonid = value; } }
        public string ReasonCode { get { return reasoncode; } set { reasoncode = value; } }
        public string ReasonName { get { return reasonname; } set { reasonname = value; } }
        public int ReasonTypeId { get { return reasontypeid; } set { reasontypeid = value; } }
        public string ReasonTypeCode { get { return reasontypecode; } set { reasontypecode = value; } }
        public string ReasonTypeName { get { return reasontypename; } set { reasontypename = value; } }
        #endregion
    }
}
