/*
 * Builds a JSON report for one GST registration and one period by running a fixed series of SQL
 * aggregations and packing the results into a head DTO. The registration id and period are read
 * from the first criteria section. One head row is loaded from MGST, and the code fails if there
 * is none. Then section queries run against TGSTOutward, TGSTInward and TGSTsummary, and each
 * result is filtered by GSTId onto the head. Every query goes through the same named-parameter
 * substitution and the same lazy-loading DAL instance, which is committed after serialization and
 * rolled back on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

//dDAL
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL;
using Evrenia.AdminDAL;

using TalraVia;
using Evrenia.DevadminDAL;


//DTO
using Evrenia.FrameworkDAL.DTO;


using TalraVia.DTO.GSTR3B;

namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        /// <summary>
        /// Returns the serialized first head row, with every section list attached. FirstNumber and
        /// MaxResult apply only to the head query; every section query passes -1, -1 instead. Any
        /// failure is rethrown after a rollback, so callers get an exception rather than a partial
        /// JSON string.
        /// </summary>
        public String GetGSTR3BReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Used for named-parameter substitution on every query and for the final JSON
            // serialization, so it must live for the whole method.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Starts as null so the catch block can tell whether the DAL was ever created before
            // it tries a rollback.
            IGenericLazyLoadingFrameDAL genericBLLLazyLoadingFrameDAL = null;
            String Query, GSTId, GSTPeriod;

        

            try
            {

                //direct query    
                 Query= " ";
                 // These defaults stay in place when the criteria list has no matching field, and
                 // the queries then run with them as they are.
                 GSTId = "";
                 GSTPeriod = "-1";


                 // Checked before anything opens, so this exception reaches the catch with a null
                 // DAL and no rollback is attempted.
                 if (CriteriaDTO == null)
                 {
                     throw new NotFoundException(ExceptionMessages.UNID0077);
                 }
                // Only SectionCriteriaList[0] is scanned, and it must exist. If a field name
                // appears twice, the later entry wins, because each match overwrites the variable.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Both sides are lower-cased, so "GSTId", "gstid" and "GSTID" all match.
                    // FieldValue goes through Convert.ToString before it is substituted into the
                    // SQL text.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "gstid".ToLower())
                    {
                        GSTId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "gstperiod".ToLower())
                    {

                        GSTPeriod = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // The one DAL instance that runs every select below and is later committed or
                // rolled back as a unit.
                genericBLLLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                String JosnData="";

                // Head query. It returns the registration's GSTIN and GSTId, and echoes the
                // requested period back as a column so that it appears in the JSON.
                Query = @"select
                     a.GSTIN as gstin,
                     :gstperiod as GSTPeriod,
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

                 // Names and values line up by index: "gstid" pairs with GSTId and "gstperiod"
                 // with GSTPeriod. Every later query repeats this pair.
                 String[] queryName = { "gstid", "gstperiod" };
                 Object[] queryValue = { GSTId, GSTPeriod };
                 // The query that runs is the string returned here, with :gstid and :gstperiod
                 // already replaced. The raw text above is never executed directly.
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName, queryValue);
                 // The caller's paging values apply here. If FirstNumber skips past the only
                 // matching row, the list comes back empty and the next check throws.
                 IList<GSTR3BHEADDTO> GSTR3BHEADDTOs = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery <GSTR3BHEADDTO>
                     (Query, LoginDTO, FirstNumber, MaxResult);

                 // With no head row the section lists would have nothing to attach to and the [0]
                 // access at serialization would fail, so the method stops here instead.
                 if (GSTR3BHEADDTOs.Count == 0)
                 {
                     throw new NotFoundException(ExceptionMessages.UNID0141);
                 }
                //TGSTOutward tax bill - section 3 - Sales Debit Note  - 1, 3, 20

                 List<GSTR3BSECTION3DTO> Section3A = new List<GSTR3BSECTION3DTO>();

                       // Table 3.1.a totals from TGSTOutward. Categories 1, 2, 7, 8 and 3, 20, 21
                       // add their amounts, and 4, 27, 28, 29 subtract them. For example, a
                       // category 1 row with taxable value 1000 and a category 4 row with 200 give
                       // TaxableValue 800. GSTId is the substituted literal, not a column, so the
                       // row always matches the head's id. With no GROUP BY, SQL returns a single
                       // row even when nothing matches.
                       Query = @"select 
               '3.1.a'  Section,
              '' as POS,
              :gstid as GSTId,
               Sum(CASE
                     WHEN A.GSTCATEGORY IN ( 1, 2, 7, 8 ) THEN A.taxableValue
                     WHEN A.GSTCATEGORY IN ( 3, 20, 21 ) THEN a.taxableValue
                     WHEN A.GSTCATEGORY IN ( 4, 27, 28, 29 ) THEN A.TAXABLEVALUE * -1
                     ELSE 0
                   END) TaxableValue,
               Sum(CASE
                     WHEN A.GSTCATEGORY IN ( 1, 2, 7, 8 ) THEN A.IGSTAmount
                     WHEN A.GSTCATEGORY IN ( 3, 20, 21 ) THEN a.IGSTAmount
                     WHEN A.GSTCATEGORY IN ( 4, 27, 28, 29 ) THEN A.IGSTAmount * -1
                     ELSE 0
                   END) IGSTAmount,
               Sum(CASE
                     WHEN A.GSTCATEGORY IN ( 1, 2, 7, 8 ) THEN A.CGSTAmount
                     WHEN A.GSTCATEGORY IN ( 3, 20, 21 ) THEN a.CGSTAmount
                     WHEN A.GSTCATEGORY IN ( 4, 27, 28, 29 ) THEN A.CGSTAmount * -1
                     ELSE 0
                   END) CGSTAmount,
               Sum(CASE
                     WHEN A.GSTCATEGORY IN ( 1, 2, 7, 8 ) THEN A.SGSTAmount
                     WHEN A.GSTCATEGORY IN ( 3, 20, 21 ) THEN a.SGSTAmount
                     WHEN A.GSTCATEGORY IN ( 4, 27, 28, 29 ) THEN A.SGSTAmount * -1
                     ELSE 0
                   END) SGSTAmount,
               Sum(CASE
                     WHEN A.GSTCATEGORY IN ( 1, 2, 7, 8 ) THEN A.CESSAmount
                     WHEN A.GSTCATEGORY IN ( 3, 20, 21 ) THEN a.CESSAmount
                     WHEN A.GSTCATEGORY IN ( 4, 27, 28, 29 ) THEN A.CESSAmount * -1
                     ELSE 0
                   END) CESSAmount
            from   TGSTOutward a
            where  1 = 1
                   AND a.SELLERGSTID in(:gstid)
                   AND a.gstperiod in(:gstperiod)
                   AND ( a.gstcategory IN ( 1, 2, 7, 8 )
                          OR --sales
                         a.gstcategory IN ( 3, 20, 21 )
                          OR --debit
                         a.gstcategory IN ( 4, 28, 29 )
                        )
            --   and a.GSTTransactionType = 1  
";
                 // Built fresh for each query. All of these arrays hold the same two names and the
                 // same two values.
                 String[] queryName1 = { "gstid", "gstperiod" };
                 Object[] queryValue1 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName1, queryValue1);
                 // The assignment replaces the empty list created above with the DAL's result.
                 Section3A = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION3DTO>
                    (Query, LoginDTO, -1, -1);
                //TGSTOutward tax bill - section 3 - Sales Debit Note  - 5,6,9 / 18/19/ 26/27

                 List<GSTR3BSECTION3DTO> Section3B = new List<GSTR3BSECTION3DTO>();

                       // Table 3.1.b from TGSTOutward. Categories 5, 6, 9 and 18, 19 add, and 26,
                       // 27 subtract. Rows allowed by the WHERE list but not named in a CASE
                       // branch, such as 13 or 3, fall to ELSE 0 and add nothing. Example:
                       // category 5 with IGST 180 plus category 26 with IGST 30 gives IGSTAmount
                       // 150.
                       Query = @"select
               '3.1.b' Section,
             '' as POS,
             :gstid as GSTId,
                sum(CASE   WHEN A.GSTCATEGORY IN (5,6,9)       THEN  A.taxableValue 
                      WHEN A.GSTCATEGORY IN  (18,19)       THEN  a.taxableValue  
                          WHEN A.GSTCATEGORY IN  (26,27)       THEN  A.TAXABLEVALUE *-1
                    ELSE 0 END)    TaxableValue,
                sum(CASE   WHEN A.GSTCATEGORY IN (5,6,9)       THEN  A.IGSTAmount 
                      WHEN A.GSTCATEGORY IN  (18,19)       THEN  a.IGSTAmount 
                          WHEN A.GSTCATEGORY IN  (26,27)       THEN  A.IGSTAmount *-1
                    ELSE 0 END)    IGSTAmount, 
                sum(CASE   WHEN A.GSTCATEGORY IN (5,6,9)       THEN  A.cGSTAmount 
                      WHEN A.GSTCATEGORY IN  (18,19)       THEN  a.cGSTAmount 
                          WHEN A.GSTCATEGORY IN  (26,27)       THEN  A.cGSTAmount *-1
                    ELSE 0 END)    CGSTAmount, 
                sum(CASE   WHEN A.GSTCATEGORY IN (5,6,9)       THEN  A.sGSTAmount 
                      WHEN A.GSTCATEGORY IN  (18,19)       THEN  a.sGSTAmount 
                          WHEN A.GSTCATEGORY IN  (26,27)       THEN  A.sGSTAmount *-1
                    ELSE 0 END)    SGSTAmount,  
                sum(CASE   WHEN A.GSTCATEGORY IN (5,6,9)       THEN  A.CESSAmount 
                      WHEN A.GSTCATEGORY IN  (18,19)       THEN  a.CESSAmount 
                          WHEN A.GSTCATEGORY IN  (26,27)       THEN  A.CESSAmount  *-1
                    ELSE 0 END)    CESSAmount   

            from
              TGSTOutward a
            where
               1=1
               and a.sellergstiD in(:gstid)   
               and a.gstperiod in  (:gstperiod)    
               and (
                 a.gstcategory in (5,6,9,13,14,15,16)   or  
                 a.gstcategory in (3,18,19,20,21)   or     
                 a.gstcategory in (4,26,27,28,29)        
                   )	
";
                 String[] queryName2 = { "gstid", "gstperiod" };
                 Object[] queryValue2 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName2, queryValue2);
                 Section3B = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION3DTO>
                    (Query, LoginDTO, -1, -1);


                 //tax bill exempted nil rate" tax bill

                 List<GSTR3BSECTION3DTO> Section3C = new List<GSTR3BSECTION3DTO>();

                       // Table 3.1.C reads TGSTsummary rather than the transaction table.
                       // TaxableValue is nil-rated plus exempted value across summary categories 1
                       // to 4, for example 400 + 100 = 500. The tax columns are fixed at zero
                       // through sum(0.0), so the row keeps the same shape as the other 3.x rows.
                       Query = @"select
              '3.1.C' Section,
           '' as POS,
           :gstid as GSTId,
              sum(a.ValueofNilRateSupply + a.ValueofExempted)      TaxableValue,
           --    sum(a.IGSTAmount)        IGSTAmount,
           --    sum(a.CGSTAmount)        CGSTAmount,
           --    sum(a.SGSTAmount)        SGSTAmount,
           --    sum(a.CESSAmount)        CESSAmount
                sum(0.0)        IGSTAmount,
                sum(0.0)        CGSTAmount,
                sum(0.0)        SGSTAmount,
                sum(0.0)        CESSAmount
           from
             TGSTsummary a
           where
              1=1
              and a.sellergstiD in(:gstid)  
              and a.gstperiod =  (:gstperiod)   
              and  GSTSummaryCategory  in (1,2,3,4)
";
                 String[] queryName3 = { "gstid", "gstperiod" };
                 Object[] queryValue3 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName3, queryValue3);
                 Section3C = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION3DTO>
                    (Query, LoginDTO, -1, -1);

                 //TGSTInward tax bill - credit, credit notes,sales purchase return,
                 List<GSTR3BSECTION3DTO> Section3D = new List<GSTR3BSECTION3DTO>();
                       // Table 3.1.D runs over TGSTinward and filters on receivergstid rather than
                       // sellergstid. Categories 107, 108, 102, 103, 114 and 999 add, and 888
                       // subtracts. For example, 107 with taxable 700 and 888 with 100 give 600.
                       Query = @"select
               '3.1.D' Section,
           '' as POS,
           :gstid as GSTId,
                sum(CASE   WHEN A.GSTCATEGORY IN (107,108,102,103,114)       THEN  A.taxableValue 
                      WHEN A.GSTCATEGORY IN  (999)       THEN  a.taxableValue  
                          WHEN A.GSTCATEGORY IN  (888)       THEN  A.TAXABLEVALUE *-1
                    ELSE 0 END)    TaxableValue,
                sum(CASE   WHEN A.GSTCATEGORY IN (107,108,102,103,114)       THEN  A.IGSTAmount 
                      WHEN A.GSTCATEGORY IN  (999)       THEN  a.IGSTAmount 
                          WHEN A.GSTCATEGORY IN  (888)       THEN  A.IGSTAmount *-1
                    ELSE 0 END)    IGSTAmount, 
                sum(CASE   WHEN A.GSTCATEGORY IN (107,108,102,103,114)       THEN  A.cGSTAmount 
                      WHEN A.GSTCATEGORY IN  (999)       THEN  a.cGSTAmount 
                          WHEN A.GSTCATEGORY IN  (888)       THEN  A.cGSTAmount *-1
                    ELSE 0 END)    CGSTAmount, 
                sum(CASE   WHEN A.GSTCATEGORY IN (107,108,102,103,114)       THEN  A.sGSTAmount 
                      WHEN A.GSTCATEGORY IN  (999)       THEN  a.sGSTAmount 
                          WHEN A.GSTCATEGORY IN  (888)       THEN  A.sGSTAmount *-1
                    ELSE 0 END)    SGSTAmount,  
                sum(CASE   WHEN A.GSTCATEGORY IN (107,108,102,103,114)       THEN  A.CESSAmount 
                      WHEN A.GSTCATEGORY IN  (999)       THEN  a.CESSAmount 
                          WHEN A.GSTCATEGORY IN  (888)       THEN  A.CESSAmount  *-1
                    ELSE 0 END)    CESSAmount  
            from
              TGSTinward  a
            where
               1=1
               and a.receivergstiD in(:gstid)   
               and a.gstperiod in(:gstperiod )  
               and (
                 a.gstcategory in (107,108,102,103,114)   or  
                 a.gstcategory in (999)   or     
                 a.gstcategory in (888)        
           )	
";
                 String[] queryName4 = { "gstid", "gstperiod" };
                 Object[] queryValue4 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName4, queryValue4);
                 Section3D = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION3DTO>
                    (Query, LoginDTO, -1, -1);

                 List<GSTR3BSECTION3DTO> Section3E = new List<GSTR3BSECTION3DTO>();

                       // Table 3.1.E totals ValueofNonGST from TGSTsummary with the same filter as
                       // 3.1.C. The tax columns are literal 0.0 here, not sums, so the zeros come
                       // straight from the select list.
                       Query = @"select
              '3.1.E' Section,
           :gstid as GSTId,
              sum(a.ValueofNonGST)     TaxableValue,
           '' as POS,
              0.0       IGSTAmount,
              0.0         CGSTAmount,
              0.0       SGSTAmount,
              0.0        CESSAmount
           from
             TGSTsummary a
           where
              1=1
              and a.sellergstiD in(:gstid)  
              and a.gstperiod in(:gstperiod)  
              and  GSTSummaryCategory  in (1,2,3,4)
";
                 String[] queryName5 = { "gstid", "gstperiod" };
                 Object[] queryValue5 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName5, queryValue5);
                 Section3E = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION3DTO>
                    (Query, LoginDTO, -1, -1);



                //tax bill unregistered

                List<GSTR3BSECTION3DTO> Section3A2 = new List<GSTR3BSECTION3DTO>();
                       // Table 3.2.A from category 2 outward rows. GROUP BY pos gives one row per
                       // place of supply, so the list can hold several rows, or none when nothing
                       // matches, unlike the ungrouped 3.1 queries.
                       Query = @"select
                  '3.2.A' Section,
               :gstid as GSTId,
                  a.pos as POS,  
                  sum(a.taxableValue)      TaxableValue,
                  sum(a.IGSTAmount)        IGSTAmount,
                  sum(a.CGSTAmount)        CGSTAmount,
                  sum(a.SGSTAmount)        SGSTAmount,
                  sum(a.CESSAmount)        CESSAmount
               from
                 TGSTOutward a
               where
                  1=1
                  and a.SELLERgstiD = (:gstid) 
                  and a.gstperiod =  (:gstperiod) 
                  and a.gstcategory in (2)  
 
               group by 
                  a.pos
";
                 String[] queryName6 = { "gstid", "gstperiod" };
                 Object[] queryValue6 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName6, queryValue6);
                 Section3A2 = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION3DTO>
                    (Query, LoginDTO, -1, -1);


                List<GSTR3BSECTION3DTO> Section3B2 = new List<GSTR3BSECTION3DTO>();
                        // Table 3.2.B has the same shape as 3.2.A but covers category 10: one
                        // summed row per pos, and an empty list when there are no such rows.
                        Query = @"select
              '3.2.B' Section,
              a.pos as POS,  
           :gstid as GSTId,
              sum(a.taxableValue)      TaxableValue,
              sum(a.IGSTAmount)        IGSTAmount,
              sum(a.CGSTAmount)        CGSTAmount,
              sum(a.SGSTAmount)        SGSTAmount,
              sum(a.CESSAmount)        CESSAmount
           from
             TGSTOutward a
           where
              1=1
              and a.sELLERgstiD in (:gstid)  
              and a.gstperiod in(:gstperiod)   
              and a.gstcategory in (10)  
           group by 
              a.pos
";
                 String[] queryName7 = { "gstid", "gstperiod" };
                 Object[] queryValue7 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName7, queryValue7);
                 Section3B2 = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION3DTO>
                    (Query, LoginDTO, -1, -1);


                 List<GSTR3BSECTION3DTO> Section3C2 = new List<GSTR3BSECTION3DTO>();

                 // Table 3.2.c, the same per-pos grouping, for category 12 outward rows.
                 Query = @"select
              '3.2.c' Section,
              a.pos as POS,  
           :gstid as GSTId,
              sum(a.taxableValue)      TaxableValue,
              sum(a.IGSTAmount)        IGSTAmount,
              sum(a.CGSTAmount)        CGSTAmount,
              sum(a.SGSTAmount)        SGSTAmount,
              sum(a.CESSAmount)        CESSAmount
           from
             TGSTOutward a
           where
              1=1
              and a.sELLERgstiD in(:gstid)       
              and a.gstperiod in(:gstperiod)      
              and a.gstcategory in (12)  
           group by 
              a.pos
";
                 String[] queryName8 = { "gstid", "gstperiod" };
                 Object[] queryValue8 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName8, queryValue8);
                 Section3C2 = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION3DTO>
                    (Query, LoginDTO, -1, -1);

                List<GSTR3BSECTION4DTO> Section4A1 = new List<GSTR3BSECTION4DTO>();

                       // Table 4.a.1 sums the input-credit columns from TGSTInward for categories
                       // 102 and 109. It has no taxable value, so it maps to the section 4 DTO
                       // instead of the section 3 one.
                       Query = @"select 
              '4.a.1' Section, 
           :gstid as GSTId,
              sum(a.IGSTITC)        IGSTITC, 
              sum(a.CGSTitc)        CGSTITC, 
              sum(a.SGSTitc)        SGSTITC, 
              sum(a.CESSitc)        CESSITC 
           from
             TGSTInward a
           where
              1=1 
              and A.RECEIVERgstid in(:gstid) 
              and a.gstperiod in(:gstperiod) 
              and a.gstcategory in (102,109)   
";
                 // Reuses the name and value arrays built for 3.1.E. They hold the same gstid and
                 // gstperiod pair, so the substitution is identical.
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName5, queryValue5);
                 Section4A1 = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION4DTO>
                    (Query, LoginDTO, -1, -1);

                List<GSTR3BSECTION4DTO> Section4A2 = new List<GSTR3BSECTION4DTO>();

                      // Table 4.a.2 holds input-credit sums for category 103 alone.
                      Query = @"select 
          '4.a.2' Section, 
       :gstid as GSTId,
          sum(a.IGSTITC)        IGSTITC, 
          sum(a.CGSTitc)        CGSTITC, 
          sum(a.SGSTitc)        SGSTITC, 
          sum(a.CESSitc)        CESSITC 
       from
         TGSTInward a
       where
          1=1 
          and A.RECEIVERgstid in(:gstid)
          and a.gstperiod in(:gstperiod)  
          and a.gstcategory in (103)  
";
                 String[] queryName10 = { "gstid", "gstperiod" };
                 Object[] queryValue10 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName10, queryValue10);
                 Section4A2 = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION4DTO>
                    (Query, LoginDTO, -1, -1);

                List<GSTR3BSECTION4DTO> Section4A3 = new List<GSTR3BSECTION4DTO>();

                        // Table 4.a.3 holds input-credit sums for categories 107, 108 and 114
                        // together.
                        Query = @"select 
            '4.a.3' Section, 
           :gstid as GSTId,
              sum(a.IGSTITC)        IGSTITC, 
              sum(a.CGSTitc)        CGSTITC, 
              sum(a.SGSTitc)        SGSTITC, 
              sum(a.CESSitc)        CESSITC 
           from
             TGSTInward a
           where
              1=1 
              and A.RECEIVERgstid in(:gstid)
              and a.gstperiod in(:gstperiod)
              and a.gstcategory in (107,108,114)
";
                 String[] queryName11 = { "gstid", "gstperiod" };
                 Object[] queryValue11 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName11, queryValue11);
                 Section4A3 = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION4DTO>
                    (Query, LoginDTO, -1, -1);



                List<GSTR3BSECTION4DTO> Section4A4 = new List<GSTR3BSECTION4DTO>();

                         // Input-credit sums for categories 106 and 110, stored in Section4A4.
                         Query = @"select 
             '4.a.3' Section, 
          :gstid as GSTId,
             sum(a.IGSTITC)        IGSTITC, 
             sum(a.CGSTitc)        CGSTITC, 
             sum(a.SGSTitc)        SGSTITC, 
             sum(a.CESSitc)        CESSITC 
          from
            TGSTInward a
          where
             1=1 
             and A.RECEIVERgstid in(:gstid)
             and a.gstperiod in(:gstperiod)
             and a.gstcategory in (106,110)
";
                 // Reuses queryName11 and queryValue11, which already hold the same pair.
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName11, queryValue11);
                 Section4A4 = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION4DTO>
                    (Query, LoginDTO, -1, -1);

                List<GSTR3BSECTION4DTO> Section4A5 = new List<GSTR3BSECTION4DTO>();

                        // Input-credit sums for category 101, stored in Section4A5.
                        Query = @"select 
                '4.a.3' Section, 
             :gstid as GSTId,
                sum(a.IGSTITC)        IGSTITC, 
                sum(a.CGSTitc)        CGSTITC, 
                sum(a.SGSTitc)        SGSTITC, 
                sum(a.CESSitc)        CESSITC 
             from
               TGSTInward a
             where
                1=1 
                and A.RECEIVERgstid in(:gstid)   
                and a.gstperiod in(:gstperiod)  
                and a.gstcategory in (101)    -- isd credit
";
                 String[] queryName12 = { "gstid", "gstperiod" };
                 Object[] queryValue12 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName12, queryValue12);
                 Section4A5 = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION4DTO>
                    (Query, LoginDTO, -1, -1);

                //table 5   from glc summary

                List<GSTR3BSECTION5DTO> Section5A = new List<GSTR3BSECTION5DTO>();

                       // Table 5.1 splits one total into two columns by summary category: 101
                       // feeds Inter and 102 feeds Intra. Each row adds compounding, nil-rated and
                       // exempted values. For example, a 101 row with 50 + 30 + 20 gives Inter
                       // 100, and Intra stays 0 unless 102 rows exist.
                       Query = @"select 
             '5.1' Section,
           :gstid as GSTId,
              sum(case when gstsummarycategory= 101 then VALUEFROMCOMPOUNDING+VALUEOFNILRATESUPPLY+ValueofExempted  else 0 end)  Inter,
              sum(case when gstsummarycategory= 102 then VALUEFROMCOMPOUNDING+VALUEOFNILRATESUPPLY+ValueofExempted  else 0 end)  Intra
           from
              tgstsummary A
           where 
                   a.sellergstid   in(:gstid)
              and a.gstperiod in(:gstperiod) 
              and a.gstsummarycategory in (101,102)    -- inter, intra
";

                String[] queryName13 = { "gstid", "gstperiod" };
                 Object[] queryValue13 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName13, queryValue13);
                 Section5A = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION5DTO>
                    (Query, LoginDTO, -1, -1);

                //glc summary

                List<GSTR3BSECTION5DTO> Section5B = new List<GSTR3BSECTION5DTO>();
       
                           // Table 5.2 uses the same 101/102 split as 5.1 but sums only
                           // ValueofNonGST.
                           Query = @"select 
             '5.2' Section,
            :gstid as GSTId,
              sum(case when gstsummarycategory= 101 then ValueofNonGST  else 0 end)  Inter,
              sum(case when gstsummarycategory= 102 then ValueofNonGST  else 0 end)  Intra
           from
              tgstsummary A
           where 
                   a.sellergstid     in(:gstid) 
              and a.gstperiod in(:gstperiod)  
              and a.gstsummarycategory in (101,102)    -- inter, intra
";
                 String[] queryName14 = { "gstid", "gstperiod" };
                 Object[] queryValue14 = { GSTId,  GSTPeriod };
                 Query = commonFunctionFrameDAL.ChangedByNamedParam(Query, queryName14, queryValue14);
                 Section5B = genericBLLLazyLoadingFrameDAL.ExceuteSelectQuery<GSTR3BSECTION5DTO>
                    (Query, LoginDTO, -1, -1);


                //only for 1 gst
                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                 {
                     
                     // Keeps only the rows whose GSTId equals the head's. Every section query
                     // selects the substituted :gstid as GSTId, so each returned row matches a
                     // head read with that same id.
                     var section3A =  Section3A.FindAll(delegate(GSTR3BSECTION3DTO GSTR3BSECTION3BADTO)
                                      {
                                          return GSTR3BSECTION3BADTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                      }
                     );
                     // The filtered list is stored on the first head row, and that row is the one
                     // serialized at the end. With the single head row the id filter produces, the
                     // loop runs once.
                     GSTR3BHEADDTOs[0].Section3A = section3A;
                 }

                // Each loop below repeats the same filter-and-assign step for one more section
                // list, in the order the queries ran.
                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section3B = Section3B.FindAll(delegate(GSTR3BSECTION3DTO GSTR3BSECTION3BBDTO)
                                     {
                                         return GSTR3BSECTION3BBDTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section3B = section3B;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section3C = Section3C.FindAll(delegate(GSTR3BSECTION3DTO GSTR3BSECTION3BCDTO)
                                      {
                                          return GSTR3BSECTION3BCDTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                      }
                    );
                    GSTR3BHEADDTOs[0].Section3C = section3C;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section3D = Section3D.FindAll(delegate(GSTR3BSECTION3DTO GSTR3BSECTION3BDDTO)
                                     {
                                         return GSTR3BSECTION3BDDTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section3D = section3D;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section3E = Section3E.FindAll(delegate(GSTR3BSECTION3DTO GSTR3BSECTION3BEDTO)
                                     {
                                         return GSTR3BSECTION3BEDTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section3E = section3E;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section3A2 = Section3A2.FindAll(delegate(GSTR3BSECTION3DTO GSTR3BSECTION32BADTO)
                                      {
                                          return GSTR3BSECTION32BADTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                      }
                    );
                    GSTR3BHEADDTOs[0].Section3A2 = section3A2;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {   
                    var section3B2 = Section3B2.FindAll(delegate(GSTR3BSECTION3DTO GSTR3BSECTION32BBDTO)
                                     {
                                         return GSTR3BSECTION32BBDTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section3B2 = section3B2;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section3C2 = Section3C2.FindAll(delegate(GSTR3BSECTION3DTO GSTR3BSECTION32BCDTO)
                                      {
                                          return GSTR3BSECTION32BCDTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                      }
                    );
                    GSTR3BHEADDTOs[0].Section3C2 = section3C2;
                }

                // Same step for the section 4 credit lists, which use GSTR3BSECTION4DTO.
                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section4A1 = Section4A1.FindAll(delegate(GSTR3BSECTION4DTO GSTR3BSECTION4AA1DTO)
                                     {
                                         return GSTR3BSECTION4AA1DTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section4A1 = section4A1;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section4A2 = Section4A2.FindAll(delegate(GSTR3BSECTION4DTO GSTR3BSECTION4AA2DTO)
                                     {
                                         return GSTR3BSECTION4AA2DTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section4A2 = section4A2;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section4A3 = Section4A3.FindAll(delegate(GSTR3BSECTION4DTO GSTR3BSECTION4AA3DTO)
                                     {
                                         return GSTR3BSECTION4AA3DTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section4A3 = section4A3;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section4A4 = Section4A4.FindAll(delegate(GSTR3BSECTION4DTO GSTR3BSECTION4AA4DTO)
                                     {
                                         return GSTR3BSECTION4AA4DTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section4A4 = section4A4;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section4A5 = Section4A5.FindAll(delegate(GSTR3BSECTION4DTO GSTR3BSECTION4AA5DTO)
                                     {
                                         return GSTR3BSECTION4AA5DTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section4A5 = section4A5;
                }

                // Same step for the section 5 inter/intra lists, which use GSTR3BSECTION5DTO.
                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section5A = Section5A.FindAll(delegate(GSTR3BSECTION5DTO GSTR3BSECTION5AADTO)
                                     {
                                         return GSTR3BSECTION5AADTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section5A = section5A;
                }

                for (int i = 0; i < GSTR3BHEADDTOs.Count; i++)
                {

                    var section5B = Section5B.FindAll(delegate(GSTR3BSECTION5DTO GSTR3BSECTION5BBDTO)
                                     {
                                         return GSTR3BSECTION5BBDTO.GSTId == GSTR3BHEADDTOs[i].GSTId;
                                     }
                    );
                    GSTR3BHEADDTOs[0].Section5B = section5B;
                }

                // Only the first head row is serialized. Any further head rows returned by the
                // paging values never reach the output.
                JosnData = commonFunctionFrameDAL.SerializeJosn(GSTR3BHEADDTOs[0]);
                // Commit follows serialization. If SerializeJosn throws, control goes to the catch
                // and the DAL is rolled back instead.
                genericBLLLazyLoadingFrameDAL.Commit();
                return JosnData;
            }
            catch (Exception ex)
            {
                // The DAL is null when the failure came before it was built, such as the
                // null-criteria check, and then there is nothing to roll back.
                if (genericBLLLazyLoadingFrameDAL != null)
                {
                    genericBLLLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Clears both locals on every path, after the return value or the exception has
                // already been fixed.
                commonFunctionFrameDAL = null;
                genericBLLLazyLoadingFrameDAL = null;
            }


        } 


    }
}
