/*
 * Builds and runs the usage-loading queries over documents of one transaction class for a period.
 * Each public query method first scans the caller's criteria for the period bounds. It then picks
 * a list, count or export query text and appends the party, item and SKU filters through
 * ApplyGetLoadUsageDetail twice, first for the caller's criteria and then for the login's user
 * criteria. Only after that are the ouid, fromdate and todate placeholders replaced with
 * ChangedByNamedParam and the final text run through the generic helper. Every method creates its
 * own helpers and nulls them in finally, so calls share no state.
 */
using System;
using System.Collections.Generic;
using FrameWorkDTO = Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using MMDTO = TalraVia.DTO;
using TalraVia.DTO.Usage;


namespace TalraVia.CustomCode.Usage
{
  /// <summary>
  /// Each query selects active documents (status 1) of one business transaction class for the
  /// login's work OU, where both the header and the line overlap the chosen period.
  /// </summary>
  public  class UsageDAL:IUsageDAL
    {
      #region GetLoadUsageDetail
      /// <summary>
      /// With Count false this returns one page of detail rows. With Count true it returns a
      /// one-element list whose NumberOfReocrds holds the total. FirstNumber and MaxResult are used
      /// only by the list branch.
      /// </summary>
      public List<LoadUsageDetailDTO> GetLoadUsageDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
      {
          IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
          ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
          try
          {
              string sql = " ";

               int OUId;
               // The OU always comes from the login and not from the criteria, so the ouid
               // condition in every query is the login's work OU whatever the criteria hold.
               OUId = LoginDTO.WorkOUId;

               // Both dates default to now, so a criteria object without period fields gives a
               // single-day window.
               DateTime Todate  = DateTime.Now;
               DateTime FromDate = DateTime.Now;

             // With a null CriteriaDTO the period scan is skipped and both dates stay at now.
             if (CriteriaDTO != null)
             {
                 // Every section and attribute is visited with no early exit. If PeriodFromDate or
                 // PeriodToDate appears more than once, the last occurrence wins.
                 for (int SecCrCtr = 0; SecCrCtr < CriteriaDTO.SectionCriteriaList.Count; SecCrCtr++)
                 {
                     for (int AttCrCtr = 0; AttCrCtr < CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList.Count; AttCrCtr++)
                     {
                         // Field names are compared case-insensitively. A null FieldName, or a
                         // null SectionCriteriaList, throws here.
                         if (CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList[AttCrCtr].FieldName.ToLower() == "PeriodFromDate".ToLower())
                         {
                             // The value is taken as epoch milliseconds or seconds, as FromEpoch
                             // reads it. Text that is not a number throws a FormatException.
                             long LongFromDate = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList[AttCrCtr].FieldValue);
                              // The PeriodFromDate value is stored in Todate, and the Value arrays
                              // below bind Todate to fromdate.
                              Todate = _ICommonFunctionFrameDAL.FromEpoch(LongFromDate);
                         }
                         // The PeriodToDate value lands in FromDate. Value lists Todate before
                         // FromDate, so the period start still fills fromdate and the period end
                         // fills todate. Example: a start of day A and an end of day B give
                         // fromdate A and todate B.
                         if (CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList[AttCrCtr].FieldName.ToLower() == "PeriodToDate".ToLower())
                         {
                             // Convert.ToInt64 on a null FieldValue yields 0 rather than throwing,
                             // so a missing value reaches FromEpoch as 0.
                             long LongBToDate = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList[AttCrCtr].FieldValue);
                             FromDate = _ICommonFunctionFrameDAL.FromEpoch(LongBToDate);
                         }
                         
                     }
                 }
             }

      
            
