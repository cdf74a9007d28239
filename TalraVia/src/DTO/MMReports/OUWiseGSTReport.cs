/*
 * Defines the report type and the row types for a GST report by operating unit, all as plain
 * property-over-field holders with no logic. OUWiseGSTReportDTO extends ReportPaginationDTO and
 * carries header columns for document, store, party, item, tax, allocation and preceding-document
 * data. It also holds three lists of nested rows: OUWiseGSTDetailDTO, OUWiseGSTSummaryDTO and
 * OUWiseGSTOnlineSalesDTO. The detail and online-sales row types repeat subsets of the report's
 * tax columns and do not extend the pagination base.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    /// <summary>
    /// One instance can serve as a single flat row or as the parent of the nested lists. Nothing
    /// links a nested row's OUId or DocumentId back to this object's own values, so keeping them
    /// consistent is up to the producer.
    /// </summary>
    public class OUWiseGSTReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// OUId and StoreId are plain ints that default to 0. No lookup checks that they refer to
        /// anything.
        /// </summary>
        public int OUId { get => ouid; set => ouid = value; }
        
        public int StoreId { get => storeid; set => storeid = value; }
        public int DocumentId { get => documentid; set=>documentid=value;  }
        public string DocumentNumber { get => documentnumber; set =>  documentnumber = value; }
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string OUName { get => ouname; set => ouname = value; }
        /// <summary>
        /// Each tax percent and its amount are stored independently. For example, setting
        /// CGSTPercent to 9 on a TaxableValue of 1000 does not make CGSTValue 90; it keeps its last
        /// assigned value, 0 on a new instance. The producer must fill both.
        /// </summary>
        public decimal TaxableValue { get => taxablevalue; set => taxablevalue = value; }
        public decimal CGSTPercent { get => cgstpercent; set => cgstpercent = value; }
        public decimal CGSTValue { get => cgstvalue; set => cgstvalue = value; }
        public decimal SGSTPercent { get => sgstpercent; set => sgstpercent = value; }
        public decimal SGSTValue { get => sgstvalue; set => sgstvalue = value; }
        /// <summary>
        /// BillValueDetail, ItemNetValue and TotalNetValue are separate decimals. None is summed
        /// from the others or from the tax amounts.
        /// </summary>
        public decimal BillValueDetail { get => billvaluedetail; set => billvaluedetail = value; }
        public decimal ItemNetValue { get => itemnetvalue; set => itemnetvalue = value; }
        public decimal TotalNetValue { get => totalnetvalue; set => totalnetvalue = value; }
        /// <summary>
        /// The Sales-prefixed values form a second set beside TaxableValue, CGSTValue and
        /// SGSTValue. Both sets exist side by side on the same object, and neither is copied or
        /// derived from the other.
        /// </summary>
        public decimal SalesNetValue { get => salesnetvalue; set => salesnetvalue = value; }
        public decimal SalesCGSTValue { get => salescgstvalue; set => salescgstvalue = value; }
        public decimal SalesSGSTValue { get => salessgstvalue; set => salessgstvalue = value; }
        public decimal SalesIGSTValue { get => salesigstvalue; set => salesigstvalue = value; }
        public decimal IGSTValue { get => igstvalue; set => igstvalue = value; }
        public decimal SalesTaxableValue { get => salestaxablevalue; set => salestaxablevalue = value; }
        /// <summary>
        /// SalesReturnTaxableValue is stored as given, with no sign enforced. Whether a return is
        /// positive or negative depends on what the producer assigns.
        /// </summary>
        public decimal SalesReturnTaxableValue { get => salesreturntaxablevalue; set => salesreturntaxablevalue = value; }
        public decimal IGSTPercent { get => igstpercent; set => igstpercent = value; }
        /// <summary>
        /// The CESS and GSTIN-suffixed members add two more independent percent and amount sets. As
        /// with CGST and SGST, no amount is calculated from its percent.
        /// </summary>
        public decimal CESSGSTPercent { get => cessgstpercent; set => cessgstpercent = value; }
        public decimal CGSTINPercent { get => cgstinpercent; set => cgstinpercent = value; }
        public decimal SGSTINPercent { get => sgstinpercent; set => sgstinpercent = value; }
        public decimal IGSTINPercent { get => igstinpercent; set => igstinpercent = value; }
        public decimal CESSGSTINPercent { get => cessgstinpercent; set => cessgstinpercent = value; }
        public decimal CESSGSTAmount { get => cessgstamount; set => cessgstamount = value; }
        public decimal CGSTINAmount { get => cgstinamount; set => cgstinamount = value; }
        public decimal SGSTINAmount { get => sgstinamount; set => sgstinamount = value; }
        public decimal IGSTINAmount { get => igstinamount; set => igstinamount = value; }
        public decimal CESSGSTINAmount { get => cessgstinamount; set => cessgstinamount = value; }
        public int BIZTransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }
        public string InsuredName { get => insuredname; set => insuredname = value; }

        /// <summary>
        /// Address, state, ledger and allocation members are unchecked strings that default to
        /// null. Code that formats them should allow for null on a fresh instance.
        /// </summary>
        public string PBAddress { get => pbaddress; set => pbaddress = value; }
        public string StAddress { get => staddress; set => staddress = value; }
        public string PBStateName { get => pbstatename; set => pbstatename = value; }
        public string StStateName { get => ststatename; set => ststatename = value; }
        public string LedgerNumber { get => ledgernumber; set => ledgernumber = value; }
        public string AllocationName { get => allocationname; set => allocationname = value; }
        public string AllocationShortName { get => allocationshortname; set => allocationshortname = value; }
        public string AllocationDescription { get => allocationdescription; set => allocationdescription = value; }
        public string CurrencyCode { get => currencycode; set => currencycode = value; }
        public string CurrencyName { get => currencyname; set => currencyname = value; }
        public DateTime FromDate { get => fromdate; set => fromdate = value; }
        /// <summary>
        /// V1 to V3 each have a code string and a name string stored separately. Setting V1Code
        /// leaves V1Name unchanged, and nothing keeps the two in step.
        /// </summary>
        public string V1Code { get => v1code; set => v1code = value; }
        public string V2Code { get => v2code; set => v2code = value; }
        public string V3Code { get => v3code; set => v3code = value; }
        public string V1Name { get => v1name; set => v1name = value; }
        public string V2Name { get => v2name; set => v2name = value; }
        public string V3Name { get => v3name; set => v3name = value; }
        public string AllocationInchargeName { get => allocationinchargename; set => allocationinchargename = value; }
        public string AllocationInchargeCode { get => allocationinchargecode; set => allocationinchargecode = value; }
        /// <summary>
        /// The mail and mobile strings are kept as raw text, with no format checks.
        /// </summary>
        public string AllocationInchargePrimaryMail { get => allocationinchargeprimarymail; set => allocationinchargeprimarymail = value; }
        public string AllocationInchargeMobile { get => allocationinchargemobile; set => allocationinchargemobile = value; }

        public string UOMCode { get => uomcode; set => uomcode = value; }
        public string UOMName { get => uomname; set => uomname = value; }
        /// <summary>
        /// POS and StateCode form one pair and StorePOS and StoreStateCode another. All four are
        /// independent strings, and any comparison between the two sides is left to the consumer.
        /// </summary>
        public string POS { get => pos; set => pos = value; }
        public string StateCode { get => statecode; set => statecode = value; }
        public string StorePOS { get => storepos; set => storepos = value; }
        public string StoreStateCode { get => storestatecode; set => storestatecode = value; }
        /// <summary>
        /// GoodQuantity, Rate and RateFC are stored separately. No line amount is computed from
        /// quantity times rate, in either rate.
        /// </summary>
        public decimal GoodQuantity { get => goodquantity; set => goodquantity = value; }
        public decimal Rate { get => rate; set => rate = value; }
        public decimal RateFC { get => ratefc; set => ratefc = value; }

        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public DateTime ReferenceDate { get => referencedate; set => referencedate = value; }
        public string PartyReferenceNumber { get => partyreferencenumber; set => partyreferencenumber = value; }
        public DateTime PartyReferenceDate { get => partyreferencedate; set => partyreferencedate = value; }

        /// <summary>
        /// The party branch, party, item and material account members are code and name string
        /// pairs. Like the V1 to V3 pairs, a code and its name are not checked against each other.
        /// </summary>
        public string PartyBranchCode { get => partybranchcode; set => partybranchcode = value; }
        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public string ProductDescription { get => productdescription; set => productdescription = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public string TransactionTypeName { get => transactiontypename; set => transactiontypename = value; }
        public string OUCode { get => oucode; set => oucode = value; }
        public string StoreGSTINNumber { get => storegstinnumber; set => storegstinnumber = value; }
        public string PartyGSTINNumber { get => partygstinnumber; set => partygstinnumber = value; }
        public string BIZTransactionTypeCode { get => biztransactiontypecode; set => biztransactiontypecode = value; }
        public string BIZTransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }
        public string MaterialAccountCode { get => materialaccountcode; set => materialaccountcode = value; }
        public string MaterialAccountName { get => materialaccountname; set => materialaccountname = value; }
        /// <summary>
        /// SOLVOFENCode is backed by the field hsncode. A text search for one name will not find
        /// the other, so both must be considered together when changing this member.
        /// </summary>
        public string SOLVOFENCode { get => hsncode; set => hsncode = value; }
        /// <summary>
        /// The three list properties start as empty lists but have public setters that accept any
        /// list, including null. Assigning null replaces the initial list, after which calling Add
        /// through the property throws a NullReferenceException.
        /// </summary>
        public List<OUWiseGSTDetailDTO> OUWiseGSTDetailDTOs { get => ouwisegstdetaildto; set => ouwisegstdetaildto = value; }
        public List<OUWiseGSTSummaryDTO> OUWiseGSTSummaryDTOs { get => ouwisegstsummarydto; set => ouwisegstsummarydto = value; }
        public List<OUWiseGSTOnlineSalesDTO> OUWiseGSTOnlineSalesDTOs { get => ouwisegstonlinesalesdto; set => ouwisegstonlinesalesdto = value; }
        public string StoreCode { get => storecode; set => storecode = value; }
        public string StoreName { get => storename; set => storename = value; }
        /// <summary>
        /// FromStoreCode and FromStoreName sit beside StoreCode and StoreName as separate values.
        /// Setting one pair does not affect the other.
        /// </summary>
        public string FromStoreCode { get => fromstorecode; set => fromstorecode = value; }
        public string FromStoreName { get => fromstorename; set => fromstorename = value; }
        /// <summary>
        /// The Pre-prefixed members describe a preceding document. Unlike most members, several of
        /// them have explicit initial values, given on their fields below.
        /// </summary>
        public string PrePreStoreName { get => preprestorename; set => preprestorename = value; }
        public int PreDocumentId { get => predocumentid; set => predocumentid = value; }
        /// <summary>
        /// Each instance captures DateTime.UtcNow when it is constructed, so this default is in
        /// UTC, not local time. Two objects created at different moments hold different defaults
        /// until PreDocumentDate is assigned.
        /// </summary>
        public DateTime PreDocumentDate { get => predocumentdate; set => predocumentdate = value; }
        public string PreDocumentNumber { get => predocumentnumber; set => predocumentnumber = value; }
        public string PreRemarks { get => preremarks; set => preremarks = value; }
        public string PreReasonName { get => prereasonname; set => prereasonname = value; }
        public string PreCreatedByName { get => precreatedbyname; set => precreatedbyname = value; }
        public string PreModifiedByName { get => premodifiedbyname; set => premodifiedbyname = value; }
        public string PrePartyBranchName { get => prepartybranchname; set => prepartybranchname = value; }
        public string PrePreStoreCode { get => preprestorecode; set => preprestorecode = value; }

        #region Private Variables
        /// <summary>
        /// Fields without initializers take their type defaults when an instance is created: 0,
        /// null or DateTime.MinValue.
        /// </summary>
        private int documentid;
        private string documentnumber;
        private DateTime documentdate;
        private string ouname;
       
       
        private decimal taxablevalue;
        private decimal cgstpercent;
        private decimal cgstvalue;
        private decimal sgstpercent;
        private decimal sgstvalue;
        private decimal billvaluedetail;
        private decimal totalnetvalue;
        private decimal itemnetvalue;

        private int ouid;
        private int storeid;
        private decimal salesnetvalue;
        private decimal salescgstvalue;
        private decimal salessgstvalue;
        private decimal salesigstvalue;
        private decimal salestaxablevalue;
        private decimal salesreturntaxablevalue;
        private decimal igstvalue;
        private decimal igstpercent;
        private decimal cessgstpercent;
        private decimal cgstinpercent;
        private decimal sgstinpercent;
        private decimal igstinpercent;
        private decimal cessgstinpercent;
        private decimal cessgstamount;
        private decimal cgstinamount;
        private decimal sgstinamount;
        private decimal igstinamount;
        private decimal cessgstinamount;
        private int biztransactionclassid;
        private string partycode;
        private string partyname;
        private string partybranchcode;
        private string partybranchname;

        private string productdescription;
        private string itemcode;
        private string itemname;
        private string transactiontypename;
        private string oucode;
        private string storegstinnumber;
        private string partygstinnumber;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private string materialaccountcode;
        private string materialaccountname;
        private string hsncode;
        private string referencenumber;
        private DateTime referencedate;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        private string uomcode;
        private decimal goodquantity;
        private string pos;
        private string statecode;
        private string storepos;
        private string storestatecode;
        private decimal rate;
        private decimal ratefc;
        private string uomname;
        private string ledgernumber;
        private string allocationname;
        private string allocationshortname;
        private string allocationdescription;
        private DateTime fromdate;
        private string currencycode;
        private string currencyname;
        private string v1code;
        private string v2code;
        private string v3code;
        private string v1name;
        private string v2name;
        private string v3name;
        private string allocationinchargename;
        private string allocationinchargecode;
        private string allocationinchargeprimarymail;
        private string allocationinchargemobile;
        private string pbaddress;
        private string staddress;
        private string ststatename;
        private string pbstatename;
        private string insuredname;
        private string storecode;
        private string storename;
        private string fromstorecode;
        private string fromstorename;
        private string preprestorename;
        /// <summary>
        /// Starts at -1 rather than the int default of 0. Code that treats 0 as unset will
        /// therefore see a fresh instance as holding a value.
        /// </summary>
        private int predocumentid=-1;
        private DateTime predocumentdate=DateTime.UtcNow;
        /// <summary>
        /// These Pre strings start as empty strings, so reading Length or concatenating them works
        /// on a fresh instance. preprestorename and preprestorecode have no initializer and start
        /// as null.
        /// </summary>
        private string predocumentnumber="";
        private string preremarks="";
        private string prereasonname="";
        private string precreatedbyname="";
        private string premodifiedbyname="";
        private string prepartybranchname="";
        private string preprestorecode;
        /// <summary>
        /// Field initializers run on every construction, so each report gets its own three list
        /// instances. Lists are shared between reports only if a caller assigns the same list to
        /// more than one.
        /// </summary>
        private List<OUWiseGSTDetailDTO> ouwisegstdetaildto  = new List<OUWiseGSTDetailDTO>();
        private List<OUWiseGSTSummaryDTO> ouwisegstsummarydto= new List<OUWiseGSTSummaryDTO> ();
        private List<OUWiseGSTOnlineSalesDTO> ouwisegstonlinesalesdto= new List<OUWiseGSTOnlineSalesDTO> ();
        #endregion
    }
    /// <summary>
    /// A standalone row type that does not derive from ReportPaginationDTO. It carries OU,
    /// document, transaction-class and party members and the full set of tax columns, but has no
    /// store, item or allocation members. Every member defaults to 0, null or DateTime.MinValue.
    /// </summary>
    public class OUWiseGSTDetailDTO
    {
        public int OUId { get => ouid; set => ouid = value; }
        public int DocumentId { get => documentid; set => documentid = value; }
        /// <summary>
        /// BIZTransactionClassId is a plain int with no check against any list of classes.
        /// </summary>
        public int BIZTransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }

        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string OUName { get => ouname; set => ouname = value; }
        /// <summary>
        /// As in the parent type, each percent and amount pair is stored without any calculation
        /// between them. Setting TaxableValue alone leaves every tax amount unchanged.
        /// </summary>
        public decimal TaxableValue { get => taxablevalue; set => taxablevalue = value; }
        public decimal CGSTPercent { get => cgstpercent; set => cgstpercent = value; }
        public decimal CGSTValue { get => cgstvalue; set => cgstvalue = value; }
        public decimal SGSTPercent { get => sgstpercent; set => sgstpercent = value; }
        public decimal SGSTValue { get => sgstvalue; set => sgstvalue = value; }
        public decimal BillValueDetail { get => billvaluedetail; set => billvaluedetail = value; }
        /// <summary>
        /// The Sales-prefixed values again form a second set beside the plain tax values, and
        /// neither set is derived from the other.
        /// </summary>
        public decimal SalesNetValue { get => salesnetvalue; set => salesnetvalue = value; }
        public decimal SalesCGSTValue { get => salescgstvalue; set => salescgstvalue = value; }
        public decimal SalesSGSTValue { get => salessgstvalue; set => salessgstvalue = value; }
        public decimal SalesIGSTValue { get => salesigstvalue; set => salesigstvalue = value; }
        public decimal SalesTaxableValue { get => salestaxablevalue; set => salestaxablevalue = value; }
        public decimal SalesReturnTaxableValue { get => salesreturntaxablevalue; set => salesreturntaxablevalue = value; }

        /// <summary>
        /// PartyCode and PartyName are independent strings that default to null.
        /// </summary>
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }

        /// <summary>
        /// The IGST, CESS and GSTIN-suffixed percent and amount pairs mirror the parent's members
        /// of the same names, but a row's values are never copied from the parent.
        /// </summary>
        public decimal IGSTPercent { get => igstpercent; set => igstpercent = value; }
        public decimal IGSTValue { get => igstvalue; set => igstvalue = value; }
        public decimal CESSGSTPercent { get => cessgstpercent; set => cessgstpercent = value; }
        public decimal CESSGSTAmount { get => cessgstamount; set => cessgstamount = value; }
        public decimal CGSTINPercent { get => cgstinpercent; set => cgstinpercent = value; }
        public decimal CGSTINAmount { get => cgstinamount; set => cgstinamount = value; }
        public decimal SGSTINPercent { get => sgstinpercent; set => sgstinpercent = value; }
        public decimal SGSTINAmount { get => sgstinamount; set => sgstinamount = value; }
        public decimal IGSTINPercent { get => igstinpercent; set => igstinpercent = value; }
        public decimal IGSTINAmount { get => igstinamount; set => igstinamount = value; }
        public decimal CESSGSTINPercent { get => cessgstinpercent; set => cessgstinpercent = value; }
        public decimal CESSGSTINAmount { get => cessgstinamount; set => cessgstinamount = value; }
        #region Private Variables
        /// <summary>
        /// These backing fields have no initializers, so a new detail row starts with all amounts
        /// at 0 and all strings null.
        /// </summary>
        private int documentid;
        private string documentnumber;
        private DateTime documentdate;
        private string ouname;
        private decimal taxablevalue;
        private decimal cgstpercent;
        private decimal cgstvalue;
        private decimal sgstpercent;
        private decimal sgstvalue;
        private decimal billvaluedetail;
        private int ouid;
        private int biztransactionclassid;
        private string partycode;
        private string partyname;
        private decimal salesnetvalue;
        private decimal salescgstvalue;
        private decimal salessgstvalue;
        private decimal salesigstvalue;
        private decimal salestaxablevalue;
        private decimal salesreturntaxablevalue;
        private decimal igstpercent;
        private decimal igstvalue;

        private decimal cessgstpercent;
        private decimal cessgstamount;
        private decimal cgstinpercent;
        private decimal cgstinamount;
        private decimal sgstinpercent;
        private decimal sgstinamount;
        private decimal igstinpercent;
        private decimal igstinamount;
        private decimal cessgstinpercent;
        private decimal cessgstinamount;
        #endregion
    }
    /// <summary>
    /// A trimmed row type that keeps the document, OU name, CGST, SGST and Sales-prefixed columns.
    /// It has no OUId, party, IGST or CESS members, and adds IsIoRatio. It does not derive from
    /// ReportPaginationDTO.
    /// </summary>
    public class OUWiseGSTOnlineSalesDTO
    {
        /// <summary>
        /// IsIoRatio is an int, not a bool, so any integer value is accepted. Nothing in this type
        /// gives a meaning to particular values.
        /// </summary>
        public int IsIoRatio { get => isioratio; set => isioratio = value; }
        public int DocumentId { get => documentid; set => documentid = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public string OUName { get => ouname; set => ouname = value; }
        /// <summary>
        /// TaxableValue and SalesTaxableValue are both present and stored separately, and neither
        /// is filled from the other.
        /// </summary>
        public decimal TaxableValue { get => taxablevalue; set => taxablevalue = value; }
        public decimal CGSTPercent { get => cgstpercent; set => cgstpercent = value; }
        public decimal CGSTValue { get => cgstvalue; set => cgstvalue = value; }
        public decimal SGSTPercent { get => sgstpercent; set => sgstpercent = value; }
        public decimal SGSTValue { get => sgstvalue; set => sgstvalue = value; }
        public decimal BillValueDetail { get => billvaluedetail; set => billvaluedetail = value; }
        public decimal SalesNetValue { get => salesnetvalue; set => salesnetvalue = value; }
        public decimal SalesCGSTValue { get => salescgstvalue; set => salescgstvalue = value; }
        public decimal SalesSGSTValue { get => salessgstvalue; set => salessgstvalue = value; }
        public decimal SalesIGSTValue { get => salesigstvalue; set => salesigstvalue = value; }
        public decimal SalesTaxableValue { get => salestaxablevalue; set => salestaxablevalue = value; }
        public decimal SalesReturnTaxableValue { get => salesreturntaxablevalue; set => salesreturntaxablevalue = value; }

        #region Private Variables
        /// <summary>
        /// All fields here take their type defaults on construction, so a new online-sales row
        /// starts with IsIoRatio 0, zero amounts, null strings and DateTime.MinValue as its date.
        /// </summary>
        private int isioratio;
        private int documentid;
        private string documentnumber;
        private DateTime documentdate;
        private string ouname;
        private decimal taxablevalue;
        private decimal cgstpercent;
        private decimal cgstvalue;
        private decimal sgstpercent;
        private decimal sgstvalue;
        private decimal billvaluedetail;
        private decimal salesnetvalue;
        private decimal salescgstvalue;
        private decimal salessgstvalue;
        private decimal salesigstvalue;
        private decimal salestaxablevalue;
        private decimal salesreturntaxablevalue;
        #endregion
    }
    
}
