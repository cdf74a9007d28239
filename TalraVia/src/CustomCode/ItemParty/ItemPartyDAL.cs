/*
 * Builds SQL and HQL text for item-party rates and runs most of it: a delete batch returned as
 * text, an ItemParty load converted to DTOs, a rate-closing update, two picklists and a set of
 * paged reports. Report methods read period and option values from the criteria, write a base
 * query, let a matching Apply method append the request's criteria and then the logged-in user's,
 * and, in most cases, fill quoted ':name' tokens through ChangedByNamedParam before running the
 * text. With Count set, most of them pass a count text to TotalCountSql and wrap the total in one
 * DTO's NumberOfRecords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemParty;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.ItemParty
{
    /// <summary>
    /// This class Contains the all the Item Party Custom Function Specifications.
    /// Function - DeleteItemParty.
    /// Function - GetItemParty.
    /// </summary>

    public class ItemPartyDAL : IItemPartyDAL

    {

        /// <summary>
        /// This Method is used to build the statements that Delete the Item Party details
        /// </summary>
        /// <param name="ItemPartyId"></param>
        /// <returns>string</returns>

        public string DeleteItemParty(int ItemPartyId)
        {
            // The batch covers only MITEMPARTYCHARGES and MITEMPARTYDETAIL rows; the MITEMPARTY
            // row with this id is not deleted by it. An id with no detail rows yields a batch
            // whose two statements both match nothing.
            try
            {
                // Charges are removed before the detail rows because the sub-select finds the
                // charges through MITEMPARTYDETAIL. If the detail rows went first, the sub-select
                // would match nothing and the charges would stay. For ItemPartyId 42 both
                // statements filter on ITEMPARTYID=42.
                string Delitempartydetail = "DELETE FROM MITEMPARTYCHARGES WHERE ITEMPARTYDETAILID IN (SELECT DISTINCT ITEMPARTYDETAILID FROM MITEMPARTYDETAIL WHERE ITEMPARTYID=" + ItemPartyId.ToString() + ")";
                // The two statements are joined with no separator and returned as one batch for
                // the caller to run. This method executes nothing itself.
                Delitempartydetail = Delitempartydetail + "DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYID=" + ItemPartyId.ToString();
                // For ItemPartyId 42 the returned string ends with 'ITEMPARTYID=42)DELETE FROM
                // MITEMPARTYDETAIL WHERE ITEMPARTYID=42', the closing bracket of the sub-select
                // running straight into the second DELETE.
                return Delitempartydetail;
            }
            catch (Exception Ex)
            {
                // No session is opened in this method, so the catch has nothing to release and
                // only rethrows.
                throw Ex; 
            }
        }

        /// <summary>
        /// This method is used to Get Item Party.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="SameTransaction"></param>
        /// <returns>List of ItemPartyDTO</returns>

        public List<ItemPartyDTO> GetItemParty(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)

        {
            // Stays null until a session exists, so the catch block rolls back only when something
            // was opened.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // Only used to turn each loaded ItemParty entity into an ItemPartyDTO inside the loop
            // below.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            // Anything thrown between opening the session and the commit lands in the catch, which
            // rolls back whichever session is held at that point.
            try
            {

                // A session of its own is opened first and then replaced when the caller passes
                // SameTransaction. In that case the caller's session carries the query.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                if (SameTransaction != null)
                {
                    // With a shared transaction, this method never commits. That is left to the
                    // owner of the transaction.
                    GenericLazyLoadingFrameDAL = SameTransaction;
                }

                string Hql = " ";
                // The "1=1" lets each appended criterion start with "and", whether or not any come
                // before it.
                Hql = @"Select
                    itemparty
            from  
                    ItemParty itemparty,ItemPartyDetail itempartydetail 
            where  
                itempartydetail.ItemParty.Id=itemparty.Id and 1=1  
";
                // The request criteria are applied first and the logged-in user's own criteria
                // after, so both sets end up in the same where clause.
                Hql = ApplyItemPartyCriteria(Hql, CriteriaDTO, LoginDTO);
                // Runs with LoginDTO.UserCriteriaDTO; when that is null, ApplyItemPartyCriteria
                // hands the text back unchanged. LoginDTO itself has to be non-null, since its
                // UserCriteriaDTO is read here.
                Hql = ApplyItemPartyCriteria(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The two paging arguments are 0 here, whereas the report methods pass -1, -1 or
                // the caller's FirstNumber and MaxResult. Results come back as ItemParty entities,
                // not as projected rows, so their detail lists can be sorted and converted below.
                IList<TalraVia.Poco.ItemParty> ItemPartyList = GenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.ItemParty>(Hql, LoginDTO, 0, 0);
                // Filled in the same order as ItemPartyList, one DTO per loaded entity.
                List<ItemPartyDTO> ItemPartyDTOList = new List<ItemPartyDTO>();
                // Each ItemParty is converted to a DTO one by one. An empty result gives an empty
                // list, not null.
                for (int I = 0; I < ItemPartyList.Count; I++)
                {
                    // Details are put newest EffectiveFrom first before conversion, so the DTO
                    // carries them in that order. For example, rows from the 1st, 10th and 5th
                    // come out 10th, 5th, 1st.
                    ItemPartyList[I].ItemPartyDetailArray = ItemPartyList[I].ItemPartyDetailArray.OrderByDescending(o => o.EffectiveFrom).ToList();
                    // OrderByDescending throws on a null sequence, so every loaded ItemParty needs
                    // a non-null ItemPartyDetailArray before it gets here. The sorted list was
                    // assigned back to the entity first, so GenericConversionPocoToDTo works from
                    // the newest-first order.
                    ItemPartyDTO OItemPartyDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<ItemPartyDTO>(ItemPartyList[I]);
                    ItemPartyDTOList.Add(OItemPartyDTO);
                }

                // A commit happens only when this method opened the session itself.
                if (SameTransaction == null)
                {
                    // Commit comes only after every entity has been sorted and converted, so a
                    // failure in that loop is rolled back rather than committed.
                    GenericLazyLoadingFrameDAL.Commit();
                }



                return ItemPartyDTOList;

            }
            catch (Exception Ex)
            {
                
                // On failure the session held here is rolled back. When SameTransaction was
                // passed, that is the caller's transaction.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                // The exception is rethrown after the rollback, so the caller still sees the
                // failure.
                throw Ex;
            }

            finally
            {
                // Runs on every exit, including the normal return; it only drops the references
                // and calls no Close or Dispose on either object.
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This Method is used to set the Criteria
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>

        public string ApplyItemPartyCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A fresh helper per call; GetItemParty calls this method twice, once with the request
            // criteria and once with the user's.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
            // Maps request field names to HQL paths. PeriodFromDate and PeriodToDate filter the
            // detail's EffectiveFrom and EffectiveTo, which joins the detail alias into every
            // query that uses this map.
            string[,] Column_Names = {
                                      { "ItemId", "itemparty.Item.Id"},
                                      { "PartyId", "itemparty.Party.Id"},
                                      { "SkuId", "itemparty.Sku.Id"},
                                      { "IPType", "itemparty.Type" },
                                      { "ProcessId", "itemparty.Process.Id"},
                                      { "PeriodFromDate", "itempartydetail.EffectiveFrom"},
                                      { "PeriodToDate", "itempartydetail.EffectiveTo"}
                                    };

            // When CriteriaDTO is null the HQL is returned unchanged.
            Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Column_Names, CriteriaDTO, LoginDTO);
                }
            // Either the text as it came in or the text with the mapped criteria appended.
            return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }


        

        /// <summary>
        /// This method is used to Update Item Party with Multiple Details.
        /// </summary>
        /// <param name="ItemPartyDetailId"></param>
        /// <param name="Rate"></param>
        /// <param name="checkingdate"></param>
        /// <param name="DocumentDate"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="SameTransaction"></param>
        /// <returns></returns>

        public bool UpdateItemPartyWithDetails(int ItemPartyDetailId, double Rate, double ItemBasicCost,double ItemNetCost, int checkingdate, DateTime DocumentDate, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            // Needed for AddDataBaseOffSetActualDate, which adjusts the closing date before it is
            // formatted.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            // Any failure, including the NullReferenceException a null SameTransaction would
            // raise, is rethrown without a rollback.
            try
            {

                // The existing rate is closed on the day before the document date, so the new rate
                // can start on the document date itself. A document dated on the 10th sets
                // EFFECTIVETO to the 9th. The database offset is added before formatting as
                // yyyy/M/d.
                string DocDate = string.Format("{0:yyyy/M/d}", CommonFunctionFrameDAL.AddDataBaseOffSetActualDate(DocumentDate.AddDays(-1), LoginDTO));

                // DocDate is wrapped in single quotes as a date literal, and EFFECTIVETO is set
                // whatever the value of checkingdate.
                string Query = "UPDATE MITEMPARTYDETAIL SET EFFECTIVETO=" + "'" + DocDate +
                               "'" + "";

                // With checkingdate 0, rate, cost and net cost are also overwritten. Any other
                // value only closes the validity period.
                if (checkingdate == 0)
                {
                    // Example: Rate 12.5, ItemBasicCost 10 and ItemNetCost 11.8 append
                    // ',RATE=12.5,COST=10,NETCOST=11.8' after the EFFECTIVETO assignment and
                    // before the where clause.
                    Query = Query + ",RATE=" + Rate.ToString() + ",COST=" + ItemBasicCost.ToString() + ",NETCOST=" + ItemNetCost.ToString()+"";
                }
                // Only the detail row with this ITEMPARTYDETAILID is targeted; with id 7 the text
                // ends ' where   ITEMPARTYDETAILID=7'.
                Query = Query + " where   ITEMPARTYDETAILID=" + ItemPartyDetailId.ToString() + "";

                // This method has no session of its own. The caller must pass SameTransaction, and
                // it does not commit.
                SameTransaction.ExceuteUpdateQuery(Query, LoginDTO);
                // True is returned whenever ExceuteUpdateQuery returns without throwing; the
                // number of rows changed is not checked.
                return true;


            }

            catch (Exception Ex)
            {
                // Nothing is rolled back here; the failure goes back to the caller that owns
                // SameTransaction.
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }



        }

        /// <summary>
        /// This method is vsed to ger the Item Party Register.
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>

        public List<ItemPartyRegisterDTO> GetItemPartyRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Used for FromEpoch on the period values and for ChangedByNamedParam on both query
            // texts.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Runs the page query and the totals query; this method opens no lazy session, so
            // there is no commit or rollback in it.
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();

            try
            {
                string Hql = " ";
                string Count_Hql = " ";

                // Both dates stay empty when the criteria carry no period, and the empty values
                // are still passed to ChangedByNamedParam for the quoted tokens.
                string periodtodate = "";
                string periodfromdate = "";
                // "0" orders by item code then party code, and "1" by party code then item code.
                // Any other value adds no order by.
                string OrderBy = "0";
                // Holds the raw updatedon value; only whether it is empty matters further down.
                string UpdatedOn = "";

                // A report needs the period, so a missing CriteriaDTO is rejected before any query
                // is built.
                if (CriteriaDTO == null)
                {
                    // The message here is plain text, while the other report methods throw with
                    // ExceptionMessages codes.
                    throw new NotFoundException("Criteria Must be supplied");
                }


                // Only the first section's attributes are read, so SectionCriteriaList must hold
                // at least one section.
                for (int I = 0; I < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; I++)

                { 
                    // Names are compared after ToLower, so 'PeriodFromDate' and 'periodfromdate'
                    // both match; if a name occurs twice, the later attribute overwrites the
                    // earlier one. Convert.ToInt64 throws for a value that is not a whole number,
                    // and that exception reaches the catch.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodfromdate")
               
                       {
                       // The field value is an epoch number, converted and formatted as
                       // dd-MMM-yyyy to fill the quoted ':periodfromdate' placeholder.
                       periodfromdate = CommonFunctionFrameDAL.FromEpoch( Convert.ToInt64( CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                       }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodtodate")
               
                      {
                      periodtodate = CommonFunctionFrameDAL.FromEpoch( Convert.ToInt64( CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                      }
                    
                    // Convert.ToString turns a numeric 1 and the string '1' into the same text, so
                    // either form selects party-code-first ordering.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "orderby")
                      {
                      OrderBy = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                      }

                    // Any non-empty value turns on the MODIFIEDON filter. The value itself is not
                    // used.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "updatedon")
               
                       {
                       UpdatedOn = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                       }
                    
                }

                // The right join keeps only the highest VERSION per party and item, so older
                // versions of an item-party never reach the register.
                Hql = @"Select
            A.ITEMPARTYCODE as ItemPartyCode,A.ITEMPARTYNAME as ItemPartyName,
                A.PARTYID as PartyId,
                C.PARTYCODE as PartyCode,
                C.PARTYNAME as PartyName,
                A.ITEMID as ItemId,
                I.ITEMCODE as ItemCode,
                I.ITEMNAME as ItemName,
                I.ITEMDESCRIPTION as ItemDescription,
                B.RATEPERUOMID as RatePerUOMId,
                J.UOMCODE as UOMCode,
                B.CURRENCYID as CurrencyId,
                K.CURRENCYCODE as CurrencyCode,
                B.effectivefrom as EffectiveFrom,
                B.effectiveto as EffectiveTo,
            -- Added newly on 02/01/2018 as per rm sir sugesstion
            max(b.CURRENCYCONVERSION) as ConversionRate,
            case when a.STATUS =0 then 'P'
                when a.STATUS =1 then 'A'
                when a.STATUS =2 then 'D' 
                when a.STATUS =3 then 'AM' 
                when a.STATUS =4 then 'IA'
                when a.STATUS =5 then 'AR'
                end as Status,
        case when a.PARTYSTATUS  =0 then 'P'
                when a.PARTYSTATUS =1 then 'T'
                when a.PARTYSTATUS =2 then 'A' 
                end as PartyStatus,
                p.PROCESSCODE as ProcessCode,
                p.PROCESSNAME as ProcessName,
        --      h.DOCUMENTNUMBER as DocumentNumber,
        --      h.DOCUMENTDATE as DocumentDate,
        --
                sum(B.NetCost) as NetCost,
                sum(b.amountplus) as AmountPlus,
                sum(b.amountminus) as AmountMinus,
                MAX(B.RATE) as Rate,
            --   MAX(case when N.CHARGENATURE in ( 'DISCOUNT','Discount') then L.INPUTVALUE else 0 end) AS DiscountPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'DISCOUNT','Discount')  then L.CalculatedValue else 0 end) AS Discount,
            --   MAX(case when N.CHARGENATURE in ( 'DUTYBED','CAD') then L.INPUTVALUE else 0 end) AS DutyPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'DUTYBED','CAD') then L.CalculatedValue else 0 end) AS DutyAmount,
            --   MAX(case when N.CHARGENATURE in ( 'DUTYBED','CAD') then L.INPUTVALUE else 0 end) AS DutyClaimPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'DUTYBED','CAD') then L.CalculatedValue else 0 end) AS DutyClaimAmount,
            --   MAX(case when N.CHARGENATURE in ( 'TAX') then L.INPUTVALUE else 0 end) AS TaxPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'TAX') then L.CalculatedValue else 0 end) AS TaxAmount,
            --   MAX(case when N.CHARGENATURE in ( 'TAX') then L.INPUTVALUE else 0 end) AS TaxClaimPercentage,
            --   MAX(case when N.CHARGENATURE in ( 'TAX') then L.CalculatedValue else 0 end) AS TaxClaimAmount,
                max(l.inputvalue) as InputValue,
                MAX(B.cost) as Cost,
                MAX(A.LEADDAYS) as LeadDays,
                MAX(A.LOTSIZE) as LotSize,
                MAX(A.VERSION) as Version
            from
                MITEMPARTY A 
                right outer join ( select IP.partyid,IP.itemid,max(IP.VERSION) as version from MITEMPARTY IP  group by  IP.partyid,IP.itemid) itemparty on ( itemparty.partyid = a.partyid and itemparty.itemid = a.itemid and itemparty.version = a.VERSION)
                ,MITEMPARTYDETAIL B
                LEFT OUTER JOIN tmmdetail d on (d.documentdetailid = b.documentdetailid)
                LEFT OUTER JOIN tmmhead h on (h.documentid = d.documentid)
                LEFT OUTER JOIN MITEMPARTYCHARGES L on (b.ITEMPARTYDETAILID = L.ITEMPARTYDETAILID)
            --   LEFT OUTER JOIN MCHARGE M on (b.CHARGESID = M.CHARGEID)
            --   LEFT OUTER JOIN MCHARGEDETAIL N on (M.CHARGEID = N.CHARGEID and L.FORMULAID = N.FORMULAID)
                ,MPARTY c,MITEM I,MUOM J,MCURRENCY K,mprocess p
            where
                a.ITEMPARTYID=b.ITEMPARTYID
                and c.PARTYID=a.PARTYID
                and I.ITEMID=a.ITEMID
            and a.processid=p.processid
                and b.RATEPERUOMID = J.UOMID
                and b.CURRENCYID = K.CURRENCYID
                and B.effectivefrom <= ':periodtodate' --  Reg this point 16800 date condition changed as per rm sir suggestion
                and B.effectiveto >= ':periodfromdate' 
";
                // Same joins and where clause as the register query but without group by. It
                // returns one row of grand totals over the whole filtered set.
                Count_Hql = @"Select
                sum(B.NetCost) as TotalNetCost,
                sum(b.amountplus) as TotalAmountPlus,
                sum(b.amountminus) as TotalAmountMinus
            from
                MITEMPARTY A 
                right outer join ( select IP.partyid,IP.itemid,max(IP.VERSION) as version from MITEMPARTY IP  group by  IP.partyid,IP.itemid) itemparty on ( itemparty.partyid = a.partyid and itemparty.itemid = a.itemid and itemparty.version = a.VERSION)
                ,MITEMPARTYDETAIL B
                LEFT OUTER JOIN tmmdetail d on (d.documentdetailid = b.documentdetailid)
                LEFT OUTER JOIN tmmhead h on (h.documentid = d.documentid)
                LEFT OUTER JOIN MITEMPARTYCHARGES L on (b.ITEMPARTYDETAILID = L.ITEMPARTYDETAILID)
            --   LEFT OUTER JOIN MCHARGE M on (b.CHARGESID = M.CHARGEID)
            --   LEFT OUTER JOIN MCHARGEDETAIL N on (M.CHARGEID = N.CHARGEID and L.FORMULAID = N.FORMULAID)
                ,MPARTY c,MITEM I,MUOM J,MCURRENCY K,mprocess p
            where
                a.ITEMPARTYID=b.ITEMPARTYID
                and c.PARTYID=a.PARTYID
                and I.ITEMID=a.ITEMID
            and a.processid=p.processid
                and b.RATEPERUOMID = J.UOMID
                and b.CURRENCYID = K.CURRENCYID
                and B.effectivefrom <= ':periodtodate' --  Reg this point 16800 date condition changed as per rm sir suggestion
                and B.effectiveto >= ':periodfromdate' 
";
                // Both queries get the same criteria, so the totals cover exactly the rows the
                // register can page through.
                Hql = ApplyGetItemPartyRegister(Hql, CriteriaDTO, LoginDTO);
                // The register text gets the user's criteria after the request's, the same order
                // GetItemParty uses.
                Hql = ApplyGetItemPartyRegister(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                Count_Hql = ApplyGetItemPartyRegister(Count_Hql, CriteriaDTO, LoginDTO);
                Count_Hql = ApplyGetItemPartyRegister(Count_Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The MODIFIEDON condition is appended after the criteria and before group by, so
                // it stays inside the where clause.
                if (UpdatedOn != "")
                { 
                    // The trailing line break keeps the next appended piece, the group by, on a
                    // line of its own.
                    Hql += "and a.MODIFIEDON =GETDATE()\r\n" ;
                    Count_Hql += "and a.MODIFIEDON =GETDATE()\r\n";
                }

                // Group by is added only to the register query. The totals query has to stay
                // ungrouped to give a single row.
                Hql += " group by \r\n";
                // Every plain column in the select list has to be repeated in this group by;
                // adding a new non-aggregated column to the select needs a matching entry here,
                // and the sums and maxima are taken per group.
                Hql += " A.ITEMPARTYID,A.ITEMPARTYCODE,A.ITEMPARTYNAME,A.PARTYID,C.PARTYCODE,C.PARTYNAME,\r\n";
                Hql += " A.ITEMID,I.ITEMCODE,I.ITEMNAME,I.ITEMDESCRIPTION,B.RATEPERUOMID,J.UOMCODE,\r\n";
                // h.DOCUMENTNUMBER and h.DOCUMENTDATE are grouped but not selected, so detail rows
                // with the same period but different linked documents come back as separate rows
                // instead of being summed together.
                Hql += " B.CURRENCYID,K.CURRENCYCODE,B.effectivefrom,B.effectiveto,a.STATUS,a.PARTYSTATUS,p.PROCESSCODE,p.PROCESSNAME,h.DOCUMENTNUMBER,h.DOCUMENTDATE \r\n";
                 // Count requests need no ordering.
                 if (Count == false)
                { 
                // With no orderby attribute, OrderBy keeps its default '0' and rows come back by
                // item code, then party code.
                if (OrderBy == "0")
                {
                Hql += " order by \r\n";
                Hql += " I.ITEMCODE,C.PARTYCODE\r\n";
                }
                if (OrderBy == "1")
                {
                Hql += " order by \r\n";
                Hql += " C.PARTYCODE,I.ITEMCODE\r\n";
                }
                }

                // Placeholder names must match the ':name' tokens in the text. 'orderby' has no
                // token in either query.
                string[] ColumnNames = {
                                            "periodfromdate",
                                            "periodtodate",
                                            "orderby"
                                           };
                // Values line up with ColumnNames by index: periodfromdate, periodtodate, then
                // OrderBy.
                object[] Values = { periodfromdate, periodtodate, OrderBy };

                // Placeholders are filled after all criteria are appended, so tokens brought in by
                // criteria are filled too.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ColumnNames, Values);
                // The totals text gets the same three values, so its date filter matches the
                // register's.
                Count_Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Count_Hql, ColumnNames, Values);
                if (!Count)
                {
                    // Paged with the caller's FirstNumber and MaxResult; only this query is paged.
                    List<ItemPartyRegisterDTO> lstItemPartyRegisterDTO = 
                            GenericNhibernateFrameDAL.ExceuteSelectQuery<ItemPartyRegisterDTO>( Hql, LoginDTO, FirstNumber, MaxResult);
                    // The totals query is read without paging (-1, -1), so the totals are for the
                    // full result, not the page.
                    List<ItemPartyRegisterDTO> lstItemPartyRegisterDTO1 = 
                            GenericNhibernateFrameDAL.ExceuteSelectQuery<ItemPartyRegisterDTO>( Count_Hql, LoginDTO, -1, -1);
                    // Each row on the page carries the same grand totals. When the totals query
                    // returns nothing, the totals are left unset.
                    for (var i = 0; i < lstItemPartyRegisterDTO.Count; i++)
                    {
                        if (lstItemPartyRegisterDTO1.Count > 0)
                        {
                            lstItemPartyRegisterDTO[i].TotalAmountMinus = lstItemPartyRegisterDTO1[0].TotalAmountMinus;
                            lstItemPartyRegisterDTO[i].TotalAmountPlus = lstItemPartyRegisterDTO1[0].TotalAmountPlus;
                            lstItemPartyRegisterDTO[i].TotalNetCost = lstItemPartyRegisterDTO1[0].TotalNetCost;
                        }
                    }
                   return lstItemPartyRegisterDTO;

                }

                else
                {

                    // In Count mode no query runs. One DTO is returned with NumberOfRecords 0.
                    List<ItemPartyRegisterDTO> lstItemPartyRegisterDTO = new List<ItemPartyRegisterDTO>();

                    ItemPartyRegisterDTO PartyRegisterDTO = new ItemPartyRegisterDTO();
                    int CountTotalRecords = 0;
                    PartyRegisterDTO.NumberOfRecords = CountTotalRecords;
                    lstItemPartyRegisterDTO.Add(PartyRegisterDTO);
                    return lstItemPartyRegisterDTO;
                }

            }
            catch (Exception Ex)
            {
                // Failures, including the NotFoundException for missing criteria, are rethrown
                // unchanged.
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to set the criteria for Item Party Register.
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>

        public string ApplyGetItemPartyRegister(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    // Paths use alias A (MITEMPARTY) and i (MITEM), both present in the register
                    // and totals texts, so one map serves both queries. Rank fields such as
                    // QualityRank and OverAllRank can filter rows here even though the register
                    // does not select them.
                    string[,] Column_Names = {
                                            { "ItemId", "A.ItemId" },
                                            { "PartyId", "A.PartyId"},
                                            { "PartyStatus", "A.PartyStatus"},
                                            { "QualityRank", "A.QualityRank" },
                                            { "DeliveryRank", "A.DeliveryRank" },
                                            { "RateRank", "A.RateRank" },
                                            { "OverAllRank", "A.OverAllRank" }, 
                                            { "ItemPartyType", "A.ItemPartyType" },
                                            { "CodeCategoryId", "i.CodeCategoryId"}

                                            };
                    // The result replaces Hql, so the second call from GetItemPartyRegister
                    // appends to the text the first call produced.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// This is used to get the Item Party Picklist.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>

        public List<ItemPartyPicklistDTO> ItemPartyPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Runs the single picklist query; no lazy session is opened, so there is no commit or
            // rollback.
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = "";
                // ItemParty is joined to ItemPartyDetail, Item, Party and SKU through where
                // conditions, so an item party shows up only when it has at least one detail and
                // all three references resolve, and it shows up once per detail, each row carrying
                // that DetailId.
                Hql = @"Select
                itemparty.Id as Id,
                itemparty.Code as Code,
                itemparty.Name as Name,
                itempartydetail.Id as DetailId

            from ItemParty itemparty, ItemPartyDetail itempartydetail, Item item, SKU sku, Party party
                where 1=1
                and itemparty.Id =itempartydetail.ItemParty.Id 
                and itemparty.Item.Id =item.Id 
                and itemparty.Party.Id =party.Id 
                and itemparty.Sku.Id =sku.Id 
";

                Hql = ApplyVersion(Hql, CriteriaDTO, LoginDTO);
                // User criteria are applied after the request's, through the same ApplyVersion
                // map.
                Hql = ApplyVersion(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Called with -1, -1, the same pair the other unpaged reads in this class pass.
                return GenericNhibernateFrameDAL.GetDistinctFieldsFromEachTableQuery<ItemPartyPicklistDTO>(Hql, LoginDTO, -1, -1);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// this method is used to set the criterias for item party List
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyVersion(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    // Keys here are Item, SKU and Party without the Id suffix used by
                    // ApplyItemPartyCriteria, so picklist callers have to send these names.
                    // PeriodFromDate filters itempartydetail.EffectiveFrom and depends on the
                    // itempartydetail alias of the picklist query.
                    string[,] Column_Names = {
                                      { "Item", "itemparty.Item.Id"},
                                      { "SKU", "itemparty.Sku.Id"},
                                      { "Party", "itemparty.Party.Id"},
                                      { "PeriodFromDate", "itempartydetail.EffectiveFrom"},


                                    };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Get Item Party Detail.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns>List of ItemPartyDetailDTO</returns>
        public List<ItemPartyDetailDTO> GetItemPartyDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Needed only for FromEpoch when a datetime attribute is present.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            try
            {


                
                    // -1 is used when no partyid is supplied, and it is still put into the query.
                    int PartyId = -1;
                    // Empty means no date filter; a value switches the sub-select to the branch
                    // that also checks the detail period.
                    string DateTime = "";
                    // With a null CriteriaDTO both values keep their defaults and the query runs
                    // for PartyId -1 with no date.
                    if (CriteriaDTO != null)
                    {
                        // Unlike the report methods, every section is searched here. A later match
                        // overwrites an earlier one.
                        for (int I = 0; I < CriteriaDTO.SectionCriteriaList.Count; I++)
                        {
                            for (int j = 0; j < CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList.Count; j++)
                            {
                                if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[j].FieldName.ToLower() == "partyid")
                                {
                                    // Convert.ToInt32 throws for a non-numeric value; because the
                                    // session is not open yet, the catch skips Rollback and only
                                    // rethrows.
                                    PartyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[j].FieldValue);
                                }
                                else if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[j].FieldName.ToLower() == "datetime")
                                {
                                    // for pg sql it should match date format
                                    DateTime dt = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[j].FieldValue));
                                    DateTime = dt.ToString("yyyy-MM-dd");
                                    // DatabaseType 1 takes dd-MMM-yyyy. Every other type keeps
                                    // yyyy-MM-dd.
                                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                                    {
                                        DateTime = dt.ToString("dd-MMM-yyyy");
                                    }

                                }
                            }

                        }
                    }

                    // Opened only after the criteria are parsed, so a bad partyid or datetime
                    // fails before any session exists.
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                    string Hql = " ";
                    // In the sub-select, the column named EFFECTIVEFROM holds
                    // MAX(ITEMPARTYDETAILID). The outer join on that value picks the highest
                    // detail id per item and returns its rate.
                    Hql = @"Select
                a.ITEMID as ItemPartyItemId,b.EFFECTIVEFROM as ItemPartyDetailEffectiveFrom,b.RATE as ItemPartyDetailRateTemp 
            From
                MITEMPARTY a, MITEMPARTYDETAIL b, (
                select b.ITEMID,MAX(ITEMPARTYDETAILID) EFFECTIVEFROM from
                MITEMPARTYDETAIL a, MITEMPARTY b
            where a.ITEMPARTYID=b.ITEMPARTYID
                :partyreplace 
                group by  b.ITEMID
                ) sub
                where  1=1
                and a.ITEMPARTYID=b.ITEMPARTYID
                and a.ITEMID=sub.ITEMID
                and b.ITEMPARTYDETAILID=sub.EFFECTIVEFROM 
";


                    // Without a date, only the party filters the sub-select. With one, only detail
                    // rows whose period contains that date count.
                    if (DateTime == "")
                    {
                        // Example: PartyId 15 and no date turn ':partyreplace' into ' and
                        // b.PARTYID=15'; inside the sub-select b is MITEMPARTY, so the filter is
                        // on the item party's party.
                        Hql = Hql.Replace(":partyreplace", " and b.PARTYID=" + PartyId.ToString());
                    }
                    else
                    {
                        // Inside the sub-select a is MITEMPARTYDETAIL, so the date bounds apply to
                        // detail rows, while in the outer query a and b swap roles. With PartyId
                        // 15 and a date D, the detail picked per item is the highest id among that
                        // party's details whose EFFECTIVEFROM is on or before D and EFFECTIVETO on
                        // or after D.
                        Hql = Hql.Replace(":partyreplace", " and b.PARTYID=" + PartyId.ToString() + " and a.EFFECTIVEFROM<='" + DateTime + "' and a.EFFECTIVETO>='" + DateTime + "' ");
                    }

                    // The outer where joins MITEMPARTY to the one detail id chosen per item in the
                    // sub-select, so each item's row carries that detail's EFFECTIVEFROM and RATE.
                    // Read unpaged with -1, -1.
                    List<ItemPartyDetailDTO> ItemPartyDetailDTOList = 
                        GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemPartyDetailDTO>(Hql, LoginDTO, -1, -1);
                    // This method always owns its session, so it commits after the read.
                    GenericLazyLoadingFrameDAL.Commit();
                    return ItemPartyDetailDTOList;
            }
            catch (Exception Ex)
            {
                // Rollback runs only when the session was opened, that is, when the query or the
                // Commit failed.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }

            finally
            {
                // Drops the references only; neither object is closed here.
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        ///  this method is used to espply criteria for get ItemPartyDetail
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyItemPartyDetailCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A fresh helper per call, dropped in finally; this method only appends criteria to
            // the text and runs no query.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    // Maps request fields to paths reached through the detail's ItemParty.
                    string[,] Column_Names = {
                                            { "ItemId", "itempartydetail.ItemParty.Item.Id"},
                                            { "PartyId", "itempartydetail.ItemParty.Party.Id"},
                                            { "SkuId", "itempartydetail.ItemParty.Sku.Id"},

                                            };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Get PriceRevisionList
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<PriceRevisionListDTO> GetPriceRevisionList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Used for FromEpoch on the period values and for ChangedByNamedParam.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Runs both the paged list query and TotalCountSql for the count.
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;


            try
            {
                string Hql = "";
                string periodtodate = "";
                string periodfromdate = "";

                // Rejects a missing CriteriaDTO before the first section is read.
                if (CriteriaDTO == null)
                {
                    // Rejects before SectionCriteriaList[0] is read, so a null CriteriaDTO never
                    // reaches the loop below.
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section's attributes are read for the period.
                for (int I = 0; I < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; I++)
                {
                    // Both period values are formatted dd-MMM-yyyy; a name repeated later in the
                    // list overwrites the earlier value.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodtodate")
                    {
                        periodtodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodfromdate")
                    {
                        periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }

                }

                // This session is created but the queries below go through
                // GenericNhibernateFrameDAL.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL( LoginDTO, false, false );

                // Count picks one of two texts that share joins and filters: the list selects the
                // revision columns and the count selects count(*), so the criteria applied below
                // fit either.
                if (!Count)
                {

                    // ipp is the detail row whose EFFECTIVETO is the day before the document date,
                    // which is the rate closed by that document. Requiring ipp not null keeps only
                    // documents that revised an existing rate. Cost is existing minus final, so
                    // 120 and 110 give 10, and a missing side counts as 0.
                    Hql = @"select
                a.status as Status,   
                dept.DEPARTMENTCODE as DepartmentCode,
                dept.DEPARTMENTNAME as DepartmentName,
                a.documentid as DocumentId,
                a.documentnumber as DocumentNumber,
                a.documentdate as DocumentDate,
                p.partycode as PartyCode,
                p.Partyname as PartyName,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                ipp.effectivefrom PrevRevisionOn,
                ipp.rate  ExistingRate,
                b.ratefc FinalRate,
                isnull(ipp.rate,0) - ISNULL (b.ratefc,0) as Cost,
                cu.currencycode as CurrencyCode,
                u.uomcode as UOMCode,
                b.remarks as Remarks,
                a.REMARKS as HeaderRemarks , 
                ip.ITEMPARTYNAME as ItemPartyName, 
                ip.ITEMPARTYCODE as ItemPartyCode, 
                    b.TRANSACTIONQUANTITY as TransactionQuantity, 
                b.RATEFC as RateFC , 
                a.BILLTOADDRESSID as BillToAddressId,
                addrss.ADDRESSLINE1 as BillToAddressLine1,
                addrss.ADDRESSLINE2 as BillToAddressLine2,
                addrss.ADDRESSLINE3 as BillToAddressLine3,
                addrss.ADDRESSLINE4 as BillToAddressLine4,
                addrss.ADDRESSLINE5 as BillToAddressLine5,
                addrss.ZIPCODE as BillToAddressZipCode, 
                addrss.PHONE  as BillToAddressPhoneNo,
                addrss.MOBILE as BillToAddressMobileNo,
                addrss.MAIL as BillToAddressMail,
                addrss.VATTINNUMBER as BillToAddressVATTINNo,
                addrss.VATCSTNUMBER as BillToAddressVATCSTNo,
                addrss.PAN as BillToAddressPAN,
                addrss.TAN as BillToAddressTAN,
                addrss.SERVICETAXNUMBER as BillToAddressServiceTaxNo, 
                addrss.EXCISEDIVISION as BillToAddressExciseDivision, 
                addrss.EXCISERANGE as BillToAddressExciseRange, 
                addrss.EXCISECODENUMBER as BillToAddressExciseCodeNo, 
                addrss.EXCISENOTIFICATION as BillToAddressExciseNotification, 
                addrss.EXCISECIRCLE as BillToAddressExciseCircle, 
                addrss.EXCISECOLLECTRATE as BillToAddressExciseCollectrate, 
                addrss.EXCISEREGISTERNUMBER as BillToAddressExciseRegisterNo, 
                city.CITYID as BillToCityId, 
                city.CITYCODE as BillToCityCode, 
                city.CITYNAME as BillToCityName, 
                country.COUNTRYCODE as BillToCountryCode, 
                country.COUNTRYNAME as BillToCountryName, 
                region.REGIONCODE as BillToRegionCode, 
                region.REGIONNAME as BillToRegionName, 
 
                a.SHIPTOADDRESSID as ShipToAddressId, 
                address1.ADDRESSLINE1 as ShipToAddressLine1, 
                address1.ADDRESSLINE2 as ShipToAddressLine2, 
                address1.ADDRESSLINE3 as ShipToAddressLine3, 
                address1.ADDRESSLINE4 as ShipToAddressLine4, 
                address1.ADDRESSLINE5 as ShipToAddressLine5, 
                address1.ZIPCODE as ShipToAddressZipCode, 
                address1.PHONE as ShipToAddressPhoneNo, 
                address1.MOBILE as ShipToAddressMobileNo, 
                address1.MAIL as ShipToAddressMail, 
                address1.VATTINNUMBER as ShipToAddressVATTINNo, 
                address1.VATCSTNUMBER as ShipToAddressVATCSTNo, 
                address1.PAN as ShipToAddressPAN, 
                address1.TAN as ShipToAddressTAN, 
                address1.SERVICETAXNUMBER as ShipToAddressServiceTaxNumber, 
                address1.EXCISEDIVISION as ShipToAddressExciseDivision, 
                address1.EXCISERANGE as ShipToAddressExciseRange, 
                address1.EXCISECODENUMBER as ShipToAddressExciseCodeNumber, 
                address1.EXCISENOTIFICATION as ShipToAddressExciseNotification, 
                address1.EXCISECIRCLE as ShipToAddressExciseCircle,  
                address1.EXCISECOLLECTRATE as ShipToAddressExciseCollectrate, 
                address1.EXCISEREGISTERNUMBER as ShipToAddressExciseRegisterNo, 
                address1.FAX as ShipToAddressFax, 
                city1.CITYID as ShipToCityId, 
                city1.CITYCODE as ShipToCityCode, 
                city1.CITYNAME as ShipToCityName, 
                country1.COUNTRYCODE as ShipToCountryCode, 
                country1.COUNTRYNAME as ShipToCountryName, 
                region1.REGIONCODE as ShipToRegionCode, 
                region1.REGIONNAME as ShipToRegionName 
                , partybranchaddress.ADDRESSLINE1 as PartyBranchAddressLine1, 
                partybranchaddress.ADDRESSLINE2 as PartyBranchAddressLine2, 
                partybranchaddress.ADDRESSLINE3 as PartyBranchAddressLine3, 
                partybranchaddress.ADDRESSLINE4 as PartyBranchAddressLine4, 
                partybranchaddress.ADDRESSLINE5 as PartyBranchAddressLine5, 
                partybranchaddress.ZIPCODE as PartyBranchAddressZipCode, 
                partybranchaddress.PHONE as PartyBranchAddressPhoneNo, 
                partybranchaddress.MOBILE as PartyBranchAddressMobileNo, 
                partybranchaddress.FAX as PartyBranchAddressFax ,
                a.SHIPMENTTYPE as ShipmentTypeName ,
                a.PAYMENTTERMSREMARKS as PaymentTermRemarks, 
                ou.ORGANIZATIONUNITCODE as OuCode,
                ou.ORGANIZATIONUNITNAME as OuName,
                --   partybranchaddress.MAIL, 
                --   partybranchaddress.VATTINNUMBER, 
                --   partybranchaddress.VATCSTNUMBER, 
                --   partybranchaddress.PAN, 
                --   partybranchaddress.TAN, 
                --   partybranchaddress.SERVICETAXNUMBER, 
                --   partybranchaddress.EXCISEDIVISION, 
                --   partybranchaddress.EXCISERANGE, 
                --   partybranchaddress.EXCISECODENUMBER, 
                --   partybranchaddress.EXCISENOTIFICATION, 
                --   partybranchaddress.EXCISECIRCLE, 
                --   partybranchaddress.EXCISECOLLECTRATE, 
                --   partybranchaddress.EXCISEREGISTERNUMBER, 
                --   ouaddress.ADDRESSID as OUAddressId, 
                --   ouaddress.ADDRESSLINE1 as OUAddressLine1, 
                --   ouaddress.ADDRESSLINE2 as OUAddressLine2, 
                --   ouaddress.ADDRESSLINE3 as OUAddressLine3, 
                --   ouaddress.ADDRESSLINE4 as OUAddressLine4, 
                --   ouaddress.ADDRESSLINE5 as OUAddressLine5,  
                --   ouaddress.ZIPCODE, 
                --   ouaddress.PHONE, 
                --   ouaddress.MOBILE, 
                --   ouaddress.MAIL, 
                ouaddress.VATTINNUMBER as OUVATTINNo, 
                ouaddress.VATCSTNUMBER as OUVATCSTNo, 
                --   ouaddress.PAN, 
                --   ouaddress.TAN, 
                --   ouaddress.SERVICETAXNUMBER, 
                --   ouaddress.EXCISEDIVISION, 
                ouaddress.EXCISERANGE as OUExciseRange, 
                --   ouaddress.EXCISECODENUMBER, 
                --   ouaddress.EXCISENOTIFICATION, 
                --   ouaddress.EXCISECIRCLE, 
                --   ouaddress.EXCISECOLLECTRATE, 
                ouaddress.EXCISEREGISTERNUMBER as OUExciseRegisterNo 

            from
                tmmhead a
                left outer join tmmdetail b on ( a.documentid=b.documentid)
                left outer join mbiztransactiontype c on (a.biztransactiontypeid=c.biztransactiontypeid)
                left outer join mitemparty ip on (a.partyid=ip.partyid and b.itemid=ip.itemid and b.skuid=ip.skuid and ip.itempartytype=0)
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid and a.documentdate=ipd.effectivefrom)
                left outer join mitempartydetail ipp on (ip.itempartyid =ipp.itempartyid and dateadd(d,-1,a.documentdate)=ipp.effectiveto)
                left outer join mcurrency cu on (b.transactioncurrencyid=cu.currencyid)
                left outer join muom u on (b.transactionrateuomid=u.uomid)
                , mitem i , mparty p,mdepartment dept
                ,MPARTY party4,MPARTY party5,MPARTY partybranch1party
                ,maddress addrss,MADDRESS ouaddress,MADDRESS address1, MADDRESS partybranchaddress 
                ,MPARTYBRANCH partybranch1,MPARTYBRANCH partybranch2,MCOMPANY oucompany,MORGANIZATIONUNIT ou, MCITY city,MCOUNTRY country, MCITY city1,MCOUNTRY country1,MREGION region1,MREGION region, 
                MCITY partybranchaddresscity,MCOUNTRY partybranchaddresscountry,MREGION partybranchaddressregion,MCITY ouaddresscity,MCOUNTRY ouaddresscountry,MREGION ouaddressregion 


            where
                a.status in (0,1)
                and dept.DEPARTMENTID =a.DEPARTMENTID
                and partybranchaddress.OBJECTTYPEID = -1899999839 
                and partybranchaddress.OBJECTID = a.PARTYBRANCHID 
                and ouaddress.OBJECTTYPEID = -1899999977 
                and ouaddress.OBJECTID = a.OUID  
                and a.OUID = ou.OUID  
                and a.SHIPTOADDRESSID = address1.ADDRESSID  
                and a.SHIPTOPARTYID = party4.PARTYID 
                and a.PartyBranchId = partybranch1.PartyBranchId 
                and partybranch2.PARTYID = party5.PARTYID 
                and a.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID 
                and partybranch1.PARTYID = partybranch1party.PARTYID 
                and ou.COMPANYID = oucompany.COMPANYID 
                and a.BillToAddressId = addrss.ADDRESSID 
                and partybranchaddress.CITYID=partybranchaddresscity.CITYID 
                and partybranchaddress.COUNTRYID = partybranchaddresscountry.COUNTRYID 
                and partybranchaddress.STANDARDREGIONID = partybranchaddressregion.REGIONID 
                and ouaddress.CITYID=ouaddresscity.CITYID  
                and ouaddress.COUNTRYID = ouaddresscountry.COUNTRYID 
                and ouaddress.STANDARDREGIONID = ouaddressregion.REGIONID   
                and addrss.CITYID = city.CITYID 
                and addrss.COUNTRYID = country.COUNTRYID 
                and addrss.STANDARDREGIONID = region.REGIONID 
                and address1.CITYID = city1.CITYID  
                and address1.COUNTRYID = country1.COUNTRYID 
                and address1.STANDARDREGIONID = region1.REGIONID 
                and a.partyid=p.partyid
                and b.itemid=i.itemid
                and ipp.itempartydetailid  is not null
";
               }
                   else {
                // Same joins and filters as the list query. The row count here feeds
                // TotalCountSql.
                Hql = @"select
            count(*)
                from
                tmmhead a
                left outer join tmmdetail b on ( a.documentid=b.documentid)
                left outer join mbiztransactiontype c on (a.biztransactiontypeid=c.biztransactiontypeid)
                left outer join mitemparty ip on (a.partyid=ip.partyid and b.itemid=ip.itemid and b.skuid=ip.skuid and ip.itempartytype=0)
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid and a.documentdate=ipd.effectivefrom)
                left outer join mitempartydetail ipp on (ip.itempartyid =ipp.itempartyid and dateadd(d,-1,a.documentdate)=ipp.effectiveto)
                left outer join mcurrency cu on (b.transactioncurrencyid=cu.currencyid)
                left outer join muom u on (b.transactionrateuomid=u.uomid)
                , mitem i , mparty p,mdepartment dept
                ,MPARTY party4,MPARTY party5,MPARTY partybranch1party
                ,maddress addrss,MADDRESS ouaddress,MADDRESS address1, MADDRESS partybranchaddress 
                ,MPARTYBRANCH partybranch1,MPARTYBRANCH partybranch2,MCOMPANY oucompany,MORGANIZATIONUNIT ou, MCITY city,MCOUNTRY country, MCITY city1,MCOUNTRY country1,MREGION region1,MREGION region, 
                MCITY partybranchaddresscity,MCOUNTRY partybranchaddresscountry,MREGION partybranchaddressregion,MCITY ouaddresscity,MCOUNTRY ouaddresscountry,MREGION ouaddressregion 


            where
                a.status in (0,1)
            and dept.DEPARTMENTID =a.DEPARTMENTID
                and partybranchaddress.OBJECTTYPEID = -1899999839 
                and partybranchaddress.OBJECTID = a.PARTYBRANCHID 
                and ouaddress.OBJECTTYPEID = -1899999977 
                and ouaddress.OBJECTID = a.OUID  
                and a.OUID = ou.OUID  
                and a.SHIPTOADDRESSID = address1.ADDRESSID  
                and a.SHIPTOPARTYID = party4.PARTYID 
                and a.PartyBranchId = partybranch1.PartyBranchId 
                and partybranch2.PARTYID = party5.PARTYID 
                and a.SHIPTOPARTYBRANCHID = partybranch2.PARTYBRANCHID 
                and partybranch1.PARTYID = partybranch1party.PARTYID 
                and ou.COMPANYID = oucompany.COMPANYID 
                and a.BillToAddressId = addrss.ADDRESSID 
                and partybranchaddress.CITYID=partybranchaddresscity.CITYID 
                and partybranchaddress.COUNTRYID = partybranchaddresscountry.COUNTRYID 
                and partybranchaddress.STANDARDREGIONID = partybranchaddressregion.REGIONID 
                and ouaddress.CITYID=ouaddresscity.CITYID  
                and ouaddress.COUNTRYID = ouaddresscountry.COUNTRYID 
                and ouaddress.STANDARDREGIONID = ouaddressregion.REGIONID  
                and addrss.CITYID = city.CITYID 
                and addrss.COUNTRYID = country.COUNTRYID 
                and addrss.STANDARDREGIONID = region.REGIONID 
                and address1.CITYID = city1.CITYID  
                and address1.COUNTRYID = country1.COUNTRYID 
                and address1.STANDARDREGIONID = region1.REGIONID 
                and a.partyid=p.partyid
                and b.itemid=i.itemid
                and ipp.itempartydetailid  is not null 
";
                }


                    // Criteria are appended to whichever query was chosen. Both date keys map to
                    // a.documentdate as the two ends of the range.
                    Hql = ApplyPriceRevisionList(Hql, CriteriaDTO, LoginDTO);
                // User criteria go on after the request's, through the same map.
                Hql = ApplyPriceRevisionList(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Neither price revision text has a ':periodtodate' or ':periodfromdate' token of
                // its own; the period reaches the query through the PeriodFromDate and
                // PeriodToDate criteria mapped to a.documentdate.
                string[] ColumnNames = {"periodtodate","periodfromdate"};
                object[] Values = { periodtodate, periodfromdate };

                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ColumnNames, Values);

                if (!Count)
                {
                    // Paged with the caller's FirstNumber and MaxResult.
                    return GenericNhibernateFrameDAL.ExceuteSelectQuery<PriceRevisionListDTO>( Hql, LoginDTO, FirstNumber, MaxResult);

                }

                else
                {

                    List<PriceRevisionListDTO> lstPriceRevisionListDTO = new List<PriceRevisionListDTO>();

                    // The returned list holds exactly this one DTO, and NumberOfRecords is the
                    // only field set on it.
                    PriceRevisionListDTO _PriceRevisionListDTO = new PriceRevisionListDTO();
                    // In Count mode the count(*) query is run and its total is wrapped in a single
                    // DTO.
                    int CountTotalRecords =    GenericNhibernateFrameDAL.TotalCountSql(Hql, LoginDTO);
                    _PriceRevisionListDTO.NumberOfRecords = CountTotalRecords;
                    lstPriceRevisionListDTO.Add(_PriceRevisionListDTO);
                    return lstPriceRevisionListDTO;
                }

            }


            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Apply Price Revision Criteria.
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyPriceRevisionList(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Column_Names = {
                                            { "ItemId", "b.itemid" },
                                            { "PartyId", "a.partyid" },
                                            { "DepartmentId", "a.departmentid" },
                                            { "BIZTransactionClassId", "c.biztransactionclassid" },
                                            { "BIZTransactionSubClassId", "c.biztransactionsubclassid" },
                                            { "BIZTransactionId", "c.biztransactionid" },
                                            { "BIZTransactionTypeId", "c.BIZTransactionTypeId" },
                                            { "OUId", "a.ouid" },
                                            { "FromDocumentId", "a.documentid" },
                                            { "ToDocumentId", "a.documentid" },
			                                { "PeriodFromDate", "a.documentdate" },
                                            { "PeriodToDate", "a.documentdate" }
                                                };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Get Master List LeadTime.
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<MasterListLeadTimeDTO> GetMasterListLeadTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Used for FromEpoch and ChangedByNamedParam.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();


            try
            {
                // All three start empty; an absent period is passed to ChangedByNamedParam as
                // empty values.
                string Hql = ""; string periodtodate = ""; string periodfromdate = "";

                // Checked before SectionCriteriaList[0] is read, so a null CriteriaDTO fails with
                // UNID0077 rather than a null reference.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section's attributes are read.
                for (int I = 0; I < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; I++)
                {
                    // Only the period values are read here; other filters go through
                    // ApplyMasterListLeadTime.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodtodate")
                    {
                        periodtodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodfromdate")
                    {
                        periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }

                }

                // The list and count queries below run on GenericNhibernateFrameDAL, not on this
                // session.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Only ':periodtodate' appears in either text; periodfromdate is parsed and passed
                // along but has no token of its own. With a period ending on the 31st, a detail
                // whose EFFECTIVETO is the 30th is left out and one ending on the 31st stays.
                if (!Count)
                {


                    // row_number numbers each detail row within its item and party. Only details
                    // with EFFECTIVETO on or after the period end are listed.
                    Hql = @"select distinct
                i.PRICINGREFERENCENUMBER as PriceReferingNumber,
                e.employeecode as EmployeeCode,
                e.employeename as EmployeeName,
                i.itemcode as ItemCode,
                i.itemname as ItemName, 
                p.partycode as PartyCode,
                p.Partyname as PartyName,
            party.PARTYCODE  as HeadPartyCode,
                party.partyname as HeadPartyName,
                row_number() over (PARTITION BY ip.itemid,ip.partyid  order by  ip.itemid ) Sequence,   
                ipd.effectivefrom as EffectiveFrom,
                ipd.effectiveto as EffectiveTo,
                ipd.rate as Rate,
                cu.currencycode as CurrencyCode,
                u.uomcode as UOMCode ,
                ip.leaddays as LeadDays,
                ip.lotsize as LotSize,
                ip.PartyStatus as PartyStatus,   --(0.PENDING,1.TRIAL,2.APPROVED,3.REJECTED)
                i.PREPROCESSINGLEADTIME as PreProcessingLeadTime,
                i.POSTPROCESSINGLEADTIME as PostProcessingLeadTime,
                i.PROCESSINGLEADTIME as ProcessingLeadTime,ip.moq as MOQ,  
            ip.transitdays  as TransitDays, 
            CASE when ip.MODEOFDESPATCH =0 then 'Air' 
            when ip.MODEOFDESPATCH =0 then 'Sea' 
            when ip.MODEOFDESPATCH =0 then 'Road' 
            when ip.MODEOFDESPATCH =0 then 'Train' 
            else 'Person' End as ModeofDespatch, 
            head.DOCUMENTNUMBER as DocumentNumber, 
            head.DOCUMENTDATE as DocumentDate, 
            head.REMARKS as Remarks, 
            detail.REMARKS as DetailRemarks, 
            delivery.NOOFDAYS as NoofDays
            from
                mitemparty ip
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid)
            LEFT OUTER JOIN TMMDETAIL detail on(ipd.DOCUMENTDETAILID =detail.DOCUMENTDETAILID )
            left outer join TMMHEAD head on(detail.DOCUMENTID =head.DOCUMENTID )
            left outer join mparty party on(head.partyid=party.partyid)
                left outer join mcurrency cu on (ipd.currencyid=cu.currencyid)
                left outer join muom u on (ipd.rateperuomid=u.uomid)
            left outer join MDELIVERY delivery on (head.CountryId = delivery.FROMCOUNTRYID 
                        and head.ToCountryId = delivery.TOCOUNTRYID
                        and head.FromPortId = delivery.FROMPORTID
                        and head.ToPortId = delivery.TOPORTID
                        and head.ModeOfDelivery=delivery.ModeOfDelivery)
                , mitem i , mparty p, memployee e,MPARTYBRANCH branch
            where
                ip.itempartytype=0
                and ip.partyid=p.partyid
                and ip.itemid=i.itemid
                and i.procurementinchargeid=e.employeeid
                and branch.PARTYBRANCHID = head.PARTYBRANCHID
                and ipd.effectiveto>=':periodtodate' 
";
                     }
                else
                {
                    // The count query leaves out the party, branch and delivery joins that the
                    // list query has.
                    Hql = @"select
            count(*)
                    from
                mitemparty ip
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid)
                LEFT OUTER JOIN TMMDETAIL detail on(ipd.DOCUMENTDETAILID =detail.DOCUMENTDETAILID )
            left outer join TMMHEAD head on(detail.DOCUMENTID =head.DOCUMENTID )
                left outer join mcurrency cu on (ipd.currencyid=cu.currencyid)
                left outer join muom u on (ipd.rateperuomid=u.uomid)
                , mitem i , mparty p, memployee e
            where
                    ip.itempartytype=0
                and ip.partyid=p.partyid
                and ip.itemid=i.itemid
                and i.procurementinchargeid=e.employeeid
                and ipd.effectiveto>=':periodtodate'
";

                }

                Hql = ApplyMasterListLeadTime(Hql, CriteriaDTO, LoginDTO);
                // User criteria after request criteria, through the same map.
                Hql = ApplyMasterListLeadTime(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Values match ColumnNames by index: periodtodate first, then periodfromdate.
                string[] ColumnNames = { "periodtodate", "periodfromdate" };
                object[] Values = { periodtodate, periodfromdate };

                // Fills the period token after both criteria passes have been appended.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ColumnNames, Values);


                if (!Count)
                {
                    // Paged with the caller's FirstNumber and MaxResult.
                    return GenericNhibernateFrameDAL.ExceuteSelectQuery<MasterListLeadTimeDTO>(Hql, LoginDTO, FirstNumber, MaxResult);

                }

                else
                {

                    List<MasterListLeadTimeDTO> lstMasterListLeadTimeDTO = new List<MasterListLeadTimeDTO>();

                    MasterListLeadTimeDTO CRMorderDTO = new MasterListLeadTimeDTO();
                    // Counts the count(*) text after criteria and dates were filled in, so the
                    // total follows the same filters as the list text.
                    int CountTotalRecords = GenericNhibernateFrameDAL.TotalCountSql(Hql, LoginDTO);
                    CRMorderDTO.NumberOfRecords = CountTotalRecords;
                    lstMasterListLeadTimeDTO.Add(CRMorderDTO);
                    return lstMasterListLeadTimeDTO;
                }

            }


            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }


        /// <summary>
        /// This method is used to Apply criteria for Master List LeadTime.
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyMasterListLeadTime(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Column_Names = {
                                            { "ItemId", "ip.itemid" },
                                            { "PartyId", "ip.partyid" },
                                            { "InchargeId", "i.procurementinchargeid" },
                                            { "PartyStatus", "ip.PartyStatus" },
                                            { "FromDocumentId", "head.documentid" },
                                            { "ToDocumentId", "head.documentid" },
                                                };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// This method is used to Get Price Entry Register.
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<PriceEntryRegisterReportDTO> GetPriceEntryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();


            try
            {
                string Hql = "";
                // Period values are formatted for the tokens; the document ids and numbers are
                // only tested for emptiness below, while their filtering runs through
                // ApplyPriceEntryRegister.
                string periodtodate = ""; string periodfromdate = ""; string FromDocumentId = ""; string ToDocumentId = "";
                string FromDocumentNumber = ""; string ToDocumentNumber = "";
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section is scanned, with names compared after ToLower.
                for (int I = 0; I < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; I++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodtodate")
                    {
                        periodtodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodfromdate")
                    {
                        periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "fromdocumentid")
                    {
                        FromDocumentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "todocumentid")
                    {
                        ToDocumentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "fromdocumentnumber")
                    {
                        FromDocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "todocumentnumber")
                    {
                        ToDocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                    }


                }
                // A document-id pair or a document-number pair is enough on its own. Only when
                // neither pair is complete are both period dates required, otherwise UNID0154 is
                // thrown.
                if (FromDocumentId != "" && ToDocumentId != "")
                {

                }
                else if (FromDocumentNumber != "" && ToDocumentNumber != "")
                {

                }
                else
                {
                    if (periodfromdate == "" || periodtodate == "")
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0154);
                    }
                }
                // Opened with a third argument of true, unlike the other methods here.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,true );

                // ipdm counts detail rows per item party, and 'isnull(ipdm.rev,0) <=1' keeps lines
                // whose item party has at most one detail. A line with no matching item party also
                // passes, because its missing count becomes 0. The charge join can repeat a line
                // once per matching row from VitemwiseCharges.
                if (!Count)
                {
                   //more then 1 date is captured in item party and "b.ratefc" is rate in transaction 
                   //only rows neded item price revision is considered so "isnull(ipdm.rev,0) <=1 " condtion applied 
                    Hql = @"select
                a.status as Status, --  status 0 can be shown as * (pending for approval)
                a.documentnumber as DocumentNumber,
                a.documentid as DocumentId,
                a.documentdate as DocumentDate,
                p.partycode as PartyCode,
                p.Partyname as PartyName,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                b.ratefc as RateFc,
                cu.currencycode as CurrencyCode,
                u.uomcode as UOMCode,
                ch.slno as SlNo,
                ch.FormulaPrintingName as FormulaName,
                ch.inputvalue as InputValue,
                Ch.ChargeNature as ChargeNature
            from
                tmmhead a
                left outer join tmmdetail b on ( a.documentid=b.documentid)
                left outer join mbiztransactiontype c on (a.biztransactiontypeid=c.biztransactiontypeid)
                left outer join mitemparty ip on (a.partyid=ip.partyid and b.itemid=ip.itemid and b.skuid=ip.skuid and ip.itempartytype=0)
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid and a.documentdate=ipd.effectivefrom)
                left outer join (select itempartyid,count(itempartydetailid) rev  from mitempartydetail group by itempartyid) ipdm on (ip.itempartyid =ipdm.itempartyid)
                left outer join mcurrency cu on (b.transactioncurrencyid=cu.currencyid)
                left outer join muom u on (b.transactionrateuomid=u.uomid)
                left outer join VitemwiseCharges Ch on (b.documentdetailid=ch.documentdetailid and inputvalue <> 0 and operationtype in (0,1))
                , mitem i , mparty p
            where
                a.status in (0,1)
                and a.partyid=p.partyid
                and b.itemid=i.itemid
                and isnull(ipdm.rev,0) <=1 
";
                }
                 
                else
                {
                    // The count query carries the documentdate range in its text. The list query
                    // relies on criteria for dates.
                    Hql = @"select
            count(*)
            from
                tmmhead a
                left outer join tmmdetail b on ( a.documentid=b.documentid)
                left outer join mbiztransactiontype c on (a.biztransactiontypeid=c.biztransactiontypeid)
                left outer join mitemparty ip on (a.partyid=ip.partyid and b.itemid=ip.itemid and b.skuid=ip.skuid and ip.itempartytype=0)
                left outer join mitempartydetail ipd on (ip.itempartyid =ipd.itempartyid and a.documentdate=ipd.effectivefrom)
                left outer join (select itempartyid,count(itempartydetailid) rev  from mitempartydetail group by itempartyid) ipdm on (ip.itempartyid =ipdm.itempartyid)
                left outer join mcurrency cu on (b.transactioncurrencyid=cu.currencyid)
                left outer join muom u on (b.transactionrateuomid=u.uomid)
                left outer join VitemwiseCharges Ch on (b.documentdetailid=ch.documentdetailid and inputvalue <> 0 and operationtype in (0,1))
                , mitem i , mparty p
            where
                a.status in (0,1)
                and a.partyid=p.partyid
                and b.itemid=i.itemid
                and isnull(ipdm.rev,0) <=1
                    --  filters
                and a.documentdate between ':periodfromdate' and ':periodtodate' 
";
                }
                Hql = ApplyPriceEntryRegister(Hql, CriteriaDTO, LoginDTO);
                // User criteria are appended after the request's.
                Hql = ApplyPriceEntryRegister(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                string[] ColumnNames = { "periodtodate", "periodfromdate" };
                object[] Values = { periodtodate, periodfromdate };

                // Fills the period tokens; of the two texts, only the count text carries them.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ColumnNames, Values);

                if (!Count)
                {
                    // Paged with the caller's FirstNumber and MaxResult.
                    return GenericNhibernateFrameDAL.ExceuteSelectQuery<PriceEntryRegisterReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);

                }

                else
                {

                    List<PriceEntryRegisterReportDTO> lstPriceEntryRegisterReportDTO = new List<PriceEntryRegisterReportDTO>();

                    // A blank DTO whose only set field is NumberOfRecords, returned as the single
                    // element of the list.
                    PriceEntryRegisterReportDTO PriceEntryRegisterReportDTO = new PriceEntryRegisterReportDTO();
                    // Counted with the extra true argument, the same as the list query's session.
                    int CountTotalRecords = GenericNhibernateFrameDAL.TotalCountSql(Hql, LoginDTO,true );
                    PriceEntryRegisterReportDTO.NumberOfRecords = CountTotalRecords;
                    lstPriceEntryRegisterReportDTO.Add(PriceEntryRegisterReportDTO);
                    return lstPriceEntryRegisterReportDTO;
                }

            }


            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Apply Price Entry Register Criteria.
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyPriceEntryRegister(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    // From/To document number, id and period keys each map to one column as range
                    // ends.
                    string[,] Column_Names = {
                                            { "ItemId", "b.itemid" },
                                            { "PartyId", "a.partyid" },
                                            { "BIZTransactionClassId", "c.biztransactionclassid" },
                                            { "BIZTransactionSubClassId", "c.biztransactionsubclassid" },
                                            { "BIZTransactionId", "c.biztransactionid" },
                                            { "BIZTransactionTypeId", "c.BIZTransactionTypeId" },
                                            { "OUId", "a.ouid" },
                                            { "PeriodFromDate", "a.documentdate" },
                                            { "PeriodToDate", "a.documentdate" },
                                            { "FromDocumentNumber", "a.DocumentNumber" },
                                            { "ToDocumentNumber", "a.DocumentNumber" },
                                            { "FromDocumentId", "a.DocumentId" },
                                            { "ToDocumentId", "a.DocumentId" }
                                                };

                    // Both texts define a, b and c, so one map serves the list and the count.
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Get ItemParty Detail Picklist
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>

        public List<ItemPartyDetailPicklistDTO> ItemPartyDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // Runs the query; the lazy session opened next takes no part in it.
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = "";
                // Distinct removes duplicate rows from the joined result.
                Hql = @"Select  distinct
       itempartydetail.ITEMPARTYID as ItemPartyId,
       itemparty.ITEMPARTYCODE as ItemPartyCode,
       itempartydetail.ITEMPARTYDETAILID as ItemPartyDetailId,
       itempartydetail.EFFECTIVEFROM as EffectiveFromDate,
       itempartydetail.EFFECTIVETO as EffectiveToDate
       from MITEMPARTY itemparty, MITEMPARTYDETAIL itempartydetail
       where itempartydetail.ITEMPARTYID=itemparty.ITEMPARTYID 
";


                Hql = ApplyDateDetail(Hql, CriteriaDTO, LoginDTO);
                // User criteria go on after the request's, through ApplyDateDetail.
                Hql = ApplyDateDetail(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Unpaged with -1, -1, so every matching detail of the filtered item parties comes
                // back.
                return GenericNhibernateFrameDAL.ExceuteSelectQuery<ItemPartyDetailPicklistDTO>( Hql, LoginDTO, -1, -1);
            }
            catch (Exception Ex)
            {
              

                // This session is only created, never queried, so the rollback covers no work done
                // here.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                // Rethrown after the rollback so the caller sees the failure.
                throw Ex;
            }

            finally
            {
                GenericLazyLoadingFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Apply criteria for ItemParty Detail Picklist
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyDateDetail(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // The key maps to the ItemParty alias, which must match the alias in the
                    // picklist query.
                    string[,] Column_Names = {
                                    { "ItemPartyId", "ItemParty.ITEMPARTYID" }
                                        };

                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Get Discount Price Report
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<DiscountPriceListDTO> GetDiscountPriceReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Runs both the page query and TotalCountSql; no lazy session is opened in this
            // method.
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();

            try
            {
                string Hql = "";
                string OuId = "";

                // Null criteria are rejected even though this report reads no period.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Unlike the period-based reports, every section is scanned here, and a later ouid
                // match overwrites an earlier one.
                for (int I = 0; I < CriteriaDTO.SectionCriteriaList.Count; I++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList.Count; j++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                        {
                            OuId = Convert.ToString(CriteriaDTO.SectionCriteriaList[I].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }



                // Organization units, price categories and party price categories are cross-joined
                // through "on (1=1)". Requiring PR.DISCOUNTPRICEID not null then keeps only
                // combinations that have a discount. Category ids of -1 are excluded.
                Hql = @"select
                o.OUID as OuId,
                o.organizationunitcode as OrganizationUnitCode, 
                o.ORGANIZATIONUNITNAME as OrganizationUnitName, 
                i.pricecategoryid as PriceCategoryId,
                i.pricecategorycode as PriceCategoryCode, 
                i.pricecategoryname as PriceCategoryName,
                p.partypricecategoryid as PartyPriceCategoryId,
                p.partypricecategorycode as PartyPriceCategoryCode,  
                p.partypricecategoryname as PartyPriceCategoryName,
                ISNULL(PR.DISCOUNTPERCENTAGE,0) DiscountPercentage
   
            from
                morganizationunit o
                left outer join mpricecategory i on (1=1)
                left outer join mpartypricecategory p on (1=1)
                left outer join mdiscountprice pr on (i.pricecategoryid=pr.productpricecategoryid and p.partypricecategoryid=pr.partypricecategoryid and o.ouid=pr.ouid) 
   
            where
                1=1
                --AND :oufilter  THIS CAN BE CHANGED AS REQUIRED OR COMMENTED FOR ALL OU
                AND I.pricecategoryid <>-1
                AND P.partypricecategoryid <> -1
                AND PR.DISCOUNTPRICEID IS NOT NULL
";
                
                // With 3 organization units, 4 price categories and 2 party price categories, the
                // cross join yields 24 rows before the discount check; the OUId, PriceCategoryId
                // and PartyPriceCategoryId criteria narrow those rows further. Categories with id
                // -1 never appear.
                Hql = ApplyGetDiscountPriceReport(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyGetDiscountPriceReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Order by is added after the criteria so the criteria stay inside the where
                // clause.
                Hql = Hql + @"order by o.organizationunitcode,p.partypricecategorycode,i.pricecategorycode
";

                
                if (!Count)
                {
                    // Paged with the caller's FirstNumber and MaxResult.
                    return GenericNhibernateFrameDAL.ExceuteSelectQuery<DiscountPriceListDTO>( Hql, LoginDTO, FirstNumber, MaxResult);

                }

                else
                {

                    List<DiscountPriceListDTO> lstDiscountPriceListDTO = new List<DiscountPriceListDTO>();

                    DiscountPriceListDTO _DiscountPriceListDTO = new DiscountPriceListDTO();
                    // The text sent to TotalCountSql still ends with the order by clause.
                    int CountTotalRecords = GenericNhibernateFrameDAL.TotalCountSql(Hql, LoginDTO);
                    _DiscountPriceListDTO.NumberOfRecords = CountTotalRecords;
                    lstDiscountPriceListDTO.Add(_DiscountPriceListDTO);
                    return lstDiscountPriceListDTO;
                }

            }


            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                GenericNhibernateFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to set the criteria.
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyGetDiscountPriceReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    // o, i and p are the organization unit, price category and party price
                    // category aliases of the report query.
                    string[,] Column_Names = {
                                            { "OUId", "o.ouid"},
                                            {"PriceCategoryId","i.pricecategoryid"},
                                            {"PartyPriceCategoryId","p.partypricecategoryid"}
                                            };

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// This method is used to Get Item Price List Report.
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<ItemPriceListDTO> GetItemPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Used for FromEpoch and for the two ChangedByNamedParam passes.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
           
            try
            {
                string Hql = "";
                string periodfromdate = "";
                string periodtodate = "";
                // BomId, Replace and whereReplace hold the text for ':bomid', ':fromreplace' and
                // ':wherereplace'; ReportType starts at '0'.
                string BomId = "";
                string Replace = "";
                string whereReplace = "";
                string ReportType = "0";
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section's attributes are read.
                for (int I = 0; I < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; I++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodtodate")
                    {
                        periodtodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodfromdate")
                    {
                        periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }
                    // Both sides are lower-cased, so 'BomId', 'fromReplace', 'whereReplace' and
                    // 'ReportType' match in any letter case.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "bomid".ToLower())
                    {
                        BomId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "fromReplace".ToLower())
                    {
                        Replace = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "whereReplace".ToLower())
                    {
                        whereReplace = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "ReportType".ToLower())
                    {
                        // ReportType is compared as text: '1' picks the MPRICELIST query, '0' the
                        // ordered VPRICELIST query, and any other string the VPRICELIST query
                        // without an order by.
                        ReportType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue);
                    }
                }

                // Keeps only digits, commas and minus signs, so "12, 15" becomes "12,15" and fits
                // "in(:bomid)".
                BomId = new string(BomId.Where(c => char.IsDigit(c) || c == ',' || c == '-').ToArray());

                // A BOM id replaces any fromReplace or whereReplace sent by the caller with the
                // BOM join. Without one, both become blank, so caller values are dropped either
                // way.
                if (BomId != "")
                {
                    // Replace becomes a comma followed by mbom and mbomdetail, appended after the
                    // last table of the VPRICELIST from list.
                    Replace = @",mbom bom,mbomdetail bomdetail
";
                    // The BOM must be valid on the period end date: FROMDATE on or before it and
                    // TODATE after it.
                    whereReplace = @"and bom.BOMID=bomdetail.BOMID and bomdetail.BOMLEVEL=0 and bomdetail.ITEMID=item.ITEMID and  bom.PRODUCTIONITEMID in(:bomid) and bom.FROMDATE<=':periodtodate' and bom.TODATE>':periodtodate' 
";

                }
                else
                {
                    // Both tokens are filled with a single space, so the from list ends at mmodel
                    // model and the where clause at the model join.
                    Replace = " ";
                    whereReplace = " ";


                }

                // ReportType "1" reads MPRICELIST rows valid on the current server date. Every
                // other value reads VPRICELIST as of the period end date.
                if (ReportType == "1")
                {
                    if (!Count)
                    {
                        // This text has no ':fromreplace', ':wherereplace' or period token, so
                        // BomId and the period dates do not change its rows; prices are picked by
                        // GETDATE() in the join, and the stock row must match the price row's
                        // OUID.
                        Hql = @"select  
                pricelist.OUID as OuId ,
                A.ITEMID as ItemId, 
                A.ITEMCODE as ItemCode, 
                A.ITEMNAME as ItemName, 
                sku.SKUNAME as SKUName , 
                F.UOMCODE as StockUOM, 
                G.UOMCODE as PurchaseUOM, 
                CASE WHEN A.ISMAKEORBUY=0 THEN 'MAKE' ELSE 'BUY' END MORB , 
                B.ITEMCATEGORYNAME as CategoryName,
                C.ITEMSUBCATEGORYNAME as SubCategoryName ,
                D.ITEMGROUPNAME as ItemGroupName, 
    
                J.ITEMBRANDNAME as ItemBrandName, 
                K.MODELNAME as ModelName , 
                E.MATERIALACCOUNTNAME as MaterialAccountName, 
                CASE WHEN ISSTOCKPOSTING=0 THEN 'YES' ELSE 'NO' END AS StockPosting, 
                CASE WHEN ISBATCHSTOCK=0 THEN 'YES' ELSE 'NO' END AS BatchStock, 
                CASE WHEN ISUNIQUEBATCH=0 THEN 'YES' ELSE 'NO' END AS UniqueBatch , 
                CASE WHEN TOLLERANCETYPE = 0 THEN 'NA' ELSE CASE WHEN TOLLERANCETYPE=1 THEN '%' ELSE 'AMT' END END AS TolleranceType, 
                TOLLERANCEVALUE as TolleranceValue, 
                LASTPURCHASERATE as Rate,
                H.DUTYTABLENAME as DutyTableName, 
                I.DUTYTARIFFNAME as SOLVOFEN, 
                pricelist.MRPRATE MRPRate, 
                pricelist.ITEMCOST as Itemcost,
                pricelist.BASICPURCHASERATE as BasicPurchaseRate,
                pricelist.BASICSALESRATE as BasicSalesRate,
                pricelist.BASICTRANSFERRATE as BasicTransferRate,
                stk.QUANTITY as Quantity , 
                stk.REJECTEDQUANTITY as RejectedQuantity 
                from MITEM A 
                left outer join MSKU sku on ( a.ITEMID=sku.ITEMID ) 
            --     left outer join VPRICELIST pricelist on ( a.ITEMID=pricelist.ITEMID and sku.SKUID=pricelist.SKUID ) 
                left outer join MPRICELIST pricelist 
            ON ( a.itemid = pricelist.itemid  
                AND sku.skuid = pricelist.skuid  
                and pricelist.EFFECTIVEFROM<=GETDATE() and pricelist.EFFECTIVETO>=GETDATE()  
                ) 
                left outer join TSTOCKPOSITION stk on (a.ITEMID=stk.itemid and sku.SKUID=stk.skuid and pricelist.OUID =stk.OUID ) , 
                MITEMCATEGORY B,MITEMSUBCATEGORY C,MITEMGROUP D,MMATERIALACCOUNT E,MITEMBRAND J,MMODEL K, 
                MUOM F,MUOM G,MDUTYTABLE H,MDUTYTARIFF I 
                where 1=1 
                AND A.CATEGORYID=B.ITEMCATEGORYID and a.itembrandid=J.itembrandid and a.MODELID=K.MODELID 
                AND A.SUBCATEGORYID=C.ITEMSUBCATEGORYID 
                AND A.ITEMGROUPID=D.ITEMGROUPID 
                AND A.MATERIALACCOUNTID=E.MATERIALACCOUNTID 
                AND A.STOCKUOMID =F.UOMID 
                AND A.PURCHASEUOMID =G.UOMID 
                AND A.GSTTARIFFID=I.DUTYTARIFFID 
                AND A.GSTTABLEID=H.DUTYTABLEID 
                and a.ITEMID <>-1 
";

                    }

                    else
                    {

                        // Count text for ReportType '1', with the same joins and filters as its
                        // list text.
                        Hql = @"select  
            count(*)
                from MITEM A
                left outer join MSKU sku on ( a.ITEMID=sku.ITEMID )
            --    left outer join VPRICELIST pricelist on ( a.ITEMID=pricelist.ITEMID and sku.SKUID=pricelist.SKUID )
                left outer join MPRICELIST pricelist
            ON ( a.itemid = pricelist.itemid 
                AND sku.skuid = pricelist.skuid 
                and pricelist.EFFECTIVEFROM<=GETDATE() and pricelist.EFFECTIVETO>=GETDATE() 
                ) 
                left outer join TSTOCKPOSITION stk on (a.ITEMID=stk.itemid and sku.SKUID=stk.skuid and pricelist.OUID =stk.OUID ) ,
                MITEMCATEGORY B,MITEMSUBCATEGORY C,MITEMGROUP D,MMATERIALACCOUNT E,MITEMBRAND J,MMODEL K,
                MUOM F,MUOM G,MDUTYTABLE H,MDUTYTARIFF I
                where 1=1
                AND A.CATEGORYID=B.ITEMCATEGORYID and a.itembrandid=J.itembrandid and a.MODELID=K.MODELID
                AND A.SUBCATEGORYID=C.ITEMSUBCATEGORYID
                AND A.ITEMGROUPID=D.ITEMGROUPID
                AND A.MATERIALACCOUNTID=E.MATERIALACCOUNTID
                AND A.STOCKUOMID =F.UOMID
                AND A.PURCHASEUOMID =G.UOMID
                AND A.GSTTARIFFID=I.DUTYTARIFFID
                AND A.GSTTABLEID=H.DUTYTABLEID
                and a.ITEMID <>-1 
";
                    }
                }
                else
                {

                    // Any ReportType other than '1' lands here.
                    if (!Count)
                    {
                 // A price row is listed when its validity covers the period end: effectivefrom on
                 // or before it and effectiveto on or after it. periodfromdate has no token in
                 // this text.
                 Hql = @"select 
                 vp.OUID as OuId,
                 ou.ORGANIZATIONUNITCODE as OrganizationUnitCode,
                 ou.ORGANIZATIONUNITNAME as OrganizationUnitName,
                 item.ITEMID as ItemId,
                 item.ITEMCODE as ItemCode,
                 item.ITEMNAME as ItemName,


                 item.categoryid as CategoryId,
                 item.subcategoryid as SubCategoryId,
                 item.itemgroupid as ItemGroupId,
                 item.itembrandid as ItemBrandId,
                 item.modelid as ModelId,

                  cat.itemcategorycode as CategoryCode,
                 scat.itemsubcategorycode as SubCategoryCode,
                 igroup.itemgroupcode as ItemGroupCode,
                 brand.itembrandcode as ItemBrandCode,
                 model.modelcode as ModelCode,

                  cat.itemcategoryName as CategoryName,
                 scat.itemsubcategoryName as SubCategoryName,
                 igroup.itemgroupName as ItemGroupName,
                 brand.itembrandName as ItemBrandName,
                 model.modelName as ModelName,

                 vp.EFFECTIVEFROM as EffectiveFromDate,
                 vp.EFFECTIVETO as EffectiveToDate,
                 vp.MRPRATE as MRPRate,
                 vp.ITEMCOST as Itemcost,
                 vp.BASICPURCHASERATE as BasicPurchaseRate,
                 vp.BASICSALESRATE as BasicSalesRate,
                 vp.BASICTRANSFERRATE as BasicTransferRate,
                 vp.REMARKS as Remarks,
                 vp.NETRATE as NetRate,
                 ptype.PRICELISTTYPEID as PriceListTypeId,
                 ptype.PRICELISTTYPECODE as PriceListTypeCode,
                 ptype.PRICELISTTYPENAME as PriceListTypeName,
                 vp.VERSIONSLNO as VersionSlNo,

                 vp.DISCOUNTPERCENT as DiscountPercent,
                 vp.DISCOUNTAMOUNT as DiscountAmount,
                 item.GSTTABLEID as GSTTableId,
                 item.GSTTARIFFID as GSTTariffId,
                 dt.DUTYTARIFFID as DutyTraiffId,
                 dt.DUTYTARIFFCODE as GSTTariffCode,
                 dt.DUTYTARIFFNAME as GSTTariffName,
                 dtable.DUTYTABLECODE as GSTTableCode,
                 dtable.DUTYTABLENAME as GSTTableName,
                 vp.RATE as Rate




             from 
                 VPRICELIST vp,
                 MITEM item,
                 MPRICELISTTYPE ptype,
                 MORGANIZATIONUNIT ou,
                 MDUTYTARIFF dt,
                 MDUTYTABLE dtable,
                 mitemcategory cat,
                 mitemsubcategory scat,
                 mitemgroup igroup,
                 mitembrand brand,
                 mmodel model
                  :fromreplace

             where
                 vp.ITEMID=item.ITEMID
                 and vp.OUID=ou.OUID
                 and vp.effectivefrom <= ':periodtodate'
                 and vp.effectiveto >= ':periodtodate'
                 and item.GSTTARIFFID=dt.DUTYTARIFFID
                 and item.GSTTABLEID=dtable.DUTYTABLEID
                 and vp.PRICELISTTYPEID=ptype.PRICELISTTYPEID
                 and item.CATEGORYID=cat.itemcategoryid
                 and item.subCATEGORYID=scat.itemsubCATEGORYID
                 and item.itemgroupid=igroup.itemgroupid
                 and item.itembrandid=brand.itembrandid
                 and item.modelid=model.modelid
                 :wherereplace
";
                    }
                    else
                    {
                        // Same tables, joins and tokens as the list text, so the count follows the
                        // same BOM and date filters.
                        Hql = @"select
                count(*)
            from 
                VPRICELIST vp,
                MITEM item,
                MPRICELISTTYPE ptype,
                MORGANIZATIONUNIT ou,
                MDUTYTARIFF dt,
                MDUTYTABLE dtable,
                mitemcategory cat,
                mitemsubcategory scat,
                mitemgroup igroup,
                mitembrand brand,
                mmodel model 
                :fromreplace

            where
                vp.ITEMID=item.ITEMID
                and vp.OUID=ou.OUID
                and vp.effectivefrom <= ':periodtodate'
                and vp.effectiveto >= ':periodtodate'
                and item.GSTTARIFFID=dt.DUTYTARIFFID
                and item.GSTTABLEID=dtable.DUTYTABLEID
                and vp.PRICELISTTYPEID=ptype.PRICELISTTYPEID
                and item.CATEGORYID=cat.itemcategoryid
                and item.subCATEGORYID=scat.itemsubCATEGORYID
                and item.itemgroupid=igroup.itemgroupid
                and item.itembrandid=brand.itembrandid
                and item.modelid=model.modelid
                :wherereplace
";
                    }
                }
                // Each report type has its own criteria map because the aliases differ
                // (a/pricelist versus item/vp).
                if (ReportType == "1")
                {
                    Hql = ApplyGetItemPriceListStockMRPReport(Hql, CriteriaDTO, LoginDTO);
                    // User criteria after request criteria, with the map for the MPRICELIST
                    // aliases.
                    Hql = ApplyGetItemPriceListStockMRPReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else
                {
                    Hql = ApplyGetItemPriceListReport(Hql, CriteriaDTO, LoginDTO);
                    // User criteria after request criteria, with the map for the VPRICELIST
                    // aliases.
                    Hql = ApplyGetItemPriceListReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // Only ReportType "0" gets an order by, and only when not counting.
                if (ReportType == "0")
                {
                    if (!Count)
                    {
                        // Rows with the same item code are then ordered by vp.PRICELISTID.
                        Hql = Hql + @"order by item.ITEMcode,vp.PRICELISTID
";
                    }
                }
                    string[] ColumnNames = { "periodtodate", "periodfromdate" ,"bomid","fromreplace","wherereplace"};
                    // Values match ColumnNames by index: periodtodate, periodfromdate, bomid,
                    // fromreplace, wherereplace.
                    object[] Values = { periodtodate, periodfromdate,BomId, Replace,whereReplace};

                    // Placeholders are filled in the order listed, and ':fromreplace' and
                    // ':wherereplace' come last. The text they insert holds ':bomid' and
                    // ':periodtodate', so a second pass is needed to fill those.
                    Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ColumnNames, Values);
                    // Example: with BomId '12,15' the first pass puts the BOM where text in place
                    // of ':wherereplace', and this second pass turns its ':bomid' into 12,15 and
                    // its ':periodtodate' into the period end.
                    Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ColumnNames, Values);
                 
                if (!Count)
                {
                    // Paged with the caller's FirstNumber and MaxResult.
                    return GenericNhibernateFrameDAL.ExceuteSelectQuery<ItemPriceListDTO>( Hql, LoginDTO, FirstNumber, MaxResult);

                }

                else
                {

                    List<ItemPriceListDTO> lstItemPriceListDTO = new List<ItemPriceListDTO>();

                    ItemPriceListDTO _ItemPriceListDTO = new ItemPriceListDTO();
                    // Counted with the extra true argument, as in GetPriceEntryRegister.
                    int CountTotalRecords = GenericNhibernateFrameDAL.TotalCountSql(Hql, LoginDTO, true);
                    _ItemPriceListDTO.NumberOfRecords = CountTotalRecords;
                    lstItemPriceListDTO.Add(_ItemPriceListDTO);
                    return lstItemPriceListDTO;
                }

            }


            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateFrameDAL = null;
            }
        }


        /// <summary>
        /// This method is used to Apply criteria for Item Price List Report
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyGetItemPriceListReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    // Paths use item, vp and ptype, the aliases of the VPRICELIST texts;
                    // IsMakeOrBuy filters item.ISMAKEORBUY.
                    string[,] Column_Names = {
                                            { "OUId", "vp.OUID" },
                                            { "ItemId", "item.ITEMID"},
                                            { "PriceListTypeId","ptype.PRICELISTTYPEID"},
                                            {"CategoryId","item.CategoryId"},
                                            {"SubCategoryId","item.SubCategoryId"},
                                            {"ItemGroupId","item.itemgroupid"},
                                            {"ItemBrandId","item.ItemBrandId"},
                                            {"ModelId","item.modelid"},
                                            { "IsMakeOrBuy","item.ISMAKEORBUY"}
                                            };

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// This method is used to apply criteria for Stock MRP report.
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyGetItemPriceListStockMRPReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    // Same keys as ApplyGetItemPriceListReport, pointed at a (MITEM) and pricelist
                    // (MPRICELIST). pricelist is left outer joined, so an OUId or PriceListTypeId
                    // criterion drops items with no current price row.
                    string[,] Column_Names = {
                                            { "OUId", "pricelist.OUID" },
                                            { "ItemId", "a.ITEMID"},
                                            { "PriceListTypeId","pricelist.PRICELISTTYPEID"},
                                            {"CategoryId","a.CategoryId"},
                                            {"SubCategoryId","a.SubCategoryId"},
                                            {"ItemGroupId","a.itemgroupid"},
                                            {"ItemBrandId","a.ItemBrandId"},
                                            {"ModelId","a.modelid"},
                                            { "IsMakeOrBuy","a.ISMAKEORBUY"}
                                            };

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Get Purchase Price List Report.
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<PurchasePriceListReportDTO> GetPurchasePriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Used for FromEpoch and ChangedByNamedParam.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();


            try
            {
                string Hql = "";
                string periodfromdate = "";
                string periodtodate = "";

                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section is scanned for the two period values.
                for (int I = 0; I < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; I++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodtodate")
                    {
                        periodtodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodfromdate")
                    {
                        periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd-MMM-yyyy");
                    }


                }


                // A rate is listed only when its validity covers the whole period: EFFECTIVEFROM
                // on or before the period start and EFFECTIVETO on or after the period end.
                Hql = @"select
                p.PARTYID as PartyId,
                p.partycode as PartyCode,
                p.partyname as PartyName,
                i.ITEMID as ItemId,
                i.itemcode as ItemCode,
                i.itemname as ItemName,
                (b.rate)  as Rate,
                cu.currencycode as CurrencyCode,
                b.effectivefrom as EffectiveFromDate,
                b.effectiveto as EffectiveToDate,
                t.partytaxtypecode as PartyTaxTypeCode,
                t.partytaxtypename as PartyTaxTypeName,
                --dta.bed as BED,
                --dta.cvd as CVD,
                --dta.bcd as BCD,
                --dta.aduty as ADUTY, commented as it is hardcoded
                ouunit.OUID as OuId,      
                mic.ITEMCATEGORYID as ItemCategoryId,
                misc.ITEMSUBCATEGORYID as ItemSubCategoryId,
                brand.ITEMBRANDID as ItemBrandId,
                model.MODELID as ModelId,
                grp.ITEMGROUPID as ItemGroupId,
                a.VERSION as Version


            from
                mitemparty a,
                mitempartydetail b,
                mparty p,
                mitem i,
                mcurrency cu,
                mpartybranch pb,
                mpartytaxtype t,
                mpartytaxtypedetail td,
                mdutytable d,
                mdutytabledetail dt,
                mdutytabledetailaddon dta,
                MITEMCATEGORY mic,
                MITEMSUBCATEGORY misc,
                MMODEL model,
                MITEMBRAND brand,
                MITEMGROUP grp,
                MORGANIZATIONUNIT ouunit

            where
                a.itempartyid=b.itempartyid
                and a.itemid=i.itemid
                and a.partyid=p.partyid
                and p.partyid=pb.partyid
                and pb.partybranchtype=0
                and b.currencyid=cu.currencyid
                and pb.taxtypeid=t.partytaxtypeid
                and t.partytaxtypeid=td.partytaxtypeid and td.biztransactionclassid= -1799999923 --pur invoice class 
                and i.dutytableid=d.dutytableid
                and d.dutytableid=dt.dutytableid and dt.transactiontypeid = td.dutytransactiontypeid
                and dt.dutytabledetailid=dta.dutytabledetailid
                and i.CATEGORYID = mic.ITEMCATEGORYID
                and i.SUBCATEGORYID = misc.ITEMSUBCATEGORYID
                and i.ITEMBRANDID = brand.ITEMBRANDID
                and i.ITEMGROUPID = grp.ITEMGROUPID
                and i.MODELID = model.MODELID
                and a.itempartytype = 0   -- purchase
                and b.effectivefrom <= ':periodfromdate' --  as on date
                and b.effectiveto >= ':periodtodate'
";



                // The map targets this query's aliases, such as ouunit, mic, misc, grp and t.
                Hql = ApplyGetPurchasePriceListReport(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyGetPurchasePriceListReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                string[] ColumnNames = { "periodtodate", "periodfromdate" };
                object[] Values = { periodtodate, periodfromdate };

                // Example: for a period from the 1st to the 31st, ':periodfromdate' becomes the
                // 1st and ':periodtodate' the 31st, so a rate effective from the 2nd, or ending on
                // the 30th, is left out.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ColumnNames, Values);

                if (!Count)
                {
                    // Paged with the caller's FirstNumber and MaxResult.
                    return GenericNhibernateFrameDAL.ExceuteSelectQuery<PurchasePriceListReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);

                }

                else
                {

                    List<PurchasePriceListReportDTO> lstPurchasePriceListReportDTO = new List<PurchasePriceListReportDTO>();

                    PurchasePriceListReportDTO _PurchasePriceListReportDTO = new PurchasePriceListReportDTO();
                    // Counted without the extra true argument, unlike the price entry and price
                    // list counts.
                    int CountTotalRecords = GenericNhibernateFrameDAL.TotalCountSql(Hql, LoginDTO);
                    _PurchasePriceListReportDTO.NumberOfRecords = CountTotalRecords;
                    lstPurchasePriceListReportDTO.Add(_PurchasePriceListReportDTO);
                    return lstPurchasePriceListReportDTO;
                }

            }


            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Apply criteria for Purchase Price List Report.
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyGetPurchasePriceListReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Column_Names = {
                                            { "OuId", "ouunit.OUID" },
                                            { "ItemId", "i.ITEMID"},
                                            { "PartyId","p.PARTYID"},
                                            {"ItemCategoryId","mic.ITEMCATEGORYID"},
                                            {"ItemSubCategoryId","misc.ITEMSUBCATEGORYID"},
                                            {"ItemBrandId","brand.ITEMBRANDID"},
                                            {"ModelId","model.MODELID"},
                                            {"ItemGroupId","grp.ITEMGROUPID"},
                                            { "PartyTaxTypeId","t.PARTYTAXTYPEID"}
                                            };

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
                
            }
        }

        /// <summary>
        /// This method is used to Get HAL Inventory Saving Report.
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<HALInventoryDTO> GetHALInventorySavingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();


            try
            {
                string Hql = "";


                string periodfromdate = "";
                string periodtodate = "";
                // Kept as text because it is spliced into 'Set @ouid = :ouid' without quotes,
                // unlike the dates.
                string OuId = "";
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section is scanned; the ouid match goes through long.TryParse.
                for (int I = 0; I < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; I++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodfromdate")
                    {
                        // These dates use dd/MMM/yyyy because they fill T-SQL date variables.
                        periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "periodtodate")
                    {
                        periodtodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldName.ToLower() == "ouid")
                    {
                        long ParsedOuId;
                        // An OuId that does not parse as a long becomes empty, which leaves
                        // nothing after "Set @ouid =".
                        OuId = long.TryParse(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[I].FieldValue), out ParsedOuId) ? ParsedOuId.ToString() : "";
                    }


                }

                // Rows of class -1799999917 add ActualQuantity and rows of the other listed class
                // subtract it, summed per item, SKU and description: 10 added and 3 subtracted
                // give ConsumedQuantity 7, and a net of 0 or less is dropped by the having clause.
                // Only status 0 or 1 documents of the chosen OU within the period count.
                if (!Count)
                {
                    /*for material issued to job*/
                    Hql = @"Declare @fromdate date
                Declare @Todate date
                Declare @ouid int
                Set @ouid = :ouid
                Set @fromdate = ':periodfromdate'
                Set @todate = ':periodtodate'
                select
                c.itemid as ItemId, c.skuid as SkuId, c.productdescription as ProductDescription,
                i.itemcode as  ItemCode,i.itemname as ItemName,s.skucode as SkuCode,s.skuname as SkuName,c.ConsumedQuantity Quantity,
                u.uomcode as UOMCode,u.uomname as UOMName,
                ip.rate as Rate, ip.currencyid as CurrencyId, cu.currencycode as CurrencyCode,
                round(c.ConsumedQuantity * ip.rate ,2 ) CurrentValue,
                i.purchaseRate OldRate,
                round(c.ConsumedQuantity * i.purchaserate ,2 ) OldValue,
                (100-(round(c.ConsumedQuantity * i.purchaserate ,2 )/round(c.ConsumedQuantity * ip.rate ,2 ))*100) as SavingPercent,
                round(c.ConsumedQuantity * i.purchaserate ,2 ) - round(c.ConsumedQuantity * ip.rate ,2 ) Savings
            from
                (
                select
                ib.itemid,
                ib.skuid,
                ib.productdescription,
                sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end) ConsumedQuantity
                from
                tmmhead ia,
                tmmdetail ib,
                mbiztransactiontype ic
                where
                ia.documentid = ib.documentid
                and ia.biztransactiontypeid = ic.biztransactiontypeid
                and ic.biztransactionclassid in (-1799999917 ,-1799999916 ) --issue and issue return
                and ia.status in (0,1)
                and ia.ouid = @ouid
                and ia.documentdate between @fromdate and @todate
                -- and ib.delivery =
                group by
                ib.itemid, ib.skuid, ib.productdescription
                having
                sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end) >0
                ) c ,
                mitem i,
                msku s,
                muom u,
                (select
                ip.partyid,ip.itemid,ip.skuid,min(ipd.rate) rate, max(ipd.currencyid) currencyid
                from
                mitemparty ip,
                mitempartydetail ipd

                where
                ip.itempartyid = ipd.itempartyid
                --and  ip.itempartytype = 1 
                and  ipd.effectivefrom <= @todate and ipd.effectiveto   >= @fromdate
                group by
                ip.partyid,ip.itemid,ip.skuid )  IP,
                mcurrency cu,
                MPARTYBRANCH PB 
            where
                c.itemid = i.itemid
                and  c.skuid  = s.skuid
                and  i.stockuomid = u.uomid
                and  c.itemid   = ip.itemid
                and  c.skuid    = ip.skuid
                and  ip.currencyid = cu.currencyid
                and  IP.PARTYID = PB.PARTYID
                and  PB.PARTYBRANCHTYPE =  0 
