/*
 * Builds one of four SQL Server report queries over production detail rows and their attached
 * rejection and rework reason rows, then runs it either for a page of rows or for a total count.
 * The `Type` argument picks the query shape: 0 is a per-reason detail list with resources and lot
 * numbers, 1 is a grouped breakup, 2 is a per-reason pivot across five sort-ordered reason slots,
 * and 3 is the detail list without resource tables. The criteria list is read first for a grouping
 * choice and a reason type. Request criteria and then the login's user criteria are appended to
 * the fixed WHERE text before any ORDER BY, GROUP BY or HAVING. In page mode, the Reason1–Reason5
 * labels are copied onto every returned row before the list goes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalraVia.CustomCode.Production
{
    /// <summary>
    /// CLASSNAME:      ProductionDAL
    /// DESCRIPTION:    C# file for Production
    /// </summary>
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns report rows for the chosen query shape, or, when `Count` is true, a one-element
        /// list holding only the row count. `FirstNumber` and `MaxResult` are used only in page
        /// mode, where they go to the select call. `LoginDTO` supplies the connection context for
        /// both the select and the count call, and it also supplies the second set of criteria.
        /// </summary>
        public System.Collections.Generic.List<TalraVia.DTO.Production.RejectionReworkReasonDTO> RejectionReworkReasonRegisterSummary(Int32 Type, Int32 FirstNumber, Int32 MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Boolean Count = false)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            // Runs the finished SQL text. In page mode it returns mapped DTO rows, and in count
            // mode it returns a row total.
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL objGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            // Used only in the breakup branch (`Type` 1), to substitute named values into the
            // query text.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL objCommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            // `Qry` starts as a single space and is overwritten by whichever `Type` branch
            // matches.
            String Qry = " ";
            String Qrytwo = "";
            // Stays 0 when no "grouptype" criterion is given, so the breakup query then groups by
            // item group.
            Int32 groupBy = 0;
            // Read from the criteria but used only as a named value passed in the breakup branch.
            Int32 reasonType = 0;
            try
            {
                objGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // A request without criteria is rejected before any SQL is built, with the
                // framework's not-found exception and its fixed message code.
                if (CriteriaDTO == null)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                }

                // Scans every attribute of every criteria section, so a grouping or reason-type
                // attribute is found wherever it sits.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        // The field-name match ignores case through `ToLower`, so "GroupType" and
                        // "grouptype" both match. If the name appears more than once, the last one
                        // scanned wins.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "grouptype")
                        {
                            // `Convert.ToInt32` turns a null value into 0, which selects item
                            // grouping. Non-numeric text throws a `FormatException` and ends the
                            // call.
                            groupBy = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "reasontype")
                        {
                            reasonType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }

                    }
                }

                // Type 0 builds the detail query: one row per production detail, per reason row
                // and per joined production resource row, with master-data names attached.
                if (Type == 0)
                {
                    //Detail Query 

                    Qry = "SELECT  \r\n";
                    // The SELECT aliases must match property names on `RejectionReworkReasonDTO`,
                    // because the select call maps result columns to that type.
                    Qry += "a.INDENTID as IndentId, \r\n";
                    Qry += "a.INDENTDATE as IndentDate, \r\n";
                    Qry += "a.INDENTNUMBER as IndentNumber, \r\n";
                    Qry += "f.PRODUCTIONID as ProductionId, \r\n";
                    Qry += "f.PRODUCTIONDATE as ProductionDate, \r\n";
                    Qry += "f.PRODUCTIONNUMBER as ProductionNumber, \r\n";
                    Qry += "c.QUANTITY as Quantity, \r\n";
                    Qry += "c.UOMID as UomId, \r\n";
                    Qry += "c.ALLOCATIONID as AllocationId, \r\n";
                    Qry += "c.PRODUCTIONQUANTITY as ProductionQuantity, \r\n";
                    Qry += "c.GOODQUANTITY as GoodQuantity, \r\n";
                    Qry += "c.REJECTEDQUANTITY as RejectedQuantity, \r\n";
                    Qry += "c.REWORKQUANTITY as ReworkQuantity, \r\n";
                    Qry += "c.OTHERQUANTITY as OtherQuantity, \r\n";

                    // Divides by production quantity, with a zero quantity replaced by 1 so the
                    // division cannot fail. Example: rework 5 on production 200 gives 5/200*100 =
                    // 2.5. Rework 3 on production 0 gives 3/1*100 = 300.
                    Qry += "c.REWORKQUANTITY/(case when c.PRODUCTIONQUANTITY =0 then 1 else c.PRODUCTIONQUANTITY end) * 100  AS ReworkRejectQuantity,\r\n";
                    // The alias pairing is crossed. `ReworkRejectQuantity` carries the rework
                    // percentage and `RejectReworkQuantity` carries the rejection percentage, so
                    // consumers must read them in that pairing.
                    Qry += "c.REJECTEDQUANTITY/(case when c.PRODUCTIONQUANTITY =0 then 1 else c.PRODUCTIONQUANTITY end) * 100  AS RejectReworkQuantity,\r\n";

                    Qry += "c.ITEMID as ItemId,\r\n";
                    Qry += "n.ITEMCODE as ItemCode,\r\n";
                    Qry += "n.ITEMNAME as ItemName,\r\n";
                    Qry += "n.ITEMSHORTNAME as ItemShortName,\r\n";
                    Qry += "n.ITEMDESCRIPTION as ItemDescription,\r\n";
                    Qry += "c.SKUID as SKUId,\r\n";
                    Qry += "o.SKUNAME as SKUName,\r\n";
                    Qry += "o.SKUCODE as SKUCode,\r\n";
                    Qry += "n.CATEGORYID as ItemCategoryId,\r\n";
                    Qry += "cat.ITEMCATEGORYCODE as ItemCategoryCode,\r\n";
                    Qry += "cat.ITEMCATEGORYNAME as ItemCategoryName,\r\n";
                    Qry += "n.SUBCATEGORYID as ItemSubCategoryId,\r\n";
                    Qry += "sub.ITEMSUBCATEGORYCODE as ItemSubCategoryCode,\r\n";
                    Qry += "sub.ITEMSUBCATEGORYNAME as ItemSubCategoryName,\r\n";
                    Qry += "n.ITEMGROUPID as ItemGroupId,\r\n";
                    Qry += "grp.ITEMGROUPCODE as ItemGroupCode,\r\n";
                    Qry += "grp.ITEMGROUPNAME as ItemGroupName,\r\n";
                    Qry += "f.WORKCENTERID as WorkCenterId,\r\n";
                    Qry += "g.WORKCENTERCODE as WorkCenterCode,\r\n";
                    Qry += "g.WORKCENTERNAME as WorkCenterName,\r\n";



                    // Picks the first id that is not -1, in this order: resource, then employee,
                    // then machine. Example: resource -1, employee 42, machine 7 gives 42. If all
                    // three are -1, the result is -1 from the machine column. The code and name
                    // columns below follow the same order.
                    Qry += "case when i.RESOURCEID <>-1 then i.RESOURCEID\r\n";
                    Qry += "     when i.employeeid <>-1 then i.employeeid\r\n";
                    Qry += "else i.machineid end as ResourceId,\r\n";
                    Qry += "case when i.RESOURCEID <>-1 then j.RESOURCECODE\r\n";
                    Qry += "     when i.employeeid <>-1 then emp.employeecode\r\n";
                    Qry += "else mm.machinecode end as ResourceCode,\r\n";
                    Qry += "case when i.RESOURCEID <>-1 then j.RESOURCEname\r\n";
                    Qry += "     when i.employeeid <>-1 then emp.employeename\r\n";
                    Qry += "else mm.machinename end as ResourceName,\r\n";
                    // The resource type columns always come from the resource master row, even
                    // when the resource id is -1 and the id, code and name came from the employee
                    // or machine.
                    Qry += "j.RESOURCETYPEID as ResourceTypeId,\r\n";
                    Qry += "k.RESOURCETYPECODE as ResourceTypeCode,\r\n";
                    Qry += "k.RESOURCETYPENAME as ResourceTypeName,\r\n";
                    Qry += "k.REMARKS as ResourceRemarks,\r\n";
                    Qry += "a.PROCESSID as ProcessId,\r\n";
                    Qry += "h.PROCESSCODE as ProcessCode,\r\n";
                    Qry += "h.PROCESSNAME as ProcessName,\r\n";
                    Qry += "d.REASONID as ReasonId,\r\n";
                    Qry += "e.REASONCODE as ReasonCode,\r\n";
                    Qry += "e.REASONNAME as ReasonName,\r\n";
                    Qry += "e.REMARKS as Remarks,\r\n";
                    Qry += "e.REASONTYPEID as ReasonTypeId,\r\n";
                    Qry += "p.GCMCODE as ReasonTypeCode,\r\n";
                    Qry += "p.GCMNAME as ReasonTypeName,\r\n";
                    Qry += "d.GOODQUANTITY as ReasonGoodQuantity,\r\n";
                    Qry += "d.REJECTEDQUANTITY as ReasonRejectedQuantity,\r\n";
                    Qry += "d.REWORKQUANTITY as ReasonReworkQuantity,\r\n";
                    Qry += "d.OTHERQUANTITY as ReasonOtherQuantity,\r\n";
                    Qry += "d.REMARKS as ReasonRemarks,\r\n";
                    Qry += "d.LOTID as LotId,\r\n";
                    // `isnull` turns a missing lot string into an empty string rather than NULL.
                    Qry += "isnull(lotinf.LOTNUMBER,'') as LotNumber\r\n";

                    Qry += "from \r\n";
                    // Comma joins and explicit outer joins are mixed here. The outer joins chain
                    // from `b` onward, and the comma-listed tables are tied in by equality
                    // conditions in WHERE, which makes them behave as inner joins.
                    Qry += "TINDENT a ,\r\n";
                    Qry += "TINDENTDETAIL b\r\n";
                    Qry += "left outer join Tproductiondetail c on (b.indentdetailid=c.INDENTDETAILID)\r\n";
                    // Attaches reason rows whose header id and object id equal the production id
                    // and detail id, limited to the two fixed header and object type ids.
                    Qry += "left outer join TITEMREASON d on ( c.PRODUCTIONID=d.OBJECTHEADERID and c.PRODUCTIONDETAILID=d.OBJECTID and d.OBJECTHEADERTYPEID=-1399999705 and d.OBJECTTYPEID=-1399999703)\r\n";
                    // Concatenates the lot numbers of the row's lot, each prefixed by three
                    // spaces. `STUFF` then removes only the first character. Example: lots L1 and
                    // L2 give "   L1   L2", which becomes "  L1   L2". A lot id of -1 yields no
                    // rows, so the value is NULL.
                    Qry += "outer apply( SELECT STUFF((SELECT '   ' + lt.LOTNUMBER\r\n";
                    Qry += "                FROM tlotdetail ltdtl,tlot lt  where\r\n";
                    Qry += "                ltdtl.lotid=lt.lotid\r\n";
                    Qry += "                and ltdtl.LOTID=d.LOTID     \r\n";
                    Qry += "                and ltdtl.LOTID<>-1  \r\n";
                    Qry += "                FOR XML PATH('')) ,1,1,'') AS LOTNUMBER ) lotinf \r\n";
                    // Reason master and reason-type lookup are outer joins, so a reason id with no
                    // master row still passes these joins with NULL names.
                    Qry += "left outer join MREASON e on ( d.REASONID=e.REASONID) \r\n";
                    Qry += "Left outer join MGCM p on (e.REASONTYPEID=p.GCMID), \r\n";
                    Qry += "TPRODUCTION f,\r\n";
                    Qry += "MWORKCENTER g,\r\n";
                    Qry += "MPROCESS h,\r\n";
                    Qry += "TPRODUCTIONRESOURCE i,\r\n";
                    Qry += "MRESOURCE j,\r\n";
                    Qry += "memployee emp,\r\n";
                    Qry += "mmachine mm,\r\n";
                    Qry += "MRESOURCETYPE k,\r\n";
                    Qry += "TPRODUCTIONOPERATION l,\r\n";
                    Qry += "TPRODUCTIONPROCESS m,\r\n";
                    Qry += "MITEM n,\r\n";
                    Qry += "MSKU o,\r\n";
                    Qry += "MITEMCATEGORY cat,\r\n";
                    Qry += "MITEMSUBCATEGORY sub,\r\n";
                    Qry += "MITEMGROUP grp\r\n";
                    // The `1=1` lets every following condition, including those appended by the
                    // criteria helper, start with "and".
                    Qry += "where 1=1\r\n";
                    Qry += "and a.indentid=b.indentid\r\n";
                    Qry += "and f.PRODUCTIONID=c.PRODUCTIONID\r\n";
                    Qry += "and f.WORKCENTERID=g.WORKCENTERID\r\n";
                    Qry += "and a.PROCESSID=h.PROCESSID\r\n";
                    Qry += "and i.RESOURCEID=j.RESOURCEID\r\n";
                    // These equality joins need an employee row and a machine row whose ids match
                    // the production resource row, including a -1 id. Without such rows the whole
                    // row is dropped.
                    Qry += "and i.employeeid=emp.employeeid\r\n";
                    Qry += "and i.machineid=mm.machineid\r\n";
                    Qry += "and j.RESOURCETYPEID=k.RESOURCETYPEID\r\n";
                    Qry += "and i.PRODUCTIONPROCESSID =m.PRODUCTIONPROCESSID\r\n";
                    Qry += "and m.PRODUCTIONDETAILID=c.PRODUCTIONDETAILID\r\n";
                    Qry += "and i.PRODUCTIONOPERATIONID =l.PRODUCTIONOPERATIONID \r\n";
                    Qry += "and c.ITEMID=n.ITEMID\r\n";
                    Qry += "and c.SKUID=o.SKUID\r\n";
                    Qry += "and n.CATEGORYID=cat.ITEMCATEGORYID\r\n";
                    Qry += "and n.SUBCATEGORYID=sub.ITEMSUBCATEGORYID\r\n";
                    // Comparing a NULL `ITEMREASONID` with -1 is not true, so detail rows with no
                    // attached reason row are excluded. This turns the left join to `d` into an
                    // inner filter.
                    Qry += "and d.ITEMREASONID <> -1\r\n";
                    // Only reason rows that record some rejection or some rework are listed. Rows
                    // with only good or other quantities are dropped.
                    Qry += "and ((d.REJECTEDQUANTITY <>0) or (d.REWORKQUANTITY<>0))\r\n";
                    Qry += "and n.ITEMGROUPID=grp.ITEMGROUPID\r\n";
                    // Appends the request's criteria. The returned text replaces `Qry`, and this
                    // happens before ORDER BY so the additions stay inside the WHERE section.
                    Qry = RejectionReworkReasonCriteria(Qry, CriteriaDTO, LoginDTO);
                    // Applies the logged-in user's own criteria through the same helper, after the
                    // request criteria.
                    Qry = RejectionReworkReasonCriteria(Qry, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // ORDER BY is left out when counting, so the count runs on the bare filtered
                    // query.
                    if (!Count)
                    {
                        Qry += " ORDER BY \r\n";
                        // Orders by production id first, so rows of one production stay together.
                        // Process and item order only within a work center.
                        Qry += " f.PRODUCTIONID,f.PRODUCTIONDATE,f.PRODUCTIONNUMBER,f.WORKCENTERId,a.PROCESSID,c.ITEMID \r\n";
                    }

                }
                else if (Type == 1)
                {
                    ///BreakUp Query

                    if (groupBy == 0)//Item Group
                    {
                        // Each grouping choice sets Id, Code and Name columns. The matching GROUP
                        // BY list is appended later in the `Type` 1 block near the end, so both
                        // must be edited together.
                        Qrytwo = "n.ITEMGROUPID as Id,grp.ITEMGROUPCODE as Code,grp.ITEMGROUPNAME as Name\r\n";
                    }
                    if (groupBy == 1)//Work Center
                    {
                        Qrytwo = "f.workcenterid as Id,g.workcentercode as Code,g.workcentername as Name\r\n";
                    }
                    if (groupBy == 2)//Resource
                    {
                        // Uses the same resource, then employee, then machine preference as the
                        // detail query. The GROUP BY for this choice must therefore include the
                        // employee and machine columns these expressions read.
                        Qrytwo = "case when i.RESOURCEID <>-1 then i.RESOURCEID\r\n";
                        Qrytwo+= "     when i.employeeid <>-1 then i.employeeid\r\n";
                        Qrytwo+= "else i.machineid end as Id,\r\n";
                        Qrytwo += "case when i.RESOURCEID <>-1 then j.RESOURCECODE\r\n";
                        Qrytwo += "     when i.employeeid <>-1 then emp.employeecode\r\n";
                        Qrytwo += "else mm.machinecode end as Code,\r\n";
                        Qrytwo += "case when i.RESOURCEID <>-1 then j.RESOURCEname\r\n";
                        Qrytwo += "     when i.employeeid <>-1 then emp.employeename\r\n";
                        Qrytwo += "else mm.machinename end as Name\r\n";
                    }
                    if (groupBy == 3)//Item
                    {
                        // Item grouping takes item and SKU ids from the reason row `d`, not from
                        // the production detail `c`. The GROUP BY for this choice uses the same
                        // `d` columns.
                        Qrytwo = "d.ITEMID as Id,n.ITEMCODE as Code,n.ITEMNAME as Name,d.SKUID as SKUId,o.SKUCODE as SKUCode,o.SKUNAME as SKUName\r\n";
                    }

                    Qry = "SELECT  \r\n";
                    // `:fields` is a named placeholder for the grouping columns held in `Qrytwo`.
                    // It is paired with that value in the substitution call below.
                    Qry += ":fields,\r\n";
                    Qry += "d.REASONID as ReasonId,\r\n";
                    Qry += "e.REASONCODE as ReasonCode,\r\n";
                    Qry += "e.REASONNAME as ReasonName,\r\n";
                    // The production and detail-level totals are summed over every joined row in
                    // the group, alongside the reason-level totals from `d`.
                    Qry += "sum(c.PRODUCTIONQUANTITY) as SumOfProductionQuantity, \r\n";
                    Qry += "avg(c.PRODUCTIONQUANTITY) as AvgOfProductionQuantity,\r\n";
                    Qry += "sum(c.REJECTEDQUANTITY) as SumOfRejectedQuantity, \r\n";
                    Qry += "sum(c.REWORKQUANTITY) as SumOfReworkQuantity,\r\n";
                    Qry += "sum(d.REJECTEDQUANTITY) as SumOfReasonRejectedQuantity, \r\n";
                    Qry += "sum(d.REWORKQUANTITY) as SumOfReasonReworkQuantity, \r\n";
                    // Unlike the detail query, these ratios are not multiplied by 100. Example: 10
                    // rejected against 400 produced gives 0.025. A zero production total is
                    // replaced by 1.
                    Qry += "sum(d.REJECTEDQUANTITY)/(case when sum(c.PRODUCTIONQUANTITY)=0 then 1 else sum(c.PRODUCTIONQUANTITY) end) as RejectionPercent, \r\n";
                    Qry += "sum(d.REWORKQUANTITY)/(case when sum(c.PRODUCTIONQUANTITY)=0 then 1 else sum(c.PRODUCTIONQUANTITY) end) as ReworkPercent \r\n";
                    Qry += ",sum(d.GOODQUANTITY) as SumOfReasonGoodQuantity\r\n";
                    Qry += ",sum(d.OTHERQUANTITY) as SumOfReasonOtherQuantity\r\n";
                    Qry += "from \r\n";
                    Qry += "TINDENT a ,\r\n";
                    Qry += "TINDENTDETAIL b\r\n";
                    Qry += "left outer join Tproductiondetail c on (b.indentdetailid=c.INDENTDETAILID)\r\n";
                    Qry += "left outer join TITEMREASON d on ( c.PRODUCTIONID=d.OBJECTHEADERID and c.PRODUCTIONDETAILID=d.OBJECTID and d.OBJECTHEADERTYPEID=-1399999705 and d.OBJECTTYPEID=-1399999703)\r\n";
                    Qry += "left outer join MREASON e on ( d.REASONID=e.REASONID) \r\n";
                    Qry += "Left outer join MGCM p on (e.REASONTYPEID=p.GCMID), \r\n";
                    Qry += "TPRODUCTION f,\r\n";
                    Qry += "MWORKCENTER g,\r\n";
                    Qry += "MPROCESS h,\r\n";
                    Qry += "TPRODUCTIONRESOURCE i,\r\n";
                    Qry += "MRESOURCE j,\r\n";
                    Qry += "memployee emp,\r\n";
                    Qry += "mmachine mm,\r\n";
                    Qry += "MRESOURCETYPE k,\r\n";
                    Qry += "TPRODUCTIONOPERATION l,\r\n";
                    Qry += "TPRODUCTIONPROCESS m,\r\n";
                    Qry += "MITEM n,\r\n";
                    Qry += "MSKU o,\r\n";
                    Qry += "MITEMCATEGORY cat,\r\n";
                    Qry += "MITEMSUBCATEGORY sub,\r\n";
                    Qry += "MITEMGROUP grp\r\n";
                    Qry += "where 1=1\r\n";
                    Qry += "and a.indentid=b.indentid\r\n";
                    Qry += "and f.PRODUCTIONID=c.PRODUCTIONID\r\n";
                    Qry += "and f.WORKCENTERID=g.WORKCENTERID\r\n";
                    Qry += "and a.PROCESSID=h.PROCESSID\r\n";
                    Qry += "and i.RESOURCEID=j.RESOURCEID\r\n";
                    Qry += "and i.employeeid=emp.employeeid\r\n";
                    Qry += "and i.machineid=mm.machineid\r\n";
                    Qry += "and j.RESOURCETYPEID=k.RESOURCETYPEID\r\n";
                    Qry += "and i.PRODUCTIONPROCESSID =m.PRODUCTIONPROCESSID\r\n";
                    Qry += "and m.PRODUCTIONDETAILID=c.PRODUCTIONDETAILID\r\n";
                    Qry += "and i.PRODUCTIONOPERATIONID =l.PRODUCTIONOPERATIONID \r\n";
                    Qry += "and c.ITEMID=n.ITEMID\r\n";
                    Qry += "and c.SKUID=o.SKUID\r\n";
                    Qry += "and n.CATEGORYID=cat.ITEMCATEGORYID\r\n";
                    Qry += "and n.SUBCATEGORYID=sub.ITEMSUBCATEGORYID\r\n";
                    // There is no nonzero filter on individual reason rows here. The HAVING clause
                    // added later applies it to each group's sums instead.
                    Qry += "and d.ITEMREASONID <> -1\r\n";
                    Qry += "and n.ITEMGROUPID=grp.ITEMGROUPID\r\n";
                    // Criteria are appended before the named-value substitution and before GROUP
                    // BY and HAVING are added.
                    Qry = RejectionReworkReasonCriteria(Qry, CriteriaDTO, LoginDTO);
                    Qry = RejectionReworkReasonCriteria(Qry, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Names and values pair by position: "type" with `Type`, "grouptype" with
                    // `groupBy`, "fields" with `Qrytwo` and "reasontype" with `reasonType`.
                    // Reordering one array without the other breaks the pairing.
                    String[] chkStringNames = { "type", "grouptype", "fields", "reasontype" };
                    object[] chkStringValues = { Type, groupBy, Qrytwo, reasonType };

                    Qry = objCommonFunctionFrameDAL.ChangedByNamedParam(Qry, chkStringNames, chkStringValues);
                }
                else if (Type == 2)
                {

                    //Reason Pivot Query
                    Qry = " SELECT \r\n";
                    // Type 2 builds the pivot query: one row per grouped detail and reason row,
                    // with quantities split into five sort-order buckets plus a remainder.
                    Qry += " a.INDENTID as IndentId, \r\n";
                    Qry += " a.INDENTDATE as IndentDate, \r\n";
                    Qry += " a.INDENTNUMBER as IndentNumber, \r\n";
                    Qry += " f.PRODUCTIONID as ProductionId, \r\n";
                    Qry += " f.PRODUCTIONDATE as ProductionDate, \r\n";
                    Qry += " f.PRODUCTIONNUMBER as ProductionNumber, \r\n";
                    Qry += " c.QUANTITY as Quantity, \r\n";
                    Qry += " c.PRODUCTIONQUANTITY as ProductionQuantity, \r\n";
                    Qry += " c.GOODQUANTITY as GoodQuantity, \r\n";
                    Qry += " c.ITEMID as ItemId,\r\n";
                    Qry += " n.ITEMCODE as ItemCode,\r\n";
                    Qry += " n.ITEMNAME as ItemName,\r\n";
                    Qry += " n.ITEMSHORTNAME as ItemShortName,\r\n";
                    Qry += " n.ITEMDESCRIPTION as ItemDescription,\r\n";
                    Qry += " c.SKUID as SKUId,\r\n";
                    Qry += " o.SKUNAME as SKUName,\r\n";
                    Qry += " o.SKUCODE as SKUCode,\r\n";
                    Qry += " n.CATEGORYID as ItemCategoryId,\r\n";
                    Qry += " cat.ITEMCATEGORYCODE as ItemCategoryCode,\r\n";
                    Qry += " cat.ITEMCATEGORYNAME as ItemCategoryName,\r\n";
                    Qry += " n.SUBCATEGORYID as ItemSubCategoryId,\r\n";
                    Qry += " sub.ITEMSUBCATEGORYCODE as ItemSubCategoryCode,\r\n";
                    Qry += " sub.ITEMSUBCATEGORYNAME as ItemSubCategoryName,\r\n";
                    Qry += " n.ITEMGROUPID as ItemGroupId,\r\n";
                    Qry += " grp.ITEMGROUPCODE as ItemGroupCode,\r\n";
                    Qry += " grp.ITEMGROUPNAME as ItemGroupName,\r\n";
                    Qry += " f.WORKCENTERID as WorkCenterId,\r\n";
                    Qry += " g.WORKCENTERCODE as WorkCenterCode,\r\n";
                    Qry += " g.WORKCENTERNAME as WorkCenterName,\r\n";
                    // The resource columns come straight from the resource tables. The employee
                    // and machine fallback is not used here, and those tables are not joined.
                    Qry += " i.RESOURCEID as ResourceId,\r\n";
                    Qry += " j.RESOURCECODE as ResourceCode,\r\n";
                    Qry += " j.RESOURCENAME as ResourceName, \r\n";
                    Qry += " a.PROCESSID as ProcessId,\r\n";
                    Qry += " h.PROCESSCODE as ProcessCode,\r\n";
                    Qry += " h.PROCESSNAME as ProcessName,\r\n";
                    Qry += " d.REASONID as ReasonId,\r\n";
                    Qry += " e.REASONCODE as ReasonCode,\r\n";
                    Qry += " e.REASONNAME as ReasonName,\r\n";
                    Qry += " e.REMARKS as Remarks,\r\n";
                    Qry += " d.LOTID as LotId,\r\n";
                    Qry += " isnull(lotinf.LOTNUMBER,'') as LotNumber,\r\n";
                    // The same cast expression is repeated in GROUP BY, so the selected expression
                    // matches a grouped one.
                    Qry += " cast(d.REMARKS as varchar(4000)) as ReasonRemarks,\r\n";
                    Qry += " d.REJECTEDQUANTITY as ReasonRejectedQuantity,\r\n";
                    Qry += " d.REWORKQUANTITY as ReasonReworkQuantity,\r\n";
                    Qry += " d.OTHERQUANTITY as ReasonOtherQuantity,\r\n";
                    // `Reason1` to `Reason5` hold the reason codes with sort orders 1 to 5, taken
                    // from the single-row `RR` subquery. Every row therefore carries the same five
                    // labels.
                    Qry += "  RR.R1 as Reason1,\r\n";
                    Qry += "  RR.R2 as Reason2,\r\n";
                    Qry += "  RR.R3 as Reason3,\r\n";
                    Qry += "  RR.R4 as Reason4,\r\n";
                    Qry += "  RR.R5 as Reason5,\r\n";
                    // Each bucket adds rework and rejected quantity only for reasons with that
                    // sort order. Example: a sort order 2 reason with 3 rejected and 1 rework puts
                    // 4 into `ReasonSort2Quantity` and 0 into the other buckets.
                    Qry += " sum(case e.SORTORDER when 1 then  d.REWORKQUANTITY+ d.REJECTEDQUANTITY  else 0   end) as ReasonSort1Quantity,\r\n";
                    Qry += " sum(case e.SORTORDER when 2 then  d.REWORKQUANTITY+ d.REJECTEDQUANTITY  else 0   end) as ReasonSort2Quantity,\r\n";
                    Qry += " sum(case e.SORTORDER when 3 then  d.REWORKQUANTITY+ d.REJECTEDQUANTITY  else 0   end) as ReasonSort3Quantity,\r\n";
                    Qry += " sum(case e.SORTORDER when 4 then  d.REWORKQUANTITY+ d.REJECTEDQUANTITY  else 0   end) as ReasonSort4Quantity,\r\n";
                    Qry += " sum(case e.SORTORDER when 5 then  d.REWORKQUANTITY+ d.REJECTEDQUANTITY  else 0   end) as ReasonSort5Quantity,\r\n";
                    // Collects reasons whose sort order is outside 1–5. A NULL sort order makes
                    // `NOT IN` unknown, so those quantities count as 0 here and land in no bucket.
                    Qry += " sum(case  when  e.SORTORDER not IN(1,2,3,4,5) then  d.REWORKQUANTITY+ d.REJECTEDQUANTITY  else 0   end) as OtherReasonQuantity\r\n";

                    Qry += " from \r\n";
                    Qry += " TINDENT a ,\r\n";
                    Qry += " TINDENTDETAIL b\r\n";
                    Qry += " left outer join Tproductiondetail c on (b.indentdetailid=c.INDENTDETAILID)\r\n";
                    Qry += " left outer join TITEMREASON d on ( c.PRODUCTIONID=d.OBJECTHEADERID and c.PRODUCTIONDETAILID=d.OBJECTID and d.OBJECTHEADERTYPEID=-1399999705 and d.OBJECTTYPEID=-1399999703)\r\n";
                    // This is the same lot number concatenation as in the detail query. Its output
                    // is also listed in GROUP BY.
                    Qry += " outer apply( SELECT STUFF((SELECT '   ' + lt.LOTNUMBER\r\n";
                    Qry += "                 FROM tlotdetail ltdtl,tlot lt  where\r\n";
                    Qry += "                 ltdtl.lotid=lt.lotid\r\n";
                    Qry += "                 and ltdtl.LOTID=d.LOTID     \r\n";
                    Qry += "                 and ltdtl.LOTID<>-1  \r\n";
                    Qry += "                 FOR XML PATH('')) ,1,1,'') AS LOTNUMBER ) lotinf \r\n";
                    Qry += " left outer join MREASON e on ( d.REASONID=e.REASONID) \r\n";
                    Qry += " Left outer join MGCM p on (e.REASONTYPEID=p.GCMID), \r\n";
                    Qry += " TPRODUCTION f,\r\n";
                    Qry += " MWORKCENTER g,\r\n";
                    Qry += " MPROCESS h,\r\n";
                    Qry += " TPRODUCTIONRESOURCE i,\r\n";
                    Qry += " MRESOURCE j,\r\n";
                    // Only the resource master and resource type are joined in this branch. The
                    // employee and machine tables are absent.
                    Qry += " MRESOURCETYPE k,\r\n";
                    Qry += " TPRODUCTIONOPERATION l,\r\n";
                    Qry += " TPRODUCTIONPROCESS m,\r\n";
                    Qry += " MITEM n,\r\n";
                    Qry += " MSKU o,\r\n";
                    Qry += " MITEMCATEGORY cat,\r\n";
                    Qry += " MITEMSUBCATEGORY sub,\r\n";
                    Qry += " MITEMGROUP grp\r\n";
                    // `RR` is an aggregate without GROUP BY, so it always yields exactly one row,
                    // with NULLs if no reason qualifies. Joining it on `1=1` never drops or
                    // duplicates rows.
                    Qry += " left outer join  \r\n";
                    Qry += " (select  \r\n";
                    Qry += " max(case when SORTORDER=1 then REASONCODE end ) R1, \r\n";
                    Qry += " max(case when SORTORDER=2 then REASONCODE end ) R2, \r\n";
                    Qry += " max(case when SORTORDER=3 then REASONCODE end ) R3, \r\n";
                    Qry += " max(case when SORTORDER=4 then REASONCODE end ) R4, \r\n";
                    Qry += " max(case when SORTORDER=5 then REASONCODE end ) R5 \r\n";
                    Qry += " from  \r\n";
                    Qry += " MREASON  \r\n";
                    // Limits the label lookup to sort orders 1–5. If several reasons share a sort
                    // order, `max` picks the highest code.
                    Qry += " where SORTORDER in(1,2,3,4,5) \r\n";
                    Qry += " )RR on(1=1) \r\n";
                    Qry += " where 1=1\r\n";
                    Qry += " and a.indentid=b.indentid\r\n";
                    Qry += " and f.PRODUCTIONID=c.PRODUCTIONID\r\n";
                    Qry += " and f.WORKCENTERID=g.WORKCENTERID\r\n";
                    Qry += " and a.PROCESSID=h.PROCESSID\r\n";
                    Qry += " and i.RESOURCEID=j.RESOURCEID\r\n";
                    Qry += " and j.RESOURCETYPEID=k.RESOURCETYPEID\r\n";
                    Qry += " and i.PRODUCTIONPROCESSID =m.PRODUCTIONPROCESSID\r\n";
                    Qry += " and m.PRODUCTIONDETAILID=c.PRODUCTIONDETAILID\r\n";
                    Qry += " and i.PRODUCTIONOPERATIONID =l.PRODUCTIONOPERATIONID \r\n";
                    Qry += " and c.ITEMID=n.ITEMID\r\n";
                    Qry += " and c.SKUID=o.SKUID\r\n";
                    Qry += " and n.CATEGORYID=cat.ITEMCATEGORYID\r\n";
                    Qry += " and n.SUBCATEGORYID=sub.ITEMSUBCATEGORYID\r\n";
                    Qry += " and d.ITEMREASONID <> -1\r\n";
                    Qry += " and n.ITEMGROUPID=grp.ITEMGROUPID\r\n";
                    // Criteria must be appended before GROUP BY, because the helper's output goes
                    // straight after the fixed WHERE conditions.
                    Qry = RejectionReworkReasonCriteria(Qry, CriteriaDTO, LoginDTO);
                    Qry = RejectionReworkReasonCriteria(Qry, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // GROUP BY lists every non-aggregated SELECT expression. Adding a plain column
                    // to the SELECT list above requires adding it here too.
                    Qry += " group BY \r\n";
                    Qry += " a.INDENTID,a.INDENTDATE,a.INDENTNUMBER,f.PRODUCTIONID,f.PRODUCTIONDATE, \r\n";
                    Qry += "f.PRODUCTIONNUMBER, c.QUANTITY,c.PRODUCTIONQUANTITY,c.GOODQUANTITY,c.ITEMID,n.ITEMCODE,n.ITEMNAME,n.ITEMSHORTNAME,\r\n";
                    Qry += "n.ITEMDESCRIPTION,c.SKUID,o.SKUNAME,o.SKUCODE,f.WORKCENTERID,g.WORKCENTERCODE,g.WORKCENTERNAME,i.RESOURCEID,\r\n";
                    Qry += "j.RESOURCECODE,j.RESOURCENAME, a.PROCESSID,h.PROCESSCODE,h.PROCESSNAME,d.REASONID,e.REASONCODE,e.REASONNAME,e.REMARKS\r\n";
                    Qry += ",d.LOTID,lotinf.LOTNUMBER,cast(d.REMARKS as varchar(4000)),d.REJECTEDQUANTITY,d.REWORKQUANTITY,d.OTHERQUANTITY,\r\n";
                    Qry += "RR.R1,RR.R2,RR.R3,RR.R4,RR.R5,n.CATEGORYID,cat.ITEMCATEGORYCODE,cat.ITEMCATEGORYNAME ,\r\n";
                    Qry += "n.SUBCATEGORYID,sub.ITEMSUBCATEGORYCODE,sub.ITEMSUBCATEGORYNAME,n.ITEMGROUPID,grp.ITEMGROUPCODE,grp.ITEMGROUPNAME\r\n";
                }
                else if(Type == 3)
                {
                    // Type 3 is the detail query without the production resource, resource,
                    // employee, machine, operation and process tables. It has no resource columns,
                    // and rows are not repeated for each production resource.
                    Qry = "SELECT                \r\n" +
                "a.INDENTID as IndentId, \r\n" +
                "a.INDENTDATE as IndentDate, \r\n" +
                "a.INDENTNUMBER as IndentNumber, \r\n" +
                "f.PRODUCTIONID as ProductionId, \r\n" +
                "f.PRODUCTIONDATE as ProductionDate, \r\n" +
                "f.PRODUCTIONNUMBER as ProductionNumber, \r\n" +
                "c.QUANTITY as Quantity, \r\n" +
                "c.UOMID as UomId, \r\n" +
                "c.ALLOCATIONID as AllocationId, \r\n" +
                "c.PRODUCTIONQUANTITY as ProductionQuantity, \r\n" +
                "c.GOODQUANTITY as GoodQuantity, \r\n" +
                "c.REJECTEDQUANTITY as RejectedQuantity, \r\n" +
                "c.REWORKQUANTITY as ReworkQuantity, \r\n" +
                "c.OTHERQUANTITY as OtherQuantity, \r\n" +
                "c.REWORKQUANTITY/(case when c.PRODUCTIONQUANTITY = 0 then 1 else c.PRODUCTIONQUANTITY end) * 100  AS ReworkRejectQuantity,\r\n" +
                "c.REJECTEDQUANTITY/(case when c.PRODUCTIONQUANTITY = 0 then 1 else c.PRODUCTIONQUANTITY end) * 100  AS RejectReworkQuantity,\r\n" +
                "c.ITEMID as ItemId,\r\n" +
                "n.ITEMCODE as ItemCode,\r\n" +
                "n.ITEMNAME as ItemName,\r\n" +
                "n.ITEMSHORTNAME as ItemShortName,\r\n" +
                "n.ITEMDESCRIPTION as ItemDescription,\r\n" +
                "c.SKUID as SKUId,\r\n" +
                "o.SKUNAME as SKUName,\r\n" +
                "o.SKUCODE as SKUCode,\r\n" +
                "n.CATEGORYID as ItemCategoryId,\r\n" +
                "cat.ITEMCATEGORYCODE as ItemCategoryCode,\r\n" +
                "cat.ITEMCATEGORYNAME as ItemCategoryName,\r\n" +
                "n.SUBCATEGORYID as ItemSubCategoryId,\r\n" +
                "sub.ITEMSUBCATEGORYCODE as ItemSubCategoryCode,\r\n" +
                "sub.ITEMSUBCATEGORYNAME as ItemSubCategoryName,\r\n" +
                "n.ITEMGROUPID as ItemGroupId,\r\n" +
                "grp.ITEMGROUPCODE as ItemGroupCode,\r\n" +
                "grp.ITEMGROUPNAME as ItemGroupName,\r\n" +
                "f.WORKCENTERID as WorkCenterId,\r\n" +
                "g.WORKCENTERCODE as WorkCenterCode,\r\n" +
                "g.WORKCENTERNAME as WorkCenterName,\r\n" +
                "a.PROCESSID as ProcessId,\r\n" +
                "h.PROCESSCODE as ProcessCode,\r\n" +
                "h.PROCESSNAME as ProcessName,\r\n" +
                "d.REASONID as ReasonId,\r\n" +
                "e.REASONCODE as ReasonCode,\r\n" +
                "e.REASONNAME as ReasonName,\r\n" +
                "e.REMARKS as Remarks,\r\n" +
                "e.REASONTYPEID as ReasonTypeId,\r\n" +
                "p.GCMCODE as ReasonTypeCode,\r\n" +
                "p.GCMNAME as ReasonTypeName,\r\n" +
                "d.GOODQUANTITY as ReasonGoodQuantity,\r\n" +
                "d.REJECTEDQUANTITY as ReasonRejectedQuantity,\r\n" +
                "d.REWORKQUANTITY as ReasonReworkQuantity,\r\n" +
                "d.OTHERQUANTITY as ReasonOtherQuantity,\r\n" +
                "d.REMARKS as ReasonRemarks,\r\n" +
                "d.LOTID as LotId,\r\n" +
                "isnull(lotinf.LOTNUMBER,'') as LotNumber\r\n" +
                "from\r\n" +
                "TINDENT a,\r\n" +
                "TINDENTDETAIL b\r\n" +
                "left outer join Tproductiondetail c on(b.indentdetailid = c.INDENTDETAILID)\r\n" +
                "left outer join TITEMREASON d on(c.PRODUCTIONID = d.OBJECTHEADERID and c.PRODUCTIONDETAILID = d.OBJECTID and d.OBJECTHEADERTYPEID = -1399999705 and d.OBJECTTYPEID = -1399999703)\r\n" +
                "outer apply(SELECT STUFF((SELECT '   ' + lt.LOTNUMBER\r\n" +
                "                FROM tlotdetail ltdtl, tlot lt  where\r\n" +
                "                ltdtl.lotid = lt.lotid\r\n" +
                "                and ltdtl.LOTID = d.LOTID\r\n" +
                "                and ltdtl.LOTID <> -1  \r\n" +
                "                FOR XML PATH('')) ,1,1,'') AS LOTNUMBER ) lotinf\r\n" +
                "left outer join MREASON e on(d.REASONID = e.REASONID)\r\n" +
                "Left outer join MGCM p on(e.REASONTYPEID = p.GCMID), \r\n" +
                "TPRODUCTION f,\r\n" +
                "MWORKCENTER g,\r\n" +
                "MPROCESS h,\r\n" +
                "MITEM n,\r\n" +
                "MSKU o,\r\n" +
                "MITEMCATEGORY cat,\r\n" +
                "MITEMSUBCATEGORY sub,\r\n" +
                "MITEMGROUP grp\r\n" +
                "where 1=1\r\n" +
                "and a.indentid=b.indentid\r\n" +
                "and f.PRODUCTIONID = c.PRODUCTIONID\r\n" +
                "and f.WORKCENTERID = g.WORKCENTERID\r\n" +
                "and a.PROCESSID = h.PROCESSID\r\n" +
                "and c.ITEMID = n.ITEMID\r\n" +
                "and c.SKUID = o.SKUID\r\n" +
                "and n.CATEGORYID = cat.ITEMCATEGORYID\r\n" +
                "and n.SUBCATEGORYID = sub.ITEMSUBCATEGORYID\r\n" +
                "and d.ITEMREASONID <> -1\r\n" +
                "and ((d.REJECTEDQUANTITY <> 0) or(d.REWORKQUANTITY <> 0))\r\n" +
                "and n.ITEMGROUPID=grp.ITEMGROUPID\r\n";
                    // The criteria go through the same two helper calls as the other branches. Any
                    // criterion that refers to an alias of the omitted resource tables has no
                    // table to bind to in this branch.
                    Qry = RejectionReworkReasonCriteria(Qry, CriteriaDTO, LoginDTO);
                    Qry = RejectionReworkReasonCriteria(Qry, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // As in Type 0, the ordering is added only when fetching rows, not when
                    // counting.
                    if (!Count)
                    {
                        Qry += " ORDER BY \r\n";
                        Qry += " f.PRODUCTIONID,f.PRODUCTIONDATE,f.PRODUCTIONNUMBER,f.WORKCENTERId,a.PROCESSID,c.ITEMID \r\n";
                    }
                }

                // For the breakup query, GROUP BY is appended after the named-value substitution
                // and after the criteria. Its column list mirrors the `Qrytwo` choice made for the
                // same `groupBy` value.
                if (Type == 1)
                {
                    ///BreakUp Query

                    if (groupBy == 0)//Item Group
                    {
                        Qry += " group by \r\n";
                        Qry += " n.ITEMGROUPID,grp.ITEMGROUPCODE,grp.ITEMGROUPNAME,d.REASONID,e.REASONCODE,e.REASONNAME \r\n";
                    }
                     if (groupBy == 1)//Work Center
                    {
                        Qry += " group by \r\n";
                         Qry += " f.WORKCENTERId,g.WORKCENTERCODE,g.WORKCENTERNAME,d.REASONID,e.REASONCODE,e.REASONNAME\r\n";
                    }
                     if (groupBy == 2)//Resource
                    {
                        Qry += " group by \r\n";
                         // Besides the resource columns, this includes the employee and machine
                         // id, code and name columns. The `Id`, `Code` and `Name` case expressions
                         // read them, so each must be grouped or aggregated.
                         Qry +=" i.RESOURCEID,j.RESOURCECODE,j.RESOURCENAME,d.REASONID,e.REASONCODE,e.REASONNAME,i.employeeid,i.machineid,emp.employeecode,mm.machinecode,emp.employeename,mm.machinename  \r\n";
                    }
                     if (groupBy == 3)//Item
                    {
                         Qry += " group by \r\n";
                         // Groups by the reason row's item and SKU ids, matching the `d.ITEMID`
                         // and `d.SKUID` columns selected for this choice.
                         Qry += " d.ITEMID ,n.ITEMCODE ,n.ITEMNAME ,d.SKUID ,o.SKUCODE ,o.SKUNAME,d.REASONID,e.REASONCODE,e.REASONNAME \r\n";
                    }
                     // Keeps only groups whose summed rejected or summed rework quantity is
                     // nonzero. A group whose rows net to zero is dropped even if single rows were
                     // nonzero.
                     Qry += "  having ((Sum(d.REJECTEDQUANTITY) <>0) or (Sum(d.REWORKQUANTITY)  <>0))\r\n";
                }


                // Page mode runs the query for rows. Count mode, in the else branch, runs it only
                // for a total.
                if (!Count)
                {
                    List<TalraVia.DTO.Production.RejectionReworkReasonDTO> objList = new List<TalraVia.DTO.Production.RejectionReworkReasonDTO>();
                    // The list created above is replaced by the query result. `FirstNumber` and
                    // `MaxResult` are passed through for paging.
                    objList = objGenericFrameDAL.ExceuteSelectQuery<TalraVia.DTO.Production.RejectionReworkReasonDTO>(Qry, LoginDTO, FirstNumber, MaxResult);
                    // Each group holds the rows whose label field is non-blank. Only the first
                    // such row is used afterwards, as the source of the label copied to every row.
                    var group1 = objList.Where(s => !string.IsNullOrWhiteSpace(s.Reason1)).Distinct().ToList();
                    var group2 = objList.Where(s => !string.IsNullOrWhiteSpace(s.Reason2)).Distinct().ToList();
                    var group3 = objList.Where(s => !string.IsNullOrWhiteSpace(s.Reason3)).Distinct().ToList();
                    var group4 = objList.Where(s => !string.IsNullOrWhiteSpace(s.Reason4)).Distinct().ToList();
                    var group5 = objList.Where(s => !string.IsNullOrWhiteSpace(s.Reason5)).Distinct().ToList();
                    // Copies each non-blank label onto every row of the page. A label field with
                    // no non-blank value on any row is left as mapped.
                    for (int i = 0; i < objList.Count; i++)
                    {
                        if (group1.Count > 0)
                        {
                            objList[i].Reason1 = group1[0].Reason1;
                        }
                        if (group2.Count > 0)
                        {
                            objList[i].Reason2 = group2[0].Reason2;
                        }
                        if (group3.Count > 0)
                        {
                            objList[i].Reason3 = group3[0].Reason3;
                        }
                        if (group4.Count > 0)
                        {
                            objList[i].Reason4 = group4[0].Reason4;
                        }
                        if (group5.Count > 0)
                        {
                            objList[i].Reason5 = group5[0].Reason5;
                        }
                    }
                    // Returns the mapped rows in the order the query produced them. The list is
                    // empty when nothing matched.
                    return objList;
                }
                else
                {
                    // The count result is wrapped in a one-element list so both modes share the
                    // same return type.
                    List<TalraVia.DTO.Production.RejectionReworkReasonDTO> objList = new List<DTO.Production.RejectionReworkReasonDTO>();
                    TalraVia.DTO.Production.RejectionReworkReasonDTO rejectionReworkReasonDTO = new DTO.Production.RejectionReworkReasonDTO();
                    // Counts the rows of the query as built. For Type 1 and 2 that includes the
                    // GROUP BY, and for Type 1 the HAVING as well.
                    Int32 Count1 = objGenericFrameDAL.TotalCountSql(Qry, LoginDTO); ;
                    // The returned row carries only the count in NumberOfRecords.
                    rejectionReworkReasonDTO.NumberOfRecords = Count1;
                    objList.Add(rejectionReworkReasonDTO);
                    return objList;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Drops the local references to the helper objects whether the method returns or
                // throws.
                objGenericLazyLoadingFrameDAL = null;
                objGenericFrameDAL = null;
                objCommonFunctionFrameDAL = null;
            }
        }
    }
}
