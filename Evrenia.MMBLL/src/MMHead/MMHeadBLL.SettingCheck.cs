/*
 * Validates a material-management document against the checking settings stored for its business
 * transaction type. It returns true when every check passes and throws MethodNotAllowedException
 * with a user-facing message when one fails. The settings list is loaded once and drives
 * credit-limit, party-reference-duplicate and schedule-date checks. It is then read again for the
 * production ceiling used by negative stock posting. The PREVPROD setting sits between these two
 * stages: a detail type of 0 returns before any quantity ceilings are tested. Every database
 * lookup goes through the GenericLazyReadOnly reader, using SQL text built from DTO fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Oracle.DataAccess.Client;
using Evrenia.AdminDAL.CustomeCode.CheckingSettingDAL;
using Evrenia.AdminDAL.DTO.CheckingSetting;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AccountsDAL.CustomCode.AccountBalances;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AdminDAL.DTO.OrganizationUnit;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.AccountsDAL.DTO.PartyOU;
using TalraVia.DTO.Production;
using TalraVia.DTO.Item;
using TalraVia.DTO.Indent;


namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// The method has no path that returns false; the outcome is either true or an exception.
        /// Only BIZTransactionTypes[0] is read, so the list needs at least one entry.
        /// GenericLazyReadOnly runs every raw SQL lookup, so callers must pass it whenever an
        /// enabled setting or a stock branch that queries can be reached.
        /// </summary>
        public bool CheckingSettingMM(MMHeadDTO MMHeadDTO, IList<BIZTransactionType> BIZTransactionTypes, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazyReadOnly = null)
        {
            // CommonFunction is needed only to turn the document date into an epoch value for the
            // balance criteria; the finally block releases the reference.
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            // CheckingSettingDAL reads the checking-setting rows that switch each check on; it is
            // used once, below.
            ICheckingSettingDAL CheckingSettingDAL = new CheckingSettingDAL();
            try
            {
                // StockCheck starts at 1 so that, when no PREVPROD row exists, the early return
                // after the setting checks is skipped and the stock checks still run. A PREVPROD
                // row copies its detail type here, and a type of 0 skips all quantity ceilings.
                Int32 StockCheck = 1;
                Int32 BizTransactionClassId = BIZTransactionTypes[0].BIZTransactionTypeClassId;
                List<AttributesCriteriaDTO> AttributesCriteriaList = new List<AttributesCriteriaDTO>();
                List<SectionCriteriaDTO> SectionCriteriaList = new List<SectionCriteriaDTO>();
                CriteriaDTO CriteriaDTO = new CriteriaDTO();
                AttributesCriteriaDTO AttributesCriteria = new AttributesCriteriaDTO();

                // Settings are filtered by the transaction class of the first transaction type.
                AttributesCriteria = new AttributesCriteriaDTO();
                AttributesCriteria.FieldName = "BIZTransactionClassId";
                AttributesCriteria.OperationType = CriteriaDTO.OperationType.EqualTo;
                AttributesCriteria.FieldValue = BIZTransactionTypes[0].BIZTransactionTypeClassId;
                AttributesCriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaList.Add(AttributesCriteria);

                // The type id is joined to the class filter with And inside one section, so only
                // settings defined for this exact class and type pair are returned.
                AttributesCriteria = new AttributesCriteriaDTO();
                AttributesCriteria.FieldName = "BIZTransactionTypeId";
                AttributesCriteria.OperationType = CriteriaDTO.OperationType.EqualTo;
                AttributesCriteria.FieldValue = BIZTransactionTypes[0].Id;
                AttributesCriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                AttributesCriteriaList.Add(AttributesCriteria);

                SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteriaList;
                SectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.None;
                SectionCriteriaList.Add(SectionCriteriaDTO);

                CriteriaDTO.SectionCriteriaList = SectionCriteriaList;

                // This list is read twice: here for the setting checks, and later in the negative
                // stock branch for the PREVPROD type. An empty list skips every setting check and
                // the negative-stock ceilings, but the positive-stock ceilings still run.
                List<CheckingSettingDetailDTO> CheckingSettingDetailDTO = CheckingSettingDAL.GetCheckingSettingDetail(CriteriaDTO, LoginDTO);
                // With no settings rows, none of the flags below are set, and control goes
                // straight to the StockCheck test.
                if (CheckingSettingDetailDTO.Count != 0)
                {
                    // Each check starts as "no row found" (1 or -1). A matching code sets the flag
                    // to 0 and records the row's detail type, and only a detail type of 2 later
                    // makes a check enforce.
                    Int32 CreditLimitCheck = 1; Int32 ProceedCheckingType = -1;
                    Int32 BankBranchCheck = 1;
                    Int32 BankBranchCheckType = -1;
                    Int32 PartyReferenceNumberCheck = 1;
                    Int32 PartyReferenceNumberCheckType = -1;
                    Int32 ScheduleVarianceDateCheck = -1;
                    Int32 ScheduleVarianceType = -1;
                    // Rows are scanned in list order. If two rows carry the same code, the later
                    // row's detail type overwrites the earlier one.
                    for (int Counter = 0; Counter < CheckingSettingDetailDTO.Count; Counter++)
                    {
                        if (CheckingSettingDetailDTO[Counter].CheckingCode == "CRLIMIT")
                        {
                            CreditLimitCheck = 0;
                            ProceedCheckingType = CheckingSettingDetailDTO[Counter].CheckingSettingDetailType;

                        }

                        if (CheckingSettingDetailDTO[Counter].CheckingCode == "PREVPROD")
                        {
                            // PREVPROD only changes StockCheck here. Its detail type is looked up
                            // again from the same list in the negative stock branch.
                            StockCheck = CheckingSettingDetailDTO[Counter].CheckingSettingDetailType;

                        }

                        if (CheckingSettingDetailDTO[Counter].CheckingCode == "BNKBRNC")
                        {
                            BankBranchCheck = 0;
                            BankBranchCheckType = CheckingSettingDetailDTO[Counter].CheckingSettingDetailType;
                        }

                        // The duplicate-reference check is switched on here, but it is applied
                        // only to new documents that have a party (see below).
                        if (CheckingSettingDetailDTO[Counter].CheckingCode == "PARTYREFNODUPLICHECK")
                        {
                            PartyReferenceNumberCheck = 0;
                            PartyReferenceNumberCheckType = CheckingSettingDetailDTO[Counter].CheckingSettingDetailType;

                        }

                        // The schedule-date check compares each allotted line's schedules with the
                        // document's party reference date.
                        if (CheckingSettingDetailDTO[Counter].CheckingCode == "SCHVARDATECHK")
                        {
                            ScheduleVarianceDateCheck = 0;
                            ScheduleVarianceType = CheckingSettingDetailDTO[Counter].CheckingSettingDetailType;
                        }


                    }
                    if (CreditLimitCheck == 0)
                    {
                        // A CRLIMIT row with any detail type other than 2 leaves the limits
                        // untested.
                        if (ProceedCheckingType == 2)
                        {
                            string PartyName = MMHeadDTO.PartyName;
                            Int32 CreditAccountId = -1;
                            // This reads the party's linked ledger account. If there is no row,
                            // CreditAccountId stays -1 and the balance lookup below runs with -1,
                            // which normally finds nothing and leaves PrevBalance at 0.
                            string Query = "select ACCOUNTLINKID as Id from MPARTY where partyid=" + MMHeadDTO.PartyId.ToString();
                            List<AccountPicklistDTO> AccountPicklistDTO = GenericLazyReadOnly.ExceuteSelectQuery<AccountPicklistDTO>(Query, LoginDTO);
                            if (AccountPicklistDTO.Count != 0)
                            {
                                CreditAccountId = AccountPicklistDTO[0].Id;
                            }
                            decimal PrevBalance = 0;
                            // New list and criteria instances are created so that the setting
                            // filters built above do not carry over into this balance query.
                            AttributesCriteriaList = new List<AttributesCriteriaDTO>();
                            SectionCriteriaList = new List<SectionCriteriaDTO>();

                            CriteriaDTO = new CriteriaDTO();

                            // The balance is narrowed to the party account, the login's work
                            // period and the login's work organization unit.
                            AttributesCriteria = new AttributesCriteriaDTO();
                            AttributesCriteria.FieldName = "AccountId";
                            AttributesCriteria.OperationType = CriteriaDTO.OperationType.EqualTo;
                            AttributesCriteria.FieldValue = CreditAccountId;
                            AttributesCriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            AttributesCriteriaList.Add(AttributesCriteria);

                            AttributesCriteria = new AttributesCriteriaDTO();
                            AttributesCriteria.FieldName = "PeriodId";
                            AttributesCriteria.OperationType = CriteriaDTO.OperationType.EqualTo;
                            AttributesCriteria.FieldValue = LoginDTO.WorkPeriodId;
                            AttributesCriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            AttributesCriteriaList.Add(AttributesCriteria);

                            AttributesCriteria = new AttributesCriteriaDTO();
                            AttributesCriteria.FieldName = "OUId";
                            AttributesCriteria.OperationType = CriteriaDTO.OperationType.EqualTo;
                            AttributesCriteria.FieldValue = LoginDTO.WorkOUId;
                            AttributesCriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            AttributesCriteriaList.Add(AttributesCriteria);

                            // SubAccountId and CreditLimit are passed as fixed equality filters
                            // alongside the account, period and unit.
                            AttributesCriteria = new AttributesCriteriaDTO();
                            AttributesCriteria.FieldName = "SubAccountId";
                            AttributesCriteria.OperationType = CriteriaDTO.OperationType.EqualTo;
                            AttributesCriteria.FieldValue = -1;
                            AttributesCriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            AttributesCriteriaList.Add(AttributesCriteria);

                            AttributesCriteria = new AttributesCriteriaDTO();
                            AttributesCriteria.FieldName = "CreditLimit";
                            AttributesCriteria.OperationType = CriteriaDTO.OperationType.EqualTo;
                            AttributesCriteria.FieldValue = 0;
                            AttributesCriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            AttributesCriteriaList.Add(AttributesCriteria);

                            // PeriodFromDate must be on or before the document date. The date is
                            // sent as the string form of its epoch value, so only periods that
                            // started by the document date qualify.
                            AttributesCriteria = new AttributesCriteriaDTO();
                            AttributesCriteria.FieldName = "PeriodFromDate";
                            AttributesCriteria.OperationType = CriteriaDTO.OperationType.LessThanOrEq;
                            AttributesCriteria.FieldValue = Convert.ToString(CommonFunction.ToEpoch(MMHeadDTO.MMHeadDate));
                            AttributesCriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            AttributesCriteriaList.Add(AttributesCriteria);

                            SectionCriteriaDTO = new SectionCriteriaDTO();
                            SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteriaList;
                            SectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.None;
                            SectionCriteriaList.Add(SectionCriteriaDTO);

                            CriteriaDTO.SectionCriteriaList = SectionCriteriaList;
                            IAccountBalanceDAL AccountBalanceDAL = new AccountBalanceDAL();
                            // Only the first row's closing balance is used. With no rows,
                            // PrevBalance stays 0 and the whole limit counts as still available.
                            var AccountBalanceList = AccountBalanceDAL.GetAccountBalanceDetail(LoginDTO.WorkOUId, CriteriaDTO, LoginDTO);
                            if (AccountBalanceList.Count != 0)
                            {
                                PrevBalance = Convert.ToDecimal(AccountBalanceList[0].AccountBalanceClosing);
                            }
                            int OUId = LoginDTO.WorkOUId;
                            string OUName = "";
                            // The unit name is fetched only so the missing-party-unit error below
                            // can name the unit. If no row is found, that name is empty.
                            string OUQry = "select ORGANIZATIONUNITNAME as OrganizationUnitName  from MORGANIZATIONUNIT where OUID=" + OUId.ToString();
                            List<OrganizationUnitDTO> OUDTO = GenericLazyReadOnly.ExceuteSelectQuery<OrganizationUnitDTO>(OUQry, LoginDTO);
                            if (OUDTO.Count != 0)
                            {
                                OUName = OUDTO[0].OrganizationUnitName;
                            }
                            // The limits are cast to double precision in SQL and converted to
                            // decimal in C# before any arithmetic. Only the first matching party
                            // and unit row is used.
                            string PartyQry = "select pao.CREDITALLOWED as PartyOUCreditAllowed,CAST(pao.CREDITLIMIT	AS DOUBLE PRECISION)  as PartyOUCreditLimit,pao.DEBITALLOWED as PartyOUDebitAllowed,CAST(pao.DEBITLIMIT	AS DOUBLE PRECISION) as PartyOUDebitLimit from MPARTYACCOUNTOU pao where pao.PARTYID=" + MMHeadDTO.PartyId.ToString() + " and pao.OUID=" + OUId.ToString();
                            List<PartyOUDTO> PartyOU = GenericLazyReadOnly.ExceuteSelectQuery<PartyOUDTO>(PartyQry, LoginDTO);
                            if (PartyOU.Count != 0)
                            {
                                // A value of 0 in either allowed column turns on the limit test
                                // for that side. Each side is tested on its own against the same
                                // PrevBalance, and either test can throw.
                                if (PartyOU[0].PartyOUDebitAllowed == 0 || PartyOU[0].PartyOUCreditAllowed == 0)
                                {
                                    if (PartyOU[0].PartyOUDebitAllowed == 0)
                                    {
                                        // Example: a debit limit of 10000 with PrevBalance 7000
                                        // leaves 3000. A document net value of 3500 gives 3000 -
                                        // 3500 = -500, so the document is rejected; a value of
                                        // exactly 3000 passes because 0 is not below 0.
                                        decimal RemaningLimit = Convert.ToDecimal(PartyOU[0].PartyOUDebitLimit) - PrevBalance;
                                        if ((RemaningLimit - Convert.ToDecimal(MMHeadDTO.MMHeadTotalNetValue)) < 0)
                                        {
                                            throw new MethodNotAllowedException("Document Value " + MMHeadDTO.MMHeadTotalNetValue.ToString() + " for Party " + MMHeadDTO.PartyName + " is exceeding Debit Limit " + RemaningLimit.ToString() + ".You cannot proceed further.");
                                        }
                                    }
                                    if (PartyOU[0].PartyOUCreditAllowed == 0)
                                    {
                                        // This uses the same formula against the credit limit. For
                                        // example, a limit of 5000 with PrevBalance 5200 leaves
                                        // -200, so any positive net value is rejected.
                                        decimal RemaningLimit = Convert.ToDecimal(PartyOU[0].PartyOUCreditLimit) - PrevBalance;
                                        if ((RemaningLimit - Convert.ToDecimal(MMHeadDTO.MMHeadTotalNetValue)) < 0)
                                        {
                                            throw new MethodNotAllowedException("Document Value " + MMHeadDTO.MMHeadTotalNetValue.ToString() + " for Party " + MMHeadDTO.PartyName + " is exceeding Credit Limit " + RemaningLimit.ToString() + ".You cannot proceed further.");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a party and unit row the document is rejected outright,
                                // even though no limit could be tested.
                                throw new MethodNotAllowedException("Party Account OU Details not available.Please check PartyOU Master for this Account>>" + PartyName + " and OU>>>" + OUName);
                            }
                        }

                    }
                    if (PartyReferenceNumberCheck == 0)
                    {
                        // Only new documents (MMHeadId 0) with a real party (PartyId not -1) are
                        // checked, so editing a saved document never collides with its own stored
                        // reference.
                        if(MMHeadDTO.PartyId != -1 && MMHeadDTO.MMHeadId==0)
                        {
                            // As with the credit limit, only detail type 2 enforces the duplicate
                            // test.
                            if (PartyReferenceNumberCheckType == 2)
                            {
                                // Single quotes are doubled so the value stays inside the SQL
                                // string literal. A null reference concatenates as empty text, so
                                // the query then looks for documents whose reference is empty.
                                string PartyReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber == null ? null : MMHeadDTO.MMHeadPartyReferenceNumber.Replace("'", "''");
                                // Only documents in status 0 or 1 count as duplicates. They must
                                // also match the same unit, period, transaction type and party as
                                // this document.
                                string Query = "select documentid from TMMHEAD where STATUS in (0,1)";
                                Query += " and PARTYREFERENCENUMBER='" + PartyReferenceNumber + "' and OUID=" + MMHeadDTO.OUId.ToString();
                                Query += " and PERIODID=" + MMHeadDTO.MMHeadPeriodId.ToString() + " and BIZTRANSACTIONTYPEID=" + MMHeadDTO.BizTransactionTypeId.ToString() + " and PARTYID=" + MMHeadDTO.PartyId.ToString();
                                int Cnt = GenericLazyReadOnly.TotalCountSql(Query, LoginDTO, true);
                                // Any count above zero means another document already uses this
                                // reference, so the new one is refused.
                                if (Cnt != 0)
                                {
                                    throw new MethodNotAllowedException("Party Reference Duplicate found.Please change Party Reference No.");
                                }
                            }
                        }
                    }
                    if (ScheduleVarianceDateCheck == 0)
                    {
                        if (ScheduleVarianceType == 2)
                        {
                            // Each detail line is checked on its own, and the first failing line
                            // stops the loop with an exception.
                            for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                            {
                                // Lines with AllotedObjectId -1 are not linked to a source detail
                                // row and have no schedules to compare.
                                if (MMHeadDTO.MMDetailArray[i].AllotedObjectId != -1)
                                {
                                    // This collects the schedule dates of the allotted source
                                    // detail row, joined to the item so that the error can name
                                    // the item.
                                    string Query = "select SCHEDULEDATE as MMScheduleScheduleDate,c.ITEMNAME as ItemName from TMMSCHEDULE a, TMMDETAIL b,MITEM c where 1=1 and a.DOCUMENTDETAILID=b.DOCUMENTDETAILID and b.ITEMID=c.ITEMID and   b.DOCUMENTDETAILID=" + MMHeadDTO.MMDetailArray[i].AllotedObjectId.ToString();
                                    IList<MMScheduleDTO> MMScheduleDTO = GenericLazyReadOnly.ExceuteSelectQuery<MMScheduleDTO>(Query, LoginDTO);
                                    // A source row with no schedules passes without a date test.
                                    if (MMScheduleDTO.Count == 0)
                                    {
                                    }
                                    else
                                    {
                                        Int32 Count = 0;
                                        string ItemName = "";
                                        ItemName = MMScheduleDTO[0].ItemName;
                                        for (int k = 0; k < MMScheduleDTO.Count; k++)
                                        {
                                            // At least one schedule date must equal the party
                                            // reference date. For example, schedules on three
                                            // dates, one of which matches, give Count 1 and the
                                            // line passes; with no match, Count stays 0 and the
                                            // line is rejected.
                                            if (MMScheduleDTO[k].MMScheduleScheduleDate == MMHeadDTO.MMHeadPartyReferenceDate)
                                            {
                                                Count++;
                                            }
                                        }
                                        if (Count == 0)
                                        {
                                            throw new MethodNotAllowedException("Schedule Date and Party ReferenceDate is not matching for ItemName:" + ItemName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // This test comes after the setting checks, so credit, reference and schedule
                // validation always run first. A PREVPROD detail type of 0 then accepts the
                // document without any quantity ceiling.
                if (StockCheck == 0)
                {
                    return true;
                }

                // The negative branch applies ceilings only when a PREVPROD row with detail type 2
                // exists. The positive branch below needs no setting at all.
                if (BIZTransactionTypes[0].StockPostType == (Int32)StockPostTypeEnum.Negetive)
                {
                    if (CheckingSettingDetailDTO.Count > 0)
                    {

                        // PREVPROD is looked up again from the same settings list. Reaching here
                        // already means that its type was not 0, but only type 2 continues.
                        Int32 PreProductionCheck = 1; Int32 PreProductioncheckingType = -1;
                        for (int Counter = 0; Counter < CheckingSettingDetailDTO.Count; Counter++)
                        {
                            if (CheckingSettingDetailDTO[Counter].CheckingCode == "PREVPROD")
                            {
                                PreProductionCheck = 0;
                                PreProductioncheckingType = CheckingSettingDetailDTO[Counter].CheckingSettingDetailType;

                            }
                        }
                        if (PreProductionCheck == 0)
                        {
                            if (PreProductioncheckingType == 2)
                            {
                                // An empty detail list skips every ceiling.
                                if (MMHeadDTO.MMDetailArray.Count > 0)
                                {
                                    // The first line's AllotedHeaderTypeId picks the production or
                                    // the sale-order path for the whole document.
                                    if (MMHeadDTO.MMDetailArray[0].AllotedHeaderTypeId == (Int32)FinishedGoodWorkOrderBIZActionsEnum.BIZ_PRODUCTION_HEAD_ID)
                                    {
                                        // This work-in-progress query pairs the indent with its
                                        // previous indent. Only Process is used below.
                                        string Query = @"select 
a.PROCESS as Process, 
isnull(a.PREVRECD,0) + isnull(a.PREVPRODUCED,0) as PreviousProducedQuantity,a.PREVITEMID as PreviousItemId,a.PREVSKUID as PreviousSKUId ,
isnull(a.RECEIVED,0)+isnull(a.REJECTED,0)+isnull(a.REWORK ,0)  as CurrentProducedQuantity,  
ISNULL( a.PRODUCED,0) as CurrentProducedWithoutSubcontractQuantity
from  
FNINDENTWIP(:ouid,'9999-12-31') a,TINDENT Prev,TINDENT Curr
where 1=1
and a.INDENTID=:indentid and isnull(a.PREVIOUSINDENTID,-1)=prev.INDENTID and a.INDENTID=Curr.INDENTID 
";
                                        // The placeholders are filled by plain text replacement
                                        // before the query runs, so :ouid becomes the login unit
                                        // and :indentid becomes the first line's allotted header
                                        // object.
                                        Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                        Query = Query.Replace(":indentid", MMHeadDTO.MMDetailArray[0].AllotedHeaderObjectId.ToString());
                                        IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTO = GenericLazyReadOnly.ExceuteSelectQuery<ProductionPreviousProcessDTO>(Query, LoginDTO);
                                        // Ceilings apply only when the transaction type is not an
                                        // allocation type (IsAllocation 0).
                                        if (BIZTransactionTypes[0].IsAllocation == 0)
                                        {
                                            // Only the first work-in-progress row is inspected,
                                            // and the per-line ceiling applies only when its
                                            // process is "PP".
                                            if (ProductionPreviousProcessDTO.Count > 0 && ProductionPreviousProcessDTO[0].Process == "PP")
                                            {
                                                for (int k = 0; k < MMHeadDTO.MMDetailArray.Count; k++)
                                                {
                                                    // Only lines with a generated allocation and a line
                                                    // stock post type of 2 are limited.
                                                    if (MMHeadDTO.MMDetailArray[k].GeneratedAllocationId != -1 && MMHeadDTO.MMDetailArray[k].MMDetailStockPostType == 2)
                                                    {
                                                        // The ceiling is the smaller of planned minus
                                                        // produced and AvailableToWork. For example, planned
                                                        // 100, produced 60 and available 50 give min(40, 50)
                                                        // = 40.
                                                        string Qry = "select case when  a.planned -a.PRODUCED>= a.AvailableToWork  then a.AvailableToWork else a.planned -a.PRODUCED end as SDCTotalQuantity from Tpostedindentdetail a ,Tindentdetail b\r\n           where a.indentid=b.indentid and b.GENERATEALLOCATIONID=:allocationid\r\n";

                                                        Qry = Qry.Replace(":allocationid", MMHeadDTO.MMDetailArray[k].GeneratedAllocationId.ToString());
                                                        IList<MMDetailDTO> MMDetailDTO = GenericLazyReadOnly.ExceuteSelectQuery<MMDetailDTO>(Qry, LoginDTO);
                                                        if (MMDetailDTO.Count > 0)
                                                        {
                                                            decimal TempBalance = MMDetailDTO[0].SDCTotalQuantity;
                                                            // The quantity posted by the line is the sum of its
                                                            // good, rejected, rework and other quantities.
                                                            decimal CurrQty = Convert.ToDecimal(MMHeadDTO.MMDetailArray[k].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[k].MMDetailRejectedQuantity + MMHeadDTO.MMDetailArray[k].MMDetailReworkQuantity + MMHeadDTO.MMDetailArray[k].MMDetailOtherQuantity);
                                                            // Equality is allowed. With a ceiling of 40, a line
                                                            // of 40 passes, while 45 gives -5 and is rejected.
                                                            if (TempBalance - CurrQty >= 0)
                                                            {
                                                            }
                                                            else
                                                            {
                                                                throw new MethodNotAllowedException("Maixium quantity is " + TempBalance.ToString() + "..You cannot produced more than that.");

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (MMHeadDTO.MMDetailArray[0].AllotedHeaderTypeId == ((Int32)MaterialManagementBIZActionsEnum.BIZ_SALE_ORDER))
                                    {
                                        // In the sale-order path the ceiling is built from
                                        // quantities already posted against the same allocation.
                                        if (BIZTransactionTypes[0].IsAllocation == 0)
                                        {
                                            for (int k = 0; k < MMHeadDTO.MMDetailArray.Count; k++)
                                            {
                                                if (MMHeadDTO.MMDetailArray[k].GeneratedAllocationId != -1 && MMHeadDTO.MMDetailArray[k].MMDetailStockPostType == 2)
                                                {
                                                    // SOrderTotalQuantity adds up what documents of the
                                                    // allotted class have posted (stock post type 2)
                                                    // against this allocation; isnull turns an empty sum
                                                    // into 0.
                                                    string Qry = "select isnull(sum(a.goodquantity+ a.Rejectedquantity+a.Reworkquantity+OtherQuantity),0) as SOrderTotalQuantity from Tmmdetail a,tmmhead b,MBIZTRANSACTIONTYPE c where  1=1 and a.stockposttype=2 and b.DOCUMENTID=a.DOCUMENTID and b.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID and c.BIZTRANSACTIONCLASSID=" + MMHeadDTO.MMDetailArray[k].AllotedBizTransactionClassId.ToString() + "  and a.GENERATEDAllocationId=" + MMHeadDTO.MMDetailArray[k].GeneratedAllocationId.ToString();
                                                    IList<MMDetailDTO> MMDetailDTO = GenericLazyReadOnly.ExceuteSelectQuery<MMDetailDTO>(Qry, LoginDTO);
                                                    if (MMDetailDTO.Count > 0)
                                                    {
                                                        // DupBalance adds up what documents of this
                                                        // document's own class have already posted against
                                                        // the same allocation. The current document id is
                                                        // excluded, so re-saving it does not count its own
                                                        // stored lines.
                                                        string QryDup = "select isnull(sum(a.goodquantity+ a.Rejectedquantity+a.Reworkquantity+a.OtherQuantity),0) as SDCTotalQuantity from Tmmdetail a,tmmhead b,mbiztransactiontype c where  a.GENERATEDAllocationId=" + MMHeadDTO.MMDetailArray[k].GeneratedAllocationId.ToString() + " and a.stockposttype=2 and b.DOCUMENTID=a.DOCUMENTID  and c.biztransactiontypeid=b.biztransactiontypeid and c.biztransactionclassid=" + MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId.ToString() + " and b.documentid <>" + MMHeadDTO.MMHeadId.ToString();
                                                        IList<MMDetailDTO> MMDetailDTODUP = GenericLazyReadOnly.ExceuteSelectQuery<MMDetailDTO>(QryDup, LoginDTO);
                                                        if (MMDetailDTODUP.Count > 0)
                                                        {
                                                            decimal TempBalance = MMDetailDTO[0].SOrderTotalQuantity;
                                                            decimal DupBalance = MMDetailDTODUP[0].SDCTotalQuantity;
                                                            decimal TotTempBalance = TempBalance - DupBalance;
                                                            decimal CurrQty = Convert.ToDecimal(MMHeadDTO.MMDetailArray[k].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[k].MMDetailRejectedQuantity + MMHeadDTO.MMDetailArray[k].MMDetailReworkQuantity + MMHeadDTO.MMDetailArray[k].MMDetailOtherQuantity);
                                                            if ((TempBalance - DupBalance) - CurrQty >= 0)
                                                            {
                                                            }
                                                            else
                                                            {
                                                                Int32 InternalRefClass = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                                                                // A production receipt gets a second test against
                                                                // the indent's planned quantity instead of being
                                                                // rejected at once.
                                                                if (InternalRefClass == ((Int32)MaterialManagementBIZActionsEnum.ProductionReceipt))
                                                                {
                                                                    // The indent detail is found by the generated
                                                                    // allocation, and only the first row's id and
                                                                    // planned quantity are used.
                                                                    string IndentQry = "select ind.indentid as Id, ind.PlannedQuantity as  TempPlannedQuantity from tindentdetail ind where 1=1 and ind.generateallocationid=" + MMHeadDTO.MMDetailArray[k].GeneratedAllocationId.ToString();
                                                                    IList<IndentPicklistDTO> Indency = GenericLazyReadOnly.ExceuteSelectQuery<IndentPicklistDTO>(IndentQry, LoginDTO);
                                                                    if (Indency.Count > 0)
                                                                    {
                                                                        string Query = @"select 
a.PROCESS as Process, 
isnull(a.PREVRECD,0) + isnull(a.PREVPRODUCED,0) as PreviousProducedQuantity,a.PREVITEMID as PreviousItemId,a.PREVSKUID as PreviousSKUId ,
isnull(a.RECEIVED,0)+isnull(a.REJECTED,0)+isnull(a.REWORK ,0)  as CurrentProducedQuantity,  
ISNULL( a.PRODUCED,0) as CurrentProducedWithoutSubcontractQuantity
from  
FNINDENTWIP(:ouid,'9999-12-31') a,TINDENT Prev,TINDENT Curr
where 1=1
and a.INDENTID=:indentid and isnull(a.PREVIOUSINDENTID,-1)=prev.INDENTID and a.INDENTID=Curr.INDENTID 
";
                                                                        Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                                                        Query = Query.Replace(":indentid", Indency[0].Id.ToString());
                                                                        IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTO = GenericLazyReadOnly.ExceuteSelectQuery<ProductionPreviousProcessDTO>(Query, LoginDTO);
                                                                        // If neither the indent row nor its work-in-progress
                                                                        // row is found, the line passes without a further
                                                                        // test.
                                                                        if (ProductionPreviousProcessDTO.Count > 0)
                                                                        {
                                                                            // Continuing the example, planned 600 minus the 300
                                                                            // already posted leaves 300. A line of 250 passes,
                                                                            // while 350 would be rejected.
                                                                            TempBalance = Indency[0].TempPlannedQuantity - DupBalance;

                                                                            if (TempBalance < Convert.ToDecimal(MMHeadDTO.MMDetailArray[k].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[k].MMDetailRejectedQuantity + MMHeadDTO.MMDetailArray[k].MMDetailReworkQuantity + MMHeadDTO.MMDetailArray[k].MMDetailOtherQuantity))
                                                                            {
                                                                                // The message reports the first work-in-progress
                                                                                // row's current produced quantity beside the
                                                                                // already-posted and maximum values.
                                                                                throw new MethodNotAllowedException("Current Produced (Workorder) is  " + ProductionPreviousProcessDTO[0].CurrentProducedQuantity.ToString() + ".Already produced is " + DupBalance.ToString() + " .. Max Possible " + TempBalance.ToString() + " ..You cannot produced more than that.");
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Other document classes are rejected outright.
                                                                    // TotTempBalance still holds allotted minus already
                                                                    // posted, and TempBalance is the allotted total.
                                                                    throw new MethodNotAllowedException("Previous stage production is " + TempBalance.ToString() + ".Already produced is " + DupBalance.ToString() + " .. Max Possible " + TotTempBalance.ToString() + " ..You cannot produced more than that.");
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }


                    }

                }
                else if (BIZTransactionTypes[0].StockPostType == (Int32)StockPostTypeEnum.Positive)
                {
                    // The positive branch does not read the settings list. Only the StockCheck
                    // early return can skip it.
                    if (MMHeadDTO.MMDetailArray.Count > 0)
                    {
                        // As in the negative branch, the first line's header type selects the
                        // production or sale-order path.
                        if (MMHeadDTO.MMDetailArray[0].AllotedHeaderTypeId == (Int32)FinishedGoodWorkOrderBIZActionsEnum.BIZ_PRODUCTION_HEAD_ID)
                        {
                            string Query = @"select 
a.PROCESS as Process, 
isnull(a.PREVRECD,0) + isnull(a.PREVPRODUCED,0) as PreviousProducedQuantity,a.PREVITEMID as PreviousItemId,a.PREVSKUID as PreviousSKUId ,
isnull(a.RECEIVED,0)+isnull(a.REJECTED,0)+isnull(a.REWORK ,0)  as CurrentProducedQuantity,  
ISNULL( a.PRODUCED,0) as CurrentProducedWithoutSubcontractQuantity
from  
FNINDENTWIP(:ouid,'9999-12-31') a,TINDENT Prev,TINDENT Curr
where 1=1
and a.INDENTID=:indentid and isnull(a.PREVIOUSINDENTID,-1)=prev.INDENTID and a.INDENTID=Curr.INDENTID 
";
                            // The same text substitution fills the unit and the first line's
                            // allotted indent.
                            Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                            Query = Query.Replace(":indentid", MMHeadDTO.MMDetailArray[0].AllotedHeaderObjectId.ToString());
                            IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTO = GenericLazyReadOnly.ExceuteSelectQuery<ProductionPreviousProcessDTO>(Query, LoginDTO);
                            if (BIZTransactionTypes[0].IsAllocation == 0)
                            {
                                // Without a work-in-progress row, or when its process is not "PP",
                                // production lines are not limited.
                                if (ProductionPreviousProcessDTO.Count > 0)
                                {
                                    if (ProductionPreviousProcessDTO[0].Process == "PP")
                                    {
                                        for (int k = 0; k < MMHeadDTO.MMDetailArray.Count; k++)
                                        {
                                            if (MMHeadDTO.MMDetailArray[k].GeneratedAllocationId != -1 && MMHeadDTO.MMDetailArray[k].MMDetailStockPostType == 2)
                                            {
                                                // The same min(planned minus produced,
                                                // AvailableToWork) ceiling applies per line. For
                                                // example, planned 80, produced 80 and available 10
                                                // give 0, so any positive quantity is rejected.
                                                string Qry = "select case when  a.planned -a.PRODUCED>= a.AvailableToWork  then a.AvailableToWork else a.planned -a.PRODUCED end as SDCTotalQuantity from Tpostedindentdetail a ,Tindentdetail b\r\n           where a.indentid=b.indentid and b.GENERATEALLOCATIONID=:allocationid\r\n";

                                                Qry = Qry.Replace(":allocationid", MMHeadDTO.MMDetailArray[k].GeneratedAllocationId.ToString());
                                                IList<MMDetailDTO> MMDetailDTO = GenericLazyReadOnly.ExceuteSelectQuery<MMDetailDTO>(Qry, LoginDTO);
                                                if (MMDetailDTO.Count > 0)
                                                {
                                                    decimal TempBalance = MMDetailDTO[0].SDCTotalQuantity;
                                                    decimal CurrQty = Convert.ToDecimal(MMHeadDTO.MMDetailArray[k].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[k].MMDetailRejectedQuantity + MMHeadDTO.MMDetailArray[k].MMDetailReworkQuantity + MMHeadDTO.MMDetailArray[k].MMDetailOtherQuantity);
                                                    if (TempBalance - CurrQty >= 0)
                                                    {
                                                    }
                                                    else
                                                    {
                                                        throw new MethodNotAllowedException("Maximum quantity is " + TempBalance.ToString() + "..You cannot produced more than that.");

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }


                        }
                        else if (MMHeadDTO.MMDetailArray[0].AllotedHeaderTypeId == ((Int32)MaterialManagementBIZActionsEnum.BIZ_SALE_ORDER))
                        {
                            // This repeats the negative branch's sale-order ceiling, with the same
                            // allocation sums and the same production-receipt fallback.
                            if (BIZTransactionTypes[0].IsAllocation == 0)
                            {
                                for (int k = 0; k < MMHeadDTO.MMDetailArray.Count; k++)
                                {
                                    if (MMHeadDTO.MMDetailArray[k].GeneratedAllocationId != -1 && MMHeadDTO.MMDetailArray[k].MMDetailStockPostType == 2)
                                    {
                                        string Qry = "select isnull(sum(a.goodquantity+ a.Rejectedquantity+a.Reworkquantity+OtherQuantity),0) as SOrderTotalQuantity from Tmmdetail a,tmmhead b,MBIZTRANSACTIONTYPE c where  1=1 and a.stockposttype=2 and b.DOCUMENTID=a.DOCUMENTID and b.BIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID and c.BIZTRANSACTIONCLASSID=" + MMHeadDTO.MMDetailArray[k].AllotedBizTransactionClassId.ToString() + "  and a.GENERATEDAllocationId=" + MMHeadDTO.MMDetailArray[k].GeneratedAllocationId.ToString();
                                        IList<MMDetailDTO> MMDetailDTO = GenericLazyReadOnly.ExceuteSelectQuery<MMDetailDTO>(Qry, LoginDTO);
                                        if (MMDetailDTO.Count > 0)
                                        {
                                            string QryDup = "select isnull(sum(a.goodquantity+ a.Rejectedquantity+a.Reworkquantity+a.OtherQuantity),0) as SDCTotalQuantity from Tmmdetail a,tmmhead b,mbiztransactiontype c where  a.GENERATEDAllocationId=" + MMHeadDTO.MMDetailArray[k].GeneratedAllocationId.ToString() + " and a.stockposttype=2 and b.DOCUMENTID=a.DOCUMENTID  and c.biztransactiontypeid=b.biztransactiontypeid and c.biztransactionclassid=" + MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId.ToString() + " and b.documentid <>" + MMHeadDTO.MMHeadId.ToString();
                                            IList<MMDetailDTO> MMDetailDTODUP = GenericLazyReadOnly.ExceuteSelectQuery<MMDetailDTO>(QryDup, LoginDTO);
                                            if (MMDetailDTODUP.Count > 0)
                                            {
                                                decimal TempBalance = MMDetailDTO[0].SOrderTotalQuantity;
                                                decimal DupBalance = MMDetailDTODUP[0].SDCTotalQuantity;
                                                decimal TotTempBalance = TempBalance - DupBalance;
                                                decimal CurrQty = Convert.ToDecimal(MMHeadDTO.MMDetailArray[k].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[k].MMDetailRejectedQuantity + MMHeadDTO.MMDetailArray[k].MMDetailReworkQuantity + MMHeadDTO.MMDetailArray[k].MMDetailOtherQuantity);
                                                // A shortfall in the allotted balance rejects the
                                                // line unless the document class is a production
                                                // receipt whose indent still has planned room.
                                                if ((TempBalance - DupBalance) - CurrQty >= 0)
                                                {
                                                }
                                                else
                                                {
                                                    Int32 InternalRefClass = MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId;
                                                    if (InternalRefClass == ((Int32)MaterialManagementBIZActionsEnum.ProductionReceipt))
                                                    {
                                                        string IndentQry = "select ind.indentid as Id,  ind.PlannedQuantity as  TempPlannedQuantity from tindentdetail ind where 1=1 and ind.generateallocationid=" + MMHeadDTO.MMDetailArray[k].GeneratedAllocationId.ToString();
                                                        IList<IndentPicklistDTO> Indency = GenericLazyReadOnly.ExceuteSelectQuery<IndentPicklistDTO>(IndentQry, LoginDTO);
                                                        if (Indency.Count > 0)
                                                        {
                                                            string Query = @"select 
a.PROCESS as Process, 
isnull(a.PREVRECD,0) + isnull(a.PREVPRODUCED,0) as PreviousProducedQuantity,a.PREVITEMID as PreviousItemId,a.PREVSKUID as PreviousSKUId ,
isnull(a.RECEIVED,0)+isnull(a.REJECTED,0)+isnull(a.REWORK ,0)  as CurrentProducedQuantity,  
ISNULL( a.PRODUCED,0) as CurrentProducedWithoutSubcontractQuantity
from  
FNINDENTWIP(:ouid,'9999-12-31') a,TINDENT Prev,TINDENT Curr
where 1=1
and a.INDENTID=:indentid and isnull(a.PREVIOUSINDENTID,-1)=prev.INDENTID and a.INDENTID=Curr.INDENTID 
";
                                                            Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                                            Query = Query.Replace(":indentid", Indency[0].Id.ToString());
                                                            IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTO = GenericLazyReadOnly.ExceuteSelectQuery<ProductionPreviousProcessDTO>(Query, LoginDTO);
                                                            if (ProductionPreviousProcessDTO.Count > 0)
                                                            {

                                                                // The indent's planned quantity, less what this
                                                                // class has already posted, replaces the allotted
                                                                // balance as the ceiling.
                                                                TempBalance = Indency[0].TempPlannedQuantity - DupBalance;

                                                                if (TempBalance < Convert.ToDecimal(MMHeadDTO.MMDetailArray[k].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[k].MMDetailRejectedQuantity + MMHeadDTO.MMDetailArray[k].MMDetailReworkQuantity + MMHeadDTO.MMDetailArray[k].MMDetailOtherQuantity))
                                                                {
                                                                    throw new MethodNotAllowedException("Current Produced (Workorder) is  " + ProductionPreviousProcessDTO[0].CurrentProducedQuantity.ToString() + ".Already produced is " + DupBalance.ToString() + " .. Max Possible " + TempBalance.ToString() + " ..You cannot produced more than that.");

                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Outside production receipts, exceeding the
                                                        // allotted balance always rejects the line.
                                                        throw new MethodNotAllowedException("Previous stage production is " + TempBalance.ToString() + ".Already produced is " + DupBalance.ToString() + " .. Max Possible " + TotTempBalance.ToString() + " ..You cannot produced more than that.");

                                                    }

                                                }


                                            }
                                        }
                                    }
                                }

                            }
                        }

                    }
                }

                // This is reached when no check threw, including when no branch applied to the
                // stock post type.
                return true;
            }
            catch (Exception e)
            {
                // Any exception, including the validation failures above, is passed on to the
                // caller.
                throw e;
            }
            finally
            {
                // The finally block runs on every exit, including after a throw.
                CommonFunction = null;

            }
        }

    }
}
