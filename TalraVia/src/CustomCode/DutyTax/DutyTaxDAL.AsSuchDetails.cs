/*
 * Builds and runs a duty and charge detail query over document lines and the lines allotted
 * against them, returning either a page of rows or a record count. GetDetailsOfAsSuch assembles
 * the SQL text strictly in clause order: select list, joins, WHERE join conditions, then filter
 * clauses, then GROUP BY, an optional HAVING and ORDER BY. The filter clauses come from
 * ApplyGetDetailsOfAsSuchAvailed when type is 0 or ApplyGetDetailsOfAsSuchAvailable when type is
 * 1. Each helper runs twice, first with the caller's criteria and then with the login's user
 * criteria, so both sets filter the same WHERE clause. A paged list request also runs a second,
 * rewritten query and appends a totals row after the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.DutyTariff;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.MMHead;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        /// <summary>
        /// Returns the requested page of rows, plus a totals row when both FirstNumber and
        /// MaxResult differ from -1. When Count is true it instead returns a one-element list whose
        /// NumberOfRecords holds the row count of the same query. type picks the criteria mapping
        /// and whether HAVING is added; any other value adds neither. LoginDTO must be non-null for
        /// type 0 or 1, since its UserCriteriaDTO is read directly.
        /// </summary>
        public List<AsSuchAvailedAvailableDTO> GetDetailsOfAsSuch(int type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            string Sql;
            try
            {
                Sql = " ";
                // Each new column goes in this select list and, unless wrapped in an aggregate,
                // also in the GROUP BY list further down.
                Sql = "Select " + "\r\n";
                Sql = Sql + "              tmmhead.DocumentId as DocumentId," + "\r\n";
                Sql = Sql + "              tmmhead.DocumentNumber as DocumentNumber," + "\r\n";
                Sql = Sql + "              tmmhead.DocumentDate as DocumentDate," + "\r\n";
                Sql = Sql + "              tmmhead.ReferenceNumber as ReferenceNumber," + "\r\n";
                Sql = Sql + "              tmmhead.ReferenceDate as ReferenceDate," + "\r\n";
                Sql = Sql + "              tmmhead.PartyId as PartyId," + "\r\n";
                Sql = Sql + "              maccount.AccountCode as AccountCode," + "\r\n";
                Sql = Sql + "              maccount.AccountName as AccountName," + "\r\n";
                Sql = Sql + "              tmmhead.DutyPaidPartyBranchId as DutyPaidPartyBranchId," + "\r\n";
                Sql = Sql + "              mpartybranchReceipt.PartyBranchCode as PartyBranchCode," + "\r\n";
                Sql = Sql + "              mpartybranchReceipt.PartyBranchName as PartyBranchName," + "\r\n";
                Sql = Sql + "              tmmhead.DutyPaidBillNumber as DutyPaidBillNumber," + "\r\n";
                Sql = Sql + "              tmmhead.DutyPaidBillDate as DutyPaidBillDate," + "\r\n";
                Sql = Sql + "              tmmdetail.SlNo as SlNo," + "\r\n";
                Sql = Sql + "              tmmdetail.ItemId as ItemId," + "\r\n";
                Sql = Sql + "              tmmdetail.ExciseRegisterPageNo as ExciseRegisterPageNo," + "\r\n";
                Sql = Sql + "              tmmdetail.EXCISEREGISTERLASTNO as ExciseRegisterLastNo," + "\r\n";
                Sql = Sql + "              mitem.ItemCode as ItemCode," + "\r\n";
                Sql = Sql + "              mitem.ItemName as ItemName," + "\r\n";
                Sql = Sql + "              mitem.DutyTariffId as DutyTariffId," + "\r\n";
                Sql = Sql + "              mdutytariff.DutyTariffCode as DutyTariffCode," + "\r\n";
                // MAX is applied to main-line values because the joins repeat each line once per
                // charge row and per allotted line; MAX returns the single value unchanged where
                // SUM would multiply it. For example, a line of quantity 100 joined to three
                // charge rows gives Quantity 100, not 300.
                Sql = Sql + "              MAX(tmmdetail.TransactionActualQuantity)  Quantity," + "\r\n";
                Sql = Sql + "              MAX(tmmdetail.DutyAmount)  as DetailDutyAmount," + "\r\n";
                // Each CASE turns the line's charge rows into one column per charge nature: a row
                // of a matching nature contributes its value, every other row contributes 0, and
                // MAX keeps the largest. Charge rows AVAL calculated 1000 and DUTYBED input 12,
                // calculated 120 give AssesableValue 1000, DutyPercentage 12 and DutyAmount 120. A
                // nature missing from the line gives 0.
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('AVAL') THEN tmmcharges.CalculatedValue ELSE 0 END )  AssesableValue," + "\r\n";
                // Two charge natures feed each of these pairs, so a line carrying both DUTYBED and
                // CAD reports the larger value, not their sum.
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('DUTYBED','CAD') THEN tmmcharges.InputValue ELSE 0 END )  DutyPercentage," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('DUTYBED','CAD') THEN tmmcharges.CalculatedValue ELSE 0 END )  DutyAmount," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('DUTYAED','ADDDuty') THEN tmmcharges.InputValue ELSE 0 END )  AddlDutyPercentage," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('DUTYAED','ADDDuty') THEN tmmcharges.CalculatedValue ELSE 0 END )  AddlDutyAmount," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('SERTAX') THEN tmmcharges.InputValue ELSE 0 END ) as ServiceTaxPercentage," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('SERTAX') THEN tmmcharges.CalculatedValue ELSE 0 END ) as ServiceTaxAmount," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('DUTYCESS') THEN tmmcharges.InputValue ELSE 0 END )  CESSPercentage," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('DUTYCESS') THEN tmmcharges.CalculatedValue ELSE 0 END )  CESSAmount," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('HECESS') THEN tmmcharges.InputValue ELSE 0 END )  HECESSPercentage," + "\r\n";
                Sql = Sql + "              MAX(case when mchargedetail.ChargeNature IN ('HECESS') THEN tmmcharges.CalculatedValue ELSE 0 END )  HECESSDutyAmount," + "\r\n";
                // Columns prefixed Sold come from the outer-joined lines that point back to this
                // line through AllotedDocumentDetailId with a negative BalanceQuantity, and from
                // their document head and party. They are null when no such line exists.
                Sql = Sql + "              head.DocumentId as SoldDocumentId," + "\r\n";
                Sql = Sql + "              head.DocumentNumber as SoldDocumentNumber," + "\r\n";
                Sql = Sql + "              head.documentdate as SoldDocumentDate," + "\r\n";
                Sql = Sql + "              head.PartyId as SoldPartyId," + "\r\n";
                Sql = Sql + "              acc.AccountCode as SoldAccountCode," + "\r\n";
                Sql = Sql + "              acc.AccountName as SoldAccountName," + "\r\n";
                // The absolute value turns the negative balance into a positive quantity, so a
                // balance of -30 reports 30.
                Sql = Sql + "              MAX(abs(detail.BalanceQuantity)) as SoldQuantity," + "\r\n";
                Sql = Sql + "              MAX(case when chargedetail.ChargeNature IN ('DUTYBED','CAD') THEN charges.CalculatedValue ELSE 0 END )  SoldDutyAmount," + "\r\n";
                // Main-line quantity minus that allotted quantity: quantity 100 with an allotted
                // balance of -30 gives 100 - 30 = 70. With no allotted line the subtraction meets
                // a null and yields null, not 100.
                Sql = Sql + "              (MAX(tmmdetail.TransactionActualQuantity) - MAX(abs(detail.BalanceQuantity))) as BalanceQuantity," + "\r\n";
                // RecAddress belongs to the duty-paid party branch, IssueAddress to the party of
                // the allotted document, and Supaddress to the main document's party. All three
                // are outer joins, so a missing address leaves its columns null without dropping
                // the row.
                Sql = Sql + "              RecAddress.ADDRESSLINE1 as ManufAddress1,RecAddress.ADDRESSLINE2 as ManufAddress2,RecAddress.ADDRESSLINE3 as ManufAddress3," + "\r\n";
                Sql = Sql + "              RecAddress.ADDRESSLINE4 as ManufAddress4,RecAddress.ADDRESSLINE5 as ManufAddress5," + "\r\n";
                Sql = Sql + "              RecAddress.EXCISECODENUMBER as ManufExciseCodeNumber, RecAddress.EXCISEDIVISION as ManufExciseDivision," + "\r\n";
                Sql = Sql + "              RecAddress.EXCISENOTIFICATION as ManufExciseNotification,RecAddress.EXCISERANGE as ManufExciseRange," + "\r\n";
                Sql = Sql + "              RecAddress.EXCISEREGISTERNUMBER as ManufExciseRegisterNumber,RecAddress.FAX as ManufFax,RecAddress.GEOCODE as ManufGeoCode," + "\r\n";
                Sql = Sql + "              RecAddress.MAIL as ManufMail,RecAddress.MOBILE as ManufMobile,RecAddress.Phone as ManufPhone," + "\r\n";
                Sql = Sql + "              IssueAddress.ADDRESSLINE1 as IssueAddress1,IssueAddress.ADDRESSLINE2 as IssueAddress2," + "\r\n";
                Sql = Sql + "              IssueAddress.ADDRESSLINE3 as IssueAddress3,IssueAddress.ADDRESSLINE4 as IssueAddress4," + "\r\n";
                Sql = Sql + "              IssueAddress.ADDRESSLINE5 as IssueAddress5,IssueAddress.EXCISECODENUMBER as IssueExciseCodeNumber," + "\r\n";
                Sql = Sql + "              IssueAddress.EXCISEDIVISION as IssueExciseDivision,IssueAddress.EXCISENOTIFICATION as IssueExciseNotification," + "\r\n";
                Sql = Sql + "              IssueAddress.EXCISERANGE as IssueExciseRange,IssueAddress.EXCISEREGISTERNUMBER as IssueExciseRegisterNumber," + "\r\n";
                Sql = Sql + "              IssueAddress.FAX as IssueFax,IssueAddress.GEOCODE as IssueGeoCode,IssueAddress.MAIL as IssueMail," + "\r\n";
                Sql = Sql + "              IssueAddress.MOBILE as IssueMobile,IssueAddress.Phone as IssuePhone," + "\r\n";
                Sql = Sql + "              Supaddress.ADDRESSLINE1 as SupplierAddress1,Supaddress.ADDRESSLINE2 as SupplierAddress2," + "\r\n";
                Sql = Sql + "              Supaddress.ADDRESSLINE3 as SupplierAddress3,Supaddress.ADDRESSLINE4 as SupplierAddress4," + "\r\n";
                Sql = Sql + "              Supaddress.ADDRESSLINE5 as SupplierAddress5,Supaddress.EXCISECODENUMBER as SupplierExciseCodeNumber," + "\r\n";
                Sql = Sql + "              Supaddress.EXCISEDIVISION as SupplierExciseDivision,Supaddress.EXCISENOTIFICATION as SupplierExciseNotification," + "\r\n";
                Sql = Sql + "              Supaddress.EXCISERANGE as SupplierExciseRange,Supaddress.EXCISEREGISTERNUMBER as SupplierExciseRegisterNumber," + "\r\n";
                Sql = Sql + "              Supaddress.FAX as SupplierFax,Supaddress.GEOCODE as SupplierGeoCode,Supaddress.MAIL as SupplierMail," + "\r\n";
                Sql = Sql + "              Supaddress.MOBILE as SupplierMobile,Supaddress.Phone as SupplierPhone" + "\r\n";
                Sql = Sql + "            from " + "\r\n";
                Sql = Sql + "              TMMHEAD tmmhead," + "\r\n";
                // Comma joins are mixed with ANSI outer joins here. Each outer join chain attaches
                // to the table listed just before it, and the comma-separated tables are linked
                // only by the WHERE conditions below. Supaddress and IssueAddress use the same
                // OBJECTTYPEID value and RecAddress uses a different one.
                Sql = Sql + "              MACCOUNT maccount left outer join MADDRESS Supaddress on (Supaddress.OBJECTID=maccount.ACCOUNTID and Supaddress.OBJECTTYPEID=-1899999858)," + "\r\n";
                Sql = Sql + "              MBIZTRANSACTIONTYPE mbiztransactiontype," + "\r\n";
                // The self-join links a main line to lines allotted against it. The
                // BalanceQuantity < 0 test sits in the ON clause, so the main line survives when
                // nothing matches; placed in WHERE, it would drop such lines.
                Sql = Sql + "              TMMDETAIL tmmdetail left outer join TMMDETAIL detail on (detail.AllotedDocumentDetailId = tmmdetail.DocumentDetailId and detail.BalanceQuantity < 0) " + "\r\n";
                // charges and chargedetail hang off the allotted line and feed only
                // SoldDutyAmount. They are separate from tmmcharges and mchargedetail, which hold
                // the main line's own charges.
                Sql = Sql + "              left outer join VSPARSETMMCHARGES charges on(detail.DOCUMENTDETAILID =charges .DOCUMENTDETAILID and detail .DOCUMENTID =charges .DOCUMENTID )  " + "\r\n";
                Sql = Sql + "              left outer join MCHARGEDETAIL chargedetail on(charges.CHARGEDETAILID =chargedetail .CHARGEDETAILID ) " + "\r\n";
                Sql = Sql + "              left outer join  TMMHEAD head on  (head.DocumentId = detail.DocumentId) " + "\r\n";
                Sql = Sql + "              left outer join  MACCOUNT acc on (head.PartyId = acc.AccountId) " + "\r\n";
                Sql = Sql + "              left outer join MADDRESS IssueAddress on( IssueAddress.OBJECTID=acc.ACCOUNTID and IssueAddress.OBJECTTYPEID=-1899999858) , " + "\r\n";
                // tmmcharges and mchargedetail are inner-joined through the WHERE clause, so a
                // main line with no row in VSPARSETMMCHARGES does not appear at all.
                Sql = Sql + "              MITEM mitem,MDUTYTARIFF mdutytariff,VSPARSETMMCHARGES tmmcharges,MCHARGEDETAIL mchargedetail," + "\r\n";
                Sql = Sql + "              MPARTYBRANCH mpartybranchReceipt left outer join MADDRESS RecAddress on( RecAddress.OBJECTID=mpartybranchReceipt.PARTYBRANCHID and RecAddress.OBJECTTYPEID=-1899999839)" + "\r\n";
                Sql = Sql + "            where " + "\r\n";
                // These conditions are the only links between the comma-separated tables; dropping
                // one turns that table into a cross product with the rest.
                Sql = Sql + "              tmmhead.BizTransactionTypeId = mbiztransactiontype.BizTransactionTypeId " + "\r\n";
                Sql = Sql + "              and tmmhead.PartyId = maccount.AccountId " + "\r\n";
                Sql = Sql + "              and tmmhead.DocumentId = tmmdetail.DocumentId " + "\r\n";
                Sql = Sql + "              and tmmdetail.ItemId = mitem.ITemId " + "\r\n";
                Sql = Sql + "              and mitem.DutyTariffId = mdutytariff.DutyTariffId " + "\r\n";
                Sql = Sql + "              and tmmcharges.DocumentdetailId = tmmdetail.DocumentDetailId " + "\r\n";
                Sql = Sql + "              and tmmcharges.ChargeDetailId = mchargedetail.ChargeDetailId " + "\r\n";
                Sql = Sql + "              and tmmhead.DutyPaidPartyBranchId=mpartybranchReceipt.PartyBranchId " + "\r\n";
                // Filters must be appended at this point, after the WHERE join conditions and
                // before GROUP BY, because the text is built in clause order. The caller's
                // criteria go first, then the login's user criteria.
                if (type == 0)
                {
                    Sql = ApplyGetDetailsOfAsSuchAvailed(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetDetailsOfAsSuchAvailed(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else if (type == 1)
                {
                    Sql = ApplyGetDetailsOfAsSuchAvailable(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyGetDetailsOfAsSuchAvailable(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // The grouping includes the Sold head and account columns, so one main line yields
                // one row per distinct allotted document, with lines from the same allotted
                // document merged by MAX.
                Sql = Sql + " group by " + "\r\n";
                Sql = Sql + " tmmhead.DocumentId,tmmhead.DocumentNumber,tmmhead.DocumentDate," + "\r\n";
                Sql = Sql + " tmmhead.PartyId,maccount.AccountCode,maccount.AccountName," + "\r\n";
                Sql = Sql + " tmmdetail.SlNo,tmmdetail.ItemId,mitem.ItemCode,mitem.ItemName," + "\r\n";
                Sql = Sql + " mitem.DutyTariffId,mdutytariff.DutyTariffCode," + "\r\n";
                Sql = Sql + " tmmhead.ReferenceNumber,tmmhead.ReferenceDate,tmmhead.DutyPaidPartyBranchId," + "\r\n";
                Sql = Sql + " mpartybranchReceipt.PartyBranchCode,mpartybranchReceipt.PartyBranchName," + "\r\n";
                Sql = Sql + " tmmhead.DutyPaidBillNumber,tmmhead.DutyPaidBillDate," + "\r\n";
                Sql = Sql + " head.DocumentId,head.DocumentNumber,head.documentdate," + "\r\n";
                Sql = Sql + " head.PartyId,acc.AccountCode,acc.AccountName," + "\r\n";
                Sql = Sql + " RecAddress.ADDRESSLINE1,RecAddress.ADDRESSLINE2,RecAddress.ADDRESSLINE3,RecAddress.ADDRESSLINE4," + "\r\n";
                Sql = Sql + " RecAddress.ADDRESSLINE5,RecAddress.EXCISECODENUMBER," + "\r\n";
                Sql = Sql + " RecAddress.EXCISEDIVISION,RecAddress.EXCISENOTIFICATION,RecAddress.EXCISERANGE," + "\r\n";
                Sql = Sql + " RecAddress.EXCISEREGISTERNUMBER,RecAddress.FAX,RecAddress.GEOCODE,RecAddress.MAIL,RecAddress.MOBILE,RecAddress.Phone," + "\r\n";
                Sql = Sql + " IssueAddress.ADDRESSLINE1 ,IssueAddress.ADDRESSLINE2 ,IssueAddress.ADDRESSLINE3 ,IssueAddress.ADDRESSLINE4 ," + "\r\n";
                Sql = Sql + " IssueAddress.ADDRESSLINE5 ,IssueAddress.EXCISECODENUMBER , IssueAddress.EXCISEDIVISION,IssueAddress.EXCISENOTIFICATION ,IssueAddress.EXCISERANGE ," + "\r\n";
                Sql = Sql + " IssueAddress.EXCISEREGISTERNUMBER ,IssueAddress.FAX ,IssueAddress.GEOCODE ,IssueAddress.MAIL ,IssueAddress.MOBILE ,IssueAddress.Phone," + "\r\n";
                Sql = Sql + " Supaddress.ADDRESSLINE1 ,Supaddress.ADDRESSLINE2 ,Supaddress.ADDRESSLINE3 ,Supaddress.ADDRESSLINE4," + "\r\n";
                Sql = Sql + " Supaddress.ADDRESSLINE5 ,Supaddress.EXCISECODENUMBER , Supaddress.EXCISEDIVISION ,Supaddress.EXCISENOTIFICATION ,Supaddress.EXCISERANGE ," + "\r\n";
                Sql = Sql + " Supaddress.EXCISEREGISTERNUMBER ,Supaddress.FAX ,Supaddress.GEOCODE ,Supaddress.MAIL ,Supaddress.MOBILE ,Supaddress.Phone,tmmdetail.EXCISEREGISTERPAGENO,tmmdetail.EXCISEREGISTERLASTNO" + "\r\n";
                // The join already requires a negative balance, so for type 1 this keeps exactly
                // the groups that matched at least one allotted line.
                if (type == 1)
                {
                    Sql = Sql + " having   MAX(abs(detail.BalanceQuantity)) > 0 " + "\r\n";
                }
                // Document date, document id and serial number give the row order that FirstNumber
                // and MaxResult page over.
                Sql = Sql + " order by " + "\r\n";
                Sql = Sql + " tmmhead.DocumentDate,tmmhead.DocumentId,tmmdetail.SlNo " + "\r\n";
                //Paging Total
                if (!Count)
                {
                    // Runs the query with FirstNumber and MaxResult as the paging window.
                    List<AsSuchAvailedAvailableDTO> Result = GenericFrameDAL.ExceuteSelectQuery<AsSuchAvailedAvailableDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);

                    // A -1 in either value skips the totals row. The same -1 pair is passed below
                    // to run the rewritten query without paging.
                    if ((FirstNumber != -1) && (MaxResult != -1))
                    {
                        // Each pair links an aggregate expression over the main line's quantity,
                        // duty or charges to the DTO column it fills. QueryReplace rewrites the
                        // finished SQL from this table, and Sql is reassigned, so only the second
                        // run below sees the rewritten text.
                        string[,] QueryReplace = new string[,]
{
 {"sum(tmmdetail.TransactionActualQuantity )","Quantity"},
{"sum(tmmdetail.DutyAmount )","DetailDutyAmount"},
{"sum(case when mchargedetail.ChargeNature IN ('AVAL') THEN tmmcharges.CalculatedValue ELSE 0 END )","AssesableValue"},
{"sum(case when mchargedetail.ChargeNature IN ('DUTYBED','CAD') THEN tmmcharges.CalculatedValue ELSE 0 END)","DutyAmount"},
{"sum(case when mchargedetail.ChargeNature IN ('DUTYAED','ADDDuty') THEN tmmcharges.CalculatedValue ELSE 0 END )","AddlDutyAmount"},
{"sum(case when mchargedetail.ChargeNature IN ('SERTAX') THEN tmmcharges.CalculatedValue ELSE 0 END )","ServiceTaxAmount"},
{"sum(case when mchargedetail.ChargeNature IN ('DUTYCESS') THEN tmmcharges.CalculatedValue ELSE 0 END  )","CESSAmount"},
{"sum(case when mchargedetail.ChargeNature IN ('HECESS') THEN tmmcharges.CalculatedValue ELSE 0 END)","HECESSDutyAmount"} 
};

                        Sql = CommonFunctionFrameDAL.QueryReplace(Sql, QueryReplace);
                        // Runs the rewritten text with no paging window; only the first returned
                        // row is read.
                        List<AsSuchAvailedAvailableDTO> ResultGrantTotal = GenericFrameDAL.ExceuteSelectQuery<AsSuchAvailedAvailableDTO>(Sql, LoginDTO, -1, -1, null);

                        // The totals row is a fresh DTO whose three date fields are set to the
                        // current time so they hold a value. It is appended even when the second
                        // query returns nothing, and in that case only these dates are set.
                        AsSuchAvailedAvailableDTO GrantTotalDTO = new AsSuchAvailedAvailableDTO();
                        GrantTotalDTO.ReferenceDate = DateTime.Now;
                        GrantTotalDTO.DutyPaidBillDate = DateTime.Now;
                        GrantTotalDTO.SoldDocumentDate = DateTime.Now;

                        if (ResultGrantTotal.Count > 0)
                        {
                            // Label lists, comma-separated, the eight amount fields copied into
                            // this row from the first result row.
                            GrantTotalDTO.Label = "Quantity,DetailDutyAmount,AssesableValue,DutyAmount,AddlDutyAmount,ServiceTaxAmount,CESSAmount,HECESSDutyAmount";
                            GrantTotalDTO.Quantity = ResultGrantTotal[0].Quantity;
                            GrantTotalDTO.DetailDutyAmount = ResultGrantTotal[0].DetailDutyAmount;
                            GrantTotalDTO.AssesableValue = ResultGrantTotal[0].AssesableValue;
                            GrantTotalDTO.DutyAmount = ResultGrantTotal[0].DutyAmount;
                            GrantTotalDTO.AddlDutyAmount = ResultGrantTotal[0].AddlDutyAmount;
                            GrantTotalDTO.ServiceTaxAmount = ResultGrantTotal[0].ServiceTaxAmount;
                            GrantTotalDTO.CESSAmount = ResultGrantTotal[0].CESSAmount;
                            GrantTotalDTO.HECESSDutyAmount = ResultGrantTotal[0].HECESSDutyAmount;
                        }

                        // The totals row goes after the page rows, so a page of MaxResult rows
                        // comes back with MaxResult + 1 entries.
                        Result.Add(GrantTotalDTO);
                    }
                    return Result;
                }
                else
                {
                    // Count mode ignores FirstNumber and MaxResult and wraps the value from
                    // TotalCountSql in a single DTO, so callers read NumberOfRecords from element
                    // 0.
                    List<AsSuchAvailedAvailableDTO> CountList = new List<AsSuchAvailedAvailableDTO>();
                    AsSuchAvailedAvailableDTO CountDTO = new AsSuchAvailedAvailableDTO();
                    int NumberOfRecordsCount = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, false);

                    CountDTO.NumberOfRecords = NumberOfRecordsCount;
                    CountList.Add(CountDTO);
                    return CountList;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Appends filter clauses for the type 0 query by handing ApplyCriteria a table that maps
        /// criteria keys to the SQL column each one filters on. A null CriteriaDTO returns Sql
        /// unchanged, so a login with no user criteria passes through.
        /// </summary>
        public string ApplyGetDetailsOfAsSuchAvailed(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    #region Criteria


                    string[,] Criterias = new string[,]
                        {
                           {"BizTransactionId","mbiztransactiontype.BIZTransactionId"},
                        {"BIZTransactionTypeId","tmmhead.BizTransactionTypeId"},
                        {"BIZTransactionClassId","mbiztransactiontype.BIZTransactionClassId"},
                        {"BIZTransactionSubClassId","mbiztransactiontype.BIZTransactionSubClassId"},
                        {"OUId","tmmhead.OUId"},
                        {"PartyId","tmmhead.PartyId"},
                        {"FromDocumentId","tmmhead.DocumentId"},
                        {"ToDocumentId","tmmhead.DocumentId"},
                        {"PeriodId","tmmhead.PeriodId"},
                        {"PeriodFromDate","tmmhead.DocumentDate"},
                        {"PeriodToDate","tmmhead.DocumentDate"},
                        {"ItemId","tmmdetail.ItemId"}
                        };



                    // The returned text replaces Sql, and the caller keeps appending GROUP BY and
                    // later clauses to it.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criterias, CriteriaDTO, LoginDTO);


                    #endregion Criteria
                }

                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            { CommonFunctionFrameDAL = null; }
        }
        /// <summary>
        /// Works like the type 0 helper except for its mapping table, which has no PeriodFromDate
        /// entry. Only PeriodToDate is mapped onto tmmhead.DocumentDate here.
        /// </summary>
        public string ApplyGetDetailsOfAsSuchAvailable(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    #region Criteria


                    string[,] Criterias = new string[,] 
                        {

                         {"BizTransactionId","mbiztransactiontype.BIZTransactionId"},
                        {"BIZTransactionTypeId","tmmhead.BizTransactionTypeId"},
                        {"BIZTransactionClassId","mbiztransactiontype.BIZTransactionClassId"},
                        {"BIZTransactionSubClassId","mbiztransactiontype.BIZTransactionSubClassId"},
                        {"OUId","tmmhead.OUId"},
                        {"PartyId","tmmhead.PartyId"},
                        {"FromDocumentId","tmmhead.DocumentId"},
                        {"ToDocumentId","tmmhead.DocumentId"},
                        {"PeriodToDate","tmmhead.DocumentDate"},
                        {"PeriodId","tmmhead.PeriodId"},
                        {"ItemId","tmmdetail.ItemId"}
                        };



                    // As in the type 0 helper, the result replaces Sql and the caller keeps
                    // appending to it.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Criterias, CriteriaDTO, LoginDTO);


                    #endregion Criteria
                }

                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            { CommonFunctionFrameDAL = null; }
        }
    }
}
