/*
 * Builds a paged register of TMMHEAD documents and their TMMDETAIL lines, with grand totals
 * attached to every returned row. GetMMHeadRegisterDetailWithProcessReport reads the criteria into
 * local strings and numbers and checks the period dates. Then, through one lazy-loading DAL
 * instance, it first fills the session temp table #TEMPPRE with each line's chain of earlier
 * allocated documents, and afterwards runs the wide detail select that joins that table. A second,
 * aggregate-only query, built under matching filters, supplies the footer totals that are copied
 * onto the rows. ToSafeIdList checks each id-list criterion before it is pasted into SQL text, and
 * a Count request returns a placeholder row without touching the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Report;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;

using Evrenia.FrameworkDAL.DTO.Event;

using Evrenia.AdminDAL;
using Evrenia.AdminDAL.DTO.Reason;

using Evrenia.AccountsDAL.DTO.AccountPost;




using TalraVia.DTO.MMHead;


using Evrenia.DevadminDAL;


using Omu.ValueInjecter;


namespace TalraVia.CustomCode.MMReports
{
    public partial class MMReportsDAL:IMMReportsDAL
    {


        /// <summary>
        /// Type picks the ORDER BY: 0 sorts by class, 1 by account and 2 by item then account, each
        /// followed by date and number. Any other Type appends no ORDER BY at all. FirstNumber and
        /// MaxResult page only the detail rows, not the footer. With Count true the method returns
        /// one row whose NumberOfReocrds is 0. Otherwise it returns the requested page, and each
        /// row carries the same footer totals.
        /// </summary>
        public List<HeadWithDetailRegisterDTO> GetMMHeadRegisterDetailWithProcessReport(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsDocument = false, bool Count = false)
        {

            // Stays null until the period dates pass validation. One instance serves the
            // temp-table statement, the main statement and both selects, so swapping it for a new
            // instance partway through would leave the later queries without #TEMPPRE.
            IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
            // Supplies FromEpoch for the date criteria and ChangedByNamedParam for placeholder
            // substitution. It is used from the filter loop through to the footer query.
            CommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            string BINNumber = "";
            string boundItem = "";

            ApplicationConnection appConnect = new ApplicationConnection();
            try
            {

                // Holds the CTE text first and is then reassigned to the main select, so the CTE
                // string is gone once its statement has run.
                string Query = "";
                string BIZTRANSACTIONID = "";
                string BIZTRANSACTIONTYPEID = "";
                string BIZTRANSACTIONCLASSID = "";
                // Only the empty value has a meaning here. Any non-empty Status adds no status
                // condition anywhere in the SQL text written by this method.
                string STATUS = "";
                // Defaults to "1" and is passed on for the ":includeremarks" placeholder. The main
                // select itself returns the constant '0' in its IncludeRemarks column, whatever
                // this holds.
                string INCLUDEREMARKS = "1";
                // Both dates are kept as dd-MMM-yyyy text, or "" when the criterion is absent. The
                // validation after the loop relies on "" to mean a missing date.
                string PERIODFROMDATE = "";
                string PERIODTODATE = "";
                // Defaults to 0. Under 0 only the to-date is required, and the main and footer
                // queries bound DocumentDate by both dates.
                int ContractType=0;
                // The day offset added to the to-date inside dateadd. Only the ContractType 2,
                // Expiry 0 branches of the main and footer queries use it.
                int NoofDays = 30;
                // Expiry, Rework and Rejected all default to 0, which adds no condition to either
                // query.
                int Expiry=0;
                int Rework=0;
                int Rejected=0;
                // Stays "" unless a billtype criterion is given, and "" keeps all payment modes.
                string BillType="";
                // Nothing in this method assigns it, so ":replacetemp" is filled with an empty
                // string.
                string ReplaceTemp = "";
                // Read once, so ":today" carries the local server time at which this method began,
                // formatted below.
                System.DateTime TODAYVALUE = DateTime.Now; ;
                string DateFormat = "dd-MMM-yyyy";
                // Gives text such as "05-Mar-2021". The month abbreviation follows the current
                // thread culture, as with every dd-MMM-yyyy string built in this method.
                string Today = TODAYVALUE.ToString(DateFormat);
                // Accumulates the "and ..." clauses for the CTE. It starts empty, so when no
                // clause is added, the CTE is limited only by its date window.
                string BIZTRANSACTIONCLASSFILTER = "";
                string BIZTRANSACTIONSUBCLASSID = "";
                string BIZTRANSACTIONTYPEFILTER = "";
                // ITEMGROUPFILTER, SKUID and ITEMIDFILTER get no value anywhere in this method, so
                // their placeholders in the main query are filled with "".
                string ITEMGROUPFILTER = "";
                string PARTYID = "";
                string SKUID = "";
                string ITEMIDFILTER = "";
                string MODEOFPAYMENTFILTER = "";
                string INCHARGEIDFILTER = "";
                string STOREIDFILTER = "";
                string ALLOCATIONIDFILTER = "";
                string DEPARTMENTIDFILTER = "";
                string FROMSTOREIDFILTER = "";
                string TOSTOREIDFILTER = "";
                string TAXTRANSACTIONTYPEIDFILTER = "";
                string DUTYTRANSACTIONTYPEIDFILTER = "";
                string PERIODIDFILTER = "";
                string OUIDFILTER = "";
                // Defaults to "1". Together with an empty STATUS, it keeps only statuses 0 and 1
                // in the main query and in the footer. Any other value drops that condition from
                // both.
                string ISALLDOCUMENT="1";
                // Ends up holding the footer's rate-sum fragment. Whatever the criteria put here
                // is replaced before the footer is built.
                string Valuereplace = "";
                string ItemPartyReplace = "";
                // Defaults to "1", which means no item-party price join. Only the exact text "0"
                // adds the join.
                string ItemPartyRequired = "1";
                // The default party list for the price join. With no itempartyid criterion, the
                // join's subquery filters on PARTYID in(-1).
                string ItemPartyId = "-1";
                string SaleRateReplace = "";
                string PartyReplace = "";
                // Defaults to 2, meaning no overdue condition. Values other than 0, 1 and 2 add
                // none either.
                int OverDue =2;
                #region Filter
                // A null CriteriaDTO skips the loop and leaves PERIODTODATE empty, so it always
                // ends in the "Please Select Date" exception below.
                if (CriteriaDTO != null)
                {
                    // Walks every section and every attribute. Each check below compares against a
                    // different name, so an attribute matches at most one of them. Unrecognised
                    // field names are ignored.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        // ToLower is called on FieldName in each check, so every attribute must
                        // carry a non-null FieldName.
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are compared case-insensitively by lowering both sides.
                            // If a field appears more than once, the scalar variable keeps the
                            // last value, but each occurrence appends another "and ... in(...)"
                            // clause to the filter.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "BIZTransactionClassId".ToLower())
                            {
                                // BIZTRANSACTIONCLASSID is also compared later against a single
                                // class id to add the amendment filter. That comparison is exact
                                // string equality, so it applies only when exactly that one id was
                                // chosen.
                                BIZTRANSACTIONCLASSID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                // For example, class ids "3,7" append " and
                                // biztransactiontype.BIZTransactionClassId in(3,7)" to the CTE
                                // filter text.
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  biztransactiontype.BIZTransactionClassId in(" + BIZTRANSACTIONCLASSID + ")";

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "Status".ToLower())
                            {
                                STATUS = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                // An empty Status limits the CTE to statuses 0 and 1. The main
                                // query and the footer add the same condition again on their own.
                                if (STATUS == "")
                                {
                                    BIZTRANSACTIONCLASSFILTER += " and mmhead.Status In (0,1)\r\n";
                                }
                            }
                            // The value is used only through the ":includeremarks" placeholder. It
                            // appears in none of the SQL text written in this method, so it does
                            // not change which rows are selected here.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "includeremarks".ToLower())
                            {
                                INCLUDEREMARKS = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {

                                // The criteria value is an epoch number. It is turned into
                                // dd-MMM-yyyy text, because the SQL compares dates as quoted
                                // strings of that form.
                                PERIODFROMDATE = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                // Convert.ToInt64 throws FormatException for non-numeric text and
                                // OverflowException beyond the long range. Either one leaves the
                                // method through the catch below, before any SQL is built.
                                PERIODTODATE = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "contracttype".ToLower())
                            {
                                // Convert.ToInt32 turns a value such as "2" into 2. Non-numeric
                                // text throws FormatException before any query is built, and the
                                // same holds for the other integer criteria below.
                                ContractType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "noofdays".ToLower())
                            {
                                // Substituted for ":noofdays" inside dateadd. A negative number
                                // moves the bound before the to-date: -10 with a to-date of
                                // 31-Jan-2021 gives 21-Jan-2021.
                                NoofDays = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            // Only the values 0 and 1 have an effect, and only when ContractType
                            // is 2.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "expiry".ToLower())
                            {
                                Expiry = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            // Only 1 adds a condition, REWORKQUANTITY <> 0. 0 and any other value
                            // add none.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "rework".ToLower())
                            {
                                Rework = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "rejected".ToLower())
                            {
                                // Follows the same rule as Rework: 1 keeps lines with a non-zero
                                // REJECTEDQUANTITY, and anything else adds nothing.
                                Rejected = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "billtype".ToLower())
                            {
                                // Kept as text and compared later with "", "0" and "1" only. A
                                // value such as "2", or "0 " with a trailing space, adds no
                                // payment-mode condition.
                                BillType = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "isalldocument".ToLower())
                            {
                                // Compared with "1" only. "0" or any other text lets every status
                                // through in the SQL this method writes.
                                ISALLDOCUMENT = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                            {
                                // For example, "4,9" becomes " and  mmhead.ouid in(4,9)" in the
                                // CTE filter. A value containing letters or quotes throws in
                                // ToSafeIdList before anything is appended.
                                OUIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.ouid in(" + OUIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionsubclassid".ToLower())
                            {
                                // Like the class filter, the sub-class filter is tested on the
                                // biztransactiontype alias, which the CTE joins to the head by
                                // BizTransactionTypeId.
                                BIZTRANSACTIONSUBCLASSID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  biztransactiontype.BIZTransactionSubClassId in(" + BIZTRANSACTIONSUBCLASSID + ")";

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid".ToLower())
                            {
                                BIZTRANSACTIONTYPEID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                // Unlike the class and sub-class filters, this one tests the
                                // head's own BIZTransactionTypeId rather than the joined type row.
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.BIZTransactionTypeId in(" + BIZTRANSACTIONTYPEID + ")";

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionid".ToLower())
                            {
                                // Tested on the joined type row's BizTransactionId, so it selects
                                // every transaction type that carries one of the listed ids.
                                BIZTRANSACTIONID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  biztransactiontype.BizTransactionId in(" + BIZTRANSACTIONID + ")";

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "partyid".ToLower())
                            {
                                // Party ids limit the CTE anchors, so only lines of these parties
                                // get earlier-document chains in #TEMPPRE.
                                PARTYID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.partyid in(" + PARTYID + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "departmentid".ToLower())
                            {
                                // The department, allocation, incharge, store and other id
                                // criteria below follow the same steps. Each one checks the list,
                                // stores it, and appends one "in(...)" clause on a head column to
                                // the CTE filter.
                                DEPARTMENTIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.departmentid in(" + DEPARTMENTIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "allocationid".ToLower())
                            {
                                ALLOCATIONIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.allocationid in(" + ALLOCATIONIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "inchargeid".ToLower())
                            {
                                INCHARGEIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.InchargeId in(" + INCHARGEIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid".ToLower())
                            {
                                // StoreId, FromStoreId and ToStoreId are three separate head
                                // columns. The storeid criterion filters only the first of them.
                                STOREIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.StoreId in(" + STOREIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "modeofpayment".ToLower())
                            {
                                // The CTE receives a modeofpayment list here. BillType separately
                                // filters the same head column in the main query and in the
                                // footer.
                                MODEOFPAYMENTFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.Modeofpayment in(" + MODEOFPAYMENTFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodid".ToLower())
                            {
                                PERIODIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.PeriodId in(" + PERIODIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "taxtransactiontypeid".ToLower())
                            {
                                TAXTRANSACTIONTYPEIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.TaxTransactionTypeId in(" + TAXTRANSACTIONTYPEIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "dutytransactiontypeid".ToLower())
                            {
                                DUTYTRANSACTIONTYPEIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.DutyTransactionTypeId in(" + DUTYTRANSACTIONTYPEIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "fromstoreid".ToLower())
                            {
                                FROMSTOREIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.FromStoreId in(" + FROMSTOREIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "tostoreid".ToLower())
                            {
                                TOSTOREIDFILTER = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                BIZTRANSACTIONCLASSFILTER = BIZTRANSACTIONCLASSFILTER + " and  mmhead.ToStoreId in(" + TOSTOREIDFILTER + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "valuereplace".ToLower())
                            {
                                // Whatever arrives here is overwritten with a database-specific
                                // footer fragment before the footer query is built.
                                Valuereplace = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itempartyid".ToLower())
                            {
                                // The list fills ":itempartyid" inside the price join. It matters
                                // only when ItemPartyRequired is "0".
                                ItemPartyId = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itempartyreplace".ToLower())
                            {
                                // Overwritten by both branches that follow the temp-table
                                // statement, so a value given in the criteria never reaches the
                                // SQL.
                                ItemPartyReplace = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itempartyrequired".ToLower())
                            {
                                // Compared with "0" only. "1", "" or any other text gives the
                                // constant zero rate instead of the join.
                                ItemPartyRequired = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "SaleRateReplace".ToLower())
                            {
                                // Like ItemPartyReplace, it is overwritten by both branches before
                                // it is used.
                                SaleRateReplace = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "partyreplace".ToLower())
                            {
                                // Replaced by the database-specific AccountCode/AccountName
                                // fragment before the main query is built.
                                PartyReplace = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "overdue")
                            {
                                // Any integer is accepted here, but only 0 and 1 add conditions
                                // later.
                                OverDue = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                #endregion
                // Contract types 0, 1 and 2 need only the to-date. Any other type needs both
                // dates. A missing date stops the report before any SQL runs.
                if (ContractType == 0 || ContractType == 1 || ContractType == 2)
                {
                    // Inside this branch an empty from-date is accepted.
                    if (PERIODTODATE == "")
                    {
                        // Thrown inside the try, so the catch passes it on and the finally block
                        // runs while the DAL is still null.
                        throw new NotFoundException("Please Select Date For Viewing Report");
                    }
                }
                else
                {
                    // For example, ContractType 3 with only a to-date ends here as well.
                    if (PERIODFROMDATE == "" || PERIODTODATE == "")
                    {
                        throw new NotFoundException("Please Select Date For Viewing Report");
                    }
                }

                // The lazy-loading DAL is created only after validation, so a missing date never
                // opens a session.
                GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Only this path touches the database. It builds and runs the CTE statement, the
                // main statement, the paged select and the footer select, in that order.
                if (Count == false)
                {


                    // This builds a recursive CTE and stores its result in the session temp table
                    // #TEMPPRE. The anchor part takes each document's consuming allocations
                    // (ALLOCATIONTYPE 1) in the date window and links each one to the allocation
                    // it consumed (ALLOCATIONTYPE 0). This is prelevel 1. The recursive part
                    // repeats the same link from the earlier document's line, adding one to
                    // prelevel each time. The result is the full chain of earlier documents for
                    // each line.
                    Query = "; with cte as(\r\n" +
                        "        Select\r\n" +
                        "            mmhead.DOCUMENTID                as SDocumentId,  \r\n" +
                        "            allocation.ObjectId         as sDocumentDetailId,\r\n" +
                        "            1                           as prelevel, \r\n" +
                        "            allocation.objectheaderid   as PDocumentId,  \r\n" +
                        "            allocation.ObjectId         as PDocumentDetailId, \r\n" +
                        "            Pre.BizTransactionTypeId    as PreBizTransactionTypeId,\r\n" +
                        "            pre.objectheaderid          as Preobjectheaderid,\r\n" +
                        "            pre.objectid                as Preobjectid,\r\n"+
                        "pre.quantity as PreQuantity\r\n" +

                        "\r\n" +

                        "        from\r\n" +
                        "            tmmhead mmhead,\r\n" +
                        "            MBIZTRANSACTIONTYPE biztransactiontype,\r\n" +
                        "            TAllocation allocation,\r\n" +
                        "            TAllocation pre\r\n" +

                        "\r\n" +

                        "        where 1=1\r\n" +
                        "            and mmhead.BizTransactionTypeId      = biztransactiontype.BizTransactionTypeId\r\n" +

                        "            and mmhead.BizTransactionTypeId      = allocation.BizTransactionTypeId\r\n" +
                        "            and mmhead.DOCUMENTID               = allocation.ObjectHeaderId\r\n" +

                        "            and allocation.ALLOCATIONTYPE   = 1       \r\n" +
                        "            and allocation.AllotedAllocationId = pre.AllocationId \r\n" +
                        "            and pre.ALLOCATIONTYPE = 0\r\n" +

                        "\r\n" +
                        "\r\n" +

                        "            and mmhead.DocumentDate >=':periodfromdate' \r\n" +
                        "            and mmhead.DocumentDate <=':periodtodate'\r\n" +

                        ":replacefilter\r\n" +

                        "\r\n" +

                        "        union all\r\n" +
                        "        Select\r\n" +/*Recursive Primary SDocument */
                        "            p.sDOCUMENTID ,        \r\n" +
                        "            p.sDocumentDetailId,\r\n" +
                        "            p.prelevel  + 1 , \r\n" +
                /*Parent The Document Which is matching with Child*/
                        "            s.objectheaderid,   \r\n" +
                        "            s.ObjectId  ,\r\n" +
                        "            Pre.BizTransactionTypeId,\r\n" +
                        "            pre.objectheaderid,\r\n" +
                        "            pre.objectid,\r\n" +
                        "pre.quantity as PreQuantity\r\n" +
                        "        from\r\n" +
                        "            cte p,\r\n" +
                        "            TAllocation s,\r\n" +
                        "            TAllocation pre\r\n" +
                /*Join of Child BizTransactionType with Parent BizTransactionType*/
                        "        where 1=1\r\n" +
                        "            and s.BizTransactionTypeId= p.PreBizTransactionTypeId\r\n" +
                        "            and s.objectheaderid = p.PreObjectHeaderId\r\n" +
                        "            and s.objectid= p.PreObjectid\r\n" +

                        "            and s.ALLOCATIONTYPE = 1   \r\n" +
                        "            and s.AllotedAllocationId = pre.AllocationId \r\n" +
                        "            and pre.ALLOCATIONTYPE = 0\r\n" +
                        "        )\r\n" +
                        "        select\r\n" +
                        /*Primary SDocument */
                        "            sdocumentid,sdocumentdetailid,prelevel,PDocumentId, PDocumentDetailId,Preobjectheaderid predocumentid, Preobjectid predocumentdetailid,isnull(cte.PreQuantity,0) as PreQuantity,\r\n" +

                        "            isnull(premm.documentnumber,preind.indentnumber)       as Predocumentnumber,\r\n" +
                        "            isnull(premm.documentdate,preind.indentdate)           as Predocumentdate   \r\n" +

                        ", isnull(premm.referencenumber,Preind.referencenumber)       as PredocumentRefnumber,\r\n" +
                        "            isnull(premm.referencedate,preind.referencedate)           as PredocumentRefdate   \r\n" +

                        "              , isnull(premm.partyreferencenumber,'')       as PredocumentPartyRefnumber,\r\n" +
                        "            (premm.partyreferencedate)           as PredocumentPartyRefdate   \r\n" +


                        "        into  #TEMPPRE      \r\n" +

                        "        from\r\n" +
                        "            cte\r\n" +
                        "            left outer join tmmhead  Premm  on (cte.preobjectheaderid = premm.documentid and cte.PreBizTransactionTypeId = premm.BizTransactionTypeId) \r\n" +

                        "            left outer join tindent  Preind on (cte.preobjectheaderid = preind.indentid  and cte.PreBizTransactionTypeId= preind.BizTransactionTypeId)\r\n";


                    // Only the CTE placeholders are filled here. replacefilter takes the joined
                    // "and ..." clauses built in the filter loop, so the chain is limited to the
                    // same filter.
                    string[] FilterReplaceName = { "status", "periodfromdate", "periodtodate", "replacefilter" };
                    // The CTE text has no ":status" token, so only the two dates and the filter
                    // take effect. Lines the CTE does not reach still appear in the main result
                    // when its own filters allow them, with PreDocumentId shown as -1.
                    object[] FilterReplaceValue = { STATUS, PERIODFROMDATE, PERIODTODATE, BIZTRANSACTIONCLASSFILTER };
                    // The date placeholders sit inside quotes, so ':periodtodate' becomes text
                    // such as '31-Mar-2021', and the dates reach SQL as string literals.
                    Query = CommonFunctionDAL.ChangedByNamedParam(Query, FilterReplaceName, FilterReplaceValue);


                    // #TEMPPRE lives only in this database session. This statement must run before
                    // the main select, and both must use the same session. The main query
                    // left-joins #temppre as "pre".
                    GenericNhibernateDAL.ExceuteQuery(Query, (LoginDTO));


                    // An ItemPartyRequired value of "0" joins the party's item price list
                    // (itempartytype 1). The join keeps only rates whose
                    // EFFECTIVEFROM..EFFECTIVETO range covers the document date and whose item and
                    // SKU match the line. Any other value gives a constant SaleableRate of 0.0 and
                    // no join.
                    if(ItemPartyRequired=="0")
                    {
                        // When more than one price row covers the same date, item and SKU for the
                        // listed parties, the left join repeats the detail line once per matching
                        // row.
                        ItemPartyReplace = "left outer join (select ia.itemid,ia.skuid, ib.Rate SaleableRate ,ib.CURRENCYID,ib.EFFECTIVEFROM,ib.EFFECTIVETO \r\n"+
"from MITEMPARTY ia ,mitempartydetail ib where ia.itempartytype = 1\r\n" +
"and ia.ITEMPARTYID = ib.ITEMPARTYID\r\n" +
"and ia.PARTYID in(:itempartyid)\r\n" +
" ) ia on ( ia.EFFECTIVEFROM <= mmhead.DOCUMENTDATE\r\n" +
"and ia.EFFECTIVETO >= mmhead.DOCUMENTDATE\r\n" +
"and ia.ITEMID=mmdetail.ITEMID and ia.SKUID=mmdetail.SKUID)\r\n";

                        // This select fragment depends on the "ia" alias from the join above. The
                        // two values must be set together.
                        SaleRateReplace = "ia.SaleableRate as SaleableRate\r\n";
                    }
                    else
                    {
                        // Emptied so that the ":itempartyreplace" token in the FROM clause is
                        // replaced with nothing.
                        ItemPartyReplace = "";
                        // The result keeps a SaleableRate column on both paths, so the select list
                        // has the same shape either way.
                        SaleRateReplace = "0.0 as SaleableRate ";
                    }

                    // When DatabaseType is 1, PartyReplace takes the same account columns, with
                    // Oracle's || joining the contact's salutation and first name.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // Both fragments end with a comma, because ':partyreplace' sits between
                        // PartyId and PartyBranchId in the select list.
                        PartyReplace = "case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then account.partycode else '' end else headcontact.name end   AccountCode,\r\n" +
                                       "case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then account.partyname else mmhead.OPENNAME end else headcontact.salutation ||' ' || headcontact.firstname end   AccountName,\r\n";
                    }
                    else
                    {
                        // CONTACTID -1 means the head has no contact. Then a blank OPENNAME falls
                        // back to the party account's code and name. A filled OPENNAME gives an
                        // empty code and the open name. When a contact is set, the contact's name
                        // and salutation are used instead.
                        PartyReplace = "case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then account.partycode else '' end else headcontact.name end   AccountCode,\r\n" +
                                       "case when mmhead.CONTACTID = -1 then  case when  mmhead.OPENNAME='' then account.partyname else mmhead.OPENNAME end else headcontact.salutation +' ' + headcontact.firstname end   AccountName,\r\n";
                    }
                 

                    // The comma-listed master tables are inner-joined through the WHERE
                    // conditions. A head lacking any of those rows (party account, bill-to address
                    // and state, route, vehicle, branch and price category, stores, department,
                    // allocation and its party, currency, incharge, transporter, type and class,
                    // payment term, users, head reason, contact, ship-to city) drops out. Detail,
                    // process, item-reason and pending-allocation rows are left-joined. A head
                    // without lines therefore gives one row with null detail columns, and a line
                    // with several process or reason rows appears once per match. Rate takes the
                    // process rate when a process row exists.
                    Query = "select\r\n" +
                               "mmhead.DocumentId as DocumentId, \r\n" +
