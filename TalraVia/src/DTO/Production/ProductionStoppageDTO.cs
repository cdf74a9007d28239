/*
 * Describes one stoppage on a resource. It carries the ids of every parent level down to the
 * resource, a sequence number, the stoppage reason as id, code and name, a start and an end each
 * as a date, a short time and a string, a short duration and free-text remarks. It is the
 * innermost level of the process, operation, resource and stoppage nesting and has no child list.
 * A ProductionResourceDTO holds these objects in its ProductionStoppageArray.
 */
using System;

namespace TalraVia.DTO.Production
{
    public class ProductionStoppageDTO
    {
        public int ProductionStoppageId
        {
            get { return productionstoppageid; }
            set { productionstoppageid = value; }
        }



        /// <summary>
        /// Every parent id is stored here rather than looked up. Adding the stoppage to a
        /// resource's list does not fill them, so callers keep them consistent with the containing
        /// objects.
        /// </summary>
        public int ProductionId
        {
            get { return productionid; }
            set { productionid = value; }
        }



        public int ProductionDetailId
        {
            get { return productiondetailid; }
            set { productiondetailid = value; }
        }



        public int ProductionProcessId
        {
            get { return productionprocessid; }
            set { productionprocessid = value; }
        }



        public int ProductionOperationId
        {
            get { return productionoperationid; }
            set { productionoperationid = value; }
        }



        /// <summary>
        /// ProductionResourceId should match the resource whose stoppage list holds this object.
        /// Nothing in either class enforces that match.
        /// </summary>
        public int ProductionResourceId
        {
            get { return productionresourceid; }
            set { productionresourceid = value; }
        }



        /// <summary>
        /// ProductionStoppageSlNo is a short, so it is limited to -32768 through 32767.
        /// </summary>
        public short ProductionStoppageSlNo
        {
            get { return productionstoppageslno; }
            set { productionstoppageslno = value; }
        }

        public int StoppageReasonId
        {
            get { return stoppagereasonid; }
            set { stoppagereasonid = value; }
        }

        public string StoppageReasonCode
        {
            get { return stoppagereasoncode; }
            set { stoppagereasoncode = value; }
        }

        public string StoppageReasonName

        {
            get { return stoppagereasonname; }
            set { stoppagereasonname = value; }
        }



        /// <summary>
        /// The start and end dates are DateTime structs and read DateTime.MinValue until set.
        /// </summary>
        public DateTime ProductionStoppageStartDate
        {
            get { return productionstoppagestartdate; }
            set { productionstoppagestartdate = value; }
        }



        public short ProductionStoppageStartTime
        {
            get { return productionstoppagestarttime; }
            set { productionstoppagestarttime = value; }
        }



        public string ProductionStoppageCalStartTime
        {
            get { return productionstoppagecalstarttime; }
            set { productionstoppagecalstarttime = value; }
        }



        public string ProductionStoppageCalEndTime
        {
            get { return productionstoppagecalendtime; }
            set { productionstoppagecalendtime = value; }
        }



        public DateTime ProductionStoppageEndDate
        {
            get { return productionstoppageenddate; }
            set { productionstoppageenddate = value; }
        }



        public short ProductionStoppageEndTime
        {
            get { return productionstoppageendtime; }
            set { productionstoppageendtime = value; }
        }



        /// <summary>
        /// The duration is a short that is stored, not computed from start and end. It is limited
        /// to 32767, and an unchecked cast of 40000 would store -25536.
        /// </summary>
        public short ProductionStoppageStoppageDuration
        {
            get { return productionstoppagestoppageduration; }
            set { productionstoppagestoppageduration = value; }
        }



        /// <summary>
        /// Remarks start null, and any length of text is accepted.
        /// </summary>
        public string ProductionStoppageRemarks
        {
            get { return productionstoppageremarks; }
            set { productionstoppageremarks = value; }
        }
        /// <summary>
        /// ProductionStoppageId has no initializer and starts at 0. The parent ids and
        /// StoppageReasonId below start at -1, so a new stoppage shows 0 for its own id and -1 for
        /// every link.
        /// </summary>
        private int productionstoppageid;
        private short productionstoppageslno;
        private string stoppagereasoncode;
        private string stoppagereasonname;
        private DateTime productionstoppagestartdate;
        private short productionstoppagestarttime;
        private string productionstoppagecalstarttime;
        private string productionstoppagecalendtime;
        private DateTime productionstoppageenddate;
        private short productionstoppageendtime;
        private short productionstoppagestoppageduration;
        private string productionstoppageremarks;
        private int productionid = -1;
        private int productiondetailid = -1;
        private int productionprocessid = -1;
        private int productionoperationid = -1;
        private int productionresourceid = -1;
        private int stoppagereasonid = -1;
    }
}
