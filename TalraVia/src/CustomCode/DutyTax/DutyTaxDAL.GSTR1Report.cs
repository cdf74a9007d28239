/*
 * Builds one nested report object for a single GSTId taken from the caller's criteria and returns
 * it as a serialized string. GetGSTR1Report first reads the header row from MGST, then runs a
 * series of flat queries over the MGST and TGSTOUTWARD join, one list per report section and per
 * nesting level, each bound to the criterion's gstid. After checking that a header row exists, it
 * joins the flat lists together by position: the i-th row of a parent list gets the i-th row of
 * each of its child lists. Five further sections are queried inside a loop over the header rows,
 * using each row's own GSTId. Every section is hung on GSTDTOs[0], which is serialized, and the
 * session is committed on success or rolled back before the exception is rethrown.
 */
#region Namespace(s)

using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.DTO.GSTR;
using System.Linq;





#endregion

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL:IDutyTaxDAL
    {

        #region MonthlyReport_Group


        /// <summary>
        /// Returns the serialized report for the GSTId named in the first criteria section.
        /// FirstNumber and MaxResult reach only the header query; every section query passes -1 for
        /// both. LoginDTO is handed to the session constructor and to every query. A
        /// NotFoundException is thrown when CriteriaDTO is null or when no header row comes back.
        /// Any other exception raised while querying or assembling is passed on after the session
        /// is rolled back.
        /// </summary>
        public string GetGSTR1Report(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {

            #region Declaration Section
            // A new helper is created on every call. It is used for named-parameter substitution
            // before each query and for serialization at the end, and the finally block clears the
            // reference.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            // Starts as null so the catch block can tell whether the session was ever created. The
            // session is only built after the criteria have been read, so a failure during that
            // reading skips Rollback.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            string Query, gstid, Sec5; string Sec5a;
            #endregion



            try
            {

                Query = " ";
                // gstid stays at this initial value unless a "gstid" criterion is found. Sec5 and
                // Sec5a start at "0" so that both hold a value even when the criteria do not
                // supply those fields.
                gstid = ""; Sec5 = "0";Sec5a="0";

                // This check runs before SectionCriteriaList is indexed. The exception it throws
                // reaches the catch block while GenericLazyLoadingFrameDAL is still null, so no
                // rollback is attempted.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only SectionCriteriaList[0] is scanned, so the list must have at least one
                // entry, and any later sections are ignored. Both sides of each comparison are
                // lowered, so "GSTID" and "GstId" both match. When a field name appears twice, the
                // later entry's value wins. A null FieldName throws at ToLower, and that exception
                // goes through the catch block.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "gstid".ToLower())
                    {
                       // Convert.ToString on an object does not throw for a null FieldValue. The
                       // value is kept as text and goes unchanged into the named-parameter helper
                       // below.
                       gstid= Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "section5".ToLower())
                    {
                        Sec5 = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "section5a".ToLower())
                    {
                        Sec5a = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                 
                // Every query, the Commit and the Rollback in this method go through this one
                // session instance. Creating it after the criteria loop means a malformed criteria
                // list never opens a session.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                string strJson = "";
                // The header query returns gstin, gt, a constant fp column and GSTId. GSTId has to
                // be selected because each later FindAll matches child rows on it. The "where 1=1"
                // lets every condition start with "and".
                Query = @"select
		        a.GSTIN as gstin,
	         --    a.Name as GSTName,
	         --    a.GSTStateCode as GSTStateCode,
		        a.PreviousTurnOver as gt ,
		        '' as fp ,
	         --    a.IsComposite as IsComposite,
	           a.GSTId as GSTId
	        from MGST a
	        where 1=1
		        and a.GSTId=:gstid
" ;
                // Names and values are paired by position. The single name "gstid" corresponds to
                // the ":gstid" placeholder in the query text.
                string[] aFieldNames = { "gstid" };
                Object[] aFieldValues = { gstid };
                // The text returned by ChangedByNamedParam replaces the template, and that
                // returned text is what gets executed.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames, aFieldValues);
                // This is the only query that applies the caller's paging values. If MaxResult
                // cuts the header rows to zero, the check further down throws even when matching
                // rows exist.
                IList<GSTDTO> GSTDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTDTO>(Query, LoginDTO, FirstNumber, MaxResult, null);
                List<GSTOUTTINDTO> GSTOUTTINDTOs = new List<GSTOUTTINDTO>();
                #region GSTOUTTINDTOs


                // These are the parent rows of the b2b section, one per TGSTOUTWARD row whose
                // SELLERGSTID equals the criterion. Every section query below uses this same join
                // and filter, so on unchanged data each flat list has one row per matching outward
                // row. GSTId is returned for the FindAll at the assembly stage.
                Query = @"select
                b.CUSTOMERGSTIN as ctin,
                b.SELLERGSTID as GSTId
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
";
                string[] aFieldNames1 = { "gstid" };
                Object[] aFieldValues1 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames1, aFieldValues1);
                // Passes -1 for both paging values instead of the caller's FirstNumber and
                // MaxResult. The same pattern repeats in every section query that follows.
                GSTOUTTINDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTOUTTINDTO>(Query, LoginDTO, -1, -1, null);




                #endregion

                List<GSTOUTInvoiceDTO> GSTOUTInvoiceDTOs = new List<GSTOUTInvoiceDTO>();

                #region GSTOUTInvoiceDTO
                // CONVERT style 105 renders dates as day-month-year separated by hyphens, for
                // example 05-11-YYYY. The same style is used for every date in this method. Rows
                // are left in the same unsorted order as the parent and amount rows.
                Query = @"select
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 )  as idt,
               b.INVOICEVALUE as val,
               b.pos as pos,
               '' as inv_typ,
               case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
               b.ecomgstin as etin
            --    b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
            --  order by  b.ecomgstin
";
                string[] aFieldNames3 = { "gstid" };
                Object[] aFieldValues3 = { gstid };
                // Each later section query rebuilds a name and value array with the same contents
                // before substituting.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames3, aFieldValues3);
                GSTOUTInvoiceDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTOUTInvoiceDTO>(Query, LoginDTO, -1, -1, null);



                #endregion

                List<GSTOUTAmountDTO> GSTOUTAmountDTOs = new List<GSTOUTAmountDTO>();

                #region GSTOUTAmountDTO


                // Returns the constant 1 as num for each joined row. This gives the item list one
                // row per outward row, so it can be indexed in step with the invoice list.
                Query = @"select
               1  as num
           from MGST a ,TGSTOUTWARD b
           where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames2 = { "gstid" };
                Object[] aFieldValues2 = { gstid };
                // The arrays passed here are the ones built for the invoice query. Every name
                // array in this method holds "gstid" and every value array holds the same gstid,
                // so the substituted text is the same whichever pair is passed.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames3, aFieldValues3);
                GSTOUTAmountDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTOUTAmountDTO>(Query, LoginDTO, -1, -1, null);


                #endregion



                List<GSTRAmountDetailsDTO> GSTRAmountDetailsDTOs = new List<GSTRAmountDetailsDTO>();

                #region GSTRAmountDetailsDTO


                // These detail figures become itm_det under each b2b item. rt is read from
                // IGSTPERCENTAGE, and camt and samt come from the CGST and SGST amount columns.
                Query = @"select
              b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt
   
          from MGST a ,TGSTOUTWARD b
          where 1=1
             and a.gstid=b.SELLERGSTID 
             and a.gstid=:gstid
";
                string[] aFieldNames4 = { "gstid" };
                Object[] aFieldValues4 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames3, aFieldValues3);
                GSTRAmountDetailsDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTRAmountDetailsDTO>(Query, LoginDTO, -1, -1, null);


                #endregion

                List<GSTRB2BADTO> GSTRB2BADTOs = new List<GSTRB2BADTO>();
                #region GSTRB2BADTO


                // The b2ba parent rows have the same shape and filter as the b2b parents. Their
                // GSTId is matched against the header at assembly time.
                Query = @"select
               b.CUSTOMERGSTIN as ctin,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames5 = { "gstid" };
                Object[] aFieldValues5 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames5, aFieldValues5);
                GSTRB2BADTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTRB2BADTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTRB2BAINVOICEDTO> GSTRB2BAINVOICEDTOs = new List<GSTRB2BAINVOICEDTO>();
                #region GSTRB2BAINVOICEDTO


                // Amended invoices carry the current number and date plus oinum and oidt, taken
                // from the original-invoice columns and formatted with the same date style.
                Query = @"select
                b.INVOICENUMBER as inum,
               CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
                 b.originalINVOICENUMBER as oinum,
               CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 ) as oidt,
                b.INVOICEVALUE as val,
                b.pos as pos,
                '' as inv_typ,
                case when b.isreverse=0 then 'Y' else 'N' end as rchrg,
                b.ecomgstin as etin
             --    b.SELLERGSTID as GSTId
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
             --  order by  b.ecomgstin
