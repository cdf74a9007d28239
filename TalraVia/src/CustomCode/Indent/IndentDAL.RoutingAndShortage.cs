/*
 * Adds indent operations to the data-access class: removing resource rows for an indent detail,
 * rejecting a routing already tied to an indent, totalling planned quantity per SKU for status-1
 * indents, and working out material shortage for a work order. The read paths build HQL or native
 * SQL text, pass caller criteria through CommonFunctionFrameDAL.ApplyCriteria with a
 * field-to-column map, and run the text through a generic NHibernate DAL. WorkOrderShortage reads
 * its inputs from the first criteria section and runs two lookups that decide whether shortage is
 * checked at all. It then merges GetWorkOrderShortageNewReport rows per item and SKU, and computes
 * shortage and a production limit for each row.
 */
using System; 
using System.Linq; 
using System.Collections; 
using System.Collections.Generic; 
using System.Data; 
using TalraVia.DTO;
using TalraVia.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.Indent
{
        public partial class IndentDAL : IIndentDAL
        {
                #region DELETE INDENT RESOURCE DETAILS        
                            /// <summary>
                            /// Deletes every TINDENTRESOURCE row whose INDENTDETAILID matches the
                            /// id, and returns true once committed; zero matching rows still
                            /// returns true. The session is kept in the class-level GenericDals
                            /// field, so this call replaces whatever instance another method left
                            /// there. On any failure the catch rolls back the field's session and
                            /// rethrows, so the method either returns true or throws, and never
                            /// returns false.
                            /// </summary>
                            public bool DeleteIndentResourceDetails(int IndentDetailId, LoginDTO LoginDTO)
                            {
                                        try
                                        {
                                                        // A fresh lazy-loading session is created for each
                                                        // call and stored in the field rather than in a
                                                        // local; both the commit below and the rollback in
                                                        // the catch act on this field.
                                                        GenericDals = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                                        string query;
                                                        // Builds the DELETE as plain text with the id
                                                        // inlined as a quoted literal; ExceuteUpdateQuery
                                                        // runs it in the session opened above, so nothing is
                                                        // permanent until Commit.
                                                        query = "DELETE FROM TINDENTRESOURCE WHERE INDENTDETAILID='" + IndentDetailId.ToString() + "'";
                                                        GenericDals.ExceuteUpdateQuery(query, LoginDTO);

                                                        // Commit makes the delete permanent; if Commit
                                                        // itself throws, the catch still rolls back and
                                                        // rethrows.
                                                        this.GenericDals.Commit();
                                                        return true;
                                        }
                                        catch (Exception Ex)
                                        {
                                                        // Rolls back whatever session the field holds at the
                                                        // moment of failure; the null check only matters
                                                        // while no session has ever been assigned to the
                                                        // field.
                                                        if (this.GenericDals != null)
                                                        {
                                                                    this.GenericDals.Rollback();
                                                        }
                                                        throw Ex;
                                        }
                            }
                #endregion

                #region GET ROUTING INDENT     
                            /// <summary>
                            /// Checks whether any indent detail already uses the routing. When the
                            /// join finds a row, it throws NotFoundException quoting the routing
                            /// name and the first match's indent number. Otherwise it commits and
                            /// returns the list, which is then always empty. A normal return
                            /// therefore means that no indent detail references the routing.
                            /// </summary>
                            public List<RoutingIndentDTO> GetRoutingIndent(Int32 RoutingId, LoginDTO LoginDTO)
                            {
                                        // Declared outside the try so that the catch can roll it
                                        // back and the finally can clear it; it stays null if the
                                        // constructor throws, which the catch checks before
                                        // rolling back.
                                        IGenericLazyLoadingFrameDAL GenericDAL = null;
                                        ICommonFunctionFrameDAL IFramedal = new CommonFunctionFrameDAL();
                                        try
                                        {
                                                        GenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                                        string Hql = " ";
                                                        // Joins indent, detail and routing through id
                                                        // equalities in the where clause and keeps only
                                                        // details on the requested routing; distinct removes
                                                        // repeated rows for the same indent, detail and
                                                        // routing combination.
                                                        Hql = @"Select distinct  
                                                        indent.Id as IndentId,  
                                                        indent.IndentNumber as IndentNumber, 
                                                        indentdetail.Id as IndentDetailId,  
                                                        indentdetail.Routing.Id as RoutingId,  
                                                        routing.Code as RoutingCode,  
                                                        routing.Name as RoutingName  
                                                    from 
                                                        Indent indent,IndentDetail indentdetail,Routing routing 
                                                    where   1=1   
                                                        and indentdetail.Indent.Id = indent.Id  
                                                        and indentdetail.Routing.Id = routing.Id  
                                                        and indentdetail.Routing.Id=:routingid ";

                                                        // The :routingid placeholder is resolved by
                                                        // ChangedByNamedParam from these parallel name and
                                                        // value arrays, so the two arrays must stay the same
                                                        // length and in the same order.
                                                        string[] Param = { "routingid" };
                                                        Object[] Value = { RoutingId };

                                                        Hql = IFramedal.ChangedByNamedParam(Hql, Param, Value);
                                                        List<RoutingIndentDTO> RoutingIndentDTOs = new List<RoutingIndentDTO>();
                                                        // Here 0, 0 is passed as the paging pair, unlike the
                                                        // -1, -1 used by the other queries in this file.
                                                        RoutingIndentDTOs = GenericDAL.GetDistinctFieldsFromEachTableQuery<RoutingIndentDTO>(Hql, LoginDTO, 0, 0);

                                                        // A single match is enough to abort. For example, if
                                                        // routing R10 is used by indent WO-55, the message
                                                        // quotes R10 and WO-55, and the catch rolls the
                                                        // session back before rethrowing.
                                                        if (RoutingIndentDTOs.Count>0)
                                                        {
                                                            throw new NotFoundException("This Routing" + RoutingIndentDTOs[0].RoutingName + "is Already Used for the WorkOrderNo: " + RoutingIndentDTOs[0].IndentNumber);
                                                        }
                                                        // Reached only when no indent detail uses the
                                                        // routing.
                                                        GenericDAL.Commit();

                                                        return RoutingIndentDTOs;
                                        }
                                        catch (Exception Ex)
                                        {
                                                        // GenericDAL is null here only when the constructor
                                                        // failed; otherwise its session is rolled back
                                                        // before the exception leaves the method.
                                                        if (GenericDAL != null)
                                                        {
                                                                    GenericDAL.Rollback();
                                                        }
                                                        throw Ex;
                                        }
                                        finally
                                        {
                                                        // Clearing the locals in finally does not affect the
                                                        // list already handed back to the caller.
                                                        GenericDAL = null;
                                                        IFramedal = null;
                                        }
                            }
                #endregion

                #region GENERATED WORK ORDER
                            /// <summary>
                            /// Totals PlannedQuantity per SKU across the details of indents whose
                            /// Status is 1. The rows are narrowed first by the caller's criteria
                            /// and then by the logged-in user's own criteria. Each returned row
                            /// holds one SKU id and its sum; for example, details of 40 and 60 for
                            /// SKU 12 come back as one row of 100. Unlike the other readers here,
                            /// it uses the non-lazy GenericNhibernateFrameDAL and neither commits
                            /// nor rolls back.
                            /// </summary>
                            public List<WorkOrderGeneratedDTO> GeneratedWorkOrder(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
                            {
                                        IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
                                        try
                                        {
                                                        string Hql = "";
                                                        // The where clause opens with 1=1 so that further
                                                        // conditions can follow as plain "and" clauses; the
                                                        // status test keeps only indents whose Status is 1.
                                                        Hql = @"Select   
                                                        sum(indentdetail.PlannedQuantity) as PlannedQuantity,  
                                                        indentdetail.SKU.Id as SKUId                 
                                                    from 
                                                        IndentDetail indentdetail, 
                                                        Indent indent 
                                                    where   1=1   
                                                        and indentdetail.Indent.Id = indent.Id 
                                                        and indent.Status = 1 ";


                                                        // Criteria are applied twice through the same field
                                                        // map, the caller's set first and then
                                                        // LoginDTO.UserCriteriaDTO, so both sets end up in
                                                        // one where clause; a null set leaves the text as it
                                                        // was.
                                                        Hql = ApplyGeneratedWorkOrder(Hql, CriteriaDTO, LoginDTO);
                                                        Hql = ApplyGeneratedWorkOrder(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);

                                                        // The group by is appended only after both criteria
                                                        // passes, so any conditions they add stay in the
                                                        // where clause ahead of it.
                                                        Hql += " group by ";
                                                        Hql += " indentdetail.SKU.Id ";

                                                        // -1, -1 is passed as the paging pair, the same
                                                        // values the shortage lookups use.
                                                        return GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<WorkOrderGeneratedDTO>(Hql, LoginDTO, -1, -1);
                                        }
                                        catch (Exception Ex)
                                        {
                                                        // The exception is rethrown unchanged; there is no
                                                        // session state to roll back in this method.
                                                        throw Ex;
                                        }
                                        finally
                                        {
                                                        GenericFrameDAL = null;
                                        }
                            }

                            /// <summary>
                            /// Maps criteria field names to HQL paths on the indentdetail alias, so
                            /// it only fits queries that declare that alias. A null CriteriaDTO
                            /// returns the text untouched; otherwise the text goes through
                            /// ApplyCriteria with this map and the result is returned.
                            /// </summary>
                            public string ApplyGeneratedWorkOrder(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
                            {
                                        ICommonFunctionFrameDAL IFramDAL = new CommonFunctionFrameDAL();
                                        try
                                        {
                                                        if (CriteriaDTO != null)
                                                        {
                                                                    // Each pair is a criteria field name followed by a
                                                                    // query path; for instance, a SKU criterion filters
                                                                    // on indentdetail.SKU.Id and a DocumentDetail
                                                                    // criterion filters on indentdetail.MMDetail.Id.
                                                                    string[,] SectionCriteriaDTO = { { "NestingPlan", "indentdetail.NestingPlan.Id" }, { "DocumentDetail","indentdetail.MMDetail.Id" }, { "Item", "indentdetail.Item.Id" }, { "Allocation", "indentdetail.Allocation.Id" }, { "SKU", "indentdetail.SKU.Id" } };
                                                                    Hql = IFramDAL.ApplyCriteria(Hql, SectionCriteriaDTO, CriteriaDTO, LoginDTO);
                                                        }
                                                        return Hql;
                                        }
                                        catch (Exception Ex)
                                        {
                                                        throw Ex;
                                        }
                                        finally
                                        {
                                                        IFramDAL = null;
                                        }
                            }
                #endregion

                #region WORK ORDER SHORTAGE
                            /// <summary>
                            /// Builds the shortage list for producing PROQty of an indent. Two
                            /// lookups on the indent's details decide whether shortage is checked;
                            /// if it is, GetWorkOrderShortageNewReport supplies component rows,
                            /// which are merged per item and SKU. Each merged row gets a required
                            /// quantity, a shortage and a production limit. The result is either
                            /// only the rows in shortage, with positive amounts, or a single
                            /// blanked row carrying the limit when PROQty exceeds it. An empty list
                            /// means either no shortage or no check.
                            /// </summary>
                            public List<WorkOrderShortageDTO> WorkOrderShortage(int Type, Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
                            {
                                        // Reassigned to a new session before each stage; the catch
                                        // rolls back whichever session it holds when an error
                                        // occurs.
                                        IGenericLazyLoadingFrameDAL TempGenericDals = null;
                                        List<WorkOrderShortageNewReportDTO> TempWorkOrderShortageDTOs = null;
                                        IList<IndentDTO> TempIsFlexibleRoutingAndTempPreDecessorDTOs = null;
                                        IList<IndentDTO> TempShortingCheckingRequiredDTOs = null;
                                        try
                                        {
                                                        // Defaults apply when a matching attribute is
                                                        // absent: empty ids, zero quantities, and
                                                        // SaveOrUpdate 0, which selects the new-entry
                                                        // arithmetic further down.
                                                        string OUId = "";
                                                        string StoreId = "";
                                                        double OrderQty = 0;
                                                        double PROQty = 0;
                                                        string IndentId = ""; int AllocationId = 0;
                                                        int BizTransactionTypeId = 0;
                                                        int SaveOrUpdate = 0;
                                                        decimal OldQuantity = 0;

                                                        // A null criteria object, or one without sections,
                                                        // stops the call, because every input is read from
                                                        // section 0.
                                                        if (CriteriaDTO == null)
                                                        {
                                                                    throw new NotFoundException(ExceptionMessages.UNID0077);
                                                        }
                                                        if (CriteriaDTO.SectionCriteriaList.Count == 0)
                                                        {
                                                                    throw new NotFoundException(ExceptionMessages.UNID0078);
                                                        }
                                                        // Scans only section 0. Names are compared
                                                        // case-insensitively through ToLower, and if a name
                                                        // appears twice the later value wins. A value that
                                                        // cannot be converted, such as text for orderqty,
                                                        // throws here and is rethrown by the catch.
                                                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                                                        {
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "indentid")
                                                                    {
                                                                                // The indent id is kept as text and converted to an
                                                                                // integer only where the lookups need it.
                                                                                IndentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                                                                    {
                                                                                OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "storeid")
                                                                    {
                                                                                StoreId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "orderqty")
                                                                    {
                                                                                OrderQty = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                                    // PROQty is the multiplier for every row's required
                                                                    // quantity and is compared against the production
                                                                    // limit at the end.
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "produceqty")
                                                                    {
                                                                                PROQty = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "allocationid")
                                                                    {
                                                                                // AllocationId is read here but is only used in the
                                                                                // reload check below.
                                                                                AllocationId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactiontypeid")
                                                                    {
                                                                                // A zero or absent biztransactiontypeid makes the
                                                                                // method fall back to the indent's own transaction
                                                                                // type further down.
                                                                                BizTransactionTypeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "saveorupdate")
                                                                    {
                                                                                // Any non-zero SaveOrUpdate selects the arithmetic
                                                                                // that subtracts OldQuantity from AlreadyProduced.
                                                                                SaveOrUpdate = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "oldquantity")
                                                                    {
                                                                                // OldQuantity only matters when SaveOrUpdate is
                                                                                // non-zero.
                                                                                OldQuantity = Convert.ToDecimal(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                                                                    }
                                                        }

                                                        if (CriteriaDTO != null)
                                                        {
                                                                    // Appends a ConsolidatedType = -1 condition to
                                                                    // section 0 before the report call. This changes the
                                                                    // caller's CriteriaDTO, so reusing the same object
                                                                    // for another call adds a further copy of the
                                                                    // condition.
                                                                    AttributesCriteriaDTO AttributeCriteria_Section0 = new AttributesCriteriaDTO();
                                                                    AttributeCriteria_Section0.FieldName = "ConsolidatedType";
                                                                    AttributeCriteria_Section0.OperationType = CriteriaDTO.OperationType.EQ;
                                                                    AttributeCriteria_Section0.FieldValue = "-1";

                                                                    CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Add(AttributeCriteria_Section0);
                                                        }
                                                        // Stops with a reload message when the indent id or
                                                        // the store id is null or empty.
                                                        if (Convert.ToString(BizTransactionTypeId) == "" || IndentId == null || Convert.ToString(IndentId) == "" || StoreId == null || Convert.ToString(StoreId) == "" || Convert.ToString(AllocationId) == "")
                                                        {
                                                                    throw new MethodNotAllowedException("Please ReLoad The Screen");
                                                        }

                                                        TempGenericDals = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                                        string TempIndent;
                                                        // Yields one YES/NO flag per indent detail of the
                                                        // indent. The flag is YES when the detail's routing
                                                        // detail id is -1, or when the posted detail's
                                                        // ROUTINGDETAILSLNO equals the routing version
                                                        // detail's SLNO; otherwise it is NO. Details without
                                                        // a posted row or a routing version detail drop out
                                                        // of the inner joins.
                                                        TempIndent = @"SELECT CASE
                                                        WHEN A.ROUTINGDETAILID = -1 THEN 'YES'
                                                        ELSE
                                                        CASE
                                                        WHEN B.ROUTINGDETAILSLNO = C.SLNO THEN 'YES'
                                                        ELSE 'NO'
                                                        END
                                                    END as TempShortingCheckingRequired
                                                    FROM   TINDENTDETAIL A,
                                                        TPOSTEDINDENTDETAIL B,
                                                        MROUTINGVERSIONDETAIL C
                                                    WHERE A.INDENTDETAILID = B.INDENTDETAILID
                                                        AND A.INDENTID = :indentid
                                                        AND A.ROUTINGDETAILID = C.ROUTINGDETAILID  ";
                                                        // The placeholder is replaced as text. Passing
                                                        // IndentId through Convert.ToInt32 first means a
                                                        // non-numeric id throws here and never reaches the
                                                        // database.
                                                        TempIndent = TempIndent.Replace(":indentid", Convert.ToInt32(IndentId).ToString());

                                                        // Runs as native SQL with -1, -1 paging and is
                                                        // committed at once, so this session is finished
                                                        // before the next one opens.
                                                        TempShortingCheckingRequiredDTOs = TempGenericDals.ExceuteSelectQuery<IndentDTO>(TempIndent, LoginDTO, -1, -1);
                                                        TempGenericDals.Commit();
                                                        // No rows means the joins found no posted detail and
                                                        // routing version detail for the indent, so there is
                                                        // no flag to decide with.
                                                        if (TempShortingCheckingRequiredDTOs.Count == 0)
                                                        {
                                                                    throw new MethodNotAllowedException("Something went wrong..RoutingSlno or PostedIndent Details are not correctly linked..");
                                                        }

                                                        // A second session is opened for the next lookup;
                                                        // the first one was already committed.
                                                        TempGenericDals = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                                        string TempIndents;
                                                        // Returns, for each indent detail, the routing's
                                                        // ISFLEXIBLEROUTING flag and the routing version
                                                        // detail's PREDECESSOR text.
                                                        TempIndents = @" SELECT b.ISFLEXIBLEROUTING as TempIsFlexibleRouting, 
                                                                        c.PREDECESSOR as TempPreDecessor
                                                                    FROM   TINDENTDETAIL a, 
                                                                    MROUTING b, 
                                                                    MROUTINGVERSIONDETAIL c 
                                                            WHERE  a.INDENTID = :indentid 
                                                                    AND a.ROUTINGID = b.ROUTINGID        
                                                                    AND a.ROUTINGDETAILID = c.ROUTINGDETAILID  ";
                                                        TempIndents = TempIndents.Replace(":indentid", Convert.ToInt32(IndentId).ToString());

                                                        TempIsFlexibleRoutingAndTempPreDecessorDTOs = TempGenericDals.ExceuteSelectQuery<IndentDTO>(TempIndents, LoginDTO, -1, -1);
                                                        TempGenericDals.Commit();
                                                        // An empty result stops the call before any flag is
                                                        // read, because the branching below indexes row 0.
                                                        if (TempIsFlexibleRoutingAndTempPreDecessorDTOs.Count == 0)
                                                        {
                                                                    throw new MethodNotAllowedException("Something went wrong..Routing or Routing Details are not correctly linked..");
                                                        }
                                                        // Only the first row of each lookup is consulted. A
                                                        // routing with flag 0 and no predecessor skips the
                                                        // check. In every other case the YES/NO flag
                                                        // decides: NO gives an empty list, and YES fetches
                                                        // the component rows. For example, flag 0 with an
                                                        // empty predecessor returns nothing even when the
                                                        // first lookup said YES, while flag 1 with YES goes
                                                        // to the report.
                                                        if (TempIsFlexibleRoutingAndTempPreDecessorDTOs[0].TempIsFlexibleRouting == 0)
                                                        {
                                                                    if (TempIsFlexibleRoutingAndTempPreDecessorDTOs[0].TempPreDecessor == null || TempIsFlexibleRoutingAndTempPreDecessorDTOs[0].TempPreDecessor == "")
                                                                    {
                                                                                TempWorkOrderShortageDTOs = new List<WorkOrderShortageNewReportDTO>();
                                                                    }
                                                                    else
                                                                    {
                                                                                if (TempShortingCheckingRequiredDTOs[0].TempShortingCheckingRequired == "NO")
                                                                                {
                                                                                            TempWorkOrderShortageDTOs = new List<WorkOrderShortageNewReportDTO>();
                                                                                }
                                                                                else
                                                                                {
                                                                                            // Passes -1, -1 as the paging pair and false as the
                                                                                            // last argument; the enlarged CriteriaDTO, including
                                                                                            // the ConsolidatedType condition, goes with it.
                                                                                            TempWorkOrderShortageDTOs = GetWorkOrderShortageNewReport(-1, -1, CriteriaDTO, LoginDTO, false);
                                                                                }
                                                                    }
                                                        }
                                                        else
                                                        {
                                                                    if (TempShortingCheckingRequiredDTOs[0].TempShortingCheckingRequired == "NO")
                                                                    {
                                                                                TempWorkOrderShortageDTOs = new List<WorkOrderShortageNewReportDTO>();
                                                                    }
                                                                    else
                                                                    {
                                                                                TempWorkOrderShortageDTOs = GetWorkOrderShortageNewReport(-1, -1, CriteriaDTO, LoginDTO, false);
                                                                    }
                                                        }
                                                        // Keeps the first row of each ItemId and SKUId pair
                                                        // as that pair's representative. These
                                                        // representatives are the same objects as the ones
                                                        // in TempWorkOrderShortageDTOs, so the loop below
                                                        // changes values seen through both lists.
                                                        List<WorkOrderShortageNewReportDTO> WorkOrderShortageNewReportDTOs = TempWorkOrderShortageDTOs.GroupBy(Current => new { Current.ItemId, Current.SKUId }).Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                                                        for (int i = 0; i < WorkOrderShortageNewReportDTOs.Count; i++)
                                                        {
                                                                    // Sums PerRequiredQuantity over every source row of
                                                                    // the pair, including the representative itself,
                                                                    // before the representative is overwritten, so
                                                                    // nothing is counted twice. For example, rows of 1.5
                                                                    // and 2 for item 5 and SKU 7 leave one row with 3.5.
                                                                    List<WorkOrderShortageNewReportDTO> TempWorkOrderShortageNewReportDTOs = TempWorkOrderShortageDTOs.FindAll(DTO => (DTO.ItemId == WorkOrderShortageNewReportDTOs[i].ItemId && DTO.SKUId == WorkOrderShortageNewReportDTOs[i].SKUId));
                                                                    decimal Qty = 0;
                                                                    for (int j = 0; j < TempWorkOrderShortageNewReportDTOs.Count; j++)
                                                                    {
                                                                                Qty = Qty + TempWorkOrderShortageNewReportDTOs[j].PerRequiredQuantity;
                                                                    }
                                                                    WorkOrderShortageNewReportDTOs[i].PerRequiredQuantity = Qty;
                                                        }

                                                        // A third session serves the entity reads for the
                                                        // transaction type and for previous indents inside
                                                        // the loop; it is the session committed at the end.
                                                        TempGenericDals = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                                        BIZTransactionType BizTransactionType = new BIZTransactionType();
                                                        // A supplied transaction type id is loaded directly;
                                                        // otherwise the type is taken from the indent
                                                        // itself. Its TransferStockPostType then selects the
                                                        // shortage formula.
                                                        if (BizTransactionTypeId != 0)
                                                        {
                                                                    BizTransactionType = TempGenericDals.Get<BIZTransactionType>(BizTransactionTypeId, LoginDTO);
                                                        }
                                                        else
                                                        {
                                                                    // An indent without a transaction type makes the .Id
                                                                    // access throw, and the catch rethrows that
                                                                    // exception.
                                                                    TalraVia.Poco.Indent CurrentIndent = TempGenericDals.Get<TalraVia.Poco.Indent>(Convert.ToInt32(IndentId), LoginDTO);
                                                                    BizTransactionType = TempGenericDals.Get<BIZTransactionType>(CurrentIndent.BizTransactionType.Id, LoginDTO);
                                                        }

                                                        List<WorkOrderShortageDTO> WorkOrderShortageDTOs = new List<WorkOrderShortageDTO>();
                                                        List<WorkOrderShortageDTO> TempWorkOrderShortageDTOs1 = new List<WorkOrderShortageDTO>();
                                                        // Every merged row becomes an output row here;
                                                        // filtering happens only after the loop.
                                                        for (int i = 0; i < WorkOrderShortageNewReportDTOs.Count; i++)
                                                        {
                                                                    WorkOrderShortageDTO WorkOrderShortageDTO = new WorkOrderShortageDTO();
                                                                    WorkOrderShortageDTO.ItemCode = WorkOrderShortageNewReportDTOs[i].ItemCode;
                                                                    WorkOrderShortageDTO.ItemId = WorkOrderShortageNewReportDTOs[i].ItemId;
                                                                    WorkOrderShortageDTO.SKUId = WorkOrderShortageNewReportDTOs[i].SKUId;
                                                                    WorkOrderShortageDTO.UOMId = WorkOrderShortageNewReportDTOs[i].UOMId;
                                                                    WorkOrderShortageDTO.ItemName = WorkOrderShortageNewReportDTOs[i].ItemName;
                                                                    WorkOrderShortageDTO.SKUCode = WorkOrderShortageNewReportDTOs[i].SKUCode;
                                                                    WorkOrderShortageDTO.SKUName = WorkOrderShortageNewReportDTOs[i].SKUName;
                                                                    WorkOrderShortageDTO.UOMCode = WorkOrderShortageNewReportDTOs[i].UOMCode;
                                                                    WorkOrderShortageDTO.UOMName = WorkOrderShortageNewReportDTOs[i].UOMName;
                                                                    WorkOrderShortageDTO.PerRequiredQuantity = WorkOrderShortageNewReportDTOs[i].PerRequiredQuantity;
                                                                    // RequiredQuantity is PROQty times the merged
                                                                    // per-unit requirement; for example, PROQty 10 and
                                                                    // PerRequiredQuantity 2.5 give 25.
                                                                    if (Convert.ToDecimal(OrderQty) == 0)
                                                                    {
                                                                                WorkOrderShortageDTO.RequiredQuantity = Convert.ToDecimal(PROQty) * WorkOrderShortageNewReportDTOs[i].PerRequiredQuantity;
                                                                    }
                                                                    else
                                                                    {
                                                                                WorkOrderShortageDTO.RequiredQuantity = Convert.ToDecimal(PROQty) * WorkOrderShortageNewReportDTOs[i].PerRequiredQuantity;
                                                                    }

                                                                    WorkOrderShortageDTO.StockQuantity = WorkOrderShortageNewReportDTOs[i].StockQuantity;
                                                                    WorkOrderShortageDTO.IssuedQuantity = WorkOrderShortageNewReportDTOs[i].IssuedQuantity;
                                                                    // TransferStockPostType 2 measures shortage against
                                                                    // stock as StockQuantity minus RequiredQuantity,
                                                                    // with no tolerance step; for example, stock 20 and
                                                                    // required 25 give -5.
                                                                    if (BizTransactionType.TransferStockPostType == 2)
                                                                    {
                                                                                WorkOrderShortageDTO.Shortage = WorkOrderShortageDTO.StockQuantity - WorkOrderShortageDTO.RequiredQuantity;
                                                                    }
                                                                    else
                                                                    {
                                                                                // Other types measure shortage against the issued
                                                                                // quantity, net of what earlier production already
                                                                                // consumed: Issued minus (Required plus
                                                                                // AlreadyProduced times the per-unit quantity). For
                                                                                // example, issued 100, required 25 and 20 already
                                                                                // produced at 2.5 per unit give 100 - (25 + 50) =
                                                                                // 25, which means no shortage.
                                                                                WorkOrderShortageDTO.Shortage = WorkOrderShortageDTO.IssuedQuantity - ((WorkOrderShortageDTO.RequiredQuantity) + ((Convert.ToDecimal(WorkOrderShortageNewReportDTOs[i].AlreadyProduced) * WorkOrderShortageNewReportDTOs[i].PerRequiredQuantity)));
                                                                                // A PreviousIndentId of -1 means there is no
                                                                                // previous indent; any other value loads that
                                                                                // indent, which costs one read per such row.
                                                                                if (WorkOrderShortageNewReportDTOs[i].PreviousIndentId != -1)
                                                                                {
                                                                                            TalraVia.Poco.Indent TempStockTransferPostIndent = TempGenericDals.Get<TalraVia.Poco.Indent>(WorkOrderShortageNewReportDTOs[i].PreviousIndentId, LoginDTO);
                                                                                            // When the previous indent's first detail has the
                                                                                            // same item and SKU, PreviousProduced times the
                                                                                            // per-unit quantity replaces IssuedQuantity as the
                                                                                            // available amount. For example, 30 previously
                                                                                            // produced at 2.5 gives 75, and 75 - (25 + 50) = 0.
                                                                                            // A previous indent with no details makes the [0]
                                                                                            // access throw.
                                                                                            if (TempStockTransferPostIndent.IndentDetailArray[0].Item.Id == WorkOrderShortageDTO.ItemId && TempStockTransferPostIndent.IndentDetailArray[0].SKU.Id == WorkOrderShortageDTO.SKUId)
                                                                                            {
                                                                                                        WorkOrderShortageDTO.Shortage = (WorkOrderShortageNewReportDTOs[i].PreviousProduced * WorkOrderShortageNewReportDTOs[i].PerRequiredQuantity) - ((WorkOrderShortageDTO.RequiredQuantity) + (Convert.ToDecimal(WorkOrderShortageNewReportDTOs[i].AlreadyProduced) * WorkOrderShortageNewReportDTOs[i].PerRequiredQuantity));
                                                                                            }
                                                                                }
                                                                                // A small negative shortage within
                                                                                // TolleranceValueForItem is cleared to 0; for
                                                                                // example, -0.4 with a tolerance of 0.5 becomes 0,
                                                                                // while -0.6 stays. Cleared rows later drop out of
                                                                                // the negative-shortage filter.
                                                                                if (WorkOrderShortageDTO.Shortage < 0)
                                                                                {
                                                                                            if (Math.Abs(WorkOrderShortageDTO.Shortage) <= WorkOrderShortageNewReportDTOs[i].TolleranceValueForItem)
                                                                                            {
                                                                                                        WorkOrderShortageDTO.Shortage = 0;

                                                                                            }
                                                                                }
                                                                    }

                                                                    // These fields are copied unchanged so that the
                                                                    // limit checks after the loop can read them from the
                                                                    // first output row.
                                                                    WorkOrderShortageDTO.ISMakeOrBuy = WorkOrderShortageNewReportDTOs[i].ISMakeOrBuy;
                                                                    WorkOrderShortageDTO.BINNumber = WorkOrderShortageNewReportDTOs[i].BINNumber;
                                                                    WorkOrderShortageDTO.PreviousProduced = WorkOrderShortageNewReportDTOs[i].PreviousProduced;
                                                                    WorkOrderShortageDTO.PreviousIndentId = WorkOrderShortageNewReportDTOs[i].PreviousIndentId;
                                                                    WorkOrderShortageDTO.PreviousIndentNumber = WorkOrderShortageNewReportDTOs[i].PreviousIndentNumber;
                                                                    WorkOrderShortageDTO.AlreadyProduced = WorkOrderShortageNewReportDTOs[i].AlreadyProduced;
                                                                    // For a new entry, MaxProductionPossible is
                                                                    // PreviousProduced (when a previous indent exists)
                                                                    // or PlannedQuantity, minus AlreadyProduced; for
                                                                    // example, planned 100 with 60 already produced
                                                                    // gives 40.
                                                                    if (SaveOrUpdate == 0)
                                                                    {
                                                                                if (WorkOrderShortageNewReportDTOs[i].PreviousIndentId != -1)
                                                                                {
                                                                                            WorkOrderShortageDTO.MaxProductionPossible = WorkOrderShortageNewReportDTOs[i].PreviousProduced - WorkOrderShortageNewReportDTOs[i].AlreadyProduced;
                                                                                }
                                                                                else
                                                                                {
                                                                                            WorkOrderShortageDTO.MaxProductionPossible = WorkOrderShortageNewReportDTOs[i].PlannedQuantity - WorkOrderShortageNewReportDTOs[i].AlreadyProduced;
                                                                                }
                                                                    }
                                                                    else
                                                                    {
                                                                                // With SaveOrUpdate non-zero, OldQuantity is first
                                                                                // subtracted from AlreadyProduced, which adds it
                                                                                // back to the limit; for example, planned 100,
                                                                                // already 60 and old 20 give 100 - 40 = 60.
                                                                                if (WorkOrderShortageNewReportDTOs[i].PreviousIndentId != -1)
                                                                                {
                                                                                            WorkOrderShortageDTO.MaxProductionPossible = WorkOrderShortageNewReportDTOs[i].PreviousProduced - (WorkOrderShortageNewReportDTOs[i].AlreadyProduced - OldQuantity);
                                                                                }
                                                                                else
                                                                                {
                                                                                            WorkOrderShortageDTO.MaxProductionPossible = WorkOrderShortageNewReportDTOs[i].PlannedQuantity - (WorkOrderShortageNewReportDTOs[i].AlreadyProduced - OldQuantity);
                                                                                }
                                                                    }
                                                                    // PlannedQuantity is copied so the planned-branch
                                                                    // limit check after the loop can read it.
                                                                    WorkOrderShortageDTO.PlannedQuantity = WorkOrderShortageNewReportDTOs[i].PlannedQuantity;

                                                                    WorkOrderShortageDTOs.Add(WorkOrderShortageDTO);
                                                        }
                                                        // Only the first row's limit is tested against
                                                        // PROQty. If PROQty is larger, the result collapses
                                                        // to that single row, with its item, SKU and UOM
                                                        // text blanked and its quantities and shortage
                                                        // zeroed, but MaxProductionPossible kept. Otherwise
                                                        // only the rows with a negative shortage remain. For
                                                        // example, planned 100, already 60 and PROQty 50
                                                        // exceed the limit of 40 and return one blank row
                                                        // with limit 40.
                                                        if (SaveOrUpdate == 0)
                                                        {
                                                                    // With no rows at all, both the blanking and the
                                                                    // filter are skipped and an empty list is returned.
                                                                    if (WorkOrderShortageDTOs.Count > 0)
                                                                    {
                                                                                if (WorkOrderShortageDTOs[0].PreviousIndentId != -1)
                                                                                {

                                                                                            // In the previous-indent branch the limit is
                                                                                            // PreviousProduced minus AlreadyProduced, the same
                                                                                            // value the loop stored, so MaxProductionPossible is
                                                                                            // left as it is.
                                                                                            if (Convert.ToDecimal(PROQty) > (WorkOrderShortageDTOs[0].PreviousProduced - WorkOrderShortageDTOs[0].AlreadyProduced))
                                                                                            {
                                                                                                        WorkOrderShortageDTOs[0].ItemCode = "";
                                                                                                        WorkOrderShortageDTOs[0].ItemName = "";
                                                                                                        WorkOrderShortageDTOs[0].SKUCode = "";
                                                                                                        WorkOrderShortageDTOs[0].SKUName = "";
                                                                                                        WorkOrderShortageDTOs[0].UOMCode = "";
                                                                                                        WorkOrderShortageDTOs[0].UOMName = "";
                                                                                                        WorkOrderShortageDTOs[0].RequiredQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].StockQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].IssuedQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].Shortage = 0;
                                                                                                        WorkOrderShortageDTOs[0].ISMakeOrBuy = "";
                                                                                                        WorkOrderShortageDTOs[0].BINNumber = "";
                                                                                                        // The blanked row goes into
                                                                                                        // TempWorkOrderShortageDTOs1, which replaces the
                                                                                                        // whole list, so every other row is dropped.
                                                                                                        TempWorkOrderShortageDTOs1.Add(WorkOrderShortageDTOs[0]);
                                                                                                        WorkOrderShortageDTOs = TempWorkOrderShortageDTOs1;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                        // Rows with a shortage of 0 or more, including
                                                                                                        // tolerance-cleared ones, are removed; when nothing
                                                                                                        // is short, the result is an empty list.
                                                                                                        WorkOrderShortageDTOs = WorkOrderShortageDTOs.FindAll(DTO => DTO.Shortage < 0);
                                                                                            }

                                                                                }
                                                                                else
                                                                                {
                                                                                            // In the planned branch the limit is PlannedQuantity
                                                                                            // minus AlreadyProduced; for example, planned 100,
                                                                                            // already 60 and PROQty 45 exceed 40.
                                                                                            if (Convert.ToDecimal(PROQty) > (WorkOrderShortageDTOs[0].PlannedQuantity - WorkOrderShortageDTOs[0].AlreadyProduced))
                                                                                            {
                                                                                                        WorkOrderShortageDTOs[0].ItemCode = "";
                                                                                                        WorkOrderShortageDTOs[0].ItemName = "";
                                                                                                        WorkOrderShortageDTOs[0].SKUCode = "";
                                                                                                        WorkOrderShortageDTOs[0].SKUName = "";
                                                                                                        WorkOrderShortageDTOs[0].UOMCode = "";
                                                                                                        WorkOrderShortageDTOs[0].UOMName = "";
                                                                                                        WorkOrderShortageDTOs[0].RequiredQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].StockQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].IssuedQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].Shortage = 0;
                                                                                                        WorkOrderShortageDTOs[0].ISMakeOrBuy = "";
                                                                                                        WorkOrderShortageDTOs[0].BINNumber = "";
                                                                                                        // Re-sets MaxProductionPossible to the same
                                                                                                        // planned-minus-produced value the loop stored.
                                                                                                        WorkOrderShortageDTOs[0].MaxProductionPossible = WorkOrderShortageDTOs[0].PlannedQuantity - WorkOrderShortageDTOs[0].AlreadyProduced;
                                                                                                        TempWorkOrderShortageDTOs1.Add(WorkOrderShortageDTOs[0]);
                                                                                                        WorkOrderShortageDTOs = TempWorkOrderShortageDTOs1;

                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                        // Same filter as the previous-indent branch: only
                                                                                                        // rows with a negative shortage are kept.
                                                                                                        WorkOrderShortageDTOs = WorkOrderShortageDTOs.FindAll(DTO => DTO.Shortage < 0);
                                                                                            }
                                                                                }
                                                                    }
                                                        }
                                                        else
                                                        {
                                                                    // The update branch repeats the same steps, but each
                                                                    // limit first subtracts OldQuantity from
                                                                    // AlreadyProduced, matching the loop's update
                                                                    // formula; for example, 80 previously produced, 70
                                                                    // already produced and old 10 allow PROQty up to 20.
                                                                    if (WorkOrderShortageDTOs.Count > 0)
                                                                    {
                                                                                if (WorkOrderShortageDTOs[0].PreviousIndentId != -1)
                                                                                {

                                                                                            // The tested limit equals the MaxProductionPossible
                                                                                            // stored by the loop for this case, so the blanked
                                                                                            // row keeps that value.
                                                                                            if (Convert.ToDecimal(PROQty) > (WorkOrderShortageDTOs[0].PreviousProduced - (WorkOrderShortageDTOs[0].AlreadyProduced - OldQuantity)))
                                                                                            {
                                                                                                        WorkOrderShortageDTOs[0].ItemCode = "";
                                                                                                        WorkOrderShortageDTOs[0].ItemName = "";
                                                                                                        WorkOrderShortageDTOs[0].SKUCode = "";
                                                                                                        WorkOrderShortageDTOs[0].SKUName = "";
                                                                                                        WorkOrderShortageDTOs[0].UOMCode = "";
                                                                                                        WorkOrderShortageDTOs[0].UOMName = "";
                                                                                                        WorkOrderShortageDTOs[0].RequiredQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].StockQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].IssuedQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].Shortage = 0;
                                                                                                        WorkOrderShortageDTOs[0].ISMakeOrBuy = "";
                                                                                                        WorkOrderShortageDTOs[0].BINNumber = "";
                                                                                                        TempWorkOrderShortageDTOs1.Add(WorkOrderShortageDTOs[0]);
                                                                                                        WorkOrderShortageDTOs = TempWorkOrderShortageDTOs1;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                        // Only rows still short are returned.
                                                                                                        WorkOrderShortageDTOs = WorkOrderShortageDTOs.FindAll(DTO => DTO.Shortage < 0);
                                                                                            }

                                                                                }
                                                                                else
                                                                                {
                                                                                            // For example, planned 100, already 60 and old 20
                                                                                            // give a limit of 60: PROQty 61 collapses the list,
                                                                                            // while PROQty 60 keeps the shortage rows.
                                                                                            if (Convert.ToDecimal(PROQty) > (WorkOrderShortageDTOs[0].PlannedQuantity - (WorkOrderShortageDTOs[0].AlreadyProduced - OldQuantity)))
                                                                                            {
                                                                                                        WorkOrderShortageDTOs[0].ItemCode = "";
                                                                                                        WorkOrderShortageDTOs[0].ItemName = "";
                                                                                                        WorkOrderShortageDTOs[0].SKUCode = "";
                                                                                                        WorkOrderShortageDTOs[0].SKUName = "";
                                                                                                        WorkOrderShortageDTOs[0].UOMCode = "";
                                                                                                        WorkOrderShortageDTOs[0].UOMName = "";
                                                                                                        WorkOrderShortageDTOs[0].RequiredQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].StockQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].IssuedQuantity = 0;
                                                                                                        WorkOrderShortageDTOs[0].Shortage = 0;
                                                                                                        WorkOrderShortageDTOs[0].ISMakeOrBuy = "";
                                                                                                        WorkOrderShortageDTOs[0].BINNumber = "";
                                                                                                        // Re-sets the limit with the same update formula the
                                                                                                        // loop used.
                                                                                                        WorkOrderShortageDTOs[0].MaxProductionPossible = WorkOrderShortageDTOs[0].PlannedQuantity - (WorkOrderShortageDTOs[0].AlreadyProduced - OldQuantity);
                                                                                                        TempWorkOrderShortageDTOs1.Add(WorkOrderShortageDTOs[0]);
                                                                                                        WorkOrderShortageDTOs = TempWorkOrderShortageDTOs1;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                        // Only rows still short are returned.
                                                                                                        WorkOrderShortageDTOs = WorkOrderShortageDTOs.FindAll(DTO => DTO.Shortage < 0);
                                                                                            }
                                                                                }
                                                                    }
                                                        }

                                                        // Turns the remaining negative shortages into
                                                        // positive amounts, so -12.5 becomes 12.5; the
                                                        // blanked row's 0 stays 0.
                                                        for (int i = 0; i < WorkOrderShortageDTOs.Count; i++)
                                                        {
                                                                    WorkOrderShortageDTOs[i].Shortage = Math.Abs(Convert.ToDecimal(WorkOrderShortageDTOs[i].Shortage));
                                                        }

                                                        // Commits the third session, which served only
                                                        // entity reads.
                                                        TempGenericDals.Commit();
                                                        return WorkOrderShortageDTOs;
                                        }
                                        catch (Exception Ex)
                                        {
                                                        // Rolls back only the session the variable holds
                                                        // when the error occurs; the sessions from earlier
                                                        // stages were already committed before the next one
                                                        // was opened.
                                                        if (TempGenericDals != null)
                                                        {
                                                                    TempGenericDals.Rollback();
                                                        }
                                                        throw Ex;
                                        }
                                        finally
                                        {
                                                        // Clearing the locals in finally does not affect the
                                                        // list already returned.
                                                        TempGenericDals = null;
                                                        TempWorkOrderShortageDTOs = null;
                                                        TempIsFlexibleRoutingAndTempPreDecessorDTOs = null;
                                                        TempShortingCheckingRequiredDTOs = null;
                                        }
                            }

                            /// <summary>
                            /// Maps criteria field names onto the A, B and C aliases of a native
                            /// SQL query, so the query passed in must define those aliases with
                            /// these columns. A null CriteriaDTO returns the text unchanged.
                            /// </summary>
                            public string ApplyShortageCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
                            {
                                        ICommonFunctionFrameDAL IFramDAL = new CommonFunctionFrameDAL();
                                        try
                                        {
                                                        if (CriteriaDTO != null)
                                                        {
                                                                    // PeriodFromDate and PeriodToDate both map to
                                                                    // A.INDENTDATE, so a date range filters that one
                                                                    // column. OuputItemId filters B.ITEMID, InputItemId
                                                                    // filters C.ITEMID, Status filters B.RELEASESTATUS,
                                                                    // and InchargeId filters A.RECIVEDBYID.
                                                                    string[,] SectionCriteriaDTO = { { "IndentId", "A.INDENTID" }, { "LocationType", "A.NATURE" }, { "OuputItemId", "B.ITEMID" }, { "InputItemId", "C.ITEMID" }, { "ProcessId", "A.PROCESSID" }, { "InchargeId", "A.RECIVEDBYID" }, { "WorkCenterId", "A.WORKCENTERID" }, { "PartyBranchId", "A.PARTYBRANCHID" }, { "Status", "B.RELEASESTATUS" }, { "PeriodFromDate", "A.INDENTDATE" }, { "PeriodToDate", "A.INDENTDATE" }, { "AllocationId", "B.ALLOCATIONID" } };
                                                                    sql = IFramDAL.ApplyCriteria(sql, SectionCriteriaDTO, CriteriaDTO, LoginDTO);
                                                        }
                                                        // The returned text includes any conditions
                                                        // ApplyCriteria added, and callers must use this
                                                        // return value rather than the original string.
                                                        return sql;
                                        }
                                        catch (Exception Ex)
                                        {
                                                        throw Ex;
                                        }
                                        finally
                                        {
                                                        IFramDAL = null;
                                        }
                            }
                #endregion
        }
}
