/*
 * Reads one MRP run detail with its planning context as JSON, lists MRP runs of the working
 * organisation unit, and clears old schedules by writing allocation adjustments for pending
 * allocations. Queries are built as SQL or HQL strings whose :name placeholders are filled by
 * CommonDAL.ChangedByNamedParam and then narrowed by ApplyCriteria through the column maps in the
 * Apply* helpers, whose aliases must match the query text. ClearingOldSchedule first fills the
 * session temporary table #temp with business transaction type ids and then calls
 * AddToAllocationAdjust on the same GenericDAL, because #temp exists only in that session. The
 * writing paths commit or roll back their own transaction, while the run list does not set
 * IsTransactionBeginRequired and only closes the connection.
 */
using System;
using Evrenia.FrameworkBLL;
using Evrenia.FrameworkDAL;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System.Web.Configuration;
using Evrenia.FrameworkDAL.DTO.Login;
using NHibernate.Criterion;
using System.Resources;
using System.Web.UI;
using TalraVia.CustomCode.MRPRun;
using TalraVia.DTO.MRPRun;
using TalraVia.Poco;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
namespace Evrenia.MMBLL.MRPRun
{
    public partial class MRPRunBLL : IMRPRunBLL
    {
        /// <summary>
        /// Returns a JSON list holding one MRPRunDTO for the given MRP and run detail, or the
        /// serialized empty list when no detail matches. Each detail's stock on hand is split using
        /// the earliest earlier row of the same item and SKU. The header gets its release type,
        /// party, branch and item min/max levels from the MRP action named by MrpActionId.
        /// </summary>
        public string GetMrpRunBasedOnFields(int MrpId, int MrpRunDetailId, int MrpActionId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                // Set on LoginDTO before the DAL is constructed from it; this method ends with
                // either Commit or Rollback on that DAL.
                LoginDTO.IsTransactionBeginRequired = 1;
                GenericDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);


                List<MRPRunDTO> ResultDTO = new List<MRPRunDTO>();
                // HQL over the mapped entities: joins each detail to its run and keeps details
                // with the requested id whose run belongs to the requested MRP, so a mismatched
                // pair yields no rows.
                string Sql = @"select  
 mrprundetail 
from 
   MRPRun mrprun, MRPRunDetail mrprundetail 
where 1=1 
   and mrprun.Id= mrprundetail.MRPRun.Id
   and mrprun.MRP.Id= :mrpid  
   and mrprundetail.Id= :mrprundetailid  
";
                // The same name and value arrays are reused for the SOH query inside the loop,
                // which only needs :mrprundetailid.
                string[] NamedParaList = new string[2] { "mrpid", "mrprundetailid" };
                object[] ValuesList = new object[] { MrpId, MrpRunDetailId };
                Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);
                IList<MRPRunDetail> aa= GenericDAL.GetGenericCriteriaLoadQuery<MRPRunDetail>(Sql, LoginDTO);
                String jsonData = "";
                if (aa.Count > 0)
                {
                    List<MRPRunDetailDTO> mrpRunDetailList = new List<MRPRunDetailDTO>();
                    // Takes the plan item of the first detail row below and feeds :getplanitemid
                    // in the action query.
                    int ItemId = -1;
                    for (int i = 0; i < aa.Count; i++)
                    {
                        MRPRunDetailDTO mrp = CommonDAL.GenericConversionPocoToDToFast<MRPRunDetailDTO>(aa[i]);



                        #region 
                        // Native SQL: the OUTER APPLY finds, within the same run, the smallest
                        // MRPRUNDETAILID lower than the requested detail that has the same plan
                        // item and SKU, and the join to c returns that row's SOH. When the
                        // requested detail is the first for its item and SKU, b yields NULL, the
                        // join to c fails and no row comes back.
                        Sql = @"SELECT c.SOH
FROM Tmrprundetails a
      OUTER apply (SELECT Min(b.MRPRUNDETAILID) MRPRUNDETAILID
                   FROM Tmrprundetails b
                   WHERE  a.MRPRUNID = b.MRPRUNID
                          AND a.PlanItemid = b.PlanItemid
                          AND a.Planskuid = b.Planskuid and b.MRPRUNDETAILID<a.MRPRUNDETAILID )b,
      Tmrprundetails c
WHERE a.MRPRUNDETAILID = :mrprundetailid
       AND b.MRPRUNDETAILID = c.MRPRUNDETAILID
";
                        Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);
                        System.Collections.IList MrpRunDetailSOH = GenericDAL.ExceuteSelectQuery(Sql, LoginDTO);
                        // Without an earlier row the detail keeps its own SOH and scheduled
                        // receipts as converted.
                        if(MrpRunDetailSOH.Count>0)
                        {
                            double JobOrderXYZSOH = Convert.ToDouble(MrpRunDetailSOH[0]);

                            // Must run before SOH is overwritten: with its own SOH 150 and the
                            // earlier row's SOH 100, scheduled receipts become 50 and SOH becomes
                            // 100.
                            mrp.MRPRunDetailScheduledReceipts = mrp.MRPRunDetailSOH - JobOrderXYZSOH;

                            mrp.MRPRunDetailSOH = JobOrderXYZSOH;




                        }
                        #endregion



                        
                        
                        mrpRunDetailList.Add(mrp);
                    }
                    MRPRunDTO rslt;
                    rslt = new MRPRunDTO();
                    // Header values are read from the first detail's run and MRP through the
                    // entity's navigation properties.
                    rslt.MRPRunId = aa[0].MRPRun.MRP.Id;