"mmhead.DocumentDate as DocumentDate,\r\n" +
"mmhead.DocumentNumber as DocumentNumber,\r\n" +
"mmhead.AMENDMENTSLNO as AmendmentSlNo,\r\n" +
"mmhead.ReferenceDate as ReferenceDate,\r\n" +
"mmhead.ReferenceNumber as ReferenceNumber,\r\n" +
"mmhead.PARTYREFERENCEDATE as PartyReferenceDate,\r\n" +
"mmhead.PARTYREFERENCENUMBER as PartyReferenceNumber,\r\n" +
"mmhead.PartyId as PartyId,\r\n" +
":partyreplace \r\n" +
"mmhead.PartyBranchId as PartyBranchId,\r\n" +
"partybranch.PartyBranchCode as PartyBranchCode,\r\n" +
"partybranch.PartyBranchName as PartyBranchName,\r\n" +

 @"mmhead.ROUTEID AS RouteId, 
mroute.ROUTECODE AS RouteCode, 
mroute.ROUTENAME AS RouteName, " +

"mmhead.StoreId as StoreId,\r\n" +
"store.StoreCode as StoreCode,\r\n" +
"store.StoreName as StoreName,\r\n" +
"mmhead.FromStoreId as FromStoreId,\r\n" +
"fromstore.StoreCode as FromStoreCode,\r\n" +
"fromstore.StoreName as FromStoreName,\r\n" +
"mmhead.ToStoreId as ToStoreId,\r\n" +
"tostore.StoreCode as ToStoreCode,\r\n" +
"tostore.StoreName as ToStoreName,\r\n" +
"mmhead.DepartmentId as DepartmentId,\r\n" +
"department.DepartmentCode as DepartmentCode,\r\n" +
"department.DepartmentName as DepartmentName,\r\n" +
"mmhead.AllocationId as AllocationId,\r\n" +
"allocation.AllocationName as AllocationName,\r\n" +
"allocation.Description as Description, \r\n" +
"mmhead.TotalQuantity as TotalQuantity, \r\n" +
"mmhead.TotalPacks as TotalPacks, \r\n" +
"mmhead.TotalItemBasicValue as TotalItemBasicValue, \r\n" +
"mmhead.TotalItemAmountPlus as TotalItemAmountPlus, \r\n" +
"mmhead.TotalItemAmountMinus as TotalItemAmountMinus, \r\n" +
"mmhead.TotalOtherAmountPlus as TotalOtherAmountPlus, \r\n" +
"mmhead.TotalOtherAmountMinus as TotalOtherAmountMinus, \r\n" +
"mmhead.TotalNetValue as TotalNetValue, \r\n" +
"mmhead.RoundOff as RoundOff, \r\n" +
"mmhead.DocumentValue as DocumentValue, \r\n" +
"mmhead.CurrencyId as CurrencyId, \r\n" +
"currency.CurrencyCode as CurrencyCode, \r\n" +
"currency.CurrencyName as CurrencyName, \r\n" +
"mmhead.CurrencyConversion as CurrencyConversion, \r\n" +
"mmhead.TotalItemBasicValueFC as TotalItemBasicValueFC, \r\n" +
"mmhead.TotaiItemAmountPlusFC as TotalItemAmountPlusFC, \r\n" +
"mmhead.TotalItemAmountMinusFC as TotalItemAmountMinusFC, \r\n" +
"mmhead.TotalOtherAmountPlusFC as TotalOtherAmountPlusFC, \r\n" +
"mmhead.TotalOtherAmountMinusFC as TotalOtherAmountMinusFC, \r\n" +
"mmhead.TotalNetValueFC as TotalNetValueFC, \r\n" +
"mmhead.RoundOffFC as RoundOffFC, \r\n" +
"mmhead.DOCUMENTVALUEFC as DocumentValueFC, \r\n" +
"mmhead.TOTALGROSSWEIGHT as TotalGrossWeight, \r\n" +
"mmhead.TOTALTAREWEIGHT as TotalTareWeight, \r\n" +
"mmhead.TOTALNETWEIGHT AS TotalNetWeight, \r\n" +
"mmhead.NOOFORIGINALCOPY As NoOfOriginalCopy, \r\n" +
"mmhead.NOOFCOPYTAKEN as NoOfCopyTaken, \r\n" +
"mmhead.modeofpayment as ModeOfPayment, \r\n" +
"mmhead.TAXTRANSACTIONTYPEID as TaxTransactionTypeId, \r\n" +
"taxtransactiontype.TransactionTypeCode as TaxTransactionTypeCode, \r\n" +
"taxtransactiontype.TransactionTypeName as TaxTransactionTypeName, \r\n" +
"mmhead.DUTYTRANSACTIONTYPEID as DutyTransactionTypeId, \r\n" +
"dutytransactiontype.TransactionTypeCode as DutyTransactionTypeCode, \r\n" +
"dutytransactiontype.TransactionTypeName as DutyTransactionTypeName, \r\n" +
"mmhead.LRDate as LRDate, \r\n" +
"mmhead.LRNumber as LRNumber, \r\n" +

