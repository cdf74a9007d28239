/*
 * Runs the business side of pack numbers: read methods fetch pick lists or put-away rows from
 * PackNumberDAL and return them as JSON, and write methods change pack numbers and bin ledger
 * rows. The largest method splits one pack number into several new ones and records the stock
 * movement as pack detail rows. Methods that write through GenericNhibernateLazyLoadingFrameDAL
 * open their own instance, do all their writes through it, commit once at the end, and roll back
 * on any exception before rethrowing. No state is kept between calls, because each method builds
 * its own DAL and helper objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using TalraVia.Poco;
using TalraVia.CustomCode.PackNumber;
using TalraVia.DTO.Pack;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;

namespace Evrenia.MMBLL.PackNumber
{
    using PackNumber = TalraVia.Poco.PackNumber;
    using StockPostTypeEnum = Evrenia.FrameworkDAL.DTO.Login.TransactionStockPost;
    using PackDetail = TalraVia.Poco.PackDetail;

    /// <summary>
    /// Each public method stands alone and creates its own DAL objects, so calls need no set order
    /// and share no fields.
    /// </summary>
    public class PackNumberBLL : IPackNumberBLL
    {
        /// <summary>
        /// Passes the criteria and login to PackNumberDAL, which builds the pick list; this method
        /// only turns that list into a JSON string for the caller.
        /// </summary>
        public string GetSelectListPackNumber(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IPackNumberDAL DAL = new PackNumberDAL();
            try
            {
                List<PackNumberPicklistDTO> PackNumberPicklistDTOs = DAL.GetPackNumberSelectList(CriteriaDTO, LoginDTO);
                return CommonFunctionDAL.SerializeJson(PackNumberPicklistDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                DAL = null;
            }
        }

        /// <summary>
        /// Splits the pack number PackNumberId into the packs in PackNumberDTOs. It reads the
        /// source pack's detail rows, saves the new pack numbers with fresh IDs, writes one Minus
        /// detail row for the net balance leaving the source pack and one Plus detail row for each
        /// new pack, then marks the source as SPLITTED. All writes after the first read share one
        /// DAL and one commit. PackNumberDTOs must not be empty, since its first entry gives the
        /// store.
        /// </summary>
        public bool SaveUpdatePackNumber(List<PackNumberDTO> PackNumberDTOs, int PackNumberId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            
            try
            {
                GenFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                //validate no of packnumbers splitted and quantitywith balance packdetail quantity

                IList<PackDetail> PackDetailPoco = GenFrameDAL.GetCondition<TalraVia.Poco.PackDetail>("PackNumberId", PackNumberId, default(Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType), LoginDTO, 0, 0); 
                List<PackDetail> PackDetailPocos = CommonFunctionDAL.ConvertILisTToList<PackDetail>(PackDetailPoco);
                // Keeps only detail rows in the store of the first DTO, so the store of
                // PackNumberDTOs[0] stands for every new pack in the split.
                List<PackDetail> PackDetailPocos1 = PackDetailPocos.FindAll((Poco) => { return Poco.Store.Id == PackNumberDTOs[0].StoreId; });
                GenFrameDAL.Commit();
                
                GenFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false); 
                List<PackNumber> PackNumbers = new List<PackNumber>(); 
                for (int i = 0; i < PackNumberDTOs.Count; i++)
                {
                    PackNumber PackNumber = new PackNumber();
                    PackNumber = CommonFunctionDAL.GenericConversionDToToPoco<PackNumber>(PackNumberDTOs[i]);
                    PackNumbers.Add(PackNumber); 
                }
                // NoOfIds starts at 1 and adds each loop index, giving 1 + 0 + 1 + ... + (n - 1)
                // for n DTOs; for 3 DTOs that is 1 + 0 + 1 + 2 = 4. This count is requested for
                // both PACKNUMBER and PACKDETAIL.
                int NoOfIds = 1;
                for (int i = 0; i < PackNumberDTOs.Count; i++)
                {
                    NoOfIds = NoOfIds + i;
                }

                // Reserves a block of numbers in the PACKNUMBER series; the new packs take
                // StartNumber, StartNumber + 1 and so on, in the order of the DTO list.
                AutoNumberDTO AutoNumberDTO = GenFrameDAL.GetNumber(NoOfIds, "PACKNUMBER", LoginDTO);
                int Iterator = 0;
                //update packnumber numbers
                for (int i = 0; i < PackNumbers.Count; i++)
                {
                    
                    // Any Id that came in on the DTO is replaced here, so new pack IDs always come
                    // from the reserved block.
                    PackNumbers[i].Id = AutoNumberDTO.StartNumber + Iterator;
                    GenFrameDAL.SaveWithoutWorkFlow(PackNumbers[i], LoginDTO);
                    Iterator = Iterator + 1;
                }


                //insert packdetails 
                PackDetail PackDetailPoco1 = new PackDetail();


                // TotalIssuedPackQty adds up GoodQuantity over the Plus rows and
                // TotalReturnIssuedPackDetailQty adds it up over the Minus rows. Their difference
                // is the balance still in the source pack.
                Decimal TotalIssuedPackQty = 0;
                Decimal TotalReturnIssuedPackDetailQty = 0;
                Decimal TotalReturnIssuedPackQty = 0;
                
                
                if (PackDetailPocos1.Count > 0)
                {
                    for (int i = 0; i < PackDetailPocos1.Count; i++)
                    {
                        if (PackDetailPocos1[i].StockPostType == (byte)StockPostTypeEnum.Plus)
                        {
                            PackDetailPoco1 = new PackDetail();
                            // Id 0 marks the copy as a new row and not the stored one; only its
                            // field values are used later.
                            PackDetailPoco1.Id = 0;
                            PackDetailPoco1.BizTransactionType = PackDetailPocos1[i].BizTransactionType;
                            PackDetailPoco1.DocumentDetail = PackDetailPocos1[i].DocumentDetail;
                            PackDetailPoco1.Excess = PackDetailPocos1[i].Excess;
                            PackDetailPoco1.ExciseSlno = PackDetailPocos1[i].ExciseSlno;
                            PackDetailPoco1.GoodQuantity = PackDetailPocos1[i].GoodQuantity;
                            PackDetailPoco1.GrossWeight = PackDetailPocos1[i].GrossWeight;
                            PackDetailPoco1.Item = PackDetailPocos1[i].Item;
                            PackDetailPoco1.LocationType = PackDetailPocos1[i].LocationType;
                            PackDetailPoco1.MaterialOwnerShipType = PackDetailPocos1[i].MaterialOwnerShipType;
                            PackDetailPoco1.NetQuantity = PackDetailPocos1[i].NetQuantity;
                            PackDetailPoco1.NetWeight = PackDetailPocos1[i].NetWeight;
                            PackDetailPoco1.ObjectHeaderId = PackDetailPocos1[i].ObjectHeaderId;
                            PackDetailPoco1.ObjectHeaderType = PackDetailPocos1[i].ObjectHeaderType;
                            PackDetailPoco1.ObjectId = PackDetailPocos1[i].ObjectId;
                            PackDetailPoco1.ObjectType = PackDetailPocos1[i].ObjectType;
                            PackDetailPoco1.OtherQuantity = PackDetailPocos1[i].OtherQuantity;
                            PackDetailPoco1.OU = PackDetailPocos1[i].OU;
                            // Convert.ToDecimal turns the stored GoodQuantity into decimal, so the
                            // totals are kept in decimal and are not summed in the stored type.
                            TotalIssuedPackQty = TotalIssuedPackQty + Convert.ToDecimal(PackDetailPocos1[i].GoodQuantity);
                            PackDetailPoco1.PackNumberId = PackDetailPocos1[i].PackNumberId;
                            PackDetailPoco1.PartyBranch = PackDetailPocos1[i].PartyBranch;
                            PackDetailPoco1.Quantity = PackDetailPocos1[i].Quantity;
                            PackDetailPoco1.ReferenceDate = PackDetailPocos1[i].ReferenceDate;
                            PackDetailPoco1.ReferenceNumber = PackDetailPocos1[i].ReferenceNumber;
                            PackDetailPoco1.RejectedQuantity = PackDetailPocos1[i].RejectedQuantity;
                            PackDetailPoco1.Remarks = PackDetailPocos1[i].Remarks;
                            PackDetailPoco1.ReworkQuantity = PackDetailPocos1[i].ReworkQuantity;
                            PackDetailPoco1.Shortage = PackDetailPocos1[i].Shortage;
                            PackDetailPoco1.SKU = PackDetailPocos1[i].SKU;
                            PackDetailPoco1.SlNo = PackDetailPocos1[i].SlNo;
                            PackDetailPoco1.StockLedgerDate = PackDetailPocos1[i].StockLedgerDate;
                            PackDetailPoco1.StockLedgerNumber = PackDetailPocos1[i].StockLedgerNumber;
                            PackDetailPoco1.StockPostType = PackDetailPocos1[i].StockPostType;
                            PackDetailPoco1.Store = PackDetailPocos1[i].Store;
                            PackDetailPoco1.TareWeight = PackDetailPocos1[i].TareWeight;
                        }
                        else if (PackDetailPocos1[i].StockPostType == (byte)StockPostTypeEnum.Minus)
                        {
                            // Rows whose StockPostType is neither Plus nor Minus are not copied
                            // and not counted.
                            TotalReturnIssuedPackDetailQty = TotalReturnIssuedPackDetailQty + Convert.ToDecimal(PackDetailPocos1[i].GoodQuantity);
                        }
                    }
                }
                // Example: Plus rows of 100 and 50 and one Minus row of 30 give 150 - 30 = 120 as
                // the balance moved out of the source pack.
                TotalReturnIssuedPackQty = TotalIssuedPackQty - TotalReturnIssuedPackDetailQty;

                // Drops the Minus rows, so element 0 below is the first Plus row in list order.
                // The loop above used the last one instead.
                PackDetailPocos1 = PackDetailPocos1.FindAll((Poco) => { return Poco.StockPostType == (byte)StockPostTypeEnum.Plus; });
                //externally issued packdetail

                int Iterator2 = 0;
                // Reserves a block in the PACKDETAIL series. Iterator2 hands out IDs in order: the
                // Minus row, when one is written, takes StartNumber, and the rows for the new
                // packs follow it.
                AutoNumberDTO AutoNumberDTO2 = GenFrameDAL.GetNumber(NoOfIds, "PACKDETAIL", LoginDTO);

                List<PackDetailDTO> PackDetailDTOs = new List<PackDetailDTO>();
                // The Minus row is written only when the source pack has a Plus row in the store.
                // Its reference fields are read through .Id, so each of those references on that
                // row must be set.
                if (PackDetailPocos1.Count > 0)
                {
                    PackDetailDTO PackDetailDTO = new PackDetailDTO();
                    PackDetailDTO.PackDetailId = 0;
                    PackDetailDTO.PackDetailId = AutoNumberDTO2.StartNumber + Iterator2;
                    PackDetailDTO.BizTransactionTypeId = PackDetailPocos1[0].BizTransactionType.Id;
                    PackDetailDTO.DocumentDetailId = PackDetailPocos1[0].DocumentDetail.Id;
                    PackDetailDTO.PackDetailExcess = PackDetailPocos1[0].Excess;
                    PackDetailDTO.PackDetailExciseSlno = PackDetailPocos1[0].ExciseSlno;
                    PackDetailDTO.PackDetailGrossWeight = PackDetailPocos1[0].GrossWeight;
                    PackDetailDTO.ItemId = PackDetailPocos1[0].Item.Id;
                    PackDetailDTO.PackDetailLocationType = PackDetailPocos1[0].LocationType;
                    PackDetailDTO.PackDetailMaterialOwnerShipType = PackDetailPocos1[0].MaterialOwnerShipType;
                    PackDetailDTO.PackDetailObjectHeaderId = PackDetailPocos1[0].ObjectHeaderId;
                    PackDetailDTO.ObjectHeaderTypeId = PackDetailPocos1[0].ObjectHeaderType.Id;
                    PackDetailDTO.PackDetailObjectId = PackDetailPocos1[0].ObjectId;
                    PackDetailDTO.ObjectTypeId = PackDetailPocos1[0].ObjectType.Id;
                    PackDetailDTO.OUId = PackDetailPocos1[0].OU.Id;
                    PackDetailDTO.PartyBranchId = PackDetailPocos1[0].PartyBranch.Id;
                    PackDetailDTO.PackDetailReferenceDate = PackDetailPocos1[0].ReferenceDate;
                    PackDetailDTO.PackDetailReferenceNumber = PackDetailPocos1[0].ReferenceNumber;
                    PackDetailDTO.PackDetailRemarks = PackDetailPocos1[0].Remarks;
                    PackDetailDTO.PackDetailShortage = PackDetailPocos1[0].Shortage;
                    PackDetailDTO.SKUId = PackDetailPocos1[0].SKU.Id;
                    PackDetailDTO.PackDetailSlNo = PackDetailPocos1[0].SlNo;
                    PackDetailDTO.PackDetailStockLedgerDate = PackDetailPocos1[0].StockLedgerDate;
                    PackDetailDTO.PackDetailStockLedgerNumber = PackDetailPocos1[0].StockLedgerNumber;
                    PackDetailDTO.StoreId = PackDetailPocos1[0].Store.Id;
                    PackDetailDTO.PackDetailTareWeight = PackDetailPocos1[0].TareWeight;
                    // The Minus row stays on the source pack's PackNumberId and takes the whole
                    // net balance out of it.
                    PackDetailDTO.PackDetailPackNumberId = PackDetailPocos1[0].PackNumberId;
                    PackDetailDTO.PackDetailQuantity = Convert.ToDouble(TotalReturnIssuedPackQty); 
                    PackDetailDTO.PackDetailNetQuantity = PackDetailPocos1[0].NetQuantity;
                    PackDetailDTO.PackDetailGoodQuantity = Convert.ToDouble(TotalReturnIssuedPackQty);
                    PackDetailDTO.PackDetailRejectedQuantity = PackDetailPocos1[0].RejectedQuantity;
                    PackDetailDTO.PackDetailReworkQuantity = PackDetailPocos1[0].ReworkQuantity;
                    PackDetailDTO.PackDetailOtherQuantity = PackDetailPocos1[0].OtherQuantity;
                    PackDetailDTO.PackDetailNetWeight = PackDetailPocos1[0].NetWeight;
                    PackDetailDTO.PackDetailStockPostType = (Byte)StockPostTypeEnum.Minus;
                    PackDetailDTOs.Add(PackDetailDTO);
                    Iterator2 = Iterator2 + 1;
                }

                for (int i = 0; i < PackNumbers.Count; i++)
                {
                    PackDetailDTO PackDetailDTO = new PackDetailDTO();
                    PackDetailDTO.PackDetailId = 0;
                    PackDetailDTO.PackDetailId = AutoNumberDTO2.StartNumber + Iterator2;
                    PackDetailDTO.BizTransactionTypeId = PackDetailPoco1.BizTransactionType.Id;
                    PackDetailDTO.DocumentDetailId = PackDetailPoco1.DocumentDetail.Id;
                    PackDetailDTO.PackDetailExcess = PackDetailPoco1.Excess;
                    PackDetailDTO.PackDetailExciseSlno = PackDetailPoco1.ExciseSlno;
                    PackDetailDTO.PackDetailGrossWeight = PackDetailPoco1.GrossWeight;
                    PackDetailDTO.ItemId = PackDetailPoco1.Item.Id;
                    PackDetailDTO.PackDetailLocationType = PackDetailPoco1.LocationType;
                    PackDetailDTO.PackDetailMaterialOwnerShipType = PackDetailPoco1.MaterialOwnerShipType;
                    PackDetailDTO.PackDetailObjectHeaderId = PackDetailPoco1.ObjectHeaderId;
                    PackDetailDTO.ObjectHeaderTypeId = PackDetailPoco1.ObjectHeaderType.Id;
                    PackDetailDTO.PackDetailObjectId = PackDetailPoco1.ObjectId;
                    PackDetailDTO.ObjectTypeId = PackDetailPoco1.ObjectType.Id;
                    PackDetailDTO.OUId = PackDetailPoco1.OU.Id;
                    PackDetailDTO.PartyBranchId = PackDetailPoco1.PartyBranch.Id;
                    PackDetailDTO.PackDetailReferenceDate = PackDetailPoco1.ReferenceDate;
                    PackDetailDTO.PackDetailReferenceNumber = PackDetailPoco1.ReferenceNumber;
                    PackDetailDTO.PackDetailRemarks = PackDetailPoco1.Remarks;
                    PackDetailDTO.PackDetailShortage = PackDetailPoco1.Shortage;
                    PackDetailDTO.SKUId = PackDetailPoco1.SKU.Id;
                    PackDetailDTO.PackDetailSlNo = PackDetailPoco1.SlNo;
                    PackDetailDTO.PackDetailStockLedgerDate = PackDetailPoco1.StockLedgerDate;
                    PackDetailDTO.PackDetailStockLedgerNumber = PackDetailPoco1.StockLedgerNumber;
                    PackDetailDTO.StoreId = PackDetailPoco1.Store.Id;
                    PackDetailDTO.PackDetailTareWeight = PackDetailPoco1.TareWeight;
                    PackDetailDTO.PackDetailPackNumberId = PackNumbers[i].Id;
                    PackDetailDTO.PackDetailQuantity = PackNumbers[i].Quantity;
                    PackDetailDTO.PackDetailNetQuantity = PackNumbers[i].NetQuantity;
                    PackDetailDTO.PackDetailGoodQuantity = PackNumbers[i].GoodQuantity;
                    PackDetailDTO.PackDetailRejectedQuantity = PackNumbers[i].RejectedQuantity;
                    PackDetailDTO.PackDetailReworkQuantity = PackNumbers[i].ReworkQuantity;
                    PackDetailDTO.PackDetailOtherQuantity = PackNumbers[i].OtherQuantity;
                    PackDetailDTO.PackDetailNetWeight = PackNumbers[i].NetWeight;
                    PackDetailDTO.PackDetailStockPostType = (Byte)StockPostTypeEnum.Plus;
                    PackDetailDTOs.Add(PackDetailDTO);
                    Iterator2 = Iterator2 + 1;
                }
                // PackDetailSave receives the same GenFrameDAL, so its inserts join this
                // transaction and are committed or rolled back along with the pack numbers.
                if (PackDetailDTOs.Count > 0)
                {
                    Evrenia.MMBLL.PackDetail.IPackDetailBLL PackDetailBLL = new Evrenia.MMBLL.PackDetail.PackDetailBLL();
                    PackDetailBLL.PackDetailSave(PackDetailDTOs, LoginDTO,0,GenFrameDAL);
                }
                
                // The PackNumberId is an int, so the text built here holds only digits. The update
                // runs in the same transaction, so the status change is kept only if every insert
                // above succeeds.
                string query = "update TPACKNUMBER set STATUS='SPLITTED' where PACKNUMBERID=" + PackNumberId.ToString();
                GenFrameDAL.ExceuteUpdateQuery(query, LoginDTO);

                // This commit makes the new pack numbers, the detail rows and the SPLITTED status
                // permanent together. Before it, any exception goes to the catch and rolls all of
                // them back.
                GenFrameDAL.Commit();
                return true; 
            }
            catch (Exception ex)
            {
                if (GenFrameDAL != null)
                {
                    GenFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenFrameDAL = null;
                CommonFunctionDAL = null;
            }

        }

        /// <summary>
        /// Converts each DTO to a PackNumber entity and saves or updates it through
        /// SaveOrUpdateGeneric. All entities share one commit, so one failure rolls back the whole
        /// list. An empty list just commits and returns true.
        /// </summary>
        public bool SaveUpdatePackNumberShadeEntry(List<PackNumberDTO> PackNumberDTOs,  LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenFrameDAL = null;
            
            try
            {
                GenFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();  
                for (int i = 0; i < PackNumberDTOs.Count; i++)
                {
                    PackNumber PackNumber = new PackNumber();
                    PackNumber = CommonFunctionDAL.GenericConversionDToToPoco<PackNumber>(PackNumberDTOs[i]);
                    GenFrameDAL.SaveOrUpdateGeneric(PackNumber, LoginDTO);
                    
                }
                 
                GenFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback covers every entity saved so far in the loop, because none of them
                // has been committed yet.
                if (GenFrameDAL != null)
                {
                    GenFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenFrameDAL = null;
            }

        }


        /// <summary>
        /// Same pattern as GetSelectListPackNumber: PackNumberDAL does the query and this method
        /// only serializes the pack number and lot list to JSON.
        /// </summary>
        public string GetPacnumberAndLot(CriteriaDTO CriteriaDTO,  LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                IPackNumberDAL PackNumberDAL = new PackNumberDAL();
                List<PackNumberLotPicklistDTO> PackNumberPicklistDTOs = PackNumberDAL.GetPacnumberAndLot(CriteriaDTO, LoginDTO);
                return CommonFunctionDAL.SerializeJson(PackNumberPicklistDTOs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }


        /// <summary>
        /// Fetches put-away rows from PackNumberDAL.GetLoadPutAwayDetails and returns them as a
        /// JSON string; any exception from the DAL or the serializer reaches the caller.
        /// </summary>
        public string GetLoadPutAwayDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IPackNumberDAL PackNumberDAL = new PackNumberDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string returnResult = "";
                List<PutAwayDTO> PutAwayDTO = PackNumberDAL.GetLoadPutAwayDetails(CriteriaDTO, LoginDTO);

                returnResult = CommonFunctionDAL.SerializeJson(PutAwayDTO);
                return returnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PackNumberDAL = null;
                CommonFunctionDAL = null;
            }
        }


        /// <summary>
        /// Same as GetLoadPutAwayDetails except that the rows come from
        /// PackNumberDAL.GetLoadPutAwayBasedMM.
        /// </summary>
        public string GetLoadPutAwayBasedMM(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IPackNumberDAL PackNumberDAL = new PackNumberDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string returnResult = "";
                List<PutAwayDTO> PutAwayDTO = PackNumberDAL.GetLoadPutAwayBasedMM(CriteriaDTO, LoginDTO);

                returnResult = CommonFunctionDAL.SerializeJson(PutAwayDTO);
                return returnResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                PackNumberDAL = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Sets BINID and REMARKS on TPACKNUMBER for each DTO with one UPDATE statement per row. It
        /// uses GenericNhibernateFrameDAL, not the lazy-loading DAL, and this method makes no
        /// Commit or Rollback call of its own.
        /// </summary>
        public bool UpdateBinDetailsInPackNumber(List<UpdatePackNumberDTO> UpdatePackNumberDTOs, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenFrame = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                for (int i = 0; i < UpdatePackNumberDTOs.Count; i++)
                { 
                    string query = "";
                    query = "UPDATE TPACKNUMBER SET ";
                    // BinId and PackNumberId are written into the SQL text as numbers. The \r\n
                    // endings only split the statement into lines.
                    query = query + "BINID = " + UpdatePackNumberDTOs[i].BinId.ToString() +"\r\n";
                    // A null Remarks becomes an empty string, and each single quote is doubled so
                    // that the value stays inside one SQL string literal; for example O'Neil is
                    // written as 'O''Neil'.
                    query = query + ",REMARKS = '" + (UpdatePackNumberDTOs[i].Remarks ?? "").Replace("'", "''") + "'\r\n";
                    query = query + "  WHERE PACKNUMBERID =" + UpdatePackNumberDTOs[i].PackNumberId.ToString() + "\r\n";

                    GenFrame.ExceuteQuery(query, LoginDTO);
                     
                }
                return true;
                }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenFrame = null;
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Inserts one TBINLEDGER row for each DTO by filling a statement template with text
        /// replacement, flushing the session after each insert. All rows share one commit, so a
        /// failure on any row rolls back every row in the list.
        /// </summary>
        public bool SavePutAwayBinLedger(List<PutAwayBinLedgerDTO> PutAwayBinLedgerDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenFrameDAL = null;
            IFillFrameDLLEventLogDTO EventHelperDAL = new FillFrameDLLEventLogDTO();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                GenFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                for (int i = 0; i < PutAwayBinLedgerDTOs.Count; i++)
                {
                    string query = "";
                    // The :name tokens are not bound parameters; each one is replaced in the text
                    // below. The tokens are chosen so that none of them occurs inside another; for
                    // example :quantity is not found in :goodquantity, because the colon comes
                    // before "good".
                    query = @"INSERT INTO TBINLEDGER
                (OUID,PERIODID,BIZTRANSACTIONTYPEID,BINLEDGERNUMBER,BINLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,SLNO,OBJECTHEADERTYPEID,OBJECTHEADERID,OBJECTTYPEID,OBJECTID,ITEMID,SKUID,LOTID,PACKID,PACKNUMBERID,BINSLNO,BINID,STOCKPOSTTYPE,QUANTITY,GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,REMARKS,STATUS,VERSION,CREATEDBYID,CREATEDON,MODIFIEDBYID,MODIFIEDON)
            VALUES
            (:ouid,
            :periodid,
            :biztransactiontypeid,
            :binledgernumber,
            :binledgerdate,
            :referencenumber,
            :referencedate,
            :slno,
            :objectheadertypeid ,
            :objectheaderid,
            :objecttypeid,
            :objectid,
            :itemid,
            :skuid,
            :lotid,
            :packid,
            :packnumberid,
            :binslno,
            :binid,
            :stockposttype,
            :quantity,
            :goodquantity,
            :rejectedquantity,
            :reworkquantity,
            :otherquantity,
            :remarks,
            :status,
            :version,
            :createdbyid,
            :createdon,
            :modifiedbyid,
            :modifiedon) 
";
                    // Numeric values are written into the SQL as their ToString() text, and date
                    // values are written as quoted yyyy-MM-dd literals.
                    query = query.Replace(":ouid", PutAwayBinLedgerDTOs[i].OUId.ToString());
                    query = query.Replace(":periodid", PutAwayBinLedgerDTOs[i].PeriodId.ToString());
                    query = query.Replace(":biztransactiontypeid", PutAwayBinLedgerDTOs[i].BizTransactionTypeId.ToString());
                    query = query.Replace(":binledgerdate", "'" + PutAwayBinLedgerDTOs[i].DocumentDate.ToString("yyyy-MM-dd") + "'");
                    query = query.Replace(":referencenumber", ":binledgernumber");
                    query = query.Replace(":referencedate", "'" + PutAwayBinLedgerDTOs[i].DocumentDate.ToString("yyyy-MM-dd") + "'");
                    query = query.Replace(":slno", PutAwayBinLedgerDTOs[i].SlNo.ToString());
                    query = query.Replace(":objectheadertypeid", PutAwayBinLedgerDTOs[i].ObjectHeaderTypeId.ToString());
                    query = query.Replace(":objectheaderid", PutAwayBinLedgerDTOs[i].DocumentId.ToString());
                    query = query.Replace(":objecttypeid", PutAwayBinLedgerDTOs[i].ObjectTypeId.ToString());
                    query = query.Replace(":objectid", PutAwayBinLedgerDTOs[i].DocumentDetailId.ToString());
                    query = query.Replace(":itemid", PutAwayBinLedgerDTOs[i].ItemId.ToString());
                    query = query.Replace(":skuid", PutAwayBinLedgerDTOs[i].SKUId.ToString());
                    query = query.Replace(":lotid", PutAwayBinLedgerDTOs[i].LotId.ToString());
                    query = query.Replace(":packid", PutAwayBinLedgerDTOs[i].PackId.ToString());
                    query = query.Replace(":packnumberid", PutAwayBinLedgerDTOs[i].PackNumberId.ToString());
                    query = query.Replace(":binslno", PutAwayBinLedgerDTOs[i].BinSlNo.ToString());
                    query = query.Replace(":binid", PutAwayBinLedgerDTOs[i].BinId.ToString());

                    query = query.Replace(":stockposttype", PutAwayBinLedgerDTOs[i].StockPostType.ToString());

                    // BinQuantity and the good, rejected, rework and other bin quantities go into
                    // the ledger's quantity columns in that order.
                    query = query.Replace(":quantity", PutAwayBinLedgerDTOs[i].BinQuantity.ToString());

                    query = query.Replace(":goodquantity", PutAwayBinLedgerDTOs[i].GoodBinQuantity.ToString());

                    query = query.Replace(":rejectedquantity", PutAwayBinLedgerDTOs[i].RejectedBinQuantity.ToString());

                    query = query.Replace(":reworkquantity", PutAwayBinLedgerDTOs[i].ReworkBinQuantity.ToString());

                    query = query.Replace(":otherquantity", PutAwayBinLedgerDTOs[i].OtherBinQuantity.ToString());
                    // Every row gets empty remarks, STATUS '1' and VERSION 1; the creating and
                    // modifying user are both the logged-in user.
                    query = query.Replace(":remarks", "''");
                    query = query.Replace(":status", "'1'");
                    query = query.Replace(":version", "1");
                    query = query.Replace(":createdbyid", LoginDTO.UserId.ToString());
                    // CREATEDON and MODIFIEDON keep only the current date; the time of day is
                    // dropped by the yyyy-MM-dd format.
                    query = query.Replace(":createdon", "'" + DateTime.Now.ToString("yyyy-MM-dd") + "'");
                    query = query.Replace(":modifiedbyid", LoginDTO.UserId.ToString());
                    query = query.Replace(":modifiedon", "'" + DateTime.Now.ToString("yyyy-MM-dd") + "'");
                    // The document number is filled in last so that no later replacement can touch
                    // its text, for example a number that contains ":slno". Null becomes an empty
                    // string and each single quote is doubled.
                    query = query.Replace(":binledgernumber", "'" + (PutAwayBinLedgerDTOs[i].DocumnetNumber ?? "").Replace("'", "''") + "'");

                    GenFrameDAL.ExceuteQuery(query, LoginDTO);
                    // Flushing after each insert sends the statement to the database at once, so a
                    // failing row raises its error inside the loop and the catch rolls back all
                    // rows.
                    GenFrameDAL.SessionFlush();
                }

               
                GenFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (GenFrameDAL != null)
                {
                    GenFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenFrameDAL = null;
                CommonFunctionDAL = null;
            }
        }
         
    }
}