";
                string[] aFieldNames7 = { "gstid" };
                Object[] aFieldValues7 = { gstid };
                // The name array from the invoice query is paired here with this query's own value
                // array. Both arrays hold the same contents, so the substitution is unchanged.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames3, aFieldValues7);
                GSTRB2BAINVOICEDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTRB2BAINVOICEDTO>(Query, LoginDTO, -1, -1, null);



                #endregion


                List<GSTR1B2BAAmountDTO> GSTR1B2BAAmountDTOs = new List<GSTR1B2BAAmountDTO>();
                #region GSTR1B2BAAmountDTO



                // This is another constant-1 item row per outward row, used to index the b2ba
                // items in step with the b2ba invoices.
                Query = @"select
            1  as num
        from MGST a ,TGSTOUTWARD b
        where 1=1
           and a.gstid=b.SELLERGSTID 
           and a.gstid=:gstid
";
                string[] aFieldNames8 = { "gstid" };
                Object[] aFieldValues8 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames3, aFieldValues3);
                GSTR1B2BAAmountDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2BAAmountDTO>(Query, LoginDTO, -1, -1, null);



                #endregion


                List<GSTR1B2BAAmountDetailsDTO> GSTR1B2BAAmountDetailsDTOs = new List<GSTR1B2BAAmountDetailsDTO>();
                #region GSTR1B2BAAmountDetailsDTO

                // These detail figures are attached as itm_det to each b2ba item. The column list
                // matches the b2b detail query.
                Query = @"select
              b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt
   
          from MGST a ,TGSTOUTWARD b
          where 1=1
             and a.gstid=b.SELLERGSTID 
             and a.gstid=:gstid
";
                string[] aFieldNames9 = { "gstid" };
                Object[] aFieldValues9 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames3, aFieldValues3);
                GSTR1B2BAAmountDetailsDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2BAAmountDetailsDTO>(Query, LoginDTO, -1, -1, null);


                #endregion

                List<GSTR1B2CLPOSDTO> GSTR1B2CLPOSDTOs = new List<GSTR1B2CLPOSDTO>();
                #region GSTR1B2CLPOSDTO

                // The b2cl parent rows carry only GSTId and pos. FindAll selects on GSTId, and pos
                // is carried along into the output.
                Query = @"select
               b.SELLERGSTID as GSTId,
               b.pos as pos
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames10 = { "gstid" };
                Object[] aFieldValues10 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames3, aFieldValues3);
                GSTR1B2CLPOSDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2CLPOSDTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTR1B2CLINVOICEDTO> GSTR1B2CLINVOICEDTOs = new List<GSTR1B2CLINVOICEDTO>();
                #region GSTR1B2CLINVOICEDTO


                // b2cl invoices omit pos, inv_typ and rchrg. Those columns appear in the b2b
                // invoice query but not here.
                Query = @"select
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
               b.INVOICEVALUE as val,
               b.ecomgstin as etin
            --    b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames11 = { "gstid" };
                Object[] aFieldValues11 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames11, aFieldValues11);
                GSTR1B2CLINVOICEDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2CLINVOICEDTO>(Query, LoginDTO, -1, -1, null);



                #endregion

                List<GSTR1B2BCLAMTDTO> GSTR1B2BCLAMTDTOs = new List<GSTR1B2BCLAMTDTO>();
                #region GSTR1B2BCLAMTDTO


                // This is the constant-1 item row for the b2cl section. There is one row per
                // outward row, indexed in step with the b2cl invoices.
                Query = @"select
                1  as num
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
";
                string[] aFieldNames12 = { "gstid" };
                Object[] aFieldValues12 = { gstid };
                // Passes the name and value arrays from the b2ba item query. Their contents are
                // the same as this query's own arrays.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames8, aFieldValues8);
                GSTR1B2BCLAMTDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2BCLAMTDTO>(Query, LoginDTO, -1, -1, null);

                #endregion



                List<GSTR1B2BCLAMTDTLDTO> GSTR1B2BCLAMTDTLDTOs = new List<GSTR1B2BCLAMTDTLDTO>();
                #region GSTR1B2BCLAMTDTLDTO

                // The b2cl detail rows carry txval, iamt, rt and csamt only, with no camt or samt
                // columns.
                Query = @"select
              b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CESSAMOUNT as csamt
          from MGST a ,TGSTOUTWARD b
          where 1=1
             and a.gstid=b.SELLERGSTID 
             and a.gstid=:gstid