"mmhead.InchargeId as InchargeId, \r\n" +
"emp.EMPLOYEECODE as InchargeCode, \r\n" +
"emp.EMPLOYEENAME as InchargeName,\r\n" +
"mmdetail.PRODUCTDESCRIPTION as ProductDescription,\r\n" +
"mmdetail.SLNO as SlNo,\r\n" +

"mmdetail.ITEMID as ItemId,\r\n" +
"item.ITEMCODE as ItemCode,\r\n" +
"item.ITEMNAME as ItemName,\r\n" +
"case when item.ISSTOCKPOSTING=0 then item.ITEMDESCRIPTION else mmdetail.PRODUCTDESCRIPTION end as ItemDescription,\r\n" +
 
@" mmdetail.SKUID as SKUId,
sku.SKUCode as SKUCode,
sku.SKUName as SKUName,
item.MATERIALACCOUNTID as MaterialAccountId,
material.MATERIALACCOUNTCODE AS MaterialAccountCode , 
material.MATERIALACCOUNTNAME as MaterialAccountName ,
 mmdetail .ACCOUNTID as DetailAccountId,
 detailaccount.ACCOUNTCODE  AS DetailAccountCode , 
 detailaccount.ACCOUNTNAME as DetailAccountName , 
  mmdetail.TRANSACTIONQUANTITY as TransactionQuantity, 
mmdetail.TRANSACTIONUOMID as TransactionUOMId, 
transactionuom.UOMCODE as TransactionUOM, 
mmdetail.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity, 
mmdetail.QUANTITYCONVERSION as QuantityConversion, 
mmdetail.ACTUALQUANTITY as ActualQuantity, 
mmdetail.STOCKPOSTTYPE as StockPostType, 
case when mmdetail.STOCKPOSTTYPE=0 then  'N'
     when mmdetail.STOCKPOSTTYPE=1 then 'Input' 
