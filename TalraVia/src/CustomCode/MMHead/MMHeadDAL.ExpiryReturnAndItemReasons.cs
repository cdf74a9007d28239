/*
 * Reads data for the partial MMHeadDAL through lazy-loading NHibernate DAL sessions: rows produced
 * by the ExpiryToReturn stored procedure, and item reason rows for one document header.
 * ExpiryToReturnDetail takes four filters from the first criteria section. It runs the procedure
 * into a session temp table and maps that table onto ProformaInvoiceDTO rows. GetItemReasonDTO and
 * GetListItemReasonDTO run the same join over TITEMREASON and its item, SKU, lot and reason
 * masters, filtered by header type and id. When the header type is StockRejectionNoteTypeId, the
 * second method first swaps an NCR id for a matching MMHead document id.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.ItemReason;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// Header type id for which GetListItemReasonDTO treats the incoming header id as an NCRID
        /// and resolves it through TNCR before filtering item reasons.
        /// </summary>
        private const int StockRejectionNoteTypeId = -1899997952;

        /// <summary>
        /// Returns the rows that ExpiryToReturn yields for one OU, party, day count and business
        /// transaction type. They are staged in #TempExpiryToReturn and read back on the same
        /// session, then committed; on failure it rolls back and rethrows.
        /// </summary>
        public List<ProformaInvoiceDTO> ExpiryToReturnDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFuncDAL = new CommonFunctionFrameDAL();
            // Left null until the criteria are read, so the catch block rolls back only when a
            // session was actually opened.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAL = null;
            ApplicationConnection AppConnection = new ApplicationConnection();
            try
            {

                #region CriteriaAssignment
                // The ids stay -1 and Days stays 0 when a criterion is absent or CriteriaDTO is
                // null, and those are the values the procedure then receives.
                int PartyId = -1, OUId = -1, ReturnBizTranTypeid = -1;
                int Days = 0;

                if (CriteriaDTO != null)
                {
                    // Only SectionCriteriaList[0] is scanned. Names are compared lowercased, so
                    // "OUId" matches "ouid", and a name repeated later in the list overwrites the
                    // earlier value.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            // Convert.ToInt32 turns a null FieldValue into 0 and throws on
                            // non-numeric text. That exception reaches the outer catch while the
                            // lazy-loading DAL is still null, so nothing is rolled back.
                            OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                        {
                            PartyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactiontypeid")
                        {
                            ReturnBizTranTypeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "days")
                        {
                            Days = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }




                #endregion

                // This one instance carries the create, insert and select below. That matters
                // because #TempExpiryToReturn is visible only to the connection that created it.
                GenericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                try
                {
                    // Runs through AppConnection, outside the lazy-loading session. Any failure,
                    // such as the table not existing yet, is ignored so the create below still
                    // runs.
                    AppConnection.Executequery("DROP TABLE TempExpiryToReturn", LoginDTO);
                }
                catch (Exception)
                {

                }

                try
                {
                    // Recreates the permanent table empty on every call; a failure here is
                    // likewise ignored.
                    AppConnection.Executequery("CREATE TABLE TempExpiryToReturn (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,SLNO INT,ITEMID INT , SKUID INT,ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),LOTID int,QUANTITY NUMERIC(18,4),TRANSACTIONUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),CURRENCYID INT,RATE NUMERIC(18,4),RATEPERUOMID INT,BASICVALUE NUMERIC(18,4),DISCOUNTPERCENTAGE NUMERIC(18,4),DISCOUNTAMOUNT NUMERIC(18,4),DOCUMENTDETAILID INT,MRPRATE NUMERIC(18,4),GSTTABLEID INT,DUTYTABLEDETAILID INT)", LoginDTO);
                }
                catch (Exception)
                {

                }



                string query = "";

                // Creates a session-local temp table with the same columns as TempExpiryToReturn
                // and no rows. The columns are declared here directly rather than copied from the
                // permanent table.
                query = " CREATE TABLE #TempExpiryToReturn (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,SLNO INT,ITEMID INT , SKUID INT,ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),LOTID int,QUANTITY NUMERIC(18,4),TRANSACTIONUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),CURRENCYID INT,RATE NUMERIC(18,4),RATEPERUOMID INT,BASICVALUE NUMERIC(18,4),DISCOUNTPERCENTAGE NUMERIC(18,4),DISCOUNTAMOUNT NUMERIC(18,4),DOCUMENTDETAILID INT,MRPRATE NUMERIC(18,4),GSTTABLEID INT,DUTYTABLEDETAILID INT) \r\n";
                // Must run before the INSERT below, because INSERT ... EXEC needs an existing
                // target table.
                GenericLazyLoadingDAL.ExceuteQuery(query, LoginDTO, null);


                // With no column list the insert is positional. The procedure's result set must
                // therefore return the same number of columns in the same order as declared above,
                // starting with PARTYID and PARTYBRANCHID.
                query = " INSERT INTO #TempExpiryToReturn exec  ExpiryToReturn  :ouid, :partyid, :days, :returnbiztypeid  \r\n";



                string[] FieldNameWithValue = { "ouid", "partyid", "days", "returnbiztypeid" };
                object[] FieldValue = { OUId, PartyId, Days, ReturnBizTranTypeid };
                // The names and values pair up by position: ouid with OUId, partyid with PartyId,
                // days with Days, returnbiztypeid with ReturnBizTranTypeid. The returned text is
                // what gets executed.
                query = CommonFuncDAL.ChangedByNamedParam(query, FieldNameWithValue, FieldValue);


                GenericLazyLoadingDAL.ExceuteQuery(query, LoginDTO, null);

                // Each alias names the ProformaInvoiceDTO property the column fills. ITEMNAME
                // fills both ProductDescription and ItemName, and TRANSACTIONUOMID goes to
                // StockUOMId. LOTID, BASICVALUE and the two discount columns are not read back,
                // and "where 1=1" adds no filter.
                query = "select \r\n              PARTYID as PartyId,\r\n              PARTYBRANCHID as PartyBranchId,\r\n              DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n              ACCOUNTID as AccountId,\r\n              ITEMID as ItemId, \r\n              SKUID as SKUId, \r\n              ITEMNAME as ProductDescription, \r\n              QUANTITY as Quantity,\r\n              ITEMCODE as ItemCode,\r\n              ITEMNAME as ItemName,\r\n              SKUCODE as SKUCode,\r\n              SKUNAME as SKUName,\r\n              TRANSACTIONUOMID as StockUOMId,\r\n              UOMCODE as UOMCode,\r\n              UOMNAME as UOMName,\r\n              RATE as Rate,\r\n              CURRENCYID as CurrencyId,\r\n              SLNO as SlNo,        \r\n              RATEPERUOMID as RatePerUOMId,DOCUMENTDETAILID as DocumentDetailId,MRPRATE as MRPRate,GSTTABLEID as GSTTableId,DUTYTABLEDETAILID as DutyTableDetailId\r\n              from #TempExpiryToReturn where 1=1  \r\n";

                List<ProformaInvoiceDTO> itemDtoCol = new List<ProformaInvoiceDTO>();


                // The same-session variant is used so the select sees the rows the insert put into
                // the temp table.
                itemDtoCol = GenericLazyLoadingDAL.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>(query, LoginDTO, -1, -1, null);


                // Committed only after the rows are in memory, so an exception during the read
                // still reaches the rollback.
                GenericLazyLoadingDAL.Commit();

                return itemDtoCol;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingDAL != null)
                    GenericLazyLoadingDAL.Rollback();
                throw ex;
            }
            finally
            {
                GenericDAL = null;
                CommonFuncDAL = null;

            }

        }

        /// <summary>
        /// Returns every TITEMREASON row for one header type and id, with item, SKU, reason codes
        /// and names and the lot number joined in.
        /// </summary>
        public List<ItemReasonDTO> GetItemReasonDTO(int ObjectHeaderTypeId,int ObjectHeaderId, LoginDTO LoginDTO)
        {


            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAL = null;
            ICommonFunctionFrameDAL CommonFuncDAL = new CommonFunctionFrameDAL();
            try
            {

                string query = "";
                GenericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Group
                // The joins in the WHERE clause are inner joins. A reason row whose item, SKU, lot
                // or reason has no master row is therefore left out of the result.
                query = @"SELECT 
                  itr.ITEMREASONID as ItemReasonId,
                  itr.OBJECTHEADERTYPEID as ObjectHeaderTypeId,
                  itr.OBJECTHEADERID as ItemReasonObjectHeaderId,
                  itr.OBJECTTYPEID as ObjectTypeId,
                  itr.OBJECTID as ItemReasonObjectId,
                  itr.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,
                  itr.ITEMID as ItemId,
                  itm.ITEMCODE as ItemCode,
                  itm.ITEMNAME as ItemName,
                  itr.SKUID as SKUId,
                  sku.SKUCODE as SKUCode,
                  sku.SKUNAME as SKUName,
                  itr.DOCUMENTDATE as ItemReasonDocumentDate,
                  itr.SLNO as ItemReasonSlNo,
                  itr.REASONID as ReasonId,
                  mr.REASONCODE as ReasonCode,
                  mr.REASONNAME as ReasonName,
                  CAST(itr.GOODQUANTITY as DOUBLE PRECISION) as ItemReasonGoodQuantity,
                  CAST(itr.REJECTEDQUANTITY as DOUBLE PRECISION) as ItemReasonRejectedQuantity,
                  CAST(itr.REWORKQUANTITY as DOUBLE PRECISION) as ItemReasonReworkQuantity,
                  CAST(itr.OTHERQUANTITY as DOUBLE PRECISION) as ItemReasonOtherQuantity,
                  itr.REMARKS as ItemReasonRemarks,
                  itr.LOTID as LotId,
                  lt.LOTNUMBER as LotNumber
            FROM TITEMREASON itr,MITEM itm,MSKU sku,TLOT lt,MREASON mr
            where
            1=1
            and itr.ITEMID=itm.ITEMID
            and itr.SKUID=sku.SKUID
            and itr.LOTID=lt.LOTID
            and itr.REASONID=mr.REASONID 
";
               

                // Both ids are ints, so only digits and an optional minus sign are appended. For
                // example, type 5 and id 120 add " and itr.OBJECTHEADERTYPEID=5 and
                // itr.OBJECTHEADERID=120".
                query = query +" and itr.OBJECTHEADERTYPEID="+ObjectHeaderTypeId.ToString();
                query = query +" and itr.OBJECTHEADERID="+ObjectHeaderId.ToString();

                #endregion

                List<ItemReasonDTO> ItemReasonDTOCol = new List<ItemReasonDTO>();
      
                ItemReasonDTOCol = GenericLazyLoadingDAL.ExceuteSelectQuery<ItemReasonDTO>(query, LoginDTO, -1, -1, null);

                GenericLazyLoadingDAL.Commit();

                return ItemReasonDTOCol;
            }
            catch (Exception ex)
            {

                // Rollback runs only if the DAL constructor succeeded, and the exception then goes
                // back to the caller.
                if (GenericLazyLoadingDAL != null)
                    GenericLazyLoadingDAL.Rollback();
                throw ex;

            }
            finally
            {

                GenericLazyLoadingDAL = null;
                CommonFuncDAL = null;
            }

        }



        /// <summary>
        /// Returns the same shape as GetItemReasonDTO. For StockRejectionNoteTypeId, the given id
        /// is first mapped from an NCR to the MMHead document that shares its number and date.
        /// </summary>
        public List<ItemReasonDTO> GetListItemReasonDTO(int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO)
        {


            IGenericLazyLoadingFrameDAL GenericLazyLoadingDAL = null;
            ICommonFunctionFrameDAL CommonFuncDAL = new CommonFunctionFrameDAL();
            try
            {

                string query = "";
                GenericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Group

                if (ObjectHeaderTypeId == StockRejectionNoteTypeId)
                {
                   // The NCR and the MMHead document are linked only by equal DOCUMENTNUMBER and
                   // DOCUMENTDATE, not by a key column.
                   query = @"SELECT b.documentid
            FROM   TNCR a,
                   TMMHEAD b
            WHERE  a.DOCUMENTNUMBER = b.DOCUMENTNUMBER
                   AND a.DOCUMENTDATE = b.DOCUMENTDATE
                   AND a.NCRID =:ncrid  
";

                    // ObjectHeaderId is an int, so the replacement is numeric text; for example,
                    // 45 gives "a.NCRID =45".
                    query = query.Replace(":ncrid", ObjectHeaderId.ToString());

                   // The untyped overload returns a list of scalar documentid values rather than
                   // mapped DTOs.
                   IList objCol = GenericLazyLoadingDAL.ExceuteSelectQuery(query, LoginDTO, -1, -1, null);

                    // With no match, the NCR id itself is kept and used as the header id below.
                    // With several matches only the first is taken, and without an ORDER BY which
                    // row comes first is not fixed.
                    if (objCol.Count > 0)
                    {
                        // For example, NCR 45 linked to document 9001 makes the filter below read
                        // OBJECTHEADERID=9001, while OBJECTHEADERTYPEID stays the
                        // StockRejectionNoteTypeId value.
                        ObjectHeaderId = Convert.ToInt32(objCol[0]);
                    }
                }

                // Same select and joins as in GetItemReasonDTO, so both methods fill the same
                // ItemReasonDTO properties and drop the same unmatched rows.
                query = @"SELECT 
                  itr.ITEMREASONID as ItemReasonId,
                  itr.OBJECTHEADERTYPEID as ObjectHeaderTypeId,
                  itr.OBJECTHEADERID as ItemReasonObjectHeaderId,
                  itr.OBJECTTYPEID as ObjectTypeId,
                  itr.OBJECTID as ItemReasonObjectId,
                  itr.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,
                  itr.ITEMID as ItemId,
                  itm.ITEMCODE as ItemCode,
                  itm.ITEMNAME as ItemName,
                  itr.SKUID as SKUId,
                  sku.SKUCODE as SKUCode,
                  sku.SKUNAME as SKUName,
                  itr.DOCUMENTDATE as ItemReasonDocumentDate,
                  itr.SLNO as ItemReasonSlNo,
                  itr.REASONID as ReasonId,
                  mr.REASONCODE as ReasonCode,
                  mr.REASONNAME as ReasonName,
                  CAST(itr.GOODQUANTITY as DOUBLE PRECISION) as ItemReasonGoodQuantity,
                  CAST(itr.REJECTEDQUANTITY as DOUBLE PRECISION) as ItemReasonRejectedQuantity,
                  CAST(itr.REWORKQUANTITY as DOUBLE PRECISION) as ItemReasonReworkQuantity,
                  CAST(itr.OTHERQUANTITY as DOUBLE PRECISION) as ItemReasonOtherQuantity,
                  itr.REMARKS as ItemReasonRemarks,
                  itr.LOTID as LotId,
                  lt.LOTNUMBER as LotNumber
            FROM TITEMREASON itr,MITEM itm,MSKU sku,TLOT lt,MREASON mr
            where
            1=1
            and itr.ITEMID=itm.ITEMID
            and itr.SKUID=sku.SKUID
            and itr.LOTID=lt.LOTID
            and itr.REASONID=mr.REASONID 
";


                // Uses the possibly replaced ObjectHeaderId, while the type id is never changed.
                query = query + " and itr.OBJECTHEADERTYPEID=" + ObjectHeaderTypeId.ToString();
                query = query + " and itr.OBJECTHEADERID=" + ObjectHeaderId.ToString();

                #endregion

                List<ItemReasonDTO> ItemReasonDTOCol = new List<ItemReasonDTO>();

                ItemReasonDTOCol = GenericLazyLoadingDAL.ExceuteSelectQuery<ItemReasonDTO>(query, LoginDTO, -1, -1, null);

                GenericLazyLoadingDAL.Commit();

                return ItemReasonDTOCol;
            }
            catch (Exception ex)
            {

                // As in GetItemReasonDTO, rollback happens only when a session exists, and the
                // exception is rethrown to the caller.
                if (GenericLazyLoadingDAL != null)
                    GenericLazyLoadingDAL.Rollback();
                throw ex;

            }
            finally
            {

                GenericLazyLoadingDAL = null;
                CommonFuncDAL = null;
            }

        }





    }
}