";
                string[] aFieldNames13 = { "gstid" };
                Object[] aFieldValues13 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames13, aFieldValues13);
                GSTR1B2BCLAMTDTLDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2BCLAMTDTLDTO>(Query, LoginDTO, -1, -1, null);


                #endregion


                List<GSTR1B2CLAPOSDTO> GSTR1B2CLAPOSDTOs = new List<GSTR1B2CLAPOSDTO>();
                #region GSTR1B2CLAPOSDTO

                // The b2cla parent rows have the same shape as the b2cl parents: GSTId for
                // matching, and pos for output.
                Query = @"select
               b.SELLERGSTID as GSTId,
               b.pos as pos
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames14 = { "gstid" };
                Object[] aFieldValues14 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames14, aFieldValues14);
                GSTR1B2CLAPOSDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2CLAPOSDTO>(Query, LoginDTO, -1, -1, null);


                #endregion

                List<GSTR1B2CLAINVDTO> GSTR1B2CLAINVDTOs = new List<GSTR1B2CLAINVDTO>();
                #region GSTR1B2CLAINVDTO

                // The b2cla invoices add the original invoice number and date to the b2cl invoice
                // columns.
                Query = @"select
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
               b.originalINVOICENUMBER as oinum,
              CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 ) as oidt,
               b.INVOICEVALUE as val,
               b.ecomgstin as etin
            --    b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames15 = { "gstid" };
                Object[] aFieldValues15 = { gstid };
                // Uses the arrays built for the b2ba invoice query. They hold the same name and
                // gstid, so the result is the same text.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames7, aFieldValues7);
                GSTR1B2CLAINVDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2CLAINVDTO>(Query, LoginDTO, -1, -1, null);


                #endregion
                List<GSTR1B2CLAAmountDTO> GSTR1B2CLAAmountDTOs = new List<GSTR1B2CLAAmountDTO>();
                #region GSTR1B2CLAAmountDTO

                // This is the constant-1 item row for the b2cla section.
                Query = @"select
               1  as num
           from MGST a ,TGSTOUTWARD b
           where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames16 = { "gstid" };
                Object[] aFieldValues16 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames16, aFieldValues16);
                GSTR1B2CLAAmountDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2CLAAmountDTO>(Query, LoginDTO, -1, -1, null);


                #endregion


                List<GSTR1B2CLAAMTDTLDTO> GSTR1B2CLAAMTDTLDTOs = new List<GSTR1B2CLAAMTDTLDTO>();
                #region GSTR1B2CLAAMTDTLDTO

                // The b2cla detail rows use the same four columns as the b2cl detail rows.
                Query = @"select
              b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CESSAMOUNT as csamt

          from MGST a ,TGSTOUTWARD b
          where 1=1
             and a.gstid=b.SELLERGSTID 
             and a.gstid=:gstid
";
                string[] aFieldNames17 = { "gstid" };
                Object[] aFieldValues17 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames17, aFieldValues17);
                GSTR1B2CLAAMTDTLDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2CLAAMTDTLDTO>(Query, LoginDTO, -1, -1, null);

                #endregion

                List<GSTR1CDNRArrayDTO> GSTR1CDNRArrayDTOs = new List<GSTR1CDNRArrayDTO>();
                #region GSTR1CDNRArrayDTO

                // The cdnr parent rows are the customer gstin, a constant cfs column, and GSTId
                // for matching.
                Query = @"select
               b.CUSTOMERGSTIN as ctin,
               '' as cfs,
               b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames18 = { "gstid" };
                Object[] aFieldValues18 = { gstid };
                // Passes the b2ba parent arrays, which carry the same name and value as this
                // query's own arrays.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames5, aFieldValues5);
                GSTR1CDNRArrayDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNRArrayDTO>(Query, LoginDTO, -1, -1, null);


                #endregion

                List<GSTR1CDNNTDTO> GSTR1CDNNTDTOs = new List<GSTR1CDNNTDTO>();
                #region GSTR1CDNNTDTO


                // The note rows take inum, idt, val and pos from the invoice columns. ntty, nt_num
                // and nt_dt are constant literals in the query.
                Query = @"select
              '' as ntty,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
                '' as nt_num,
             '' as nt_dt,
               b.INVOICEVALUE as val,
               b.pos as pos
   
            --    b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames19 = { "gstid" };
                Object[] aFieldValues19 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames19, aFieldValues19);
                GSTR1CDNNTDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNNTDTO>(Query, LoginDTO, -1, -1, null);
                #endregion



                List<GSTR1CDNAMTDTO> GSTR1CDNAMTDTOs = new List<GSTR1CDNAMTDTO>();
                #region GSTR1CDNAMTDTO



                // This is the constant-1 item row for the cdnr notes. There is one per outward
                // row, indexed in step with the note list.
                Query = @"select
               1  as num
           from MGST a ,TGSTOUTWARD b
           where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames20 = { "gstid" };
                Object[] aFieldValues20 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames20, aFieldValues20);
                GSTR1CDNAMTDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNAMTDTO>(Query, LoginDTO, -1, -1, null);


                #endregion


                List<GSTR1CDNAMTDETDTO> GSTR1CDNAMTDETDTOs = new List<GSTR1CDNAMTDETDTO>();
                #region GSTR1CDNAMTDETDTO



                // The cdnr detail rows carry all six amount columns, the same list as the b2b
                // detail query.
                Query = @"select
              b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
              b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt
          from MGST a ,TGSTOUTWARD b
          where 1=1
             and a.gstid=b.SELLERGSTID 
             and a.gstid=:gstid
";
                string[] aFieldNames21 = { "gstid" };
                Object[] aFieldValues21 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames21, aFieldValues21);
                GSTR1CDNAMTDETDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNAMTDETDTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTR1CDNAARRAYDTO> GSTR1CDNAARRAYDTOs = new List<GSTR1CDNAARRAYDTO>();
                #region GSTR1CDNAARRAYDTO

                // The cdnra parent rows have the same shape as the cdnr parents.
                Query = @"select
                b.CUSTOMERGSTIN as ctin,
                 '' as cfs,
                b.SELLERGSTID as GSTId
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
";
                string[] aFieldNames22 = { "gstid" };
                Object[] aFieldValues22 = { gstid };
                // Passes the cdnr parent arrays. Their contents are the same as this query's own
                // arrays.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames18, aFieldValues18);
                GSTR1CDNAARRAYDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNAARRAYDTO>(Query, LoginDTO, -1, -1, null);
                #endregion

                List<GSTR1CDNANTARRAYDTO> GSTR1CDNANTARRAYDTOs = new List<GSTR1CDNANTARRAYDTO>();
                #region GSTR1CDNANTARRAYDTO

                // The amended note rows add ont_num and ont_dt as constant literals, next to the
                // fields of the cdnr note query.
                Query = @"select
               '' as ntty,
                b.INVOICENUMBER as inum,
               CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
                 '' as nt_num,
               '' as nt_dt,
                 '' as ont_num,
               '' as ont_dt,
                b.INVOICEVALUE as val,
                b.pos as pos
             --    b.SELLERGSTID as GSTId
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
";
                string[] aFieldNames23 = { "gstid" };
                Object[] aFieldValues23 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames23, aFieldValues23);
                GSTR1CDNANTARRAYDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNANTARRAYDTO>(Query, LoginDTO, -1, -1, null);
                #endregion

                List<GSTR1CDNAAMTDTO> GSTR1CDNAAMTDTOs = new List<GSTR1CDNAAMTDTO>();
                #region GSTR1CDNAAMTDTO



                // This is the constant-1 item row for the cdnra notes.
                Query = @"select
                1  as num
            from MGST a ,TGSTOUTWARD b
            where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames24 = { "gstid" };
                Object[] aFieldValues24 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames24, aFieldValues24);
                GSTR1CDNAAMTDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNAAMTDTO>(Query, LoginDTO, -1, -1, null);


                #endregion


                List<GSTR1CDNAAMTDTLDTO> GSTR1CDNAAMTDTLDTOs = new List<GSTR1CDNAAMTDTLDTO>();
                #region GSTR1CDNAAMTDTLDTO

                // The cdnra detail rows carry all six amount columns.
                Query = @"select
               b.TAXABLEVALUE  as txval,
               b.IGSTAMOUNT as iamt,
               b.IGSTPERCENTAGE as rt,
               b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
               b.CESSAMOUNT as csamt
           from MGST a ,TGSTOUTWARD b
           where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames25 = { "gstid" };
                Object[] aFieldValues25 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames25, aFieldValues25);
                GSTR1CDNAAMTDTLDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNAAMTDTLDTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTR1CDNURDTO> GSTR1CDNURDTOs = new List<GSTR1CDNURDTO>();
                #region GSTR1CDNURDTO


                // The cdnur rows serve both as the parents matched on GSTId and as the note
                // records. The items hang directly off each row, with no nt layer between them.
                Query = @"select
                 b.SELLERGSTID as GSTId,
               '' as ntty,
                b.INVOICENUMBER as inum,
               CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
                 '' as nt_num,
               '' as nt_dt,
             --     b.ORIGINALNOTENUMBER as ont_num,
             --   CONVERT(VARCHAR(10), b.ORIGINALNOTEDATE , 105 ) as ont_dt,
                b.INVOICEVALUE as val,
                b.pos as pos

             --    b.SELLERGSTID as GSTId
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
";
                string[] aFieldNames26 = { "gstid" };
                Object[] aFieldValues26 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames26, aFieldValues26);
                GSTR1CDNURDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNURDTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTR1CDNURITEMDTO> GSTR1CDNURITEMDTOs = new List<GSTR1CDNURITEMDTO>();
                #region GSTR1CDNURITEMDTO


                // This is the constant-1 item row for cdnur. It is attached as the single entry of
                // each cdnur row's itms.
                Query = @"select
                1  as num
            from MGST a ,TGSTOUTWARD b
            where 1=1
               and a.gstid=b.SELLERGSTID 
            and a.gstid=:gstid
