/*
 * Builds SQL text for the ECR tables and runs the ECR, ECN and where-used reports through the
 * framework's data-access helpers. The delete methods only return DELETE statements keyed on one
 * ECRID and leave running them to the caller. GetECRReport and GetECNReport select header rows and
 * narrow the text first with the request's criteria, then with the user's own criteria, through
 * their matching Apply... method. They then execute it with paging, and GetECRReport adds per-row
 * lookups for WIP, stock, pending orders and work-type steps. GetWhereUsedECRECNReport builds
 * temporary tables with a recursive walk over MBOM/MBOMDETAIL and reads up to three result sets
 * from them on one session. The class has no fields, and each method creates its own helper
 * objects.
 */
using TalraVia;
using TalraVia.CustomCode; 
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.CustomCode.ECR;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.ECR;
using Evrenia.FrameworkDAL.DTO;

namespace TalraVia.CustomCode.ECR
{
    /// <summary>
    /// Holds no fields; every method creates and releases its own helpers, so calls share no state
    /// through an instance.
    /// </summary>
    public class ECRDAL : IECRDAL
    {

        /// <summary>
        /// Returns, without running it, a DELETE for every TECRDETAIL row of one ECR; LoginDTO is
        /// not read. For ECRId 42 the text is "Delete From TECRDETAIL where 1=1 and ECRID='42'".
        /// </summary>
        public string DeleteECRDetail(int ECRId, LoginDTO LoginDTO)        
        {
            try
            {
                string Sql = " ";
                Sql = "Delete From TECRDETAIL where 1=1 and ECRID='" + ECRId.ToString() + "'";
                return Sql;
            }
            catch (Exception ex)
            {
        
            throw ex;
            }

        }                                           
 
        /// <summary>
        /// Same shape as DeleteECRDetail but for TECRITEM; only the statement text is returned, and
        /// executing it is up to the caller.
        /// </summary>
        public string DeleteECRItem(int ECRId, LoginDTO LoginDTO)        
        {
            try
            {
                string Sql = " ";
                Sql = "Delete From TECRITEM where 1=1 and ECRID='" + ECRId.ToString() + "'";
                return Sql;
            }
            catch (Exception ex)
            {
        
            throw ex;
            }

        }                                           
 
        /// <summary>
        /// Same shape as DeleteECRDetail but for TECRIMPACT; the text is returned and nothing is
        /// executed here.
        /// </summary>
        public string DeleteECRImpact(int ECRId, LoginDTO LoginDTO)        
        {
            try
            {
                string Sql = " ";
                Sql = "Delete From TECRIMPACT where 1=1 and ECRID='" + ECRId.ToString() + "'";
                return Sql;
            }
            catch (Exception ex)
            {
        
            throw ex;
            }

        }                                           
 
        /// <summary>
        /// Same shape as DeleteECRDetail but for TECRSTOCK; the text is returned and nothing is
        /// executed here.
        /// </summary>
        public string DeleteECRStock(int ECRId, LoginDTO LoginDTO)        
        {
            try
            {
                string Sql = " ";
                Sql = "Delete From TECRSTOCK where 1=1 and ECRID='" + ECRId.ToString() + "'";
                return Sql;
            }
            catch (Exception ex)
            {
        
            throw ex;
            }

        }                                           
 
        /// <summary>
        /// Returns the DELETE for the TECR header row itself; whether and when the child-table
        /// statements from the other Delete methods run is decided by the caller.
        /// </summary>
        public string DeleteECR(int ECRId, LoginDTO LoginDTO)        
        {
            try
            {
                string Sql = " ";
                Sql = "Delete From TECR where 1=1 and ECRID='" + ECRId.ToString() + "'";
                return Sql;
            }
            catch (Exception ex)
            {
        
            throw ex;
            }

        }                                           
 
        /// <summary>
        /// Produces exactly the same TECRDETAIL statement as DeleteECRDetail.
        /// </summary>
        public string DeleteECRDetailforECR(int ECRId, LoginDTO LoginDTO)        
        {
            try
            {
                string Sql = " ";
                Sql = "Delete From TECRDETAIL where 1=1 and ECRID='" + ECRId.ToString() + "'";
                return Sql;
            }
            catch (Exception ex)
            {
        
            throw ex;
            }

        }                                           
 
