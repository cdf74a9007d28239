/*
 * Saves allocation records for one business transaction, returns pending and allocation lists as
 * JSON, and builds merged material documents from several indents. AllocationSave turns DTOs into
 * allocation records. It links each record that draws on an earlier one to a match found by a
 * single batched lookup, sets quantity signs, saves the records, and then runs a grouped SQL check
 * that no allotted allocation sums below zero. Only after that check does it call
 * database-specific procedures. It either joins a session the caller passes in or opens its own,
 * commits only a session it opened, and on any failure calls Rollback on whichever session it
 * holds. The MMHead methods call MMHeadObjectConversion once per indent and append the detail
 * lines onto the document converted first.
 */
#region Using Directives

using System;

using System.Collections.Generic;

using System.Data;



using Evrenia.AdminDAL.Poco;

using Evrenia.AccountsDAL.Poco;

using  Evrenia.LogisticsDAL.Poco;

using TalraVia.Poco;

using Evrenia.PayrollDAL.Poco;

using Evrenia.CRMDAL.Poco;

using Evrenia.CostingDAL.Poco;

using Evrenia.FAMDAL.Poco;


using Evrenia.FrameworkDAL;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;



using Evrenia.FrameworkDAL.DTO.AutoNumber;



using Evrenia.FrameworkDAL.DTO.Criteria;

using Evrenia.FrameworkDAL.DTO.Event;

using Evrenia.FrameworkDAL.DTO.Login;



using Evrenia.FrameworkDAL.DTO.Report;





using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;






using TalraVia.CustomCode.MMHead;







using TalraVia.CustomCode.Indent;


using TalraVia.CustomCode.Item;

using TalraVia.DTO.Item;
using TalraVia.DTO.MMHead;




using TalraVia.CustomCode.Allocation;

using TalraVia.DTO.Allocation;




#endregion

namespace Evrenia.MMBLL.Allocation

