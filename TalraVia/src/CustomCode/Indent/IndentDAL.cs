/*
 * Builds HQL query text for indents, indent details, indent materials, process groups and fabric
 * picklists, and runs it through GetDistinctFieldsFromEachTableQuery to fill lists of DTOs. The
 * criteria-driven methods first scan the CriteriaDTO attributes for control names. These names
 * switch the base query or append subqueries. The method then passes the text through a matching
 * Apply helper twice: once with the request criteria and once with LoginDTO.UserCriteriaDTO. Each
 * helper maps criteria field names to HQL paths and hands them to ApplyCriteria. Most
 * remaining-quantity queries subtract a sum of downstream quantities, counting nulls as zero, and
 * keep only positive results. No state is kept between calls; each method creates its own DAO
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Fabric;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.Process;
using Evrenia.FrameworkDAL.DTO.Event;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {
        /// <summary>
        /// Picks one of three aggregate queries from control names in the criteria, applies the
        /// filters and returns the result rows. LoginDTO must not be null, because its
        /// UserCriteriaDTO is read for the second filter pass.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentDetailDTO> GetTotalProcured(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL Dao = new GenericNhibernateFrameDAL();
            try
            {
                // Both flags use -1 for "name absent" and 0 for "name present". Only the presence
                // of the field name matters here; its FieldValue is never read.
                int intisdyeingindent = -1;
                int intsubcontractenabled = -1;
                // With null criteria the scan is skipped and the plain sum query is used. A
                // non-null CriteriaDTO needs a non-null SectionCriteriaList and non-null FieldName
                // values, or the loops throw.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++ )
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "isdyeingindent")
                            {
                                intisdyeingindent = 0;
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "subcontractenabled")
                            {
                                intsubcontractenabled = 0;
                            }
                        }
                    }
                }
                string strQuery = " ";
                strQuery = @"Select 
                sum(indentdetail.PlannedQuantity)  as IndentDetailPlannedQuantity 
            from
            IndentDetail indentdetail 
            where 
                1=1 
";
                // The request criteria are applied first and the user's stored criteria second.
                // Each pass adds its conditions to the text produced by the one before.
                strQuery = ApplyFindAlready(strQuery, CriteriaDTO, LoginDTO);
                strQuery = ApplyFindAlready(strQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                // subcontractenabled is checked only inside this branch, so it has no effect
                // unless isdyeingindent is also present.
                if (intisdyeingindent == 0)
                {
                strQuery = "";
                // The text is rebuilt from scratch, so the filters are applied again to the new
                // query. sum divided by count gives the mean of the non-null planned quantities:
                // details with 10, 20 and 30 give 60 / 3 = 20.
                strQuery = @"Select
                sum(indentdetail.PlannedQuantity) / count(indentdetail.PlannedQuantity)  as IndentDetailPlannedQuantity 
            from
            IndentDetail indentdetail 
            where
                1=1  
";
                strQuery = ApplyFindAlready(strQuery, CriteriaDTO, LoginDTO);
                strQuery = ApplyFindAlready(strQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (intsubcontractenabled == 0)
                {
                    strQuery = "";
                    // This variant joins IndentMaterial to each detail and averages
                    // RequiredQuantity over every matching material row, not over the details. It
                    // keeps the alias indentdetail so the filter paths from ApplyFindAlready still
                    // resolve.
                    strQuery = @"Select 
                sum(indmater.RequiredQuantity) / count(indmater.RequiredQuantity)  as IndentDetailPlannedQuantity 
            from
                    IndentDetail indentdetail,IndentMaterial indmater 
            where 
                1=1 and indmater.IndentDetail.Id=indentdetail.Id
";
                strQuery = ApplyFindAlready(strQuery, CriteriaDTO, LoginDTO);
                strQuery = ApplyFindAlready(strQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                }
                // The two trailing arguments are 0, 0 here, while the other queries in this class
                // pass -1, -1.
                return Dao.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentDetailDTO>(strQuery, LoginDTO, 0, 0);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
            }
        }

        /// <summary>
        /// Adds filters to a query that declares the alias indentdetail. The paths below fail to
        /// resolve against a query that lacks it. A null CriteriaDTO returns the text unchanged.
        /// </summary>
        public string ApplyFindAlready(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL Dao = new CommonFunctionFrameDAL();
            try
            {

                // hql appending upon the criteria, mapped section fields with their corresponding table.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the HQL path it filters.
                    // IndentDetailId targets the linked IndentDetailDocument, not the detail's own
                    // Id. BizTransactionClassId goes through the indent's transaction type.
                    string[,] strColumnOwnerDAO ={ 
                                                    {"MMDetailId", "indentdetail.MMDetail.Id"},
                                                    {"IndentDetailId", "indentdetail.IndentDetailDocument.Id"},  
                                                    {"LinkTypeId", "indentdetail.LinkType.Id"},
                                                    {"ProcessGroupId", "indentdetail.ProcessGroup.Id"},
                                                    {"IndentBeamType", "indentdetail.IndentBeamType"},
                                                    {"ProcessId", "indentdetail.Indent.Process.Id"},
                                                    {"BizTransactionTypeId", "indentdetail.Indent.BizTransactionType.Id"},
                                                    {"BizTransactionClassId", "indentdetail.Indent.BizTransactionType.BIZTransactionTypeClassId"}                                                    
                                        };
                    // ApplyCriteria receives the query, this name-to-path table and the criteria,
                    // and its return value becomes the new query text.
                    Hql = Dao.ApplyCriteria(Hql, strColumnOwnerDAO, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
            }
        }

        /// <summary>
        /// Returns distinct fabrics that appear as the item of some MMDetail, joined to that
        /// detail's MMHead. The result is sorted by fabric name. When packdetailid is nonzero, it
        /// is limited to items that have a PackNumber.
        /// </summary>
        public List<TalraVia.DTO.Fabric.FabricPicklistDTO> GetSelectListForFabric(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL Dao = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";
                Hql = @"
        Select distinct 
            fabric.Id as FabricPicklistId,fabric.Name as FabricPicklistName 
                from
                    Fabric fabric, MMDetail mmdetail,MMHead mmhead 
                where     
                fabric.Id = mmdetail.Item.Id
                and mmhead.Id = mmdetail.Document.Id 
";
                // Stays 0 unless a packdetailid attribute is found. Only its FieldValue decides
                // the filter: a value of 5 turns it on, while 0 or null (which Convert.ToInt32
                // turns into 0) leaves it off.
                int intpackdetailcondition = 0;
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "packdetailid")
                            {
                                // If several packdetailid attributes exist, the last one scanned
                                // wins. A non-numeric value makes Convert.ToInt32 throw.
                                intpackdetailcondition = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                if (intpackdetailcondition != 0)
                {
                    // The subquery does not depend on the packdetailid value; any nonzero value
                    // adds the same PackNumber item check.
                    Hql = Hql + @"  and mmdetail.Item.Id in 
      (select distinct 
      packnumber.Item.Id 
  from 
      PackNumber packnumber 
  )
";
                }
                // added the general criteria
                Hql = ApplySelectListForFabric(Hql, CriteriaDTO, LoginDTO);
                // The user's stored criteria are applied after the request criteria, against the
                // same fabric, mmdetail and mmhead aliases.
                Hql = ApplySelectListForFabric(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The order by clause goes last, after both filter passes, so any conditions they
                // add come before it in the text.
                Hql = Hql + " order by \r\n";
                Hql = Hql + "   fabric.Name\r\n";
                return Dao.GetDistinctFieldsFromEachTableQuery<FabricPicklistDTO>(Hql, LoginDTO, -1, -1);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
            }
        }
    
        /// <summary>
        /// The paths here use the aliases fabric, mmdetail and mmhead, which GetSelectListForFabric
        /// declares. PartyName compares against an Id path, not a name.
        /// </summary>
        public string ApplySelectListForFabric(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL Dao = new CommonFunctionFrameDAL();
            try
            {
                // hql appending upon the criteria, mapped section fields with their corresponding table.
                if (CriteriaDTO != null)
                {
                    // Four names are mapped. Name and MerchandiserName compare names; MMHeadId and
                    // PartyName compare Id paths.
                    string[,] strColumnOwnerDAO ={ 
                                                    {"Name", "fabric.Name"},
                                                    {"MMHeadId", "mmdetail.Document.Id"},  
                                                    {"PartyName", "mmhead.Party.Id"}, 
                                                    {"MerchandiserName", "mmhead.Merchandiser.Name"}                                                               
                                        };
                    Hql = Dao.ApplyCriteria(Hql, strColumnOwnerDAO, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
            }
        }

        /// <summary>
        /// Returns indent materials that still have quantity left to assign to process groups. It
        /// takes no criteria, so every restriction comes from the fixed text below.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentMaterialDTO> GetIndentForProcessGroup(LoginDTO LoginDTO)
        {
            IGenericFrameDAL Dao = new GenericNhibernateFrameDAL();
            try
            {
                string strQuery = "";
               
                        // The right join keeps materials with no ProcessGroupDetail rows; their
                        // sum is 0, so their remaining quantity equals FinalQuantity. For example,
                        // FinalQuantity 100 with outputs 30 and null gives 100 - 30 = 70 and the
                        // row is kept; outputs 60 and 40 give 0 and the having clause drops it.
                        // The not in subquery removes details whose Id is the IndentDetailDocument
                        // of a detail on an indent of the second class constant that has an
                        // MMDetail. Every selected non-aggregate path is repeated in group by so
                        // that the per-material sum is valid.
                        strQuery = @"Select indentmaterial.Id as IndentMaterialId, 
                sku.Count.Id as SKUCountId ,sku.Count.Name as SKUCountName,  
                sku.Color.Id as SKUColorId , sku.Color.Name as SKUColorName,  
                sku.Id as SKUId , 
                biztransactiontype.Id as IndentDetailIndentBizTransactionTypeId , 
                indentmaterial.Process.Id as ProcessId,indentmaterial.Process.Name as ProcessName, 
                indentdetail.Id as IndentDetailId , 
                indentdetail.Indent.Id as IndentDetailIndentId , 
                indentdetail.Indent.IndentNumber as IndentDetailIndentIndentNumber , 
                indentdetail.Indent.IndentDate as IndentDetailIndentIndentDate , 
                indentdetail.MMDetail.Id as IndentDetailMMDetailId , 
                indentmaterial.FinalQuantity as IndentMaterialFinalQuantity,           
                indentmaterial.FinalQuantity-sum(case when processgroupdetail.ProcessOutputQuantity 
                is null then 0 else processgroupdetail.ProcessOutputQuantity end) as IndentMaterialTotalQuantity 
            from 
                ProcessGroupDetail processgroupdetail right join processgroupdetail.IndentMaterial indentmaterial 
                ,IndentDetail indentdetail,SKU sku,Indent indent,BIZTransactionType biztransactiontype 
            where 1=1 
                and indentmaterial.IndentDetail = indentdetail and indentdetail.Indent=indent 
                and indent.BizTransactionType=biztransactiontype
                and indentmaterial.SKU = sku and biztransactiontype.BIZTransactionTypeClassId=-1499999997 
                and indentdetail.IndentDetailDocument.Id=-1 
                and indentmaterial.TypeOfData=2 
                and indentdetail.Id not in 
                    (select  
                        distinct indentdetail.IndentDetailDocument.Id from IndentDetail indentdetail,Indent indent  
                    where 
                        1=1 and indentdetail.Indent.Id=indent.Id and indentdetail.MMDetail.Id <> -1 and 
                        indent.BizTransactionType.BIZTransactionTypeClassId=-1499999995 ) 
            group by indentmaterial.Id,indentmaterial.FinalQuantity,sku.Count.Id,sku.Color.Id,indentdetail.Id, 
                indentdetail.Indent.IndentNumber,indentdetail.Indent.IndentDate, sku.Id ,biztransactiontype.Id,
                indentdetail.Indent.Id,indentdetail.MMDetail.Id,sku.Count.Name,sku.Color.Name,indentmaterial.Process.Id,indentmaterial.Process.Name 
            having 
                (indentmaterial.FinalQuantity-sum(case when processgroupdetail.ProcessOutputQuantity 
                is null then 0 else processgroupdetail.ProcessOutputQuantity end)) > 0
";

                // No CriteriaDTO or UserCriteriaDTO filters are applied, so every caller gets the
                // same rows for the same data.
                return Dao.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentMaterialDTO>(strQuery, LoginDTO, -1, -1);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
            }
        }

        /// <summary>
        /// Returns a picklist of indents with Status 1 and Id other than -1, ordered by
        /// IndentNumber. Control names in the criteria can add quantity-based subqueries and choose
        /// an extra selected column.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentPicklistDTO> GetSelectListForProcurement(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL Dao = new GenericNhibernateFrameDAL();
            try
            {
                // :replacefields marks where an extra select column may go. It is replaced on
                // every path below, with an empty string when no class matches, so the token never
                // reaches the query.
                string Hql = " ";
                Hql = @"
        Select distinct 
                indent.Id as Id,indent.IndentNumber as IndentNumber, indent.CombineIndent.Id as CombineIndentId,
                indent.ReferenceNumber as ReferenceNumber, 
                indentdetail.Item.Name as ItemName,indentdetail.Item.Code as ItemCode, 
                indent.IndentDate as IndentDate, indent.ReferenceDate as ReferenceDate :replacefields 
                from
                        Indent indent, BIZTransactionType biztransactiontype,IndentDetail indentdetail 
                where 1=1    
                and indent.BizTransactionType.Id = biztransactiontype.Id and indentdetail.Indent.Id=indent.Id
                and indent.Status=1 
                and indent.Id <> -1  
";
                // Flag names act by presence (set to 1); processid and biztransactiontypeclassid
                // carry a value, and 0 means absent.
                int intcondition = 0;
                int intwarpingproductioncondition = 0;
                int intsizingproductioncondition = 0;
                int intprocessid = 0;
                int intbiztransactiontypeclassid = 0;
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // The else-if chain matches each attribute to at most one control
                            // name. When a name repeats, the later value overwrites the earlier
                            // one.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "notincondition")
                            {
                                intcondition = 1;
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "processid")
                            {
                                intprocessid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "warpingproductioncondition")
                            {
                                intwarpingproductioncondition = 1;
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "sizingproductioncondition")
                            {
                                intsizingproductioncondition = 1;
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeclassid")
                            {
                                intbiztransactiontypeclassid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                // notincondition has no effect without a nonzero processid. The id is an int, so
                // it is concatenated into the text as digits.
                if (intcondition == 1 && intprocessid != 0)
                {
                    // For each linked parent detail, this subtracts the planned quantities of its
                    // child details that have no process group, the given process (or none) and
                    // the fixed link type (or none). Indents with a positive remainder are kept: a
                    // parent planned at 500 with children of 200 and 150 leaves 150 and qualifies.
                    // The right join keeps parents with no children, whose child columns come back
                    // null; the "or ... is null" alternatives let them qualify with their full
                    // planned quantity.
                    Hql = Hql + @"  and indent.Id in 
 (select distinct 
  indentdetailproc.Indent.Id 
  from 
  IndentDetail indentdetail right join indentdetail.IndentDetailDocument indentdetailproc 
  left join indentdetail.Indent indent 
  where  1=1   
  and (indentdetail.ProcessGroup.Id = -1 or indentdetail.ProcessGroup.Id is null) 
  and (indent.Process.Id = " + intprocessid + @" or indent.Process.Id is null) 
  and (indentdetail.LinkType.Id = -1899997569 or indentdetail.LinkType.Id is null) 
  group by 
  indentdetailproc.Id, indentdetailproc.Indent.Id, indentdetailproc.PlannedQuantity 
  having (indentdetailproc.PlannedQuantity-sum(case when indentdetail.PlannedQuantity is null then 0 else indentdetail.PlannedQuantity end)) > 0) 
";
                }
                if (intwarpingproductioncondition == 1)
                {
                    // Keeps indents of the fixed transaction class where at least one detail's
                    // PlannedQuantity exceeds the summed warping OutputQty. Details with no
                    // warping rows count as 0 through the right join.
                    Hql = Hql + @"  and indent.Id in(
 Select distinct 
       indentdetail.Indent.Id 
 from      
       WarpingProduction warpingproduction right join warpingproduction.IndentDetail indentdetail 
 where      
       1=1 
       and indentdetail.Indent.BizTransactionType.BIZTransactionTypeClassId =-1499999993 
 GROUP BY       
       indentdetail.Id,indentdetail.PlannedQuantity, indentdetail.Indent.Id 
 having       
 (indentdetail.PlannedQuantity-sum(case when warpingproduction.OutputQty is null  
        then 0 else warpingproduction.OutputQty end)) > 0 
 )
";
                }
                if (intsizingproductioncondition == 1)
                {
                    // Keeps indents where a material with TypeOfData 0 has both FinalQuantity
                    // above the summed sizing OutputQty and NetQuantity above the summed
                    // SizedWeight. Both remainders must be positive, so a material fully covered
                    // on either measure drops out.
                    Hql = Hql + @"  and indent.Id in(
 Select distinct 
       indentdetail.Indent.Id 
 from      
       SizingProduction sizingproduction right join sizingproduction.IndentDetail indentdetail,IndentMaterial indentmaterial 
 where      
       1=1 
       and indentmaterial.IndentDetail.Id=indentdetail.Id and indentmaterial.TypeOfData=0 
       and indentdetail.Indent.BizTransactionType.BIZTransactionTypeClassId =-1499999987 
 GROUP BY       
       indentmaterial.Id,indentmaterial.FinalQuantity,indentmaterial.NetQuantity, indentdetail.Indent.Id 
 having       
 (indentmaterial.FinalQuantity-sum(case when sizingproduction.OutputQty is null  
        then 0 else sizingproduction.OutputQty end)) > 0 and  
       (indentmaterial.NetQuantity-sum(case when sizingproduction.SizedWeight is null  
        then 0 else sizingproduction.SizedWeight end)) > 0  
 )
";
                }
                // Only two class values add a column. Any other value, including the default 0,
                // leaves the placeholder empty.
                string strReplaceFields = @"";
                if (intbiztransactiontypeclassid == -1499999997)
                {
                    // This class takes the item name from the detail itself, while the next takes
                    // it from the linked IndentDetailDocument's item.
                    strReplaceFields = @",indentdetail.Item.Name as ItemName";
                }
                if (intbiztransactiontypeclassid == -1499999995)
                {
                    strReplaceFields = @",indentdetail.IndentDetailDocument.Item.Name as ItemName";
                }
                Hql = Hql.Replace(":replacefields", strReplaceFields);
                // The filter passes run after the control subqueries have been appended, so their
                // conditions follow them in the where clause.
                Hql = ApplySelectListForProcurement(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForProcurement(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Ordering is added last, after both filter passes.
                Hql = Hql + " order by \r\n";
                Hql = Hql + "   indent.IndentNumber\r\n";
                return Dao.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentPicklistDTO>(Hql, LoginDTO, -1, -1);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
            }
        }

        /// <summary>
        /// Maps twelve criteria names onto the indent, biztransactiontype and indentdetail aliases
        /// declared in GetSelectListForProcurement. A null CriteriaDTO returns the query unchanged.
        /// </summary>
        public string ApplySelectListForProcurement(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL Dao = new CommonFunctionFrameDAL();
            try
            {
                // hql appending upon the criteria, mapped section fields with their corresponding table.
                if (CriteriaDTO != null)
                {
                    // BIZTransactionTypeClassId equals, ignoring case, the name the caller reads
                    // to choose the extra column, so that one criterion both picks the column and
                    // is offered here for filtering. Name filters on the linked document's item,
                    // not on the detail's own item.
                    string[,] strColumnOwnerDAO ={ 
                                                    {"IndentNumber", "indent.IndentNumber"},
                                                    {"BizTransactionId", "biztransactiontype.BIZTransaction.Id"},  
                                                    {"BIZTransactionTypeId", "biztransactiontype.Id"},
                                                    {"BIZTransactionTypeClassId", "biztransactiontype.BIZTransactionTypeClassId"},  
                                                    {"Id", "indent.Id"},
                                                    {"IndentProcessId", "indent.Process.Id"},
                                                    {"IndentWorkCenterId", "indent.WorkCenter.Id"},
                                                    {"OrderId", "indentdetail.MMDetail.Document.Id"},
                                                    {"IndentType", "indent.IndentType"},  
                                                    {"Status", "indent.Status"},
                                                    {"Nature", "indent.Nature"},
                                                    {"Name", "indentdetail.IndentDetailDocument.Item.Name"}
                                        };
                    Hql = Dao.ApplyCriteria(Hql, strColumnOwnerDAO, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
            }
        }

        /// <summary>
        /// Returns one row per SKU, UOM and item combination in the given process group. Each row
        /// holds the summed ProcessOutputQuantity of that combination and the group's
        /// TotalGroupOutputQuantity. All joins are inner, so a group with no details yields an
        /// empty list.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentMaterialDTO> GetProcessGroupForDyeIndent(int ProcessGroupId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL Dao = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commondao = new CommonFunctionFrameDAL();            
            try
            {
                string strQuery = "";
                   
                    // The group's total output is repeated on each row rather than split among
                    // them. Both SKU Count and Color names sit in group by next to their Ids so
                    // they can be selected.
                    strQuery = @"Select processgroup.Id as ProcessGroupId, 
                processgroup.TotalGroupOutputQuantity as IndentMaterialProcessForQty , 
                sum(processgroupdetail.ProcessOutputQuantity) as IndentMaterialRequiredQuantity , 
                sku.Count.Id as SKUCountId , sku.Count.Name as SKUCountName,  
                sku.Color.Id as SKUColorId , sku.Color.Name as SKUColorName, sku.Id as SKUId,
                indentmaterial.UOM.Id as UOMId,indentmaterial.UOM.Name as UOMName,indentmaterial.Item.Id as ItemId 
            from 
                ProcessGroup processgroup, 
                ProcessGroupDetail processgroupdetail,SKU sku,IndentMaterial indentmaterial 
            where 1=1 
                and processgroupdetail.ProcessGroup = processgroup 
                and processgroupdetail.IndentMaterial = indentmaterial
                and indentmaterial.SKU = sku
                and processgroup.Id = :processgroupid 
            group by processgroup.Id,processgroup.TotalGroupOutputQuantity,sku.Count.Id,sku.Color.Id,sku.Id, 
                sku.Count.Name,sku.Color.Name, 
                indentmaterial.UOM.Id,indentmaterial.UOM.Name,indentmaterial.Item.Id
";

                // Names and values are parallel arrays paired by index; :processgroupid in the
                // text matches the single name here.
                string[] strParamName ={ "processgroupid" };
                Object[] objParamValue ={ ProcessGroupId};
                // The query text returned by ChangedByNamedParam replaces the original before the
                // query runs.
                strQuery = commondao.ChangedByNamedParam(strQuery, strParamName, objParamValue);

                return Dao.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentMaterialDTO>(strQuery, LoginDTO, -1, -1);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                 Dao = null;
                 commondao = null;
            }
        }

        /// <summary>
        /// Lists indent details, not materials, on indents of the fixed class with Nature 1 whose
        /// PlannedQuantity is not yet covered by process group output. The subtraction and the
        /// having test work as in GetIndentForProcessGroup, but against the detail's planned
        /// quantity.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentDetailDTO> GetIndentInHouseForProcessGroup(LoginDTO LoginDTO)
        {
            IGenericFrameDAL Dao = new GenericNhibernateFrameDAL();
            try
            {
                string strQuery = "";
                // Details with no ProcessGroupDetail rows are kept by the right join with a
                // remainder equal to their PlannedQuantity. For example, planned 80 with an output
                // of 80 gives 0 and the detail is excluded.
                strQuery = @"Select indentdetail.Indent.Id as IndentId,indentdetail.Id as IndentDetailId, 
                indentdetail.Indent.IndentNumber as IndentIndentNumber ,indentdetail.Indent.IndentDate as IndentIndentDate,  
                sku.Count.Id as SKUCountId ,sku.Count.Name as SKUCountName,  
                sku.Color.Id as SKUColorId , sku.Color.Name as SKUColorName, 
                indentdetail.PlannedQuantity-sum(case when processgroupdetail.ProcessOutputQuantity is null then 0 else processgroupdetail.ProcessOutputQuantity end) as IndentDetailPlannedQuantity 
            from 
                ProcessGroupDetail processgroupdetail right join processgroupdetail.IndentDetail indentdetail 
                ,SKU sku,Indent indent,BIZTransactionType biztransactiontype 
            where 1=1 
                and indentdetail.Indent = indent and indent.BizTransactionType=biztransactiontype 
                and indentdetail.SKU = sku and biztransactiontype.BIZTransactionTypeClassId=-1499999995 and indent.Nature=1 
            group by indentdetail.Indent.Id,indentdetail.Id,indentdetail.Indent.IndentNumber,indentdetail.Indent.IndentDate,sku.Count.Id,sku.Count.Name,sku.Color.Id,sku.Color.Name,indentdetail.PlannedQuantity 
                having (indentdetail.PlannedQuantity-sum(case when processgroupdetail.ProcessOutputQuantity is null then 0 else processgroupdetail.ProcessOutputQuantity end)) > 0 
";
                return Dao.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentDetailDTO>(strQuery, LoginDTO, -1, -1);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
            }
        }

        /// <summary>
        /// Returns the materials of one indent that still have quantity left for work planning.
        /// Each row carries the order context of its detail: item name, document number, party and
        /// merchandiser.
        /// </summary>
        public List<TalraVia.DTO.Indent.IndentMaterialDTO> GetProcurementForWorkPlan(int IndentId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL Dao = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commondao = new CommonFunctionFrameDAL();            
            try
            {
                string strQuery = "";

                // The remainder is FinalQuantity minus the summed WorkPlanDetail.PlannedQuantity,
                // with nulls as 0. FinalQuantity 50 with a planned 20 gives 30 and is kept. The
                // right join keeps materials not yet on any work plan.
                strQuery = @"Select indentmaterial.Id as IndentMaterialId, 
                indentmaterial.IndentDetail.Id as IndentDetailId,indentmaterial.SlNo as IndentMaterialSlNo,item.Id as ItemId ,sku.Id as SKUId,
                indentmaterial.IndentDetail.MMDetail.Item.Name as IndentDetailMMDetailItemName,indentmaterial.IndentDetail.MMDetail.Document.Number as IndentDetailMMDetailDocumentNumber,indentmaterial.IndentDetail.MMDetail.Document.Party.Name as IndentDetailMMDetailDocumentPartyName,indentmaterial.IndentDetail.MMDetail.Document.Merchandiser.Name as IndentDetailMMDetailDocumentMerchandiserName,
                sku.Count.Id as SKUCountId ,sku.Count.Name as SKUCountName,  
                sku.Color.Id as SKUColorId , sku.Color.Name as SKUColorName, indentmaterial.Process.Id as ProcessId,indentmaterial.Process.Name as ProcessName, 
                indentdetail.Indent.Id as IndentDetailIndentId , 
                indentdetail.Indent.IndentNumber as IndentDetailIndentIndentNumber , 
                indentdetail.Indent.IndentDate as IndentDetailIndentIndentDate , 
                indentdetail.MMDetail.Id as IndentDetailMMDetailId , 
            indentmaterial.FinalQuantity as IndentMaterialFinalQuantity, 
                indentmaterial.FinalQuantity-sum(case when workplandetail.PlannedQuantity is null then 0 else workplandetail.PlannedQuantity end) as IndentMaterialTotalQuantity 
            from 
            WorkPlanDetail workplandetail right join workplandetail.IndentMaterial indentmaterial 
                ,IndentDetail indentdetail,SKU sku,Indent indent,Item item 
                where 1=1 
                and indentmaterial.IndentDetail = indentdetail and indentdetail.Indent=indent 
                and indentmaterial.SKU = sku and indentmaterial.Item=item and indentdetail.Indent.Id=:indentid 
            group by indentmaterial.Id,indentmaterial.FinalQuantity,sku.Count.Id,sku.Color.Id,indentdetail.Indent.Id,
            indentdetail.Indent.IndentNumber,indentdetail.Indent.IndentDate,indentdetail.MMDetail.Id,sku.Count.Name,sku.Color.Name,indentmaterial.Process.Id,indentmaterial.Process.Name,
            indentmaterial.IndentDetail.Id,indentmaterial.SlNo,item.Id,sku.Id,
            indentmaterial.IndentDetail.MMDetail.Item.Name,indentmaterial.IndentDetail.MMDetail.Document.Number,indentmaterial.IndentDetail.MMDetail.Document.Party.Name,indentmaterial.IndentDetail.MMDetail.Document.Merchandiser.Name
                having (indentmaterial.FinalQuantity-sum(case when workplandetail.PlannedQuantity is null then 0 else workplandetail.PlannedQuantity end)) > 0 
";
                // :indentid is filled from IndentId by ChangedByNamedParam, pairing names and
                // values by index.
                string[] strParamName ={ "indentid" };
                Object[] objParamValue ={ IndentId};
                strQuery = commondao.ChangedByNamedParam(strQuery, strParamName, objParamValue);
                return Dao.GetDistinctFieldsFromEachTableQuery<TalraVia.DTO.Indent.IndentMaterialDTO>(strQuery, LoginDTO, -1, -1);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Dao = null;
                commondao = null;
            }
        }

        #region Delete Indent

        /// <summary>
        /// Returns SQL text for two DELETE statements but does not run them; the caller must
        /// execute the string. It uses physical table names, not HQL entities.
        /// </summary>
        public string DeleteIndentDetails(int IndentId)
        {
            try
            {
                // Materials go first because they are found through a subquery on TINDENTDETAIL.
                // If the details were removed first, that subquery would match nothing and the
                // materials would remain. IndentId 42 produces INDENTID= '42', with the id written
                // as a quoted literal.
                string strQuery = @" DELETE FROM TINDENTMATERIAL WHERE INDENTDETAILID IN (SELECT DISTINCT INDENTDETAILID FROM TINDENTDETAIL WHERE INDENTID= '" + IndentId.ToString() + @"') ";
                // The second statement is joined to the first with a single space and no
                // separator, so both go out in one string.
                strQuery = strQuery + @" DELETE FROM TINDENTDETAIL WHERE INDENTID='" + IndentId.ToString() + @"' ";
                return strQuery;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
    }
}
