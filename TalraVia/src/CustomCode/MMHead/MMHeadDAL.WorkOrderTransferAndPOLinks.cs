/*
 * Builds SQL for material-document screens, filters it from CriteriaDTO values, and runs it
 * through a lazy-loading NHibernate data-access object created per call from the LoginDTO. The
 * Apply helpers pair criteria field names with column expressions from the matching query and pass
 * both to CommonFunctionFrameDAL.ApplyCriteria, so their aliases must match the query text they
 * are applied to. Methods that run queries commit after reading and, on any exception, roll back
 * if the data-access object exists and then rethrow. The PR-to-PO and SO-to-PO methods stage a
 * stored procedure's result set in a session temp table and read it back in the same session,
 * while GetBalanceAdvanceAmount only returns SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Stock;
using TalraVia.DTO.MMHead;


namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        #region Apply Criteria for selecting DocumentDetailId to DocumentNo
        /// <summary>
        /// Adds filters to a caller-supplied query whose text must define the aliases a, b and c;
        /// with null criteria the text comes back unchanged.
        /// </summary>
        public string ApplyMMHeadDocumentDetail(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column expression used for it;
                    // c.BIZTRANSACTIONCLASSID and b.SERVICERULEID need joins in the caller's query
                    // that expose those aliases.
                    string[,] CriteriaArray = new string[,]
                    {
                        {"OuId", "a.OUID" },
                        {"PeriodId", "a.PeriodId" },
                        {"BiztransactionClassId", "c.BIZTRANSACTIONCLASSID" },
                        {"PartyId", "a.PartyId" },
                        {"PartyBranchId", "a.PartyBranchId"},
                        {"ServiceRuleId", "b.SERVICERULEID"},
                    };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, CriteriaArray, CriteriaDTO, LoginDTO);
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
        #endregion


        #region Transfer Material Against Work Order
        /// <summary>
        /// Lists, per item and SKU, the material still needed for indent lines against stock.
        /// RequiredQuantity sums (PLANNED - PRODUCED) * MATERIALREQUIREDPER, StockQuantity is the
        /// largest matching stock quantity for the indent's OU, and BalanceQuantity is their
        /// difference: planned 100, produced 40 and 2 per unit give 120, and one stock row of 50
        /// leaves 70. When no stock row matches, the left join yields a null stock and a null
        /// balance. Rows with release status 5 or 7, TYPEOFDATA other than 0, or indent status 3
        /// are left out.
        /// </summary>
        public IList<TransferMaterialAgainstWorkOrderDTO> TransferMaterialAgainstWorkOrder(int FirstNumber, int
            MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenFrameDAL = null;
            string Sql = "";
            IList<TransferMaterialAgainstWorkOrderDTO> lstTransferMaterialAgainstWorkOrderDTO = null;
            try
            {
                IGenFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                //note: selction should use raw sql.
                Sql = @"SELECT -- PLANNED-PRODUCED  AS PENDINGQTY ,
            C.ITEMID as ItemId,
            C.SKUID as SkuId,
            D.ITEMCODE as ItemCode,
            E.SKUCODE as SkuCode,
            D.ITEMNAME as ItemName,
            E.SKUNAME as SkuName,
            Sum(( PLANNED - PRODUCED ) * MATERIALREQUIREDPER)                                as RequiredQuantity,
            Max(stkpostion.QUANTITY)                                                         as StockQuantity,
            ( Sum(( PLANNED - PRODUCED ) * MATERIALREQUIREDPER) - Max(stkpostion.QUANTITY) ) as BalanceQuantity
            FROM   TPOSTEDINDENTDETAIL A,
                   TINDENTDETAIL B
                   LEFT OUTER JOIN TINDENT ind
                     ON( B.indentid = ind.INDENTID )
                   LEFT OUTER JOIN TINDENTMATERIAL C
                     ON( 1 = 1 )--this is required to just map ouid from indent to stockposition
                   LEFT OUTER JOIN TSTOCKPOSITION stkpostion
                     ON ( C.ITEMID = stkpostion.ITEMID
                          AND C.SKUID = stkpostion.SKUID
                          AND stkpostion.OUID = ind.ouid

                         ),
                   MITEM D,
                   VSKU E
            WHERE  A.INDENTDETAILID = B.INDENTDETAILID
                   AND B.RELEASESTATUS NOT IN ( 5, 7 )
                   AND A.INDENTDETAILID = C.INDENTDETAILID
                   AND C.TYPEOFDATA = 0
                   AND C.ITEMID = D.ITEMID
                   AND D.ITEMID = E.ITEMID
                   AND C.SKUID = E.SKUID
                   AND B.INDENTID = ind.INDENTID
                   AND ind.STATUS <> 3--Not amended 
";
               

                //Apply Criteria
                Sql = ApplyTransferMaterialAgainstWorkOrder(Sql, CriteriaDTO, LoginDTO);

                //Apply UserCriteria from DB.
                Sql = ApplyTransferMaterialAgainstWorkOrder(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // GROUP BY is appended only after the caller's criteria and then
                // LoginDTO.UserCriteriaDTO have been applied, so whatever those two passes add
                // stays among the WHERE conditions ahead of the grouping; the grouped columns must
                // cover every non-aggregated column in the SELECT list.
                Sql += "\r\n" + @"GROUP  BY C.ITEMID,
              C.SKUID,
              D.ITEMCODE,
              E.SKUCODE, 
              D.ITEMNAME,
              E.SKUNAME
";
                

                // FirstNumber and MaxResult are passed straight through together with the finished
                // SQL and the login.
                lstTransferMaterialAgainstWorkOrderDTO = IGenFrameDAL.ExceuteSelectQuery<TransferMaterialAgainstWorkOrderDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                // Commit is reached only after the select has succeeded; any exception before it
                // goes to the catch block instead.
                IGenFrameDAL.Commit();
                return lstTransferMaterialAgainstWorkOrderDTO;
            }
            catch (Exception Ex)
            {
                // The null check covers a failure inside the GenericNhibernateLazyLoadingFrameDAL
                // constructor, before IGenFrameDAL is assigned, when there is nothing to roll
                // back.
                if (IGenFrameDAL != null)
                {
                    IGenFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                // These assignments run after the return value has been taken, so the caller still
                // receives the list.
                IGenFrameDAL = null;
                lstTransferMaterialAgainstWorkOrderDTO = null;
                Sql = null;
            }
        }
        #endregion

        #region Apply TransferMaterialAgainstWorkOrder

        /// <summary>
        /// Filters by store, item and SKU using aliases from TransferMaterialAgainstWorkOrder's
        /// query; it is called there twice, once per criteria source, and null criteria leave the
        /// SQL as it was.
        /// </summary>
        private string ApplyTransferMaterialAgainstWorkOrder(string Hql, CriteriaDTO CriteriaDTO, LoginDTO
            LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // StoreId maps to the stock-position alias stkpostion, while ItemId and SkuId
                    // map to the indent material alias C.
                    string[,] CriteriaArray = new string[,]
                    {
                        {"StoreId", "stkpostion.STOREID" },
                        {"ItemId", "C.ItemId" },
                        {"SkuId", "C.SkuId" },
                    };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, CriteriaArray, CriteriaDTO, LoginDTO);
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
        #endregion


        /// <summary>
        /// Runs stored procedure pr2PO for one document and returns its rows as ProformaInvoiceDTO.
        /// The procedure's output is captured with INSERT ... EXEC into the session temp table
        /// #PRTOPOTEMPTABS, whose columns are copied from the permanent PRTOPOTEMPTAB, then
        /// selected back with aliases matching the DTO properties.
        /// </summary>
        public List<ProformaInvoiceDTO> PrToPoProcedureDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenFrameDAL = null;
            ApplicationConnection objPrTOPO = new ApplicationConnection();
            try
            {
                int docid = -1;
                int ouid = -1;
                int biztransactiontypeid = -1;

                if (CriteriaDTO != null)
                {
                    // Only the first criteria section is read, so a non-null CriteriaDTO needs at
                    // least one section. Field names match case-insensitively, a later duplicate
                    // overwrites an earlier one, and an absent field leaves its value at -1:
                    // FieldName "OUID" with value "12" sets ouid to 12. A null value converts to
                    // 0, and a value Convert.ToInt32 cannot convert throws into the catch block.
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ouid")
                            ouid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "documentid")
                            docid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "biztransactiontypeid")
                            biztransactiontypeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    }
                }

                IGenFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                try
                {
                    // Failures of CREATE TABLE are swallowed, so when PRTOPOTEMPTAB already exists
                    // its existing definition is kept and serves as the column source below; its
                    // column order must match pr2PO's result set.
                    objPrTOPO.Executequery(@"CREATE TABLE PRTOPOTEMPTAB (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,SLNO INT,ITEMID INT , SKUID INT,ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),QUANTITY NUMERIC(18,4),TRANSACTIONUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),CURRENCYID INT,RATE NUMERIC(18,4),RATEPERUOMID INT,BASICVALUE NUMERIC(18,4),DISCOUNTPERCENTAGE NUMERIC(18,4),DISCOUNTAMOUNT NUMERIC(18,4),DOCUMENTDETAILID INT,MRPRATE NUMERIC(18,4),GSTTABLEID INT,DUTYTABLEDETAILID INT,PURCHASEPAYMENTTERMID INT,REMARKS NVARCHAR(1000))", LoginDTO);
                }
                catch (Exception) { }




                // SELECT INTO with the always-false 1<>1 copies the column structure of
                // PRTOPOTEMPTAB into an empty #PRTOPOTEMPTABS. A # table belongs to the session
                // that created it, so the fill and the later read have to run in that same
                // session.
                string resultsql = "select * into #PRTOPOTEMPTABS  from  PRTOPOTEMPTAB where 1<>1 \r\n";
                IGenFrameDAL.ExceuteQuery(resultsql, LoginDTO);

                // INSERT ... EXEC requires the procedure's result set to match the temp table's
                // columns in count and order; otherwise the insert fails and the call rolls back.
                string prholsql = @"INSERT INTO #PRTOPOTEMPTABS exec pr2PO :ouid,:documentid,:pobiztransactiontypeid  
";

                // The two arrays are parallel by index, and the criteria field
                // biztransactiontypeid feeds the placeholder :pobiztransactiontypeid; with ouid
                // 12, docid 345 and type 7 the pairs are ouid-12, documentid-345 and
                // pobiztransactiontypeid-7.
                string[] paramNameArray = { "ouid", "documentid", "pobiztransactiontypeid"};
                object[] paramValueArray = { ouid, docid, biztransactiontypeid};
                prholsql = CommonFunctionFrameDAL.ChangedByNamedParam(prholsql, paramNameArray, paramValueArray);
                IGenFrameDAL.ExceuteQuery(prholsql, LoginDTO);
               


                // ITEMNAME fills both ProductDescription and ItemName, TRANSACTIONUOMID fills
                // StockUOMId, PURCHASEPAYMENTTERMID fills PaymentTermId and REMARKS fills
                // LineRemarks. The 1=1 condition filters nothing.
                string prtoposql = @"select 
              PARTYID as PartyId,
              PARTYBRANCHID as PartyBranchId,
              DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,
              ACCOUNTID as AccountId,
              ITEMID as ItemId, 
              SKUID as SKUId, 
              ITEMNAME as ProductDescription, 
              QUANTITY as Quantity,
              ITEMCODE as ItemCode,
              ITEMNAME as ItemName,
              SKUCODE as SKUCode,
              SKUNAME as SKUName,
              TRANSACTIONUOMID as StockUOMId,
              UOMCODE as UOMCode,
              UOMNAME as UOMName,
              RATE as Rate,
              CURRENCYID as CurrencyId,
              SLNO as SlNo,
              RATEPERUOMID as RatePerUOMId,DOCUMENTDETAILID as DocumentDetailId,MRPRATE as MRPRate,GSTTABLEID as GSTTableId,DUTYTABLEDETAILID as DutyTableDetailId,PURCHASEPAYMENTTERMID as PaymentTermId,
              REMARKS as LineRemarks
              from #PRTOPOTEMPTABS where 1=1
";

                List<ProformaInvoiceDTO> lst = new List<ProformaInvoiceDTO>();
                // The read goes through the same-session call because #PRTOPOTEMPTABS exists only
                // in the session that created and filled it.
                lst = IGenFrameDAL.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>(prtoposql, LoginDTO);

                IGenFrameDAL.Commit();
                return lst;
            }
            catch (Exception Ex)
            {
                if (IGenFrameDAL != null)
                {
                    IGenFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                IGenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }




        /// <summary>
        /// Follows the same flow as PrToPoProcedureDetails, but with procedure SO2PO, a wider
        /// column set that adds contact, open-party and in-charge fields, and a temp table declared
        /// column by column rather than copied from a permanent one.
        /// </summary>
        public List<ProformaInvoiceDTO> SOToPoProcedureDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenFrameDAL = null;
            ApplicationConnection objSoTOPO = new ApplicationConnection();
            try
            {
                int docid = -1;
                int ouid = -1;
                int biztransactiontypeid = -1;
                if (CriteriaDTO != null)
                {
                    // Same single-section parsing as in PrToPoProcedureDetails, with -1 for any
                    // field not supplied.
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ouid")
                            ouid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "documentid")
                            docid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "biztransactiontypeid")
                            biztransactiontypeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                    }
                }

                IGenFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                try
                {

                    // DROP and CREATE each swallow their exceptions, so a missing table on drop or
                    // an existing one on create does not stop the call.
                    objSoTOPO.Executequery("DROP TABLE SOTOPOTEMPTAB", LoginDTO);
                }
                catch (Exception) { }

                try
                {

                    objSoTOPO.Executequery(@"CREATE TABLE SOTOPOTEMPTAB (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,SLNO INT,ITEMID INT , SKUID INT,ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),QUANTITY NUMERIC(18,4),TRANSACTIONUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),CURRENCYID INT,RATE NUMERIC(18,4),RATEPERUOMID INT,BASICVALUE NUMERIC(18,4),DISCOUNTPERCENTAGE NUMERIC(18,4),DISCOUNTAMOUNT NUMERIC(18,4),DOCUMENTDETAILID INT,MRPRATE NUMERIC(18,4),GSTTABLEID INT,DUTYTABLEDETAILID INT,CONTACTID INT,OPENGSTNO NVARCHAR(100),OPENMAIL NVARCHAR(100),OPENNAME NVARCHAR(100),OPENPHONE NVARCHAR(100),INCHARGEID INT,REMARKS NVARCHAR(800))", LoginDTO);
                }
                catch (Exception) { }




                // The column list of #SOTOPOTEMPTABS must stay in step with SO2PO's result set for
                // the INSERT ... EXEC below; REMARKS here is NVARCHAR(800), where the PR table
                // uses 1000.
                string resultsql = "CREATE TABLE #SOTOPOTEMPTABS (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,SLNO INT,ITEMID INT , SKUID INT,ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),QUANTITY NUMERIC(18,4),TRANSACTIONUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),CURRENCYID INT,RATE NUMERIC(18,4),RATEPERUOMID INT,BASICVALUE NUMERIC(18,4),DISCOUNTPERCENTAGE NUMERIC(18,4),DISCOUNTAMOUNT NUMERIC(18,4),DOCUMENTDETAILID INT,MRPRATE NUMERIC(18,4),GSTTABLEID INT,DUTYTABLEDETAILID INT,CONTACTID INT,OPENGSTNO NVARCHAR(100),OPENMAIL NVARCHAR(100),OPENNAME NVARCHAR(100),OPENPHONE NVARCHAR(100),INCHARGEID INT,REMARKS NVARCHAR(800)) \r\n";
                IGenFrameDAL.ExceuteQuery(resultsql, LoginDTO);
              

                string prholsql = @"INSERT INTO #SOTOPOTEMPTABS exec SO2PO :ouid,:documentid,:pobiztransactiontypeid  
";

                string[] paramNameArray = { "ouid", "documentid", "pobiztransactiontypeid" };
                object[] paramValueArray = { ouid, docid, biztransactiontypeid};
                prholsql = CommonFunctionFrameDAL.ChangedByNamedParam(prholsql, paramNameArray, paramValueArray);
                IGenFrameDAL.ExceuteQuery(prholsql, LoginDTO);



                // REMARKS maps to Remarks here rather than LineRemarks, and the contact,
                // open-party and in-charge columns map to their own DTO properties; this table has
                // no payment-term column.
                string prtoposql = @"select 
                  PARTYID as PartyId,
                  PARTYBRANCHID as PartyBranchId,
                  DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,
                  ACCOUNTID as AccountId,
                  ITEMID as ItemId, 
                  SKUID as SKUId, 
                  ITEMNAME as ProductDescription, 
                  QUANTITY as Quantity,
                  ITEMCODE as ItemCode,
                  ITEMNAME as ItemName,
                  SKUCODE as SKUCode,
                  SKUNAME as SKUName,
                  TRANSACTIONUOMID as StockUOMId,
                  UOMCODE as UOMCode,
                  UOMNAME as UOMName,
                  RATE as Rate,
                  CURRENCYID as CurrencyId,
                  SLNO as SlNo,
                  CONTACTID as ContactId,
                  OPENGSTNO as OpenGSTNo,
                  OPENMAIL as OpenMail,
                  OPENNAME as OpenName,
                  OPENPHONE as OpenPhone,
                  INCHARGEID as InChargeId,
                  REMARKS as Remarks,
                  RATEPERUOMID as RatePerUOMId,DOCUMENTDETAILID as DocumentDetailId,MRPRATE as MRPRate,GSTTABLEID as GSTTableId,DUTYTABLEDETAILID as DutyTableDetailId
                  from #SOTOPOTEMPTABS where 1=1
";

                List<ProformaInvoiceDTO> lst = new List<ProformaInvoiceDTO>();
                lst = IGenFrameDAL.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>(prtoposql, LoginDTO);

                IGenFrameDAL.Commit();
                return lst;
            }
            catch (Exception Ex)
            {
                if (IGenFrameDAL != null)
                {
                    IGenFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                IGenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns SQL text only, and the caller runs it. The id is an int, so concatenation yields
        /// a plain number: 42 gives "...where ADVANCEDOCUMENTID=42". When no rows match, SUM
        /// returns null rather than 0.
        /// </summary>
        public string GetBalanceAdvanceAmount(int AdvanceDocumentId)
        {
          
            try
            {
                return "select SUM(advanceamount) as TotalBillValue from TMMHEAD where ADVANCEDOCUMENTID=" + AdvanceDocumentId ;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Lists pending document lines with the quantity already pegged and the quantity left to
        /// plan, for two business transaction classes. Results are filtered by criteria, by an
        /// optional type and by an optional date range. Null criteria throw a validation error
        /// before any data access.
        /// </summary>
        public List<MachineMappingSODTO> GetMachineAdviceForMapping(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenFrameDAL = null;
            List<MachineMappingSODTO> lstMachineMappingSODTO = new List<MachineMappingSODTO>();
            try
            {
                if (CriteriaDTO == null)
                {
                    throw new ValidationFaliedException("Please Pass Criteria.");
                }

                string fromDate = "";
                string toDate = "";
                int type = -1;

                if (CriteriaDTO != null)
                {
                    // Unlike the PR and SO methods, every section is searched, and a later match
                    // for the same field wins. Dates stay as strings and go into the SQL as text;
                    // type stays -1 when absent, which skips the type filter.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        
                            for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fromdate")
                                {
                                    fromDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                   
                                }
                                else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "todate")
                                {
                                    toDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }

                                else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "type")
                                {
                                    type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                             
                        }
                    }
                }





                IGenFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // DocType is 1 for the first class id and 2 for the second. The two OUTER APPLY
                // blocks sum pegged quantities where this line is the source (SDP) or the
                // generated object (GDp). DocType 1 rows use SourceAlloted and the others use
                // GenAlloted, null replaced by 0, and BalanceToPlan is PENDINGQUANTITY minus that:
                // pending 100 with 30 pegged gives 70, and with no pegging rows it gives 100. Rows
                // also need a pending quantity above 0 and matching in-charge employee, agent, OU
                // and size-set rows, since these are all inner joins.
                string sql = @"select  
            case when bt.BIZTRANSACTIONCLASSID  = -1799999905 then 1
            when bt.biztransactionclassid  = -1499999999 then 2 else 9 end as DocType,
            bt.BIZTRANSACTIONTYPENAME as BIZTransactionTypeName,
            a.DocumentId as DocumentId ,
            a.Documentnumber as DocumentNumber ,
            a.documentdate as DocumentDate,
            a.Referencenumber as ReferenceNumber ,
            a.Referencedate as ReferenceDate,
            p.partyCode as PartyCode,
            P.Partyname as PartyName,
            pb.PARTYBRANCHCODE  as PartyBranchCode,
            pb.PARTYBRANCHNAME as PartyBranchName,
            b.DocumentDetailId as DocumentDetailId,
            b.slno as SlNo,
            i.itemid as ItemId,
            i.itemcode as ItemCode,
            i.itemname as ItemName,
            s.SKUID as SKUId,
            s.skucode as SKUCode,
            s.skuname as SKUName,
            ss.SIZEVALUE as SizeValue,
            s.D1 as D1,
            s.D2 as D2,
            pa.QUANTITY as Quantity,
            pa.PENDINGQUANTITY as PendingQuantity,
            case when bt.BIZTRANSACTIONCLASSID  = -1799999905 then
            isnull(sdp.SourceAlloted ,0) else
            isnull(gdp.GenAlloted ,0) end as  PlanAlloted,
            pa.pendingquantity - case when bt.BIZTRANSACTIONCLASSID  = -1799999905 then
            isnull(sdp.SourceAlloted ,0) else
            isnull(gdp.GenAlloted ,0) end    as   BalanceToPlan,
            b.REQUIREDDELIVERYDATE as RequiredDeliveryDate,
            o.ORGANIZATIONUNITCODE as OrganizationUnitCode,
            o.ORGANIZATIONUNITNAME as OrganizationUnitName,
            e.EMPLOYEECODE as EmployeeCode,
            e.EMPLOYEENAME as EmployeeName,
            ag.PARTYCODE as AgentCode,
            Ag.PARTYNAME as AgentName
            from
            tmmhead a,
            tmmdetail b
            Outer Apply
               (Select
            sum(peggedquantity) SourceAlloted
            from
            TDOCUMENTPEGGING DP
            where
              DP.SOURCEOBJECTHEADERID = b.DOCUMENTID
                 and DP.SOURCEOBJECTID       = b.documentdetailid
            and dp.SOURCEOBJECTHEADERTYPEID  =   -1899997952     
            ) SDP
            Outer Apply
               (Select
            sum(peggedquantity) GenAlloted
            from
            TDOCUMENTPEGGING DP
            where
              DP.GENERATEDOBJECTHEADERID   = b.DOCUMENTID
                 and DP.GENERATEDOBJECTID         = b.documentdetailid
            and dp.GENERATEDOBJECTHEADERTYPEID   =   -1899997952     
            ) GDp ,
            mparty P,
            mpartyBranch pb,
            Mitem i,
            msku s,
            MSIZESETDETAIL ss,
            TPENDINGALLOCATION pa,
            memployee e,
            mparty Ag,
            MORGANIZATIONUNIT o,
            MBIZTRANSACTIONTYPE bt
            where
                 A.documentid = b.documentid
            and  a.partyid = p.partyid
            and  a.PARTYBRANCHID = pb.PARTYBRANCHID
            and  b.itemid  = i.itemid
            and  b.skuid   = s.skuid
            and  b.SIZESETDETAILID =  ss.SIZESETDETAILID  
            and  b.DOCUMENTID = pa.OBJECTHEADERID  
            and  b.DOCUMENTDETAILID =  pa.OBJECTID
            and  a.BIZTRANSACTIONTYPEID = pa.BIZTRANSACTIONTYPEID
            and  pa.PENDINGQUANTITY >0
            and  a.INCHARGEID   = e.employeeid
            and  a.PARTYAGENTID  = ag.PARTYID
            and  a.ouid      =  o.ouid
            and  a.BIZTRANSACTIONTYPEID = bt.biztransactiontypeid
            and  bt.BIZTRANSACTIONCLASSID in (-1799999905 ,-1499999999 ) 
";



                // Criteria filters go in first; the type and date conditions after it are each
                // appended with AND to the end of the WHERE conditions.
                sql = ApplyGetMachineAdviceForMapping(sql, CriteriaDTO, LoginDTO);

                if (type != -1)
                {
                    // Repeats the DocType expression so rows can be filtered on it in WHERE: type
                    // 1 keeps only the first class and 2 only the second, and because the class
                    // list admits only those two, any other value matches nothing.
                    sql = sql + " and (case when bt.BIZTRANSACTIONCLASSID  = -1799999905 then 1 when bt.biztransactionclassid  = -1499999999 then 2 else 9 end)=" + type;
                }
               
                
               
                // Both bounds are inclusive and are compared as quoted literals with single quotes
                // doubled; how the text converts to a date is left to the database.
                if (!string.IsNullOrEmpty(toDate))
                {
                    sql = sql + " AND a.DOCUMENTDATE <= '" + toDate.Replace("'", "''") + "'";
                }
                if (!string.IsNullOrEmpty(fromDate))
                {
                    sql = sql + " AND a.DOCUMENTDATE >= '" + fromDate.Replace("'", "''") + "'";
                }



                // An empty result raises a validation error only for type 1 or 2; for any other
                // type an empty list is committed and returned.
                lstMachineMappingSODTO = IGenFrameDAL.ExceuteSelectQuery<MachineMappingSODTO>(sql, LoginDTO, FirstNumber, MaxResult);
                // These throws land in the catch block below, which rolls back and rethrows them
                // to the caller.
                if (lstMachineMappingSODTO.Count == 0 && type == 1)
                {
                    throw new ValidationFaliedException("No SO found for given criteria.");
                }
                else if (lstMachineMappingSODTO.Count == 0 && type == 2)
                {
                    throw new ValidationFaliedException("No MA found for selected row.");
                }
                IGenFrameDAL.Commit();
                return lstMachineMappingSODTO;
            }
            catch (Exception Ex)
            {
                // For the null-criteria error IGenFrameDAL is still null, so no rollback is
                // attempted.
                if (IGenFrameDAL != null)
                {
                    IGenFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                // Clearing the list here does not affect the caller, since the return value was
                // taken before finally runs.
                CommonFunctionFrameDAL = null;
                lstMachineMappingSODTO = null;
            }
        }

        #region Apply GetMachineAdviceForMapping

        /// <summary>
        /// Has no try block, so errors from ApplyCriteria go straight to the catch block in
        /// GetMachineAdviceForMapping.
        /// </summary>
        private string ApplyGetMachineAdviceForMapping(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            if (CriteriaDTO != null)
            {
                // Column expressions use the main query's aliases a, b, p, s and ss, so renaming
                // an alias there needs the same change here.
                string[,] CriteriaArray = new string[,]
                {

                    {"OuId", "a.ouid" },
                    {"PartyId", "a.partyid" },
                    {"PartyBranchId", "a.partybranchid" },
                    {"InChargeId", "a.inchargeid" },
                    {"AgentId", "p.agentid" },
                    {"ItemId", "b.itemid" },
                    {"SKUId", "s.SKUID" },
                    {"D1", "s.D1" },
                    {"SizeSetDetailId", "b.sizesetdetailid" },
                    {"SizeValue", "ss.SIZEVALUE" },


                };
                Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaArray, CriteriaDTO, LoginDTO);
            }

            return Sql;
        }
        #endregion



    }
}