       /// <summary>
       /// Returns ECR report rows, each ECR joined to its detail lines. Unless the report type is
       /// "1", it also attaches WIP, stock, pending-order and work-type detail to every row.
       /// FirstNumber and MaxResult page only the main query; the per-row lookups pass -1 for both
       /// paging arguments.
       /// </summary>
       public List<ECRECNReportDTO> GetECRReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO , LoginDTO LoginDTO)
{
    // Both helpers are created for this call only and their references are cleared in the finally
    // block.
    IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
    ICommonFunctionFrameDAL _CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

    try
    {
string Sql = " ";
       string ReportType = "0";
       string BizTransactionClassId = "";
       string FromDocumentNumber = "";
       string ToDocumentNumber = "";
       string FromDocumentId = "";
       string ToDocumentId = "";
       
       // A null criteria object is rejected before SectionCriteriaList is read; the first section
       // and its attribute list must also exist, since index 0 is read without a check.
       if (CriteriaDTO == null)
      {
      throw new NotFoundException("Criteria Must be supplied");
      }






// Scans the first section's attributes, matching field names case-insensitively through ToLower.
// If a name appears twice the later value wins, and names not present keep their defaults:
// ReportType "0", the others empty.
for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
{
if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "reporttype")
  {
  ReportType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
  }


if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionclassid")
  {
  BizTransactionClassId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
  }

if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdocumentnumber")
  {
  FromDocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
  }


if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todocumentnumber")
  {
  ToDocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
  }


if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromdocumentid")
  {
  FromDocumentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
  }

if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "todocumentid")
  {
  ToDocumentId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
  }
}









// Main query. For ecrtype 0 the item id, code and name come from the BOM's production item (prod),
// for 1 from the ECR's own item (b), and any other type yields ItemId -1 and 'None'. ecrstatus 0
// maps to 'A' and every other value to 'R'. TECRDETAIL and the two lookups on it are left outer
// joins, so an ECR gives one row per detail line, or a single row with empty detail columns if it
// has none. All other tables are inner joins through the where clause.
Sql= "Select   \r\n          a.ECRId as ECRId,\r\n          a.EcrDate as ECRDate,\r\n          a.ECRNumber as ECRNumber,\r\n          a.EcrReferenceNumber as ECRReferenceNumber,\r\n          a.EcrReferenceDate as ECRReferenceDate,\r\n          CASE a.ecrtype \r\n              when  0 then 'B'\r\n              when  1 then 'I'\r\n              when  2 then 'T' \r\n              else 'O' end as     ECRType ,\r\n\r\n          CASE a.ecrtype \r\n              when  0 then prod.ITEMID \r\n              when  1 then b.ITEMID \r\n              else -1  end ItemId,\r\n\r\n          CASE a.ecrtype \r\n              when  0 then prod.itemCode \r\n              when  1 then b.itemcode \r\n              else 'None'  end ItemCode,\r\n          CASE a.ecrtype  \r\n              when  0 then prod.itemname \r\n              when  1 then b.itemname  \r\n              else 'None'  end ItemName,\r\n          CASE a.ecrtype \r\n              when  0 then c.version \r\n              when  1 then ' ' end BomVersionName,\r\n              a.ChangeDetails, \r\n              a.Remarks,\r\n          CASE a.ecrstatus  \r\n              when  0 then 'A'   \r\n              else 'R' end as     ECRStatus   ,\r\n          r.ReasonCode,r.ReasonName,\r\n          e.EmployeeCode ,e.EmployeeName,\r\n          e.employeeid as EmployeeId,\r\n          d.DepartmentCode,d.DepartmentName,\r\n          app.EmployeeCode as ApprovedPersonCode ,app.employeeName as ApprovedPersonName,\r\n          A.ECNNumber as ECNNumber,\r\n          A.ECNDate as ECNDate,\r\n        uom.UOMCODE as UOMCode,\r\n         it.ITEMCODE as DetailItemCode,\r\n         it.ITEMNAME as DetailItemName,\r\n         er.STAGE as Stage,\r\n         er.QUANTITY as Quantity,\r\n         er.OLDFINALQUANTITY as OldFinalQuantity,\r\n         er.REVISEDQTY as RevisedQuantity,\r\n         er.CHANGETYPE as ChangeType,\r\n         a.worktypeid as WorkTypeId,\r\n         worktype.worktypecode as WorkTypeCode,\r\n         worktype.worktypename as WorkTypeName\r\n    from \r\n          TECR a \r\n    left outer join TECRDETAIL er on (er.ECRID =a.ECRID)\r\n    left outer join muom uom on (er.uomid =uom.uomid)\r\n    left outer join mitem it on (it.ITEMID =er.ITEMID),\r\n          Mitem b ,\r\n          MBOM c,\r\n          Mitem prod,\r\n          mreason r,\r\n          MEMPLOYEE  e,\r\n          mdepartment d,\r\n          Memployee   app,\r\n    --   TECRDETAIL er\r\n     --     ,MUOM uom\r\n     --     ,mitem it\r\n         mworktype worktype\r\n    where \r\n          a.itemid=b.itemid\r\n          and a.bomid=c.bomid\r\n          and c.productionitemid=prod.itemid\r\n          and a.reasonid=r.reasonid\r\n          and a.REQUESTEDBYID=e.EMPLOYEEID\r\n          and a.DEPARTMENTID=d.DEPARTMENTID  \r\n          and a.approvedbyid=app.EMPLOYEEID  \r\n    --        and er.ECRID =a.ECRID \r\n    --       and uom.UOMID =er.UOMID \r\n    --       and it.ITEMID =er.ITEMID\r\n          and a.worktypeid=worktype.worktypeid\r\n";










// Request criteria are applied first and the logged-in user's criteria second, both through the
// ECR column map; a null criteria object leaves the text as it is.
Sql=ApplyGetECRECNReports(Sql,CriteriaDTO,LoginDTO);

Sql=ApplyGetECRECNReports(Sql,LoginDTO.UserCriteriaDTO,LoginDTO);

// The two arrays are positional: each name is paired with the value at the same index, so their
// orders must stay aligned.
string[] ParameterArray={"reporttype","fromdocumentid","todocumentid","fromdocumentnumber","todocumentnumber","biztransactionclassid"};
object[] ValueArray = { ReportType,FromDocumentId,ToDocumentId, FromDocumentNumber, ToDocumentNumber, BizTransactionClassId };
Sql = _CommonFunctionFrameDAL.ChangedByNamedParam(Sql,ParameterArray, ValueArray);

