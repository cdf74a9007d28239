/*
 * Holds one row of a planning detail summary from an MRP run. It groups an organization unit,
 * item, SKU, party, employee and work centre, each as an id with code and name, a document number
 * and date, a schedule date, and a set of decimal quantities: demand, work-order demand, vendor,
 * in-process, work order, PSOH, SOH, MinIns, Ins, inward, stock and ToBeCorrect. A make-or-buy
 * value is held twice, as an int and as a display string, and each property reads and writes only
 * its own field, with no derived values.
 */
using System;

namespace TalraVia.DTO.MRPRun
{
    public class PlanningDetailSummaryReportDTO
    {
        /// <summary>
        /// slno is a long, wider than the int ids, and SLNO exposes it under an all-capitals name
        /// that differs from the Slno used in the pending-quotation report.
        /// </summary>
        long slno = 0;
        /// <summary>
        /// ouid identifies the organization unit whose code and name follow; all three stay 0 or
        /// empty until set.
        /// </summary>
        int ouid = 0;
        string organizationunitcode = string.Empty;
        string organizationunitname = string.Empty;
        int itemid = 0;
        string itemcode = string.Empty;
        string itemname = string.Empty;
        int skuid = 0;
        string skucode = string.Empty;
        string skuname = string.Empty;
        int partyid = 0;
        string partycode = string.Empty;
        string partyname = string.Empty;

        /// <summary>
        /// DocumentDate and ScheduleDate start at DateTime.MinValue, which readers should treat as
        /// not set rather than as a real date.
        /// </summary>
        DateTime documentdate = DateTime.MinValue;
        string documentnumber = string.Empty;
        DateTime scheduledate = DateTime.MinValue;
        /// <summary>
        /// Each quantity is an independent decimal starting at 0, and none is computed from another
        /// here, so a row with Demand 50 and SOH 20 shows exactly those values; any shortfall such
        /// as 30 must be worked out by the caller.
        /// </summary>
        decimal demand = 0;
        decimal wodemand = 0;
        decimal vendor = 0;
        decimal inprocess = 0;
        decimal workorder = 0;
        decimal psoh = 0;
        /// <summary>
        /// makeorbuy backs the property IsMakeorBuy despite the different name; which integers are
        /// meaningful is not fixed here, because any int is accepted and returned unchanged.
        /// </summary>
        int makeorbuy = 0;
        decimal soh = 0;
        /// <summary>
        /// Employee and work-centre members follow the same id, code and name pattern as item and
        /// party, each defaulting to 0 or an empty string.
        /// </summary>
        int employeeid = 0;
        string employeecode = string.Empty;
        string employeename = string.Empty;
        int workcenterid = 0;
        string workcentercode = string.Empty;
        string workcentername = string.Empty;
        /// <summary>
        /// MinIns, Ins, Inward, Stock and ToBeCorrect are plain decimals starting at 0; no property
        /// here compares Ins with MinIns or derives ToBeCorrect, so those values come only from
        /// whoever sets them.
        /// </summary>
        decimal minins = 0;
        decimal ins = 0;
        decimal inward = 0;
        decimal stock = 0;
        decimal tobecorrect = 0;
        /// <summary>
        /// ismakeorbuyname is a separate string with no link to makeorbuy; setting IsMakeorBuy does
        /// not update IsMakeorBuyName, so whoever fills the row must set both to keep them
        /// consistent.
        /// </summary>
        string ismakeorbuyname= string.Empty;
        public string IsMakeorBuyName
        {
            get
            {
                return ismakeorbuyname;
            }
            set
            {
                ismakeorbuyname = value;
            }
        }
        public decimal MinIns
        {
            get
            {
                return minins;
            }
            set
            {
                minins = value;
            }
        }
        public decimal Ins
        {
            get
            {
                return ins;
            }
            set
            {
                ins = value;
            }
        }
        public decimal Inward
        {
            get
            {
                return inward;
            }
            set
            {
                inward = value;
            }
        }
        public decimal Stock
        {
            get
            {
                return stock;
            }
            set
            {
                stock = value;
            }
        }
        public decimal ToBeCorrect
        {
            get
            {
                return tobecorrect;
            }
            set
            {
                tobecorrect = value;
            }
        }
        public long SLNO
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }
        public int OuId
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }
        public string OrganizationUnitCode
        {
            get
            {
                return organizationunitcode;
            }
            set
            {
                organizationunitcode = value;
            }
        }
        public string OrganizationUnitName
        {
            get
            {
                return organizationunitname;
            }
            set
            {
                organizationunitname = value;
            }
        }
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }
        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }
        public int SkuId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public string SkuCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }
        public string SkuName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }
        public int PartyId
        {
            get
            {
                return partyid;
            }
            set
            {
                partyid = value;
            }
        }
        public string PartyCode
        {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }
        public string PartyName
        {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }
        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }
        public DateTime DocumentDate
        {
            get
            {
                return documentdate;
            }
            set
            {
                documentdate = value;
            }
        }
        public DateTime ScheduleDate
        {
            get
            {
                return scheduledate;
            }
            set
            {
                scheduledate = value;
            }
        }
        public decimal Demand
        {
            get
            {
                return demand;
            }
            set
            {
                demand = value;
            }
        }
        /// <summary>
        /// WODemand is kept apart from Demand, and neither includes the other here, so any combined
        /// figure is formed outside this class.
        /// </summary>
        public decimal WODemand
        {
            get
            {
                return wodemand;
            }
            set
            {
                wodemand = value;
            }
        }
        public decimal Vendor
        {
            get
            {
                return vendor;
            }
            set
            {
                vendor = value;
            }
        }
        /// <summary>
        /// Inprocess uses a lower-case p, unlike InProcess in the schedule-receipt report, so
        /// case-sensitive name matching between the two types does not pair them.
        /// </summary>
        public decimal Inprocess
        {
            get
            {
                return inprocess;
            }
            set
            {
                inprocess = value;
            }
        }
        public decimal WorkOrder
        {
            get
            {
                return workorder;
            }
            set
            {
                workorder = value;
            }
        }

        /// <summary>
        /// PSOH and SOH are distinct fields; the class does not relate them, and both start at 0.
        /// </summary>
        public decimal PSOH
        {
            get
            {
                return psoh;
            }
            set
            {
                psoh = value;
            }
        }

        /// <summary>
        /// IsMakeorBuy returns an int despite its Is prefix, so treat it as a number rather than a
        /// boolean.
        /// </summary>
        public int IsMakeorBuy
        {
            get
            {
                return makeorbuy;
            }
            set
            {
                makeorbuy = value;
            }
        }
        public decimal SOH
        {
            get
            {
                return soh;
            }
            set
            {
                soh = value;
            }
        }
        public int EmployeeId
        {
            get
            {
                return employeeid;
            }
            set
            {
                employeeid = value;
            }
        }
        public string EmployeeCode
        {
            get
            {
                return employeecode;
            }
            set
            {
                employeecode = value;
            }
        }
        public string EmployeeName
        {
            get
            {
                return employeename;
            }
            set
            {
                employeename = value;
            }
        }
        public int WorkCenterId
        {
            get
            {
                return workcenterid;
            }
            set
            {
                workcenterid = value;
            }
        }
        public string WorkCenterCode
        {
            get
            {
                return workcentercode;
            }
            set
            {
                workcentercode = value;
            }
        }
        public string WorkCenterName
        {
            get
            {
                return workcentername;
            }
            set
            {
                workcentername = value;
            }
        }
    }
}
