/*
 * Builds and runs a paged stock lookup of items by SKU and store, returning rows as
 * ItemStockStoreDTO. Non-MSSQL logins are handed straight to the parameterized variant. For MSSQL,
 * the request criteria are read as field name/value pairs into local flags. Those flags pick one
 * of three queries: a net trip-stock aggregation, a raw SQL item-table query with an optional lot
 * sub-query, or an ItemParty property-path query. Search filters are then appended in the matching
 * syntax, and the query goes to one of two DAL objects with the FromNumber/ToNumber paging bounds.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.AdminDAL.DTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Linq;
using TalraVia.DTO.Item;
using System.Xml.XPath;
using System.Xml.Serialization;
using Evrenia.FrameworkDAL.DTO;

namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {






        /// <summary>
        /// Gets its result by turning criteria into flags, building one SQL or object query string,
        /// appending filters and executing it with paging. The Apply*Criteria helpers each receive
        /// the current string and return it with more conditions added.
        /// </summary>
        public List<ItemStockStoreDTO> GetItemStockBasedOnSKUSTORE(CriteriaDTO CriteriaDTO, Int32 FromNumber, Int32 ToNumber, LoginDTO LoginDTO)
        {
            // genericFrameDAL runs only the ItemParty (tab 0) query. The lazy-loading DAL is
            // created later and runs the trip and item-table queries, followed by a Commit.
            IGenericFrameDAL genericFrameDAL = new GenericNhibernateFrameDAL(); IGenericLazyLoadingFrameDAL _genericLazyLoadingFrameDAL = null;
            try
            {
                // The check comes before any criteria parsing, so everything below assumes MSSQL
                // syntax such as isnull, OUTER APPLY and GETDATE.
                if (LoginDTO.DatabaseType != (int)(Evrenia.FrameworkDAL.DataBaseType.MSSQL))
                {
                    return GetItemStockBasedOnSKUSTOREParametarized(CriteriaDTO, FromNumber, ToNumber, LoginDTO);
                }

                // Defaults: tab 1 selects the item-table query, and -1 in the search flags means
                // that search was not requested. A value of 1 in extsearchappl, tripapp or
                // lotsearch means that feature is off, and 0 turns it on.
                int tab = 1; string itemcode = ""; string Itemname = ""; int searchbyCode = -1; int searchbyName = -1; int extsearchappl = 1; int storeid = -1; string itemexactcode = "";
                int tripapp = 1; int lotsearch = 1;
                // The DAL is built from the login with both flags false, and it is shared by the
                // trip branch and the item-table branch.
                _genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // With null criteria every default above stands, giving the item-table query with
                // no search filter and storeid -1.
                if (CriteriaDTO != null)
                {
                    // Field names are compared in lower case, so "ItemCode" and "itemcode" both
                    // match. If a field occurs more than once across sections, the last value read
                    // wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (Int32 j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itempartyitemstock")
                            {
                                // Convert.ToInt32 throws on a non-numeric value, and that
                                // exception leaves through the catch block below.
                                tab = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemcode")
                            {
                                itemcode = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                // Doubling single quotes lets the value sit inside the quoted LIKE
                                // literals that are concatenated later.
                                itemcode = itemcode.Replace("'", "''");
                                // The search is marked as requested even when the value is empty,
                                // in which case the pattern becomes '%%'.
                                searchbyCode = 0;
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemname")
                            {
                                Itemname = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                // The same quote doubling and request flag as for itemcode,
                                // applied to the name search.
                                Itemname = Itemname.Replace("'", "''"); searchbyName = 0;

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "extsearchenabled")
                            {
                                // A value of 0 switches the item-table search to word-by-word
                                // matching on the item name only.
                                extsearchappl = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemexactcode")
                            {
                                // The exact code is applied only on the item-table path when
                                // extended search is off.
                                itemexactcode = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                itemexactcode = itemexactcode.Replace("'", "''");

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "tripapplicable")
                            {
                                // A value of 0 selects the trip stock aggregation, which returns
                                // before any other query is built.
                                tripapp = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "lotsearchappl")
                            {
                                // A value of 0 adds the per-item lot sub-query, its lot columns
                                // and lot-number matching.
                                lotsearch = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                // storeid is used only inside the lot sub-query, where it is
                                // concatenated as an integer, so -1 is used when it is absent.
                                storeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }


                string strSql = " ";
                // Net stock per item is the GOODQUANTITY sum for one transaction class minus the
                // sum for the other. For example, 10 in and 4 out gives Stock 6. The HAVING clause
                // drops items whose net is zero or below.
                if (tripapp == 0)
                {
                    strSql = "select\r\n                item.ITEMID as ItemId,\r\n                item.ITEMCODE as ItemCode,\r\n                item.ITEMNAME as ItemName,\r\n                item.defaultskuid as DefaultSKUId,\r\n                \r\n                SUM(isnull(case when bizt.BIZTRANSACTIONCLASSID=-1399999809\r\n                then  mmd.GOODQUANTITY end,0)) +  sum(isnull(case when bizt.BIZTRANSACTIONCLASSID=-1399999808\r\n                then  mmd.GOODQUANTITY *-1 end,0)) as Stock\r\n            from\r\n                TMMHEAD mmh,TMMDETAIL mmd,MITEM item,MBIZTRANSACTIONTYPE bizt\r\n            where\r\n                1=1\r\n                and mmh.DOCUMENTID=mmd.DOCUMENTID\r\n                and bizt.BIZTRANSACTIONTYPEID=mmh.BIZTRANSACTIONTYPEID\r\n                \r\n                and mmd.itemid=item.ITEMID \r\n";
                    // Request criteria and then the login's user criteria are appended to the
                    // WHERE clause, so both calls must stay before the GROUP BY is added.
                    strSql = ApplyTripStockCriteriaSQL(strSql, CriteriaDTO, LoginDTO);
                    strSql = ApplyTripStockCriteriaSQL(strSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    strSql += "group by item.ITEMID,item.ITEMCODE,item.ITEMNAME,item.defaultskuid\r\n";
                    strSql += "having SUM(isnull(case when bizt.BIZTRANSACTIONCLASSID=-1399999809 then  mmd.GOODQUANTITY end,0)) +  sum(isnull(case when bizt.BIZTRANSACTIONCLASSID=-1399999808 then  mmd.GOODQUANTITY *-1 end,0)) >0\r\n";

                    // FromNumber and ToNumber are passed through to the DAL, which applies the
                    // paging to the result.
                    List<ItemStockStoreDTO> krsList = _genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemStockStoreDTO>(strSql, LoginDTO, FromNumber, ToNumber, null);

                    // The lazy-loading DAL is committed after the read and before the list is
                    // returned.
                    _genericLazyLoadingFrameDAL.Commit();

                    return krsList;
                }

                if (tab == 1)
                {

                    // The query joins items with barcode, alias, group, brand, model, tariff, SKU,
                    // store and stock position. It keeps only rows with STATUS=1, ISTRANSACTABLE=0
                    // and the default SKU. Alias values replace item values when an alias exists,
                    // and Stock is 0 when no stock position row is found. The :selecttab and
                    // :fromtab placeholders are filled below.
                    strSql = "Select\r\n                ITEM.ITEMId as ItemId, \r\n                isnull(b.itemaliasid,-1) as ItemAliasId,\r\n                ITEM.ITEMCODE as ItemCode, \r\n                isnull(b.aliasitemname,ITEM.itemname ) as ItemName, \r\n                isnull(b.AliasCATALOGUENUMBER,ITEM.CATALOGUENUMBER) as ItemCatalogueNumber, \r\n                isnull(b.ALIASDRAWINGNUMBER,ITEM.DRAWINGNUMBER) as ItemAliasDrawingNumber,\r\n                isnull(c.ITEMGROUPNAME,ITEMGROUP.ITEMGROUPNAME) as ItemAliasGroupName,\r\n                PURCHASEUOM.UOMID as PurchaseUOMId, \r\n                PURCHASEUOM.UOMCODE as PurchaseUOMCode, \r\n                PURCHASEUOM.UOMNAME as PurchaseUOMName, \r\n                CAST(ITEM.ConversionFactor AS DOUBLE PRECISION) as PurchaseConversionFactor, \r\n                STOCKUOM.UOMID as SalesUOMId, \r\n                STOCKUOM.UOMCODE as SalesUOMCode, \r\n                STOCKUOM.UOMNAME as SalesUOMName, \r\n                ITEM.TolleranceType as ItemTolleranceType, \r\n                ITEM.IsStockPosting as IsStockPosting, \r\n                ITEM.ISBATCHSTOCK as BatchStock, \r\n                ITEM.ISUNIQUEBATCH as UniqueBatch, \r\n                CAST(ITEM.TolleranceValue AS DOUBLE PRECISION) as ItemTolleranceValue, \r\n                itmmod.MODELNAME as ItemModelName,\r\n                itembrand.ITEMBRANDNAME   as ItemBrandName,\r\n                dtariff.DUTYTARIFFNAME as ItemSOLVOFENNo,\r\n                SKU.SKUID as SKUId, \r\n                SKU.SKUCODE as SKUCode, \r\n                SKU.SKUNAME as SKUName, \r\n                STORE.STOREID as StoreId, \r\n                STORE.STORECODE as StoreCode, \r\n                STORE.STORENAME as StoreName, \r\n                CAST(ITEMSTOCK.StockOnHand AS DOUBLE PRECISION) as StockOnHand \r\n                ,ITEM.DefaultCmsId as ItemDefaultCmsId,ITEM.DefaultSKUId as DefaultSKUId,SKU.SKUCODE as DefaultSKUCode,SKU.SKUNAME as DefaultSKUName,case when stockposition.QUANTITY Is null then 0 else stockposition.QUANTITY end as Stock,isnull(barcode.BARCODEID,-1) as BarCodeId :selecttab\r\n            FROM \r\n            MITEM ITEM left outer join MBARCODE barcode on (barcode.itemid=item.ITEMID) left outer join mitemalias  b on (ITEM.itemid=b.itemid) left outer join MITEMGROUP c on   (   b.AliasITEMGROUPID = c.ITEMGROUPID ) :fromtab ,MITEMBRAND ITEMBRAND,MITEMGROUP ITEMGROUP,MITEMCATEGORY ITEMCATEGORY,\r\n\r\n            MITEMSUBCATEGORY ITEMSUBCATEGORY, MSKU SKU,MITEMOU ITEMOU,MMODEL itmmod,MDUTYTARIFF dtariff,\r\n            MSTORE STORE,MUOM PURCHASEUOM,MUOM STOCKUOM,\r\n            MITEMSTOCK ITEMSTOCK left outer join TSTOCKPOSITION stockposition on (stockposition.STOREID=ITEMSTOCK.STOREID and ITEMSTOCK.ITEMID=stockposition.ITEMID and stockposition.SKUID=ITEMSTOCK.SKUID)\r\n            WHERE\r\n            1=1\r\n            AND PURCHASEUOM.UOMID=ITEM.PURCHASEUOMID\r\n            AND STOCKUOM.UOMID=ITEM.STOCKUOMID\r\n            AND ITEM.ITEMID=ITEMOU.ITEMID\r\n            AND ITEMBRAND.ITEMBRANDID=ITEM.ITEMBRANDID\r\n            AND itmmod.MODELID=ITEM.MODELID\r\n            AND itembrand.ITEMBRANDID=ITEM.ITEMBRANDID\r\n            AND dtariff.DUTYTARIFFID=ITEM.GSTTARIFFID\r\n            AND ITEMGROUP.ITEMGROUPID=ITEM.ITEMGROUPID\r\n            AND ITEMCATEGORY.ITEMCATEGORYID=ITEM.CATEGORYID\r\n            AND ITEMSUBCATEGORY.ITEMSUBCATEGORYID=ITEM.SUBCATEGORYID\r\n            AND ITEMSTOCK.ITEMID=ITEM.ITEMID\r\n            AND ITEM.STATUS=1 \r\n            AND ITEM.ISTRANSACTABLE=0 \r\n            AND STORE.STOREID=ITEMSTOCK.STOREID\r\n            AND ITEM.DefaultSKUId=SKU.SKUID\r\n            AND ITEMSTOCK.SKUID=SKU.SKUID \r\n";
                    // Only the request criteria are applied on this path, and they are added
                    // before the placeholders are replaced.
                    strSql = ApplyStockCriteriaSQL(strSql, CriteriaDTO, LoginDTO);
                    string extfromtab = "";
                    string extselecttab = "";


                    // The OUTER APPLY returns each lot of the item in the chosen store whose net
                    // lot quantity is not zero, where post type 0 adds and type 1 subtracts. An
                    // item with three such lots yields three rows. An item with no lots still
                    // yields one row, with the isnull defaults.
                    if (lotsearch == 0)
                    {
                        extfromtab = " OUTER apply (select    lt.lotid,   lt.lotnumber,    lt.mrprate,                 lt.lotexpirydate,Isnull(Sum(CASE WHEN ltd.stockposttype = 0 THEN ltd.goodquantity WHEN ltd.stockposttype = 1 THEN ltd.goodquantity * -1 END), 0)                             AS lotstock  from tlot lt,tlotdetail ltd where lt.lotid =  ltd.lotid and ltd.storeid =  " + storeid.ToString() + " and lt.itemid =  item.itemid             GROUP BY lt.lotid,   lt.lotnumber,    lt.mrprate,  lt.lotexpirydate HAVING Isnull(Sum(CASE  WHEN ltd.stockposttype = 0 THEN ltd.goodquantity WHEN ltd.stockposttype = 1 THEN ltd.goodquantity * -1 END), 0) <>0) " +
                "" +
                " LTDS ";
                        // Missing lots show LotId -1, an empty number, a rate of 0, the current
                        // date as expiry and a lot stock of 0.
                        extselecttab = ",isnull(ltDS.LOTID,-1) as LotId" +
                                        ",isnull(ltDS.LOTNUMBER,'') as LotNumber" +
                                        ",isnull(ltDS.LOTID,-1) as LotId" +
                                         ",isnull(ltDS.MRPRATE,0) as LotMRPRate" +
                                        ",isnull(ltDS.LOTEXPIRYDATE,GETDATE()) as LotExpiryDate" +
                                        ",isnull(ltDS.LOTSTOCK,0) as LotStock ";

                    }

                    // When lot search is off, both placeholders become empty strings, which leaves
                    // a plain query without lot columns.
                    strSql = strSql.Replace(":fromtab", extfromtab);
                    strSql = strSql.Replace(":selecttab", extselecttab);

                }
                else if (tab == 0)
                {
                    // The tab 0 query uses mapped property paths such as itemparty.Item.Code
                    // rather than table columns, which is why it runs through genericFrameDAL. It
                    // excludes items with Status 4 or ItemorTemplate 1.
                    strSql = "Select\r\n                    itemparty.Item.Id as ItemId, \r\n                    itemparty.Item.Code as ItemCode, \r\n                    itemparty.Item.Name as ItemName, \r\n                    itemparty.Item.PurchaseUOM.Id as PurchaseUOMId, \r\n                    itemparty.Item.PurchaseUOM.Code as PurchaseUOMCode, \r\n                    itemparty.Item.PurchaseUOM.Name as PurchaseUOMName, \r\n                    itemparty.Item.ConversionFactor as PurchaseConversionFactor, \r\n                    itemparty.Item.StockUOM.Id as SalesUOMId, \r\n                    itemparty.Item.StockUOM.Code as SalesUOMCode, \r\n                    itemparty.Item.StockUOM.Name as SalesUOMName, \r\n                    itemparty.Item.TolleranceType as ItemTolleranceType, \r\n                    itemparty.Item.IsStockPosting as IsStockPosting, \r\n                    itemparty.Item.TolleranceValue as ItemTolleranceValue, \r\n                    itemparty.Item.Model.Name as ItemModelName, \r\n                    itemparty.Item.ItemBrand.Name as ItemBrandName, \r\n                    sku.Id as SKUId, \r\n                    sku.Code as SKUCode, \r\n                    sku.Name as SKUName, \r\n                    store.Id as StoreId, \r\n                    store.Code as StoreCode, \r\n                    store.Name as StoreName, \r\n                    itemstock.StockOnHand as StockOnHand \r\n                ,itemparty.Item.DefaultCmsId as ItemDefaultCmsId \r\n            from  \r\n                    ItemParty itemparty,SKU sku, \r\n                    ItemStock itemstock,Store store \r\n            where 1=1 \r\n                    and itemstock.SKU.Id= sku.Id \r\n                    and itemstock.Store.Id= store.Id and itemparty.Item.Status!=4 and itemparty.Item.ItemorTemplate!=1 \r\n                    and itemstock.Item.Id= itemparty.Item.Id \r\n";
                    // Request criteria and then user criteria are appended, in the same order as
                    // the trip branch.
                    strSql = ApplyStockItemPartyCriteria(strSql, CriteriaDTO, LoginDTO);
                    strSql = ApplyStockItemPartyCriteria(strSql, LoginDTO.UserCriteriaDTO, LoginDTO);

                }

                // The search filters are appended at the end of the WHERE clause, using property
                // paths for tab 0 and column names otherwise.
                if (tab == 0)
                {
                    if (searchbyCode == 0)
                    {
                        // A code search matches a substring of the code, short name, model name or
                        // brand name, with any one of them being enough.
                        strSql = strSql + "AND (itemparty.Item.Code like '%" + itemcode + "%' or itemparty.Item.ShortName like '%" + itemcode +
                                 "%' or itemparty.Item.Model.Name like '%" + itemcode +
                                 "%'  or itemparty.Item.ItemBrand.Name like '%" + itemcode + "%')";
                    }
                    if (searchbyName == 0)
                    {
                        // A name search matches a substring of the name, short name, model name or
                        // brand name.
                        strSql = strSql + "AND (itemparty.Item.Name like '%" + Itemname + "%' or itemparty.Item.ShortName " +
                                 "like '%" + Itemname + "%'  or itemparty.Item.Model.Name like '%" + Itemname + "%' " +
                                 " or itemparty.Item.ItemBrand.Name like '%" + Itemname + "%')";
                    }

                }
                else
                {
                    // Every non-zero tab restricts rows to the login's work OU through the ITEMOU
                    // join.
                    strSql = strSql + " and ITEMOU.OUID=" + LoginDTO.WorkOUId.ToString();

                    // In extended mode, each space-separated word must appear somewhere in
                    // ITEMNAME, in any order. For example, "red pen" adds two LIKE clauses that
                    // must both match, and a doubled space produces an empty word that gives '%%'.
                    if (extsearchappl == 0)
                    {
                        if (Itemname != "")
                        {
                            string[] entsplit = Itemname.Split(' ');

                            for (int itemind = 0; itemind < entsplit.Length; itemind++)
                            {
                                strSql = strSql + " AND (ITEM.ITEMNAME like '%" + entsplit[itemind] + "%')";
                            }

                        }


                    }
                    else
                    {
                        // Normal mode applies the code, name and exact-code filters independently,
                        // so any combination can be set at once.
                        if (searchbyCode == 0)
                        {
                            string srclt = "";
                            if (lotsearch == 0)
                            {
                                // LTDS is joined only when lot search is on, so the lot-number
                                // alternative is added only in that case.
                                srclt = "or isnull(ltDS.LOTNUMBER,'') like '%" + itemcode + "%'";
                            }

                            // A code search matches a substring of the item code, short name,
                            // barcode text or barcode id.
                            strSql = strSql + " AND (ITEM.ITEMCODE like '%" + itemcode + "%' or ITEM.ITEMSHORTNAME like '%" + itemcode +
                                     "%' or barcode.BARCODE like '%" + itemcode + "%' or barcode.BARCODEID like '%" + itemcode + "%' " + srclt + ")";

                        }
                        if (searchbyName == 0)
                        {
                            string srclt = "";
                            if (lotsearch == 0)
                            {
                                srclt = "or isnull(ltDS.LOTNUMBER,'') like '%" + Itemname + "%'";
                            }

                            // A name search also matches a substring of the item code and the
                            // catalogue number, as well as the barcode fields.
                            strSql = strSql + " AND (ITEM.ITEMNAME like '%" + Itemname + "%' or ITEM.ITEMCODE like '%" + Itemname +
                                      "%' or ITEM.CATALOGUENUMBER like '%" + Itemname + "%' or barcode.BARCODE like '%" + Itemname + "%' or barcode.BARCODEID like '%" + Itemname + "%' " + srclt + ")";
                        }
                        // Exact code is an equality test, and it narrows whatever substring
                        // filters were added above.
                        if (itemexactcode != "")
                        {
                            strSql = strSql + "AND (ITEM.ITEMCODE='" + itemexactcode + "')";
                        }

                    }
                }

                // The ItemParty query runs through genericFrameDAL with the same paging bounds,
                // and no Commit is called on this path.
                if (tab == 0)
                {

                    List<ItemStockStoreDTO> itemDTOList = genericFrameDAL.GetDistinctFieldsFromEachTableQuerySelectList<ItemStockStoreDTO>(strSql, LoginDTO, FromNumber, ToNumber, null);


                    return (itemDTOList);
                }

                // The item-table query runs on the lazy-loading DAL, and its transaction is
                // committed before the list is returned.
                List<ItemStockStoreDTO> itemstockDTOList = _genericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemStockStoreDTO>(strSql, LoginDTO, FromNumber, ToNumber, null);

                _genericLazyLoadingFrameDAL.Commit();

                return (itemstockDTOList);
            }
            catch (Exception exec)
            {
                throw exec;
            }
            finally
            {
                // Both references are cleared on every exit from the method, including the early
                // returns and exceptions.
                genericFrameDAL = null; _genericLazyLoadingFrameDAL = null;
            }
        }

    }
}
