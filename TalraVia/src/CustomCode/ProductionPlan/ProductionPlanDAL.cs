/*
 * Builds HQL queries over production plans and their detail lines, runs them through
 * GenericNhibernateFrameDAL, and returns the rows as DTO lists. One method instead returns a
 * native SQL delete statement for its caller to run. Most query methods follow the same pattern.
 * They start from a fixed select whose where 1=1 lets every later condition begin with and. A
 * paired Apply helper then adds filters twice, once from the call's CriteriaDTO and once from
 * LoginDTO.UserCriteriaDTO. Only after that do they append their group by or order by. The report
 * method instead fills two named parameters from its integer arguments.
 */
using System;
using Evrenia.FrameworkDAL;
using System.Data;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.ProductionPlan;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.ProductionPlan
{
    /// <summary>
    /// Holds no fields, and each method creates its own data-layer and helper objects, so calls
    /// share no state.
    /// </summary>
    public class ProductionPlanDAL : IProductionPlanDAL
    {
        #region  *** Production plan ***
        /// <summary>
        /// Builds the statement without running it, so the caller chooses where and when it
        /// executes. It targets the TPRODUCTIONPLANDETAIL table by name rather than an HQL entity.
        /// </summary>
        public string DeleteProductionPlanDetails(int ProductionPlanId)
        {
            try
            {
                // The integer id is written as a quoted literal, so for id 42 the result is DELETE
                // FROM TPRODUCTIONPLANDETAIL WHERE PRODUCTIONPLANID='42' with a space on each
                // side.
                return " DELETE FROM TPRODUCTIONPLANDETAIL WHERE PRODUCTIONPLANID='" + ProductionPlanId.ToString() + "' ";
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Totals batches and batch quantity per priority, process, work centre and machine type.
        /// The first query reads the lines of approved plans (Status 1), the second those of the
        /// other plans. Each criteria set is applied to both queries, and their results are merged
        /// into one row per key with the values added up.
        /// </summary>
        public List<ProductionPlanIndentDTO> GetApprovedNonApprovedIndentsForProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genDAL;
            genDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";
                // The where clause joins every detail line to its plan, so a plan with no detail
                // lines adds nothing to any total.
                Hql = "Select distinct " +
                    "productionplandetail.Priority as Priority, " +
                    "productionplan.Process.Id as ProcessId, " +
                    "productionplan.WorkCenter.Id as WorkCenterId, " +
                    "productionplandetail.MachineType.Id as MachineTypeId, " +
                    "sum(productionplandetail.NumberOfBatches) as NumberOfBatches, " +
                    "sum(productionplandetail.BatchTotalQuantity) as BatchTotalQuantity " +
                    "from" +
                    "\nProductionPlan productionplan,ProductionPlanDetail productionplandetail " +
                    "where   1=1  " +
                    "\nand productionplandetail.ProductionPlan.Id = productionplan.Id \n" +
                    "and productionplan.Status = 1 \n";

                // Criteria are applied while the query still ends in its where conditions, and
                // group by is appended only afterwards. LoginDTO must not be null here, because
                // its UserCriteriaDTO is read on the next line.
                Hql = ApplySelectListForApprovedNonApprovedIndentsForProductionPlan(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForApprovedNonApprovedIndentsForProductionPlan(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                Hql = Hql + " group by ";
                Hql = Hql + 
                    "\nproductionplandetail.Priority,productionplan.Process.Id,productionplan.WorkCenter.Id,productionplandetail.MachineType.Id\n ";
                // List holds the approved totals and is read again only when its rows are copied
                // into dt below.
                List<ProductionPlanIndentDTO> List = genDAL.GetDistinctFieldsFromEachTableQuery<ProductionPlanIndentDTO>(Hql, LoginDTO);

                Hql = " ";
                // Same select as the approved query except for Status <> 1. The rows are later
                // matched on Priority, ProcessId, WorkCenterId and MachineTypeId, so a change to
                // the select or group by must be made in both queries.
                Hql = "Select distinct " +
                    "productionplandetail.Priority as Priority, " +
                    "productionplan.Process.Id as ProcessId, " +
                    "productionplan.WorkCenter.Id as WorkCenterId, " +
                    "productionplandetail.MachineType.Id as MachineTypeId, " +
                    "sum(productionplandetail.NumberOfBatches) as NumberOfBatches, " +
                    "sum(productionplandetail.BatchTotalQuantity) as BatchTotalQuantity " +
                    "from " +
                    "\nProductionPlan productionplan,ProductionPlanDetail productionplandetail " +
                    "where   1=1  " +
                    "\nand productionplandetail.ProductionPlan.Id = productionplan.Id  \n" +
                    "and productionplan.Status <> 1 \n";

                Hql = ApplySelectListForApprovedNonApprovedIndentsForProductionPlan(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForApprovedNonApprovedIndentsForProductionPlan(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                Hql = Hql + " group by ";
                Hql = Hql + 
                    "\nproductionplandetail.Priority,productionplan.Process.Id,productionplan.WorkCenter.Id,productionplandetail.MachineType.Id\n ";
                List<ProductionPlanIndentDTO> List1 = genDAL.GetDistinctFieldsFromEachTableQuery<ProductionPlanIndentDTO>(Hql, LoginDTO);

                // dt collects the raw rows of both queries, and dt1 ends up with one summed row
                // per key. The column order here must match the positional Rows.Add calls below.
                DataTable dt = new DataTable();
                dt.Columns.Add("NoOfBatches", Type.GetType("System.Double"));
                dt.Columns.Add("BatchesQuantity", Type.GetType("System.Double"));
                dt.Columns.Add("Priority", Type.GetType("System.Int32"));
                dt.Columns.Add("ProcessId", Type.GetType("System.Int32"));
                dt.Columns.Add("WorkCenterId", Type.GetType("System.Int32"));
                dt.Columns.Add("MachineTypeId", Type.GetType("System.Int32"));

                DataTable dt1 = new DataTable();
                dt1.Columns.Add("NoOfBatches", Type.GetType("System.Double"));
                dt1.Columns.Add("BatchesQuantity", Type.GetType("System.Double"));
                dt1.Columns.Add("Priority", Type.GetType("System.Int32"));
                dt1.Columns.Add("ProcessId", Type.GetType("System.Int32"));
                dt1.Columns.Add("WorkCenterId", Type.GetType("System.Int32"));
                dt1.Columns.Add("MachineTypeId", Type.GetType("System.Int32"));

                // Non-approved rows go in first, so the result lists keys in the order they first
                // appear in List1, followed by keys found only in List.
                for (int i = 0; i < List1.Count; i++)
                {
                    dt.Rows.Add(List1[i].NumberOfBatches, List1[i].BatchTotalQuantity, List1[i].Priority, List1[i].ProcessId, List1[i].WorkCenterId, List1[i].MachineTypeId);

                }

                for (int i = 0; i < List.Count; i++)
                {
                    dt.Rows.Add(List[i].NumberOfBatches, List[i].BatchTotalQuantity, List[i].Priority, List[i].ProcessId, List[i].WorkCenterId, List[i].MachineTypeId);

                }

                // Example: key Priority 1, Process 5, WorkCenter 2, MachineType 3 has a
                // non-approved row of 2 batches and 150 quantity and an approved row of 4 batches
                // and 400. On the first of the two rows dt1 has no match, so both are summed into
                // one dt1 row with 6 batches and 550 quantity. The second row then finds that dt1
                // row and is skipped.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow[] Rows1 = dt1.Select("ProcessId='" + dt.Rows[i]["ProcessId"]?.ToString() + "' and WorkCenterId='" + dt.Rows[i]["WorkCenterId"]?.ToString() + "' and MachineTypeId='" + dt.Rows[i]["MachineTypeId"]?.ToString() + "' and Priority='" + dt.Rows[i]["Priority"]?.ToString() + "'");

                    // A key already in dt1 has been summed in full, so each key is added only
                    // once.
                    if (Rows1.Length == 0)
                    {
                        // This selection always includes the current row, so it holds at least one
                        // row.
                        DataRow[] Rows = dt.Select("ProcessId='" + dt.Rows[i]["ProcessId"]?.ToString() + "' and WorkCenterId='" + dt.Rows[i]["WorkCenterId"]?.ToString() + "' and MachineTypeId='" + dt.Rows[i]["MachineTypeId"]?.ToString() + "' and Priority='" + dt.Rows[i]["Priority"]?.ToString() + "'");
                        double BatchesQuantity = 0, NoOfBatches = 0;
                        for (int j = 0; j < Rows.Length; j++)
                        {
                            BatchesQuantity = BatchesQuantity + Convert.ToDouble(Rows[j]["BatchesQuantity"]);
                            NoOfBatches = NoOfBatches + Convert.ToDouble(Rows[j]["NoOfBatches"]);
                        }

                        // Values are passed in dt1's column order: batches, quantity, then the
                        // four key columns.
                        dt1.Rows.Add(NoOfBatches, BatchesQuantity, dt.Rows[i]["Priority"], dt.Rows[i]["ProcessId"], dt.Rows[i]["WorkCenterId"], dt.Rows[i]["MachineTypeId"]);
                    }

                }

                // List is reused for the output, because the approved rows have already been
                // copied into dt.
                List = new List<ProductionPlanIndentDTO>();

                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    ProductionPlanIndentDTO productionplanindentDTO = new ProductionPlanIndentDTO();
                    productionplanindentDTO.MachineTypeId = Convert.ToInt32(dt1.Rows[i]["MachineTypeId"]);
                    productionplanindentDTO.ProcessId = Convert.ToInt32(dt1.Rows[i]["ProcessId"]);
                    productionplanindentDTO.WorkCenterId = Convert.ToInt32(dt1.Rows[i]["WorkCenterId"]);
                    // Convert.ToByte throws OverflowException for a priority outside 0 to 255.
                    productionplanindentDTO.Priority = Convert.ToByte(dt1.Rows[i]["Priority"]);
                    productionplanindentDTO.NumberOfBatches = Convert.ToDouble(dt1.Rows[i]["NoOfBatches"]);
                    productionplanindentDTO.BatchTotalQuantity = Convert.ToDouble(dt1.Rows[i]["BatchesQuantity"]);
                    List.Add(productionplanindentDTO);
                }

                return List;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genDAL = null;
            }
        }
        /// <summary>
        /// Adds the filters for the approved and non-approved queries. It returns Hql unchanged
        /// when CriteriaDTO is null, which is how a missing UserCriteriaDTO is tolerated.
        /// </summary>
        public string ApplySelectListForApprovedNonApprovedIndentsForProductionPlan(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunc;
            commonFunc = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a key name with an HQL path. The paths use the productionplan
                    // and productionplandetail aliases, so any query passed in must declare both.
                    string[,] FieldsValuesCriteria =
                    {
                        {"ProcessId","productionplan.Process.Id"},
                        {"WorkCenterid","productionplan.WorkCenter.Id"},
                        {"MachineTypeId","productionplandetail.MachineType.Id"}
                    };


                    // ApplyCriteria receives the query, this table and the criteria, and its
                    // return value replaces Hql.
                    Hql = commonFunc.ApplyCriteria(Hql, FieldsValuesCriteria, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonFunc = null;
            }
        }
        /// <summary>
        /// Returns plan header fields for a pick list, ordered by plan number.
        /// </summary>
        public List<ProductionPlanPicklistDTO> GetSelectListProductionPlan(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genDAL;
            genDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";
                // Joining detail lines repeats a plan once per line, but only plan fields are
                // selected, so distinct collapses these to one row per plan. Plans without detail
                // lines, and the plan with Id -1, are not listed.
                Hql = "Select distinct " +
                    "\nproductionplan.Id as ProductionPlanPicklistId,productionplan.ProductionPlanNumber as ProductionPlanPicklistProductionPlanNumber, " +
                    "productionplan.ReferenceNumber as ProductionPlanPicklistReferenceNumber," +
                    "productionplan.ProductionPlanDate as ProductionPlanPicklistProductionPlanDate, productionplan.ReferenceDate as ProductionPlanPicklistReferenceDate \n" +
                    "from" +
                    "\nProductionPlan productionplan,ProductionPlanDetail productionplandetail, BIZTransactionType biztransactiontype \n" +
                    "where   1=1 " +
                    "\nand productionplandetail.ProductionPlan.Id = productionplan.Id\n" +
                    "and productionplan.BizTransactionType.Id = biztransactiontype.Id\n" +
                    "and productionplan.Id <> -1\n";
                // The helper maps BizTransactionId and BizTransactionTypeId onto the
                // biztransactiontype alias, which is why that entity is joined in the query above.
                Hql = ApplySelectListForProductionPlan(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForProductionPlan(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Appended after both criteria passes, so any conditions they add come before the
                // order by.
                Hql = Hql + " order by \n";
                   Hql = Hql + "productionplan.ProductionPlanNumber\n";

                return genDAL.GetDistinctFieldsFromEachTableQuery<ProductionPlanPicklistDTO>(Hql, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genDAL = null;
            }
        }
        /// <summary>
        /// Builds the filters for the pick-list query. A null CriteriaDTO leaves Hql unchanged.
        /// </summary>
        public string ApplySelectListForProductionPlan(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunc;
            commonFunc = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Keys mapped to productionplandetail paths, such as MachineId, ItemId,
                    // Priority and ProductionPlanType, filter on detail lines, while the select
                    // returns plan fields only. The paths also rely on the biztransactiontype
                    // alias that GetSelectListProductionPlan declares.
                    string[,] FieldsValuesCriteria =
                    {
                        {"ProductionPlanNumber","productionplan.ProductionPlanNumber"},
                        {"ProductionPlanId","productionplan.Id"},
                        {"ProductionPlanReferenceNumber","productionplan.ReferenceNumber"},
                        {"BizTransactionId","biztransactiontype.BIZTransaction.Id"},
                        {"BizTransactionTypeId","biztransactiontype.Id"},
                        {"ProcessId","productionplan.Process.Id"},
                        {"WorkCenterId","productionplan.WorkCenter.Id"},
                        {"PlannedById","productionplan.PlannedBy.Id"},
                        {"MachineTypeId","productionplandetail.MachineType.Id"},
                        {"MachineId","productionplandetail.Machine.Id"},
                        {"ItemId","productionplandetail.Item.Id"},
                        {"Priority","productionplandetail.Priority"},
                        {"ProductionPlanType","productionplandetail.ProductionPlanType"},
                        {"Status","productionplan.Status"}
                    };


                    Hql = commonFunc.ApplyCriteria(Hql, FieldsValuesCriteria, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonFunc = null;
            }
        }
        /// <summary>
        /// Sums the duration of plan detail lines per machine, returning the machine's id, name and
        /// code with the total.
        /// </summary>
        public List<ProductionPlanDetailDTO> GetTotalHoursBasedOnMachine(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genDAL;
            genDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";
                // Machine e and Process s are joined so that the ProcessId criterion filters on
                // the machine's own process. Lines whose machine has no matching process drop out.
                // Example: machine A with two lines of duration 3 and 5 gives a total of 8.
                Hql = "Select distinct " +
                 "\nproductionplandetail.Machine.Id as MachineId,\nproductionplandetail.Machine.Name as MachineName," +
                  "\nproductionplandetail.Machine.Code as MachineCode," +
                  "\nsum(productionplandetail.Duration) as ProductionPlanDetailTotalNumberOfDuration\n" +
                  "from\n" +
                  "ProductionPlanDetail productionplandetail, Machine e, Process s \n" +
                  "where   1=1 " +
                  "\nand e.Id =productionplandetail.Machine.Id\n" +
                  "and e.Process.Id =s.Id \n" +
                 "and productionplandetail.Id <>-1 \n";
                // Both criteria passes run before group by is appended, as in the other query
                // methods.
                Hql = ApplySelectListForProductionPlanMachine(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForProductionPlanMachine(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                Hql = Hql + " group by \n";

                Hql = Hql + "productionplandetail.Machine.Id,productionplandetail.Machine.Name,productionplandetail.Machine.Code\n";

                return genDAL.GetDistinctFieldsFromEachTableQuery<ProductionPlanDetailDTO>(Hql, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genDAL = null;
            }
        }

        /// <summary>
        /// Maps only ProcessId, onto the alias s, so the query passed in must declare Process as s.
        /// </summary>
        public string ApplySelectListForProductionPlanMachine(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunc;
            commonFunc = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldsValuesCriteria =
                    {
                        {"ProcessId","s.Id"},
                    };


                    Hql = commonFunc.ApplyCriteria(Hql, FieldsValuesCriteria, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                commonFunc = null;
            }
        }
        /// <summary>
        /// Sums BatchTotalQuantity per party branch, returning the branch's id, name and code with
        /// the total.
        /// </summary>
        public List<ProductionPlanDetailDTO> GetTotalQtyBasedOnParty(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genDAL;
            genDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";
                // Covers every detail line except the one with Id -1 and those whose
                // PartyBranch.Id is -1.
                Hql = "Select distinct " +
                 "\nproductionplandetail.PartyBranch.Id as PartyBranchId,\nproductionplandetail.PartyBranch.Name as PartyBranchName," +
                  "\nproductionplandetail.PartyBranch.Code as PartyBranchCode," +
                  "\nsum(productionplandetail.BatchTotalQuantity) as ProductionPlanDetailTotalNumberQty\n" +
                  "from\n" +
                  "ProductionPlanDetail productionplandetail " +
                  "where   1=1 " +
                  "\nand productionplandetail.Id <>-1 " +
                  " and productionplandetail.PartyBranch.Id<>-1 \n";


                // Grouping on id, name and code together yields one row per branch.
                Hql = Hql + " group by \n";

                Hql = Hql + "productionplandetail.PartyBranch.Id,productionplandetail.PartyBranch.Name,productionplandetail.PartyBranch.Code\n";

                return genDAL.GetDistinctFieldsFromEachTableQuery<ProductionPlanDetailDTO>(Hql, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genDAL = null;
            }
        }
        #endregion

        #region  *** Production plan report ***
        /// <summary>
        /// Lists the detail lines of plans for one process and work centre, with quantity, batches,
        /// priority, SKU and machine type, skipping lines already carried on into production.
        /// </summary>
        public List<ProductionPlanDetailDTO> GetBatchAllocationReport(int ProcessId, int WorkCenterId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genDAL;
            ICommonFunctionFrameDAL commonFunc;

            genDAL = new GenericNhibernateFrameDAL();
            commonFunc = new CommonFunctionFrameDAL();

            try
            {
                string Hql = "";

                // The subquery collects detail ids referenced by a job card detail whose job card
                // also has a processing production entry. A line referenced by a job card with no
                // processing production entry is therefore still listed. Distinct removes
                // duplicate rows produced by the join.
                Hql = "Select distinct " +
                "\nproductionplan.Id as ProductionPlanId, " +
                "productionplan.ProductionPlanNumber as ProductionPlanProductionPlanNumber, " +
                "productionplandetail.BatchTotalQuantity as ProductionPlanDetailBatchTotalQuantity, " +
                "productionplandetail.NumberOfBatches as ProductionPlanDetailNumberOfBatches, " +
                "productionplandetail.Priority as ProductionPlanDetailPriority, " +
                "productionplandetail.SKU.Id as SKUId, " +
                "productionplandetail.MachineType.Id as MachineTypeId, " +
                "productionplandetail.MachineType.Name as MachineTypeName " +
                "\nfrom" +
                "\n ProductionPlanDetail productionplandetail,ProductionPlan productionplan " +
                "\nwhere   1=1 " +
                "\nand productionplan.Id = productionplandetail.ProductionPlan.Id " +
                "\nand productionplan.BizTransactionType.BIZTransactionTypeClassId =-1499999991 " +  // For Production Plan
                "\nand productionplandetail.Id not in ( " +
                        "\nselect distinct " +
                                "\njobcarddetail.ProductionPlanDetail.Id " +
                        "\nfrom " +     
                                "\nJobCard jobcard, JobCardDetail jobcarddetail, ProcessingProduction processingproduction " +
                        "\nwhere 1=1 " +    
                                "\nand jobcarddetail.JobCard.Id = jobcard.Id " +
                                "\nand processingproduction.JobCard.Id = jobcard.Id " +
                                "\nand jobcard.BizTransactionType.BIZTransactionTypeClassId = -1499999985 " +   // Job Card
                                "\nand processingproduction.BizTransactionType.BIZTransactionTypeClassId =-1499999982 " +   // Processing Production
                        "\n) " +
                "\nand productionplan.WorkCenter.Id = :workcenterid " +
                "\nand productionplan.Process.Id = :processid " +
                " \n";

                // The two arrays are parallel: each name sits at the same index as its value, so
                // for ProcessId 5 and WorkCenterId 2, processid pairs with 5 and workcenterid with
                // 2.
                string[] NamedParam = { "processid", "workcenterid" };
                object[] NamedParamValue = { ProcessId, WorkCenterId };

                // Returns the query with the named parameters dealt with, and the result replaces
                // Hql before it is run.
                Hql = commonFunc.ChangedByNamedParam(Hql, NamedParam, NamedParamValue);
                return genDAL.GetDistinctFieldsFromEachTableQuery<ProductionPlanDetailDTO>(Hql, LoginDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                genDAL = null;
                commonFunc = null;
            }
        }
        #endregion
    }
}