{
     #region AllocationBLL
    /// <summary>
    /// Class to represent the Allocation Business Object.
    /// </summary>
    public partial class AllocationBLL : IAllocationBLL
    {
        /// <summary>
        /// Returns true at once for an empty list. Every header-level step (the lookup of the
        /// transaction type, the AllocTag delete, the negative check and the procedures) reads only
        /// the first DTO's BizTransactionTypeId, ObjectHeaderTypeId and AllocationObjectHeaderId,
        /// so the list is expected to belong to one transaction type and one header. Type 1 makes
        /// records that draw on an existing allocation match one whose process is -1 instead of the
        /// DTO's own ProcessId.
        /// </summary>
        public bool AllocationSave(List<AllocationDTO> AllocationDTOs, LoginDTO LoginDTO, int AllocTag = 0, FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal = null, int Type = 0)
        {

            var CommonFunctionDAL = new CommonFunctionFrameDAL();
           
            AllocationDAL  AllocationDAL = new AllocationDAL();
          
            try
            {
                int CommitTag;
                // This early return comes before any session is opened or number reserved, and it
                // is what makes the later AllocationDTOs[0] reads valid.
                if (AllocationDTOs.Count == 0)
                {
                    return true;
                }
                // CommitTag is 1 only when this call created the session. It decides whether
                // Commit runs at the end, so a session supplied by a caller is left for that
                // caller to commit.
                CommitTag = 0;
                if (GenericDal == null)
                {                    
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    CommitTag = 1;
                }
                BIZTransactionType BIZTransactionType;
                string BIZTransactionTypeIds = "";
                string ObjectHeaderTypeIds = "";
                string ObjectTypeIds = "";
                string ObjectIds = "";
                string ProcessIds = "";
                string Natures = "";

             


                List<TalraVia.Poco.Allocation> AllocationList;


                // The first DTO's transaction type is loaded once. Its PendingForProcess and
                // PendingForStock flags later decide whether type 0 records are saved. A missing
                // type throws before any numbers are reserved.
                BIZTransactionType = GenericDal.Get<BIZTransactionType>(AllocationDTOs[0].BizTransactionTypeId, LoginDTO);
                if (BIZTransactionType == null)
                {
                    throw new NotFoundException("Given BIZTransactionTypeId Not Found in BIZTransactionType Table. Id:" + AllocationDTOs[0].BizTransactionTypeId);
                }
                AllocationList = new List<TalraVia.Poco.Allocation>();
                
                AutoNumberDTO Auto;
                Auto = new AutoNumberDTO();
                // Reserves one number per DTO, including DTOs that are later not saved. Record i
                // gets StartNumber + i: with StartNumber 500 and three DTOs the ids are 500, 501
                // and 502, and if the second DTO is dropped, 501 is never saved.
                Auto = GenericDal.GetNumber(AllocationDTOs.Count, "ALLOCATION", LoginDTO);
                // Only DTOs with AllocationType 1 need an existing allocation to link to. Their
                // six match keys are gathered into parallel comma lists, so one GetAllocationNew
                // call fetches every candidate instead of one query per DTO.
                var AllocDTOList = AllocationDTOs.FindAll(DTO => DTO.AllocationType == 1);
                for (int i = 0; i < AllocDTOList.Count; i++)
                {
                    // Each value is added with a leading comma, so after two DTOs with header
                    // types 11 and 12 the list reads ",11,12". The first comma is cut off below.
                    BIZTransactionTypeIds = BIZTransactionTypeIds + ',' + AllocDTOList[i].AllotedHeaderTypeId;                
                    ObjectHeaderTypeIds = ObjectHeaderTypeIds + ',' + AllocDTOList[i].AllocationAllotedHeaderId;                
                    ObjectTypeIds = ObjectTypeIds + ',' + AllocDTOList[i].AllotedObjectTypeId;                
                    ObjectIds = ObjectIds + ',' + AllocDTOList[i].AllocationAllotedObjectId;                
                    // With Type 1 the lookup asks for process -1, as the matching below does.
                    ProcessIds = ProcessIds + ',' + (Type == 1 ? -1 : AllocDTOList[i].ProcessId);                
                    Natures = Natures + ',' + AllocDTOList[i].AllocationNature;                
                }
                List<TalraVia.Poco.Allocation> AllocationList2;
                AllocationList2 = new List<TalraVia.Poco.Allocation>();
                // An empty list means no DTO had AllocationType 1, so the lookup is skipped and
                // AllocationList2 stays empty. Otherwise Substring(1, Length - 1) turns ",11,12"
                // into "11,12" for each of the six lists.
                if (BIZTransactionTypeIds != "")
                {
                    BIZTransactionTypeIds = BIZTransactionTypeIds.Substring(1, BIZTransactionTypeIds.Length - 1);
                    ObjectHeaderTypeIds = ObjectHeaderTypeIds.Substring(1, ObjectHeaderTypeIds.Length - 1);
                    ObjectTypeIds = ObjectTypeIds.Substring(1, ObjectTypeIds.Length - 1);
                    ObjectIds = ObjectIds.Substring(1, ObjectIds.Length - 1);

                    ProcessIds = ProcessIds.Substring(1, ProcessIds.Length - 1);
                    Natures = Natures.Substring(1, Natures.Length - 1);
                    AllocationList2 = new List<TalraVia.Poco.Allocation>(AllocationDAL.GetAllocationNew(BIZTransactionTypeIds, ObjectHeaderTypeIds, ObjectTypeIds, ObjectIds, ProcessIds, Natures, LoginDTO));

                }


                for (int i = 0; i < AllocationDTOs.Count; i++)
                {
                    TalraVia.Poco.Allocation Allocation;
                    Allocation = new TalraVia.Poco.Allocation();
                    // The DTO's fields are copied into a new record, but Id always comes from the
                    // reserved number block, never from the DTO.
                    Allocation = CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.Allocation>(AllocationDTOs[i]);
                    Allocation.Id = Auto.StartNumber + i;
                   
                    // Type 0 records are sources. An AllotedAllocationId of -1 makes the record
                    // point to itself, so the grouped check below counts the source in its own
                    // group. A type 0 record is kept only when its nature has no pending stage:
                    // nature 0 needs PendingForProcess 0 and nature 1 needs PendingForStock 0. Any
                    // other nature is not saved.
                    if (Allocation.Type == 0)
                    {
                        if (AllocationDTOs[i].AllotedAllocationId == -1)
                        {
                            Allocation.AllotedAllocation = Allocation;
                        }
                        if (Allocation.Nature == 0 && BIZTransactionType.PendingForProcess == 0)
                        {
                            AllocationList.Add(Allocation);
                        }
                        if (Allocation.Nature == 1 && BIZTransactionType.PendingForStock == 0)
                        {
                            AllocationList.Add(Allocation);
                        }
                    }
                    else
                    {
                        // Any other type draws on an earlier allocation. With AllotedAllocationId
                        // -1 the source is picked from AllocationList2 by header type, header,
                        // object type, object, process and nature. If nothing matches, the record
                        // is not saved and no error is raised. With any other AllotedAllocationId
                        // the record is saved as converted.
                        if (AllocationDTOs[i].AllotedAllocationId == -1)
                        {
                            // This writes -1 into the caller's DTO so the match uses the same
                            // process id that was sent to the lookup. The caller's DTO keeps this
                            // change after the call returns.
                            if (Type == 1)
                                AllocationDTOs[i].ProcessId = -1;
                            // When several candidates match all six keys, only the first one
                            // returned by the lookup becomes the allotted allocation.
                            var Expression = AllocationList2.FindAll(Poco => Poco.ObjectHeaderType.Id == AllocationDTOs[i].AllotedHeaderTypeId && Poco.ObjectHeaderId == AllocationDTOs[i].AllocationAllotedHeaderId && Poco.ObjectType.Id == AllocationDTOs[i].AllotedObjectTypeId && Poco.ObjectId == AllocationDTOs[i].AllocationAllotedObjectId && Poco.Process.Id == AllocationDTOs[i].ProcessId && Poco.Nature == AllocationDTOs[i].AllocationNature);
                            if (Expression.Count != 0)
                            {
                                Allocation.AllotedAllocation = Expression[0];
                                // Rejected, rework and other quantities are each set to 0 when the
                                // matched source has none of that kind. For example, a source with
                                // ReworkQuantity 0 forces the new record's ReworkQuantity to 0
                                // whatever the DTO carried.
                                if (Expression[0].RejectedQuantity == 0)
                                {
                                    Allocation.RejectedQuantity = 0;
                                }
                                if (Expression[0].ReworkQuantity == 0)
                                {
                                    Allocation.ReworkQuantity = 0;
                                }
                                if (Expression[0].OtherQuantity == 0)
                                {
                                    Allocation.OtherQuantity = 0;
                                }

                                AllocationList.Add(Allocation);
                            }

                        }
                        else
                        {
                            AllocationList.Add(Allocation);
                        }
                    }
                }
                // AllocTag 1 replaces the header's saved allocations. It first stops the save if
                // any allocation is allotted against one of this header's type 1 allocations. Only
                // if there is none does it delete the header's allocation details, before the new
                // records are saved.
                if (AllocTag == 1)
                {


                    String AllocQuery;
                    AllocQuery = @" Select  
            allocation  
            from   
                Allocation allocation
            where  
            1=1  
            and allocation.AllotedAllocation.Id in  
            (  
            Select  
                allocation.Id  
            from   
                Allocation allocation
            where  
                1=1  
                and allocation.Type = 1 
                    and allocation.BizTransactionType.Id=:biztransactiontypeid 
                    and allocation.ObjectHeaderType.Id=:objectheadertypeid  
                    and allocation.ObjectHeaderId=:objectheaderid  
             )  
";

                    // The named parameters in the entity query are filled from the first DTO's
                    // transaction type, header type and header by ChangedByNamedParam before the
                    // query is run.
                    AllocQuery = CommonFunctionDAL.ChangedByNamedParam(AllocQuery, new string[] { "biztransactiontypeid", "objectheadertypeid", "objectheaderid" }, new object[] { AllocationDTOs[0].BizTransactionTypeId, AllocationDTOs[0].ObjectHeaderTypeId, AllocationDTOs[0].AllocationObjectHeaderId });
                    IList<TalraVia.Poco.Allocation> AllocIList = GenericDal.GetGenericCriteriaLoadQuery<TalraVia.Poco.Allocation>(AllocQuery, LoginDTO);
                    if (AllocIList.Count > 0)
                    {
                        // The exception is raised before the delete runs, so existing allocations
                        // stay untouched when dependants exist.
                        throw new Exception(ExceptionMessages.UNIB0064);
                    }

                    // AllocationDAL builds the delete text for the first DTO's transaction type,
                    // header type and header. It runs through the same GenericDal that the catch
                    // block rolls back if a later step fails.
                    String DeleteAllocQuery = AllocationDAL.DeleteAllocationDetails(AllocationDTOs[0].BizTransactionTypeId, AllocationDTOs[0].ObjectHeaderTypeId, AllocationDTOs[0].AllocationObjectHeaderId);
                    GenericDal.ExceuteUpdateQuery(DeleteAllocQuery, LoginDTO);
                }


                // Signs are normalised so that grouping by allotted allocation yields what is
                // left. Type 0 quantities are stored positive and type 1 quantities negative. A
                // source of 10 and a consumer entered as 4 are saved as 10 and -4, which sum to 6.
                // Records of any other type are saved with their signs unchanged.
                for (int i = 0; i < AllocationList.Count; i++)
                {
                    if (AllocationList[i].Type == 0)
                    {
                        AllocationList[i].Quantity = Math.Abs(AllocationList[i].Quantity);
                        AllocationList[i].RejectedQuantity = Math.Abs(AllocationList[i].RejectedQuantity);
                        AllocationList[i].ReworkQuantity = Math.Abs(AllocationList[i].ReworkQuantity);
                        AllocationList[i].OtherQuantity = Math.Abs(AllocationList[i].OtherQuantity);
                      
                       
                    }
                    if (AllocationList[i].Type == 1)
                    {
                        // Only positive values are flipped, so 4 becomes -4 while -4 and 0 stay as
                        // they are. A type 1 quantity therefore never ends up positive.
                        if (AllocationList[i].Quantity > 0)
                        {
                            AllocationList[i].Quantity = AllocationList[i].Quantity * -1;
                        }
                        if (AllocationList[i].RejectedQuantity > 0)
                        {
                            AllocationList[i].RejectedQuantity = AllocationList[i].RejectedQuantity * -1;
                        }
                        if (AllocationList[i].ReworkQuantity > 0)
                        {
                            AllocationList[i].ReworkQuantity = AllocationList[i].ReworkQuantity * -1;
                        }
                        if (AllocationList[i].OtherQuantity > 0)
                        {
                            AllocationList[i].OtherQuantity = AllocationList[i].OtherQuantity * -1;
                        }

                        
                    }
                    GenericDal.Save<TalraVia.Poco.Allocation>(AllocationList[i], LoginDTO);

                }
                // Flushing sends the pending saves to the database so that the plain SQL check
                // below can see the new rows.
                GenericDal.SessionFlush();


                string query;
                
                // Returns each allotted allocation that a type 1 row of this transaction type and
                // header draws on, when all rows sharing that allotted allocation sum below zero,
                // including rows of other headers. For example, a source of 10 with -6 saved now
                // and -5 saved earlier elsewhere sums to -1, so a row comes back.
                query = " select \r\n" +
                        @"b.ALLOTEDALLOCATIONID
              --,sum(b.quantity) 
              from 
              TALLOCATION a,TALLOCATION b
             where 1=1
              and a.BIZTRANSACTIONTYPEID=:biztransactiontypeid
              and a.OBJECTHEADERID=:objectheaderid
             and a.ALLOCATIONTYPE=1
             and A.ALLOTEDALLOCATIONID=b.ALLOTEDALLOCATIONID
             group by b.ALLOTEDALLOCATIONID
             having sum(b.quantity)<0";

                // The parameters are filled by plain text replacement with the integer ids from
                // the first DTO. They are not bound as query parameters.
                query = query.Replace(":biztransactiontypeid", AllocationDTOs[0].BizTransactionTypeId.ToString());
                query = query.Replace(":objectheaderid", AllocationDTOs[0].AllocationObjectHeaderId.ToString());
                var Count = GenericDal.ExceuteSelectQuery(query, LoginDTO);
                // Any returned row means over-allocation. The exception goes to the catch block,
                // which rolls back the session holding the new records and any AllocTag delete.
                if (Count.Count > 0)
                {
                    throw new MethodNotAllowedException("Allocation results negative unable to proceed.Pl check similar document is already saved or check against quantity..");
                }


             

                // The procedures run only after the negative check has passed. On MSSQL,
                // ALLOCATION2RESERVATION runs first and then
                // UPDATE_PREALLOTEDALLOCATIONID_IN_TPENDINGALLOCATION. On any other database type,
                // only the second procedure runs, wrapped in a BEGIN ... END block. Both take the
                // first DTO's header type and header, substituted as text.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    String AllocateQSQuery = @"EXEC ALLOCATION2RESERVATION @OBJECTHEADERTYPEID,@OBJECTHEADERID";
                    if (AllocationDTOs.Count > 0)
                    {
                        AllocateQSQuery = AllocateQSQuery.Replace("@OBJECTHEADERTYPEID", AllocationDTOs[0].ObjectHeaderTypeId.ToString());
                        AllocateQSQuery = AllocateQSQuery.Replace("@OBJECTHEADERID", AllocationDTOs[0].AllocationObjectHeaderId.ToString());
                        GenericDal.ExceuteQuery(AllocateQSQuery, LoginDTO);
                    }
                    AllocateQSQuery = @"EXEC UPDATE_PREALLOTEDALLOCATIONID_IN_TPENDINGALLOCATION @OBJECTHEADERTYPEID,@OBJECTHEADERID";
                    if (AllocationDTOs.Count > 0)
                    {
                        AllocateQSQuery = AllocateQSQuery.Replace("@OBJECTHEADERTYPEID", AllocationDTOs[0].ObjectHeaderTypeId.ToString());
                        AllocateQSQuery = AllocateQSQuery.Replace("@OBJECTHEADERID", AllocationDTOs[0].AllocationObjectHeaderId.ToString());
                        GenericDal.ExceuteQuery(AllocateQSQuery, LoginDTO);
                    }
                   
                }
                else
                {
                    String AllocateQSQuery = @"BEGIN UPDATE_PREALLOTEDALLOCATIONID_IN_TPENDINGALLOCATION  (@OBJECTHEADERTYPEID,@OBJECTHEADERID); END;";

                    if (AllocationDTOs.Count > 0)
                    {
                        AllocateQSQuery = AllocateQSQuery.Replace("@OBJECTHEADERTYPEID", AllocationDTOs[0].ObjectHeaderTypeId.ToString());
                        AllocateQSQuery = AllocateQSQuery.Replace("@OBJECTHEADERID", AllocationDTOs[0].AllocationObjectHeaderId.ToString());
                        GenericDal.ExceuteQuery(AllocateQSQuery, LoginDTO);
                    }
                    
                }
                if (CommitTag == 1)
                {
                    GenericDal.Commit();
                }
                
                return true;

            }
            catch (Exception e)
            {
              
                // Rollback is called on whatever session GenericDal holds, including one the
                // caller passed in, and the exception is then thrown again to the caller.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw e;
               
            }