 // Runs the paged main query; only the rows returned here are enriched by the loops below.
 List<ECRECNReportDTO> ECRECNReportDTOList = GenericFrameDAL.ExceuteSelectQuery<ECRECNReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);


   // Report type "1" returns the main rows alone. Any other value, including the default "0", runs
   // four lookups per row, each a separate query keyed on that row's ItemId or WorkTypeId. Rows
   // whose ItemId is -1 are still queried with -1.
   if( ReportType!="1")
   {
   for (int i = 0; i < ECRECNReportDTOList.Count; i++)
       {
       // WIP per store, OU and SKU from the stock ledger. Post type 2 adds GOODQUANTITY and type 3
       // subtracts it, so entries of 10 (type 2) and 4 (type 3) in one group give WIPQuantity 6.
       List<WIPStockDTO> _WIPStockDTOList = new List<WIPStockDTO>();
 string WIpSql = "";
       WIpSql = @"SELECT Sum(CASE 
                        WHEN a.STOCKPOSTTYPE = 2 THEN a.GOODQUANTITY 
                        ELSE -1 * a.GOODQUANTITY 
                      END)               AS WIPQuantity, 
                  a.STOREID              AS WIPStoreId, 
                  b.STORECODE            AS WIPStoreCode, 
                  b.STORENAME            AS WIPStoreName, 
                  a.OUID                 AS WIPOUId, 
                  d.ORGANIZATIONUNITCODE AS WIPOUCode, 
                  d.ORGANIZATIONUNITNAME AS WIPOUName, 
                  a.SKUID                AS WIPSKUId, 
                  c.SKUCODE              AS WIPSKUCode, 
                  c.SKUNAME              AS WIPSKUName 
            FROM   TSTOCKLEDGER a, 
                  mstore b, 
                  msku c, 
                  MORGANIZATIONUNIT d 
            WHERE  STOCKPOSTTYPE IN( 2, 3 ) 
                  AND a.storeid = b.STOREID 
                  AND a.SKUID = c.SKUID 
                  AND a.OUID = d.OUID 
                  AND a.ITEMID =:itemid 

            GROUP  BY a.STOREID, 
                     b.STORECODE, 
                     b.STORENAME, 
                     a.ITEMID, 
                     a.OUID, 
                     d.ORGANIZATIONUNITCODE, 
                     d.ORGANIZATIONUNITNAME, 
                     a.SKUID, 
                     c.SKUCODE, 
                     c.SKUNAME 
";
       string[] WIPParameterArray={"itemid"};
       object[] WipValueArray = { ECRECNReportDTOList[i].ItemId };
       // The row's ItemId is put into the :itemid placeholder through ChangedByNamedParam, so a
       // new query text is built for every row.
       WIpSql = _CommonFunctionFrameDAL.ChangedByNamedParam(WIpSql,WIPParameterArray, WipValueArray);
       if (i < ECRECNReportDTOList.Count)
       {
      _WIPStockDTOList = GenericFrameDAL.ExceuteSelectQuery<WIPStockDTO>(WIpSql, LoginDTO, -1, -1, null);
       if (_WIPStockDTOList.Count > 0)
         {
         for (int j = 0; j < _WIPStockDTOList.Count; j++)
         {
         // Results are appended to the row's existing WIPStockArray, which has to be non-null on
         // each returned ECRECNReportDTO for Add to succeed.
         ECRECNReportDTOList[i].WIPStockArray.Add(_WIPStockDTOList[j]);
         }
       }
        }
   }







   for (int i = 0; i < ECRECNReportDTOList.Count; i++)
   {
   // Stock on hand per store, OU and SKU, summed from TSTOCKPOSITION for the row's item and
   // appended to StockArray.
   List<ActualStockDTO> _ActualStockDTOList = new List<ActualStockDTO>();
 string StockSql = "";
 StockSql = @"SELECT Sum(sp.QUANTITY)      AS StockQuantity,
                sp.STOREID              AS StockStoreId,
                sps.STORECODE           AS StockStoreCode,
                sps.STORENAME           AS StockStoreName,
           
                sp.OUID                 AS OUId,
                ou.ORGANIZATIONUNITCODE AS OUCode,
                ou.ORGANIZATIONUNITNAME AS OUName,
                sp.SKUID                AS SKUId,
                sku.SKUCODE             AS SKUCode,
                sku.SKUNAME             AS SKUName
         FROM   TSTOCKPOSITION sp,
                MSTORE sps,
                MSKU sku,
                MORGANIZATIONUNIT ou
         WHERE  sp.STOREID = sps.STOREID
                AND sp.OUID = ou.OUID
                AND sp.SKUID = sku.SKUID
                AND sp.ITEMID = :itemid
         GROUP  BY sp.STOREID,
                   sps.STORENAME,
                   sps.STORECODE,
                   sp.ITEMID,
                   sp.OUID,
                   ou.ORGANIZATIONUNITCODE,
                   ou.ORGANIZATIONUNITNAME,
                   sp.SKUID,
                   sku.SKUCODE,
                   sku.SKUNAME
";
string[] StockParameterArray={"itemid"};
object[] StockValueArray = { ECRECNReportDTOList[i].ItemId };
StockSql = _CommonFunctionFrameDAL.ChangedByNamedParam(StockSql,StockParameterArray, StockValueArray);
if (i < ECRECNReportDTOList.Count)
{
  _ActualStockDTOList = GenericFrameDAL.ExceuteSelectQuery<ActualStockDTO>(StockSql, LoginDTO, -1, -1, null);
       if (_ActualStockDTOList.Count > 0)
       {
        for (int j = 0; j < _ActualStockDTOList.Count; j++)
        {
        ECRECNReportDTOList[i].StockArray.Add(_ActualStockDTOList[j]);
     }
    }
 }
}