                    rslt.MRPCode = aa[0].MRPRun.MRP.Code;
                    rslt.MRPName = aa[0].MRPRun.MRP.Name;
                    rslt.MRPRunId = aa[0].MRPRun.Id;
                    rslt.MRPRunMRPDate = aa[0].MRPRun.MRPDate;
                    rslt.MRPRunType = aa[0].MRPRun.Type;
                    rslt.MRPId = aa[0].MRPRun.MRP.Id;
                    ItemId = aa[0].PlanItem.Id;

                    // Pulls the release transaction type, party and branch recorded on the MRP
                    // action that matches both the detail and MrpActionId, plus minimum and
                    // maximum levels from MITEMOU for the plan item. Only the first returned row
                    // is used.
                    Sql = @"select 
c.BIZTRANSACTIONTYPEID as ReleaseBiztransactiontypeId,c.BIZTRANSACTIONTYPENAME as ReleaseBiztransactiontypeName,   
b.PARTYID PartyId,b.PARTYNAME as PartyName, 
d.PARTYBRANCHID PartyBranchId,d.PARTYBRANCHNAME PartyBranchName,e.MINLEVEL as ItemOuMinLevel,e.MAXLEVEL as ItemOuMaxLevel
from 
TMRPACTION a ,MPARTY b ,MBIZTRANSACTIONTYPE c,MPARTYBRANCH d,MITEMOU e
where a.MRPRUNDETAILID=:mrprundetailid
and a.RELEASEBIZTRANSACTIONTYPEID=c.BIZTRANSACTIONTYPEID
and a.PARTYID=b.PARTYID
and a.PARTYBRANCHID=d.PARTYBRANCHID
and e.ITEMID=:getplanitemid
and a.MRPACTIONID=:mrpactionid
";
                    string[] NamedParaList2 = new string[3] { "getplanitemid", "mrprundetailid", "mrpactionid" };
                    object[] ValuesList2 = new object[] { ItemId, MrpRunDetailId,MrpActionId };
                    Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList2, ValuesList2);
                    IList<MRPRunDTO> mrppm = GenericDAL.ExceuteSelectQuery<MRPRunDTO>(Sql, LoginDTO);
                    // When no action row matches, these header fields keep their MRPRunDTO
                    // defaults.
                    if(mrppm.Count > 0)
                    {
                        rslt.ReleaseBiztransactiontypeId = mrppm[0].ReleaseBiztransactiontypeId;
                        rslt.ReleaseBiztransactiontypeName = mrppm[0].ReleaseBiztransactiontypeName;
                        rslt.PartyId = mrppm[0].PartyId;
                        rslt.PartyName = mrppm[0].PartyName;
                        rslt.PartyBranchId = mrppm[0].PartyBranchId;
                        rslt.PartyBranchName = mrppm[0].PartyBranchName;
                        rslt.ItemOuMinLevel = mrppm[0].ItemOuMinLevel;
                        rslt.ItemOuMaxLevel = mrppm[0].ItemOuMaxLevel;
                    }
                    


                    rslt.MRPRunDetailArray = mrpRunDetailList;

                    ResultDTO.Add(rslt);
                    jsonData = CommonDAL.SerializeJosn(ResultDTO);
                }
                else
                {
                    jsonData = CommonDAL.SerializeJosn(ResultDTO);
                }
                // Commits even though only reads happened, ending the transaction requested above.
                GenericDAL.Commit();
                return jsonData;
            }
            catch (Exception exp)
            {
                // GenericDAL is still null when its constructor threw, so there is nothing to roll
                // back.
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw exp;
            }
            finally
            {
                CommonDAL = null;
                GenericDAL = null;
            }
        }


        /// <summary>
        /// Returns MRP runs of the working OU as JSON, paged by FromNumber and MaxResult (both -1
        /// by default and passed straight to the DAL). Criteria fields masterscheduleid and
        /// lastrecord steer the query: lastrecord 1, the default, lists every matching run newest
        /// first; any other value restricts the list to the highest MRPRUNID that matches the
        /// criteria.
        /// </summary>
        public string SelectlistMRPRUN(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FromNumber = -1, int MaxResult = -1)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                
                 int MasterSchedulerid = -1;
                 int lastrecord = 1;

                // Field names are compared case-insensitively; a later match overwrites an earlier
                // one, and a non-numeric FieldValue makes Convert.ToInt32 throw into the catch
                // below.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "masterscheduleid".ToLower())
                            {
                                MasterSchedulerid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "lastrecord".ToLower())
                            {
                                lastrecord = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                       
                    }
                }






                // IsTransactionBeginRequired is not set here, and the method ends with
                // CloseConnection rather than Commit.
                GenericDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,true);
                string Sql = "";
                
                if (lastrecord == 1)
                {
                    // Lists runs whose MRP belongs to :ouid; b is the creating user shown as RunBy
                    // and c the modifying user, which the criteria map uses for RunbyCode and
                    // RunbyName. Filters are appended after this text, so it must end inside the
                    // WHERE clause.
                    Sql = @" select a.MRPRUNID as Id , CAST(a.Mrpdate as nvarchar(20)) as MrpDate , 
  b.USERCODE RunByCode,b.USERNAME as RunByName,b.USERNAME +' ' + CAST(a.Mrpdate as nvarchar(20)) as RunbyNameDateAndTime 
from TMRPRUN a, MUSER b ,MUSER c,MMasterschedule d,MMRP e 
where a.CREATEDBYID=b.userid 
and a.MODIFIEDBYID=c.userid and a.MRPRUNID<>-1 and d.masterscheduleid=e.Masterscheduleid and a.MRPId=e.mrpid and e.ouid=:ouid
";
                }
                else
                {
                    // Outer query left open at 'in (' so Sql1 can be spliced in and closed with
                    // ')'.
                    string Sql2 = @" select a.MRPRUNID as Id , CAST(a.Mrpdate as nvarchar(20)) as MrpDate , 
  b.USERCODE RunByCode,b.USERNAME as RunByName,b.USERNAME +' ' + CAST(a.Mrpdate as nvarchar(20)) as RunbyNameDateAndTime 
from TMRPRUN a, MUSER b ,MUSER c,MMasterschedule d,MMRP e 
where a.CREATEDBYID=b.userid 
and a.MODIFIEDBYID=c.userid and a.MRPRUNID<>-1 and d.masterscheduleid=e.Masterscheduleid and a.MRPId=e.mrpid and e.ouid=:ouid and MRPRUNID in (";

                    // Selects the highest matching MRPRUNID; criteria and the master schedule
                    // filter go onto this inner query before it is wrapped, because afterwards the
                    // text ends with the closing parenthesis.
                    string Sql1 = @" select max(a.MRPRUNID) as Id 
from TMRPRUN a, MUSER b ,MUSER c,MMasterschedule d,MMRP e 
where a.CREATEDBYID=b.userid 
and a.MODIFIEDBYID=c.userid and a.MRPRUNID<>-1 and d.masterscheduleid=e.Masterscheduleid and a.MRPId=e.mrpid and e.ouid=:ouid 
";
                    Sql1 = ApplyCriteriaForMRPRUN(Sql1, CriteriaDTO, LoginDTO);
                    // -1 means no masterscheduleid criterion was given; the value is an int, so
                    // the appended text is always numeric.
                    if (MasterSchedulerid != -1)
                    {
                        Sql1 = Sql1 + @"
 and e.Masterscheduleid=" + MasterSchedulerid.ToString();
                    }
                    Sql = Sql2 + @"
" + Sql1+@"
)";
                }
                string[] NamedParaList = new string[1] { "ouid" };
                    object[] ValuesList = new object[] { LoginDTO.WorkOUId  };
                    // In the last-record branch this fills :ouid in both the outer and the inner
                    // query, since Sql1 was spliced in first.
                    Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);
                    // For the full list, filters are appended only after the placeholder
                    // substitution, and the ordering clause must come last.
                    if (lastrecord == 1)
                    {
                        Sql = ApplyCriteriaForMRPRUN(Sql, CriteriaDTO, LoginDTO);
                        if (MasterSchedulerid != -1)
                        {
                            Sql = Sql + @"
 and e.Masterscheduleid=" + MasterSchedulerid.ToString();
                        }
                        Sql += @"
 order by a.Mrpdate  desc";
                    }
                    IList<MRPRunSelectListDTO> aa = GenericDAL.ExceuteSelectQuery<MRPRunSelectListDTO>(Sql, LoginDTO,FromNumber,MaxResult);
                    String jsonData = CommonDAL.SerializeJosn(aa);
                    GenericDAL.CloseConnection();
                    return jsonData;
              
                }
                catch (Exception exp)
                {
                // Mirrors the success path: the connection is closed before the exception is
                // rethrown.
                if (GenericDAL != null)
                {
                    GenericDAL.CloseConnection();
                }
                throw exp;
                }
                finally
                {
                    CommonDAL = null;
                    GenericDAL = null;
                }
            }


        /// <summary>
        /// Appends filters for the MRPRUN list queries; each pair maps a criteria field name to the
        /// column it filters, using the aliases a (TMRPRUN), c (modifying user) and e (MMRP) of
        /// those queries. A null CriteriaDTO returns Sql unchanged.
        /// </summary>
        public string ApplyCriteriaForMRPRUN(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            string Result = "";
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNameList ={
                                                {"Type"," a.TYPE"},
                                                {"RunbyCode","c.UserCode"},
                                                {"RunbyName","c.UserName"},
                                                {"MrpId","a.MrpId"},
                                                {"MasterScheduleId","e.Masterscheduleid"}
                                            };
                    Sql = CommonDAL.ApplyCriteria(Sql, FieldNameList, CriteriaDTO, LoginDTO);
                }
                Result = Sql;
                return Result;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                CommonDAL = null;
            }
        }

         /// <summary>
         /// Type picks which business transaction types count as old schedule documents: 0 uses the
         /// OU's MRP buy transaction from MOULEVELSETTING, 1 its work order transaction, -1 every
         /// type of the OU joined to its transaction class. The chosen ids go into the session temp
         /// table #temp, optionally narrowed by criteria, and AddToAllocationAdjust then closes
         /// pending allocations of those types, all in one transaction that is rolled back on any
         /// failure.
         /// </summary>
         public string ClearingOldSchedule(int Type,CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                LoginDTO.IsTransactionBeginRequired = 1;
                GenericDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                #region list biztransactiontype for clear
                


                string Sql = "";
                if (Type==0)
                {
                    // SELECT ... INTO #temp creates a session-scoped temporary table, so every
                    // later statement reading #temp must run on this same GenericDAL session.
                    Sql = @"   SELECT biztransactiontypeid
Into #temp
     FROM   MBIZTRANSACTIONTYPE a, MOULEVELSETTING b
     WHERE  a.BIZTRANSACTIONID=b.MRPBUYBIZTRANSACTIONID
     AND    a.OUID=b.OUID                  
     AND    b.OUID =:ouid
";
                }
                if (Type == 1)
                {
                    Sql = @"   SELECT biztransactiontypeid
Into #temp
     FROM   MBIZTRANSACTIONTYPE a, MOULEVELSETTING b
     WHERE  a.BIZTRANSACTIONID=b.WORKORDERBIZTRANSACTIONID
     AND    a.OUID=b.OUID                  
     AND    b.OUID =:ouid
";
                }
                if (Type==-1)
                {
                    Sql = @"   SELECT biztransactiontypeid
Into #temp
     FROM   MBIZTRANSACTIONTYPE a, MBIZTRANSACTIONCLASS b
     WHERE  a.BIZTRANSACTIONCLASSID=b.BIZTRANSACTIONCLASSID
     AND    a.OUID =:ouid
";
                }
                string[] NamedParaList = new string[1] { "ouid" };
                object[] ValuesList = new object[] { LoginDTO.WorkOUId };
                Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);
                // Criteria can narrow the list by class or transaction id; alias a is
                // MBIZTRANSACTIONTYPE in every branch, which the map in
                // ApplyPendingDocumentClosing relies on.
                Sql = ApplyPendingDocumentClosing(Sql, CriteriaDTO, LoginDTO);
                

                GenericDAL.ExceuteQuery(Sql, LoginDTO);
                Sql = @"SELECT COUNT(*) from #temp";
                // Counted on the same session, since #temp is not visible from any other
                // connection.
                int cDTO = GenericDAL.TotalCountSqlSameSession(Sql, LoginDTO, true);
                // When the settings-based selection finds nothing, types 0 and 1 fall back to
                // every type of a fixed transaction class for the OU; type -1 has no fallback and
                // continues with an empty #temp.
                if (cDTO==0)
                {
                    if (Type==0)
                    {
                        Sql = @"INSERT INTO #temp select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID=-1499999975 and OUID=:ouid";
                        Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);
                        GenericDAL.ExceuteQuery(Sql, LoginDTO);
                    }
                    else if (Type == 1)
                    {
                        Sql = @"INSERT INTO #temp select BIZTRANSACTIONTYPEID from MBIZTRANSACTIONTYPE where BIZTRANSACTIONCLASSID=-1399999916 and OUID=:ouid";
                        Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);
                        GenericDAL.ExceuteQuery(Sql, LoginDTO);
                    }
                    else
                    {

                    }
                        
                }
                


                #endregion



                #region Adjusting pending allocations
                // Runs before Commit and shares the open transaction, so a NotFoundException
                // thrown inside rolls back the whole clearing.
                AddToAllocationAdjust(GenericDAL, CriteriaDTO, LoginDTO);
                GenericDAL.Commit();
            #endregion
            // The fixed message is returned whether or not any allocation was adjusted.
            return "Clearing Old Schedule Done..";
            }
        catch (Exception exp)
            {
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw exp;
            }
            finally
            {
                CommonDAL = null;
                GenericDAL = null;
            }
        }

        /// <summary>
        /// Creates allocation adjustments for pending allocations whose transaction type is in
        /// #temp, then one allocation row for each adjustment. Rows are staged in #tempAllocAdj,
        /// given one shared voucher number, and copied into TALLOCATIONADJUST and TALLOCATION. Must
        /// be called on the session that built #temp and inside the caller's transaction; it
        /// neither commits nor rolls back.
        /// </summary>
        private void AddToAllocationAdjust(IGenericLazyLoadingFrameDAL GenericDal, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IVnoGenerationDLL VnoGenerationDLL = new VnoGenerationDLL();
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                // The left join on 1=1 attaches the same single row of the fixed adjust class for
                // the OU and period to every pending line, so ReleaseBiztransactiontypeId is that
                // type's id on each row, or -1 through ISNULL when the OU has no such type. Only
                // aa.Count and the first row are used.
                string Sql = @"select
ISNULL(c.BIZTRANSACTIONTYPEID,-1) as ReleaseBiztransactiontypeId -- classid =-1399999954
from 
 VWPENDINGALLOCATIONALLDETAIL a ,
 MBIZTRANSACTIONTYPE b
  left outer join (select top(1)* from Mbiztransactiontype where biztransactionclassid=-1399999954 and ouid=:ouid  and periodid=:periodid) c on(1=1)
where
a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID
 and b.biztransactiontypeid in ( select biztransactiontypeid from #temp)
";
                string[] NamedParaList = new string[2] { "ouid", "periodid" };
                object[] ValuesList = new object[]{ LoginDTO.WorkOUId ,LoginDTO.WorkPeriodId};
                Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);
                
                IList<MRPRunDTO> aa = GenericDal.ExceuteSelectQuerySameSession<MRPRunDTO>(Sql, LoginDTO);
                
                        
                    // No pending lines of the selected types means nothing is written.
                    if (aa.Count == 0)
                    {
                    

                    }
                    else
                    {
                        // A missing adjust type throws; the caller's catch rolls back its
                        // transaction.
                        if(aa[0].ReleaseBiztransactiontypeId == -1)
                        {
                            throw new FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Allocation Adjust Biztransactiontype is none..Please check..");
                        }
                        // Requests a number block sized to the pending line count plus 10 and uses
                        // StartNumber as the base for ROW_NUMBER ids: with StartNumber 500 and
                        // three rows, the adjustments get 501, 502 and 503.
                        FrameworkDAL.DTO.AutoNumber.AutoNumberDTO NoGenDTO = GenericDal.GetNumber(aa.Count + 10, "ALLOCATIONADJUST", LoginDTO);



                        // Stages one adjustment per pending line with a positive quantity,
                        // restricted to the types in #temp. Because of the PENDINGQUANTITY>0
                        // filter, ADJUSTMENTTYPE is always 1 here and ADJUSTEDQUANTITY equals
                        // QUANTITY. ADJUSTNUMBER is a placeholder overwritten below, and the OUTER
                        // APPLY takes the party from the line's branch, leaving PARTYID NULL when
                        // the branch is not found.
                        Sql = @"select
(:autoid+ ROW_NUMBER () OVER(ORDER BY a.ouid )) as ALLOCATIONADJUSTID,
 a.ouid as ouid ,
ISNULL(c.BIZTRANSACTIONTYPEID,-1) as biztransactiontypeid, -- classid =-1399999954
'XXXXXXXXXX' as ADJUSTNUMBER,
cast(getdate() AS DATE) as ADJUSTDATE,
a.DOCUMENTNUMBER as REFERENCENUMBER,
a.DOCUMENTDATE as REFERENCEDATE  ,
case when a.PENDINGQUANTITY>0 then 1 else 0 end  as ADJUSTMENTTYPE,
'MRP AUTO ADJUST' as REASON,
0 as MATCHTYPE, --0.PartyItemLevel, 1.PartyLevel, 2.ItemLevel
a.BIZTRANSACTIONTYPEID  as ADJUSTMENTBIZTRANSACTIONTYPEID,
-1 as STOREID,
d.PARTYID as partyid,
a.PARTYBRANCHID as PARTYBRANCHID,
a.WORKCENTERID as WORKCENTERID,
a.ALLOTEDALLOCATIONID as ALLOTEDALLOCATIONID,
a.ITEMID as ITEMID,
a.SKUID as SKUID,
a.PENDINGQUANTITY as QUANTITY,
abs(a.PENDINGQUANTITY)  as ADJUSTEDQUANTITY,
0 as NATURE,
1 as STATUS,
1 as VERSION,
:userid as CREATEDBYID,
getdate() as CREATEDON,
:userid as MODIFIEDBYID,
getdate() as MODIFIEDON
into #tempAllocAdj
from 
 VWPENDINGALLOCATIONALLDETAIL a -----,
outer apply(select *from MPARTYBRANCH where PARTYBRANCHID=a.PARTYBRANCHID) d,-------------addded 
 MBIZTRANSACTIONTYPE b
  left outer join (select top(1)* from Mbiztransactiontype where biztransactionclassid=-1399999954 and ouid=:ouid  and periodid=:periodid) c on(1=1)
 --,MPARTYBRANCH d
where 1=1
and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID
 --and a.PARTYBRANCHID =d.PARTYBRANCHID
and b.biztransactiontypeid in ( select biztransactiontypeid from #temp) and a.PENDINGQUANTITY>0
";
                        NamedParaList = new string[4] { "autoid", "ouid", "userid", "periodid" };
                        ValuesList = new object[4] { NoGenDTO.StartNumber, LoginDTO.WorkOUId, LoginDTO.UserId, LoginDTO.WorkPeriodId };
                        Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);
                        // Document dates are filtered by both the request criteria and the user's
                        // own criteria; both calls target this staging query, whose pending view
                        // alias is a.
                        Sql = ApplyAllocationAdjustTemp(Sql, CriteriaDTO, LoginDTO);
                        Sql = ApplyAllocationAdjustTemp(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                        GenericDal.ExceuteQuery(Sql, LoginDTO);

                         string BB = "";

                        // Loads the adjust transaction type to see how its numbers are generated;
                        // BB stays empty unless the type is found with NOGenerationType 0, in
                        // which case the next voucher number is drawn through the same session.
                        IList<AdminDAL.Poco.BIZTransactionType> AA = GenericDal.GetCondition<AdminDAL.Poco.BIZTransactionType>("Id", aa[0].ReleaseBiztransactiontypeId, FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO, 0, 0, null);
                        if (AA.Count > 0)
                        {
                            if (AA[0].NOGenerationType == 0)
                            {
                                BB = VnoGenerationDLL.GetNextVno(aa[0].ReleaseBiztransactiontypeId, DateTime.Now, LoginDTO, GenericDal);
                            }
                        }
                        // Every staged row gets the same adjust number. The value is inlined as a
                        // quoted literal, so single quotes are doubled first, and a null BB
                        // becomes an empty string.
                        Sql = @"UPDATE #tempAllocAdj set ADJUSTNUMBER=':adjustnumber'";
                        Sql = Sql.Replace(":adjustnumber", (BB ?? "").Replace("'", "''"));
                        GenericDal.ExceuteQuery(Sql, LoginDTO);
                        // A separate block for TALLOCATION ids, again sized from the pending line
                        // count plus 10.
                        NoGenDTO = GenericDal.GetNumber(aa.Count + 10, "ALLOCATION", LoginDTO);

                        // Copies the staged rows, defaulting missing item and SKU to -1 and
                        // missing quantities to 0.
                        Sql = @"insert into  TALLOCATIONADJUST (ALLOCATIONADJUSTID,
OUID,
BIZTRANSACTIONTYPEID,
ADJUSTNUMBER,
ADJUSTDATE,
REFERENCENUMBER,
REFERENCEDATE,
ADJUSTMENTTYPE,
REASON,
MATCHTYPE,
ADJUSTMENTBIZTRANSACTIONTYPEID,
STOREID,
PARTYID,
PARTYBRANCHID,
WORKCENTERID,
ALLOTEDALLOCATIONID,
ITEMID,
SKUID,
QUANTITY,
ADJUSTEDQUANTITY,
NATURE,
STATUS,
VERSION,
CREATEDBYID,
CREATEDON,
MODIFIEDBYID,
MODIFIEDON)
select  ALLOCATIONADJUSTID,
OUID,
BIZTRANSACTIONTYPEID,
ADJUSTNUMBER,
ADJUSTDATE,
REFERENCENUMBER,
REFERENCEDATE,
ADJUSTMENTTYPE,
REASON,
MATCHTYPE,
ADJUSTMENTBIZTRANSACTIONTYPEID,
STOREID,
PARTYID,
PARTYBRANCHID,
WORKCENTERID,
ALLOTEDALLOCATIONID,
isnull(ITEMID,-1) ITEMID,
isnull(SKUID,-1) ,
isnull(QUANTITY,0.0000) QUANTITY,
isnull(ADJUSTEDQUANTITY,0.0000) ADJUSTEDQUANTITY,
NATURE,
STATUS,
VERSION,
CREATEDBYID,
CREATEDON,
MODIFIEDBYID,
MODIFIEDON  from  #tempAllocAdj
";
                        GenericDal.ExceuteQuery(Sql, LoginDTO);


                        // Writes one allocation per adjustment, pointing both header and object at
                        // the adjustment id. ADJUSTMENTTYPE 0 keeps the quantity positive and any
                        // other value negates it, so a staged adjustment of 8 with type 1 is
                        // allocated as -8. Ids follow :autoid plus ROW_NUMBER ordered by
                        // transaction type.
                        Sql = @"insert into TALLOCATION (
ALLOCATIONID,
BIZTRANSACTIONTYPEID,
OBJECTHEADERTYPEID,
OBJECTHEADERID,
OBJECTTYPEID,
OBJECTID,
ALLOCATIONTYPE,
ALLOCATIONNATURE,
QUANTITY,
PROCESSID,
ALLOTEDALLOCATIONID,
REJECTEDQUANTITY,
REWORKQUANTITY,
OTHERQUANTITY,
EXCESSQUANTITY)
 select 
 (:autoid+ ROW_NUMBER () OVER(ORDER BY a.biztransactiontypeid )) as  ALLOCATIONID,
a.biztransactiontypeid as BIZTRANSACTIONTYPEID,
-1399999811 as  OBJECTHEADERTYPEID,
a.ALLOCATIONADJUSTID as OBJECTHEADERID,
-1399999811 as OBJECTTYPEID,
a.ALLOCATIONADJUSTID  as OBJECTID,
1 as   ALLOCATIONTYPE,
a.nature as ALLOCATIONNATURE,
case when a.ADJUSTMENTTYPE=0 then a.ADJUSTEDQUANTITY else -1*a.ADJUSTEDQUANTITY end  as   QUANTITY,
-1 as PROCESSID,
 a.ALLOTEDALLOCATIONID  as ALLOTEDALLOCATIONID,
0 asREJECTEDQUANTITY,
0 as REWORKQUANTITY,
0 as OTHERQUANTITY,
0 as EXCESSQUANTIT
 from #tempAllocAdj a
";

                        NamedParaList = new string[1] { "autoid" };
                        ValuesList = new object[] { NoGenDTO.StartNumber };
                        Sql = CommonDAL.ChangedByNamedParam(Sql, NamedParaList, ValuesList);

                        GenericDal.ExceuteQuery(Sql, LoginDTO);
                    }
                
            }
            catch (Exception EXP)
            {
                throw EXP;
            }
            finally
            {
                VnoGenerationDLL = null;
                CommonDAL = null;
            }
        }

        /// <summary>
        /// Returns the report rows from MRPRunDAL as JSON, forwarding FirstNumber and MaxResult for
        /// paging; when Count is true no query runs and the string "0" is returned.
        /// </summary>
        public string GetPurchaseRequirementCalculationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IMRPRunDAL MrpRunDAL = new MRPRunDAL();
            try
            {

               
                string aa = "";

                if (Count == false)
                {
                   
                  
                    List <PurchaseRequirementCalculationReportDTO> ll = MrpRunDAL.GetPurchaseRequirementCalculationReport( FirstNumber, MaxResult, CriteriaDTO, LoginDTO,false);

                    aa = CommonDAL.SerializeJson<List<PurchaseRequirementCalculationReportDTO>>(ll);
                }
                else
                {
                    aa = "0";
                }


                return aa;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                CommonDAL = null;
                MrpRunDAL = null;
            }
        }

        /// <summary>
        /// Adds document date range filters; both PeriodFromDate and PeriodToDate target
        /// a.DOCUMENTDATE, so the query must alias the pending allocation view as a. Null criteria
        /// leave Hql unchanged.
        /// </summary>
        public string ApplyAllocationAdjustTemp(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNameList = {
                    {"PeriodFromDate","a.DOCUMENTDATE"},
                    {"PeriodToDate","a.DOCUMENTDATE"}

                                            };
                    Hql = CommonDAL.ApplyCriteria(Hql, FieldNameList, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                CommonDAL = null;
            }
        }

        /// <summary>
        /// Filters business transaction types by class or transaction id on alias a, which the
        /// #temp queries in ClearingOldSchedule give to MBIZTRANSACTIONTYPE. Null criteria leave
        /// Hql unchanged.
        /// </summary>
        public string ApplyPendingDocumentClosing(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNameList = {
                    {"BiztransactionClassId","a.BIZTRANSACTIONCLASSID"},
                    {"BiztransactionId","a.BIZTRANSACTIONID"}

                                            };
                    Hql = CommonDAL.ApplyCriteria(Hql, FieldNameList, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                CommonDAL = null;
            }
        }
    }
}
