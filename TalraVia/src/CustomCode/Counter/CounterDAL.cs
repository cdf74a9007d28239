/*
 * Builds SQL text for cashier counters and runs it, returning rows as DTO lists: open counters, a
 * counter's last closing amount, per-instrument totals for one counter operation, cash balances,
 * and a cashier's balance for a day. Each query method either scans the nested section and
 * attribute lists of CriteriaDTO for the few field names it needs, or passes the whole criteria to
 * an Apply helper. It then fills the :name placeholders through ChangedByNamedParam and hands the
 * finished text with LoginDTO to ExceuteSelectQuery<T>. Nothing is kept between calls: every
 * method creates its own helper objects and drops them in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Counter;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.CounterOperation;

namespace TalraVia.CustomCode.Counter
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls.
    /// </summary>
    public class CounterDAL : ICounterDAL
    {

        /// <summary>
        /// Lists counters that have an operation row with COUNTERSTATUS 0, optionally narrowed by
        /// the "code" and "name" criteria. A counter with several such operation rows comes back
        /// once per row, because the join is not grouped.
        /// </summary>
        public List<CounterDTO> GetCounterSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string _counterCode = "";
                string _counterName = "";

                if (CriteriaDTO != null)
                {
                    // Field names are lowered before they are compared, so "Code" and "CODE" both
                    // match. If a name appears more than once, the last value read wins.
                    for (int sCount = 0; sCount < CriteriaDTO.SectionCriteriaList.Count; sCount++)
                    {
                        for (int attCount = 0; attCount < CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList.Count; attCount++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldName.ToLower() == "code")
                            {
                                _counterCode = Convert.ToString(CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldName.ToLower() == "name")
                            {
                                _counterName = Convert.ToString(CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldValue);
                            }
                        }
                    }
                }

                String _hql = "";
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                _hql = @"select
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


                // With both filters empty, no clause is appended and every counter with a status-0
                // operation is returned.
                if (!string.IsNullOrEmpty(_counterCode) || !string.IsNullOrEmpty(_counterName))
                {
                    // Each missing side becomes 1=0 so that it can never match, and only the
                    // supplied filter has any effect. For example, code "A1" with an empty name
                    // appends " and ( cn.COUNTERCODE like '%A1%' or 1=0)". Single quotes in a
                    // value are doubled so the literal stays closed.
                    _hql = _hql + " and ( " + (!string.IsNullOrEmpty(_counterCode) ? "cn.COUNTERCODE like '%" + _counterCode.Replace("'", "''") + "%'" : "1=0") + " or " + (!string.IsNullOrEmpty(_counterName) ? "cn.COUNTERNAME like '%" + _counterName.Replace("'", "''") + "%'" : "1=0") + ")";
                }

                return objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CounterDTO>(_hql, LoginDTO);

            }
            catch (Exception objException)
            {

                throw objException;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns the CLOSEAMOUNT of the most recent closed operation (COUNTERSTATUS 1) of one
        /// counter in the user's working OU.
        /// </summary>
        public List<CounterOperationClosingDTO> GetCounterCloseAmount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // Stays -1 when no "counterid" criterion is given. The query then runs with
                // counter -1.
                int _counterId = -1;


                if (CriteriaDTO != null)
                {
                    for (int sCount = 0; sCount < CriteriaDTO.SectionCriteriaList.Count; sCount++)
                    {
                        for (int attCount = 0; attCount < CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList.Count; attCount++)
                        {
                            // Both sides are lowered, so any casing of "counterid" matches.
                            if (CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldName.ToLower() == "counterid".ToLower())
                            {
                                // Convert.ToInt32 throws when the value is not numeric. The
                                // exception reaches the caller through the catch block.
                                _counterId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldValue);
                            }
                        }
                    }
                }

                string _hql = "";
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                // The subquery finds the latest close timestamp among closed rows, and the outer
                // query returns every closed row carrying exactly that timestamp. Two closes
                // sharing one timestamp therefore yield two rows, and a counter never closed
                // yields none.
                _hql = @"SELECT A.CLOSEAMOUNT as CloseAmount FROM 
            TCOUNTEROPERATION A WHERE A.OUID = :ouid AND A.COUNTERID = :counterid AND A.COUNTERCLOSETIMESTAMP = 
			(SELECT MAX(COUNTERCLOSETIMESTAMP) FROM TCOUNTEROPERATION 
            WHERE 
            OUID= :ouid
            AND COUNTERID = :counterid 
            AND COUNTERSTATUS = 1
            ) 
			AND A.COUNTERSTATUS = 1 
";
                // Names and values are paired by position, so both arrays must keep the same
                // order. The OU comes from the login, not from the criteria.
                string[] _array = new string[] { "ouid", "counterid" };
                object[] _value = new object[] { LoginDTO.WorkOUId, _counterId };
                _hql = objCommonFunctionFrameDAL.ChangedByNamedParam(_hql, _array, _value);
                return objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CounterOperationClosingDTO>(_hql, LoginDTO);
            }
            catch (Exception objException)
            {

                throw objException;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Summarises the vouchers of one counter operation, one row per instrument name and type,
        /// splitting amounts into receipts and payments.
        /// </summary>
        public List<CounterOperationClosingDTO> GetCounterTransactions(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // Stays -1 when no "counteroperationId" criterion is present. The comparison
                // lowers both sides.
                int _counterOperationId = -1;



                if (CriteriaDTO != null)
                {
                    for (int sCount = 0; sCount < CriteriaDTO.SectionCriteriaList.Count; sCount++)
                    {
                        for (int attCount = 0; attCount < CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList.Count; attCount++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldName.ToLower() == "counteroperationId".ToLower())
                            {
                                _counterOperationId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldValue);
                            }
                        }
                    }
                }
                string _hql = "";
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                // Only detail lines posted to the transaction type's cash account are counted.
                // When a detail line has an instrument row, its instrument amount is used,
                // otherwise the voucher amount. Detail type 0 adds to Receipt and type 1 to
                // Payment. Amount adds type 0 and subtracts every other type, so cash receipts of
                // 500 with a payment of 200 give Receipt 500, Payment 200, Amount 300. Lines
                // without an instrument are grouped under 'Others'.
                _hql = @"SELECT  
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
                // Names and values are paired by position, so the two arrays must keep the same
                // order.
                string[] _array = new string[] { "ouid", "counteroperationid" };
                object[] _value = new object[] { LoginDTO.WorkOUId, _counterOperationId };
                _hql = objCommonFunctionFrameDAL.ChangedByNamedParam(_hql, _array, _value);

                return objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CounterOperationClosingDTO>(_hql, LoginDTO);
            }
            catch (Exception objException)
            {

                throw objException;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// Returns one row holding the signed sum of the OU's cash-account voucher lines as
        /// Balance, with TotalCollection fixed at 0. Any criteria narrow the rows further through
        /// ApplyCounterTransaction.
        /// </summary>
        public List<CounterOperationClosingDTO> GetCounterOpenedTransactions(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {

                String _hql = "";
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                // There is no group by, so the result is always a single aggregate row. Its
                // Balance is null when nothing matches, since no isnull wraps the sum.
                _hql = @"SELECT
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
                string[] _array = new string[] { "ouid" };
                object[] _value = new object[] { LoginDTO.WorkOUId };
                // :ouid is filled before the criteria are appended, so the text passed on to
                // ApplyCounterTransaction already holds the OU value.
                _hql = objCommonFunctionFrameDAL.ChangedByNamedParam(_hql, _array, _value);

                _hql = ApplyCounterTransaction(_hql, CriteriaDTO, LoginDTO);

                return objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CounterOperationClosingDTO>(_hql, LoginDTO);

            }
            catch (Exception objEx)
            {

                throw objEx;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Adds the criteria conditions to a voucher query whose tvoucher alias is "a". It is
        /// public and returns the text unchanged when CriteriaDTO is null.
        /// </summary>
        public string ApplyCounterTransaction(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {


                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it filters.
                    // PeriodFromDate and PeriodToDate both point at a.voucherdate, so any column
                    // alias used here must exist in the caller's query.
                    string[,] _searchfields = new string[,] 
            {
                           {"ModifiedbyId","a.MODIFIEDBYID"},
                           {"PeriodFromDate","a.voucherdate"},
                           {"PeriodToDate","a.voucherdate"},
                           {"CounterOperationId","a.counteroperationid"}
                           

            };
                    // ApplyCriteria returns the new text; its result replaces Hql.
                    Hql = objCommonFunctionFrameDAL.ApplyCriteria(Hql, _searchfields, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception objException)
            {

                throw objException;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists the counters whose operation rows match the CounterId, CounterStatus and CashierId
        /// criteria. With no criteria it lists every operation row joined to its counter.
        /// </summary>
        public List<CounterDTO> CounterOpenClose(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                String _hql = "";
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                // The 1=1 lets the join condition, like any condition appended after it, begin
                // with "and".
                _hql = @"select 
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

                // The criteria mapping refers to the cop alias, so the alias in the query above
                // must stay cop.
                _hql = ApplyCounterOpenCloseTransaction(_hql, CriteriaDTO, LoginDTO);

                return objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CounterDTO>(_hql, LoginDTO);

            }
            catch (Exception objException)
            {

                throw objException;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria names to TCOUNTEROPERATION columns under the cop alias. When CriteriaDTO
        /// is null, Hql is returned as it came in.
        /// </summary>
        public string ApplyCounterOpenCloseTransaction(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {


                if (CriteriaDTO != null)
                {
                    string[,] _searchfields = new string[,] 
            {
                           {"CounterId","cop.COUNTERID"},
                            {"CounterStatus","cop.COUNTERSTATUS"},
                           {"CashierId","cop.CASHIERID"}

            };
                    Hql = objCommonFunctionFrameDAL.ApplyCriteria(Hql, _searchfields, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception objException)
            {

                throw objException;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }




        /// <summary>
        /// Computes one BalanceAmount for a cashier in an OU on a given date. Both the cashier and
        /// the OU are read from the criteria, not from the login.
        /// </summary>
        public List<CounterOperationClosingDTO> GetCashierTransfer(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // A second helper instance performs the placeholder substitution, while
            // objCommonFunctionFrameDAL converts the epoch date.
            ICommonFunctionFrameDAL objDAL = new CommonFunctionFrameDAL();

            try
            {
                // Until the criteria are read, the date is empty and both ids are -1. Any of these
                // values that is not supplied then goes into the query as it is.
                string _date = "";
                int _modifiedbyId = -1;
                int _ouId = -1;


                if (CriteriaDTO != null)
                {
                    for (int sCount = 0; sCount < CriteriaDTO.SectionCriteriaList.Count; sCount++)
                    {
                        for (int attCount = 0; attCount < CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList.Count; attCount++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldName.ToLower() == "date".ToLower())
                            {
                                // The "date" value is an epoch number. FromEpoch converts it to a
                                // date, which is then formatted as yyyy/MM/dd. This string
                                // replaces :date inside the quoted cast(':date' as date) in the
                                // query.
                                _date = Convert.ToDateTime(objCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldValue))).ToString("yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldName.ToLower() == "modifiedbyId".ToLower())
                            {
                                _modifiedbyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldName.ToLower() == "ouId".ToLower())
                            {
                                _ouId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[sCount].AttributesCriteriaList[attCount].FieldValue);
                            }
                        }
                    }
                }
                string _hql = "";
                objGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                // The first branch sums the cashier's signed cash-account voucher lines from the
                // date onward. The second sums the cashier's collections on exactly that date.
                // union all keeps both rows, and the outer sum adds them; isnull turns each empty
                // side into 0. For example, receipts of 1000, a payment of 300 and collections of
                // 250 give 700 + 250 = 950.
                _hql = @"select sum(balance+totalcollection) as BalanceAmount 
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
                // The date placeholder appears in both branches and the ids in both branches, so
                // each name is replaced wherever it occurs, provided ChangedByNamedParam
                // substitutes all occurrences.
                string[] _array = new string[] { "ouid", "modifiedbyid", "date" };
                object[] _value = new object[] { _ouId, _modifiedbyId, _date };
                _hql = objDAL.ChangedByNamedParam(_hql, _array, _value);

                return objGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CounterOperationClosingDTO>(_hql, LoginDTO);

            }
            catch (Exception objException)
            {

                throw objException;
            }
            finally
            {
                objGenericLazyLoadingFrameDAL = null;
                objDAL = null;
            }
        }

        /// <summary>
        /// Builds criteria conditions for tvoucher-based text under alias "a", including an OUId
        /// filter on a.ouid. GetCashierTransfer does not call it. When CriteriaDTO is null, Hql is
        /// returned unchanged.
        /// </summary>
        public string ApplyCashierTransfer(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {


                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it filters. Both period
                    // bounds map to a.voucherdate.
                    string[,] _searchfields = new string[,] 
             {
                           {"ModifiedbyId","a.MODIFIEDBYID"},
                           {"PeriodFromDate","a.voucherdate"},
                           {"PeriodToDate","a.voucherdate"},
                           {"OUId","a.ouid"}


             };
                    Hql = objCommonFunctionFrameDAL.ApplyCriteria(Hql, _searchfields, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception objException)
            {

                throw objException;
            }
            finally
            {
                objCommonFunctionFrameDAL = null;
            }
        }
    }
}