";

                }

                else
                {

                    // Same body as the list query, counted. It is run through TotalCountSql with
                    // the extra true argument.
                    Hql = @"Declare @fromdate date
                Declare @Todate date
                Declare @ouid int
                Set @ouid = :ouid
                Set @fromdate = ':periodfromdate'
                Set @todate = ':periodtodate'
                select
		    count(*)
                from
                (
                select
                ib.itemid,
                ib.skuid,
                ib.productdescription,
                sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end) ConsumedQuantity
                from
                tmmhead ia,
                tmmdetail ib,
                mbiztransactiontype ic
                where
                ia.documentid = ib.documentid
                and ia.biztransactiontypeid = ic.biztransactiontypeid
                and ic.biztransactionclassid in (-1799999917 ,-1799999916 ) --issue and issue return
                and ia.status in (0,1)
                and ia.ouid = @ouid
                and ia.documentdate between @fromdate and @todate
                -- and ib.delivery =
                group by
                ib.itemid, ib.skuid, ib.productdescription
                having
                sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end) >0
                ) c ,
                mitem i,
                msku s,
                muom u,
                (select
                ip.partyid,ip.itemid,ip.skuid,min(ipd.rate) rate, max(ipd.currencyid) currencyid
                from
                mitemparty ip,
                mitempartydetail ipd

                where
                ip.itempartyid = ipd.itempartyid
                --and  ip.itempartytype = 1 Sales
                and  ipd.effectivefrom <= @todate and ipd.effectiveto   >= @fromdate
                group by
                ip.partyid,ip.itemid,ip.skuid )  IP,
                mcurrency cu,
                MPARTYBRANCH PB 
            where
                c.itemid = i.itemid
                and  c.skuid  = s.skuid
                and  i.stockuomid = u.uomid
                and  c.itemid   = ip.itemid
                and  c.skuid    = ip.skuid
                and  ip.currencyid = cu.currencyid
                and  IP.PARTYID = PB.PARTYID
                and  PB.PARTYBRANCHTYPE =  0
