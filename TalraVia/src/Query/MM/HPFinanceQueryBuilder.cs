/*
 * Holds SQL text for a finance record table: one insert, several updates keyed on DONUMBER or
 * INVOICENUMBER, and a select/update pair. OURSTATUS links them. Some updates set it from a token,
 * the select reads rows at 1, and the last update moves a row to 2. Colon tokens are replaced as
 * text by the caller before the statements run.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    public class HPFinanceQueryBuilder
    {

        #region hpfinance
        /// <summary>
        /// The caller replaces :replace with a comma-separated value list in exactly this column
        /// order, one value per column. A shorter list fails, and a reordered one writes values
        /// into the wrong columns.
        /// </summary>
        public const string SAVE_HPFINANCE = @"INSERT INTO THPFINANCE (
            FINANCIARTYPE,
            NETLOANAMOUNT,
            OTHERCHARGES,
            SFDCLTV,
            COBRANDCARDCHARGES,
            CUSTOMERDOWNPAYMENT,
            SUBVENTION,
            MARGINMONEY,
            NETDISBURSEMENT,
            MFRSUBVENTION,
            BFLSHARE,
            PROCESSINGFEES,
            SPECIALCHARGES,
            EMICARDFEE,
            GROSSLOANAMOUNT,
            EMICARDLIMIT,
            DONUMBER,
            ADVANCEEMI,
            ENTRYCREATEDON,
            SCHEMEID,
            DOCUMENTSTATUS,
            DUEDAY,
            CUSTOMERNAME,
            DEALID,
            COBRANDCARDLIMIT,
            TENURE,
            MAKE,
            DEALERCODE,
            CUSTOMERPHONENO,
            DMEID,
            SERIALNO,
            INVOICEAMOUNT,
            PARENTID,
            FIELD1,
            FIELD2,
            FIELD3,
            FIELD4,
            FIELD5,
            FIELD6,
            FIELD7,
            FIELD8,
            FIELD9,
            FIELD10,
            FIELD11,
            FIELD12,
            FIELD13,
            FIELD14,
            FIELD15,
            VAN,
            CUSTOMERPAN,
            PINCODE,
            CITY,
            STATE,
            CUSTOMERGSTIN,
            INVOICEEXPIRYDATE,
            ASSETCATEGORY,
            MANUFACTURERNAME,
            DEALERNAME,
            CUSTOMERFIRSTNAME,
            CUSTOMERMIDDLENAME,
            CUSTOMERLASTNAME,
            CUSTOMEREMAILID,
            ADDRESSLINE1,
            ADDRESSLINE2,
            ADDRESSLINE3,
            AREA,
            LANDMARK,
            CDLINE,
            APPLIANCESLINE,
            DIGITALLINE,
            ADDONCARDREQUESTED,
            ADDONCARDCHARGES,
            INSTACARDACTIVATIONFEES,
            MODELNO,
            IMPSCHARGES,
            NETTENURE,
            SUBVENTIONPERCENTAGE,
            TOTALGSTONDBD,
            RISKPOOLAMOUNT,
            TOTALDEDUCTIONS,
            PRODUCTEMI,
            TOTALEMI,
            PROMOPAYABLEBYBFLPRCENT,
            PROMOPAYABLEBYRETAILERPRCENT,
            PROMOPAYABLEBYMANUFACTURERPRCENT,
            PROMOPAYABLEBYBFLVALUE,
            PROMOPAYABLEBYRETAILERVALUE,
            PROMOPAYABLEBYMANUFACTURERVALUE,
            TOTALPROMOVALUE,
            UPFRONTINTEREST,
            SERVICECHARGE,
            TOTALPROMOPRCENT,
            INVOICENUMBER,
            INVOICEDATE,
            OURINVOICEAMOUNT,
            OVERDUEAMOUNT,
            AMOUNTRECEIVED,
            RECEIVEDON,
            OURSTATUS,
            STATUS,
            VERSION,
            CREATEDBYID,
            CREATEDON,
            MODIFIEDBYID,
            MODIFIEDON)
            Values(:replace) 
";

        /// <summary>
        /// Sets invoice details and OURSTATUS on every row with the given DONUMBER, not just one.
        /// Numeric tokens sit outside quotes, so their replacement must be a valid number literal.
        /// </summary>
        public const string UPDATE_HPFINANCE_TYPE_1 = @"UPDATE THPFINANCE SET
            INVOICENUMBER = ':invoicenumber'
            ,INVOICEDATE= ':invoicedate'
            ,OURINVOICEAMOUNT = :ourinvoiceamount         
            ,OVERDUEAMOUNT = :overdueamount
            ,OURSTATUS =:ourstatus
            Where DONUMBER = ':donumber'
";
        /// <summary>
        /// Keyed on INVOICENUMBER, so it reaches only rows whose invoice number was set, either at
        /// insert or by a DONUMBER update.
        /// </summary>
        public const string UPDATE_HPFINANCE_TYPE_2 = @"UPDATE THPFINANCE SET AMOUNTRECEIVED =:amountreceived
            ,RECEIVEDON   =':receivedon'
            ,OURSTATUS = :ourstatus
            Where INVOICENUMBER =':invoicenumber' 
";
        /// <summary>
        /// Same as TYPE_1 but leaves OURSTATUS unchanged.
        /// </summary>
        public const string UPDATE_HPFINANCE_TYPE_3 = @"UPDATE THPFINANCE SET
            INVOICENUMBER = ':invoicenumber'
            ,INVOICEDATE= ':invoicedate'
            ,OURINVOICEAMOUNT = :ourinvoiceamount
            ,OVERDUEAMOUNT = :overdueamount
            Where DONUMBER = ':donumber' 
";
        /// <summary>
        /// Changes only OURSTATUS, on every row sharing the DONUMBER.
        /// </summary>
        public const string UPDATE_HPFINANCE_TYPE_4 = @"UPDATE THPFINANCE SET
            OURSTATUS =:ourstatus
            Where DONUMBER = ':donumber' 
";
        /// <summary>
        /// Picks rows with OURSTATUS 1 created at or after a cutoff written into the text. Older
        /// rows are never returned, whatever their status.
        /// </summary>
        public const string GET_HPFINANCE_POST_TO_BAJAJ = @"Select 
                HPFINANCEID as HPFINANCEID,
            DONUMBER as DONUMBER ,
            INVOICENUMBER as INVOICENUMBER ,
            INVOICEDATE as INVOICEDATE
                from 
                THPFINANCE
                where OURSTATUS=1 
                and createdon>='2021-08-20 12:00'  
";
        /// <summary>
        /// Setting OURSTATUS to 2 for one id takes that row out of the select above, which reads
        /// only status 1. Running the pair again therefore skips it.
        /// </summary>
        public const string UPDATE_HPFINANCE_POST_TO_BAJAJ = @"UPDATE THPFINANCE SET OURSTATUS=2 where HPFINANCEID=:hpfinanceid";
        #endregion
    }
}
