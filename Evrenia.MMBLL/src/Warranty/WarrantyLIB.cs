/*
 * Turns the detail lines of a saved MM head document into warranty data. WarrantySave first reads
 * the item master rows for the given item ids and splits them by their EW type. Type 1 items get
 * one new WarrantyDTO per matching detail line; these are collected and handed to the warranty
 * business layer in a single batch at the end. Type 2 items instead update an existing TWARRANTY
 * row, found through the earlier document that each detail line refers to. All SQL is built as
 * text, so two private helpers normalise numeric id lists and double single quotes before values
 * are spliced in.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Constant;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Item;
using TalraVia.DTO.Warranty;
using Evrenia.MMBLL.Warranty;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL;
using Evrenia.GenericBusinessLayer;


namespace Evrenia.MMBLL.Warranty
{
    /// <summary>
    /// Holds no fields: every collaborator is either created inside WarrantySave or passed in, so
    /// one instance can serve any number of calls.
    /// </summary>
    public class WarrantyLIB : IWarrantyLIB
    {
        /// <summary>
        /// ItemIds is a comma-separated list of item ids, DTO is converted to an MMHeadDTO, and
        /// GenericDal runs every query with LoginDTO. The method returns true whenever no exception
        /// escapes, including when nothing was done because the entity is not an MM head or ItemIds
        /// is empty.
        /// </summary>
        public bool WarrantySave(string ItemIds, object DTO, int EntityId, int WarrantyTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericBusinessBLL iGenericBusinessBLL = new GenericBusinessBLL();
            IWarrantyBLL iWarrantyBLL = new WarrantyBLL();
            try
            {
                List<WarrantyDTO> WarrantyArray = new List<WarrantyDTO>();

                // Only MM head documents are handled; any other EntityId skips straight to the
                // final return of true.
                if (EntityId == EntityConstant.ObjectMMHead)
                {
                    if (ItemIds != "")
                    {
                        string itemquery = "select " +
                                              "it.ITEMID as ItemId," +
                                              "it.ISEWTYPE as ItemIsEWType," +
                                              "it.EWCATEGORYID as EWCategoryId," +
                                              "CAST(it.EWPRICEFROM as DOUBLE PRECISION) as ItemEWPriceFrom," +
                                              "CAST(it.EWPRICETO  as DOUBLE PRECISION) as ItemEWPriceTo," +
                                              "it.COMPREHENSIVEMONTHS as ItemComprehensiveMonths," +
                                              "it.NONCOMPREHENSIVEMONTHS as ItemNonComprehensiveMonths," +
                                              "it.EWVENDORID as EWVendorId," +
                                              "it.MAXMONTHS as ItemMaxMonths," +
                                              "it.ISEWOWN as ItemIsEWOwn,it.WARRANTYPERIOD as ItemWarrantyPeriod,it.EWVENDORID as EWVendorId " +
                                              "from " +
                                              "MITEM it WHERE 1=1  \n";

                        // The ids pass through ToNumericIdList, so only parsed integers reach the
                        // IN list; a non-numeric token throws before any query runs.
                        itemquery = itemquery + " and it.ITEMID in (" + ToNumericIdList(ItemIds) + ")";
                        List<ItemDTO> ItemList = GenericDal.ExceuteSelectQuery<ItemDTO>(itemquery, LoginDTO);

                        if (ItemList.Count > 0)
                        {
                            // Items with EW type 1 get new warranty records built from the
                            // document itself; items whose type is neither 1 nor 2 get no warranty
                            // handling at all.
                            List<ItemDTO> SelfItemList = ItemList.FindAll(sDTO => sDTO.ItemIsEWType == 1);

                            if (SelfItemList.Count > 0)
                            {
                                MMHeadDTO mmDto = new MMHeadDTO();
                                // The caller's object is converted here so that its detail lines
                                // can be walked; this conversion happens only when at least one
                                // type 1 item exists.
                                mmDto = iCommonFunctionFrameDAL.ConvertObjecttoAny<MMHeadDTO>(DTO);

                                for (int i = 0; i < SelfItemList.Count; i++)
                                {
                                    // Each detail line whose ItemId matches the current item
                                    // yields its own record, so a document with three lines of the
                                    // same item produces three warranty entries.
                                    for (int k = 0; k < mmDto.MMDetailArray.Count; k++)
                                    {
                                        if (mmDto.MMDetailArray[k].ItemId == SelfItemList[i].ItemId)
                                        {
                                            WarrantyDTO war = new WarrantyDTO();

                                            // These two ids tie the warranty back to the source
                                            // document line and its header.
                                            war.DocumentDetailId = mmDto.MMDetailArray[k].MMDetailId;
                                            war.DocumentId = mmDto.MMHeadId;


                                            war.ItemId = mmDto.MMDetailArray[k].ItemId;
                                            war.SKUId = mmDto.MMDetailArray[k].SKUId;
                                            // Bulk-imported lines carry only a batch number as
                                            // text, so the lot id must be looked up; other lines
                                            // already carry both LotId and LotNumber.
                                            if (mmDto.BulkImport)
                                            {
                                                if (mmDto.MMDetailArray[k].MMDetailBatchNumber == null || mmDto.MMDetailArray[k].MMDetailBatchNumber == "")
                                                {
                                                    // A LotId of -1 with lot number "NONE" marks a line
                                                    // with no lot; the same marker is used when the
                                                    // lookup below finds no match.
                                                    war.LotId = -1;
                                                    war.WarrantyLotNumber = "NONE";
                                                }
                                                else
                                                {
                                                    // The lot must match on number, item and SKU
                                                    // together. The lot number sits inside quotes in the
                                                    // template, so it is escaped, while the item and SKU
                                                    // ids are numeric.
                                                    string lquery = "select LotId as LotId from TLOT where LOTNUMBER=':lotnumber' and ITEMID=:itemid and SKUID=:skuid";
                                                    lquery = lquery.Replace(":itemid", mmDto.MMDetailArray[k].ItemId.ToString());
                                                    lquery = lquery.Replace(":skuid", mmDto.MMDetailArray[k].SKUId.ToString());
                                                    lquery = lquery.Replace(":lotnumber", EscapeSqlText(mmDto.MMDetailArray[k].MMDetailBatchNumber));
                                                    lquery = lquery.Replace(":ouid", mmDto.OUId.ToString());

                                                    List<TalraVia.DTO.Lot.LotDTO> LotList = GenericDal.ExceuteSelectQuery<TalraVia.DTO.Lot.LotDTO>(lquery, LoginDTO);

                                                    if (LotList.Count > 0)
                                                    {
                                                        // If several lots match, the first returned row is
                                                        // used.
                                                        war.LotId = LotList[0].LotId;
                                                        war.WarrantyLotNumber = mmDto.MMDetailArray[k].MMDetailBatchNumber;
                                                    }
                                                    else
                                                    {
                                                        war.LotId = -1;
                                                        war.WarrantyLotNumber = "NONE";
                                                    }

                                                }

                                            }
                                            else
                                            {
                                                war.LotId = mmDto.MMDetailArray[k].LotId;
                                                war.WarrantyLotNumber = mmDto.MMDetailArray[k].LotNumber;
                                            }

                                            war.EwItemId = mmDto.MMDetailArray[k].WarrantyItemId;
                                            war.EwSKUId = mmDto.MMDetailArray[k].WarrantySKUId;
                                            war.EwOUId = mmDto.OUId;
                                            war.WarrantyIsEwOwn = SelfItemList[i].ItemIsEWOwn;
                                            // The item's warranty period is converted to double
                                            // for the record's month count.
                                            war.WarrantyWarrantyInMonths = Convert.ToDouble(SelfItemList[i].ItemWarrantyPeriod);
                                            war.EwVendorId = SelfItemList[i].EWVendorId;
                                            // A zero on the detail line means "use the item master
                                            // default". For example, a detail value of 0 with a
                                            // master value of 24 gives 24, while a detail value of
                                            // 12 gives 12 whatever the master holds. The
                                            // non-comprehensive months below follow the same rule.
                                            if (mmDto.MMDetailArray[k].WarrantyComprehensiveMonths == 0)
                                            {
                                                war.WarrantyComprehensiveMonths = SelfItemList[i].ItemComprehensiveMonths;
                                            }
                                            else
                                            {
                                                war.WarrantyComprehensiveMonths = mmDto.MMDetailArray[k].WarrantyComprehensiveMonths;
                                            }
                                            if (mmDto.MMDetailArray[k].WarrantyNonComprehensiveMonths == 0)
                                            {
                                                war.WarrantyNonComprehensiveMonths = SelfItemList[i].ItemNonComprehensiveMonths;
                                            }
                                            else
                                            {
                                                war.WarrantyNonComprehensiveMonths = mmDto.MMDetailArray[k].WarrantyNonComprehensiveMonths;
                                            }
                                            // The header date serves as the document date,
                                            // installation date and acceptance date alike.
                                            war.WarrantyEwDocumentDate = mmDto.MMHeadDate;
                                            war.WarrantyInstallationDate = mmDto.MMHeadDate;
                                            war.WarrantyEwAcceptedOn = mmDto.MMHeadDate;
                                            war.WarrantyComprehensiveTo = mmDto.MMDetailArray[k].WarrantyComprehensiveTo;
                                            war.WarrantyWarrantyFrom = mmDto.MMDetailArray[k].WarrantyWarrantyFrom;
                                            war.WarrantyWarrantyTo = mmDto.MMDetailArray[k].WarrantyWarrantyTo;
                                            war.WarrantyEwNumber = mmDto.MMDetailArray[k].WarrantyEwNumber;
                                            war.WarrantyEwMonths = mmDto.MMDetailArray[k].WarrantyEwMonths;
                                            war.WarrantyExtendedFrom = mmDto.MMDetailArray[k].WarrantyExtendedFrom;
                                            war.WarrantyExtendedTo = mmDto.MMDetailArray[k].WarrantyExtendedTo;
                                            war.WarrantyQuantity = mmDto.MMDetailArray[k].WarrantyQuantity;
                                            WarrantyArray.Add(war);
                                        }
                                    }
                                }
                            }
                            // Items with EW type 2 extend a warranty that already exists on an
                            // earlier document rather than creating a new one.
                            List<ItemDTO> OtherItemList = ItemList.FindAll(sDTO => sDTO.ItemIsEWType == 2);

                            if (OtherItemList.Count > 0)
                            {
                                MMHeadDTO mmDto = new MMHeadDTO();
                                mmDto = iCommonFunctionFrameDAL.ConvertObjecttoAny<MMHeadDTO>(DTO);
                                for (int i = 0; i < OtherItemList.Count; i++)
                                {
                                    for (int k = 0; k < mmDto.MMDetailArray.Count; k++)
                                    {
                                        if (mmDto.MMDetailArray[k].ItemId == OtherItemList[i].ItemId)
                                        {
                                            // Finds the detail id of the earlier document line
                                            // that already has a warranty row. All five values
                                            // carried in the current line's EXW fields must match:
                                            // business transaction type code, document number,
                                            // item code, SKU code and lot number. The join on
                                            // TWARRANTY and TLOT means a line without a warranty
                                            // or lot is never found.
                                            string warpmdlquery = @"select 
                mmd.DOCUMENTDETAILID as Id
            from 
                TMMDETAIL mmd,TMMHEAD mmh,MBIZTRANSACTIONTYPE bizt,
                MITEM it,MSKU sk,TLOT lt,TWARRANTY wt
            where
                1=1
                and mmd.DOCUMENTID=mmh.DOCUMENTID
                and mmh.BIZTRANSACTIONTYPEID=bizt.BIZTRANSACTIONTYPEID
                and mmd.ITEMID=it.ITEMID
                and mmd.SKUID=sk.SKUID
                and wt.DOCUMENTID=mmh.DOCUMENTID
                and wt.DOCUMENTDETAILID=mmd.DOCUMENTDETAILID
                and lt.LOTID=wt.LOTID
                and bizt.BIZTRANSACTIONTYPECODE=':bizcode'
                and mmh.DOCUMENTNUMBER=':docnumber'
                and it.ITEMCODE=':itcode'
                and sk.SKUCODE=':skucode'
                and lt.LOTNUMBER=':lotnumber' 
";

                                            // When a field is null, string.Replace removes its
                                            // placeholder, so that column is compared against an
                                            // empty string.
                                            warpmdlquery = warpmdlquery.Replace(":bizcode", EscapeSqlText(mmDto.MMDetailArray[k].EXWBizTransactionTypeCode));
                                            warpmdlquery = warpmdlquery.Replace(":itcode", EscapeSqlText(mmDto.MMDetailArray[k].EXWItemCode));
                                            warpmdlquery = warpmdlquery.Replace(":skucode", EscapeSqlText(mmDto.MMDetailArray[k].EXWSKUCode));
                                            warpmdlquery = warpmdlquery.Replace(":docnumber", EscapeSqlText(mmDto.MMDetailArray[k].EXWDocumentNumber));
                                            warpmdlquery = warpmdlquery.Replace(":lotnumber", EscapeSqlText(mmDto.MMDetailArray[k].EXWLotNumber));
                                            List<SKUPicklistDTO> wpmdlList = GenericDal.ExceuteSelectQuery<SKUPicklistDTO>(warpmdlquery, LoginDTO);
                                            // If no earlier line matches, this detail line is
                                            // passed over without any update.
                                            if (wpmdlList.Count > 0)
                                            {
                                                // Overwrites the extended-warranty columns of the
                                                // earlier warranty row with this document's data and
                                                // points EWDOCUMENTDETAILID at the current line.
                                                // Dates are written as dd-MMM-yyyy, with the month
                                                // abbreviation taken from the current culture. Only
                                                // the first match's id is used.
                                                string updquery = "UPDATE TWARRANTY SET EWOUID=" + mmDto.OUId.ToString()
                                                                  + ",EWDOCUMENTDETAILID=" + mmDto.MMDetailArray[k].MMDetailId.ToString()
                                                                  + ",EWDOCUMENTDATE='" + mmDto.MMHeadDate.ToString("dd-MMM-yyyy")
                                                                  + "',EWITEMID=" + mmDto.MMDetailArray[k].ItemId.ToString()
                                                                  + ",EWSKUID=" + mmDto.MMDetailArray[k].SKUId.ToString()
                                                                  + ",EWVENDORID=" + OtherItemList[i].EWVendorId.ToString()
                                                                  + ",EWNUMBER='" + EscapeSqlText(mmDto.MMDetailArray[k].WarrantyEwNumber)
                                                                  + "',EWMONTHS=" + mmDto.MMDetailArray[k].WarrantyEwMonths.ToString()
                                                                  + ",EXTENDEDFROM='" + mmDto.MMDetailArray[k].WarrantyExtendedFrom.ToString("dd-MMM-yyyy")
                                                                  + "',EXTENDEDTO='" + mmDto.MMDetailArray[k].WarrantyExtendedTo.ToString("dd-MMM-yyyy")
                                                                  + "' WHERE DOCUMENTDETAILID=" + wpmdlList[0].Id.ToString();

                                                // Each update runs as soon as its line is processed,
                                                // which is before the batch save of the type 1
                                                // records below.
                                                GenericDal.ExceuteUpdateQuery(updquery, LoginDTO);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The batch save is skipped when no type 1 record was built.
                if (WarrantyArray.Count > 0)
                {
                    iWarrantyBLL.WarrantySave(WarrantyArray, LoginDTO, GenericDal);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure from a query, from id parsing or from the DTO conversion reaches the
                // caller after the finally block runs.
                throw ex;
            }
            finally
            {
                // The locally created collaborators are released on both success and failure.
                iCommonFunctionFrameDAL = null;
                iGenericBusinessBLL = null;
                iWarrantyBLL = null;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
        /// O'Neil becomes O''Neil. A null input passes through as null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Normalises a comma-separated id list into canonical integers. For example, " '12', +007
        /// ,,-3" becomes "12,7,-3". A null or all-empty input gives "".
        /// </summary>
        private static string ToNumericIdList(string ids)
        {
            List<string> list = new List<string>();
            if (ids == null)
            {
                return "";
            }
            foreach (string part in ids.Split(','))
            {
                // Strips spaces and single quotes in both orders, so "'12'", " 12 " and "' 12 '"
                // all reduce to 12.
                string token = part.Trim().Trim('\'').Trim();
                if (token == "")
                {
                    continue;
                }
                // Only a leading sign is allowed, so "1.5" or "1e3" throws FormatException, and a
                // value beyond the long range throws OverflowException. Re-formatting with the
                // invariant culture drops a plus sign and leading zeros, so "+007" becomes "7".
                long id = long.Parse(token, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
                list.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // Empty tokens were skipped above, so the joined list never contains empty entries or
            // doubled commas.
            return string.Join(",", list);
        }
    }
}