            // Both branches run the same criteria passes and substitution on their own query text.
            // Only the SELECT list, the joins and the executing call differ.
            if (Count == false)
             {
               
               // The quoted placeholders become date literals after substitution. The CASE
               // expressions clip each line's applicable range to the period.
               sql=@"Select 
               a.DocumentId as DocumentId,
               a.DocumentDate as DocumentDate,a.DocumentNumber as DocumentNumber,
               a.ReferenceNumber as ReferenceNumber,a.ReferenceDate as ReferenceDate,
               a.PartyId as PartyId,mp.PartyCode as PartyCode,mp.PartyName as PartyName,
               c.ACCOUNTCODE as AccountCode,c.ACCOUNTNAME as AccountName,
               a.partybranchid as PartyBranchId,
               d.PARTYBRANCHCODE as PartyBranchCode,d.PARTYBRANCHNAME as PartyBranchName,
               a.partyreferencenumber as PartyReferenceNumber,a.partyreferencedate as PartyReferenceDate,
               a.revisionnumber as RevisionNumber,a.revisiondate as RevisionDate,
               a.effectivefrom as EffectiveFrom,a.effectiveto as EffectiveTo,
               b.documentdetailid as DocumentDetailId,
               b.applicablefrom as ApplicableFrom,b.applicableto as ApplicableTo,b.processedtill as ProcessedTill,
               b.slno as SlNo,b.itemid as ItemId,f.ItemCode as ItemCode,f.ItemName as ItemName,
               b.skuid as SKUId,g.SKUNAME as SKUName,
               b.productdescription as ProductDescription,
               b.transactionuomid as TransactionUomId, e.uomcode as UomCode,e.uomname as UomName,
               b.remarks as Remarks,
               case when b.applicablefrom > ':fromdate' then b.applicablefrom else ':fromdate'  end as FromdDate,
               case when b.applicableto   < ':todate' then b.applicableto else ':todate'  end  as ToDate
             from 
               tmmhead a
                   left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid)
                   left outer join tmmdetail b  on  (a.documentid=b.documentid)
                   left outer join MUOM e on ( b.transactionuomid = e.uomid)
                   left outer join MITEM f on (b.itemid = f.itemid)
                   left outer join MSKU g on ( b.SKUID = g.SKUID)
               ,MACCOUNT c
               ,MPARTYBRANCH D,MPARTY mp
             where 1=1
               and a.PARTYID = c.ACCOUNTID
               and a.PARTYBRANCHID = d.PARTYBRANCHID
               and a.PARTYID = mp.PARTYID
               and a.effectivefrom <=':todate'   
               and a.effectiveto  >=':fromdate' 
               and a.documentstatus in (1) 
               and b.applicablefrom <=':todate'
               and b.applicableto  >=':fromdate' 
               and t.biztransactionclassid in (-1799999905)   -- sales order class 
               and a.ouid in (:ouid)
";

               // The query text ends right after the ouid condition, so conditions appended by the
               // criteria helper join the WHERE clause. The second pass, with the user's criteria,
               // adds to the first pass and can only narrow the result.
               sql = ApplyGetLoadUsageDetail(sql, CriteriaDTO, LoginDTO);
               sql = ApplyGetLoadUsageDetail(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
               // Criteria and Value are matched by position: ouid gets OUId, fromdate gets Todate
               // and todate gets FromDate.
               string[] Criteria = { "ouid", "fromdate", "todate" };
               // The yyyy/MM/dd format matches how the quoted placeholders are compared as dates
               // in the query.
               object[] Value = {OUId,Todate.ToString("yyyy/MM/dd"),FromDate.ToString("yyyy/MM/dd")};

               // Substitution comes after both criteria passes, so it works on the fully assembled
               // text. The ouid placeholder is unquoted inside in (...), so the integer OUId is
               // inserted as a bare number.
               sql = _ICommonFunctionFrameDAL.ChangedByNamedParam(sql, Criteria, Value);

 
               
               // The page is applied by the helper through FirstNumber and MaxResult.
               return _IGenericFrameDAL.ExceuteSelectQuery<LoadUsageDetailDTO>(sql, LoginDTO, FirstNumber, MaxResult);

             }
             else
             {
                 // The count query does not join MPARTY, unlike the list query, so the two can
                 // differ when a party row is missing.
                 sql = @"Select 
               count(*) 
             from  
               tmmhead a 
                   left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid) 
                   left outer join tmmdetail b  on  (a.documentid=b.documentid) 
                   left outer join MUOM e on ( b.transactionuomid = e.uomid) 
                   left outer join MITEM f on (b.itemid = f.itemid) 
                   left outer join MSKU g on ( b.SKUID = g.SKUID) 
               ,MACCOUNT c 
               ,MPARTYBRANCH D 
             where 1=1 
               and a.PARTYID = c.ACCOUNTID 
               and a.PARTYBRANCHID = d.PARTYBRANCHID 
               and a.effectivefrom <=':todate'  
               and a.effectiveto  >=':fromdate'        
               and a.documentstatus in (1)   
               and b.applicablefrom <=':todate'  
               and b.applicableto  >=':fromdate'        
               and t.biztransactionclassid in (-1799999905)   -- sales order class 
               and a.ouid in (:ouid)
";




