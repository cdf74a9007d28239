/*
 * Builds and maintains material-movement documents from other records. GetCallForMMLoad reads a
 * call with its party branch and either an item or an indent, fills an MMHeadDTO with header,
 * address, tax and line data, and returns it as JSON without saving a document; it creates,
 * commits and rolls back its own data-access object. PostIntoBizDimension and
 * DeleteAndCreateAllocationInCaseOfMaterialReturnWithoutProcess need an MMHeadDTO whose MMHeadId
 * is already set. They use the caller's data-access object and do not commit, so their deletes and
 * inserts belong to the caller's transaction. Both delete the document's matching existing rows
 * before inserting, so a rerun replaces earlier rows rather than adding to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.MMHead;
using TalraVia.Poco;
using Evrenia.FrameworkBLL;
using Evrenia.CRMDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AccountsDAL.DTO.PartyBranch;
using TalraVia.DTO.Indent;
using Evrenia.MMBLL.Allocation;
using DatabaseTypes = Evrenia.FrameworkDAL.DTO.Enum.DatabaseTypeEnum.DatabaseTypes;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {

        #region For MB51 Process

        // This method is use to load Material Consumption to Lead(Process)
        public string GetCallForMMLoad(int Type, int CallId, LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch can roll back. It stays null if construction
            // fails, and the null check in the catch relies on that.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The call supplies the party, branch, dates, number and employee used below. Its
                // navigation properties (Party, PartyBranch, DefaultAddress, AllotedToEmployee and
                // their children) are read without null checks, so a missing one ends in an
                // exception and a rollback.
                Call Call = GenericLazyLoadingFrameDAL.Get<Call>(CallId, LoginDTO, null);

                // Counts the party's rows in MPARTYACCOUNTOU for the login's working org unit.
                // Zero means the party is not mapped there, and the load is refused before any DTO
                // is built.
                string TotalCountSql = "select COUNT(PARTYACCOUNTOUID) from MPARTYACCOUNTOU where PARTYID=" + Call.Party.Id + " and OUID=" + LoginDTO.WorkOUId + "";

                int TotalCountSqlValue = GenericLazyLoadingFrameDAL.TotalCountSql(TotalCountSql, LoginDTO, true);

                if (TotalCountSqlValue == 0)
                {
                    throw new MethodNotAllowedException(Call.Party.Name + " is not mapped to this Org.Unit, Map the party to load this Lead.");
                }

                // Sold-to and ship-to both take the call's party and branch, and the bill-to and
                // ship-to addresses both take the branch's default address. The header therefore
                // starts with one party, one branch and one address in every role.
                MMHeadDTO MMHeadDTO = new MMHeadDTO();
                MMHeadDTO.PartyId = Call.Party.Id;
                MMHeadDTO.PartyCode = Call.Party.Code;
                MMHeadDTO.PartyName = Call.Party.Name;
                MMHeadDTO.ShipToPartyId = Call.Party.Id;
                MMHeadDTO.ShipToPartyCode = Call.Party.Code;
                MMHeadDTO.ShipToPartyName = Call.Party.Name;
                MMHeadDTO.PartyBranchId = Call.PartyBranch.Id;
                MMHeadDTO.PartyBranchCode = Call.PartyBranch.Code;
                MMHeadDTO.PartyBranchName = Call.PartyBranch.Name;
                MMHeadDTO.ShipToPartyBranchId = Call.PartyBranch.Id;
                MMHeadDTO.ShipToPartyBranchCode = Call.PartyBranch.Code;
                MMHeadDTO.ShipToPartyBranchName = Call.PartyBranch.Name;
                MMHeadDTO.BillToAddressId = Call.PartyBranch.DefaultAddress.Id;
                MMHeadDTO.BillToAddressLine1 = Call.PartyBranch.DefaultAddress.Line1;
                MMHeadDTO.BillToAddressLine2 = Call.PartyBranch.DefaultAddress.Line2;
                MMHeadDTO.BillToAddressLine3 = Call.PartyBranch.DefaultAddress.Line3;
                MMHeadDTO.BillToAddressLine4 = Call.PartyBranch.DefaultAddress.Line4;
                MMHeadDTO.BillToAddressLine5 = Call.PartyBranch.DefaultAddress.Line5;
                MMHeadDTO.BillToAddressZipCode = Call.PartyBranch.DefaultAddress.ZipCode;
                MMHeadDTO.BillToAddressCityName = Call.PartyBranch.DefaultAddress.City.Name;
                MMHeadDTO.BillToAddressStandardRegionName = Call.PartyBranch.DefaultAddress.StandardRegion.Name;
                MMHeadDTO.BillToAddressCountryName = Call.PartyBranch.DefaultAddress.Country.Name;
                MMHeadDTO.ShipToAddressId = Call.PartyBranch.DefaultAddress.Id;
                MMHeadDTO.ShipToAddressLine1 = Call.PartyBranch.DefaultAddress.Line1;
                MMHeadDTO.ShipToAddressLine2 = Call.PartyBranch.DefaultAddress.Line2;
                MMHeadDTO.ShipToAddressLine3 = Call.PartyBranch.DefaultAddress.Line3;
                MMHeadDTO.ShipToAddressLine4 = Call.PartyBranch.DefaultAddress.Line4;
                MMHeadDTO.ShipToAddressLine5 = Call.PartyBranch.DefaultAddress.Line5;
                MMHeadDTO.ShipToAddressZipCode = Call.PartyBranch.DefaultAddress.ZipCode;
                MMHeadDTO.ShipToAddressCityName = Call.PartyBranch.DefaultAddress.City.Name;
                MMHeadDTO.ShipToAddressStandardRegionName = Call.PartyBranch.DefaultAddress.StandardRegion.Name;
                MMHeadDTO.ShipToAddressCountryName = Call.PartyBranch.DefaultAddress.Country.Name;
                // -1 leaves the store unset. Currency and its decimal count come from the branch
                // currency.
                MMHeadDTO.StoreId = -1;
                MMHeadDTO.CurrencyId = Call.PartyBranch.Currency.Id;
                MMHeadDTO.CurrencyCode = Call.PartyBranch.Currency.Code;
                MMHeadDTO.CurrencyDecimal = Call.PartyBranch.Currency.CurrencyDecimal;
                // The conversion factor is 1 because the document currency is the branch's own
                // currency.
                MMHeadDTO.MMHeadCurrencyConversion = 1;

                // Returns the tax type and sales payment term from the branch's tax-type setup.
                // Only detail rows whose business transaction class belongs to the module given by
                // :moduleid are included. The column aliases match the PartyBranchDTO properties
                // the rows are read into.
                string fetchClauseForParty = @"select b.DUTYTRANSACTIONTYPEID as TaxTypeId,tr.TRANSACTIONTYPENAME as TaxTypeName,c.SALESPAYMENTTERMID as PurchasePaymentTermId,pm.paymenttermname as PurchasePaymentTermName 
              from MPARTYTAXTYPE a , MPARTYTAXTYPEDETAIL b ,MPARTYBRANCH c,MTRANSACTIONTYPE tr,MPAYMENTTERM pm,MBIZTRANSACTIONCLASS bzc
              where a.PARTYTAXTYPEID=b.PARTYTAXTYPEID and c.TAXTYPEID=a.PARTYTAXTYPEID and tr.TRANSACTIONTYPEID=b.DUTYTRANSACTIONTYPEID and pm.PAYMENTTERMID=c.SALESPAYMENTTERMID and bzc.biztransactionclassid=b.biztransactionclassid and bzc.MODULEID=:moduleid and c.PARTYBRANCHID=:partybranchid 
";
                // Type 0 and every other Type use different module ids for this lookup. Types
                // other than 0 and 1 still run the lookup and are refused further down.
                if (Type == 0)
                {
                    string[] partyBranchNamedParameters = { "partybranchid", "moduleid" };
                    object[] partyBranchParameterValues = { MMHeadDTO.PartyBranchId, -1899999989 };
                    fetchClauseForParty = CommonFunctionFrameDAL.ChangedByNamedParam(fetchClauseForParty, partyBranchNamedParameters, partyBranchParameterValues);
                }
                else
                {
                    string[] partyBranchNamedParameters = { "partybranchid", "moduleid" };
                    object[] partyBranchParameterValues = { MMHeadDTO.PartyBranchId, -1799999904 };
                    fetchClauseForParty = CommonFunctionFrameDAL.ChangedByNamedParam(fetchClauseForParty, partyBranchNamedParameters, partyBranchParameterValues);
                }
                IList<PartyBranchDTO> PartyBranchList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<PartyBranchDTO>
                (fetchClauseForParty, LoginDTO, -1, -1, null);

                // When the setup yields several rows, only the first is used. With none, the tax
                // and payment term ids fall back to -1 and their names stay unset.
                if (PartyBranchList.Count > 0)
                {
                    MMHeadDTO.TaxTransactionTypeId = PartyBranchList[0].TaxTypeId;
                    MMHeadDTO.TaxTransactionTypeName = PartyBranchList[0].TaxTypeName;
                    // Duty takes the same transaction type as tax, because the query returns a
                    // single type column for both.
                    MMHeadDTO.DutyTransactionTypeId = PartyBranchList[0].TaxTypeId;
                    MMHeadDTO.DutyTransactionTypeName = PartyBranchList[0].TaxTypeName;
                    MMHeadDTO.PaymentTermId = PartyBranchList[0].PurchasePaymentTermId;
                    MMHeadDTO.PaymentTermName = PartyBranchList[0].PurchasePaymentTermName;
                }
                else
                {
                    MMHeadDTO.TaxTransactionTypeId = -1;
                    MMHeadDTO.PaymentTermId = -1;
                }


                // Date, reference number and reference date come from the call. The party
                // reference number is set to empty.
                MMHeadDTO.MMHeadDate = Call.Date;
                MMHeadDTO.MMHeadReferenceNumber = Call.Number;
                MMHeadDTO.MMHeadReferenceDate = Call.ReferenceDate;
                MMHeadDTO.MMHeadPartyReferenceNumber = "";
                // The incharge is the employee that the call's assignee reports to, not the
                // assignee.
                MMHeadDTO.InchargeId = Call.AllotedToEmployee.ReportInttoEmployee.Id;
                MMHeadDTO.InchargeCode = Call.AllotedToEmployee.ReportInttoEmployee.Code;
                MMHeadDTO.InchargeName = Call.AllotedToEmployee.ReportInttoEmployee.Name;
                List<MMDetailDTO> MMDetailDTOList = new List<MMDetailDTO>();
                // Running sum of each line's actual quantity. It later fills every header total.
                decimal Quantity = 0;

                if (Type == 0)// Material Issue
                {
                    MMDetailDTO MMDetailDTO = new MMDetailDTO();
                    // A line is built only when the call's object is of this object type. For any
                    // other type, no line is added and the method ends in the "No Items in Lead."
                    // exception.
                    if (Call.CallOnObjectType.Id == -1399998987)
                    {
                        // In that case, CallOnObjectId is taken as the item id.
                        MMDetailDTO.ItemId = Call.CallOnObjectId;

                        var Item = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(MMDetailDTO.ItemId, LoginDTO, null);

                        MMDetailDTO.TransactionCurrencyId = Call.PartyBranch.Currency.Id;
                        MMDetailDTO.TransactionCurrencyCode = Call.PartyBranch.Currency.Code;
                        MMDetailDTO.TransactionCurrencyCurrencyDecimal = Call.PartyBranch.Currency.CurrencyDecimal;
                        // The line also uses the branch currency, hence a conversion of 1.
                        MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;

                        // The rate UOM and the transaction UOM are both the item's stock UOM, and
                        // the SKU is the item's default SKU, so no UOM conversion takes place.
                        MMDetailDTO.TransactionRateUOMId = Item.StockUOM.Id;
                        MMDetailDTO.TransactionRateUOMCode = Item.StockUOM.Code;
                        MMDetailDTO.TransactionRateUOMName = Item.StockUOM.Name;
                        MMDetailDTO.TransactionUOMId = Item.StockUOM.Id;
                        MMDetailDTO.TransactionUOMCode = Item.StockUOM.Code;
                        MMDetailDTO.TransactionUOMName = Item.StockUOM.Name;
                        MMDetailDTO.SKUId = Item.DefaultSKU.Id;
                        MMDetailDTO.SKUCode = Item.DefaultSKU.Code;
                        MMDetailDTO.SKUName = Item.DefaultSKU.Name;


                        MMDetailDTO.ItemCode = Item.Code;
                        MMDetailDTO.ItemName = Item.Name;
                        MMDetailDTO.ItemDescription = Item.Description;
                        MMDetailDTO.MMDetailProductDescription = Item.Description;
                        // The line is fixed at one unit with rate 1, so every value field is 1 and
                        // this line adds 1 to Quantity.
                        MMDetailDTO.MMDetailActualQuantity = 1;
                        MMDetailDTO.MMDetailGoodQuantity = 1;
                        MMDetailDTO.MMDetailTransactionActualQuantity = 1;
                        MMDetailDTO.MMDetailTransactionQuantity = 1;
                        MMDetailDTO.MMDetailRate = 1;
                        MMDetailDTO.MMDetailRateFC = 1;
                        MMDetailDTO.MMDetailItemBasicValue = 1;
                        MMDetailDTO.MMDetailItemBasicValueFC = 1;
                        MMDetailDTO.MMDetailItemGrossValue = 1;
                        MMDetailDTO.MMDetailItemGrossValueFC = 1;
                        MMDetailDTO.MMDetailItemNetValue = 1;
                        MMDetailDTO.MMDetailItemNetValueFC = 1;
                        MMDetailDTO.MMDetailItemNetCost = 1;
                        // -1 leaves the material account and the previous document unset.
                        MMDetailDTO.ItemMaterialAccountId = -1;
                        MMDetailDTO.PreviousDocumentId = -1;
                        Quantity += Convert.ToDecimal(MMDetailDTO.MMDetailActualQuantity);
                        MMDetailDTOList.Add(MMDetailDTO);
                    }
                }

                else if (Type == 1)// Goods Return
                {
                    // Finds the indent whose detail carries the same allocation id as the call. A
                    // call with allocation id -1 gives no rows.
                    string fetchIndentIdFromCallId = @"SELECT b.indentid
        FROM tindentdetail b,
               tcall c
        WHERE  1 = 1
               AND b.allocationid = c.allocationid
       AND c.allocationid<>- 1  
       and c.CallId=:callid";

                    string[] fetchIndentIdFromCallIdNamedParameters = { "callid" };
                    object[] fetchIndentIdFromCallIdParameterValues = { CallId };

                    fetchIndentIdFromCallId = CommonFunctionFrameDAL.ChangedByNamedParam(fetchIndentIdFromCallId, fetchIndentIdFromCallIdNamedParameters, fetchIndentIdFromCallIdParameterValues);

                    IList IndentIdList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery(fetchIndentIdFromCallId, LoginDTO, -1, -1, null);

                    // With no match, the list stays empty and the method ends in the "No Items in
                    // Lead." exception. With several matches, only the first indent id is used.
                    if (IndentIdList.Count > 0)
                    {
                        int IndentId = Convert.ToInt32(IndentIdList[0]);
                        TalraVia.Poco.Indent Indent = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Indent>(IndentId, LoginDTO, null);

                        // Builds one line per indent material across all indent details, in the
                        // order the collections hold them.
                        for (int CountIndentDetailArray = 0; CountIndentDetailArray < Indent.IndentDetailArray.Count; CountIndentDetailArray++)
                        {
                            for (int CountIndentMaterialArray = 0; CountIndentMaterialArray < Indent.IndentDetailArray[CountIndentDetailArray].IndentMaterialArray.Count; CountIndentMaterialArray++)
                            {
                                var IndentMaterial = Indent.IndentDetailArray[CountIndentDetailArray].IndentMaterialArray[CountIndentMaterialArray];

                                MMDetailDTO MMDetailDTO = new MMDetailDTO();
                                MMDetailDTO.ItemId = IndentMaterial.Item.Id;

                                // Each material's item is loaded by id to fill codes, UOM and SKU
                                // in the same way as the issue branch.
                                var Item = GenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(MMDetailDTO.ItemId, LoginDTO, null);

                                MMDetailDTO.TransactionCurrencyId = Call.PartyBranch.Currency.Id;
                                MMDetailDTO.TransactionCurrencyCode = Call.PartyBranch.Currency.Code;
                                MMDetailDTO.TransactionCurrencyCurrencyDecimal = Call.PartyBranch.Currency.CurrencyDecimal;
                                MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;

                                MMDetailDTO.TransactionRateUOMId = Item.StockUOM.Id;
                                MMDetailDTO.TransactionRateUOMCode = Item.StockUOM.Code;
                                MMDetailDTO.TransactionRateUOMName = Item.StockUOM.Name;
                                MMDetailDTO.TransactionUOMId = Item.StockUOM.Id;
                                MMDetailDTO.TransactionUOMCode = Item.StockUOM.Code;
                                MMDetailDTO.TransactionUOMName = Item.StockUOM.Name;
                                MMDetailDTO.SKUId = Item.DefaultSKU.Id;
                                MMDetailDTO.SKUCode = Item.DefaultSKU.Code;
                                MMDetailDTO.SKUName = Item.DefaultSKU.Name;

                                MMDetailDTO.ItemCode = Item.Code;
                                MMDetailDTO.ItemName = Item.Name;
                                MMDetailDTO.ItemDescription = Item.Description;
                                MMDetailDTO.MMDetailProductDescription = Item.Description;
                                // Quantities take the material's FinalQuantity, and with rate 1
                                // every value equals that quantity. For example, FinalQuantity 2.5
                                // gives basic, gross and net values of 2.5.
                                MMDetailDTO.MMDetailActualQuantity = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailGoodQuantity = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailTransactionActualQuantity = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailTransactionQuantity = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailRate = 1;
                                MMDetailDTO.MMDetailRateFC = 1;
                                MMDetailDTO.MMDetailItemBasicValue = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailItemBasicValueFC = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailItemGrossValue = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailItemGrossValueFC = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailItemNetValue = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailItemNetValueFC = IndentMaterial.FinalQuantity;
                                MMDetailDTO.MMDetailItemNetCost = IndentMaterial.FinalQuantity;
                                MMDetailDTO.ItemMaterialAccountId = -1;
                                MMDetailDTO.PreviousDocumentId = -1;
                                // Example: materials of 2 and 3.5 leave Quantity at 5.5, which
                                // becomes every header total.
                                Quantity += Convert.ToDecimal(MMDetailDTO.MMDetailActualQuantity);
                                MMDetailDTOList.Add(MMDetailDTO);
                            }
                        }
                    }
                }
                else
                {
                    // Any Type other than 0 or 1 is refused here, after the header and the tax
                    // lookup have already run.
                    throw new MethodNotAllowedException("");
                }

                MMHeadDTO.MMDetailArray = MMDetailDTOList;
                // The header quantity and all value totals equal the summed quantity because every
                // line rate is 1.
                MMHeadDTO.MMHeadTotalQuantity = Convert.ToDouble(Quantity);
                MMHeadDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(Quantity);
                MMHeadDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(Quantity);
                MMHeadDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(Quantity);
                MMHeadDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(Quantity);
                MMHeadDTO.MMHeadTotalNetValue = Convert.ToDouble(Quantity);
                MMHeadDTO.MMHeadTotalNetValueFC = Convert.ToDouble(Quantity);

                // Checked after the totals are set. An empty list from either branch is rejected.
                if (MMDetailDTOList.Count == 0)
                {
                    throw new MethodNotAllowedException("No Items in Lead.");
                }
                // The caller receives the DTO as JSON; no document row is written here.
                string MMHeadDTOJson = CommonFunctionFrameDAL.SerializeJson(MMHeadDTO);

                // Ends the transaction held by the data-access object; the steps above only read.
                GenericLazyLoadingFrameDAL.Commit();

                return MMHeadDTOJson;
            }
            catch (Exception Ex)
            {
                // This is null when the data-access constructor itself failed, so there is nothing
                // to roll back.
                if (GenericLazyLoadingFrameDAL != null)
                    GenericLazyLoadingFrameDAL.Rollback();
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion

        //for posting transaction Document Dimension
        private void PostIntoBizDimension(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic)
        {
            // Rewrites the business-dimension rows of one MM document. It deletes every
            // TBIZDIMENSION row for the header, then inserts one row per detail line that carries
            // dimensions, linking the line to the value set that matches its L1Id to L5Id.
            // MMHeadId and each MMDetailId must already be assigned. queryString holds each SQL
            // statement in turn.
            string queryString = "";
            try
            {
                #region sourcecode
                // Flushes pending ORM changes so the raw SQL below works against what the session
                // holds.
                Generic.SessionFlush();

                // Clears all existing dimension rows of this header first. Lines without
                // dimensions then end up with none, and a rerun does not duplicate rows.
                queryString = "DELETE FROM TBIZDIMENSION WHERE " +
                    " OBJECTHEADERTYPEID=:objectheadertypeid AND OBJECTHEADERID = :objectheaderid";

                // Values are inserted by text replacement, not bound as parameters. The header
                // type id is a fixed constant here.
                queryString = queryString.Replace(":objectheadertypeid", "-1899997952");

                queryString = queryString.Replace(":objectheaderid", MMHeadDTO.MMHeadId.ToString());

                Generic.ExceuteQuery(queryString, LoginDTO, null);

                for (int CountBizDimensionLineLevelArray = 0; CountBizDimensionLineLevelArray < MMHeadDTO.MMDetailArray.Count; CountBizDimensionLineLevelArray++)
                {
                    // A line whose five level ids are all -1 has no dimension and is skipped. If
                    // only some are -1, the lookup still runs and matches -1 literally; for
                    // example, L1Id 5 with the rest -1 needs a set with V1 = 5 and V2 to V5 = -1.
                    if (MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L1Id == -1 &&
                MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L2Id == -1 && MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L3Id == -1 && MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L4Id == -1 && MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L5Id == -1)
                    {
                        continue;
                    }

                    queryString = " select BIZDIMENSIONVALUESETID from MBIZDIMENSIONVALUESET where v1 = :l1 and V2 = :l2 and V3 = :l3 and V4 = :l4 and V5 = :l5";

                    queryString = queryString.Replace(":l1", MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L1Id.ToString());

                    queryString = queryString.Replace(":l2", MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L2Id.ToString());

                    queryString = queryString.Replace(":l3", MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L3Id.ToString());

                    queryString = queryString.Replace(":l4", MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L4Id.ToString());

                    queryString = queryString.Replace(":l5", MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].L5Id.ToString());

                    // Runs on the same session, so it sees the delete above within the open
                    // transaction.
                    IList BizDimensionValueSetList = Generic.ExceuteSelectQuerySameSession(queryString, LoginDTO, -1, -1, null);

                    // Exactly one matching set is required. None or several stop the whole post
                    // with an exception, and the deletes and inserts already run stay in the
                    // caller's uncommitted transaction.
                    if (BizDimensionValueSetList.Count == 1)
                    {
                        int BizDimensionValueSetId = Convert.ToInt32(BizDimensionValueSetList[0]);

                        // Links the header and the detail line to the value set. The object type
                        // id is a separate constant from the header type id, and MODIFIEDON uses
                        // SQL Server's GETDATE().
                        queryString = @"INSERT INTO TBIZDIMENSION(OBJECTHEADERTYPEID, OBJECTHEADERID,
                OBJECTTYPEID, OBJECTID, BIZDIMENSIONVALUESETID,MODIFIEDON)
                VALUES(:objectheadertypeid,:objectheaderid,
                :objecttypeid,:objectid,:bizdimensionvaluesetid,GETDATE())";

                        queryString = queryString.Replace(":objectheadertypeid", "-1899997952");

                        queryString = queryString.Replace(":objectheaderid", MMHeadDTO.MMHeadId.ToString());

                        queryString = queryString.Replace(":objecttypeid", "-1899997854");

                        queryString = queryString.Replace(":objectid", MMHeadDTO.MMDetailArray[CountBizDimensionLineLevelArray].MMDetailId.ToString());

                        queryString = queryString.Replace(":bizdimensionvaluesetid", BizDimensionValueSetId.ToString());

                        Generic.ExceuteQuery(queryString, LoginDTO, null);
                    }
                    else if (BizDimensionValueSetList.Count == 0)
                    {
                        throw new MethodNotAllowedException("No combination found in Bizdimensionsetvalue..");
                    }
                    else
                    {
                        throw new MethodNotAllowedException("More than one combination found in Bizdimensionsetvalue..");
                    }
                }
                #endregion
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Rebuilds the allocation rows of a document whose MMHeadId is set. It stages the wanted
        /// rows in the session temp table #TEMPWITHOUTPROCESS, then deletes the existing
        /// allocations that match them. For Type 0 it inserts the staged rows; for any other Type
        /// it only deletes.
        /// </summary>
        public void DeleteAndCreateAllocationInCaseOfMaterialReturnWithoutProcess(int Type, MMHeadDTO MMHeadDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Holds the start number that offsets the staged allocation ids. For Type 0 it is
            // replaced by the result of GetNumber.
            AutoNumberDTO AllocationAutoNumberDTO = new AutoNumberDTO();
            try
            {
                string QueryString = "";

                // Only Type 0 takes numbers from the allocation series. It reserves one number per
                // temp row once the rows are counted, since the join may give more than one row per
                // line, and builds from 0 until then. Other types use 1 as a start number because
                // no rows are inserted for them.
                if (Type == 0)
                {
                    AllocationAutoNumberDTO.StartNumber = 0;
                }
                else
                {
                    AllocationAutoNumberDTO.StartNumber = 1;
                }
                try
                {
                    // A temp table left over from an earlier call in the same session would make
                    // the SELECT INTO below fail, so it is dropped first. The error raised when
                    // the table does not exist is swallowed.
                    QueryString = "DROP TABLE #TEMPWITHOUTPROCESS";
                    GenericDal.ExceuteQuery(QueryString, LoginDTO, null);
                }
                catch (Exception)
                {
                }

                // Stages one row per allocation of this document, matched to an indent detail and
                // material. Stock post type 2 lines point at the indent detail and other lines at
                // the indent material, each taking the allotted allocation from the matching left
                // join. Type 1 lines must also match item and SKU. Ids are :autoid plus ROW_NUMBER
                // in allocation-id order.
                QueryString = @"SELECT
            :autoid + ROW_NUMBER() OVER(ORDER BY A.ALLOCATIONID) AS ALLOCATIONID,
            F.BIZTRANSACTIONTYPEID,
            -1899997569 AS OBJECTHEADERTYPEID,
            F.INDENTID AS OBJECTHEADERID,
            CASE WHEN C.STOCKPOSTTYPE=2 THEN -1899997529 ELSE -1899997494 END AS OBJECTTYPEID,
            CASE WHEN C.STOCKPOSTTYPE=2 THEN D.INDENTDETAILID ELSE E.INDENTMATERIALID END AS OBJECTID,
            0 AS ALLOCATIONTYPE,
            1 AS ALLOCATIONNATURE,
            A.QUANTITY,
            -1 AS PROCESSID,
            CASE WHEN C.STOCKPOSTTYPE=2 THEN  INDDTLALLOC.ALLOCATIONID ELSE INDMATALLOC.ALLOCATIONID END AS ALLOTEDALLOCATIONID,
            0 AS REJECTEDQUANTITY,
            0 AS REWORKQUANTITY,
            0 AS OTHERQUANTITY,
            0 AS EXCESSQUANTITY,
            :modifiedon AS MODIFIEDON,
            0 AS FREEQUANTITY

            INTO #TEMPWITHOUTPROCESS
            FROM
            TALLOCATION  A, MBIZTRANSACTIONTYPE B, TMMDETAIL C,
            TINDENTDETAIL D
            LEFT OUTER JOIN TALLOCATION INDDTLALLOC ON (D.INDENTDETAILID=INDDTLALLOC.OBJECTID AND INDDTLALLOC.ALLOCATIONTYPE=0 AND INDDTLALLOC.OBJECTTYPEID=-1899997529)--DETAIL
            ,TINDENTMATERIAL E
             LEFT OUTER JOIN TALLOCATION INDMATALLOC ON (E.INDENTMATERIALID=INDMATALLOC.OBJECTID AND INDMATALLOC.ALLOCATIONTYPE=0 AND INDMATALLOC.OBJECTTYPEID=-1899997494)--MATERIAL
            ,TINDENT F
            WHERE  1=1
            AND A.BIZTRANSACTIONTYPEID=B.BIZTRANSACTIONTYPEID
            AND A.OBJECTID= C.DOCUMENTDETAILID
            AND C.GENERATEDALLOCATIONID= D.GENERATEALLOCATIONID
            AND D.INDENTDETAILID= E.INDENTDETAILID
            AND D.INDENTID= F.INDENTID
            AND E.TYPEOFDATA= 0
            AND (

               (C.ITEMID = E.ITEMID AND C.SKUID= E.SKUID AND C.STOCKPOSTTYPE= 1)--O NONE,  1 I/P,     2 O/P  ,  3 WASTTE
               OR
               C.STOCKPOSTTYPE=2--0/P
   
               )
            AND D.GENERATEALLOCATIONID<>-1
            AND B.BIZTRANSACTIONCLASSID= -1399999875--Material Return(Without Process)
            AND A.ALLOCATIONTYPE= 0
            AND A.OBJECTHEADERTYPEID= -1899997952
            AND A.OBJECTHEADERID= :documentid";

                // Inserts the current-time function for the login's database type. An unknown type
                // throws before anything is staged.
                if (LoginDTO.DatabaseType == (int)DatabaseTypes.MSSQL)
                {
                    QueryString = QueryString.Replace(":modifiedon", "getdate()");
                }
                else if (LoginDTO.DatabaseType == (int)DatabaseTypes.ORACLE)
                {
                    QueryString = QueryString.Replace(":modifiedon", "sysdate");
                }
                else if (LoginDTO.DatabaseType == (int)DatabaseTypes.POSTGRES)
                {
                    QueryString = QueryString.Replace(":modifiedon", "localtimestamp");
                }
                else if (LoginDTO.DatabaseType == (int)DatabaseTypes.MYSQL)
                {
                    QueryString = QueryString.Replace(":modifiedon", "sysdate");
                }
                else
                {
                    throw new MethodNotAllowedException("Db Type is not supported..");
                }

                // For Type 0 this gives ids 1 to N, and for other types 2 to N+1. For example,
                // three rows with start 0 get 1, 2 and 3.
                QueryString = QueryString.Replace(":autoid", AllocationAutoNumberDTO.StartNumber.ToString());

                QueryString = QueryString.Replace(":documentid", MMHeadDTO.MMHeadId.ToString());

                // Creates and fills the temp table. It lives only in this session, so the steps
                // below must use the same data-access object and session.
                GenericDal.ExceuteQuery(QueryString, LoginDTO, null);

                if (Type == 0)
                {
                    // Counted on the same session because the temp table is not visible elsewhere.
                    IList TempCountList = GenericDal.ExceuteSelectQuerySameSession("SELECT COUNT(*) FROM #TEMPWITHOUTPROCESS", LoginDTO, -1, -1, null);
                    int TempRowCount = Convert.ToInt32(TempCountList[0]);
                    // With no rows, no numbers are taken and the insert below adds nothing.
                    if (TempRowCount > 0)
                    {
                        // Reserves TempRowCount numbers and shifts the staged ids by the returned
                        // StartNumber. For example, StartNumber 500 turns 1, 2, 3 into 501, 502,
                        // 503.
                        AllocationAutoNumberDTO = GenericDal.GetNumber(TempRowCount, AutoTypes.ALLOCATION, LoginDTO);
                        QueryString = "UPDATE #TEMPWITHOUTPROCESS SET ALLOCATIONID = ALLOCATIONID + " + AllocationAutoNumberDTO.StartNumber.ToString();
                        GenericDal.ExceuteQuery(QueryString, LoginDTO, null);
                    }
                }

                // Deletes existing allocations with the same header, object and allotted
                // allocation as a staged row, keeping rows that are their own allotted allocation.
                // It runs before the insert because the new rows would also match it and be
                // removed.
                QueryString = @"DELETE FROM TALLOCATION WHERE ALLOCATIONID IN (
            SELECT B.ALLOCATIONID FROM #TEMPWITHOUTPROCESS A,TALLOCATION B 
            WHERE A.OBJECTHEADERTYPEID=B.OBJECTHEADERTYPEID
            AND A.OBJECTHEADERID= B.OBJECTHEADERID
            AND A.OBJECTTYPEID= B.OBJECTTYPEID
            AND A.OBJECTID= B.OBJECTID
            AND A.ALLOTEDALLOCATIONID= B.ALLOTEDALLOCATIONID
            AND B.ALLOCATIONID<> B.ALLOTEDALLOCATIONID
            AND B.ALLOCATIONTYPE= 0
            )";

                GenericDal.ExceuteQuery(QueryString, LoginDTO, null);

                // Only Type 0 writes the staged rows; for other types the method ends after the
                // delete.
                if (Type == 0)
                {
                    // Copies each staged column into TALLOCATION under the same name, using the
                    // renumbered ids.
                    QueryString = @"INSERT INTO  TALLOCATION(ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID,
            OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, ALLOCATIONNATURE, QUANTITY,
            PROCESSID, ALLOTEDALLOCATIONID, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY,
            EXCESSQUANTITY, MODIFIEDON, FREEQUANTITY)

            SELECT ALLOCATIONID, BIZTRANSACTIONTYPEID, OBJECTHEADERTYPEID,
            OBJECTHEADERID, OBJECTTYPEID, OBJECTID, ALLOCATIONTYPE, ALLOCATIONNATURE, QUANTITY,
            PROCESSID, ALLOTEDALLOCATIONID, REJECTEDQUANTITY, REWORKQUANTITY, OTHERQUANTITY,
            EXCESSQUANTITY, MODIFIEDON, FREEQUANTITY FROM #TEMPWITHOUTPROCESS";
                    GenericDal.ExceuteQuery(QueryString, LoginDTO, null);
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                AllocationAutoNumberDTO = null;
            }
        }

    }
}
