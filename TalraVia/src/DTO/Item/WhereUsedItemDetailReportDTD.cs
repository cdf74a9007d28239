/*
 * Holds one report row pairing an entity's id, code and name with a particulars text and an object
 * id and date. Paging members are taken from the ReportPaginationDTO base.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Item
{
    public class WhereUsedItemDetailReportDTD: ReportPaginationDTO
    {	
        private int entityid;
        private string entitycode;
        private string entityname;
        private string particulars;
        /// <summary>
        /// objectid is a long while entityid is an int, so ObjectId accepts values beyond the int
        /// range. objectdate reads DateTime.MinValue until set.
        /// </summary>
        private long objectid;
        private DateTime objectdate;

        public int EntityId
        {
            get { return this.entityid; }
            set { this.entityid = value; }
        }
        public string EntityCode
        {
            get { return this.entitycode; }
            set { this.entitycode = value; }
        }
        public string EntityName
        {
            get { return this.entityname; }
            set { this.entityname = value; }
        }
        public string Particulars
        {
            get { return this.particulars; }
            set { this.particulars = value; }
        }
        public long ObjectId
        {
            get { return this.objectid; }
            set { this.objectid = value; }
        }
        public DateTime ObjectDate
        {
            get { return this.objectdate; }
            set { this.objectdate = value; }
        }
    }
}