";
                string[] aFieldNames27 = { "gstid" };
                Object[] aFieldValues27 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames27, aFieldValues27);
                GSTR1CDNURITEMDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNURITEMDTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTR1CDNURITEMDTLDTO> GSTR1CDNURITEMDTLDTOs = new List<GSTR1CDNURITEMDTLDTO>();
                #region GSTR1CDNURITEMDTLDTO

                // The cdnur item detail rows carry all six amount columns and become
                // itms[0].itm_det.
                Query = @"select
               b.TAXABLEVALUE  as txval,
               b.IGSTAMOUNT as iamt,
               b.IGSTPERCENTAGE as rt,
               b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
               b.CESSAMOUNT as csamt
           from MGST a ,TGSTOUTWARD b
           where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames28 = { "gstid" };
                Object[] aFieldValues28 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames28, aFieldValues28);
                GSTR1CDNURITEMDTLDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNURITEMDTLDTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTR1CDNURADTO> GSTR1CDNURADTOs = new List<GSTR1CDNURADTO>();
                #region GSTR1CDNURADTO


                // The cdnura rows add ont_num and ont_dt as literals to the cdnur columns. They
                // too carry their items directly.
                Query = @"select
                b.SELLERGSTID as GSTId,
              '' as ntty,
               b.INVOICENUMBER as inum,
              CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
                '' as nt_num,
              '' as nt_dt,
                '' as ont_num,
              '' as ont_dt,
               b.INVOICEVALUE as val,
               b.pos as pos

            --    b.SELLERGSTID as GSTId
           from MGST a ,TGSTOUTWARD b
           where 1=1
               and a.gstid=b.SELLERGSTID 
               and a.gstid=:gstid
";
                string[] aFieldNames29 = { "gstid" };
                Object[] aFieldValues29 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames29, aFieldValues29);
                GSTR1CDNURADTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNURADTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTR1CDNURAITEMDTO> GSTR1CDNURAITEMDTOs = new List<GSTR1CDNURAITEMDTO>();
                #region GSTR1CDNURAITEMDTO


                // This is the constant-1 item row for cdnura.
                Query = @"select
               1  as num
           from MGST a ,TGSTOUTWARD b
           where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames30 = { "gstid" };
                Object[] aFieldValues30 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames30, aFieldValues30);
                GSTR1CDNURAITEMDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNURAITEMDTO>(Query, LoginDTO, -1, -1, null);



                #endregion


                List<GSTR1CDNURAITEMDTLDTO> GSTR1CDNURAITEMDTLDTOs = new List<GSTR1CDNURAITEMDTLDTO>();
                #region GSTR1CDNURAITEMDTLDTO


                // The cdnura item detail rows carry all six amount columns.
                Query = @"select
              b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
              b.sGSTAMOUNT as samt,
              b.CESSAMOUNT as csamt
          from MGST a ,TGSTOUTWARD b
          where 1=1
             and a.gstid=b.SELLERGSTID 
             and a.gstid=:gstid
";
                string[] aFieldNames31 = { "gstid" };
                Object[] aFieldValues31 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames31, aFieldValues31);
                GSTR1CDNURAITEMDTLDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1CDNURAITEMDTLDTO>(Query, LoginDTO, -1, -1, null);

                #endregion

                List<GSTR1B2CSDTO> GSTR1B2CSDTOs = new List<GSTR1B2CSDTO>();
                #region GSTR1B2CSDTO


                // Each b2cs row is a flat record: pos, etin, the amounts and rt, with sply_ty and
                // typ as literals. The assembly step only filters these rows on GSTId and attaches
                // no children.
                Query = @"select
              b.SELLERGSTID as GSTId,
              '' as sply_ty,
              '' as typ,
              b.pos as pos,
              b.ecomgstin as etin,
              b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
              b.CGSTAMOUNT as camt,
              b.CESSAMOUNT as csamt,
              b.sGSTAMOUNT as samt
            --    b.SELLERGSTID as GSTId
          from MGST a ,TGSTOUTWARD b
          where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames32 = { "gstid" };
                Object[] aFieldValues32 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames32, aFieldValues32);
                GSTR1B2CSDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2CSDTO>(Query, LoginDTO, -1, -1, null);


                #endregion


                List<GSTR1B2CSADTO> GSTR1B2CSADTOs = new List<GSTR1B2CSADTO>();
                #region GSTR1B2CSADTO

                // The b2csa rows select the same columns as b2cs, with pos placed before the
                // literal columns. Like b2cs, they are attached flat.
                Query = @"select
              b.SELLERGSTID as GSTId,
              b.pos as pos,
              '' as sply_ty,
              '' as typ,
              b.ecomgstin as etin,
              b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.IGSTPERCENTAGE as rt,
             b.CGSTAMOUNT as camt,
              b.CESSAMOUNT as csamt,
              b.sGSTAMOUNT as samt
            --    b.SELLERGSTID as GSTId
          from MGST a ,TGSTOUTWARD b
          where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames33 = { "gstid" };
                Object[] aFieldValues33 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames33, aFieldValues33);
                GSTR1B2CSADTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1B2CSADTO>(Query, LoginDTO, -1, -1, null);

                #endregion

                List<GSTR1EXPARRAYDTO> GSTR1EXPARRAYDTOs = new List<GSTR1EXPARRAYDTO>();
                #region GSTR1EXPARRAYDTO


                // The CASE turns GSTCATEGORY 5 into 'WPAY' and 6 into 'WOPAY'; any other value
                // falls to the empty literal. For example, a row with GSTCATEGORY 6 yields exp_typ
                // 'WOPAY'.
                Query = @"select
            case when  b.GSTCATEGORY =5 then 'WPAY' when  b.GSTCATEGORY =6 then 'WOPAY' else '' end as exp_typ,
            b.SELLERGSTID as GSTId
        from MGST a ,TGSTOUTWARD b
        where 1=1
            and a.gstid=b.SELLERGSTID 
            and a.gstid=:gstid
