/*
 * Builds one tax-return report for a single seller registration and returns it as a JSON string.
 * The seller id is read from the request criteria. A head query must return at least one row, and
 * about twenty more SQL queries each fill one list of detail or summary rows. Every query is built
 * the same way: assign the SQL text, append any extra filters, run the ":gstid" placeholder
 * through ChangedByNamedParam, then execute it. All the lists are then attached to the first head
 * row, which is serialized. The transaction is committed on success and rolled back on any
 * exception.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.GSTR1Report;
namespace TalraVia.CustomCode.DutyTax
{
    #region ISOHOD
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        #region GSTRRETURN
        /// <summary>
        /// GetGSTR1HTMLReport
        /// </summary>
        public string GetGSTR1HTMLReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Serves two purposes: it prepares the ":gstid" placeholder in every query, and it
            // serializes the finished report at the end.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Stays null until the criteria have been read. The catch block checks for null, so a
            // failure during criteria parsing does not call Rollback on an object that was never
            // created.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;

            try
            {
                // SQLQuery is shared by every section. Each section starts with a plain "="
                // assignment, so nothing from the previous query carries into the next. An empty
                // gstid means "not supplied" and is what the check after the criteria loop tests
                // for.
                string SQLQuery = " ", gstid = "", section5 = "0", section5a = "0";
                string jsonData = "";

                // With no criteria object the loop is skipped and gstid stays empty, so the
                // request ends in the UNID0205 NotFoundException.
                if (CriteriaDTO != null)
                {
                    // Only the attributes of the first section in SectionCriteriaList are scanned.
                    // Fields in any other section are ignored.
                    for (int AtrributesCriteriaListIndex = 0; AtrributesCriteriaListIndex < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; AtrributesCriteriaListIndex++)
                    {
                        // Both sides are lower-cased, so "GSTID", "GstId" and "gstid" all match.
                        // If the same field name appears more than once, the last match overwrites
                        // the earlier ones.
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[AtrributesCriteriaListIndex].FieldName.ToLower() == "gstid".ToLower())
                        {
                            // FieldValue goes through Convert.ToString, so a numeric id becomes
                            // its text form before it is bound into the queries.
                            gstid = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[AtrributesCriteriaListIndex].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[AtrributesCriteriaListIndex].FieldName.ToLower() == "section5".ToLower())
                        {
                            section5 = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[AtrributesCriteriaListIndex].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[AtrributesCriteriaListIndex].FieldName.ToLower() == "section5a".ToLower())
                        {
                            section5a = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[AtrributesCriteriaListIndex].FieldValue);
                        }
                    }
                }
                // Created after criteria parsing but before the gstid check. A missing id
                // therefore throws while this object exists, and the catch rolls its transaction
                // back. SQL logging is switched on through bShowHQLQueries.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, bShowHQLQueries: true, false);

                // Stops the request before any query runs if no "gstid" attribute was found or its
                // value converted to empty text.
                if (gstid == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0205);
                }

                #region GSTR-1 Head
                // Head query for the seller. Only gstin and GSTId are selected; the other columns
                // sit behind "--" inside the SQL text, so the database treats them as comments.
                // "1=1" lets every real condition, including ones appended later, begin with
                // "and".
                SQLQuery = @"select
                    a.GSTIN as gstin,
                 --    a.Name as GSTName,
                 --    a.GSTStateCode as GSTStateCode,
                 --    a.PreviousTurnOver as gt ,
                 --    '' as fp ,
                 --    a.IsComposite as IsComposite,
                   a.GSTId as GSTId
                from MGST a
                where 1=1
                    and a.GSTId=:gstid
";

                // The names and values arrays pair up by position: "gstid" names the ":gstid"
                // placeholder in the SQL text, and the value at the same index is what goes in its
                // place.
                string[] name = new string[] { "gstid" };
                object[] values = new object[] { gstid };
                // The returned text replaces SQLQuery and is what gets executed. Every later
                // section repeats this call with its own pair of arrays.
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, name, values);

               
                // This is the only query that passes FirstNumber and MaxResult, so paging applies
                // to head rows only. If FirstNumber skips past every row for this seller, the list
                // is empty and the next check throws UNID0206.
                IList<GSTR1ReportHeadDTO> GSTR1ReportHeadDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportHeadDTO>(SQLQuery, LoginDTO, FirstNumber, MaxResult);
               

                // An id that was supplied but matches no MGST row ends here. None of the detail
                // queries run for an unknown seller.
                if (GSTR1ReportHeadDTO.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0206);
                }

                #endregion

                #region GSTR-1 Return
                // Turnover figures. gt comes from PREVIOUSYEARTURNOVER and fp from
                // OPENINGTURNOVER, with one row per tgstreturn row of the seller. If there are
                // none the list is just empty and no exception is raised.
                List<GSTR1ReturnDTO> GSTR1ReturnDTO = new List<GSTR1ReturnDTO>();
                SQLQuery = @"select
                    a.GSTIN as gstin,
             --    a.Name as GSTName,
             --    a.GSTStateCode as GSTStateCode,
                    b.PREVIOUSYEARTURNOVER as gt ,
                    b.OPENINGTURNOVER as fp ,
             --    a.IsComposite as IsComposite,
                   a.GSTId as GSTId
                from MGST a,tgstreturn b
                where 1=1
                  and a.GSTId=b.gstid
                    and a.GSTId=:gstid
";

                string[] names = new string[] { "gstid" };
                object[] value = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names, value);

                // No paging arguments here or in any later query, so every matching row is
                // returned.
                GSTR1ReturnDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReturnDTO>(SQLQuery, LoginDTO);

                #endregion


                #region GSTR-1 INV

                // First invoice list. Outward rows of gstcategory 1 with isreverse 1, isoriginal 0
                // and a positive IGST percentage; the result becomes inv.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO = new List<GSTR1ReportRevereseDTO>();
                // This column set is repeated in every invoice-level query. Dates are converted
                // with SQL Server style 105 into ten-character dd-mm-yyyy text. sply_ty is 'INTER'
                // only when supplytype is 0; any other value, including null, gives 'INTRA'. rchrg
                // is 'Y' only where isreverse is 0. num is the literal 1 on every row.
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                // The extra filters are appended before ChangedByNamedParam runs, so the call sees
                // the complete statement. Each piece starts with a space and ends with a line
                // break, which keeps it from running into the previous condition.
                SQLQuery += " and b.gstcategory in(1) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=0\r\n";
                // A strict greater-than test drops rows whose IGST percentage is zero. A null
                // percentage also fails the comparison, so those rows are dropped too.
                SQLQuery += "  and b.IGSTPERCENTAGE>0\r\n";

                string[] namess = new string[] { "gstid" };
                object[] valuess = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, namess, valuess);
                // The filtered rows become the inv list during the merge step.
                GSTR1ReportRevereseDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 INV
                // Same select as the previous invoice list, with isreverse 0 instead of 1. By the
                // rchrg CASE every row here comes out as 'Y', while rows of the isreverse 1 lists
                // come out as 'N'. The result is attached as invn.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTOREVERSE = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                SQLQuery += " and b.gstcategory in(1) \r\n";
                // This single isreverse value is the only difference from the previous query's
                // filters.
                SQLQuery += " and b.isreverse in(0) \r\n";
                SQLQuery += " and b.isoriginal=0\r\n";
                SQLQuery += "  and b.IGSTPERCENTAGE>0\r\n";

                string[] namessREVERSE = new string[] { "gstid" };
                object[] valuessREVERSE = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, namessREVERSE, valuessREVERSE);
                GSTR1ReportRevereseDTOREVERSE = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 INV ETIN Summary
                // Per-invoice totals for gstcategory 7 with isreverse 0, attached as etinsum. Rows
                // sharing customer, invoice number, date, pos, ecomgstin and seller collapse into
                // one row. For example, two lines of one invoice with val 100 and 200 and rates 5
                // and 12 yield val 300 and rt 12, because rt is the maximum while the amounts are
                // sums.
                List<GSTR1ReportETINSummaryDTO> GSTR1ReportETINSummaryDTO = new List<GSTR1ReportETINSummaryDTO>();
                // sply_ty and rchrg are empty strings and num is the literal 1. The grouped query
                // selects no per-line columns, so the DTO receives fixed values for those fields.
                SQLQuery = @"select
               b.ecomgstin as etin,
               b.SELLERGSTID as GSTId,
              b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
               sum(b.INVOICEVALUE) as val,
               b.pos as pos,
                ''  as sply_ty,
            '' as rchrg,
                1  as num,
               sum( b.TAXABLEVALUE)  as txval,
              sum(b.IGSTAMOUNT) as iamt,
              max(b.IGSTPERCENTAGE) as rt,
              sum(b.CGSTAMOUNT) as camt,
              sum( b.sGSTAMOUNT) as samt,
              sum(b.CESSAMOUNT) as csamt

           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and b.gstcategory in(7)
               and b.isoriginal=0
               and b.isreverse=0
               and b.IGSTPERCENTAGE>0
               and a.gstid=:gstid
            group by
           b.CUSTOMERGSTIN,b.INVOICENUMBER,b.INVOICEDATE,b.pos,b.isreverse,b.ecomgstin,b.SELLERGSTID
";

                string[] nameseTIn = new string[] { "gstid" };
                object[] valueseTIn = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, nameseTIn, valueseTIn);
                // The placeholder step and execution follow the same pattern as in every other
                // section.
                GSTR1ReportETINSummaryDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportETINSummaryDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 INV 5A
                // Region 5A: same column set and filter pattern as the first invoice list, for
                // gstcategory 50. The result becomes inv5a.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO5A = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                SQLQuery += " and b.gstcategory in(50) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=0\r\n";
                SQLQuery += "  and b.IGSTPERCENTAGE>0\r\n";

                string[] names5A = new string[] { "gstid" };
                object[] values5A = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names5A, values5A);
                // With no matching rows the list is empty and the matching report field ends up as
                // an empty list.
                GSTR1ReportRevereseDTO5A = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 INV 5B
                // Region 5B: gstcategory 51, isreverse 1, isoriginal 0 and a positive IGST
                // percentage. The result becomes inv5b.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO5B = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                SQLQuery += " and b.gstcategory in(51) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=0\r\n";
                SQLQuery += "  and b.IGSTPERCENTAGE>0\r\n";

                string[] names5B = new string[] { "gstid" };
                object[] values5B = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names5B, values5B);
                GSTR1ReportRevereseDTO5B = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 INV 6A
                // Region 6A: gstcategory 5 with the same reverse, original and rate filters. The
                // result becomes inv6a.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO6A = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                SQLQuery += " and b.gstcategory in(5) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=0\r\n";
                SQLQuery += "  and b.IGSTPERCENTAGE>0\r\n";

                string[] names6A = new string[] { "gstid" };
                object[] values6A = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names6A, values6A);
                GSTR1ReportRevereseDTO6A = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 INV 6B
                // Region 6B: gstcategory 13 with the same filters. The result becomes inv6b.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO6B = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                SQLQuery += " and b.gstcategory in(13) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=0\r\n";
                SQLQuery += "  and b.IGSTPERCENTAGE>0\r\n";

                string[] names6B = new string[] { "gstid" };
                object[] values6B = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names6B, values6B);
                GSTR1ReportRevereseDTO6B = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 INV 6C
                // Region 6C: gstcategory 15 with the same filters. The result becomes inv6c.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO6C = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                SQLQuery += " and b.gstcategory in(15) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=0\r\n";
                SQLQuery += "  and b.IGSTPERCENTAGE>0\r\n";

                string[] names6C = new string[] { "gstid" };
                object[] values6C = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names6C, values6C);
                GSTR1ReportRevereseDTO6C = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 7
                // Region 7 totals for gstcategory 54 to 57, grouped by IGST percentage only, so
                // there is one row per rate. For example, rows at one rate with taxable values 100
                // and 50 give a single row with txval 150. pos and etin are empty literals, and
                // the result is attached as inv7a1.
                List<GSTR1Section7SummaryDTO> GSTR1Section7SummaryDTO = new List<GSTR1Section7SummaryDTO>();
                SQLQuery = @"select
            sum( b.TAXABLEVALUE)  as txval,
              sum(b.IGSTAMOUNT) as iamt,
              (b.IGSTPERCENTAGE) as rt,
              sum(b.CGSTAMOUNT) as camt,
              sum( b.sGSTAMOUNT) as samt,
              sum(b.CESSAMOUNT) as csamt,
              '' as pos,
              '' as etin
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and b.gstcategory in(54,55,56,57)
               and b.isoriginal=0
               and b.isreverse=1
               and b.IGSTPERCENTAGE>0
               and a.gstid=:gstid
            group by
           b.IGSTPERCENTAGE
";

                string[] names7 = new string[] { "gstid" };
                object[] values7 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names7, values7);
                GSTR1Section7SummaryDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1Section7SummaryDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 8 A1
                // Region 8 A1 splits gstcategory 55 and 57 by rate and ecomgstin, so one rate
                // appears once per e-commerce id. These categories also fall inside region 7's
                // range, so the same outward rows are counted in both lists. The result becomes
                // inv7a2.
                List<GSTR1Section7SummaryDTO> GSTR1Section7SummaryDTOA1 = new List<GSTR1Section7SummaryDTO>();
                SQLQuery = @"select
            sum( b.TAXABLEVALUE)  as txval,
              sum(b.IGSTAMOUNT) as iamt,
              (b.IGSTPERCENTAGE) as rt,
           b.ecomgstin as etin,
              '' as pos,
              sum(b.CGSTAMOUNT) as camt,
              sum( b.sGSTAMOUNT) as samt,
              sum(b.CESSAMOUNT) as csamt

           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and b.gstcategory in(55,57)
               and b.isoriginal=0
               and b.isreverse=1
               and b.IGSTPERCENTAGE>0
               and a.gstid=:gstid
            group by
           b.IGSTPERCENTAGE,b.ecomgstin
";

                string[] names7A1 = new string[] { "gstid" };
                object[] values7A1 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names7A1, values7A1);
                GSTR1Section7SummaryDTOA1 = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1Section7SummaryDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 8 B1
                // Region 8 B1 covers gstcategory 52 and 53, grouped by rate and place of supply,
                // with etin left empty. The result becomes inv7b1.
                List<GSTR1Section7SummaryDTO> GSTR1Section7SummaryDTOB1 = new List<GSTR1Section7SummaryDTO>();
                SQLQuery = @"select
            sum( b.TAXABLEVALUE)  as txval,
              sum(b.IGSTAMOUNT) as iamt,
              (b.IGSTPERCENTAGE) as rt,
              b.pos as pos,
              '' as etin,
              sum(b.CGSTAMOUNT) as camt,
              sum( b.sGSTAMOUNT) as samt,
              sum(b.CESSAMOUNT) as csamt

           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and b.gstcategory in(52,53)
               and b.isoriginal=0
               and b.isreverse=1
               and b.IGSTPERCENTAGE>0
               and a.gstid=:gstid
            group by
           b.IGSTPERCENTAGE, b.pos
";

                string[] names7B1 = new string[] { "gstid" };
                object[] values7B1 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names7B1, values7B1);
                GSTR1Section7SummaryDTOB1 = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1Section7SummaryDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 INV 8B2
                // Region 8B2 covers gstcategory 53 only, grouped by rate and ecomgstin, with pos
                // left empty. Category 53 also feeds 8 B1, so those rows appear in both summaries.
                // The result becomes inv7b2.
                List<GSTR1Section7SummaryDTO> GSTR1Section7SummaryDTOB2 = new List<GSTR1Section7SummaryDTO>();
                SQLQuery = @"select
             sum( b.TAXABLEVALUE)  as txval,
               sum(b.IGSTAMOUNT) as iamt,
               (b.IGSTPERCENTAGE) as rt,
               ''  as pos,
            b.ecomgstin as etin,
               sum(b.CGSTAMOUNT) as camt,
               sum( b.sGSTAMOUNT) as samt,
               sum(b.CESSAMOUNT) as csamt

            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and b.gstcategory in(53)
                and b.isoriginal=0
                and b.isreverse=1
                and b.IGSTPERCENTAGE>0
                and a.gstid=:gstid
             group by
            b.IGSTPERCENTAGE,b.ecomgstin
";

                string[] names7B2 = new string[] { "gstid" };
                object[] values7B2 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names7B2, values7B2);
                GSTR1Section7SummaryDTOB2 = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1Section7SummaryDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 SUMMARY 18
                // Nil-rated, exempted, non-GST and compounding values from TGSTSUMMARY. There is
                // no aggregation, so each summary row for the seller gives one entry of gstr18.
                List<GSTR1SummaryDTO> GSTR1SummaryDTO = new List<GSTR1SummaryDTO>();
                SQLQuery = @"select
                  
                    b.VALUEOFNILRATESUPPLY as nil_amt,
                    b.VALUEOFEXEMPTED as expt_amt,
                    b.VALUEOFNONGST as ngsup_amt,
                    b.VALUEFROMCOMPOUNDING as cmpd_amt,
                    a.GSTId as GSTId
                 from MGST a,TGSTSUMMARY b
                 where 1=1
                   and a.GSTId=b.sellergstid
                     and a.GSTId=:gstid
";

                string[] nname = new string[] { "gstid" };
                object[] valuess1 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, nname, valuess1);
                GSTR1SummaryDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1SummaryDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 9A
                // Region 9A is the invoice column set for isoriginal 1, across all the categories
                // the earlier invoice lists use (1, 7, 50, 51, 5, 13, 15). Unlike those lists it
                // has no IGST percentage filter, so rows with a zero rate are included. The result
                // becomes inv9a.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO9A = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                // All three filters are appended before the placeholder is prepared, as in the
                // earlier invoice sections.
                SQLQuery += " and b.gstcategory in(1,7,50,51,5,13,15) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=1\r\n";

                string[] names9A = new string[] { "gstid" };
                object[] values9A = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names9A, values9A);
                GSTR1ReportRevereseDTO9A = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 9B
                // Region 9B covers gstcategory 3 and 4 with isreverse 1 and isoriginal 0, with no
                // rate filter. The result becomes inv9b.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO9B = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                SQLQuery += " and b.gstcategory in(3,4) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=0\r\n";

                string[] names9B = new string[] { "gstid" };
                object[] values9B = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names9B, values9B);
                GSTR1ReportRevereseDTO9B = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 9C
                // Region 9C has the same categories as 9B but takes isoriginal 1 rows, so the two
                // lists split the category 3 and 4 rows by that flag. The result becomes inv9c.
                List<GSTR1ReportRevereseDTO> GSTR1ReportRevereseDTO9C = new List<GSTR1ReportRevereseDTO>();
                SQLQuery = @"select
               b.CUSTOMERGSTIN as ctin,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
                b.shippingnumber as shnum,
              CONVERT(VARCHAR(10), b.shippingdate , 105 )  as shdt,
               b.OriginalinvoiceNumber as onum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 )  as odt,
               b.ORIGNALGSTPERIOD as operiod,
               b.INVOICEVALUE as val,
               b.pos as pos,
                case when b.supplytype =0 then 'INTER' else 'INTRA' end as sply_ty,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin,
                1  as num,
                b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                SQLQuery += " and b.gstcategory in(3,4) \r\n";
                SQLQuery += " and b.isreverse in(1) \r\n";
                SQLQuery += " and b.isoriginal=1\r\n";

                string[] names9C = new string[] { "gstid" };
                object[] values9C = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names9C, values9C);
                GSTR1ReportRevereseDTO9C = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ReportRevereseDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 10A1
                // Region 10A1 gives totals of isoriginal 1 rows in gstcategory 54 to 57, one row
                // per original period and rate. For example, two rows of one period at one rate
                // with iamt 9 and 3 give iamt 12. There is no rate filter, so zero-rate groups
                // appear. The result becomes inv10a1.
                List<GSTR1OriginalInvoiceDTO> GSTR1OriginalInvoiceDTO10A1 = new List<GSTR1OriginalInvoiceDTO>();
                SQLQuery = @"select
               b.sellergstid as GSTId,
               b.ORIGNALGSTPERIOD as operiod,
                1  as num,
             '' as etin,
               '' as pos,
               sum( b.TAXABLEVALUE)  as txval,
              sum(b.IGSTAMOUNT) as iamt,
              (b.IGSTPERCENTAGE) as rt,
              sum(b.CGSTAMOUNT) as camt,
              sum( b.sGSTAMOUNT) as samt,
              sum(b.CESSAMOUNT) as csamt
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and b.gstcategory in(54,55,56,57)
               and b.isoriginal=1
               and b.isreverse=1
               and a.gstid=:gstid
            group by
             b.ORIGNALGSTPERIOD,b.sellergstid,b.IGSTPERCENTAGE
";

                string[] names10A1 = new string[] { "gstid" };
                object[] values10A1 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names10A1, values10A1);
                GSTR1OriginalInvoiceDTO10A1 = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1OriginalInvoiceDTO>(SQLQuery, LoginDTO);

                #endregion
                #region GSTR-1 10A2
                // Region 10A2 covers gstcategory 55 and 57 only, grouped by ecomgstin and rate,
                // with operiod and pos left empty. These rows are a subset of the 10A1 rows. The
                // result becomes inv10a2.
                List<GSTR1OriginalInvoiceDTO> GSTR1OriginalInvoiceDTO10A2 = new List<GSTR1OriginalInvoiceDTO>();
                SQLQuery = @"select
              b.sellergstid as GSTId,
             ''  as operiod,
              b.ecomgstin as etin,
              '' as pos,
               1  as num,
              sum( b.TAXABLEVALUE)  as txval,
             sum(b.IGSTAMOUNT) as iamt,
             (b.IGSTPERCENTAGE) as rt,
             sum(b.CGSTAMOUNT) as camt,
             sum( b.sGSTAMOUNT) as samt,
             sum(b.CESSAMOUNT) as csamt
          from MGST a ,TGSTOUTWARD b
          where 1=1
              and a.gstid=b.SELLERGSTID 
              and b.gstcategory in(55,57)
              and b.isoriginal=1
              and b.isreverse=1
              and a.gstid=:gstid
           group by
            b.ecomgstin,b.sellergstid,b.IGSTPERCENTAGE
";

                string[] names10A2 = new string[] { "gstid" };
                object[] values10A2 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names10A2, values10A2);
                GSTR1OriginalInvoiceDTO10A2 = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1OriginalInvoiceDTO>(SQLQuery, LoginDTO);

                #endregion
                #region GSTR-1 10B1
                // Region 10B1 covers gstcategory 50 to 53, grouped by place of supply, ecomgstin
                // and rate, so both pos and etin carry real values here. The result becomes
                // inv10b1.
                List<GSTR1OriginalInvoiceDTO> GSTR1OriginalInvoiceDTO10B1 = new List<GSTR1OriginalInvoiceDTO>();
                SQLQuery = @"select
              b.sellergstid as GSTId,
             ''  as operiod,
              b.ecomgstin as etin,
              b.pos as pos,
               1  as num,
              sum( b.TAXABLEVALUE)  as txval,
             sum(b.IGSTAMOUNT) as iamt,
             (b.IGSTPERCENTAGE) as rt,
             sum(b.CGSTAMOUNT) as camt,
             sum( b.sGSTAMOUNT) as samt,
             sum(b.CESSAMOUNT) as csamt
          from MGST a ,TGSTOUTWARD b
          where 1=1
              and a.gstid=b.SELLERGSTID 
              and b.gstcategory in(50,51,52,53)
              and b.isoriginal=1
              and b.isreverse=1
              and a.gstid=:gstid
           group by
            b.pos,b.ecomgstin,b.sellergstid,b.IGSTPERCENTAGE
";

                string[] names10B1 = new string[] { "gstid" };
                object[] values10B1 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names10B1, values10B1);
                GSTR1OriginalInvoiceDTO10B1 = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1OriginalInvoiceDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 10B2
                // Region 10B2 covers gstcategory 51 and 53, grouped by ecomgstin and rate with pos
                // left empty. These categories also fall inside 10B1, so the same rows are
                // totalled twice in different groupings. The result becomes inv10b2.
                List<GSTR1OriginalInvoiceDTO> GSTR1OriginalInvoiceDTO10B2 = new List<GSTR1OriginalInvoiceDTO>();
                SQLQuery = @"select
               b.sellergstid as GSTId,
              ''  as operiod,
               b.ecomgstin as etin,
               '' as pos,
                1  as num,
               sum( b.TAXABLEVALUE)  as txval,
              sum(b.IGSTAMOUNT) as iamt,
              (b.IGSTPERCENTAGE) as rt,
              sum(b.CGSTAMOUNT) as camt,
              sum( b.sGSTAMOUNT) as samt,
              sum(b.CESSAMOUNT) as csamt
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and b.gstcategory in(51,53)
               and b.isoriginal=1
               and b.isreverse=1
               and a.gstid=:gstid
            group by
            b.ecomgstin,b.sellergstid,b.IGSTPERCENTAGE
";

                string[] names10B2 = new string[] { "gstid" };
                object[] values10B2 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, names10B2, values10B2);
                GSTR1OriginalInvoiceDTO10B2 = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1OriginalInvoiceDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 Advance
                // Advance totals from TGSTadvance, one row per original period, place of supply
                // and rate, returned in period order. The taxable value column is commented out
                // inside the SQL, so only ad_amt and the tax amounts are summed. The result
                // becomes adv.
                List<GSTR1AdvanceDTO> GSTR1AdvanceDTO = new List<GSTR1AdvanceDTO>();
                SQLQuery = @"select
            b.pos as pos,
            b.ORIGINALGSTPERIOD as operiod,
           sum( b.advanceamount)  as ad_amt,
           1 as num,
        --   sum(b.TAXABLEVALUE)  as txval,
       sum(b.IGSTAMOUNT) as iamt,
       (b.IGSTPERCENTAGE) as rt,
       sum(b.CGSTAMOUNT) as camt,
       sum(b.sGSTAMOUNT) as samt,
       sum(b.CESSAMOUNT) as csamt,
              b.SELLERGSTID as GSTId
       from MGST a, TGSTadvance b
       where 1=1
             and a.GSTId=b.SELLERGSTID
              and a.GSTId=:gstid
       group by b.ORIGINALGSTPERIOD, b.pos, b.IGSTPERCENTAGE, b.SELLERGSTID
       order by b.ORIGINALGSTPERIOD
";

                string[] nameadvance = new string[] { "gstid" };
                object[] valueadvance = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, nameadvance, valueadvance);
                GSTR1AdvanceDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1AdvanceDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 SOLVOFEN SUMMARY
                // Commodity-code summary from THSNSUMMARY for HSNSUMMARYCATEGORY 1. The
                // parentheses around the amounts do no aggregation, so each stored row passes
                // through unchanged, with num taken from its slno. The result becomes solvofen.
                List<GSTR1HSNSUMDTO> GSTR1HSNSUMDTO = new List<GSTR1HSNSUMDTO>();
                SQLQuery = @"select
         b.slno as num,
         b.HSNSACCODE as solvofen_sc,
         b.description as des_c,
        b.uom as uqc,
       b.totalquantity as qty,
       b.totalvalue as val,
          ( b.TAXABLEVALUE)  as txval,
       (b.IGSTAMOUNT) as iamt,
       (b.taxrate) as rt,
       (b.CGSTAMOUNT) as camt,
       ( b.sGSTAMOUNT) as samt,
       (b.CESSAMOUNT) as csamt,
              b.SELLERGSTID as GSTId
       from MGST a,THSNSUMMARY b
       where 1=1
             and a.GSTId=b.SELLERGSTID
             and b.HSNSUMMARYCATEGORY in(1)
              and a.GSTId=:gstid 
";

                string[] nameadvancehsn = new string[] { "gstid" };
                object[] valueadvancehsn = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, nameadvancehsn, valueadvancehsn);
                GSTR1HSNSUMDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1HSNSUMDTO>(SQLQuery, LoginDTO);

                #endregion

                #region GSTR-1 NUMBER SUMMARY
                // Document-number summary from TGSTNUMBERSUMMARY for GSTDOCUMENTCATEGORY 1. Each
                // stored row keeps its from/to numbers, totals, cancellations and net count, and
                // num is the literal 1. The result becomes num.
                List<GSTR1NUMSUMTO> GSTR1NUMSUMTO = new List<GSTR1NUMSUMTO>();
                SQLQuery = @"select
            1 as num,
            b.gstdocumentnature as doc_typ,
            b.DOCUMENTNAME as doc_num,
            b.FROMNUMBER as fro_m,
            b.TONUMBER as t_o,
            b.TOTALNUMBER as totnum,
            b.NUMBEROFCANCEL as cancel,
            b.NETNUMBER as net_issue,
                b.SELLERGSTID as GSTId
            from MGST a,TGSTNUMBERSUMMARY b
            where 1=1
                and a.GSTId=b.SELLERGSTID
                and b.GSTDOCUMENTCATEGORY in(1)
                and a.GSTId=:gstid
";

                string[] GSTR1NUMSUMTO1 = new string[] { "gstid" };
                object[] GSTR1NUMSUMTO2 = new object[] { gstid };
                SQLQuery = commonFunctionFrameDAL.ChangedByNamedParam(SQLQuery, GSTR1NUMSUMTO1, GSTR1NUMSUMTO2);
                GSTR1NUMSUMTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1NUMSUMTO>(SQLQuery, LoginDTO);
               
                #endregion
                #region GSTR 1 MERGE
                // Merge step. Each loop walks the head rows, filters one result list by that row's
                // GSTId, and stores a list on head row 0. Row 0 is the only row serialized
                // afterwards. The head query is restricted to a single gstid, so when it returns
                // one row each loop runs once.
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReturnDTO> return2 = GSTR1ReturnDTO.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].return2 = return2;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv = GSTR1ReportRevereseDTO.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv = inv;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> invn = GSTR1ReportRevereseDTOREVERSE.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].invn = GSTR1ReportRevereseDTOREVERSE;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportETINSummaryDTO> etinsum = GSTR1ReportETINSummaryDTO.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].etinsum = etinsum;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv5a = GSTR1ReportRevereseDTO5A.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv5a = inv5a;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv5b = GSTR1ReportRevereseDTO5B.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv5b = inv5b;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv6a = GSTR1ReportRevereseDTO6A.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv6a = inv6a;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv6b  = GSTR1ReportRevereseDTO6B.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv6b = inv6b;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv6c = GSTR1ReportRevereseDTO6C.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv6c = inv6c;
                }
                // The region 7 list and the 8 A1, 8 B1 and 8B2 lists are attached as inv7a1,
                // inv7a2, inv7b1 and inv7b2, in that order.
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1Section7SummaryDTO> inv7a1 = GSTR1Section7SummaryDTO.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv7a1 = GSTR1Section7SummaryDTO;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1Section7SummaryDTO> inv7a2 = GSTR1Section7SummaryDTOA1.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv7a2 = GSTR1Section7SummaryDTOA1;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1Section7SummaryDTO> inv7b1 = GSTR1Section7SummaryDTOB1.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv7b1 = GSTR1Section7SummaryDTOB1;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1Section7SummaryDTO> inv7b2 = GSTR1Section7SummaryDTOB2.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv7b2 = GSTR1Section7SummaryDTOB2;
                }
                // gstr18 holds the summary rows whose GSTId equals the head row's, which is the
                // same id the summary query filtered on.
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1SummaryDTO> gstr18  = GSTR1SummaryDTO.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].gstr18 = gstr18;
                }
                // The 9A, 9B and 9C invoice lists are attached as inv9a, inv9b and inv9c.
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv9a = GSTR1ReportRevereseDTO9A.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv9a = GSTR1ReportRevereseDTO9A;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv9b = GSTR1ReportRevereseDTO9B.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv9b= GSTR1ReportRevereseDTO9B;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1ReportRevereseDTO> inv9c = GSTR1ReportRevereseDTO9C.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv9c = GSTR1ReportRevereseDTO9C;
                }
                // The four original-invoice totals from regions 10A1 to 10B2 are attached as
                // inv10a1 to inv10b2.
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1OriginalInvoiceDTO> inv10a1 = GSTR1OriginalInvoiceDTO10A1.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv10a1 = GSTR1OriginalInvoiceDTO10A1;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1OriginalInvoiceDTO> inv10a2 = GSTR1OriginalInvoiceDTO10A2.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv10a2 = GSTR1OriginalInvoiceDTO10A2;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1OriginalInvoiceDTO> inv10b1 = GSTR1OriginalInvoiceDTO10B1.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv10b1 = GSTR1OriginalInvoiceDTO10B1;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1OriginalInvoiceDTO> inv10b2 = GSTR1OriginalInvoiceDTO10B2.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].inv10b2 = GSTR1OriginalInvoiceDTO10B2;
                }
                // Advance totals go to adv, the commodity summary to solvofen and the
                // document-number summary to num. These are the last three report fields filled.
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1AdvanceDTO> adv  = GSTR1AdvanceDTO.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].adv = GSTR1AdvanceDTO;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1HSNSUMDTO> solvofen  = GSTR1HSNSUMDTO.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].solvofen = GSTR1HSNSUMDTO;
                }
                for (int i = 0; i < GSTR1ReportHeadDTO.Count; i++)
                {
                    List<GSTR1NUMSUMTO> num = GSTR1NUMSUMTO.FindAll(item => item.GSTId == GSTR1ReportHeadDTO[i].GSTId);
                    GSTR1ReportHeadDTO[0].num = GSTR1NUMSUMTO;
                }
                #endregion
                // Only the first head row, with every list attached, is turned into the returned
                // text. The earlier count check guarantees that index 0 exists.
                jsonData = commonFunctionFrameDAL.SerializeJosn(GSTR1ReportHeadDTO[0]);


                // Commit happens after serialization, so a failure while serializing still reaches
                // the catch block and rolls back instead of committing.
                genericLazyLoadingFrameDAL.Commit();
                return jsonData;
            }
            catch (Exception ex)
            {
                // Null only when the failure happened before the data-access object was created,
                // which can only be inside the criteria loop.
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }

                // After the rollback the caller receives the exception that was caught, including
                // the NotFoundException raised for a missing or unknown gstid.
                throw ex;
            }
            finally
            {
                // Runs on both the return path and the throw path. It only clears the two local
                // references and performs no commit or rollback of its own.
                commonFunctionFrameDAL = null;
                genericLazyLoadingFrameDAL = null;
            }
        }
        #endregion
    }

    #endregion
}
