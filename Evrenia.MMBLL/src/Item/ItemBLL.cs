/*
 * Builds item pick lists for selection screens. Each public method takes paging bounds
 * (FirstNumber, MaxResult), a CriteriaDTO filter and a LoginDTO, and returns either matching items
 * or, when IsCount is true, a record count as text. The variants differ in how they load and
 * encode items. One loads through NHibernate and serializes to JSON. Another encodes the same kind
 * of load as protobuf in Base64. A richer path rewrites the criteria, can run a raw SQL text
 * search, and merges alias, BOM, SKU and material-group details plus an Alfresco image URL.
 * Another runs lazy-loading SQL whose WHERE clause is built by ApplyGetSelectListItemNewCriteria,
 * and the last returns the DTO list itself. Each public method creates its DAL and helper objects
 * as locals per call and disposes the pooled helper in its finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkBLL.FileUplaod.Alfresco;
using System.Diagnostics;
using ProtoBuf;

namespace Evrenia.MMBLL.Item
{
    using Item = TalraVia.Poco.Item;

    public partial class ItemBLL : IItemBLL
    {

        /// <summary>
        /// Returns a JSON array of ItemPicklistDTO built from six loaded Item properties, or the
        /// matching record count as a string when IsCount is true.
        /// </summary>
        public string GetSelectListItem(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            // Disposed in the finally block, so nothing it produces that depends on its lifetime
            // should escape the method.
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            LoggingDTO LoggingDTO = new LoggingDTO();
            
            try
            {
                string JsonSerializedString = "";

                // The count branch uses only the criteria; FirstNumber and MaxResult affect only
                // the record branch.
                if (IsCount == false)
                {
                    List<ItemPicklistDTO> ItemPicklistDTOList = new List<ItemPicklistDTO>();
                    List<Item> ItemPocoList = new List<Item>();

                    // Three timed stages (database load, conversion, serialization) are each
                    // logged at DEBUG with the record count and milliseconds, e.g. 250 rows loaded
                    // in 40 ms log "... 250 records is >>40".
                    Stopwatch SW = new Stopwatch();
                    SW.Start();
                    // The comma-separated string names the Item properties to load for this page;
                    // FirstNumber and MaxResult bound the page and CriteriaDTO filters it.
                    ItemPocoList = GenericFrameDAL.GetGenericCriteriaLoadFields<Item>("Id,Code,Name,ShortName,PurchaseUOM,DefaultSKU", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);
                    SW.Stop();

                    LoggingDTO.Write("GetSelectListItem>>Time Spent in getting records from DB>> " + ItemPocoList.Count.ToString() + " records is >>" + SW.ElapsedMilliseconds.ToString(), FrameworkEnumDTO.LogLevel.DEBUG, null);

                    // A fresh Stopwatch per stage keeps each logged time limited to that one stage
                    // instead of accumulating.
                    SW = new Stopwatch();
                    SW.Start();
                    ItemPicklistDTOList = PooledCommonFunctionFrameDAL.GenericConversionPocoListToDToList<ItemPicklistDTO>(ItemPocoList);
                    SW.Stop();

                    LoggingDTO.Write("GetSelectListItem>>Time Spent in Poco To DTO converison>> " + ItemPicklistDTOList.Count.ToString() + " records is >>" + SW.ElapsedMilliseconds.ToString(), FrameworkEnumDTO.LogLevel.DEBUG, null);

                    SW = new Stopwatch();
                    SW.Start();
                    JsonSerializedString = PooledCommonFunctionFrameDAL.SerializeJson<List<ItemPicklistDTO>>(ItemPicklistDTOList);
                    SW.Stop();

                    LoggingDTO.Write("GetSelectListItem>>Time Spent in Serailize>> " + ItemPicklistDTOList.Count.ToString() + " records is >>" + SW.ElapsedMilliseconds.ToString(), FrameworkEnumDTO.LogLevel.DEBUG, null);
                }
                else
                {
                    // Counts on Id with the same criteria as the record branch, and converts the
                    // number to text so both branches return a string.
                    JsonSerializedString = GenericFrameDAL.GetGenericCriteriaLoadRecordsCount<Item>("Id", LoginDTO, CriteriaDTO).ToString();
                }

                return JsonSerializedString;


            }
            catch (Exception e)
            {
                // Rethrows to the caller; the finally block still runs first.
                throw e;
            }
            finally
            {
                // Runs on both the return and the throw path; setting the other locals to null
                // only drops references.
                PooledCommonFunctionFrameDAL.Dispose();
                GenericFrameDAL = null;
                LoggingDTO = null;

            }
        }


        /// <summary>
        /// Loads four Item properties, converts them to ItemPickListDTONew, and serializes the list
        /// with protobuf-net. Despite the variable name, the returned text is Base64, so callers
        /// must Base64-decode it and deserialize a List&lt;ItemPickListDTONew&gt;. The count branch
        /// returns plain digits, not Base64.
        /// </summary>
        public string GetSelectListItemProtoBuf(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            LoggingDTO LoggingDTO = new LoggingDTO();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();

            try
            {
                string JsonSerializedString = "";

                if (IsCount == false)
                {
                    List<ItemPickListDTONew> ItemPicklistDTOList = new List<ItemPickListDTONew>();
                    List<Item> ItemPocoList = new List<Item>();

                    Stopwatch SW = new Stopwatch();
                    SW.Start();
                    ItemPocoList = GenericFrameDAL.GetGenericCriteriaLoadFields<Item>("Id,Code,Name,ShortName", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);
                    SW.Stop();

                    LoggingDTO.Write("GetSelectListItemProtoBuf>>Time Spent in getting records from DB>> " + ItemPocoList.Count.ToString() + " records is >>" + SW.ElapsedMilliseconds.ToString(), FrameworkEnumDTO.LogLevel.DEBUG, null);

                    SW = new Stopwatch();
                    SW.Start();
                    // Uses the picklist conversion rather than the DTO-list conversion used by
                    // GetSelectListItem, matching the ItemPickListDTONew target type.
                    ItemPicklistDTOList = PooledCommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ItemPickListDTONew>(ItemPocoList);
                    SW.Stop();

                    LoggingDTO.Write("GetSelectListItemProtoBuf>>Time Spent in Poco To DTO converison>> " + ItemPicklistDTOList.Count.ToString() + " records is >>" + SW.ElapsedMilliseconds.ToString(), FrameworkEnumDTO.LogLevel.DEBUG, null);

                    MemoryStream stream = new MemoryStream();
                    SW = new Stopwatch();
                    SW.Start();
                    Serializer.Serialize(stream, ItemPicklistDTOList);
                    // GetBuffer returns the whole internal buffer, which is usually larger than
                    // what was written, so Length limits encoding to the written bytes; e.g. 37
                    // bytes written into a 256-byte buffer encode to 52 Base64 characters.
                    JsonSerializedString = Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length);
                    SW.Stop();

                    LoggingDTO.Write("GetSelectListItemProtoBuf>>Time Spent in Serailize>> " + ItemPicklistDTOList.Count.ToString() + " records is >>" + SW.ElapsedMilliseconds.ToString(), FrameworkEnumDTO.LogLevel.DEBUG, null);

                }
                else
                {
                    JsonSerializedString = GenericFrameDAL.GetGenericCriteriaLoadRecordsCount<Item>("Id", LoginDTO, CriteriaDTO).ToString();
                }

                return JsonSerializedString;


            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();
                LoggingDTO = null;
                GenericFrameDAL = null;

            }
        }

        /// <summary>
        /// Scans the criteria for control entries, then rewrites them by removing the
        /// removeshortname entry or adding a ShortName section. It then takes one of three routes.
        /// The first is a raw SQL text search when extsearchenabled is 0. The second is an
        /// NHibernate load merged with alias rows and optional Alfresco image URLs. The third is a
        /// count over all items when IsCount is true.
        /// </summary>
        public string GetSelectListItemFastSerailization(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            LoggingDTO LoggingDTO = new LoggingDTO();
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();

            Evrenia.FrameworkBLL.FileUplaod.Alfresco.IAlfrescoFileUpload AlfrescoFileUpload = new AlfrescoFileUpload();

            string AlfrescoToken = "";

            List<ItemPickListDTONew> ItemPicklistDTOList = new List<ItemPickListDTONew>();

            List<Item> ItemPocoList = new List<Item>();

            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // Read once per call; any casing of "YES" enables both the token fetch and the
                // per-item image URL.
                string s_alfrescoRequired = PooledCommonFunctionFrameDAL.ReadValueFromCommonConfig("AlfrescoRequired");

                string JsonSerializedString = "";

                // Defaults apply when no control entry is present: removeShortName 1 means a
                // ShortName section is added, FieldIndex -1 means no removeshortname entry was
                // found, and extSearchEnabled 1 selects the NHibernate route.
                string code = "";
                int removeShortName = 1;
                int FieldIndex = -1;
                int extSearchEnabled = 1;

                string s_serachfield = "";



                if (CriteriaDTO != null)
                {
                    // Visits every attribute of every section, matching FieldName
                    // case-insensitively through ToLower; each pass also sets the first section's
                    // operation type to AND. When several entries of the same kind appear, the
                    // last one visited wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        // 0 is or
                        // 1 is And
                        CriteriaDTO.SectionCriteriaList[0].OperationType = CriteriaDTO.SectionOperationType.AND;
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // An empty field name stops the whole request with
                            // MethodNotAllowedException before any query runs.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName == "")
                            {
                                throw new MethodNotAllowedException("There is no fielter field name in criteria..Pl pass..");
                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "code")
                            {
                                code = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);


                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "name")
                            {
                                // A "name" entry sets both code and s_serachfield; a later "code"
                                // entry overwrites code but leaves s_serachfield, which only the
                                // raw SQL search reads.
                                code = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                s_serachfield = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "removeshortname")
                            {
                                // FieldValue must convert to a 16-bit integer, otherwise Convert
                                // throws and the request fails; j is kept so the entry can be
                                // removed below.
                                removeShortName = Convert.ToInt16(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                FieldIndex = j;
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "extsearchenabled")
                            {
                                // Only the value 0 changes the route; any other integer keeps the
                                // NHibernate path.
                                extSearchEnabled = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                        }

                    }

                }

                //=============================================================== removing removeshortname from criteria ==========================
                if (removeShortName == 0)
                {
                    // Removes the control entry by the index recorded during the scan, looked up
                    // in the first section's list, so it is not passed on to the query as a
                    // filter.
                    if (FieldIndex != -1)
                    {
                        CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Remove(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[FieldIndex]);
                    }
                }

                //=============================================================== adding ShortName in criteria ==========================
                if (removeShortName == 1 && CriteriaDTO != null)
                {
                    // With the flag at 1, a new OR section holding a single ShortName EQUALTO
                    // criterion is appended, so items whose short name equals the searched value
                    // also match. For example, a Code value of "AB" adds ShortName = "AB". With no
                    // code or name entry, the value compared is the empty string.
                    AttributesCriteriaDTO Attrcriteria = new AttributesCriteriaDTO();
                    List<AttributesCriteriaDTO> AttrcriteriaList = new List<AttributesCriteriaDTO>();
                    CriteriaDTO Criteriaobj1 = new CriteriaDTO();

                    Attrcriteria = new AttributesCriteriaDTO();

                    Attrcriteria = new AttributesCriteriaDTO();
                    Attrcriteria.FieldName = "ShortName";
                    Attrcriteria.OperationType = CriteriaDTO.OperationType.EQUALTO;
                    Attrcriteria.FieldValue = code;
                    Attrcriteria.JoinType = CriteriaDTO.AttributeJoinOperationType.OR;
                    AttrcriteriaList.Add(Attrcriteria);



                    SectionCriteriaDTO sectionCriteria = new SectionCriteriaDTO();
                    sectionCriteria.AttributesCriteriaList = AttrcriteriaList;
                    sectionCriteria.OperationType = CriteriaDTO.SectionOperationType.OR;
                    CriteriaDTO.SectionCriteriaList.Add(sectionCriteria);
                }
                //======================================================================================================================



                if (IsCount == false)
                {
                    // The raw SQL route ignores CriteriaDTO and the paging bounds and searches the
                    // text in s_serachfield across several columns.
                    if (extSearchEnabled == 0)
                    {



                        // Inner joins mean an item lacking an alias, item group, stock UOM, stock
                        // row or material group row is not returned. DISTINCT collapses the
                        // duplicates that several stock rows for one item would produce.
                        string sqlString = @"SELECT xx.*
                    FROM(SELECT DISTINCT a.itemid AS Id,
                            a.itemcode AS Code,
                            a.itemname AS NAME,
                            a.itemshortname AS ShortName,
                            d.uomid as StockUOMId,
                            d.uomcode as StockUOMCode,
                            d.uomname as StockUOMName,
                            a.itemdescription as ItemDescription,
                            b.aliascataloguenumber AS AliasCatalogueNumber,
                            b.aliasdrawingnumber AS AliasDrawingNumber,
                            b.aliasitemgroupid AS AliasItemGroupId,
                            c.itemgroupcode AS AliasItemGroupCode,
                            c.itemgroupname AS AliasItemGroupName,
                            a.defaultbomid as DefaultBomId,
                            a.ISSTYLEAPPLICABLE as IsStyleApplicable,
                            a.ISCOLORAPPLICABLE as IsColorApplicable,
                            a.ISSIZEAPPLICABLE as IsSizeApplicable,
                            a.ISPROCESSAPPLICABLE as IsProcessApplicable,
                            a.ISMAKEAPPLICABLE as IsMakeApplicable,
                            a.ISPRICEPOINTAPPLICABLE as IsPricePointApplicable,
                            a.ISGRADEAPPLICABLE as IsGradeApplicable,
                            a.ISSEASONAPPLICABLE as IsSeasonApplicable,
                            a.ISMAKEORBUY as IsMakeOrBuy,
                            a.DEFAULTSKUID as DefaultSkuId,
                            a.ISSKUTRACKINGAPPLICABLE as IsSkuTrackingApplicable,
                            a.Length as Length, 
                            a.materialgroupid as MaterialGroupId,
                            mg.MATERIALGROUPCODE as MaterialGroupCode,
                            mg.MATERIALGROUPNAME as MaterialGroupName
            FROM   mitem a,
                    mitemalias b,
                    mitemgroup c,
                    muom d,
                    mitemstock e,
                    mmaterialgroup mg
            WHERE a.itemid = b.itemid
                    AND b.aliasitemgroupid = c.itemgroupid
                    AND a.stockuomid = d.uomid
                    AND a.itemid = e.itemid
                    AND a.materialgroupid = mg.MATERIALGROUPID
                    AND (a.itemcode LIKE '%:serachfield%'
                            OR a.itemname LIKE '%:serachfield%'
                            OR b.aliascataloguenumber LIKE '%:serachfield%'
                            OR b.aliasdrawingnumber LIKE '%:serachfield%'
                            OR c.itemgroupcode LIKE '%:serachfield%'
                            OR c.itemgroupcode LIKE '%:serachfield%'
                            OR e.binnumber LIKE '%:serachfield%' ))xx 
";


                        // The placeholder is replaced as text, not bound as a parameter, after
                        // doubling single quotes so the value stays inside the '%...%' literals.
                        // For example, O'Neil becomes LIKE '%O''Neil%'. An empty search value
                        // gives '%%', which matches every non-null value.
                        sqlString = sqlString.Replace(":serachfield", s_serachfield.Replace("'", "''"));


                        // Both paging arguments are -1 here instead of FirstNumber and MaxResult.
                        IList<ItemPickListDTONew> ItemPocoList1 = GenericFrameDAL.ExceuteSelectQuery<ItemPickListDTONew>(sqlString, LoginDTO, -1, -1);

                        // Returns JSON straight from the query results, with no POCO conversion or
                        // Alfresco URLs.
                        JsonSerializedString = PooledCommonFunctionFrameDAL.SerializeJson<IList<ItemPickListDTONew>>(ItemPocoList1);
                    }
                    else
                    {
                        // This Stopwatch is reused by the later Start call. When the Alfresco
                        // branch replaces it, Start resumes the stopped instance, so the "Assigned
                        // Data" time then includes the token fetch.
                        Stopwatch SW = new Stopwatch();

                        if (s_alfrescoRequired.ToUpper() == "YES")
                        {
                            SW = new Stopwatch();
                            SW.Start();
                            // One token per call, reused for every image URL built in the loop
                            // below.
                            AlfrescoToken = AlfrescoFileUpload.GetAlfrescoToken();
                            SW.Stop();
                            LoggingDTO.Write("Alfresco Token>>" + SW.ElapsedMilliseconds.ToString(), FrameworkEnumDTO.LogLevel.INFORMATION, null);
                        }

                        SW.Start();
                        // Applies the possibly rewritten criteria and paging. It loads the
                        // DefaultBOM, DefaultSKU and MaterialGroup references, whose members the
                        // loop copies.
                        ItemPocoList = GenericFrameDAL.GetGenericCriteriaLoadFields<Item>("Id,Code,Name,ShortName,DefaultCmsId,StockUOM,DefaultBOM,IsStyleApplicable,IsColorApplicable,IsSizeApplicable,IsProcessApplicable,IsMakeApplicable,IsPricePointApplicable,IsGradeApplicable,IsSeasonApplicable,IsMakeOrBuy,DefaultSKU,IsSKUTrackingapplicable,ThumbNail,Length,MaterialGroup", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);

                        #region Alias and BOM Id fetching
                        // Carries no criteria or paging, so it returns alias details for every
                        // item that has alias, default SKU, item group and material group rows.
                        // They are matched to the loaded page by ItemId in memory.
                        string sql = @"SELECT 
              a.ItemId as ItemId,
              a.ITEMCODE as ItemCode,
              a.ITEMNAME as ItemName,
              a.ITEMSHORTNAME as ItemShortName,
              b.ALIASCATALOGUENUMBER as AliasCatalogueNumber,
              b.ALIASDRAWINGNUMBER as AliasDrawingNumber,
              b.ALIASITEMGROUPID as AliasItemGroupId,
              c.ITEMGROUPCODE as AliasItemGroupCode,
              c.ITEMGROUPNAME as AliasItemGroupName,
              a.DefaultBomId as DefaultBomId,
              a.ISSTYLEAPPLICABLE as IsStyleApplicable,
              a.ISCOLORAPPLICABLE as IsColorApplicable,
              a.ISSIZEAPPLICABLE as IsSizeApplicable,
              a.ISPROCESSAPPLICABLE as IsProcessApplicable,
              a.ISMAKEAPPLICABLE as IsMakeApplicable,
              a.ISPRICEPOINTAPPLICABLE as IsPricePointApplicable,
              a.ISGRADEAPPLICABLE as IsGradeApplicable,
              a.ISSEASONAPPLICABLE as IsSeasonApplicable,
              a.ISMAKEORBUY as IsMakeOrBuy,
              a.DEFAULTSKUID as DefaultSkuId,
              s.SKUCODE as DefaultSkuCode,
              s.SKUNAME as DefaultSkuName,
              a.ISSKUTRACKINGAPPLICABLE as IsSkuTrackingApplicable,
              a.Length as Length, 
              a.materialgroupid as MaterialGroupId,
              mg.MATERIALGROUPCODE as MaterialGroupCode,
              mg.MATERIALGROUPNAME as MaterialGroupName

             from 
               MITEM a,MITEMALIAS b,mitemgroup c ,MSKU s,mmaterialgroup mg
             where 
              a.itemid = b.itemid 
              and a.DEFAULTSKUID=s.SKUID
              and a.MATERIALGROUPID=mg.MATERIALGROUPID    
              and b.ALIASITEMGROUPID = c.ITEMGROUPID 
";


                        // Executed once per call rather than once per item.
                        IList<ItemWithAliasDetailsDTO> ItemListObject = GenericFrameDAL.ExceuteSelectQuery<ItemWithAliasDetailsDTO>(sql, LoginDTO, -1, -1);


                        // For each loaded item, it converts the POCO, copies flags and reference
                        // details, adds the image URL, and then overlays values from a matching
                        // alias row.
                        for (int i = 0; i < ItemPocoList.Count; i++)
                        {
                            ItemPickListDTONew itemDTO = default(ItemPickListDTONew);
                            itemDTO = PooledCommonFunctionFrameDAL.GenericConversionPocoToDTo<ItemPickListDTONew>(ItemPocoList[i]);

                            // Copies the fields that are filled from related objects (BOM, SKU,
                            // material group) or that sit outside the generic conversion, only
                            // when the converted Id matches the source item.
                            if (itemDTO.Id == ItemPocoList[i].Id)
                            {
                                itemDTO.DefaultBomId = ItemPocoList[i].DefaultBOM.Id;
                                itemDTO.IsStyleApplicable = ItemPocoList[i].IsStyleApplicable;
                                itemDTO.IsColorApplicable = ItemPocoList[i].IsColorApplicable;
                                itemDTO.IsSizeApplicable = ItemPocoList[i].IsSizeApplicable;
                                itemDTO.IsProcessApplicable = ItemPocoList[i].IsProcessApplicable;
                                itemDTO.IsMakeApplicable = ItemPocoList[i].IsMakeApplicable;
                                itemDTO.IsPricePointApplicable = ItemPocoList[i].IsPricePointApplicable;
                                itemDTO.IsGradeApplicable = ItemPocoList[i].IsGradeApplicable;
                                itemDTO.IsSeasonApplicable = ItemPocoList[i].IsSeasonApplicable;
                                itemDTO.IsMakeOrBuy = ItemPocoList[i].IsMakeOrBuy;
                                itemDTO.DefaultSkuId = ItemPocoList[i].DefaultSKU.Id;
                                itemDTO.IsSkuTrackingApplicable = ItemPocoList[i].IsSKUTrackingapplicable;
                                itemDTO.DefaultSkuCode = ItemPocoList[i].DefaultSKU.Code;
                                itemDTO.DefaultSkuName = ItemPocoList[i].DefaultSKU.Name;
                                itemDTO.Length = ItemPocoList[i].Length;
                                itemDTO.MaterialGroupId = ItemPocoList[i].MaterialGroup.Id;
                                itemDTO.MaterialGroupCode = ItemPocoList[i].MaterialGroup.Code;
                                itemDTO.MaterialGroupName = ItemPocoList[i].MaterialGroup.Name;


                            }
                            if (s_alfrescoRequired.ToUpper() == "YES")
                            {
                                // Passes the item's DefaultCmsId, a fixed 0 and the token fetched
                                // above.
                                itemDTO.ImageUrl = AlfrescoFileUpload.GetAlfrescoViewUrl(ItemPocoList[i].DefaultCmsId, 0, AlfrescoToken);
                            }

                            // Each item scans all alias rows, so cost grows with page size times
                            // alias row count. Values from a matching row overwrite those copied
                            // from the POCO, and when several rows share the ItemId, the last one
                            // wins.
                            if (ItemListObject.Count != 0)
                            {
                                for (int k = 0; k < ItemListObject.Count; k++)
                                {
                                    if (itemDTO.Id == ItemListObject[k].ItemId)
                                    {

                                        itemDTO.AliasCatalogueNumber = ItemListObject[k].AliasCatalogueNumber;
                                        itemDTO.AliasDrawingNumber = ItemListObject[k].AliasDrawingNumber;
                                        itemDTO.AliasItemGroupId = ItemListObject[k].AliasItemGroupId;
                                        itemDTO.AliasItemGroupCode = ItemListObject[k].AliasItemGroupCode;
                                        itemDTO.AliasItemGroupName = ItemListObject[k].AliasItemGroupName;
                                        itemDTO.DefaultBomId = ItemListObject[k].DefaultBomId;
                                        itemDTO.IsStyleApplicable = ItemListObject[k].IsStyleApplicable;
                                        itemDTO.IsColorApplicable = ItemListObject[k].IsColorApplicable;
                                        itemDTO.IsSizeApplicable = ItemListObject[k].IsSizeApplicable;
                                        itemDTO.IsProcessApplicable = ItemListObject[k].IsProcessApplicable;
                                        itemDTO.IsMakeApplicable = ItemListObject[k].IsMakeApplicable;
                                        itemDTO.IsPricePointApplicable = ItemListObject[k].IsPricePointApplicable;
                                        itemDTO.IsGradeApplicable = ItemListObject[k].IsGradeApplicable;
                                        itemDTO.IsSeasonApplicable = ItemListObject[k].IsSeasonApplicable;
                                        itemDTO.IsMakeOrBuy = ItemListObject[k].IsMakeOrBuy;
                                        itemDTO.DefaultSkuId = ItemListObject[k].DefaultSkuId;
                                        itemDTO.DefaultSkuCode = ItemListObject[k].DefaultSkuCode;
                                        itemDTO.DefaultSkuName = ItemListObject[k].DefaultSkuName;
                                        itemDTO.IsSkuTrackingApplicable = ItemListObject[k].IsSkuTrackingApplicable;
                                        itemDTO.Length = Convert.ToDouble(ItemListObject[k].Length);
                                        itemDTO.MaterialGroupId = ItemListObject[k].MaterialGroupId;
                                        itemDTO.MaterialGroupCode = ItemListObject[k].MaterialGroupCode;
                                        itemDTO.MaterialGroupName = ItemListObject[k].MaterialGroupName;

                                    }
                                }

                            }



                            // Items with no matching alias row are still added, carrying only the
                            // POCO-derived values.
                            ItemPicklistDTOList.Add(itemDTO);
                        }
                        SW.Stop();

                        LoggingDTO.Write("Assigned Data>>" + SW.ElapsedMilliseconds.ToString(), FrameworkEnumDTO.LogLevel.INFORMATION, null);

                        // JSON of the merged list; it is empty when no items matched the criteria.
                        JsonSerializedString = PooledCommonFunctionFrameDAL.SerializeJson<List<ItemPickListDTONew>>(ItemPicklistDTOList);
                        #endregion
                    }

                }
                else
                {
                    // Counts every Item entity with no criteria applied, unlike the count paths of
                    // the other methods; the criteria rewriting above has no effect on this
                    // result.
                    string sqlCountItem = "Select count(item.Id) as ItemCount from Item item\r\n";

                    IList<ItemDTO> itemDTOList = GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ItemDTO>(sqlCountItem, 1, LoginDTO);

                    // A count query returns one row, whose ItemCount becomes the returned text.
                    JsonSerializedString = itemDTOList[0].ItemCount.ToString();
                }


                return JsonSerializedString;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Releases the pooled helper and drops references to the per-call objects whether
                // the method returned or threw.
                PooledCommonFunctionFrameDAL.Dispose();
                LoggingDTO = null;
                GenericFrameDAL = null;
                AlfrescoFileUpload = null;
                ItemPicklistDTOList = null;
                ItemPocoList = null;

            }
        }

        /// <summary>
        /// Runs hand-written SQL over MITEM through a lazy-loading DAL bound to LoginDTO, with the
        /// WHERE clause extended from the criteria and paging passed through. It serializes the
        /// rows to JSON, commits on success, and rolls back on any failure.
        /// </summary>
        public string GetSelectListItemNew(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;

            try
            {
                // Created inside try, so a failing constructor leaves the variable null, which the
                // catch checks before calling Rollback.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

               

                // WHERE 1 = 1 is always true, giving appended criteria conditions a clause to
                // follow.
                string sql = @"SELECT a.ITEMID as Id ,
         a.ITEMCODE as Code,
         a.ITEMNAME as Name,
         a.ITEMDESCRIPTION as ItemDescription
         FROM   MITEM a
         WHERE  1 = 1  
";

                sql = ApplyGetSelectListItemNewCriteria(sql, CriteriaDTO, LoginDTO);


                IList<ItemPickListDTONew> ItemPocoList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemPickListDTONew>(sql, LoginDTO, FirstNumber, MaxResult);

                // Serialization runs before Commit, so a serialization failure also leads to a
                // rollback.
                string JsonSerializedString = PooledCommonFunctionFrameDAL.SerializeJosn(ItemPocoList);


                // Commit is the last step before returning; any exception earlier in the try skips
                // it.
                GenericLazyLoadingFrameDAL.Commit();

                return JsonSerializedString;
            }
            catch (Exception exp)
            {

                // Rollback runs only when the DAL was created, and the original exception is then
                // rethrown.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }


                throw exp;
            }
            finally
            {
                PooledCommonFunctionFrameDAL.Dispose();

            }


        }


        /// <summary>
        /// Apply regenerative method to build criteria in select query
        /// </summary>
        /// <param name="Sql">String Sql passed</param>
        /// <param name="CriteriaDTO">Criteria for conditions</param>
        /// <returns>Condition appended Select Query </returns>
        private string ApplyGetSelectListItemNewCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Translates CriteriaDTO field names into MITEM columns via a two-column mapping and
            // lets the common helper append the conditions; null criteria return the SQL
            // unchanged.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            if (CriteriaDTO != null)
            {
                // The left column is the criteria field name and the right is the SQL column it
                // maps to, e.g. a "Code" criterion filters a.ItemCode; only these six names have a
                // mapping here.
                string[,] Mapping = {

                            {"Category.Id","a.categoryid"},
                            {"Name","a.ItemName"},
                            {"ItemId","a.ItemId"},
                            {"Code","a.ItemCode"},
                            {"Status","a.Status"},
                            {"CodeCategoryId","a.CodeCategoryId"}  };

                // The result replaces Sql, which is then returned to GetSelectListItemNew for
                // execution.
                Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, Mapping, CriteriaDTO, LoginDTO);
            }
            return Sql;
        }

        /// <summary>
        /// Performs the same four-property load and picklist conversion as
        /// GetSelectListItemProtoBuf, but returns the list object itself, leaving any encoding to
        /// the caller.
        /// </summary>
        public List<ItemPickListDTONew> GetSelectListItemObject(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            PooledCommonFunctionFrameDAL PooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();

            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();

            try
            {
                List<ItemPickListDTONew> ItemPicklistDTOList = new List<ItemPickListDTONew>();

                List<Item> ItemPocoList = new List<Item>();
                ItemPocoList = GenericFrameDAL.GetGenericCriteriaLoadFields<Item>("Id,Code,Name,ShortName", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);

                MemoryStream stream = new MemoryStream();


                
                    // Conversion produces ItemPickListDTONew entries from the loaded Item POCOs in
                    // the order they were loaded.
                    ItemPicklistDTOList = PooledCommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ItemPickListDTONew>(ItemPocoList);
               

                return ItemPicklistDTOList;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
				// Runs after the list is returned or an exception is rethrown, releasing the
				// pooled helper.
				PooledCommonFunctionFrameDAL.Dispose();
               
                GenericFrameDAL = null;

            }
        }



    }
}