";
                string[] aFieldNames34 = { "gstid" };
                Object[] aFieldValues34 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames34, aFieldValues34);
                GSTR1EXPARRAYDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1EXPARRAYDTO>(Query, LoginDTO, -1, -1, null);

                #endregion

                List<GSTR1EXPINVOICEDTO> GSTR1EXPINVOICEDTOs = new List<GSTR1EXPINVOICEDTO>();
                #region GSTR1EXPINVOICEDTO


                // The export invoice rows add sbnum and sbdt from the shipping columns. sbdt is
                // formatted with the same date style as idt.
                Query = @"select
                b.INVOICENUMBER as inum,
                CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
                    b.shippingnumber as sbnum,
                CONVERT(VARCHAR(10), b.shippingdate , 105 ) as sbdt,
                b.INVOICEVALUE as val
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
";
                string[] aFieldNames35 = { "gstid" };
                Object[] aFieldValues35 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames35, aFieldValues35);
                GSTR1EXPINVOICEDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1EXPINVOICEDTO>(Query, LoginDTO, -1, -1, null);

                #endregion


                List<GSTR1EXPAMOUNTDTO> GSTR1EXPAMOUNTDTOs = new List<GSTR1EXPAMOUNTDTO>();
                #region GSTR1EXPAMOUNTDTO


                // The export amount rows carry only txval, iamt and rt. These become the single
                // entry in each export invoice's itms.
                Query = @"select
               b.TAXABLEVALUE  as txval,
               b.IGSTAMOUNT as iamt,
               b.IGSTPERCENTAGE as rt
           from MGST a ,TGSTOUTWARD b
           where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames36 = { "gstid" };
                Object[] aFieldValues36 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames36, aFieldValues36);
                GSTR1EXPAMOUNTDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1EXPAMOUNTDTO>(Query, LoginDTO, -1, -1, null);

                #endregion

                List<GSTR1EXPAARRAYDTO> GSTR1EXPAARRAYDTOs = new List<GSTR1EXPAARRAYDTO>();
                #region GSTR1EXPAARRAYDTO


                // The expa parent rows use the same CASE mapping on GSTCATEGORY as the exp
                // parents.
                Query = @"select
               case when  b.GSTCATEGORY =5 then 'WPAY' when  b.GSTCATEGORY =6 then 'WOPAY' else '' end as exp_typ,
                b.SELLERGSTID as GSTId
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
";
                string[] aFieldNames37 = { "gstid" };
                Object[] aFieldValues37 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames37, aFieldValues37);
                GSTR1EXPAARRAYDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1EXPAARRAYDTO>(Query, LoginDTO, -1, -1, null);
                #endregion

                List<GSTR1EXPAINVOICEDTO> GSTR1EXPAINVOICEDTOs = new List<GSTR1EXPAINVOICEDTO>();
                #region GSTR1EXPAINVOICEDTO

                // The amended export invoices put the original number and date before the current
                // invoice and shipping fields.
                Query = @"select
                 b.ORIGINALINVOICENUMBER as oinum,
               CONVERT(VARCHAR(10), b.ORIGINALINVOICEDATE , 105 ) as oidt,
                b.INVOICENUMBER as inum,
               CONVERT(VARCHAR(10), b.INVOICEDATE , 105 ) as idt,
                 b.shippingnumber as sbnum,
               CONVERT(VARCHAR(10), b.shippingdate , 105 ) as sbdt,
                b.INVOICEVALUE as val
            from MGST a ,TGSTOUTWARD b
            where 1=1
                and a.gstid=b.SELLERGSTID 
                and a.gstid=:gstid
";
                string[] aFieldNames38 = { "gstid" };
                Object[] aFieldValues38 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames38, aFieldValues38);
                GSTR1EXPAINVOICEDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1EXPAINVOICEDTO>(Query, LoginDTO, -1, -1, null);


                #endregion


                List<GSTR1EXPAAMOUNTDTO> GSTR1EXPAAMOUNTDTOs = new List<GSTR1EXPAAMOUNTDTO>();
                #region GSTR1EXPAAMOUNTDTO


                // The expa amount rows carry the same three columns as the exp amount rows.
                Query = @"select
               b.TAXABLEVALUE  as txval,
               b.IGSTAMOUNT as iamt,
               b.IGSTPERCENTAGE as rt
           from MGST a ,TGSTOUTWARD b
           where 1=1
              and a.gstid=b.SELLERGSTID 
              and a.gstid=:gstid