";


                }
                // Criteria are appended before placeholders are filled, so ':ouid' and the dates
                // inside the declare block are filled in one pass.
                Hql = ApplyHALInventorySavingReport(Hql, CriteriaDTO, LoginDTO);
                // User criteria after request criteria; the map targets c, i and pb.
                Hql = ApplyHALInventorySavingReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Values match ColumnNames by index: periodtodate, periodfromdate, ouid.
                string[] ColumnNames = { "periodtodate", "periodfromdate", "ouid" };
                object[] Values = { periodtodate, periodfromdate, OuId };

                // Fills ':ouid' and both date tokens of the declare block after the criteria are
                // appended.
                Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ColumnNames, Values);
                if (!Count)
                {
                    // Order by is added last so the criteria stay inside the where clause.
                    Hql = Hql + @"order by i.itemcode,s.skucode
";

                }
                    // Each consumption row joins the IP sub-select, which keeps the lowest rate
                    // per party, item and SKU among details overlapping the period, so an item
                    // with rates from two parties comes back once per party. Savings is OldValue
                    // minus CurrentValue: 7 units at purchaseRate 10 and party rate 9 give 70 - 63
                    // = 7.
                    if (!Count)
                {
                    // The list is read without paging. FirstNumber and MaxResult are not used
                    // here.
                    return GenericNhibernateFrameDAL.ExceuteSelectQuery<HALInventoryDTO>(Hql, LoginDTO, -1, -1);

                }

                else
                {

                    List<HALInventoryDTO> lstHALInventoryDTO = new List<HALInventoryDTO>();

                    // A blank DTO whose only set field is NumberOfRecords, returned alone in the
                    // list.
                    HALInventoryDTO _HALInventoryDTO = new HALInventoryDTO();
                    int CountTotalRecords = GenericNhibernateFrameDAL.TotalCountSql(Hql, LoginDTO, true);
                    _HALInventoryDTO.NumberOfRecords = CountTotalRecords;
                    lstHALInventoryDTO.Add(_HALInventoryDTO);
                    return lstHALInventoryDTO;
                }

            }


            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                GenericNhibernateFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This method is used to Apply criteria for HAL Inventory Saving Report.
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyHALInventorySavingReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                if (CriteriaDTO != null)
                {
                    // Paths use c (the consumption sub-select), i (MITEM) and pb (MPARTYBRANCH);
                    // ItemId and SkuId filter the summed rows of c after the having clause, not
                    // the raw document lines.
                    string[,] Column_Names = {
                                    { "ItemId", "c.ITEMID"},
                                    {"SkuId","c.SkuId"},
                                    {"ItemCategoryId","i.CATEGORYID"},
                                    {"ItemSubCategoryId","i.SUBCATEGORYID"},
                                    {"ItemBrandId","i.ITEMBRANDID"},
                                    {"ModelId","i.MODELID"},
                                    {"ItemGroupId","i.ITEMGROUPID"},
                                    {"PartyId","pb.PartyId"}
                                            };

                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Column_Names, CriteriaDTO, LoginDTO);
                }

                return Sql;

            }

            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
