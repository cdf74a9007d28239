/*
 * Builds and runs SQL for three reports. The dyeing settlement report follows an indent's
 * allocation chain up to four settlement steps forward. The periodic MM sales analysis totals
 * items per subperiod. The processing settlement report is built around one adjusting document.
 * Each Get method writes a raw SQL string and passes it through a matching Apply method twice,
 * first with the request criteria and then with the logged-in user's UserCriteriaDTO; those Apply
 * methods map criteria names to column expressions through ApplyCriteria. It then fills named
 * placeholders and either returns DTO rows or a one-element list whose NumberOfRecords carries the
 * count. Document IDs read from criteria go through SanitizeIdList before they are placed in the
 * SQL text.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.MMReports;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Indent;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Inspection;

namespace TalraVia.CustomCode.MMReports
{
  public partial class RegisterDAL : IRegisterDAL
  {
    /// <summary>
    /// Returns dyeing settlement rows, or, when Count is true, one DTO whose NumberOfRecords holds
    /// the row count of the same query. CriteriaDTO must be non-null and must have at least one
    /// section, because the first section's attributes are scanned. LoginDTO must be non-null
    /// because its UserCriteriaDTO is applied as well.
    /// </summary>
    public List<DyeingSettlementReportDTO> GetDyeingSettlementReport(int FirstNumber, int MaxResult,
    CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
    {
      // Executor for both the paged select and the count. A fresh instance is created on every
      // call.
      Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL m_GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
      // Used here for placeholder substitution. Each Apply method creates its own instance.
      Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL m_CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
      try
      {
        // Sql is replaced by the full query text below and reassigned after each criteria pass.
        string Sql = "";
        // Holds the raw text of the last documentid value. Only its sanitized form reaches the
        // SQL.
        string Ids = "";
        // Collects extra WHERE conditions. If it stays empty, the :replacefilter marker is filled
        // with nothing and no document restriction applies.
        string Filters = "";
        // Checked before the loop below, which would otherwise dereference a null CriteriaDTO.
        if (CriteriaDTO == null)
        {
          throw (new NotFoundException("Criteria Must be supplied"));
        }
        // Only the first section is inspected. An empty SectionCriteriaList makes this indexing
        // throw.
        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
        {
          // Both sides are lowercased, so DocumentId, DOCUMENTID and documentid all match.
          if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentid".ToLower())
          {
            Ids = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
            // Each matching attribute appends its own clause, so two documentid attributes give
            // two IN conditions that must both hold. The restriction is on n4, the fourth
            // settlement step, which are the same documents whose charges fill the Bill columns.
            // Example: FieldValue "5, 9,x" adds " and  n4.adjobjectheaderid in(5,9)".
            Filters = Filters + " and  n4.adjobjectheaderid in(" + SanitizeIdList(Ids) + ")";
          }
        }
        // Starts from indent header a and detail b, taking material rows with typeofdata 0 (alias
        // c) for the final quantity. n1 is each detail line's allocation settlement with
        // allocationnature 1. n2, n3 and n4 each follow the adjusting document of the step before,
        // so a row reaches up to four steps, with nulls where the chain stops. A parallel chain
        // r1, r2 starts from material rows with typeofdata 2 and ends at the lot through
        // tlotdetail. Charges come from VDOCUMENTWISECHARGES for n1's and n4's documents, so one
        // detail line repeats once per charge pairing.
        Sql = "select " +
      "\r\n                 a.indentid as IndentId," +
      "\r\n                 a.indentnumber as IndentNumber," +
      "\r\n                 a.indentdate as IndentDate," +
      "\r\n                 a.referencedate as ReferenceDate," +
      "\r\n                 a.referencenumber as ReferenceNumber," +
      "\r\n                 pb.PARTYBRANCHNAME as PartyBranchName," +
      "\r\n                 f.fabricid as FabricId," +
      "\r\n                 f.CONSTRUCTION as Construction," +
      "\r\n                 f.FABRICNAME as FabricName," +
      "\r\n                 u.USERNAME as UserName," +
      "\r\n                 u.USERCODE as UserCode ," +
      "\r\n                 f.DYEINGWASTEPERCENTAGE as"+
      "  Waste, "+
      "\r\n                 f.WEAVERCRIMPPERCENTAGE  "+
      "as Crimp  ," +
      "\r\n                 b.slno as SlNo," +
      "\r\n                 b.itemid as ItemId," +
      "\r\n                 item.itemcode as ItemCode," +
      "\r\n                 item.itemname as ItemName," +
      "\r\n                 b.skuid as SKUId,     " +
      "\r\n                 sku.skucode as SKUCode," +
      "\r\n                 sku.skuname as SKUName," +
      "\r\n                 c.finalquantity as FinalQuantity," +
      "\r\n                 b.plannedquantity as PlannedQuantity," +
      "\r\n                 n1.adjobjectheaderid      N1DocumentId," +
      "\r\n                 n1.adjobjectid   "+
      "N1DetailId   ," +
      "\r\n                 n1.adjbiztransactiontypeid N1BIZTransactionTypeId," +
      "\r\n                 n1.adjdocumentdate     N1DocumentDate," +
      "\r\n                 n1.adjdocumentnumber     N1DocumentNumber," +
      "\r\n                 n1.adjquantity     N1Quantity,\r\n" +

      "\r\n                 n2.adjobjectheaderid       N2DocumentId," +
      "\r\n                 n2.adjobjectid "+
      "            N2DetailId   ," +
      "\r\n                 n2.adjbiztransactiontypeid N2BIZTransactionTypeId," +
      "\r\n                 n2.adjdocumentdate         N2DocumentDate," +
      "\r\n                 n2.adjdocumentnumber       N2DocumentNumber," +
      "\r\n                 n2.adjquantity              "+
      " N2Quantity,\r\n" +

      "\r\n                 n3.adjobjectheaderid       N3DocumentId," +
      "\r\n                 n3.adjobjectid             N3DetailId   ,\r\n                 n3.adjbiztransactiontypeid"+
      " N3BIZTransactionTypeId,\r\n                 n3.adjdocumentdate         N3DocumentDate,\r\n "+
      "                n3.adjdocumentnumber       N3DocumentNumber,\r\n     "+
      "            n3.adjquantity               N3Quantity,\r\n" +
      "\r\n                 n4.adjobjectheaderid"+
      "       N4DocumentId,\r\n                 n4.adjobjectid           "+
      "  N4DetailId   ,\r\n                 n4.adjbiztransactiontypeid "+
      "N4BIZTransactionTypeId,\r\n                 n4.adjdocumentdate  "+
      "       N4DocumentDate,\r\n                 n4.adjdocumentnumber   "+
      "    N4DocumentNumber,\r\n                 n4.adjquantity           "+
      "    N4Quantity,\r\n" +
      "\r\n                 ordercharges.ChargeElementCode as OrderChargeElementCode,\r\n"+
      "                 ordercharges.ChargeElementName "+
      " as OrderChargeElementName,\r\n"+
      "                 ordercharges.CalculatedValue as OrderCalculatedValue,\r\n"+
      "                 ordercharges.InputValue as OrderInputValue,\r\n" +

      "\r\n                 billcharges.ChargeElementCode as BillChargeElementCode,\r\n"+
      "                 billcharges.ChargeElementName "+
      " as BillChargeElementName,\r\n"+
      "                 billcharges.CalculatedValue as BillCalculatedValue,\r\n"+
      "                 billcharges.InputValue as BillInputValue,\r\n" +

      "\r\n           \r\n" +
      "                l.lotnumber       as"+
      " LotNumber\r\n"+
      "\r\n" +
      "             from"+
      "\r\n                 tindent a"+
      "\r\n                 left outer join tindentdetail b"+
      " on ( a.indentid=b.indentid)"+
      "\r\n                 left outer join tindentmaterial c on"+
      " (b.indentdetailid=c.indentdetailid and c.typeofdata=0)\r\n" +
      "                 left outer join VallocationSettlementDetail n1"+
      " on (a.biztransactiontypeid=n1.biztransactiontypeid"+
      " and b.indentid=n1.objectheaderid and "+
      " b.indentdetailid=n1.objectid and n1.allocationnature=1)\r\n" +
      "            \r\n" +

      "                left outer join tindentmaterial rc on "+
      "(b.indentdetailid=rc.indentdetailid and rc.typeofdata=2)" +
      "  --i/p" +
      "\r\n                left outer join VallocationSettlementDetail r1 on "+
      "(\r\n               a.biztransactiontypeid=r1.biztransactiontypeid" +
      "    and        b.indentid=r1.objectheaderid\r\n               "+
      "and rc.indentmaterialid=r1.objectid\r\n"+
      "              and r1.allocationnature=1) \r\n            \r\n" +

      "                 left outer join VallocationSettlementDetail n2"+
      " on (N1.ADJbiztransactiontypeid=n2.biztransactiontypeid and"+
      " N1.ADJobjectheaderid=n2.objectheaderid and "+
      " N1.ADJOBJECTid=n2.objectid and n2.allocationnature=1)\r\n" +
      "                 left outer join VallocationSettlementDetail r2 on "+
      "(r1.ADJbiztransactiontypeid=r2.biztransactiontypeid and "+
      "r1.ADJobjectheaderid=r2.objectheaderid and\r\n            \r\n"+
      "          r1.ADJOBJECTid=r2.objectid and r2.allocationnature=1)\r\n"+
      "          left outer join tlotdetail ld on "+
      "(r2.adjobjectheaderid=ld.objectheaderid and "+
      "r2.adjobjectheadertypeid=ld.objectheadertypeid "+
      "and r2.adjobjectid=ld.objectid\r\n          "+
      "and r2.adjbiztransactiontypeid=ld.biztransactiontypeid)\r\n"+
      "          left outer join tlot l on "+
      "(ld.lotid=l.lotid)" +

      "\r\n         \r\n" +
      "                 left outer join VallocationSettlementDetail n3"+
      " on (N2.ADJbiztransactiontypeid=n3.biztransactiontypeid and"+
      " N2.ADJobjectheaderid=n3.objectheaderid and "+
      " N2.ADJOBJECTid=n3.objectid and n3.allocationnature=1)\r\n" +
      "                 left outer join VallocationSettlementDetail n4"+
      " on (N3.ADJbiztransactiontypeid=n4.biztransactiontypeid and"+
      " N3.ADJobjectheaderid=n4.objectheaderid and "+
      " N3.ADJOBJECTid=n4.objectid and n4.allocationnature=1)\r\n"+
      "            left outer join MBIZTRANSACTIONTYPE n4biztype on"+
      " (n4.adjbiztransactiontypeid=n4biztype.BIZTRANSACTIONTYPEID )" +

      "\r\n"+
      "                 left outer join VDOCUMENTWISECHARGES ordercharges "+
      " on(ordercharges.DocumentId =n1.adjobjectheaderid)\r\n"+
      "                 left outer join VDOCUMENTWISECHARGES billcharges "+
      " on(billcharges.DocumentId =n4.adjobjectheaderid),\r\n" +
      "                mpartybranch pb,\r\n"+
      "                 tmmdetail mm,\r\n"+
      "                 mfabric f,"+
      "\r\n"+
      "                 muser u,"+
      "\r\n"+
      "                 mitem item,\r\n"+
      "                 msku sku\r\n"+
      "             where \r\n" +
      "                  c.typeofdata=0\r\n"+
      "              and a.partybranchid=pb.partybranchid\r\n"+
      "              and mm.documentdetailid=b.MMDETAILDOCUMENTDETAILID "+
      "and mm.slno=1\r\n"+
      "              and mm.itemid=f.fabricid\r\n"+
      "              and f.designerid=u.userid\r\n"+
      "              and b.itemid=item.itemid\r\n"+
      "              and b.skuid =sku.skuid\r\n"+
      "             \r\n"+
      "            :replacefilter \r\n";
        // Request criteria are applied first, then the user's own criteria. ApplyDyeingSettlement
        // returns the text unchanged when the criteria object it receives is null.
        Sql = ApplyDyeingSettlement(Sql, CriteriaDTO, LoginDTO);
        Sql = ApplyDyeingSettlement(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
        // The name and value arrays are parallel: index 0 of each pairs the :replacefilter marker
        // with the collected Filters text.
        string[] m_NameArray = { "replacefilter" };
        object[] m_ValueArray = { Filters };
        Sql = m_CommonFunctionFrameDAL.ChangedByNamedParam(Sql, m_NameArray, m_ValueArray);
        // Count chooses between returning data rows and returning the row count of the same
        // filtered SQL.
        if (!Count)
        {
          // FirstNumber and MaxResult go to the executor with the SQL. They play no part in count
          // mode.
          return m_GenericFrameDAL.ExceuteSelectQuery<DyeingSettlementReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
        }
        else
        {
          List<DyeingSettlementReportDTO> m_DataList = new List<DyeingSettlementReportDTO>();
          DyeingSettlementReportDTO m_NewRecord = new DyeingSettlementReportDTO();
          // Counts rows of exactly the SQL built above, including the document filter and both
          // criteria passes.
          int Rowcount = m_GenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
          // The count travels in NumberOfRecords of an otherwise empty DTO. It is returned as a
          // one-element list so both modes share one return type.
          m_NewRecord.NumberOfRecords = Rowcount;
          m_DataList.Add(m_NewRecord);
          return m_DataList;
        }
      }
      catch (Exception err)
      {
        // Exceptions, including the NotFoundException above, reach the caller.
        throw err;
      }
      finally
      {
        // Only local references are cleared here. The returned list is not affected.
        m_GenericFrameDAL = null;
        m_CommonFunctionFrameDAL = null;
      }
    }
    /// <summary>
    /// Maps criteria names to columns under the aliases vpallocdetail and bt, so the SQL it
    /// receives needs those aliases. With null criteria the SQL comes back unchanged.
    /// </summary>
    public string ApplySubContractSettlementWithInspectionReport
    (string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
    {
      Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL m_CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
      try
      {
        if (CriteriaDTO != null)
        {
          string[,] CriteriaList = { 
       {"PeriodFromDate",  "vpallocdetail.DocumentDate"},
        {"PeriodToDate" ,  "vpallocdetail.DocumentDate"},
      {"FromDocumentId",    "vpallocdetail.objectheaderid"},
      {"ToDocumentId",    "vpallocdetail.objectheaderid"},
      {"BIZTransactionClassId", "bt.BIZTransactionClassId" }, 
      {"BIZTransactionSubClassId", "bt.BIZTransactionSubClassId"},
      { "BIZTransactionId",    "bt.BIZTransactionId"},
      { "BIZTransactionTypeId",   "vpallocdetail.BIZTRANSACTIONTYPEID"}, 
            { "AllocationNature",  "vpallocdetail.allocationnature"},
            {"ItemId",  "vpallocdetail.ItemId"},
            {"SKUId",  "vpallocdetail.SKUId"},
            {"OUId" ,   "vpallocdetail.OUId"},
{"PartyBranchId", "vpallocdetail.partybranchid"},
      };
          // The result is reassigned because strings are immutable, so ApplyCriteria hands back
          // new text.
          sql = m_CommonFunctionFrameDAL.ApplyCriteria(sql, CriteriaList, CriteriaDTO, LoginDTO);
        }
        return sql;
      }
      catch (Exception err)
      {
        throw err;
      }
      finally
      {
        m_CommonFunctionFrameDAL = null;
      }
    }
    //First Level Exception Start
    //Exceptions Should Have Try Block and finally
    //Note: Need To Catch The Error Only From Controller Layer
    public string ApplyPrePostLevelStatusReportWithCharges(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
    {
      Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL m_CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
      try
      {
        // The aliases used here are head, bt, mmdtl, SADJhead and dept. Party filters act on
        // SADJhead rather than on head.
        if (CriteriaDTO != null)
        {
          // CreatedById and DepartmentId appear in this mapping and in no other Apply method of
          // this file.
          string[,] CriteriaList ={
                   {"PeriodFromDate" ,"head.DocumentDate"},
                                    {"PeriodToDate" ,"head.DocumentDate"},
          {"FromDocumentId",         "head.objectheaderid"},
          {"ToDocumentId",        "head.objectheaderid"},
          {"BIZTransactionClassId","bt.BIZTransactionClassId"},
          {"BIZTransactionSubClassId","bt.BIZTransactionSubClassId"},
          {"BIZTransactionId",        "bt.BIZTransactionId"},
          {"BIZTransactionTypeId",      "head.BIZTRANSACTIONTYPEID"},
         {"ItemId",   "mmdtl.ItemId"},
         {"SKUId",   "mmdtl.SKUId"},
         {"OUId"   ,    "head.OUId"},
         {"PartyBranchId", "SADJhead.partybranchid"},
         {"PartyId", "SADJhead.partyid"},
         {"CreatedById",            "head.CreatedById"},
         {"DepartmentId",  "dept.DepartmentId"},
                                };
          sql = m_CommonFunctionFrameDAL.ApplyCriteria(sql, CriteriaList, CriteriaDTO, LoginDTO);
        }
        return sql;
      }
      catch (Exception err)
      {
        throw err;
      }
      finally
      {
        m_CommonFunctionFrameDAL = null;
      }
    }
    //First Level Exception Start
    //Exceptions Should Have Try Block and finally
    //Note: Need To Catch The Error Only From Controller Layer

    public string ApplyDyeingSettlement(string sql, CriteriaDTO CriteriaDTO,
    LoginDTO LoginDTO)
    {
      Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL m_CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
      try
      {
        // Serves GetDyeingSettlementReport with that query's aliases. Transaction-type filters use
        // n4biztype, the type of the fourth step's adjusting document, not the indent's own
        // a.biztransactiontypeid. Item, SKU, OU and party filters use indent header a and detail
        // b.
        if (CriteriaDTO != null)
        {
          // No period or document-range entries are listed here. The document restriction for this
          // report comes only from the documentid handling in GetDyeingSettlementReport.
          string[,] CriteriaList ={
           {"BIZTransactionClassId","n4biztype.BIZTransactionClassId"},
          {"BIZTransactionSubClassId","n4biztype.BIZTransactionSubClassId"},
          {"BIZTransactionId",        "n4biztype.BIZTransactionId"},
          {"BIZTransactionTypeId",      "n4biztype.BIZTRANSACTIONTYPEID"},
         {"ItemId",   "b.itemid"},
         {"SKUId",   "b.skuid"},
         {"OUId"   ,    "a.OUId"},
         {"PartyBranchId",     "a.partybranchid"},
                                };
          sql = m_CommonFunctionFrameDAL.ApplyCriteria(sql, CriteriaList, CriteriaDTO, LoginDTO);
        }
        return sql;
      }
      catch (Exception err)
      {
        throw err;
      }
      finally
      {
        m_CommonFunctionFrameDAL = null;
      }
    }
    //First Level Exception Start
    //Exceptions Should Have Try Block and finally
    //Note: Need To Catch The Error Only From Controller Layer

    public List<MMPeriodicAnalysisReportDTO> GetMMAnalysisReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
    {
      // Returns item totals per accounting subperiod, or a count row when Count is true. LoginDTO
      // must be non-null because its UserCriteriaDTO is read. CriteriaDTO may be null, in which
      // case only the user's criteria apply.
      Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL m_GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

      try
      {
        // Replaced in both branches below. The two texts share the same FROM and WHERE, so
        // criteria filter them the same way.
        string Sql = " ";
        if (!Count)
        {
          // PeriodName is the year, a dash, a two-digit month and a three-letter month name.
          // left('00', 2-len(month)) supplies the padding: month 3 gives left('00',1) = '0' and so
          // '03', while month 11 gives left('00',0) = '' and so '11'. With English month names, a
          // March subperiod reads YYYY-03(Mar). Cost multiplies posted unit cost by good quantity
          // per line before summing. A document counts in a subperiod only when its date falls
          // inside both the MGBPERIOD range and that detail's subperiod range.
          Sql = "select \r\n               \r\n                      cast(YEAR ( gp.SUBPERIODFROMDATE ) as varchar)  +'-'+ left('00',2-len(MONTH(gp.SUBPERIODFROMDATE)))+''+ cast(  MONTH(gp.SUBPERIODFROMDATE) as varchar)+'('+ SUBSTRING (datename(month, gp.SUBPERIODFROMDATE),1,3)+')' as PeriodName,\r\n                       m.ITEMCODE                             AS ItemCode,\r\n                       m.ITEMNAME                             AS ItemName,\r\n                       Sum(b.ITEMBASICVALUE)                  AS BasicValue,\r\n                       Sum (b.ITEMNETVALUE)                   AS NetAmount,\r\n                       Sum (b.GOODQUANTITY)                   AS Quantity,\r\n                       Sum(b.ITEMPOSTEDCOST * b.GOODQUANTITY) AS Cost,\r\n                       Sum (b.ITEMREALISATIONVALUE)           AS Realisation,\r\n                       Sum(b.ItemMinus)                  AS ItemMinus,\r\n                       sum(b.ItemBasicValue - b.ItemMinus) as BasicAfterDisc\r\n                from   TMMHEAD a,\r\n                       TMMDETAIL b,\r\n                       MITEM m,\r\n                       MGBPERIOD p,\r\n                       MGBPERIODDETAIL gp,\r\n                       MBIZTRANSACTIONTYPE biztype\r\n                where  1 = 1\r\n                       AND a.DOCUMENTID = b.DOCUMENTID\r\n                       AND b.ITEMID = m.ITEMID\r\n                       AND p.gbperiodfromdate <= a.DOCUMENTDATE\r\n                       AND p.gbperiodtodate >= a.DOCUMENTDATE\r\n                       AND a.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID\r\n                       AND p.gbperiodid = gp.gbperiodid\r\n                       AND gp.subperiodfromdate <= a.DOCUMENTDATE\r\n                       AND gp.subperiodtodate >= a.DOCUMENTDATE \r\n";
        }
        else
        {
          Sql = "select \r\n                  count(*)\r\n                   from   TMMHEAD a,\r\n                          TMMDETAIL b,\r\n                          MITEM m,\r\n                          MGBPERIOD p,\r\n                          MGBPERIODDETAIL gp,\r\n                          MBIZTRANSACTIONTYPE biztype\r\n                   where  1 = 1\r\n                          AND a.DOCUMENTID = b.DOCUMENTID\r\n                          AND b.ITEMID = m.ITEMID\r\n                          AND p.gbperiodfromdate <= a.DOCUMENTDATE\r\n                          AND p.gbperiodtodate >= a.DOCUMENTDATE\r\n                          AND a.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID\r\n                          AND p.gbperiodid = gp.gbperiodid\r\n                          AND gp.subperiodfromdate <= a.DOCUMENTDATE\r\n                          AND gp.subperiodtodate >= a.DOCUMENTDATE \r\n";
        }
        // Both criteria passes run before GROUP BY is appended, since the base text ends inside
        // its WHERE clause.
        Sql = ApplyMMSalesAnalysisReport(Sql, CriteriaDTO, LoginDTO);
        Sql = ApplyMMSalesAnalysisReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
        // Grouping includes SUBPERIODFROMDATE, which the PeriodName expression and the ORDER BY
        // both use. Rows come out ordered by subperiod start, then by item code.
        Sql += "GROUP BY \r\n";
        Sql += "m.ITEMCODE,m.ITEMNAME,gp.SUBPERIODNAME,gp.SUBPERIODFROMDATE \r\n";
        Sql += "order BY \r\n";
        Sql += "gp.SUBPERIODFROMDATE,m.ITEMCODE \r\n";
        if (!Count)
        {
          // Paging values go to the executor together with the grouped SQL.
          return m_GenericFrameDAL.ExceuteSelectQuery<MMPeriodicAnalysisReportDTO>(Sql,
          LoginDTO, FirstNumber, MaxResult, null);
        }
        else
        {
          List<MMPeriodicAnalysisReportDTO> m_DataList = new
          List<MMPeriodicAnalysisReportDTO>();
          MMPeriodicAnalysisReportDTO m_NewRecord = new MMPeriodicAnalysisReportDTO();
          // TotalCountSql receives the count text with the same GROUP BY and ORDER BY appended.
          int Rowcount = m_GenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
          m_NewRecord.NumberOfRecords = Rowcount;
          m_DataList.Add(m_NewRecord);
          return m_DataList;
        }
      }
      catch (Exception err)
      {
        throw err;
      }
      finally
      {
        m_GenericFrameDAL = null;
      }
    }

    /// <summary>
    /// Maps criteria onto the aliases of the MM analysis query: m for the item, a for the MM head,
    /// biztype for the transaction type and p for the period header. PeriodType on p.periodtype
    /// restricts which MGBPERIOD rows, and therefore which subperiods, the totals are grouped into.
    /// Null criteria leave the SQL unchanged.
    /// </summary>
    public string ApplyMMSalesAnalysisReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
    {
      Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL m_CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
      try
      {
        if (CriteriaDTO != null)
        {
          // Item category and subcategory filters act on the item master already joined as m, so
          // they need no extra join.
          string[,] CriteriaList ={
          {"ItemId",         "m.itemid"},
          {"ItemCategoryId",        "m.categoryid"},
          {"ItemSubCategoryId",       "m.subcategoryid"},
          {"OUId",     "a.ouid"},
          {"BIZTransactionTypeId","biztype.BIZTransactionTypeId"},
          {"BIZTransactionSubClassId","biztype.BIZTransactionSubClassId"},
          {"BIZTransactionId",        "biztype.BIZTransactionId"},
          {"BIZTransactionClassId",      "biztype.BIZTransactionClassId"},
         {"PeriodFromDate" ,   "a.DocumentDate"},
         {"PeriodToDate" ,    "a.DocumentDate"},
         {"PeriodType", "p.periodtype"},                    
        };
          sql = m_CommonFunctionFrameDAL.ApplyCriteria(sql, CriteriaList, CriteriaDTO, LoginDTO);
        }
        return sql;
      }
      catch (Exception err)
      {
        throw err;
      }
      finally
      {
        m_CommonFunctionFrameDAL = null;
      }
    }

    /// <summary>
    /// Returns the settlement trail around one adjusting document given as the documentid
    /// criterion: the allocation rows whose settlement two steps forward lands on that document,
    /// plus the two documents before them. Throws NotFoundException when CriteriaDTO is null or
    /// when the first section has no usable documentid.
    /// </summary>
    public List<SubContractSettlementWithInspectionReportDTO> GetProcessingSettlement(int FirstNumber, int MaxResult,
    CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
    {
      Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL m_GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
      Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL m_CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
      try
      {
        string Sql = "";
        string Ids = "";
        if (CriteriaDTO == null)
        {
          throw (new NotFoundException("Criteria Must be supplied"));
        }
        // If several documentid attributes exist, the last one is used, because Ids is overwritten
        // each time.
        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
        {
          if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "documentid".ToLower())
          {
            // Convert.ToString turns a null FieldValue into an empty string, which the check below
            // then rejects.
            Ids = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
          }
        }
        // Checked before any SQL is built, so the query never runs without its document
        // restriction.
        if (Ids == "")
        {
          throw new NotFoundException(ExceptionMessages.UNID0188);
        }
        // vpallocdetail is the main settlement row. SecondAlloc matches rows whose own object keys
        // equal vpallocdetail's adj keys, making it the next step forward. The WHERE clause keeps
        // only rows whose next step's adjusting document is the requested one and whose adjusting
        // type resolves to a name. Predoc and PrePredoc walk backward the same way, one and two
        // steps, and the MM head and its incharge user come from Predoc's document. ItemType and
        // Type come from the same objecttypeid test, giving 'I' with 0 or 'O' with 1.
        Sql = "Select  distinct\r\n                 \r\n                 PrePredoc.objectheaderid as PrePreDocumentId,\r\n                 prepredoc.DocumentNumber as PrePreDocumentNumber,\r\n                 prepredoc.DocumentDate as PrePreDocumentDate,\r\n                 \r\n                 predoc.objectheaderid as PreDocumentId,\r\n                 predoc.DocumentNumber as PreDocumentNumber,\r\n                 predoc.DocumentDate as PreDocumentDate,\r\n                 predoc.Quantity as PreDocQuantity,     \r\n                 incharge.USERNAME as InchargeName,\r\n                 \r\n                 vpallocdetail.objectheaderid   as DocumentId,\r\n                 BT.biztransactiontypename as BIZTransactionTypeName,\r\n                 BT.biztransactiontypecode as BIZTransactionTypeCode,\r\n                 vpallocdetail.Documentnumber  as DocumentNumber,\r\n                 vpallocdetail.Documentdate   as DocumentDate,\r\n                 CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 'I'   ELSE 'O'  END  AS ItemType,\r\n                 CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 0  ELSE 1  END as Type,\r\n                 vpallocdetail.itemid as ItemId,\r\n                 item.itemcode as ItemCode,\r\n                 item.itemname as ItemName,\r\n                 vpallocdetail.skuid as SKUId,\r\n                 sku.skucode as SKUCode,\r\n                 sku.skuname as SKUName,\r\n                 vpallocdetail.quantity as DocumentQuantity,\r\n                 vpallocdetail.partybranchid as PartyBranchId,\r\n                 vpallocdetail.workcenterid as WorkCenterId,\r\n                 pb.PARTYBRANCHNAME as PartyBranchName,\r\n                 uom.UOMCODE as UOMCode,    \r\n                 \r\n                 vpallocdetail.adjbiztransactiontypeid as AdjBIZTransactionTypeId,\r\n                 vpallocdetail.adjobjectheaderid AS AdjustmentDocumentId,\r\n                 adjBT.biztransactiontypename as AdjBIZTransactionTypeName,\r\n                 adjBT.biztransactiontypecode as AdjBIZTransactionTypeCode,\r\n                 vpallocdetail.adjdocumentdate as AdjDocumentDate,\r\n                 vpallocdetail.adjdocumentnumber as AdjDocumentNumber,\r\n                  abs(vpallocdetail.adjquantity) as AdjQuantity,\r\n\r\n                 \r\n                 SecondAlloc.biztransactiontypeid SecondAllocBIZTransactionTypeId,\r\n                 SecondadjBT.biztransactiontypename  SecondAllocBIZTransactionTypeName,\r\n                 SecondadjBT.biztransactiontypecode  SecondAllocBIZTransactionTypeCode,\r\n                 secondalloc.adjobjectheaderid as SecondAllocDocumentId,\r\n                 SecondAlloc.adjdocumentdate SecondAllocDocumentDate,\r\n                 SecondAlloc.adjdocumentnumber SecondAllocDocumentNumber,\r\n                 SecondAlloc.adjreferencenumber as SecondReferenceNumber,\r\n                 abs(SecondAlloc.adjquantity)  SecondAllocAdjQuantity\r\n\r\n                 from \r\n                 vAllocationSettlementDetail vpallocdetail \r\n                 left outer join TMMDETAIL mmdet on(mmdet.DOCUMENTID =vpallocdetail.adjobjectheaderid)\r\n                 left outer join mitem item on (vpallocdetail.itemid=item.itemid) \r\n                 left outer join msku  sku  on (vpallocdetail.skuid=sku.skuid)\r\n                 LEFT OUTER JOIN MUOM  uom ON (item.STOCKUOMID =uom.UOMID )\r\n                 LEFT OUTER JOIN MPARTYBRANCH  pb ON (vpallocdetail.partybranchid = pb.partybranchid)\r\n                 left outer join mbiztransactiontype BT on (vpallocdetail.biztransactiontypeid= bt.biztransactiontypeid)\r\n                 left outer join mbiztransactiontype AdjBT on (vpallocdetail.adjbiztransactiontypeid= adjbt.biztransactiontypeid)\r\n                 left outer join vAllocationSettlementDetail SecondAlloc on\r\n                  (SecondAlloc.objectheadertypeid=vpallocdetail.adjobjectheadertypeid\r\n                  and  secondalloc.objectheaderid=vpallocdetail.adjobjectheaderid\r\n                 and  secondalloc.objecttypeid=vpallocdetail.adjobjecttypeid\r\n                 and  secondalloc.objectid=vpallocdetail.adjobjectid\r\n                 and  secondalloc.biztransactiontypeid=vpallocdetail.adjbiztransactiontypeid)\r\n                 left outer join mbiztransactiontype secondAdjBT on (secondalloc.adjbiztransactiontypeid= secondadjbt.biztransactiontypeid)\r\n                 \r\n                 left outer join vAllocationSettlementDetail Predoc on\r\n                 (vpallocdetail.objectheadertypeid=Predoc.adjobjectheadertypeid\r\n                 and  vpallocdetail.objectheaderid=Predoc.adjobjectheaderid\r\n                 and  vpallocdetail.objecttypeid=Predoc.adjobjecttypeid\r\n                 and  vpallocdetail.objectid=Predoc.adjobjectid\r\n                 and  vpallocdetail.biztransactiontypeid=Predoc.adjbiztransactiontypeid)\r\n                 \r\n                 left outer join vAllocationSettlementDetail Prepredoc on\r\n                 (     Predoc.objectheadertypeid=PREPredoc.adjobjectheadertypeid\r\n                 and  Predoc.objectheaderid=PrePredoc.adjobjectheaderid\r\n                 and  Predoc.objecttypeid=prePredoc.adjobjecttypeid\r\n                 and  Predoc.objectid=prePredoc.adjobjectid\r\n                 and  Predoc.biztransactiontypeid=prePredoc.adjbiztransactiontypeid)    \r\n                 left outer join TMMHEAD  head on(predoc.objectheaderid =head.DOCUMENTID )\r\n                 left outer join muser incharge on(head.INCHARGEID =   incharge.USERID )\r\n                 where 1=1\r\n                   and SecondadjBT.biztransactiontypename is not null\r\n                   and secondalloc.adjobjectheaderid=:documentid\r\n";
        // Request criteria come first, then the user's criteria, and both passes run before
        // :documentid is filled.
        Sql = ApplyProcessingSettlement(Sql, CriteriaDTO, LoginDTO);
        Sql = ApplyProcessingSettlement(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
        string[] m_NameArray = { "documentid" };
        // Only integer text replaces :documentid; for example " 42 " becomes "42".
        object[] m_ValueArray = { SanitizeIdList(Ids) };
        Sql = m_CommonFunctionFrameDAL.ChangedByNamedParam(Sql, m_NameArray, m_ValueArray);
        if (!Count)
        {
          return m_GenericFrameDAL.ExceuteSelectQuery<SubContractSettlementWithInspectionReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
        }
        else
        {
          List<SubContractSettlementWithInspectionReportDTO> m_DataList = new List<SubContractSettlementWithInspectionReportDTO>();
          SubContractSettlementWithInspectionReportDTO m_NewRecord = new SubContractSettlementWithInspectionReportDTO();
          int Rowcount = 0;
          m_NewRecord.NumberOfRecords = Rowcount;
          m_DataList.Add(m_NewRecord);
          return m_DataList;
        }
      }
      catch (Exception err)
      {
        throw err;
      }
      finally
      {
        m_GenericFrameDAL = null;
        m_CommonFunctionFrameDAL = null;
      }
    }

    /// <summary>
    /// Rebuilds a comma-separated ID list, keeping only entries that parse as 64-bit integers and
    /// writing them back in invariant form. Null or empty input is returned unchanged. Example: "
    /// 12, abc,+7" splits into " 12", " abc" and "+7"; trimming and parsing keep 12 and 7, giving
    /// "12,7". Entries with decimals, entries out of long range and empty entries from ",," are
    /// dropped.
    /// </summary>
    private static string SanitizeIdList(string Ids)
    {
      if (string.IsNullOrEmpty(Ids))
      {
        return Ids;
      }
      List<string> m_Parts = new List<string>();
      foreach (string m_Part in Ids.Split(','))
      {
        long m_Id;
        // InvariantCulture keeps the accepted sign and digit forms independent of the server's
        // regional settings.
        if (long.TryParse(m_Part.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out m_Id))
        {
          m_Parts.Add(m_Id.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
      }
      // If no entry parses, the result is an empty string.
      return string.Join(",", m_Parts);
    }
  }
}
