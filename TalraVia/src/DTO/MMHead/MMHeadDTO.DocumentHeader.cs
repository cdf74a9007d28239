/*
 * Holds the header data of one document as a plain mutable record. Each value lives in a private
 * field with a starting value and is read or replaced only through a virtual pass-through
 * property, with no validation, conversion or computation anywhere. Referenced records are carried
 * as id, code and name groups whose id mostly starts at -1. Amounts appear in three parallel sets
 * (unsuffixed, FC and GC) that nothing here keeps consistent. Line items, charges, add-ons,
 * voucher allocations, instruments and uploads hang off the header as lists created empty with
 * each instance. Default dates are read from the clock once, at construction, so the only ordering
 * rule is to set a value before relying on it.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Base;
using Evrenia.DevadminDAL.DTO.Enum;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.FrameworkDAL.DTO.Alfresco;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Declares no constructor, method or event, so a new instance is fully set up by its field
    /// initializers. Every property is virtual, which lets a derived type override an accessor and
    /// bypass the private backing field entirely. The fields themselves have no access modifier, so
    /// they are private and can only be reached through the properties.
    /// </summary>
    public class MMHeadDTO : FinalRootFrame
    {
        /// <summary>
        /// Has no initializer, so a fresh instance reports MMHeadId as 0, whereas most reference
        /// ids further down start at -1. A check that tells whether a fresh header already has an
        /// id therefore sees 0 here, not -1.
        /// </summary>
        int mmheadid;

        public virtual int MMHeadId
        {
            get { return mmheadid; }
            set { mmheadid = value; }
        }

        //BizTransactionTypeId biztransactiontypeid
        int biztransactiontypeid = -1;
        /// <summary>
        /// Starts at -1, like the other ids introduced by the section comments. The setter stores
        /// any int, including 0 or other negative numbers, and never checks that a matching record
        /// exists.
        /// </summary>
        public virtual int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        string biztransactiontypecode;
        /// <summary>
        /// The code and name next to an id are independent copies. Assigning BizTransactionTypeId
        /// leaves BizTransactionTypeCode and BizTransactionTypeName as they were, so the three can
        /// disagree until a caller fills all of them. The same holds for every id, code and name
        /// group in this class.
        /// </summary>
        public virtual string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        string biztransactiontypename;
        public virtual string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        /// <summary>
        /// Byte fields with no initializer, such as this one and the selection, allocation and
        /// packing-quantity bytes below, start at 0. They accept any value from 0 to 255, because
        /// no enum type or range check limits them here.
        /// </summary>
        byte biztransactiontypenogenerationtype;
        public virtual byte BizTransactionTypeNOGenerationType
        {
            get { return biztransactiontypenogenerationtype; }
            set { biztransactiontypenogenerationtype = value; }
        }
        /// <summary>
        /// Unlike BizTransactionTypeId, this class id and BizTransactionTypeSelectionClassId have
        /// no initializer. Both start at 0 rather than -1, so a test for an unset value has to use
        /// the value each field actually starts with.
        /// </summary>
        int biztransactiontypebiztransactiontypeclassid;
        public virtual int BizTransactionTypeBIZTransactionTypeClassId
        {
            get { return biztransactiontypebiztransactiontypeclassid; }
            set { biztransactiontypebiztransactiontypeclassid = value; }
        }
        byte biztransactiontypeselectiontype;
        public virtual byte BizTransactionTypeSelectionType
        {
            get { return biztransactiontypeselectiontype; }
            set { biztransactiontypeselectiontype = value; }
        }
        byte biztransactiontypeisallocation;
        public virtual byte BizTransactionTypeIsAllocation
        {
            get { return biztransactiontypeisallocation; }
            set { biztransactiontypeisallocation = value; }
        }
        int biztransactiontypeselectionclassid;
        public virtual int BizTransactionTypeSelectionClassId
        {
            get { return biztransactiontypeselectionclassid; }
            set { biztransactiontypeselectionclassid = value; }
        }
        byte biztransactiontypeispackingquantity;
        public virtual byte BizTransactionTypeIsPackingQuantity
        {
            get { return biztransactiontypeispackingquantity; }
            set { biztransactiontypeispackingquantity = value; }
        }
        
        //OUId ouid 
        int ouid = -1;
        /// <summary>
        /// The operating-unit group holds only id, code and name here. OuShortName and
        /// OuAlternatePhoneNumber sit far below, start as empty strings rather than null, and are
        /// not filled when OUId is assigned.
        /// </summary>
        public virtual int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }
        string oucode;
        public virtual string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }
        string ouname;
        public virtual string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        //PeriodId mmheadperiodid 
        int mmheadperiodid = -1;
        /// <summary>
        /// The period id and MMHeadDate are stored separately. Nothing here derives the period from
        /// the date or checks that the date falls inside the period, so either can be changed
        /// without touching the other.
        /// </summary>
        public virtual int MMHeadPeriodId
        {
            get { return mmheadperiodid; }
            set { mmheadperiodid = value; }
        }
        /// <summary>
        /// DateTime.UtcNow is read once per instance while field initializers run. The stored value
        /// has Kind Utc and stays fixed until assigned, so reading the property twice gives the
        /// same instant. Two instances built a second apart differ by that second.
        /// MMHeadReferenceDate and MMHeadPartyReferenceDate are defaulted the same way.
        /// </summary>
        DateTime mmheaddate = DateTime.UtcNow;
        public virtual DateTime MMHeadDate
        {
            get { return mmheaddate; }
            set { mmheaddate = value; }
        }
        /// <summary>
        /// Strings with no initializer, such as MMHeadNumber, start as null. Strings given an
        /// empty-string initializer, such as MMHeadRemarks, start as empty. Code that reads these
        /// properties has to accept both forms of absent text, because the class mixes them.
        /// </summary>
        string mmheadnumber;
        public virtual string MMHeadNumber
        {
            get { return mmheadnumber; }
            set { mmheadnumber = value; }
        }
        string mmheadreferencenumber;
        public virtual string MMHeadReferenceNumber
        {
            get { return mmheadreferencenumber; }
            set { mmheadreferencenumber = value; }
        }
        DateTime mmheadreferencedate = DateTime.UtcNow;
        public virtual DateTime MMHeadReferenceDate
        {
            get { return mmheadreferencedate; }
            set { mmheadreferencedate = value; }
        }

        //PartyId partyid 
        int partyid = -1;
        public virtual int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        string partycode;
        public virtual string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        string partyname;
        public virtual string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        decimal creditlimit;
        /// <summary>
        /// CreditLimit is a decimal while the document totals below are doubles, and C# has no
        /// implicit conversion between the two. Comparing a limit of 1000m with an MMHeadValue of
        /// 1250.5 therefore needs an explicit cast, for example (decimal)1250.5 &gt; 1000m, which
        /// is true.
        /// </summary>
        public virtual decimal CreditLimit
        {
            get { return creditlimit; }
            set { creditlimit = value; }
        }

        //PartyBranchId partybranchid 
        int partybranchid = -1;
        public virtual int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        string partybranchcode;
        public virtual string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        string partybranchname;
        public virtual string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        //PartyContactId partycontactid 
        int partycontactid = -1;
        /// <summary>
        /// The contact group carries a mail id but no phone number. PartyContactNumber and
        /// MailContactNumber are separate string fields further down, both starting null, and they
        /// are not filled when PartyContactId changes.
        /// </summary>
        public virtual int PartyContactId
        {
            get { return partycontactid; }
            set { partycontactid = value; }
        }
        string partycontactname;
        public virtual string PartyContactName
        {
            get { return partycontactname; }
            set { partycontactname = value; }
        }
        string partycontactmailid;
        public virtual string PartyContactMailId
        {
            get { return partycontactmailid; }
            set { partycontactmailid = value; }
        }

        string mmheadpartyreferencenumber;
        /// <summary>
        /// The party's own reference number and date are stored apart from MMHeadReferenceNumber
        /// and MMHeadReferenceDate. Setting one pair leaves the other unchanged. The number starts
        /// null while its date starts at the construction instant, so a fresh instance has a date
        /// but no number.
        /// </summary>
        public virtual string MMHeadPartyReferenceNumber
        {
            get { return mmheadpartyreferencenumber; }
            set { mmheadpartyreferencenumber = value; }
        }
        DateTime mmheadpartyreferencedate = DateTime.UtcNow;
        public virtual DateTime MMHeadPartyReferenceDate
        {
            get { return mmheadpartyreferencedate; }
            set { mmheadpartyreferencedate = value; }
        }

        //PartyAgentId partyagentid 
        int partyagentid = -1;
        public virtual int PartyAgentId
        {
            get { return partyagentid; }
            set { partyagentid = value; }
        }
        string partyagentcode;
        public virtual string PartyAgentCode
        {
            get { return partyagentcode; }
            set { partyagentcode = value; }
        }
        string partyagentname;
        public virtual string PartyAgentName
        {
            get { return partyagentname; }
            set { partyagentname = value; }
        }

        //SubLedgerLinkId subledgerlinkid 
        int subledgerlinkid = -1;
        /// <summary>
        /// The sub-ledger link id, code and name follow the same -1, null, null starting pattern as
        /// the party group above. Nothing here ties this link to PartyId.
        /// </summary>
        public virtual int SubLedgerLinkId
        {
            get { return subledgerlinkid; }
            set { subledgerlinkid = value; }
        }
        string subledgerlinkcode;
        public virtual string SubLedgerLinkCode
        {
            get { return subledgerlinkcode; }
            set { subledgerlinkcode = value; }
        }
        string subledgerlinkname;
        public virtual string SubLedgerLinkName
        {
            get { return subledgerlinkname; }
            set { subledgerlinkname = value; }
        }

        //BillToAddressId billtoaddressid 
        int billtoaddressid = -1;
        /// <summary>
        /// The bill-to block keeps copied text next to BillToAddressId: five address lines, zip,
        /// city, country name and region. Changing only the id leaves that text describing the
        /// previous address.
        /// </summary>
        public virtual int BillToAddressId
        {
            get { return billtoaddressid; }
            set { billtoaddressid = value; }
        }
        string billtoaddressline1;
        public virtual string BillToAddressLine1
        {
            get { return billtoaddressline1; }
            set { billtoaddressline1 = value; }
        }
        string billtoaddressline2;
        public virtual string BillToAddressLine2
        {
            get { return billtoaddressline2; }
            set { billtoaddressline2 = value; }
        }
        string billtoaddressline3;
        public virtual string BillToAddressLine3
        {
            get { return billtoaddressline3; }
            set { billtoaddressline3 = value; }
        }
        string billtoaddressline4;
        public virtual string BillToAddressLine4
        {
            get { return billtoaddressline4; }
            set { billtoaddressline4 = value; }
        }
        string billtoaddressline5;
        public virtual string BillToAddressLine5
        {
            get { return billtoaddressline5; }
            set { billtoaddressline5 = value; }
        }
        int billtoaddressobjectid;
        /// <summary>
        /// BillToAddressObjectId has no initializer and starts at 0, while BillToAddressId starts
        /// at -1. ShipToAddressObjectId follows the same pattern, so the two kinds of id in an
        /// address block start with different values.
        /// </summary>
        public virtual int BillToAddressObjectId
        {
            get { return billtoaddressobjectid; }
            set { billtoaddressobjectid = value; }
        }
        string billtoaddresszipcode;
        public virtual string BillToAddressZipCode
        {
            get { return billtoaddresszipcode; }
            set { billtoaddresszipcode = value; }
        }
        string billtoaddresscityname;
        public virtual string BillToAddressCityName
        {
            get { return billtoaddresscityname; }
            set { billtoaddresscityname = value; }
        }
        string billtoaddresscountryname;
        public virtual string BillToAddressCountryName
        {
            get { return billtoaddresscountryname; }
            set { billtoaddresscountryname = value; }
        }

        //StandardRegionId billtoaddressstandardregionid 
        int billtoaddressstandardregionid = -1;
        /// <summary>
        /// The standard region has its own id and name inside the bill-to block. They are
        /// independent of BillToAddressCountryName and of the CountryId group, so a region can be
        /// set without any country being set.
        /// </summary>
        public virtual int BillToAddressStandardRegionId
        {
            get { return billtoaddressstandardregionid; }
            set { billtoaddressstandardregionid = value; }
        }
        string billtoaddressstandardregionname;
        public virtual string BillToAddressStandardRegionName
        {
            get { return billtoaddressstandardregionname; }
            set { billtoaddressstandardregionname = value; }
        }

        //AddressId shiptoaddressid
        int shiptoaddressid = -1;
        /// <summary>
        /// The ship-to block mirrors the bill-to block field for field, but it is stored
        /// separately. Nothing copies one block into the other, so a document whose two addresses
        /// are the same needs both blocks filled.
        /// </summary>
        public virtual int ShipToAddressId
        {
            get { return shiptoaddressid; }
            set { shiptoaddressid = value; }
        }
        string shiptoaddressline1;
        public virtual string ShipToAddressLine1
        {
            get { return shiptoaddressline1; }
            set { shiptoaddressline1 = value; }
        }
        string shiptoaddressline2;
        public virtual string ShipToAddressLine2
        {
            get { return shiptoaddressline2; }
            set { shiptoaddressline2 = value; }
        }
        string shiptoaddressline3;
        public virtual string ShipToAddressLine3
        {
            get { return shiptoaddressline3; }
            set { shiptoaddressline3 = value; }
        }
        string shiptoaddressline4;
        public virtual string ShipToAddressLine4
        {
            get { return shiptoaddressline4; }
            set { shiptoaddressline4 = value; }
        }
        string shiptoaddressline5;
        public virtual string ShipToAddressLine5
        {
            get { return shiptoaddressline5; }
            set { shiptoaddressline5 = value; }
        }
        int shiptoaddressobjectid;
        public virtual int ShipToAddressObjectId
        {
            get { return shiptoaddressobjectid; }
            set { shiptoaddressobjectid = value; }
        }
        string shiptoaddresszipcode;
        public virtual string ShipToAddressZipCode
        {
            get { return shiptoaddresszipcode; }
            set { shiptoaddresszipcode = value; }
        }
        string shiptoaddresscityname;
        public virtual string ShipToAddressCityName
        {
            get { return shiptoaddresscityname; }
            set { shiptoaddresscityname = value; }
        }
        string shiptoaddresscountryname;
        public virtual string ShipToAddressCountryName
        {
            get { return shiptoaddresscountryname; }
            set { shiptoaddresscountryname = value; }
        }

        //StandardRegionId shiptoaddressstandardregionid
        int shiptoaddressstandardregionid = -1;
        public virtual int ShipToAddressStandardRegionId
        {
            get { return shiptoaddressstandardregionid; }
            set { shiptoaddressstandardregionid = value; }
        }
        string shiptoaddressstandardregionname;
        public virtual string ShipToAddressStandardRegionName
        {
            get { return shiptoaddressstandardregionname; }
            set { shiptoaddressstandardregionname = value; }
        }

        //StoreId storeid
        int storeid = -1;
        /// <summary>
        /// StoreId, FromStoreId and ToStoreId are three independent groups, each starting at -1
        /// with null code and name. Assigning one leaves the other two unchanged, and nothing here
        /// checks that the from and to stores differ.
        /// </summary>
        public virtual int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        string storecode;
        public virtual string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }
        string storename;
        public virtual string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }

        //StoreId fromstoreid 
        int fromstoreid = -1;
        public virtual int FromStoreId
        {
            get { return fromstoreid; }
            set { fromstoreid = value; }
        }
        string fromstorecode;
        public virtual string FromStoreCode
        {
            get { return fromstorecode; }
            set { fromstorecode = value; }
        }
        string fromstorename;
        public virtual string FromStoreName
        {
            get { return fromstorename; }
            set { fromstorename = value; }
        }

        //StoreId tostoreid 
        int tostoreid = -1;
        public virtual int ToStoreId
        {
            get { return tostoreid; }
            set { tostoreid = value; }
        }
        string tostorecode;
        public virtual string ToStoreCode
        {
            get { return tostorecode; }
            set { tostorecode = value; }
        }
        string tostorename;
        public virtual string ToStoreName
        {
            get { return tostorename; }
            set { tostorename = value; }
        }

        //DepartmentId departmentid 
        int departmentid = -1;
        /// <summary>
        /// The department group follows the same -1 id and null code and name pattern.
        /// BudgetDepartmentInchargeId, further down, is a separate field that is not derived from
        /// DepartmentId.
        /// </summary>
        public virtual int DepartmentId
        {
            get { return departmentid; }
            set { departmentid = value; }
        }
        string departmentcode;
        public virtual string DepartmentCode
        {
            get { return departmentcode; }
            set { departmentcode = value; }
        }
        string departmentname;
        public virtual string DepartmentName
        {
            get { return departmentname; }
            set { departmentname = value; }
        }

        //DocumentAllocationId allocationid 
        int allocationid = -1;
        /// <summary>
        /// AllocationId and GenerateAllocationId are separate id and name pairs, both starting at
        /// -1. Nothing here links them, and neither is filled from the
        /// BizTransactionTypeIsAllocation byte.
        /// </summary>
        public virtual int AllocationId
        {
            get { return allocationid; }
            set { allocationid = value; }
        }
        string allocationname;
        public virtual string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
        double mmheadtotalquantity;
        /// <summary>
        /// The totals from here to MMHeadValue are plain stored doubles. Each getter returns the
        /// last value assigned and never sums MMDetailArray or MMChargesArray. After lines are
        /// added or edited, these totals keep their old values until a caller writes new ones.
        /// </summary>
        public virtual double MMHeadTotalQuantity
        {
            get { return mmheadtotalquantity; }
            set { mmheadtotalquantity = value; }
        }
        double mmheadtotalpacks;
        public virtual double MMHeadTotalPacks
        {
            get { return mmheadtotalpacks; }
            set { mmheadtotalpacks = value; }
        }
        double mmheadtotalitembasicvalue;
        /// <summary>
        /// The item and other amounts are each split into a plus total and a minus total held in
        /// separate fields, all starting at 0.0. No accessor combines them into
        /// MMHeadTotalNetValue. Assigning the plus total of 180 leaves the net exactly as it was.
        /// </summary>
        public virtual double MMHeadTotalItemBasicValue
        {
            get { return mmheadtotalitembasicvalue; }
            set { mmheadtotalitembasicvalue = value; }
        }
        double mmheadtotalitemamountplus;
        public virtual double MMHeadTotalItemAmountPlus
        {
            get { return mmheadtotalitemamountplus; }
            set { mmheadtotalitemamountplus = value; }
        }
        double mmheadtotalitemamountminus;
        public virtual double MMHeadTotalItemAmountMinus
        {
            get { return mmheadtotalitemamountminus; }
            set { mmheadtotalitemamountminus = value; }
        }
        double mmheadtotalotheramountplus;
        public virtual double MMHeadTotalOtherAmountPlus
        {
            get { return mmheadtotalotheramountplus; }
            set { mmheadtotalotheramountplus = value; }
        }
        double mmheadtotalotheramountminus;
        public virtual double MMHeadTotalOtherAmountMinus
        {
            get { return mmheadtotalotheramountminus; }
            set { mmheadtotalotheramountminus = value; }
        }
        double mmheadtotalnetvalue;
        public virtual double MMHeadTotalNetValue
        {
            get { return mmheadtotalnetvalue; }
            set { mmheadtotalnetvalue = value; }
        }
        double mmheadroundoff;
        /// <summary>
        /// The round-off and MMHeadValue are stored independently as well. Setting the round-off
        /// does not shift MMHeadValue, and setting MMHeadValue does not recompute the round-off.
        /// </summary>
        public virtual double MMHeadRoundOff
        {
            get { return mmheadroundoff; }
            set { mmheadroundoff = value; }
        }
        double mmheadvalue;
        public virtual double MMHeadValue
        {
            get { return mmheadvalue; }
            set { mmheadvalue = value; }
        }

        double mmheadcostvalue;
        /// <summary>
        /// MMHeadCostValue and MMHeadRealisationValue are doubles starting at 0.0. Their FC and GC
        /// counterparts live in other fields, MMHeadDocumentRealisationValueFC,
        /// DocumentRealisationValueGC and DocumentCostValueGC, and none of them is derived from
        /// another.
        /// </summary>
        public virtual double MMHeadCostValue
        {
            get { return mmheadcostvalue; }
            set { mmheadcostvalue = value; }
        }
        double mmheadrealisationvalue;
        public virtual double MMHeadRealisationValue
        {
            get { return mmheadrealisationvalue; }
            set { mmheadrealisationvalue = value; }
        }

        //CurrencyId currencyid 
        int currencyid = -1;
        /// <summary>
        /// The currency group has an id and a code but no name field. CurrencyDecimal, further
        /// down, is a separate string that is not filled when CurrencyId is assigned.
        /// </summary>
        public virtual int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }
        string currencycode;
        public virtual string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }
        /// <summary>
        /// Starts at 1, unlike the other doubles here, which start at 0.0. Before any currency is
        /// chosen, a value multiplied or divided by this factor is therefore unchanged, for example
        /// 250.0 * 1 = 250.0 and 250.0 / 1 = 250.0.
        /// </summary>
        double mmheadcurrencyconversion = 1;
        public virtual double MMHeadCurrencyConversion
        {
            get { return mmheadcurrencyconversion; }
            set { mmheadcurrencyconversion = value; }
        }

        double mmheadtotalitembasicvaluefc;
        /// <summary>
        /// The FC totals shadow the unsuffixed totals one for one, but nothing multiplies or
        /// divides by MMHeadCurrencyConversion to fill them. After MMHeadValue is set to 500,
        /// MMHeadValueFC still reads 0 until it is assigned as well.
        /// </summary>
        public virtual double MMHeadTotalItemBasicValueFC
        {
            get { return mmheadtotalitembasicvaluefc; }
            set { mmheadtotalitembasicvaluefc = value; }
        }
        double mmheadtotalitemamountplusfc;
        public virtual double MMHeadTotalItemAmountPlusFC
        {
            get { return mmheadtotalitemamountplusfc; }
            set { mmheadtotalitemamountplusfc = value; }
        }
        double mmheadtotalitemamountminusfc;
        public virtual double MMHeadTotalItemAmountMinusFC
        {
            get { return mmheadtotalitemamountminusfc; }
            set { mmheadtotalitemamountminusfc = value; }
        }
        double mmheadtotalotheramountplusfc;
        public virtual double MMHeadTotalOtherAmountPlusFC
        {
            get { return mmheadtotalotheramountplusfc; }
            set { mmheadtotalotheramountplusfc = value; }
        }
        double mmheadtotalotheramountminusfc;
        public virtual double MMHeadTotalOtherAmountMinusFC
        {
            get { return mmheadtotalotheramountminusfc; }
            set { mmheadtotalotheramountminusfc = value; }
        }
        double mmheadtotalnetvaluefc;
        public virtual double MMHeadTotalNetValueFC
        {
            get { return mmheadtotalnetvaluefc; }
            set { mmheadtotalnetvaluefc = value; }
        }
        double mmheadroundofffc;
        public virtual double MMHeadRoundOffFC
        {
            get { return mmheadroundofffc; }
            set { mmheadroundofffc = value; }
        }
        double mmheadvaluefc;
        public virtual double MMHeadValueFC
        {
            get { return mmheadvaluefc; }
            set { mmheadvaluefc = value; }
        }

     

        double mmheadtotalgrossweight;
        /// <summary>
        /// Gross, tare and net weight are separate doubles. Setting a gross of 1200 and a tare of
        /// 200 leaves MMHeadTotalNetWeight at 0 rather than 1000 until a caller stores the
        /// difference itself.
        /// </summary>
        public virtual double MMHeadTotalGrossWeight
        {
            get { return mmheadtotalgrossweight; }
            set { mmheadtotalgrossweight = value; }
        }
        double mmheadtotaltareweight;
        public virtual double MMHeadTotalTareWeight
        {
            get { return mmheadtotaltareweight; }
            set { mmheadtotaltareweight = value; }
        }
        double mmheadtotalnetweight;
        public virtual double MMHeadTotalNetWeight
        {
            get { return mmheadtotalnetweight; }
            set { mmheadtotalnetweight = value; }
        }
        short mmheadnooforginalcopy;
        /// <summary>
        /// Both copy counts are shorts starting at 0, so they range from -32768 to 32767.
        /// Incrementing past 32767 in unchecked code wraps to -32768 instead of raising an error.
        /// Nothing here compares the copies taken with the original count.
        /// </summary>
        public virtual short MMHeadNoOfOrginalCopy
        {
            get { return mmheadnooforginalcopy; }
            set { mmheadnooforginalcopy = value; }
        }
        short mmheadnoofcopytaken;
        public virtual short MMHeadNoOfCopyTaken
        {
            get { return mmheadnoofcopytaken; }
            set { mmheadnoofcopytaken = value; }
        }

        //PaymentTermId paymenttermid 
        int paymenttermid = -1;
        public virtual int PaymentTermId
        {
            get { return paymenttermid; }
            set { paymenttermid = value; }
        }
        string paymenttermcode;
        public virtual string PaymentTermCode
        {
            get { return paymenttermcode; }
            set { paymenttermcode = value; }
        }
        string paymenttermname;
        public virtual string PaymentTermName
        {
            get { return paymenttermname; }
            set { paymenttermname = value; }
        }
        string mmheadpaymenttermsremarks = "";
        /// <summary>
        /// Starts as an empty string rather than null, like MMHeadRemarks and
        /// MMHeadSpecialInstruction. These free-text fields can be appended to without a null check
        /// on a fresh instance.
        /// </summary>
        public virtual string MMHeadPaymentTermsRemarks
        {
            get { return mmheadpaymenttermsremarks; }
            set { mmheadpaymenttermsremarks = value; }
        }
        byte mmheadmodeofpayment = 1;
        /// <summary>
        /// The byte starts at 1. The enum-typed ModeofPayemntName on the next line is a separate
        /// auto-property, so the two are not kept in step.
        /// </summary>
        public virtual byte MMHeadModeOfPayment
        {
            get { return mmheadmodeofpayment; }
            set { mmheadmodeofpayment = value; }
        }
        /// <summary>
        /// As an auto-property of an enum type, this starts at the enum's zero value whether or not
        /// the enum names one. It is never set from MMHeadModeOfPayment. IsAccountPostName,
        /// ShipmentTypeName, ModeOfDeliveryName, IsCapitalUseName and NatureName pair with their
        /// byte fields in the same loose way.
        /// </summary>
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfPayment ModeofPayemntName { get; set; }
        string mmheadremarks = "";
        public virtual string MMHeadRemarks
        {
            get { return mmheadremarks; }
            set { mmheadremarks = value; }
        }

        //StaffId inchargeid 
        int inchargeid = -1;
        public virtual int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }
        string inchargecode;
        public virtual string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }
        string inchargename;
        public virtual string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }
        string inchargeprimarymail;
        public virtual string InchargePrimaryMail
        {
            get { return inchargeprimarymail; }
            set { inchargeprimarymail = value; }
        }
        string inchargeprimarymobile;
        public virtual string InchargePrimaryMobile
        {
            get { return inchargeprimarymobile; }
            set { inchargeprimarymobile = value; }
        }

        string mmheadspecialinstruction = "";
        public virtual string MMHeadSpecialInstruction
        {
            get { return mmheadspecialinstruction; }
            set { mmheadspecialinstruction = value; }
        }
        byte mmheadisaccountpost;
        /// <summary>
        /// MMHeadIsAccountPost starts at 0, while the separately stored IsAccountPosting further
        /// down starts at 1. Neither setter touches the other, so a fresh instance holds two
        /// different values under similar names.
        /// </summary>
        public virtual byte MMHeadIsAccountPost
        {
            get { return mmheadisaccountpost; }
            set { mmheadisaccountpost = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsAccountPost IsAccountPostName { get; set; }

        //TaxTransactionTypeId taxtransactiontypeid 
        int taxtransactiontypeid = -1;
        /// <summary>
        /// The tax and duty transaction type groups each use the -1, null, null starting pattern.
        /// They are independent of BizTransactionTypeId and of each other.
        /// </summary>
        public virtual int TaxTransactionTypeId
        {
            get { return taxtransactiontypeid; }
            set { taxtransactiontypeid = value; }
        }
        string taxtransactiontypecode;
        public virtual string TaxTransactionTypeCode
        {
            get { return taxtransactiontypecode; }
            set { taxtransactiontypecode = value; }
        }
        string taxtransactiontypename;
        public virtual string TaxTransactionTypeName
        {
            get { return taxtransactiontypename; }
            set { taxtransactiontypename = value; }
        }

        //DutyTransactionTypeId dutytransactiontypeid 
        int dutytransactiontypeid = -1;
        public virtual int DutyTransactionTypeId
        {
            get { return dutytransactiontypeid; }
            set { dutytransactiontypeid = value; }
        }
        string dutytransactiontypecode;
        public virtual string DutyTransactionTypeCode
        {
            get { return dutytransactiontypecode; }
            set { dutytransactiontypecode = value; }
        }
        string dutytransactiontypename;
        public virtual string DutyTransactionTypeName
        {
            get { return dutytransactiontypename; }
            set { dutytransactiontypename = value; }
        }
       
        int dutytransactiontypetrackingtype;
        /// <summary>
        /// Unlike the duty-type id, this tracking type is an int with no initializer, so it starts
        /// at 0. It is not read from any duty type record when DutyTransactionTypeId is set.
        /// </summary>
        public virtual int DutyTransactionTypeTrackingType
        {
            get { return dutytransactiontypetrackingtype; }
            set { dutytransactiontypetrackingtype = value; }
        }
        byte mmheadshipmenttype;
        /// <summary>
        /// The shipment type byte starts at 0, and its enum-typed companion ShipmentTypeName starts
        /// at the enum's zero value. Here the two happen to agree numerically, unlike the
        /// delivery-mode pair below.
        /// </summary>
        public virtual byte MMHeadShipmentType
        {
            get { return mmheadshipmenttype; }
            set { mmheadshipmenttype = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ShipmentType ShipmentTypeName { get; set; }

        //TransporterId transporterid 
        int transporterid = -1;
        /// <summary>
        /// The transporter, vehicle and driver groups are independent. Setting VehicleId fills
        /// neither VehicleNumber nor a driver, and nothing checks that the driver or vehicle
        /// belongs to the transporter.
        /// </summary>
        public virtual int TransporterId
        {
            get { return transporterid; }
            set { transporterid = value; }
        }
        string transportercode;
        public virtual string TransporterCode
        {
            get { return transportercode; }
            set { transportercode = value; }
        }
        string transportername;
        public virtual string TransporterName
        {
            get { return transportername; }
            set { transportername = value; }
        }

        //VehicleId vehicleid 
        int vehicleid = -1;
        public virtual int VehicleId
        {
            get { return vehicleid; }
            set { vehicleid = value; }
        }
        string vehiclenumber = "";
        /// <summary>
        /// Starts as an empty string, while most other names and codes start null, so a fresh
        /// instance returns "" here but null for TransporterName.
        /// </summary>
        public virtual string VehicleNumber
        {
            get { return vehiclenumber; }
            set { vehiclenumber = value; }
        }
        double mmheadvehicleemptyweight;
        /// <summary>
        /// The vehicle weights are stored, not derived. With a load weight of 15000 and an empty
        /// weight of 5000, MMHeadVehicleNetWeight stays 0 until 10000 is assigned. These values are
        /// also independent of the MMHeadTotal weight fields.
        /// </summary>
        public virtual double MMHeadVehicleEmptyWeight
        {
            get { return mmheadvehicleemptyweight; }
            set { mmheadvehicleemptyweight = value; }
        }
        double mmheadvehicleloadweight;
        public virtual double MMHeadVehicleLoadWeight
        {
            get { return mmheadvehicleloadweight; }
            set { mmheadvehicleloadweight = value; }
        }
        double mmheadvehiclenetweight;
        public virtual double MMHeadVehicleNetWeight
        {
            get { return mmheadvehiclenetweight; }
            set { mmheadvehiclenetweight = value; }
        }
        //DriverId driverid 
        int driverid = -1;
        public virtual int DriverId
        {
            get { return driverid; }
            set { driverid = value; }
        }
        string drivercode;
        public virtual string DriverCode
        {
            get { return drivercode; }
            set { drivercode = value; }
        }
        string driverdrivername;
        /// <summary>
        /// The doubled word in DriverDriverName and in the names VoucherVoucherNumber and
        /// LotLotNumber is part of the property names. Callers must use them exactly as spelled.
        /// </summary>
        public virtual string DriverDriverName
        {
            get { return driverdrivername; }
            set { driverdrivername = value; }
        }

        byte mmheadmodeofdelivery = 2;
        /// <summary>
        /// Starts at 2, while ModeOfDeliveryName starts at the enum's zero value. On a fresh
        /// instance the byte and the enum's underlying value therefore differ, 2 against 0, until a
        /// caller sets both.
        /// </summary>
        public virtual byte MMHeadModeOfDelivery
        {
            get { return mmheadmodeofdelivery; }
            set { mmheadmodeofdelivery = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.ModeOfDelivery ModeOfDeliveryName { get; set; }

        string mmheadlrnumber = "";
        /// <summary>
        /// The LR number starts empty and the LR date starts at the construction instant. Like the
        /// other number and date pairs, a fresh instance has a date even when no number has been
        /// entered.
        /// </summary>
        public virtual string MMHeadLRNumber
        {
            get{ return mmheadlrnumber; }
            set{mmheadlrnumber = value;}
        }

        DateTime mmheadlrdate = DateTime.UtcNow;
        public virtual DateTime MMHeadLRDate
        {
            get { return mmheadlrdate; }
            set { mmheadlrdate = value;}
        }

        int mmheadtripid = -1;
        /// <summary>
        /// MMHeadTripId starts at -1 and MMHeadTripNumber, declared far below, starts null.
        /// Assigning either leaves the other untouched.
        /// </summary>
        public virtual int MMHeadTripId
        {
            get { return mmheadtripid; }
            set { mmheadtripid = value; }
        }

        int mmheadcountersessionid = -1;
        /// <summary>
        /// The counter session id starts at -1 and is not linked to any other field in this class.
        /// </summary>
        public virtual int MMHeadCounterSessionId
        {
            get { return mmheadcountersessionid; }
            set { mmheadcountersessionid = value; }
        }

        string mmheaddeliveryterms = "";
        /// <summary>
        /// The delivery terms and instructions are free-text strings starting empty. The byte
        /// DeliveryTermType further down starts at 5 and is stored separately from them.
        /// </summary>
        public virtual string MMHeadDeliveryTerms
        {
            get { return mmheaddeliveryterms; }
            set { mmheaddeliveryterms = value; }
        }

        string mmheaddeliveryinstructions = "";
        public virtual string MMHeadDeliveryInstructions
        {
            get { return mmheaddeliveryinstructions; }
            set { mmheaddeliveryinstructions = value; }
        }

        byte mmheadiscapitaluse;
        /// <summary>
        /// The byte starts at 0 and its enum companion IsCapitalUseName starts at the enum's zero
        /// value. Setting one does not change the other.
        /// </summary>
        public virtual byte MMHeadIsCapitalUse
        {
            get { return mmheadiscapitaluse; }
            set { mmheadiscapitaluse = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.IsCapitalUse IsCapitalUseName { get; set; }

        byte mmheadnature;
        /// <summary>
        /// The document nature byte starts at 0 and is independent of MMHeadDocumentType and
        /// MMHeadDocumentStatus. NatureName follows it only if a caller sets both.
        /// </summary>
        public virtual byte MMHeadNature
        {
            get { return mmheadnature; }
            set { mmheadnature = value; }
        }
        public virtual Evrenia.DevadminDAL.DTO.Enum.Gb4EnumDTO.DocumentNature NatureName { get; set; }

        //CountryId countryid 
        int countryid = -1;
        /// <summary>
        /// Three country groups exist: CountryId, ToCountryId and CountryOfFinalId. Each starts at
        /// -1 with null code and name, and none is filled from the others or from the address
        /// country names.
        /// </summary>
        public virtual int CountryId
        {
            get { return countryid; }
            set { countryid = value; }
        }
        string countrycode;
        public virtual string CountryCode
        {
            get { return countrycode; }
            set { countrycode = value; }
        }
        string countryname;
        public virtual string CountryName
        {
            get { return countryname; }
            set { countryname = value; }
        }

        //PortId fromportid 
        int fromportid = -1;
        /// <summary>
        /// The from-port and to-port groups have only an id and a name. Both ids start at -1, and
        /// nothing checks that they differ.
        /// </summary>
        public virtual int FromPortId
        {
            get { return fromportid; }
            set { fromportid = value; }
        }
        string fromportname;
        public virtual string FromPortName
        {
            get { return fromportname; }
            set { fromportname = value; }
        }

        //PortId toportid 
        int toportid = -1;
        public virtual int ToPortId
        {
            get { return toportid; }
            set { toportid = value; }
        }
        string toportname;
        public virtual string ToPortName
        {
            get { return toportname; }
            set { toportname = value; }
        }

        //MerchandiserId merchandiserid 
        int merchandiserid = -1;
        /// <summary>
        /// The merchandiser group has the same shape as the incharge group: id, code, name, primary
        /// mail and primary mobile. The contact details are stored copies that do not follow a
        /// change of MerchandiserId.
        /// </summary>
        public virtual int MerchandiserId
        {
            get { return merchandiserid; }
            set { merchandiserid = value; }
        }
        string merchandisercode;
        public virtual string MerchandiserCode
        {
            get { return merchandisercode; }
            set { merchandisercode = value; }
        }
        string merchandisername;
        public virtual string MerchandiserName
        {
            get { return merchandisername; }
            set { merchandisername = value; }
        }
        string merchandiserprimarymail;
        public virtual string MerchandiserPrimaryMail
        {
            get { return merchandiserprimarymail; }
            set { merchandiserprimarymail = value; }
        }
        string merchandiserprimarymobile;
        public virtual string MerchandiserPrimaryMobile
        {
            get { return merchandiserprimarymobile; }
            set { merchandiserprimarymobile = value; }
        }

        //ParameterSetId parametersetid 
        int parametersetid = -1;
        /// <summary>
        /// The parameter set group follows the -1, null, null pattern. MMHeadSeason, just below, is
        /// a free-text string starting empty and is not derived from it.
        /// </summary>
        public virtual int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }
        string parametersetcode;
        public virtual string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }
        string parametersetname;
        public virtual string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }
        string mmheadseason = "";
        public virtual string MMHeadSeason
        {
            get { return mmheadseason; }
            set { mmheadseason = value; }
        }
        int mmheaddocumentchargesid = -1;
        /// <summary>
        /// MMHeadDocumentChargesId starts at -1. It is independent of the MMChargesArray list,
        /// which holds its own entries.
        /// </summary>
        public virtual int MMHeadDocumentChargesId
        {
            get { return mmheaddocumentchargesid; }
            set { mmheaddocumentchargesid = value; }
        }

        //VoucherId voucherid 
        int voucherid = -1;
        /// <summary>
        /// VoucherId and VoucherVoucherNumber describe a voucher by id and number. The full
        /// VoucherDTO property further down is a separate reference that starts null, and the two
        /// are not synchronised.
        /// </summary>
        public virtual int VoucherId
        {
            get { return voucherid; }
            set { voucherid = value; }
        }
        string vouchervouchernumber;
        public virtual string VoucherVoucherNumber
        {
            get { return vouchervouchernumber; }
            set { vouchervouchernumber = value; }
        }

        //LotId lotid 
        int lotid = -1;
        /// <summary>
        /// The lot group starts at -1 with a null LotLotNumber, and it is not linked to any line in
        /// MMDetailArray.
        /// </summary>
        public virtual int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        string lotlotnumber;
        public virtual string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }

        byte mmheadformsreceivedstatus;
        /// <summary>
        /// The forms-received group is a status byte starting at 0, with type and number starting
        /// empty, a date at the construction instant and a value at 0.0. The forms-issued group
        /// below has the same shape and the same defaults, stored separately.
        /// </summary>
        public virtual byte MMHeadFormsReceivedStatus
        {
            get { return mmheadformsreceivedstatus;  }
            set { mmheadformsreceivedstatus = value; }
        }
        string mmheadformsreceivedtype = "";
        public virtual string MMHeadFormsReceivedType
        {
            get { return mmheadformsreceivedtype;  }
            set { mmheadformsreceivedtype = value; }
        }
        string mmheadformsreceivednumber = "";
        public virtual string MMHeadFormsReceivedNumber
        {
            get { return mmheadformsreceivednumber;  }
            set {mmheadformsreceivednumber = value; }
        }
        DateTime mmheadformsreceiveddate = DateTime.UtcNow;
        public virtual DateTime MMHeadFormsReceivedDate
        {
            get { return mmheadformsreceiveddate; }
            set { mmheadformsreceiveddate = value; }
        }
        double mmheadformsreceivedvalue;
        public virtual double MMHeadFormsReceivedValue
        {
            get { return mmheadformsreceivedvalue; }
            set { mmheadformsreceivedvalue = value; }
        }

        byte mmheadformsissuedstatus;
        public virtual byte MMHeadFormsIssuedStatus
        {
            get { return mmheadformsissuedstatus; }
            set { mmheadformsissuedstatus = value; }
        }
        string mmheadformsissuedtype = "";
        public virtual string MMHeadFormsIssuedType
        {
            get { return mmheadformsissuedtype; }
            set { mmheadformsissuedtype = value; }
        }
        string mmheadformsissuednumber = "";
        public virtual string MMHeadFormsIssuedNumber
        {
            get { return mmheadformsissuednumber; }
            set { mmheadformsissuednumber = value; }
        }
        DateTime mmheadformsissueddate = DateTime.UtcNow;
        public virtual DateTime MMHeadFormsIssuedDate
        {
            get { return mmheadformsissueddate; }
            set { mmheadformsissueddate = value; }
        }
        double mmheadformsissuedvalue;
        public virtual double MMHeadFormsIssuedValue
        {
            get { return mmheadformsissuedvalue; }
            set { mmheadformsissuedvalue = value; }
        }

        int mmheadcreatedbyid;
        /// <summary>
        /// The audit fields have no initializers. The ids start at 0, and the timestamps start at
        /// default(DateTime), which equals DateTime.MinValue with Kind Unspecified, unlike the
        /// UtcNow defaults of the document dates. No accessor stamps them when other values change.
        /// </summary>
        public virtual int MMHeadCreatedById
        {
            get { return mmheadcreatedbyid; }
            set { mmheadcreatedbyid = value; }
        }
        DateTime mmheadcreatedon;
        public virtual DateTime MMHeadCreatedOn
        {
            get { return mmheadcreatedon; }
            set { mmheadcreatedon = value; }
        }
        int mmheadmodifiedbyid;
        public virtual int MMHeadModifiedById
        {
            get { return mmheadmodifiedbyid; }
            set { mmheadmodifiedbyid = value; }
        }
        string mmheadmodifiedbyname;
        /// <summary>
        /// MMHeadModifiedByName starts null, whereas MMHeadCreatedByName further down starts empty.
        /// A display that joins both has to handle the two forms of absent text.
        /// </summary>
        public virtual string MMHeadModifiedByName
        {
            get { return mmheadmodifiedbyname; }
            set { mmheadmodifiedbyname = value; }
        }
        DateTime mmheadmodifiedon;
        public virtual DateTime MMHeadModifiedOn
        {
            get { return mmheadmodifiedon; }
            set { mmheadmodifiedon = value; }
        }
        byte mmheadstatus = 1;
        /// <summary>
        /// MMHeadStatus starts at 1, while the separate MMHeadDocumentStatus starts at 0. Each
        /// setter changes only its own field.
        /// </summary>
        public virtual byte MMHeadStatus
        {
            get { return mmheadstatus; }
            set { mmheadstatus = value; }
        }
        short mmheadversion;
        /// <summary>
        /// MMHeadVersion is a short starting at 0, and TempVersion, further down, is an int
        /// starting at 0. The two are stored independently and never compared here.
        /// </summary>
        public virtual short MMHeadVersion
        {
            get { return mmheadversion; }
            set { mmheadversion = value; }
        }

        IList<MMDetailDTO> mmdetail = new List<MMDetailDTO>();
        /// <summary>
        /// The list is created empty for each instance, so a fresh object never returns null here.
        /// The getter hands out the same list every time, so callers add lines in place. The setter
        /// accepts any IList, including null or a fixed-size array, and adding to a fixed-size
        /// array throws NotSupportedException.
        /// </summary>
        public virtual IList<MMDetailDTO> MMDetailArray
        {
            get { return mmdetail; }
            set { mmdetail = value; }
        }
        IList<MMChargesDTO> mmcharges = new List<MMChargesDTO>();
        /// <summary>
        /// MMChargesArray and MMAddonArray follow the same rules as MMDetailArray: they start as
        /// fresh empty lists per instance, the getters return the shared instance, and the setters
        /// replace it without copying.
        /// </summary>
        public virtual IList<MMChargesDTO> MMChargesArray
        {
            get { return mmcharges; }
            set { mmcharges = value; }
        }

        IList<MMAddonDTO> mmaddon = new List<MMAddonDTO>();
        public virtual IList<MMAddonDTO> MMAddonArray
        {
            get { return mmaddon; }
            set { mmaddon = value; }
        }

        byte updateitemparty = 4;
        /// <summary>
        /// Starts at 4, one of several numeric defaults here that are plain constants with no
        /// symbolic name attached in this class.
        /// </summary>
        public virtual byte UpdateItemParty
        {
            get { return updateitemparty; }
            set { updateitemparty = value; }
        }

        byte isaccountposting = 1;
        public virtual byte IsAccountPosting
        {
            get { return isaccountposting; }
            set { isaccountposting = value; }
        }

        string mmheaddutypaidbillnumber = "NONE";
        /// <summary>
        /// Starts as the text "NONE" rather than empty or null. A check such as
        /// string.IsNullOrEmpty returns false for a fresh instance, so code that tests for an unset
        /// bill number has to compare with that text.
        /// </summary>
        public virtual string MMHeadDutyPaidBillNumber
        {
            get { return mmheaddutypaidbillnumber; }
            set { mmheaddutypaidbillnumber = value; }
        }

        DateTime mmheaddutypaidbilldate = DateTime.UtcNow;
        public virtual DateTime MMHeadDutyPaidBillDate
        {
            get { return mmheaddutypaidbilldate; }
            set { mmheaddutypaidbilldate = value; }
        }

        //PartyBranchId dutypaidpartybranchid 
        int dutypaidpartybranchid = -1;
        /// <summary>
        /// The duty-paid party branch is a separate group from PartyBranchId and
        /// ShipToPartyBranchId. All three start at -1 and none is filled from another.
        /// </summary>
        public virtual int DutyPaidPartyBranchId
        {
            get { return dutypaidpartybranchid; }
            set { dutypaidpartybranchid = value; }
        }
        string dutypaidpartybranchcode;
        public virtual string DutyPaidPartyBranchCode
        {
            get { return dutypaidpartybranchcode; }
            set { dutypaidpartybranchcode = value; }
        }
        string dutypaidpartybranchname;
        public virtual string DutyPaidPartyBranchName
        {
            get { return dutypaidpartybranchname; }
            set { dutypaidpartybranchname = value; }
        }

        int variancetrackingrequired = 1;
        /// <summary>
        /// VarianceTrackingRequired and CBOMRequired are ints starting at 1, not bools. Any int can
        /// be stored, and no accessor restricts them to particular values.
        /// </summary>
        public virtual int VarianceTrackingRequired
        {
            get { return variancetrackingrequired; }
            set { variancetrackingrequired = value; }
        }

        int cbomrequired = 1;
        public virtual int CBOMRequired
        {
            get { return cbomrequired; }
            set { cbomrequired = value; }
        }

        int bomid = -1;
        /// <summary>
        /// BOMId starts at -1 and is not set or cleared when CBOMRequired changes.
        /// </summary>
        public virtual int BOMId
        {
            get { return bomid; }
            set { bomid = value; }
        }

        short mmheadamendmentslno;
        /// <summary>
        /// The amendment serial number is a short starting at 0. It is independent of
        /// MMHeadRevisionNumber, which is a string, and of MMHeadVersion.
        /// </summary>
        public virtual short MMHeadAmendmentSlNo
        {
            get { return mmheadamendmentslno; }
            set { mmheadamendmentslno = value; }
        }

        /// <summary>
        /// An auto-property with no initializer, so it starts null, unlike the list properties,
        /// which start empty. Code that reads members through it needs a null check on a fresh
        /// instance.
        /// </summary>
        public virtual Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO VoucherDTO { get; set; }
        double mmheadtotalitemgrossvalue;
        /// <summary>
        /// The gross value comes as an unsuffixed and an FC pair, with a GC copy further down. All
        /// three start at 0.0 and none is computed from MMDetailArray.
        /// </summary>
        public virtual double MMHeadTotalItemGrossValue
        {
            get { return mmheadtotalitemgrossvalue; }
            set { mmheadtotalitemgrossvalue = value; }
        }
        double mmheadtotalitemgrossvaluefc;
        public virtual double MMHeadTotalItemGrossValueFC
        {
            get { return mmheadtotalitemgrossvaluefc; }
            set { mmheadtotalitemgrossvaluefc = value; }
        }

        int tocountryid = -1;
        public virtual int ToCountryId
        {
            get { return tocountryid; }
            set { tocountryid = value; }
        }
        string tocountrycode;
        public virtual string ToCountryCode
        {
            get { return tocountrycode; }
            set { tocountrycode = value; }
        }
        string tocountryname;
        public virtual string ToCountryName
        {
            get { return tocountryname; }
            set { tocountryname = value; }
        }
        double mmheaddocumentrealisationvaluefc;
        /// <summary>
        /// This FC realisation value and the unsuffixed MMHeadRealisationValue are separate
        /// doubles. With a conversion factor of 1, both still read 0 until each is assigned.
        /// </summary>
        public virtual double MMHeadDocumentRealisationValueFC
        {
            get { return mmheaddocumentrealisationvaluefc; }
            set { mmheaddocumentrealisationvaluefc = value; }
        }

        //TermsSetId termssetid 
        int termssetid = -1;
        /// <summary>
        /// TermsSetId and DocumentTermSetId are two separate id and name pairs, both starting at
        /// -1. Setting one leaves the other unchanged.
        /// </summary>
        public virtual int TermsSetId
        {
            get { return termssetid; }
            set { termssetid = value; }
        }
        string termssetname;
        public virtual string TermsSetName
        {
            get { return termssetname; }
            set { termssetname = value; }
        }

        //ReasonId reasonid 
        int reasonid = -1;
        public virtual int ReasonId
        {
            get { return reasonid; }
            set { reasonid = value; }
        }
        string reasoncode;
        public virtual string ReasonCode
        {
            get { return reasoncode; }
            set { reasoncode = value; }
        }
        string reasonname;
        public virtual string ReasonName
        {
            get { return reasonname; }
            set { reasonname = value; }
        }


        //GateEntryId gateentryid 
        int gateentryid = -1;
        /// <summary>
        /// The gate entry id and number pair is independent of PosttoGateEntry, the int further
        /// down that starts at 1.
        /// </summary>
        public virtual int GateEntryId
        {
            get { return gateentryid; }
            set { gateentryid = value; }
        }
        string gateentrynumber;
        public virtual string GateEntryNumber
        {
            get { return gateentrynumber; }
            set { gateentrynumber = value; }
        }

        DateTime mmheaddespatchedon;
        /// <summary>
        /// Unlike the other document dates, MMHeadDespatchedOn has no initializer. It starts at
        /// DateTime.MinValue with Kind Unspecified instead of the construction instant.
        /// </summary>
        public virtual DateTime MMHeadDespatchedOn
        {
            get { return mmheaddespatchedon; }
            set { mmheaddespatchedon = value; }
        }

        //ExciseRegisterId exciseregisterid 
        int exciseregisterid = -1;
        /// <summary>
        /// The excise register id starts at -1, while MMHeadExciseRegisterLastNo is an int with no
        /// initializer that starts at 0. Nothing here increments the last number.
        /// </summary>
        public virtual int ExciseRegisterId
        {
            get { return exciseregisterid; }
            set { exciseregisterid = value; }
        }
        string exciseregistername;
        public virtual string ExciseRegisterName
        {
            get { return exciseregistername; }
            set { exciseregistername = value; }
        }
        int mmheadexciseregisterlastno;
        public virtual int MMHeadExciseRegisterLastNo
        {
            get { return mmheadexciseregisterlastno; }
            set { mmheadexciseregisterlastno = value; }
        }
        byte mmheadstockposting;
        /// <summary>
        /// The stock posting byte and the from and to quality type bytes all start at 0, and the
        /// setters accept any byte value.
        /// </summary>
        public virtual byte MMHeadStockPosting
        {
            get { return mmheadstockposting; }
            set { mmheadstockposting = value; }
        }
        byte mmheadfromqualitytype;
        public virtual byte MMHeadFromQualityType
        {
            get { return mmheadfromqualitytype; }
            set { mmheadfromqualitytype = value; }
        }
        byte mmheadtoqualitytype;
        public virtual byte MMHeadToQualityType
        {
            get { return mmheadtoqualitytype; }
            set { mmheadtoqualitytype = value; }
        }

        byte mmheadlrpaymenttype = 1;
        /// <summary>
        /// The LR payment type starts at 1, the LR amount at 0.0 and the billed number empty. They
        /// are stored apart from MMHeadLRNumber and MMHeadLRDate.
        /// </summary>
        public virtual byte MMHeadLRPaymentType
        {
            get { return mmheadlrpaymenttype; }
            set { mmheadlrpaymenttype = value; }
        }
        double mmheadlramount;
        public virtual double MMHeadLRAmount
        {
            get { return mmheadlramount; }
            set { mmheadlramount = value; }
        }
        string mmheadlrbillednumber = "";
        public virtual string MMHeadLRBilledNumber
        {
            get { return mmheadlrbillednumber; }
            set { mmheadlrbillednumber = value; }
        }

        //DocumentAllocationId generateallocationid 
        int generateallocationid = -1;
        public virtual int GenerateAllocationId
        {
            get { return generateallocationid; }
            set { generateallocationid = value; }
        }
        string generateallocationname;
        public virtual string GenerateAllocationName
        {
            get { return generateallocationname; }
            set { generateallocationname = value; }
        }
        DateTime mmheadeffectivefrom = DateTime.UtcNow;
        /// <summary>
        /// MMHeadEffectiveFrom starts at the construction instant in UTC, and MMHeadEffectiveTo at
        /// a fixed far-future value built with the DateTime constructor, which has Kind Unspecified
        /// and midnight time. DateTime comparison looks only at ticks, so from &lt; to holds on a
        /// fresh instance despite the differing Kinds.
        /// </summary>
        public virtual DateTime MMHeadEffectiveFrom
        {
            get { return mmheadeffectivefrom; }
            set { mmheadeffectivefrom = value; }
        }
        DateTime mmheadeffectiveto = new DateTime(9999, 12, 31);
        public virtual DateTime MMHeadEffectiveTo
        {
            get { return mmheadeffectiveto; }
            set { mmheadeffectiveto = value; }
        }
        string mmheadrevisionnumber = "";
        /// <summary>
        /// The revision number starts empty and the revision date at the construction instant.
        /// RevisedFromDocumentId, RevisedTodocumentId and PrimaryDocumentId each start at -1 and
        /// are not linked to IsRevision.
        /// </summary>
        public virtual string MMHeadRevisionNumber
        {
            get { return mmheadrevisionnumber; }
            set { mmheadrevisionnumber = value; }
        }
        DateTime mmheadrevisiondate = DateTime.UtcNow;
        public virtual DateTime MMHeadRevisionDate
        {
            get { return mmheadrevisiondate; }
            set { mmheadrevisiondate = value; }
        }
        int revisedfromdocumentid = -1;
        public virtual int RevisedFromDocumentId
        {
            get { return revisedfromdocumentid; }
            set { revisedfromdocumentid = value; }
        }
        int revisedtodocumentid = -1;
        /// <summary>
        /// The lower-case d in RevisedTodocumentId is part of the property name, so callers and any
        /// name-based mapping must use that exact spelling.
        /// </summary>
        public virtual int RevisedTodocumentId
        {
            get { return revisedtodocumentid; }
            set { revisedtodocumentid = value; }
        }
        int primarydocumentid = -1;
        public virtual int PrimaryDocumentId
        {
            get { return primarydocumentid; }
            set { primarydocumentid = value; }
        }
        byte mmheaddocumentstatus;
        /// <summary>
        /// MMHeadDocumentStatus and MMHeadDocumentType start at 0, as do MMHeadIsStandardBill and
        /// MMHeadIsSeparateBill below. Nothing prevents both bill bytes from being non-zero at
        /// once.
        /// </summary>
        public virtual byte MMHeadDocumentStatus
        {
            get { return mmheaddocumentstatus; }
            set { mmheaddocumentstatus = value; }
        }
        byte mmheaddocumenttype;
        public virtual byte MMHeadDocumentType
        {
            get { return mmheaddocumenttype; }
            set { mmheaddocumenttype = value; }
        }
        byte mmheadisstandardbill;
        public virtual byte MMHeadIsStandardBill
        {
            get { return mmheadisstandardbill; }
            set { mmheadisstandardbill = value; }
        }
        byte mmheadisseparatebill;
        public virtual byte MMHeadIsSeparateBill
        {
            get { return mmheadisseparatebill; }
            set { mmheadisseparatebill = value; }
        }

        //PartyId shiptopartyid 
        int shiptopartyid = -1;
        /// <summary>
        /// The ship-to party and ship-to party branch groups are stored apart from PartyId and
        /// PartyBranchId. A document billed and shipped to the same party needs both sets filled.
        /// </summary>
        public virtual int ShipToPartyId
        {
            get { return shiptopartyid; }
            set { shiptopartyid = value; }
        }
        string shiptopartycode;
        public virtual string ShipToPartyCode
        {
            get { return shiptopartycode; }
            set { shiptopartycode = value; }
        }
        string shiptopartyname;
        public virtual string ShipToPartyName
        {
            get { return shiptopartyname; }
            set { shiptopartyname = value; }
        }

        //PartyBranchId shiptopartybranchid 
        int shiptopartybranchid = -1;
        public virtual int ShipToPartyBranchId
        {
            get { return shiptopartybranchid; }
            set { shiptopartybranchid = value; }
        }
        string shiptopartybranchcode;
        public virtual string ShipToPartyBranchCode
        {
            get { return shiptopartybranchcode; }
            set { shiptopartybranchcode = value; }
        }
        string shiptopartybranchname;
        public virtual string ShipToPartyBranchName
        {
            get { return shiptopartybranchname; }
            set { shiptopartybranchname = value; }
        }
        //ContractTypeId contracttypeid 
        int contracttypeid = -1;
        /// <summary>
        /// The contract type group has only an id, starting at -1, and a name, starting null.
        /// </summary>
        public virtual int ContractTypeId
        {
            get { return contracttypeid; }
            set { contracttypeid = value; }
        }
        string contracttypename;
        public virtual string ContractTypeName
        {
            get { return contracttypename; }
            set { contracttypename = value; }
        }

        //TermsSetId documenttermsetid 
        int documenttermsetid = -1;
        public virtual int DocumentTermSetId
        {
            get { return documenttermsetid; }
            set { documenttermsetid = value; }
        }

        string documenttermsetname;
        public virtual string DocumentTermSetName
        {
            get { return documenttermsetname; }
            set { documenttermsetname = value; }
        }

        byte mmheadmaterialreceiptstatus;
        /// <summary>
        /// The material receipt status byte starts at 0. The party material and party accounted
        /// number and date pairs below each start with an empty number and the construction instant
        /// as the date.
        /// </summary>
        public virtual byte MMHeadMaterialReceiptStatus
        {
            get { return mmheadmaterialreceiptstatus; }
            set { mmheadmaterialreceiptstatus = value; }
        }

        string mmheadpartymaterialnumber = "";
        public virtual string MMHeadPartyMaterialNumber
        {
            get { return mmheadpartymaterialnumber; }
            set { mmheadpartymaterialnumber = value; }
        }

        DateTime mmheadpartymaterialdate = DateTime.UtcNow;
        public virtual DateTime MMHeadPartyMaterialDate
        {
            get { return mmheadpartymaterialdate; }
            set { mmheadpartymaterialdate = value; }
        }

        string mmheadpartyaccountednumber = "";
        public virtual string MMHeadPartyAccountedNumber
        {
            get { return mmheadpartyaccountednumber; }
            set { mmheadpartyaccountednumber = value; }
        }

        DateTime mmheadpartyaccounteddate = DateTime.UtcNow;
        public virtual DateTime MMHeadPartyAccountedDate
        {
            get { return mmheadpartyaccounteddate; }
            set { mmheadpartyaccounteddate = value; }
        }

        string mmheadcontainerno = "";
        /// <summary>
        /// The container number starts empty, and LinewiseTracking, on the next line, is an int
        /// flag that reuses the -1 starting value of the reference ids.
        /// </summary>
        public virtual string MMHeadContainerNo
        {
            get { return mmheadcontainerno; }
            set { mmheadcontainerno = value; }
        }
        int linewisetracking = -1;
        public virtual int LinewiseTracking
        {
            get { return linewisetracking; }
            set { linewisetracking = value; }
        }
        double mmheadcodamount = 0.0;
        /// <summary>
        /// Explicitly initialised to 0.0, which is also the default a double gets without an
        /// initializer, so a fresh instance has no COD amount either way.
        /// </summary>
        public virtual double MMHeadCODAmount
        {
            get { return mmheadcodamount; }
            set { mmheadcodamount = value; }
        }

        //InsuranceId insuranceid 
        int insuranceid = -1;
        /// <summary>
        /// The insurance id starts at -1 and the policy number null. InsuranceType, further down,
        /// is a separate byte starting at 0.
        /// </summary>
        public virtual int InsuranceId
        {
            get { return insuranceid; }
            set { insuranceid = value; }
        }
        string insurancepolicynumber;
        public virtual string InsurancePolicyNumber
        {
            get { return insurancepolicynumber; }
            set { insurancepolicynumber = value; }
        }
        int posttogateentry = 1;
        /// <summary>
        /// PosttoGateEntry starts at 1 and DeliveryTermType at 5. Both are constants with no
        /// symbolic name attached in this class.
        /// </summary>
        public virtual int PosttoGateEntry
        {
            get { return posttogateentry; }
            set { posttogateentry = value; }
        }
        byte deliverytermtype = 5;
        public virtual byte DeliveryTermType
        {
            get { return deliverytermtype; }
            set { deliverytermtype = value; }
        }

        int countryoffinalid = -1;
        public virtual int CountryOfFinalId
        {
            get { return countryoffinalid; }
            set { countryoffinalid = value; }
        }
        string countryoffinalcode;
        public virtual string CountryOfFinalCode
        {
            get { return countryoffinalcode; }
            set { countryoffinalcode = value; }
        }
        string countryoffinalname;
        public virtual string CountryOfFinalName
        {
            get { return countryoffinalname; }
            set { countryoffinalname = value; }
        }
        byte freighttype;
        /// <summary>
        /// The freight type byte starts at 0. FreightRemarks and FinalDestination are free-text
        /// strings starting empty and are not tied to any country or port id.
        /// </summary>
        public virtual byte FreightType
        {
            get { return freighttype; }
            set { freighttype = value; }
        }
        string freightremarks = "";
        public virtual string FreightRemarks
        {
            get { return freightremarks; }
            set { freightremarks = value; }
        }
        string finaldestination = "";
        public virtual string FinalDestination
        {
            get { return finaldestination;  }
            set { finaldestination = value; }
        }

        string blnumber = "";
        public virtual string BlNumber
        {
            get { return blnumber; }
            set { blnumber = value; }
        }

        DateTime bldate = DateTime.Now;
        /// <summary>
        /// BlDate, SbDate and AREDate default to DateTime.Now, which has Kind Local, whereas the
        /// other date defaults use UtcNow. On a machine not set to UTC, a fresh BlDate and
        /// MMHeadDate differ by the local offset, for example 5.5 hours.
        /// </summary>
        public virtual DateTime BlDate
        {
            get { return bldate; }
            set { bldate = value; }
        }

        string sbnumber = "";
        public virtual string SbNumber
        {
            get { return sbnumber; }
            set { sbnumber = value; }
        }

        DateTime sbdate = DateTime.Now;
        public virtual DateTime SbDate
        {
            get { return sbdate; }
            set { sbdate = value; }
        }
        byte aretype;
        /// <summary>
        /// AREType is a byte starting at 0. ARENumber starts empty and AREDate starts at local
        /// time, and neither is cleared or required by the type byte.
        /// </summary>
        public virtual byte AREType
        {
            get { return aretype; }
            set { aretype = value; }
        }
        string arenumber = "";
        public virtual string ARENumber
        {
            get { return arenumber; }
            set { arenumber = value; }
        }

        DateTime aredate = DateTime.Now;
        public virtual DateTime AREDate
        {
            get { return aredate; }
            set { aredate = value; }
        }
        string vesselno = "";
        /// <summary>
        /// VesselNo, PreCarriage, the seal numbers, the carton and pack descriptions, CartonMarks
        /// and ReceiptPlace are free-text strings that all start empty. The mixed casing in
        /// CExciseseAlNo is part of the property name.
        /// </summary>
        public virtual string VesselNo
        {
            get { return vesselno; }
            set { vesselno = value; }
        }
        string precarriage = "";
        public virtual string PreCarriage
        {
            get { return precarriage; }
            set { precarriage = value; }
        }
        string cexcisesealno = "";
        public virtual string CExciseseAlNo
        {
            get { return cexcisesealno; }
            set { cexcisesealno = value; }
        }
        string bottlesealno = "";
        public virtual string BottleSealNo
        {
            get { return bottlesealno; }
            set { bottlesealno = value; }
        }
        string cartondescription = "";
        public virtual string CartonDescription
        {
            get { return cartondescription; }
            set { cartondescription = value; }
        }
        string packdescription = "";
        public virtual string PackDescription
        {
            get { return packdescription; }
            set { packdescription = value; }
        }
        string cartonmarks = "";
        public virtual string CartonMarks
        {
            get { return cartonmarks; }
            set { cartonmarks = value; }
        }
        string receiptplace = "";
        public virtual string ReceiptPlace
        {
            get { return receiptplace; }
            set { receiptplace = value; }
        }
        byte insurancetype;
        public virtual byte InsuranceType
        {
            get { return insurancetype; }
            set { insurancetype = value; }
        } 
        int ourbankid = -1;
        /// <summary>
        /// The bank ids start at -1, with null codes and names. OurBankId and PartyBankId are
        /// independent, and neither is checked against PartyId.
        /// </summary>
        public virtual int OurBankId
        {
            get { return ourbankid; }
            set { ourbankid = value; }
        }
        string ourbankcode;
        public virtual string OurBankCode
        {
            get { return ourbankcode; }
            set { ourbankcode = value; }
        }
        string ourbankname;
        public virtual string OurBankName
        {
            get { return ourbankname; }
            set { ourbankname = value; }
        }
        int partybankid = -1;
        public virtual int PartyBankId
        {
            get { return partybankid; }
            set { partybankid = value; }
        }
        string partybankcode;
        public virtual string PartyBankCode
        {
            get { return partybankcode; }
            set { partybankcode = value; }
        }
        string partybankname;
        public virtual string PartyBankName
        {
            get { return partybankname; }
            set { partybankname = value; }
        }
        int lcid = -1;
        /// <summary>
        /// LcId starts at -1 and LcNumber, far below, starts null. They are separate fields, and
        /// setting one does not look up the other.
        /// </summary>
        public virtual int LcId
        {
            get { return lcid; }
            set { lcid = value; }
        }

        int licenseid = -1;
        /// <summary>
        /// LicenseId starts at -1 and is not linked to ExemptionId or to any number field.
        /// </summary>
        public virtual int LicenseId
        {
            get { return licenseid; }
            set { licenseid = value; }
        }

        byte isrevision = 1;
        /// <summary>
        /// IsRevision and IsSupplementary are bytes starting at 1. They are stored independently of
        /// the revision and original-document ids, which start at -1.
        /// </summary>
        public virtual byte IsRevision
        {
            get { return isrevision; }
            set { isrevision = value; }
        }

        int originaldocumentid = -1;
        /// <summary>
        /// The original document id starts at -1 and its number null. This pair is separate from
        /// ReferenceDocumentId and ReferenceDocumentNumber below, which follow the same defaults.
        /// </summary>
        public virtual int OriginalDocumentId
        {
            get { return originaldocumentid; }
            set { originaldocumentid = value; }
        }
        string originaldocumentnumber;
        public virtual string OriginalDocumentNumber
        {
            get { return originaldocumentnumber; }
            set { originaldocumentnumber = value; }
        }
        byte issupplementary = 1;
        public virtual byte IsSupplementary
        {
            get { return issupplementary; }
            set { issupplementary = value; }
        }

        int referencedocumentid = -1;
        public virtual int ReferenceDocumentId
        {
            get { return referencedocumentid; }
            set { referencedocumentid = value; }
        }

        string referencedocumentnumber;
        public virtual string ReferenceDocumentNumber
        {
            get { return referencedocumentnumber; }
            set { referencedocumentnumber = value; }
        }


        string ebnumber = "";
        /// <summary>
        /// The EB number is a free-text string that starts empty.
        /// </summary>
        public virtual string EBNumber
        {
            get { return ebnumber; }
            set { ebnumber = value; }
        }

        string gstdocumentids = "";
        /// <summary>
        /// GSTDocumentIds starts empty while GSTDocumentNames starts null. Both hold their content
        /// as a single string, and nothing here splits or counts the entries.
        /// </summary>
        public virtual string GSTDocumentIds
        {
            get { return gstdocumentids; }
            set { gstdocumentids = value; }
        }

        string gstdocumentnames;
        public virtual string GSTDocumentNames
        {
            get { return gstdocumentnames; }
            set { gstdocumentnames = value; }
        }

        int routeid = -1;
        /// <summary>
        /// The route group follows the -1, null, null pattern and is not linked to TransporterId or
        /// MMHeadTripId.
        /// </summary>
        public virtual int RouteId
        {
            get { return routeid; }
            set { routeid = value; }
        }

        string routecode;
        public virtual string RouteCode
        {
            get { return routecode; }
            set { routecode = value; }
        }

        string routename;
        public virtual string RouteName
        {
            get { return routename; }
            set { routename = value; }
        }


        double mmheadbillvalue;
        /// <summary>
        /// MMHeadBillValue, MMHeadBillValueFC and BillValueGC are three separate doubles starting
        /// at 0.0. None is derived from MMHeadValue.
        /// </summary>
        public virtual double MMHeadBillValue
        {
            get { return mmheadbillvalue; }
            set { mmheadbillvalue = value; }
        }

        string mailmmheaddate;
        /// <summary>
        /// The Mail date fields are string copies of dates. Nothing here formats MMHeadDate,
        /// MMHeadLRDate, MMHeadReferenceDate or MMHeadPartyReferenceDate into them, so they stay
        /// null until assigned and do not follow later changes to the DateTime properties.
        /// </summary>
        public virtual string MailMMHeadDate
        {
            get { return mailmmheaddate; }
            set { mailmmheaddate = value; }
        }


        string mailmmheadlrdate;
        public virtual string MailMMHeadLRDate
        {
            get { return mailmmheadlrdate; }
            set { mailmmheadlrdate = value; }
        }


        string mailcontactnumber;
        public virtual string MailContactNumber
        {
            get { return mailcontactnumber; }
            set { mailcontactnumber = value; }
        }
        string partybranchmail;
        /// <summary>
        /// PartyBranchMail starts null and is not filled when PartyBranchId is set.
        /// PartyAndAgentMail, further down, is a separate string.
        /// </summary>
        public virtual string PartyBranchMail
        {
            get { return partybranchmail; }
            set { partybranchmail = value; }
        }


        string mailmmheadreferencedate;

        public virtual string MailMMHeadReferenceDate
        {
            get { return mailmmheadreferencedate; }
            set { mailmmheadreferencedate = value; }

        }

        string mailmmheadpartyreferencedate;

        public virtual string MailMMHeadPartyReferenceDate
        {
            get { return mailmmheadpartyreferencedate; }
            set { mailmmheadpartyreferencedate = value; }
        }

        string partycontactnumber;

        public virtual string PartyContactNumber
        {
            get { return partycontactnumber; }
            set { partycontactnumber = value; }
        }

        bool bulkimport = false;

        public virtual bool BulkImport
        {
            get { return bulkimport; }
            set { bulkimport = value; }
        }

        List<VoucherBillAllocationDTO> voucherbillallocationdtos = new List<VoucherBillAllocationDTO>();

        public virtual List<VoucherBillAllocationDTO> VoucherBillAllocationDTOs
        {
            get { return voucherbillallocationdtos; }
            set
            {
                voucherbillallocationdtos = value;
            }
        }

        List<VoucherInstrumentDTO> voucherinstrumentdtos = new List<VoucherInstrumentDTO>();
        /// <summary>
        /// VoucherInstrumentDTOs and InstrumentHeaderTemp, further down, are two separate lists of
        /// the same element type. Adding to one leaves the other unchanged.
        /// </summary>
        public virtual List<VoucherInstrumentDTO> VoucherInstrumentDTOs
        {
            get { return voucherinstrumentdtos; }
            set
            {
                voucherinstrumentdtos = value;
            }
        }

        string mmheadtripnumber;
        public virtual string MMHeadTripNumber
        {
            get { return mmheadtripnumber; }
            set { mmheadtripnumber = value; }
        }

        string agreementnumber = "";
        /// <summary>
        /// AgreementNumber starts empty, and LoadPackingId and StoreProductionId below each start
        /// at -1. All three are independent of the other fields.
        /// </summary>
        public virtual string AgreementNumber
        {
            get { return agreementnumber; }
            set { agreementnumber = value; }
        }

        int loadpackingid = -1;
        public virtual int LoadPackingId
        {
            get { return loadpackingid; }
            set { loadpackingid = value; }
        }

        string lcnumber;
        public virtual string LcNumber
        {
            get { return lcnumber; }
            set { lcnumber = value; }
        }

        int storeproductionid = -1;
        public virtual int StoreProductionId
        {
            get { return storeproductionid; }
            set { storeproductionid = value; }
        }


        double otherthangoodquantity = 0.0;
        /// <summary>
        /// OtherthanGoodQuantity and MMHeadRejectedQuantity are separate doubles starting at 0.0.
        /// Neither is subtracted from MMHeadTotalQuantity by any accessor.
        /// </summary>
        public virtual double OtherthanGoodQuantity
        {
            get { return otherthangoodquantity; }
            set { otherthangoodquantity = value; }
        }


        string itemname;
        /// <summary>
        /// ItemName sits on the header even though lines live in MMDetailArray. It starts null and
        /// is not filled from any line.
        /// </summary>
        public virtual string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        decimal rol;
        /// <summary>
        /// ROL, MinLevel and MaxLevel are decimals starting at 0. Nothing checks that the minimum
        /// is at most the maximum, so any combination can be stored.
        /// </summary>
        public virtual decimal ROL
        {
            get { return rol; }
            set { rol = value; }
        }

        decimal minlevel;
        public virtual decimal MinLevel
        {
            get { return minlevel; }
            set { minlevel = value; }
        }

        decimal maxlevel;
        public virtual decimal MaxLevel
        {
            get { return maxlevel; }
            set { maxlevel = value; }
        }

        int itemsamplesper;
        /// <summary>
        /// ItemSamplesPer is an int with no initializer, so it starts at 0.
        /// </summary>
        public virtual int ItemSamplesPer
        {
            get { return itemsamplesper; }
            set { itemsamplesper = value; }
        }

        int exemptionid = -1;
        /// <summary>
        /// ExemptionId starts at -1 and ExemptionNumber starts empty. The number is not looked up
        /// from the id.
        /// </summary>
        public virtual int ExemptionId
        {
            get { return exemptionid; }
            set { exemptionid = value; }
        }

        string exemptionnumber = "";
        public virtual string ExemptionNumber
        {
            get { return exemptionnumber; }
            set { exemptionnumber = value; }
        }
        string currencydecimal;
        /// <summary>
        /// CurrencyDecimal is a string, not a number, and starts null. Code that parses it has to
        /// handle null and non-numeric text.
        /// </summary>
        public virtual string CurrencyDecimal
        {
            get { return currencydecimal; }
            set { currencydecimal = value; }
        }


        int leadid = -1;
        /// <summary>
        /// LeadId starts at -1, and PartyGSTNumber, just below, starts empty.
        /// </summary>
        public virtual int LeadId
        {
            get { return leadid; }
            set { leadid = value; }
        }

        string partygstnumber = "";

        public virtual string PartyGSTNumber
        {
            get { return partygstnumber; }
            set { partygstnumber = value; }
        }

        string dynamicapprovalname;
        /// <summary>
        /// DynamicApprovalName starts null, as do PrePreMailId and PrePreMobileNumber below. These
        /// names are used as they stand.
        /// </summary>
        public virtual string DynamicApprovalName
        {
            get { return dynamicapprovalname; }
            set { dynamicapprovalname = value; }
        }

        string prepremailid;
        public virtual string PrePreMailId
        {
            get { return prepremailid; }
            set { prepremailid = value; }
        }

        string prepremobilenumber;
        public virtual string PrePreMobileNumber
        {
            get { return prepremobilenumber; }
            set { prepremobilenumber = value; }
        }

        byte creditlimitapplicable = 1;
        /// <summary>
        /// CreditLimitApplicable starts at 1 independently of CreditLimit, which starts at 0. A
        /// fresh instance therefore holds a flag of 1 together with a limit of 0.
        /// </summary>
        public virtual byte CreditLimitApplicable
        {
            get { return creditlimitapplicable; }
            set { creditlimitapplicable = value; }
        }
        string pocreatedby = "";
        /// <summary>
        /// POCreatedBy and MMHeadCreatedByName are separate strings, both starting empty.
        /// MMHeadCreatedById, an int starting at 0, is not used to fill either.
        /// </summary>
        public virtual string POCreatedBy
        {
            get { return pocreatedby; }
            set { pocreatedby = value; }
        }
        string mmheadcreatedbyname = "";
        public virtual string MMHeadCreatedByName
        {
            get { return mmheadcreatedbyname; }
            set { mmheadcreatedbyname = value; }
        }
        string claimids = "";
        /// <summary>
        /// ClaimIds, RecpayTripIds and TmpDocumentDetailIds each keep a collection as one string
        /// that starts empty. Nothing here parses or joins the entries.
        /// </summary>
        public virtual string ClaimIds
        {
            get { return claimids; }
            set { claimids = value; }
        }
        string recpaytripids = "";
        public virtual string RecpayTripIds
        {
            get { return recpaytripids; }
            set { recpaytripids = value; }
        }
        int receivablepayable = -1;
        /// <summary>
        /// ReceivablePayable is an int that reuses the -1 starting value. ClosingBalance, just
        /// below, is a double starting at 0.0.
        /// </summary>
        public virtual int ReceivablePayable
        {
            get { return receivablepayable; }
            set { receivablepayable = value; }
        }
        double closingbalance;
        public virtual double ClosingBalance
        {
            get { return closingbalance; }
            set { closingbalance = value; }
        }
        byte reservationtype = 0;
        /// <summary>
        /// Explicitly set to 0, which matches the default a byte gets without an initializer.
        /// </summary>
        public virtual byte ReservationType
        {
            get { return reservationtype; }
            set { reservationtype = value; }
        }
        string tmpdocumentdetailids = "";
        public virtual string TmpDocumentDetailIds
        {
            get { return tmpdocumentdetailids; }
            set { tmpdocumentdetailids = value; }
        }
        int tempsodocumentid = -1;
        /// <summary>
        /// TempSoDocumentId and ProcurementInchargeId each start at -1, and neither is linked to
        /// another field here.
        /// </summary>
        public virtual int TempSoDocumentId
        {
            get { return tempsodocumentid; }
            set { tempsodocumentid = value; }
        }
        int procurementinchargeid = -1;
        public virtual int ProcurementInchargeId
        {
            get { return procurementinchargeid; }
            set { procurementinchargeid = value; }
        }
        decimal mmheadfinalstock = 0;
        /// <summary>
        /// MMHeadFinalStock is a decimal starting at 0, while the stock quantities in the totals
        /// are doubles. Mixing them needs an explicit cast.
        /// </summary>
        public virtual decimal MMHeadFinalStock
        {
            get { return mmheadfinalstock; }
            set { mmheadfinalstock = value; }
        }

        int previousdocuserid = -1;
        /// <summary>
        /// The previous-document user id starts at -1, with mail and mobile starting empty. The
        /// mail and mobile are stored copies that do not follow a change of the id.
        /// </summary>
        public virtual int PreviousDocUserId
        {
            get { return previousdocuserid; }
            set { previousdocuserid = value; }
        }

        string previousdocmailid = "";
        public virtual string PreviousDocMailId
        {
            get { return previousdocmailid; }
            set { previousdocmailid = value; }
        }

        string previousdocmobilenumber = "";
        public virtual string PreviousDocMobileNumber
        {
            get { return previousdocmobilenumber; }
            set { previousdocmobilenumber = value; }
        }

        List<AlfrescoUpdateDTO> alfrescoarray = new List<AlfrescoUpdateDTO>();
        /// <summary>
        /// The upload list starts empty per instance and is returned by reference. The setter swaps
        /// in any List, including null, without copying.
        /// </summary>
        public virtual List<AlfrescoUpdateDTO> AlfrescoArray
        {
            get { return alfrescoarray; }
            set { alfrescoarray = value; }
        }

        double mmheadrejectedquantity = 0.0;
        public virtual double MMHeadRejectedQuantity
        {
            get { return mmheadrejectedquantity; }
            set { mmheadrejectedquantity = value; }
        }

        int mmheadcreatedbyusertype = 0;

        public virtual int MMHeadCreatedbyUserType
        {
            get { return mmheadcreatedbyusertype; }
            set { mmheadcreatedbyusertype = value; }
        }

        double gccurrencyconversion;
        /// <summary>
        /// Unlike MMHeadCurrencyConversion, which starts at 1, this factor starts at 0.0. Until it
        /// is set, a product with it is 0 and a double quotient by it is Infinity or NaN, for
        /// example 100.0 / 0.0 = Infinity, rather than an exception.
        /// </summary>
        public virtual double GCCurrencyConversion
        {
            get { return gccurrencyconversion; }
            set { gccurrencyconversion = value; }
        }
        double totalitembasicvaluegc;
        /// <summary>
        /// The GC totals repeat the unsuffixed totals one for one, from basic value through bill
        /// value. All start at 0.0, and none is computed from GCCurrencyConversion or from the
        /// other sets.
        /// </summary>
        public virtual double TotalItemBasicValueGC
        {
            get { return totalitembasicvaluegc; }
            set { totalitembasicvaluegc = value; }
        }
        double totalitemamountplusgc;
        public virtual double TotalItemAmountPlusGC
        {
            get { return totalitemamountplusgc; }
            set { totalitemamountplusgc = value; }
        }
        double totalitemamountminusgc;
        public virtual double TotalItemAmountMinusGC
        {
            get { return totalitemamountminusgc; }
            set { totalitemamountminusgc = value; }
        }
        double totalotheramountplusgc;
        public virtual double TotalOtherAmountplusGC
        {
            get { return totalotheramountplusgc; }
            set { totalotheramountplusgc = value; }
        }
        double totalotheramountminusgc;
        public virtual double TotalOtherAmountMinusGC
        {
            get { return totalotheramountminusgc; }
            set { totalotheramountminusgc = value; }
        }
        double totalnetvaluegc;
        public virtual double TotalNetValueGC
        {
            get { return totalnetvaluegc; }
            set { totalnetvaluegc = value; }
        }
        double roundoffgc;
        public virtual double RoundOffGC
        {
            get { return roundoffgc; }
            set { roundoffgc = value; }
        }
        double documentvaluegc;
        public virtual double DocumentValueGC
        {
            get { return documentvaluegc; }
            set { documentvaluegc = value; }
        }
        double totalitemgrossvaluegc;
        public virtual double TotalItemGrossValueGC
        {
            get { return totalitemgrossvaluegc; }
            set { totalitemgrossvaluegc = value; }
        }
        double documentrealisationvaluegc;
        public virtual double DocumentRealisationValueGC
        {
            get { return documentrealisationvaluegc; }
            set { documentrealisationvaluegc = value; }
        }
        double documentcostvaluegc;
        public virtual double DocumentCostValueGC
        {
            get { return documentcostvaluegc; }
            set { documentcostvaluegc = value; }
        }
        double billvaluegc;
        public virtual double BillValueGC
        {
            get { return billvaluegc; }
            set { billvaluegc = value; }
        }

        int contactid = -1;
        /// <summary>
        /// ContactId starts at -1 and ContactName starts empty, which is separate from
        /// PartyContactId and PartyContactName, whose name starts null.
        /// </summary>
        public virtual int ContactId
        {
            get { return contactid; }
            set { contactid = value; }
        }

        string contactname = "";
        public virtual string ContactName
        {
            get { return contactname; }
            set { contactname = value; }
        }

        string mmheadopenname = "";
        /// <summary>
        /// The Open name, phone, mail and GST number are free-text strings starting empty. They are
        /// independent of every party, contact and branch field.
        /// </summary>
        public virtual string MMHeadOpenName
        {
            get { return mmheadopenname; }
            set { mmheadopenname = value; }
        }

        string mmheadopenphone = "";
        public virtual string MMHeadOpenPhone
        {
            get { return mmheadopenphone; }
            set { mmheadopenphone = value; }
        }
        string mmheadopenmail = "";
        public virtual string MMHeadOpenMail
        {
            get { return mmheadopenmail; }
            set { mmheadopenmail = value; }
        }
        int tempdutytabledetailid = -1;
        /// <summary>
        /// TempDutyTableDetailId and TempGSTTableId each start at -1, and neither is tied to
        /// another field.
        /// </summary>
        public virtual int TempDutyTableDetailId
        {
            get { return tempdutytabledetailid; }
            set { tempdutytabledetailid = value; }
        }
        int tempgsttableid = -1;
        public virtual int TempGSTTableId
        {
            get { return tempgsttableid; }
            set { tempgsttableid = value; }
        }
        List<VoucherInstrumentDTO> instrumentheadertemp = new List<VoucherInstrumentDTO>();
        public virtual List<VoucherInstrumentDTO> InstrumentHeaderTemp
        {
            get { return instrumentheadertemp; }
            set { instrumentheadertemp = value; }
        }
        int advanceaccountid = -1;
        /// <summary>
        /// AdvanceAccountId starts at -1 and AdvanceAccountName null. The advance amount, document
        /// and balance fields below are stored separately and are not reconciled here.
        /// </summary>
        public virtual int AdvanceAccountId
        {
            get { return advanceaccountid; }
            set { advanceaccountid = value; }
        }
        string advanceaccountname;
        public virtual string AdvanceAccountName
        {
            get { return advanceaccountname; }
            set { advanceaccountname = value; }
        }

        decimal mmheadadvanceamount;
        /// <summary>
        /// MMHeadAdvanceAmount and BalanceAdvanceAmount are decimals starting at 0. Nothing
        /// subtracts one from the other, so with an advance of 500 and nothing applied the balance
        /// still reads 0 until it is assigned.
        /// </summary>
        public virtual decimal MMHeadAdvanceAmount
        {
            get { return mmheadadvanceamount; }
            set { mmheadadvanceamount = value; }
        }

        int advancedocumentid = -1;
        /// <summary>
        /// AdvanceDocumentId starts at -1 and AdvanceDocumentNumber starts empty. The number is not
        /// looked up from the id.
        /// </summary>
        public virtual int AdvanceDocumentId
        {
            get { return advancedocumentid; }
            set { advancedocumentid = value; }
        }

        string advancedocumentnumber = "";
        public virtual string AdvanceDocumentNumber
        {
            get { return advancedocumentnumber; }
            set { advancedocumentnumber = value; }
        }

        decimal balanceadvanceamount;
        public virtual decimal BalanceAdvanceAmount
        {
            get { return balanceadvanceamount; }
            set { balanceadvanceamount = value; }
        }

        int podocumentidforso = -1;
        /// <summary>
        /// PODocumentIdForSO starts at -1, and MMHeadOpenGSTNo, just below, starts empty.
        /// </summary>
        public virtual int PODocumentIdForSO
        {
            get { return podocumentidforso; }
            set { podocumentidforso = value; }
        }
        string mmheadopengstno = "";
        public virtual string MMHeadOpenGSTNo
        {
            get { return mmheadopengstno; }
            set { mmheadopengstno = value; }
        }

        double billpayable = 0.0;
        /// <summary>
        /// BillPayable is a double, while BillPayableDisplayValue and
        /// MMHeadAdvanceAmountDisplayValue are decimals. Neither display value is computed from its
        /// source, so a caller setting BillPayable to 1500 also has to set the display value.
        /// </summary>
        public virtual double BillPayable
        {
            get { return billpayable; }
            set { billpayable = value; }
        }
        decimal mmheadadvanceamountdisplayvalue;
        public virtual decimal MMHeadAdvanceAmountDisplayValue
        {
            get { return mmheadadvanceamountdisplayvalue; }
            set { mmheadadvanceamountdisplayvalue = value; }
        }
        decimal billPayabledisplayvalue;
        public virtual decimal BillPayableDisplayValue
        {
            get { return billPayabledisplayvalue; }
            set { billPayabledisplayvalue = value; }
        }
        string oualternatephonenumber = "";

        public virtual string OuAlternatePhoneNumber
        {
            get { return oualternatephonenumber; }
            set { oualternatephonenumber = value; }
        }
        string oushortname = "";
        /// <summary>
        /// OuShortName starts empty and is not filled from OUId or OUName.
        /// </summary>
        public virtual string OuShortName
        {
            get { return oushortname; }
            set { oushortname = value; }
        }

        int organizationgroupid;
        /// <summary>
        /// OrganizationGroupId has no initializer and starts at 0, not -1.
        /// </summary>
        public virtual int OrganizationGroupId
        {
            get { return organizationgroupid; }
            set { organizationgroupid = value; }
        }

        string createdbymailid;
        /// <summary>
        /// CreatedbyMailId starts null, whereas CreatedbyUserReportingToMailId starts empty. The
        /// two are unrelated fields.
        /// </summary>
        public virtual string CreatedbyMailId
        {
            get { return createdbymailid; }
            set { createdbymailid = value; }
        }
        double workflowdiscountpercentage;
        /// <summary>
        /// WorkFlowDiscountPercentage is a double starting at 0.0, with no range check, so any
        /// value, including one above 100, can be stored.
        /// </summary>
        public virtual double WorkFlowDiscountPercentage
        {
            get { return workflowdiscountpercentage; }
            set { workflowdiscountpercentage = value; }
        }
        int schemeload = 1;
        /// <summary>
        /// SchemeLoad is an int starting at 1, another numeric constant with no symbolic name
        /// attached in this class.
        /// </summary>
        public virtual int SchemeLoad
        {
            get { return schemeload; }
            set { schemeload = value; }
        }

        int clinicaldatapostid;
        /// <summary>
        /// ClinicalDataPostId starts at 0 and ClinicalDataPostNumber starts null. The number is not
        /// looked up from the id.
        /// </summary>
        public virtual int ClinicalDataPostId
        {
            get { return clinicaldatapostid; }
            set { clinicaldatapostid = value; }
        }

        string clinicaldatapostnumber;
        public virtual string ClinicalDataPostNumber
        {
            get { return clinicaldatapostnumber; }
            set { clinicaldatapostnumber = value; }
        }
        int biztransactionid;
        /// <summary>
        /// BizTransactionId has no initializer and starts at 0, while BizTransactionTypeId starts
        /// at -1. The two are separate fields.
        /// </summary>
        public virtual int BizTransactionId
        {
            get { return biztransactionid; }
            set { biztransactionid = value; }
        }
        int issaleorderpurchaseratemorethansalerate = 1;
        /// <summary>
        /// The rate comparison flags here and below are ints starting at 1. Nothing sets them by
        /// comparing the stored rates, so they keep their starting value until a caller assigns
        /// them.
        /// </summary>
        public virtual int IsSaleOrderPurchaseRateMorethanSaleRate
        {
            get { return issaleorderpurchaseratemorethansalerate; }
            set { issaleorderpurchaseratemorethansalerate = value; }
        }
        decimal purchaseratefromitemparty;
        /// <summary>
        /// The purchase and sale rates are decimals starting at 0. A fresh instance therefore has
        /// the rate flags set to 1 while every rate is 0.
        /// </summary>
        public virtual decimal PurchaseRateFromItemParty
        {
            get { return purchaseratefromitemparty; }
            set { purchaseratefromitemparty = value; }
        }

        decimal purchaseratefrompricelist;
        public virtual decimal PurchaseRateFromPriceList
        {
            get { return purchaseratefrompricelist; }
            set { purchaseratefrompricelist = value; }
        }
        int ispurchaseratemorethanpricelist = 1;
        public virtual int IsPurchaseRateMoreThanPricelist
        {
            get { return ispurchaseratemorethanpricelist; }
            set { ispurchaseratemorethanpricelist = value; }
        }

        decimal saleratefrompricelist;
        public virtual decimal SaleRateFromPriceList
        {
            get { return saleratefrompricelist; }
            set { saleratefrompricelist = value; }
        }
        int issaleratemorethanpricelist = 1;
        public virtual int IsSaleRateMoreThanPricelist
        {
            get { return issaleratemorethanpricelist; }
            set { issaleratemorethanpricelist = value; }
        }

        int ispaymenttermadvancetype = 1;
        /// <summary>
        /// IsPaymentTermAdvanceType and IsParentQuantityMoreThanChild are ints starting at 1.
        /// Neither is derived from PaymentTermId or from the line quantities.
        /// </summary>
        public virtual int IsPaymentTermAdvanceType
        {
            get { return ispaymenttermadvancetype; }
            set { ispaymenttermadvancetype = value; }
        }

        int isparentquantitymorethanchild = 1;
        public virtual int IsParentQuantityMoreThanChild
        {
            get { return isparentquantitymorethanchild; }
            set { isparentquantitymorethanchild = value; }
        }

        string partyandagentmail = "";
        /// <summary>
        /// PartyAndAgentMail and AllPreviousMailId are single strings starting empty. Nothing here
        /// splits them into addresses or fills them from the party, agent or previous-document
        /// fields.
        /// </summary>
        public virtual string PartyAndAgentMail
        {
            get { return partyandagentmail; }
            set { partyandagentmail = value; }
        }

        string allpreviousmailid = "";
        public virtual string AllPreviousMailId
        {
            get { return allpreviousmailid; }
            set { allpreviousmailid = value; }
        }
        int tempversion;
        public virtual int TempVersion
        {
            get { return tempversion; }
            set { tempversion = value; }
        }

        int tempisbatchdetails;
        /// <summary>
        /// TempIsBatchDetails is an int starting at 0.
        /// </summary>
        public virtual int TempIsBatchDetails
        {
            get { return tempisbatchdetails; }
            set { tempisbatchdetails = value; }
        }
        int isnextdocumentamendmentrequired = 1;
        /// <summary>
        /// IsNextDocumentAmendmentRequired and IsAmendmentRequired start at 1, while
        /// IsAllocationRequiredDuringAmendment starts at 0. Each setter changes only its own flag.
        /// </summary>
        public virtual int IsNextDocumentAmendmentRequired
        {
            get { return isnextdocumentamendmentrequired; }
            set { isnextdocumentamendmentrequired = value; }
        }

        int isamendmentrequired = 1;
        public virtual int IsAmendmentRequired
        {
            get { return isamendmentrequired; }
            set { isamendmentrequired = value; }
        }

        string temppaymentmodeduringimport = "";
        /// <summary>
        /// The payment mode and credit term held during import are strings starting empty. They are
        /// not converted into MMHeadModeOfPayment or PaymentTermId here.
        /// </summary>
        public virtual string TempPaymentModeDuringImport
        {
            get { return temppaymentmodeduringimport; }
            set { temppaymentmodeduringimport = value; }
        }
        string tempcredittermduringimport = "";
        public virtual string TempCreditTermDuringImport
        {
            get { return tempcredittermduringimport; }
            set { tempcredittermduringimport = value; }
        }

        int isallocationrequiredduringamendment = 0;
        public virtual int IsAllocationRequiredDuringAmendment
        {
            get { return isallocationrequiredduringamendment; }
            set { isallocationrequiredduringamendment = value; }
        }
        int previouscostingid = -1;
        /// <summary>
        /// PreviousCostingId starts at -1, StockValuation at 2 and BudgetBasedApproval at 1. These
        /// are independent numeric values with no symbolic names attached in this class.
        /// </summary>
        public virtual int PreviousCostingId
        {
            get { return previouscostingid; }
            set { previouscostingid = value; }
        }
        int stockvaluation = 2;
        public virtual int StockValuation
        {
            get { return stockvaluation; }
            set { stockvaluation = value; }
        }
        int budgetbasedapproval = 1;
        public virtual int BudgetBasedApproval
        {
            get { return budgetbasedapproval; }
            set { budgetbasedapproval = value; }
        }
        int budgetdepartmentinchargeid = -1;
        /// <summary>
        /// BudgetDepartmentInchargeId starts at -1 and is not derived from DepartmentId or
        /// InchargeId.
        /// </summary>
        public virtual int BudgetDepartmentInchargeId
        {
            get { return budgetdepartmentinchargeid; }
            set { budgetdepartmentinchargeid = value; }
        }

        double mmheadbillvaluefc;
        /// <summary>
        /// MMHeadBillValueFC starts at 0.0 and is not computed from MMHeadBillValue and
        /// MMHeadCurrencyConversion.
        /// </summary>
        public virtual double MMHeadBillValueFC
        {
            get { return mmheadbillvaluefc; }
            set { mmheadbillvaluefc = value; }
        }
        int createdbyuserreportingtoid = -1;
        /// <summary>
        /// The reporting-to id starts at -1 and its mail starts empty. The mail is a stored copy
        /// that does not follow a change of the id.
        /// </summary>
        public virtual int CreatedbyUserReportingToId
        {
            get { return createdbyuserreportingtoid; }
            set { createdbyuserreportingtoid = value; }
        }

        /// <summary>
        /// The backing field name has a doubled u, but the public property is spelled
        /// CreatedbyUserReportingToMailId, so callers see the normal spelling.
        /// </summary>
        string createdbyuuserreportingtomailid = "";
        public virtual string CreatedbyUserReportingToMailId
        {
            get { return createdbyuuserreportingtomailid; }
            set { createdbyuuserreportingtomailid = value; }
        }
        /// <summary>
        /// Unique key a generated document is tagged with, so it can be told apart from its source.
        /// </summary>
        string guid = "";
        /// <summary>
        /// Starts as an empty string and is never generated here. The key stays empty until a
        /// caller assigns one, so a test for an untagged document compares with "".
        /// </summary>
        public virtual string GuId
        {
            get { return guid; }
            set { guid = value; }
        }
    }
}
