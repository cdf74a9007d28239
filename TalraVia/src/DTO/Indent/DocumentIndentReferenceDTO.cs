/*
 * Carries one reference for an indent detail: the MM head document (id, number, date) and the
 * fabric (id, name) linked to that indent detail row.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// This class has no base class and no logic; each property reads and writes its own private
    /// field.
    /// </summary>
    public class DocumentIndentReferenceDTO
    {
        private int indentid;
        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
        private int indentdetailid;
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        private int mmheadid;
        public int MMHeadId
        {
            get { return mmheadid; }
            set { mmheadid = value; }
        }
        private String mmheadnumber;
        public String MMHeadNumber
        {
            get { return mmheadnumber; }
            set { mmheadnumber = value; }
        }
        /// <summary>
        /// A DateTime is a value type, so an unset date reads as DateTime.MinValue, not null.
        /// </summary>
        private DateTime mmheaddate;
        public DateTime MMHeadDate
        {
            get { return mmheaddate; }
            set { mmheaddate = value; }
        }
        private int fabricid;
        public int FabricId
        {
            get { return fabricid; }
            set { fabricid = value; }
        }
        private String fabricname;
        public String FabricName
        {
            get { return fabricname; }
            set { fabricname = value; }
        }
    }
}
