/*
 * Holds one row of a resource punch detail report: a punch moment together with the indent, item,
 * SKU and allocation values stored alongside it, on top of ReportPaginationDTO. Every property is
 * a plain get/set over a private field, and no field is initialized or computed.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class ResourcePunchDetailReportDTO : ReportPaginationDTO
    {
        #region Declaration


        private int id;
        /// <summary>
        /// Type is a free string, and the class attaches no meaning to its values.
        /// </summary>
        private string type;
        private string code;
        private string name;

        
        /// <summary>
        /// The indent, item and SKU ids start at 0, and their code, number and name strings start
        /// as null.
        /// </summary>
        private int indentid;
        private string indentnumber;
        private DateTime indentdate;

        private int itemid;
        private string itemcode;
        private string itemname;

        private int skuid;
        private string skucode;
        private string skuname;

        /// <summary>
        /// PunchDateTime, PunchDate and PunchTime are stored independently. The class neither
        /// splits nor joins them, so PunchDate is not kept equal to PunchDateTime.Date, and
        /// PunchTime is a string that is not parsed.
        /// </summary>
        private DateTime punchdatetime;
        private DateTime punchdate;

        private string punchtime;
        private string remarks;


        /// <summary>
        /// The three allocation strings start as null and are exposed by the last three properties.
        /// </summary>
        private string allocationname;
        private string allocationshortname;
        private string allocationdescription;
        #endregion

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
         
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        
        public string IndentNumber
        {
            get { return this.indentnumber; }
            set { this.indentnumber = value; }
        }

        /// <summary>
        /// IndentDate has no initializer, so it reads DateTime.MinValue until set.
        /// </summary>
        public DateTime IndentDate
        {
            get { return this.indentdate; }
            set { this.indentdate = value; }
        }
        
        public int IndentId
        {
            get { return this.indentid; }
            set { this.indentid = value; }
        }

        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }


        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }

        public string SKUCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SKUName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        public string PunchTime
        {
            get { return this.punchtime; }
            set { this.punchtime = value; }
        }

        public DateTime PunchDate
        {
            get { return this.punchdate; }
            set { this.punchdate = value; }
        }

        /// <summary>
        /// PunchDateTime reads DateTime.MinValue until set, and setting it leaves PunchDate and
        /// PunchTime unchanged.
        /// </summary>
        public DateTime PunchDateTime
        {
            get { return this.punchdatetime; }
            set { this.punchdatetime = value; }
        }


        public string Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }


        public string AllocationName
        {
            get { return this.allocationname; }
            set { this.allocationname = value; }
        }

        public string AllocationShortName
        {
            get { return this.allocationshortname; }
            set { this.allocationshortname = value; }
        }

        public string AllocationDescription
        {
            get { return this.allocationdescription; }
            set { this.allocationdescription = value; }
        }



    }
}
