/*
 * Report row and picklist shapes for routings. RoutingVersionOperationReportDTO, derived from
 * ReportPaginationDTO, flattens one line of a routing report. The line covers the routing and its
 * cost, the item, the version and its dates, and nesting plan details. It also covers the version
 * detail step with its process, location, lead times, rate and output item or SKU, the operation
 * with its own lead times, and the resource type and resource with their quantities. Each property
 * is a pass-through over a field with no initialiser, so nothing is computed and unset values read
 * as 0, null or DateTime.MinValue. RoutingVersionPicklistDTO is a struct holding one version of a
 * routing.
 */
using System;


namespace TalraVia.DTO.Routing
{
    public class RoutingVersionOperationReportDTO : Evrenia.DevadminDAL.DTO.Base.ReportPaginationDTO
    {
        /// <summary>
        /// The serial numbers differ in width: ROUTINGSLNO is a long, SLNO and BORSLNO are ints,
        /// and OPERATIONSLNO is a short. Moving a value into a narrower one needs a cast, and a
        /// short keeps only -32768 to 32767.
        /// </summary>
        private long routingslno;
        private int routingid;
        private string routingcode;
        private string routingname;
        /// <summary>
        /// COST and the lead-time, rate and quantity fields are decimals, so a value such as 0.1 is
        /// held exactly, unlike the double quantities on punch rows.
        /// </summary>
        private decimal cost;
        private decimal nppieceweight;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int routingversionid;
        private int version;
        private DateTime fromdate;
        private DateTime todate;
        private int nestingplanid;
        private string nestingplancode;
        private DateTime plandate;
        private int sheetitemid;
        private string sheetdimension;
        private string referencenumber;
        private string nestingitemcode;
        private string nestingitemname;
        private int slno;
        private string stage;
        private string step;
        private int processid;
        private string processcode;
        private string processname;
        private int routingversiondetailid;
        private string locationtype;
        private string locationcode;
        private string locationname;
        private decimal preprocessingleadtime;
        private decimal fixedleadtime;
        private decimal variableleadtime;
        private decimal processingleadtime;
        private decimal manufacturingleadtime;
        private decimal leadtimelotsize;
        private int rateperuomid;
        private string uomcode;
        private string uomname;
        private int workcenterid;
        private string workcentercode;
        private string workcentername;
        private decimal standardrate;
        private decimal variablequantity;
        private decimal rate;
        private int outputitemid;
        private string outputitemcode;
        private string outoutitemname;
        private int outputskuid;
        private string skucode;
        private string skuname;
        private byte ratetype;
        private int routingoperaitonid;
        private short operationslno;
        private int operationid;
        private string operationcode;
        private string operationname;
        private decimal operpreprocessingleadtime;
        private decimal operfixedleadtime;
        private decimal operleadtimelotsize;
        private decimal opervariableleadtime;
        private decimal operpostprocessingleadtime;
        private decimal opermanufacturingleadtime;
        private int borslno;
        private int resourcetypeid;
        private string resourcetypecode;
        private string resourcetypename;
        private decimal numberofresources;
        private decimal timerequired;
        private decimal resourceworkload;
        private int resourceid;
        private string resourcecode;
        private string resourcename;

        /// <summary>
        /// The only property not in upper case, so a case-sensitive lookup by member name must use
        /// NPPieceWeight exactly.
        /// </summary>
        public decimal NPPieceWeight
        {
            get { return this.nppieceweight; }
            set { this.nppieceweight = value; }
        }

        public int ROUTINGID
        {
            get { return this.routingid; }
            set { this.routingid = value; }
        }

        public long ROUTINGSLNO
        {
            get { return this.routingslno; }
            set { this.routingslno = value; }
        }

        public string ROUTINGCODE
        {
            get { return this.routingcode; }
            set { this.routingcode = value; }
        }

        public string ROUTINGNAME
        {
            get { return this.routingname; }
            set { this.routingname = value; }
        }

        public decimal COST
        {
            get { return this.cost; }
            set { this.cost = value; }
        }

        public int ITEMID
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public string ITEMCODE
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ITEMNAME
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }

        public int ROUTINGVERSIONID
        {
            get { return this.routingversionid; }
            set { this.routingversionid = value; }
        }

        /// <summary>
        /// An int, while RoutingVersionPicklistDTO.RoutingVersion is a short. Going from here to
        /// the picklist needs an explicit cast, which in an unchecked context wraps: 40000 becomes
        /// 40000 - 65536 = -25536.
        /// </summary>
        public int VERSION
        {
            get { return this.version; }
            set { this.version = value; }
        }

        /// <summary>
        /// FROMDATE and TODATE are set independently, so a TODATE earlier than FROMDATE is stored
        /// as given.
        /// </summary>
        public DateTime FROMDATE
        {
            get { return this.fromdate; }
            set { this.fromdate = value; }
        }

        public DateTime TODATE
        {
            get { return this.todate; }
            set { this.todate = value; }
        }

        public int SLNO
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        public string STAGE
        {
            get { return this.stage; }
            set { this.stage = value; }
        }

        public string STEP
        {
            get { return this.step; }
            set { this.step = value; }
        }

        public int PROCESSID
        {
            get { return this.processid; }
            set { this.processid = value; }
        }

        public string PROCESSCODE
        {
            get { return this.processcode; }
            set { this.processcode = value; }
        }

        public string PROCESSNAME
        {
            get { return this.processname; }
            set { this.processname = value; }
        }

        /// <summary>
        /// Identifies the version detail whose STAGE, STEP, process and location fields follow.
        /// STAGE and STEP are strings, so sorting by them is textual and "10" comes before "9".
        /// </summary>
        public int ROUTINGVERSIONDETAILID
        {
            get { return this.routingversiondetailid; }
            set { this.routingversiondetailid = value; }
        }

        public string LOCATIONTYPE
        {
            get { return this.locationtype; }
            set { this.locationtype = value; }
        }

        public string LOCATIONCODE
        {
            get { return this.locationcode; }
            set { this.locationcode = value; }
        }

        public string LOCATIONNAME
        {
            get { return this.locationname; }
            set { this.locationname = value; }
        }

        /// <summary>
        /// The detail-level lead times are stored, not derived. With PREPROCESSINGLEADTIME 1,
        /// FIXEDLEADTIME 2 and VARIABLELEADTIME 3, PROCESSINGLEADTIME and MANUFACTURINGLEADTIME
        /// still read 0 on a new row until they are set.
        /// </summary>
        public decimal PREPROCESSINGLEADTIME
        {
            get { return this.preprocessingleadtime; }
            set { this.preprocessingleadtime = value; }
        }

        public decimal FIXEDLEADTIME
        {
            get { return this.fixedleadtime; }
            set { this.fixedleadtime = value; }
        }

        public decimal VARIABLELEADTIME
        {
            get { return this.variableleadtime; }
            set { this.variableleadtime = value; }
        }

        public decimal PROCESSINGLEADTIME
        {
            get { return this.processingleadtime; }
            set { this.processingleadtime = value; }
        }

        public decimal MANUFACTURINGLEADTIME
        {
            get { return this.manufacturingleadtime; }
            set { this.manufacturingleadtime = value; }
        }

        public decimal LEADTIMELOTSIZE
        {
            get { return this.leadtimelotsize; }
            set { this.leadtimelotsize = value; }
        }

        public int RATEPERUOMID
        {
            get { return this.rateperuomid; }
            set { this.rateperuomid = value; }
        }

        public string UOMCODE
        {
            get { return this.uomcode; }
            set { this.uomcode = value; }
        }

        public string UOMNAME
        {
            get { return this.uomname; }
            set { this.uomname = value; }
        }

        public int WORKCENTERID
        {
            get { return this.workcenterid; }
            set { this.workcenterid = value; }
        }

        public string WORKCENTERCODE
        {
            get { return this.workcentercode; }
            set { this.workcentercode = value; }
        }

        public string WORKCENTERNAME
        {
            get { return this.workcentername; }
            set { this.workcentername = value; }
        }

