/*
 * Turns a costing into material-management documents: Type 0 posts the costing's materials as
 * requisitions, and Type 1 posts a quotation or amends the single quotation that
 * FindPreviousQuotation returns for the previous costing. GenerateCostingToMM reads the filter
 * criteria and refuses a second quotation for a costing already linked in TMMHEAD. It takes the
 * business transaction type of the login's work period and OU, then fills a session temp table
 * from a stored procedure. Each returned row becomes a detail priced in the OU currency, and
 * details are grouped per party into heads that are charged, totalled and saved. Sessions are
 * committed and replaced between stages; a failure rolls back only the current one.
 */
using System;
using Evrenia.FrameworkDAL.Criteria;
using TalraVia.Query.MM;
using TalraVia.Poco;
using System.Linq;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.DTO.Currency;
using Evrenia.AdminDAL.DTO.OrganizationUnit;
using Evrenia.AdminDAL.DTO.Period;
using Evrenia.AccountsDAL.DTO.Party;
using Evrenia.AccountsDAL.DTO.PartyOU;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AddOnField;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.TransactionType;
using TalraVia.DTO.Item;
using TalraVia.DTO.Store;
using TalraVia.DTO.ItemOU;
using System.Data;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.ItemBrand;
using Evrenia.CostingDAL.DTO.Costing;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.DutyTable;
using TalraVia.CustomCode.MMHead;
using Evrenia.GenericBusinessLayer;