when mmdetail.STOCKPOSTTYPE=2 then 'Output' 
else '' end as StockPostTypeName, 
mmdetail.ITEMPOSTEDQUANTITY as ItemPostedQuantity, 
mmdetail.PACKQUANTITY as PackQuantity, 
mmdetail.PACKID as PackId, 
pack.PACKCODE as PackCode, 
pack.PACKNAME  as PackName, 
mmdetail.TransactionRate as TransactionRate, 
mmdetail.TransactionRateUOMId as TransactionRateUOMId, 
transactionuom.UOMCODE as TransactionRateUOM, 
mmdetail.TRANSACTIONCURRENCYID as TransactionCurrencyId, 
transactioncurrency.CURRENCYCODE AS TransactionCurrencyCode, 
transactioncurrency.CURRENCYNAME AS TransactionCurrencyName, 
mmdetail.TRANSACTIONCURRENCYCONVERSION AS TransactionCurrencyConversion, 
isnull(mmdetailproces.rate,mmdetail.RATE) AS Rate, 
isnull(mmdetailproces.rate,mmdetail.RATEFC) AS RateFc, 
mmdetail.mrprate AS MRPRate, 
mmdetail.DISCOUNTAMOUNT AS DiscountAmount, 
mmdetail.ItemBasicCost AS ItemBasicCost, 
mmdetail.ITEMMINUS AS ItemMinus, 
mmdetail.ITEMPLUS AS ItemPlus, 
mmdetail.ITEMOTHERMINUS AS ItemOtherMinus, 
mmdetail.ITEMOTHERPLUS AS ItemOtherPlus, 
mmdetail.ItemNetValue AS ItemNetValue, 
mmdetail.ItemRealisationValue AS ItemRealisationValue, 
Round(mmdetail.ItemRealisationValue/case when mmdetail.TRANSACTIONACTUALQUANTITY=0 then 1 else   mmdetail.TRANSACTIONACTUALQUANTITY end,4) as RealisationRate, 
Round(mmdetail.ITEMREALISATIONVALUEFC/case when mmdetail.TRANSACTIONACTUALQUANTITY=0 then 1 else   mmdetail.TRANSACTIONACTUALQUANTITY end,4) as RealisationRateFc, 
mmdetail.ITEMNETCOST AS ItemNetCost, 
mmdetail.ITEMPOSTEDCOST AS ItemPostedCost, 
mmdetail.ITEMGROSSWEIGHT AS ItemGrossWeight, 
mmdetail.ITEMBASICVALUE AS ItemBasicValue, 
mmdetail.GRACEDAYS AS GraceDays, 
mmdetail.REQUIREDDELIVERYDATE AS RequiredDeliveryDate, 
mmdetail.PLANDELIVERYDATE AS PlanDeliveryDate, 
mmdetail.GOODQUANTITY AS GoodQuantity, 
mmdetail.REJECTEDQUANTITY AS RejectedQuantity, 
mmdetail.REWORKQUANTITY AS ReworkQuantity, 
mmdetail.OtherQuantity AS OtherQuantity, 
mmdetail.GOODQUANTITY * mmdetail.ITEMPOSTEDCOST AS GoodValue, 
mmdetail.REJECTEDQUANTITY * mmdetail.ITEMPOSTEDCOST AS RejectedValue, 
mmdetail.REWORKQUANTITY * mmdetail.ITEMPOSTEDCOST AS ReworkValue, 
mmdetail.OtherQuantity * mmdetail.ITEMPOSTEDCOST AS OtherValue, 
mmdetail.DUTYAMOUNT AS DutyAmount, 
mmdetail.BALANCEQUANTITY AS BalanceQuantity, 
mmdetail.BALANCEDUTY AS BalanceDuty, 
mmdetail.ITEMGROSSVALUE AS ItemGrossValue, 
mmdetail.ITEMBASICVALUEFC as ItemBasicValueFC, 
mmdetail.ITEMAMOUNTPLUSFC as ItemAmountPlusFC, 
mmdetail.ITEMAMOUNTMINUSFC as ItemAmountMinusFC, 
mmdetail.ITEMOTHERAMOUNTPLUSFC as ItemOtherAmountPlusFC, 
mmdetail.ITEMOTHERAMOUNTMINUSFC as ItemOtherAmountMinusFC, 
mmdetail.ITEMGROSSVALUEFC as ItemGrossValueFC, 
mmdetail.ITEMCOSTVALUE as ItemCostValue, 
mmdetail.ITEMNETWEIGHT as ItemNetWeight, 
mmdetail.ITEMTAREWEIGHT as ItemTareWeight, 
mmdetail.ITEMCOSTVALUEFC as ItemCostValueFC, 
mmdetail.ITEMREALISATIONVALUEFC as ItemRealisationValueFC, 
mmdetail.ITEMNETVALUEFC as ItemNetValueFC, 
mmdetail.QUALITYRECORDTYPE as QualityRecordType, 
mmdetail.NUMBEROFSAMPLES as NumberOfSamples, 
mmdetail.QUALITYSTATUS as QualityStatus, 
mmdetail.QUALITYDEBITRATE as QualityDebitRate, 
mmdetail.QUALITYCREDITRATE as QualityCreditRate, 
isnull(mmdetail.QUALITYREMARKS,'') as QualityRemarks, 
mmdetail.DRCRSTATUS as DRCRStatus, 
" +
 @"
	isnull(pre.predocumentid,-1)                                 AS PreDocumentId,
pre.predocumentdate                                          AS PreDocumentDate,
pre.predocumentnumber                                        AS PreDocumentNumber,
isnull(pre.prepredocumentid,-1)                              AS PrePreDocumentId,
pre.prepredocumentdate                                       AS PrePreDocumentDate,
pre.prepredocumentnumber                                     AS PrePreDocumentNumber,
isnull(pre.preprepredocumentid,-1)                           AS PrePrePreDocumentId,
pre.preprepredocumentdate                                    AS PrePrePreDocumentDate,
pre.preprepredocumentnumber                                  AS PrePrePreDocumentNumber,


mmhead.BIZTransactionTypeId as BIZTransactionTypeId, 
biztransactiontype.BIZTransactionTypeCode as BIZTransactionTypeCode, 

biztransactiontype.BIZTransactionClassId as BIZTransactionClassId, 
biztransactionclass.BIZTransactionClassCode as BIZTransactionClassCode, 
biztransactiontype.SelectionClassId as BIZTransactionTypeSelectionClassId, 
mmhead.PaymentTermsId as PaymentTermsId, 
paymentterm.PaymentTermCode as PaymentTermCode, 
paymentterm.PaymentTermName as PaymentTermName, 
mmhead.PaymentTermsRemarks as PaymentTermsRemarks, 
mmhead.Remarks as HeadRemarks, 
mmdetail.TRANSACTIONACTUALQUANTITY * mmdetail.ITEMPOSTEDCOST  as TotalValue, 
itstk.BINNUMBER as BinNumber, 
case when mmhead.materialreceiptstatus=0 then 'NA'
when mmhead.materialreceiptstatus=1 then 'T' 
when mmhead.materialreceiptstatus=2 then 'C' 
when mmhead.materialreceiptstatus=3 then 'Cl' 
when mmhead.materialreceiptstatus=4 then 'P' 
else '' END as MaterialReceiptStatus, 
mmhead.partymaterialnumber as PartyMaterialNumber, 
mmhead.partymaterialdate as PartyMaterialDate, 
vehicle.VEHICLENUMBER as VehicleNumber, 
'0'  as IncludeRemarks, 
mmdetail.APPLICABLEFROM as ApplicableFrom, 
mmdetail.APPLICABLETO as ApplicableTo, 
mmdetail.PROCESSEDTILL as ProcessedTill, 
case when  mmdetail.BILLINGTYPE=0 then 'ONE TIME'
when  mmdetail.BILLINGTYPE=1 then 'RECURRING' 
when  mmdetail.BILLINGTYPE=2 then 'USAGE BASED' 
else '' END as BillingType, 
case when  mmdetail.FREQUENCY=0 then 'ONETIME' 
when   mmdetail.FREQUENCY=1 then 'YEARLY'
when   mmdetail.FREQUENCY=2 then 'HALF YEARLY'
when   mmdetail.FREQUENCY=3 then 'QUARTERLY'
when   mmdetail.FREQUENCY=4 then 'MONTHLY'
when   mmdetail.FREQUENCY=5 then 'WEEKLY'
when   mmdetail.FREQUENCY=6 then 'DAILY'
else '' END as Frequency, 
case when  mmdetail.PRICETYPE=0 then 'FLAT FEE'
when  mmdetail.PRICETYPE=1 then 'PER UNIT' 
when  mmdetail.PRICETYPE=2 then 'TIERED' 
when  mmdetail.PRICETYPE=3 then 'SLAB BASED' 
else '' END as PriceType, 
case when  mmdetail.PREPOSTTYPE=0 then 'IN ADVANCE'
when  mmdetail.PREPOSTTYPE=1 then 'IN ARREARS' 
else '' END as PrePostType, 
case when  mmdetail.PARTIALPERIOD=0 then 'PRORATA'
when  mmdetail.PARTIALPERIOD=1 then 'FULL' 
else '' END as PartialPeriod, 
case when  mmdetail.PRICEFIXTYPE=0 then 'Contract Price' 
when  mmdetail.PRICEFIXTYPE=1 then 'Varying Price' 
else '' END as PriceFixType, 
mmhead.EFFECTIVEFROM as EffectiveFromDate, 
mmhead.EFFECTIVETO as EffectiveToDate, 
mmdetail.TRANSACTIONACTUALQUANTITY * mmdetail.ITEMPOSTEDCOST as TotalCost,
mmhead.MODIFIEDON as ModifiedOn, 
itemgrp.ITEMGROUPCODE as ItemGroupCode, 
itemgrp.ITEMGROUPNAME as ItemGroupName, 
mmhead.BILLVALUE as BillValue, 
mmdetail.BILLVALUEDETAIL as BillValueDetail, 
party.PARTYNAME as AllocationPartyName, 

addr.ADDRESSLINE1 as BillLine1, 
addr.ADDRESSLINE2 as BillLine2, 
addr.ADDRESSLINE3 as BillLine3, 
addr.ADDRESSLINE4 as BillLine4, 
addr.PHONE as Phone, 
addr.GSTIN as GSTINNumber, 
solvofen.dutytariffcode as SOLVOFENCode, 
st.GSTSTATECODE as GSTStateCode, 
st.STATECODE as StateCode, 
st.STATENAME as StateName, 
mmdetail.ISFREE as IsFree, 
mmdetail.FREEAMOUNT as FreeAmount,

