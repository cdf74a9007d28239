using System;
using System.Collections.Generic;
using System.Data;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MMBLL.Allocation;
using TalraVia.CustomCode.Indent;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Item;
using TalraVia.Poco;

namespace Evrenia.MMBLL.Indent
{
    using SKU = TalraVia.Poco.SKU;
    /// <summary>
    /// IndentBLL
    /// </summary>
    public partial class IndentBLL : IIndentBLL
    {
        #region IIndentBLL Members

        /// <summary>
        /// Save method for IndentDTO
        /// </summary>
        /// <param name="IndentDTO">object of IndentDTO class</param>
        /// <param name="LoginDTO">object of LoginDTO class</param>
        /// <returns>id of the saved indent</returns>
        public int Save(IndentDTO IndentDTO, LoginDTO LoginDTO, byte Froms, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            // Separate session used only by the SKU pre-pass below; it is committed before the
            // main work starts, and it is rolled back in the catch block if it is still set.
            IGenericLazyLoadingFrameDAL GenericJobOrderNature = null;
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            IVnoGenerationDLL VnoGenerationDAL = new VnoGenerationDLL();
            IFillFrameDLLEventLogDTO FillLog = new FillFrameDLLEventLogDTO();
            IIndentDAL IndentDALs = new IndentDAL();
            MMBLL.Allocation.IAllocationLib AllocationLibs = new MMBLL.Allocation.AllocationLib();
            try
            {
                // valCounts counts how many "INDENT" numbers to reserve: one for the header, one
                // per detail and one per material, so it starts at 1.
                int valCounts = 1;
                int AllocationType;//0=NEW,1=EDIT
                // Set to 1 only when this method creates GenericDal itself; it then commits at the
                // end, otherwise the caller keeps ownership of the transaction.
                int openTransForSku = 0;
                GenericJobOrderNature = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                BIZTransactionType BIZTransactionType = GenericJobOrderNature.Get<BIZTransactionType>(IndentDTO.BizTransactionTypeId, LoginDTO);

                // The pre-pass is skipped for Bom and MFGHdr transaction classes; for all other
                // classes every material row with SKUId -1 is checked against the SKU table by its
                // count and color.
                if (BIZTransactionType.BIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.Bom &&
                    BIZTransactionType.BIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.MFGHdr)
                {
                    for (int i = 0; i < IndentDTO.IndentDetailArray.Count; i++)
                    {
                        for (int u = 0; u < IndentDTO.IndentDetailArray[i].IndentMaterialArray.Count; u++)
                        {
                            if (IndentDTO.IndentDetailArray[i].IndentMaterialArray[u].SKUId == -1)
                            {
                                int GetSKUVal = -1;
                                string query = "";
                                query = @"Select  sku  
        from SKU sku 
        where sku.Count.Id=:countid 
        and sku.Color.Id=:colorid
";
                                string[] paramname = new string[2] { "countid", "colorid" };
                                object[] paramvalue = new object[2] { IndentDTO.IndentDetailArray[i].IndentMaterialArray[u].CountId, IndentDTO.IndentDetailArray[i].IndentMaterialArray[u].ColorId };
                                // The query text, parameter names and values go through
                                // ChangedByNamedParam, and its result is the query that is run.
                                query = Common.ChangedByNamedParam(query, paramname, paramvalue);
                                IList<SKU> SKU = GenericJobOrderNature.GetGenericCriteriaLoadQuery<SKU>(query, LoginDTO);
                                // When no SKU exists for this count and color, one is created
                                // through the pre-pass session; the material's SKUId is left at -1
                                // here and is resolved again by the lookup in the main loop.
                                if (SKU.Count == 0)
                                {
                                    GetSKUVal = this.SKUNumber(IndentDTO.IndentDetailArray[i].IndentMaterialArray[u], LoginDTO, GenericJobOrderNature);
                                }

                            }
                        }
                    }
                }

                // Ends the pre-pass session before the main save session is opened or used.
                GenericJobOrderNature.Commit();

                if (GenericDal == null)// if null is used for :Transactions from local. 
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    openTransForSku = 1;
                }

                // The transaction type is read again through GenericDal, so the checks and the
                // Process reference used below come from the session that does the save.
                BIZTransactionType = GenericDal.Get<BIZTransactionType>(IndentDTO.BizTransactionTypeId, LoginDTO);
                TalraVia.Poco.Indent Indent = Common.GenericConversionDToToPoco<TalraVia.Poco.Indent>(IndentDTO);
                Indent.IndentDetailArray = new List<IndentDetail>();


                // Keeps the incoming id before it may be replaced by a reserved number; 0 here is
                // what later selects the "new indent" path rather than the edit path.
                int SelectedIndentId = Indent.Id;
                // Example: two details with 3 and 1 materials give valCounts = 1 + 2 + 4 = 7.
                for (int i = 0; i < IndentDTO.IndentDetailArray.Count; i++)//Main Indent Loop
                {
                    valCounts = valCounts + 1;
                    for (int j = 0; j < IndentDTO.IndentDetailArray[i].IndentMaterialArray.Count; j++)// Sub-Indent loop
                    {
                        valCounts = valCounts + 1;
                    }
                }
                // With StartNumber 100 and the example above, the header gets 100 (if new), detail
                // 0 gets 101, its materials 102 to 104, detail 1 gets 105 and its material 106.
                AutoNumberDTO AutoNumber = GenericDal.GetNumber(valCounts, "INDENT", LoginDTO);
                // An existing indent keeps its id; the block's first number is then reserved but
                // not used for the header.
                if (Indent.Id == 0)
                {
                    Indent.Id = AutoNumber.StartNumber;
                }
                Indent = GenericDal.StandardFieldAssiging<TalraVia.Poco.Indent>("INDENT", Indent, LoginDTO);
                // val is the running offset into the reserved block and is shared by the detail
                // and material loops, so detail and material ids interleave in walking order.
                int val = 1;
                for (int i = 0; i < IndentDTO.IndentDetailArray.Count; i++)//Main Indent Loop
                {
                    IndentDTO.IndentDetailArray[i].IndentId = Indent.Id;
                    IndentDTO.IndentDetailArray[i].IndentDetailId = AutoNumber.StartNumber + val;
                    val = val + 1;


                    // Together with the else branch, this means: when the entity's class is
                    // neither Bom nor MFGHdr, a detail SKU with id -1 is resolved by count and
                    // color always if the DTO class is MaterialIssue, and otherwise only when
                    // IndentNature is 2.
                    if (IndentDTO.BizTransactionTypeBIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.MaterialIssue && BIZTransactionType.BIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.Bom && BIZTransactionType.BIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.MFGHdr)
                    {
                        if (IndentDTO.IndentNature == 2)
                        {
                            if (IndentDTO.IndentDetailArray[i].SKUId == -1)
                            {
                                string query = "";
                                query = @"Select  sku  
        from SKU sku 
        where sku.Count.Id=:countid 
        and sku.Color.Id=:colorid
";
                                string[] paramname = new string[2] { "countid", "colorid" };
                                object[] paramvalue = new object[2] { IndentDTO.IndentDetailArray[i].SKUCountId, IndentDTO.IndentDetailArray[i].SKUColorId };
                                query = Common.ChangedByNamedParam(query, paramname, paramvalue);
                                // An existing SKU with this count and color is reused (the first
                                // one returned); otherwise SKUNumber creates one in the same
                                // session and returns its new id.
                                IList<SKU> SKU = GenericDal.GetGenericCriteriaLoadQuery<SKU>(query, LoginDTO);
                                if (SKU.Count == 0)
                                {
                                    IndentMaterialDTO IndentMaterialDTOs = new IndentMaterialDTO();
                                    IndentMaterialDTOs.ColorId = IndentDTO.IndentDetailArray[i].SKUColorId;
                                    IndentMaterialDTOs.CountId = IndentDTO.IndentDetailArray[i].SKUCountId;
                                    IndentMaterialDTOs.ColorName = IndentDTO.IndentDetailArray[i].SKUColorName;
                                    IndentMaterialDTOs.CountName = IndentDTO.IndentDetailArray[i].SKUCountName;
                                    IndentDTO.IndentDetailArray[i].SKUId = this.SKUNumber(IndentMaterialDTOs, LoginDTO, GenericDal);
                                }
                                else
                                {
                                    IndentDTO.IndentDetailArray[i].SKUId = SKU[0].Id;
                                }

                            }
                        }
                    }
                    else
                    {
                        // Reached when the DTO class is MaterialIssue or the entity class is Bom
                        // or MFGHdr; this check leaves only the MaterialIssue case.
                        if (BIZTransactionType.BIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.Bom && BIZTransactionType.BIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.MFGHdr)
                        {
                            if (IndentDTO.IndentDetailArray[i].SKUId == -1)
                            {
                                string query = "";
                                query = @"Select  sku  
        from SKU sku 
        where sku.Count.Id=:countid 
        and sku.Color.Id=:colorid
";
                                string[] paramname = new string[2] { "countid", "colorid" };
                                object[] paramvalue = new object[2] { IndentDTO.IndentDetailArray[i].SKUCountId, IndentDTO.IndentDetailArray[i].SKUColorId };
                                query = Common.ChangedByNamedParam(query, paramname, paramvalue);
                                IList<SKU> SKU = GenericDal.GetGenericCriteriaLoadQuery<SKU>(query, LoginDTO);
                                if (SKU.Count == 0)
                                {
                                    IndentMaterialDTO IndentMaterialDTOs = new IndentMaterialDTO();
                                    IndentMaterialDTOs.ColorId = IndentDTO.IndentDetailArray[i].SKUColorId;
                                    IndentMaterialDTOs.CountId = IndentDTO.IndentDetailArray[i].SKUCountId;
                                    IndentMaterialDTOs.ColorName = IndentDTO.IndentDetailArray[i].SKUColorName;
                                    IndentMaterialDTOs.CountName = IndentDTO.IndentDetailArray[i].SKUCountName;
                                    IndentDTO.IndentDetailArray[i].SKUId = this.SKUNumber(IndentMaterialDTOs, LoginDTO, GenericDal);
                                }
                                else
                                {
                                    IndentDTO.IndentDetailArray[i].SKUId = SKU[0].Id;
                                }

                            }
                        }
                    }
                    //This piece of Code Create SKU on Fly For Sales Job order Nature Change Production ////
                    //For Job Order Nature = 3
                    if (IndentDTO.IndentNature == 3)
                    {
                        // Runs after the count/color lookup, so it acts only when that lookup did
                        // not already set SKUId; for nature 3 with a non-MaterialIssue DTO class
                        // the lookup above is skipped and this block does the work.
                        if (BIZTransactionType.BIZTransactionTypeClassId == (int)BIZTransactionTypeClassHardCoded.ProductionChange ||
                            BIZTransactionType.BIZTransactionTypeClassId == (int)BIZTransactionTypeClassHardCoded.ProductionIssue)
                        {
                            if (IndentDTO.IndentDetailArray[i].SKUId == -1)
                            {
                                string query = "";
                                query = @"Select  sku  
        from SKU sku 
        where sku.Item.Id=:itemid 
        and sku.Process.Id=:processid
";
                                string[] paramname = new string[] { "itemid", "processid" };
                                // The process comes from the transaction type, not from the
                                // detail, so the SKU found or created is the one for this item
                                // under that type's process.
                                object[] paramvalue = new object[] { IndentDTO.IndentDetailArray[i].ItemId, BIZTransactionType.Process.Id };
                                query = Common.ChangedByNamedParam(query, paramname, paramvalue);
                                IList<SKU> SKU = GenericDal.GetGenericCriteriaLoadQuery<SKU>(query, LoginDTO);
                                if (SKU.Count == 0)
                                {
                                    // SKUNumberBasedOnDetail uses its own session and commits it,
                                    // so this SKU is stored independently of GenericDal's
                                    // transaction.
                                    IndentDTO.IndentDetailArray[i].SKUId = this.SKUNumberBasedOnDetail(IndentDTO.IndentDetailArray[i], BIZTransactionType, LoginDTO);
                                }
                                else
                                {
                                    IndentDTO.IndentDetailArray[i].SKUId = SKU[0].Id;
                                }
                            }
                        }
                    }
                    // Converted only after SKUId is resolved, so the poco carries the final SKU.
                    IndentDetail iDetail = Common.GenericConversionDToToPoco<IndentDetail>(IndentDTO.IndentDetailArray[i]);
                    IList<IndentMaterial> list = new List<IndentMaterial>();
                    for (int j = 0; j < IndentDTO.IndentDetailArray[i].IndentMaterialArray.Count; j++)//Sub Indent Loop
                    {
                        // Material ids continue from val, directly after their detail's id.
                        IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialId = AutoNumber.StartNumber + val;
                        IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentDetailId = IndentDTO.IndentDetailArray[i].IndentDetailId;
                        // Marking every incoming material as New is what lets the grouping pass
                        // below pick them up.
                        IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].IndentMaterialTypeOfData = (byte)TypeOfRecord.New;



                        // Same count/color lookup as for details, for each material with SKUId -1
                        // unless the class is Bom or MFGHdr; a SKU created in the pre-pass is
                        // found here.
                        if (BIZTransactionType.BIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.Bom && BIZTransactionType.BIZTransactionTypeClassId != (int)BIZTransactionTypeClassHardCoded.MFGHdr)
                        {
                            if (IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].SKUId == -1)
                            {
                                string query = "";
                                query = @"Select  sku  
        from SKU sku 
        where sku.Count.Id=:countid 
        and sku.Color.Id=:colorid
";
                                string[] paramname = new string[2] { "countid", "colorid" };
                                object[] paramvalue = new object[2] { IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].CountId, IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].ColorId };
                                query = Common.ChangedByNamedParam(query, paramname, paramvalue);
                                IList<SKU> SKU = GenericDal.GetGenericCriteriaLoadQuery<SKU>(query, LoginDTO);
                                if (SKU.Count == 0)
                                {
                                    IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].SKUId = this.SKUNumber(IndentDTO.IndentDetailArray[i].IndentMaterialArray[j], LoginDTO, GenericDal);
                                }
                                else
                                {
                                    IndentDTO.IndentDetailArray[i].IndentMaterialArray[j].SKUId = SKU[0].Id;
                                }

                            }
                        }
                        IndentMaterial IndentMaterial = Common.GenericConversionDToToPoco<IndentMaterial>(IndentDTO.IndentDetailArray[i].IndentMaterialArray[j]);
                        // Each material poco points back to its detail poco, and the detail gets
                        // the full list after the loop.
                        IndentMaterial.IndentDetail = iDetail;
                        list.Add(IndentMaterial);

                        val = val + 1;
                    }
                    iDetail.IndentMaterialArray = list;
                    Indent.IndentDetailArray.Add(iDetail);
                }
                // val is reset and only counted from here on; the generated rows take their ids
                // from a separate reservation per detail.
                val = 0;
                IList<IndentMaterial> indMaterial = new List<IndentMaterial>();
                for (int i = 0; i < Indent.IndentDetailArray.Count; i++)//Main Indent Loop
                {
                    // dt1 holds this detail's New material rows; dt2 receives one summed row per
                    // distinct key. Both tables share the same column layout so rows can be copied
                    // across.
                    DataTable dt1 = new DataTable("SourceTable");
                    dt1.Columns.Add("ProcessForItemId", Type.GetType("System.Int32"));
                    dt1.Columns.Add("ItemId", Type.GetType("System.Int32"));
                    dt1.Columns.Add("SKUId", Type.GetType("System.Int32"));
                    dt1.Columns.Add("RequiredQuantity", Type.GetType("System.Double"));
                    dt1.Columns.Add("ProcessForQty", Type.GetType("System.Double"));
                    dt1.Columns.Add("MaterialRequiredPer", Type.GetType("System.Double"));
                    dt1.Columns.Add("TotalQuantity", Type.GetType("System.Double"));
                    dt1.Columns.Add("WastePercentage", Type.GetType("System.Double"));
                    dt1.Columns.Add("NetQuantity", Type.GetType("System.Double"));
                    dt1.Columns.Add("UOMId", Type.GetType("System.Int32"));
                    dt1.Columns.Add("Ends", Type.GetType("System.Double"));
                    dt1.Columns.Add("AdjustQuantity", Type.GetType("System.Double"));
                    dt1.Columns.Add("FinalQuantity", Type.GetType("System.Double"));
                    dt1.Columns.Add("Type", Type.GetType("System.Byte"));
                    DataTable dt2 = new DataTable("TargetTable");
                    dt2.Columns.Add("ProcessForItemId", Type.GetType("System.Int32"));
                    dt2.Columns.Add("ItemId", Type.GetType("System.Int32"));
                    dt2.Columns.Add("SKUId", Type.GetType("System.Int32"));
                    dt2.Columns.Add("RequiredQuantity", Type.GetType("System.Double"));
                    dt2.Columns.Add("ProcessForQty", Type.GetType("System.Double"));
                    dt2.Columns.Add("MaterialRequiredPer", Type.GetType("System.Double"));
                    dt2.Columns.Add("TotalQuantity", Type.GetType("System.Double"));
                    dt2.Columns.Add("WastePercentage", Type.GetType("System.Double"));
                    dt2.Columns.Add("NetQuantity", Type.GetType("System.Double"));
                    dt2.Columns.Add("UOMId", Type.GetType("System.Int32"));
                    dt2.Columns.Add("Ends", Type.GetType("System.Double"));
                    dt2.Columns.Add("AdjustQuantity", Type.GetType("System.Double"));
                    dt2.Columns.Add("FinalQuantity", Type.GetType("System.Double"));
                    dt2.Columns.Add("Type", Type.GetType("System.Byte"));
                    // This loop runs before any generated rows are appended, so only the incoming
                    // materials are grouped.
                    for (int j = 0; j < Indent.IndentDetailArray[i].IndentMaterialArray.Count; j++)//Sub Indent Loop
                    {
                        if (Indent.IndentDetailArray[i].IndentMaterialArray[j].TypeOfData == (byte)TypeOfRecord.New)
                        {
                            IndentMaterial IndentMa = new IndentMaterial();
                            IndentMa = Indent.IndentDetailArray[i].IndentMaterialArray[j];
                            // Reads the ids of the related ProcessForItem, Item, SKU and UOM from
                            // the converted poco; the column order matches the Add calls above.
                            dt1.Rows.Add(IndentMa.ProcessForItem.Id, IndentMa.Item.Id, IndentMa.SKU.Id, IndentMa.RequiredQuantity, IndentMa.ProcessForQty, IndentMa.MaterialRequiredPer, IndentMa.TotalQuantity, IndentMa.WastePercentage, IndentMa.NetQuantity, IndentMa.UOM.Id, IndentMa.Ends, IndentMa.AdjustQuantity, IndentMa.FinalQuantity, IndentMa.Type);
                        }
                    }
                    for (int k = 0; k < dt1.Rows.Count; k++)
                    {
                        // The key is ProcessForItemId, Type, ItemId, SKUId, RequiredQuantity,
                        // ProcessForQty and UOMId, compared through their string forms; a key
                        // already in dt2 has been summed and is skipped.
                        DataRow[] dr = dt2.Select("ProcessForItemId='" + dt1.Rows[k]["ProcessForItemId"]?.ToString() + "' and Type='" + dt1.Rows[k]["Type"]?.ToString() + "' and ItemId='" + dt1.Rows[k]["ItemId"]?.ToString() + "' and SKUId='" + dt1.Rows[k]["SKUId"]?.ToString() + "' and RequiredQuantity='" + dt1.Rows[k]["RequiredQuantity"]?.ToString() + "' and ProcessForQty='" + dt1.Rows[k]["ProcessForQty"]?.ToString() + "' and UOMId='" + dt1.Rows[k]["UOMId"]?.ToString() + "'");
                        if (dr.Length == 0)
                        {
                            // Collects every row of dt1 with the same key, including row k itself,
                            // and sums their quantity columns.
                            DataRow[] drIn = dt1.Select("ProcessForItemId='" + dt1.Rows[k]["ProcessForItemId"]?.ToString() + "' and Type='" + dt1.Rows[k]["Type"]?.ToString() + "' and ItemId='" + dt1.Rows[k]["ItemId"]?.ToString() + "' and SKUId='" + dt1.Rows[k]["SKUId"]?.ToString() + "' and RequiredQuantity='" + dt1.Rows[k]["RequiredQuantity"]?.ToString() + "' and ProcessForQty='" + dt1.Rows[k]["ProcessForQty"]?.ToString() + "' and UOMId='" + dt1.Rows[k]["UOMId"]?.ToString() + "'");
                            double Ends = 0;
                            double MaterialRequiredPer = 0;
                            double TotalQuantity = 0;
                            double WastePercentage = 0;
                            double NetQuantity = 0;
                            double AdjustQuantity = 0;
                            double FinalQuantity = 0;
                            byte Type = 1;
                            // Example: two rows with the same key and Ends 2 and 3, FinalQuantity
                            // 10 and 15 give one dt2 row with Ends 5 and FinalQuantity 25;
                            // WastePercentage and MaterialRequiredPer are summed the same way.
                            for (int i1 = 0; i1 < drIn.Length; i1++)
                            {
                                Ends = Ends + Convert.ToDouble(drIn[i1]["Ends"]);
                                MaterialRequiredPer = MaterialRequiredPer + Convert.ToDouble(drIn[i1]["MaterialRequiredPer"]);
                                TotalQuantity = TotalQuantity + Convert.ToDouble(drIn[i1]["TotalQuantity"]);
                                WastePercentage = WastePercentage + Convert.ToDouble(drIn[i1]["WastePercentage"]);
                                NetQuantity = NetQuantity + Convert.ToDouble(drIn[i1]["NetQuantity"]);
                                AdjustQuantity = AdjustQuantity + Convert.ToDouble(drIn[i1]["AdjustQuantity"]);
                                FinalQuantity = FinalQuantity + Convert.ToDouble(drIn[i1]["FinalQuantity"]);
                            }
                            // Key columns are copied from the first row of the group; the summed
                            // values fill the remaining columns.
                            dt2.Rows.Add(dt1.Rows[k]["ProcessForItemId"], dt1.Rows[k]["ItemId"], dt1.Rows[k]["SKUId"], dt1.Rows[k]["RequiredQuantity"], dt1.Rows[k]["ProcessForQty"], MaterialRequiredPer, TotalQuantity, WastePercentage, NetQuantity, dt1.Rows[k]["UOMId"], Ends, AdjustQuantity, FinalQuantity, dt1.Rows[k]["Type"]);
                        }
                    }
                    AutoNumber = new AutoNumberDTO();
                    // One "INDENT" number is reserved per summed row of this detail, and row j
                    // gets StartNumber + j.
                    AutoNumber = GenericDal.GetNumber(dt2.Rows.Count, "INDENT", LoginDTO);
                    for (int j = 0; j < dt2.Rows.Count; j++)//Main Indent Loop
                    {
                        IndentMaterialDTO IndentMaterialDTOs = new IndentMaterialDTO();
                        IndentMaterialDTOs.IndentMaterialId = AutoNumber.StartNumber + j;
                        IndentMaterialDTOs.IndentDetailId = Indent.IndentDetailArray[i].Id;
                        IndentMaterialDTOs.ProcessId = -1;
                        // The count grows by one with each Add below, so with 3 original materials
                        // the generated rows get SlNo 4, 5, 6 and so on.
                        IndentMaterialDTOs.IndentMaterialSlNo = Convert.ToInt16(Indent.IndentDetailArray[i].IndentMaterialArray.Count + 1);
                        IndentMaterialDTOs.IndentMaterialLevel = 0;
                        IndentMaterialDTOs.ProcessForItemId = Convert.ToInt32(dt2.Rows[j]["ProcessForItemId"]);
                        IndentMaterialDTOs.IndentMaterialProcessForQty = Convert.ToDouble(dt2.Rows[j]["ProcessForQty"]);
                        IndentMaterialDTOs.IndentMaterialMaterialSlNo = 1;
                        IndentMaterialDTOs.ItemId = Convert.ToInt32(dt2.Rows[j]["ItemId"]);
                        IndentMaterialDTOs.SKUId = Convert.ToInt32(dt2.Rows[j]["SKUId"]);
                        IndentMaterialDTOs.UOMId = Convert.ToInt32(dt2.Rows[j]["UOMId"]);
                        IndentMaterialDTOs.IndentMaterialRequiredQuantity = Convert.ToDouble(dt2.Rows[j]["RequiredQuantity"]);
                        IndentMaterialDTOs.IndentMaterialMaterialRequiredPer = Convert.ToDouble(dt2.Rows[j]["MaterialRequiredPer"]);
                        IndentMaterialDTOs.IndentMaterialTotalQuantity = Convert.ToDouble(dt2.Rows[j]["TotalQuantity"]);
                        IndentMaterialDTOs.IndentMaterialWastePercentage = Convert.ToDouble(dt2.Rows[j]["WastePercentage"]);
                        IndentMaterialDTOs.IndentMaterialNetQuantity = Convert.ToDouble(dt2.Rows[j]["NetQuantity"]);
                        IndentMaterialDTOs.IndentMaterialEnds = Convert.ToDouble(dt2.Rows[j]["Ends"]);
                        IndentMaterialDTOs.IndentMaterialAdjustQuantity = Convert.ToDouble(dt2.Rows[j]["AdjustQuantity"]);
                        IndentMaterialDTOs.IndentMaterialFinalQuantity = Convert.ToDouble(dt2.Rows[j]["FinalQuantity"]);
                        IndentMaterialDTOs.IndentMaterialType = Convert.ToByte(dt2.Rows[j]["Type"]);
                        // Marked Temporory, so these rows are told apart from the New rows they
                        // were summed from.
                        IndentMaterialDTOs.IndentMaterialTypeOfData=  (byte)TypeOfRecord.Temporory;
                        IndentMaterial IndentMaterial = Common.GenericConversionDToToPoco<IndentMaterial>(IndentMaterialDTOs);
                        IndentMaterial.IndentDetail = Indent.IndentDetailArray[i];

                        // Appended to the same material list as the original rows, so they are
                        // saved together with the indent.
                        Indent.IndentDetailArray[i].IndentMaterialArray.Add(IndentMaterial);
                        val = val + 1;
                    }
                }


                // Built after all ids are assigned, so the log entry refers to the final indent
                // id.
                EventLogDTO EventLog = FillLog.FillEventLog("Save Indent", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999798, -1, -1, Indent.Id, -1, LoginDTO.WorkOUId, LoginDTO);

                if (SelectedIndentId == 0)
                {
                    // A document number is generated only when the transaction type's
                    // NOGenerationType is BranchAutomatic, from its id and the indent date;
                    // otherwise the number that came with the DTO is kept.
                    IList<BIZTransactionType> biz = GenericDal.GetCondition<BIZTransactionType>("Id", Indent.BizTransactionType.Id, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                    if (biz.Count > 0)
                    {
                        if (biz[0].NOGenerationType == (int)NOGenerationTypes.BranchAutomatic)
                        {
                            Indent.IndentNumber = VnoGenerationDAL.GetNextVno(Indent.BizTransactionType.Id, Indent.IndentDate, LoginDTO, GenericDal);
                        }
                    }
                    // A new indent refers to itself as its combined indent.
                    Indent.CombineIndent = Indent;
                    GenericDal.Save<TalraVia.Poco.Indent>(Indent, LoginDTO, EventLog);
                    AllocationType = 0;
                }
                else
                {
                    IndentDALs = new IndentDAL();

                    // With Froms 1 the details are saved one by one under the original id; the
                    // indent's own detail list is replaced by an empty one first, and that is the
                    // state AllocationSave receives in this branch.
                    if (Froms == 1)
                    {
                        IList<IndentDetail> Lists = Indent.IndentDetailArray;
                        Indent.IndentDetailArray = new List<IndentDetail>();
                        for (int i = 0; i < Lists.Count; i++)
                        {
                            Lists[i].Indent.Id = SelectedIndentId;
                            GenericDal.Save<IndentDetail>(Lists[i], LoginDTO);
                            for (int j = 0; j < Lists[i].IndentMaterialArray.Count; j++)
                            {
                                // Each material is linked to its detail's id again before it is
                                // saved.
                                Lists[i].IndentMaterialArray[j].IndentDetail.Id = Lists[i].Id;
                                GenericDal.Save<IndentMaterial>(Lists[i].IndentMaterialArray[j], LoginDTO);
                            }
                        }
                    }
                    else
                    {
                        // For other callers the existing details are removed through the query
                        // from DeleteIndentDetails, then the whole indent graph is saved or
                        // updated.
                        string query = IndentDALs.DeleteIndentDetails(Indent.Id);
                        GenericDal.ExceuteUpdateQuery(query, LoginDTO);
                        GenericDal.SaveOrUpdateGeneric(Indent, LoginDTO);
                    }

                    AllocationType = 1;//0=NEW,1=EDIT
                }
                // Receives both the DTO, whose ids and SKUIds were filled above, and the poco,
                // with 0 for a new indent and 1 for an edit, on the same session as the save.
                AllocationLibs.AllocationSave(IndentDTO, Indent, AllocationType, -1899997569, LoginDTO, GenericDal);
                // Commits only a session this method opened; a caller-supplied GenericDal is left
                // for the caller to commit.
                if (openTransForSku == 1)
                {
                    GenericDal.Commit();
                }
                return Indent.Id;
            }
            catch (Exception Ex)
            {
                // Both sessions are rolled back if set, including a caller-supplied GenericDal,
                // and the same exception is rethrown.
                if (GenericJobOrderNature != null)
                {
                    GenericJobOrderNature.Rollback();
                }
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericJobOrderNature = null;
                Common = null;
                VnoGenerationDAL = null;
                FillLog = null;
                IndentDALs = null;
                AllocationLibs = null;
            }
        }


        #endregion
        /// <summary>
        /// Creates a count/color SKU with one number reserved from the "SKU" series and returns
        /// that number. The name is CountName + "/" + ColorName, and the code keeps its last 20
        /// characters: a 25-character name gives Substring(5). The SKU is saved in the session
        /// passed in without a commit, so it becomes durable only when that session commits.
        /// </summary>
        public int SKUNumber(IndentMaterialDTO IndentMaterialDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null)
        {
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            try
            {
                AutoNumberDTO AutoNumber = GenericLazy.GetNumber(1, "SKU", LoginDTO);
                SKUDTO SKU = new SKUDTO();
                SKU.SKUId = AutoNumber.StartNumber;
                SKU.SKUName = IndentMaterialDTO.CountName + "/" + IndentMaterialDTO.ColorName;
                if (SKU.SKUName.Length > 20)
                {
                    SKU.SKUCode = SKU.SKUName.Substring(SKU.SKUName.Length - 20);
                }
                else
                {
                    SKU.SKUCode = SKU.SKUName;
                }

                SKU.CountId = IndentMaterialDTO.CountId;
                SKU.ColorId = IndentMaterialDTO.ColorId;
                SKU SKUPoco = Common.GenericConversionDToToPoco<SKU>(SKU);

                GenericLazy.Save<SKU>(SKUPoco, LoginDTO);
                return AutoNumber.StartNumber;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Common = null;
            }
        }
        /// <summary>
        /// Creates an item/process SKU named ItemName + "/" + the transaction type's process name,
        /// with CountId and ColorId set to -1 and the same 20-character code rule as SKUNumber.
        /// Unlike SKUNumber it opens its own session and commits it at once, so the SKU stays
        /// stored even if the caller's transaction is later rolled back.
        /// </summary>
        public int SKUNumberBasedOnDetail(IndentDetailDTO IndentDetailDTO, BIZTransactionType BIZTransactionType, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericJobOrderNatures = null;
            ICommonFunctionFrameDAL Common = new CommonFunctionFrameDAL();
            try
            {
                GenericJobOrderNatures = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                AutoNumberDTO AutoNumber = GenericJobOrderNatures.GetNumber(1, "SKU", LoginDTO);
                SKUDTO SKU = new SKUDTO();
                SKU.SKUId = AutoNumber.StartNumber;               
                SKU.SKUName = IndentDetailDTO.ItemName + "/" + BIZTransactionType.Process.Name;
                SKU.ItemId = IndentDetailDTO.ItemId;
                SKU.ProcessId = BIZTransactionType.Process.Id;                
                if (SKU.SKUName.Length > 20)
                {
                    SKU.SKUCode = SKU.SKUName.Substring(SKU.SKUName.Length - 20);
                }
                else
                {
                    SKU.SKUCode = SKU.SKUName;
                }
                SKU.CountId = -1;
                SKU.ColorId = -1;
                SKU SKUPoco = Common.GenericConversionDToToPoco<SKU>(SKU);
                GenericJobOrderNatures.Save<SKU>(SKUPoco, LoginDTO);
                GenericJobOrderNatures.Commit();
                return AutoNumber.StartNumber;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericJobOrderNatures = null;
                Common = null;
            }
        }
    }
}