for (int i = 0; i < ECRECNReportDTOList.Count; i++)
{
// Pending-order lines for the item: TALLOCATION rows tied to TMMHEAD/TMMDETAIL through the fixed
// header and object type ids. They are limited to the fixed transaction class, allocation nature 0
// and a positive PENDINGQUANTITY in TPENDINGALLOCATION, and ordered by document number.
List<PendingPODTO> _PendingPODTOList = new List<PendingPODTO>();
string PoSql = "";
PoSql = @"SELECT b.DOCUMENTNUMBER        AS OrderNumber,
                  b.DOCUMENTDATE          AS OrderDate,

                  store.STOREID           AS StoreId,
                  store.STORECODE         AS StoreCode,
                  store.STORENAME         AS StoreName,

        
                  sku.SKUID               AS SKUId,
                  sku.SKUCODE             AS SKUCode,
                  sku.SKUNAME             AS SKUName,
                  b.OUID                  AS OUId,
                  ou.ORGANIZATIONUNITCODE AS OUCode,
                  ou.ORGANIZATIONUNITNAME AS OUName,
                  e.PENDINGQUANTITY       AS Quantity
           FROM   TALLOCATION a
                  LEFT OUTER JOIN TMMHEAD b
                    ON ( a.OBJECTHEADERID = b.DOCUMENTID
                         AND a.OBJECTHEADERTYPEID = -1899997952
                         AND a.OBJECTTYPEID = -1899997854 )
                  LEFT OUTER JOIN TMMDETAIL dtl
                    ON ( b.DOCUMENTID = dtl.DOCUMENTID )
                  LEFT OUTER JOIN TINDENT ind
                    ON ( a.OBJECTHEADERID = ind.INDENTID
                         AND a.OBJECTHEADERTYPEID = -1899997952
                         AND a.OBJECTTYPEID = -1899997854 )
                  LEFT OUTER JOIN TINDENTDETAIL inddtl
                    ON ( ind.INDENTID = inddtl.INDENTID )
                  LEFT OUTER JOIN TINDENTMATERIAL indmtl
                    ON ( inddtl.INDENTDETAILID = indmtl.INDENTDETAILID ),
                  MBIZTRANSACTIONTYPE c,
                  MBIZTRANSACTIONCLASS d,
                  MBIZTRANSACTION biz,
              --    VPENDINGALLOCATION e,
TPENDINGALLOCATION e,
                  MSKU sku,
                  MITEM item,
                  MSTORE store,
                  MORGANIZATIONUNIT ou
           WHERE  1 = 1
                  AND a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
                  AND c.BIZTRANSACTIONCLASSID = d.BIZTRANSACTIONCLASSID
                  AND c.BIZTRANSACTIONID = biz.BIZTRANSACTIONID
                  AND e.ALLOTEDALLOCATIONID = a.ALLOCATIONID
                  AND e.PENDINGQUANTITY > 0
                  AND dtl.ITEMID = item.ITEMID
                  AND dtl.SKUID = sku.SKUID
                  AND d.BIZTRANSACTIONCLASSID IN( -1499999975 )
                  AND ou.OUID = b.OUID
                  AND store.STOREID = b.STOREID
                  AND a.ObjectHeaderTypeId IN( -1899997952 )
                  AND a.ObjectTypeId IN( -1899997854 )
                  AND a.ALLOCATIONNATURE IN( 0 )
                  AND a.OBJECTID = dtl.DOCUMENTDETAILID
                  AND e.PENDINGQUANTITY > 0
                  AND dtl.ITEMID = :itemid
           ORDER  BY b.DOCUMENTNUMBER
";
string[] POParameterArray={"itemid"};
object[] POValueArray = { ECRECNReportDTOList[i].ItemId };
PoSql = _CommonFunctionFrameDAL.ChangedByNamedParam(PoSql,POParameterArray, POValueArray);
if (i < ECRECNReportDTOList.Count)
{
  _PendingPODTOList = GenericFrameDAL.ExceuteSelectQuery<PendingPODTO>(PoSql, LoginDTO, -1, -1, null);
       if (_PendingPODTOList.Count > 0)
      {
        for (int j = 0; j < _PendingPODTOList.Count; j++)
        {
        // Each pending line is appended to the row's PendingPOArray, keeping the query's
        // document-number order.
        ECRECNReportDTOList[i].PendingPOArray.Add(_PendingPODTOList[j]);
           }
         }
        }
       }

for (int i = 0; i < ECRECNReportDTOList.Count; i++)
{
// Lists the steps of the ECR's work type, each with its activity and assigned employee, ordered as
// the database returns them.
string Sql2 = @"select 
	        a.WORKTYPEID as WorkTypeId,
	        b.WORKTYPEDETAILID as WorkTypeDetailId,
	        b.slno as SlNo,
	        c.ACTIVITYCODE as ActivityCode,
	        c.ACTIVITYNAME as ActivityName,
	        d.EMPLOYEECODE as EmployeeCode,
	        d.EMPLOYEENAME as EmployeeName,
	        b.DESCRIPTION as Description,
	        b.REMARKS as Remarks
	        from MWORKTYPE a,MWORKTYPEDETAIL b,MACTIVITY c,MEMPLOYEE d
	        where 1=1
	        and a.WORKTYPEID =b.WORKTYPEID
	        and c.ACTIVITYID =b.ACTIVITYID 
	        and b.EMPLOYEEID =d.EMPLOYEEID  
	        and a.worktypeid=:worktypeid
";
// Unlike the other lookups, the id goes in by a plain string Replace of ":worktypeid" with
// WorkTypeId.ToString().
Sql2=Sql2.Replace(":worktypeid", ECRECNReportDTOList[i].WorkTypeId.ToString());
// The result replaces WorkTypeDetailReportDTO rather than being appended, so each row holds only
// its own work type's steps.
ECRECNReportDTOList[i].WorkTypeDetailReportDTO = GenericFrameDAL.ExceuteSelectQuery<WorkTypeDetailReportDTO>(Sql2, LoginDTO, -1, -1, null);
 }
     }