mmdetail.REMARKS as Remarks 

   ,mmdetail.MaterialCost
   ,mmdetail.ProcessCost
   ,mmdetail.ChargesCost
   ,mmdetail.Revenue 
   ,cby.username as CreatedByName 
   ,mby.username as ModifiedByName 

   ,trp.partycode as TransporterCode, 
   trp.partyname as TransporterName,

 case when  mmdetail.DOCUMENTSTATUS=0 then 'PENDING/PRESTART'
   when  mmdetail.DOCUMENTSTATUS=1 then 'RUNNING' 
   when  mmdetail.DOCUMENTSTATUS=2 then 'AMENDED' 
   when  mmdetail.DOCUMENTSTATUS=3 then 'COMPLETED' 
   when  mmdetail.DOCUMENTSTATUS=4 then 'ClOSED' 
   else '' END as DocumentStatus, 

   mmdetail.reasonid as ReasonId, 
   rs.reasoncode as ReasonCode, 
   rs.reasonname as ReasonName, 
   rs.REMARKS as ReasonRemarks,

   mpp.PARTYPRICECATEGORYCODE as PartyPriceCategoryCode, 
   mpp.PARTYPRICECATEGORYname as PartyPriceCategoryName 

   ,msr.SERVICERULECODE as ServiceRuleCode, 
   msr.SERVICERULENAME as ServiceRuleName 

   
   ,case when mmdetail.recoverytype =0 then 'Yes' when mmdetail.recoverytype =1 then 'No' else 'Hold' end as RecoveryType, 
   mmdetail.recoveryPercentage as RecoveryPercent, 
   mmdetail.recoveryvalue as RecoveryValue, 
   mmdetail.RESERVATIONTYPE as ReservationType, 
   rpb.partybranchcode as RecoveryPartyBranchCode, 
   rpb.partybranchname as RecoveryPartyBranchName, 
   tc.claimnumber as ClaimNumber, 
   tc.claimdate as ClaimDate, 
   tin.inspectionnumber as InspectionNumber, 
   tin.inspectiondate as InspectionDate, 
   rtmd.documentnumber as ReferenceDocumentNumber, 
   rtmd.documentdate as ReferenceDocumentDate, 
   remp.employeecode as ReferenceEmployeeCode, 
   remp.employeename as ReferenceEmployeeName, 

   useddocument.DOCUMENTID as UsedDocumentId, 
   useddocument.DOCUMENTNUMBER as UsedDocumentNumber, 
   rtmd.REFERENCENUMBER as ReferenceDocumentReferenceNumber

   ,mmhead.GCCURRENCYCONVERSION as GCCurrencyConversion, 
   mmhead.TOTALITEMBASICVALUEGC as TotalItemBasicValueGC, 
   mmhead.TotalItemAmountPlusGC as TotalItemAmountPlusGC, 
   mmhead.TotalItemAmountMinusGC as TotalItemAmountMinusGC, 
   mmhead.TotalOtherAmountplusGC as TotalOtherAmountplusGC, 
   mmhead.TotalOtherAmountMinusGC as TotalOtherAmountMinusGC, 

   mmhead.TotalNetValueGC as TotalNetValueGC, 
   mmhead.RoundOffGC as RoundOffGC, 
   mmhead.DocumentValueGC as DocumentValueGC, 
   mmhead.TotalItemGrossValueGC as TotalItemGrossValueGC, 
   mmhead.DocumentRealisationValueGC as DocumentRealisationValueGC, 
   mmhead.DocumentCostValueGC as DocumentCostValueGC, 
   mmhead.BillValueGC as BillValueGC, 

   mmdetail.GCCurrencyConversion as DetailGCCurrencyConversion, 
   mmdetail.RateGC as RateGC, 
   mmdetail.ItemBasicValueGC as ItemBasicValueGC, 
	mmdetail.ItemAmountPlusGC as ItemAmountPlusGC, 

	mmdetail.ItemAmountMinusGC as ItemAmountMinusGC, 
	mmdetail.ItemOtherAmountPlusGC as ItemOtherAmountPlusGC, 
	mmdetail.ItemOtherAmountMinusGC as ItemOtherAmountMinusGC, 
	mmdetail.ItemGrossValueGC as ItemGrossValueGC, 
	mmdetail.ItemCostValueGC as ItemCostValueGC, 
	mmdetail.ItemRealisationValueGC as ItemRealisationValueGC, 
	mmdetail.ItemNetValueGC as ItemNetValueGC, 
	mmdetail.BillValueDetailGC as BillValueDetailGC 
    ,tpa.CLOSEDQUANTITY as ClosedQuantity, 
    (tpa.CLOSEDQUANTITY *mmdetail.Rate) as ClosingValue, 
    (tpa.CLOSEDQUANTITY *mmdetail.RateGC) as ClosingValueGC, 

    (mmdetail.ItemNetValue)-(abs(tpa.CLOSEDQUANTITY *mmdetail.Rate))  as NetValue, 
	(mmdetail.ItemNetValueGC)-(abs(tpa.CLOSEDQUANTITY *mmdetail.RateGC)) as NetValueGC, 

   hmr.reasonname as HeadReasonName, 
   mmdetail.ExciseRegisterLastNo as ExciseRegisterLastNo, 
   mmdetail.ExciseRegisterPageNo as ExciseRegisterPageNo 


   ,mmhead.VehicleLoadWeight as VehicleLoadWeight 
   ,:saleratereplace 
"+
"\r\n" +

" \r\n"+
"   ,mmdetail.mfgdate as MFGDate,\r\n" +
"   mmdetail.expirydate as ExpiryDate,\r\n" +
"   mmdetail.D1 as D1,\r\n" +
"   mmdetail.D2 as D2,\r\n" +
"   mmdetail.D3 as D3,\r\n" +
"   mmdetail.D4 as D4,\r\n" +
"   mmdetail.D5 as D5,\r\n" +
"   mmdetail.FreeQuantity as FreeQuantity,\r\n" +
"   mstd.sizevalue as SizeValue, \r\n"+

@"headcontact.name as ContactName, 
   headcontact.firstname as ContactFirstName, 
   headcontact.Mailid as ContactMailId, 
   headcontact.DOB as ContactDOB, 
   contactadd.ADDRESSLINE1+' '+contactadd.ADDRESSLINE2+' '+contactadd.ADDRESSLINE3 as ContactAddress, 
   contactadd.ADDRESSLINE1 as ContactAddressLine1, 
   contactadd.ADDRESSLINE2 as ContactAddressLine2, 
   contactadd.ADDRESSLINE3 as ContactAddressLine3, 
   contactadd.ADDRESSLINE4 as ContactAddressLine4, 
   contactadd.ADDRESSLINE5 as ContactAddressLine5, 
   contactadd.PHONE as ContactAddressPhone, 
   contactadd.mobile as ContactAddressMobile, 
   contactadd.Mail as ContactAddressMail, 

   mmhead.openphone as OpenPhone, 
   mmhead.openname as OpenName, 
   mmhead.openmail as OpenMail 

   ,biztransactiontype.BIZTransactionTypename as BIZTransactionTypeName, 
   shipcity.cityname as Destination, 

      mmhead.CREATEDon as CreatedOn, 
      item.LeadTime as LeadTime, 
"+"\r\n" +

@"  mmhead.DELIVERYINSTRUCTIONS as DeliveryInstructions, 
  mmhead.DELIVERYTERMS as DeliveryTerms, 

  mmhead.advanceamount as AdvanceAmount 

  
  ,mmdetail.BATCHNUMBERS as BatchNumbers 
  ,category.ITEMCATEGORYCODE as ItemCategoryCode 
  ,category.ITEMCATEGORYNAME as ItemCategoryName 

   ,brand.itembrandcode as ItemBrandCode 
  ,brand.itembrandname as ItemBrandName 

    ,model.modelcode as ModelCode 
  ,model.modelname as ModelName 

    ,ewvendor.partycode as EWVendorCode, 
	   ewvendor.partyname as EWVendorName 

 ,subcategory.ITEMsubCATEGORYCODE as ItemSubCategoryCode 
  ,subcategory.ITEMsubCATEGORYNAME as ItemSubCategoryName 

  ,process.PROCESSCODE as ProcessCode, 
  process.PROCESSNAME as ProcessName, 
  Reason.ReasonId as ItemReasonId, 
  Reason.ReasonCode as ItemReasonCode, 
  Reason.ReasonName as ItemReasonName, 
  Reason.Remarks as ItemReasonRemarks 
"+"\r\n" +

@" from 
   mparty account,maddress addr,mstate st,MPARTYBRANCH partybranch,MVEHICLE vehicle,mroute mroute, TMMHEAD mmhead

   left outer join maddress contactadd on (mmhead.contactid=contactadd.objectid and contactadd.OBJECTTYPEID =-2147481759 and contactadd.addresstype=0) 

		LEFT OUTER JOIN  TMMDETAIL mmdetail on (  mmhead.DocumentId = mmdetail.DocumentId)
LEFT OUTER JOIN TITEMREASON itemrea on (itemrea.OBJECTHEADERID=mmdetail.DOCUMENTID and itemrea.OBJECTID=mmdetail.DOCUMENTDETAILID)
left outer join MREASON reason on (reason.REASONID=itemrea.REASONID)
		left outer join TMMDETAILPROCESS mmdetailproces on (mmdetail.DOCUMENTDETAILID=mmdetailproces.DOCUMENTDETAILID)
		left outer join MPROCESS process on (process.PROCESSID=mmdetailproces.PROCESSID)
  left outer join TPENDINGALLOCATION tpa on (tpa.OBJECTHEADERID =mmdetail.DOCUMENTID and tpa.OBJECTID =mmdetail.DOCUMENTDETAILID and mmhead.BIZTRANSACTIONTYPEID =tpa.BIZTRANSACTIONTYPEID  and tpa.ALLOCATIONNATURE=1) 
		  LEFT OUTER JOIN  TMMHEAD useddocument on (  mmdetail.USEDDOCUMENTID = useddocument.DOCUMENTID)
		  
  left outer join MREASON rs on (mmdetail.reasonid=rs.reasonid ) 
 left outer join mpartybranch rpb on (rpb.PARTYBRANCHID =mmdetail.recoverypartybranchid) 
 left outer join tclaim tc on (tc.claimid=mmdetail.claimid) 
 left outer join TMMDETAIL rmd on (rmd.documentdetailid=mmdetail.REFERENCEDOCUMENTDETAILID) 
 left outer join TMMHEAD rtmd on (rtmd.documentid=rmd.documentid) 
 left outer join tinspection tin on (tin.inspectionid=mmdetail.inspectionnumberid) 
 left outer join MEMPLOYEE  remp on (remp.employeeid=mmdetail.REFERENCEEMPLOYEEID) 
 left outer join mservicerule  msr on (msr.SERVICERULEID=mmdetail.SERVICERULEID ) 


		 LEFT OUTER JOIN  MITEM item on(mmdetail.ItemId= item.ItemId) 
		 LEFT OUTER JOIN  MDUTYTARIFF solvofen on(item.DUTYTARIFFID = solvofen.DUTYTARIFFID ) 
		 LEFT OUTER JOIN  MSKU sku on(mmdetail.SKUID = sku.SKUID) 
		 LEFT OUTER JOIN  MSIZESETDETAIL mstd on(sku.sizeid=mstd.SIZESETDETAILID) 
		 LEFT OUTER JOIN  MPACK pack on( mmdetail.PACKID = pack.PACKID) 
	     LEFT OUTER JOIN  MUOM transactionuom on(mmdetail.TRANSACTIONUOMID = transactionuom.UOMID) 
		 LEFT OUTER JOIN  MCURRENCY transactioncurrency on( mmdetail.TRANSACTIONCURRENCYID = transactioncurrency.CURRENCYID) 
  LEFT OUTER JOIN  MACCOUNT detailaccount  on( mmdetail.accountid=detailaccount.ACCOUNTID ) 
		 LEFT OUTER JOIN  MMATERIALACCOUNT material  on(  item.MATERIALACCOUNTID =material.MATERIALACCOUNTID ) 