";
                string[] aFieldNames39 = { "gstid" };
                Object[] aFieldValues39 = { gstid };
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames39, aFieldValues39);
                GSTR1EXPAAMOUNTDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1EXPAAMOUNTDTO>(Query, LoginDTO, -1, -1, null);
                #endregion
                #region Validation
                // This check comes after every flat section query has already run. An unknown
                // gstid therefore raises UNID0141 only at this point, and the session is rolled
                // back. It also guarantees that GSTDTOs[0] exists for all the assembly below.
                if (GSTDTOs.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0141);
                }
                #endregion
                #region Assemble Report

                // The header rows drive the selection of b2b parents. Each pass keeps the parents
                // whose GSTId equals that header's GSTId.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTOUTTINDTO> FinalGSTOUTTINDTO = GSTOUTTINDTOs.FindAll(FinalGSTOUTTINDTO => FinalGSTOUTTINDTO.GSTId == GSTDTOs[i].GSTId);
                    // Each pass replaces GSTDTOs[0].b2b. After the loop it holds the matches for
                    // the last header row; with a single header row, those are the criterion's own
                    // parents.
                    GSTDTOs[0].b2b = FinalGSTOUTTINDTO;

                }

                // Children are paired with parents by index, not by key. Example: with b2b = [c0,
                // c1] and invoices [v0, v1, v2], c0 gets inv [v0] and c1 gets inv [v1], and v2 is
                // never attached. Each child list needs at least b2b.Count rows, or the List
                // indexer throws. The catch block then rolls back and rethrows.
                for (int i = 0; i < GSTDTOs[0].b2b.Count; i++)
                {
                    // inv is given a fresh list holding exactly one invoice. The inner loop
                    // therefore runs once, with j equal to 0.
                    GSTDTOs[0].b2b[i].inv = new List<GSTOUTInvoiceDTO>();
                    GSTDTOs[0].b2b[i].inv.Add(GSTOUTInvoiceDTOs[i]);
                    for (int j = 0; j < GSTDTOs[0].b2b[i].inv.Count; j++)
                    {

                        GSTDTOs[0].b2b[i].inv[j].itms = new List<GSTOUTAmountDTO>();
                        // The item is picked with the outer index i, so invoice i gets amount row
                        // i, not a row chosen by j.
                        GSTDTOs[0].b2b[i].inv[j].itms.Add(GSTOUTAmountDTOs[i]);

                        GSTDTOs[0].b2b[i].inv[j].itms[0].itm_det = new GSTRAmountDetailsDTO();
                        // This assignment replaces the object created on the line above. The
                        // detail row at index i ends up as this item's itm_det.
                        GSTDTOs[0].b2b[i].inv[j].itms[0].itm_det = GSTRAmountDetailsDTOs[i];

                    }

                }
                // The b2ba parents are selected the same way as the b2b parents. Each pass
                // overwrites GSTDTOs[0].b2ba.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTRB2BADTO> FINALGSTRB2BADTO = GSTRB2BADTOs.FindAll(FINALGSTRB2BADTO => FINALGSTRB2BADTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].b2ba = FINALGSTRB2BADTO;

                }
                // The b2ba invoices, items and details are attached by the same index pairing as
                // b2b. The b2ba invoice, item and detail lists must each hold at least b2ba.Count
                // rows.
                for (int i = 0; i < GSTDTOs[0].b2ba.Count; i++)
                {
                    GSTDTOs[0].b2ba[i].inv = new List<GSTRB2BAINVOICEDTO>();
                    GSTDTOs[0].b2ba[i].inv.Add(GSTRB2BAINVOICEDTOs[i]);
                    for (int j = 0; j < GSTDTOs[0].b2ba[i].inv.Count; j++)
                    {

                        GSTDTOs[0].b2ba[i].inv[j].itms = new List<GSTR1B2BAAmountDTO>();
                        GSTDTOs[0].b2ba[i].inv[j].itms.Add(GSTR1B2BAAmountDTOs[i]);

                        GSTDTOs[0].b2ba[i].inv[j].itms[0].itm_det = new GSTR1B2BAAmountDetailsDTO();
                        GSTDTOs[0].b2ba[i].inv[j].itms[0].itm_det = GSTR1B2BAAmountDetailsDTOs[i];


                    }

                }
                // The b2cl parents are selected by GSTId. The last header row's matches remain in
                // GSTDTOs[0].b2cl.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1B2CLPOSDTO> FinalGSTRB2CLDTO = GSTR1B2CLPOSDTOs.FindAll(FinalGSTRB2CLDTO => FinalGSTRB2CLDTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].b2cl = FinalGSTRB2CLDTO;

                }
                // The b2cl invoices, items and details are attached by index i. Each b2cl invoice
                // gets exactly one item with its detail.
                for (int i = 0; i < GSTDTOs[0].b2cl.Count; i++)
                {
                    GSTDTOs[0].b2cl[i].inv = new List<GSTR1B2CLINVOICEDTO>();
                    GSTDTOs[0].b2cl[i].inv.Add(GSTR1B2CLINVOICEDTOs[i]);
                    for (int j = 0; j < GSTDTOs[0].b2cl[i].inv.Count; j++)
                    {

                        GSTDTOs[0].b2cl[i].inv[j].itms = new List<GSTR1B2BCLAMTDTO>();
                        GSTDTOs[0].b2cl[i].inv[j].itms.Add(GSTR1B2BCLAMTDTOs[i]);

                        GSTDTOs[0].b2cl[i].inv[j].itms[0].itm_det = new GSTR1B2BCLAMTDTLDTO();
                        GSTDTOs[0].b2cl[i].inv[j].itms[0].itm_det = GSTR1B2BCLAMTDTLDTOs[i];

                    }

                }
                // The b2cla parents are selected by GSTId into GSTDTOs[0].b2cla.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1B2CLAPOSDTO> FinalGSTRB2CLADTO = GSTR1B2CLAPOSDTOs.FindAll(FinalGSTRB2CLADTO => FinalGSTRB2CLADTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].b2cla = FinalGSTRB2CLADTO;

                }
                // The b2cla invoices, items and details are attached by index i from their own
                // flat lists.
                for (int i = 0; i < GSTDTOs[0].b2cla.Count; i++)
                {
                    GSTDTOs[0].b2cla[i].inv = new List<GSTR1B2CLAINVDTO>();
                    GSTDTOs[0].b2cla[i].inv.Add(GSTR1B2CLAINVDTOs[i]);
                    for (int j = 0; j < GSTDTOs[0].b2cl[i].inv.Count; j++)
                    {

                        GSTDTOs[0].b2cla[i].inv[j].itms = new List<GSTR1B2CLAAmountDTO>();
                        GSTDTOs[0].b2cla[i].inv[j].itms.Add(GSTR1B2CLAAmountDTOs[i]);

                        GSTDTOs[0].b2cla[i].inv[j].itms[0].itm_det = new GSTR1B2CLAAMTDTLDTO();
                        GSTDTOs[0].b2cla[i].inv[j].itms[0].itm_det = GSTR1B2CLAAMTDTLDTOs[i];

                    }

                }
                // The cdnr parents are selected by GSTId into GSTDTOs[0].cdnr.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1CDNRArrayDTO> FinalGSTRCDNDTO = GSTR1CDNRArrayDTOs.FindAll(FinalGSTRCDNDTO => FinalGSTRCDNDTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].cdnr = FinalGSTRCDNDTO;

                }

                // Notes take the place of invoices here: each cdnr row gets nt holding note row i.
                // That note holds one item row i, whose itm_det is detail row i.
                for (int i = 0; i < GSTDTOs[0].cdnr.Count; i++)
                {
                    GSTDTOs[0].cdnr[i].nt = new List<GSTR1CDNNTDTO>();
                    GSTDTOs[0].cdnr[i].nt.Add(GSTR1CDNNTDTOs[i]);
                    for (int j = 0; j < GSTDTOs[0].cdnr[i].nt.Count; j++)
                    {

                        GSTDTOs[0].cdnr[i].nt[j].itms = new List<GSTR1CDNAMTDTO>();
                        GSTDTOs[0].cdnr[i].nt[j].itms.Add(GSTR1CDNAMTDTOs[i]);

                        GSTDTOs[0].cdnr[i].nt[j].itms[0].itm_det = new GSTR1CDNAMTDETDTO();
                        GSTDTOs[0].cdnr[i].nt[j].itms[0].itm_det = GSTR1CDNAMTDETDTOs[i];


                    }

                }
                // The cdnra parents are selected by GSTId into GSTDTOs[0].cdnra.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1CDNAARRAYDTO> FinalGSTRCDNADTO = GSTR1CDNAARRAYDTOs.FindAll(FinalGSTRCDNADTO => FinalGSTRCDNADTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].cdnra = FinalGSTRCDNADTO;

                }
                // The cdnra notes, items and details are attached by index i, in the same layout
                // as cdnr.
                for (int i = 0; i < GSTDTOs[0].cdnra.Count; i++)
                {
                    GSTDTOs[0].cdnra[i].nt = new List<GSTR1CDNANTARRAYDTO>();
                    GSTDTOs[0].cdnra[i].nt.Add(GSTR1CDNANTARRAYDTOs[i]);
                    for (int j = 0; j < GSTDTOs[0].cdnra[i].nt.Count; j++)
                    {

                        GSTDTOs[0].cdnra[i].nt[j].itms = new List<GSTR1CDNAAMTDTO>();
                        GSTDTOs[0].cdnra[i].nt[j].itms.Add(GSTR1CDNAAMTDTOs[i]);

                        GSTDTOs[0].cdnra[i].nt[j].itms[0].itm_det = new GSTR1CDNAAMTDTLDTO();
                        GSTDTOs[0].cdnra[i].nt[j].itms[0].itm_det = GSTR1CDNAAMTDTLDTOs[i];

                    }

                }
                // The cdnur rows are selected by GSTId into GSTDTOs[0].cdnur.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1CDNURDTO> FinalGSTRCDNURDTO = GSTR1CDNURDTOs.FindAll(FinalGSTRCDNURDTO => FinalGSTRCDNURDTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].cdnur = FinalGSTRCDNURDTO;

                }
                // This level has one layer fewer: itms goes straight onto each cdnur row, holding
                // item row i, and itm_det is set from detail row i.
                for (int i = 0; i < GSTDTOs[0].cdnur.Count; i++)
                {
                    GSTDTOs[0].cdnur[i].itms = new List<GSTR1CDNURITEMDTO>();
                    GSTDTOs[0].cdnur[i].itms.Add(GSTR1CDNURITEMDTOs[i]);

                    GSTDTOs[0].cdnur[i].itms[0].itm_det = new GSTR1CDNURITEMDTLDTO();
                    GSTDTOs[0].cdnur[i].itms[0].itm_det = GSTR1CDNURITEMDTLDTOs[i];
                }





                // The cdnura rows are selected by GSTId into GSTDTOs[0].cdnura.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1CDNURADTO> FinalGSTRCDNURADTO = GSTR1CDNURADTOs.FindAll(FinalGSTRCDNURADTO => FinalGSTRCDNURADTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].cdnura = FinalGSTRCDNURADTO;

                }
                // Items and details are attached straight onto each cdnura row by index i, with no
                // note layer.
                for (int i = 0; i < GSTDTOs[0].cdnura.Count; i++)
                {
                    GSTDTOs[0].cdnura[i].itms = new List<GSTR1CDNURAITEMDTO>();
                    GSTDTOs[0].cdnura[i].itms.Add(GSTR1CDNURAITEMDTOs[i]);

                    GSTDTOs[0].cdnura[i].itms[0].itm_det = new GSTR1CDNURAITEMDTLDTO();
                    GSTDTOs[0].cdnura[i].itms[0].itm_det = GSTR1CDNURAITEMDTLDTOs[i];
                }

                // b2cs is a flat list. Selecting it by GSTId is the whole of its assembly.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1B2CSDTO> FinalGSTRB2CSDTO = GSTR1B2CSDTOs.FindAll(FinalGSTRB2CSDTO => FinalGSTRB2CSDTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].b2cs = FinalGSTRB2CSDTO;

                }
                // b2csa is a flat list and is only filtered by GSTId.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1B2CSADTO> FinalGSTRB2CSADTO = GSTR1B2CSADTOs.FindAll(FinalGSTRB2CSADTO => FinalGSTRB2CSADTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].b2csa = FinalGSTRB2CSADTO;

                }
                // The export parents are selected by GSTId into GSTDTOs[0].exp.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1EXPARRAYDTO> FinalGSTREXPDTO = GSTR1EXPARRAYDTOs.FindAll(FinalGSTREXPDTO => FinalGSTREXPDTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].exp = FinalGSTREXPDTO;

                }
                // Each export parent gets one invoice, and that invoice gets one amount row, both
                // by index i. No itm_det is attached at this level.
                for (int i = 0; i < GSTDTOs[0].exp.Count; i++)
                {
                    GSTDTOs[0].exp[i].inv = new List<GSTR1EXPINVOICEDTO>();
                    GSTDTOs[0].exp[i].inv.Add(GSTR1EXPINVOICEDTOs[i]);
                    for (int j = 0; j < GSTDTOs[0].exp[i].inv.Count; j++)
                    {

                        GSTDTOs[0].exp[i].inv[j].itms = new List<GSTR1EXPAMOUNTDTO>();
                        GSTDTOs[0].exp[i].inv[j].itms.Add(GSTR1EXPAMOUNTDTOs[i]);



                    }

                }

                // The amended export parents are selected by GSTId into GSTDTOs[0].expa.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1EXPAARRAYDTO> FinalGSTREXPADTO = GSTR1EXPAARRAYDTOs.FindAll(FinalGSTREXPADTO => FinalGSTREXPADTO.GSTId == GSTDTOs[i].GSTId);
                    GSTDTOs[0].expa = FinalGSTREXPADTO;

                }
                // Each expa parent gets invoice row i and amount row i, with no itm_det level.
                for (int i = 0; i < GSTDTOs[0].expa.Count; i++)
                {
                    GSTDTOs[0].expa[i].inv = new List<GSTR1EXPAINVOICEDTO>();
                    GSTDTOs[0].expa[i].inv.Add(GSTR1EXPAINVOICEDTOs[i]);
                    for (int j = 0; j < GSTDTOs[0].expa[i].inv.Count; j++)
                    {

                        GSTDTOs[0].expa[i].inv[j].itms = new List<GSTR1EXPAAMOUNTDTO>();
                        GSTDTOs[0].expa[i].inv[j].itms.Add(GSTR1EXPAAMOUNTDTOs[i]);



                    }

                }


                // The item-code summary is queried once per header row, using that row's own GSTId
                // rather than the criterion. Every pass overwrites GSTDTOs[0].solvofen.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    // Each pass starts a new list for this header's item-code rows. The list is
                    // replaced by the query result below.
                    List<GSTR1HSNDATADTO> GSTR1HSNDATADTOs = new List<GSTR1HSNDATADTO>();
                    #region GSTR1HSNDATADTO
                    // Each joined row yields num 1, the item code as solvofen_sc, literal desca
                    // and uqc, a qty of 0.0, and the invoice, taxable and tax amounts. The rows
                    // are not grouped in the query.
                    Query = @"select
           1 as num,
             b.HSNSACCODE  as solvofen_sc,
             '' as desca,
             '' as uqc,
             0.0 as qty,
             b.INVOICEVALUE as val,
            b.TAXABLEVALUE  as txval,
              b.IGSTAMOUNT as iamt,
              b.CGSTAMOUNT as camt,
               b.CESSAMOUNT as csamt,
               b.sGSTAMOUNT as samt
        from MGST a, TGSTOUTWARD b
        where 1=1
            and a.gstid=b.SELLERGSTID
            and a.gstid=:gstid