namespace Evrenia.MMBLL.MMHead
{
    using Charge = TalraVia.Poco.Charge;
    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
        /// <summary>
        /// Type selects the target: 0 builds requisitions, 1 builds or amends a quotation, and any
        /// other value throws, but only after the duplicate check has already run. CostingId is the
        /// costing whose materials are posted, and it is also written as OBJECTID on the saved
        /// heads. CriteriaDTO may be null; then every unposted material of the costing qualifies
        /// and the make-or-buy filter stays -1. The result is a message with the document number of
        /// the last head saved, or the earlier quotation's number, plus a suffix when
        /// GetAmendmentSlNo returns text.
        /// </summary>
        public string GenerateCostingToMM(int Type, int CostingId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch block can roll back whichever session is
            // current when an exception occurs. It stays null until the first session is opened
            // inside the try, which is why the catch block checks for null.
            IGenericLazyLoadingFrameDAL GenLazyDAL = null;
            IMMHeadDAL mmheaddal = new MMHeadDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();

            string SqlQuery = "";

            // Stays empty unless Type is 1 and no document is linked to this costing yet. When it
            // then holds exactly one head, the save step amends that head instead of creating a
            // new quotation, and the reported number is that head's number.
            IList<MMHeadDTO> PrevMMHeadList = new List<MMHeadDTO>();
            IMMHeadBLL Mmheadbll = new MMHeadBLL();
            IList<CostingDTO> CostingDTOList = new List<CostingDTO>();
            try
            {

                #region Filter Critiria
                // The -1 default is passed to the COSTING2MM procedure when no itemtype criterion
                // is given. The "-1" default for costingmaterialids makes the material filter in
                // the batch-marking updates match every material of the costing.
                int ismakeorbuy = -1;
                string costingmaterialids = "-1";
                if (CriteriaDTO != null)
                {
                    // Only the first section of the criteria is read, and field names are compared
                    // in lower case. The loop does not stop at a match, so a later duplicate field
                    // overwrites an earlier one.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemtype")
                        {
                            ismakeorbuy = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "costingmaterialids")
                        {
                            costingmaterialids = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                if (costingmaterialids != null)
                {
                    // Keeps only digits, commas, hyphens and spaces, because the value is pasted
                    // verbatim inside quotes into the update statements below. For example "12,
                    // 15;x" becomes "12, 15". Keeping the hyphen leaves the "-1" default intact,
                    // so the no-filter comparison in those statements still works.
                    costingmaterialids = new string(costingmaterialids.Where(ch => char.IsDigit(ch) || ch == ',' || ch == '-' || ch == ' ').ToArray());
                }
                #endregion
                  
                // These ids start at -1. NoStart stays -1 for Type 1, so that type passes -1 as
                // the batch id and skips the final re-marking of materials.
                int BIZTransactionTypeId = -1;
                int CurrencyId = -1;
                int QuotationCount = -1;
                int DocId = -1;
                int NoStart = -1;

                ApplicationConnection AppConnection = new ApplicationConnection();
                int ObjectId = -1;

                // Opens the first session. It serves the duplicate check, the previous-costing
                // lookup and the business-type lookup, and it is committed before the charge
                // templates are read.
                GenLazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int TypeMMOrAccounts = -1;
                // Type maps to the document kind stored in TMMHEAD.OBJECTTYPEID. For any other
                // Type it stays -1, so the count query below still runs before the invalid
                // selection is rejected further down.
                if (Type == 0)
                {
                    TypeMMOrAccounts = (int)AdminDAL.Poco.Document.Document.MMCostingToMM;

                }

                if (Type == 1)
                {
                    TypeMMOrAccounts = (int)AdminDAL.Poco.Document.Document.MMCostingToQuotation;

                }

                // Counts heads already linked to this costing for the chosen document kind. The
                // link is written after each save, so a later run finds it: a quotation is then
                // refused, while requisitions can be generated again for the same costing.
                SqlQuery = "SELECT COUNT(*) FROM TMMHEAD WHERE OBJECTTYPEID=:objecttypeid AND OBJECTID=:objectid";
                SqlQuery = SqlQuery.Replace(":objecttypeid", TypeMMOrAccounts.ToString());
                SqlQuery = SqlQuery.Replace(":objectid", CostingId.ToString());
                QuotationCount = GenLazyDAL.TotalCountSqlSameSession(SqlQuery, LoginDTO, true);
                // When links already exist, Type 0 simply carries on. The previous-costing lookup
                // is only done for Type 1 when nothing is linked yet.
                if (QuotationCount > 0)
                {
                    if (Type == 1)
                    {
                        throw new MethodNotAllowedException("Already Quotation generated for this costing unable to generate again..");

                    }

                }
                else
                {
                    if (Type == 1)
                    {

                        // Reads the costing's PREVIOUSCOSTINGID and hands the row to
                        // FindPreviousQuotation, whose result decides later between amending and
                        // creating. No row leaves PrevMMHeadList empty, so a new quotation is
                        // created; more than one row aborts the run.
                        SqlQuery = "select PREVIOUSCOSTINGID as PreviousCostingId from TCOSTING where COSTINGID=" + CostingId.ToString();

                        CostingDTOList = GenLazyDAL.ExceuteSelectQuery<CostingDTO>(SqlQuery, LoginDTO);
                        if (CostingDTOList.Count == 1)
                        {
                            PrevMMHeadList = FindPreviousQuotation(CostingDTOList, TypeMMOrAccounts, GenLazyDAL, LoginDTO);
                        }
                        else if (CostingDTOList.Count == 0)
                        {

                        }
                        else
                        {

                            throw new MethodNotAllowedException("More than one Costing present for same costingId..");
                        }

                    }

                }

                // Chooses the business transaction class that matches Type. This is where a Type
                // other than 0 or 1 finally throws.
                int BizTypeCoding = -1;
                if (Type == 0)
                {
                    BizTypeCoding = (int)BIZTransactionTypes.MMRequisition;

                }

                else if (Type == 1)
                {
                    BizTypeCoding = (int)BIZTransactionTypes.MMQuotation;
                }
                else
                {
                    throw new MethodNotAllowedException("Invalid selection..");
                }
                List<BIZTransactionType> BIZTransactionTypeList = null;
                BIZTransactionTypeList = (List<BIZTransactionType>)GenLazyDAL.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", BizTypeCoding, OperationType.Equal, LoginDTO);
                // Every transaction type of that class is fetched, then narrowed to those
                // belonging to the login's work period and work OU. When several remain, the first
                // one in the list is used for all heads.
                BIZTransactionTypeList = BIZTransactionTypeList.FindAll(Poco => Poco.Period.Id == LoginDTO.WorkPeriodId && Poco.OrganizationUnit.Id == LoginDTO.WorkOUId);

                // Without a type for the current period and OU nothing can be posted, so the run
                // stops before any session work is committed beyond the lookups.
                if (BIZTransactionTypeList.Count == 0)
                {
                    throw new MethodNotAllowedException("There is no Biztype found for Pucrhase Requisition..");
                }
                #region Billby Biz Type Information

                if (BIZTransactionTypeList.Count > 0)
                {
                    BIZTransactionTypeId = BIZTransactionTypeList[0].Id;
                }


                #endregion
                #region GenLazyDAL.Commit();
                // Closes the first session after the lookups. A fresh session is opened before the
                // business type is reloaded for its charge sets.
                GenLazyDAL.Commit();
                #endregion
                #region DocumentComment
                // Stays 0 for the whole method, which selects grouping by party and the duty
                // lookup by party tax type further down.
                int DocumentCommentType = 0;
                DateTime dt = DateTime.Now;
                // Formatting to a date-only string and parsing it back drops the time of day, so
                // DocumentDate is midnight of today. It is used for the head dates and as the
                // cut-off date for exchange rates.
                DateTime DocumentDate = Convert.ToDateTime(dt.ToString("dd-MMM-yyyy"));
                string DocumentReferenceNumber = "";
                string DocumentReferenceRemarks = "";

                #endregion
                #region Document Charges
                // ChAMArray collects document-level charge rows from the type's OtherCharge set.
                // ocAMArray collects per-line charge templates from its AdditionalCharge set,
                // which are later handed to DetailChargesPostingForCosting for each detail.
                List<MMChargesDTO> ChAMArray = new List<MMChargesDTO>();
                List<MMChargesDTO> ocAMArray = new List<MMChargesDTO>();
                int StoreId = -1;
                int AccountPostType = 1;
                int BIZTransactionTypeClassId = -1;
                int SelectionClassId = -1;
                int SelectionType = -1;
                int CurrencyType = -1;
                int OtherCharges = -1;
                int AdditionalCharges = -1;
                // BIZTransactionTypeId was taken from the first matching type above. This block
                // reopens a session and reloads that type by id to read its store, posting flag,
                // class, selection data and both charge sets.
                if (BIZTransactionTypeId != -1)
                {

                    #region BizTransactionType

                    GenLazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    IList<BIZTransactionType> periodList = GenLazyDAL.GetCondition<BIZTransactionType>("Id", BIZTransactionTypeId, OperationType.Equal, LoginDTO, 0, 0, null);

                    // The work OU's currency becomes CurrencyId. This is the base currency into
                    // which every line rate is converted through MEXCHANGE.
                    OrganizationUnit bizPoco = GenLazyDAL.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO, null);
                    CurrencyId = bizPoco.Currency.Id;
                    // If the reload returns nothing, the store, class, selection and charge ids
                    // keep their -1 defaults and AccountPostType keeps 1. Both charge blocks are
                    // then skipped.
                    if (periodList.Count != 0)
                    {
                        StoreId = periodList[0].Store.Id;
                        AccountPostType = periodList[0].AccountPostType;
                        BIZTransactionTypeClassId = periodList[0].BIZTransactionTypeClassId;
                        SelectionClassId = periodList[0].SelectionClass.Id;
                        SelectionType = periodList[0].SelectionType;
                        CurrencyType = periodList[0].Currency.Id;
                        OtherCharges = periodList[0].OtherCharge.Id;
                        AdditionalCharges = periodList[0].AdditionalCharge.Id;

                    }


                    // Each detail of the other-charges set becomes one document charge row.
                    // Account, formula and serial number are copied from the charge detail, and
                    // all amounts and calculated values start at zero.
                    if (OtherCharges != -1)
                    {
                        Charge chrgPoco5;
                        chrgPoco5 = GenLazyDAL.Get<Charge>(OtherCharges, LoginDTO, null);
                        if (chrgPoco5.ChargeDetailArray.Count > 0)
                        {
                            int currentSlno1 = 1;
                            for (int j = 0; j < chrgPoco5.ChargeDetailArray.Count; j++)
                            {
                                MMChargesDTO PayableDeductDTO = new MMChargesDTO();
                                PayableDeductDTO.ChargeDetailContraAccountId = chrgPoco5.ChargeDetailArray[j].ContraAccount.Id;
                                PayableDeductDTO.ChargeDetailFormulaId = chrgPoco5.ChargeDetailArray[j].Formula.Id;
                                PayableDeductDTO.ChargeDetailId = chrgPoco5.ChargeDetailArray[j].Id;
                                PayableDeductDTO.ChargeDetailPartyAccountId = chrgPoco5.ChargeDetailArray[j].PartyAccount.Id;
                                PayableDeductDTO.PartyAccountId = chrgPoco5.ChargeDetailArray[j].PartyAccount.Id;
                                PayableDeductDTO.ContraAccountId = chrgPoco5.ChargeDetailArray[j].ContraAccount.Id;
                                PayableDeductDTO.CurrencyId = -1;
                                PayableDeductDTO.FormulaId = chrgPoco5.ChargeDetailArray[j].Formula.Id;
                                PayableDeductDTO.PersonId = -1;
                                PayableDeductDTO.MMChargesAmountPlus = 0;
                                PayableDeductDTO.MMChargesAmountMinus = 0;
                                PayableDeductDTO.MMChargesCalculatedOn = 0;
                                PayableDeductDTO.MMChargesCalculatedValue = 0;
                                PayableDeductDTO.MMChargesFCCalculatedValue = 0;
                                PayableDeductDTO.MMChargesSlNo = Convert.ToInt16(chrgPoco5.ChargeDetailArray[j].SlNo);
                                currentSlno1 = currentSlno1 + 1;
                                ChAMArray.Add(PayableDeductDTO);
                            }
                        }
                    }
                    // Additional-charge rows also carry the formula name, expression, operation
                    // type and the account types and merge flags. These rows are templates that
                    // DetailChargesPostingForCosting receives together with the duty add-on.
                    if (AdditionalCharges != -1)
                    {
                        Charge chrgPoco6;
                        chrgPoco6 = GenLazyDAL.Get<Charge>(AdditionalCharges, LoginDTO, null);
                        if (chrgPoco6.ChargeDetailArray.Count > 0)
                        {
                            int currentSlno1 = 1;
                            for (int j = 0; j < chrgPoco6.ChargeDetailArray.Count; j++)
                            {
                                MMChargesDTO PayableDeductDTO = new MMChargesDTO();
                                PayableDeductDTO.ChargeDetailContraAccountId = chrgPoco6.ChargeDetailArray[j].ContraAccount.Id;
                                PayableDeductDTO.ChargeDetailFormulaId = chrgPoco6.ChargeDetailArray[j].Formula.Id;
                                PayableDeductDTO.ChargeDetailId = chrgPoco6.ChargeDetailArray[j].Id;
                                PayableDeductDTO.ChargeDetailPartyAccountId = chrgPoco6.ChargeDetailArray[j].PartyAccount.Id;
                                PayableDeductDTO.ContraAccountId = chrgPoco6.ChargeDetailArray[j].ContraAccount.Id;
                                PayableDeductDTO.CurrencyId = -1;
                                PayableDeductDTO.FormulaId = chrgPoco6.ChargeDetailArray[j].Formula.Id;
                                PayableDeductDTO.FormulaName = chrgPoco6.ChargeDetailArray[j].Formula.Name;
                                PayableDeductDTO.FormulaExpression = chrgPoco6.ChargeDetailArray[j].Formula.Expression;
                                PayableDeductDTO.PersonId = -1;
                                PayableDeductDTO.ChargeDetailOperationType = chrgPoco6.ChargeDetailArray[j].OperationType;
                                PayableDeductDTO.ChargeDetailContraAccountType = chrgPoco6.ChargeDetailArray[j].ContraAccountType;
                                PayableDeductDTO.ChargeDetailContraAccountMerge = chrgPoco6.ChargeDetailArray[j].ContraAccountMerge;
                                PayableDeductDTO.ChargeDetailPartyAccountType = chrgPoco6.ChargeDetailArray[j].PartyAccountType;
                                PayableDeductDTO.ChargeDetailPartyAccountMerge = chrgPoco6.ChargeDetailArray[j].PartyAccountMerge;
                                PayableDeductDTO.MMChargesAmountPlus = 0;
                                PayableDeductDTO.MMChargesAmountMinus = 0;
                                PayableDeductDTO.MMChargesCalculatedOn = 0;
                                PayableDeductDTO.MMChargesCalculatedValue = 0;
                                PayableDeductDTO.MMChargesFCCalculatedValue = 0;
                                PayableDeductDTO.MMChargesSlNo = Convert.ToInt16(chrgPoco6.ChargeDetailArray[j].SlNo);
                                currentSlno1 = currentSlno1 + 1;
                                PayableDeductDTO.InputDataFieldType = chrgPoco6.ChargeDetailArray[j].InputDataFieldType;
                                PayableDeductDTO.GenChargeDetailInputId = chrgPoco6.ChargeDetailArray[j].InputDataFieldId;
                                // For a duty-table driven input, the add-on field id is resolved
                                // to its field name through MADDONFIELDS and stored as
                                // ChargeDetailInputName. An id of -1 or an id with no row leaves
                                // the name unset.
                                if (chrgPoco6.ChargeDetailArray[j].InputDataFieldType == "DutyTable")
                                {
                                    if (chrgPoco6.ChargeDetailArray[j].InputDataFieldId != -1)
                                    {
                                        string sql3 = "SELECT FIELDNAME AS AddOnFieldFieldName  FROM MADDONFIELDS WHERE ADDONFIELDID=" + chrgPoco6.ChargeDetailArray[j].InputDataFieldId.ToString();
                                        IList<AddOnFieldDTO> FieldNameList = GenLazyDAL.ExceuteSelectQuery<AddOnFieldDTO>(sql3, LoginDTO);

                                        if (FieldNameList.Count != 0)
                                        {
                                            PayableDeductDTO.ChargeDetailInputName = FieldNameList[0].AddOnFieldFieldName;
                                        }
                                    }
                                }
                                // A charge whose nature is ugst, compared in lower case, gets its
                                // input value from the costing detail: TOTALVALUE minus TOTALCOST
                                // of the first row returned. For example, 1200 minus 1000 gives
                                // 200. With several detail rows only the first counts, and with
                                // none the input value is left untouched.
                                if (chrgPoco6.ChargeDetailArray[j].ChargeNature.ToLower() == "ugst")
                                {
                                    SqlQuery = "SELECT TOTALVALUE-TOTALCOST FROM TCOSTINGDETAIL WHERE COSTINGID=" + CostingId.ToString();
                                    IList sqllist = null;
                                    sqllist = GenLazyDAL.ExceuteSelectQuery(SqlQuery, LoginDTO);
                                    if (sqllist.Count != 0)
                                    {
                                        PayableDeductDTO.MMChargesInputValue = Convert.ToDouble(sqllist[0]);
                                    }
                                }
                                ocAMArray.Add(PayableDeductDTO);
                            }
                        }
                    }
                }


                #endregion

                // Commits the charge lookups. The next session hosts the batch marking, the temp
                // table and the procedure call.
                GenLazyDAL.Commit();

                #endregion

                GenLazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                if (Type == 0)
                {
                    // Draws a number from the TCOSTING auto-number series and uses its start
                    // number as the batch id for this run.
                    AutoNumberDTO tempControlNoDTO = GenLazyDAL.GetNumber(1, "TCOSTING", LoginDTO);


                    NoStart = tempControlNoDTO.StartNumber;

                    // Marks the costing's unposted materials (POSTBATCHID -1) with the batch id;
                    // the COSTING2MM call below receives the same id. When costingmaterialids is
                    // "-1", the literal comparison '-1'='-1' holds and every unposted material of
                    // the costing is marked. Otherwise the comparison fails and only ids from the
                    // given list are marked.
                    SqlQuery = @"UPDATE TCOSTINGMATERIAL
        SET    POSTBATCHID=:postbatchid
        WHERE COSTINGMATERIALID IN
               (
                      SELECT C.COSTINGMATERIALID
                      FROM   TCOSTING A,
                             TCOSTINGDETAIL B,
                             TCOSTINGMATERIAL C
                      WHERE  1=1
                      AND A.COSTINGID= B.COSTINGID
                      AND B.COSTINGDETAILID= C.COSTINGDETAILID
                      AND    (
                                    ':costingmaterialids' ='-1'
                             OR C.COSTINGMATERIALID IN(select * from dbo.COMMA2ROWID( ':costingmaterialids'))
                             )
                      AND A.COSTINGID=:costingid
                      AND C.POSTBATCHID= -1
                )";
                    SqlQuery = SqlQuery.Replace(":costingmaterialids", costingmaterialids);
                    SqlQuery = SqlQuery.Replace(":costingid", CostingId.ToString());
                    SqlQuery = SqlQuery.Replace(":postbatchid", NoStart.ToString());
                    GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);

                    // #COSTINGTOMM is a SQL Server temp table, visible only on the connection that
                    // created it. INSERT ... EXEC fills it by column position, so its column list
                    // must line up with the result set of COSTING2MM.
                    SqlQuery = @"CREATE TABLE #COSTINGTOMM(PARTYID INT, PARTYBRANCHID INT, DUTYTRANSACTIONTYPEID INT, ACCOUNTID INT, ITEMID INT, SKUID INT, PRODUCTDESCRIPTION NVARCHAR(200),QUANTITY NUMERIC(18,4),ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),STOCKUOMID INT, UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),RATE NUMERIC(18,4),CURRENCYID INT, CURRENCYCODE NVARCHAR(40),ISMAKEORBUY INT,ALLOCATIONID INT
              ,ALLOTEDBIZTRANSACTIONTYPEID   INT ,ALLOTEDHEADERTYPEID INT ,ALLOTEDHEADEROBJECTID INT,ALLOTEDOBJECTTYPEID INT,ALLOTEDOBJECTID INT,LEADTIME INT,REMARKS VARCHAR(2000),SPECIFICATIONS VARCHAR(2000))";

                    GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);
                    SqlQuery = @"INSERT INTO #COSTINGTOMM exec COSTING2MM :costingid,:ismakeorbuy,:postbatchid  
";
                }
                else
                    if (Type == 1)
                {
                    // The quotation variant lacks LEADTIME, REMARKS and SPECIFICATIONS. It is
                    // filled by COSTING2MMSUMMARY, which is called with the costing id only.
                    SqlQuery = @"CREATE TABLE #COSTINGTOMM(PARTYID INT, PARTYBRANCHID INT, DUTYTRANSACTIONTYPEID INT, ACCOUNTID INT, ITEMID INT, SKUID INT, PRODUCTDESCRIPTION NVARCHAR(200),QUANTITY NUMERIC(18,4),ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),STOCKUOMID INT, UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),RATE NUMERIC(18,4),CURRENCYID INT, CURRENCYCODE NVARCHAR(40),ISMAKEORBUY INT,ALLOCATIONID INT
              ,ALLOTEDBIZTRANSACTIONTYPEID   INT ,ALLOTEDHEADERTYPEID INT ,ALLOTEDHEADEROBJECTID INT,ALLOTEDOBJECTTYPEID INT,ALLOTEDOBJECTID INT)";