        /// <summary>
        /// STANDARDRATE, VARIABLEQUANTITY and RATE sit side by side; setting the first two does not
        /// change RATE.
        /// </summary>
        public decimal STANDARDRATE
        {
            get { return this.standardrate; }
            set { this.standardrate = value; }
        }

        public decimal VARIABLEQUANTITY
        {
            get { return this.variablequantity; }
            set { this.variablequantity = value; }
        }

        public decimal RATE
        {
            get { return this.rate; }
            set { this.rate = value; }
        }

        /// <summary>
        /// The output item and the output SKU each carry their own id, code and name. A row can
        /// fill one group and leave the other at 0 and null.
        /// </summary>
        public int OUTPUTITEMID
        {
            get { return this.outputitemid; }
            set { this.outputitemid = value; }
        }

        public string OUTPUTITEMCODE
        {
            get { return this.outputitemcode; }
            set { this.outputitemcode = value; }
        }

        /// <summary>
        /// Backed by the field outoutitemname.
        /// </summary>
        public string OUTPUTITEMNAME
        {
            get { return this.outoutitemname; }
            set { this.outoutitemname = value; }
        }

        public int OUTPUTSKUID
        {
            get { return this.outputskuid; }
            set { this.outputskuid = value; }
        }

        public string SKUCODE
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SKUNAME
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }

        /// <summary>
        /// A byte, so it holds only 0 to 255. It is not tied to RATE or STANDARDRATE here.
        /// </summary>
        public byte RATETYPE
        {
            get { return this.ratetype; }
            set { this.ratetype = value; }
        }

        /// <summary>
        /// Backed by the field routingoperaitonid.
        /// </summary>
        public int ROUTINGOPERATIONID
        {
            get { return this.routingoperaitonid; }
            set { this.routingoperaitonid = value; }
        }

        public short OPERATIONSLNO
        {
            get { return this.operationslno; }
            set { this.operationslno = value; }
        }

        public int OPERATIONID
        {
            get { return this.operationid; }
            set { this.operationid = value; }
        }

        public string OPERATIONCODE
        {
            get { return this.operationcode; }
            set { this.operationcode = value; }
        }

        public string OPERATIONNAME
        {
            get { return this.operationname; }
            set { this.operationname = value; }
        }

        /// <summary>
        /// The OPER-prefixed lead times belong to the operation and sit beside the detail-level
        /// ones above. Only this set has a post-processing value. The two sets are never
        /// reconciled, so a row can show different figures at each level.
        /// </summary>
        public decimal OPERPREPROCESSINGLEADTIME
        {
            get { return this.operpreprocessingleadtime; }
            set { this.operpreprocessingleadtime = value; }
        }

        public decimal OPERFIXEDLEADTIME
        {
            get { return this.operfixedleadtime; }
            set { this.operfixedleadtime = value; }
        }

        public decimal OPERLEADTIMELOTSIZE
        {
            get { return this.operleadtimelotsize; }
            set { this.operleadtimelotsize = value; }
        }

        public decimal OPERVARIABLELEADTIME
        {
            get { return this.opervariableleadtime; }
            set { this.opervariableleadtime = value; }
        }

        public decimal OPERPOSTPROCESSINGLEADTIME
        {
            get { return this.operpostprocessingleadtime; }
            set { this.operpostprocessingleadtime = value; }
        }

        public decimal OPERMANUFACTURINGLEADTIME
        {
            get { return this.opermanufacturingleadtime; }
            set { this.opermanufacturingleadtime = value; }
        }



        /// <summary>
        /// In the nesting plan group, SHEETDIMENSION is free text that is never parsed into
        /// numbers, and PLANDATE is independent of FROMDATE and TODATE.
        /// </summary>
        public int NESTINGPLANID
        {
            get { return this.nestingplanid; }
            set { this.nestingplanid = value; }
        }

        public string NESTINGPLANCODE
        {
            get { return this.nestingplancode; }
            set { this.nestingplancode = value; }
        }

        public DateTime PLANDATE
        {
            get { return this.plandate; }
            set { this.plandate = value; }
        }

        public int SHEETITEMID
        {
            get { return this.sheetitemid; }
            set { this.sheetitemid = value; }
        }

        public string SHEETDIMENSION
        {
            get { return this.sheetdimension; }
            set { this.sheetdimension = value; }
        }

        public string REFERENCENUMBER
        {
            get { return this.referencenumber; }
            set { this.referencenumber = value; }
        }

        public string NESTINGITEMCODE
        {
            get { return this.nestingitemcode; }
            set { this.nestingitemcode = value; }
        }

        public string NESTINGITEMNAME
        {
            get { return this.nestingitemname; }
            set { this.nestingitemname = value; }
        }

        public int BORSLNO
        {
            get { return this.borslno; }
            set { this.borslno = value; }
        }

        /// <summary>
        /// Resource type and resource each carry an id, code and name. Unlike ResourcePunchDTO,
        /// these ids start at 0, not -1.
        /// </summary>
        public int RESOURCETYPEID
        {
            get { return this.resourcetypeid; }
            set { this.resourcetypeid = value; }
        }

        public string RESOURCETYPECODE
        {
            get { return this.resourcetypecode; }
            set { this.resourcetypecode = value; }
        }

        public string RESOURCETYPENAME
        {
            get { return this.resourcetypename; }
            set { this.resourcetypename = value; }
        }

        /// <summary>
        /// NUMBEROFRESOURCES, TIMEREQUIRED and RESOURCEWORKLOAD are separate decimals. With 2
        /// resources and a time of 1.5, RESOURCEWORKLOAD is not set to 3; it stays 0 until
        /// assigned.
        /// </summary>
        public decimal NUMBEROFRESOURCES
        {
            get { return this.numberofresources; }
            set { this.numberofresources = value; }
        }

        public decimal TIMEREQUIRED
        {
            get { return this.timerequired; }
            set { this.timerequired = value; }
        }

        public decimal RESOURCEWORKLOAD
        {
            get { return this.resourceworkload; }
            set { this.resourceworkload = value; }
        }

        public int RESOURCEID
        {
            get { return this.resourceid; }
            set { this.resourceid = value; }
        }

        public string RESOURCECODE
        {
            get { return this.resourcecode; }
            set { this.resourcecode = value; }
        }

        public string RESOURCENAME
        {
            get { return this.resourcename; }
            set { this.resourcename = value; }
        }
    }

    /// <summary>
    /// As a struct, it is copied on assignment, on argument passing and on a List&lt;T&gt; indexer
    /// read. So list[i].RoutingName = x does not compile, and changing a copy leaves the stored
    /// element unchanged; replace the whole element instead. default(RoutingVersionPicklistDTO) has
    /// ids and version 0, a null name and DateTime.MinValue dates.
    /// </summary>
    public struct RoutingVersionPicklistDTO
    {
        private int routingid;
        private string routingname;
        private int routingversionid;
        private short routingversion;
        private DateTime routingversionfromdate;
        private DateTime routingversiontodate;

        /// <summary>
        /// Names here are camel-case, unlike the report class, so the same routing id is RoutingId
        /// here and ROUTINGID there.
        /// </summary>
        public int RoutingId
        {
            get
            {
                return this.routingid;
            }
            set
            {
                this.routingid = value;
            }
        }


        public string RoutingName
        {
            get
            {
                return this.routingname;
            }
            set
            {
                this.routingname = value;
            }
        }


        public int RoutingVersionId
        {
            get
            {
                return this.routingversionid;
            }
            set
            {
                this.routingversionid = value;
            }
        }


        /// <summary>
        /// A short, so version numbers above 32767 cannot be held.
        /// </summary>
        public short RoutingVersion
        {
            get
            {
                return this.routingversion;
            }
            set
            {
                this.routingversion = value;
            }
        }


        /// <summary>
        /// The from and to dates are set separately and never compared.
        /// </summary>
        public DateTime RoutingVersionFromDate
        {
            get
            {
                return this.routingversionfromdate;
            }
            set
            {
                this.routingversionfromdate = value;
            }
        }


        public DateTime RoutingVersionToDate
        {
            get
            {
                return this.routingversiontodate;
            }
            set
            {
                this.routingversiontodate = value;
            }
        }
    }
}