                 // These are the same criteria passes and the same OU and period values as the
                 // list branch, so the total is counted under the same filters as the rows.
                 sql = ApplyGetLoadUsageDetail(sql, CriteriaDTO, LoginDTO);
                 sql = ApplyGetLoadUsageDetail(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                 string[] Criteria = { "ouid", "fromdate", "todate" };
                 object[] Value = { OUId, Todate.ToString("yyyy/MM/dd"), FromDate.ToString("yyyy/MM/dd") };

                 sql = _ICommonFunctionFrameDAL.ChangedByNamedParam(sql, Criteria, Value);

                 int NumberOfRecords;
                 // The false argument here differs from the true argument the beam stock count
                 // passes. Its meaning lies in the helper.
                 NumberOfRecords = _IGenericFrameDAL.TotalCountSql(sql, LoginDTO,false);

                // The count is wrapped in a list so both branches share the return type. Only
                // NumberOfReocrds is set, and the other fields of the DTO keep their defaults.
                List<LoadUsageDetailDTO> FinalsaleList1 = new List<LoadUsageDetailDTO>();
                LoadUsageDetailDTO DTO1 = new LoadUsageDetailDTO();

                DTO1.NumberOfReocrds = NumberOfRecords;


                FinalsaleList1.Add(DTO1);

                return FinalsaleList1;
             }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                _IGenericFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }
        #endregion

      #region GetLoadUsageExportDetail
      /// <summary>
      /// Export rows numbered 1..n by document detail id, with Quantity fixed at 0.00 for the user
      /// to fill in.
      /// </summary>
      public List<LoadUsageExportDetailDTO> GetLoadUsageExportDetail(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
      {
          // The helpers are created per call and released in finally, the same as in
          // GetLoadUsageDetail.
          IGenericFrameDAL _IGenericFrameDAL = new GenericNhibernateFrameDAL();
          ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
          try
          {
              string sql = " ";

              int OUId;
              OUId = LoginDTO.WorkOUId;

              DateTime Todate = DateTime.Now;
              DateTime FromDate = DateTime.Now;

              // The period scan matches GetLoadUsageDetail, including Todate holding the period
              // start and FromDate holding the period end.
              if (CriteriaDTO != null)
              {
                  for (int SecCrCtr = 0; SecCrCtr < CriteriaDTO.SectionCriteriaList.Count; SecCrCtr++)
                  {
                      for (int AttCrCtr = 0; AttCrCtr < CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList.Count; AttCrCtr++)
                      {
                          if (CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList[AttCrCtr].FieldName.ToLower() == "PeriodFromDate".ToLower())
                          {
                              long LongFromDate = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList[AttCrCtr].FieldValue);
                              Todate = _ICommonFunctionFrameDAL.FromEpoch(LongFromDate);
                          }
                          if (CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList[AttCrCtr].FieldName.ToLower() == "PeriodToDate".ToLower())
                          {
                              long LongBToDate = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[SecCrCtr].AttributesCriteriaList[AttCrCtr].FieldValue);
                              FromDate = _ICommonFunctionFrameDAL.FromEpoch(LongBToDate);
                          }

                      }
                  }
              }

              // SlNo is numbered over the filtered result ordered by documentdetailid.
              // DocumentDetailId is the only id column kept, and every other output column is a
              // name, number or date meant for display.
              sql = @"Select  
              (ROW_NUMBER () OVER(ORDER BY b.documentdetailid  )) as SlNo, 
              b.documentdetailid as DocumentDetailId, 
              f.ItemName as ItemName, 
              a.DocumentNumber as ContractNumber, 
              a.DocumentDate as ContractDate,        
              mp.PartyName as Party,      
              d.PARTYBRANCHNAME as Branch, 
              0.00 as Quantity,        
              e.uomname as UOM 
   
            from  
              tmmhead a 
                  left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid) 
                  left outer join tmmdetail b  on  (a.documentid=b.documentid) 
                  left outer join MUOM e on ( b.transactionuomid = e.uomid) 
                  left outer join MITEM f on (b.itemid = f.itemid) 
                  left outer join MSKU g on ( b.SKUID = g.SKUID) 
              ,MACCOUNT c 
              ,MPARTYBRANCH D,MPARTY mp 
            where 1=1 
              and a.PARTYID = c.ACCOUNTID 
              and a.PARTYBRANCHID = d.PARTYBRANCHID 
              and a.PARTYID = mp.PARTYID 
              and a.effectivefrom <=':todate'  
              and a.effectiveto  >=':fromdate'         
              and a.documentstatus in (1)   
              and b.applicablefrom <=':todate'   
              and b.applicableto  >=':fromdate'    
              and t.biztransactionclassid in (-1799999905)    -- sales order class 
              and a.ouid in (:ouid)
";