                    GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);

                    SqlQuery = @"INSERT INTO #COSTINGTOMM exec COSTING2MMSUMMARY :costingid  
";
                }

                // Placeholders are filled by text replacement on whichever EXEC statement was
                // chosen. For Type 1 only :costingid is present, so the other two replacements
                // change nothing. Example: costing 42, ismakeorbuy -1 and batch 9001 give "exec
                // COSTING2MM 42,-1,9001".
                SqlQuery = SqlQuery.Replace(":costingid", CostingId.ToString());
                SqlQuery = SqlQuery.Replace(":ismakeorbuy", ismakeorbuy.ToString());
                SqlQuery = SqlQuery.Replace(":postbatchid", NoStart.ToString());
                GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);

                if (Type == 0)
                {
                    // The column aliases match ProformaInvoiceDTO property names, so the rows map
                    // onto that type. REMARKS is aliased to LineRemarks and later becomes the line
                    // remark, and SPECIFICATIONS becomes the quality remark.
                    SqlQuery = @"select 
                  PARTYID as PartyId,
                  PARTYBRANCHID as PartyBranchId,
                  DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,
                  ACCOUNTID as AccountId,
                  ITEMID as ItemId, 
                  SKUID as SKUId, 
                  PRODUCTDESCRIPTION as ProductDescription, 
                  QUANTITY as Quantity,
                  ITEMCODE as ItemCode,
                  ITEMNAME as ItemName,
                  SKUCODE as SKUCode,
                  SKUNAME as SKUName,
                  STOCKUOMID as StockUOMId,
                  UOMCODE as UOMCode,
                  UOMNAME as UOMName,
                  RATE as Rate,
                  CURRENCYID as CurrencyId,
                  CURRENCYCODE as CurrencyCode,
                  ALLOCATIONID AS AllocationId,
                  ALLOTEDBIZTRANSACTIONTYPEID  AS AllotedBizTransactionTypeId ,
                  ALLOTEDHEADERTYPEID as AllotedHeaderTypeId ,
                  ALLOTEDHEADEROBJECTID as AllotedHeaderObjectId,
                  ALLOTEDOBJECTTYPEID as AllotedObjectTypeId,
                  ALLOTEDOBJECTID  as AllotedObjectId,
                  LEADTIME         AS LeadTime,
                  REMARKS          AS LineRemarks,
                  SPECIFICATIONS   AS Specifications


                  from #COSTINGTOMM where 1=1
";
                }
                else
                {
                    // Same mapping without lead time, remarks and specifications, which the
                    // quotation table does not have. Those DTO properties keep their defaults for
                    // Type 1.
                    SqlQuery = @"select 
                  PARTYID as PartyId,
                  PARTYBRANCHID as PartyBranchId,
                  DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,
                  ACCOUNTID as AccountId,
                  ITEMID as ItemId, 
                  SKUID as SKUId, 
                  PRODUCTDESCRIPTION as ProductDescription, 
                  QUANTITY as Quantity,
                  ITEMCODE as ItemCode,
                  ITEMNAME as ItemName,
                  SKUCODE as SKUCode,
                  SKUNAME as SKUName,
                  STOCKUOMID as StockUOMId,
                  UOMCODE as UOMCode,
                  UOMNAME as UOMName,
                  RATE as Rate,
                  CURRENCYID as CurrencyId,
                  CURRENCYCODE as CurrencyCode,
                  ALLOCATIONID AS AllocationId,
                  ALLOTEDBIZTRANSACTIONTYPEID  AS AllotedBizTransactionTypeId ,
                  ALLOTEDHEADERTYPEID as AllotedHeaderTypeId ,
                  ALLOTEDHEADEROBJECTID as AllotedHeaderObjectId,
                  ALLOTEDOBJECTTYPEID as AllotedObjectTypeId,
                  ALLOTEDOBJECTID  as AllotedObjectId
                  from #COSTINGTOMM where 1=1
";


                }

                IList<ProformaInvoiceDTO> ProformaInvoiceDTOList = new List<ProformaInvoiceDTO>();
                // Read through the same session object that created and filled #COSTINGTOMM, since
                // a temp table on another connection would not be visible.
                ProformaInvoiceDTOList = GenLazyDAL.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>(SqlQuery, LoginDTO);

                if (Type == 0)
                {

                    // Returns the marked materials to POSTBATCHID -1 once the rows have been read,
                    // so the marking lasts only around the procedure call. The commit below makes
                    // this reset permanent even if saving later fails. The materials are marked
                    // again only after every head has been saved.
                    SqlQuery = @"UPDATE TCOSTINGMATERIAL
        SET    POSTBATCHID=-1
        WHERE COSTINGMATERIALID IN
               (
                      SELECT C.COSTINGMATERIALID
                      FROM   TCOSTING A,
                             TCOSTINGDETAIL B,
                             TCOSTINGMATERIAL C
                      WHERE  1=1
                      AND A.COSTINGID= B.COSTINGID
                      AND B.COSTINGDETAILID= C.COSTINGDETAILID
                      AND    (
                                    ':costingmaterialids' ='-1'
                             OR C.COSTINGMATERIALID IN(select * from dbo.COMMA2ROWID( ':costingmaterialids'))
                             )
                      AND A.COSTINGID=:costingid
                      AND C.POSTBATCHID= :postbatchid
                 )";
                    SqlQuery = SqlQuery.Replace(":costingmaterialids", costingmaterialids);
                    SqlQuery = SqlQuery.Replace(":costingid", CostingId.ToString());
                    SqlQuery = SqlQuery.Replace(":postbatchid", NoStart.ToString());
                    GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);
                }

                GenLazyDAL.Commit();

                #region GenLazyDAL= NEW
                GenLazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                IList<MMHeadDTO> MMHeadList = new List<MMHeadDTO>();
                IList<MMHeadDTO> MMHeadListFinal = new List<MMHeadDTO>();
                IList<MMHeadDTO> NewMMHeadList = new List<MMHeadDTO>();
                IList<MMDetailDTO> MMDetailList = new List<MMDetailDTO>();
                IList<ProformaInvoiceDTO> ProformaInvoiceDTOT1 = new List<ProformaInvoiceDTO>();




                // An empty procedure result stops the run with NotFoundException. The check comes
                // after the commit above, so the batch reset is already stored when this throws.
                if (ProformaInvoiceDTOList.Count == 0)
                {
                    throw new NotFoundException("No Details Found to post..");
                }

                // LineReferenceNumber numbers lines across all rows in procedure order. The lines
                // are renumbered per head just before saving.
                int LineReferenceNumber = 1;
                int AllotedBywhichConsumption = -1;
                int BIZTransactionTypeIdTemp = -1;
                #region Get Enquiry Consumption BIZTransactionTypeId
                if (DocumentCommentType == 3)
                {
                    string ConsumtionBIZTyeTypeCode = "select bizt.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,bizt.BIZTRANSACTIONCLASSID as BIZTransactionTypeClassId from TMMHEAD mmh,MBIZTRANSACTIONTYPE bizt where mmh.BIZTRANSACTIONTYPEID=bizt.BIZTRANSACTIONTYPEID and mmh.DOCUMENTID=" + DocId.ToString();
                    IList<BIZTransactionTypeDTO> BIZTransactionTypeDTOList = GenLazyDAL.ExceuteSelectQueryNew<BIZTransactionTypeDTO>(ConsumtionBIZTyeTypeCode, LoginDTO);
                    if (BIZTransactionTypeDTOList.Count > 0)
                    {
                        AllotedBywhichConsumption = BIZTransactionTypeDTOList[0].BIZTransactionTypeId;
                        BIZTransactionTypeIdTemp = BIZTransactionTypeDTOList[0].BIZTransactionTypeClassId;
                    }

                }
                #endregion

                int Currencyidtemp = -1;
                // Builds one detail per procedure row. Goods, actual and transaction quantities
                // all take the row's Quantity, and both UOM ids take the stock UOM, so no unit
                // conversion is applied.
                for (int i = 0; i < ProformaInvoiceDTOList.Count; i++)
                {
                    MMDetailDTO TempMMDetailDTO = new MMDetailDTO();
                    TempMMDetailDTO.MMDetailSlNo = Convert.ToInt16(LineReferenceNumber);
                    TempMMDetailDTO.ItemId = ProformaInvoiceDTOList[i].ItemId;
                    TempMMDetailDTO.ItemCode = ProformaInvoiceDTOList[i].ItemCode;
                    TempMMDetailDTO.ItemName = ProformaInvoiceDTOList[i].ItemName;
                    TempMMDetailDTO.TransactionCurrencyId = ProformaInvoiceDTOList[i].CurrencyId;
                    // After the loop, Currencyidtemp holds the currency of the last row processed.
                    Currencyidtemp = TempMMDetailDTO.TransactionCurrencyId;

                    TempMMDetailDTO.SKUId = ProformaInvoiceDTOList[i].SKUId;
                    TempMMDetailDTO.TempSoDocumentId = ProformaInvoiceDTOList[i].SoDocumentId;
                    TempMMDetailDTO.DocumentPartyId = ProformaInvoiceDTOList[i].PartyId;
                    TempMMDetailDTO.MMDetailProductDescription = ProformaInvoiceDTOList[i].ProductDescription;
                    TempMMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(ProformaInvoiceDTOList[i].Quantity);
                    TempMMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(ProformaInvoiceDTOList[i].Quantity);
                    TempMMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(ProformaInvoiceDTOList[i].Quantity);
                    TempMMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(ProformaInvoiceDTOList[i].Quantity);
                    TempMMDetailDTO.TransactionRateUOMId = ProformaInvoiceDTOList[i].StockUOMId;
                    TempMMDetailDTO.TransactionUOMId = ProformaInvoiceDTOList[i].StockUOMId;
                    TempMMDetailDTO.MMDetailRate = Convert.ToDouble(ProformaInvoiceDTOList[i].Rate);
                    TempMMDetailDTO.MMDetailRateFC = Convert.ToDouble(ProformaInvoiceDTOList[i].Rate);
                    TempMMDetailDTO.MMDetailTransactionRate = Convert.ToDouble(ProformaInvoiceDTOList[i].Rate);
                    TempMMDetailDTO.MMDetailTransactionCurrencyConversion = 1;
                    // Finds the most recent conversion rate from the row's currency into the OU
                    // currency dated on or before the document date; the first row of the
                    // descending order is used. Without a matching rate the conversion stays 1 and
                    // the rate is carried over unconverted.
                    string sqlQuery = @"SELECT exc.CONVERSIONRATE as TempExchangeConversionRate FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.BASECURRENCYID=" + CurrencyId.ToString() + " AND exc.CURRENCYID =" + ProformaInvoiceDTOList[i].CurrencyId.ToString() + " AND exc.EXCHANGEDATE <= '" + DocumentDate.ToString("yyyy/MM/dd") + "'  order by exc.EXCHANGEDATE desc ";
                    IList<ExchangeDTO> MExchangeDTOlist = GenLazyDAL.ExceuteSelectQueryNew <ExchangeDTO>(sqlQuery, LoginDTO);
                    if (MExchangeDTOlist.Count > 0)
                    {
                        TempMMDetailDTO.MMDetailTransactionCurrencyConversion = Convert.ToDouble(MExchangeDTOlist[0].TempExchangeConversionRate);
                    }
                    // The base-currency rate is the row rate times the conversion, rounded to 2
                    // places: a rate of 10.5 at 82.3456 gives 864.6288, stored as 864.63.
                    // MMDetailRateFC and MMDetailTransactionRate keep the unconverted rate.
                    TempMMDetailDTO.MMDetailRate = Convert.ToDouble(ProformaInvoiceDTOList[i].Rate) * Convert.ToDouble(TempMMDetailDTO.MMDetailTransactionCurrencyConversion);
                    TempMMDetailDTO.MMDetailRate = System.Math.Round(TempMMDetailDTO.MMDetailRate, 2);
                    TempMMDetailDTO.MMDetailRateConversion = 1;
                    TempMMDetailDTO.MMDetailDetailChargesId = AdditionalCharges;

                    if (DocumentCommentType == 3)
                    {
                        TempMMDetailDTO.AllotedHeaderTypeId = (int)AdminDAL.Poco.Document.Document.MMEnquiry;
                        TempMMDetailDTO.AllotedObjectTypeId = (int)(ObjectTypes.ObjectTypeCodes.MMConsumptionDetail);
                        TempMMDetailDTO.AllotedBizTransactionTypeId = AllotedBywhichConsumption;
                        TempMMDetailDTO.AllotedHeaderObjectId = DocId;
                        TempMMDetailDTO.AllotedObjectId = ProformaInvoiceDTOList[i].DocumentDetailId;
                        TempMMDetailDTO.AllotedDocumentDetailId = ProformaInvoiceDTOList[i].DocumentDetailId;

                        TempMMDetailDTO.AllotedBizTransactionClassId = BIZTransactionTypeIdTemp;
                        TempMMDetailDTO.AllotedForProcessOrDespatch = Convert.ToByte(SelectionType);
                        TempMMDetailDTO.MMDetailMRPRate = Convert.ToDouble(ProformaInvoiceDTOList[i].MRPRate);


                    }
                    // Basic value multiplies quantity by the unrounded rate and conversion, then
                    // rounds once: 3 x 10.5 x 82.3456 = 2593.8864, stored as 2593.89. The FC, net
                    // and gross fields start as copies of this base-currency value and are
                    // recomputed after charges.
                    TempMMDetailDTO.MMDetailItemBasicValue = (TempMMDetailDTO.MMDetailGoodQuantity) * Convert.ToDouble(ProformaInvoiceDTOList[i].Rate) * Convert.ToDouble(TempMMDetailDTO.MMDetailTransactionCurrencyConversion);
                    TempMMDetailDTO.MMDetailItemBasicValue = System.Math.Round(TempMMDetailDTO.MMDetailItemBasicValue, 2);
                    TempMMDetailDTO.MMDetailItemBasicValueFC = Convert.ToDouble(TempMMDetailDTO.MMDetailItemBasicValue);
                    TempMMDetailDTO.MMDetailItemNetValue = Convert.ToDouble(TempMMDetailDTO.MMDetailItemBasicValue);
                    TempMMDetailDTO.MMDetailItemNetValueFC = Convert.ToDouble(TempMMDetailDTO.MMDetailItemBasicValueFC);
                    TempMMDetailDTO.MMDetailItemGrossValue = Convert.ToDouble(TempMMDetailDTO.MMDetailItemBasicValue);
                    TempMMDetailDTO.MMDetailItemGrossValueFC = Convert.ToDouble(TempMMDetailDTO.MMDetailItemBasicValueFC);
                    TempMMDetailDTO.MMDetailRemarks = ProformaInvoiceDTOList[i].LineRemarks;
                    TempMMDetailDTO.MMDetailQualityRemarks = ProformaInvoiceDTOList[i].Specifications;
                    // Planned delivery is today plus the row's lead time in days, with the time of
                    // day dropped the same way as for DocumentDate. A lead time of 7 on a Monday
                    // gives the following Monday.
                    TempMMDetailDTO.MMDetailPlanDeliveryDate = Convert.ToDateTime(DateTime.Now.AddDays(Convert.ToDouble(ProformaInvoiceDTOList[i].LeadTime)).ToString("dd-MMM-yyyy"));

                    TempMMDetailDTO.AccountId = ProformaInvoiceDTOList[i].AccountId;
                    TempMMDetailDTO.MMDetailDetailChargesId = AdditionalCharges;
                    TempMMDetailDTO.DocumentBillToAddressId = -1;

                    TempMMDetailDTO.DocumentShipToAddressId = -1;

                    // Net cost is basic value per unit, computed in decimal: 2593.89 / 3 = 864.63.
                    // A zero quantity throws DivideByZeroException here, which reaches the catch
                    // block and rolls back the current session.
                    decimal NetCost = Convert.ToDecimal(TempMMDetailDTO.MMDetailItemBasicValue) / Convert.ToDecimal(TempMMDetailDTO.MMDetailGoodQuantity);
                    TempMMDetailDTO.MMDetailItemNetCost = Convert.ToDouble(NetCost);
                    // Looks up a discount percent from a price list entry for the item and SKU
                    // whose effective window covers today, taking the most recently modified entry
                    // first. String.Replace fills both :documentdate occurrences. With no entry
                    // the detail's discount is left unset.
                    sqlQuery = @"SELECT discountpercent
        FROM   mpricelistdetail a,
               mpricelist b
        WHERE  a.pricelistid=b.pricelistid
        AND    b.itemid= :itemid
        AND b.skuid= :skuid
        AND b.effectivefrom<=':documentdate'
        AND b.effectiveto>=':documentdate'  order by b.MODIFIEDON DESC  
";
                    sqlQuery = sqlQuery.Replace(":itemid", TempMMDetailDTO.ItemId.ToString());
                    sqlQuery = sqlQuery.Replace(":skuid", TempMMDetailDTO.SKUId.ToString());
                    sqlQuery = sqlQuery.Replace(":documentdate", DateTime.Now.ToString("dd-MMM-yyyy"));
                    IList DiscountList = GenLazyDAL.ExceuteSelectQuery(sqlQuery, LoginDTO, 1, 1);
                    if (DiscountList.Count > 0)
                    {
                        TempMMDetailDTO.MMDetailDiscountPercentage = Convert.ToDouble(DiscountList[0]);
                    }


                    MMDetailList.Add(TempMMDetailDTO);
                    LineReferenceNumber = LineReferenceNumber + 1;
                }
                #region TYPE
                // With DocumentCommentType 0, rows are grouped by PartyId, and the first row of
                // each group becomes the template for one head. Rows for parties 5, 7 and 5 give
                // two heads, for 5 and then 7.
                switch (DocumentCommentType)
                {
                    case 0:
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                        #region PartyId
                        ProformaInvoiceDTOT1 = ProformaInvoiceDTOList.GroupBy(Current => new { Current.PartyId })
                           .Select(PartyId => PartyId.First()).ToList();
                        #endregion
                        break;
                }
                switch (DocumentCommentType)
                {
                    case 2:
                        #region SoDocumentId
                        ProformaInvoiceDTOT1 = ProformaInvoiceDTOList.GroupBy(Current => new { Current.SoDocumentId })
                            .Select(SoDocumentId => SoDocumentId.First()).ToList();
                        #endregion
                        break;
                }
                #endregion
                // Builds one head per template row. Header currency comes from that row and its
                // conversion is 1. Party, branch and duty transaction type are copied, and the
                // duty type is also used as the tax transaction type.
                for (int i = 0; i < ProformaInvoiceDTOT1.Count; i++)
                {
                    MMHeadDTO TempMMHeadDTO = new MMHeadDTO();
                    TempMMHeadDTO.MMHeadDate = DocumentDate;
                    TempMMHeadDTO.MMHeadNumber = "";
                    TempMMHeadDTO.CurrencyId = ProformaInvoiceDTOT1[i].CurrencyId;
                    TempMMHeadDTO.MMHeadCurrencyConversion = 1;
                    TempMMHeadDTO.MMHeadReferenceNumber = "";
                    TempMMHeadDTO.MMHeadReferenceDate = DocumentDate;
                    TempMMHeadDTO.MMHeadPartyReferenceNumber = "";
                    if (DocumentCommentType == 2)
                    {
                        TempMMHeadDTO.MMHeadPartyReferenceNumber = ProformaInvoiceDTOT1[i].PartyReferenceNo;
                    }
                    TempMMHeadDTO.MMHeadPartyReferenceDate = DocumentDate;
                    TempMMHeadDTO.PartyId = ProformaInvoiceDTOT1[i].PartyId;
                    TempMMHeadDTO.PartyBranchId = ProformaInvoiceDTOT1[i].PartyBranchId;
                    TempMMHeadDTO.TempSoDocumentId = ProformaInvoiceDTOT1[i].SoDocumentId;
                    TempMMHeadDTO.TmpDocumentDetailIds = ProformaInvoiceDTOT1[i].DocumentDetailIds;
                    TempMMHeadDTO.DutyTransactionTypeId = ProformaInvoiceDTOT1[i].DutyTransactionTypeId;
                    TempMMHeadDTO.TaxTransactionTypeId = ProformaInvoiceDTOT1[i].DutyTransactionTypeId;
                    TempMMHeadDTO.TempDutyTableDetailId = ProformaInvoiceDTOT1[i].DutyTableDetailId;
                    TempMMHeadDTO.TempGSTTableId = ProformaInvoiceDTOT1[i].GSTTableId;
                    // The login user becomes the incharge of each head built here.
                    TempMMHeadDTO.InchargeId = LoginDTO.UserId;
                    TempMMHeadDTO.BulkImport = false;
                    if (DocumentCommentType == 4)
                    {
                        TempMMHeadDTO.PODocumentIdForSO = DocId;
                        TempMMHeadDTO.ContactId = ProformaInvoiceDTOT1[i].ContactId;
                        TempMMHeadDTO.MMHeadOpenGSTNo = ProformaInvoiceDTOT1[i].OpenGSTNo;
                        TempMMHeadDTO.MMHeadOpenMail = ProformaInvoiceDTOT1[i].OpenMail;
                        TempMMHeadDTO.MMHeadOpenName = ProformaInvoiceDTOT1[i].OpenName;
                        TempMMHeadDTO.MMHeadOpenPhone = ProformaInvoiceDTOT1[i].OpenPhone;
                        TempMMHeadDTO.InchargeId = ProformaInvoiceDTOT1[i].InChargeId;
                        DocumentReferenceRemarks = ProformaInvoiceDTOT1[i].Remarks;


                    }
                    switch (DocumentCommentType)
                    {
                        case 1:
                        case 2:
                        case 3:
                            #region SALESTERMSSETID,SALESPAYMENTTERMID
                            string SlectSql = "select SALESTERMSSETID as SalesTermsSetId,SALESPAYMENTTERMID as SalesPaymentTermId from MPARTYACCOUNTOU where PARTYID=" + TempMMHeadDTO.PartyId.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString();
                            IList<PartyOUDTO> PartyOUDTOlist = GenLazyDAL.ExceuteSelectQueryNew<PartyOUDTO>(SlectSql, LoginDTO);
                            if (PartyOUDTOlist.Count > 0)
                            {
                                TempMMHeadDTO.PaymentTermId = PartyOUDTOlist[0].SalesPaymentTermId;
                                TempMMHeadDTO.TermsSetId = PartyOUDTOlist[0].SalesTermsSetId;
                            }
                            #endregion
                            break;
                    }
                    switch (DocumentCommentType)
                    {
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            TempMMHeadDTO.MMHeadReferenceNumber = DocumentReferenceNumber;
                            if (DocumentCommentType == 4)
                            {
                                TempMMHeadDTO.MMHeadPartyReferenceNumber = DocumentReferenceNumber;
                            }
                            TempMMHeadDTO.MMHeadRemarks = DocumentReferenceRemarks;
                            TempMMHeadDTO.MMHeadCurrencyConversion = 1;
                            TempMMHeadDTO.CurrencyId = Currencyidtemp;
                            string sqlQuery = @"SELECT exc.CONVERSIONRATE as TempExchangeConversionRate FROM   MEXCHANGE exc WHERE  1 = 1 AND  exc.BASECURRENCYID=" + CurrencyId.ToString() + " AND exc.CURRENCYID =" + Currencyidtemp.ToString() + " AND exc.EXCHANGEDATE <= '" + DocumentDate.ToString("yyyy/MM/dd") + "'  order by exc.EXCHANGEDATE desc ";
                            IList<ExchangeDTO> MExchangeDTOlist = GenLazyDAL.ExceuteSelectQueryNew<ExchangeDTO>(sqlQuery, LoginDTO);
                            if (MExchangeDTOlist.Count > 0)
                            {
                                TempMMHeadDTO.MMHeadCurrencyConversion = Convert.ToDouble(MExchangeDTOlist[0].TempExchangeConversionRate);
                            }


                            break;
                    }

                    if (DocumentCommentType == 3)
                    {
                        TempMMHeadDTO.PaymentTermId = ProformaInvoiceDTOT1[i].PaymentTermId;
                    }
                    TempMMHeadDTO.AllocationId = ProformaInvoiceDTOT1[i].AllocationId;


                    MMHeadList.Add(TempMMHeadDTO);
                }
                // Second pass: attaches the document charges and the matching detail lines to each
                // head and computes totals. The same ChAMArray list object is assigned to every
                // head, and only when the other-charges set produced rows.
                for (int i = 0; i < MMHeadList.Count; i++)
                {
                    MMHeadDTO TempMMHeadDTO3 = new MMHeadDTO();
                    IList<MMDetailDTO> TempMMDetailDTO = new List<MMDetailDTO>();
                    if (ChAMArray.Count > 0)
                    {
                        MMHeadList[i].MMChargesArray = ChAMArray;
                        MMHeadList[i].MMHeadDocumentChargesId = OtherCharges;
                    }
                    decimal sumquantity = 0;
                    decimal sumbasic = 0;
                    decimal sumbasicfc = 0;
                    decimal sumnetvalue = 0;
                    decimal sumnetvaluefc = 0;
                    decimal sumgrossvalue = 0;
                    decimal sumgrossvaluefc = 0;
                    decimal summinus = 0;
                    decimal sumplus = 0;
                    // A detail belongs to the head whose PartyId equals its DocumentPartyId.
                    // TempMMHeadDTO3 becomes the list's head only on a match; each head was built
                    // from one of these rows, so at least one detail matches it.
                    for (int j = 0; j < MMDetailList.Count; j++)  /*Here Merging Detail To Header*/
                    {
                        switch (DocumentCommentType)
                        {
                            case 0:
                            case 1:
                            case 3:
                            case 4:
                            case 5:

                                #region DocumentPartyId
                                if (MMHeadList[i].PartyId == MMDetailList[j].DocumentPartyId)
                                {
                                    TempMMDetailDTO.Add(MMDetailList[j]);
                                    TempMMHeadDTO3 = MMHeadList[i];
                                }

                                #endregion
                                break;
                        }
                        if (DocumentCommentType == 2)
                        {
                            #region SoDocumentId
                            if (MMHeadList[i].TempSoDocumentId == MMDetailList[j].TempSoDocumentId)
                            {
                                TempMMDetailDTO.Add(MMDetailList[j]);
                                TempMMHeadDTO3 = MMHeadList[i];
                            }
                            #endregion
                        }
                    }
                    // Within a head, detail lines keep the procedure order. Their serial numbers
                    // are still the global ones here, for example 1 and 3 for a party whose rows
                    // came first and third.
                    TempMMHeadDTO3.MMDetailArray = TempMMDetailDTO;
                    dynamic DutyTableAddOn = null;
                    // For document types 0 and 1 the duty add-on comes from the party's tax setup.
                    // The party's tax type detail for this OU and transaction class gives a duty
                    // transaction type, and the first duty table detail of that type supplies the
                    // add-on text.
                    if (DocumentCommentType == 0 || DocumentCommentType == 1)
                    {
                        DutyTableDetailAddOn DutyTableDetailAddOnpoco = new DutyTableDetailAddOn();
                        string sql3 = @"SELECT 
              f.TRANSACTIONTYPEID as Id
        FROM   mpartyaccountou a,
               mparty b,
               MPARTYTAXTYPE c,
               MPARTYTAXTYPEDETAIL d,mpartyBRANCH e, MTRANSACTIONTYPE f
        WHERE  A.partyid = b.partyid
               AND A.taxtypeid = c.PARTYTAXTYPEID
               AND c.PARTYTAXTYPEID = d.PARTYTAXTYPEID and a.partybranchid=e.partybranchid and d.DUTYTRANSACTIONTYPEID=f.TRANSACTIONTYPEID
               AND a.ouid =:ouid
               AND d.BIZTRANSACTIONCLASSID = :biztransactionclassid
               and b.PARTYID =:partyid
";
                        // Placeholders are filled by text replacement with the work OU, the
                        // transaction class read from the chosen business type, and this head's
                        // party.
                        sql3 = sql3.Replace(":ouid", LoginDTO.WorkOUId.ToString() ?? "");
                        sql3 = sql3.Replace(":biztransactionclassid", BIZTransactionTypeClassId.ToString() ?? "");
                        sql3 = sql3.Replace(":partyid", TempMMHeadDTO3.PartyId.ToString() ?? "");
                        IList<TransactionTypePicklistDTO> TransactionTypePicklistDTOList = GenLazyDAL.ExceuteSelectQueryNew<TransactionTypePicklistDTO>(sql3, LoginDTO);
                        if (TransactionTypePicklistDTOList.Count > 0)
                        {
                            string sql2 = @"Select
                distinct dtl
            from  
                DutyTableDetailAddOn dutytabledetailaddon,DutyTableDetail dtl
            where  
                1=1@  and dutytabledetailaddon.Id =:dutytabledetailid and dtl.Id=dutytabledetailaddon.Id 
";
                            // Replaces the placeholder clause with a filter on the duty
                            // transaction type found above, so the query returns duty table
                            // details of that type.
                            sql2 = sql2.Replace("and dutytabledetailaddon.Id =:dutytabledetailid", " and dtl.TransactionType.Id=" + TransactionTypePicklistDTOList[0].Id.ToString());
                            IList<DutyTableDetail> DutyTableDetailList = GenLazyDAL.GetGenericCriteriaLoadQuery<DutyTableDetail>(sql2, LoginDTO);
                            if (DutyTableDetailList.Count > 0)
                            {
                                // The first detail's first add-on is round-tripped through JSON
                                // into a fresh DutyTableDetailAddOn. Its GetAddon text is copied
                                // into FeAddon, and that text is parsed into the dynamic object
                                // passed to the charge posting. Without a transaction type or a
                                // detail, DutyTableAddOn stays null.
                                string NoesdList = CommonFunctionFrameDAL.SerializeJosn(DutyTableDetailList[0].DutyTableDetailAddOn[0]);
                                NoesdList = CommonFunctionFrameDAL.SerializeJosn(DutyTableDetailList[0].DutyTableDetailAddOn[0]);
                                DutyTableDetailAddOn DutyTableDetailAddOnPoco2 = CommonFunctionFrameDAL.JsonDeserializerString<DutyTableDetailAddOn>(NoesdList);
                                DutyTableDetailAddOnPoco2.FeAddon = DutyTableDetailAddOnPoco2.GetAddon;
                                DutyTableDetailAddOnpoco = DutyTableDetailAddOnPoco2;
                                DutyTableAddOn = (CommonFunctionFrameDAL.JsonDeserializerString(DutyTableDetailAddOnpoco.FeAddon, typeof(object)));
                            }


                        }
                    }
                    else
                    {
                        #region Tax Based on GSTTableDetailId
                        // Other document types take the add-on from the GST table recorded on the
                        // head. Within the detail whose id matches TempDutyTableDetailId, each
                        // add-on is parsed in turn and the last one parsed is kept.
                        TalraVia.Poco.DutyTable dutytablepoco = GenLazyDAL.Get<TalraVia.Poco.DutyTable>(TempMMHeadDTO3.TempGSTTableId, LoginDTO, null);
                        DutyTableDTO tempdutytableDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<DutyTableDTO>(dutytablepoco);
                        for (int ik = 0; ik < tempdutytableDTO.DutyTableDetailArray.Count; ik++)
                        {
                            if (tempdutytableDTO.DutyTableDetailArray[ik].DutyTableDetailId == TempMMHeadDTO3.TempDutyTableDetailId)
                            {
                                for (int j = 0; j < tempdutytableDTO.DutyTableDetailArray[ik].DutyTableDetailAddOn.Count; j++)
                                {
                                    tempdutytableDTO.DutyTableDetailArray[ik].DutyTableDetailAddOn[j].FeAddon = dutytablepoco.DutyTableDetailArray[ik].DutyTableDetailAddOn[j].GetAddon;
                                    DutyTableAddOn = (CommonFunctionFrameDAL.JsonDeserializerString(tempdutytableDTO.DutyTableDetailArray[ik].DutyTableDetailAddOn[j].FeAddon, typeof(object)));
                                }
                            }
                        }
                        #endregion
                    }
                    // Each detail gets its charge rows from DetailChargesPostingForCosting only
                    // when the business type has an additional-charge set. The call receives the
                    // detail, the templates, the duty add-on and the open session.
                    IMMHeadLib MAttributePostingLib = new MMHeadLib();
                    for (int j = 0; j < TempMMHeadDTO3.MMDetailArray.Count; j++)
                    {

                        #region Generic Charge
                        if (AdditionalCharges != -1)
                        {
                            TempMMHeadDTO3.MMDetailArray[j].MMChargesArray = MAttributePostingLib.DetailChargesPostingForCosting(TempMMHeadDTO3.MMDetailArray[j], ocAMArray, DutyTableAddOn, LoginDTO, GenLazyDAL);
                        }
                        #endregion
                    }

                    // For each detail: the plus and minus totals of its charge rows, then gross =
                    // basic + plus - minus, and net = gross + mother plus - mother minus. Example:
                    // basic 1000 with charges of +180 and -50 gives gross 1130; with no mother
                    // amounts, net is also 1130.
                    for (int j = 0; j < TempMMHeadDTO3.MMDetailArray.Count; j++)
                    {
                        // Head totals are summed in decimal from the recomputed detail values. The
                        // basic FC total sums MMDetailItemBasicValueFC, which was set equal to the
                        // base-currency basic value.
                        sumquantity = sumquantity + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailGoodQuantity);
                        sumbasic = sumbasic + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailItemBasicValue);
                        sumbasicfc = sumbasicfc + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailItemBasicValueFC);
                        decimal chargesumplus = 0, chargesumminus = 0;
                        for (int k = 0; k < TempMMHeadDTO3.MMDetailArray[j].MMChargesArray.Count; k++)
                        {
                            chargesumplus = chargesumplus + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMChargesArray[k].MMChargesAmountPlus);
                            chargesumminus = chargesumminus + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMChargesArray[k].MMChargesAmountMinus);
                        }
                        TempMMHeadDTO3.MMDetailArray[j].MMDetailItemPlus = Convert.ToDouble(chargesumplus);
                        TempMMHeadDTO3.MMDetailArray[j].MMDetailItemMinus = Convert.ToDouble(chargesumminus);
                        TempMMHeadDTO3.MMDetailArray[j].MMDetailItemGrossValue = TempMMHeadDTO3.MMDetailArray[j].MMDetailItemBasicValue + TempMMHeadDTO3.MMDetailArray[j].MMDetailItemPlus - TempMMHeadDTO3.MMDetailArray[j].MMDetailItemMinus;
                        // Gross FC takes the gross value just computed, charges included.
                        TempMMHeadDTO3.MMDetailArray[j].MMDetailItemGrossValueFC = TempMMHeadDTO3.MMDetailArray[j].MMDetailItemGrossValue;
                        TempMMHeadDTO3.MMDetailArray[j].MMDetailItemNetValue = Convert.ToDouble((TempMMHeadDTO3.MMDetailArray[j].MMDetailItemGrossValue) + TempMMHeadDTO3.MMDetailArray[j].MMDetailItemMotherPlus - TempMMHeadDTO3.MMDetailArray[j].MMDetailItemMotherMinus);
                        TempMMHeadDTO3.MMDetailArray[j].MMDetailItemNetValueFC = TempMMHeadDTO3.MMDetailArray[j].MMDetailItemNetValue;
                        sumnetvalue = sumnetvalue + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailItemNetValue);
                        sumnetvaluefc = sumnetvaluefc + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailItemNetValueFC);
                        sumgrossvalue = sumgrossvalue + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailItemGrossValue);
                        sumgrossvaluefc = sumgrossvaluefc + Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailItemGrossValueFC);
                        sumplus += Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailItemPlus);
                        summinus += Convert.ToDecimal(TempMMHeadDTO3.MMDetailArray[j].MMDetailItemMinus);
                    }


                    // The head takes the summed totals plus the posting context: the chosen
                    // business type, work OU and period, status Entered and version 1. It also
                    // gets the type's store as both store and from-store, and its own party and
                    // branch as ship-to.
                    TempMMHeadDTO3.MMHeadTotalItemAmountPlus = Convert.ToDouble(sumplus);
                    TempMMHeadDTO3.MMHeadTotalItemAmountMinus = Convert.ToDouble(summinus);
                    TempMMHeadDTO3.MMHeadTotalQuantity = Convert.ToDouble(sumquantity);
                    TempMMHeadDTO3.MMHeadTotalItemBasicValue = Convert.ToDouble(sumbasic);
                    TempMMHeadDTO3.MMHeadTotalItemBasicValueFC = Convert.ToDouble(sumbasicfc);
                    TempMMHeadDTO3.MMHeadTotalItemGrossValue = Convert.ToDouble(sumgrossvalue);
                    TempMMHeadDTO3.MMHeadTotalItemGrossValueFC = Convert.ToDouble(sumgrossvaluefc);
                    TempMMHeadDTO3.MMHeadTotalNetValue = Convert.ToDouble(sumnetvalue);
                    TempMMHeadDTO3.MMHeadTotalNetValueFC = Convert.ToDouble(sumnetvaluefc);
                    TempMMHeadDTO3.BizTransactionTypeId = BIZTransactionTypeId;
                    TempMMHeadDTO3.OUId = LoginDTO.WorkOUId;
                    TempMMHeadDTO3.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                    TempMMHeadDTO3.MMHeadStatus = (byte)(DocumentStatusCode.Entered);
                    TempMMHeadDTO3.MMHeadVersion = Convert.ToInt16(1);
                    TempMMHeadDTO3.StoreId = StoreId;
                    TempMMHeadDTO3.ShipToPartyId = TempMMHeadDTO3.PartyId;
                    TempMMHeadDTO3.ShipToPartyBranchId = TempMMHeadDTO3.PartyBranchId;
                    TempMMHeadDTO3.FromStoreId = StoreId;
                    TempMMHeadDTO3.BizTransactionTypeBIZTransactionTypeClassId = BIZTransactionTypeClassId;
                    TempMMHeadDTO3.IsAccountPosting = Convert.ToByte(AccountPostType);
                    NewMMHeadList.Add(TempMMHeadDTO3);
                }
                // Commits the pricing and charge session. Saving runs in a new session that is
                // passed to Save.
                GenLazyDAL.Commit();
                string liststr = "";

                #endregion
                #region Save
                GenLazyDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (NewMMHeadList.Count != 0)
                {
                    for (int i = 0; i < NewMMHeadList.Count; i++)
                    {
                        // Serial numbers restart at 1 for each head: details numbered 1 and 3
                        // globally become 1 and 2.
                        int LineReferenceNumberta = 1;
                        for (int j = 0; j < NewMMHeadList[i].MMDetailArray.Count; j++)
                        {
                            NewMMHeadList[i].MMDetailArray[j].MMDetailSlNo = Convert.ToInt16(LineReferenceNumberta);
                            LineReferenceNumberta = LineReferenceNumberta + 1;
                        }
                        MMHeadDTO MMHead = new MMHeadDTO();
                        // The head used from here on is the result of
                        // GenericConversionPocoToDToFast on the list entry. Later steps read
                        // BizTransactionTypeId and MMHeadNumber from it.
                        MMHead = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<MMHeadDTO>(NewMMHeadList[i]);
                        int revision = 0;
                        if (Type == 1)
                        {
                            // A single earlier quotation turns this save into an amendment. Its
                            // stored header, read back as JSON through GetGenericId, supplies the
                            // terms, logistics, reference and party-contact fields, while party,
                            // currency, totals and lines come from this run.
                            if (PrevMMHeadList.Count == 1)
                            {
                                IGenericBusinessBLL CSDetailBLL = new GenericBusinessBLL();
                                MMHeadDTO MMHeadDTO11 = new MMHeadDTO();
                                string H1 = CSDetailBLL.GetGenericId("MMHEAD", PrevMMHeadList[0].MMHeadId, LoginDTO, null);
                                MMHeadDTO11 = CommonFunctionFrameDAL.JsonDeserializerString<MMHeadDTO>(H1);
                                MMHead.MMHeadPaymentTermsRemarks = MMHeadDTO11.MMHeadPaymentTermsRemarks;
                                MMHead.MMHeadModeOfPayment = MMHeadDTO11.MMHeadModeOfPayment;
                                MMHead.MMHeadRemarks = MMHeadDTO11.MMHeadRemarks;
                                MMHead.MMHeadSpecialInstruction = MMHeadDTO11.MMHeadSpecialInstruction;
                                MMHead.MMHeadShipmentType = MMHeadDTO11.MMHeadShipmentType;
                                MMHead.MMHeadModeOfDelivery = MMHeadDTO11.MMHeadModeOfDelivery;
                                MMHead.MMHeadLRNumber = MMHeadDTO11.MMHeadLRNumber;
                                MMHead.MMHeadLRDate = MMHeadDTO11.MMHeadLRDate;
                                MMHead.MMHeadTripId = MMHeadDTO11.MMHeadTripId;
                                MMHead.MMHeadCounterSessionId = MMHeadDTO11.MMHeadCounterSessionId;
                                MMHead.MMHeadDeliveryTerms = MMHeadDTO11.MMHeadDeliveryTerms;
                                MMHead.MMHeadDeliveryInstructions = MMHeadDTO11.MMHeadDeliveryInstructions;
                                MMHead.MMHeadIsCapitalUse = MMHeadDTO11.MMHeadIsCapitalUse;
                                MMHead.MMHeadNature = MMHeadDTO11.MMHeadNature;
                                MMHead.MMHeadSeason = MMHeadDTO11.MMHeadSeason;
                                MMHead.MMHeadFormsReceivedStatus = MMHeadDTO11.MMHeadFormsReceivedStatus;
                                MMHead.MMHeadFormsReceivedType = MMHeadDTO11.MMHeadFormsReceivedType;
                                MMHead.MMHeadFormsReceivedNumber = MMHeadDTO11.MMHeadFormsReceivedNumber;
                                MMHead.MMHeadFormsReceivedDate = MMHeadDTO11.MMHeadFormsReceivedDate;
                                MMHead.MMHeadFormsReceivedValue = MMHeadDTO11.MMHeadFormsReceivedValue;
                                MMHead.MMHeadFormsIssuedStatus = MMHeadDTO11.MMHeadFormsIssuedStatus;
                                MMHead.MMHeadFormsIssuedType = MMHeadDTO11.MMHeadFormsIssuedType;
                                MMHead.MMHeadFormsIssuedNumber = MMHeadDTO11.MMHeadFormsIssuedNumber;
                                MMHead.MMHeadFormsIssuedDate = MMHeadDTO11.MMHeadFormsIssuedDate;
                                MMHead.MMHeadFormsIssuedValue = MMHeadDTO11.MMHeadFormsIssuedValue;
                                MMHead.MMHeadDutyPaidBillNumber = MMHeadDTO11.MMHeadDutyPaidBillNumber;
                                MMHead.MMHeadDutyPaidBillDate = MMHeadDTO11.MMHeadDutyPaidBillDate;
                                MMHead.MMHeadDespatchedOn = MMHeadDTO11.MMHeadDespatchedOn;
                                MMHead.MMHeadExciseRegisterLastNo = MMHeadDTO11.MMHeadExciseRegisterLastNo;
                                MMHead.MMHeadStockPosting = MMHeadDTO11.MMHeadStockPosting;
                                MMHead.MMHeadFromQualityType = MMHeadDTO11.MMHeadFromQualityType;
                                MMHead.MMHeadToQualityType = MMHeadDTO11.MMHeadToQualityType;
                                MMHead.MMHeadLRPaymentType = MMHeadDTO11.MMHeadLRPaymentType;
                                MMHead.MMHeadLRAmount = MMHeadDTO11.MMHeadLRAmount;
                                MMHead.MMHeadLRBilledNumber = MMHeadDTO11.MMHeadLRBilledNumber;
                                MMHead.MMHeadEffectiveFrom = MMHeadDTO11.MMHeadEffectiveFrom;
                                MMHead.MMHeadEffectiveTo = MMHeadDTO11.MMHeadEffectiveTo;
                                MMHead.MMHeadRevisionNumber = MMHeadDTO11.MMHeadRevisionNumber;
                                MMHead.MMHeadRevisionDate = MMHeadDTO11.MMHeadRevisionDate;
                                MMHead.MMHeadDocumentStatus = MMHeadDTO11.MMHeadDocumentStatus;
                                MMHead.MMHeadDocumentType = MMHeadDTO11.MMHeadDocumentType;
                                MMHead.MMHeadIsStandardBill = MMHeadDTO11.MMHeadIsStandardBill;
                                MMHead.MMHeadIsSeparateBill = MMHeadDTO11.MMHeadIsSeparateBill;
                                MMHead.MMHeadMaterialReceiptStatus = MMHeadDTO11.MMHeadMaterialReceiptStatus;
                                MMHead.MMHeadPartyMaterialNumber = MMHeadDTO11.MMHeadPartyMaterialNumber;
                                MMHead.MMHeadPartyMaterialDate = MMHeadDTO11.MMHeadPartyMaterialDate;
                                MMHead.MMHeadPartyAccountedNumber = MMHeadDTO11.MMHeadPartyAccountedNumber;
                                MMHead.MMHeadPartyAccountedDate = MMHeadDTO11.MMHeadPartyAccountedDate;
                                MMHead.MMHeadContainerNo = MMHeadDTO11.MMHeadContainerNo;
                                MMHead.MMHeadCODAmount = MMHeadDTO11.MMHeadCODAmount;
                                MMHead.DeliveryTermType = MMHeadDTO11.DeliveryTermType;
                                MMHead.FreightType = MMHeadDTO11.FreightType;
                                MMHead.FreightRemarks = MMHeadDTO11.FreightRemarks;
                                MMHead.FinalDestination = MMHeadDTO11.FinalDestination;
                                MMHead.BlNumber = MMHeadDTO11.BlNumber;
                                MMHead.BlDate = MMHeadDTO11.BlDate;
                                MMHead.SbNumber = MMHeadDTO11.SbNumber;
                                MMHead.SbDate = MMHeadDTO11.SbDate;
                                MMHead.AREType = MMHeadDTO11.AREType;
                                MMHead.ARENumber = MMHeadDTO11.ARENumber;
                                MMHead.AREDate = MMHeadDTO11.AREDate;
                                MMHead.VesselNo = MMHeadDTO11.VesselNo;
                                MMHead.PreCarriage = MMHeadDTO11.PreCarriage;
                                MMHead.CExciseseAlNo = MMHeadDTO11.CExciseseAlNo;
                                MMHead.BottleSealNo = MMHeadDTO11.BottleSealNo;
                                MMHead.CartonDescription = MMHeadDTO11.CartonDescription;
                                MMHead.PackDescription = MMHeadDTO11.PackDescription;
                                MMHead.CartonMarks = MMHeadDTO11.CartonMarks;
                                MMHead.ReceiptPlace = MMHeadDTO11.ReceiptPlace;
                                MMHead.InsuranceType = MMHeadDTO11.InsuranceType;
                                MMHead.LcId = MMHeadDTO11.LcId;
                                MMHead.LicenseId = MMHeadDTO11.LicenseId;
                                MMHead.IsRevision = MMHeadDTO11.IsRevision;
                                MMHead.IsSupplementary = MMHeadDTO11.IsSupplementary;
                                MMHead.EBNumber = MMHeadDTO11.EBNumber;
                                MMHead.GSTDocumentIds = MMHeadDTO11.GSTDocumentIds;
                                MMHead.TransporterId = MMHeadDTO11.TransporterId;
                                MMHead.DriverId = MMHeadDTO11.DriverId;
                                MMHead.VehicleId = MMHeadDTO11.VehicleId;
                                MMHead.SubLedgerLinkId = MMHeadDTO11.SubLedgerLinkId;
                                MMHead.BillToAddressId = MMHeadDTO11.BillToAddressId;
                                MMHead.ShipToAddressId = MMHeadDTO11.ShipToAddressId;
                                MMHead.DepartmentId = MMHeadDTO11.DepartmentId;
                                MMHead.CountryId = MMHeadDTO11.CountryId;
                                MMHead.MerchandiserId = MMHeadDTO11.MerchandiserId;
                                MMHead.ParameterSetId = MMHeadDTO11.ParameterSetId;
                                MMHead.FromPortId = MMHeadDTO11.FromPortId;
                                MMHead.ToPortId = MMHeadDTO11.ToPortId;
                                MMHead.AllocationId = MMHeadDTO11.AllocationId;
                                MMHead.PaymentTermId = MMHeadDTO11.PaymentTermId;
                                MMHead.TaxTransactionTypeId = MMHeadDTO11.TaxTransactionTypeId;
                                MMHead.DutyPaidPartyBranchId = MMHeadDTO11.DutyPaidPartyBranchId;
                                MMHead.DutyTransactionTypeId = MMHeadDTO11.DutyTransactionTypeId;
                                MMHead.TermsSetId = MMHeadDTO11.TermsSetId;
                                MMHead.ReasonId = MMHeadDTO11.ReasonId;
                                MMHead.GateEntryId = MMHeadDTO11.GateEntryId;
                                MMHead.ExciseRegisterId = MMHeadDTO11.ExciseRegisterId;
                                MMHead.ShipToPartyId = MMHeadDTO11.ShipToPartyId;
                                MMHead.ShipToPartyBranchId = MMHeadDTO11.ShipToPartyBranchId;
                                MMHead.ContractTypeId = MMHeadDTO11.ContractTypeId;
                                MMHead.DocumentTermSetId = MMHeadDTO11.DocumentTermSetId;
                                MMHead.InsuranceId = MMHeadDTO11.InsuranceId;
                                MMHead.CountryOfFinalId = MMHeadDTO11.CountryOfFinalId;
                                MMHead.OurBankId = MMHeadDTO11.OurBankId;
                                MMHead.PartyBankId = MMHeadDTO11.PartyBankId;
                                MMHead.RouteId = MMHeadDTO11.RouteId;
                                MMHead.ExemptionId = MMHeadDTO11.ExemptionId;
                                MMHead.LeadId = MMHeadDTO11.LeadId;
                                MMHead.ReservationType = MMHeadDTO11.ReservationType;
                                MMHead.MMHeadOpenName = MMHeadDTO11.MMHeadOpenName;
                                MMHead.MMHeadOpenPhone = MMHeadDTO11.MMHeadOpenPhone;
                                MMHead.MMHeadOpenMail = MMHeadDTO11.MMHeadOpenMail;
                                MMHead.ContactId = MMHeadDTO11.ContactId;
                                MMHead.AdvanceDocumentId = MMHeadDTO11.AdvanceDocumentId;
                                MMHead.MMHeadOpenGSTNo = MMHeadDTO11.MMHeadOpenGSTNo;
                                // The identity and numbering fields come from the earlier
                                // quotation: id, number, version, business type, OU, period and
                                // amendment serial. IsNextDocumentAmendmentRequired is cleared,
                                // and revision -1 sends this head to the amendment branch of the
                                // linking step.
                                MMHead.MMHeadId = PrevMMHeadList[0].MMHeadId;
                                MMHead.MMHeadNumber = PrevMMHeadList[0].MMHeadNumber;
                                MMHead.MMHeadVersion = Convert.ToInt16(PrevMMHeadList[0].TempVersion);
                                MMHead.BizTransactionTypeId = PrevMMHeadList[0].BizTransactionTypeId;
                                MMHead.OUId = PrevMMHeadList[0].OUId;
                                MMHead.MMHeadPeriodId = PrevMMHeadList[0].MMHeadPeriodId;
                                MMHead.IsNextDocumentAmendmentRequired = 0;
                                MMHead.MMHeadAmendmentSlNo = PrevMMHeadList[0].MMHeadAmendmentSlNo;
                                Mmheadbll.AmendmentWithoutSwappingIds(MMHead, LoginDTO);
                                ObjectId = MMHead.BizTransactionTypeId;
                                revision = -1;
                            }
                            else
                            {
                                // The text Save returns is used as the document number unless it
                                // contains ValidationBody. ObjectId records the head's business
                                // type for GetAmendmentSlNo.
                                liststr = Save(MMHead, LoginDTO, GenLazyDAL, false, NewMMHeadList.Count, i);
                                ObjectId = MMHead.BizTransactionTypeId;
                            }

                        }
                        else
                        {
                            liststr = Save(MMHead, LoginDTO, GenLazyDAL, false, NewMMHeadList.Count, i);
                            ObjectId = MMHead.BizTransactionTypeId;
                        }

                        // A response holding both ValidationBody and the @#$ marker is
                        // deserialized as SuccessDTO and its ValidationBody is thrown, ending the
                        // run. The catch block then rolls back the save session.
                        if (liststr.Contains("ValidationBody"))
                        {
                            if (liststr.Contains("@#$"))
                            {
                                SuccessDTO vResponse = CommonFunctionFrameDAL.JsonDeserializerString<SuccessDTO>(liststr);
                                throw new MethodNotAllowedException(vResponse.ValidationBody);
                            }
                        }
                        // A newly saved document is linked to the costing by writing the document
                        // kind and costing id onto the TMMHEAD row with the returned number and
                        // business type. This link is what the count at the start finds on a later
                        // run.
                        if (revision == 0)
                        {
                            SqlQuery = @"UPDATE TMMHEAD SET OBJECTTYPEID=:objecttypeid ,OBJECTID=:objectid WHERE DOCUMENTNUMBER=':documentnumber' AND BIZTRANSACTIONTYPEID = :biztransactiontypeid";
                            SqlQuery = SqlQuery.Replace(":objecttypeid", TypeMMOrAccounts.ToString());
                            SqlQuery = SqlQuery.Replace(":objectid", CostingId.ToString());
                            SqlQuery = SqlQuery.Replace(":documentnumber", liststr);
                            SqlQuery = SqlQuery.Replace(":biztransactiontypeid", MMHead.BizTransactionTypeId.ToString());
                            GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);
                        }
                        else
                        {
                            // An amended quotation is linked through its existing number and
                            // business type, limited to rows whose status is 0 or 1.
                            SqlQuery = @"UPDATE TMMHEAD SET OBJECTTYPEID=:objecttypeid ,OBJECTID=:objectid WHERE DOCUMENTNUMBER=':documentnumber' AND BIZTRANSACTIONTYPEID = :biztransactiontypeid and status IN (0,1)";
                            SqlQuery = SqlQuery.Replace(":objecttypeid", TypeMMOrAccounts.ToString());
                            SqlQuery = SqlQuery.Replace(":objectid", CostingId.ToString());
                            SqlQuery = SqlQuery.Replace(":documentnumber", MMHead.MMHeadNumber);
                            SqlQuery = SqlQuery.Replace(":biztransactiontypeid", MMHead.BizTransactionTypeId.ToString());
                            GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);

                            // After linking an amendment, the MMHeadQueryBuilder statement for
                            // amended quotations runs with the earlier quotation's id.
                            if (PrevMMHeadList.Count == 1 && Type == 1)
                            {
                                SqlQuery = MMHeadQueryBuilder.UPDATE_NEXT_DOCUMENT_INACTIVE_IF_QUOTATION_IS_AMENDED;
                                SqlQuery = SqlQuery.Replace(":documentid", PrevMMHeadList[0].MMHeadId.ToString());
                                GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);
                            }
                        }

                    }
                    // After all heads are saved, Type 0 marks the selected materials still at
                    // POSTBATCHID -1 with this run's batch id, and the commit keeps it. A later
                    // run's first marking update, which only touches rows at -1, leaves them
                    // alone.
                    if (Type == 0)
                    {
                        if (NoStart != -1)
                        {

                            SqlQuery = @"UPDATE TCOSTINGMATERIAL
        SET    POSTBATCHID=:postbatchid
        WHERE COSTINGMATERIALID IN
               (
                      SELECT C.COSTINGMATERIALID
                      FROM   TCOSTING A,
                             TCOSTINGDETAIL B,
                             TCOSTINGMATERIAL C
                      WHERE  1=1
                      AND A.COSTINGID= B.COSTINGID
                      AND B.COSTINGDETAILID= C.COSTINGDETAILID
                      AND    (
                                    ':costingmaterialids' ='-1'
                             OR C.COSTINGMATERIALID IN(select * from dbo.COMMA2ROWID( ':costingmaterialids'))
                             )
                      AND A.COSTINGID=:costingid
                      AND C.POSTBATCHID= -1
                )";
                            SqlQuery = SqlQuery.Replace(":costingmaterialids", costingmaterialids);
                            SqlQuery = SqlQuery.Replace(":costingid", CostingId.ToString());
                            SqlQuery = SqlQuery.Replace(":postbatchid", NoStart.ToString());
                            GenLazyDAL.ExceuteQuery(SqlQuery, LoginDTO);
                        }
                    }

                }
                // Commits the save session. The reported number, the amendment lookup and the
                // attachment transfer come only after this.
                GenLazyDAL.Commit();

                // For an amended quotation the reported number is the earlier quotation's, since
                // the amendment path does not set liststr. With several new heads, liststr holds
                // the last head's number.
                if (PrevMMHeadList.Count > 0 && Type == 1)
                {
                    liststr = PrevMMHeadList[0].MMHeadNumber;
                }

                // ObjectId holds the business type id of the last head saved. A non-empty result
                // is appended after " R": number Q-15 with result 2 yields "Document saved
                // successfully with Q-15 R2".
                string referenceString1 = GetAmendmentSlNo(liststr, ObjectId, LoginDTO);


                // Called after the final commit with the costing, the document kind and the same
                // material filter used for the batch marking.
                AttachmentAndCommentTransferFromCosting(Type, CostingId, TypeMMOrAccounts, LoginDTO, costingmaterialids);

                if(referenceString1 == "")
                {
                    return "Document saved successfully with " + liststr;
                }
                else
                {
                    return "Document saved successfully with " + liststr+" R"+ referenceString1;
                }
            }
            catch (Exception exp)
            {
                // Only the current session is rolled back. Work committed by earlier Commit calls,
                // such as the batch reset after reading the procedure result, stays stored.
                // GenLazyDAL is null only when the failure happens before the first session is
                // opened.
                if (GenLazyDAL!= null)
                {
                    GenLazyDAL.Rollback();
                }

                // Rethrows the caught exception object, so callers receive the original exception
                // type and message.
                throw exp;
            }
            finally
            {
                // Clears the local references on every exit path; no session is committed, closed
                // or disposed here.
                GenLazyDAL = null;
                mmheaddal = null;
                CommonFunctionFrameDAL = null;
                FillEventLogDTO = null;
                PrevMMHeadList = null;
                Mmheadbll = null;
                CostingDTOList = null;
            }
    #endregion
        }
    }
}
