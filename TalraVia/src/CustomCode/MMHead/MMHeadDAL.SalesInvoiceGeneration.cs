/*
 * Builds the rows used to generate sales invoices from two stored procedures, DOBASEDINVOICEPOST
 * and SODOBASEDINVOICEPOST, and formats an update statement that stamps detail lines with a
 * document id. Each fetch method reads four criteria from the first criteria section, makes sure a
 * permanent empty table exists, copies its columns into a # temp table, fills that table with the
 * procedure's result, and reads it back as ProformaInvoiceDTO objects before committing. A # table
 * is visible only on the connection that created it, so the copy, insert and select all run
 * through the same lazy-loading DAL object, in that order. The two private helpers prepare values
 * that are spliced into SQL text.
 */
using System;
using System.Collections;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.CustomCode.MMHead;
using System.Data.SqlClient;
using System.Globalization;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {

        /// <summary>
        /// Unmatched criteria keep their defaults: -1 for OUId and PartyBranchId, and "" for both
        /// dates. Field names are compared after ToLower, so "OUID" and "OuId" both match.
        /// Convert.ToInt32 turns a null FieldValue into 0, and Convert.ToString turns it into "".
        /// </summary>
        public List<ProformaInvoiceDTO> GetSalesInvoiceGenerationDetails(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL ls=null;

            // This object runs only the CREATE TABLE below. It is a separate object from ls, whose
            // Commit and Rollback cover the later statements.
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                int PartyBranchId = -1;
                int OUId = -1;
                string FromDate = "";
                string ToDate = "";
                 // Only SectionCriteriaList[0] is read. If that list is empty, the index throws
                 // before ls is created, so the catch block has nothing to roll back.
                 if (CriteriaDTO != null)
                 {
                     // When a field name appears more than once, the value that comes last in the
                     // list wins.
                     for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                     {
                         if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdate")
                         {
                             FromDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                         }
                         if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todate")
                         {
                             ToDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                         }
                         if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partybranchid")
                         {
                             PartyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                         }
                         if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                         {
                             OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                         }
                     }
                 }
                ls = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                
                // CREATE TABLE fails once the table exists, so the empty catch lets every call
                // after the first go on. Any other failure is swallowed here too, and then
                // surfaces at the SELECT INTO if the table is missing.
                try
                {
                    ApplicationConnection.Executequery("CREATE TABLE SALESINVOICEGENERATETMP (PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,  ITEMID INT , SKUID INT,PRODUCTDESCRIPTION NVARCHAR(200),QUANTITY NUMERIC(18,4),ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),STOCKUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),RATE NUMERIC(18,4),CURRENCYID INT,CURRENCYCODE NVARCHAR(40),DOCUMENTIDS NVARCHAR(4000))", LoginDTO);
                }
                catch (Exception)
                {

                }

                // The condition 1<>1 is never true, so SELECT INTO copies the column layout into
                // the session temp table and no rows.
                string sql="select * into #SALESINVOICEGENERATES  from  SALESINVOICEGENERATETMP where 1<>1 \r\n";
                
                ls.ExceuteQuery(sql, LoginDTO);

                // ChangedByNamedParam puts the values in as text, so the date placeholders are
                // wrapped in quotes and the numbers are not. INSERT ... EXEC needs the procedure's
                // result set to match the 19 temp-table columns in count and order.
                sql = "INSERT INTO #SALESINVOICEGENERATES exec DOBASEDINVOICEPOST :ouid,':fromdate',':todate',:partybranchid  \r\n";
                string[] parameterNames = { "ouid", "fromdate", "todate","partybranchid" };
                // QuoteLiteral doubles embedded quotes so that a date value cannot close the
                // surrounding literal. For example, a value of ab'c becomes 'ab''c' in the SQL.
                object[] parameterValues = { OUId, QuoteLiteral(FromDate), QuoteLiteral(ToDate), PartyBranchId };
                sql = ICommonFunctionFrameDAL.ChangedByNamedParam(sql, parameterNames, parameterValues);
                ls.ExceuteQuery(sql, LoginDTO); // Inserting the data into temp table
                
                // The aliases rename the upper-case temp columns to ProformaInvoiceDTO property
                // names. A column added to the template table also needs an alias here before it
                // reaches the DTO.
                string sql1 = "select \r\n           PARTYID as PartyId,\r\n           PARTYBRANCHID as PartyBranchId,\r\n           DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n           ACCOUNTID as AccountId,\r\n           ITEMID as ItemId, \r\n           SKUID as SKUId, \r\n           PRODUCTDESCRIPTION as ProductDescription, \r\n           QUANTITY as Quantity,\r\n           ITEMCODE as ItemCode,\r\n           ITEMNAME as ItemName,\r\n           SKUCODE as SKUCode,\r\n           SKUNAME as SKUName,\r\n           STOCKUOMID as StockUOMId,\r\n           UOMCODE as UOMCode,\r\n           UOMNAME as UOMName,\r\n           RATE as Rate,\r\n           CURRENCYID as CurrencyId,\r\n           CURRENCYCODE as CurrencyCode,\r\n           documentids as DocumentIds\r\n           from #SALESINVOICEGENERATES where 1=1 \r\n"; 
                IList ilist = new List<ProformaInvoiceDTO>();
                // This must run on the same session as the insert, because the # table only exists
                // there. The empty list created on the line above is replaced.
                ilist = ls.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>(sql1, LoginDTO);
              
                ls.Commit();
                // The cast succeeds only if the IList that comes back is a
                // List<ProformaInvoiceDTO>.
                return (List<ProformaInvoiceDTO>)ilist;
            }
            catch (Exception ex)
            {
                // ls is still null when the failure happened during criteria parsing.
                if (ls != null)
                {
                    ls.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// The statement is built and returned, not executed, so the caller decides when to run it.
        /// For example, 57 with "12, 15,,20" gives "Update TMMDETAIL SET USEDDOCUMENTID=57 WHERE
        /// DOCUMENTDETAILID IN (12,15,20)". A null or empty id string gives an empty IN list.
        /// </summary>
        public string UpdateOriginalDocumentIds(int DocumentId,string DocumentDetailIds, LoginDTO LoginDTO)
        {
            try
            {
                return "Update TMMDETAIL SET USEDDOCUMENTID=" + DocumentId.ToString() + " WHERE DOCUMENTDETAILID IN (" + ToIdList(DocumentDetailIds) + ")";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Splits on commas and drops empty entries. Each entry is trimmed and parsed as a long
        /// with the invariant culture, then written out again, so only digits and a leading minus
        /// reach the SQL. " 007" becomes "7". A non-numeric entry throws FormatException, and a
        /// value outside the long range throws OverflowException.
        /// </summary>
        private static string ToIdList(string ids)
        {
            if (ids == null)
            {
                return "";
            }
            return string.Join(",", ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => Convert.ToInt64(s.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Null comes back as null. This protects a value only when it sits inside single quotes in
        /// the SQL.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }


        /// <summary>
        /// Works the same way as GetSalesInvoiceGenerationDetails, but it uses SODOBASEDINVOICEPOST
        /// and a 23-column layout. The extra columns are SODOCUMENTID, PARTYREFERENCENUMBER,
        /// GSTTABLEID and DUTYTABLEDETAILID, and DOCUMENTDETAILIDS replaces DOCUMENTIDS.
        /// </summary>
        public List<ProformaInvoiceDTO> GetSalesOrderSalesInvoiceGenerationDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL ls = null;

            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            try
            {
                int PartyBranchId = -1;
                int OUId = -1;
                string FromDate = "";
                string ToDate = "";
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdate")
                        {
                            FromDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todate")
                        {
                            ToDate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "partybranchid")
                        {
                            PartyBranchId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                ls = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                try
                {
                    // This layout differs from SALESINVOICEGENERATETMP, so the two templates are
                    // separate tables. Changing the columns of an existing table takes more than
                    // editing this string, because the swallowed CREATE leaves the old table in
                    // place.
                    ApplicationConnection.Executequery("CREATE TABLE SOSALESINVOICEGENERATETMP (SODOCUMENTID INT,PARTYREFERENCENUMBER NVARcHAR(3000),PARTYID INT,PARTYBRANCHID INT,DUTYTRANSACTIONTYPEID INT,ACCOUNTID INT ,  ITEMID INT , SKUID INT,PRODUCTDESCRIPTION NVARCHAR(200),QUANTITY NUMERIC(18,4),ITEMCODE NVARCHAR(200),ITEMNAME NVARCHAR(200),SKUCODE NVARCHAR(200),SKUNAME NVARCHAR(200),STOCKUOMID INT,UOMCODE NVARCHAR(40),UOMNAME NVARCHAR(40),RATE NUMERIC(18,4),CURRENCYID INT,CURRENCYCODE NVARCHAR(40),DOCUMENTDETAILIDS NVARCHAR(4000),GSTTABLEID INT,DUTYTABLEDETAILID INT)", LoginDTO);
                }
                catch (Exception)
                {

                }

                // The temp table has a different name from the one in the other method, so a
                // session that ran both would not collide on the name.
                string sql = "select * into #SOSALESINVOICEGENERATES  from  SOSALESINVOICEGENERATETMP where 1<>1 \r\n";
               
                ls.ExceuteQuery(sql, LoginDTO);

                // SODOBASEDINVOICEPOST must return the 23 columns in the order the template table
                // declares them.
                sql = "INSERT INTO #SOSALESINVOICEGENERATES exec SODOBASEDINVOICEPOST :ouid,':fromdate',':todate',:partybranchid  \r\n";
                string[] parameterNames = { "ouid", "fromdate", "todate", "partybranchid" };
                object[] parameterValues = { OUId, QuoteLiteral(FromDate), QuoteLiteral(ToDate), PartyBranchId };
                sql = ICommonFunctionFrameDAL.ChangedByNamedParam(sql, parameterNames, parameterValues);
                ls.ExceuteQuery(sql, LoginDTO); // Inserting the data into temp table

                // PARTYREFERENCENUMBER maps to PartyReferenceNo, so the DTO property name does not
                // match the column name.
                string sql1 = "select \r\n           SODOCUMENTID as SoDocumentId,\r\n           PARTYREFERENCENUMBER as PartyReferenceNo,\r\n           PARTYID as PartyId,\r\n           PARTYBRANCHID as PartyBranchId,\r\n           DUTYTRANSACTIONTYPEID as DutyTransactionTypeId,\r\n           ACCOUNTID as AccountId,\r\n           ITEMID as ItemId, \r\n           SKUID as SKUId, \r\n           PRODUCTDESCRIPTION as ProductDescription, \r\n           QUANTITY as Quantity,\r\n           ITEMCODE as ItemCode,\r\n           ITEMNAME as ItemName,\r\n           SKUCODE as SKUCode,\r\n           SKUNAME as SKUName,\r\n           STOCKUOMID as StockUOMId,\r\n           UOMCODE as UOMCode,\r\n           UOMNAME as UOMName,\r\n           RATE as Rate,\r\n           CURRENCYID as CurrencyId,\r\n           CURRENCYCODE as CurrencyCode,\r\n           documentdetailids as DocumentDetailIds,GSTTABLEID as GSTTableId,DUTYTABLEDETAILID as DutyTableDetailId\r\n           from #SOSALESINVOICEGENERATES where 1=1 \r\n";
                IList ilist = new List<ProformaInvoiceDTO>();
                ilist = ls.ExceuteSelectQuerySameSession<ProformaInvoiceDTO>(sql1, LoginDTO);

                // The commit comes after the select. Committing earlier would leave the read
                // outside the transaction that ls opened.
                ls.Commit();
                return (List<ProformaInvoiceDTO>)ilist;
            }
            catch (Exception ex)
            {
                if (ls != null)
                {
                    ls.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }
    }
}