              // The caller's criteria are applied first, then the login's user criteria, before
              // the placeholders are substituted, the same order as the other two query texts.
              sql = ApplyGetLoadUsageDetail(sql, CriteriaDTO, LoginDTO);
              sql = ApplyGetLoadUsageDetail(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
              string[] Criteria = { "ouid", "fromdate", "todate" };
              // The positional order is the same as in GetLoadUsageDetail, so fromdate receives
              // the period start held in Todate.
              object[] Value = { OUId, Todate.ToString("yyyy/MM/dd"), FromDate.ToString("yyyy/MM/dd") };

              sql = _ICommonFunctionFrameDAL.ChangedByNamedParam(sql, Criteria, Value);

              // FirstNumber and MaxResult are passed to the helper as in the list query, so the
              // export returns a single page.
              return _IGenericFrameDAL.ExceuteSelectQuery<LoadUsageExportDetailDTO>(sql, LoginDTO, FirstNumber, MaxResult);

          }
          catch (Exception ex)
          {

              throw ex;
          }
          finally
          {
              _IGenericFrameDAL = null;
              _ICommonFunctionFrameDAL = null;
          }
      }
      #endregion
     #region ApplyGetLoadUsageDetail
      /// <summary>
      /// Filters by party, item and SKU. A null criteria object returns the query unchanged.
      /// </summary>
      public string ApplyGetLoadUsageDetail(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
      {
          // This helper is local to the call and is released in finally.
          ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

          try
          {


              // A null check is needed because callers pass LoginDTO.UserCriteriaDTO straight
              // through without checking it themselves.
              if (CriteriaDTO != null)
              {
                  // Each row pairs a criteria field name with the column it filters. The aliases a
                  // and b must exist in every query passed in, as they do in the list, count and
                  // export texts.
                  string[,] FieldName = {
                                
                                       {"PartyId","a.PartyId"},
                                        {"ItemId","b.ItemId"},
                                        {"SKUId","b.SKUId"}

                                     }; 

                  // Each call appends conditions only for the CriteriaDTO it receives, so the two
                  // calls made by each query method add two separate sets of conditions.
                  Sql = _ICommonFunctionFrameDAL.ApplyCriteria(Sql, FieldName, CriteriaDTO, LoginDTO);
              }

              return Sql;



          }
          catch (Exception ex)
          {
              throw ex;
          }
          finally
          {
              _ICommonFunctionFrameDAL = null;



          }
      }
      #endregion
 
    }
}