return ECRECNReportDTOList;
}
catch (Exception ex)
{
throw ex;
}
finally
{
// Only the local references are cleared; the list already being returned is unaffected.
GenericFrameDAL = null;
_CommonFunctionFrameDAL = null;
}

}                           
 
	
	/// <summary>
	/// Narrows the ECR report SQL with the given criteria through ApplyCriteria. Each pair maps a
	/// criteria field name to the column expression it filters, and the aliases a, b, d, e, app and
	/// er must match those in GetECRReport's query. er exists there only through the TECRDETAIL
	/// join. Both ends of each From/To pair map to the same column. A null criteria object returns
	/// the text unchanged.
	/// </summary>
	public String ApplyGetECRECNReports(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
{
ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();	
try
{
if (CriteriaDTO != null)
{
string[,] hashtable = new string[,] 
{
		{"BIZTransactionTypeId","a.EcrBizTransactionTypeId"},{"OUId","a.OUId"},{"DepartmentId","d.DepartmentId"},
		{"PeriodFromDate","a.ECRDate"},{"PeriodToDate","a.ECRDate"},
		{"RequestedById","e.EmployeeId"},{"ApprovedById","app.EmployeeId"},{"Type","a.ECRType"},
		{"FromDocumentNumber","a.ECRNumber"},{"ToDocumentNumber","a.ECRNumber"},
		{"FromDocumentId","a.ECRId"},{"ToDocumentId","a.ECRId"},{"ECRStatus","a.ECRStatus"},
		{"ItemId","b.ItemId"},{"ECRChangeType","er.CHANGETYPE"}};
Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, hashtable, CriteriaDTO, LoginDTO);
}
return Sql;
}
catch (Exception ex)
{
throw ex;
}
finally
{
ICommonFunctionFrameDAL = null;
}
}
        /// <summary>
        /// Returns ECN report rows: the same header columns as GetECRReport plus
        /// ApprovedEmployeeId. It has no detail-line joins or per-row lookups and covers only ECRs
        /// whose ecnnumber is not '0'. Paging applies to this single query.
        /// </summary>
        public List<ECRECNReportDTO> GetECNReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO , LoginDTO LoginDTO)
{
    IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
    try
    {
        string Sql = " ";
        
        
        
        
        
        Sql= @"Select   
                  a.ECRId as ECRId,
                  a.EcrDate as ECRDate,
                  a.ECRNumber as ECRNumber,
                  a.EcrReferenceNumber as ECRReferenceNumber,
                  a.EcrReferenceDate as ECRReferenceDate,
                  CASE a.ecrtype 
                      when  0 then 'B'
                      when  1 then 'I'
                      when  2 then 'T' 
                      else 'O' end as     ECRType ,

                  CASE a.ecrtype 
                      when  0 then prod.ITEMID 
                      when  1 then b.ITEMID 
                      else -1  end ItemId,

                  CASE a.ecrtype 
                      when  0 then prod.itemCode 
                      when  1 then b.itemcode 
                      else 'None'  end ItemCode,
                  CASE a.ecrtype  
                      when  0 then prod.itemname 
                      when  1 then b.itemname  
                      else 'None'  end ItemName,
                  CASE a.ecrtype 
                      when  0 then c.version 
                      when  1 then ' ' end BomVersionName,
                      a.ChangeDetails, 
                      a.Remarks,
                  CASE a.ecrstatus  
                      when  0 then 'A'   
                      else 'R' end as     ECRStatus   ,
                  r.ReasonCode,r.ReasonName,
                  e.EmployeeId as EmployeeId,
                  e.EmployeeCode ,e.EmployeeName,
                  d.DepartmentCode,d.DepartmentName,
                  app.EmployeeId as ApprovedEmployeeId,
                  app.EmployeeCode as ApprovedPersonCode ,app.employeeName as ApprovedPersonName,
                  A.ECNNumber as ECNNumber,
                  A.ECNDate as ECNDate
            from 
                  TECR a ,
                  Mitem b ,
                  MBOM c,
                  Mitem prod,
                  mreason r,
                  MEMPLOYEE  e,
                  mdepartment d,
                  Memployee   app
            where 
                  a.itemid=b.itemid
                  and a.bomid=c.bomid
                  and c.productionitemid=prod.itemid
                  and a.reasonid=r.reasonid
                  and a.REQUESTEDBYID=e.EMPLOYEEID
                  and a.DEPARTMENTID=d.DEPARTMENTID  
                  and a.approvedbyid=app.EMPLOYEEID  
                  and  a.ecnnumber<>'0'
";

// Uses the ECN column map, so period and transaction-type criteria filter on ECNDate and
// EcnBizTransactionTypeId instead of the ECR columns; the user's criteria follow the request's.
Sql=ApplyGetECRECNReport(Sql,CriteriaDTO,LoginDTO);

Sql=ApplyGetECRECNReport(Sql,LoginDTO.UserCriteriaDTO,LoginDTO);

 return GenericFrameDAL.ExceuteSelectQuery<ECRECNReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);

}
catch (Exception ex)
{
throw ex;
}
finally
{
GenericFrameDAL = null;
}

}  

        
	

/// <summary>
/// Column map for GetECNReport's query. It differs from the ECR map in the transaction-type and
/// period columns and accepts ECRNumber directly. It has no ECRChangeType entry because that query
/// has no er alias.
/// </summary>
public String ApplyGetECRECNReport(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
{
ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();	
try
{
if (CriteriaDTO != null)
{
string[,] hashtable = new string[,] 
{
		{"BIZTransactionTypeId","a.EcnBizTransactionTypeId"},{"OUId","a.OUId"},{"DepartmentId","d.DepartmentId"},
		{"PeriodFromDate","a.ECNDate"},{"PeriodToDate","a.ECNDate"},{"RequestedById","e.EmployeeId"},
		{"ApprovedById","app.EmployeeId"},{"Type","a.ECRType"},{"ECRNumber","a.ECRNumber"},{"ECRStatus","a.ECRStatus"},
		{"ItemId","b.ItemId"},{"FromDocumentNumber","a.ECRNumber"},{"ToDocumentNumber","a.ECRNumber"},
		{"FromDocumentId","a.ECRId"},{"ToDocumentId","a.ECRId"}
	 };
Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, hashtable, CriteriaDTO, LoginDTO);
}
return Sql;
}
catch (Exception ex)
{
throw ex;
}
finally
{
ICommonFunctionFrameDAL = null;
}
}	
	

