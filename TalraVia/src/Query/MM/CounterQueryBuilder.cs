/*
 * Holds SQL text for counters and their operations in TCOUNTEROPERATION: counter pick lists, the
 * close amount of a counter's last closed operation, per-instrument totals and cash balances, and
 * the amount a user is to transfer. The voucher queries share one pattern: they join tvoucher,
 * tvoucherdetail and Mbiztransactiontype, and keep only lines posted to the transaction type's
 * cash account. They sign each line by detailtype, with 0 as plus and any other value as minus.
 * Placeholders such as :ouid stay in the text for the caller to fill.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    public class CounterQueryBuilder
    {
        #region PickListQueries
        /// <summary>
        /// Lists one OU's counters with the code and name of each counter's supervisor. The comma
        /// join drops counters whose SUPERVISORID matches no MUSER row. Status values 0 to 4 map to
        /// their labels, and any other value, null included, falls to 'Archived'.
        /// </summary>
        public const string PICKLIST_COUNTERSTATUSBASED = @"select
		    cn.COUNTERID as CounterId,
		    cn.COUNTERCODE as CounterCode,
		    cn.COUNTERNAME as CounterName,
		    cn.TERMINALID as CounterTerminalId,
		    us.USERCODE as SupervisorCode,
		    us.USERNAME as SupervisorName,
		    case cn.status  when 0 then 'pending' when 1 then 'Active' when 2 then 'Deleted' when 3 then 'Amended' when 4 then 'InActive' else 'Archived' end as CounteroStatus 
		    from
		    MCOUNTER cn,
		    MUSER us
	    where
		    cn.SUPERVISORID=us.USERID
		    and cn.OUID = :ouid
";

        /// <summary>
        /// Returns counters that have an operation in status 0. There is no DISTINCT and no OU
        /// filter, so a counter with two such operations is listed twice, and counters of every OU
        /// come back.
        /// </summary>
        public const string PICKLIST_COUNTERSTATUS = @"select
            cn.COUNTERID as CounterId,
            cn.COUNTERCODE as CounterCode,
            cn.COUNTERNAME as CounterName
        From
            MCOUNTER cn,
            TCOUNTEROPERATION cop
        where
            cn.COUNTERID=cop.COUNTERID
            and cop.COUNTERSTATUS=0
";
        #endregion

        #region Get Cashier TransferAmount Queries
        /// <summary>
        /// Picks the close amount of the latest closed operation (status 1) for the counter; the
        /// outer filter matches on the OU, the counter and the timestamp, so only that counter's
        /// operations are returned.
        /// </summary>
        public const string GET_COUNTERCLOSEAMOUNT = @"SELECT A.CLOSEAMOUNT as CloseAmount FROM TCOUNTEROPERATION A WHERE A.OUID = :ouid AND A.COUNTERID = :counterid AND A.COUNTERCLOSETIMESTAMP = (SELECT MAX(COUNTERCLOSETIMESTAMP) FROM TCOUNTEROPERATION WHERE OUID= :ouid
            AND COUNTERID = :counterid 
            AND COUNTERSTATUS = 1 ) AND A.COUNTERSTATUS = 1 
";

        #endregion

        #region CashierTransfer Queries
        /// <summary>
        /// Totals one counter operation's cash-account lines per instrument, using the tinstrument
        /// amount when one exists and the voucher line amount otherwise. Lines with no instrument
        /// group under a null name, shown as 'Others'. Receipt sums detailtype 0 and Payment sums
        /// detailtype 1. Amount is receipts minus every other line, so 500 received and 200 paid in
        /// cash gives Receipt 500, Payment 200 and Amount 300.
        /// </summary>
        public const  string GET_COUNTERTRANSACTIONS =@"SELECT  
                isnull(d.instrumentname,'Others') as InstrumenName, 
                sum(case b.detailtype when 0 then isnull(c.instrumentamount,b.voucheramount)  else 0 end ) as Receipt, 
                sum(case b.detailtype when 1 then isnull(c.instrumentamount,b.voucheramount)  else 0 end ) as Payment, 
                sum(case b.detailtype when 0 then  isnull(c.instrumentamount,b.voucheramount)  else  isnull(c.instrumentamount,b.voucheramount) *-1 end) as Amount, 
                case d.INSTRUMENTTYPE when 0 then 'Cash' when 1 then 'Cheque' when 2 then 'DD' when 3 then 'EFT' when 4 then 'GV' when 5 then 'CC' when 6 then  'DD'  else 'Others' end as InstrumentType
                FROM   
                tvoucher a, 
                tvoucherdetail b  
                left outer join tinstrument c on (b.voucherdetailid=c.voucherdetailid) 
                left outer join minstrument d on (c.instrumentid=d.instrumentid), 
                Mbiztransactiontype e 
            where  
               a.voucherid=b.voucherid 
                and a.biztransactiontypeid=e.biztransactiontypeid 
                and b.voucheraccountid = e.cashaccountid 
                and a.ouid= :ouid 
                and a.counteroperationid=:counteroperationid 
            group by  
                d.instrumentname, d.INSTRUMENTTYPE
";

       /// <summary>
       /// Returns one row holding the signed cash balance over all of the OU's cash-account lines,
       /// with TotalCollection fixed at 0. With no matching lines, Balance comes back null, because
       /// the sum is not wrapped in isnull.
       /// </summary>
       public const string GET_COUNTEROPENTRANSACTIONS =@"SELECT
            sum(case b.detailtype when 0 then  b.voucheramount  else  b.voucheramount *-1 end) as Balance, 0 TotalCollection 
            FROM 
               tvoucher a,
               tvoucherdetail b,
               Mbiztransactiontype e
            where
            a.voucherid=b.voucherid
            and a.biztransactiontypeid=e.biztransactiontypeid
            and b.voucheraccountid = e.cashaccountid
            and a.ouid=:ouid
";

       /// <summary>
       /// Returns one row per counter operation with its counter's code and name. It has no status
       /// filter and no DISTINCT, and any further conditions are joined after 1=1 with 'and'.
       /// </summary>
       public const string GET_COUNTEROPENCLOSE =@"select 
                cop.COUNTERID as CounterId,
                cn.COUNTERCODE as CounterCode,
                cn.COUNTERNAME as CounterName
            From
                TCOUNTEROPERATION cop,
                MCOUNTER cn
            where 
                1=1
                and cop.COUNTERID=cn.COUNTERID
";
        
        #endregion

        #region Cashier Tranfer To Cashtransferamt

        /// <summary>
        /// Adds the signed cash balance of the user's vouchers dated on or after :date to the
        /// user's collections dated exactly :date. Each branch wraps its sum in isnull, so an empty
        /// side counts as 0. Union all keeps both rows even when they are equal, so a balance of
        /// 1200 and collections of 300 give 1500.
        /// </summary>
        public const string GET_CASHIERTRANSFER = @"select sum(balance+totalcollection) as BalanceAmount 
            from 
            (  
            SELECT  
              isnull(sum(case b.detailtype when 0 then  b.voucheramount  else  b.voucheramount *-1 end),0) as Balance  , 0 TotalCollection  
            FROM 
                tvoucher a, 
                tvoucherdetail b, 
                Mbiztransactiontype e 
            where 
                 a.voucherid=b.voucherid 
                and a.biztransactiontypeid=e.biztransactiontypeid 
                and b.voucheraccountid = e.cashaccountid 
                and a.ouid=:ouid
                and a.MODIFIEDBYID=:modifiedbyid
                and a.voucherdate >= cast(':date' as date)
                union all
            select 
                0, isnull(sum(a.totalcollection),0)   TotalCollection
            from
                tcollection a
            where
                a.collectiondate = cast(':date' as date) 
               and a.MODIFIEDBYID=:modifiedbyid
               and a.ouid  =:ouid
            ) a 
";
        #endregion



    }
}
