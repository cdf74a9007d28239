/*
 * Builds and runs report and lookup queries over item, document, bill-of-material and
 * quality-parameter tables as part of the ItemDAL class. Each report method creates its own
 * lazy-loading data access object from the login and writes a query. It runs that query through a
 * matching Apply helper twice, first with the request criteria and then with the login's user
 * criteria, executes it, commits and returns typed DTOs; three of the four also roll back before
 * rethrowing. The Apply helpers only map criteria field names to column aliases and hand the text
 * to ApplyCriteria, so those aliases must exist in the query they receive. The add-on report also
 * runs a dynamically built query and unpivots its columns into one row per item and field, while
 * BOMDetailDuplication only returns query text for a caller to run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Item;

namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
        /// <summary>
        /// Produces a flattened add-on report with one output row for each item, each matching
        /// add-on row and each configured add-on field. A page of item master rows (FirstNumber,
        /// MaxResult) is read first, then the list of add-on field names, then every add-on row for
        /// the same filtered items, and the rows are joined in memory on ITEMID.
        /// </summary>
        public List<ItemMasterListAddonReportDTO> ItemMasterListAddonReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                String Hql = "";
                // The comma joins are inner joins, so an item lacking any of category,
                // subcategory, group, price category, material account, stock UOM, tariff or duty
                // table is not reported.
                Hql = @"select 
            b.ITEMCATEGORYCODE ItemCategoryCode, 
            b.ITEMCATEGORYNAME as ItemCategoryName, 
            c.ITEMSUBCATEGORYCODE ItemSubCategoryCode,
            c.ITEMSUBCATEGORYNAME as ItemSubCategoryName,  
            d.ITEMGROUPCODE as ItemGroupCode,  
            d.ITEMGROUPNAME as ItemGroupName, 
            a.ITEMID as ItemId,
            a.ITEMCODE as ItemCode, 
            a.ITEMNAME as ItemName,  
            a.CASECOUNT as CaseCount 
            ,f.PRICECATEGORYCODE as PriceCategoryCode, 
            f.PRICECATEGORYNAME as PriceCategoryName,
            g.MATERIALACCOUNTCODE MaterialAccountCode, 
            g.MATERIALACCOUNTNAME as MaterialAccountName, 
            h.UOMCODE as UomCode, 
            i.DUTYTARIFFCODE as DutyTariffCode, 
            i.DUTYTARIFFNAME as DutyTariffName, 
            j.DUTYTABLECODE as DutyTableCode,
            j.DUTYTABLENAME as DutyTableName
        
            from   
            MITEMCATEGORY b, 
            MITEMSUBCATEGORY c, 
            MITEMGROUP d, 
            MPRICECATEGORY f,
            MMATERIALACCOUNT g, 
            MUOM h, 
            MDUTYTARIFF i, 
            MDUTYTABLE j, 
            mitem a 
            left outer join MITEMADDON k on ( a.itemid=k.itemid) 

            where 
            a.CATEGORYID=b.ITEMCATEGORYID 
            and a.SUBCATEGORYID=c.ITEMSUBCATEGORYID  
            and a.ITEMGROUPID=d.ITEMGROUPID 
            and a.PRICECATEGORYID =f.PRICECATEGORYID  
            and a.MATERIALACCOUNTID=g.MATERIALACCOUNTID  
            and a.STOCKUOMID =h.UOMID 
            and a.GSTTARIFFID=i.DUTYTARIFFID  
            and a.GSTTABLEID=j.DUTYTABLEID  
";
                // Request criteria are applied before the user criteria from the login, and both
                // passes use the alias map in ApplyItemAddonReportFilter, so the aliases a, b, c,
                // d and g must stay in this query.
                Hql = ApplyItemAddonReportFilter(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyItemAddonReportFilter(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                List<ItemMasterListAddonReportDTO> _DTOList = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemMasterListAddonReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult).ToList();

                // SORTORDER fixes the order of the add-on columns in the next select, and the
                // token positions read later depend on that same order.
                Hql = @"select FIELDNAME as AddOnFieldFieldName from MaddonFields where entityid= -1399687673 order by SORTORDER 
";
                IList<Evrenia.FrameworkDAL.DTO.AddOnField.AddOnFieldDTO> _addon = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<Evrenia.FrameworkDAL.DTO.AddOnField.AddOnFieldDTO>(Hql, LoginDTO, -1, -1);
                String addonfield = "";
                ArrayList addonfieldlist = new ArrayList();
                // For fields Color and Size this builds "addon.Color,addon.Size" with no trailing
                // comma, while addonfieldlist holds Color and Size at indexes 0 and 1.
                for (int i = 0; i < _addon.Count; i++)
                {
                    if (_addon.Count - 1 != i)
                    {
                        addonfield = addonfield + "addon." + _addon[i].AddOnFieldFieldName + ",";
                        addonfieldlist.Add(_addon[i].AddOnFieldFieldName);
                    }
                    else
                    {
                        addonfield = addonfield + "addon." + _addon[i].AddOnFieldFieldName;
                        addonfieldlist.Add(_addon[i].AddOnFieldFieldName);
                    }
                }
                // Repeats the joins and aliases of the first query so that the same filters select
                // the same items, then inner-joins mitemaddon as addon, which leaves out items
                // that have no add-on row.
                Hql = @"select 
                a.ITEMID
                :addonfields
                from   
            MITEMCATEGORY b, 
            MITEMSUBCATEGORY c, 
            MITEMGROUP d, 
            MPRICECATEGORY f,
            MMATERIALACCOUNT g,
            MUOM h, 
            MDUTYTARIFF i, 
            MDUTYTABLE j, 
            mitem a           
            left outer join MITEMADDON k on ( a.itemid=k.itemid) 
            ,mitemaddon addon 

            where 
            a.CATEGORYID=b.ITEMCATEGORYID 
            and a.SUBCATEGORYID=c.ITEMSUBCATEGORYID  
            and a.ITEMGROUPID=d.ITEMGROUPID 
            and a.PRICECATEGORYID =f.PRICECATEGORYID  
            and a.MATERIALACCOUNTID=g.MATERIALACCOUNTID  
            and a.STOCKUOMID =h.UOMID 
            and a.GSTTARIFFID=i.DUTYTARIFFID  
            and a.itemid=addon.itemid  
            and a.GSTTABLEID=j.DUTYTABLEID 
";
                // This query is executed with -1, -1, so it returns every matching add-on row
                // rather than a single page, and only the paged items pick up their values below.
                Hql = ApplyItemAddonReportFilter(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyItemAddonReportFilter(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The :addonfields placeholder sits right after a.ITEMID, so a non-empty list
                // needs a leading comma: "a.ITEMID ,addon.Color,addon.Size". With no fields the
                // placeholder becomes empty and only ITEMID is selected.
                string[] _FieldNames = { "addonfields" };
                object[] _FieldValues = { "," + addonfield };
                object[] _FieldValues1 = { addonfield };
                if (addonfield != "")
                {
                    Hql = _ICommonFunctionFrameDAL.ChangedByNamedParam(Hql, _FieldNames, _FieldValues);
                }
                else
                {
                    Hql = _ICommonFunctionFrameDAL.ChangedByNamedParam(Hql, _FieldNames, _FieldValues1);
                }
                // Executed without a DTO type, so each row comes back as an untyped object that is
                // decoded into tokens below.
                IList _DTOList1 = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery(Hql, LoginDTO, -1, -1);
                List<ItemMasterListAddonReportDTO> itemmasteraddonreportdto = new List<ItemMasterListAddonReportDTO>();
                // Every add-on row is checked against every paged item, so the work grows with the
                // page size times the total number of add-on rows.
                for (int j = 0; j < _DTOList.Count; j++)
                {
                    for (int p = 0; p < _DTOList1.Count; p++)
                    {
                        // When an untyped row is an array, each cell is turned into JSON on its own.
                        // Otherwise it is turned into a JSON array, stripped of brackets and split on
                        // commas. Token 0 is ITEMID and token i+1 belongs to addonfieldlist[i],
                        // matching the select order built above.
                        Object _row = _DTOList1[p];
                        var dst = _ICommonFunctionFrameDAL.SerializeJson(_row);
                        dst = dst.Replace("[", "");
                        dst = dst.Replace("]", "");
                        object[] cells = _row as object[];
                        string[] tokens = cells != null ? cells.Select(c => _ICommonFunctionFrameDAL.SerializeJson(c)).ToArray() : dst.Split(',');
                        string itemid = tokens[0].ToString();
                        // tokens[0] must convert to an integer item id. For the row 7, "Red", "10"
                        // and item 7, the comparison matches and yields two output rows: Color =
                        // Red and Size = 10.
                        if (Convert.ToInt32(itemid) == _DTOList[j].ItemId)
                        {
                            var myDictionary = new Dictionary<string, object>();
                            // Each field becomes its own DTO that carries the item's master
                            // columns, which turns one wide add-on row into several narrow rows.
                            for (int i = 0; i < addonfieldlist.Count; i++)
                            {
                                ItemMasterListAddonReportDTO itemMasterListAddonReportDTO = new ItemMasterListAddonReportDTO();
                                object fieldvalue = tokens[i + 1];
                                // JSON serialization wraps string values in double quotes, so they
                                // are removed here; any quote character inside the value itself is
                                // removed as well.
                                fieldvalue = fieldvalue.ToString().Replace("\"", "");
                                itemMasterListAddonReportDTO.FieldCode = Convert.ToString(addonfieldlist[i]);
                                itemMasterListAddonReportDTO.FieldValue = Convert.ToString(fieldvalue);
                                itemMasterListAddonReportDTO.ItemId = _DTOList[j].ItemId;
                                itemMasterListAddonReportDTO.ItemCode = _DTOList[j].ItemCode;
                                itemMasterListAddonReportDTO.ItemName = _DTOList[j].ItemName;
                                itemMasterListAddonReportDTO.ItemCategoryCode = _DTOList[j].ItemCategoryCode;
                                itemMasterListAddonReportDTO.ItemCategoryName = _DTOList[j].ItemCategoryName;
                                itemMasterListAddonReportDTO.ItemSubCategoryCode = _DTOList[j].ItemSubCategoryCode;
                                itemMasterListAddonReportDTO.ItemSubCategoryName = _DTOList[j].ItemSubCategoryName;
                                itemMasterListAddonReportDTO.ItemGroupCode = _DTOList[j].ItemGroupCode;
                                itemMasterListAddonReportDTO.ItemGroupName = _DTOList[j].ItemGroupName;
                                itemMasterListAddonReportDTO.PriceCategoryCode = _DTOList[j].PriceCategoryCode;
                                itemMasterListAddonReportDTO.PriceCategoryName = _DTOList[j].PriceCategoryName;
                                itemMasterListAddonReportDTO.MaterialAccountCode = _DTOList[j].MaterialAccountCode;
                                itemMasterListAddonReportDTO.MaterialAccountName = _DTOList[j].MaterialAccountName;
                                itemMasterListAddonReportDTO.UomCode = _DTOList[j].UomCode;
                                itemMasterListAddonReportDTO.DutyTariffCode = _DTOList[j].DutyTariffCode;
                                itemMasterListAddonReportDTO.DutyTariffName = _DTOList[j].DutyTariffName;
                                itemMasterListAddonReportDTO.DutyTableCode = _DTOList[j].DutyTableCode;
                                itemMasterListAddonReportDTO.DutyTableName = _DTOList[j].DutyTableName;
                                itemMasterListAddonReportDTO.CaseCount = _DTOList[j].CaseCount;
                                itemmasteraddonreportdto.Add(itemMasterListAddonReportDTO);
                            }
                        }

                    }


                }
                string hh = _ICommonFunctionFrameDAL.SerializeJosn(itemmasteraddonreportdto);
                // The commit follows the reads, and on an exception the catch only rethrows with
                // no rollback.
                _IGenericLazyLoadingFrameDAL.Commit();
                return itemmasteraddonreportdto;
            }
            catch (Exception Ex)
            {
                throw Ex;

            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;

            }

        }

        /// <summary>
        /// Adds the request or user criteria to the add-on report queries. A null criteria object
        /// returns the text unchanged, which covers a login with no user criteria.
        /// </summary>
        public String ApplyItemAddonReportFilter(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Maps criteria field names to column aliases. Every alias here is declared in
                    // both add-on report queries, which keeps the item page and the add-on rows
                    // filtered alike.
                    string[,] Criterias = {
                        { "ITEMID" ,"a.ITEMID"},
                        { "ITEMCATEGORYID","b.ITEMCATEGORYID"},
                        { "ITEMSUBCATEGORYID","c.ITEMSUBCATEGORYID"},
                        { "ITEMGROUPID","d.ITEMGROUPID"},
                         { "MATERIALACCOUNTID","g.MATERIALACCOUNTID"},
                        
                       
                        
                    };
                    Hql = _ICommonFunctionFrameDAL.ApplyCriteria(Hql, Criterias, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists exchange lines from documents. When Count is true it instead returns one DTO whose
        /// NumberOfRecords holds the total number of rows for the same filters, and the paging
        /// arguments play no part in that branch.
        /// </summary>
        public List<ExchangeItemReportDTO> ExchangeItemReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                string Hql = "";
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Detail row b has stockposttype 0 and points through FREEFORDOCUMENTDETAILID to
                // detail row i of the same document. Item g is the one on row b, and item j on row
                // i is reported as the item it was exchanged for.
                Hql = @"select
            a.documentid as DocumentId, 
            a.documentnumber as DocumentNumber, 
            a.documentdate as DocumentDate, 
            c.partycode as PartyCode, 
            c.partyname as PartyName, 
            b.deliverytype as DeliveryType, 
            b.goodquantity as GoodQuantity, 
            b.billvaluedetail as BillValueDetail, 
            d.employeecode as EmployeeCode, 
            e.countercode as CounterCode, 
            g.itemcode as ItemCode,  
            g.itemname as ItemName, 
            j.itemcode as ExchangeforCode, 
            j.itemname as ExchangeforName 
            from 
            tmmhead a, 
            tmmdetail b, 
            mparty c, 
            memployee d, 
            mcounter e, 
            tcounteroperation f, 
            mitem g, 
            mbiztransactiontype h, 
            tmmdetail i, 
            mitem j 
            where 
            a.documentid=b.documentid 
            and a.partyid=c.partyid 
            and a.inchargeid=d.employeeid 
            and a.COUNTERSESSIONID=f.counteroperationid 
            and f.counterid=e.counterid 
            and b.itemid=g.itemid 
            and b.stockposttype=0
            and a.biztransactiontypeid=h.biztransactiontypeid 
            and b.documentid=i.documentid 
            and b.FREEFORDOCUMENTDETAILID=i.documentdetailid 
            and i.itemid=j.itemid    
";
                Hql = ApplyExchangeItemReport(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyExchangeItemReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Both branches share the filtered query text, so the count always reflects the
                // same criteria as the list.
                if (Count == false)
                {
                    List<ExchangeItemReportDTO> _DTOList = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ExchangeItemReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult).ToList();
                    _IGenericLazyLoadingFrameDAL.Commit();
                    return _DTOList;
                }
                List<ExchangeItemReportDTO> ExchangeItemReportDTOList = new List<ExchangeItemReportDTO>();
                ExchangeItemReportDTO ExchangeItemReportDTO = new ExchangeItemReportDTO();
                // The single placeholder DTO exists only to carry the count back through the list
                // return type.
                int count = _IGenericLazyLoadingFrameDAL.TotalCountSql(Hql, LoginDTO);
                ExchangeItemReportDTO.NumberOfRecords = count;
                ExchangeItemReportDTOList.Add(ExchangeItemReportDTO);
                _IGenericLazyLoadingFrameDAL.Commit();
                return ExchangeItemReportDTOList;

            }
            catch (Exception Ex)
            {
                // The data access object is null only when its constructor failed, and then there
                // is nothing to roll back.
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Adds the exchange report criteria. A null criteria object returns the text as is.
        /// </summary>
        public string ApplyExchangeItemReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both map to the document date, so any period
                    // criteria are compared against a.documentdate.
                    string[,] Criterias = {
                        { "ItemId" ,"b.itemid"},
                        { "PartyId","a.partyid"},  
                        { "DocumentId" ,"a.documentid"},
                        { "InchargeId","a.inchargeid"},
                        { "BiztransactionTypeId" ,"a.biztransactiontypeid"},
                        { "Counterid","f.counterid"},
                        { "PeriodFromDate","a.documentdate"},              
                        { "PeriodToDate","a.documentdate"},
                        { "OUId","a.OUId"}
                    };
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, Criterias, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns recent documents with their foreign-currency rate for the item, party and
        /// transaction type given in the criteria. The query's top 3 caps each call at three rows,
        /// within the requested page.
        /// </summary>
        public List<HistoryDocumentDTO> GetDocumentHistoryForRate(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                string Hql = "";
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Together with the descending date order added later, top 3 keeps only the three
                // most recent matching document lines.
                Hql = @"Select
            top 3 mmh.DOCUMENTNUMBER as DocumentNumber,mmh.DOCUMENTDATE as Date,mmd.RATEFC as Rate
            from 
            TMMHEAD mmh,tmmdetail mmd
            where
            mmd.DOCUMENTID=mmh.DOCUMENTID 
";
                Hql = ApplyGetDocumentHistoryForRate(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyGetDocumentHistoryForRate(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The order by is appended only after both filter passes have extended the where
                // clause, so the conditions stay ahead of it.
                Hql = Hql + " order by mmh.DOCUMENTDATE desc";
                List<HistoryDocumentDTO> _DTOList = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<HistoryDocumentDTO>(Hql, LoginDTO, FirstNumber, MaxResult).ToList();
                _IGenericLazyLoadingFrameDAL.Commit();
                return _DTOList;
            }
            catch (Exception Ex)
            {
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps the rate-history criteria onto the head (mmh) and detail (mmd) aliases. A null
        /// criteria object returns the text unchanged.
        /// </summary>
        public string ApplyGetDocumentHistoryForRate(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Criterias = {
                        { "BizTransactionTypeId" ,"mmh.BIZTRANSACTIONTYPEID"},
                        { "ItemId","mmd.ITEMID"},
                        { "PartyId","mmh.PARTYID"},
                    };
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, Criterias, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns query text and runs nothing. The session that executes it must already have a
        /// #tempbomdetail table filled with the new BOM's rows (itemid, skuid, requiredqty).
        /// </summary>
        public String BOMDetailDuplication()
        {
            try
            {
                // Each BOM's level-0 rows are matched to temp rows on item, SKU and quantity, then
                // grouped per BOM. The cross join gives every row the temp row count, and max()
                // reads it back. With 3 temp rows, a BOM matching all 3 has COUNT = 3 and is
                // returned, while one matching 2 is dropped. Only matched rows are counted, so a
                // BOM with extra level-0 rows of its own still qualifies.
                return @"select
BOMId,  BOMProductionItemId,  BOMProductionItemCode, BOMProductionItemName 
from
( 
select  
    A.BOMID as BOMId,A.PRODUCTIONITEMID as BOMProductionItemId,c.itemcode as BOMProductionItemCode,c.itemname as BOMProductionItemName  
from 
    #tempbomdetail e, 
    mbomdetail b,
    MBOM a,
    MITEM c
 where 
 1=1 
 and a.bomid=b.bomid 
 and b.BOMLEVEL=0
 and a.productionitemid= c.itemid
 --duplicate 
 and e.itemid = b.ITEMID 
 and E.skuid = b.SKUID
 and e.requiredqty = b.FINALQUANTITY  
) a, 
(select COUNT(*) noofnewrows from #tempbomdetail ) b
group by
BOMId,  BOMProductionItemId,  BOMProductionItemCode, BOMProductionItemName
having 
COUNT(a.bomid)  = max(noofnewrows)
";
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Loads the quality parameters of an item detail. Three control values read from the
        /// criteria choose one of three queries, and the full result is returned without paging.
        /// </summary>
        public List<ItemDetailDTO> GetItemDetailsQualityParameter(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";
                // These are the defaults used when a control value is absent: item detail type 1,
                // fromrouting -1 (which keeps the quality parameter set join) and routing screen
                // mode 1.
                int itemDetailType = 1;
                int fromrouting = -1;
                int fromroutingscreen = 1;
                // Requires CriteriaDTO with at least one section, since only section 0 is read.
                // Names are compared in lower case, a repeated name keeps its last value, and each
                // value must convert to an integer.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemdetailtype")
                    {
                        itemDetailType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromrouting")
                    {
                        fromrouting = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fromroutingscreen")
                    {
                        fromroutingscreen = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                // The data access object is created only after the control values are parsed, so a
                // parse failure leaves it null and the catch skips the rollback.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Routing screen mode 1 with type 1 reads the item's own parameter set, mode 1
                // with another type goes through indent and routing version details, and any other
                // mode goes through the item's routing. All three keep only item details of TYPE
                // 1.
                if (fromroutingscreen == 1)
                {
                    if (itemDetailType == 1)
                    {
                        // Parameter set detail rows are tied to the item through its
                        // QUALITYPARAMETERSETID, which supplies the slot number and rejection type
                        // for each parameter.
                        Hql = @"Select
            paramset.SLNO AS ItemDetailSlNo,
            itd.PARAMETERID AS ParameterId,
            parameter.PARAMETERCode as ParameterCode,
            parameter.PARAMETERNAME as ParameterName,
            parameter.LOVTYPEID as ParameterLovTypeId,
            parameter.UOMID as UOMId,
            uom.UOMCODE as UOMCode,
            uom.UOMNAME as UOMName,
            CAST(itd.MINIMUM AS DOUBLE PRECISION) as ItemDetailMinimum,
            CAST(itd.MAXIMUM AS DOUBLE PRECISION) as ItemDetailMaximum,
            itd.INPUTTEXT as ItemDetailInputText,
            itd.INPUTID as InputId,
            lov.LOVNAME as InputName,lov.SCORE as Score,
            CAST(itd.INPUTVALUE AS DOUBLE PRECISION) as ItemDetailInputValue,
            paramset.REJECTIONTYPE as RejectionType
            FROM 
            MITEMDETAIL itd,MITEM it,MLOV lov,
            MPARAMETER parameter,MUOM uom,MPARAMETERSETDETAIL paramset
            WHERE 1=1
            AND itd.ITEMID=it.ITEMID
            AND paramset.PARAMETERSETID=it.QUALITYPARAMETERSETID
            AND parameter.PARAMETERID=paramset.PARAMETERID
            AND parameter.UOMID=uom.UOMID
            AND itd.INPUTID=lov.LOVID
            AND itd.PARAMETERID=parameter.PARAMETERID
            AND itd.TYPE=1 
";
                        // The Replace text must match the line in the query above exactly. Without
                        // that condition, paramset rows are no longer restricted to the item's own
                        // set and join on the parameter alone.
                        if (fromrouting == 0)
                        {
                            Hql = Hql.Replace("AND paramset.PARAMETERSETID=it.QUALITYPARAMETERSETID", "");
                        }
                    }
                    else
                    {
                        // Ties item details to an indent line by item and SKU, then to the
                        // parameter set of the routing version detail named on that indent line.
                        Hql = @"Select
                itd.ITEMDETAILID as ItemDetailId,
                itd.ITEMID as ItemId,
                paramsetdet.SLNO AS ItemDetailSlNo,
                itd.PARAMETERID AS ParameterId,
                parameter.PARAMETERCode as ParameterCode,
                parameter.PARAMETERNAME as ParameterName,
                parameter.LOVTYPEID as ParameterLovTypeId,
                parameter.UOMID as UOMId,
                uom.UOMCODE as UOMCode,
                uom.UOMNAME as UOMName,
                CAST(itd.MINIMUM AS DOUBLE PRECISION) as ItemDetailMinimum,
                CAST(itd.MAXIMUM AS DOUBLE PRECISION) as ItemDetailMaximum,
                itd.INPUTTEXT as ItemDetailInputText,
                itd.INPUTID as InputId,
                lov.LOVNAME as InputName,lov.SCORE as Score,
                CAST(itd.INPUTVALUE AS DOUBLE PRECISION) as ItemDetailInputValue,
                paramsetdet.REJECTIONTYPE as RejectionType,
                itd.STANDARDTEXT as ItemDetailStandardText,
                CAST(itd.TOLLERANCEPLUSPERCENT AS DOUBLE PRECISION)    as ItemDetailTollerancePlusPercent,
                CAST(itd.TOLLERANCEMINUSPERCENT AS DOUBLE PRECISION)   as ItemDetailTolleranceMinusPercent
                FROM    
                TINDENTDETAIL indt,
                MROUTINGVERSIONDETAIL rverde,MROUTINGVERSION rver,
                MPARAMETERSETDETAIL paramsetdet,
                MPARAMETER parameter,
                MITEMDETAIL itd,
                MLOV lov,
                MUOM uom
                WHERE  1 = 1
                and rverde.ROUTINGDETAILID  = indt.ROUTINGDETAILID
                AND rverde.PARAMETERSETID   = paramsetdet.PARAMETERSETID
                and rver.ROUTINGVERSIONID   = rverde.ROUTINGVERSIONID
                AND paramsetdet.PARAMETERID = parameter.PARAMETERID
                and indt.itemid   = itd.itemid  
                and indt.SKUID   = itd.SKUID  
                AND itd.TYPE = 1
                AND parameter.PARAMETERID = itd.PARAMETERID
                AND parameter.UOMID = uom.UOMID
                AND itd.INPUTID = lov.LOVID 
";
                    }
                }
                else
                {
                    // Ties item details to the item's routing, and to the routing version detail
                    // whose output SKU equals the item detail's SKU, taking its parameter set.
                    Hql = @"Select
                itd.ITEMDETAILID as ItemDetailId,
                itd.ITEMID as ItemId,
                paramsetdet.SLNO AS ItemDetailSlNo,
                itd.PARAMETERID AS ParameterId,
                parameter.PARAMETERCode as ParameterCode,
                parameter.PARAMETERNAME as ParameterName,
                parameter.LOVTYPEID as ParameterLovTypeId,
                parameter.UOMID as UOMId,
                uom.UOMCODE as UOMCode,
                uom.UOMNAME as UOMName,
                CAST(itd.MINIMUM AS DOUBLE PRECISION) as ItemDetailMinimum,
                CAST(itd.MAXIMUM AS DOUBLE PRECISION) as ItemDetailMaximum,
                itd.INPUTTEXT as ItemDetailInputText,
                itd.INPUTID as InputId,
                lov.LOVNAME as InputName,lov.SCORE as Score,
                CAST(itd.INPUTVALUE AS DOUBLE PRECISION) as ItemDetailInputValue,
                paramsetdet.REJECTIONTYPE as RejectionType,
                itd.STANDARDTEXT as ItemDetailStandardText,
                CAST(itd.TOLLERANCEPLUSPERCENT AS DOUBLE PRECISION)    as ItemDetailTollerancePlusPercent,
                CAST(itd.TOLLERANCEMINUSPERCENT AS DOUBLE PRECISION)   as ItemDetailTolleranceMinusPercent
                FROM 
                MITEMDETAIL itd,MITEM it,MLOV lov,MPARAMETERSET paramset,MPARAMETERSETDETAIL paramsetdet,
                MPARAMETER parameter,MUOM uom,MROUTING rou,MROUTINGVERSION rver,MROUTINGVERSIONDETAIL  rverde
                WHERE 1=1
                AND itd.ITEMID=it.ITEMID

                and paramset.PARAMETERSETID=paramsetdet.PARAMETERSETID
                and paramsetdet.PARAMETERID=parameter.PARAMETERID
                AND rverde.PARAMETERSETID=paramset.PARAMETERSETID
                AND parameter.PARAMETERID=itd.PARAMETERID
                AND parameter.UOMID=uom.UOMID
                AND itd.INPUTID=lov.LOVID
                AND itd.PARAMETERID=parameter.PARAMETERID
                and rou.ROUTINGID=rver.ROUTINGID
                and rver.ROUTINGVERSIONID=rverde.ROUTINGVERSIONID
                and rou.ITEMID=itd.ITEMID
                and rverde.OUTPUTSKUID=itd.SKUID
                AND itd.TYPE=1 
";
                }
                // Request criteria and then user criteria go through the same alias map, which
                // covers all three queries.
                Hql = ApplyItemDetailsQualityParameter(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyItemDetailsQualityParameter(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The slot-number ordering depends on itemDetailType alone, so it is added
                // whenever the type is 1, whichever query was chosen.
                if (itemDetailType == 1)
                {
                    Hql = Hql + " order by paramset.SLNO ";
                }
                // Passing -1, -1 fetches every matching row.
                List<ItemDetailDTO> _DTOList = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemDetailDTO>(Hql, LoginDTO, -1, -1).ToList();
                _IGenericLazyLoadingFrameDAL.Commit();
                return _DTOList;
            }
            catch (Exception Ex)
            {
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Adds item detail quality criteria. A null criteria object returns the text unchanged.
        /// </summary>
        public string ApplyItemDetailsQualityParameter(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Item.Id and ItemId both filter itd.ITEMID. The aliases come from different
                    // queries: indt exists only in the indent-based query, rver and rverde only in
                    // the two routing-based ones, and paramset only in the first and third. Which
                    // keys can be used therefore depends on the branch taken.
                    string[,] Criterias = {
                        { "Item.Id" ,"itd.ITEMID"},
                        { "ItemId" ,"itd.ITEMID"},
                        { "SKUId" ,"itd.SKUID"},
                        { "ParameterSetId","paramset.PARAMETERSETID"},
                        { "RoutingParameterSetId","rverde.PARAMETERSETID"},
                        { "PeriodFromDate","rver.FROMDATE"},
                        { "PeriodToDate","rver.TODATE"},
                        { "Version","rver.VERSION"},
                        { "IndentId","indt.IndentId"},
                        { "IndentDetailId","indt.IndentDetailId"}
                    };
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, Criterias, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
    }
}
