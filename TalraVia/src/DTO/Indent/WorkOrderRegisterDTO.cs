/*
 * Holds one work-order register row: the indent and its line, document, incharge, item, SKU, party
 * and branch, work center and process, with planned, produced and balance quantities, durations
 * and dates, sheet and nesting data, and creator, reference and department text. Each property
 * reads and writes one private field with no checks or conversions, and no member derives its
 * value from another. Ten id fields start at -1 and five at 0. Nature and ReleaseStatus carry
 * Status hints that name an enum type for display, and IndentDate alone carries a Date hint.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.DevadminDAL.EntityValidator.ValidatorAttributes.Base;
using TalraVia.Enum;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Register row that also works as a filter, with paging from ReportPaginationDTO. FromDate and
    /// ToDate sit next to the row data.
    /// </summary>
    public class WorkOrderRegisterDTO : ReportPaginationDTO
    {
        /// <summary>
        /// indentid, indentdate and indentnumber describe the indent; the detail-level id,
        /// indentdetailid, is kept separately further down with a different starting value.
        /// </summary>
        int indentid;
        DateTime indentdate;
        string indentnumber;
        int nature;
        string naturename;
        /// <summary>
        /// Ids start at -1, not 0, so a fresh instance can be told apart from one that has id 0.
        /// Callers that test for 0 instead will miss unset ids. Only the fields with the -1
        /// initializer get this. indentid, processid, nestingplanid, productiondetailid and
        /// combineindentid still start at 0.
        /// </summary>
        int documentid  = -1;
        string documentnumber;
        int inchargeid = -1;
        string inchargecode;
        string inchargename;
        /// <summary>
        /// Where an id given -1 has code or name strings beside it, those start at null, so an
        /// unset item group reads -1, null, null.
        /// </summary>
        int itemid = -1;
        string itemcode;
        string itemname;
        int allocationid = -1;
        string allocationname;
        int skuid = -1;
        string skucode;
        string skuname;
        int partybranchid = -1;
        string partybranchcode;
        string partybranchname;
        int partyid = -1;
        string partycode;
        string partyname;
        int workcenterid = -1;
        string workcentercode;
        string workcentername;
        /// <summary>
        /// The quantity fields are decimal stores; for example planned 100 and produced 60 leave
        /// BalanceQuantity at 0 until the caller sets 40, and a negative balance is accepted as
        /// set.
        /// </summary>
        decimal plannedquantity;
        decimal productionquantity;
        decimal balancequantity;
        int processid;
        string processcode;
        string processname;
        /// <summary>
        /// indentdetailid starts at -1 while indentid starts at 0, so on a new instance a test such
        /// as id &gt; 0 treats both as unset, but id != 0 treats only IndentId as unset.
        /// </summary>
        int indentdetailid = -1;
        int productiondetailid;
        int nestingplanid;
        /// <summary>
        /// releasestatus stores the raw number; any int fits, including values with no
        /// NestingReleaseType member.
        /// </summary>
        int releasestatus;
        string releasestatusname;
        /// <summary>
        /// The sheet item group follows the item and SKU pattern, but only its id gets the -1
        /// start; sheetitemcode and sheetitemname start at null.
        /// </summary>
        string sheetitemcode;
        string sheetitemname;
        int sheetitemid = -1;
        /// <summary>
        /// pendingsheet is a decimal quantity, not an id, and starts at 0m.
        /// </summary>
        decimal pendingsheet;
        int combineindentid;
        /// <summary>
        /// The resource start and end values are strings, separate from the DateTime StartDate and
        /// EndDate. They are not parsed or kept in step with them.
        /// </summary>
        string resstartdate;
        string resenddate;
        /// <summary>
        /// startdate and enddate read DateTime.MinValue until set; nothing here keeps startdate on
        /// or before enddate or before completiondate.
        /// </summary>
        DateTime startdate;
        DateTime enddate;
        /// <summary>
        /// Duration and CallDuration are decimal. The Call* fields further down are strings, and
        /// nothing here links the two sets.
        /// </summary>
        decimal duration;
        decimal callduration;
        DateTime completiondate;
        /// <summary>
        /// mfrleadtime and mfrduration are decimal and start at 0m; a zero read back cannot tell an
        /// unset value from a real zero.
        /// </summary>
        decimal mfrleadtime;
        decimal mfrduration;
        string remarks;
        /// <summary>
        /// dcqty and issuequantity stand apart from the planned, production and balance figures;
        /// setting one never adjusts another.
        /// </summary>
        decimal dcqty;
        decimal issuequantity;
        DateTime referencedate;
        string referencenumber;
        /// <summary>
        /// Only the creator's code and name are kept; there is no creator id field in this class.
        /// </summary>
        string createdbycode;
        string createdbyname;

        /// <summary>
        /// fromdate and todate keep the time part the caller passes; nothing here rounds todate to
        /// the end of its day or fills either from startdate or enddate.
        /// </summary>
        DateTime fromdate;
        DateTime todate;
        string bomversion;
        /// <summary>
        /// RoutingVersion is a short, while BomVersion is a string.
        /// </summary>
        short routingversion;
        /// <summary>
        /// These three strings are set on their own; for example MfrLeadTime 2.5 and
        /// CallMfrLeadTime left null are both read back as they were set.
        /// </summary>
        string callmfrleadtime;
        string callmfrduration;
        string calltimeduration;
        /// <summary>
        /// The department is kept as code and name only; there is no department id field here.
        /// </summary>
        string departmentcode;
        string departmentname;

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set
            {
                referencenumber = value;

            }
        }
        /// <summary>
        /// ReferenceDate and ReferenceNumber are set independently; a number with no date reads
        /// back DateTime.MinValue.
        /// </summary>
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set
            {
                referencedate = value;

            }
        }
        /// <summary>
        /// Remarks is free text with no length limit in this class.
        /// </summary>
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;

            }
        }
 
        public string CreatedByCode
        {
            get { return createdbycode; }
            set
            {
                createdbycode = value;

            }
        }
        public string CreatedByName
        {
            get { return createdbyname; }
            set
            {
                createdbyname = value;

            }
        }

        /// <summary>
        /// MfrLeadTime and MfrDuration are separate decimals; neither is computed from StartDate,
        /// EndDate or CompletionDate.
        /// </summary>
        public decimal MfrLeadTime
        {
            get { return mfrleadtime; }
            set
            {
                mfrleadtime = value;

            }
        }
        public decimal MfrDuration
        {
            get { return mfrduration; }
            set
            {
                mfrduration = value;

            }
        }
        public DateTime CompletionDate
        {
            get { return completiondate; }
            set
            {
                completiondate = value;

            }
        }
        /// <summary>
        /// ResStartDate returns the string as set, with no date parsing, so any text, or null, is
        /// accepted.
        /// </summary>
        public string ResStartDate
        {
            get { return resstartdate; }
            set
            {
                resstartdate = value;               
            }
        }
        public string ResEndDate
        {
            get { return resenddate; }
            set
            {
                resenddate = value;               
            }
        }
        /// <summary>
        /// StartDate stores the DateTime with its Kind and time part as given.
        /// </summary>
        public DateTime StartDate
        {
            get { return startdate; }
            set
            {
                startdate = value;

            }
        }
        public DateTime EndDate
        {
            get { return enddate; }
            set
            {
                enddate = value;

            }
        }
        public decimal Duration
        {
            get { return duration; }
            set
            {
                duration = value;

            }
        }
        public decimal CallDuration
        {
            get { return callduration; }
            set
            {
                callduration = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int NestingPlanId
        {
            get { return nestingplanid; }
            set
            {
                nestingplanid = value;

            }
        }
        /// <summary>
        /// ReleaseStatus holds an int that the UI maps through NestingReleaseType.
        /// ReleaseStatusName is stored on its own and is not derived from it.
        /// </summary>
        [UIHint(UIHintValues.Status, typeof(Enum.NestingReleaseType)), UILabel("Release Status")]
        public int ReleaseStatus
        {
            get { return releasestatus; }
            set
            {
                releasestatus = value;

            }
        }
        public string ReleaseStatusName
        {
            get { return releasestatusname; }
            set
            {
                releasestatusname = value;

            }
        }

        /// <summary>
        /// The label texts end with a trailing space, which shows up in the UI as written.
        /// </summary>
        [UILabel("Sheet ItemId ")]
        public int SheetItemId
        {
            get { return sheetitemid; }
            set
            {
                sheetitemid = value;

            }
        }
        [UILabel("Sheet ItemCode ")]
        public string SheetItemCode
        {
            get { return sheetitemcode; }
            set
            {
                sheetitemcode = value;

            }
        }
        [UILabel("Sheet ItemName ")]
        public string SheetItemName
        {
            get { return sheetitemname; }
            set
            {
                sheetitemname = value;

            }
        }
        /// <summary>
        /// ProductionDetailId starts at 0, so a new instance reads 0 here even though most of the
        /// other ids read -1.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int ProductionDetailId
        {
            get { return productiondetailid; }
            set
            {
                productiondetailid = value;

            }
        }

        [UIHint(UIHintValues.ID)]
        public int IndentId
        {
            get { return indentid; }
            set
            {
                indentid = value;

            }
        }
        /// <summary>
        /// StartDate, EndDate, CompletionDate, ReferenceDate, FromDate and ToDate carry no Date
        /// hint, so only this date gets that display treatment.
        /// </summary>
        [UIHint(UIHintValues.Date)]
        public DateTime IndentDate
        {
            get { return indentdate; }
            set
            {
                indentdate = value;

            }
        }
        public string IndentNumber
        {
            get { return indentnumber; }
            set
            {
                indentnumber = value;

            }
        }
        /// <summary>
        /// Nature is shown through IndentNature. NatureName is an independent string.
        /// </summary>
        [UIHint(UIHintValues.Status, typeof(IndentNature))]
        public int Nature
        {
            get { return nature; }
            set
            {
                nature = value;

            }
        }
        public string NatureName
        {
            get { return naturename; }
            set
            {
                naturename = value;

            }
        }
        /// <summary>
        /// DocumentId reads -1 from a new instance; setting 0 stores 0, so after a set the two
        /// values stay distinct.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int DocumentId
        {
            get { return documentid; }
            set
            {
                documentid = value;

            }
        }
        public string DocumentNumber
        {
            get { return documentnumber; }
            set
            {
                documentnumber = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int ProcessId
        {
            get { return processid; }
            set
            {
                processid = value;

            }
        }
        public string ProcessCode
        {
            get { return processcode; }
            set
            {
                processcode = value;

            }
        }
        public string ProcessName
        {
            get { return processname; }
            set
            {
                processname = value;

            }
        }
        /// <summary>
        /// AllocationId starts at -1 and AllocationName at null; there is no allocation code
        /// member.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int AllocationId
        {
            get { return allocationid; }
            set
            {
                allocationid = value;

            }
        }
        public string AllocationName
        {
            get { return allocationname; }
            set
            {
                allocationname = value;

            }
        }
        /// <summary>
        /// WorkCenterId starts at -1; WorkCenterCode and WorkCenterName start at null and are not
        /// filled from it.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int WorkCenterId
        {
            get { return workcenterid; }
            set
            {
                workcenterid = value;

            }
        }
        public string WorkCenterCode
        {
            get { return workcentercode; }
            set
            {
                workcentercode = value;

            }
        }
        public string WorkCenterName
        {
            get { return workcentername; }
            set
            {
                workcentername = value;

            }
        }

        /// <summary>
        /// InchargeId starts at -1 and has code and name beside it; setting the id does not fill
        /// either string.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int InchargeId
        {
            get { return inchargeid; }
            set
            {
                inchargeid = value;

            }
        }
        public string InchargeCode
        {
            get { return inchargecode; }
            set
            {
                inchargecode = value;

            }
        }
        public string InchargeName
        {
            get { return inchargename; }
            set
            {
                inchargename = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set
            {
                indentdetailid = value;

            }
        }
        /// <summary>
        /// ItemId and SheetItemId are separate item ids, both starting at -1; a row may name a
        /// different item for each.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int ItemId
        {
            get { return itemid; }
            set
            {
                itemid = value;

            }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set
            {
                itemcode = value;

            }
        }
        public string ItemName
        {
            get { return itemname; }
            set
            {
                itemname = value;

            }
        }
        /// <summary>
        /// SKUId is kept beside ItemId; the two ids are set independently and nothing checks that
        /// the SKU belongs to the item.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int SKUId
        {
            get { return skuid; }
            set
            {
                skuid = value;

            }
        }
        public string SKUCode
        {
            get { return skucode; }
            set
            {
                skucode = value;

            }
        }
        public string SKUName
        {
            get { return skuname; }
            set
            {
                skuname = value;

            }
        }
        /// <summary>
        /// PartyBranchId and PartyId are separate, both starting at -1; nothing checks that the
        /// branch belongs to the party.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int PartyBranchId
        {
            get { return partybranchid; }
            set
            {
                partybranchid = value;

            }
        }
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set
            {
                partybranchcode = value;

            }
        }
        public string PartyBranchName
        {
            get { return partybranchname; }
            set
            {
                partybranchname = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int PartyId
        {
            get { return partyid; }
            set
            {
                partyid = value;

            }
        }
        public string PartyCode
        {
            get { return partycode; }
            set
            {
                partycode = value;

            }
        }
        public string PartyName
        {
            get { return partyname; }
            set
            {
                partyname = value;

            }
        }
        public decimal PlannedQuantity
        {
            get { return plannedquantity; }
            set
            {
                plannedquantity = value;

            }
        }
        public decimal ProductionQuantity
        {
            get { return productionquantity; }
            set
            {
                productionquantity = value;

            }
        }
        /// <summary>
        /// BalanceQuantity is set by the caller. It is not computed as planned minus production.
        /// </summary>
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set
            {
                balancequantity = value;

            }
        }
        /// <summary>
        /// PendingSheet is a decimal quantity with no link to SheetItemId beyond sitting in the
        /// same row.
        /// </summary>
        public decimal PendingSheet
        {
            get { return pendingsheet; }
            set
            {
                pendingsheet = value;

            }
        }
        /// <summary>
        /// CombineIndentId and SheetItemId are the only id properties here without the ID hint;
        /// SheetItemId has a UILabel instead.
        /// </summary>
        public int CombineIndentId
        {
            get { return combineindentid; }
            set
            {
                combineindentid = value;

            }
        }
        /// <summary>
        /// The filter range is not checked here, so FromDate may be later than ToDate.
        /// </summary>
        public DateTime FromDate
        {
            get { return fromdate; }
            set
            {
                fromdate = value;
            }
        }
        public DateTime ToDate
        {
            get { return todate; }
            set
            {
                todate = value;

            }
        }
        /// <summary>
        /// BomVersion keeps text as given, so a value such as "A" or "1.0" is accepted without
        /// parsing.
        /// </summary>
        public string BomVersion
        {
            get { return bomversion; }
            set
            {
                bomversion = value;

            }
        }
        /// <summary>
        /// A short holds -32768 to 32767; a caller with an int version must cast, and an unchecked
        /// cast of 32768 stores -32768.
        /// </summary>
        public short RoutingVersion
        {
            get { return routingversion; }
            set
            {
                routingversion = value;

            }
        }
        /// <summary>
        /// The Call-prefixed strings are stored without parsing; any text or null is accepted.
        /// </summary>
        public string CallMfrLeadTime
        {
            get { return callmfrleadtime; }
            set
            {
                callmfrleadtime = value;

            }
        }
        public string CallMfrDuration
        {
            get { return callmfrduration; }
            set
            {
                callmfrduration = value;

            }
        }
        public string CallTimeDuration
        {
            get { return calltimeduration; }
            set
            {
                calltimeduration = value;

            }
        }
        public string DepartmentCode
        {
            get { return departmentcode; }
            set
            {
                departmentcode = value;

            }
        }
        public string DepartmentName
        {
            get { return departmentname; }
            set
            {
                departmentname = value;

            }
        }

        /// <summary>
        /// DCQty and IssueQuantity, like the rest, store exactly what is set, including negative
        /// values.
        /// </summary>
        public decimal DCQty
        {
            get { return dcqty; }
            set
            {
                dcqty = value;

            }
        }
        public decimal IssueQuantity
        {
            get { return issuequantity; }
            set
            {
                issuequantity = value;

            }
        }
    }
}