LEFT OUTER JOIN  MITEMGROUP itemgrp  on(   item.ITEMGROUPID = itemgrp.ITEMGROUPID ) 
 LEFT OUTER JOIN MITEMCATEGORY category on(item.CATEGORYID=category.ITEMCATEGORYID) 
 LEFT OUTER JOIN MITEMSUBCATEGORY subcategory on(item.subCATEGORYID=subcategory.ITEMSUBCATEGORYID) 
 	 LEFT OUTER JOIN MITEMBRAND brand on(item.ITEMBRANDID=brand.ITEMBRANDID) 
  LEFT OUTER JOIN MMODEL model on(item.modelid=model.modelid) 
  LEFT OUTER JOIN mparty ewvendor on(item.ewvendorid=ewvendor.partyid) 

 :itempartyreplace 
 "+
 
 @"
		LEFT OUTER JOIN  MITEMSTOCK itstk ON ( itstk.ITEMID = mmdetail.ITEMID and mmhead.STOREID = itstk.STOREID)   
        left outer join #temppre pre
        on              (
                                pre.documentid = mmdetail.documentid
                and             pre.documentdetailid = mmdetail.documentdetailid
                            )

		  ,MSTORE store,MSTORE fromstore,MSTORE tostore, 
		  MDEPARTMENT department,MALLOCATION allocation,MCURRENCY currency,MEMPLOYEE emp,  
		  MTRANSACTIONTYPE taxtransactiontype,MTRANSACTIONTYPE dutytransactiontype, 
		  MBIZTRANSACTIONTYPE biztransactiontype,MBIZTRANSACTIONCLASS biztransactionclass,MPAYMENTTERM paymentterm, MPARTY party
	
   --,TACCOUNTPOST acpost 
   ,muser cby,muser mby,mparty trp, 
   MPARTYPRICECATEGORY mpp, 
   mreason hmr, 
   mcontact headcontact,maddress shipaddress,mcity shipcity
		where 1=1 
		  and mmhead.PartyId = account.partyid 
		  and mmhead.BILLTOADDRESSID =addr.ADDRESSID 
		 and mmhead.SHIPTOADDRESSID =shipaddress.ADDRESSID 
		  and shipaddress.cityid =shipcity.cityid 
		  and addr.STATEID =st.STATEID 
		  and mmhead.routeid=mroute.routeid 
		  and mmhead.PartyBranchId = partybranch.PartyBranchId 
		  and mmhead.StoreId = store.StoreId 
		  and mmhead.FromStoreId = fromstore.StoreId 
		  and mmhead.ToStoreId = tostore.StoreId 
		  and mmhead.DepartmentId = department.DepartmentId 
		  and mmhead.AllocationId = allocation.AllocationId 
		  and mmhead.CurrencyId = currency.CurrencyId 
		  and mmhead.InchargeId = emp.EMPLOYEEID 
		  and mmhead.transporterid = trp.partyid 
		  and mmhead.TAXTRANSACTIONTYPEID = taxtransactiontype.TRANSACTIONTYPEID 
		  and mmhead.DUTYTRANSACTIONTYPEID = dutytransactiontype.TRANSACTIONTYPEID 
		  and mmhead.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID 
		  and biztransactiontype.BIZTransactionClassId = biztransactionclass.BIZTransactionClassId 
		  and mmhead.VEHICLEID=vehicle.VEHICLEID 
		  and mmhead.PAYMENTTERMSID = paymentterm.PAYMENTTERMID 
		  and allocation.PARTYID = party.PARTYID 
		  and mmhead.createdbyid=cby.userid 
		  and mmhead.modifiedbyid=mby.userid 
		   and mmhead.reasonid=hmr.reasonid 
     and  partybranch.SALESPRICELISTID=mpp.PARTYPRICECATEGORYID 

   and mmhead.contactid=headcontact.contactid 
";

                    // Criteria are applied twice: once from the request, once from the user's own
                    // stored criteria. Both sets narrow the same query.
                    Query = ApplyMMHeadRegisterWithDetailRegister(
                        Query, CriteriaDTO, LoginDTO);

                    // LoginDTO.UserCriteriaDTO belongs to the logged-in user, so the same request
                    // made by two users can return different rows.
                    Query = ApplyMMHeadRegisterWithDetailRegister(
                        Query, LoginDTO.UserCriteriaDTO, LoginDTO);

                    //Amendment
                    if (BIZTRANSACTIONCLASSID == "-1399999957")
                    {
                        // Appended after both criteria passes. Like every later clause, it assumes
                        // the text ends inside a WHERE that accepts further "and" conditions.
                        Query += " and mmhead.AmendmentSlNo <> 0 \r\n";
                    }
                    // ISALLDOCUMENT defaults to "1". With an empty Status, only statuses 0 and 1
                    // are kept.
                    if (ISALLDOCUMENT == "1")
                    {
                        // The status limit is tied to ISALLDOCUMENT here, but the CTE adds its own
                        // limit from STATUS alone. With ISALLDOCUMENT "0" and an empty Status, the
                        // main query lists every status, while chains are built only for heads
                        // with status 0 or 1.
                        if (STATUS == "")
                        {
                            Query += " and mmhead.Status In (0,1)\r\n";
                        }
                    }
                    // BillType maps straight onto Modeofpayment. An empty value means all, "0" and
                    // "1" select that payment mode, and any other value adds no filter.
                    if (BillType == "")
                    {
                        // An empty BillType leaves the query text unchanged.
                        ; // All
                    }
                    else if (BillType == "0")
                    {
                        // "0" keeps only heads whose Modeofpayment is 0, and "1" below does the
                        // same for mode 1.
                        Query += " and mmhead.Modeofpayment In (0)\r\n";
                    }
                    else if (BillType == "1")
                    {
                        Query += " and mmhead.Modeofpayment In (1)\r\n";
                    }

                    //Contract Type

                    if (ContractType == 0)
                    {
                        // These bounds use the same quoted-string form as the CTE, so with
                        // ContractType 0 the listed heads and the chain anchors share one date
                        // window.
                        Query += " and mmhead.DocumentDate >= ':periodfromdate'\r\n";
                        Query += " and mmhead.DocumentDate <= ':periodtodate'\r\n";
                    }
                    else if (ContractType == 1)
                    {
                        // ContractType 1 keeps lines whose APPLICABLETO date, with the time part
                        // removed by the cast, falls on the to-date.
                        Query += " and cast(mmdetail.APPLICABLETO as DATE) >= ':periodtodate'\r\n";
                        // For example, with a to-date of 15-Mar-2021, an APPLICABLETO of
                        // 15-Mar-2021 17:30 passes both bounds after the cast, while 16-Mar-2021
                        // fails the second one.
                        Query += " and cast(mmdetail.APPLICABLETO as DATE) <= ':periodtodate'\r\n";

                    }
                    else if (ContractType == 2)
                    {
                        // For ContractType 2, Expiry values other than 0 and 1 add no APPLICABLETO
                        // condition.
                        if (Expiry == 0)
                        {
                            // ContractType 2 with Expiry 0 compares APPLICABLETO against the
                            // to-date plus NoofDays, which defaults to 30. For example, a to-date
                            // of 01-Jan-2020 with 30 days gives 31-Jan-2020. Expiry 1 compares
                            // against the to-date itself.
                            Query += " and cast(mmdetail.APPLICABLETO as DATE) >= dateadd(d,:noofdays,':periodtodate') \r\n";
                            // Compares the formatted text, so it matches only a to-date that
                            // formatted to exactly "31-Dec-9999". With NoofDays 30, the adjusted
                            // bound becomes 30-Jan-9999.
                            if (PERIODTODATE == "31-Dec-9999")
                            {
                                // This runs after the dateadd clause has been appended but before
                                // the placeholders are substituted, so the clause picks up the new
                                // date. SQL Server dates end at 31-Dec-9999. With PERIODTODATE =
                                // 31-Dec-9999 and NoofDays = 30, dateadd would go past that limit
                                // and the query would fail. Stepping back one year leaves room for
                                // the day offset.
                                PERIODTODATE = "31-Dec-9998";
                            }
                        }
                        else if (Expiry == 1)
                        {
                            // Expiry 1 sets no upper bound, so every line applicable on the
                            // to-date or later stays.
                            Query += " and cast(mmdetail.APPLICABLETO as DATE) >= ':periodtodate'\r\n";
                        }
                    }
                    // OverDue defaults to 2, which means no filter. A value of 0 keeps documents
                    // dated on or before the to-date, and 1 keeps documents dated after it.
                    if (OverDue == 0)
                    {
                        // Applies on top of the ContractType date condition. With ContractType 0
                        // it adds nothing new, because that exact to-date bound is already
                        // present.
                        Query += " and mmhead.DocumentDate <=':periodtodate'\r\n";
                    }
                    else if (OverDue == 1)
                    {
                        // Strictly after, so a head whose DocumentDate equals the to-date is not
                        // kept.
                        Query += " and mmhead.DocumentDate >':periodtodate'\r\n";
                    }
                    else if (OverDue == 2)
                    {
                        ;
                    }
                    //Rework
                    if (Rework == 0)
                    {
                        ;//No Filter
                    }
                    else if (Rework == 1)
                    {
                        // A head with no detail rows has a NULL REWORKQUANTITY, fails this test
                        // and drops out of the result. The rejected-quantity test below behaves
                        // the same way.
                        Query += " and mmdetail.REWORKQUANTITY <> 0 \r\n";

                    }
                    if (Rejected == 0)
                    {
                        ;//No Filter
                    }
                    else if (Rejected == 1)
                    {
                        // With both Rework and Rejected set to 1, a line must have non-zero
                        // quantities in both columns to stay.
                        Query += " and mmdetail.REJECTEDQUANTITY <> 0 \r\n";
                    }


                    // The names and values arrays are matched by position. Any entry added to one
                    // must be added to the other at the same index.
                    FilterReplaceName = new string[] { "status", "includeremarks", "periodfromdate", "periodtodate", "noofdays", "expiry", "rework", "rejected", "billtype", "replacetemp", "today", "BIZTransactionClassId", "biztransactionsubclassid", "biztransactiontypeid", "itemgroupid", "partyid", "skuid", "itemid", "fromstoreid", "tostoreid", "taxtransactiontypeid", "dutytransactiontypeid", "periodid", "modeofpayment", "inchargeid", "storeid", "allocationid", "departmentid", "isalldocument","itempartyreplace","itempartyrequired","itempartyid","saleratereplace","partyreplace","overdue" };
                    // BIZTRANSACTIONCLASSFILTER is not in this list and the main text has no
                    // ":replacefilter", so the CTE's filter clauses never enter the main query or
                    // the footer.
                    FilterReplaceValue = new object[] { STATUS, INCLUDEREMARKS, PERIODFROMDATE, PERIODTODATE, NoofDays, Expiry, Rework, Rejected, BillType, ReplaceTemp, Today, BIZTRANSACTIONCLASSID, BIZTRANSACTIONSUBCLASSID, BIZTRANSACTIONTYPEID, ITEMGROUPFILTER, PARTYID, SKUID, ITEMIDFILTER, FROMSTOREIDFILTER, TOSTOREIDFILTER, TAXTRANSACTIONTYPEIDFILTER, DUTYTRANSACTIONTYPEIDFILTER, PERIODIDFILTER, MODEOFPAYMENTFILTER, INCHARGEIDFILTER, STOREIDFILTER, ALLOCATIONIDFILTER, DEPARTMENTIDFILTER, ISALLDOCUMENT,ItemPartyReplace,ItemPartyRequired,ItemPartyId,SaleRateReplace,PartyReplace,OverDue };

                    // The first pass fills the tokens written directly in the main text, including
                    // ":itempartyreplace" and ":saleratereplace".
                    Query = CommonFunctionDAL.ChangedByNamedParam(Query, FilterReplaceName, FilterReplaceValue);
                    // The second pass is needed because some substituted values carry placeholders
                    // of their own. ItemPartyReplace brings in ":itempartyid", and the first pass
                    // only puts that text into the query. The second pass then fills it with the
                    // party id list.
                    Query = CommonFunctionDAL.ChangedByNamedParam(Query, FilterReplaceName, FilterReplaceValue);
                    // Runs the fully substituted main statement through ExceuteQuery on the same
                    // DAL, before the Replace calls and the ORDER BY below. The rows returned to
                    // the caller come from the later paged select.
                    GenericNhibernateDAL.ExceuteQuery(Query, (LoginDTO));
                    // These plain Replace calls fill any ":itempartyrequired" or ":partyreplace"
                    // text still left in the query string after the named-parameter passes.
                    Query = Query.Replace(":itempartyrequired", ItemPartyRequired);
                    // Runs after both named-parameter passes, so it acts only on a token they left
                    // behind. A surviving ':partyreplace' would receive the database-specific
                    // AccountCode/AccountName fragment.
                    Query = Query.Replace(":partyreplace", PartyReplace);



                    //Assign Sort Order
                    if (Type == 0)
                    {
                        // Type 0 keeps all lines of one transaction class together, ordered by
                        // date and then document number within the class.
                        Query += " order by \r\n";
                        Query += " BIZTransactionClassId,DocumentDate,DocumentNumber\r\n";
                    }
                    else if (Type == 1)
                    {
                        Query += " order by \r\n";
                        // AccountCode is the alias built by the PartyReplace fragment. A head
                        // without a contact but with an OPENNAME therefore sorts under an empty
                        // code.
                        Query += " AccountCode,DocumentDate,DocumentNumber\r\n";
                    }
                    else if (Type == 2)
                    {
                        Query += " order by \r\n";
                        // ItemCode comes first and belongs to each line, so lines of one document
                        // can end up far apart in this order.
                        Query += "ITEMCODE,AccountCode,DocumentDate,DocumentNumber\r\n";
                    }

                    //FinalFooterTotal
                    string QueryFinal = "";
                    // Both forms sum the per-line rates; they do not divide total value by total
                    // quantity. A quantity of 0 is divided as 1. For example, one line worth 500
                    // with quantity 4 gives 125, and a line worth 500 with quantity 0 adds 500.
                    // The second form also converts the result to DECIMAL(20,2).
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // The Oracle form keeps the ROUND result at four decimals without a type
                        // conversion.
                        Valuereplace = "ROUND(sum(mmdetail.ItemRealisationValue/case when mmdetail.TRANSACTIONACTUALQUANTITY=0 then 1 else   mmdetail.TRANSACTIONACTUALQUANTITY end),4) as FinalRealisationRate,\r\n" +
                    "     ROUND(sum(mmdetail.ITEMREALISATIONVALUEFC/case when mmdetail.TRANSACTIONACTUALQUANTITY=0 then 1 else   mmdetail.TRANSACTIONACTUALQUANTITY end ),4) as FinalRealisationRateFc,\r\n";

                    }
                    else
                    {
                        // ROUND to four decimals and then CONVERT to DECIMAL(20,2) leaves two
                        // decimals. For example, 125.45678 rounds to 125.4568 and is stored as
                        // 125.46.
                        Valuereplace = "CONVERT(DECIMAL(20,2),ROUND(sum(mmdetail.ItemRealisationValue/case when mmdetail.TRANSACTIONACTUALQUANTITY=0 then 1 else   mmdetail.TRANSACTIONACTUALQUANTITY end),4)) as FinalRealisationRate,\r\n" +
"CONVERT(DECIMAL(20,2),ROUND(sum(mmdetail.ITEMREALISATIONVALUEFC/case when mmdetail.TRANSACTIONACTUALQUANTITY=0 then 1 else   mmdetail.TRANSACTIONACTUALQUANTITY end ),4)) as FinalRealisationRateFc,\r\n"; 

                    }

                   
                    // The footer uses inner joins on head, detail, item and transaction type only.
                    // Lines without an item or a matching type are not counted in the totals.
                    QueryFinal = "select \r\n"+

