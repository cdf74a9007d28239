/*
 * Builds the lookup tables that turn stock search criteria into query filters, and holds a few
 * item-maintenance helpers. The HQL and SQL criteria methods each pair criteria names with
 * property paths or column names and hand the table to CommonFunctionFrameDAL.ApplyCriteria, which
 * returns the filtered query text. The "New" variants return their table instead of applying it,
 * so the caller must use it. One variant also splits a free-text item name into up to ten LIKE
 * patterns. The rest deletes feature rows for an item in a committed transaction, returns a delete
 * statement for item detail rows, and passes item-detail lookups on to
 * GetNewItemDetailsFromTransaction.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.Item;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.ItemParty;
using TalraVia.DTO.TaxTable;
using TalraVia.DTO.DutyTable;
using TalraVia.DTO.PriceList;
using TalraVia.DTO.DiscountPrice;
using TalraVia.DTO.BinMaster;
using TalraVia.Poco;


namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
        #region ApplyStockCriteria
        /// <summary>
        /// Adds stock filters to an HQL query and returns the new text. When CriteriaDTO is null,
        /// the query comes back unchanged and ApplyCriteria is not called.
        /// </summary>
        public string ApplyStockCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionframedal = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a name in the left column with an HQL path in the right. The
                    // paths use the aliases store, sku and item, so the query passed in is
                    // expected to declare those aliases. For example, a Category criterion maps to
                    // item.Category.Id.
                    string[,] columnSearch = new string[,] {
                        {"StoreId",  "store.Id"},
                        {"SKUId",  "sku.Id"},
                        {"SKUCode",  "sku.Code"},
                        {"SKUName",  "sku.Name"},
                        {"ItemId",  "item.Id"},
                        {"Status",  "item.Status"},
                        {"Category",  "item.Category.Id"},
                        {"SubCategory",  "item.SubCategory.Id"},
                        {"ItemGroup",  "item.ItemGroup.Id"},
                        {"ItemBrand",  "item.ItemBrand.Id"},
                        {"ITType",  "item.ItemType.Id"},
                        {"IsPurchasable",  "item.IsPurchasable"},
                        {"PriceCategoryId",  "item.PriceCategory.Id"}
                    };

                    // The query text is replaced by whatever ApplyCriteria returns. An exception
                    // from it goes up to the caller after the finally block clears the helper
                    // reference.
                    Hql = commonfunctionframedal.ApplyCriteria(Hql, columnSearch, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                commonfunctionframedal = null;
            }

        }



        /// <summary>
        /// Does the same as ApplyStockCriteria but for native SQL: the same thirteen names map to
        /// upper-case table and column names, not HQL paths. A null CriteriaDTO returns the query
        /// unchanged.
        /// </summary>
        public string ApplyStockCriteriaSQL(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionframedal = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Most names point at a key column of its own table, such as
                    // ITEMCATEGORY.ITEMCATEGORYId. ITType, IsPurchasable and PriceCategoryId
                    // instead point at columns on ITEM itself. The query must therefore join or
                    // alias the tables STORE, SKU, ITEM, ITEMCATEGORY, ITEMSUBCATEGORY, ITEMGROUP
                    // and ITEMBRAND under these names.
                    string[,] columnSearch = new string[,] {
                        {"StoreId",  "STORE.STOREId"},
                        {"SKUId",  "SKU.SKUId"},
                        {"SKUCode",  "SKU.SKUCode"},
                        {"SKUName",  "SKU.SKUName"},
                        {"ItemId",  "ITEM.ITEMID"},
                        {"Status",  "ITEM.STATUS"},
                        {"Category",  "ITEMCATEGORY.ITEMCATEGORYId"},
                        {"SubCategory",  "ITEMSUBCATEGORY.ITEMSUBCATEGORYId"},
                        {"ItemGroup",  "ITEMGROUP.ITEMGROUPID"},
                        {"ItemBrand",  "ITEMBRAND.ITEMBRANDID"},
                        {"ITType",  "ITEM.ITEMTYPEID"},
                        {"IsPurchasable",  "ITEM.ISPURCHASABLE"},
                        {"PriceCategoryId",  "ITEM.PRICECATEGORYID"}
                    };

                    Hql = commonfunctionframedal.ApplyCriteria(Hql, columnSearch, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                commonfunctionframedal = null;
            }

        }

        /// <summary>
        /// Returns a four-column table of name, type "nvarchar(2000)", value and a flag of "O" or
        /// "I" for the caller to use; it does not change Hql or apply anything. Rows flagged "O"
        /// carry column expressions. Rows flagged "I" carry values computed here from ItemCode,
        /// ItemName, itemexact, LoginDTO and the split name words.
        /// </summary>
        public string[,] ApplyStockCriteriaSQLNew(string Hql, string ItemCode, string ItemName, string itemexact, LoginDTO LoginDTO)
        {
            string[] ItemNames = null;

            // The ten word slots start as "%%", which as a LIKE pattern matches any non-null text,
            // so a slot no word fills does not narrow the search.
            string ITEMNAME1 = "%%";
            string ITEMNAME2 = "%%";
            string ITEMNAME3 = "%%";
            string ITEMNAME4 = "%%";
            string ITEMNAME5 = "%%";

            string ITEMNAME6 = "%%";
            string ITEMNAME7 = "%%";
            string ITEMNAME8 = "%%";
            string ITEMNAME9 = "%%";
            string ITEMNAME10 = "%%";

            try
            {
                // When ItemName is null, no words are split out and all ten slots stay "%%".
                if (ItemName != null)
                {
                    // The name is split on single spaces only. "steel  bolt" with two spaces gives
                    // three parts, "steel", "" and "bolt", and the empty part becomes "%%" in slot
                    // 2.
                    ItemNames = ItemName.Split(' ');


                    // Only the first ten words are used; from the eleventh on, no branch matches
                    // and the word is ignored. For example, "hex steel bolt" sets
                    // ITEMNAME1="%hex%", ITEMNAME2="%steel%" and ITEMNAME3="%bolt%", and slots 4
                    // to 10 stay "%%".
                    for (int j = 0; j < ItemNames.Length; j++)
                    {
                        if (j == 0)
                        {
                            ITEMNAME1 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 1)
                        {
                            ITEMNAME2 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 2)
                        {
                            ITEMNAME3 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 3)
                        {
                            ITEMNAME4 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 4)
                        {
                            ITEMNAME5 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 5)
                        {
                            ITEMNAME6 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 6)
                        {
                            ITEMNAME7 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 7)
                        {
                            ITEMNAME8 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 8)
                        {
                            ITEMNAME9 = "%" + ItemNames[j] + "%";
                        }
                        else if (j == 9)
                        {
                            ITEMNAME10 = "%" + ItemNames[j] + "%";
                        }
                    }
                }


                // Every row has the same type text. The "I" values for InnerItemCode,
                // InnerItemName and InnerItemExact wrap the raw input in % signs, and a null input
                // turns into "%%" because string concatenation treats null as empty.
                // LoginDTO.WorkOUId is read with no null check, so a null LoginDTO throws here.
                // Each ITEMNAMEn slot feeds six rows (name, code, catalogue, drawing, bar code and
                // group), so one word is matched against all six fields.
                string[,] columnSearch = new string[,] {
                        {"StoreId",  "nvarchar(2000)","STORE.STOREId","O"},
                        {"SKUId",  "nvarchar(2000)","SKU.SKUId","O"},
                        {"SKUCode",  "nvarchar(2000)","SKU.SKUCode","O"},
                        {"SKUName",  "nvarchar(2000)","SKU.SKUName","O"},
                        {"ItemId",  "nvarchar(2000)","ITEM.ITEMID","O"},
                        {"Status",  "nvarchar(2000)","ITEM.STATUS","O"},
                        {"Category",  "nvarchar(2000)","ITEMCATEGORY.ITEMCATEGORYId","O"},
                        {"SubCategory",  "nvarchar(2000)","ITEMSUBCATEGORY.ITEMSUBCATEGORYId","O"},
                        {"ItemGroup",  "nvarchar(2000)","ITEMGROUP.ITEMGROUPID","O"},
                        {"ItemBrand",  "nvarchar(2000)","ITEMBRAND.ITEMBRANDID","O"},
                        {"ItemModelId",  "nvarchar(2000)","itmmod.MODELID","O"},
                        {"ITType",  "nvarchar(2000)","ITEM.ITEMTYPEID","O"},
                        {"IsPurchasable",  "nvarchar(2000)","ITEM.ISPURCHASABLE","O"},
                        {"IsSaleable",  "nvarchar(2000)","ITEM.ISSALEABLEITEM","O"},
                        {"IsTransactable",  "nvarchar(2000)","ITEM.ISTRANSACTABLE","O"},
                        {"PriceCategoryId",  "nvarchar(2000)","ITEM.PRICECATEGORYID","O"},
                        {"InnerItemCode",  "nvarchar(2000)","%"+ItemCode+"%","I"},
                        {"InnerItemName",  "nvarchar(2000)","%"+ItemName+"%","I"},
                        {"InnerItemExact",  "nvarchar(2000)","%"+itemexact+"%","I"},
                        {"LoginOuId",  "nvarchar(2000)",LoginDTO.WorkOUId.ToString(),"I"},
                        {"ItemNameExactSearch1",  "nvarchar(2000)",ITEMNAME1,"I"},
                        {"ItemCodeExactSearch1",  "nvarchar(2000)",ITEMNAME1,"I"},
                        {"ItemCatelogueExactSearch1",  "nvarchar(2000)",ITEMNAME1,"I"},
                        {"ItemDrawingExactSearch1",  "nvarchar(2000)",ITEMNAME1,"I"},
                        {"ItemBarCodeExactSearch1",  "nvarchar(2000)",ITEMNAME1,"I"},
                        {"ItemGroupExactSearch1",  "nvarchar(2000)",ITEMNAME1,"I"},
                        {"ItemNameExactSearch2",  "nvarchar(2000)",ITEMNAME2,"I"},
                        {"ItemCodeExactSearch2",  "nvarchar(2000)",ITEMNAME2,"I"},
                        {"ItemCatelogueExactSearch2",  "nvarchar(2000)",ITEMNAME2,"I"},
                        {"ItemDrawingExactSearch2",  "nvarchar(2000)",ITEMNAME2,"I"},
                        {"ItemBarCodeExactSearch2",  "nvarchar(2000)",ITEMNAME2,"I"},
                        {"ItemGroupExactSearch2",  "nvarchar(2000)",ITEMNAME2,"I"},
                        {"ItemNameExactSearch3",  "nvarchar(2000)",ITEMNAME3,"I"},
                        {"ItemCodeExactSearch3",  "nvarchar(2000)",ITEMNAME3,"I"},
                        {"ItemCatelogueExactSearch3",  "nvarchar(2000)",ITEMNAME3,"I"},
                        {"ItemDrawingExactSearch3",  "nvarchar(2000)",ITEMNAME3,"I"},
                        {"ItemBarCodeExactSearch3",  "nvarchar(2000)",ITEMNAME3,"I"},
                        {"ItemGroupExactSearch3",  "nvarchar(2000)",ITEMNAME3,"I"},
                        {"ItemNameExactSearch4",  "nvarchar(2000)",ITEMNAME4,"I"},
                        {"ItemCodeExactSearch4",  "nvarchar(2000)",ITEMNAME4,"I"},
                        {"ItemCatelogueExactSearch4",  "nvarchar(2000)",ITEMNAME4,"I"},
                        {"ItemDrawingExactSearch4",  "nvarchar(2000)",ITEMNAME4,"I"},
                        {"ItemBarCodeExactSearch4",  "nvarchar(2000)",ITEMNAME4,"I"},
                        {"ItemGroupExactSearch4",  "nvarchar(2000)",ITEMNAME4,"I"},
                        {"ItemNameExactSearch5",  "nvarchar(2000)",ITEMNAME5,"I"},
                        {"ItemCodeExactSearch5",  "nvarchar(2000)",ITEMNAME5,"I"},
                        {"ItemCatelogueExactSearch5",  "nvarchar(2000)",ITEMNAME5,"I"},
                        {"ItemDrawingExactSearch5",  "nvarchar(2000)",ITEMNAME5,"I"},
                        {"ItemBarCodeExactSearch5",  "nvarchar(2000)",ITEMNAME5,"I"},
                        {"ItemGroupExactSearch5",  "nvarchar(2000)",ITEMNAME5,"I"},
                        {"ItemNameExactSearch6",  "nvarchar(2000)",ITEMNAME6,"I"},
                        {"ItemCodeExactSearch6",  "nvarchar(2000)",ITEMNAME6,"I"},
                        {"ItemCatelogueExactSearch6",  "nvarchar(2000)",ITEMNAME6,"I"},
                        {"ItemDrawingExactSearch6",  "nvarchar(2000)",ITEMNAME6,"I"},
                        {"ItemBarCodeExactSearch6",  "nvarchar(2000)",ITEMNAME6,"I"},
                        {"ItemGroupExactSearch6",  "nvarchar(2000)",ITEMNAME6,"I"},
                        {"ItemNameExactSearch7",  "nvarchar(2000)",ITEMNAME7,"I"},
                        {"ItemCodeExactSearch7",  "nvarchar(2000)",ITEMNAME7,"I"},
                        {"ItemCatelogueExactSearch7",  "nvarchar(2000)",ITEMNAME7,"I"},
                        {"ItemDrawingExactSearch7",  "nvarchar(2000)",ITEMNAME7,"I"},
                        {"ItemBarCodeExactSearch7",  "nvarchar(2000)",ITEMNAME7,"I"},
                        {"ItemGroupExactSearch7",  "nvarchar(2000)",ITEMNAME7,"I"},
                        {"ItemNameExactSearch8",  "nvarchar(2000)",ITEMNAME8,"I"},
                        {"ItemCodeExactSearch8",  "nvarchar(2000)",ITEMNAME8,"I"},
                        {"ItemCatelogueExactSearch8",  "nvarchar(2000)",ITEMNAME8,"I"},
                        {"ItemDrawingExactSearch8",  "nvarchar(2000)",ITEMNAME8,"I"},
                        {"ItemBarCodeExactSearch8",  "nvarchar(2000)",ITEMNAME8,"I"},
                        {"ItemGroupExactSearch8",  "nvarchar(2000)",ITEMNAME8,"I"},
                        {"ItemNameExactSearch9",  "nvarchar(2000)",ITEMNAME9,"I"},
                        {"ItemCodeExactSearch9",  "nvarchar(2000)",ITEMNAME9,"I"},
                        {"ItemCatelogueExactSearch9",  "nvarchar(2000)",ITEMNAME9,"I"},
                        {"ItemDrawingExactSearch9",  "nvarchar(2000)",ITEMNAME9,"I"},
                        {"ItemBarCodeExactSearch9",  "nvarchar(2000)",ITEMNAME9,"I"},
                        {"ItemGroupExactSearch9",  "nvarchar(2000)",ITEMNAME9,"I"},
                        {"ItemNameExactSearch10",  "nvarchar(2000)",ITEMNAME10,"I"},
                        {"ItemCodeExactSearch10",  "nvarchar(2000)",ITEMNAME10,"I"},
                        {"ItemCatelogueExactSearch10",  "nvarchar(2000)",ITEMNAME10,"I"},
                        {"ItemDrawingExactSearch10",  "nvarchar(2000)",ITEMNAME10,"I"},
                        {"ItemBarCodeExactSearch10",  "nvarchar(2000)",ITEMNAME10,"I"},
                        {"ItemGroupExactSearch10",  "nvarchar(2000)",ITEMNAME10,"I"}

                    };
                // The table is built fresh on each call from this call's arguments, so it is never
                // shared between calls.
                return columnSearch;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
            }
        }


        /// <summary>
        /// Applies a smaller set of filters, item fields plus TripId, to a native SQL query. A null
        /// CriteriaDTO leaves the query unchanged.
        /// </summary>
        public string ApplyTripStockCriteriaSQL(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionframedal = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // The paths use the lower-case aliases item and mmh, unlike
                    // ApplyStockCriteriaSQL, so the query must declare those two aliases. TripId
                    // is the only criterion taken from mmh.
                    string[,] columnSearch = new string[,] {
                        {"ItemId",  "item.ITEMID"},
                        {"Status",  "item.STATUS"},
                        {"ITType",  "item.ITEMTYPEID"},
                        {"IsPurchasable",  "item.ISPURCHASABLE"},
                        {"PriceCategoryId",  "item.PRICECATEGORYID"},
                        {"TripId",  "mmh.TripId"}
                    };

                    Hql = commonfunctionframedal.ApplyCriteria(Hql, columnSearch, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                commonfunctionframedal = null;
            }

        }
        /// <summary>
        /// Returns a three-column table of name, type and column for the same six trip criteria. It
        /// has no "O"/"I" flag column, unlike ApplyStockCriteriaSQLNew, so a caller that expects
        /// four columns cannot read it the same way. Hql and LoginDTO are not read.
        /// </summary>
        public string[,] ApplyTripStockCriteriaSQLNew(string Hql, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionframedal = new CommonFunctionFrameDAL();

            try
            {
                // Every row has the type "nvarchar(2000)", and each column expression matches the
                // one ApplyTripStockCriteriaSQL uses for the same name.
                string[,] columnSearch = new string[,] {
                        {"ItemId",  "nvarchar(2000)","item.ITEMID"},
                        {"Status",  "nvarchar(2000)","item.STATUS"},
                        {"ITType",  "nvarchar(2000)","item.ITEMTYPEID"},
                        {"IsPurchasable",  "nvarchar(2000)","item.ISPURCHASABLE"},
                        {"PriceCategoryId",  "nvarchar(2000)","item.PRICECATEGORYID"},
                        {"TripId",  "nvarchar(2000)","mmh.TripId"}
                    };
                return columnSearch;

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                commonfunctionframedal = null;
            }

        }

        /// <summary>
        /// Adds stock filters to an HQL query whose item comes through an item-party link, not
        /// directly. A null CriteriaDTO returns the query unchanged.
        /// </summary>
        public string ApplyStockItemPartyCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionframedal = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // Item fields are reached through itemparty.Item and the party through
                    // itemparty.Party.Id. Along with store and sku, this needs aliases store, sku
                    // and itemparty in the query. ItemCode and ItemName are filterable here.
                    string[,] columnSearch = new string[,] {
                        {"StoreId",  "store.Id"},
                        {"SKUId",  "sku.Id"},
                        {"SKUCode",  "sku.Code"},
                        {"SKUName",  "sku.Name"},
                        {"ItemId",  "itemparty.Item.Id"},
                        {"ItemCode",  "itemparty.Item.Code"},
                        {"ItemName",  "itemparty.Item.Name"},
                        {"Status",  "itemparty.Item.Status"},
                        {"PriceCategoryId",  "itemparty.Item.PriceCategory.Id"},
                        {"PartyId",  "itemparty.Party.Id"}
                    };

                    Hql = commonfunctionframedal.ApplyCriteria(Hql, columnSearch, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                commonfunctionframedal = null;
            }

        }

        /// <summary>
        /// Works like ApplyStockItemPartyCriteria but offers no ItemCode or ItemName filters. Only
        /// the eight names below are mapped.
        /// </summary>
        public string ApplyStockItemPartyCriteriaNew(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonfunctionframedal = new CommonFunctionFrameDAL();

            try
            {
                if (CriteriaDTO != null)
                {
                    // The table matches the one in ApplyStockItemPartyCriteria with the ItemCode
                    // and ItemName rows left out.
                    string[,] columnSearch = new string[,] {
                        {"StoreId",  "store.Id"},
                        {"SKUId",  "sku.Id"},
                        {"SKUCode",  "sku.Code"},
                        {"SKUName",  "sku.Name"},
                        {"ItemId",  "itemparty.Item.Id"},
                        {"Status",  "itemparty.Item.Status"},
                        {"PriceCategoryId",  "itemparty.Item.PriceCategory.Id"},
                        {"PartyId",  "itemparty.Party.Id"}
                    };

                    Hql = commonfunctionframedal.ApplyCriteria(Hql, columnSearch, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                commonfunctionframedal = null;
            }

        }
        #endregion

        /// <summary>
        /// Deletes every MITEMFEATURE row for the item and commits at once. It returns true on
        /// success; failures come back as exceptions, never as false.
        /// </summary>
        public bool DeleteItemFeatureOnItem(int ItemId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericlazyloadingframedal = null;

            try
            {
                // The data-access object is created inside the try block. If its constructor
                // throws, the variable stays null and the catch block skips the rollback.
                genericlazyloadingframedal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // ItemId is an int, so its text can hold only digits and a leading minus sign. An
                // item with no feature rows deletes nothing and still returns true.
                string Hql = "DELETE FROM MITEMFEATURE WHERE ITEMID=" + ItemId.ToString();
                genericlazyloadingframedal.ExceuteUpdateQuery(Hql, LoginDTO, null);


                // The delete takes effect only at this commit. If the commit or the delete throws,
                // control goes to the catch block and is rolled back there.
                genericlazyloadingframedal.Commit();

                return true;
            }
            catch (Exception e)
            {
                // Rollback is attempted only when the object exists, and the original exception is
                // then thrown again to the caller.
                if (genericlazyloadingframedal != null)
                {
                    genericlazyloadingframedal.Rollback();
                }
                throw e;
            }
            finally
            {
                genericlazyloadingframedal = null;
            }
        }

        /// <summary>
        /// Returns the text of a delete statement but does not run it; the caller must execute it
        /// itself.
        /// </summary>
        public string DeleteItemDetail(int ItemId)
        {
            try
            {
                // The item id is written as a quoted literal, and the statement only matches rows
                // whose SKUID is -1. For example, ItemId 42 gives "Delete From MITEMDETAIL where
                // 1=1 and ITEMID='42' and SKUID=-1".
                return "Delete From MITEMDETAIL where 1=1 and ITEMID='" + ItemId.ToString() + "' and SKUID=-1";
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the item-detail list that GetNewItemDetailsFromTransaction builds from the same
        /// criteria and login. Exceptions from that call are thrown again to the caller.
        /// </summary>
        public List<ItemDetailsDTO> GetItemDetailsFromTransaction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericlazyloadingframedal = null;
            IGenericFrameDAL genericframedal_nh = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonfunctionframedal_nh = new CommonFunctionFrameDAL();

            try
            {
                List<ItemDetailsDTO> ItemDetailDTOTemp = new List<ItemDetailsDTO>();
                // The empty list made on the line above is replaced by this result, so the method
                // returns whatever GetNewItemDetailsFromTransaction returns.
                ItemDetailDTOTemp = GetNewItemDetailsFromTransaction(CriteriaDTO, LoginDTO);


                return ItemDetailDTOTemp;

            }
            catch (Exception e)
            {
                if (genericlazyloadingframedal != null)
                {
                    genericlazyloadingframedal.Rollback();
                }
                throw e;
            }
            finally
            {
                genericlazyloadingframedal = null;
                genericframedal_nh = null;
                commonfunctionframedal_nh = null;
            }
        }
    }

}