/// <summary>
/// Passes an empty column map to ApplyCriteria for the where-used SQL, so no criteria field name is
/// mapped to a column here; a null criteria object returns the text unchanged.
/// </summary>
public String ApplyWhereUsedECRECNReport(String Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
{
ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();	
try
{
if (CriteriaDTO != null)
{
string[,] hashtable = new string[,] 
{
	 };
Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, hashtable, CriteriaDTO, LoginDTO);
}
return Sql;
}
catch (Exception ex)
{
throw ex;
}
finally
{
ICommonFunctionFrameDAL = null;
}
}

/// <summary>
/// Rebuilds a comma-separated id list from only the parts that parse as decimals under the
/// invariant culture, each written back in invariant form; parts that fail are dropped. "12,
/// 7,abc,3.50" becomes "12,7,3.50". Null or "" comes back as given, and a list with no parseable
/// part becomes "".
/// </summary>
private static string SanitizeIdList(string Value)
{
if (string.IsNullOrEmpty(Value))
{
return Value;
}
List<string> Ids = new List<string>();
foreach (string Part in Value.Split(','))
{
decimal Id;
// NumberStyles.Number permits surrounding spaces, a leading sign and a decimal point; the value is
// already split on commas, so a thousands separator never reaches the parse.
if (decimal.TryParse(Part.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out Id))
{
Ids.Add(Id.ToString(CultureInfo.InvariantCulture));
}
}
return string.Join(",", Ids);
}

    /// <summary>
    /// Builds the where-used report for the selected items. One batch creates #whereuseddetail and
    /// #whereused on a single session. Unless Count is true, three paged selects then read link
    /// items, stock positions and open documents from those tables. The results are returned packed
    /// into one WhereUsedECRECNReportDTO in a one-element list.
    /// </summary>
    public List<WhereUsedECRECNReportDTO> GetWhereUsedECRECNReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO , LoginDTO LoginDTO , Boolean Count = false)
{
    ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
    IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
    try
    {
        string Sql = "";
        // The format strings contain no date specifiers, so ToString returns them as literal text:
        // the defaults are always "1899-01-01" and "9999-12-31", whatever the current date.
        string PeriodFromDate = System.DateTime.Now.ToString("1899-01-01");
        string PeriodToDate = System.DateTime.Now.ToString("9999-12-31");
        string ItemId = "";
        string OUId = "";
        string SKUId = "";
        string ItemFilter = "";
        string ReplaceFilter = "";
        string OuReplaceFilter = "";
        if (CriteriaDTO == null)
        {
throw new NotFoundException(ExceptionMessages.UNID0077);
}
// Dates arrive as epoch numbers and become yyyy-MM-dd text through FromEpoch. An ItemId value adds
// an in-list filter to both ItemFilter, which limits the anchor items, and ReplaceFilter; SkuId
// adds only to ReplaceFilter.
for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
{
if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
{
PeriodFromDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy-MM-dd"); 
}
if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
{
PeriodToDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy-MM-dd"); 
}
if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ItemId".ToLower())
{
ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
ReplaceFilter = ReplaceFilter + " and  a.usedinitemid in(" + SanitizeIdList(ItemId) + ")";
ItemFilter = ItemFilter + " and  a.itemid in(" + SanitizeIdList(ItemId) + ")";
}
if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "SkuId".ToLower())
{
SKUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
ReplaceFilter = ReplaceFilter + " and  cs.skuid in(" + SanitizeIdList(SKUId) + ")";
}
if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "OUId".ToLower())
{
OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
// OuReplaceFilter is ReplaceFilter as accumulated so far plus the OU clause. An OUId attribute
// listed before ItemId or SkuId therefore carries none of their clauses, and one listed after them
// carries all of them.
OuReplaceFilter = ReplaceFilter + " and  b.ouid in(" + SanitizeIdList(OUId) + ")";
}
}
// An ItemId attribute is required; without it the anchor of the recursive query would have no item
// filter.
if (ItemId == "")
{
throw new NotFoundException(ExceptionMessages.UNID0139);
}
// All later queries go through this one lazy-loading DAL's same-session methods because they read
// # temporary tables, which SQL Server keeps visible only to the session that created them.
IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
// Positional pairs for ChangedByNamedParam. For ItemId "12,15" the :itemfilter placeholder becomes
// " and  a.itemid in(12,15)".
string[] ParameterArray ={"periodtodate","periodfromdate","itemreplacefilter","oureplacefilter","itemfilter"};
object[] ValueArray = { PeriodToDate, PeriodFromDate,ReplaceFilter,OuReplaceFilter,ItemFilter };
// RBOM_cte starts with one level-1 row per selected item, all quantities 1. It then repeatedly
// finds BOM lines (bomlevel 0, in status-1 BOMs whose date range covers getdate()) that consume
// the current used-in item, stepping up to that BOM's production item. MainItemqty multiplies
// along the chain: if the item is used 2 per A and A is used 3 per B, A appears at level 2 with 2
// and B at level 3 with 6. #whereuseddetail groups by level, parent and used-in item; #whereused
// regroups by used-in item and level.
Sql = @"WITH RBOM_cte as
              ( 
              select
              a.itemid MainItemId,
              1 level,
              a.itemid Parentitemid,
              cast (1  as numeric(18,4)) Mainiteminparentqty,
              a.itemid  usedinItemid, 
              cast (1  as numeric(18,4))   CHILDFINALQUANTITY ,  
              cast (1  as numeric(18,4))  MainItemqty
              from
              mitem a
              where
              1=1 
              :itemfilter
              Union ALL
              select
              s.MainitemId ,
              s.level+1 ,
              s.usedinitemid ,
              s.MainItemqty,
              c.productionitemid ,  
              cast (b.finalquantity as numeric(18,4)),
              (cast (b.finalquantity  * s.MainItemqty as numeric(18,4)))
              from    
              RBOM_cte S, mbomdetail b, mbom c 
              where
              s.usedinItemid=b.itemid
              and b.bomid=c.bomid
              and c.status in (1)
             and b.bomlevel=0
             and getdate() between c.fromdate and c.todate
            )
            (select    
             a.level,
             a.Parentitemid,
             p.itemcode linkcode,p.itemname linkname,   
             a.usedinitemid,  
            i.itemcode,i.itemname,
             sum(a.mainitemqty) mainitemqty,
             sum(a.CHILDFINALQUANTITY) qtyper,
             sum(a.MainItemqty)        TotQtyUsed
             into
             #whereuseddetail
             from
             RBOM_cte a,
             mitem p,
             mitem i
             where
             a.parentitemid=p.itemid
             and a.usedinitemid=i.itemid  
             group by
             a.level,Parentitemid,a.usedinitemid,p.itemcode,p.itemname,i.itemcode,i.itemname
            )
	  
             select 
             a.usedinitemid,a.level,  
             sum(a.mainitemqty) mainitemqty,
             sum(a.qtyper) qtyper,
             sum(a.MainItemqty)        TotQtyUsed
             into
             #whereused 
             from
             #whereuseddetail  a
             group by
             a.usedinitemid,a.level
