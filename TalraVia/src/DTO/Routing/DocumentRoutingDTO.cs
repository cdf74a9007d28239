/*
 * Carries one flattened row that joins a routing header, a version with its FromDate to ToDate
 * range, a routing detail and an operation, each with its own id and, where present, a serial
 * number. All members are plain get/set properties over private fields, with no validation and no
 * link between them.
 */
using System;

namespace TalraVia.DTO.Routing
{
    public class DocumentRoutingDTO
    {
        private int routingid;
        public int RoutingId
        {
            get { return routingid; }
            set { routingid = value; }
        }

        private string routingcode;
        public string RoutingCode
        {
            get { return routingcode; }
            set { routingcode = value; }
        }

        private string routingname;
        public string RoutingName
        {
            get { return routingname; }
            set { routingname = value; }
        }

        private int routingversionid;
        public int RoutingVersionId
        {
            get { return routingversionid; }
            set { routingversionid = value; }
        }

        /// <summary>
        /// Version and the two serial numbers are short, so they are limited to -32768 through
        /// 32767. Assigning from an int needs a cast, and in an unchecked context (short)40000
        /// wraps to -25536.
        /// </summary>
        private short version;
        public short Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// FromDate and ToDate are never compared with each other, so ToDate can hold a value
        /// earlier than FromDate; an unset date stays DateTime.MinValue.
        /// </summary>
        private DateTime fromdate;
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        private DateTime todate;
        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        private int routingdetailid;
        public int RoutingDetailId
        {
            get { return routingdetailid; }
            set { routingdetailid = value; }
        }

        private short routingdetailslno;
        public short RoutingDetailSlNo
        {
            get { return routingdetailslno; }
            set { routingdetailslno = value; }
        }

        private int routingoperationid;
        public int RoutingOperationId
        {
            get { return routingoperationid; }
            set { routingoperationid = value; }
        }

        private short routingoperationslno;
        public short RoutingOperationSlNo
        {
            get { return routingoperationslno; }
            set { routingoperationslno = value; }
        }

        private int operationid;
        public int OperationId
        {
            get { return operationid; }
            set { operationid = value; }
        }

        private string operationcode;
        public string OperationCode
        {
            get { return operationcode; }
            set { operationcode = value; }
        }

        private string operationname;
        public string OperationName
        {
            get { return operationname; }
            set { operationname = value; }
        }
    }
}