@"               sum(mmdetail.DISCOUNTAMOUNT) AS FinalDiscountAmount,
			sum(mmdetail.ItemBasicCost) AS FinalItemBasicCost,
			sum(mmdetail.ITEMMINUS) AS FinalItemMinus,
			sum(mmdetail.ITEMPLUS) AS FinalItemPlus,
			sum(mmdetail.ITEMOTHERMINUS) AS FinalItemOtherMinus,
			sum(mmdetail.ITEMOTHERPLUS) AS FinalItemOtherPlus,
			sum(mmdetail.ItemNetValue) AS FinalItemNetValue,
			sum(mmdetail.ItemRealisationValue) AS FinalItemRealisationValue,
       
"+
"\r\n" +
                     
@"    :valuereplace 
			sum(mmdetail.ITEMNETCOST) AS FinalItemNetCost,
			sum(mmdetail.ITEMPOSTEDCOST) AS FinalItemPostedCost,
			sum(mmdetail.ITEMGROSSWEIGHT) AS FinalItemGrossWeight,
			sum(mmdetail.ITEMBASICVALUE) AS FinalItemBasicValue,
  
			sum(mmdetail.GOODQUANTITY) AS FinalGoodQuantity,
			sum(mmdetail.REJECTEDQUANTITY) AS FinalRejectedQuantity,
			sum(mmdetail.REWORKQUANTITY )AS FinalReworkQuantity,
			sum(mmdetail.OtherQuantity) AS FinalOtherQuantity,
			sum(mmdetail.GOODQUANTITY * mmdetail.ITEMPOSTEDCOST) AS FinalGoodValue,
			sum(mmdetail.REJECTEDQUANTITY * mmdetail.ITEMPOSTEDCOST) AS FinalRejectedValue,
			sum(mmdetail.REWORKQUANTITY * mmdetail.ITEMPOSTEDCOST) AS FinalReworkValue,
			sum(mmdetail.OtherQuantity * mmdetail.ITEMPOSTEDCOST) AS FinalOtherValue,
			sum(mmdetail.DUTYAMOUNT) AS FinalDutyAmount,
			sum(mmdetail.BALANCEQUANTITY) AS FinalBalanceQuantity,
			sum(mmdetail.BALANCEDUTY) AS FinalBalanceDuty,
			sum(mmdetail.ITEMGROSSVALUE) AS FinalItemGrossValue,
			sum(mmdetail.ITEMBASICVALUEFC) as FinalItemBasicValueFC,
			sum(mmdetail.ITEMAMOUNTPLUSFC )as FinalItemAmountPlusFC,
			sum(mmdetail.ITEMAMOUNTMINUSFC) as FinalItemAmountMinusFC,
			sum(mmdetail.ITEMOTHERAMOUNTPLUSFC) as FinalItemOtherAmountPlusFC,
			sum(mmdetail.ITEMOTHERAMOUNTMINUSFC) as FinalItemOtherAmountMinusFC,
			sum(mmdetail.ITEMGROSSVALUEFC) as FinalItemGrossValueFC,
			sum(mmdetail.ITEMCOSTVALUE) as FinalItemCostValue,
			sum(mmdetail.ITEMNETWEIGHT) as FinalItemNetWeight,
			sum(mmdetail.ITEMTAREWEIGHT) as FinalItemTareWeight,
			sum(mmdetail.ITEMCOSTVALUEFC) as FinalItemCostValueFC,
            sum(mmdetail.ITEMREALISATIONVALUEFC) as FinalItemRealisationValueFC,
			sum(mmdetail.ITEMNETVALUEFC) as FinalItemNetValueFC, 
            sum(mmdetail.BillValueDetail) as FinalBillValue 

       from  
       TMMHEAD mmhead ,TMMDETAIL mmdetail 
       left outer join TMMDETAILPROCESS mmdetailproces on (mmdetail.DOCUMENTDETAILID=mmdetailproces.DOCUMENTDETAILID) 
       left outer join MPROCESS process on (process.PROCESSID=mmdetailproces.PROCESSID) 
       , MITEM item ,  MBIZTRANSACTIONTYPE biztransactiontype  

       where 1=1    
       and mmhead.documentid = mmdetail.documentid  
       and mmdetail.itemid = item.itemid    
       and mmhead.BIZTRANSACTIONTYPEID = biztransactiontype.BIZTRANSACTIONTYPEID   