";




        Sql=ApplyWhereUsedECRECNReport(Sql,CriteriaDTO,LoginDTO);

        Sql=ApplyWhereUsedECRECNReport(Sql,LoginDTO.UserCriteriaDTO,LoginDTO);




        Sql = CommonFunctionDAL.ChangedByNamedParam(Sql, ParameterArray, ValueArray);

        // This call is made for the temporary tables it creates; its return value is not kept.
        IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession(Sql, LoginDTO, -1, -1, null );
        // With Count true the three reads are skipped and the count-shaped result below is
        // returned instead.
        if (!Count)
        {
            
            
            
            // Link items: every level, parent and used-in row of #whereuseddetail, paged by
            // FirstNumber and MaxResult.
            Sql= @"select 
           a.level as Level,
           a.Parentitemid as ParentItemId,
           a.linkcode as LinkCode,
           a.linkname as LinkName,
           a.usedinitemid as UsedInItemId,
           a.itemcode as UsedInItemCode,
           a.itemname as UsedInItemName,
           a.mainitemqty as MainItemQty,
           a.qtyper as QtyPer,
           a.TotQtyUsed as TotQtyUsed
           from #whereuseddetail a
           where 1=1
";
            
     
            
            
            List<WhereUsedECRECNReportLinkItemsDTO> _ECRECNReportDTOList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<WhereUsedECRECNReportLinkItemsDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);












// Stock rows per used-in item, SKU and store. Type is 'Item' at level 1, 'FG' when the level
// equals the item's LOWESTLEVELINBOM, and otherwise 'SA'; '-WIP' is added when the SKU id is not
// -1. TotQtyUsedForStock is mainitemqty times stock on hand, so 6 per unit and 10 on hand give 60.
// The where conditions on b drop rows without a matching stock position, because comparisons on
// null columns do not pass.
Sql= @"select 
                case when a.level= 1   then
                case when cs.skuid=-1 then 'Item' else 'Item-WIP' end
                when a.level = c.LOWESTLEVELINBOM then
                case when cs.skuid=-1 then 'FG' else 'FG-WIP' end
                else
                case when cs.skuid=-1 then 'SA' else 'SA-WIP' end
                end Type, 
                'Stock' as Nature,
                a.level as  LevelForStock,
                a.usedinitemid as UsedInItemIdForStock,
                cs.skuid as SKUId,
                c.itemcode UsedInItemCodeForStock ,
                c.itemname UsedInItemNameForStock,
                cs.Skucode UsedInSKUCode,
                cs.Skuname UsedInSKUName,
                a.mainitemqty as MainItemQtyForStock,
                a.qtyper as QtyPerForStock,
                isnull(b.ouid,-1) OUId,
                isnull(b.storeid,-1) StoreId,
                isnull(b.quantity ,0) SOH,
                d.STORECODE as StoreCode,
                d.STORENAME as StoreName,
                a.mainitemqty *    isnull(b.quantity ,0)  TotQtyUsedForStock ,
                -1 as WorkCenterId,
                -1 as PartyBranchId
            from
                #whereused a
                left outer join mitem c on (a.usedinitemid=c.itemid)
                left outer join vsku cs on (C.ITEMID =cs.ITEMID)
                left outer join tstockposition  b on (c.itemid=b.itemid and  cs.skuid=b.skuid)  
                left outer join MSTORE d on(b.STOREID=d.STOREID)
            where
                c.itemid<>-1
                and b.ouid<>-1
                and b.storeid<>-1
                and b.itemid<>-1
