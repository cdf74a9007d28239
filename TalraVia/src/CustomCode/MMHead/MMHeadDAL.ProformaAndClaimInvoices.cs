/*
 * Loads invoice and claim lines for the MM module by running stored procedures into SQL Server
 * temporary tables and reading the rows back as DTOs, and builds update and lookup SQL text for
 * other callers. Each Get method reads named values from the first criteria section, opens a
 * GenericNhibernateLazyLoadingFrameDAL, creates a #table (copied empty from a permanent template
 * table or declared outright), fills it with INSERT ... EXEC of a procedure call built by
 * ChangedByNamedParam, selects the rows with aliases matching the DTO properties, then commits.
 * Every #table step goes through that one genericFrameDal object, because a local temp table is
 * visible only to the connection that created it. Once that object exists, an exception rolls it
 * back and is rethrown. The three public string-returning methods execute nothing, and
 * KeepIdListCharacters filters id lists before they are spliced into IN clauses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.MMHead;

namespace TalraVia.CustomCode.MMHead
{
    /// <summary>
    /// This class Used as a Data Access Layer For Add or Edit Operations Used By any Module
    /// </summary>
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// Returns proforma invoice lines from the PROFORMAINVOICEPOST procedure for an OU, a party
        /// and a date range. An empty list means the procedure returned no rows.
        /// </summary>
        public List<ProformaInvoiceDTO> GetProformaInvoiceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL igenericframedal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericFrameDal = null;
            ApplicationConnection objdb = new ApplicationConnection();
            try
            {
                // A value of -1 and empty dates are what the procedure receives for any criterion
                // the caller leaves out, and also when CriteriaDTO is null.
                int PartyId = -1, OUId = -1;
                string strFromDate = "", strToDate = "";

                if (CriteriaDTO != null)
                {
                    // Only SectionCriteriaList[0] is read, so a CriteriaDTO with no sections
                    // throws here. genericFrameDal is still null at that point, so no rollback
                    // happens and the exception is simply rethrown.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {

                        // Field names are compared after ToLower, so "FromDate" and "FROMDATE"
                        // both match. If a name appears twice, the later entry overwrites the
                        // earlier one. A null FieldName throws a NullReferenceException.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdate")
                        {
                            strFromDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todate")
                        {
                            strToDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                        {
                            // Convert.ToInt32 turns a null FieldValue into 0 rather than keeping
                            // the -1 default, and it throws FormatException for non-numeric text.
                            PartyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                

                // This object carries the session for the #table creation, the insert, the select
                // and the commit, so all of those steps must go through it.
                genericFrameDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                try
                {
                    // PROFORMAINVOICETMP is a permanent table that is never filled here. It only
                    // supplies the column layout for the #table below. This create runs on a
                    // separate ApplicationConnection. Any exception from it, such as the table
                    // already existing, is ignored, so an existing table keeps whatever layout it
                    // already has.
                    objdb.Executequery("CREATE TABLE PROFORMAINVOICETMP (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,  ITEMID INT , SKUID INT,PRODUCTDESCRIPTION NVARCHAR(200),QUANTITY NUMERIC(18,4),ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),STOCKUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),RATE NUMERIC(18,4),CURRENCYID INT,CURRENCYCODE NVARCHAR(40))", LoginDTO);
                }
                catch (Exception)
                {

                }

                #region Query Execution for ProformaInvoice
                // SELECT INTO with the always-false 1<>1 copies the template's columns into
                // #PROFORMAINVOICES with zero rows. The procedure's result set must match this
                // column count and order for the INSERT ... EXEC that follows.
                string strProformaInvoiceQry = "select * into #PROFORMAINVOICES  from  PROFORMAINVOICETMP where 1<>1 \r\n";

                genericFrameDal.ExceuteQuery(strProformaInvoiceQry, LoginDTO, null);

                // The date placeholders sit inside single quotes, so they reach the procedure as
                // string literals, while ouid and partyid are spliced in as bare numbers.
                string strQuery = "INSERT INTO #PROFORMAINVOICES exec PROFORMAINVOICEPOST :ouid,':fromdate',':todate',:partyid  \r\n";
                string[] NamesArray = { "ouid", "fromdate", "todate", "partyid" };
                // Doubling each single quote keeps a date text such as O'Neil as one literal,
                // O''Neil, inside the quotes of the statement. The ValuesArray order must follow
                // NamesArray index by index.
                object[] ValuesArray = { OUId, strFromDate.Replace("'", "''"), strToDate.Replace("'", "''"), PartyId };

                // The call returns the statement with each :name placeholder filled by the value
                // at the same index. For OUId 3, dates 2024-01-01 and 2024-01-31, and PartyId -1,
                // it reads exec PROFORMAINVOICEPOST 3,'2024-01-01','2024-01-31',-1.
                strQuery = iCommonFunctionFrameDAL.ChangedByNamedParam(strQuery, NamesArray, ValuesArray);

                genericFrameDal.ExceuteQuery(strQuery, LoginDTO, null);
                

                // Each alias has to equal a ProformaInvoiceDTO property name for the row-to-object
                // mapping. The 1=1 clause applies no filter, so every row the procedure inserted
                // is returned.
                string strQuery1 = "select \r\n                  PARTYID as PartyId,\r\n                  PARTYBRANCHID as PartyBranchId,\r\n                  DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n                  ACCOUNTID as AccountId,\r\n                  ITEMID as ItemId, \r\n                  SKUID as SKUId, \r\n                  PRODUCTDESCRIPTION as ProductDescription, \r\n                  QUANTITY as Quantity,\r\n                  ITEMCODE as ItemCode,\r\n                  ITEMNAME as ItemName,\r\n                  SKUCODE as SKUCode,\r\n                  SKUNAME as SKUName,\r\n                  STOCKUOMID as StockUOMId,\r\n                  UOMCODE as UOMCode,\r\n                  UOMNAME as UOMName,\r\n                  RATE as Rate,\r\n                  CURRENCYID as CurrencyId,\r\n                  CURRENCYCODE as CurrencyCode\r\n                  from #PROFORMAINVOICES where 1=1\r\n";

                List<ProformaInvoiceDTO> lstProformaInvoice = new List<ProformaInvoiceDTO>();

                // The select must use the same session as the insert, because #PROFORMAINVOICES
                // exists only on that connection.
                lstProformaInvoice = genericFrameDal.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>
                                            (strQuery1, LoginDTO, -1, -1, null);
                // The commit comes after the rows are read, so the whole sequence forms one unit
                // that the catch block can roll back.
                genericFrameDal.Commit();

                return lstProformaInvoice;

                #endregion
            }
            catch (Exception ex)
            {
                // genericFrameDal is null when the failure happened while reading the criteria,
                // and then there is nothing to roll back.
                if ((genericFrameDal != null))
                {
                    genericFrameDal.Rollback();
                }

                throw ex;
            }
            finally
            {
                igenericframedal = null;
                iCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns service attendance invoice lines from SERVICEINVOICEPOST, mapped into
        /// ProformaInvoiceDTO along with the service-specific columns. Its flow is the same as
        /// GetProformaInvoiceDetails, except that the #table is declared directly instead of being
        /// copied from a template.
        /// </summary>
        public List<ProformaInvoiceDTO> GetServiceAttendanceInvoiceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL igenericframedal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericFrameDal = null;
            ApplicationConnection objdb = new ApplicationConnection();
            try
            {
                // Each id defaults to -1 when its criterion is absent, and that value is passed to
                // the procedure as is.
                int PartyId = -1, PayPeriodId = -1, DocumentId = -1, PartyBranchId = -1;
                int PayGroupId = -1, EmployeeTypeId = -1, StaffTypeId = -1, ItemCategoryId = -1;
                // The id-list texts default to "-1" because they are placed inside quoted
                // procedure arguments. An empty work type is passed as ''.
                string strMonthlyAttendanceIds = "-1", strAllocationIds = "-1", strWorkType = "";

                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                        {
                            PartyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partybranchid")
                        {
                            PartyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                        // The value of the "ouids" criterion is stored in strMonthlyAttendanceIds
                        // and sent as the :ouids argument. It is kept as text because it can hold
                        // a comma-separated list.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouids")
                        {
                            strMonthlyAttendanceIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }                        
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "payperiodid")
                        {
                            PayPeriodId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentid")
                        {
                            DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "allocationid")
                        {
                            strAllocationIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "paygroupid")
                        {
                            PayGroupId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeetypeid")
                        {
                            EmployeeTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "stafftypeid")
                        {
                            StaffTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemcategoryid")
                        {
                            ItemCategoryId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "worktype")
                        {
                            strWorkType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }

                // This session owns #SERVICEINVOICETMP, which is created on the next statement and
                // read at the end, so every step below must use it.
                genericFrameDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Query Execution for ServiceAttendanceInvoice


                // Here the layout is declared inline, so no permanent template table is needed.
                // The columns must line up in count and order with the SERVICEINVOICEPOST result
                // set for the insert to succeed.
                string strServiceAttendanceInvoiceQry1 = "CREATE TABLE #SERVICEINVOICETMP (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,  SLNO INT ,ITEMID INT , SKUID INT,ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(500),SKUCODE NVARCHAR(600),SKUNAME NVARCHAR(600),QUANTITY NUMERIC(18,4),STOCKUOMID INT,UOMCODE NVARCHAR(200),UOMNAME NVARCHAR(400),CURRENCYID INT,RATE NUMERIC(18,4),MONTHLYATTENDANCEIDs NVARCHAR(MAX),SERVICERULEID INT,GSTTABLEID INT,DUTYTABLEDETAILID INT,RECORDTYPE varchar(20)) \r\n";

                genericFrameDal.ExceuteQuery(strServiceAttendanceInvoiceQry1, LoginDTO, null);

                // Every argument except documentid is quoted, so the numeric ids also reach the
                // procedure as strings, for example '-1'. The criterion "allocationid" feeds the
                // placeholder named allocationids.
                string strServiceAttendanceInvoiceQry = "INSERT INTO #SERVICEINVOICETMP exec SERVICEINVOICEPOST ':ouids',':partyid',':payperiodid',:documentid ,':allocationids' ,':partybranchid',':paygroupid',':employeetypeid',':stafftypeid',':worktype',':itemcategoryid'  \r\n";
                string[] NamesArrayAttendance = { "ouids", "partyid", "payperiodid", "documentid", "allocationids", "partybranchid", "paygroupid", "employeetypeid", "stafftypeid", "worktype", "itemcategoryid" };
                // Each string value has its quotes doubled before it is placed inside a quoted
                // argument. The eleven values line up by index with the eleven names on the line
                // above.
                object[] ValuesArrayAttendance = { strMonthlyAttendanceIds.Replace("'", "''"), PartyId, PayPeriodId, DocumentId, strAllocationIds.Replace("'", "''"), PartyBranchId, PayGroupId, EmployeeTypeId, StaffTypeId, strWorkType.Replace("'", "''"), ItemCategoryId };

                strServiceAttendanceInvoiceQry = iCommonFunctionFrameDAL.ChangedByNamedParam(strServiceAttendanceInvoiceQry, NamesArrayAttendance, ValuesArrayAttendance);

                genericFrameDal.ExceuteQuery(strServiceAttendanceInvoiceQry, LoginDTO, null);

                // The aliases map columns to ProformaInvoiceDTO properties, including
                // MonthlyAttendanceIds, ServiceRuleId, GSTTableId, DutyTableDetailId and
                // RecordType, which the proforma query does not fill.
                string strQuery2 = "select \r\n              PARTYID as PartyId,\r\n              PARTYBRANCHID as PartyBranchId,\r\n              DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n              ACCOUNTID as AccountId,\r\n              SLNO as SlNo,\r\n              ITEMID as ItemId, \r\n              SKUID as SKUId, \r\n              ITEMCODE as ItemCode,\r\n              ITEMNAME as ItemName,\r\n              SKUCODE as SKUCode,\r\n              SKUNAME as SKUName,       \r\n              QUANTITY as Quantity,        \r\n              STOCKUOMID as StockUOMId,\r\n              UOMCODE as UOMCode,\r\n              UOMNAME as UOMName,\r\n              RATE as Rate,\r\n              MONTHLYATTENDANCEIDs as MonthlyAttendanceIds,\r\n              SERVICERULEID as ServiceRuleId,\r\n              CURRENCYID as CurrencyId,\r\n              GSTTABLEID as GSTTableId,\r\n              DUTYTABLEDETAILID as DutyTableDetailId,    \r\n              RECORDTYPE   as RecordType\r\n              from #SERVICEINVOICETMP where 1=1 \r\n";

                List<ProformaInvoiceDTO> lstProformaInvoice = new List<ProformaInvoiceDTO>();

                // The read goes through the same session as the insert, because #SERVICEINVOICETMP
                // exists only there.
                lstProformaInvoice = genericFrameDal.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>
                                            (strQuery2, LoginDTO, -1, -1, null);
                genericFrameDal.Commit();

                return lstProformaInvoice;

                #endregion
            }
            catch (Exception ex)
            {
                if ((genericFrameDal != null))
                {
                    genericFrameDal.Rollback();
                }

                throw ex;
            }
            finally
            {
                igenericframedal = null;
                iCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns claim invoice lines from CLAIMINVOICEPOST as ProformaInvoiceDTO rows. It uses
        /// the same pattern as GetProformaInvoiceDetails: a permanent template table, an empty
        /// #table copy, INSERT ... EXEC, then a select through one session.
        /// </summary>
        public List<ProformaInvoiceDTO> GetClaimInvoiceDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL igenericframedal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericFrameDal = null;
            ApplicationConnection objdb = new ApplicationConnection();
            try
            {
                int PartyId = -1, OUId = -1, PayPeriodId = -1, DocumentId = -1;
                int ClaimId = -1, EmployeeId = -1;
                // The project ids are kept as text, defaulting to "-1", because the value goes
                // inside a quoted argument and can carry a comma-separated list.
                string strProjectIds = "-1";

                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                        {
                            PartyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                       
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "payperiodid")
                        {
                            PayPeriodId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentid")
                        {
                            DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "claimid")
                        {
                            ClaimId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeeid")
                        {
                            EmployeeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "projectids")
                        {
                            strProjectIds = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }


                // #CLAIMINVOICES is created, filled and read through this object, so it must stay
                // the single session for all of those steps.
                genericFrameDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Query Execution for Claim Invoice

                try
                {
                    // CLAIMINVOICETMP only provides column shapes, including CLAIMIDS, for the
                    // #table copy. The create runs on its own connection, and any exception from
                    // it is ignored so the method goes on.
                    objdb.Executequery("CREATE TABLE CLAIMINVOICETMP (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,  SLNO INT ,ITEMID INT , SKUID INT,ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),QUANTITY NUMERIC(18,4),STOCKUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),CURRENCYID INT,RATE NUMERIC(18,4),CLAIMIDS NVARCHAR(1200))", LoginDTO);
                }
                catch (Exception)
                {

                }


                // The 1<>1 condition copies the columns of CLAIMINVOICETMP with no rows. The
                // result set of CLAIMINVOICEPOST must match that layout.
                string strClaimInvoiceQry = "select * into #CLAIMINVOICES  from  CLAIMINVOICETMP where 1<>1 \r\n";

                genericFrameDal.ExceuteQuery(strClaimInvoiceQry, LoginDTO, null);

                // ouid, documentid, claimid and employeeid are spliced in as bare numbers, while
                // partyid, payperiodid and projectids go in quoted.
                string strQuery1 = "INSERT INTO #CLAIMINVOICES exec CLAIMINVOICEPOST :ouid,':partyid',':payperiodid',:documentid,:claimid,:employeeid,':projectids'  \r\n";
                string[] NamesArray = { "ouid", "partyid", "payperiodid", "documentid", "claimid", "employeeid", "projectids" };
                // Only strProjectIds is free text, so it is the only value whose quotes are
                // doubled. The order matches NamesArray.
                object[] ValuesArray = { OUId, PartyId, PayPeriodId, DocumentId, ClaimId, EmployeeId, strProjectIds.Replace("'", "''") };

                strQuery1 = iCommonFunctionFrameDAL.ChangedByNamedParam(strQuery1, NamesArray, ValuesArray);

                genericFrameDal.ExceuteQuery(strQuery1, LoginDTO, null);

                // The lower-case claimIDS still resolves to the CLAIMIDS column under a
                // case-insensitive collation. It is aliased to ClaimIDs so the DTO receives the
                // claim id list for each line.
                string strQuery2 = "select \r\n           PARTYID as PartyId,\r\n           PARTYBRANCHID as PartyBranchId,\r\n           DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n           ACCOUNTID as AccountId,\r\n           SLNO as SlNo,\r\n           ITEMID as ItemId, \r\n           SKUID as SKUId, \r\n           ITEMCODE as ItemCode,\r\n           ITEMNAME as ItemName,\r\n           SKUCODE as SKUCode,\r\n           SKUNAME as SKUName,\r\n           QUANTITY as Quantity,\r\n           STOCKUOMID as StockUOMId,\r\n           UOMCODE as UOMCode,\r\n           UOMNAME as UOMName,\r\n           RATE as Rate,\r\n           CURRENCYID as CurrencyId,\r\n           claimIDS as ClaimIDs        \r\n           from #CLAIMINVOICES where 1=1 \r\n";

                List<ProformaInvoiceDTO> lstProformaInvoice = new List<ProformaInvoiceDTO>();

                lstProformaInvoice = genericFrameDal.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>
                                            (strQuery2, LoginDTO, -1, -1, null);
                genericFrameDal.Commit();

                return lstProformaInvoice;

                #endregion
            }
            catch (Exception ex)
            {
                if ((genericFrameDal != null))
                {
                    genericFrameDal.Rollback();
                }

                throw ex;
            }
            finally
            {
                igenericframedal = null;
                iCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds, but does not run, an UPDATE that writes DocumentId into BILLDOCUMENTID for each
        /// listed claim. The caller executes the returned text.
        /// </summary>
        public string ClaimUpdateinMM(int DocumentId, string claimids, LoginDTO LoginDTO)
        {
            try
            {
                // The claim id list is filtered before concatenation. For DocumentId 42 and
                // claimids "5, 8x", the result is update TCLAIM set BILLDOCUMENTID=42 where
                // CLAIMID in (5, 8).
                return "update TCLAIM set BILLDOCUMENTID=" + DocumentId.ToString() + " where CLAIMID in (" + KeepIdListCharacters(claimids) + ")";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds an UPDATE that links trips to a document. receivablepayable selects the column: 0
        /// sets RECEIVABLESDOCUMENTID and 1 sets PAYABLESDOCUMENTID.
        /// </summary>
        public string TripUpdateToMM(string TripId, int DocumentId, int receivablepayable, LoginDTO LoginDTO)
        {
            try
            {
                string strq = "";
                // For any value other than 0 or 1, neither branch runs and the method returns an
                // empty string.
                if (receivablepayable == 0)
                {
                    strq = "update TTRIP SET RECEIVABLESDOCUMENTID=" + DocumentId.ToString() + " where TRIPID in (" + KeepIdListCharacters(TripId) + ")";
                }
                if (receivablepayable == 1)
                {
                    strq = "update TTRIP SET PAYABLESDOCUMENTID=" + DocumentId.ToString() + " where TRIPID in (" + KeepIdListCharacters(TripId) + ")";
                }

                // For TripId "7,9", DocumentId 42 and receivablepayable 1, the result is update
                // TTRIP SET PAYABLESDOCUMENTID=42 where TRIPID in (7,9).
                return strq;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns SELECT text that looks up TPAYMENT rows by business transaction type, OU, period
        /// and reference number. The aliases PaymentId, PaymentNumber and PaymentVersion are the
        /// names the reader of the result will see.
        /// </summary>
        public string GetAdvancePaymentForMM(Evrenia.AccountsDAL.DTO.Payment.PaymentDTO PaymentDTO)
        {
            try
            {
                // The numeric ids are spliced in directly. A null reference number becomes '', and
                // single quotes in it are doubled so the value stays one literal.
                return "select PAYMENTID as PaymentId,PAYMENTNUMBER as PaymentNumber,VERSION as PaymentVersion from TPAYMENT where BIZTRANSACTIONTYPEID=" + PaymentDTO.BizTransactionTypeId.ToString() + " and OUID=" + PaymentDTO.OUId.ToString() + " and PERIODID=" + PaymentDTO.PeriodId.ToString() + " and REFERENCENUMBER='" + (PaymentDTO.PaymentReferenceNumber ?? "").Replace("'", "''") + "'";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Keeps only the digits, commas, minus signs and spaces of an id list, so the result can
        /// be placed in an IN (...) clause.
        /// </summary>
        private static string KeepIdListCharacters(string ids)
        {
            if (ids == null)
            {
                return null;
            }
            // For example, "12, 15;x-3" becomes "12, 15-3" and "abc" becomes an empty string.
            // Character order is preserved, and no check is made that the result is a well-formed
            // list.
            return new string(ids.Where(c => (c >= '0' && c <= '9') || c == ',' || c == '-' || c == ' ').ToArray());
        }

        /// <summary>
        /// Returns rows from MM2ClaimPost as MMToClaimDTO, covering quantities, bill values and
        /// recovery amounts for each employee and allocation. It follows the same template, #table,
        /// INSERT ... EXEC, select and commit pattern as the other Get methods.
        /// </summary>
        public List<MMToClaimDTO> GetMMToClaimDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL igenericframedal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genericFrameDal = null;
            ApplicationConnection objdb = new ApplicationConnection();
            try
            {
                int PartyId = -1, PayPeriodId = -1, DocumentId = -1, AllocationId = -1;
                int EmployeeId = -1, DocumentDetailId = -1;
                // Unlike the other methods, OU and the dates are kept as text, and each defaults
                // to an empty string, which the procedure receives as ''.
                string OUId = "" , FromDate = "", ToDate="";

                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partyid")
                        {
                            PartyId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            // The "ouid" criterion is read as text and sent as the quoted :ouids
                            // argument, so it can carry more than one id.
                            OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "payperiodid")
                        {
                            PayPeriodId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentid")
                        {
                            DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "allocationid")
                        {
                            AllocationId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeeid")
                        {
                            EmployeeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentdetailid")
                        {
                            DocumentDetailId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdate")
                        {
                            FromDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todate")
                        {
                            ToDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }

                
                genericFrameDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                #region Query Execution

                try
                {
                    // MMTOCLAIMTMP defines the column layout that MM2ClaimPost's result set must
                    // match. The create runs on a separate connection, and any exception from it
                    // is ignored.
                    objdb.Executequery("CREATE TABLE MMTOCLAIMTMP (PARTYID INT,REFERENCEDOCUMENTDETAILID INT,DOCUMENTDETAILID INT,PAYPERIODID INT,EMPLOYEEID INT ,PARTYBRANCHID INT,ALLOCATIONID INT,  ACTIVITYID INT ,CURRENCYID INT ,QTY NUMERIC(18,4),BILLVALUE NUMERIC(18,4),RECOVERYPERCENT NUMERIC(18,4),RECOVERYVALUE NUMERIC(18,4))", LoginDTO);
                }
                catch (Exception)
                {

                }

                // Copies the columns of MMTOCLAIMTMP into an empty #MMTOCLAIM that lives in
                // genericFrameDal's session.
                string strProformaInvoiceQry = "select * into #MMTOCLAIM  from  MMTOCLAIMTMP where 1<>1 \r\n";

                genericFrameDal.ExceuteQuery(strProformaInvoiceQry, LoginDTO, null);

                // The placeholder order in the statement (documentdetailid before allocationid)
                // differs from NamesArray. That works because the arrays pair names with values by
                // index rather than by position in the text.
                string strQuery = "INSERT INTO #MMTOCLAIM exec MM2ClaimPost ':ouids',:partyid,:payperiodid,:documentid,:documentdetailid,:allocationid ,:employeeid,':fromdate',':todate' \r\n";
                string[] NamesArray = { "ouids", "partyid", "payperiodid", "documentid", "allocationid", "employeeid", "documentdetailid", "fromdate", "todate" };
                // OUId and both dates are free text placed inside quotes, so their single quotes
                // are doubled.
                object[] ValuesArray = { OUId.Replace("'", "''"), PartyId, PayPeriodId, DocumentId, AllocationId, EmployeeId, DocumentDetailId, FromDate.Replace("'", "''"), ToDate.Replace("'", "''") };

                strQuery = iCommonFunctionFrameDAL.ChangedByNamedParam(strQuery, NamesArray, ValuesArray);

                genericFrameDal.ExceuteQuery(strQuery, LoginDTO, null);


                // DOCUMENTDETAILID is aliased to TempDocumentDetailId rather than
                // DocumentDetailId, so the DTO receives it under that property name.
                string strQuery1 = "SELECT \r\n            PARTYID AS PartyId,\r\n            REFERENCEDOCUMENTDETAILID AS ReferenceDocumentDetailId,\r\n            DOCUMENTDETAILID AS TempDocumentDetailId,\r\n            PAYPERIODID AS PayPeriodId,\r\n            PARTYBRANCHID AS PartyBranchId,\r\n            ALLOCATIONID AS AllocationId,\r\n            EMPLOYEEID AS EmployeeId,\r\n            ACTIVITYID AS ActivityId,\r\n            CURRENCYID AS CurrencyId,\r\n            QTY AS Qty,\r\n            BILLVALUE AS BillValue,\r\n            RECOVERYPERCENT AS RecoveryPercent,\r\n            RECOVERYVALUE AS RecoveryValue\r\n            FROM \r\n            #MMTOCLAIM\r\n            WHERE 1=1 \r\n";
                List<MMToClaimDTO> lstProformaInvoice = new List<MMToClaimDTO>();

                // The read goes through the same session as the insert, because #MMTOCLAIM is
                // visible only on that connection.
                lstProformaInvoice = genericFrameDal.ExceuteSelectQuerySameSession<MMToClaimDTO>
                                            (strQuery1, LoginDTO, -1, -1, null);
                genericFrameDal.Commit();

                return lstProformaInvoice;

                #endregion
            }
            catch (Exception ex)
            {
                if ((genericFrameDal != null))
                {
                    genericFrameDal.Rollback();
                }

                throw ex;
            }
            finally
            {
                igenericframedal = null;
                iCommonFunctionFrameDAL = null;
            }
        }
    }
}
