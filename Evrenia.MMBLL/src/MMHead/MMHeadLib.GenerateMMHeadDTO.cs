/*
 * Turns a flat list of item rows from a bulk import into saved MM documents: it reads the
 * transaction type, billing date and incharge user from the UI criteria, then loads the type's
 * store, posting settings and two charge templates. Every input row becomes a detail line valued
 * with the latest exchange rate on or before the billing date. With GroupBy "DEPARTMENT", one
 * header is formed per department, and the details whose department matches are attached to it.
 * Each header then gets duty-table charges posted per detail and totals rolled up, and is saved
 * through MMHeadTunedBLL on a second data-access session. That session is committed at the end;
 * any exception rolls back whichever session is current and rethrows.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.AddOnField;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.DTO.PartyOU;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.TransactionType;
using TalraVia.CustomCode.MMHead;
using TalraVia.Poco;
using LumenWorks.Framework.IO.Csv;

#endregion


namespace Evrenia.MMBLL.MMHead
{
    using Charge = TalraVia.Poco.Charge;
       public partial class MMHeadLib : IMMHeadLib 
     {
        /// <summary>
        /// Format MM
        /// </summary>
        /// <param name="CriteriaDTO">criteres</param>
        /// <param name="CustomMMFormationDTOs">custom</param>
        /// <param name="LoginDTO"> LoginDTO.</param>
        /// <returns></returns>
     public bool GenerateMMHeadDTO(CriteriaDTO CriteriaDTO, List<CustomMMFormationDTO> CustomMMFormationDTOs, LoginDTO LoginDTO, string GroupBy = "", string From = "")
        {
            // Created here only so the finally block can clear it.
            LoginDTO LocalLoginDTO = new LoginDTO();
            // Starts null and is only opened once a transaction type id is found; the catch block
            // calls Rollback only when it is non-null, so a failure before that point rethrows
            // without touching a session.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IMMHeadDAL MMHead = new MMHeadDAL();
            IMMHeadTunedBLL MMHeadTunedBLL = new MMHeadTunedBLL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLogDTO = new FillFrameDLLEventLogDTO();

            try
            {
            // Sentinels: -1 means no transaction type was supplied and 0 means no incharge user
            // was supplied. The header loop later falls back to the logged-in user when UserId is
            // still 0.
            int bizTransactionTypeId = -1;          
            int UserId = 0;
            // Holds the DateTime default (year 1) when no billingdate field is present. It is used
            // as the header date and as the upper bound for exchange-rate lookups.
            DateTime HeadDate = new DateTime();
            string referencenumber = "";
            string Remarks = "";

            #region "Criteria DTO Extraction from UI Data"

            // Field names are compared in lower case, so "BizTransactionTypeId" and
            // "biztransactiontypeid" both match. For transaction type and incharge, the first
            // occurrence across all sections wins because of the sentinel checks. For billingdate,
            // the last occurrence wins. A supplied value equal to the sentinel (-1 or 0) lets a
            // later field overwrite it.
            if (CriteriaDTO != null)
            {
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {

                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                        {
                            if (bizTransactionTypeId == -1)
                            {
                                // Convert.ToInt32 throws FormatException on a non-numeric
                                // FieldValue, which reaches the catch block and is rethrown.
                                bizTransactionTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                        else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "billingdate")
                        {
                            // Convert.ToDateTime parses with the current culture, so the accepted
                            // date format depends on the thread culture.
                            HeadDate = Convert.ToDateTime(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "inchargeid")
                        {
                            if (UserId == 0)
                            {
                                UserId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
            }

            #endregion

            #region "Intialization of Variables"

            // Store
            int StoreId = -1;

            //Post Type
            int PostType = -1; 
            //BIZ Transaction Class Id
            int BIZTransactionClassId = -1; 
            
            //Selection Class
            int SelectionClass = -1;

            //Selection Type
            int SelectionType = 0;

            // FC Currency
            int FCCurrencyId = -1;

            // Base currency of the working organization unit. It is filled in once a transaction
            // type is found and serves as BASECURRENCYID in both exchange-rate queries.
            int CurrencyId = -1;

            // Overwritten for every input row, so after the detail loop it holds the currency of
            // the last row. That value becomes the currency of every header.
            int transactioncurrencyId = -1;

            // Charge ids taken from the transaction type; -1 means no charge template is
            // configured and the matching block below is skipped.
            int othercharge = -1;
            int additionalcharge = -1;

            #endregion

            #region DocumentCharges


            // Detail Charges Array
            List<MMChargesDTO> MMChargesDTOByTransactionType = new List<MMChargesDTO>();
            // The first list holds document-level charges from OtherCharge, which are attached to
            // each header. This list is the per-detail template from AdditionalCharge and is
            // handed to DetailChargesPostingForAsynchMM for every detail line.
            List<MMChargesDTO> MMChargesDTOByCalClientAddition = new List<MMChargesDTO>();
            // Document Charges
            if (bizTransactionTypeId != -1)
            {
                // The lookups below, the exchange-rate and party queries, and
                // DetailChargesPostingForAsynchMM all share this one session until the Commit
                // after the detail loop.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);
                // The query is a single-result lookup by Id, so at most the first element is read.
                // An empty result leaves StoreId, PostType and the charge ids at -1.
                IList<BIZTransactionType> BIZTransactionType = GenericLazyLoadingFrameDAL.GetCondition<BIZTransactionType>("Id", bizTransactionTypeId, OperationType.Single, LoginDTO);
                // The organization unit comes from LoginDTO.WorkOUId, not from the criteria, so
                // the base currency is always that of the user's working unit.
                OrganizationUnit OrganizationUnit = GenericLazyLoadingFrameDAL.Get<OrganizationUnit>(LoginDTO.WorkOUId, LoginDTO);

                CurrencyId = OrganizationUnit.Currency.Id;

                if (BIZTransactionType.Count != 0)
                {

                     // Every setting is read through a navigation property, so the store,
                     // selection class, currency and both charge references are dereferenced here.
                     StoreId = BIZTransactionType[0].Store.Id;
                     PostType = BIZTransactionType[0].AccountPostType;
                     BIZTransactionClassId = BIZTransactionType[0].BIZTransactionTypeClassId;
                     SelectionClass = BIZTransactionType[0].SelectionClass.Id;
                     SelectionType = BIZTransactionType[0].SelectionType;
                     FCCurrencyId = BIZTransactionType[0].Currency.Id;
                     othercharge = BIZTransactionType[0].OtherCharge.Id;
                    additionalcharge = BIZTransactionType[0].AdditionalCharge.Id;
                }

                // Document-level charges copy only the account, formula and serial ids and start
                // with every amount at zero. Their amounts are left for later processing, once the
                // list is attached to each header as MMChargesArray.
                if (othercharge != -1)
                {
                    
                    Charge GetCharges = GenericLazyLoadingFrameDAL.Get<Charge>(othercharge, LoginDTO);

                    // A charge with an empty ChargeDetailArray adds nothing, so the header's
                    // charge array stays empty and MMHeadDocumentChargesId is not set later.
                    if (GetCharges.ChargeDetailArray.Count > 0)
                    {

                        int count = 1;

                        // Fetch Charges From the Biz Transaction Type
                        for (int GetChargesCount = 0; GetChargesCount < GetCharges.ChargeDetailArray.Count; GetChargesCount++)
                        {
                            //Set Header Detail Charge Array
                            MMChargesDTO MMChargesDTO = new MMChargesDTO();
                            MMChargesDTO.ChargeDetailContraAccountId = GetCharges.ChargeDetailArray[GetChargesCount].ContraAccount.Id;
                            MMChargesDTO.ChargeDetailFormulaId = GetCharges.ChargeDetailArray[GetChargesCount].Formula.Id;
                            MMChargesDTO.ChargeDetailId = GetCharges.ChargeDetailArray[GetChargesCount].Id;
                            MMChargesDTO.ChargeDetailPartyAccountId = GetCharges.ChargeDetailArray[GetChargesCount].PartyAccount.Id;
                            MMChargesDTO.ContraAccountId = GetCharges.ChargeDetailArray[GetChargesCount].ContraAccount.Id;
                            
                            MMChargesDTO.CurrencyId = -1;
                            MMChargesDTO.FormulaId = GetCharges.ChargeDetailArray[GetChargesCount].Formula.Id;
                            MMChargesDTO.PersonId = -1;
                            MMChargesDTO.MMChargesAmountPlus =0;
                            MMChargesDTO.MMChargesAmountMinus = 0;
                            MMChargesDTO.MMChargesCalculatedOn = 0;
                            MMChargesDTO.MMChargesCalculatedValue = 0;
                            MMChargesDTO.MMChargesFCCalculatedValue = 0;
                            // SlNo is narrowed to Int16; a value outside -32768..32767 makes
                            // Convert.ToInt16 throw OverflowException.
                            MMChargesDTO.MMChargesSlNo = Convert.ToInt16(GetCharges.ChargeDetailArray[GetChargesCount].SlNo);
                            count++;
                            
                            MMChargesDTOByTransactionType.Add(MMChargesDTO);
                           
                        }
                    }

                }

                // Unlike the document charges, these templates also carry the formula name and
                // expression, the operation type and the account type/merge flags. They are the
                // inputs DetailChargesPostingForAsynchMM evaluates per detail line.
                if (additionalcharge != -1)
                {

                    Charge GetCharges = GenericLazyLoadingFrameDAL.Get<Charge>(additionalcharge, LoginDTO);

                    if (GetCharges.ChargeDetailArray.Count > 0)
                    {

                        int count = 1;

                        // Fetch Charges From the Biz Transaction Type
                        for (int GetChargesCount = 0; GetChargesCount < GetCharges.ChargeDetailArray.Count; GetChargesCount++)
                        {
                            //Set Header Detail Charge Array
                            MMChargesDTO MMChargesDTO = new MMChargesDTO();
                            MMChargesDTO.ChargeDetailContraAccountId = GetCharges.ChargeDetailArray[GetChargesCount].ContraAccount.Id;
                            MMChargesDTO.ChargeDetailFormulaId = GetCharges.ChargeDetailArray[GetChargesCount].Formula.Id;
                            MMChargesDTO.ChargeDetailId = GetCharges.ChargeDetailArray[GetChargesCount].Id;
                            MMChargesDTO.ChargeDetailPartyAccountId = GetCharges.ChargeDetailArray[GetChargesCount].PartyAccount.Id;
                            MMChargesDTO.ContraAccountId = GetCharges.ChargeDetailArray[GetChargesCount].ContraAccount.Id;

                            MMChargesDTO.CurrencyId = -1;
                            MMChargesDTO.FormulaId = GetCharges.ChargeDetailArray[GetChargesCount].Formula.Id;
                            MMChargesDTO.FormulaName = GetCharges.ChargeDetailArray[GetChargesCount].Formula.Name;
                            MMChargesDTO.FormulaExpression = GetCharges.ChargeDetailArray[GetChargesCount].Formula.Expression;
                            MMChargesDTO.PersonId = -1;
                            MMChargesDTO.ChargeDetailOperationType = GetCharges.ChargeDetailArray[GetChargesCount].OperationType;
                            MMChargesDTO.ChargeDetailContraAccountType = GetCharges.ChargeDetailArray[GetChargesCount].ContraAccountType;
                            MMChargesDTO.ChargeDetailContraAccountMerge = GetCharges.ChargeDetailArray[GetChargesCount].ContraAccountMerge;
                            MMChargesDTO.ChargeDetailPartyAccountType = GetCharges.ChargeDetailArray[GetChargesCount].PartyAccountType;
                            MMChargesDTO.ChargeDetailPartyAccountMerge = GetCharges.ChargeDetailArray[GetChargesCount].PartyAccountMerge;
                            
                            MMChargesDTO.MMChargesAmountPlus = 0;
                            MMChargesDTO.MMChargesAmountMinus = 0;
                            MMChargesDTO.MMChargesCalculatedOn = 0;
                            MMChargesDTO.MMChargesCalculatedValue = 0;
                            MMChargesDTO.MMChargesFCCalculatedValue = 0;
                            MMChargesDTO.MMChargesSlNo = Convert.ToInt16(GetCharges.ChargeDetailArray[GetChargesCount].SlNo);
                            MMChargesDTO.InputDataFieldType = GetCharges.ChargeDetailArray[GetChargesCount].InputDataFieldType;
                            // InputDataFieldId names the add-on field whose value feeds the
                            // charge; -1 means none, and the name lookup below is skipped.
                            MMChargesDTO.GenChargeDetailInputId = GetCharges.ChargeDetailArray[GetChargesCount].InputDataFieldId;

                            

                            // For duty-table inputs, the add-on field id is resolved to its field
                            // name in MADDONFIELDS. Only the first row is used; if no row matches,
                            // ChargeDetailInputName stays unset.
                            if (GetCharges.ChargeDetailArray[GetChargesCount].InputDataFieldType == "DutyTable" && GetCharges.ChargeDetailArray[GetChargesCount].InputDataFieldId != -1)
                            {
                                string strQuery = "SELECT FIELDNAME AS AddOnFieldFieldName " +
                                         " FROM MADDONFIELDS WHERE ADDONFIELDID=" + GetCharges.ChargeDetailArray[GetChargesCount].InputDataFieldId.ToString();


                                List<AddOnFieldDTO> AddOnFieldDTO =
                                      GenericLazyLoadingFrameDAL.ExceuteSelectQuery<AddOnFieldDTO>(strQuery, LoginDTO);
                                if (AddOnFieldDTO.Count != 0)
                                {
                                    MMChargesDTO.ChargeDetailInputName = AddOnFieldDTO[0].AddOnFieldFieldName;
                                }
                            }
                          
                            count++;

                            MMChargesDTOByCalClientAddition.Add(MMChargesDTO);

                        }
                    }

                }
                
            }


            #endregion

          

            #region " Header Object Initialization "
            // MMHeadTunedDTOs holds one header per group before its details are attached;
            // MMTunedDTOs receives the finished headers that are later saved.
            List<MMHeadDTO> MMHeadTunedDTOs = new List<MMHeadDTO>();
            List<MMHeadDTO> MMTunedDTOs = new List<MMHeadDTO>();

            List<MMHeadDTO> TempMMHeadTunedDTO = new List<MMHeadDTO>();


            List<MMDetailDTO> MMDetailDTOs = new List<MMDetailDTO>();
            List<CustomMMFormationDTO> localCustomMMFormationDTOs = new List<CustomMMFormationDTO>();

            #endregion

            #region "MM Detail Record Creation"
                               
            // Runs across all input rows, so detail serial numbers here are global; they are
            // renumbered per header just before saving.
            int SlNo = 1;

            // Builds one detail per input row in input order, regardless of grouping. Grouping
            // happens later by matching department ids.
            for (int CustomMMFormationDTOsCount = 0; CustomMMFormationDTOsCount < CustomMMFormationDTOs.Count; CustomMMFormationDTOsCount++)
            {
               
                MMDetailDTO MMDetailDTO = new MMDetailDTO();

                MMDetailDTO.MMDetailSlNo = Convert.ToInt16(SlNo);

                MMDetailDTO.ItemId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].ItemId;
                MMDetailDTO.ItemCode = CustomMMFormationDTOs[CustomMMFormationDTOsCount].ItemCode;
                MMDetailDTO.ItemName = CustomMMFormationDTOs[CustomMMFormationDTOsCount].ItemName;

                MMDetailDTO.MMDetailProductDescription = CustomMMFormationDTOs[CustomMMFormationDTOsCount].ItemName;
                MMDetailDTO.TransactionCurrencyId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].CurrencyId;
                // Remembers this row's currency for the header; only the last row's value survives
                // the loop.
                transactioncurrencyId = MMDetailDTO.TransactionCurrencyId;

                MMDetailDTO.SKUId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].SKUId;
                MMDetailDTO.MMDDepartmentId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].DepartmentId;

                MMDetailDTO.TempSoDocumentId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].SoDocumentId;
                MMDetailDTO.DocumentPartyId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].PartyId;


                // The single Quantity value fills the good, actual and transaction quantities
                // alike, and the stock UOM is used as both the rate UOM and the transaction UOM.
                MMDetailDTO.MMDetailGoodQuantity = Convert.ToDouble(CustomMMFormationDTOs[CustomMMFormationDTOsCount].Quantity);

                MMDetailDTO.MMDetailActualQuantity = Convert.ToDouble(CustomMMFormationDTOs[CustomMMFormationDTOsCount].Quantity);
                MMDetailDTO.MMDetailTransactionActualQuantity = Convert.ToDouble(CustomMMFormationDTOs[CustomMMFormationDTOsCount].Quantity);
                MMDetailDTO.MMDetailTransactionQuantity = Convert.ToDouble(CustomMMFormationDTOs[CustomMMFormationDTOsCount].Quantity);


                MMDetailDTO.TransactionRateUOMId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].StockUOMId;
                MMDetailDTO.TransactionUOMId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].StockUOMId;

                // The input Rate is stored as the base, foreign-currency and transaction rate
                // alike. Conversion starts at 1 and is replaced only when an exchange row is
                // found.
                MMDetailDTO.MMDetailRate = Convert.ToDouble(CustomMMFormationDTOs[CustomMMFormationDTOsCount].Rate);
                MMDetailDTO.MMDetailRateFC = Convert.ToDouble(CustomMMFormationDTOs[CustomMMFormationDTOsCount].Rate);
                MMDetailDTO.MMDetailTransactionRate = Convert.ToDouble(CustomMMFormationDTOs[CustomMMFormationDTOsCount].Rate);
                MMDetailDTO.MMDetailTransactionCurrencyConversion = 1;

                // Finds the rate from the unit's base currency to this row's currency dated on or
                // before the billing date. It is ordered newest first so that element 0 is the
                // most recent applicable rate. Example: rows dated the 1st and the 10th with
                // HeadDate the 5th give the 1st's rate.
                string strQuery22z = "SELECT exc.CONVERSIONRATE as TempExchangeConversionRate " +

                       " FROM   MEXCHANGE exc " +

                       " WHERE  1 = 1 " +
                       " AND  exc.BASECURRENCYID=" + CurrencyId.ToString() +
                    " AND exc.CURRENCYID =" + CustomMMFormationDTOs[CustomMMFormationDTOsCount].CurrencyId.ToString() +
                    " AND exc.EXCHANGEDATE <= '" + HeadDate.ToString("yyyy/MM/dd") + "' " +
                       " order by exc.EXCHANGEDATE desc ";


                List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO> ExchangeDTO22z = GenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO>(strQuery22z, LoginDTO, -1, -1, true);
                // With no matching exchange row, the conversion stays 1 and the foreign and base
                // values come out equal.
                if (ExchangeDTO22z.Count > 0)
                {
                    MMDetailDTO.MMDetailTransactionCurrencyConversion = Convert.ToDouble(ExchangeDTO22z[0].TempExchangeConversionRate);
                }

                MMDetailDTO.MMDetailRateConversion = 1;


                    MMDetailDTO.MMDetailDetailChargesId = additionalcharge;
                 
                    // Example: quantity 10 and rate 2.5 at conversion 80 give a basic value of
                    // 2000.00. The FC value on the next line is 25, and unlike the basic value it
                    // is not rounded.
                    MMDetailDTO.MMDetailItemBasicValue = (MMDetailDTO.MMDetailGoodQuantity) *
                            MMDetailDTO.MMDetailRate * MMDetailDTO.MMDetailTransactionCurrencyConversion;

                    MMDetailDTO.MMDetailItemBasicValue = Math.Round(MMDetailDTO.MMDetailItemBasicValue, 2);
                    MMDetailDTO.MMDetailItemBasicValueFC = (MMDetailDTO.MMDetailGoodQuantity) *
                            MMDetailDTO.MMDetailRate;

                    // Net and gross start equal to basic; the header loop later recomputes both
                    // once the detail charges are posted.
                    MMDetailDTO.MMDetailItemNetValue = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemNetValueFC = MMDetailDTO.MMDetailItemBasicValueFC;

                    MMDetailDTO.MMDetailItemGrossValue = MMDetailDTO.MMDetailItemBasicValue;
                    MMDetailDTO.MMDetailItemGrossValueFC = MMDetailDTO.MMDetailItemBasicValueFC;


                    MMDetailDTO.MMDetailRemarks = "";

                    
                    // The account comes from the input row. The bill-to and ship-to addresses are
                    // set to -1, as no address is chosen at this stage.
                    MMDetailDTO.AccountId = CustomMMFormationDTOs[CustomMMFormationDTOsCount].AccountId;

                  

                    MMDetailDTO.MMDetailDetailChargesId = additionalcharge;

                    MMDetailDTO.DocumentBillToAddressId = -1;
                    MMDetailDTO.DocumentShipToAddressId = -1;
                    


                   

                    MMDetailDTOs.Add(MMDetailDTO);

                    SlNo = SlNo + 1;

               


            }

            // Commits the first session after the lookups. The posting calls in the header loop
            // still use this same object afterwards.
            GenericLazyLoadingFrameDAL.Commit();
           
            #endregion

            #region " Header Record Creation"

            // Only "DEPARTMENT" is handled, and the comparison is case-sensitive. For any other
            // GroupBy the list stays empty, no headers are formed and the method ends in the
            // ValidationFaliedException below.
            if (GroupBy == "DEPARTMENT")
            {
                 // Grouping on DepartmentId and keeping First() means each header's party, branch,
                 // reference number, SO document and duty type come from the first input row of
                 // that department. Example: rows for department 4 with parties 10 then 12 yield
                 // one header for party 10.
                 localCustomMMFormationDTOs = CustomMMFormationDTOs.GroupBy(Current => new {Current.DepartmentId }).Select(DepartmentId => DepartmentId.First()).ToList();
            }
         
            

            for (int customMMFormationDTOsCount = 0; customMMFormationDTOsCount < localCustomMMFormationDTOs.Count; customMMFormationDTOsCount++)
            {
               
                MMHeadDTO MMHeadDTO = new MMHeadDTO();



                MMHeadDTO.MMHeadDate = HeadDate;
                MMHeadDTO.MMHeadNumber = "";
                // This currency is overwritten further down by transactioncurrencyId, so the final
                // header currency is the last input row's currency.
                MMHeadDTO.CurrencyId = localCustomMMFormationDTOs[customMMFormationDTOsCount].CurrencyId;
                MMHeadDTO.MMHeadCurrencyConversion = 1;
                MMHeadDTO.MMHeadReferenceNumber = "";
                MMHeadDTO.MMHeadReferenceDate = HeadDate;
                MMHeadDTO.MMHeadPartyReferenceNumber = "";
                MMHeadDTO.MMHeadPartyReferenceNumber = localCustomMMFormationDTOs[customMMFormationDTOsCount].PartyReferenceNo;
                MMHeadDTO.DepartmentId = localCustomMMFormationDTOs[customMMFormationDTOsCount].DepartmentId;
                MMHeadDTO.MMHeadPartyReferenceDate = HeadDate;
                MMHeadDTO.PartyId = localCustomMMFormationDTOs[customMMFormationDTOsCount].PartyId;
                MMHeadDTO.PartyBranchId = localCustomMMFormationDTOs[customMMFormationDTOsCount].PartyBranchId;
                MMHeadDTO.TempSoDocumentId = localCustomMMFormationDTOs[customMMFormationDTOsCount].SoDocumentId;
                MMHeadDTO.TmpDocumentDetailIds = localCustomMMFormationDTOs[customMMFormationDTOsCount].DocumentDetailIds;
                MMHeadDTO.DutyTransactionTypeId = localCustomMMFormationDTOs[customMMFormationDTOsCount].DutyTransactionTypeId;
                // Both the duty and the tax transaction type are taken from the row's
                // DutyTransactionTypeId.
                MMHeadDTO.TaxTransactionTypeId = localCustomMMFormationDTOs[customMMFormationDTOsCount].DutyTransactionTypeId;

                // The incharge from the criteria takes precedence; with no inchargeid field
                // (UserId still 0), the logged-in user is used.
                if (UserId == 0)
                {
                    MMHeadDTO.InchargeId = LoginDTO.UserId;
                }
                else
                {
                    MMHeadDTO.InchargeId = UserId;
                }

                // Marks the header as a bulk import before it is passed to Save.
                MMHeadDTO.BulkImport = true;

               

                // Reads the party's sales payment term and terms set for the working unit; with no
                // row, both header fields keep their defaults.
                string strQuery22c = "select SALESTERMSSETID as SalesTermsSetId,SALESPAYMENTTERMID as SalesPaymentTermId from MPARTYACCOUNTOU where PARTYID=" + MMHeadDTO.PartyId.ToString() + " and OUID=" + LoginDTO.WorkOUId.ToString();

                List<PartyOUDTO> PartyOUDTO1 = GenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<PartyOUDTO>(strQuery22c, LoginDTO, -1, -1, true);
                if ((PartyOUDTO1.Count) > 0)
                {
                    MMHeadDTO.PaymentTermId = PartyOUDTO1[0].SalesPaymentTermId;
                    MMHeadDTO.TermsSetId = PartyOUDTO1[0].SalesTermsSetId;
                }


                // referencenumber and Remarks are still the empty strings set at the start, so
                // both header fields end up empty.
                MMHeadDTO.MMHeadReferenceNumber = referencenumber;
                MMHeadDTO.MMHeadRemarks = Remarks;
                MMHeadDTO.MMHeadCurrencyConversion = 1;
                MMHeadDTO.CurrencyId = transactioncurrencyId;

                // Same latest-rate-on-or-before lookup as for the details, but for
                // transactioncurrencyId. The header's conversion therefore matches the conversion
                // of details in the last row's currency.
                string strQuery22za = "SELECT exc.CONVERSIONRATE as TempExchangeConversionRate " +

                       " FROM   MEXCHANGE exc " +

                       " WHERE  1 = 1 " +
                       " AND  exc.BASECURRENCYID=" + CurrencyId.ToString() +
                    " AND exc.CURRENCYID =" + transactioncurrencyId.ToString() +
                     " AND exc.EXCHANGEDATE <= '" + HeadDate.ToString("yyyy/MM/dd") + "' " +
                       " order by exc.EXCHANGEDATE desc ";


                List<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO> ExchangeDTO22za = GenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<Evrenia.AdminDAL.DTO.Currency.ExchangeDTO>(strQuery22za, LoginDTO, -1, -1, true);
                if (ExchangeDTO22za.Count > 0)
                {
                    MMHeadDTO.MMHeadCurrencyConversion = Convert.ToDouble(ExchangeDTO22za[0].TempExchangeConversionRate);
                }


                    MMHeadTunedDTOs.Add(MMHeadDTO);

               
            }
            #endregion

            #region "Detail Record"

            // Each pass finishes one header: it attaches its details, resolves its duty table,
            // posts detail charges, rolls up totals and queues the header for saving.
            for (int customMMFormationDTOsCount = 0; customMMFormationDTOsCount < MMHeadTunedDTOs.Count; customMMFormationDTOsCount++)
            {
                // Replaced by the stored header once a department match is found; each header was
                // built from a row of its own department, so in DEPARTMENT mode at least one
                // detail always matches.
                MMHeadDTO MMHeadTunedDTO = new MMHeadDTO();
                
                 List<MMDetailDTO> localMMDetailDTOs = new List<MMDetailDTO>();

                 if (MMChargesDTOByTransactionType.Count > 0)
                 {
                     // adding MM Charges to MM Head
                     MMHeadTunedDTOs[customMMFormationDTOsCount].MMChargesArray = MMChargesDTOByTransactionType;

                     MMHeadTunedDTOs[customMMFormationDTOsCount].MMHeadDocumentChargesId = othercharge;
                 }

                // Totals are summed in decimal and converted back to double only when written to
                // the header.
                decimal TotalQuantity = 0;
                decimal TotalItemBasicValue = 0;
                decimal TotalItemBasicValueFC = 0;
                decimal TotalItemGrossValue = 0;
                decimal TotalItemGrossValueFC = 0;
                decimal TotalItemNetValue = 0;
                decimal TotalItemNetValueFC = 0;

                decimal TotalItemAmountPlus = 0;
                decimal TotalItemAmountMinus = 0;

                // Collects the details whose MMDDepartmentId equals the header's DepartmentId.
                // Details keep their global serial numbers at this point.
                for (int CustomMMFormationDTOsCount = 0; CustomMMFormationDTOsCount < MMDetailDTOs.Count; CustomMMFormationDTOsCount++)
                {
                    if (GroupBy == "DEPARTMENT")
                    {
                        if (MMHeadTunedDTOs[customMMFormationDTOsCount].DepartmentId == MMDetailDTOs[CustomMMFormationDTOsCount].MMDDepartmentId)
                        {
                            localMMDetailDTOs.Add(MMDetailDTOs[CustomMMFormationDTOsCount]);

                            MMHeadTunedDTO = MMHeadTunedDTOs[customMMFormationDTOsCount];
                        }
                    }
                }


                    MMHeadTunedDTO.MMDetailArray = localMMDetailDTOs;

                    DutyTableDetailAddOn DutyTableDetailAddOns = new DutyTableDetailAddOn();

                    dynamic dutyTableMMHeadFormat = null;

                    // Finds the duty transaction type linked to the party's tax type for the
                    // working unit and this transaction class. The named placeholders are filled
                    // by text replacement with the numeric ids.
                    string strQuery22plk = "SELECT \r\n" +
                        "              f.TRANSACTIONTYPEID as Id\r\n" +
                        "        FROM   mpartyaccountou a,\r\n" +
                        "               mparty b,\r\n               MPARTYTAXTYPE c,\r\n               MPARTYTAXTYPEDETAIL d,mpartyBRANCH e, MTRANSACTIONTYPE f\r\n        WHERE  A.partyid = b.partyid\r\n               AND A.taxtypeid = c.PARTYTAXTYPEID\r\n               " +
                        "AND c.PARTYTAXTYPEID = d.PARTYTAXTYPEID and a.partybranchid=e.partybranchid and d.DUTYTRANSACTIONTYPEID=f.TRANSACTIONTYPEID\r\n               AND a.ouid =:ouid\r\n               " +
                        "AND d.BIZTRANSACTIONCLASSID = :biztransactionclassid\r\n               and b.PARTYID =:partyid\r\n";



                    strQuery22plk = strQuery22plk.Replace(":ouid", LoginDTO.WorkOUId.ToString() ?? "");
                    strQuery22plk = strQuery22plk.Replace(":biztransactionclassid", BIZTransactionClassId.ToString() ?? "");
                    strQuery22plk = strQuery22plk.Replace(":partyid", MMHeadTunedDTO.PartyId.ToString() ?? "");

                    List<TransactionTypePicklistDTO> TempTransactionTypePickLists = GenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<TransactionTypePicklistDTO>(strQuery22plk, LoginDTO, -1, -1, true);

                    // With no duty transaction type, or no duty table row for it below,
                    // dutyTableMMHeadFormat stays null and that null is passed to the charge
                    // posting.
                    if (TempTransactionTypePickLists.Count > 0)
                    {




                        string strQuery22pwlT = "Select\r\n                distinct dtl\r\n            from  \r\n                DutyTableDetailAddOn dutytabledetailaddon,DutyTableDetail dtl\r\n            where  \r\n                1=1@  and dutytabledetailaddon.Id =:dutytabledetailid and dtl.Id=dutytabledetailaddon.Id \r\n";

                        // Replaces the add-on id condition with a filter on the found duty
                        // transaction type. Only the first transaction type row is used.
                        strQuery22pwlT = strQuery22pwlT.Replace("and dutytabledetailaddon.Id =:dutytabledetailid", " and dtl.TransactionType.Id=" + TempTransactionTypePickLists[0].Id.ToString());

                        IList<DutyTableDetail> DutyTableDetails = GenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<DutyTableDetail>(strQuery22pwlT, LoginDTO);

                        if (DutyTableDetails.Count > 0)
                        {
                            // Takes the first add-on of the first duty table detail. Serializing
                            // it and deserializing it back yields a DutyTableDetailAddOn built
                            // from JSON rather than the loaded instance.
                            string strDutyTable = CommonFunctionFrameDAL.SerializeJosn(DutyTableDetails[0].DutyTableDetailAddOn[0]);

                            strDutyTable = CommonFunctionFrameDAL.SerializeJosn(DutyTableDetails[0].DutyTableDetailAddOn[0]);

                            DutyTableDetailAddOns = CommonFunctionFrameDAL.JsonDeserializerString<DutyTableDetailAddOn>(strDutyTable);

                            // GetAddon is copied into FeAddon, which is then parsed as an untyped
                            // object. The result is passed to DetailChargesPostingForAsynchMM as
                            // the duty-table format.
                            DutyTableDetailAddOns.FeAddon = DutyTableDetailAddOns.GetAddon;

                            dutyTableMMHeadFormat = CommonFunctionFrameDAL.JsonDeserializerString(DutyTableDetailAddOns.FeAddon, typeof(object));
                           
                        }

                    }

                    // Charge posting goes through a fresh MMHeadLib instance. It is given the
                    // additional-charge templates, the duty format and the current session. When
                    // no additional charge is configured, the details keep whatever MMChargesArray
                    // they already have.
                    IMMHeadLib dutyTableLib = new MMHeadLib();
                    for (int detailCount = 0; detailCount < MMHeadTunedDTO.MMDetailArray.Count; detailCount++)
                    {
                        if (additionalcharge != -1)
                            MMHeadTunedDTO.MMDetailArray[detailCount].MMChargesArray = dutyTableLib.DetailChargesPostingForAsynchMM(MMHeadTunedDTO.MMDetailArray[detailCount], MMChargesDTOByCalClientAddition, dutyTableMMHeadFormat, LoginDTO, GenericLazyLoadingFrameDAL);

                    }


                    for (int detailCount = 0; detailCount < MMHeadTunedDTO.MMDetailArray.Count; detailCount++)
                    {

                        // The totals sum the quantity and basic values as built in the detail
                        // loop. The gross and net values are recomputed per detail before being
                        // added.
                        TotalQuantity = TotalQuantity + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailGoodQuantity);
                        TotalItemBasicValue = TotalItemBasicValue + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemBasicValue);
                        TotalItemBasicValueFC = TotalItemBasicValueFC + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemBasicValueFC);



                        decimal currentItemAmountplus = 0;
                        decimal currentItemAmountMinus = 0;
                        // A detail's plus and minus amounts are the sums of MMChargesAmountPlus
                        // and MMChargesAmountMinus across all its posted charges.
                        for (int detailCharges = 0; detailCharges < MMHeadTunedDTO.MMDetailArray[detailCount].MMChargesArray.Count; detailCharges++)
                        {


                            currentItemAmountplus = currentItemAmountplus + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMChargesArray[detailCharges].MMChargesAmountPlus);
                            currentItemAmountMinus = currentItemAmountMinus + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMChargesArray[detailCharges].MMChargesAmountMinus);

                        }

                        MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemPlus = Convert.ToDouble(currentItemAmountplus);
                        MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemMinus = Convert.ToDouble(currentItemAmountMinus);

                        // Gross = basic + charges plus − charges minus. Example: basic 2000 with
                        // plus 180 and minus 50 gives 2130; at conversion 80, GrossValueFC is 2130
                        // / 80 = 26.625.
                        MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemGrossValue =
                            MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemBasicValue +
                            MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemPlus -
                            MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemMinus;
                        MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemGrossValueFC = MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemGrossValue / MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailTransactionCurrencyConversion;

                        // MotherPlus and MotherMinus are not set in this method, so net differs
                        // from gross only if those fields carry values from elsewhere. The FC
                        // value again divides by the detail's conversion.
                        MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemNetValue =
                                                MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemGrossValue +
                                                MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemMotherPlus -
                                                MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemMotherMinus;

                        MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemNetValueFC = MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemNetValue / MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailTransactionCurrencyConversion;



                        TotalItemNetValue = TotalItemNetValue + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemNetValue);
                        TotalItemNetValueFC = TotalItemNetValueFC + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemNetValueFC);

                        TotalItemGrossValue = TotalItemGrossValue + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemGrossValue);
                        TotalItemGrossValueFC = TotalItemGrossValueFC + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemGrossValueFC);

                        TotalItemAmountPlus = TotalItemAmountPlus + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemPlus);
                        TotalItemAmountMinus = TotalItemAmountMinus + Convert.ToDecimal(MMHeadTunedDTO.MMDetailArray[detailCount].MMDetailItemMinus);

                    }

                    // Header totals are the sums across this header's details only, so each
                    // department's document carries its own totals.
                    MMHeadTunedDTO.MMHeadTotalItemAmountPlus = Convert.ToDouble(TotalItemAmountPlus);
                    MMHeadTunedDTO.MMHeadTotalItemAmountMinus = Convert.ToDouble(TotalItemAmountMinus);

                    MMHeadTunedDTO.MMHeadTotalQuantity = Convert.ToDouble(TotalQuantity);
                    MMHeadTunedDTO.MMHeadTotalItemBasicValue = Convert.ToDouble(TotalItemBasicValue);
                    MMHeadTunedDTO.MMHeadTotalItemBasicValueFC = Convert.ToDouble(TotalItemBasicValueFC);

                    MMHeadTunedDTO.MMHeadTotalItemGrossValue = Convert.ToDouble(TotalItemGrossValue);
                    MMHeadTunedDTO.MMHeadTotalItemGrossValueFC = Convert.ToDouble(TotalItemGrossValueFC);

                    MMHeadTunedDTO.MMHeadTotalNetValue = Convert.ToDouble(TotalItemNetValue);
                    MMHeadTunedDTO.MMHeadTotalNetValueFC = Convert.ToDouble(TotalItemNetValueFC);


                    // Copies the header-level context: the transaction type, the unit and period
                    // from the login, status and version 1, and the transaction type's store as
                    // both the store and the from-store.
                    MMHeadTunedDTO.BizTransactionTypeId = bizTransactionTypeId;
                    MMHeadTunedDTO.OUId = LoginDTO.WorkOUId;
                    MMHeadTunedDTO.MMHeadPeriodId = LoginDTO.WorkPeriodId;
                    MMHeadTunedDTO.MMHeadStatus = 1;
                    MMHeadTunedDTO.MMHeadVersion = 1;
                    MMHeadTunedDTO.StoreId = StoreId;

                    // The ship-to party and branch are the billing party and branch.
                    MMHeadTunedDTO.ShipToPartyId = MMHeadTunedDTO.PartyId;
                    MMHeadTunedDTO.ShipToPartyBranchId = MMHeadTunedDTO.PartyBranchId;


                    MMHeadTunedDTO.FromStoreId = StoreId;
                    // PostType comes from the transaction type's AccountPostType and must lie in
                    // 0..255 for Convert.ToByte.
                    MMHeadTunedDTO.IsAccountPosting = Convert.ToByte(PostType);

                   
                    MMTunedDTOs.Add(MMHeadTunedDTO);
                

            }
            #endregion

            // Saving uses a new session with the same login settings. The catch block now rolls
            // back this one, not the session used for lookups and posting.
            GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);

            #region "Record Save"
            if (MMTunedDTOs.Count != 0)
            {

                
                // Each header is saved separately. Save receives the total header count and the
                // current index, so it can tell where it is in the batch.
                for (int count = 0; count < MMTunedDTOs.Count; count++)
                {
                   
                    // Renumbers details from 1 within each header. Example: global serials 2 and 4
                    // in one department become 1 and 2.
                    int detailSlNo = 1;
                    for (int countdetail = 0; countdetail < MMTunedDTOs[count].MMDetailArray.Count; countdetail++)
                    {
                        MMTunedDTOs[count].MMDetailArray[countdetail].MMDetailSlNo = Convert.ToInt16(detailSlNo);
                        detailSlNo++;
                    }

                    // Save is given the result of GenericConversionPocoToDToFast rather than the
                    // list element itself.
                    MMHeadDTO MMTunedDTOs1 = CommonFunctionFrameDAL.GenericConversionPocoToDToFast<MMHeadDTO>(MMTunedDTOs[count]);

                    MMHeadTunedBLL.Save(MMTunedDTOs1, LoginDTO, GenericLazyLoadingFrameDAL, false,MMTunedDTOs.Count,count);
                   
                }
              

            }
            else
            {
                // The raw input rows are serialized into the exception message, so the failing
                // import can be inspected from the error alone.
                string Temp = CommonFunctionFrameDAL.SerializeJson<List<CustomMMFormationDTO>>(CustomMMFormationDTOs);
                throw new ValidationFaliedException("No MM records are formed.Please check with Administrator."+ Temp);
            }

            // All headers are committed together after the loop; a failure in any Save rolls back
            // this session in the catch block.
            GenericLazyLoadingFrameDAL.Commit();
            #endregion

            return true;
            }
            catch (Exception ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // The locals are cleared whether the method returns or throws; nothing here closes
                // or disposes the sessions.
                LocalLoginDTO = null;
                GenericLazyLoadingFrameDAL = null;
                MMHead = null;
                CommonFunctionFrameDAL = null;
                FillEventLogDTO = null;
                MMHeadTunedBLL = null;
            }
        }
    
     }
}