"; 

            List<WhereUsedECRECNStockDTO> _WhereUsedECRECNStockDTOList =IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<WhereUsedECRECNStockDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null );
            
            
            
            
            // Copies pending allocations with outputtype 1 for the used-in items into
            // #whereusedorder, then lists them with the same Type rules, transaction type,
            // document data and pending quantity. Code and Name come from the party when
            // workcenterid is -1 and otherwise from the work center. Both tables are inner-joined,
            // so each row needs a matching work center and party branch. Output is ordered by
            // level, item code and SKU code.
            Sql= @"Select a.* into #whereusedorder from VWPendingALLOCATIONalldetail a,
                #whereused b  where   a.outputtype=1  and  a.itemid=b.usedinitemid 
                select 
                case when a.level= 1   then
                case when cs.skuid=-1 then 'Item' else 'Item-WIP' end
                when a.level = c.LOWESTLEVELINBOM then
                case when cs.skuid=-1 then 'FG' else 'FG-WIP' end
                else
                case when cs.skuid=-1 then 'SA' else 'SA-WIP' end
                end TypeForOpenDocuments, 
                'Order' as NatureForOpenDocuments,
                a.level as LevelForOpenDocuments,
                a.usedinitemid as UsedInItemIdForOpenDocuments,
                cs.skuid as SkuIdForOpenDocuments,
                c.itemcode UsedInItemCodeForOpenDocuments,
                c.itemname UsedInItemNameForOpenDocuments,
                cs.Skucode UsedInSkuCodeForOpenDocuments,
                cs.Skuname UsedInSkuNameForOpenDocuments,
                a.mainitemqty as MainItemQtyForOpenDocuments,
                a.qtyper as QtyPerForOpenDocuments,
                isnull(b.ouid,-1) OuIdForOpenDocuments,
                -1 StoreIdForOpenDocuments,
                a.mainitemqty *    isnull(b.pendingquantity ,0)  TotQtyUsedForOpenDocuments,
                b.BIZTransactionTypeid as BiztransactionTypeIdForOpenDocuments,
                b.OBJECTHEADERTYPEID as ObjectHeaderTypeIdForOpenDocuments,
                b.OBJECTTYPEID as ObjectTypeIdForOpenDocuments,
                b.OBJECTHEADERID as ObjectHeaderIdForOpenDocuments,
                b.OBJECTID as ObjectIdForOpenDocuments,
                br.biztransactiontypename as BIZTransactionTypeName,
                b.documentnumber as DocumentNumber,
                b.documentdate as DocumentDate,
                b.pendingdate as PendingDate,
                b.workcenterid as WorkCenterIdForOpenDocuments,	
                b.partybranchid as PartyBranchIdForOpenDocuments,	
                case when b.workcenterid=-1 then pa.partycode else w.workcentercode end CodeForOpenDocuments,
                case when b.workcenterid=-1 then pa.partyname else w.workcentername end NameForOpenDocuments,   
                isnull(b.pendingquantity,0) AS PendingQuantity
            from
                #whereused a
                , vsku cs 
                , mitem c 
                , #whereusedorder  b   
                , mbiztransactiontype br  
                , mworkcenter w  
                , mpartybranch pb  
                , mparty pa
            where 1=1
                and (a.usedinitemid=cs.itemid)
                and (C.ITEMID =cs.ITEMID) 
                and (b.itemid=cs.itemid and b.skuid=cs.skuid)
                and (b.biztransactiontypeid=br.biztransactiontypeid)
                and (b.workcenterid=w.workcenterid)
                AND  c.itemid<>-1
                and (b.partybranchid=pb.partybranchid)
                AND b.ouid<>-1
                AND b.itemid<>-1
                and (pb.partyid=pa.partyid)
                order by a.level,c.itemcode,cs.skucode
";
      

// Each of the three reads is paged on its own with the same FirstNumber and MaxResult, so their
// row counts are independent.
List<WhereUsedECRECNOpenDocumentsDTO> _WhereUsedECRECNOpenDocumentsDTOList =IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<WhereUsedECRECNOpenDocumentsDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null );


     
 // The three lists go into one DTO, so the caller receives a single element carrying all three
 // arrays.
 List<WhereUsedECRECNReportDTO> _whereusedECRECNReportDTOList=new List<WhereUsedECRECNReportDTO>();  
 WhereUsedECRECNReportDTO _whereusedECRECNReportDTO =new WhereUsedECRECNReportDTO ();
        _whereusedECRECNReportDTO.WhereUsedECRECNReportLinkItemsArray=_ECRECNReportDTOList;
        _whereusedECRECNReportDTO.WhereUsedECRECNOpenDocumentsArray=_WhereUsedECRECNOpenDocumentsDTOList;
        _whereusedECRECNReportDTO.WhereUsedECRECNStockArray=_WhereUsedECRECNStockDTOList;
        _whereusedECRECNReportDTOList.Add(_whereusedECRECNReportDTO);
       
            return _whereusedECRECNReportDTOList;
        }
          
          
          
      
       
        
        
        
        List<WhereUsedECRECNReportDTO> _ECRECNReportDTO1List=new List<WhereUsedECRECNReportDTO>();  
        WhereUsedECRECNReportDTO _WhereUsedECRECNReportDTO =new WhereUsedECRECNReportDTO ();

        // totalRows is not changed before use, so this path reports NumberOfRecords as 0.
        int totalRows=0; 
          
          
          _WhereUsedECRECNReportDTO.NumberOfRecords=totalRows;
         
         
         
        _ECRECNReportDTO1List.Add(_WhereUsedECRECNReportDTO);
        
       
        return _ECRECNReportDTO1List;
    }
    catch (Exception ex)
    {
    throw ex;
    }
    finally
    {
    // Only the local references are cleared here.
    CommonFunctionDAL = null;
    IGenericLazyLoadingFrameDAL = null;
    }
}   
 
    }
}
