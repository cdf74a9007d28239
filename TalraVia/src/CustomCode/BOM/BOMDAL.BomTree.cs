/*
 * Builds one of several bill-of-material reports in SQL, picked by a bomtype criterion, runs it
 * with paging and returns the rows as BOMItemDetailDTO objects. GetBomTree first reads every
 * criteria attribute into local filter values. The branch for the chosen type then sets its own
 * query text and, in most branches, passes it through criteria helpers for the request and then
 * the login's UserCriteriaDTO. Named or @ tokens are then substituted and the query is executed.
 * Branches 0, 5, 6 and 7 use a lazy-loading data access object and call Commit after their select;
 * the store-wise branch runs two statements in one session because the second reads a temporary
 * table that the first creates. With Count set, no query runs and a single row with a zero record
 * count is returned.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;
using TalraVia.DTO.Item;
using TalraVia.DTO.Process;

namespace TalraVia.CustomCode.BOM
{
    /// <summary>
    /// Bill Of Material layer
    /// </summary>
    public partial class BOMDAL : IBOMDAL
    {  

        /// <summary>
        /// FirstNumber and MaxResult are passed unchanged to every select as the paging window.
        /// CriteriaDTO supplies both the local filter values read below and the input to the
        /// per-branch criteria helpers. LoginDTO supplies WorkOUId for the ouid tokens and
        /// UserCriteriaDTO for the second helper pass. Count switches the method to its
        /// record-count path, which skips every query.
        /// </summary>
        private List<BOMItemDetailDTO> GetBomTree(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,  bool Count = false)
        {
            // Used for two things: turning epoch criteria values into date strings, and
            // ChangedByNamedParam, which fills the :name tokens of each branch's SQL from parallel
            // name and value arrays.
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            // Stays null unless the branch for type 0, 5, 6 or 7 creates it; only those branches
            // call Commit on it.
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            // Executes the selects for types -1, 1, 2 and 3, none of which calls Commit.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();

            try
            {

                // Each branch that runs assigns its own SQL to query before executing, so the
                // branch text is what reaches ExceuteSelectQuery.
                string query = " ";
                
                //Will Have DropDown Values
                const int CONST_BOMTYPENODEEXPLOSION = -1;
                // These values are compared with BOMType to choose a branch. No branch exists for
                // 4 or for any other unlisted value; such a BOMType skips every branch and returns
                // an empty list when Count is false.
                const int CONST_BOMTYPEIFHRMS = 0;
                const int CONST_BOMTYPEMGIF = 1;
                const int CONST_BOMTYPEAPF = 2;
                const int CONST_BOMTYPEASSEMBLYANDSTORES = 3;
                const int CONST_BOMTYPEBOMNODEEXPLODE = 5;
                const int CONST_BOMTYPEOWO = 6;
                const int CONST_BOMTYPESTOREWISE = 7;


                // Left at 0 unless a quantityforbom criterion is present. A value of -1 is later
                // turned into 1 for every type except 7.
                double QuantityForBOM = 0;
                // The branches that need a BOM reject only 0, so with no bomid criterion this -1
                // passes those checks and is sent to the SQL as the BOM id.
                int BOMId = -1;
                string VersionName = "";
                // The default -1 equals CONST_BOMTYPENODEEXPLOSION, so a request with no bomtype
                // criterion runs the node explosion branch.
                int BOMType = -1;

                // Types -1 and 7 throw NotFoundException while this stays 0, so those types need
                // an itemid criterion.
                int ItemId =  0;
                // Fills the :todate token. When a periodtodate criterion is present it is replaced
                // by a "yyyy/MM/dd" string, in which "/" is output as the current culture's date
                // separator; otherwise this dash-separated default is used.
                string periodtoDate = "9999-12-31";

                string periodfromDate = "";

                // Keeps the last storeid read. Type 3 needs it to be nonzero and inserts it as
                // :storeid.
                int storeid = 0;
                // Only type 3 reads this: 0 adds a HAVING clause that keeps only lines with
                // positive summed stock, and any other value keeps every line.
                int LoadWithStock = 1;
                // SQL fragment put in place of the :storerepalce token in both store-wise
                // statements. An empty string leaves the stock ledger unfiltered by store.
                string storereplace = "";
                // Kept as the original text of a single value that parses as an integer. Empty
                // means no level was given.
                string level = "";
                string productionStage = "";

               
                // A null CriteriaDTO skips all parsing and leaves the defaults. When Count is
                // false, BOMType -1 and ItemId 0 then make the node explosion branch throw
                // NotFoundException.
                if (CriteriaDTO != null)
                {
                    // Field names are lower-cased before comparison, so "BOMId" and "bomid" match
                    // the same branch. A later attribute with the same name overwrites an earlier
                    // one, except storeid, whose filter text is appended.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "quantityforbom")
                            {
                                QuantityForBOM = Convert.ToDouble(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "versionname")
                            {
                                VersionName =(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue).ToString();
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bomid")
                            {
                                // Convert.ToInt32 returns 0 for null, which the BOM-based branches
                                // then reject with NotFoundException. Non-numeric text throws
                                // FormatException.
                                BOMId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "bomtype")
                            {
                                // The integer chosen here selects the query branch below, compared
                                // against the CONST_BOMTYPE values and, for store-wise, against 7.
                                BOMType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                            {
                                ItemId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                // The value is read as an Int64 and passed to FromEpoch; only the
                                // date part, formatted as year, month and day, is kept for the
                                // SQL.
                                periodtoDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                periodfromDate = commonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");

                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                // A value that is not an integer throws before any filter text is
                                // built.
                                storeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                // Every storeid attribute adds a clause, and the clauses are
                                // ANDed. For example, storeid 12 gives " and a.storeid in(12)";
                                // two attributes 12 and 15 give both clauses, which no ledger row
                                // can satisfy together. Because storeid is an int, the fragment
                                // holds only digits and an optional minus sign.
                                storereplace = storereplace + " and a.storeid in(" + storeid.ToString()+")";

                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "loadwithstock")
                            {
                                // Any nonzero value, like the default 1, keeps lines with no stock
                                // in the type 3 result.
                                LoadWithStock = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }

                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storerepalce")
                            {
                                // The criterion name has to be "storerepalce" exactly (after
                                // lower-casing) to reach this branch, and it matches the SQL token
                                // of the same spelling.
                                string storeValue = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                // Accepts either a bare comma-separated list of integers, such as
                                // "3, -4", or that list wrapped in "and a.storeid in(...)", in any
                                // letter case and with spaces around the parts. Group 1 captures
                                // the list itself; for example, " AND a.storeid IN (3,4) "
                                // captures "3,4". A null value is matched as an empty string.
                                Match storeMatch = Regex.Match(storeValue ?? "", @"^\s*(?:and\s+a\.storeid\s+in\s*\()?\s*(-?\d+(?:\s*,\s*-?\d+)*)\s*\)?\s*$", RegexOptions.IgnoreCase);
                                // A blank value clears any filter built earlier from storeid
                                // attributes, so the ledger queries then cover every store.
                                if (string.IsNullOrWhiteSpace(storeValue))
                                {
                                    storereplace = "";
                                }
                                else if (storeMatch.Success)
                                {
                                    // Rebuilds the fragment from the captured numbers only,
                                    // discarding earlier storeid clauses. Continuing the example,
                                    // "3,4" becomes " and a.storeid in(3,4)". A storeid attribute
                                    // read after this one still appends its clause.
                                    storereplace = " and a.storeid in(" + storeMatch.Groups[1].Value + ")";
                                }
                                else
                                {
                                    // Any other text, such as a store name or an extra SQL word,
                                    // stops the request with this exception, which the outer catch
                                    // rethrows.
                                    throw new MethodNotAllowedException("Store Filter value is Wrong..Please select only numeric store values..");
                                }

                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "level")
                            {
                                try
                                {

                                    // The converted number is discarded; the call only checks the
                                    // value. Text like "1,2" or "abc", or a number beyond Int32,
                                    // fails here.
                                    Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                    // The original text is stored, not the parsed number, and it
                                    // is later placed between quotes in an IN list.
                                    level = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue );
                                }
                                catch (Exception LevelError)
                                {

                                    // Every conversion failure, including overflow, maps to this
                                    // one message.
                                    throw new MethodNotAllowedException("Level Filter value is Wrong..Please select only numeric and one value..");
                                }
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "productionstage")
                            {
                                try
                                {

                                    // The empty catch means a conversion failure leaves
                                    // productionStage with its earlier value instead of stopping
                                    // the request.
                                    productionStage = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                }
                                catch (Exception productionStageError)
                                {
                                    
                                }
                            }


                            
                            
                        }
                    }
                }

                // Builds the level condition. With no level it is bomdetail.Level>0; with level
                // "2" it becomes bomdetail.Level in('2'). Either text is substituted for the
                // :replacefieldlevel token of the current query string.
                if (level == "")
                {

                    string bomtreelevel = "  bomdetail.Level>0";
                    query = query.Replace(":replacefieldlevel", bomtreelevel);
                   
                }
                else
                {
                    string BOMTreeFilter = "  bomdetail.Level in('" + level + "')\r\n";
                    query = query.Replace(":replacefieldlevel", BOMTreeFilter);
                    

                }
                // Only an empty productionStage produces a fragment here, and that fragment
                // matches an empty stage, in(''). A non-empty stage adds no text in this step.
                if (productionStage == "")
                {

                    string BOMproductionstage = "  bomdetail.ProductionStage in('" + productionStage + "')\r\n";
                    query = query.Replace(":replacefieldlevel1", BOMproductionstage);

                }

                // The literal 7 is CONST_BOMTYPESTOREWISE. The store-wise SQL itself tests
                // @quantityforbom = -1, showing unscaled detail quantities and the BOM's own
                // production quantity, so -1 is kept for that type. For every other type, -1
                // becomes 1; for example, type 0 with quantity -1 runs with 1.
                if(BOMType!=7)
                {

                    if (QuantityForBOM == -1)
                    {
                        QuantityForBOM = 1;

                    }
                }
                
                // Needs both an empty versionname and a bomid explicitly given as 0, because the
                // default BOMId is -1.
                if (VersionName.Length == 0 && BOMId == 0)
                {
                    query += " and bom.IsDefaultVersion = 0 ";
                }
                // Count false runs the query for the chosen type. Count true goes to the else
                // branch, which runs no query.
                if (!Count)
                {
                    // Returned as it is, empty, when BOMType matches no branch below.
                    List<BOMItemDetailDTO> BOMItemDetailDTOList = new List<BOMItemDetailDTO>();


                    // Also runs when no bomtype criterion was given, because BOMType defaults to
                    // -1.
                    if (BOMType == CONST_BOMTYPENODEEXPLOSION)
                    {

                        // This branch filters by item, so it stops here when no itemid criterion
                        // supplied a nonzero id.
                        if (ItemId == 0)
                        {

                            throw new NotFoundException(ExceptionMessages.UNID0139);

                        }

                        query = "";
                         // Joins each BOM detail line to its BOM header, production item, process,
                         // SKU, category, subcategory, item group and unit, and to its parent
                         // line, the parent's BOM version and item. When @ouid is -1 the CASE
                         // columns take make-or-buy and item-or-template from the item master;
                         // otherwise they take them from the OU item row joined on item id.
                         // RequiredQuantity scales the line to the requested output: FinalQuantity
                         // 4, productionqty 2 and quantity 10 give (4 / 2) * 10 = 20. Parent drops
                         // the last four characters of LevelCode, so an 11-character code yields
                         // its first 7 characters, and a code of 3 characters or fewer yields
                         // '001'.
                         query ="SELECT\r\n \r\n            bom.bomId AS BOMId, \r\n            bom.VersionName AS BOMVersionName,\r\n            bom.FromDate AS FromDate,\r\n            bom.ToDate AS ToDate,\r\n            bom.ProductionItemid as ItemId,\r\n            BOMProductionItem.itemCode AS ItemCode,\r\n            BOMProductionItem.ITemName AS ItemName,\r\n            BOMProductionItem.THUMBNAIL as ThumbNail,\r\n            BOMProductionItem.Stockuomid AS ItemUOMId,\r\n            BOMUOM.uomName AS ItemUOMName,\r\n            bomdetail.SlNo AS SlNo,\r\n            bomdetail.ProductionStage AS ProductionStage,\r\n            bomdetail.ProductionStep AS ProductionStep,\r\n            bomdetail.ProcessId AS ProcessId,\r\n            BOMDetailProcess.ProcessName AS ProcessName,\r\n            BOMDetailItem.ItemId AS DetailItemId,\r\n            BOMDetailItem.ITEmCode AS DetailItemCode,\r\n            BOMDetailItem.ItemName AS DetailItemName,\r\n            BOMDetailItem.THUMBNAIL as DetailThumbNail,\r\n            BOMDetailItem.TolleranceType AS DetailItemTolleranceType,\r\n            BOMDetailItem.BOMTolleranceValue AS DetailItemTolleranceValue,\r\n            BOMDetailItem.IsFreeApplicable AS DetailItemIsFreeApplicable,\r\n\r\n            BOMDetailItem.LowestLevelInBOM AS DetailItemLowLevelCode,\r\n\r\n            CASE\r\n              WHEN @ouid = -1 THEN BOMDetailItem.ISMAKEORBUY\r\n              ELSE bomdetailitemou.IsMakeOrBuy\r\n            END                                                                   AS DetailItemMakeOrBuy,\r\n            CASE\r\n              WHEN @ouid = -1 THEN BOMDetailItem.ITEMORTEMPLATE\r\n              ELSE bomdetailitemou.ItemOrTemplate\r\n            END   AS DetailItemOrTemplate,\r\n\r\n\r\n            bomdetail.ProductionStage AS BomDetailProductionStage,\r\n            bomdetailSKU.SKUId AS BomDetailSKUId,\r\n\r\n            bomdetailSKU.SkuCode AS BomDetailSKUCode,\r\n            bomdetailSku.SKUName AS BomDetailSKUName,\r\n            bomdetail.BOMLEVEL AS Stage,\r\n\r\n            bomdetail.LevelCode AS Code,\r\n            CASE bomdetail.MaterialType\r\n              WHEN 0 THEN 'ITEM'\r\n              WHEN 1 THEN 'CATEGORY'\r\n              WHEN 2 THEN 'SUBCATEGORY'\r\n              WHEN 3 THEN 'ITEMGROUP'\r\n            END AS MaterialType,\r\n            bomdetailCategory.ITEMCATEGORYID AS CategoryId,\r\n            bomdetailCategory.ITEMCATEGORYCODE AS CategoryCode,\r\n            bomdetailCategory.ITEMCATEGORYNAME AS CategoryName,\r\n            bomdetailSubCategory.ITEMSUBCATEGORYID AS SubCategoryId,\r\n            bomdetailSubCategory.ITEMSUBCATEGORYCODE AS SubCategoryCode,\r\n            bomdetailSubCategory.itemsubcategoryname AS SubCategoryName,\r\n            bomdetailGroup.ITEMGROUPID AS ItemGroupId,\r\n            bomdetailGroup.ITEMGROUPCode AS ItemGroupCode,\r\n            bomdetailGroup.ITEMGROUPName AS ItemGroupName,\r\n            bomdetailuom.UOMId AS UOMId,\r\n            bomdetailuom.UOMName AS UOMName,\r\n            bomdetailuom.NoOfDecimals AS UOMDecimals,\r\n            bomdetail.BOMLINEID AS BOMDetailId,\r\n            CASE bomdetail.IOType\r\n              WHEN 0 THEN 'OUTPUT'\r\n              WHEN 1 THEN 'INPUT'\r\n              WHEN 2 THEN 'WASTE'\r\n            END AS IOTypeName,\r\n            bom.RequiredProductionQuantity AS BOMQuantity,\r\n            bomdetail.FinalQuantity AS BOMDetailItemQuantity,\r\n\r\n            ((bomdetail.Finalquantity / bom.productionqty ) * @quantityforbom ) AS RequiredQuantity,\r\n            CASE\r\n              WHEN Len(bomdetail.LevelCode) > 3 THEN Substring(bomdetail.LevelCode, 1, (Len(bomdetail.LevelCode) - 4 ))\r\n              ELSE '001'\r\n            END AS Parent,\r\n            parentitem.ItemId AS ParentItemId,\r\n            parentitem.itemCode AS ParentItemCode,\r\n            parentitem.itemName AS ParentItemName,\r\n            parentitem.THUMBNAIL as ParentThumbNail,\r\n\r\n            CASE\r\n              WHEN bomdetailparent.bomid = -1 THEN 0\r\n              ELSE bomparentversion.productionqty\r\n            END                                                                   AS BOMDetailParentItemQuantity,\r\n            bomdetailparent.ProductionStage AS BomDetailParentProductionStage,\r\n            -1                                                                    AS SKUId,\r\n            'NONE'                                                                AS SKUCode,\r\n            'NONE'                                                                AS SKUName,\r\n\r\n            CASE\r\n              WHEN @ouid = -1 THEN\r\n                CASE\r\n                  WHEN parentitem.IsMakeOrBuy = 0 THEN 'M'\r\n                  ELSE 'B'\r\n                END\r\n              ELSE\r\n                CASE\r\n                  WHEN bomdetailparentitemou.IsMakeOrBuy = 0 THEN 'M'\r\n                  ELSE 'B'\r\n                END\r\n            END                                                                   AS MakeOrBuy,\r\n            CASE\r\n              WHEN @ouid = -1 THEN\r\n                CASE\r\n                  WHEN parentitem.ItemOrTemplate = 0 THEN 'I'\r\n                  ELSE 'T'\r\n                END\r\n              ELSE\r\n                CASE\r\n                  WHEN bomdetailparentitemou.ItemOrTemplate = 0 THEN 'I'\r\n                  ELSE 'T'\r\n                END\r\n            END                                                                   AS ItemOrTemplate,\r\n            Parentuom.UOMName AS ParentUomName,\r\n            bom.ProductionQty AS ProductionQuantity\r\n            FROM   Mbom bom,\r\n            mbomdetail bomdetail,\r\n            Mitem BOMProductionItem,\r\n            muom BOMUOM,\r\n            Mitem BOMDetailItem,\r\n            Mprocess BOMDetailProcess,\r\n            Msku BOMDetailSku,\r\n            mitemcategory BOMDetailCategory,\r\n            mitemsubcategory BOMDetailSubcategory,\r\n            mitemgroup BOMDetailgroup,\r\n            muom bomdetailuom,\r\n            mItemOU bomdetailitemou,\r\n            mBOMDetail bomdetailparent,\r\n            mBOM bomparentversion,\r\n            mItem parentitem,\r\n            MUOM PARENTUOM,\r\n            mItemOU bomdetailparentitemou\r\n            WHERE  1 = 1\r\n            AND bom.bomid = bomdetail.bomid\r\n            AND bom.productionitemid = BOMProductionItem.itemid\r\n            AND BOMProductionItem.stockuomid = bomuom.uomid\r\n            AND BomdetailItem.itemid = bomdetail.itemid\r\n            AND BomdetailSKU.skuid = bomdetail.skuid\r\n            AND Bomdetailcategory.itemcategoryid = bomdetail.categoryid\r\n            AND Bomdetailsubcategory.itemsubcategoryid = bomdetail.subcategoryid\r\n            AND Bomdetailgroup.itemgroupid = bomdetail.ITEMGROUPID\r\n            AND BOMDetailProcess.processid = bomdetail.processid\r\n            AND bomdetailuom.uomid = bomdetail.UOMID \r\n            AND bomdetailparent.BOMLINEID = bomdetail.PARENTBOMLINEID\r\n            AND bomdetailparent.bomid = bomparentversion.bomid\r\n            AND bomparentversion.PRODUCTIONITEMID = parentitem.itemid\r\n            AND PARENTITEM.STOCKUOMID = PARENTUOM.UOMID\r\n\r\n\r\n            AND bomdetailitemou.ouid = @ouid\r\n            AND ((@ouid<> -1\r\n                    AND bomdetailitemou.itemid = bomdetail.itemid)\r\n                   OR(@ouid = -1) )\r\n            AND bomdetailparentitemou.ouid = @ouid\r\n            AND ((@ouid<> -1\r\n                    AND bomdetailparentitemou.itemid = parentitem.itemid)\r\n                   OR(@ouid = -1) )\r\n";


                     

                        // Each call returns the new text that the next step works on: first the
                        // request criteria are applied, then the login's UserCriteriaDTO.
                        query = ApplyForGetBOMDetailsNew(query, CriteriaDTO, LoginDTO);
                        query = ApplyForGetBOMDetailsNew(query, LoginDTO.UserCriteriaDTO, LoginDTO);


                        // Invariant formatting keeps "." as the decimal mark, so 2.5 is written as
                        // 2.5 and not as 2,5, which would change the SQL arithmetic. This is plain
                        // text replacement, so every @quantityforbom token, including any added by
                        // the helpers above, gets the number.
                        query = query.Replace("@quantityforbom", QuantityForBOM.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        // Substituted after the criteria helpers, so any @ouid the helpers added
                        // is filled as well; the -1 checks in the SELECT depend on this value.
                        query = query.Replace("@ouid", LoginDTO.WorkOUId.ToString());
                        // A parent's LevelCode is a prefix of its children's codes, so sorting by
                        // code as text lists each parent before its descendants.
                        query = query + " ORDER BY bomdetail.levelcode";
                        


                        // Rows are read into BOMItemDetailNewDTO and then copied field by field
                        // into the DTO type this method returns.
                        List<BOMItemDetailNewDTO> items = GenericFrameDAL.ExceuteSelectQuery<BOMItemDetailNewDTO>(query, LoginDTO, FirstNumber, MaxResult);


                        // The loop keeps the row order from the SQL ORDER BY; it converts the
                        // numeric columns to the target property types.
                        for (int i = 0; i < items.Count; i++)
                        {

                            BOMItemDetailDTO entity = new BOMItemDetailDTO();

                            entity.BOMId = items[i].BOMId;
                            entity.BOMVersionName = items[i].BOMVersionName;
                            entity.FromDate = items[i].FromDate;
                            entity.ToDate = items[i].ToDate;
                            entity.ItemId = items[i].ItemId;
                            entity.ItemCode = items[i].ItemCode;
                            entity.ItemName = items[i].ItemName;
                            entity.ThumbNail = items[i].ThumbNail;
                            entity.ItemUOMId = items[i].ItemUOMId;
                            entity.ItemUOMName = items[i].ItemUOMName;
                            // Convert.ToInt16 throws OverflowException for a serial number above
                            // 32767, and that exception reaches the outer rethrow.
                            entity.SlNo = Convert.ToInt16(items[i].SlNo);
                            entity.ProductionStage = items[i].ProductionStage;
                            entity.ProductionStep = (items[i].ProductionStep);
                            entity.ProcessId = items[i].ProcessId;
                            entity.ProcessName = items[i].ProcessName;
                            entity.DetailItemId = items[i].DetailItemId;
                            entity.DetailItemCode = items[i].DetailItemCode;
                            entity.DetailItemName = items[i].DetailItemName;
                            entity.DetailThumbNail = items[i].DetailThumbNail;
                            // Convert.ToByte accepts only 0 through 255; a larger tolerance type,
                            // free flag, make-or-buy, item-or-template or decimals value throws
                            // OverflowException.
                            entity.DetailItemTolleranceType = Convert.ToByte(items[i].DetailItemTolleranceType);
                            entity.DetailItemTolleranceValue = Convert.ToDouble(items[i].DetailItemTolleranceValue);
                            entity.DetailItemIsFreeApplicable = Convert.ToByte(items[i].DetailItemIsFreeApplicable);
                            entity.DetailItemLowLevelCode = Convert.ToDouble(items[i].DetailItemLowLevelCode);
                            entity.DetailItemMakeOrBuy = Convert.ToByte(items[i].DetailItemMakeOrBuy);
                            entity.DetailItemOrTemplate = Convert.ToByte(items[i].DetailItemOrTemplate);
                            entity.BomDetailProductionStage = items[i].BomDetailProductionStage;
                            entity.BomDetailSKUId = items[i].BomDetailSKUId;
                            entity.BomDetailSKUCode = items[i].BomDetailSKUCode;
                            entity.BomDetailSKUName = items[i].BomDetailSKUName;
                            // The SQL takes Stage from bomdetail.BOMLEVEL and converts it here to
                            // an int.
                            entity.Stage = Convert.ToInt32(items[i].Stage);
                            entity.Code = items[i].Code;
                            entity.MaterialType = items[i].MaterialType;
                            entity.CategoryId = items[i].CategoryId;
                            entity.CategoryCode = items[i].CategoryCode;
                            entity.CategoryName = items[i].CategoryName;
                            entity.SubCategoryId = items[i].SubCategoryId;
                            entity.SubCategoryCode = items[i].SubCategoryCode;
                            entity.SubCategoryName = items[i].SubCategoryName;
                            entity.ItemGroupId = items[i].ItemGroupId;
                            entity.ItemGroupCode = items[i].ItemGroupCode;
                            entity.ItemGroupName = items[i].ItemGroupName;
                            entity.UOMId = items[i].UOMId;
                            entity.UOMName = items[i].UOMName;
                            entity.UOMDecimals = Convert.ToByte(items[i].UOMDecimals);
                            entity.BOMDetailId = items[i].BOMDetailId;
                            entity.IOTypeName = items[i].IOTypeName;
                            entity.BOMQuantity = Convert.ToDouble(items[i].BOMQuantity);
                            entity.BOMDetailItemQuantity = Convert.ToDouble(items[i].BOMDetailItemQuantity);
                            entity.RequiredQuantity = Convert.ToDouble(items[i].RequiredQuantity);
                            entity.Parent = items[i].Parent;
                            entity.ParentItemId = items[i].ParentItemId;
                            entity.ParentItemCode = items[i].ParentItemCode;
                            entity.ParentItemName = items[i].ParentItemName;
                            entity.ParentThumbNail = items[i].ParentThumbNail;
                            // The SQL sets this to 0 when the parent line's bomid is -1; otherwise
                            // it uses the production quantity of the parent's BOM version.
                            entity.BOMDetailParentItemQuantity = Convert.ToDouble(items[i].BOMDetailParentItemQuantity);
                            entity.BomDetailParentProductionStage = items[i].BomDetailParentProductionStage;
                            entity.SKUId = items[i].SKUId;
                            entity.SKUCode = items[i].SKUCode;
                            entity.SKUName = items[i].SKUName;
                            entity.MakeOrBuy = items[i].MakeOrBuy;
                            entity.ItemOrTemplate = items[i].ItemOrTemplate;
                            entity.ParentUomName = items[i].ParentUomName;
                            // Both ProductionQuaty and ProductionQuantity get the same production
                            // quantity, so consumers reading either name see one value.
                            entity.ProductionQuaty = Convert.ToDouble(items[i].ProductionQuantity );
                            entity.ProductionQuantity = Convert.ToDouble(items[i].ProductionQuantity);

                            // Rows keep the order set by the SQL ORDER BY, which places each
                            // parent before its descendants.
                            BOMItemDetailDTOList.Add(entity);
                            
                        }

                    }
                        

                    // Type 0 expands one BOM through the FNBOM table function and adds item,
                    // make-or-buy and SKU details to each row.
                    if (BOMType == CONST_BOMTYPEIFHRMS)
                    {
                        // Created before the BOMId check, so a failed check throws while this
                        // object exists and Commit is never reached.
                        genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                        // Only 0 is rejected; the default -1 from a missing bomid passes and
                        // reaches FNBOM.
                        if (BOMId == 0)
                        {
                            throw new NotFoundException(ExceptionMessages.UNID0140);
                        }
                        // FNBOM rows are joined to MITEM twice: b by parent item code for
                        // ItemOrTemplate, and c by child item id for ChildMakeOrBuy. msku supplies
                        // the SKU code and name. The date argument to FNBOM comes from the BOM's
                        // own todate through a subquery on :bomid, so both :bomid tokens get the
                        // same id.
                        query = @"select   
             a.ParentItemCode as ParentItemCode,   
            a.ParentItemName as ParentItemName,   
            case when b.ITEMORTEMPLATE=0then 'I' ELSE 'T' END as ItemOrTemplate, 
            a.DetailItemId  as DetailItemId,   
            a.DetailItemCode as DetailItemCode,   
            a.DetailItemName as DetailItemName,   
            a.BomDetailProductionStage as BomDetailProductionStage,   
            a.DetailIorT as DetailIorT,  
            a.MakeOrBuy as  MakeOrBuy,   
            a.IOTypeName as  IOTypeName,  
            a.Quantity as Quantity,   
            a.UOMId as UOMId,   
            a.UOMName as UOMName,   
            a.ITEMId as ItemId,   
            a.ITEMCode as ItemCode,   
            a.ITEMNAME as ItemName, 
            a.ChildItemOrTemplate as   ChildItemOrTemplate, 
            -- a.LevelCode as LevelCode, 
             a.MainSlno as MainSlno, 
             a.SLNO as DetailSlno, 
             a.level as Level, 
             case when c.ISMAKEORBUY=0 then 'M' else 'B' end as ChildMakeOrBuy,   


             a.PerProductionQuantity as PerProductionQuantity, 
             a.RequiredProductionQuantity as RequiredProductionQuantity, 
             a.WastePercentage as WastePercentage, 
             a.NetQuantity as NetQuantity, 
             a.AdjustQuantity as AdjustQuantity ,

             a.SKUId as SKUId,
            sku.SKUCODE as SKUCode,
            sku.SKUName as SKUName
            --from FNBOM(:bomid,':todate')a, MITEM b,Mitem c,msku sku
             from FNBOM(:bomid,(select todate from mbom where bomid=:bomid))a, MITEM b,Mitem c,msku sku

            where  a.ParentItemCode=b.ITEMCODE   and sku.skuid=a.SKUId   
             and a.ITEMId=C.itemId 
";

                        // Both passes use the assembly-and-stores helper: first with the request
                        // criteria, then with the login's user criteria.
                        query = ApplyForGetBOMDetailsAssemblyAndStores(query, CriteriaDTO, LoginDTO);
                        query = ApplyForGetBOMDetailsAssemblyAndStores(query, LoginDTO.UserCriteriaDTO, LoginDTO);


                        // Names and values are matched by position: bomid takes BOMId and todate
                        // takes periodtoDate.
                        string[] fieldNames = { "bomid", "todate" };
                        object[] values1 = { BOMId, periodtoDate };
                        // The verbatim SQL ends in a newline, so the appended clause starts on its
                        // own line; this depends on the helpers also leaving whitespace at the
                        // end. The five sort keys group rows by stage, then by level code and
                        // serial numbers.
                        query = query + "order by a.BomDetailProductionStage,a.LevelCode,a.MainSlno,a.SLNO,a.level";
                        // Substitution runs after ORDER BY is appended, but the ORDER BY contains
                        // no tokens, so the order of these two steps does not change the result.
                        query = commonFunction.ChangedByNamedParam(query, fieldNames, values1);
                        BOMItemDetailDTOList = genericLazyLoadingFrameDAL.ExceuteSelectQuery<BOMItemDetailDTO>(query, LoginDTO, FirstNumber, MaxResult);
                        // Commit runs only after the select has completed; an exception before it
                        // skips the commit.
                        genericLazyLoadingFrameDAL.Commit();

                    }

                    // Type 1 sums FNBOM quantities per resulting detail item, stage, IO type and
                    // unit for one BOM, and adds the BOM's production quantity, dates and version.
                    if (BOMType == CONST_BOMTYPEMGIF)
                    {

                        // Same check as type 0: only a bomid given as 0 is rejected.
                        if (BOMId == 0)
                        {
                            throw new NotFoundException(ExceptionMessages.UNID0140);
                        }


                        // Template lines resolve to their child item only when the child is an
                        // item ('I'); otherwise the id becomes 0. The first WHERE CASE drops rows
                        // whose resolved id is 0, and c.itemid must match the id the SELECT shows,
                        // so c supplies that item's make-or-buy. Because of GROUP BY, repeated
                        // lines of one item and stage add up; for example, two FNBOM rows with
                        // quantities 2 and 3 become one row with 5. Every non-aggregated SELECT
                        // expression is repeated in GROUP BY, so a new SELECT column must be added
                        // there as well.
                        query = @"select             
            a.ParentItemCode as ParentItemCode,   
             a.ParentItemName as ParentItemName,   
             case when b.ITEMORTEMPLATE=0then 'I' ELSE 'T' END as ItemOrTemplate, 
             --CASE when  a.DetailIorT ='T' then a.ITEMId else  case when a.ChildItemOrTemplate='I' then a.ItemId else 0     end end   AS   DetailItemId,
             --CASE when  a.DetailIorT ='T' then a.ItemCode else case when a.ChildItemOrTemplate='I' then a.ItemCode else '' end  end  AS   DetailItemCode,
             --CASE when  a.DetailIorT ='T' then a.ItemName else case when a.ChildItemOrTemplate='I' then a.ItemName else '' end end   as    DetailItemName,  

             CASE when  a.DetailIorT ='T' then  case when a.ChildItemOrTemplate='I' then a.ItemId   else 0  end  else  a.itemId    end   AS   DetailItemId,
             CASE when  a.DetailIorT ='T' then  case when a.ChildItemOrTemplate='I' then a.ItemCode else '' end  else  a.itemcode  end   As DetailItemCode,
             CASE when  a.DetailIorT ='T' then  case when a.ChildItemOrTemplate='I' then a.ItemName else '' end  else  a.ItemName  end   As    DetailItemName,  


             a.BomDetailProductionStage as BomDetailProductionStage,   
             'I' as DetailIorT,  
             --a.MakeOrBuy as  MakeOrBuy,   
              case when c.ISMAKEORBUY=0 then 'M' else 'B' end as MakeOrBuy,   

             a.IOTypeName as  IOTypeName,   
             sum(a.Quantity) as Quantity,   
             a.UOMId as UOMId,   
             a.UOMName as UOMName
             ,bom.PRODUCTIONQTY as ProductionQty
             ,bom.Fromdate as FromDate
             ,bom.Todate as ToDate
             ,bom.VersionName as BOMVersionName
             from FNBOM(:bomid,':todate')a, MITEM b,Mitem C  ,MBOM bom  
             where  a.ParentItemCode=b.ITEMCODE
             and a.BOMId=bom.BOMID 
             and  CASE when  a.DetailIorT ='T' then a.ITEMId else  case when a.ChildItemOrTemplate='I' then a.ItemId else 0     end end<>0
              and c.itemid=CASE when  a.DetailIorT ='T' then  case when a.ChildItemOrTemplate='I' then a.ItemId   else 0  end  else  a.itemId    end

             group by 
               a.ParentItemCode ,
             a.ParentItemName ,
             case when b.ITEMORTEMPLATE=0then 'I' ELSE 'T' END ,
             --CASE when  a.DetailIorT ='T' then a.ITEMId else  case when a.ChildItemOrTemplate='I' then a.ItemId else 0     end end,
             --CASE when  a.DetailIorT ='T' then a.ItemCode else case when a.ChildItemOrTemplate='I' then a.ItemCode else '' end  end,
             --CASE when  a.DetailIorT ='T' then a.ItemName else case when a.ChildItemOrTemplate='I' then a.ItemName else '' end end ,  

             CASE when  a.DetailIorT ='T' then  case when a.ChildItemOrTemplate='I' then a.ItemId   else 0  end  else  a.itemId    end  ,
             CASE when  a.DetailIorT ='T' then  case when a.ChildItemOrTemplate='I' then a.ItemCode else '' end  else  a.itemcode  end  ,
             CASE when  a.DetailIorT ='T' then  case when a.ChildItemOrTemplate='I' then a.ItemName else '' end  else  a.ItemName  end  ,  



             a.BomDetailProductionStage ,
             --a.DetailIorT ,
             --a.MakeOrBuy ,
             c.ISMAKEORBUY ,
             a.IOTypeName ,
             a.UOMId ,
             a.UOMName 
             ,bom.PRODUCTIONQTY,bom.Fromdate,bom.Todate,bom.VersionName
                order by a.BomDetailProductionStage
";


                        // Here :todate sits inside quotes in the SQL, so periodtoDate, for example
                        // the default 9999-12-31, becomes a string literal passed to FNBOM.
                        string[] fieldNames = { "bomid", "todate" };
                        object[] values1 = { BOMId, periodtoDate };
                        query = commonFunction.ChangedByNamedParam(query, fieldNames, values1);
                        // Runs through the non-lazy DAL with paging and no commit.
                        BOMItemDetailDTOList = GenericFrameDAL.ExceuteSelectQuery<BOMItemDetailDTO>(query, LoginDTO, FirstNumber, MaxResult);//Function FNBOM

                    }


                    // Type 2 does not check BOMId: it reads FNALLBOM() for all BOMs and keeps only
                    // detail lines at BOMLEVEL 0 whose item matches the function row.
                    if (BOMType == CONST_BOMTYPEAPF)
                    {
                        // The MBOMDETAIL join is on BOMID and ITEMID, which is what supplies
                        // DefaultLocationType and allows sorting by bomdetail.SLNO. b holds the
                        // parent item and c the detail item, each giving drawing and revision
                        // numbers. The :replacefield token takes the date filter built below.
                        query = @"select  
             a.ParentItemCode as ParentItemCode,    
             a.ParentItemName as ParentItemName,    
             bom.BOMCODE as BOMCode,  
               bom.BOMNAME as BOMName,  
               bom.BOMID as BOMId, 
             case when b.ITEMORTEMPLATE=0then 'I' ELSE 'T' END as ItemOrTemplate, 
             A.VersionName as VersionName,
             a.itemId       AS   DetailItemId, 
             a.itemcode     As   DetailItemCode, 
             a.ItemName     As   DetailItemName,  
             a.PRODUCTIONSTAGE as BomDetailProductionStage,   
             bomdetail.DEFAULTLOCATIONTYPE as DefaultLocationType, 
             'I' as DetailIorT,   
              a.MakeOrBuy as MakeOrBuy,    
             a.IOTypeName as  IOTypeName,  
             sum(a.Quantity) as Quantity,   
             a.UOMId as UOMId,    
             a.UOMName as UOMName 
             ,a.Fromdate as FromDate
             ,a.Todate as ToDate
             ,bom.PRODUCTIONQTY as ProductionQty,
             b.DRAWINGNUMBER as ParentItemDrawingNumber,
             b.DRAWINGREVISIONNUMBER as ParentItemRevisionNumber,
             c.DRAWINGNUMBER as DetailItemDrawingNumber,
             c.DRAWINGREVISIONNUMBER as DetailItemRevisionNumber
             from FNALLBOM() a, MITEM b
             ,MBOM bom
             ,MBOMDETAIL bomdetail,MITEM C
             where  a.ParentItemCode=b.ITEMCODE 
             --   and  a.bomid=-1399103003
             and a.BOMID = bom.BOMID
             and a.BOMID=bomdetail.BOMID

             --Extra condtion added by Jordan on 20th march 2019 since Casey Added MBOMDETAIL SO we need to map other condtion also 
            and a.ITEMID=bomdetail.ITEMID
            AND a.ITEMID = C.ITEMID
            and bomdetail.BOMLEVEL=0

              :replacefield
";

                        // Unlike most branches, only the request criteria are applied here; the
                        // login's user criteria are not passed to ApplyBomForAllLevel.
                        query = ApplyBomForAllLevel(query, CriteriaDTO, LoginDTO);

                        string replacefield = "";

                        // periodtoDate starts as 9999-12-31 and is otherwise set from a formatted
                        // date, so it is never empty here and the validity filter is always added.
                        // The filter keeps BOM versions whose Fromdate to todate range contains
                        // that date; with the default it keeps versions whose todate is on or
                        // after 9999-12-31.
                        if (periodtoDate != "")
                        {
                            replacefield = " and a.Fromdate<='" + periodtoDate + "' and a.todate>='" + periodtoDate + "'";
                        }
                        string[] fieldNames = { "replacefield" };
                        object[] values1 = { replacefield };
                        // The only token in this text is :replacefield; it is filled before GROUP
                        // BY is appended.
                        query = commonFunction.ChangedByNamedParam(query, fieldNames, values1);

                        // Lists every non-aggregated SELECT column, plus bomdetail.SLNO and
                        // a.BOMID, which are needed for the ORDER BY. Output is sorted by parent
                        // item, BOM, version and detail serial number.
                        string query3 = @"group by  
            a.ParentItemCode , 
            a.ParentItemName , 
            case when b.ITEMORTEMPLATE=0then 'I' ELSE 'T' END ,     
            a.itemId      , 
            a.itemcode    , 
            a.ItemName     ,  
            a.PRODUCTIONSTAGE  , 
            a.MAKEORBUY , 
            a.IOTypeName , 
            a.UOMId , 
            a.UOMName , A.VersionName
            ,a.Fromdate,a.Todate,bom.PRODUCTIONQTY,bom.BOMID,bom.BOMCODE,bom.BOMNAME,bomdetail.DEFAULTLOCATIONTYPE,bomdetail.SLNO,a.BOMID,b.DrawingNumber,b.DrawingRevisionNumber,c.DrawingNumber,c.DrawingRevisionNumber
            order by a.ParentItemCode,a.BOMID,a.versionName,bomdetail.SLNO";
                        query = query + " " + query3;

                        BOMItemDetailDTOList = GenericFrameDAL.ExceuteSelectQuery<BOMItemDetailDTO>(query, LoginDTO, FirstNumber, MaxResult);
                    }

                    // Type 5 explodes one BOM through FNBOMOWO, which also takes the working OU,
                    // and adds make-or-buy and SKU details to each row.
                    if (BOMType == CONST_BOMTYPEBOMNODEEXPLODE)
                    {
                        genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                        if (BOMId == 0)
                        {
                            throw new NotFoundException(ExceptionMessages.UNID0140);
                        }

                        // c is the child item, which gives ChildMakeOrBuy, and sku gives the SKU
                        // code and name. The quantity columns, from per-production quantity
                        // through TotalFinalQuantity and BomHeadQuantity, are passed on as
                        // FNBOMOWO returns them.
                        query = @"select             
            a.IOTypeName as  IOTypeName,  
            a.Quantity as Quantity,   
            a.UOMId as UOMId,   
            a.UOMName as UOMName,   
            a.ITEMId as ItemId,   
            a.ITEMCode as ItemCode,   
            a.ITEMNAME as ItemName, 
            a.ChildItemOrTemplate as   ChildItemOrTemplate,       
             case when c.ISMAKEORBUY=0 then 'M' else 'B' end as ChildMakeOrBuy,   
              a.level as Level, 
             a.PerProductionQuantity as PerProductionQuantity, 
             a.RequiredProductionQuantity as RequiredProductionQuantity, 
             a.WastePercentage as WastePercentage, 
             a.NetQuantity as NetQuantity, 
             a.AdjustQuantity as AdjustQuantity ,
             a.FINALQUANTITY as FinalProductionQuantity, 
             a.SKUId as SKUId,
            sku.SKUCODE as SKUCode,
            sku.SKUName as SKUName,
            a.UOMNOOFDECIMALS as UomNoOfDecimal,
            a.TOTALFINALQUANTITY as TotalFinalQuantity,
            a.BOMHEADQUANTITY as BomHeadQuantity

            from FNBOMOWO(:bomid,':todate',:ouid)a,Mitem c,msku sku
            where  1=1   and sku.skuid=a.SKUId   
             and a.ITEMId=C.itemId
";

                        query = ApplyForGetBOMDetailsAssemblyAndStores(query, CriteriaDTO, LoginDTO);
                        query = ApplyForGetBOMDetailsAssemblyAndStores(query, LoginDTO.UserCriteriaDTO, LoginDTO);


                        // Three positional pairs: bomid with BOMId, todate with periodtoDate,
                        // which goes inside the quoted ':todate', and ouid with the login's
                        // WorkOUId.
                        string[] fieldNames = { "bomid", "todate", "ouid" };
                        object[] values1 = { BOMId, periodtoDate, LoginDTO.WorkOUId };
                        // Rows are sorted only by production stage, so the order within a stage is
                        // whatever the database returns.
                        query = query + "order by a.BOMDETAILPRODUCTIONSTAGE";
                        query = commonFunction.ChangedByNamedParam(query, fieldNames, values1);
                        BOMItemDetailDTOList = genericLazyLoadingFrameDAL.ExceuteSelectQuery<BOMItemDetailDTO>(query, LoginDTO, FirstNumber, MaxResult);

                        // As in type 0, Commit runs only after a select that succeeds.
                        genericLazyLoadingFrameDAL.Commit();
                    }

                    // Type 3 lists a BOM's detail lines with the stock held in one store, and
                    // scales each line by the requested quantity.
                    if (BOMType == CONST_BOMTYPEASSEMBLYANDSTORES)
                    {
                        // The checks run in this order: bomid, then store, then quantity. A
                        // request missing several of them reports only the first that fails.
                        if (BOMId == 0)
                        {
                            throw new NotFoundException(ExceptionMessages.UNID0140);
                        }

                        if (storeid == 0)
                        {
                            throw new NotFoundException("Store is required for getting record");

                        }

                        // Any nonzero quantity passes, including a negative one other than -1; -1
                        // was already changed to 1 above.
                        if (QuantityForBOM == 0)
                        {
                            throw new NotFoundException("Quantity is required for getting record");

                        }

                        // Stock comes from TSTOCKPOSITION through a left join on the line's item,
                        // its SKU, :storeid and :ouid, so lines with no stock row count 0 through
                        // isnull. Each row is matched to its parent line by level-code prefix, the
                        // same rule the node explosion uses. RequiredQuantity is FINALQUANTITY
                        // times :quantityforbom; for example, 3 * 5 = 15 for one line. The detail
                        // item must also have an MITEMOU row for :ouid.
                        query = @"SELECT        bom4_.BOMID                   AS BOMId, 
                  bom4_.VERSIONNAME                     AS BOMVersionName, 
                  bom4_.FROMDATE                        AS FromDate, 
                  bom4_.TODATE                          AS ToDate, 
                  bom4_.PRODUCTIONITEMID                AS ItemId, 
                  item5_.ITEMCODE                       AS ItemCode, 
                  item5_.ITEMNAME                       AS ItemName, 
                  item5_.PURCHASEUOMID                  AS ItemUOMId, 
                  uom9_.UOMNAME                         AS ItemUOMName, 
                  bomdetail0_.PROCESSID                 AS ProcessId, 
                  process10_.PROCESSNAME                AS ProcessName, 
                  bomdetail0_.ITEMID                    AS DetailItemId, 
                  item11_.ITEMCODE                      AS DetailItemCode, 
                  item11_.ITEMNAME                      AS DetailItemName, 
                  item11_.TOLLERANCETYPE                AS DetailItemTolleranceType, 
                  item11_.BOMTOLLERANCEVALUE               AS DetailItemTolleranceValue,               
                  item11_.ISFREEAPPLICABLE              AS DetailItemIsFreeApplicable, 
                  item11_.LOWESTLEVELINBOM              AS DetailItemLowLevelCode, 
                  item11_.ISMAKEORBUY                   AS DetailItemMakeOrBuy, 
                  item11_.ITEMORTEMPLATE                AS DetailItemOrTemplate, 
                  bomdetail0_.SKUID                     AS BomDetailSKUId, 
                  sku19_.SKUCODE                        AS BomDetailSKUCode, 
                  sku19_.SKUNAME                        AS BomDetailSKUName 
                  ,CASE bomdetail0_.MATERIALTYPE 
                    WHEN 0 THEN 'ITEM' 
                    WHEN 1 THEN 'CATEGORY' 
                    WHEN 2 THEN 'SUBCATEGORY' 
                    WHEN 3 THEN 'ITEMGROUP' 
                  END                                   AS MaterialType, 
                  bomdetail0_.CATEGORYID                AS CategoryId, 
                  itemcatego21_.ITEMCATEGORYCODE        AS CategoryCode, 
                  itemcatego21_.ITEMCATEGORYNAME        AS CategoryName, 
                  bomdetail0_.SUBCATEGORYID             AS SubCategoryId, 
                  itemsubcat23_.ITEMSUBCATEGORYCODE     AS SubCategoryCode, 
                  itemsubcat23_.ITEMSUBCATEGORYNAME     AS SubCategoryName, 
                  bomdetail0_.ITEMGROUPID               AS ItemGroupId, 
                  itemgroup25_.ITEMGROUPCODE            AS ItemGroupCode, 
                  itemgroup25_.ITEMGROUPNAME            AS ItemGroupName, 
                  bomdetail0_.UOMID                     AS UOMId, 
                  uom27_.UOMNAME                        AS UOMName, 
                  uom27_.NOOFDECIMALS                   AS UOMDecimals, 
                  sum(bom4_.REQUIREDPRODUCTIONQUANTITY)      AS BOMQuantity, 
                  sum(bomdetail0_.FINALQUANTITY    )         AS BOMDetailItemQuantity, 
                  sum(bomdetail0_.FINALQUANTITY * :quantityforbom) AS RequiredQuantity, 
                  sum(isnull(pos.QUANTITY,0)) AS StockQuantity 


            FROM   MBOMDETAIL bomdetail0_, 
             MPROCESS process10_, 

            MITEM item11_ 
            left outer join   MSKU sku19_ on(1=1) 
            left outer join TSTOCKPOSITION pos on (item11_.itemid=sku19_.itemid and  pos.skuid=sku19_.skuid and  pos.storeid=:storeid and  pos.ouid=:ouid), 



             MITEMCATEGORY itemcatego21_, 
             MITEMSUBCATEGORY itemsubcat23_, 
             MITEMGROUP itemgroup25_, 
             MUOM uom27_, 
             MBOMDETAIL bomdetail1_, 
             MSKU sku29_, 
             MITEM item31_, 
             MUOM uom33_, 
             MITEM item2_, 
             MITEM item3_, 
             MBOM bom4_, 
             MITEM item5_, 
             MUOM uom9_ 
            ,MITEMOU itemou
            WHERE bomdetail0_.PROCESSID = process10_.PROCESSID
             AND bomdetail0_.ITEMID = item11_.ITEMID
             AND bomdetail0_.SKUID = sku19_.SKUID
             AND bomdetail0_.CATEGORYID = itemcatego21_.ITEMCATEGORYID
             AND bomdetail0_.SUBCATEGORYID = itemsubcat23_.ITEMSUBCATEGORYID
             AND bomdetail0_.ITEMGROUPID = itemgroup25_.ITEMGROUPID
             AND bomdetail0_.UOMID = uom27_.UOMID
             AND bomdetail1_.SKUID = sku29_.SKUID
             AND bomdetail1_.ITEMID = item31_.ITEMID
             AND bomdetail1_.UOMID = uom33_.UOMID
             AND bom4_.PRODUCTIONITEMID = item5_.ITEMID
             AND item5_.PURCHASEUOMID = uom9_.UOMID
             AND 1 = 1 
             AND bomdetail0_.BOMID = bomdetail1_.BOMID
             AND bomdetail1_.ITEMID = item2_.ITEMID
             and item11_.ITEMID= itemou.ITEMID
             and itemou.OUID=:ouid
             AND CASE
                   WHEN Len(bomdetail0_.LEVELCODE) > 3 THEN Substring(bomdetail0_.LEVELCODE, 1, Len(bomdetail0_.LEVELCODE) - 4)
                   ELSE '001' 
                 END = bomdetail1_.LEVELCODE
             AND bomdetail0_.BOMLEVEL > 0 
             AND bomdetail0_.ITEMID = item3_.ITEMID
             AND bom4_.BOMID = bomdetail0_.BOMID
            -- AND (bom4_.PRODUCTIONITEMID IN ( -1499999934 ) ) 
            -- AND(bom4_.BOMID IN ( -1999996423 ) )
";

                        // Only the request criteria are applied here, through ApplyBomTreeScreen;
                        // it runs before the named tokens are filled.
                        query = ApplyBomTreeScreen(query, CriteriaDTO, LoginDTO);


                        // Positional pairs: quantityforbom with QuantityForBOM, storeid with the
                        // parsed store, and ouid with the login's WorkOUId, which is used in both
                        // the stock join and the MITEMOU filter.
                        string[] fieldNames = { "quantityforbom", "storeid", "ouid" };
                        object[] values1 = { QuantityForBOM, storeid, LoginDTO.WorkOUId };
                        query = commonFunction.ChangedByNamedParam(query, fieldNames, values1);


                        // Groups by every non-aggregated SELECT column, and by PRODUCTIONSTEP as
                        // well, so lines of one item in different steps stay separate and their
                        // quantities are summed within each group.
                        string query3 = @"
group by  
            bom4_.BOMID                        ,
            bom4_.VERSIONNAME             ,
            bom4_.FROMDATE                ,
            bom4_.TODATE          ,
            bom4_.PRODUCTIONITEMID   ,
            item5_.ITEMCODE                      ,
            item5_.ITEMNAME                     ,
            item5_.PURCHASEUOMID                 ,
            uom9_.UOMNAME                        ,
            bomdetail0_.PRODUCTIONSTEP          ,
            bomdetail0_.PROCESSID               ,
            process10_.PROCESSNAME               ,
            bomdetail0_.ITEMID                   ,
            item11_.ITEMCODE                     ,
            item11_.ITEMNAME                     ,
            item11_.TOLLERANCETYPE               ,
            item11_.BOMTOLLERANCEVALUE               ,
            item11_.ISFREEAPPLICABLE             ,
            item11_.LOWESTLEVELINBOM             ,
            item11_.ISMAKEORBUY                  ,
            item11_.ITEMORTEMPLATE             ,
              bomdetail0_.SKUID                  ,
            sku19_.SKUCODE                      ,
            sku19_.SKUNAME               
            , CASE bomdetail0_.MATERIALTYPE
              WHEN 0 THEN 'ITEM'
              WHEN 1 THEN 'CATEGORY'
              WHEN 2 THEN 'SUBCATEGORY'
              WHEN 3 THEN 'ITEMGROUP'
            END                                 ,
            bomdetail0_.CATEGORYID               ,
            itemcatego21_.ITEMCATEGORYCODE        ,
            itemcatego21_.ITEMCATEGORYNAME        ,
            bomdetail0_.SUBCATEGORYID            ,
            itemsubcat23_.ITEMSUBCATEGORYCODE    ,
            itemsubcat23_.ITEMSUBCATEGORYNAME    ,
            bomdetail0_.ITEMGROUPID               ,
            itemgroup25_.ITEMGROUPCODE           ,
            itemgroup25_.ITEMGROUPNAME           , 
            bomdetail0_.UOMID                     ,
            uom27_.UOMNAME                        ,
            uom27_.NOOFDECIMALS
";

                        // With LoadWithStock 0, a line whose summed stock is 0 is dropped, while a
                        // line with stock 4 is kept.
                        if (LoadWithStock == 0)
                        {
                            query3 = query3 + @"
 having sum(isnull(pos.QUANTITY,0))>0";
                        }
                        // GROUP BY is appended after substitution, so its text is not scanned for
                        // tokens, and HAVING follows it.
                        query = query + query3;

                        // Read as BOMItemWiseExpandedTreeDTO, because this SELECT returns
                        // StockQuantity and lacks the parent and level columns of the other
                        // shapes.
                        IList<BOMItemWiseExpandedTreeDTO> items = GenericFrameDAL.ExceuteSelectQuery<BOMItemWiseExpandedTreeDTO>(query, LoginDTO, FirstNumber, MaxResult);

                        List<BOMItemDetailDTO> BOMItemDetailDTOListTemp = new List<BOMItemDetailDTO>();

                        // Each row is copied into a new BOMItemDetailDTO; parent, stage and code
                        // fields keep the DTO's defaults.
                        for (int i = 0; i < items.Count; i++)
                        {

                            BOMItemDetailDTO entity = new BOMItemDetailDTO();


                            entity.BOMId = items[i].BOMId;
                            entity.BOMVersionName = items[i].BOMVersionName;
                            entity.FromDate = items[i].FromDate;
                            entity.ToDate = items[i].ToDate;
                            entity.ItemId = items[i].ItemId;
                            entity.ItemCode = items[i].ItemCode;
                            entity.ItemName = items[i].ItemName;
                            entity.ItemUOMId = items[i].ItemUOMId;
                            entity.ItemUOMName = items[i].ItemUOMName;
                            entity.ProcessId = items[i].ProcessId;
                            entity.ProcessName = items[i].ProcessName;
                            entity.DetailItemId = items[i].DetailItemId;
                            entity.DetailItemCode = items[i].DetailItemCode;
                            entity.DetailItemName = items[i].DetailItemName;
                            entity.DetailItemTolleranceType = items[i].DetailItemTolleranceType;
                            entity.DetailItemTolleranceValue = Convert.ToDouble(items[i].DetailItemTolleranceValue);
                            entity.DetailItemIsFreeApplicable = items[i].DetailItemIsFreeApplicable;
                            entity.DetailItemLowLevelCode = Convert.ToDouble(items[i].DetailItemLowLevelCode);
                            entity.DetailItemMakeOrBuy = items[i].DetailItemMakeOrBuy;
                            entity.DetailItemOrTemplate = items[i].DetailItemOrTemplate;
                            entity.BomDetailSKUId = items[i].BomDetailSKUId;
                            entity.BomDetailSKUCode = items[i].BomDetailSKUCode;
                            entity.BomDetailSKUName = items[i].BomDetailSKUName;
                            entity.MaterialType = items[i].MaterialType;
                            entity.CategoryId = items[i].CategoryId;
                            entity.CategoryCode = items[i].CategoryCode;
                            entity.CategoryName = items[i].CategoryName;
                            entity.SubCategoryId = items[i].SubCategoryId;
                            entity.SubCategoryCode = items[i].SubCategoryCode;
                            entity.SubCategoryName = items[i].SubCategoryName;
                            entity.ItemGroupId = items[i].ItemGroupId;
                            entity.ItemGroupCode = items[i].ItemGroupCode;
                            entity.ItemGroupName = items[i].ItemGroupName;
                            entity.UOMId = items[i].UOMId;
                            entity.UOMName = items[i].UOMName;
                            entity.UOMName = items[i].UOMName;
                            entity.BOMQuantity = Convert.ToDouble(items[i].BOMQuantity);
                            entity.BOMDetailItemQuantity = Convert.ToDouble(items[i].BOMDetailItemQuantity);
                            entity.RequiredQuantity = Convert.ToDouble(items[i].RequiredQuantity);
                            // Summed stock for the chosen store and OU; it is 0 when no stock row
                            // matched.
                            entity.StockQuantity = Convert.ToDouble(items[i].StockQuantity);

                            BOMItemDetailDTOListTemp.Add(entity);

                        }

                        // The filled list replaces the empty one created at the start of the Count
                        // false path.
                        BOMItemDetailDTOList = BOMItemDetailDTOListTemp;

                    }


                    // Type 6 is the FNBOMOWO explosion used by type 5, with the BOM's production
                    // item added as FromItemId, FromItemCode and FromItemName, and each child
                    // item's BOMTYPE.
                    if (BOMType == CONST_BOMTYPEOWO)
                    {
                        genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                        if (BOMId == 0)
                        {
                            throw new NotFoundException(ExceptionMessages.UNID0140);
                        }

                        // :bomid appears twice, as the function argument and as the MBOM filter,
                        // and both are replaced by the same BOMId.
                        query = @"select   
            a.IOTypeName as  IOTypeName,  
            a.Quantity as Quantity,   
            a.UOMId as UOMId,   
            a.UOMName as UOMName,   
            a.ITEMId as ItemId,   
            a.ITEMCode as ItemCode,   
            a.ITEMNAME as ItemName, 
            a.ChildItemOrTemplate as   ChildItemOrTemplate, 
            case when c.ISMAKEORBUY=0 then 'M' else 'B' end as ChildMakeOrBuy,   
             a.level as Level, 
            a.PerProductionQuantity as PerProductionQuantity, 
            a.RequiredProductionQuantity as RequiredProductionQuantity, 
            a.WastePercentage as WastePercentage, 
            a.NetQuantity as NetQuantity, 
            a.AdjustQuantity as AdjustQuantity ,

            a.SKUId as SKUId,
            sku.SKUCODE as SKUCode,
            sku.SKUName as SKUName,
            bomitem.ITEMID as FromItemId,
            bomitem.ITEMCODE as FromItemCode,
            bomitem.ITEMNAME as FromItemName,
            c.BOMTYPE as ItemBomType
            from FNBOMOWO(:bomid,':todate',:ouid)a,Mitem c,msku sku,MBOM bom,MITEM bomitem
            where  1=1   and sku.skuid=a.SKUId   
            and a.ITEMId=C.itemId 
            and bom.BOMID=:bomid
            and bomitem.ITEMID=bom.PRODUCTIONITEMID
";

                        query = ApplyForGetBOMDetailsAssemblyAndStores(query, CriteriaDTO, LoginDTO);



                        query = ApplyForGetBOMDetailsAssemblyAndStores(query, LoginDTO.UserCriteriaDTO, LoginDTO);



                        string[] fieldNames = { "bomid", "todate", "ouid" };
                        object[] values1 = { BOMId, periodtoDate, LoginDTO.WorkOUId };
                        // Sorts by stage, item id and level; as in the other FNBOM branches, the
                        // text before the ORDER BY is expected to end in whitespace.
                        query = query + "order by a.BomDetailProductionStage,a.itemid,a.level";
                        query = commonFunction.ChangedByNamedParam(query, fieldNames, values1);
                        BOMItemDetailDTOList = genericLazyLoadingFrameDAL.ExceuteSelectQuery<BOMItemDetailDTO>(query, LoginDTO, FirstNumber, MaxResult);

                        // Commit follows the select, as in types 0 and 5.
                        genericLazyLoadingFrameDAL.Commit();
                    }


                    // Type 7 runs two statements in one lazy session: the first fills the
                    // temporary table #tempminprod, and the second reads it.
                    if (BOMType == CONST_BOMTYPESTOREWISE)
                    {

                        genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                        // Needs a nonzero ItemId; it is passed to substitution under the name
                        // itemid.
                        if (ItemId == 0)
                        {

                            throw new NotFoundException(ExceptionMessages.UNID0139);

                        }



                        // For each BOM, MaxProd is the smallest stock-to-per-production ratio over
                        // its lines at BOMLEVEL 0 to 2. Stock is the ledger sum, where
                        // stockposttype 0 adds goodquantity and 1 subtracts it. For example, lines
                        // with stock 10 per 4 and stock 6 per 2 give min(2.5, 3) = 2.5, and a line
                        // with zero stock makes the result 0. A line with no ledger rows yields
                        // NULL, which MIN ignores.
                        query = @"select
                    bom.BOMID as BOMId, 
                    bom.PRODUCTIONITEMID as ItemId, 
                    min (case when a.Quantity=0 then 0 else a.Quantity/bomdetail.PERPRODUCTIONQUANTITY end) as MaxProd
                    into #tempminprod
                    from 
                    MBOMDETAIL bomdetail 
                    left outer join 
                    (
                    select
                    a.itemid,
                    a.skuid,
                    sum(case when a.stockposttype in (0) then a.goodquantity else a.goodquantity*-1 end ) as Quantity
                    from
                    TSTOCKLEDGER a 
                    where 1=1
                    and a.OUID in(:ouid)
                    and a.stockposttype in (0,1)
                    :storerepalce
     
                    group by  a.itemid,a.skuid
                    ) a on (a.itemid=bomdetail.itemid and a.skuid=bomdetail.skuid ),
                    MITEMOU itemou, 
                     MBOMDETAIL bomdetail2, 
                    MITEMOU itemou2, 
                     MBOM bom, 
                     MITEM parentitem, 
                         MITEM detailitem, 
                     MITEMOU itemou3, 
                     MBOMDETAIL bomdetail3, 
                     MITEMOU itemou4, 
                     MBOMDETAIL bomdetail14, 
                     MBOM bom1, 
                     MBOM bom2 
                      where 1=1
                    and bom.PRODUCTIONITEMID = parentitem.ITEMID 

                    and bomdetail.ITEMID = detailitem.ITEMID
                     and bomdetail3.BOMID = bom2.BOMID
                     and 1 = 1 
                     and (
                       itemou3.OUID in (-1, :ouid)
                     ) 
                     and bomdetail.BOMID = bomdetail2.BOMID
                      and case when itemou3.ISMAKEORBUY = 0
                     and itemou4.ISMAKEORBUY = 0 then case when len(bomdetail.LEVELCODE)> 3 then substring(
                       bomdetail.LEVELCODE,
                       1,
                       len(bomdetail.LEVELCODE)-4
                     ) else '001' end else '001' end = bomdetail2.LEVELCODE
                     and bomdetail2.PARENTBOMLINEID = bomdetail3.BOMLINEID
                     and bom2.PRODUCTIONITEMID = itemou4.ITEMID
                     and(
                       itemou4.OUID in (-1, :ouid)
                     ) 
                     and bomdetail.BOMLEVEL > 0 

                     and bom.BOMID = bomdetail.BOMID
                     and bomdetail.ITEMID = itemou.ITEMID
                     and (
                       itemou.OUID in (-1, :ouid)
                     ) 
                     and bomdetail2.ITEMID = itemou2.ITEMID
                     and (
                       itemou2.OUID in (-1, :ouid)
                     ) 
                     and bomdetail14.BOMID = bom1.BOMID
                     and bomdetail14.BOMLINEID = bomdetail.PARENTBOMLINEID
                     and bom1.FROMDATE <= getdate()
                     and bom1.TODATE >= getdate()
                    and bomdetail.BOMLEVEL in (0,1,2)
";



                        // The same stock helper is applied to both statements, first with the
                        // request criteria and then with the user criteria, so both statements
                        // have the same filters.
                        query = ApplyForGetBOMDetailsStock(query, CriteriaDTO, LoginDTO);



                        query = ApplyForGetBOMDetailsStock(query, LoginDTO.UserCriteriaDTO, LoginDTO);


                        // Ends with one MaxProd row per BOM and production item; the temporary
                        // table has one row per BOM id.
                        query = query + "group by bom.BOMID ,bom.PRODUCTIONITEMID\r\n";

                        // These arrays are used again for the second statement. storerepalce puts
                        // the store fragment, or an empty string, in place of :storerepalce in the
                        // ledger subquery.
                        string[] fieldNames = { "bomid", "todate", "ouid", "itemid", "storeid", "storerepalce" };
                        object[] values1 = { BOMId, periodtoDate, LoginDTO.WorkOUId, ItemId, storeid, storereplace };
                        query = commonFunction.ChangedByNamedParam(query, fieldNames, values1);
                        // Runs as a non-select statement in the lazy session, so #tempminprod
                        // exists for the later select in that same session.
                        genericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO);




                        // The second statement joins #tempminprod on BOM id, with a left outer
                        // join, so BOMs with no MaxProd row still appear with a null value.
                        // StockValue is lastpurchaserate times stock; for example, 2.5 * 40 = 100.
                        // PendingInspection sums tpendingallocation for one fixed transaction
                        // class, and 0 is used when none exists. When @quantityforbom is not -1,
                        // BOMDetailItemQuantity is FINALQUANTITY times the quantity, for example
                        // 2.5 * 4 = 10, and ProductionQuaty is the quantity itself.
                        query = @"select 
               bom.BOMID as BOMId, 
            bom.VERSIONNAME as BOMVersionName, 
             bom.FROMDATE as FromDate, 
             bom.TODATE as ToDate, 
             bom.PRODUCTIONITEMID as ItemId, 
             parentitem.ITEMCODE as ItemCode, 
             parentitem.ITEMNAME as ItemName, 
             parentitem.PURCHASEUOMID as ItemUOMId, 
             uom.UOMNAME as ItemUOMName, 
             bomdetail.SLNO as SlNo, 
             bomdetail.PRODUCTIONSTAGE as ProductionStage, 
             bomdetail.PRODUCTIONSTEP as ProductionStep, 
             bomdetail.PROCESSID as ProcessId, 
             process.PROCESSNAME as ProcessName, 
             bomdetail.ITEMID as DetailItemId, 
             detailitem.ITEMCODE as DetailItemCode, 
             detailitem.ITEMNAME as DetailItemName, 
            ( detailitem.TOLLERANCETYPE ) as DetailItemTolleranceType, 
            cast( detailitem.TOLLERANCEVALUE as  DOUBLE PRECISION) as DetailItemTolleranceValue, 
             detailitem.ISFREEAPPLICABLE as DetailItemIsFreeApplicable, 
             detailitem.LOWESTLEVELINBOM as DetailItemLowLevelCode, 
             itemou.ISMAKEORBUY as DetailItemMakeOrBuy, 
             itemou.ITEMORTEMPLATE as DetailItemOrTemplate, 
             bomdetail.PRODUCTIONSTAGE as BomDetailProductionStage, 
             bomdetail.SKUID as BomDetailSKUId, 
            sku.SKUCODE as BomDetailSKUCode, 
             sku.SKUNAME as BomDetailSKUName, 
             bomdetail.BOMLEVEL as Stage, 
             bomdetail.LEVELCODE as Code, 
             case bomdetail.MATERIALTYPE when 0 then 'ITEM' when 1 then 'CATEGORY' when 2 then 'SUBCATEGORY' when 3 then 'ITEMGROUP' end as MaterialType, 
             bomdetail.CATEGORYID as CategoryId, 
             category.ITEMCATEGORYCODE as CategoryCode, 
             category.ITEMCATEGORYNAME as CategoryName, 
             bomdetail.SUBCATEGORYID as SubCategoryId, 
             subcategory.ITEMSUBCATEGORYCODE as SubCategoryCode, 
             subcategory.ITEMSUBCATEGORYNAME as SubCategoryName, 
             bomdetail.ITEMGROUPID as ItemGroupId, 
             itemgroup.ITEMGROUPCODE as ItemGroupCode, 
             itemgroup.ITEMGROUPNAME as ItemGroupName, 
             bomdetail.UOMID as UOMId,
             detailuom.UOMNAME as UOMName, 
             detailuom.NOOFDECIMALS as UOMDecimals, 
             bomdetail.BOMLINEID as BOMDetailId, 
             case bomdetail.IOTYPE when 0 then 'OUTPUT' when 1 then 'INPUT' when 2 then 'WASTE' end as IOTypeName, 

            CAST(bom.REQUIREDPRODUCTIONQUANTITY AS DOUBLE PRECISION) BOMQuantity, 
case when @quantityforbom=-1 then 
            CAST(  bomdetail.FINALQUANTITY as DOUBLE PRECISION) else  CAST(  bomdetail.FINALQUANTITY * @quantityforbom as DOUBLE PRECISION) end as BOMDetailItemQuantity, 
            cast (  bomdetail.PERPRODUCTIONQUANTITY * 1 as DOUBLE PRECISION) as RequiredQuantity, cast (a.Quantity AS DOUBLE PRECISION) as StockQuantity,cast (isnull(ins.pending,0) AS DOUBLE PRECISION) as PendingInspection,cast (detailitem.lastpurchaserate as double precision) as Rate,
            cast (detailitem.lastpurchaserate as double precision) * cast (a.Quantity AS DOUBLE PRECISION) as StockValue,

            temp.MaxProd as MaxProd,
             case when len(bomdetail.LEVELCODE)> 3 then substring(
               bomdetail.LEVELCODE, 
               1, 
               len(bomdetail.LEVELCODE)-4
             ) else '001' end as Parent, 
             item3.ITEMCODE as ParentItemCode, 
             item3.ITEMNAME as ParentItemName, 
            cast( bomdetail2.FINALQUANTITY as  DOUBLE PRECISION) as BOMDetailParentItemQuantity, 
             bomdetail2.PRODUCTIONSTAGE as ProductionStage, 
             bomdetail2.SKUID as SKUId, 
             sku2.SKUCODE as SKUCode, 
             sku2.SKUNAME as SKUName,
             case when itemou2.ISMAKEORBUY = 0 then 'M' else 'B' end as MakeOrBuy, 
             case when itemou2.ITEMORTEMPLATE = 0 then 'I' else 'T' end as ItemOrTemplate, 
             uom3.UOMNAME as ParentUomName, 
case when @quantityforbom=-1 then 
            cast(  bom.PRODUCTIONQTY as  DOUBLE PRECISION)  else cast(@quantityforbom as  DOUBLE PRECISION) end  as ProductionQuaty 
            from 
             MBOMDETAIL bomdetail 
            left outer join 
            (
            select
            a.itemid,

            sum(case when a.stockposttype in (0) then a.goodquantity else a.goodquantity*-1 end ) as Quantity
            from
            TSTOCKLEDGER a 
            where 1=1
              and a.OUID in(:ouid)
            and a.stockposttype in (0,1)
            :storerepalce

            group by  a.itemid
            ) a on (a.itemid=bomdetail.itemid )
            LEFT outer join (
            select SUM(a.QUANTITY ) as Pending,
            a.ITEMID as ItemId,
            a.SKUID as SKUId
            from tpendingallocation a,MBIZTRANSACTIONTYPE b
            where 1=1
            and a.BIZTRANSACTIONTYPEID =b.BIZTRANSACTIONTYPEID 
            and b.BIZTRANSACTIONCLASSID =-1799999910
            group by a.ITEMID,a.SKUID
            ) ins on (ins.ItemId =bomdetail .ItemId and ins.SKUId =bomdetail .SKUId ),
             MPROCESS process, 
             MITEM detailitem, 
             MSKU sku, 
             MITEMCATEGORY category, 
             MITEMSUBCATEGORY subcategory, 
             MITEMGROUP itemgroup, 
             MUOM detailuom, 
             MITEMOU itemou, 
             MBOMDETAIL bomdetail2, 
             MSKU sku2, 
             MUOM uom3, 
             MITEMOU itemou2, 
             MITEM item3, 
             MITEM item4, 
             MBOM bom 
            left outer join #tempminprod temp on (temp.BOMId=bom.bomid), 
             MITEM parentitem, 
             MUOM uom, 
             MITEMOU itemou3, 
             MBOMDETAIL bomdetail3, 
             MITEMOU itemou4, 
             MBOMDETAIL bomdetail14, 
             MBOM bom1, 
             MBOM bom2 
            where 
             bomdetail.PROCESSID = process.PROCESSID 
             and bomdetail.ITEMID = detailitem.ITEMID 
             and bomdetail.SKUID = sku.SKUID 
             and bomdetail.CATEGORYID = category.ITEMCATEGORYID 
             and bomdetail.SUBCATEGORYID = subcategory.ITEMSUBCATEGORYID 
             and bomdetail.ITEMGROUPID = itemgroup.ITEMGROUPID 
             and bomdetail.UOMID = detailuom.UOMID 
             and bomdetail2.SKUID = sku2.SKUID 
             and bomdetail2.UOMID = uom3.UOMID 
             and bom.PRODUCTIONITEMID = parentitem.ITEMID 
             and parentitem.PURCHASEUOMID = uom.UOMID 
             and bomdetail3.BOMID = bom2.BOMID 
             and 1 = 1 
             and item3.ITEMID = itemou3.ITEMID 
             and (
               itemou3.OUID in (-1, :ouid)
             ) 
             and bomdetail.BOMID = bomdetail2.BOMID 
             and bomdetail2.ITEMID = item3.ITEMID 
             and case when itemou3.ISMAKEORBUY = 0 
             and itemou4.ISMAKEORBUY = 0 then case when len(bomdetail.LEVELCODE)> 3 then substring(
               bomdetail.LEVELCODE, 
               1, 
               len(bomdetail.LEVELCODE)-4
             ) else '001' end else '001' end = bomdetail2.LEVELCODE 
             and bomdetail2.PARENTBOMLINEID = bomdetail3.BOMLINEID 
             and bom2.PRODUCTIONITEMID = itemou4.ITEMID 
             and (
               itemou4.OUID in (-1, :ouid)
             ) 
             and bomdetail.BOMLEVEL > 0 
             and bomdetail.ITEMID = item4.ITEMID 
             and bom.BOMID = bomdetail.BOMID 
             and bomdetail.ITEMID = itemou.ITEMID 
             and (
               itemou.OUID in (-1, :ouid)
             ) 
             and bomdetail2.ITEMID = itemou2.ITEMID 
             and (
               itemou2.OUID in (-1, :ouid)
             ) 
             and bomdetail14.BOMID = bom1.BOMID 
             and bomdetail14.BOMLINEID = bomdetail.PARENTBOMLINEID 
             and bom1.FROMDATE <= getdate() 
             and bom1.TODATE >= getdate() 
";

                        // Replaced before the criteria helpers run, so an @quantityforbom token
                        // added by a helper would not be filled.
                        query = query.Replace("@quantityforbom", QuantityForBOM.ToString(System.Globalization.CultureInfo.InvariantCulture));


                        query = ApplyForGetBOMDetailsStock(query, CriteriaDTO, LoginDTO);



                        query = ApplyForGetBOMDetailsStock(query, LoginDTO.UserCriteriaDTO, LoginDTO);


                        // Sorts by parent code, with top-level codes of 3 characters or fewer
                        // grouped under '0', and then by the line's own code.
                        query = query + "order by case when len(bomdetail.LEVELCODE)> 3 then substring(bomdetail.LEVELCODE, 1, len(bomdetail.LEVELCODE)-4) else '0' end, bomdetail.LEVELCODE";

                        // Uses the same name and value arrays as the first statement, so ouid,
                        // storerepalce and the other tokens get the same values.
                        query = commonFunction.ChangedByNamedParam(query, fieldNames, values1);
                        // The same-session select is needed to read #tempminprod, which the
                        // earlier ExceuteQuery created in this session.
                        BOMItemDetailDTOList = genericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<BOMItemDetailDTO>(query, LoginDTO, FirstNumber, MaxResult);

                        // Commit runs only after both statements have completed.
                        genericLazyLoadingFrameDAL.Commit();
                    }

                     // Holds the rows of the one branch that ran, or stays empty when BOMType
                     // matched none of them.
                     return BOMItemDetailDTOList;

                        
                }
                else
                {
                    // On the count path, type 3 and every other type return the same result: a
                    // one-element list whose NumberOfReocrds is 0.
                    if (BOMType == CONST_BOMTYPEASSEMBLYANDSTORES)
                    {
                        List<BOMItemDetailDTO> BOMItemDetailDTOList1 = new List<BOMItemDetailDTO>();
                        

                        BOMItemDetailDTO BOMItemDetailDTONew = new BOMItemDetailDTO();
                        int NumberOfReocrdsNew = 0;

                        BOMItemDetailDTONew.NumberOfReocrds = NumberOfReocrdsNew;
                        BOMItemDetailDTOList1.Add(BOMItemDetailDTONew);
                        return BOMItemDetailDTOList1;
                    }


                      // No query runs and no criteria are checked here, so a null CriteriaDTO or a
                      // missing id still yields the zero-count row.
                      List<BOMItemDetailDTO> BOMItemDetailDTOListnew = new List<BOMItemDetailDTO>();
                        

                        BOMItemDetailDTO BOMItemDetailDTONew1 = new BOMItemDetailDTO();
                        int NumberOfReocrdsNew1 = 0;

                        BOMItemDetailDTONew1.NumberOfReocrds = NumberOfReocrdsNew1;
                        BOMItemDetailDTOListnew.Add(BOMItemDetailDTONew1);
                        return BOMItemDetailDTOListnew;
                }

            }
            catch (Exception e)
            {
                // Every exception leaves the method here, including the NotFoundException and
                // MethodNotAllowedException raised above and any conversion failure.
                throw e;
            }
            finally
            {
                // The finally block runs both on return and on throw, and only clears the three
                // local references.
                commonFunction = null;
                genericLazyLoadingFrameDAL = null;
                GenericFrameDAL = null;
            }
        }
    }
}