            finally
            {
               
                CommonFunctionDAL = null;
                AllocationDAL = null;

            }


        }
        /// <summary>
        /// To Get Pending
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetPending(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            var CommonFunctionDAL = new CommonFunctionFrameDAL();
            var AllocationDAL = new AllocationDAL();
            try
            {

                string Output = "";
                // The DAL's pending list is serialized to JSON as-is, without filtering or
                // reshaping.
                var PendingAllocationList = AllocationDAL.GetPending(CriteriaDTO, LoginDTO);
                Output = CommonFunctionDAL.SerializeJson(PendingAllocationList);
                return Output;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
                AllocationDAL = null;
            }

        }


        /// <summary>
        /// To Get Pending with Select List
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetPendingSelectList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            var CommonFunctionDAL = new CommonFunctionFrameDAL();
            var AllocationDAL = new AllocationDAL();
            try
            {

                string Output = "";
                // The pending list is reduced to distinct combinations of transaction type, header
                // type, header, header name, item and item name. The order of first occurrence is
                // kept, and the result is returned as slim AllocationDTOs in JSON.
                var PendingAllocationList = AllocationDAL.GetPending(CriteriaDTO, LoginDTO);
              
                DataTable SourceDT = new DataTable("SourceTable");
                SourceDT.Columns.Add("BizTransactionTypeId", Type.GetType("System.Int32"));
                SourceDT.Columns.Add("HeaderTypeId", Type.GetType("System.Int32"));
                SourceDT.Columns.Add("HeaderId", Type.GetType("System.Int32"));
                SourceDT.Columns.Add("HeaderName", Type.GetType("System.String"));
                SourceDT.Columns.Add("ItemId", Type.GetType("System.Int32"));
                SourceDT.Columns.Add("ItemName", Type.GetType("System.String"));

                DataTable TargetDT = new DataTable("TargetTable");
                TargetDT.Columns.Add("BizTransactionTypeId", Type.GetType("System.Int32"));
                TargetDT.Columns.Add("HeaderTypeId", Type.GetType("System.Int32"));
                TargetDT.Columns.Add("HeaderId", Type.GetType("System.Int32"));
                TargetDT.Columns.Add("HeaderName", Type.GetType("System.String"));
                TargetDT.Columns.Add("ItemId", Type.GetType("System.Int32"));
                TargetDT.Columns.Add("ItemName", Type.GetType("System.String"));
              
                for (int i = 0; i < PendingAllocationList.Count; i++)
                {
                    SourceDT.Rows.Add(PendingAllocationList[i].BizTransactionTypeId, PendingAllocationList[i].ObjectHeaderTypeId, PendingAllocationList[i].AllocationObjectHeaderId, PendingAllocationList[i].HeaderName, PendingAllocationList[i].ItemId, PendingAllocationList[i].ItemName);
                }
                for (int i = 0; i < SourceDT.Rows.Count; i++)
                {
                    // Each source row is searched for in TargetDT with a DataTable filter
                    // expression. Single quotes in the two name columns are doubled so they stay
                    // inside the quoted filter literal: ab'c is written as ab''c. The whole target
                    // table is searched again for each source row.
                    var ResultantRows = TargetDT.Select("BizTransactionTypeId='" + SourceDT.Rows[i]["BizTransactionTypeId"]?.ToString() + "' and HeaderTypeId='" + SourceDT.Rows[i]["HeaderTypeId"]?.ToString() + "' and HeaderId='" + SourceDT.Rows[i]["HeaderId"]?.ToString() + "' and HeaderName='" + SourceDT.Rows[i]["HeaderName"]?.ToString().Replace("'", "''") + "' and ItemId='" + SourceDT.Rows[i]["ItemId"]?.ToString() + "'and ItemName='" + SourceDT.Rows[i]["ItemName"]?.ToString().Replace("'", "''") + "'");
                    if (ResultantRows.Length == 0)
                    {
                        // A row is added only when no identical row exists yet. A later duplicate
                        // adds nothing, so the first occurrence fixes the row's position.
                        TargetDT.Rows.Add(SourceDT.Rows[i]["BizTransactionTypeId"], SourceDT.Rows[i]["HeaderTypeId"], SourceDT.Rows[i]["HeaderId"], SourceDT.Rows[i]["HeaderName"], SourceDT.Rows[i]["ItemId"], SourceDT.Rows[i]["ItemName"]);
                    }

                }
                List<AllocationDTO> AList;
                AList = new List<AllocationDTO>();
              
                // Each distinct row becomes a new AllocationDTO carrying only these six fields.
                // Every other DTO field keeps its default value in the JSON.
                for (int i = 0; i < TargetDT.Rows.Count; i++)
                {
                    AllocationDTO AllocationDTO;
                    AllocationDTO = new AllocationDTO();

                    AllocationDTO.BizTransactionTypeId = Convert.ToInt32(TargetDT.Rows[i]["BizTransactionTypeId"]);
                    AllocationDTO.ObjectHeaderTypeId = Convert.ToInt32(TargetDT.Rows[i]["HeaderTypeId"]);
                    AllocationDTO.AllocationObjectHeaderId = Convert.ToInt32(TargetDT.Rows[i]["HeaderId"]);
                    AllocationDTO.HeaderName = Convert.ToString(TargetDT.Rows[i]["HeaderName"]);
                    AllocationDTO.ItemId = Convert.ToInt32(TargetDT.Rows[i]["ItemId"]);
                    AllocationDTO.ItemName = Convert.ToString(TargetDT.Rows[i]["ItemName"]);
                    
                    AList.Add(AllocationDTO);

                }
               
                Output = CommonFunctionDAL.SerializeJson(AList);

                return Output;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
                AllocationDAL = null;
            }

        }
        /// <summary>
        /// To Get AllocationList Dependent on Criteria
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetAllocationList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            var CommonFunctionDAL = new CommonFunctionFrameDAL();
            var AllocationDAL = new AllocationDAL();
            try
            {

                string Output = "";
                // The criteria are passed straight to AllocationDAL, and its result is serialized
                // to JSON without change.
                var AllocationList = AllocationDAL.GetAllocationList(CriteriaDTO, LoginDTO);
                Output = CommonFunctionDAL.SerializeJson(AllocationList);
                return Output;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
                AllocationDAL = null;
            }

        }
        /// <summary>
        /// Builds one material document for every indent that belongs to a combined indent. The
        /// first indent returned supplies the header, and later indents add only detail lines. The
        /// result is returned as JSON. With no matching indents, a default MMHeadDTO is serialized.
        /// The session opened here is committed after all conversions succeed and rolled back on
        /// any failure.
        /// </summary>
        public string GetMMHeadBasedonCombineIndentId(int CombineIndentId, int StoreId, LoginDTO LoginDTO)
        {           
            var GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            MMHeadDTO MMHeadDTO = new MMHeadDTO();
            var CommonFunction = new CommonFunctionFrameDAL();
            string Ouput = "";
            try
            {
                // Indents come in the order GetCondition returns them, and that order decides
                // which indent supplies the header fields.
                var Expression = GenericDAL.GetCondition<TalraVia.Poco.Indent>("CombineIndent.Id", CombineIndentId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                for (int i = 0; i < Expression.Count; i++)
                {
                    Ouput = MMHeadObjectConversion(Expression[i].Id, "INDENT", StoreId, LoginDTO);
                    MMHeadDTO MMHH = CommonFunction.JsonDeserializerString<MMHeadDTO>(Ouput);
                    if (i == 0)
                    {
                        MMHeadDTO = MMHH;

                        List<TalraVia.DTO.MMHead.MMDetailDTO> MMDetailList = new List<TalraVia.DTO.MMHead.MMDetailDTO>();
                        for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                        {
                            // A detail with stock post type 2 is kept only when its SKUId is -1.
                            // Every detail of any other type is kept. So type 2 with SKU 7 is
                            // dropped, while type 2 with SKU -1 and type 1 with SKU 7 are kept.
                            // The same filter is applied to the later indents below.
                            if (MMHeadDTO.MMDetailArray[j].MMDetailStockPostType == 2)
                            {
                                if (MMHeadDTO.MMDetailArray[j].SKUId == -1)
                                {
                                    MMDetailList.Add(MMHeadDTO.MMDetailArray[j]);
                                }
                            }
                            else
                            {
                                MMDetailList.Add(MMHeadDTO.MMDetailArray[j]);
                            }
                          


                        }
                        MMHeadDTO.MMDetailArray = MMDetailList;
                    }
                    else
                    {
                        for (int j = 0; j < MMHH.MMDetailArray.Count; j++)
                        {
                            if (MMHH.MMDetailArray[j].MMDetailStockPostType == 2)
                            {
                                if (MMHH.MMDetailArray[j].SKUId == -1)
                                {
                                    MMHeadDTO.MMDetailArray.Add(MMHH.MMDetailArray[j]);
                                }
                            }
                            else
                            {
                                 MMHeadDTO.MMDetailArray.Add(MMHH.MMDetailArray[j]);
                            }                           
                        }
                    }
                }
                Ouput = CommonFunction.SerializeJosn(MMHeadDTO);
                // Commit runs only after every indent has been converted and merged. An exception
                // from any conversion skips it and reaches the rollback in the catch block.
                GenericDAL.Commit();
                return Ouput;

            }
            catch (Exception e)
            {
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericDAL = null;
                MMHeadDTO = null;
                CommonFunction = null;
                Ouput = "";
            }
        }
        /// <summary>
        /// Merges the indents of a combined indent whose ids fall between FromIndentId and
        /// ToIndentId, both inclusive. It applies no stock-post-type filter, and it stamps every
        /// detail with the indent and document number it came from. The first indent in query order
        /// supplies the header, and the session is committed after all conversions and rolled back
        /// on failure.
        /// </summary>
        public string GetMMHeadBasedonFromAndToIndentId(int CombineIndentId, int FromIndentId, int ToIndentId, int StoreId, LoginDTO LoginDTO)
        {
            var GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            MMHeadDTO MMHeadDTO = new MMHeadDTO();           
            var CommonFunction = new CommonFunctionFrameDAL();
            string Ouput = "";
            IList<TalraVia.DTO.Indent.IndentDTO> IndentDTO = new List<TalraVia.DTO.Indent.IndentDTO>();
            string Query = "";
            try
            {
                // Both bounds are inclusive, so FromIndentId 100 and ToIndentId 105 take ids 100
                // through 105 of the given combined indent. The ids are ordered by
                // ROUTINGDETAILSLNO, and that order decides which indent supplies the header and
                // the order of the merged details.
                Query = @"select 
              INDENTID as IndentId 
              from 
              TPOSTEDINDENTDETAIL 
              where COMBINEINDENTID = :combineindentid 
              and INDENTID>=:fromindentid 
              and INDENTID<=:toindentid order by ROUTINGDETAILSLNO
";
                Query = Query.Replace(":combineindentid",CombineIndentId.ToString());
                Query = Query.Replace(":fromindentid",FromIndentId.ToString());
                Query = Query.Replace(":toindentid", ToIndentId.ToString());
                IndentDTO = GenericDAL.ExceuteSelectQuery<TalraVia.DTO.Indent.IndentDTO>(Query,LoginDTO);
                for (int i = 0; i < IndentDTO.Count; i++)
                {
                    Ouput = MMHeadObjectConversion(IndentDTO[i].IndentId, "INDENT", StoreId, LoginDTO);
                    MMHeadDTO MMHH = CommonFunction.JsonDeserializerString<MMHeadDTO>(Ouput);
                    for (int j = 0; j < MMHH.MMDetailArray.Count; j++)
                    {
                        // The stamp is applied before merging, so each detail keeps its source
                        // indent's id and that document's MMHeadNumber even after it is appended
                        // under the first indent's header.
                        MMHH.MMDetailArray[j].PreviousDocumentId = IndentDTO[i].IndentId;
                        MMHH.MMDetailArray[j].PreviousDocumentNumber = MMHH.MMHeadNumber;
                    }
                    if (i==0)
                    {
                        MMHeadDTO = MMHH;
                       
                    }
                    else
                    {
                        for (int j = 0; j < MMHH.MMDetailArray.Count; j++)
                        {
                            MMHeadDTO.MMDetailArray.Add(MMHH.MMDetailArray[j]);
                        }
                        
                    }                    
                }
                Ouput = CommonFunction.SerializeJosn(MMHeadDTO);
                // Commit runs only after every indent in the range has been converted. Any failure
                // skips it, and the catch block rolls the session back.
                GenericDAL.Commit();
                return Ouput;
            }
            catch (Exception e)
            {
                if (GenericDAL != null)
                {
                    GenericDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericDAL = null;
                MMHeadDTO = null;
                CommonFunction = null;
                Ouput = "";
                IndentDTO = null;
            }
        }


    }

    #endregion
}