";

                    // The footer must receive the same criteria as the main query, or the totals
                    // will not match the listed rows. Each filter added to the main query below
                    // needs its counterpart here.
                    QueryFinal = ApplyMMHeadRegisterWithDetailRegister(QueryFinal, CriteriaDTO, LoginDTO);
                    // Applies the same two criteria passes as the main query, in the same order:
                    // request criteria first, then the user's stored criteria.
                    QueryFinal = ApplyMMHeadRegisterWithDetailRegister(QueryFinal, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Written as one combined condition, but it keeps the same rows as the main
                    // query's nested check.
                    if (ISALLDOCUMENT == "1" && STATUS == "")
                    {
                        QueryFinal += " and mmhead.Status In (0,1)\r\n";
                    }
                    // Uses the same BillType rule as the main query: "" adds nothing, "0" and "1"
                    // pick that mode, and any other value is ignored.
                    if (BillType == "")
                    {
                        ; // All
                    }
                    else if (BillType == "0")
                    {
                        QueryFinal += " and mmhead.Modeofpayment In (0)\r\n";
                    }
                    else if (BillType == "1")
                    {
                        QueryFinal += " and mmhead.Modeofpayment In (1)\r\n";
                    }

                    //Contract Type

                    if (ContractType == 0)
                    {
                        // Gives the same DocumentDate window as the main query for ContractType 0.
                        QueryFinal += " and mmhead.DocumentDate >= ':periodfromdate'\r\n";
                        QueryFinal += " and mmhead.DocumentDate <= ':periodtodate'\r\n";
                    }
                    else if (ContractType == 1)
                    {
                        // For ContractType 1, the footer keeps lines whose applicable range
                        // includes the to-date. This condition is written separately from the main
                        // query's.
                        QueryFinal += " and mmdetail.applicablefrom <= ':periodtodate'\r\n";
                        // A line applicable from 01-Jan-2021 to 31-Dec-2021 with a to-date of
                        // 15-Mar-2021 passes both checks. No cast is applied, so any time part on
                        // these columns is compared as stored.
                        QueryFinal += " and mmdetail.applicableto >= ':periodtodate'\r\n";

                    }
                    else if (ContractType == 2)
                    {
                        // As in the main query, Expiry values other than 0 and 1 add no condition
                        // here.
                        if (Expiry == 0)
                        {
                            // For ContractType 2 with Expiry 0, the footer keeps lines whose
                            // APPLICABLETO falls on or before the to-date plus NoofDays.
                            QueryFinal += " and mmdetail.applicableto <= dateadd(d,:noofdays,':periodtodate') \r\n";
                            if (PERIODTODATE == "31-Dec-9999")
                            {
                                // This repeats the 9999 guard for the footer query. PERIODTODATE
                                // may already be 31-Dec-9998 from the main query's branch, which
                                // gives the same result.
                                PERIODTODATE = "31-Dec-9998";
                            }
                        }
                        else if (Expiry == 1)
                        {
                            // Expiry 1 uses the same lower bound as in the main query, this time
                            // without the cast to DATE.
                            QueryFinal += " and mmdetail.applicableto >= ':periodtodate'\r\n";
                        }
                    }

                    //Rework
                    if (Rework == 0)
                    {
                        ;//No Filter
                    }
                    else if (Rework == 1)
                    {
                        // The footer joins TMMDETAIL by equality, so each summed row has a detail
                        // line and no NULL-quantity case arises here.
                        QueryFinal += " and mmdetail.REWORKQUANTITY <> 0 \r\n";

                    }
                    // Tested only for 1. The effect matches the main query's 0/1 chain, where 0
                    // and other values add nothing.
                    if (Rejected == 1)
                    {
                        QueryFinal += " and mmdetail.REJECTEDQUANTITY <> 0 \r\n";
                    }
                    // Uses the same OverDue rule as the main query: 0 keeps documents up to the
                    // to-date, 1 keeps those after it, and other values add nothing.
                    if (OverDue == 0)
                    {
                        QueryFinal += " and mmhead.DocumentDate <=':periodtodate'\r\n";
                    }
                    else if (OverDue == 1)
                    {
                        QueryFinal += " and mmhead.DocumentDate >':periodtodate'\r\n";
                    }
                    //Amendment
                    if (BIZTRANSACTIONCLASSID == "-1399999957")
                    {
                        // Applies the same single-id amendment test as the main query, so both
                        // queries cover the same heads.
                        QueryFinal += " and mmhead.AmendmentSlNo <> 0 \r\n";
                    }
                    // The footer has its own placeholder list. ":valuereplace" must be filled
                    // here, otherwise the footer SQL keeps the literal token.
                    string[] finfilterreplacename = { "status", "includeremarks", "periodfromdate", "periodtodate", "noofdays", "expiry", "rework", "valuereplace", "partyreplace","overdue" };
                    // The footer text written here carries only the date, noofdays and
                    // valuereplace tokens, so this shorter list is enough for it.
                    object[] finfilterreplacevalue = { STATUS, INCLUDEREMARKS, PERIODFROMDATE, PERIODTODATE, NoofDays, Expiry, Rework, Valuereplace, PartyReplace,OverDue };

                    // One pass is enough here, because the Valuereplace fragment brings in no
                    // tokens of its own.
                    QueryFinal = CommonFunctionDAL.ChangedByNamedParam(QueryFinal, finfilterreplacename, finfilterreplacevalue);

                    // The "SameSession" call is needed so that the #temppre table created earlier
                    // is still visible to this query. FirstNumber and MaxResult page the detail
                    // rows. The footer query below passes -1, -1 so that it returns its single
                    // aggregate row.
                    List<HeadWithDetailRegisterDTO> item = GenericNhibernateDAL.ExceuteSelectQuerySameSession<HeadWithDetailRegisterDTO>(Query, LoginDTO, FirstNumber, MaxResult, null);
                    // The footer sums every matching detail line, not just the current page. The
                    // totals therefore stay the same whichever page is shown.
                    List<HeadWithDetailRegisterDTO> tempFooter = GenericNhibernateDAL.ExceuteSelectQuerySameSession<HeadWithDetailRegisterDTO>(QueryFinal, LoginDTO, -1, -1, null);



                    // The same grand totals are copied onto every returned row. If the footer
                    // query returns no row, the Final fields keep their default values. Only
                    // tempFooter[0] is read.
                    for (int k = 0; k < item.Count; k++)
                    {
                        // Checked inside the loop, although its value cannot change from one row
                        // to the next.
                        if (tempFooter.Count > 0)
                        {
                            // Each Final field is copied one by one. A new Final column added to
                            // the footer SQL needs its own assignment here, or it stays at its
                            // default on the returned rows.
                            item[k].FinalDiscountAmount = tempFooter[0].FinalDiscountAmount;
                            item[k].FinalItemBasicCost = tempFooter[0].FinalItemBasicCost;
                            item[k].FinalItemMinus = tempFooter[0].FinalItemMinus;
                            item[k].FinalItemPlus = tempFooter[0].FinalItemPlus;
                            item[k].FinalItemOtherMinus = tempFooter[0].FinalItemOtherMinus;
                            item[k].FinalItemOtherPlus = tempFooter[0].FinalItemOtherPlus;
                            item[k].FinalItemNetValue = tempFooter[0].FinalItemNetValue;
                            item[k].FinalItemRealisationValue = tempFooter[0].FinalItemRealisationValue;
                            // These two carry the summed per-line rates produced by the
                            // valuereplace fragment.
                            item[k].FinalRealisationRate = tempFooter[0].FinalRealisationRate;
                            item[k].FinalRealisationRateFc = tempFooter[0].FinalRealisationRateFc;
                            item[k].FinalItemNetCost = tempFooter[0].FinalItemNetCost;
                            // Sums ITEMGROSSWEIGHT per line, not the head's TOTALGROSSWEIGHT.
                            item[k].FinalItemGrossWeight = tempFooter[0].FinalItemGrossWeight;
                            item[k].FinalItemPostedCost = tempFooter[0].FinalItemPostedCost;
                            item[k].FinalItemBasicValue = tempFooter[0].FinalItemBasicValue;
                            item[k].FinalGoodQuantity = tempFooter[0].FinalGoodQuantity;
                            item[k].FinalRejectedQuantity = tempFooter[0].FinalRejectedQuantity;
                            item[k].FinalReworkQuantity = tempFooter[0].FinalReworkQuantity;
                            item[k].FinalOtherQuantity = tempFooter[0].FinalOtherQuantity;
                            // The good, rejected, rework and other values are sums of quantity
                            // times ITEMPOSTEDCOST per line. For example, 3 × 10 + 2 × 5 gives 40.
                            item[k].FinalGoodValue = tempFooter[0].FinalGoodValue;
                            item[k].FinalRejectedValue = tempFooter[0].FinalRejectedValue;
                            item[k].FinalReworkValue = tempFooter[0].FinalReworkValue;
                            item[k].FinalOtherValue = tempFooter[0].FinalOtherValue;
                            item[k].FinalDutyAmount = tempFooter[0].FinalDutyAmount;
                            item[k].FinalBalanceQuantity = tempFooter[0].FinalBalanceQuantity;
                            item[k].FinalBalanceDuty = tempFooter[0].FinalBalanceDuty;
                            item[k].FinalItemGrossValue = tempFooter[0].FinalItemGrossValue;
                            // The FC sums add each line's foreign-currency amount as stored, with
                            // no grouping by currency.
                            item[k].FinalItemBasicValueFC = tempFooter[0].FinalItemBasicValueFC;
                            item[k].FinalItemAmountPlusFC = tempFooter[0].FinalItemAmountPlusFC;
                            item[k].FinalItemAmountMinusFC = tempFooter[0].FinalItemAmountMinusFC;
                            item[k].FinalItemOtherAmountPlusFC = tempFooter[0].FinalItemOtherAmountPlusFC;
                            item[k].FinalItemOtherAmountMinusFC = tempFooter[0].FinalItemOtherAmountMinusFC;
                            item[k].FinalItemGrossValueFC = tempFooter[0].FinalItemGrossValueFC;
                            item[k].FinalItemCostValue = tempFooter[0].FinalItemCostValue;
                            item[k].FinalItemNetWeight = tempFooter[0].FinalItemNetWeight;
                            item[k].FinalItemTareWeight = tempFooter[0].FinalItemTareWeight;
                            item[k].FinalItemCostValueFC = tempFooter[0].FinalItemCostValueFC;
                            item[k].FinalItemRealisationValueFC = tempFooter[0].FinalItemRealisationValueFC;
                            item[k].FinalItemNetValueFC = tempFooter[0].FinalItemNetValueFC;
                            // Sums the detail BillValueDetail, not the head BILLVALUE.
                            item[k].FinalBillValue = tempFooter[0].FinalBillValue;
                        }
                    }
                    // Returns the paged rows, which now carry the footer totals. An empty page
                    // comes back as an empty list.
                    return item;
                }
                else
                {
                    // When Count is true, no SQL runs. A single row with NumberOfReocrds set to 0
                    // is returned.
                    List<HeadWithDetailRegisterDTO> item = new List<HeadWithDetailRegisterDTO>();
                    // Built without any query, so this count is not read from the database.
                    HeadWithDetailRegisterDTO itemtempMrhead = new HeadWithDetailRegisterDTO();
                    int recordTemp = 0;
                    // recordTemp is never changed, so NumberOfReocrds is always 0 on this path.
                    itemtempMrhead.NumberOfReocrds = recordTemp;
                    item.Add(itemtempMrhead);
                    // Returns a list with exactly one element.
                    return item;
                }

            }
            catch (Exception Ex)
            {
                // Passes every exception on to the caller, including the NotFoundException from
                // date validation or from ToSafeIdList. The finally block runs as control leaves.
                throw Ex;
            }
            finally
            {
                // The references are cleared whether the method succeeds or throws.
                GenericNhibernateDAL = null;
                // Setting these locals to null calls no Dispose or Close on either object.
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Allowed characters are digits, comma, minus and space, so a value such as "12, -5,7"
        /// passes. Any other character throws NotFoundException. The value is returned unchanged,
        /// not normalised. A null or empty value is returned as it is, without checking.
        /// </summary>
        private static string ToSafeIdList(string Value)
        {
            // Convert.ToString gives "" for a null FieldValue, so an absent value comes back here
            // as "". The caller still wraps it, giving for example " and  mmhead.ouid in()".
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            // For example, "12, -5,7" passes, "1;2" stops at the semicolon, and "1 OR 1" stops at
            // the letter O.
            foreach (char c in Value)
            {
                // This character check is the only gate before the value is pasted into the SQL
                // text inside "in(...)". A filter field that does not go through ToSafeIdList
                // reaches the query without this check.
                if ((c < '0' || c > '9') && c != ',' && c != '-' && c != ' ')
                {
                    // Thrown during the filter loop, before any session is opened and before any
                    // SQL has run.
                    throw new NotFoundException("Invalid filter value");
                }
            }
            // Returned exactly as given, spaces included, so "5 , 6" reaches the SQL as in(5 , 6).
            return Value;
        }
    }
}