";
                    string[] aFieldNames40 = { "gstid" };
                    // The value comes from the header row rather than the criterion. Both are the
                    // same when the header query returned the requested gstid.
                    Object[] aFieldValues40 = { GSTDTOs[i].GSTId };
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames40, aFieldValues40);
                    GSTR1HSNDATADTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1HSNDATADTO>(Query, LoginDTO, -1, -1, null);

                    #endregion

                    // The wrapper pairs the header's GSTId with its list of rows under data. This
                    // is the object placed at solvofen.
                    GSTR1HSNDTO GSTR1HSNDTO = new GSTR1HSNDTO();
                    GSTR1HSNDTO.GSTId = GSTDTOs[i].GSTId;
                    GSTR1HSNDTO.data = GSTR1HSNDATADTOs;

                    GSTDTOs[0].solvofen = GSTR1HSNDTO;
                }

                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    // The nil section is queried per header row, using that row's GSTId, in the
                    // same way as the item-code summary.
                    List<GSTR1NILDATADTO> GSTR1NILDATADTOs = new List<GSTR1NILDATADTO>();
                    #region GSTR1NILDATADTO

                    // sply_ty is a literal. expt_amt, nil_amt and ngsup_amt are taken from the
                    // IGST, CGST and SGST amount columns, one row per outward row.
                    Query = @"select
            ''  as sply_ty,
               b.IGSTAMOUNT as expt_amt,
               b.CGSTAMOUNT as nil_amt,
                b.SGSTAMOUNT as ngsup_amt
        from MGST a ,TGSTOUTWARD b
        where 1=1
            and a.gstid=b.SELLERGSTID 
            and a.gstid=:gstid
