/*
 * Carries one flat, mutable report row, plus a list of name/value extras keyed by party branch.
 * Every property reads and writes only its own private field, so nothing is computed, parsed or
 * validated here. Dates, times and statuses stay strings exactly as assigned; unset numbers read
 * as 0 and unset strings as null. The fields fall into prefixed groups (Pre, PrePre, Adj,
 * SecondAlloc and SADJ, SSADJ, ThirdAdj, PR and PO closing) that repeat document number, date,
 * quantity, value or creator details. The class extends ReportPaginationDTO, so each row also
 * carries whatever that base declares.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Inspection
{
    /// <summary>
    /// One type serves every row, whatever groups that row fills. A row without some group leaves
    /// those fields at 0 and null, which reads the same as a real zero quantity or an id of 0.
    /// </summary>
    public class SubContractSettlementWithInspectionReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Pre and PrePre each keep an int id plus a string date and number. Nothing here checks
        /// that the three describe the same document.
        /// </summary>
        private int predocumentid;
        /// <summary>
        /// Dates are strings, so sorting rows by them compares characters rather than calendar
        /// order. For example, "9-30" sorts after "10-01" because '9' follows '1'.
        /// </summary>
        private string predocumentdate;
        private string predocumentnumber;

        private int prepredocumentid;
        private string prepredocumentdate;
        private string prepredocumentnumber;

        /// <summary>
        /// The row's own document: id, type name and code, number and date, each set independently
        /// of the others.
        /// </summary>
        private int documentid;
        private string biztransactiontypename;
        private string biztransactiontypecode;
        private string documentnumber;
        private string documentdate;

        /// <summary>
        /// The itemtype string and the type int are unrelated fields; assigning one leaves the
        /// other unchanged.
        /// </summary>
        private string itemtype;
        private int type;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Decimal keeps quantities exact in base ten, so 0.1 + 0.2 equals 0.3 here, unlike with
        /// double. A default of 0 cannot be told apart from a quantity that was set to 0.
        /// </summary>
        private decimal documentquantity;
        private decimal pendingquantity;

        /// <summary>
        /// Ids and names for the party branch and work center sit side by side with no lookup. A
        /// row can hold an id whose name was never filled, or the reverse.
        /// </summary>
        private int partybranchid;
        private int workcenterid;
        private string partybranchname;
        private string workcentername;

        private string uomcode;

        /// <summary>
        /// Rate and value are independent. A row with quantity 10 and rate 2.5 still reads Value 0
        /// until a caller assigns 25.
        /// </summary>
        private string currencycode;
        private decimal rate;

        /// <summary>
        /// This field's name clashes with the setter's implicit parameter, which the Value property
        /// resolves with this.value.
        /// </summary>
        private decimal value;

        /// <summary>
        /// The Adj group repeats the document fields with its own type id, name and code. It also
        /// holds a quantity and pending quantity kept apart from the row's own DocumentQuantity and
        /// PendingQuantity.
        /// </summary>
        private int adjdocumentid;

        private int adjbiztransactiontypeid;
        private string adjbiztransactiontypename;
        private string adjbiztransactiontypecode;

        private string adjdocumentdate;
        private string adjdocumentnumber;
        private decimal adjquantity;
        private decimal adjpendingquantity;

        /// <summary>
        /// The SecondAlloc group repeats the same shape again. Its pending quantity field is
        /// spelled secodadjpendingquantity, matched by the SecodAdjPendingQuantity property.
        /// </summary>
        private int secondallocdocumentid;

        private int secondallocbiztransactiontypeid;
        private string secondallocbiztransactiontypename;
        private string secondallocbiztransactiontypecode;

        private string secondallocdocumentdate;
        private string secondallocdocumentnumber;
        private decimal secondallocadjquantity;
        private decimal secodadjpendingquantity;

        /// <summary>
        /// The pre and sadj fields hold display text for those groups: remarks, creator,
        /// department, time, item code and name, and currency code, all as strings.
        /// </summary>
        private string preremarks;
        private string precreatedby;
        private string predepartmentname;
        private string predocumenttime;
        private string preitemcode;
        private string preitemname;
        private string precurrencycode;

        private string sadjremarks;
        private string sadjcreatedby;
        private string sadjdepartmentname;
        private string sadjdocumenttime;
        private string sadjitemcode;
        private string sadjitemname;
        private string sadjcurrencycode;

        /// <summary>
        /// Both times are strings, so any duration between them must be parsed by the caller. The
        /// two decimals beside them carry amounts with no arithmetic link to rate or value.
        /// </summary>
        private string documenttime;
        private string documentturnovertime;
        private decimal itempostedcost;
        private decimal itembasicvaluefc;

        /// <summary>
        /// Header-level text and quantities. prequantity and preprequantity belong with the Pre and
        /// PrePre groups even though they are declared here.
        /// </summary>
        private string createdbyname;
        private string departmentname;
        private string inchargecode;
        private string inchargename;
        private string remarks;
        private string countryname;
        private decimal prequantity;
        private decimal preprequantity;
        private string entityname;
        private string adjpartyname;
        private string adjpartyreferencenumber;
        private string adjpartyreferencedate;
        private string secondalloccreatedbyname;
        private string secondallocremarks;

        /// <summary>
        /// The SSADJ group has a time, department, value and currency but no id or number field of
        /// its own.
        /// </summary>
        private string ssadjdocumenttime;
        private string ssadjdepartmentname;
        private decimal ssadjvalue;
        private string ssadjcurrencycode;

        /// <summary>
        /// The ThirdAdj group keeps number, date, quantity, value and creator details.
        /// thirdadjcreatedon and thirdadjdocumentcreatedon are two separate strings, and neither is
        /// derived from the other.
        /// </summary>
        private string thirdadjdocumentnumber;
        private string thirdadjdocumentdate;
        private decimal thirdadjquantity;
        private string thirdadjcreatedon;
        private string thirdadjdepartmentname;
        private decimal thirdadjvalue;
        private string thirdadjcreatedbyname;
        private string thirdadjcurrencycode;
        /// <summary>
        /// Each group keeps its own modified time, modified-on and status strings. Updating one
        /// group's status never touches another's.
        /// </summary>
        private string headmodifiedtime;
        private string sadjmodifiedtime;
        private string ssadjmodifiedtime;
        private string thirdadjmodifiedtime;
        private string ssadjmodifiedon;
        private string sadjstatus;
        private string ssadjheadstatus;
        private string thirdadjheadstatus;
        private string headstatus;
        private string paymenttermname;
        private string paymenttermcode;
        private string paymenttermremarks;
        private string adjcostcentername;
        private string thirdadjmodifiedbyname;
        private string thirdadjmodifiedon;
        /// <summary>
        /// The PR and PO closing fields each pair a quantity with number, date, status, department
        /// and person. prclosedby and poclosedbyname are both plain strings despite their different
        /// naming.
        /// </summary>
        private decimal prclosedquantity;
        private string prclosedby;
        private string prcloseddepartmentname;
        private string headdepartmentname;
        private string prclosedstatus;
        private string poclosingnumber;
        private string poclosingdate;
        private decimal poclosedquantity;
        private string poclosedstatus;
        private string pocloseddepartmentname;
        private string poclosedbyname;
        private string thirdadjremarks;
        private string thirdadjpartyreferencenumber;
        private string thirdadjpartyreferencedate;
        /// <summary>
        /// Each value here has a GC counterpart (adjvalue and adjvaluegc, ssadjvalue and
        /// ssadjvaluegc, thirdadjvalue and thirdadjvaluegc). No conversion runs between a pair, so
        /// both must be assigned.
        /// </summary>
        private decimal adjbalancequantity;
        private decimal ssadjvaluegc;
        private decimal thirdadjvaluegc;
        private decimal adjvalue;
        private decimal adjvaluegc;
        private string modifiedon;
        private string sadjmodifiedon;

        private string prclosingnumber;
        private string prclosingdate;

        /// <summary>
        /// Created-on strings for the row document and three groups, kept apart from the
        /// modified-on and date fields.
        /// </summary>
        private string thirdadjdocumentcreatedon;
        private string documentcreatedon;
        private string ssadjdocumentcreatedon;
        private string adjdocumentcreatedon;



        /// <summary>
        /// Properties are declared in a different order and casing from their fields. Each still
        /// returns only the field whose name matches it letter for letter when case is ignored, so
        /// a renamed field must keep that match.
        /// </summary>
        public string POClosedDepartmentName
        {
            get { return pocloseddepartmentname; }
            set { pocloseddepartmentname = value; }
        }


        public string POClosedByName
        {
            get { return poclosedbyname; }
            set { poclosedbyname = value; }
        }


        public string ThirdAdjRemarks
        {
            get { return thirdadjremarks; }
            set { thirdadjremarks = value; }
        }


        public string POClosingNumber
        {
            get { return poclosingnumber; }
            set { poclosingnumber = value; }
        }

        public string POClosingDate
        {
            get { return poclosingdate; }
            set { poclosingdate = value; }
        }

        public decimal POClosedQuantity
        {
            get { return poclosedquantity; }
            set { poclosedquantity = value; }
        }

        public string POClosedStatus
        {
            get { return poclosedstatus; }
            set { poclosedstatus = value; }
        }

        public string PRClosedStatus
        {
            get { return prclosedstatus; }
            set { prclosedstatus = value; }
        }

        public string HeadDepartmentName
        {
            get { return headdepartmentname; }
            set { headdepartmentname = value; }
        }

        public string PRClosedDepartmentName
        {
            get { return prcloseddepartmentname; }
            set { prcloseddepartmentname = value; }
        }

        public string PRClosedBy
        {
            get { return prclosedby; }
            set { prclosedby = value; }
        }

        public decimal PRClosedQuantity
        {
            get { return prclosedquantity; }
            set { prclosedquantity = value; }
        }

        /// <summary>
        /// ThirdADJModifiedOn and ThirdADJModifiedTime read separate fields; setting one leaves the
        /// other as it was.
        /// </summary>
        public string ThirdADJModifiedOn
        {
            get { return thirdadjmodifiedon; }
            set { thirdadjmodifiedon = value; }
        }

        public string ThirdADJModifiedByName
        {
            get { return thirdadjmodifiedbyname; }
            set { thirdadjmodifiedbyname = value; }
        }

        public string AdjCostCenterName
        {
            get { return adjcostcentername; }
            set { adjcostcentername = value; }
        }

        /// <summary>
        /// Status values are free strings with no set of allowed values enforced. Comparing them
        /// with == depends on exact text and case.
        /// </summary>
        public string SADJStatus
        {
            get { return sadjstatus; }
            set { sadjstatus = value; }
        }
        public string HeadStatus
        {
            get { return headstatus; }
            set { headstatus = value; }
        }
        public string SSADJHeadStatus
        {
            get { return ssadjheadstatus; }
            set { ssadjheadstatus = value; }
        }
        public string ThirdADJHeadStatus
        {
            get { return thirdadjheadstatus; }
            set { thirdadjheadstatus = value; }
        }
        public string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }
        public string PaymentTermCode
        {
            get { return paymenttermcode; }
            set { paymenttermcode = value; }
        }
        public string PaymentTermRemarks
        {
            get { return paymenttermremarks; }
            set { paymenttermremarks = value; }
        }

        public string HeadModifiedTime
        {
            get { return headmodifiedtime; }
            set { headmodifiedtime = value; }
        }


        public string SADJModifiedTime
        {
            get { return sadjmodifiedtime; }
            set { sadjmodifiedtime = value; }
        }

        public string SSADJModifiedTime
        {
            get { return ssadjmodifiedtime; }
            set { ssadjmodifiedtime = value; }
        }

        public string ThirdADJModifiedTime
        {
            get { return thirdadjmodifiedtime; }
            set { thirdadjmodifiedtime = value; }
        }

        public string SSADJModifiedOn
        {
            get { return ssadjmodifiedon; }
            set { ssadjmodifiedon = value; }
        }

        public string ThirdAdjDocumentNumber
        {
            get { return thirdadjdocumentnumber; }
            set { thirdadjdocumentnumber = value; }
        }


        public string ThirdAdjDocumentDate
        {
            get { return thirdadjdocumentdate; }
            set { thirdadjdocumentdate = value; }
        }

        public string ThirdADJCreatedOn
        {
            get { return thirdadjcreatedon; }
            set { thirdadjcreatedon = value; }
        }

        public string ThirdADJDepartmentName
        {
            get { return thirdadjdepartmentname; }
            set { thirdadjdepartmentname = value; }
        }

        public string ThirdADJCreatedByName
        {
            get { return thirdadjcreatedbyname; }
            set { thirdadjcreatedbyname = value; }
        }

        public string ThirdADJCurrencyCode
        {
            get { return thirdadjcurrencycode; }
            set { thirdadjcurrencycode = value; }
        }

        public decimal ThirdAdjQuantity
        {
            get { return thirdadjquantity; }
            set { thirdadjquantity = value; }
        }

        public decimal ThirdADJValue
        {
            get { return thirdadjvalue; }
            set { thirdadjvalue = value; }
        }

        public string SSADJDocumentTime
        {
            get { return ssadjdocumenttime; }
            set { ssadjdocumenttime = value; }
        }

        public string SSADJDepartmentName
        {
            get { return ssadjdepartmentname; }
            set { ssadjdepartmentname = value; }
        }

        public string EntityName
        {
            get { return entityname; }
            set { entityname = value; }
        }

        public string SSADJCurrencyCode
        {
            get { return ssadjcurrencycode; }
            set { ssadjcurrencycode = value; }
        }

        public decimal SSADJValue
        {
            get { return ssadjvalue; }
            set { ssadjvalue = value; }
        }

        public string AdjPartyReferenceNumber
        {
            get { return adjpartyreferencenumber; }
            set { adjpartyreferencenumber = value; }
        }

        public string AdjPartyReferenceDate
        {
            get { return adjpartyreferencedate; }
            set { adjpartyreferencedate = value; }
        }

        public string AdjPartyName
        {
            get { return adjpartyname; }
            set { adjpartyname = value; }
        }

        public string SecondAllocCreatedByName
        {
            get { return secondalloccreatedbyname; }
            set { secondalloccreatedbyname = value; }
        }

        public string SecondAllocRemarks
        {
            get { return secondallocremarks; }
            set { secondallocremarks = value; }
        }

        /// <summary>
        /// A row with no Pre document reads PreDocumentId as 0, which callers cannot tell from a
        /// real id of 0.
        /// </summary>
        public int PreDocumentId
        {
            get { return predocumentid; }
            set { predocumentid = value; }
        }

        public string PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }

        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }



        public int PrePreDocumentId
        {
            get { return prepredocumentid; }
            set { prepredocumentid = value; }
        }

        public string PrePreDocumentDate
        {
            get { return prepredocumentdate; }
            set { prepredocumentdate = value; }
        }

        public string PrePreDocumentNumber
        {
            get { return prepredocumentnumber; }
            set { prepredocumentnumber = value; }
        }




        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        /// <summary>
        /// BIZTransactionTypeName and BIZTransactionTypeCode are two strings with no lookup between
        /// them, so setting the code does not fill the name.
        /// </summary>
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public string DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }


        public string ItemType
        {
            get { return itemtype; }
            set { itemtype = value; }
        }

        /// <summary>
        /// Type is a bare int with no enum here, so any int is accepted, including negative ones.
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        /// <summary>
        /// DocumentQuantity and PendingQuantity are stored apart. PendingQuantity is not reduced
        /// when quantities in the Adj or later groups are set.
        /// </summary>
        public decimal DocumentQuantity
        {
            get { return documentquantity; }
            set { documentquantity = value; }
        }

        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }



        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }



        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        /// <summary>
        /// In the getter, value names the field because getters have no implicit parameter. The
        /// setter needs this.value: a bare value = value would assign the parameter to itself and
        /// leave the field at 0.
        /// </summary>
        public decimal Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// AdjDocumentId and AdjBIZTransactionTypeId are ints with no tie to DocumentId, so the Adj
        /// fields can carry any id a caller assigns.
        /// </summary>
        public int AdjDocumentId
        {
            get { return adjdocumentid; }
            set { adjdocumentid = value; }
        }

        public int AdjBIZTransactionTypeId
        {
            get { return adjbiztransactiontypeid; }
            set { adjbiztransactiontypeid = value; }
        }

        public string AdjBIZTransactionTypeName
        {
            get { return adjbiztransactiontypename; }
            set { adjbiztransactiontypename = value; }
        }

        public string AdjBIZTransactionTypeCode
        {
            get { return adjbiztransactiontypecode; }
            set { adjbiztransactiontypecode = value; }
        }


        public string AdjDocumentDate
        {
            get { return adjdocumentdate; }
            set { adjdocumentdate = value; }
        }

        public string AdjDocumentNumber
        {
            get { return adjdocumentnumber; }
            set { adjdocumentnumber = value; }
        }

        public decimal AdjQuantity
        {
            get { return adjquantity; }
            set { adjquantity = value; }
        }

        public decimal AdjPendingQuantity
        {
            get { return adjpendingquantity; }
            set { adjpendingquantity = value; }
        }

        public int SecondAllocDocumentId
        {
            get { return secondallocdocumentid; }
            set { secondallocdocumentid = value; }
        }

        public int SecondAllocBIZTransactionTypeId
        {
            get { return secondallocbiztransactiontypeid; }
            set { secondallocbiztransactiontypeid = value; }
        }

        public string SecondAllocBIZTransactionTypeName
        {
            get { return secondallocbiztransactiontypename; }
            set { secondallocbiztransactiontypename = value; }
        }

        public string SecondAllocBIZTransactionTypeCode
        {
            get { return secondallocbiztransactiontypecode; }
            set { secondallocbiztransactiontypecode = value; }
        }


        public string SecondAllocDocumentDate
        {
            get { return secondallocdocumentdate; }
            set { secondallocdocumentdate = value; }
        }

        public string SecondAllocDocumentNumber
        {
            get { return secondallocdocumentnumber; }
            set { secondallocdocumentnumber = value; }
        }

        public decimal SecondAllocAdjQuantity
        {
            get { return secondallocadjquantity; }
            set { secondallocadjquantity = value; }
        }

        public decimal SecodAdjPendingQuantity
        {
            get { return secodadjpendingquantity; }
            set { secodadjpendingquantity = value; }
        }

        public string PreRemarks
        {
            get { return preremarks; }
            set { preremarks = value; }
        }

        public string PreCreatedBy
        {
            get { return precreatedby; }
            set { precreatedby = value; }
        }

        public string PreDepartmentName
        {
            get { return predepartmentname; }
            set { predepartmentname = value; }
        }

        public string PreDocumentTime
        {
            get { return predocumenttime; }
            set { predocumenttime = value; }
        }


        public string PreItemCode
        {
            get { return preitemcode; }
            set { preitemcode = value; }
        }

        public string PreItemName
        {
            get { return preitemname; }
            set { preitemname = value; }
        }

        public string PreCurrencyCode
        {
            get { return precurrencycode; }
            set { precurrencycode = value; }
        }

        public string SADJRemarks
        {
            get { return sadjremarks; }
            set { sadjremarks = value; }
        }

        public string SADJCreatedBy
        {
            get { return sadjcreatedby; }
            set { sadjcreatedby = value; }
        }

        public string SADJDepartmentName
        {
            get { return sadjdepartmentname; }
            set { sadjdepartmentname = value; }
        }

        public string SADJDocumentTime
        {
            get { return sadjdocumenttime; }
            set { sadjdocumenttime = value; }
        }


        public string SADJItemCode
        {
            get { return sadjitemcode; }
            set { sadjitemcode = value; }
        }

        public string SADJItemName
        {
            get { return sadjitemname; }
            set { sadjitemname = value; }
        }

        public string SADJCurrencyCode
        {
            get { return sadjcurrencycode; }
            set { sadjcurrencycode = value; }
        }

        public string DocumentTime
        {
            get { return documenttime; }
            set { documenttime = value; }
        }

        public string DocumentTurnOverTime
        {
            get { return documentturnovertime; }
            set { documentturnovertime = value; }
        }

        /// <summary>
        /// ItemPostedCost and ItemBasicValueFc are decimals independent of Rate and Value. A row
        /// can carry all four with no arithmetic tying them.
        /// </summary>
        public decimal ItemPostedCost
        {
            get { return itempostedcost; }
            set { itempostedcost = value; }
        }

        public decimal ItemBasicValueFc
        {
            get { return itembasicvaluefc; }
            set { itembasicvaluefc = value; }
        }

        public string CreatedByName
        {
            get { return createdbyname; }
            set { createdbyname = value; }
        }

        public string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }

        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public string CountryName
        {
            get { return countryname; }
            set { countryname = value; }
        }

        public decimal PrePreQuantity
        {
            get { return preprequantity; }
            set { preprequantity = value; }
        }

        public decimal PreQuantity
        {
            get { return prequantity; }
            set { prequantity = value; }
        }


        public string PRClosingNumber
        {
            get { return prclosingnumber; }
            set { prclosingnumber = value; }
        }

        public string PRClosingDate
        {
            get { return prclosingdate; }
            set { prclosingdate = value; }
        }


        public string ThirdAdjPartyReferenceNumber
        {
            get { return thirdadjpartyreferencenumber; }
            set { thirdadjpartyreferencenumber = value; }
        }

        public string ThirdAdjPartyReferenceDate
        {
            get { return thirdadjpartyreferencedate; }
            set { thirdadjpartyreferencedate = value; }
        }

        /// <summary>
        /// AdjBalanceQuantity is stored, not derived. AdjQuantity 10 with AdjPendingQuantity 4
        /// still leaves it at 0 until it is assigned.
        /// </summary>
        public decimal AdjBalanceQuantity
        {
            get { return adjbalancequantity; }
            set { adjbalancequantity = value; }
        }

        public decimal SSADJValueGC
        {
            get { return ssadjvaluegc; }
            set { ssadjvaluegc = value; }
        }

        public decimal ThirdADJValueGC
        {
            get { return thirdadjvaluegc; }
            set { thirdadjvaluegc = value; }
        }

        public decimal AdjValue
        {
            get { return adjvalue; }
            set { adjvalue = value; }
        }

        public decimal AdjValueGC
        {
            get { return adjvaluegc; }
            set { adjvaluegc = value; }
        }

        /// <summary>
        /// ModifiedOn and SADJModifiedOn are plain strings; nothing here compares them or orders
        /// groups by time.
        /// </summary>
        public string ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }

        public string SADJModifiedOn
        {
            get { return sadjmodifiedon; }
            set { sadjmodifiedon = value; }
        }



        public string SSADJDocumentCreatedOn
        {
            get { return ssadjdocumentcreatedon; }
            set { ssadjdocumentcreatedon = value; }
        }

        /// <summary>
        /// DocumentCreatedOn is separate from DocumentDate and DocumentTime, so setting one leaves
        /// the others as they were.
        /// </summary>
        public string DocumentCreatedOn
        {
            get { return documentcreatedon; }
            set { documentcreatedon = value; }
        }

        public string ThirdADJDocumentCreatedOn
        {
            get { return thirdadjdocumentcreatedon; }
            set { thirdadjdocumentcreatedon = value; }
        }
        public string ADJDocumentCreatedOn
        {
            get { return adjdocumentcreatedon; }
            set { adjdocumentcreatedon = value; }
        }
        /// <summary>
        /// A new empty list is created for every instance, so a fresh row's PartyBranchAddonDTOs is
        /// empty rather than null. Having no access modifier, this field is private.
        /// </summary>
        List<SubContractSettlementWithInspectionReportPartyBranchAddonDTO> partybranchaddondtos = new List<SubContractSettlementWithInspectionReportPartyBranchAddonDTO>();
        /// <summary>
        /// The getter hands out the same list object each time, so adding items through it changes
        /// this row. The setter swaps in the given list, and assigning null makes later reads
        /// return null.
        /// </summary>
        public List<SubContractSettlementWithInspectionReportPartyBranchAddonDTO> PartyBranchAddonDTOs
        {
            get { return partybranchaddondtos; }
            set { partybranchaddondtos = value; }
        }
    }

    /// <summary>
    /// One extra name/value pair for a party branch. A row may hold several with the same
    /// PartyBranchId, and FieldValue stays a string whatever it represents.
    /// </summary>
    public class SubContractSettlementWithInspectionReportPartyBranchAddonDTO
    {
        /// <summary>
        /// partybranchid is matched to a row's PartyBranchId only by callers; nothing here checks
        /// that the two agree.
        /// </summary>
        private int partybranchid;
        private string fieldname;
        private string fieldvalue;

        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        public string FieldName
        {
            get { return fieldname; }
            set { fieldname = value; }
        }

        public string FieldValue
        {
            get { return fieldvalue; }
            set { fieldvalue = value; }
        }
    }


}