";
                    string[] aFieldNames41 = { "gstid" };
                    Object[] aFieldValues41 = { GSTDTOs[i].GSTId };
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames41, aFieldValues41);
                    GSTR1NILDATADTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1NILDATADTO>(Query, LoginDTO, -1, -1, null);


                    #endregion

                    GSTR1NILDTO GSTR1NILDTO = new GSTR1NILDTO();
                    GSTR1NILDTO.GSTId = GSTDTOs[i].GSTId;
                    GSTR1NILDTO.inv = GSTR1NILDATADTOs;

                    // Each pass replaces GSTDTOs[0].nil. The wrapper from the last header row is
                    // the one that stays.
                    GSTDTOs[0].nil = GSTR1NILDTO;
                }


                // The txpd section is queried per header row, using its GSTId.
                for (int i = 0; i < GSTDTOs.Count; i++)

                {
                    List<GSTR1TXPDDATADTO> GSTR1TXPDDATADTOs = new List<GSTR1TXPDDATADTO>();
                    #region GSTR1TXPDDATADTO

                    // ad_amt is read from TAXABLEVALUE and rt from IGSTPERCENTAGE. sply_ty is a
                    // literal.
                    Query = @"select
            b.pos  as pos,
                '' as sply_ty,
                b.IGSTPERCENTAGE as rt,
                b.TAXABLEVALUE  as ad_amt,
                b.IGSTAMOUNT as iamt,
                b.CGSTAMOUNT as camt,
                    b.sGSTAMOUNT as samt,
                b.CESSAMOUNT as csamt
        from MGST a, TGSTOUTWARD b
        where 1=1
            and a.gstid=b.SELLERGSTID
            and a.gstid=:gstid
";
                    string[] aFieldNames42 = { "gstid" };
                    Object[] aFieldValues42 = { GSTDTOs[i].GSTId };
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames42, aFieldValues42);
                    GSTR1TXPDDATADTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1TXPDDATADTO>(Query, LoginDTO, -1, -1, null);

                    #endregion

                    GSTR1TXPDDTO GSTR1TXPDDTO = new GSTR1TXPDDTO();
                    GSTR1TXPDDTO.GSTId = GSTDTOs[i].GSTId;
                    GSTR1TXPDDTO.inter = GSTR1TXPDDATADTOs;

                    // The wrapper keeps the rows under inter. Each pass overwrites
                    // GSTDTOs[0].txpd.
                    GSTDTOs[0].txpd = GSTR1TXPDDTO;
                }


                // The at section is queried per header row. It selects the same column set as
                // txpd.
                for (int i = 0; i < GSTDTOs.Count; i++)
                {
                    List<GSTR1ATDATADTO> GSTR1ATDATADTOs = new List<GSTR1ATDATADTO>();
                    #region GSTWAtreceiveddetailsdto

                    Query = @"select
            b.pos  as pos,
             '' as sply_ty,
             b.IGSTPERCENTAGE as rt,
              b.TAXABLEVALUE  as ad_amt,
               b.IGSTAMOUNT as iamt,
               b.CGSTAMOUNT as camt,
               b.sGSTAMOUNT as samt,
               b.CESSAMOUNT as csamt
        from MGST a ,TGSTOUTWARD b
        where 1=1
            and a.gstid=b.SELLERGSTID 
            and a.gstid=:gstid
";
                    string[] aFieldNames43 = { "gstid" };
                    Object[] aFieldValues43 = { GSTDTOs[i].GSTId };
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames43, aFieldValues43);
                    GSTR1ATDATADTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ATDATADTO>(Query, LoginDTO, -1, -1, null);

                    #endregion

                    // The same local name is declared again in the next loop. Each declaration
                    // lives in its own loop body, so the two do not clash.
                    GSTR1ATDTO GSTWAtreceiveddetailsdto = new GSTR1ATDTO();
                    GSTWAtreceiveddetailsdto.GSTId = GSTDTOs[i].GSTId;
                    GSTWAtreceiveddetailsdto.inter = GSTR1ATDATADTOs;

                    // Each pass overwrites GSTDTOs[0].at, so the last header row's wrapper is the
                    // one that remains.
                    GSTDTOs[0].at = GSTWAtreceiveddetailsdto;
                }


                // The ata section is queried per header row, with the same column set as at and
                // txpd.
                for (int i = 0; i < GSTDTOs.Count; i++)
                {
                    List<GSTR1ATADATADTO> GSTR1ATADATADTOs = new List<GSTR1ATADATADTO>();
                    #region GSTWAtreceiveddetailsdto

                    Query = @"select
            b.pos  as pos,
             '' as sply_ty,
             b.IGSTPERCENTAGE as rt,
              b.TAXABLEVALUE  as ad_amt,
               b.IGSTAMOUNT as iamt,
               b.CGSTAMOUNT as camt,
                 b.sGSTAMOUNT as samt,
               b.CESSAMOUNT as csamt
        from MGST a ,TGSTOUTWARD b
        where 1=1
            and a.gstid=b.SELLERGSTID 
            and a.gstid=:gstid
";
                    string[] aFieldNames44 = { "gstid" };
                    Object[] aFieldValues44 = { GSTDTOs[i].GSTId };
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, aFieldNames44, aFieldValues44);
                    GSTR1ATADATADTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR1ATADATADTO>(Query, LoginDTO, -1, -1, null);

                    #endregion

                    GSTR1ATADTO GSTWAtreceiveddetailsdto = new GSTR1ATADTO();
                    GSTWAtreceiveddetailsdto.GSTId = GSTDTOs[i].GSTId;
                    GSTWAtreceiveddetailsdto.inter = GSTR1ATADATADTOs;

                    // Each pass overwrites GSTDTOs[0].ata.
                    GSTDTOs[0].ata = GSTWAtreceiveddetailsdto;
                }

                #endregion


                // Only GSTDTOs[0] is serialized. Every section was attached to that row, so any
                // further header rows add nothing to the output except through which matches they
                // left behind.
                strJson = CommonFunctionFrameDAL.SerializeJosn(GSTDTOs[0]);
                // The commit comes after serialization and before the return. If Commit throws,
                // the catch block rolls back and rethrows, and no string is returned.
                GenericLazyLoadingFrameDAL.Commit();
                return strJson;

            }
            catch (Exception e)
            {

                // The session is null when the failure came before it was created, for example
                // with null criteria or an empty criteria section.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                
                // The same exception object goes back to the caller after the rollback, so
                // NotFoundException keeps its type.
                throw e;

            }
            finally
            {
                // Runs on both the success and the failure path. It clears both references after
                // the return value or the exception has been decided.
                CommonFunctionFrameDAL = null;
                GenericLazyLoadingFrameDAL = null;

            }


        }
        #endregion
    }
}
