/*
 * Posts saved inspections, job cards, processing productions, inventory movements, packings and
 * productions onto pack numbers, lots, lot details and the pack detail ledger. Both
 * PackNumberUpdate overloads branch on the entity id. They resolve lots through SaveAndGetLotId
 * and packs through GetPackNumber, collect ledger rows, run one batched SQL update and finish with
 * PackDetailBLL.PackDetailSave. PackNumberSave and PackNumberSaveNew build master packs for
 * packing documents and reject duplicate numbers. Work runs in the caller's GenericDal session,
 * except for existing-pack updates that some branches commit in their own NHibernate session, and
 * movements and productions also advance an excise serial counter kept per operating unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.AutoNumber;

using TalraVia.CustomCode.PackDetail;

using TalraVia.DTO.Lot;
using TalraVia.DTO.Pack;
using TalraVia.DTO.Inspection;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.DTO.JobCard;
using TalraVia.DTO.Production;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

using Evrenia.FrameworkDAL.Constant;

using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.MMBLL.Lot;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.PayrollDAL.DTO.OULevelSetting;

namespace Evrenia.MMBLL.PackDetail
{
    using Lot = TalraVia.Poco.Lot;
    using LotType = TalraVia.Poco.LotType;
    using SKU = TalraVia.Poco.SKU;
    using PackNumber = TalraVia.Poco.PackNumber;
    using Packing = TalraVia.Poco.Packing;
    using Inspection = TalraVia.Poco.Inspection;
    using JobCard = TalraVia.Poco.JobCard;
    using ProcessingProduction = TalraVia.Poco.ProcessingProduction;
    using MMHead = TalraVia.Poco.MMHead;
    using Production = TalraVia.Poco.Production;
    using BIZTransactionType = Evrenia.AdminDAL.Poco.BIZTransactionType;
    using BIZTransactionClass = Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass;

    /// <summary>
    /// The class keeps no fields. Each method creates its own formatter, DAL and BLL helpers and
    /// works through the GenericDal the caller passes in, so reads and writes join the caller's
    /// session unless a method opens a separate session itself.
    /// </summary>
    public class PackDetailLib : IPackDetailLib
    {
        #region PackNumber Lib Part For LotFormation

        /// <summary>
        /// Creates one lot per pack number, named after the pack number, then saves the pack
        /// numbers linked to those lots. An empty list returns true without reserving numbers.
        /// </summary>
        public bool FormLotAndSave(List<PackNumberDTO> PackNumberDTOs, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // The formatter converts DTOs into POCOs. It is created for this call and dropped in
            // the finally block, whether the loop finishes or throws.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ObjectFormatter = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Returning here skips both GetNumber calls, so an empty request reserves no pack
                // number or lot ids and writes nothing at all.
                if (PackNumberDTOs.Count == 0)
                { return true; }


                List<LotDTO> LotList = new List<LotDTO>();
                PackDetailDTO NewPackDetailDTO = new PackDetailDTO();


                // Blocks of pack number and lot ids are reserved up front, one per row. Row i gets
                // StartNumber + i from each block, so for a block of 3 starting at 500 the ids are
                // 500, 501 and 502.
                AutoNumberDTO PackNumberAutoNumberDTO = GenericDal.GetNumber(PackNumberDTOs.Count, "PACKNUMBER", LoginDTO);
                // Both blocks are requested for the full row count before any save. Every row's
                // ids are therefore known up front, and the loop needs no further number requests
                // however many rows there are.
                AutoNumberDTO LotAutoNumberDTO = GenericDal.GetNumber(PackNumberDTOs.Count, "LOT", LoginDTO);

                // Within each row the lot is saved first and the pack number second, because the
                // pack number carries the lot id that was just assigned to that lot.
                for (int i = 0; i < PackNumberDTOs.Count; i++)
                {

                    //First Creatign Lot Based on PackNumber's LotLotNumber
                    LotDTO NewLotDTO = new LotDTO();
                    // The lot id and the pack number's lot link use the same offset, which ties
                    // row i's pack to row i's lot.
                    NewLotDTO.LotId = (LotAutoNumberDTO.StartNumber + i);
                    // The lot takes the pack number text as its lot number, together with the
                    // row's item, SKU and lot date. Each formed lot is therefore found later under
                    // the same text as its pack.
                    NewLotDTO.LotLotNumber = PackNumberDTOs[i].PackNumberNumber;
                    NewLotDTO.ItemId = PackNumberDTOs[i].ItemId;
                    NewLotDTO.SKUId = PackNumberDTOs[i].SKUId;
                    NewLotDTO.LotLotDate = PackNumberDTOs[i].LotLotDate;
                    // Lots formed here get a far-future expiry date.
                    NewLotDTO.LotLotExpiryDate = Convert.ToDateTime("9999/12/31");


                    Lot NewLot = new Lot();
                    // The DTO is converted to a Lot POCO. The empty instance created on the line
                    // above is replaced and never used.
                    NewLot = ObjectFormatter.GenericConversionDToToPoco<Lot>(NewLotDTO);
                    // Standard fields for the LOT entity are filled from the login before the
                    // save, so the stored lot carries them.
                    NewLot = GenericDal.StandardFieldAssiging<Lot>("LOT", NewLot, LoginDTO, true);

                    // The lot is saved through the caller's session, with null as the third
                    // argument.
                    GenericDal.Save<Lot>(NewLot, LoginDTO, null);

                    // These assignments write into the caller's own DTO objects. After the call,
                    // the list that was passed in holds the new pack number ids, lot ids and the
                    // FROMLOT status.
                    PackNumberDTOs[i].PackNumberId = (PackNumberAutoNumberDTO.StartNumber + i);
                    PackNumberDTOs[i].LotId = (LotAutoNumberDTO.StartNumber + i);
                    // Packs created from lot formation are marked with status "FROMLOT".
                    PackNumberDTOs[i].PackNumberStatus = "FROMLOT";
                    PackNumber NewPackNumber = new PackNumber();
                    // Conversion happens only after the id, lot link and status are set on the
                    // DTO, so the saved pack number contains all three.
                    NewPackNumber = ObjectFormatter.GenericConversionDToToPoco<PackNumber>(PackNumberDTOs[i]);
                    GenericDal.Save<PackNumber>(NewPackNumber, LoginDTO, null);
                }

                // true means every row's lot and pack number were saved. Any failure leaves the
                // method through the exception instead, so false is never returned.
                return true;
            }
            catch (Exception ex)
            {
                // The exception is rethrown to the caller. Nothing is undone here, so rows saved
                // before the failure stay in the caller's session for the caller to commit or roll
                // back.
                throw ex;
            }
            finally
            {
                ObjectFormatter = null;
            }
        }

        #endregion

        /// <summary>
        /// Posts pack number and lot movements for a saved document of one of the supported entity
        /// types. The POCO supplies saved ids, and the DTO supplies the entered values.
        /// PackNumberTag 0 is a normal save, and 1 turns off pack number creation for existing-pack
        /// rows.
        /// </summary>
        public bool PackNumberUpdate(Object DTO, Object POCO, int EntityId, int PackNumberTag, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Helpers are created per call and set to null in the finally block, whichever branch
            // ran.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ObjectFormatter = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            // This DAL only builds SQL text in this method. Nothing it returns runs until the
            // single batched execution near the end.
            TalraVia.CustomCode.PackDetail.IPackDetailDAL PackDetailDAL = new TalraVia.CustomCode.PackDetail.PackDetailDAL();
            // GenericBLL is used only to read an existing pack number as JSON when its current
            // status must be kept.
            IGenericBusinessBLL GenericBLL = new GenericBusinessLayer.GenericBusinessBLL();
            // The reference stays null unless an existing pack is updated in its own session. The
            // catch block relies on that to decide whether a rollback is needed.
            IGenericLazyLoadingFrameDAL GenericDALNHinbernate = null;
            // This BLL instance saves the collected ledger rows once the branch for the entity has
            // finished.
            IPackDetailBLL PackDetailLib = new PackDetailBLL();
            // Branches append SQL statements to this string instead of running them, so all pack
            // status and quantity updates run in one call after the loops.
            String UpdateQuery = "";
            // Ledger rows from whichever branch runs are gathered here and saved together at the
            // end, after any lots and pack numbers they point at exist.
            List<PackDetailDTO> PackDetailDTOs = new List<PackDetailDTO>();
            PackDetailDTO NewMMPackDetailDTO = new PackDetailDTO();
            try
            {
                // EntityId selects one branch only. An id that matches none leaves the update
                // string and the row list empty, so the method only saves an empty ledger list and
                // returns true.
                if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectInspection)
                {
                    #region Inspection

                    InspectionDTO InspectionDTO = new InspectionDTO();
                    // The untyped DTO supplies the entered values, such as quantities, points,
                    // pick values and pack ids.
                    InspectionDTO = ObjectFormatter.ConvertObjecttoAny<InspectionDTO>(DTO);

                    Inspection Inspection = new Inspection();
                    // The POCO supplies the saved header and detail ids, plus the number and
                    // dates, that the ledger rows point back to.
                    Inspection = ObjectFormatter.ConvertObjecttoAny<Inspection>(POCO);

                    // The transaction type is read in the caller's session. Its class gates this
                    // branch, and its ToPackStatus becomes the target status for every inspected
                    // pack.
                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(InspectionDTO.BizTransactionTypeId, LoginDTO, null);


                    // Only grey inspections change pack numbers. Other inspection types produce no
                    // updates and no ledger rows.
                    if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.GreyInspection)
                    {
                        // The target status is read once and reused for every inspected row of the
                        // document.
                        String ToPackStatus = BizTransactionType.ToPackStatus;
                        Double UnitQuantity = 0;
                        Double GoodQuantity = -1;
                        Double GoodPoints = -1;
                        // UnitQuantity, GoodQuantity and GoodPoints are declared outside the loop.
                        // A row with neither a positive quantity nor positive points reuses the
                        // previous row's unit quantity.
                        for (int i = 0; i < InspectionDTO.InspectionDetailArray.Count; i++)
                        {
                            // A row is measured in quantity when it has an inspected quantity, and
                            // otherwise in points. GoodQuantity and GoodPoints start at -1 for each
                            // row, which marks "not given" for the update query.
                            GoodQuantity = -1;
                            GoodPoints = -1;
                            if(InspectionDTO.InspectionDetailArray[i].InspectionDetailInspectedQuantity>0)
                            {
                                 UnitQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailInspectedQuantity;
                                 GoodQuantity = UnitQuantity;
                            }
                            else if(InspectionDTO.InspectionDetailArray[i].InspectionDetailTotalPoints>0)
                            {
                                 UnitQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailTotalPoints;
                                 GoodPoints = UnitQuantity;
                            }

                            // One update statement per inspected row is appended. It passes the
                            // pack id, the inspection entity, the target status, the measured
                            // quantity, the target store, the good quantity and good points (-1
                            // when not used), 0 as the eighth argument, the work centre and the
                            // row's pick value.
                            UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(InspectionDTO.InspectionDetailArray[i].PackNumberId, EntityConstant.ObjectInspection, ToPackStatus, UnitQuantity,InspectionDTO.ToStoreId, GoodQuantity, GoodPoints, 0, InspectionDTO.WorkCenterId, InspectionDTO.InspectionDetailArray[i].InspectionDetailPick);

                            #region PackDetail

                            //for Update PackDetailTable
                            NewMMPackDetailDTO = new PackDetailDTO();

                            // The pack id comes from the DTO row, while the object, item and SKU
                            // ids come from the POCO row at the same index i. Both detail arrays
                            // must therefore have the same order and length.
                            NewMMPackDetailDTO.PackDetailPackNumberId = InspectionDTO.InspectionDetailArray[i].PackNumberId;
                            NewMMPackDetailDTO.BizTransactionTypeId = InspectionDTO.BizTransactionTypeId;
                            NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectInspection;
                            NewMMPackDetailDTO.PackDetailObjectHeaderId = Inspection.Id;
                            NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectInspectionDetail;
                            NewMMPackDetailDTO.PackDetailObjectId = Inspection.InspectionDetailArray[i].Id;
                            NewMMPackDetailDTO.ItemId = Inspection.InspectionDetailArray[i].Item.Id;
                            NewMMPackDetailDTO.SKUId = Inspection.InspectionDetailArray[i].Sku.Id;
                            // Each inspection row becomes exactly one ledger row, so the serial is
                            // always 1.
                            NewMMPackDetailDTO.PackDetailSlNo = 1;
                            // The ledger quantity is whichever measure was chosen above, so a
                            // points-based row records its points as the quantity. For example, a
                            // row with 0 quantity and 0 points that follows a row of 40 also
                            // records 40.
                            NewMMPackDetailDTO.PackDetailQuantity = UnitQuantity;
                            // The remark records the source inspection's number and id for tracing
                            // the ledger row back.
                            NewMMPackDetailDTO.PackDetailRemarks = "From GreyInspection No: " + Inspection.Number + ", Id:" + Inspection.Id;
                            // Ledger number, date and reference fields come from the saved POCO
                            // header rather than from the DTO.
                            NewMMPackDetailDTO.PackDetailStockLedgerNumber = Inspection.Number;
                            NewMMPackDetailDTO.PackDetailStockLedgerDate = Inspection.Date;
                            NewMMPackDetailDTO.PackDetailReferenceNumber = Inspection.ReferenceNumber;
                            NewMMPackDetailDTO.PackDetailReferenceDate = Inspection.ReferenceDate;
                            // -1 marks no party branch on ledger rows that come from internal
                            // documents.
                            NewMMPackDetailDTO.PartyBranchId = -1;

                            // Rows are added only for grey inspections. No stock post type is set,
                            // so each row keeps the value a new PackDetailDTO starts with.
                            PackDetailDTOs.Add(NewMMPackDetailDTO);

                            #endregion
                        }
                    }

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectJobCard)
                {
                    #region JobCard

                    JobCardDTO JobCardDTO = new JobCardDTO();
                    // The DTO gives the material quantities and pack ids. The POCO converted on
                    // the next lines gives the saved header and material ids.
                    JobCardDTO = ObjectFormatter.ConvertObjecttoAny<JobCardDTO>(DTO);

                    JobCard JobCard = new JobCard();
                    JobCard = ObjectFormatter.ConvertObjecttoAny<JobCard>(POCO);

                    // The type is fetched once per job card. Its class gates the branch, and its
                    // ToPackStatus is the target for every material's pack.
                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(JobCardDTO.BizTransactionTypeId, LoginDTO, null);


                    // Only processing job cards post. Each material line moves its pack to the
                    // type's target status and store.
                    if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.ProcessingJobCard)
                    {
                        // Each detail line can list several materials, and every material row is
                        // posted separately, both as a pack update and as a ledger row.
                        for (int i = 0; i < JobCardDTO.JobCardDetailArray.Count; i++)
                        {
                            for (int j = 0; j < JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray.Count; j++)
                            {
                                // -1 for good quantity and points means they are not given for job
                                // card material.
                                UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].PackNumberId, EntityConstant.ObjectJobCard, BizTransactionType.ToPackStatus, JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].JobCardMaterialQuantity, JobCardDTO.ToStoreId, -1, -1, 0, JobCardDTO.WorkCenterId, 0);

                                #region PackDetail

                                //for Update PackDetailTable
                                NewMMPackDetailDTO = new PackDetailDTO();

                                // The material row's pack id is the pack being moved. Header and
                                // material ids come from the POCO at the same i and j positions,
                                // so the POCO's nesting must match the DTO's.
                                NewMMPackDetailDTO.PackDetailPackNumberId = JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].PackNumberId;
                                NewMMPackDetailDTO.BizTransactionTypeId = JobCardDTO.BizTransactionTypeId;
                                NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectJobCard;
                                NewMMPackDetailDTO.PackDetailObjectHeaderId = JobCard.Id;
                                NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectJobCardMaterial;
                                NewMMPackDetailDTO.PackDetailObjectId = JobCard.JobCardDetailArray[i].JobCardMaterialArray[j].Id;
                                // Item and SKU come from the detail line, so all materials of one
                                // line are recorded under the same item and SKU.
                                NewMMPackDetailDTO.ItemId = JobCard.JobCardDetailArray[i].Item.Id;
                                NewMMPackDetailDTO.SKUId = JobCard.JobCardDetailArray[i].SKU.Id;
                                NewMMPackDetailDTO.PackDetailSlNo = 1;
                                // The ledger quantity is the same material quantity that was
                                // passed to the pack update above.
                                NewMMPackDetailDTO.PackDetailQuantity = JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].JobCardMaterialQuantity;
                                NewMMPackDetailDTO.PackDetailRemarks = "From ProcessingJobCard No: " + JobCard.JobCardNumber + ", Id:" + JobCard.Id;
                                // The remark uses the POCO's job card number, while the ledger
                                // number, date and references are taken from the DTO.
                                NewMMPackDetailDTO.PackDetailStockLedgerNumber = JobCardDTO.JobCardJobCardNumber;
                                NewMMPackDetailDTO.PackDetailStockLedgerDate = JobCardDTO.JobCardJobCardDate;
                                NewMMPackDetailDTO.PackDetailReferenceNumber = JobCardDTO.JobCardReferenceNumber;
                                NewMMPackDetailDTO.PackDetailReferenceDate = JobCardDTO.JobCardReferenceDate;
                                NewMMPackDetailDTO.PartyBranchId = -1;
                                PackDetailDTOs.Add(NewMMPackDetailDTO);

                                #endregion
                            }

                        }
                    }

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectProcessingProduction)
                {
                    #region ProcessingProduction

                    ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                    // The DTO gives the output and piece quantities. The POCO converted on the
                    // next lines gives the saved header and material ids.
                    ProcessingProductionDTO = ObjectFormatter.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);

                    ProcessingProduction ProcessingProduction = new ProcessingProduction();
                    ProcessingProduction = ObjectFormatter.ConvertObjecttoAny<ProcessingProduction>(POCO);

                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(ProcessingProductionDTO.BizTransactionTypeId, LoginDTO, null);


                    // Only types of the processing production class post. Any other class falls
                    // through with nothing queued and no ledger rows.
                    if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.ProcessingProduction)
                    {
                        // Items form the outer loop and their material rows the inner loop. Each
                        // material row gives one update and one ledger row.
                        for (int i = 0; i < ProcessingProductionDTO.ProductionItemArray.Count; i++)
                        {
                            for (int j = 0; j < ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray.Count; j++)
                            {
                                // The pack quantity is the item's output quantity, and the good
                                // quantity is the material's piece output. The same item output is
                                // repeated for every material row of that item.
                                UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].PackNumberId, EntityConstant.ObjectProcessingProduction, BizTransactionType.ToPackStatus, ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity, ProcessingProductionDTO.StoreId, ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialPieceOutputQuantity, -1, 0, ProcessingProductionDTO.WorkCenterId, 0);

                                #region PackDetail

                                //for Update PackDetailTable
                                NewMMPackDetailDTO = new PackDetailDTO();

                                // The pack being posted is the material's pack, not a pack of the
                                // produced item.
                                NewMMPackDetailDTO.PackDetailPackNumberId = ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].PackNumberId;
                                NewMMPackDetailDTO.BizTransactionTypeId = ProcessingProductionDTO.BizTransactionTypeId;
                                NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectProcessingProduction;
                                NewMMPackDetailDTO.PackDetailObjectHeaderId = ProcessingProduction.Id;
                                NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectProductionMaterial;
                                NewMMPackDetailDTO.PackDetailObjectId = ProcessingProduction.ProductionItemArray[i].ProductionMaterialArray[j].Id;
                                // Item and SKU are those of the produced item line, shared by all
                                // of its material rows.
                                NewMMPackDetailDTO.ItemId = ProcessingProduction.ProductionItemArray[i].Item.Id;
                                NewMMPackDetailDTO.SKUId = ProcessingProduction.ProductionItemArray[i].SKU.Id;
                                NewMMPackDetailDTO.PackDetailSlNo = 1;
                                NewMMPackDetailDTO.PackDetailQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                                // The good quantity is the material's own piece output. Two
                                // material rows of one item can therefore record the same total
                                // quantity but different good quantities.
                                NewMMPackDetailDTO.PackDetailGoodQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialPieceOutputQuantity;
                                NewMMPackDetailDTO.PackDetailRemarks = "From ProcessingProduction No: " + ProcessingProduction.ProductionNumber + ", Id:" + ProcessingProduction.Id;
                                // The ledger number, date and references come from the DTO, while
                                // the remark above uses the POCO's production number.
                                NewMMPackDetailDTO.PackDetailStockLedgerNumber = ProcessingProductionDTO.ProcessingProductionProductionNumber;
                                NewMMPackDetailDTO.PackDetailStockLedgerDate = ProcessingProductionDTO.ProcessingProductionProcessingProductionDate;
                                NewMMPackDetailDTO.PackDetailReferenceNumber = ProcessingProductionDTO.ProcessingProductionReferenceNumber;
                                NewMMPackDetailDTO.PackDetailReferenceDate = ProcessingProductionDTO.ProcessingProductionReferenceDate;
                                NewMMPackDetailDTO.PartyBranchId = -1;
                                PackDetailDTOs.Add(NewMMPackDetailDTO);

                                #endregion
                            }

                        }
                    }

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectMMHead)
                {
                    #region MMHead

                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    // The DTO holds the movement's detail lines and their pack rows. The POCO
                    // below gives the saved ids, audit fields and navigation properties such as
                    // OU, Store and PartyBranch.
                    MMHeadDTO = ObjectFormatter.ConvertObjecttoAny<MMHeadDTO>(DTO);

                    MMHead MMHead = new MMHead();
                    MMHead = ObjectFormatter.ConvertObjecttoAny<MMHead>(POCO);
                    // This is the running excise serial for the document. It stays 0 unless the
                    // type posts stock and a settings row exists for the operating unit.
                    Int32 MMExciseSLNo = 0;
                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);

                    // The class is looked up by the type's class id. Its StockPostType,
                    // InputPostType and OutputPosttype decide the posting direction of the lot and
                    // pack rows below.
                    BIZTransactionClass BizTransactionClass = GenericDal.Get<BIZTransactionClass>(BizTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    // The transaction type must carry a LotType object. Its id is stamped on every
                    // lot created in this branch.
                    Int32 LotTypeId = BizTransactionType.LotType.Id;

                    if (BizTransactionType.StockPostType == 0)
                    {
                        // Excise serials are read only when the transaction type posts stock
                        // (StockPostType 0). If the operating unit has no settings row, numbering
                        // starts from 0.
                        String CompanyOULevelSettingsforExcise = "SELECT PACKEXCISESLNO as OULevelSettingPackExciseSlNo FROM MOULEVELSETTING WHERE OUID=" + LoginDTO.WorkOUId;
                        // The column alias maps PACKEXCISESLNO onto the DTO property. The query
                        // runs for the login's working operating unit, not for the movement's own
                        // OU field.
                        IList<OULevelSettingDTO> OULevelSettingDTOs = GenericDal.ExceuteSelectQuery<OULevelSettingDTO>(CompanyOULevelSettingsforExcise, LoginDTO);
                        if (OULevelSettingDTOs.Count > 0)
                        {
                            MMExciseSLNo = OULevelSettingDTOs[0].OULevelSettingPackExciseSlNo;
                        }
                    }


                    #region Store PackDetailDTOs

                    // j walks the detail lines and i the pack rows inside each line. Both passes
                    // below repeat for every detail line before the next line starts.
                    for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                    {
                        #region Lot Issue

                        // 1] Detail

                        Int32 LotId = -1;

                        // First pass: every pack row of the line gets a lot id, either its own or
                        // a found or new lot. The second pass can then post lots and pack numbers
                        // with ids already resolved.
                        if (MMHeadDTO.MMDetailArray[j].MMPackDetailArray.Count != 0)
                        {


                            // Rows are handled in order, so a lot created for an earlier row is
                            // found again by SaveAndGetLotId when a later row has the same number,
                            // item and SKU.
                            for (int i = 0; i < MMHeadDTO.MMDetailArray[j].MMPackDetailArray.Count; i++)
                            {
                                // A non-zero lot id is kept, including -1. Only 0 triggers finding
                                // or creating a lot from the row's lot number.
                                if (MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId != 0)
                                {
                                    #region LotDetail Store

                                    // The row's own lot is used unchanged, including -1, which the
                                    // second loop treats as no lot and skips.
                                    LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;

                                    #endregion
                                }
                                else
                                {
                                    #region Lot Store

                                    LotDTO LotDTO = new LotDTO();
                                    // The lot number text comes from the pack row, and item and
                                    // SKU come from its detail line.
                                    LotDTO.LotLotNumber = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotNumber;
                                    LotDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                                    LotDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                                    // New lots carry no process (-1) and take the transaction
                                    // type's lot type.
                                    LotDTO.ProcessId = -1;
                                    LotDTO.LotTypeId = LotTypeId;

                                    // The lot date is the movement date. Audit fields, status and
                                    // version are copied from the saved POCO.
                                    LotDTO.LotLotDate = MMHeadDTO.MMHeadDate;
                                    LotDTO.LotCreatedById = MMHead.CreatedById;
                                    LotDTO.LotCreatedOn = MMHead.CreatedOn;
                                    LotDTO.LotModifiedById = MMHead.ModifiedById;
                                    LotDTO.LotModifiedOn = MMHead.ModifiedOn;
                                    LotDTO.LotStatus = MMHead.Status;
                                    LotDTO.LotVersion = MMHead.Version;


                                    // This returns the existing lot when one with the same number,
                                    // item and SKU exists. Otherwise a new lot is saved and
                                    // flushed, and its id comes back.
                                    LotId = SaveAndGetLotId(LotDTO, LoginDTO, GenericDal);
                                    // The lot id is written back to the row so the posting loop
                                    // below finds it.
                                    MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId = LotId;


                                    #endregion
                                }
                            }

                        }


                        // The second pass runs over the same rows, each now holding a lot id from
                        // the first pass.
                        for (int i = 0; i < MMHeadDTO.MMDetailArray[j].MMPackDetailArray.Count; i++)
                        {

                            // Lot detail is saved per pack row only when the row has a real lot. 0
                            // and -1 are skipped.
                            if (MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId != 0 && MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId != -1)
                            {
                                #region Lot Detail Issue

                                // A fresh list per pack row means each LotDetailSave call below
                                // handles exactly one lot detail row.
                                List<LotDetailDTO> LotDetailDTOs = new List<LotDetailDTO>();
                                LotDetailDTO NewLotDetailDTO = new LotDetailDTO();

                                NewLotDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                NewLotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                                NewLotDetailDTO.LotDetailObjectHeaderId = MMHead.Id;
                                NewLotDetailDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                                // The lot detail points at the saved detail line taken from the
                                // POCO at position j.
                                NewLotDetailDTO.LotDetailObjectId = MMHead.MMDetailArray[j].Id;
                                // The serial is the pack row's own PackDetailSlNo, so lot detail
                                // serials follow the pack rows one to one.
                                NewLotDetailDTO.LotDetailSlNo = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailSlNo;
                                NewLotDetailDTO.LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;
                                NewLotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailQuantity;
                                NewLotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGoodQuantity;
                                NewLotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailRejectedQuantity;
                                NewLotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailReworkQuantity;
                                NewLotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailOtherQuantity;
                                // Pack id and pack quantity are those of the detail line, repeated
                                // on every lot row of that line.
                                NewLotDetailDTO.PackId = MMHeadDTO.MMDetailArray[j].PackId;
                                NewLotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[j].MMDetailPackQuantity;
                                NewLotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                // The operating unit comes from the login, while the store comes
                                // from the movement DTO.
                                NewLotDetailDTO.OUId = LoginDTO.WorkOUId;
                                NewLotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                NewLotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                NewLotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                NewLotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadReferenceDate;

                                // The lot posting direction is set only for stock-posting types,
                                // and only class values 0 and 1 map across. Otherwise the value
                                // the new DTO holds by default is used.
                                if (BizTransactionType.StockPostType == 0)
                                {
                                    if (BizTransactionClass.StockPostType == 0)
                                    {
                                        NewLotDetailDTO.LotDetailStockPostType = 0;

                                    }
                                    if (BizTransactionClass.StockPostType == 1)
                                    {
                                        NewLotDetailDTO.LotDetailStockPostType = 1;

                                    }
                                }

                                NewLotDetailDTO.PartyBranchId = -1;

                                LotDetailDTOs.Add(NewLotDetailDTO);

                                LotBLL LotBLL = new LotBLL();
                                // A new LotBLL is made for each row. The tag passed is always 0,
                                // whatever PackNumberTag the caller gave.
                                LotBLL.LotDetailSave(LotDetailDTOs, LoginDTO, 0, GenericDal);

                                #endregion
                            }

                            #region PackDetailMM
                            //for Update PackDetailTable
                            NewMMPackDetailDTO = new PackDetailDTO();
                            // The pack row from the input is reused, not copied. Everything
                            // assigned here is written into the caller's MMHeadDTO as well.
                            NewMMPackDetailDTO = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i];

                            // From here the caller's pack row becomes a ledger row. Header and
                            // line ids, item and SKU tie it back to the saved movement.
                            NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                            NewMMPackDetailDTO.PackDetailObjectHeaderId = MMHead.Id;
                            NewMMPackDetailDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                            NewMMPackDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                            NewMMPackDetailDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                            NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                            NewMMPackDetailDTO.PackDetailObjectId = MMHead.MMDetailArray[j].Id;
                            // OU and store come from the saved POCO's navigation properties, not
                            // from the DTO.
                            NewMMPackDetailDTO.OUId = MMHead.OU.Id;
                            NewMMPackDetailDTO.StoreId = MMHead.Store.Id;

                            // The ledger number and date are the saved movement's number and date.
                            NewMMPackDetailDTO.PackDetailStockLedgerNumber = MMHead.Number;
                            NewMMPackDetailDTO.PackDetailStockLedgerDate = MMHead.Date;

                            // A blank or null reference number falls back to the movement number,
                            // so the ledger row always carries some reference.
                            if (MMHead.ReferenceNumber == "" || MMHead.ReferenceNumber == null)
                            {
                                NewMMPackDetailDTO.PackDetailReferenceNumber = MMHead.Number;
                            }
                            else
                            {
                                NewMMPackDetailDTO.PackDetailReferenceNumber = MMHead.ReferenceNumber;
                            }

                            NewMMPackDetailDTO.PackDetailReferenceDate = MMHead.ReferenceDate;
                            // The party branch comes from the saved header. Ledger rows from the
                            // other entities in this method use -1 instead.
                            NewMMPackDetailDTO.PartyBranchId = MMHead.PartyBranch.Id;
                            // Stock posting direction: 0 adds, 1 subtracts, and 4 marks both or
                            // non-posting. Movement types follow the class. Other types follow the
                            // line's input or output side.
                            if (BizTransactionType.StockPostType == 0)
                            {
                                // IsMovementType 1 maps the class's single StockPostType, where 0
                                // stays 0, 1 stays 1 and 2 becomes 4.
                                if (BizTransactionType.IsMovementType == 1)
                                {
                                    if (BizTransactionClass.StockPostType == 1)
                                    {
                                        NewMMPackDetailDTO.PackDetailStockPostType = 1; // minus
                                    }
                                    if (BizTransactionClass.StockPostType == 0)
                                    {
                                        NewMMPackDetailDTO.PackDetailStockPostType = 0;// plus
                                    }
                                    if (BizTransactionClass.StockPostType == 2)
                                    {
                                        NewMMPackDetailDTO.PackDetailStockPostType = 4;// both
                                    }
                                }
                                else
                                {

                                    // Line type 1 uses the class InputPostType, and type 2 uses
                                    // OutputPosttype. A line type other than 1 or 2 sets nothing,
                                    // so the row keeps the post type the caller's pack row already
                                    // held.
                                    if (MMHeadDTO.MMDetailArray[j].MMDetailStockPostType == 1)
                                    {
                                        if (BizTransactionClass.InputPostType == 0)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 0;
                                        }
                                        if (BizTransactionClass.InputPostType == 1)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 1;
                                        }
                                        if (BizTransactionClass.InputPostType == 2)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 4;
                                        }
                                    }

                                    if (MMHeadDTO.MMDetailArray[j].MMDetailStockPostType == 2)
                                    {

                                        if (BizTransactionClass.OutputPosttype == 0)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 0;
                                        }
                                        if (BizTransactionClass.OutputPosttype == 1)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 1;
                                        }
                                        if (BizTransactionClass.OutputPosttype == 2)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 4;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // A type with any StockPostType other than 0 marks the row 4,
                                // regardless of the class.
                                NewMMPackDetailDTO.PackDetailStockPostType = 4;
                            }

                            // A new pack number is created only for rows with no pack id, outside
                            // the delete flow, and with pack number text. GetPackNumber returns an
                            // existing id when the same number already exists for that unit,
                            // store, work centre, item, SKU and lot.
                            if ((MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId == -1 || MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId == 0) && PackNumberTag == 0 && MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackNumberNumber.Trim() != "")
                            {
                                #region Multipack For New Pack Numbers


                                // Fields for a brand-new pack number are collected here and passed
                                // to GetPackNumber, which can still return an existing pack's id
                                // when the key matches.
                                PackNumberDTO NewPackNumberDTO = new PackNumberDTO();


                                // Unit, store and party branch come from the movement header, and
                                // the work centre comes from the transaction type.
                                NewPackNumberDTO.OUId = MMHeadDTO.OUId;
                                NewPackNumberDTO.StoreId = MMHeadDTO.StoreId;
                                NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                                NewPackNumberDTO.PartyBranchId = MMHeadDTO.PartyBranchId;

                                NewPackNumberDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                                NewPackNumberDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                                // The lot resolved in the first pass is part of GetPackNumber's
                                // lookup key, so the same number text in a different lot makes a
                                // different pack.
                                NewPackNumberDTO.LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;

                                NewPackNumberDTO.PackNumberNumber = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackNumberNumber;

                                // Quantities, weights, pack type and pick are copied from the pack
                                // row, so a created pack starts with exactly the row's values.
                                NewPackNumberDTO.PackNumberQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailQuantity;
                                NewPackNumberDTO.PackNumberNetQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailNetQuantity;
                                NewPackNumberDTO.PackNumberGoodQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGoodQuantity;
                                NewPackNumberDTO.PackNumberRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailRejectedQuantity;
                                NewPackNumberDTO.PackNumberReworkQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailReworkQuantity;
                                NewPackNumberDTO.PackNumberOtherQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailOtherQuantity;
                                NewPackNumberDTO.PackNumberPackType = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackType;
                                NewPackNumberDTO.PackNumberGrossWeight = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGrossWeight;
                                NewPackNumberDTO.PackNumberNetWeight = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailNetWeight;
                                NewPackNumberDTO.PackNumberPick = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackPick;
                                // For IsPackingQuality 3 the status is left unset on new packs.
                                // Existing packs keep their current status, read below.
                                if (BizTransactionType.IsPackingQuality != 3)
                                {
                                    NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                                }
                                // The pack starts on the movement date, and its pack id is taken
                                // from the detail line.
                                NewPackNumberDTO.PackNumberStartDate = MMHeadDTO.MMHeadDate;
                                NewPackNumberDTO.PackId = MMHeadDTO.MMDetailArray[j].PackId;
                                NewPackNumberDTO.OUId = MMHeadDTO.OUId;

                                // Inspection status: quality type 2 marks the pack inspected (1),
                                // and type 3 marks it with status 3. Other types leave the
                                // default.
                                if (BizTransactionType.IsPackingQuality == 2)
                                {
                                    // Pack InSpected YES
                                    NewPackNumberDTO.PackNumberInspectedStatus = 1;
                                }
                                else if (BizTransactionType.IsPackingQuality == 3)
                                {
                                    // Dont Not Inspected but Low is Applicable for this Packnumber
                                    NewPackNumberDTO.PackNumberInspectedStatus = 3;
                                }

                                // The found or created id replaces the row's pack id, so the
                                // ledger row points at that pack.
                                NewMMPackDetailDTO.PackDetailPackNumberId = GetPackNumber(NewPackNumberDTO, LoginDTO, GenericDal);

                                #endregion
                            }
                            else if (MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId == 0 && PackNumberTag == 0)
                            {
                                // This branch is reached only when the id is 0, the tag is 0 and
                                // the pack number text is blank, so the row is stored with -1 and
                                // has no pack. A row with id -1 and blank text matches no branch
                                // and simply keeps -1.
                                NewMMPackDetailDTO.PackDetailPackNumberId = -1;
                            }
                            else if (PackNumberTag == 1 || (MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId != -1 && MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId != 0))
                            {

                                #region Multipack For Existing Pack Number


                                // With tag 1 this branch runs for every row, whatever its pack id.
                                // Otherwise it runs only for rows that already carry a pack id,
                                // and it rebuilds the stored pack from the row.
                                PackNumberDTO NewPackNumberDTO = new PackNumberDTO();

                                // Setting the existing id makes the save below target that stored
                                // pack number instead of creating another one.
                                NewPackNumberDTO.PackNumberId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId;

                                NewPackNumberDTO.OUId = MMHeadDTO.OUId;
                                NewPackNumberDTO.StoreId = MMHeadDTO.StoreId;
                                // Store, work centre, party branch and lot are taken from this
                                // movement, so the saved pack takes the movement's store and the
                                // type's work centre.
                                NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                                NewPackNumberDTO.PartyBranchId = MMHeadDTO.PartyBranchId;

                                NewPackNumberDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                                NewPackNumberDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                                NewPackNumberDTO.LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;

                                NewPackNumberDTO.PackNumberNumber = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackNumberNumber;

                                // The stored quantities and weights are replaced by the row's
                                // values. They are not added to what the pack held before.
                                NewPackNumberDTO.PackNumberQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailQuantity;
                                NewPackNumberDTO.PackNumberNetQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailNetQuantity;
                                NewPackNumberDTO.PackNumberGoodQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGoodQuantity;
                                NewPackNumberDTO.PackNumberRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailRejectedQuantity;
                                NewPackNumberDTO.PackNumberReworkQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailReworkQuantity;
                                NewPackNumberDTO.PackNumberOtherQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailOtherQuantity;
                                NewPackNumberDTO.PackNumberPackType = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackType;
                                NewPackNumberDTO.PackNumberGrossWeight = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGrossWeight;
                                NewPackNumberDTO.PackNumberNetWeight = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailNetWeight;
                                NewPackNumberDTO.PackNumberPick = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackPick;
                                if (BizTransactionType.IsPackingQuality != 3)
                                {
                                    NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                                }
                                else
                                {
                                    // For IsPackingQuality 3 the existing status is kept. The
                                    // stored pack is fetched as JSON and its status is copied
                                    // across.
                                    String id = GenericBLL.GetGenericId("PACKNUMBER", MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId, LoginDTO, null);
                                    PackNumberDTO PickDetailDTO = new PackNumberDTO();
                                    // The JSON text from GetGenericId is deserialised only to copy
                                    // its status. Every other field of the stored pack is rebuilt
                                    // from the row.
                                    PickDetailDTO = ObjectFormatter.JsonDeserializerString<PackNumberDTO>(id);
                                    NewPackNumberDTO.PackNumberStatus = PickDetailDTO.PackNumberStatus;
                                }



                                NewPackNumberDTO.PackNumberStartDate = MMHeadDTO.MMHeadDate;
                                // The new-pack path takes the detail line's pack id, while this
                                // path uses the pack row's own PackId.
                                NewPackNumberDTO.PackId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackId;
                                NewPackNumberDTO.OUId = MMHeadDTO.OUId;

                                if (BizTransactionType.IsPackingQuality == 2)
                                {
                                    // Pack InSpected YES
                                    NewPackNumberDTO.PackNumberInspectedStatus = 1;
                                }
                                else if (BizTransactionType.IsPackingQuality == 3)
                                {
                                    // Dont Not Inspected but Low is Applicable for this Packnumber
                                    NewPackNumberDTO.PackNumberInspectedStatus = 3;
                                }

                                PackNumber NewPackNumber = new PackNumber();
                                // The DTO becomes a PackNumber POCO carrying the existing id.
                                NewPackNumber = ObjectFormatter.GenericConversionDToToPoco<PackNumber>(NewPackNumberDTO);

                                // Each existing pack is saved through its own NHibernate session
                                // and committed at once. That write is not part of the caller's
                                // GenericDal unit of work. The catch block can roll back only the
                                // last such session, and only if it was not yet committed.
                                GenericDALNHinbernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                // Each existing pack gets a new session object, and the reference
                                // from any earlier row is replaced by this one.
                                GenericDALNHinbernate.SaveOrUpdateGeneric(NewPackNumber, LoginDTO, null);
                                GenericDALNHinbernate.Commit();

                                #endregion
                            }

                            // Excise serials are assigned only when the type posts stock. Other
                            // rows keep 0.
                            if (BizTransactionType.StockPostType == 0)
                            {
                                NewMMPackDetailDTO.PackDetailExciseSlno = MMExciseSLNo;
                                // Each pack row takes the current serial, and the counter then
                                // moves on by one. Serials within one document are therefore
                                // consecutive in the order the rows are processed.
                                MMExciseSLNo = MMExciseSLNo + 1;
                            }
                            // Every pack row is added, including rows whose pack id ended as -1.
                            PackDetailDTOs.Add(NewMMPackDetailDTO);

                            #endregion
                        }

                        #endregion

                    }

                    #region Excise change on 20Dec18

                    if (BizTransactionType.StockPostType == 0)
                    {
                        List<PackDetailDTO> Pack = new List<PackDetailDTO>();
                        // Sorting by serial in descending order puts the highest serial first, so
                        // Pack[0] holds the largest value handed out in this document.
                        Pack = PackDetailDTOs.OrderByDescending(o => o.PackDetailExciseSlno).ToList();
                        if (Pack.Count > 0)
                        {
                            // The stored counter becomes one past the highest serial handed out in
                            // this document. For example, if the setting held 40 and three pack
                            // rows took 40, 41 and 42, the value written back is 43. Rows that did
                            // not take a serial keep 0 and sort last, so they do not affect the
                            // maximum.
                            String MMString = "UPDATE MOULEVELSETTING SET PACKEXCISESLNO='" + (Pack[0].PackDetailExciseSlno + 1) + "' where OUID=" + LoginDTO.WorkOUId;
                            // The counter is written through the caller's session after every row
                            // of the movement has been processed.
                            GenericDal.ExceuteUpdateQuery(MMString, LoginDTO);
                        }
                    }

                    #endregion

                    #endregion

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectPacking)
                {
                    #region Packing

                    PackingDTO PackingDTO = new PackingDTO();
                    // The packing DTO holds PackNumberArray rows. Each row is either a single pack
                    // or a multipack whose pieces sit in PackDetailArray.
                    PackingDTO = ObjectFormatter.ConvertObjecttoAny<PackingDTO>(DTO);

                    Packing Packing = new Packing();
                    Packing = ObjectFormatter.ConvertObjecttoAny<Packing>(POCO);

                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO, null);
                    // The lot type id is used only when a multipack piece needs a new lot.
                    Int32 LotTypeId = BizTransactionType.LotType.Id;
                    // The class decides the post type of single-pack rows and of the pieces' lot
                    // rows.
                    BIZTransactionClass BizTransactionClass = GenericDal.Get<BIZTransactionClass>(BizTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    String ToPackStatus = BizTransactionType.ToPackStatus;
                    Double UnitQuantity = 0;
                    for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                    {
                        // A pack row with no detail list is a single pack. A row with details is a
                        // multipack whose pieces are posted one by one below.
                        if (PackingDTO.PackNumberArray[i].PackDetailArray == null)//pack
                        {
                            if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)
                            {
                                // Only packing-class types update the pack. The call passes the
                                // net quantity and the row's own store, with 0 for good quantity
                                // and points and 1 as the eighth argument.
                                UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(PackingDTO.PackNumberArray[i].PackNumberId, EntityConstant.ObjectPacking,
                                                                                       ToPackStatus, PackingDTO.PackNumberArray[i].PackNumberNetQuantity,
                                                                                       PackingDTO.PackNumberArray[i].StoreId, 0, 0, 1, BizTransactionType.WorkCenter.Id, 0);
                            }

                            #region PackDetail Store

                            //for Update PackDetailTable
                            NewMMPackDetailDTO = new PackDetailDTO();

                            // A single pack is recorded against its own pack id, and both the
                            // header id and the object id are the packing header's id.
                            NewMMPackDetailDTO.PackDetailPackNumberId = PackingDTO.PackNumberArray[i].PackNumberId;
                            NewMMPackDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                            NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                            NewMMPackDetailDTO.PackDetailObjectHeaderId = Packing.Id;
                            NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                            NewMMPackDetailDTO.PackDetailObjectId = Packing.Id;
                            NewMMPackDetailDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                            // The lot comes from the packing header, not from the pack row.
                            NewMMPackDetailDTO.LotId = PackingDTO.LotId;
                            NewMMPackDetailDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                            // The serial number is the 1-based row position. Convert.ToInt16
                            // throws above 32767 rows.
                            NewMMPackDetailDTO.PackDetailSlNo = Convert.ToInt16(i + 1);
                            // Quantities and weights are copied from the row first, and the zero
                            // defaults below are applied afterwards.
                            NewMMPackDetailDTO.PackDetailQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity;
                            NewMMPackDetailDTO.PackDetailGoodQuantity = PackingDTO.PackNumberArray[i].PackNumberGoodQuantity;
                            NewMMPackDetailDTO.PackDetailNetQuantity = PackingDTO.PackNumberArray[i].PackNumberNetQuantity;
                            NewMMPackDetailDTO.PackDetailGrossWeight = PackingDTO.PackNumberArray[i].PackNumberGrossWeight;
                            NewMMPackDetailDTO.PackDetailNetWeight = PackingDTO.PackNumberArray[i].PackNumberNetWeight;
                            // Zero good or net quantity defaults to the full quantity. For
                            // example, a pack of 50 with no good quantity is recorded as 50 good.
                            if (NewMMPackDetailDTO.PackDetailGoodQuantity == 0)
                            {
                                NewMMPackDetailDTO.PackDetailGoodQuantity = NewMMPackDetailDTO.PackDetailQuantity;
                            }
                            if (NewMMPackDetailDTO.PackDetailNetQuantity == 0)
                            {
                                NewMMPackDetailDTO.PackDetailNetQuantity = NewMMPackDetailDTO.PackDetailQuantity;
                            }
                            // The row's remarks are kept as entered.
                            NewMMPackDetailDTO.PackDetailRemarks = PackingDTO.PackNumberArray[i].Remarks;
                            // The ledger number comes from the saved POCO, while the date and
                            // references come from the DTO.
                            NewMMPackDetailDTO.PackDetailStockLedgerNumber = Packing.PackingNumber;
                            NewMMPackDetailDTO.PackDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                            NewMMPackDetailDTO.PackDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                            NewMMPackDetailDTO.PackDetailReferenceDate = PackingDTO.PackingReferenceDate;
                            NewMMPackDetailDTO.OUId = PackingDTO.OUId;
                            NewMMPackDetailDTO.StoreId = PackingDTO.StoreId;
                            NewMMPackDetailDTO.PartyBranchId = -1;
                            // The row's DocumentDetailId is carried onto the ledger row unchanged.
                            NewMMPackDetailDTO.DocumentDetailId = PackingDTO.PackNumberArray[i].DocumentDetailId;




                            // Class post type 2 is stored as 4, and 0 and 1 keep their meaning.
                            if (BizTransactionClass.StockPostType == 1)
                            {
                                NewMMPackDetailDTO.PackDetailStockPostType = 1;
                            }
                            if (BizTransactionClass.StockPostType == 0)
                            {
                                NewMMPackDetailDTO.PackDetailStockPostType = 0;
                            }
                            if (BizTransactionClass.StockPostType == 2)
                            {
                                NewMMPackDetailDTO.PackDetailStockPostType = 4;
                            }

                            // A class StockPostType other than 0, 1 or 2 leaves the ledger row's
                            // default post type.
                            PackDetailDTOs.Add(NewMMPackDetailDTO);

                            #endregion
                        }
                        else
                        {
                            // A multipack updates its own pack the same way as a single pack,
                            // before its pieces are handled.
                            if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)
                            {
                                UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(PackingDTO.PackNumberArray[i].PackNumberId, EntityConstant.ObjectPacking,
                                                                                       ToPackStatus, PackingDTO.PackNumberArray[i].PackNumberNetQuantity,
                                                                                       PackingDTO.PackNumberArray[i].StoreId, 0, 0, 1, BizTransactionType.WorkCenter.Id, 0);
                            }

                            #region PackDetail  Multipack Single store

                            //for Update PackDetailTable
                            NewMMPackDetailDTO = new PackDetailDTO();

                            // Outside the picking slip screen, a multipack that replaces an
                            // earlier pack is recorded against the old pack id and marked 4. A
                            // fresh multipack keeps pack id 0 on its summary row.
                            if (PackingDTO.IsCalledFromPickingSlipScreen == 0)
                            {
                                if (PackingDTO.PackNumberArray[i].OldPackNumberId != -1)
                                {
                                    // The summary row takes the old pack's id, so the entry is
                                    // recorded against the replaced pack.
                                    NewMMPackDetailDTO.PackDetailPackNumberId = PackingDTO.PackNumberArray[i].OldPackNumberId;
                                }
                                else
                                {
                                    NewMMPackDetailDTO.PackDetailPackNumberId = PackingDTO.PackNumberArray[i].PackNumberId;
                                }
                            }
                            else
                            {
                                // From the picking slip screen, the multipack's own pack id is
                                // always used.
                                NewMMPackDetailDTO.PackDetailPackNumberId = PackingDTO.PackNumberArray[i].PackNumberId;
                            }

                            NewMMPackDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                            NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                            NewMMPackDetailDTO.PackDetailObjectHeaderId = Packing.Id;
                            NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                            NewMMPackDetailDTO.PackDetailObjectId = Packing.Id;
                            NewMMPackDetailDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                            NewMMPackDetailDTO.LotId = PackingDTO.LotId;
                            NewMMPackDetailDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                            NewMMPackDetailDTO.PackDetailSlNo = Convert.ToInt16(i + 1);
                            NewMMPackDetailDTO.PackDetailQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity;
                            // The summary row's good quantity is the full pack quantity, whatever
                            // good quantity the row carries. For example, a pack of 20 with 15
                            // good is recorded as 20 good.
                            NewMMPackDetailDTO.PackDetailGoodQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity;
                            NewMMPackDetailDTO.PackDetailNetQuantity = PackingDTO.PackNumberArray[i].PackNumberNetQuantity;
                            NewMMPackDetailDTO.PackDetailGrossWeight = PackingDTO.PackNumberArray[i].PackNumberGrossWeight;
                            NewMMPackDetailDTO.PackDetailNetWeight = PackingDTO.PackNumberArray[i].PackNumberNetWeight;

                            // Piece quantities and lot numbers are joined into the summary row's
                            // remark.
                            String Pieces = "";
                            for (int j = 0; j < PackingDTO.PackNumberArray[i].PackDetailArray.Count; j++)
                            {
                                if (j == 0)
                                {
                                    // The remark lists each piece as quantity and lot. For
                                    // example, pieces of 12 in L1 and 8 in L2 give "12(L1),8(L2)".
                                    Pieces = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity + "(" + PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber + ")";
                                }
                                else
                                {
                                    Pieces += "," + PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity + "(" + PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber + ")";
                                }
                            }

                            // The remark keeps the lot text as entered, including "none" for
                            // pieces that have no lot.
                            NewMMPackDetailDTO.PackDetailRemarks = "Pcs Length (LotNo): " + Pieces;

                            NewMMPackDetailDTO.PackDetailStockLedgerNumber = Packing.PackingNumber;
                            NewMMPackDetailDTO.PackDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                            NewMMPackDetailDTO.PackDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                            NewMMPackDetailDTO.PackDetailReferenceDate = PackingDTO.PackingReferenceDate;
                            NewMMPackDetailDTO.OUId = PackingDTO.OUId;
                            NewMMPackDetailDTO.StoreId = PackingDTO.StoreId;
                            NewMMPackDetailDTO.PartyBranchId = -1;
                            NewMMPackDetailDTO.DocumentDetailId = PackingDTO.PackNumberArray[i].DocumentDetailId;

                            // From the picking slip screen the summary row is always a receipt
                            // (0). Otherwise it is either tied to the old pack with type 4, or
                            // left without a pack.
                            if (PackingDTO.IsCalledFromPickingSlipScreen == 0)
                            {
                                if (PackingDTO.PackNumberArray[i].OldPackNumberId != -1)
                                {
                                    NewMMPackDetailDTO.PackDetailStockPostType = 4;
                                }
                                else
                                {
                                    // A fresh multipack clears to 0 the pack id set above and sets
                                    // no post type, so the row keeps the default post type.
                                    NewMMPackDetailDTO.PackDetailPackNumberId = 0;
                                }
                            }
                            else
                            {
                                NewMMPackDetailDTO.PackDetailStockPostType = 0;
                            }


                            // The summary row is added before any of its pieces are processed.
                            PackDetailDTOs.Add(NewMMPackDetailDTO);

                            // Each piece first resolves a lot, then a pack number, and is then
                            // rewritten as a ledger row.
                            for (int j = 0; j < PackingDTO.PackNumberArray[i].PackDetailArray.Count; j++)
                            {
                                Int32 lotid = -1;
                                // A piece with no lot id gets one by lot number. The text "none"
                                // in any case means the piece has no lot, and -1 is stored.
                                if (PackingDTO.PackNumberArray[i].PackDetailArray[j].LotId != -1)
                                {
                                    #region LotDetail Store

                                    // A given lot id is used as it is, and the lot posting in the
                                    // else branch is skipped for this piece.
                                    lotid = PackingDTO.PackNumberArray[i].PackDetailArray[j].LotId;

                                    #endregion
                                }
                                else
                                {
                                    // "none" is compared case-insensitively, so "None" or "NONE"
                                    // also skip lot creation.
                                    if (PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber.ToLower() != "none")
                                    {
                                        #region Lot Store

                                        // The new lot takes the multipack's item and SKU, the
                                        // packing date, and the audit, status and version fields
                                        // of the saved POCO.
                                        LotDTO LotDTO = new LotDTO();
                                        LotDTO.LotLotNumber = PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber;
                                        LotDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                                        LotDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                                        LotDTO.ProcessId = -1;
                                        LotDTO.LotTypeId = LotTypeId;

                                        LotDTO.LotLotDate = PackingDTO.PackingPackingDate;
                                        LotDTO.LotCreatedById = Packing.CreatedById;
                                        LotDTO.LotCreatedOn = Packing.CreatedOn;
                                        LotDTO.LotModifiedById = Packing.ModifiedById;
                                        LotDTO.LotModifiedOn = Packing.ModifiedOn;
                                        LotDTO.LotStatus = Packing.Status;
                                        LotDTO.LotVersion = Packing.Version;

                                        // An existing lot with the same number, item and SKU is
                                        // reused instead of creating a duplicate.
                                        lotid = SaveAndGetLotId(LotDTO, LoginDTO, GenericDal);
                                        #endregion
                                    }
                                    else
                                    {
                                        // A piece marked "none" keeps -1 and still receives a lot
                                        // detail row below, with lot -1.
                                        lotid = -1;
                                    }
                                    #region LotDetail Store

                                    // A lot posting is made only for pieces whose lot was just
                                    // resolved by number. Pieces that arrived with a lot id are
                                    // not posted to the lot ledger here.
                                    List<LotDetailDTO> LotDetailDTOs = new List<LotDetailDTO>();
                                    LotDetailDTO NewLotDetailDTO = new LotDetailDTO();

                                    NewLotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                    NewLotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                                    NewLotDetailDTO.LotDetailObjectHeaderId = Packing.Id;
                                    // A fixed object type id is used for the pieces' lot rows. The
                                    // pieces' ledger rows below use the same value.
                                    NewLotDetailDTO.ObjectTypeId = -1899996087;
                                    // The object id is the multipack's pack number id, so every
                                    // piece of one multipack points at it.
                                    NewLotDetailDTO.LotDetailObjectId = PackingDTO.PackNumberArray[i].PackNumberId;
                                    NewLotDetailDTO.LotDetailSlNo = 1;
                                    NewLotDetailDTO.LotId = lotid;
                                    // Quantities come from the piece, not from the multipack. For
                                    // example, a piece of 12 in lot L1 posts 12 to L1, with a pack
                                    // quantity equal to the number of pieces.
                                    NewLotDetailDTO.LotDetailQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity;
                                    NewLotDetailDTO.LotDetailGoodQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailGoodQuantity;
                                    NewLotDetailDTO.LotDetailRejectedQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailRejectedQuantity;
                                    NewLotDetailDTO.LotDetailReworkQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailReworkQuantity;
                                    NewLotDetailDTO.LotDetailOtherQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailOtherQuantity;
                                    NewLotDetailDTO.PackId = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackId;
                                    // The pack quantity of each piece's lot row is the number of
                                    // pieces in the multipack.
                                    NewLotDetailDTO.LotDetailPackQuantity = PackingDTO.PackNumberArray[i].PackDetailArray.Count;
                                    NewLotDetailDTO.LotDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                                    NewLotDetailDTO.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                                    NewLotDetailDTO.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                    NewLotDetailDTO.LotDetailReferenceDate = PackingDTO.PackingReferenceDate;
                                    // For stock-posting types, only class values 0 and 1 set a
                                    // direction. Otherwise the default stays.
                                    if (BizTransactionType.StockPostType == 0)
                                    {
                                        if (BizTransactionClass.StockPostType == 0)
                                        {
                                            NewLotDetailDTO.LotDetailStockPostType = 0;

                                        }
                                        if (BizTransactionClass.StockPostType == 1)
                                        {
                                            NewLotDetailDTO.LotDetailStockPostType = 1;

                                        }
                                    }

                                    NewLotDetailDTO.PartyBranchId = -1;

                                    LotDetailDTOs.Add(NewLotDetailDTO);



                                    LotBLL LotBLL = new LotBLL();
                                    // Each piece's lot row is saved at once, with tag 0.
                                    LotBLL.LotDetailSave(LotDetailDTOs, LoginDTO, 0, GenericDal);

                                    #endregion
                                }

                                // The pack id starts at -1, which is the value kept when the piece
                                // is marked "none".
                                Int32 packnumberid = -1;
                                // A piece keeps its pack id when given. Otherwise a pack is found
                                // or created by number, except when the number is "none", which
                                // leaves it without a pack (-1).
                                if (PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailPackNumberId != -1)
                                {
                                    #region PackNumber Store

                                    // A piece that arrives with a pack id keeps it, and no lookup
                                    // is made.
                                    packnumberid = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailPackNumberId;


                                    #endregion
                                }
                                else
                                {
                                    if (PackingDTO.PackNumberArray[i].PackDetailArray[j].PackNumberNumber.ToLower() != "none")
                                    {
                                        #region Multi Pack For Packing


                                        PackNumberDTO NewPackNumberDTO = new PackNumberDTO();

                                        // The new pack gets the packing's unit and store, the
                                        // transaction type's work centre and no party branch.
                                        NewPackNumberDTO.OUId = PackingDTO.OUId;
                                        NewPackNumberDTO.StoreId = PackingDTO.StoreId;
                                        NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                                        NewPackNumberDTO.PartyBranchId = -1;
                                        NewPackNumberDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                                        NewPackNumberDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                                        // The lot resolved above for this piece is part of the
                                        // lookup key.
                                        NewPackNumberDTO.LotId = lotid;
                                        NewPackNumberDTO.PackNumberNumber = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackNumberNumber;
                                        // Quantities, weights, pack type and pick are taken from
                                        // the piece itself.
                                        NewPackNumberDTO.PackNumberQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity;
                                        NewPackNumberDTO.PackNumberNetQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailNetQuantity;
                                        NewPackNumberDTO.PackNumberGoodQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailGoodQuantity;
                                        NewPackNumberDTO.PackNumberRejectedQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailRejectedQuantity;
                                        NewPackNumberDTO.PackNumberReworkQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailReworkQuantity;
                                        NewPackNumberDTO.PackNumberOtherQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailOtherQuantity;
                                        NewPackNumberDTO.PackNumberPackType = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackType;
                                        NewPackNumberDTO.PackNumberGrossWeight = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailGrossWeight;
                                        NewPackNumberDTO.PackNumberNetWeight = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailNetWeight;
                                        NewPackNumberDTO.PackNumberPick = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailPackPick;
                                        if (BizTransactionType.IsPackingQuality != 3)
                                        {
                                            NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                                        }
                                        // The pack starts on the packing date, and its pack id
                                        // comes from the piece.
                                        NewPackNumberDTO.PackNumberStartDate = PackingDTO.PackingPackingDate;
                                        NewPackNumberDTO.PackId = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackId;
                                        NewPackNumberDTO.OUId = PackingDTO.OUId;

                                        if (BizTransactionType.IsPackingQuality == 2)
                                        {
                                            // Pack InSpected YES
                                            NewPackNumberDTO.PackNumberInspectedStatus = 1;
                                        }
                                        else if (BizTransactionType.IsPackingQuality == 3)
                                        {
                                            // Dont Not Inspected but Low is Applicable for this Packnumber
                                            NewPackNumberDTO.PackNumberInspectedStatus = 3;
                                        }

                                        // The packing screen lookup queries the table directly in
                                        // the same session. A pack created for an earlier piece of
                                        // this save is found again, not duplicated.
                                        packnumberid = GetPackNumberForPackagingScreen(NewPackNumberDTO, LoginDTO, GenericDal);
                                        #endregion
                                    }
                                    else
                                    {
                                        // "none", in any letter case, leaves the piece without a
                                        // pack.
                                        packnumberid = -1;
                                    }
                                }

                                #region PackDetailStore

                                //for Update PackDetailTable
                                NewMMPackDetailDTO = new PackDetailDTO();
                                // The input pack detail is modified in place. Its pack id, header
                                // ids and defaults become visible to the caller.
                                NewMMPackDetailDTO = PackingDTO.PackNumberArray[i].PackDetailArray[j];
                                // Header, item, SKU, OU and store are overwritten with the
                                // packing's values directly on the caller's piece object.
                                NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                                NewMMPackDetailDTO.PackDetailObjectHeaderId = Packing.Id;
                                NewMMPackDetailDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                                NewMMPackDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                NewMMPackDetailDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                                // This is the same fixed object type id as the piece's lot row,
                                // and the object id is again the multipack's pack id.
                                NewMMPackDetailDTO.ObjectTypeId = -1899996087;
                                NewMMPackDetailDTO.PackDetailObjectId = PackingDTO.PackNumberArray[i].PackNumberId;
                                NewMMPackDetailDTO.OUId = PackingDTO.OUId;
                                NewMMPackDetailDTO.StoreId = PackingDTO.StoreId;

                                // The ledger number and date come from the packing DTO.
                                NewMMPackDetailDTO.PackDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                                NewMMPackDetailDTO.PackDetailStockLedgerDate = PackingDTO.PackingPackingDate;

                                // The resolved pack id, possibly -1, replaces whatever id the
                                // piece held before.
                                NewMMPackDetailDTO.PackDetailPackNumberId = packnumberid;

                                // Zero good or net quantity on a piece falls back to its full
                                // quantity.
                                if (NewMMPackDetailDTO.PackDetailGoodQuantity == 0)
                                {
                                    NewMMPackDetailDTO.PackDetailGoodQuantity = NewMMPackDetailDTO.PackDetailQuantity;
                                }
                                if (NewMMPackDetailDTO.PackDetailNetQuantity == 0)
                                {
                                    NewMMPackDetailDTO.PackDetailNetQuantity = NewMMPackDetailDTO.PackDetailQuantity;
                                }

                                // An empty reference number falls back to the packing document
                                // number, so the ledger always carries a reference.
                                if (PackingDTO.PackingReferenceNumber == "" || PackingDTO.PackingReferenceNumber == null)
                                {
                                    NewMMPackDetailDTO.PackDetailReferenceNumber = PackingDTO.PackingPackingNumber;
                                }
                                else
                                {
                                    NewMMPackDetailDTO.PackDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                }

                                NewMMPackDetailDTO.PackDetailReferenceDate = PackingDTO.PackingReferenceDate;
                                NewMMPackDetailDTO.PartyBranchId = -1;
                                // Each piece is recorded as an issue (1), while the multipack
                                // summary row records the other side.
                                NewMMPackDetailDTO.PackDetailStockPostType = 1;
                                // The piece's own remark stays as entered.
                                NewMMPackDetailDTO.PackDetailRemarks = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailRemarks;

                                #endregion


                            }



                            #endregion
                        }

                    }



                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectProduction)
                {
                    #region Production

                    ProductionDTO ProductionDTO = new ProductionDTO();
                    // The DTO holds one or more production detail lines and the pack rows in
                    // PackDetailArray. The POCO supplies the saved ids, status and version.
                    ProductionDTO = ObjectFormatter.ConvertObjecttoAny<ProductionDTO>(DTO);

                    Production Production = new Production();
                    Production = ObjectFormatter.ConvertObjecttoAny<Production>(POCO);
                    // The excise serial counter is read from settings only when the type posts
                    // stock.
                    Int32 MMExciseSLNo = 0;
                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO, null);
                    BIZTransactionClass BizTransactionClass = GenericDal.Get<BIZTransactionClass>(BizTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    // This is the lot type id of the transaction type, stamped on any lot created
                    // below.
                    Int32 LotTypeId = BizTransactionType.LotType.Id;

                    if (BizTransactionType.StockPostType == 0)
                    {
                        // This is the same settings read as in the movement branch. A missing row
                        // keeps the counter at 0.
                        String CompanyOULevelSettingsforExcise = "SELECT PACKEXCISESLNO as OULevelSettingPackExciseSlNo FROM MOULEVELSETTING WHERE OUID=" + LoginDTO.WorkOUId;
                        IList<OULevelSettingDTO> OULevelSettingDTOs = GenericDal.ExceuteSelectQuery<OULevelSettingDTO>(CompanyOULevelSettingsforExcise, LoginDTO);
                        if (OULevelSettingDTOs.Count > 0)
                        {
                            MMExciseSLNo = OULevelSettingDTOs[0].OULevelSettingPackExciseSlNo;
                        }
                    }




                    #region Store PackDetailDTOs

                    // The lot is shared by every pack row of the production. New pack numbers
                    // below use it. Existing ones keep the lot on their row.
                    Int32 LotId = -1;

                    #region Lot Issue

                    // 1] Detail




                    if (ProductionDTO.PackDetailArray.Count != 0)
                    {
                        // A production uses one lot for all its pack rows, taken from the first
                        // row. If that row has no lot (-1), a lot is found or created and posted
                        // once for the first production detail.
                        if (ProductionDTO.PackDetailArray[0].LotId != -1)
                        {
                            #region LotDetail Store

                            // The first row's lot is taken for the production, and no lot detail
                            // is posted for it.
                            LotId = ProductionDTO.PackDetailArray[0].LotId;

                            #endregion
                        }
                        else
                        {
                            #region Lot Store

                            LotDTO LotDTO = new LotDTO();
                            // The lot number text of the first pack row names the new lot.
                            LotDTO.LotLotNumber = ProductionDTO.PackDetailArray[0].LotNumber;
                            // Item and SKU always come from the first production detail line, so a
                            // production is treated as producing a single item.
                            LotDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                            LotDTO.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                            LotDTO.ProcessId = -1;
                            LotDTO.LotTypeId = LotTypeId;

                            LotDTO.LotLotDate = ProductionDTO.ProductionDate;
                            // Audit fields are the logged-in user and the current time, not the
                            // production's own audit values.
                            LotDTO.LotCreatedById = LoginDTO.UserId;
                            LotDTO.LotCreatedOn = DateTime.Now;
                            LotDTO.LotModifiedById = LoginDTO.UserId;
                            LotDTO.LotModifiedOn = DateTime.Now;
                            // Status and version come from the saved POCO.
                            LotDTO.LotStatus = Production.Status;
                            LotDTO.LotVersion = Production.Version;

                            // The lot is found or created here, and the returned id is used by
                            // every new pack number below.
                            LotId = SaveAndGetLotId(LotDTO, LoginDTO, GenericDal);
                            #endregion

                            #region LotDetailStore

                            List<LotDetailDTO> LotDetailDTOs = new List<LotDetailDTO>();

                            LotDetailDTO NewLotDetailDTO = new LotDetailDTO();

                            NewLotDetailDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                            NewLotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectProduction;
                            NewLotDetailDTO.LotDetailObjectHeaderId = Production.Id;
                            NewLotDetailDTO.ObjectTypeId = EntityConstant.ObjectProductionDetail;
                            // The lot detail points at the first saved production detail line.
                            NewLotDetailDTO.LotDetailObjectId = Production.ProductionDetailArray[0].Id;
                            NewLotDetailDTO.LotDetailSlNo = 1;
                            NewLotDetailDTO.LotId = LotId;
                            NewLotDetailDTO.OUId = LoginDTO.WorkOUId;
                            // The lot receipt goes into the production's ToStoreId, while the pack
                            // rows below use the FromStore.
                            NewLotDetailDTO.StoreId = ProductionDTO.ToStoreId;
                            // The lot receipt carries the good quantity of the first production
                            // line, and its pack quantity is set to that same good quantity.
                            NewLotDetailDTO.LotDetailQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailGoodQuantity;
                            NewLotDetailDTO.LotDetailGoodQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailGoodQuantity;
                            NewLotDetailDTO.LotDetailRejectedQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailRejectedQuantity;
                            NewLotDetailDTO.LotDetailReworkQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailReworkQuantity;
                            NewLotDetailDTO.LotDetailOtherQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailOtherQuantity;
                            // The lot row has no pack (-1).
                            NewLotDetailDTO.PackId = -1;
                            NewLotDetailDTO.LotDetailPackQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailGoodQuantity;
                            NewLotDetailDTO.LotDetailStockLedgerNumber = ProductionDTO.ProductionNumber;
                            NewLotDetailDTO.LotDetailStockLedgerDate = ProductionDTO.ProductionDate;
                            NewLotDetailDTO.LotDetailReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                            NewLotDetailDTO.LotDetailReferenceDate = ProductionDTO.ProductionReferenceDate;
                            // The lot row is always a receipt (0), whatever the transaction class.
                            NewLotDetailDTO.LotDetailStockPostType = 0;
                            NewLotDetailDTO.PartyBranchId = -1;


                            LotDetailDTOs.Add(NewLotDetailDTO);



                            LotBLL LotBLL = new LotBLL();
                            // The lot row is saved with tag 0 as soon as the lot is created.
                            LotBLL.LotDetailSave(LotDetailDTOs, LoginDTO, 0, GenericDal);

                            #endregion
                        }
                    }
                    #endregion



                    // Every pack row is posted against the first production detail line.
                    for (int i = 0; i < ProductionDTO.PackDetailArray.Count; i++)
                    {


                        #region PackDetailStore

                        //for Update PackDetailTable
                        NewMMPackDetailDTO = new PackDetailDTO();
                        // The production pack row from the input is updated in place, not copied.
                        NewMMPackDetailDTO = ProductionDTO.PackDetailArray[i];

                        NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectProduction;
                        NewMMPackDetailDTO.PackDetailObjectHeaderId = Production.Id;
                        NewMMPackDetailDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                        NewMMPackDetailDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                        NewMMPackDetailDTO.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                        NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectProductionDetail;
                        NewMMPackDetailDTO.PackDetailObjectId = Production.ProductionDetailArray[0].Id;
                        // OU and store come from the saved POCO, and the store is the production's
                        // FromStore.
                        NewMMPackDetailDTO.OUId = Production.OU.Id;
                        NewMMPackDetailDTO.StoreId = Production.FromStore.Id;

                        NewMMPackDetailDTO.PackDetailStockLedgerNumber = Production.Number;
                        NewMMPackDetailDTO.PackDetailStockLedgerDate = Production.Date;

                        // A blank or null reference number falls back to the production number.
                        if (Production.ReferenceNumber == "" || Production.ReferenceNumber == null)
                        {
                            NewMMPackDetailDTO.PackDetailReferenceNumber = Production.Number;
                        }
                        else
                        {
                            NewMMPackDetailDTO.PackDetailReferenceNumber = Production.ReferenceNumber;
                        }

                        NewMMPackDetailDTO.PackDetailReferenceDate = Production.ReferenceDate;
                        NewMMPackDetailDTO.PartyBranchId = -1;

                        // Transfer post types 0 and 2 map to receipt (0), and 1 and 3 map to issue
                        // (1). Any other value stays -1, and Convert.ToByte(-1) throws an
                        // OverflowException.
                        Int32 packStockPostType = -1;
                        if (BizTransactionType.TransferStockPostType == 0)
                        {
                            packStockPostType = 0;
                        }
                        if (BizTransactionType.TransferStockPostType == 1)
                        {
                            packStockPostType = 1;
                        }
                        if (BizTransactionType.TransferStockPostType == 2)
                        {
                            packStockPostType = 0;
                        }
                        if (BizTransactionType.TransferStockPostType == 3)
                        {
                            packStockPostType = 1;
                        }

                        // The mapped value is converted to a byte before it is stored. For
                        // example, TransferStockPostType 3 maps to 1 and is stored as issue.
                        NewMMPackDetailDTO.PackDetailStockPostType = Convert.ToByte(packStockPostType);


                        // A new pack number is made only for rows without a pack id, outside the
                        // delete flow, and with pack number text.
                        if ((ProductionDTO.PackDetailArray[i].PackDetailPackNumberId == -1 || ProductionDTO.PackDetailArray[i].PackDetailPackNumberId == 0) && PackNumberTag == 0 && ProductionDTO.PackDetailArray[i].PackNumberNumber.Trim() != "")
                        {

                            #region Multipack For New Pack Numbers


                            PackNumberDTO NewPackNumberDTO = new PackNumberDTO();


                            // A new pack gets the production's unit, its FromStoreId, the type's
                            // work centre and no party branch.
                            NewPackNumberDTO.OUId = ProductionDTO.OUId;
                            NewPackNumberDTO.StoreId = ProductionDTO.FromStoreId;
                            NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                            NewPackNumberDTO.PartyBranchId = -1;

                            NewPackNumberDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                            NewPackNumberDTO.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                            // New packs take the production-wide lot from above, not the row's own
                            // LotId.
                            NewPackNumberDTO.LotId = LotId;

                            NewPackNumberDTO.PackNumberNumber = ProductionDTO.PackDetailArray[i].PackNumberNumber;

                            NewPackNumberDTO.PackNumberQuantity = ProductionDTO.PackDetailArray[i].PackDetailQuantity;
                            NewPackNumberDTO.PackNumberNetQuantity = ProductionDTO.PackDetailArray[i].PackDetailNetQuantity;
                            NewPackNumberDTO.PackNumberGoodQuantity = ProductionDTO.PackDetailArray[i].PackDetailGoodQuantity;
                            NewPackNumberDTO.PackNumberRejectedQuantity = ProductionDTO.PackDetailArray[i].PackDetailRejectedQuantity;
                            NewPackNumberDTO.PackNumberReworkQuantity = ProductionDTO.PackDetailArray[i].PackDetailReworkQuantity;
                            NewPackNumberDTO.PackNumberOtherQuantity = ProductionDTO.PackDetailArray[i].PackDetailOtherQuantity;
                            NewPackNumberDTO.PackNumberPackType = ProductionDTO.PackDetailArray[i].PackType;
                            NewPackNumberDTO.PackNumberGrossWeight = ProductionDTO.PackDetailArray[i].PackDetailGrossWeight;
                            NewPackNumberDTO.PackNumberNetWeight = ProductionDTO.PackDetailArray[i].PackDetailNetWeight;
                            NewPackNumberDTO.PackNumberPick = ProductionDTO.PackDetailArray[i].PackDetailPackPick;
                            if (BizTransactionType.IsPackingQuality != 3)
                            {
                                NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                            }
                            NewPackNumberDTO.PackNumberStartDate = ProductionDTO.ProductionDate;
                            // New production packs carry no pack id (-1).
                            NewPackNumberDTO.PackId = -1;
                            NewPackNumberDTO.OUId = ProductionDTO.OUId;

                            if (BizTransactionType.IsPackingQuality == 2)
                            {
                                // Pack InSpected YES
                                NewPackNumberDTO.PackNumberInspectedStatus = 1;
                            }
                            else if (BizTransactionType.IsPackingQuality == 3)
                            {
                                // Dont Not Inspected but Low is Applicable for this Packnumber
                                NewPackNumberDTO.PackNumberInspectedStatus = 3;
                            }
                            // GetPackNumber returns the existing pack with the same key, or else
                            // saves one under a fresh id.
                            NewMMPackDetailDTO.PackDetailPackNumberId = GetPackNumber(NewPackNumberDTO, LoginDTO, GenericDal);
                            #endregion
                        }
                        else if (ProductionDTO.PackDetailArray[i].PackDetailPackNumberId == 0 && PackNumberTag == 0)
                        {
                            // This is reached only when the id is 0, the tag is 0 and the number
                            // text is blank, so the row is stored without a pack.
                            NewMMPackDetailDTO.PackDetailPackNumberId = -1;
                        }
                        else if (PackNumberTag == 1 || (ProductionDTO.PackDetailArray[i].PackDetailPackNumberId != -1 && ProductionDTO.PackDetailArray[i].PackDetailPackNumberId != 0))
                        {

                            #region Multipack For Existing Pack Number


                            PackNumberDTO NewPackNumberDTO = new PackNumberDTO();

                            // The stored pack is rebuilt from the row under its existing id.
                            NewPackNumberDTO.PackNumberId = ProductionDTO.PackDetailArray[i].PackDetailPackNumberId;

                            NewPackNumberDTO.OUId = ProductionDTO.OUId;
                            NewPackNumberDTO.StoreId = ProductionDTO.FromStoreId;
                            NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                            NewPackNumberDTO.PartyBranchId = -1;

                            NewPackNumberDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                            NewPackNumberDTO.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                            // Existing packs keep the row's own lot, unlike new packs, which take
                            // the production-wide lot.
                            NewPackNumberDTO.LotId = ProductionDTO.PackDetailArray[i].LotId;

                            NewPackNumberDTO.PackNumberNumber = ProductionDTO.PackDetailArray[i].PackNumberNumber;

                            NewPackNumberDTO.PackNumberQuantity = ProductionDTO.PackDetailArray[i].PackDetailQuantity;
                            NewPackNumberDTO.PackNumberNetQuantity = ProductionDTO.PackDetailArray[i].PackDetailNetQuantity;
                            NewPackNumberDTO.PackNumberGoodQuantity = ProductionDTO.PackDetailArray[i].PackDetailGoodQuantity;
                            NewPackNumberDTO.PackNumberRejectedQuantity = ProductionDTO.PackDetailArray[i].PackDetailRejectedQuantity;
                            NewPackNumberDTO.PackNumberReworkQuantity = ProductionDTO.PackDetailArray[i].PackDetailReworkQuantity;
                            NewPackNumberDTO.PackNumberOtherQuantity = ProductionDTO.PackDetailArray[i].PackDetailOtherQuantity;
                            NewPackNumberDTO.PackNumberPackType = ProductionDTO.PackDetailArray[i].PackType;
                            NewPackNumberDTO.PackNumberGrossWeight = ProductionDTO.PackDetailArray[i].PackDetailGrossWeight;
                            NewPackNumberDTO.PackNumberNetWeight = ProductionDTO.PackDetailArray[i].PackDetailNetWeight;
                            NewPackNumberDTO.PackNumberPick = ProductionDTO.PackDetailArray[i].PackDetailPackPick;
                            if (BizTransactionType.IsPackingQuality != 3)
                            {
                                NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                            }
                            else
                            {
                                // For quality type 3 the stored pack status is kept, fetched as
                                // JSON.
                                String id = GenericBLL.GetGenericId("PACKNUMBER", ProductionDTO.PackDetailArray[i].PackDetailPackNumberId, LoginDTO, null);
                                PackNumberDTO PickDetailDTO = new PackNumberDTO();
                                PickDetailDTO = ObjectFormatter.JsonDeserializerString<PackNumberDTO>(id);
                                NewPackNumberDTO.PackNumberStatus = PickDetailDTO.PackNumberStatus;
                            }



                            NewPackNumberDTO.PackNumberStartDate = ProductionDTO.ProductionDate;
                            // PackId here comes from the row, while new packs use -1.
                            NewPackNumberDTO.PackId = ProductionDTO.PackDetailArray[i].PackId;
                            NewPackNumberDTO.OUId = ProductionDTO.OUId;

                            if (BizTransactionType.IsPackingQuality == 2)
                            {
                                // Pack InSpected YES
                                NewPackNumberDTO.PackNumberInspectedStatus = 1;
                            }
                            else if (BizTransactionType.IsPackingQuality == 3)
                            {
                                // Dont Not Inspected but Low is Applicable for this Packnumber
                                NewPackNumberDTO.PackNumberInspectedStatus = 3;
                            }


                            PackNumber NewPackNumber = new PackNumber();
                            NewPackNumber = ObjectFormatter.GenericConversionDToToPoco<PackNumber>(NewPackNumberDTO);

                            // As in the movement path, this update is committed in its own session
                            // straight away. It is independent of the caller's transaction.
                            GenericDALNHinbernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            // The pack is saved and committed in its own session. This reference
                            // replaces any session opened for an earlier row.
                            GenericDALNHinbernate.SaveOrUpdateGeneric(NewPackNumber, LoginDTO, null);
                            GenericDALNHinbernate.Commit();

                            #endregion
                        }


                        if (BizTransactionType.StockPostType == 0)
                        {
                            // Each pack row takes the next serial, in row order.
                            NewMMPackDetailDTO.PackDetailExciseSlno = MMExciseSLNo;
                            MMExciseSLNo = MMExciseSLNo + 1;
                        }
                        // Every pack row is added, whatever branch set its pack id.
                        PackDetailDTOs.Add(NewMMPackDetailDTO);

                        #endregion


                    }



                    #region Excise change on 20Dec18

                    if (BizTransactionType.StockPostType == 0)
                    {
                        List<PackDetailDTO> Pack = new List<PackDetailDTO>();
                        // Descending order puts the largest serial first.
                        Pack = PackDetailDTOs.OrderByDescending(o => o.PackDetailExciseSlno).ToList();
                        // The excise serial is written back as the highest serial assigned in this
                        // production plus one. This keeps serials across documents for the
                        // operating unit continuous.
                        if (Pack.Count > 0)
                        {
                            String MMString = "UPDATE MOULEVELSETTING SET PACKEXCISESLNO='" + (Pack[0].PackDetailExciseSlno + 1) + "' where OUID=" + LoginDTO.WorkOUId;
                            // The counter is written back through the caller's session.
                            GenericDal.ExceuteUpdateQuery(MMString, LoginDTO);
                        }
                    }

                    #endregion

                    #endregion

                    #endregion
                }

                // Pack status and quantity updates from inspection, job card, processing and
                // packing are batched into one SQL string and run once. An empty batch runs
                // nothing.
                if (UpdateQuery.Trim().Length > 0)
                {
                    // The whole batch runs as one statement string in the caller's session, before
                    // the ledger save.
                    GenericDal.ExceuteUpdateQuery(UpdateQuery, LoginDTO);
                }

                // The pack detail ledger is saved last, after lots and pack numbers exist, because
                // its rows reference their ids.
                PackDetailLib.PackDetailSave(PackDetailDTOs, LoginDTO, PackNumberTag, GenericDal);

                // The method returns true after the ledger save. Errors surface only as
                // exceptions.
                return true;
            }
            catch (Exception ex)
            {
                // Only the session created last for an existing pack can be rolled back here.
                // Earlier ones have already been committed.
                if (GenericDALNHinbernate != null)
                {
                    // The separate session opened last, if any, is rolled back here.
                    GenericDALNHinbernate.Rollback();
                }
                // The exception is passed on to the caller after the rollback.
                throw ex;
            }
            finally
            {
                // References are cleared whether the method returned or threw. Nothing is disposed
                // or committed here.
                ObjectFormatter = null;
                PackDetailDAL = null;
                GenericBLL = null;
                GenericDALNHinbernate = null;

                PackDetailLib = null;
            }
        }

        /// <summary>
        /// Same posting as the overload above, but every id is taken from the DTO alone. This
        /// version also fills auto-numbered lots, splits transfers into issue and receipt rows, and
        /// can rebuild pack quantities afterwards.
        /// </summary>
        public bool PackNumberUpdate<T>(T DTO, int EntityId, int PackNumberTag, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Helpers for this call. This overload takes no POCO, so every id below is read from
            // the DTO.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ObjectFormatter = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            TalraVia.CustomCode.PackDetail.IPackDetailDAL PackDetailDAL = new TalraVia.CustomCode.PackDetail.PackDetailDAL();
            // Only the production branch opens a separate session in this overload. In every other
            // branch this stays null.
            IGenericLazyLoadingFrameDAL GenericDALNHinbernate = null;
            IPackDetailBLL PackDetailLib = new PackDetailBLL();
            // One LotBLL instance is shared by every lot detail save in this call.
            ILotBLL LotBLL = new LotBLL();
            // This holds the text of the lot number function call used by the movement branch.
            String LotNumberQuery = "";
            // A comma-terminated list of pack ids already saved in this call, used to skip
            // repeated saves.
            String SavedPackNumberIds = "";
            // This is set only in the movement branch, so the pack quantity rebuild at the end can
            // only run for movements.
            Int32 BizTransactionClassId = -1;
            // Pack number update statements are queued here and run once after the branches.
            String UpdateQuery = "";
            List<PackDetailDTO> PackDetailDTOs = new List<PackDetailDTO>();
            PackDetailDTO NewMMPackDetailDTO = new PackDetailDTO();
            try
            {
                if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectInspection)
                {
                    #region Inspection

                    InspectionDTO InspectionDTO = new InspectionDTO();
                    // The generic DTO is converted to the inspection shape, and all ids are read
                    // from it.
                    InspectionDTO = ObjectFormatter.ConvertObjecttoAny<InspectionDTO>(DTO);

                    // The type's class decides whether the inspection posts anything.
                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(InspectionDTO.BizTransactionTypeId, LoginDTO, null);

                    // Only grey inspection types post to pack numbers. Anything else returns with
                    // nothing written.
                    if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.GreyInspection)
                    {
                        // The target status is shared by every inspected pack.
                        String ToPackStatus = BizTransactionType.ToPackStatus;
                        Double UnitQuantity = 0;
                        Double GoodQuantity = -1;
                        Double GoodPoints = -1;
                        // Each row is posted in quantity when inspected quantity is positive,
                        // otherwise in total points. -1 in GoodQuantity or GoodPoints marks the
                        // measure not used.
                        for (int i = 0; i < InspectionDTO.InspectionDetailArray.Count; i++)
                        {
                            GoodQuantity = -1;
                            GoodPoints = -1;
                            if (InspectionDTO.InspectionDetailArray[i].InspectionDetailInspectedQuantity > 0)
                            {
                                UnitQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailInspectedQuantity;
                                GoodQuantity = UnitQuantity;
                            }
                            else if (InspectionDTO.InspectionDetailArray[i].InspectionDetailTotalPoints > 0)
                            {
                                UnitQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailTotalPoints;
                                GoodPoints = UnitQuantity;
                            }

                            // One update statement per row is appended, with the same arguments as
                            // in the POCO-based overload.
                            UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(InspectionDTO.InspectionDetailArray[i].PackNumberId, EntityConstant.ObjectInspection, ToPackStatus, UnitQuantity, InspectionDTO.ToStoreId, GoodQuantity, GoodPoints, 0, InspectionDTO.WorkCenterId, InspectionDTO.InspectionDetailArray[i].InspectionDetailPick);

                            #region PackDetail

                            //for Update PackDetailTable
                            NewMMPackDetailDTO = new PackDetailDTO();

                            NewMMPackDetailDTO.PackDetailPackNumberId = InspectionDTO.InspectionDetailArray[i].PackNumberId;
                            NewMMPackDetailDTO.BizTransactionTypeId = InspectionDTO.BizTransactionTypeId;
                            NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectInspection;
                            // Header and detail ids come from the DTO, so it must already hold the
                            // saved ids.
                            NewMMPackDetailDTO.PackDetailObjectHeaderId = InspectionDTO.InspectionId;
                            NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectInspectionDetail;
                            NewMMPackDetailDTO.PackDetailObjectId = InspectionDTO.InspectionDetailArray[i].InspectionDetailId;
                            // Item and SKU are read from the DTO row.
                            NewMMPackDetailDTO.ItemId = InspectionDTO.InspectionDetailArray[i].ItemId;
                            NewMMPackDetailDTO.SKUId = InspectionDTO.InspectionDetailArray[i].SkuId;
                            NewMMPackDetailDTO.PackDetailSlNo = 1;
                            NewMMPackDetailDTO.PackDetailQuantity = UnitQuantity;
                            // The remark names the inspection number and id taken from the DTO.
                            NewMMPackDetailDTO.PackDetailRemarks = "From GreyInspection No: " + InspectionDTO.InspectionNumber + ", Id:" + InspectionDTO.InspectionId;
                            NewMMPackDetailDTO.PackDetailStockLedgerNumber = InspectionDTO.InspectionNumber;
                            NewMMPackDetailDTO.PackDetailStockLedgerDate = InspectionDTO.InspectionDate;
                            NewMMPackDetailDTO.PackDetailReferenceNumber = InspectionDTO.InspectionReferenceNumber;
                            NewMMPackDetailDTO.PackDetailReferenceDate = InspectionDTO.InspectionReferenceDate;
                            NewMMPackDetailDTO.PartyBranchId = -1;

                            // No stock post type is set, so the row keeps its default value.
                            PackDetailDTOs.Add(NewMMPackDetailDTO);

                            #endregion
                        }
                    }

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectJobCard)
                {
                    #region JobCard

                    JobCardDTO JobCardDTO = new JobCardDTO();
                    // All job card ids, including JobCardId and JobCardMaterialId, come from this
                    // DTO.
                    JobCardDTO = ObjectFormatter.ConvertObjecttoAny<JobCardDTO>(DTO);

                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(JobCardDTO.BizTransactionTypeId, LoginDTO, null);

                    // Only processing job card types post here. Each material row gives one pack
                    // update and one ledger row.
                    if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.ProcessingJobCard)
                    {
                        for (int i = 0; i < JobCardDTO.JobCardDetailArray.Count; i++)
                        {
                            for (int j = 0; j < JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray.Count; j++)
                            {
                                // This queues one update that moves the material's pack to the
                                // type's target status and to the job card's ToStoreId.
                                UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].PackNumberId, EntityConstant.ObjectJobCard, BizTransactionType.ToPackStatus, JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].JobCardMaterialQuantity, JobCardDTO.ToStoreId, -1, -1, 0, JobCardDTO.WorkCenterId, 0);

                                #region PackDetail

                                //for Update PackDetailTable
                                NewMMPackDetailDTO = new PackDetailDTO();

                                NewMMPackDetailDTO.PackDetailPackNumberId = JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].PackNumberId;
                                NewMMPackDetailDTO.BizTransactionTypeId = JobCardDTO.BizTransactionTypeId;
                                NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectJobCard;
                                // Header and material ids come from the DTO.
                                NewMMPackDetailDTO.PackDetailObjectHeaderId = JobCardDTO.JobCardId;
                                NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectJobCardMaterial;
                                NewMMPackDetailDTO.PackDetailObjectId = JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].JobCardMaterialId;
                                NewMMPackDetailDTO.ItemId = JobCardDTO.JobCardDetailArray[i].ItemId;
                                NewMMPackDetailDTO.SKUId = JobCardDTO.JobCardDetailArray[i].SKUId;
                                NewMMPackDetailDTO.PackDetailSlNo = 1;
                                NewMMPackDetailDTO.PackDetailQuantity = JobCardDTO.JobCardDetailArray[i].JobCardMaterialArray[j].JobCardMaterialQuantity;
                                // Remark, ledger number and date all use the DTO's job card number
                                // and date.
                                NewMMPackDetailDTO.PackDetailRemarks = "From ProcessingJobCard No: " + JobCardDTO.JobCardJobCardNumber + ", Id:" + JobCardDTO.JobCardId;
                                NewMMPackDetailDTO.PackDetailStockLedgerNumber = JobCardDTO.JobCardJobCardNumber;
                                NewMMPackDetailDTO.PackDetailStockLedgerDate = JobCardDTO.JobCardJobCardDate;
                                NewMMPackDetailDTO.PackDetailReferenceNumber = JobCardDTO.JobCardReferenceNumber;
                                NewMMPackDetailDTO.PackDetailReferenceDate = JobCardDTO.JobCardReferenceDate;
                                NewMMPackDetailDTO.PartyBranchId = -1;
                                PackDetailDTOs.Add(NewMMPackDetailDTO);

                                #endregion
                            }
                        }
                    }

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectProcessingProduction)
                {
                    #region ProcessingProduction

                    ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                    // Processing production ids come from this DTO.
                    ProcessingProductionDTO = ObjectFormatter.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);

                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(ProcessingProductionDTO.BizTransactionTypeId, LoginDTO, null);

                    // Only the processing production class posts. Other classes queue nothing.
                    if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.ProcessingProduction)
                    {
                        for (int i = 0; i < ProcessingProductionDTO.ProductionItemArray.Count; i++)
                        {
                            for (int j = 0; j < ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray.Count; j++)
                            {
                                // Every material row of an item gets the item's output quantity,
                                // with its own piece output as the good quantity.
                                UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].PackNumberId, EntityConstant.ObjectProcessingProduction, BizTransactionType.ToPackStatus, ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity, ProcessingProductionDTO.StoreId, ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialPieceOutputQuantity, -1, 0, ProcessingProductionDTO.WorkCenterId, 0);

                                #region PackDetail

                                //for Update PackDetailTable
                                NewMMPackDetailDTO = new PackDetailDTO();

                                NewMMPackDetailDTO.PackDetailPackNumberId = ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].PackNumberId;
                                NewMMPackDetailDTO.BizTransactionTypeId = ProcessingProductionDTO.BizTransactionTypeId;
                                NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectProcessingProduction;
                                // Header and material ids come from the DTO.
                                NewMMPackDetailDTO.PackDetailObjectHeaderId = ProcessingProductionDTO.ProcessingProductionId;
                                NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectProductionMaterial;
                                NewMMPackDetailDTO.PackDetailObjectId = ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialId;
                                NewMMPackDetailDTO.ItemId = ProcessingProductionDTO.ProductionItemArray[i].ItemId;
                                NewMMPackDetailDTO.SKUId = ProcessingProductionDTO.ProductionItemArray[i].SKUId;
                                NewMMPackDetailDTO.PackDetailSlNo = 1;
                                // The ledger quantity is the item's output, while the good
                                // quantity is the material's own piece output.
                                NewMMPackDetailDTO.PackDetailQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                                NewMMPackDetailDTO.PackDetailGoodQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionMaterialArray[j].ProductionMaterialPieceOutputQuantity;
                                NewMMPackDetailDTO.PackDetailRemarks = "From ProcessingProduction No: " + ProcessingProductionDTO.ProcessingProductionProductionNumber + ", Id:" + ProcessingProductionDTO.ProcessingProductionId;
                                NewMMPackDetailDTO.PackDetailStockLedgerNumber = ProcessingProductionDTO.ProcessingProductionProductionNumber;
                                NewMMPackDetailDTO.PackDetailStockLedgerDate = ProcessingProductionDTO.ProcessingProductionProcessingProductionDate;
                                NewMMPackDetailDTO.PackDetailReferenceNumber = ProcessingProductionDTO.ProcessingProductionReferenceNumber;
                                NewMMPackDetailDTO.PackDetailReferenceDate = ProcessingProductionDTO.ProcessingProductionReferenceDate;
                                NewMMPackDetailDTO.PartyBranchId = -1;
                                PackDetailDTOs.Add(NewMMPackDetailDTO);

                                #endregion
                            }
                        }
                    }

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectMMHead)
                {
                    #region MMHead

                    MMHeadDTO MMHeadDTO = new MMHeadDTO();
                    // The generic DTO is converted to the movement shape. Later steps write lot
                    // ids, lot numbers and pack numbers back into this object's rows.
                    MMHeadDTO = ObjectFormatter.ConvertObjecttoAny<MMHeadDTO>(DTO);

                    // A transfer whose source and target store are the same is treated as a
                    // single-store movement. ToStoreId -1 sends it down the one-row lot posting
                    // path below.
                    if (MMHeadDTO.FromStoreId != -1 && MMHeadDTO.ToStoreId != -1)
                    {
                        if (MMHeadDTO.FromStoreId == MMHeadDTO.ToStoreId)
                        {
                            MMHeadDTO.ToStoreId = -1;
                        }
                    }

                    // This is the excise serial counter for the movement. It stays 0 unless it is
                    // read from settings.
                    Int32 MMExciseSLNo = 0;
                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO, null);
                    BIZTransactionClass BizTransactionClass = GenericDal.Get<BIZTransactionClass>(BizTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    // The transaction type must carry a LotType, and an id of -1 means no lot
                    // type.
                    Int32 LotTypeId = BizTransactionType.LotType.Id;
                    // The class id is kept for the pack quantity recalculation that runs after the
                    // ledger is saved.
                    BizTransactionClassId = BizTransactionClass.Id;

                    // The running excise serial number for the logged-in operating unit is read
                    // once per document. Each pack row below takes the next value.
                    if (BizTransactionType.StockPostType == 0)
                    {
                        String CompanyOULevelSettingsforExcise = "SELECT PACKEXCISESLNO as OULevelSettingPackExciseSlNo FROM MOULEVELSETTING WHERE OUID=" + LoginDTO.WorkOUId;
                        IList<OULevelSettingDTO> OULevelSettingDTOs = GenericDal.ExceuteSelectQuery<OULevelSettingDTO>(CompanyOULevelSettingsforExcise, LoginDTO);
                        // Only the first settings row is used if there are several for the unit.
                        if (OULevelSettingDTOs.Count > 0)
                        {
                            MMExciseSLNo = OULevelSettingDTOs[0].OULevelSettingPackExciseSlNo;
                        }
                    }

                    #region Store PackDetailDTOs

                    // For each detail line, a generated lot number is fetched if needed, lots are
                    // resolved for its pack rows, lot details and pack rows are posted, and
                    // single-store lot rows are summarised.
                    for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                    {
                        // This stays empty unless the lot type generates numbers. "NONE" then
                        // means no generated number was obtained.
                        String LotNumbering = "";

                        #region Fetching lotNumber

                        // LotTypeId -1 means the transaction type has no lot type, so lot numbers
                        // come straight from the rows.
                        if (LotTypeId == -1)
                        {
                        }
                        else
                        {
                            // The lot type decides whether lot numbers are generated
                            // (LotNumberingType 0) or taken from the row.
                            LotType LotTypeObj = GenericDal.Get<LotType>(LotTypeId, LoginDTO, null);
                            // LotNumberingType 0 means generated numbering. Any other value takes
                            // the lot number typed on the row.
                            if (LotTypeObj.LotNumberingType == 0)
                            {
                                // The value starts as "NONE", so a skipped or empty lookup leads
                                // to the SKU-code or item-code fallback.
                                LotNumbering = "NONE";

                                // A generated lot number is fetched only for DatabaseType 0. On
                                // any other database, LotNumbering stays "NONE" and the SKU-code
                                // or item-code fallback below is used.
                                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                                {
                                    // Pending writes are flushed before the database function
                                    // runs. The function can then see rows of this document that
                                    // have not yet been committed to the session.
                                    GenericDal.SessionFlush();
                                    // The SQL Server scalar function is called with the header
                                    // type, the movement's header id, the item and the SKU. It
                                    // returns the lot number under the alias LotLotNumber.
                                    LotNumberQuery = @"select [dbo].FN_CUSTOMIZED_LOT_NUMBER_GENERATION(:objectheadertypeid,:objectheaderid,:itemid,:skuid) AS LotLotNumber
";
                                    // The entity type argument is fixed for inventory movement
                                    // headers. The header id, item and SKU are substituted as
                                    // plain numbers.
                                    LotNumberQuery = LotNumberQuery.Replace(":objectheadertypeid", "-1899997952");
                                    // Named placeholders are replaced as plain text, so the ids
                                    // appear as numbers inside the SQL.
                                    LotNumberQuery = LotNumberQuery.Replace(":objectheaderid", MMHeadDTO.MMHeadId.ToString());
                                    LotNumberQuery = LotNumberQuery.Replace(":itemid", MMHeadDTO.MMDetailArray[j].ItemId.ToString());
                                    LotNumberQuery = LotNumberQuery.Replace(":skuid", MMHeadDTO.MMDetailArray[j].SKUId.ToString());

                                    // The query runs in the same session, so the rows flushed just
                                    // above are visible to the function.
                                    IList<LotDTO> PickLotDTOs = GenericDal.ExceuteSelectQuerySameSession<LotDTO>(LotNumberQuery, LoginDTO);
                                    if (PickLotDTOs.Count > 0)
                                    {
                                        // Only the first returned lot number is used.
                                        LotNumbering = PickLotDTOs[0].LotLotNumber;
                                    }
                                }
                            }
                        }

                        #endregion

                        #region Lot Issue
                        // Collects the single-store lot rows of this detail line for the summary
                        // at the end of the line.
                        List<LotDetailDTO> LotDetailDTOs = new List<LotDetailDTO>();

                        Int32 LotId = -1;

                        // A line without pack rows skips the lot pass. The second loop then does
                        // nothing for it, and in the single-store case the summary saves an empty
                        // list.
                        if (MMHeadDTO.MMDetailArray[j].MMPackDetailArray.Count != 0)
                        {
                            for (int i = 0; i < MMHeadDTO.MMDetailArray[j].MMPackDetailArray.Count; i++)
                            {
                                // The lot lookup through an earlier picking document applies only
                                // to stock-posting types.
                                if (BizTransactionType.StockPostType == 0)
                                {
                                    // When an issuing transaction takes an existing pack, the lot
                                    // is looked up through the document that earlier picked that
                                    // pack. The first lot found there replaces the row's lot id.
                                    if (BizTransactionClass.StockPostType == 1 && MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId != -1)
                                    {
                                        // The earlier picking document is found through a master
                                        // pack (PACKTYPE 1) recorded against the fixed picking
                                        // header type.
                                        String picklistforlot = "select PKD.OBJECTHEADERID as Id from TPACKDETAIL PKD,TPACKNUMBER PKN WHERE PKD.PACKNUMBERID=PKN.PACKNUMBERID AND PKN.PACKTYPE=1 AND PKD.OBJECTHEADERTYPEID=-1399999916 AND PKN.PACKNUMBERID=" + MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId;
                                        // This finds the header of the document that recorded this
                                        // pack as a master pack, under the fixed picking header
                                        // type.
                                        IList<PackPicklistDTO> PackPicklistDTOs = GenericDal.ExceuteSelectQuery<PackPicklistDTO>(picklistforlot, LoginDTO);
                                        if (PackPicklistDTOs.Count > 0)
                                        {
                                            // The lot comes from the first issued pack of the same
                                            // earlier document. Rows from other documents or with
                                            // other post types are not considered.
                                            String lotqueryforpicklist = "select PKN.LOTID as LotId from TPACKDETAIL PKD,TPACKNUMBER PKN WHERE PKD.PACKNUMBERID=PKN.PACKNUMBERID AND PKD.OBJECTHEADERTYPEID=-1399999916 AND PKD.STOCKPOSTTYPE=1 and PKD.OBJECTHEADERID=" + PackPicklistDTOs[0].Id;
                                            // This reads the lots of the packs that the earlier
                                            // document issued.
                                            IList<PackNumberDTO> PackNumberDTOs = GenericDal.ExceuteSelectQuery<PackNumberDTO>(lotqueryforpicklist, LoginDTO);
                                            if (PackNumberDTOs.Count > 0)
                                            {
                                                // The first lot found replaces the row's lot id,
                                                // before the check for 0 below.
                                                MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId = PackNumberDTOs[0].LotId;
                                            }
                                        }
                                    }
                                }
                                // A lot id of 0 means "no lot yet", so one is found or created.
                                // Any other value, including -1, is used as it stands.
                                if (MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId != 0)
                                {
                                    // A non-zero lot id, including -1, is used unchanged.
                                    LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;
                                }
                                else
                                {
                                    #region Lot Store

                                    LotDTO LotDTO = new LotDTO();

                                    //LotNumbering
                                    if (LotTypeId == -1)
                                    {
                                        // With no lot type, the row's own lot number is used.
                                        LotDTO.LotLotNumber = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotNumber;
                                    }
                                    else
                                    {
                                        // The lot type is read again for each row that needs a new
                                        // lot.
                                        var LotTypeObj = GenericDal.Get<LotType>(LotTypeId, LoginDTO, null);
                                        // With generated numbering, the lot number is the
                                        // function's result or the code fallback. Other numbering
                                        // types take the row's own text.
                                        if (LotTypeObj.LotNumberingType == 0)
                                        {
                                            // When no generated number is available, the lot is
                                            // named from the SKU code, or the item code if there
                                            // is no SKU, followed by the document number. For
                                            // example, SKU "AB12" on movement "MM-55" gives lot
                                            // "AB12-MM-55".
                                            if (LotNumbering.ToLower() == "none")
                                            {
                                                // SKU -1 means the line has no SKU, so the item code
                                                // is used instead.
                                                if (MMHeadDTO.MMDetailArray[j].SKUId != -1)
                                                {
                                                    var Sku = GenericDal.Get<SKU>(MMHeadDTO.MMDetailArray[j].SKUId, LoginDTO, null);
                                                    LotDTO.LotLotNumber = Sku.Code + "-" + MMHeadDTO.MMHeadNumber;
                                                    // The chosen lot number is written back to the row.
                                                    MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotNumber = LotDTO.LotLotNumber;
                                                }
                                                else
                                                {
                                                    LotDTO.LotLotNumber = MMHeadDTO.MMDetailArray[j].ItemCode + "-" + MMHeadDTO.MMHeadNumber;
                                                    MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotNumber = LotDTO.LotLotNumber;
                                                }
                                            }
                                            else
                                            {
                                                // The function's result names the lot and is written
                                                // back to the row.
                                                LotDTO.LotLotNumber = LotNumbering;
                                                MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotNumber = LotDTO.LotLotNumber;
                                            }
                                            // For auto-numbered lot types, the pack number text is
                                            // set to "NONE" on the caller's row after the lot is
                                            // named.
                                            MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackNumberNumber = "NONE";
                                        }
                                        else
                                        {
                                            // Manual numbering takes the lot number typed on the
                                            // row.
                                            LotDTO.LotLotNumber = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotNumber;
                                        }
                                    }

                                    // Item and SKU come from the detail line, and new lots carry
                                    // no process.
                                    LotDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                                    LotDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                                    LotDTO.ProcessId = -1;
                                    LotDTO.LotTypeId = LotTypeId;

                                    LotDTO.LotLotDate = MMHeadDTO.MMHeadDate;
                                    // Audit fields, status and version are copied from the
                                    // movement DTO.
                                    LotDTO.LotCreatedById = MMHeadDTO.MMHeadCreatedById;
                                    LotDTO.LotCreatedOn = MMHeadDTO.MMHeadCreatedOn;
                                    LotDTO.LotModifiedById = MMHeadDTO.MMHeadModifiedById;
                                    LotDTO.LotModifiedOn = MMHeadDTO.MMHeadModifiedOn;
                                    LotDTO.LotStatus = MMHeadDTO.MMHeadStatus;
                                    LotDTO.LotVersion = MMHeadDTO.MMHeadVersion;

                                    // The lot is found or created, and the flush inside
                                    // SaveAndGetLotId makes it visible to later rows.
                                    LotId = SaveAndGetLotId(LotDTO, LoginDTO, GenericDal);
                                    // The new lot id is written back onto the caller's row. The
                                    // second loop, and the pack number lookups, read the lot from
                                    // the row itself.
                                    MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId = LotId;

                                    #endregion
                                }
                            }
                        }

                        // The second pass runs over the same rows, now with their lots resolved.
                        for (int i = 0; i < MMHeadDTO.MMDetailArray[j].MMPackDetailArray.Count; i++)
                        {
                            // Lot postings are made only for real lots. Both 0 and -1 mean the row
                            // carries no lot.
                            if (MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId != 0 && MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId != -1)
                            {
                                // ToStoreId -1 means no second store. In that case one lot row is
                                // collected for the summary, instead of being saved immediately as
                                // a pair.
                                if (MMHeadDTO.ToStoreId == -1)
                                {
                                    #region Lot Detail One Issue

                                    // In the single-store case, each pack row gives one lot row,
                                    // added to the line's list for summarising. For example, three
                                    // pack rows of one line give three rows, which the summary
                                    // reduces to one.
                                    LotDetailDTO NewLotDetailDTO = new LotDetailDTO();

                                    NewLotDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                    NewLotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                                    NewLotDetailDTO.LotDetailObjectHeaderId = MMHeadDTO.MMHeadId;
                                    NewLotDetailDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                                    NewLotDetailDTO.LotDetailObjectId = MMHeadDTO.MMDetailArray[j].MMDetailId;
                                    // The serial comes from the pack row, and the summary
                                    // renumbers it later.
                                    NewLotDetailDTO.LotDetailSlNo = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailSlNo;
                                    NewLotDetailDTO.LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;
                                    NewLotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailQuantity;
                                    NewLotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGoodQuantity;
                                    NewLotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailRejectedQuantity;
                                    NewLotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailReworkQuantity;
                                    NewLotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailOtherQuantity;
                                    // Pack id and pack quantity come from the detail line.
                                    NewLotDetailDTO.PackId = MMHeadDTO.MMDetailArray[j].PackId;
                                    NewLotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[j].MMDetailPackQuantity;
                                    NewLotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                    NewLotDetailDTO.OUId = LoginDTO.WorkOUId;
                                    // The store is the movement's StoreId.
                                    NewLotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                    NewLotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                    NewLotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                    NewLotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadReferenceDate;

                                    // Stock-posting types take the class values 0 or 1. Other
                                    // class values leave the default.
                                    if (BizTransactionType.StockPostType == 0)
                                    {
                                        if (BizTransactionClass.StockPostType == 0)
                                        {
                                            NewLotDetailDTO.LotDetailStockPostType = 0;
                                        }
                                        if (BizTransactionClass.StockPostType == 1)
                                        {
                                            NewLotDetailDTO.LotDetailStockPostType = 1;
                                        }
                                    }
                                    else
                                    {
                                        // Types that do not post stock mark the lot row 4.
                                        NewLotDetailDTO.LotDetailStockPostType = 4;
                                    }

                                    NewLotDetailDTO.PartyBranchId = -1;

                                    LotDetailDTOs.Add(NewLotDetailDTO);

                                    #endregion
                                }
                                else
                                {
                                    #region Lot Detail Two Issue

                                    // The list is reset for every pack row, so each save call
                                    // below receives only this row's issue and receipt pair.
                                    LotDetailDTOs = new List<LotDetailDTO>();

                                    // A two-store movement posts each lot twice. Pass 0 issues
                                    // from FromStoreId (StockPostType 1), and pass 1 receives into
                                    // ToStoreId (StockPostType 0). When the type does not post
                                    // stock, both rows get 4.
                                    for (int r = 0; r < 2; r++)
                                    {
                                        // r 0 builds the issue row and r 1 the receipt row, and
                                        // both share every field except store and post type. For
                                        // example, 10 moved from store 5 to store 8 gives an issue
                                        // of 10 at store 5 and a receipt of 10 at store 8.
                                        LotDetailDTO NewLotDetailDTO = new LotDetailDTO();

                                        NewLotDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                        NewLotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                                        NewLotDetailDTO.LotDetailObjectHeaderId = MMHeadDTO.MMHeadId;
                                        NewLotDetailDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                                        NewLotDetailDTO.LotDetailObjectId = MMHeadDTO.MMDetailArray[j].MMDetailId;
                                        NewLotDetailDTO.LotDetailSlNo = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailSlNo;
                                        NewLotDetailDTO.LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;
                                        NewLotDetailDTO.LotDetailQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailQuantity;
                                        NewLotDetailDTO.LotDetailGoodQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGoodQuantity;
                                        NewLotDetailDTO.LotDetailRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailRejectedQuantity;
                                        NewLotDetailDTO.LotDetailReworkQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailReworkQuantity;
                                        NewLotDetailDTO.LotDetailOtherQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailOtherQuantity;
                                        NewLotDetailDTO.PackId = MMHeadDTO.MMDetailArray[j].PackId;
                                        NewLotDetailDTO.LotDetailPackQuantity = MMHeadDTO.MMDetailArray[j].MMDetailPackQuantity;
                                        NewLotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                        NewLotDetailDTO.OUId = LoginDTO.WorkOUId;
                                        // The header store set here is overwritten below for
                                        // stock-posting types. Non-posting rows keep it on both
                                        // passes.
                                        NewLotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                        NewLotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                        NewLotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                        NewLotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadReferenceDate;

                                        if (BizTransactionType.StockPostType == 0)
                                        {
                                            if (r == 0)
                                            {
                                                // Pass 0 issues from the source store.
                                                NewLotDetailDTO.LotDetailStockPostType = 1;
                                                NewLotDetailDTO.StoreId = MMHeadDTO.FromStoreId;
                                            }
                                            else
                                            {
                                                // Pass 1 receives into the target store.
                                                NewLotDetailDTO.LotDetailStockPostType = 0;
                                                NewLotDetailDTO.StoreId = MMHeadDTO.ToStoreId;
                                            }
                                        }
                                        else
                                        {
                                            // Non-posting types give both rows 4 and keep the
                                            // header store.
                                            NewLotDetailDTO.LotDetailStockPostType = 4;
                                        }

                                        NewLotDetailDTO.PartyBranchId = -1;

                                        LotDetailDTOs.Add(NewLotDetailDTO);
                                    }
                                    // The pair for this pack row is saved at once, with tag 0.
                                    LotBLL.LotDetailSave(LotDetailDTOs, LoginDTO, 0, GenericDal);

                                    #endregion
                                }
                            }

                            #region PackDetailMM
                            //for Update PackDetailTable
                            NewMMPackDetailDTO = new PackDetailDTO();
                            // NewMMPackDetailDTO is the caller's own pack row, not a copy. Every
                            // field set below also changes the DTO passed in.
                            NewMMPackDetailDTO = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i];

                            // The pack row is overwritten with the movement's header ids and
                            // values.
                            NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectMMHead;
                            NewMMPackDetailDTO.PackDetailObjectHeaderId = MMHeadDTO.MMHeadId;
                            NewMMPackDetailDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                            NewMMPackDetailDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                            NewMMPackDetailDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                            NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectMMDetail;
                            // The object id is the detail line's MMDetailId from the DTO.
                            NewMMPackDetailDTO.PackDetailObjectId = MMHeadDTO.MMDetailArray[j].MMDetailId;
                            NewMMPackDetailDTO.OUId = MMHeadDTO.OUId;
                            // OU and store come from the movement DTO.
                            NewMMPackDetailDTO.StoreId = MMHeadDTO.StoreId;

                            NewMMPackDetailDTO.PackDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                            NewMMPackDetailDTO.PackDetailStockLedgerDate = MMHeadDTO.MMHeadDate;

                            // A blank or null reference number falls back to the movement number.
                            if (MMHeadDTO.MMHeadReferenceNumber == "" || MMHeadDTO.MMHeadReferenceNumber == null)
                            {
                                NewMMPackDetailDTO.PackDetailReferenceNumber = MMHeadDTO.MMHeadNumber;
                            }
                            else
                            {
                                NewMMPackDetailDTO.PackDetailReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                            }

                            NewMMPackDetailDTO.PackDetailReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                            // The party branch comes from the movement DTO.
                            NewMMPackDetailDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                            // Pack rows take their posting direction from the transaction class. 0
                            // adds, 1 subtracts, and class value 2 is stored as 4. Non-movement
                            // types use the input or output post type chosen by the detail line's
                            // MMDetailStockPostType, where 1 means input and 2 means output.
                            if (BizTransactionType.StockPostType == 0)
                            {
                                if (BizTransactionType.IsMovementType == 1)
                                {
                                    if (BizTransactionClass.StockPostType == 1)
                                    {
                                        NewMMPackDetailDTO.PackDetailStockPostType = 1; // minus
                                    }
                                    if (BizTransactionClass.StockPostType == 0)
                                    {
                                        NewMMPackDetailDTO.PackDetailStockPostType = 0;// plus
                                    }
                                    if (BizTransactionClass.StockPostType == 2)
                                    {
                                        NewMMPackDetailDTO.PackDetailStockPostType = 4;// both
                                    }
                                }
                                else
                                {
                                    // Line type 1 uses the class InputPostType. A line type other
                                    // than 1 or 2 sets nothing, and the row keeps its existing
                                    // value.
                                    if (MMHeadDTO.MMDetailArray[j].MMDetailStockPostType == 1)
                                    {
                                        if (BizTransactionClass.InputPostType == 0)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 0;
                                        }
                                        if (BizTransactionClass.InputPostType == 1)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 1;
                                        }
                                        if (BizTransactionClass.InputPostType == 2)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 4;
                                        }
                                    }

                                    if (MMHeadDTO.MMDetailArray[j].MMDetailStockPostType == 2)
                                    {
                                        if (BizTransactionClass.OutputPosttype == 0)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 0;
                                        }
                                        if (BizTransactionClass.OutputPosttype == 1)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 1;
                                        }
                                        if (BizTransactionClass.OutputPosttype == 2)
                                        {
                                            NewMMPackDetailDTO.PackDetailStockPostType = 4;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Transaction types that do not post stock mark every pack row
                                // with 4.
                                NewMMPackDetailDTO.PackDetailStockPostType = 4;
                            }

                            // A new pack number is created only when the row has no pack id (-1 or
                            // 0), the call is not a delete (PackNumberTag 0), and some pack number
                            // text was given.
                            if ((MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId == -1 || MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId == 0) && PackNumberTag == 0 && MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackNumberNumber.Trim() != "")
                            {
                                #region Multipack For New Pack Numbers

                                PackNumberDTO NewPackNumberDTO = new PackNumberDTO();

                                // A new pack gets the movement's unit, store and party branch, and
                                // the type's work centre.
                                NewPackNumberDTO.OUId = MMHeadDTO.OUId;
                                NewPackNumberDTO.StoreId = MMHeadDTO.StoreId;
                                NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                                NewPackNumberDTO.PartyBranchId = MMHeadDTO.PartyBranchId;

                                NewPackNumberDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                                NewPackNumberDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                                // The lot resolved in the first pass is part of the lookup key.
                                NewPackNumberDTO.LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;

                                // A new pack number is named from the row's lot number and its
                                // 1-based position in the line. For example, the third row of lot
                                // "L7" becomes "L7/3".
                                NewPackNumberDTO.PackNumberNumber = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotNumber + "/" + (i + 1);

                                // Quantities, weights, pack type and pick come from the pack row.
                                NewPackNumberDTO.PackNumberQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailQuantity;
                                NewPackNumberDTO.PackNumberNetQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailNetQuantity;
                                NewPackNumberDTO.PackNumberGoodQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGoodQuantity;
                                NewPackNumberDTO.PackNumberRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailRejectedQuantity;
                                NewPackNumberDTO.PackNumberReworkQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailReworkQuantity;
                                NewPackNumberDTO.PackNumberOtherQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailOtherQuantity;
                                NewPackNumberDTO.PackNumberPackType = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackType;
                                NewPackNumberDTO.PackNumberGrossWeight = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGrossWeight;
                                NewPackNumberDTO.PackNumberNetWeight = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailNetWeight;
                                NewPackNumberDTO.PackNumberPick = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackPick;
                                if (BizTransactionType.IsPackingQuality != 3)
                                {
                                    NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                                }
                                // The start date is the movement date, and the pack id comes from
                                // the detail line.
                                NewPackNumberDTO.PackNumberStartDate = MMHeadDTO.MMHeadDate;
                                NewPackNumberDTO.PackId = MMHeadDTO.MMDetailArray[j].PackId;
                                NewPackNumberDTO.OUId = MMHeadDTO.OUId;

                                if (BizTransactionType.IsPackingQuality == 2)
                                {
                                    // Pack InSpected YES
                                    NewPackNumberDTO.PackNumberInspectedStatus = 1;
                                }
                                else if (BizTransactionType.IsPackingQuality == 3)
                                {
                                    // Dont Not Inspected but Low is Applicable for this Packnumber
                                    NewPackNumberDTO.PackNumberInspectedStatus = 3;
                                }

                                // The found or created pack id replaces the row's id.
                                NewMMPackDetailDTO.PackDetailPackNumberId = GetPackNumber(NewPackNumberDTO, LoginDTO, GenericDal);

                                #endregion
                            }
                            else if (MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId == 0 && PackNumberTag == 0)
                            {
                                // Id 0, tag 0 and blank text mean the row is stored without a
                                // pack. A row with id -1 and blank text matches no branch and
                                // keeps -1.
                                NewMMPackDetailDTO.PackDetailPackNumberId = -1;
                            }
                            else if (PackNumberTag == 1 || (MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId != -1 && MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId != 0))
                            {
                                #region Multipack For Existing Pack Number

                                PackNumberDTO NewPackNumberDTO = new PackNumberDTO();

                                // This is the existing pack's id, so the save below updates that
                                // record.
                                NewPackNumberDTO.PackNumberId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId;

                                NewPackNumberDTO.OUId = MMHeadDTO.OUId;
                                NewPackNumberDTO.StoreId = MMHeadDTO.StoreId;
                                NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                                NewPackNumberDTO.PartyBranchId = MMHeadDTO.PartyBranchId;

                                NewPackNumberDTO.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                                NewPackNumberDTO.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                                NewPackNumberDTO.LotId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].LotId;

                                // The stored number text is replaced by the row's text.
                                NewPackNumberDTO.PackNumberNumber = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackNumberNumber;

                                NewPackNumberDTO.PackNumberQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailQuantity;
                                NewPackNumberDTO.PackNumberNetQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailNetQuantity;
                                NewPackNumberDTO.PackNumberGoodQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGoodQuantity;
                                NewPackNumberDTO.PackNumberRejectedQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailRejectedQuantity;
                                NewPackNumberDTO.PackNumberReworkQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailReworkQuantity;
                                NewPackNumberDTO.PackNumberOtherQuantity = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailOtherQuantity;
                                NewPackNumberDTO.PackNumberPackType = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackType;
                                NewPackNumberDTO.PackNumberGrossWeight = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailGrossWeight;
                                NewPackNumberDTO.PackNumberNetWeight = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailNetWeight;
                                NewPackNumberDTO.PackNumberPick = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackPick;
                                // This class id is excluded from taking the target status, so
                                // packs of that class keep their current status, like quality type
                                // 3.
                                if (BizTransactionType.IsPackingQuality != 3 && BizTransactionType.BIZTransactionTypeClassId != -1799999903)
                                {
                                    // Types that are not quality type 3 and not in the excluded
                                    // class move the pack to the target status.
                                    NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                                    // The existing bin is read back so that the save below does
                                    // not overwrite it. A pack with no database row gets bin -1.
                                    IList<PackNumberDTO> PackNumberDTOs = GenericDal.ExceuteSelectQuerySameSession<PackNumberDTO>("select BINID as BinId  from Tpacknumber where packnumberid=" + MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId, LoginDTO);
                                    if (PackNumberDTOs.Count > 0)
                                    {
                                        // The stored bin is carried over unchanged.
                                        NewPackNumberDTO.BinId = PackNumberDTOs[0].BinId;
                                    }
                                    else
                                    {
                                        NewPackNumberDTO.BinId = -1;
                                    }
                                }
                                else
                                {
                                    // When the status should not change, the current status and
                                    // bin are read from the pack row. A missing row falls back to
                                    // "NONE" and bin -1.
                                    IList<PackNumberDTO> PackNumberDTOs = GenericDal.ExceuteSelectQuerySameSession<PackNumberDTO>("select BINID as BinId,Status as PackNumberStatus   from Tpacknumber where packnumberid=" + MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackDetailPackNumberId, LoginDTO);
                                    if (PackNumberDTOs.Count > 0)
                                    {
                                        // The stored status and bin are both copied across.
                                        NewPackNumberDTO.PackNumberStatus = PackNumberDTOs[0].PackNumberStatus;
                                        NewPackNumberDTO.BinId = PackNumberDTOs[0].BinId;
                                    }
                                    else
                                    {
                                        // With no stored row, the status falls back to "NONE" so
                                        // the save still has a value.
                                        NewPackNumberDTO.PackNumberStatus = "NONE";
                                        NewPackNumberDTO.BinId = -1;
                                    }
                                }

                                // The start date becomes the movement date.
                                NewPackNumberDTO.PackNumberStartDate = MMHeadDTO.MMHeadDate;
                                // PackId comes from the pack row.
                                NewPackNumberDTO.PackId = MMHeadDTO.MMDetailArray[j].MMPackDetailArray[i].PackId;
                                NewPackNumberDTO.OUId = MMHeadDTO.OUId;

                                if (BizTransactionType.IsPackingQuality == 2)
                                {
                                    // Pack InSpected YES
                                    NewPackNumberDTO.PackNumberInspectedStatus = 1;
                                }
                                else if (BizTransactionType.IsPackingQuality == 3)
                                {
                                    // Dont Not Inspected but Low is Applicable for this Packnumber
                                    NewPackNumberDTO.PackNumberInspectedStatus = 3;
                                }

                                PackNumber NewPackNumber = new PackNumber();
                                // The DTO is converted to a POCO under the existing id.
                                NewPackNumber = ObjectFormatter.GenericConversionDToToPoco<PackNumber>(NewPackNumberDTO);
                                // The session is flushed before and after the save. Earlier
                                // pending writes reach the database first, and this pack number's
                                // update is visible to the same-session queries that follow for
                                // later rows.
                                GenericDal.SessionFlush();
                                // SavedPackNumberIds is kept as "id1,id2," and a comma is put in
                                // front before the search. A pack number is therefore matched only
                                // as a whole id, so 12 does not match inside 112. This keeps the
                                // same pack number from being saved twice when several pack rows
                                // of one document point at it.
                                if (!("," + SavedPackNumberIds).Contains("," + NewPackNumber.Id + ","))
                                {
                                    // The pack is saved through the caller's session instead of
                                    // being committed on its own, as the production branch does.
                                    GenericDal.SaveOrUpdateWithoutWorkFlow<PackNumber>(NewPackNumber, LoginDTO, null);
                                    // Every id added here ends with a trailing comma. The
                                    // containment check above depends on that comma to tell whole
                                    // ids apart.
                                    SavedPackNumberIds = SavedPackNumberIds + NewPackNumber.Id + ",";
                                }
                                // The second flush pushes this update out before the next row's
                                // same-session queries run.
                                GenericDal.SessionFlush();

                                #endregion
                            }

                            if (BizTransactionType.StockPostType == 0)
                            {
                                // The serial is handed out in row order, across all detail lines
                                // of the movement.
                                NewMMPackDetailDTO.PackDetailExciseSlno = MMExciseSLNo;
                                // The counter moves on by one for each row.
                                MMExciseSLNo = MMExciseSLNo + 1;
                            }
                            // Every row is added, including rows left with pack id -1.
                            PackDetailDTOs.Add(NewMMPackDetailDTO);

                            #endregion
                        }

                        // A summary is written only for single-store movements. Two-store
                        // movements have already saved their issue and receipt rows individually
                        // inside the loop.
                        if (MMHeadDTO.ToStoreId == -1)
                        {
                            #region Lot Detail Summary

                            // Lot detail rows of one detail line are collapsed to one row per
                            // combination of transaction type, header, object and stock post type.
                            // The lot id is not part of the key, so pack rows with different lots
                            // on the same line merge into the first row's lot.
                            List<LotDetailDTO> UniqueLotDetailDTOs = LotDetailDTOs
                                .GroupBy(Current => new { Current.BizTransactionTypeId, Current.ObjectHeaderTypeId, Current.LotDetailObjectHeaderId, Current.ObjectTypeId, Current.LotDetailObjectId, Current.LotDetailStockPostType })
                                .Select(LotDetailGroup => LotDetailGroup.First())
                                .ToList();

                            // One summed row per group is collected here.
                            List<LotDetailDTO> SummedLotDetailDTOs = new List<LotDetailDTO>();
                            for (int lotdtl = 0; lotdtl < UniqueLotDetailDTOs.Count; lotdtl++)
                            {
                                // The totals restart for each group.
                                Double TotalQuantity = 0;
                                Double TotalGoodQuantity = 0;
                                Double TotalRejectedQuantity = 0;
                                Double TotalReworkQuantity = 0;
                                Double TotalOtherQuantity = 0;
                                Double TotalPackQuantity = 0;

                                // All rows that share the grouping key are summed into the
                                // representative row. For example, three pack rows of 10, 12 and 8
                                // give a quantity of 30 and a pack quantity of 3.
                                List<LotDetailDTO> MatchingLotDetailDTOs = LotDetailDTOs.FindAll(Poco =>
                                    Poco.BizTransactionTypeId == UniqueLotDetailDTOs[lotdtl].BizTransactionTypeId
                                    && Poco.ObjectHeaderTypeId == UniqueLotDetailDTOs[lotdtl].ObjectHeaderTypeId
                                    && Poco.LotDetailObjectHeaderId == UniqueLotDetailDTOs[lotdtl].LotDetailObjectHeaderId
                                    && Poco.ObjectTypeId == UniqueLotDetailDTOs[lotdtl].ObjectTypeId
                                    && Poco.LotDetailObjectId == UniqueLotDetailDTOs[lotdtl].LotDetailObjectId
                                    && Poco.LotDetailStockPostType == UniqueLotDetailDTOs[lotdtl].LotDetailStockPostType);

                                // Every row in the group, the representative row included, is
                                // counted exactly once.
                                for (int m = 0; m < MatchingLotDetailDTOs.Count; m++)
                                {
                                    TotalQuantity += MatchingLotDetailDTOs[m].LotDetailQuantity;
                                    TotalGoodQuantity += MatchingLotDetailDTOs[m].LotDetailGoodQuantity;
                                    TotalRejectedQuantity += MatchingLotDetailDTOs[m].LotDetailRejectedQuantity;
                                    TotalReworkQuantity += MatchingLotDetailDTOs[m].LotDetailReworkQuantity;
                                    TotalOtherQuantity += MatchingLotDetailDTOs[m].LotDetailOtherQuantity;
                                    // The pack quantity counts rows, not units. Each pack row
                                    // contributes one package.
                                    TotalPackQuantity++;
                                }

                                // Serial numbers are renumbered 1, 2, 3… over the summarised rows,
                                // replacing the pack-level serials.
                                UniqueLotDetailDTOs[lotdtl].LotDetailSlNo = Convert.ToInt16(lotdtl + 1);
                                UniqueLotDetailDTOs[lotdtl].LotDetailQuantity = TotalQuantity;
                                UniqueLotDetailDTOs[lotdtl].LotDetailGoodQuantity = TotalGoodQuantity;
                                UniqueLotDetailDTOs[lotdtl].LotDetailRejectedQuantity = TotalRejectedQuantity;
                                UniqueLotDetailDTOs[lotdtl].LotDetailReworkQuantity = TotalReworkQuantity;
                                UniqueLotDetailDTOs[lotdtl].LotDetailOtherQuantity = TotalOtherQuantity;
                                UniqueLotDetailDTOs[lotdtl].LotDetailPackQuantity = TotalPackQuantity;
                                // The representative row, now holding the totals, is queued for
                                // saving.
                                SummedLotDetailDTOs.Add(UniqueLotDetailDTOs[lotdtl]);
                            }
                            // The other lot saves here pass 0, but the summary passes the caller's
                            // PackNumberTag.
                            LotBLL.LotDetailSave(SummedLotDetailDTOs, LoginDTO, PackNumberTag, GenericDal);

                            #endregion
                        }

                        #endregion
                    }

                    #region Excise change on 20Dec18

                    if (BizTransactionType.StockPostType == 0)
                    {
                        List<PackDetailDTO> Pack = new List<PackDetailDTO>();
                        // The highest serial comes first.
                        Pack = PackDetailDTOs.OrderByDescending(o => o.PackDetailExciseSlno).ToList();
                        if (Pack.Count > 0)
                        {
                            // The write-back works the same way as for inventory movements. The
                            // next document starts at the highest serial used here plus one. If
                            // there are no rows, nothing is written and the counter stays
                            // unchanged.
                            String MMString = "UPDATE MOULEVELSETTING SET PACKEXCISESLNO='" + (Pack[0].PackDetailExciseSlno + 1) + "' where OUID=" + LoginDTO.WorkOUId;
                            // The counter is written back before the split below, which copies
                            // serials unchanged.
                            GenericDal.ExceuteUpdateQuery(MMString, LoginDTO);
                        }
                    }

                    #endregion

                    #region Call Partly Process Update Stocks flow.

                    // For moving-in/out classes whose transfer posting type is 2, every pack row
                    // is replaced by two rows. The first is an issue (StockPostType 1) from
                    // FromStoreId, and the second is a receipt (StockPostType 0) into ToStoreId.
                    // Both rows carry the same pack number and the same excise serial.
                    if (BizTransactionClass.StockPostType == 3 || BizTransactionClass.StockPostType == 4)//Moving In/Out
                    {
                        // The split happens only for stock-posting types with
                        // TransferStockPostType 2.
                        if (BizTransactionType.TransferStockPostType == 2 && BizTransactionType.StockPostType == 0)
                        {

                            // This list holds the split rows, and it replaces the ledger list only
                            // at the end.
                            List<PackDetailDTO> dis = new List<PackDetailDTO>();
                            PackDetailDTO packdetail;
                            PackDetailDTO packdetail1;
                            // Each original row gives two new rows, issue first and then receipt.
                            // For example, three rows become six, in the order issue, receipt,
                            // issue, receipt, issue, receipt.
                            for (int ij = 0; ij < PackDetailDTOs.Count; ij++)
                            {
                                for (int k = 1; k <= 2; k++)
                                {
                                    if (k == 1)
                                    {
                                        // A new object is built here, so the split does not change
                                        // the original row objects.
                                        packdetail = new PackDetailDTO();
                                        // The issued good quantity is placed in the bucket named
                                        // by the source quality type: 0 good, 1 rejected, 2
                                        // rework, 3 other. For example, 10 good with
                                        // MMHeadFromQualityType 1 is issued as rejected 10 and
                                        // good 0.
                                        if (MMHeadDTO.MMHeadFromQualityType == 0)
                                        {
                                            packdetail.PackDetailGoodQuantity = PackDetailDTOs[ij].PackDetailGoodQuantity;
                                            packdetail.PackDetailRejectedQuantity = 0;
                                            packdetail.PackDetailReworkQuantity = 0;
                                            packdetail.PackDetailOtherQuantity = 0;
                                        }

                                        if (MMHeadDTO.MMHeadFromQualityType == 1)
                                        {
                                            packdetail.PackDetailGoodQuantity = 0;
                                            packdetail.PackDetailRejectedQuantity = PackDetailDTOs[ij].PackDetailGoodQuantity;
                                            packdetail.PackDetailReworkQuantity = 0;
                                            packdetail.PackDetailOtherQuantity = 0;
                                        }

                                        if (MMHeadDTO.MMHeadFromQualityType == 2)
                                        {
                                            packdetail.PackDetailGoodQuantity = 0;
                                            packdetail.PackDetailRejectedQuantity = 0;
                                            packdetail.PackDetailReworkQuantity = PackDetailDTOs[ij].PackDetailGoodQuantity;
                                            packdetail.PackDetailOtherQuantity = 0;
                                        }

                                        if (MMHeadDTO.MMHeadFromQualityType == 3)
                                        {
                                            packdetail.PackDetailGoodQuantity = 0;
                                            packdetail.PackDetailRejectedQuantity = 0;
                                            packdetail.PackDetailReworkQuantity = 0;
                                            packdetail.PackDetailOtherQuantity = PackDetailDTOs[ij].PackDetailGoodQuantity;
                                        }
                                        // Net and total quantities, weights and links are copied
                                        // as they are. If MMHeadFromQualityType is not 0 to 3, the
                                        // four quality buckets keep their defaults.
                                        packdetail.PackDetailNetQuantity = PackDetailDTOs[ij].PackDetailNetQuantity;
                                        packdetail.PackDetailQuantity = PackDetailDTOs[ij].PackDetailQuantity;
                                        // The pack-level good quantity is copied unchanged.
                                        packdetail.PackNumberGoodQuantity = PackDetailDTOs[ij].PackNumberGoodQuantity;
                                        packdetail.PackDetailGrossWeight = PackDetailDTOs[ij].PackDetailGrossWeight;
                                        packdetail.PackDetailNetWeight = PackDetailDTOs[ij].PackDetailNetWeight;
                                        packdetail.PackDetailTareWeight = PackDetailDTOs[ij].PackDetailTareWeight;
                                        packdetail.ObjectHeaderTypeId = PackDetailDTOs[ij].ObjectHeaderTypeId;
                                        packdetail.PackDetailObjectHeaderId = PackDetailDTOs[ij].PackDetailObjectHeaderId;
                                        packdetail.ItemId = PackDetailDTOs[ij].ItemId;
                                        packdetail.BizTransactionTypeId = PackDetailDTOs[ij].BizTransactionTypeId;
                                        packdetail.SKUId = PackDetailDTOs[ij].SKUId;
                                        packdetail.PackDetailRemarks = PackDetailDTOs[ij].PackDetailRemarks;
                                        packdetail.ObjectTypeId = PackDetailDTOs[ij].ObjectTypeId;
                                        packdetail.PackDetailObjectId = PackDetailDTOs[ij].PackDetailObjectId;
                                        packdetail.OUId = PackDetailDTOs[ij].OUId;
                                        packdetail.StoreId = PackDetailDTOs[ij].StoreId;
                                        packdetail.PackDetailStockLedgerNumber = PackDetailDTOs[ij].PackDetailStockLedgerNumber;
                                        packdetail.PackDetailStockLedgerDate = PackDetailDTOs[ij].PackDetailStockLedgerDate;
                                        packdetail.PackDetailReferenceNumber = PackDetailDTOs[ij].PackDetailReferenceNumber;
                                        packdetail.PackDetailReferenceDate = PackDetailDTOs[ij].PackDetailReferenceDate;
                                        packdetail.PartyBranchId = PackDetailDTOs[ij].PartyBranchId;
                                        // The issue row points at the same pack as the original
                                        // row.
                                        packdetail.PackDetailPackNumberId = PackDetailDTOs[ij].PackDetailPackNumberId;
                                        packdetail.PackDetailExciseSlno = PackDetailDTOs[ij].PackDetailExciseSlno;
                                        packdetail.PackDetailStockPostType = 1;
                                        // The store copied above is replaced with the source
                                        // store.
                                        packdetail.StoreId = MMHeadDTO.FromStoreId;
                                        dis.Add(packdetail);

                                    }
                                    else
                                    {

                                        // This builds the receipt row for the same original row.
                                        packdetail1 = new PackDetailDTO();
                                        // The receipt side uses the target quality type in the
                                        // same way. For example, 10 good moved to
                                        // MMHeadToQualityType 2 arrives as rework 10. Together
                                        // with the issue row, this moves stock between quality
                                        // buckets.
                                        if (MMHeadDTO.MMHeadToQualityType == 0)
                                        {
                                            packdetail1.PackDetailGoodQuantity = PackDetailDTOs[ij].PackDetailGoodQuantity;
                                            packdetail1.PackDetailRejectedQuantity = 0;
                                            packdetail1.PackDetailReworkQuantity = 0;
                                            packdetail1.PackDetailOtherQuantity = 0;
                                        }

                                        if (MMHeadDTO.MMHeadToQualityType == 1)
                                        {
                                            packdetail1.PackDetailGoodQuantity = 0;
                                            packdetail1.PackDetailRejectedQuantity = PackDetailDTOs[ij].PackDetailGoodQuantity;
                                            packdetail1.PackDetailReworkQuantity = 0;
                                            packdetail1.PackDetailOtherQuantity = 0;
                                        }

                                        if (MMHeadDTO.MMHeadToQualityType == 2)
                                        {
                                            packdetail1.PackDetailGoodQuantity = 0;
                                            packdetail1.PackDetailRejectedQuantity = 0;
                                            packdetail1.PackDetailReworkQuantity = PackDetailDTOs[ij].PackDetailGoodQuantity;
                                            packdetail1.PackDetailOtherQuantity = 0;

                                        }

                                        if (MMHeadDTO.MMHeadToQualityType == 3)
                                        {
                                            packdetail1.PackDetailGoodQuantity = 0;
                                            packdetail1.PackDetailRejectedQuantity = 0;
                                            packdetail1.PackDetailReworkQuantity = 0;
                                            packdetail1.PackDetailOtherQuantity = PackDetailDTOs[ij].PackDetailGoodQuantity;
                                        }
                                        // The copying matches the issue row. An unknown
                                        // MMHeadToQualityType leaves the four buckets at their
                                        // defaults.
                                        packdetail1.PackDetailNetQuantity = PackDetailDTOs[ij].PackDetailNetQuantity;
                                        packdetail1.PackDetailQuantity = PackDetailDTOs[ij].PackDetailQuantity;
                                        packdetail1.PackNumberGoodQuantity = PackDetailDTOs[ij].PackNumberGoodQuantity;
                                        packdetail1.PackDetailGrossWeight = PackDetailDTOs[ij].PackDetailGrossWeight;
                                        packdetail1.PackDetailNetWeight = PackDetailDTOs[ij].PackDetailNetWeight;
                                        packdetail1.PackDetailTareWeight = PackDetailDTOs[ij].PackDetailTareWeight;
                                        packdetail1.ObjectHeaderTypeId = PackDetailDTOs[ij].ObjectHeaderTypeId;
                                        packdetail1.PackDetailObjectHeaderId = PackDetailDTOs[ij].PackDetailObjectHeaderId;
                                        packdetail1.ItemId = PackDetailDTOs[ij].ItemId;
                                        packdetail1.BizTransactionTypeId = PackDetailDTOs[ij].BizTransactionTypeId;
                                        packdetail1.SKUId = PackDetailDTOs[ij].SKUId;
                                        packdetail1.PackDetailRemarks = PackDetailDTOs[ij].PackDetailRemarks;
                                        packdetail1.ObjectTypeId = PackDetailDTOs[ij].ObjectTypeId;
                                        packdetail1.PackDetailObjectId = PackDetailDTOs[ij].PackDetailObjectId;
                                        packdetail1.OUId = PackDetailDTOs[ij].OUId;
                                        packdetail1.StoreId = PackDetailDTOs[ij].StoreId;
                                        packdetail1.PackDetailStockLedgerNumber = PackDetailDTOs[ij].PackDetailStockLedgerNumber;
                                        packdetail1.PackDetailStockLedgerDate = PackDetailDTOs[ij].PackDetailStockLedgerDate;
                                        packdetail1.PackDetailReferenceNumber = PackDetailDTOs[ij].PackDetailReferenceNumber;
                                        packdetail1.PackDetailReferenceDate = PackDetailDTOs[ij].PackDetailReferenceDate;
                                        packdetail1.PartyBranchId = PackDetailDTOs[ij].PartyBranchId;
                                        packdetail1.PackDetailExciseSlno = PackDetailDTOs[ij].PackDetailExciseSlno;
                                        packdetail1.PackDetailStockPostType = 0;
                                        // The receipt row goes to the target store.
                                        packdetail1.StoreId = MMHeadDTO.ToStoreId;
                                        packdetail1.PackDetailPackNumberId = PackDetailDTOs[ij].PackDetailPackNumberId;
                                        dis.Add(packdetail1);
                                    }
                                }

                            }
                            if (dis.Count > 0)
                            {
                                // The split list replaces the original rows only when it produced
                                // something. With no pack rows, the original empty list stays in
                                // place.
                                PackDetailDTOs = dis;
                            }
                        }
                    }
                    #endregion

                    #endregion

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectPacking)
                {
                    #region Packing

                    PackingDTO PackingDTO = new PackingDTO();
                    // Packing ids such as PackingId come from the DTO.
                    PackingDTO = ObjectFormatter.ConvertObjecttoAny<PackingDTO>(DTO);

                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO, null);
                    // This is the lot type id for lots created for pieces.
                    Int32 LotTypeId = BizTransactionType.LotType.Id;
                    BIZTransactionClass BizTransactionClass = GenericDal.Get<BIZTransactionClass>(BizTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    String ToPackStatus = BizTransactionType.ToPackStatus;
                    Double UnitQuantity = 0;
                    for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                    {
                        if (PackingDTO.PackNumberArray[i].PackDetailArray == null)//pack
                        {
                            if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)
                            {
                                // This is the same pack update as in the POCO overload: net
                                // quantity and row store, with 0 for good quantity and points and
                                // 1 as the eighth argument.
                                UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(PackingDTO.PackNumberArray[i].PackNumberId, EntityConstant.ObjectPacking,
                                                                                       ToPackStatus, PackingDTO.PackNumberArray[i].PackNumberNetQuantity,
                                                                                       PackingDTO.PackNumberArray[i].StoreId, 0, 0, 1, BizTransactionType.WorkCenter.Id, 0);
                            }

                            #region PackDetail Store

                            //for Update PackDetailTable
                            NewMMPackDetailDTO = new PackDetailDTO();

                            // For a single pack, the header id and the object id are both
                            // PackingId.
                            NewMMPackDetailDTO.PackDetailPackNumberId = PackingDTO.PackNumberArray[i].PackNumberId;
                            NewMMPackDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                            NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                            NewMMPackDetailDTO.PackDetailObjectHeaderId = PackingDTO.PackingId;
                            NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                            NewMMPackDetailDTO.PackDetailObjectId = PackingDTO.PackingId;
                            NewMMPackDetailDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                            NewMMPackDetailDTO.LotId = PackingDTO.LotId;
                            NewMMPackDetailDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                            NewMMPackDetailDTO.PackDetailSlNo = Convert.ToInt16(i + 1);
                            NewMMPackDetailDTO.PackDetailQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity;
                            // In this overload, zero good or net quantities are not replaced by
                            // the full quantity.
                            NewMMPackDetailDTO.PackDetailGoodQuantity = PackingDTO.PackNumberArray[i].PackNumberGoodQuantity;
                            NewMMPackDetailDTO.PackDetailNetQuantity = PackingDTO.PackNumberArray[i].PackNumberNetQuantity;
                            NewMMPackDetailDTO.PackDetailGrossWeight = PackingDTO.PackNumberArray[i].PackNumberGrossWeight;
                            NewMMPackDetailDTO.PackDetailNetWeight = PackingDTO.PackNumberArray[i].PackNumberNetWeight;
                            NewMMPackDetailDTO.PackDetailRemarks = PackingDTO.PackNumberArray[i].Remarks;
                            // The ledger number and date come from the DTO.
                            NewMMPackDetailDTO.PackDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                            NewMMPackDetailDTO.PackDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                            NewMMPackDetailDTO.PackDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                            NewMMPackDetailDTO.PackDetailReferenceDate = PackingDTO.PackingReferenceDate;
                            NewMMPackDetailDTO.OUId = PackingDTO.OUId;
                            NewMMPackDetailDTO.StoreId = PackingDTO.StoreId;
                            NewMMPackDetailDTO.PartyBranchId = -1;
                            NewMMPackDetailDTO.DocumentDetailId = PackingDTO.PackNumberArray[i].DocumentDetailId;

                            // Class post type 2 is stored as 4. Values other than 0, 1 or 2 leave
                            // the default.
                            if (BizTransactionClass.StockPostType == 1)
                            {
                                NewMMPackDetailDTO.PackDetailStockPostType = 1;
                            }
                            if (BizTransactionClass.StockPostType == 0)
                            {
                                NewMMPackDetailDTO.PackDetailStockPostType = 0;
                            }
                            if (BizTransactionClass.StockPostType == 2)
                            {
                                NewMMPackDetailDTO.PackDetailStockPostType = 4;
                            }

                            PackDetailDTOs.Add(NewMMPackDetailDTO);

                            #endregion
                        }
                        else
                        {
                            if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)
                            {
                                UpdateQuery += PackDetailDAL.UpdateQueryForPackNumber(PackingDTO.PackNumberArray[i].PackNumberId, EntityConstant.ObjectPacking,
                                                                                       ToPackStatus, PackingDTO.PackNumberArray[i].PackNumberNetQuantity,
                                                                                       PackingDTO.PackNumberArray[i].StoreId, 0, 0, 1, BizTransactionType.WorkCenter.Id, 0);
                            }

                            #region PackDetail  Multipack Single store

                            //for Update PackDetailTable
                            NewMMPackDetailDTO = new PackDetailDTO();

                            // The summary row always uses the multipack's own pack id. No old pack
                            // is substituted here.
                            NewMMPackDetailDTO.PackDetailPackNumberId = PackingDTO.PackNumberArray[i].PackNumberId;
                            NewMMPackDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                            NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                            NewMMPackDetailDTO.PackDetailObjectHeaderId = PackingDTO.PackingId;
                            NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                            NewMMPackDetailDTO.PackDetailObjectId = PackingDTO.PackingId;
                            NewMMPackDetailDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                            NewMMPackDetailDTO.LotId = PackingDTO.LotId;
                            NewMMPackDetailDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                            NewMMPackDetailDTO.PackDetailSlNo = Convert.ToInt16(i + 1);
                            NewMMPackDetailDTO.PackDetailQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity;
                            // The good quantity is the full pack quantity.
                            NewMMPackDetailDTO.PackDetailGoodQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity;
                            NewMMPackDetailDTO.PackDetailNetQuantity = PackingDTO.PackNumberArray[i].PackNumberNetQuantity;
                            NewMMPackDetailDTO.PackDetailGrossWeight = PackingDTO.PackNumberArray[i].PackNumberGrossWeight;
                            NewMMPackDetailDTO.PackDetailNetWeight = PackingDTO.PackNumberArray[i].PackNumberNetWeight;

                            String Pieces = "";
                            // This builds the "quantity(lot)" remark from the pieces.
                            for (int j = 0; j < PackingDTO.PackNumberArray[i].PackDetailArray.Count; j++)
                            {
                                if (j == 0)
                                {
                                    // The remark joins piece quantities with their lots, e.g.
                                    // "12(L1),8(L2)".
                                    Pieces = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity + "(" + PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber + ")";
                                }
                                else
                                {
                                    Pieces += "," + PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity + "(" + PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber + ")";
                                }
                            }

                            NewMMPackDetailDTO.PackDetailRemarks = "Pcs Length (LotNo): " + Pieces;

                            NewMMPackDetailDTO.PackDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                            NewMMPackDetailDTO.PackDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                            NewMMPackDetailDTO.PackDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                            NewMMPackDetailDTO.PackDetailReferenceDate = PackingDTO.PackingReferenceDate;
                            NewMMPackDetailDTO.OUId = PackingDTO.OUId;
                            NewMMPackDetailDTO.StoreId = PackingDTO.StoreId;
                            NewMMPackDetailDTO.PartyBranchId = -1;
                            NewMMPackDetailDTO.DocumentDetailId = PackingDTO.PackNumberArray[i].DocumentDetailId;
                            // The summary row is always a receipt (0).
                            NewMMPackDetailDTO.PackDetailStockPostType = 0;

                            PackDetailDTOs.Add(NewMMPackDetailDTO);

                            for (int j = 0; j < PackingDTO.PackNumberArray[i].PackDetailArray.Count; j++)
                            {
                                Int32 lotid = -1;
                                // A piece with a lot id keeps it and gets no lot posting.
                                if (PackingDTO.PackNumberArray[i].PackDetailArray[j].LotId != -1)
                                {
                                    lotid = PackingDTO.PackNumberArray[i].PackDetailArray[j].LotId;
                                }
                                else
                                {
                                    if (PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber.ToLower() != "none")
                                    {
                                        #region Lot Store

                                        LotDTO LotDTO = new LotDTO();
                                        // The new lot uses the piece's lot number, the multipack's
                                        // item and SKU, and the packing date.
                                        LotDTO.LotLotNumber = PackingDTO.PackNumberArray[i].PackDetailArray[j].LotNumber;
                                        LotDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                                        LotDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                                        LotDTO.ProcessId = -1;
                                        LotDTO.LotTypeId = LotTypeId;

                                        LotDTO.LotLotDate = PackingDTO.PackingPackingDate;
                                        // Audit fields, status and version come from the packing
                                        // DTO.
                                        LotDTO.LotCreatedById = PackingDTO.PackingCreatedById;
                                        LotDTO.LotCreatedOn = PackingDTO.PackingCreatedOn;
                                        LotDTO.LotModifiedById = PackingDTO.PackingModifiedById;
                                        LotDTO.LotModifiedOn = PackingDTO.PackingModifiedOn;
                                        LotDTO.LotStatus = PackingDTO.PackingStatus;
                                        LotDTO.LotVersion = PackingDTO.PackingVersion;

                                        // The lot is found or created here.
                                        lotid = SaveAndGetLotId(LotDTO, LoginDTO, GenericDal);
                                        #endregion
                                    }
                                    else
                                    {
                                        lotid = -1;
                                    }
                                    #region LotDetail Store

                                    List<LotDetailDTO> LotDetailDTOs = new List<LotDetailDTO>();
                                    LotDetailDTO NewLotDetailDTO = new LotDetailDTO();

                                    NewLotDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                    NewLotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                                    NewLotDetailDTO.LotDetailObjectHeaderId = PackingDTO.PackingId;
                                    // This fixed object type id is shared with the piece's ledger
                                    // row.
                                    NewLotDetailDTO.ObjectTypeId = -1899996087;
                                    NewLotDetailDTO.LotDetailObjectId = PackingDTO.PackNumberArray[i].PackNumberId;
                                    NewLotDetailDTO.LotDetailSlNo = 1;
                                    NewLotDetailDTO.LotId = lotid;
                                    NewLotDetailDTO.LotDetailQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity;
                                    NewLotDetailDTO.LotDetailGoodQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailGoodQuantity;
                                    NewLotDetailDTO.LotDetailRejectedQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailRejectedQuantity;
                                    NewLotDetailDTO.LotDetailReworkQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailReworkQuantity;
                                    NewLotDetailDTO.LotDetailOtherQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailOtherQuantity;
                                    NewLotDetailDTO.PackId = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackId;
                                    // The pack quantity is the number of pieces.
                                    NewLotDetailDTO.LotDetailPackQuantity = PackingDTO.PackNumberArray[i].PackDetailArray.Count;
                                    NewLotDetailDTO.LotDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                                    NewLotDetailDTO.LotDetailStockLedgerDate = PackingDTO.PackingPackingDate;
                                    NewLotDetailDTO.LotDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                    NewLotDetailDTO.LotDetailReferenceDate = PackingDTO.PackingReferenceDate;
                                    if (BizTransactionType.StockPostType == 0)
                                    {
                                        if (BizTransactionClass.StockPostType == 0)
                                        {
                                            NewLotDetailDTO.LotDetailStockPostType = 0;
                                        }
                                        if (BizTransactionClass.StockPostType == 1)
                                        {
                                            NewLotDetailDTO.LotDetailStockPostType = 1;
                                        }
                                    }

                                    NewLotDetailDTO.PartyBranchId = -1;

                                    LotDetailDTOs.Add(NewLotDetailDTO);

                                    // The lot row is saved immediately, with tag 0.
                                    LotBLL.LotDetailSave(LotDetailDTOs, LoginDTO, 0, GenericDal);

                                    #endregion
                                }

                                Int32 packnumberid = -1;
                                // A given pack id is kept.
                                if (PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailPackNumberId != -1)
                                {
                                    packnumberid = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailPackNumberId;
                                }
                                else
                                {
                                    if (PackingDTO.PackNumberArray[i].PackDetailArray[j].PackNumberNumber.ToLower() != "none")
                                    {
                                        #region Multi Pack For Packing

                                        PackNumberDTO NewPackNumberDTO = new PackNumberDTO();

                                        // A new piece pack gets the packing's unit and store, the
                                        // type's work centre and no party branch.
                                        NewPackNumberDTO.OUId = PackingDTO.OUId;
                                        NewPackNumberDTO.StoreId = PackingDTO.StoreId;
                                        NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                                        NewPackNumberDTO.PartyBranchId = -1;
                                        NewPackNumberDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                                        NewPackNumberDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                                        NewPackNumberDTO.LotId = lotid;
                                        NewPackNumberDTO.PackNumberNumber = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackNumberNumber;
                                        NewPackNumberDTO.PackNumberQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailQuantity;
                                        NewPackNumberDTO.PackNumberNetQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailNetQuantity;
                                        NewPackNumberDTO.PackNumberGoodQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailGoodQuantity;
                                        NewPackNumberDTO.PackNumberRejectedQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailRejectedQuantity;
                                        NewPackNumberDTO.PackNumberReworkQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailReworkQuantity;
                                        NewPackNumberDTO.PackNumberOtherQuantity = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailOtherQuantity;
                                        NewPackNumberDTO.PackNumberPackType = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackType;
                                        NewPackNumberDTO.PackNumberGrossWeight = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailGrossWeight;
                                        NewPackNumberDTO.PackNumberNetWeight = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailNetWeight;
                                        NewPackNumberDTO.PackNumberPick = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackDetailPackPick;
                                        if (BizTransactionType.IsPackingQuality != 3)
                                        {
                                            NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                                        }
                                        NewPackNumberDTO.PackNumberStartDate = PackingDTO.PackingPackingDate;
                                        NewPackNumberDTO.PackId = PackingDTO.PackNumberArray[i].PackDetailArray[j].PackId;
                                        NewPackNumberDTO.OUId = PackingDTO.OUId;

                                        if (BizTransactionType.IsPackingQuality == 2)
                                        {
                                            // Pack InSpected YES
                                            NewPackNumberDTO.PackNumberInspectedStatus = 1;
                                        }
                                        else if (BizTransactionType.IsPackingQuality == 3)
                                        {
                                            // Dont Not Inspected but Low is Applicable for this Packnumber
                                            NewPackNumberDTO.PackNumberInspectedStatus = 3;
                                        }

                                        // This overload uses GetPackNumber, not the same-session
                                        // packing lookup that the POCO overload uses.
                                        packnumberid = GetPackNumber(NewPackNumberDTO, LoginDTO, GenericDal);
                                        #endregion
                                    }
                                    else
                                    {
                                        packnumberid = -1;
                                    }
                                }

                                #region PackDetailStore

                                //for Update PackDetailTable
                                NewMMPackDetailDTO = new PackDetailDTO();
                                // The input pack detail object is updated in place and then added
                                // to the ledger list.
                                NewMMPackDetailDTO = PackingDTO.PackNumberArray[i].PackDetailArray[j];
                                // The piece object is rewritten as a ledger row.
                                NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectPacking;
                                NewMMPackDetailDTO.PackDetailObjectHeaderId = PackingDTO.PackingId;
                                NewMMPackDetailDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                                NewMMPackDetailDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                                NewMMPackDetailDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                                NewMMPackDetailDTO.ObjectTypeId = -1899996087;
                                NewMMPackDetailDTO.PackDetailObjectId = PackingDTO.PackNumberArray[i].PackNumberId;
                                NewMMPackDetailDTO.OUId = PackingDTO.OUId;
                                NewMMPackDetailDTO.StoreId = PackingDTO.StoreId;

                                NewMMPackDetailDTO.PackDetailStockLedgerNumber = PackingDTO.PackingPackingNumber;
                                NewMMPackDetailDTO.PackDetailStockLedgerDate = PackingDTO.PackingPackingDate;

                                // This is the resolved pack id, or -1 for "none".
                                NewMMPackDetailDTO.PackDetailPackNumberId = packnumberid;

                                // A blank or null reference falls back to the packing number.
                                if (PackingDTO.PackingReferenceNumber == "" || PackingDTO.PackingReferenceNumber == null)
                                {
                                    NewMMPackDetailDTO.PackDetailReferenceNumber = PackingDTO.PackingPackingNumber;
                                }
                                else
                                {
                                    NewMMPackDetailDTO.PackDetailReferenceNumber = PackingDTO.PackingReferenceNumber;
                                }

                                NewMMPackDetailDTO.PackDetailReferenceDate = PackingDTO.PackingReferenceDate;
                                NewMMPackDetailDTO.PartyBranchId = -1;
                                // Every piece is recorded as an issue (1).
                                NewMMPackDetailDTO.PackDetailStockPostType = 1;

                                // Each piece row joins the ledger list after the summary row of
                                // its multipack.
                                PackDetailDTOs.Add(NewMMPackDetailDTO);
                                #endregion
                            }

                            #endregion
                        }
                    }

                    #endregion
                }
                else if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectProduction)
                {
                    #region Production

                    ProductionDTO ProductionDTO = new ProductionDTO();
                    // Production ids come from the DTO.
                    ProductionDTO = ObjectFormatter.ConvertObjecttoAny<ProductionDTO>(DTO);

                    // The excise counter is read from settings for stock-posting types.
                    Int32 MMExciseSLNo = 0;
                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO, null);
                    BIZTransactionClass BizTransactionClass = GenericDal.Get<BIZTransactionClass>(BizTransactionType.BIZTransactionTypeClassId, LoginDTO, null);
                    Int32 LotTypeId = BizTransactionType.LotType.Id;

                    if (BizTransactionType.StockPostType == 0)
                    {
                        String CompanyOULevelSettingsforExcise = "SELECT PACKEXCISESLNO as OULevelSettingPackExciseSlNo FROM MOULEVELSETTING WHERE OUID=" + LoginDTO.WorkOUId;
                        IList<OULevelSettingDTO> OULevelSettingDTOs = GenericDal.ExceuteSelectQuery<OULevelSettingDTO>(CompanyOULevelSettingsforExcise, LoginDTO);
                        if (OULevelSettingDTOs.Count > 0)
                        {
                            MMExciseSLNo = OULevelSettingDTOs[0].OULevelSettingPackExciseSlNo;
                        }
                    }

                    #region Store PackDetailDTOs

                    Int32 LotId = -1;

                    #region Lot Issue

                    // Only the first pack row's lot is looked at. When it is -1, one lot is
                    // created and posted for the whole production.
                    if (ProductionDTO.PackDetailArray.Count != 0)
                    {
                        // Only the first row's lot decides. A given lot is used without a lot
                        // posting.
                        if (ProductionDTO.PackDetailArray[0].LotId != -1)
                        {
                            LotId = ProductionDTO.PackDetailArray[0].LotId;
                        }
                        else
                        {
                            #region Lot Store

                            LotDTO LotDTO = new LotDTO();
                            // The lot number text comes from the first pack row, and item and SKU
                            // come from the first detail line.
                            LotDTO.LotLotNumber = ProductionDTO.PackDetailArray[0].LotNumber;
                            LotDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                            LotDTO.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                            LotDTO.ProcessId = -1;
                            LotDTO.LotTypeId = LotTypeId;

                            LotDTO.LotLotDate = ProductionDTO.ProductionDate;
                            // Audit fields are the login user and the current time. Status and
                            // version come from the DTO.
                            LotDTO.LotCreatedById = LoginDTO.UserId;
                            LotDTO.LotCreatedOn = DateTime.Now;
                            LotDTO.LotModifiedById = LoginDTO.UserId;
                            LotDTO.LotModifiedOn = DateTime.Now;
                            LotDTO.LotStatus = ProductionDTO.ProductionStatus;
                            LotDTO.LotVersion = ProductionDTO.ProductionVersion;

                            // The lot is found or created here and shared by the new packs below.
                            LotId = SaveAndGetLotId(LotDTO, LoginDTO, GenericDal);
                            #endregion

                            #region LotDetailStore

                            List<LotDetailDTO> LotDetailDTOs = new List<LotDetailDTO>();

                            LotDetailDTO NewLotDetailDTO = new LotDetailDTO();

                            NewLotDetailDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                            NewLotDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectProduction;
                            NewLotDetailDTO.LotDetailObjectHeaderId = ProductionDTO.ProductionId;
                            NewLotDetailDTO.ObjectTypeId = EntityConstant.ObjectProductionDetail;
                            // The lot detail points at the first production detail line's id,
                            // taken from the DTO.
                            NewLotDetailDTO.LotDetailObjectId = ProductionDTO.ProductionDetailArray[0].ProductionDetailId;
                            NewLotDetailDTO.LotDetailSlNo = 1;
                            NewLotDetailDTO.LotId = LotId;
                            NewLotDetailDTO.OUId = LoginDTO.WorkOUId;
                            // The receipt goes into the production's ToStoreId.
                            NewLotDetailDTO.StoreId = ProductionDTO.ToStoreId;
                            NewLotDetailDTO.LotDetailQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailGoodQuantity;
                            NewLotDetailDTO.LotDetailGoodQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailGoodQuantity;
                            NewLotDetailDTO.LotDetailRejectedQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailRejectedQuantity;
                            NewLotDetailDTO.LotDetailReworkQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailReworkQuantity;
                            NewLotDetailDTO.LotDetailOtherQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailOtherQuantity;
                            NewLotDetailDTO.PackId = -1;
                            // The pack quantity is set to the good quantity of the first line.
                            NewLotDetailDTO.LotDetailPackQuantity = ProductionDTO.ProductionDetailArray[0].ProductionDetailGoodQuantity;
                            NewLotDetailDTO.LotDetailStockLedgerNumber = ProductionDTO.ProductionNumber;
                            NewLotDetailDTO.LotDetailStockLedgerDate = ProductionDTO.ProductionDate;
                            NewLotDetailDTO.LotDetailReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                            NewLotDetailDTO.LotDetailReferenceDate = ProductionDTO.ProductionReferenceDate;
                            // The lot posting direction is set only for stock-posting types. Class
                            // values other than 0 and 1 leave the default.
                            if (BizTransactionType.StockPostType == 0)
                            {
                                if (BizTransactionClass.StockPostType == 0)
                                {
                                    NewLotDetailDTO.LotDetailStockPostType = 0;
                                }
                                if (BizTransactionClass.StockPostType == 1)
                                {
                                    NewLotDetailDTO.LotDetailStockPostType = 1;
                                }
                            }
                            NewLotDetailDTO.PartyBranchId = -1;

                            LotDetailDTOs.Add(NewLotDetailDTO);

                            // The lot row is saved with tag 0.
                            LotBLL.LotDetailSave(LotDetailDTOs, LoginDTO, 0, GenericDal);

                            #endregion
                        }
                    }
                    #endregion

                    // Each pack row is rewritten as a ledger row against the first detail line.
                    for (int i = 0; i < ProductionDTO.PackDetailArray.Count; i++)
                    {
                        #region PackDetailStore

                        //for Update PackDetailTable
                        NewMMPackDetailDTO = new PackDetailDTO();
                        // The input pack row itself is reused and mutated here.
                        NewMMPackDetailDTO = ProductionDTO.PackDetailArray[i];

                        NewMMPackDetailDTO.ObjectHeaderTypeId = EntityConstant.ObjectProduction;
                        NewMMPackDetailDTO.PackDetailObjectHeaderId = ProductionDTO.ProductionId;
                        NewMMPackDetailDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                        NewMMPackDetailDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                        NewMMPackDetailDTO.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                        NewMMPackDetailDTO.ObjectTypeId = EntityConstant.ObjectProductionDetail;
                        // The object id is the first detail line's id.
                        NewMMPackDetailDTO.PackDetailObjectId = ProductionDTO.ProductionDetailArray[0].ProductionDetailId;
                        NewMMPackDetailDTO.OUId = ProductionDTO.OUId;
                        // Pack rows use the production's FromStoreId.
                        NewMMPackDetailDTO.StoreId = ProductionDTO.FromStoreId;

                        NewMMPackDetailDTO.PackDetailStockLedgerNumber = ProductionDTO.ProductionNumber;
                        NewMMPackDetailDTO.PackDetailStockLedgerDate = ProductionDTO.ProductionDate;

                        // A blank or null reference number falls back to the production number.
                        if (ProductionDTO.ProductionReferenceNumber == "" || ProductionDTO.ProductionReferenceNumber == null)
                        {
                            NewMMPackDetailDTO.PackDetailReferenceNumber = ProductionDTO.ProductionNumber;
                        }
                        else
                        {
                            NewMMPackDetailDTO.PackDetailReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                        }

                        NewMMPackDetailDTO.PackDetailReferenceDate = ProductionDTO.ProductionReferenceDate;
                        NewMMPackDetailDTO.PartyBranchId = -1;

                        // 0 and 2 post as receipt, 1 and 3 as issue. An unmapped value leaves -1,
                        // which Convert.ToByte rejects with an OverflowException.
                        Int32 packStockPostType = -1;
                        if (BizTransactionType.TransferStockPostType == 0)
                        {
                            packStockPostType = 0;
                        }
                        if (BizTransactionType.TransferStockPostType == 1)
                        {
                            packStockPostType = 1;
                        }
                        if (BizTransactionType.TransferStockPostType == 2)
                        {
                            packStockPostType = 0;
                        }
                        if (BizTransactionType.TransferStockPostType == 3)
                        {
                            packStockPostType = 1;
                        }

                        NewMMPackDetailDTO.PackDetailStockPostType = Convert.ToByte(packStockPostType);

                        if ((ProductionDTO.PackDetailArray[i].PackDetailPackNumberId == -1 || ProductionDTO.PackDetailArray[i].PackDetailPackNumberId == 0) && PackNumberTag == 0 && ProductionDTO.PackDetailArray[i].PackNumberNumber.Trim() != "")
                        {
                            #region Multipack For New Pack Numbers

                            PackNumberDTO NewPackNumberDTO = new PackNumberDTO();

                            NewPackNumberDTO.OUId = ProductionDTO.OUId;
                            // A new pack gets the production's unit and FromStoreId, the type's
                            // work centre and no party branch.
                            NewPackNumberDTO.StoreId = ProductionDTO.FromStoreId;
                            NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                            NewPackNumberDTO.PartyBranchId = -1;

                            NewPackNumberDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                            NewPackNumberDTO.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                            // New packs take the production-wide lot from above.
                            NewPackNumberDTO.LotId = LotId;

                            NewPackNumberDTO.PackNumberNumber = ProductionDTO.PackDetailArray[i].PackNumberNumber;

                            NewPackNumberDTO.PackNumberQuantity = ProductionDTO.PackDetailArray[i].PackDetailQuantity;
                            NewPackNumberDTO.PackNumberNetQuantity = ProductionDTO.PackDetailArray[i].PackDetailNetQuantity;
                            NewPackNumberDTO.PackNumberGoodQuantity = ProductionDTO.PackDetailArray[i].PackDetailGoodQuantity;
                            NewPackNumberDTO.PackNumberRejectedQuantity = ProductionDTO.PackDetailArray[i].PackDetailRejectedQuantity;
                            NewPackNumberDTO.PackNumberReworkQuantity = ProductionDTO.PackDetailArray[i].PackDetailReworkQuantity;
                            NewPackNumberDTO.PackNumberOtherQuantity = ProductionDTO.PackDetailArray[i].PackDetailOtherQuantity;
                            NewPackNumberDTO.PackNumberPackType = ProductionDTO.PackDetailArray[i].PackType;
                            NewPackNumberDTO.PackNumberGrossWeight = ProductionDTO.PackDetailArray[i].PackDetailGrossWeight;
                            NewPackNumberDTO.PackNumberNetWeight = ProductionDTO.PackDetailArray[i].PackDetailNetWeight;
                            NewPackNumberDTO.PackNumberPick = ProductionDTO.PackDetailArray[i].PackDetailPackPick;
                            if (BizTransactionType.IsPackingQuality != 3)
                            {
                                NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                            }
                            NewPackNumberDTO.PackNumberStartDate = ProductionDTO.ProductionDate;
                            // New production packs carry no pack id.
                            NewPackNumberDTO.PackId = -1;
                            NewPackNumberDTO.OUId = ProductionDTO.OUId;

                            if (BizTransactionType.IsPackingQuality == 2)
                            {
                                // Pack InSpected YES
                                NewPackNumberDTO.PackNumberInspectedStatus = 1;
                            }
                            else if (BizTransactionType.IsPackingQuality == 3)
                            {
                                // Dont Not Inspected but Low is Applicable for this Packnumber
                                NewPackNumberDTO.PackNumberInspectedStatus = 3;
                            }
                            // This is the found or created pack id.
                            NewMMPackDetailDTO.PackDetailPackNumberId = GetPackNumber(NewPackNumberDTO, LoginDTO, GenericDal);
                            #endregion
                        }
                        else if (ProductionDTO.PackDetailArray[i].PackDetailPackNumberId == 0 && PackNumberTag == 0)
                        {
                            // Id 0, tag 0 and blank text mean the row has no pack.
                            NewMMPackDetailDTO.PackDetailPackNumberId = -1;
                        }
                        else if (PackNumberTag == 1 || (ProductionDTO.PackDetailArray[i].PackDetailPackNumberId != -1 && ProductionDTO.PackDetailArray[i].PackDetailPackNumberId != 0))
                        {
                            #region Multipack For Existing Pack Number

                            PackNumberDTO NewPackNumberDTO = new PackNumberDTO();

                            // This is the existing pack's id, and the pack is rebuilt from the row
                            // below.
                            NewPackNumberDTO.PackNumberId = ProductionDTO.PackDetailArray[i].PackDetailPackNumberId;

                            NewPackNumberDTO.OUId = ProductionDTO.OUId;
                            NewPackNumberDTO.StoreId = ProductionDTO.FromStoreId;
                            NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                            NewPackNumberDTO.PartyBranchId = -1;

                            NewPackNumberDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ItemId;
                            NewPackNumberDTO.SKUId = ProductionDTO.ProductionDetailArray[0].SKUId;
                            // Existing packs keep their row's lot.
                            NewPackNumberDTO.LotId = ProductionDTO.PackDetailArray[i].LotId;

                            NewPackNumberDTO.PackNumberNumber = ProductionDTO.PackDetailArray[i].PackNumberNumber;

                            NewPackNumberDTO.PackNumberQuantity = ProductionDTO.PackDetailArray[i].PackDetailQuantity;
                            NewPackNumberDTO.PackNumberNetQuantity = ProductionDTO.PackDetailArray[i].PackDetailNetQuantity;
                            NewPackNumberDTO.PackNumberGoodQuantity = ProductionDTO.PackDetailArray[i].PackDetailGoodQuantity;
                            NewPackNumberDTO.PackNumberRejectedQuantity = ProductionDTO.PackDetailArray[i].PackDetailRejectedQuantity;
                            NewPackNumberDTO.PackNumberReworkQuantity = ProductionDTO.PackDetailArray[i].PackDetailReworkQuantity;
                            NewPackNumberDTO.PackNumberOtherQuantity = ProductionDTO.PackDetailArray[i].PackDetailOtherQuantity;
                            NewPackNumberDTO.PackNumberPackType = ProductionDTO.PackDetailArray[i].PackType;
                            NewPackNumberDTO.PackNumberGrossWeight = ProductionDTO.PackDetailArray[i].PackDetailGrossWeight;
                            NewPackNumberDTO.PackNumberNetWeight = ProductionDTO.PackDetailArray[i].PackDetailNetWeight;
                            NewPackNumberDTO.PackNumberPick = ProductionDTO.PackDetailArray[i].PackDetailPackPick;
                            if (BizTransactionType.IsPackingQuality != 3)
                            {
                                NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                            }
                            else
                            {
                                // For quality type 3 the current status is read back. A pack
                                // missing from the table falls back to "NONE".
                                IList<PackNumberDTO> PackNumberDTOs = GenericDal.ExceuteSelectQuerySameSession<PackNumberDTO>("select BINID as BinId,Status as PackNumberStatus   from Tpacknumber where packnumberid=" + ProductionDTO.PackDetailArray[i].PackDetailPackNumberId, LoginDTO);
                                if (PackNumberDTOs.Count > 0)
                                {
                                    // Only the status is copied from the query result.
                                    NewPackNumberDTO.PackNumberStatus = PackNumberDTOs[0].PackNumberStatus;
                                }
                                else
                                {
                                    // A missing pack row gets the status "NONE".
                                    NewPackNumberDTO.PackNumberStatus = "NONE";
                                }
                            }

                            NewPackNumberDTO.PackNumberStartDate = ProductionDTO.ProductionDate;
                            // The pack id comes from the row.
                            NewPackNumberDTO.PackId = ProductionDTO.PackDetailArray[i].PackId;
                            NewPackNumberDTO.OUId = ProductionDTO.OUId;

                            if (BizTransactionType.IsPackingQuality == 2)
                            {
                                // Pack InSpected YES
                                NewPackNumberDTO.PackNumberInspectedStatus = 1;
                            }
                            else if (BizTransactionType.IsPackingQuality == 3)
                            {
                                // Dont Not Inspected but Low is Applicable for this Packnumber
                                NewPackNumberDTO.PackNumberInspectedStatus = 3;
                            }

                            PackNumber NewPackNumber = new PackNumber();
                            NewPackNumber = ObjectFormatter.GenericConversionDToToPoco<PackNumber>(NewPackNumberDTO);

                            // This update goes through a separate session and is committed
                            // immediately, outside GenericDal.
                            GenericDALNHinbernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                            // The pack is saved and committed in its own session, and any earlier
                            // reference is replaced.
                            GenericDALNHinbernate.SaveOrUpdateGeneric(NewPackNumber, LoginDTO, null);
                            GenericDALNHinbernate.Commit();

                            #endregion
                        }

                        if (BizTransactionType.StockPostType == 0)
                        {
                            // This row takes the next serial.
                            NewMMPackDetailDTO.PackDetailExciseSlno = MMExciseSLNo;
                            MMExciseSLNo = MMExciseSLNo + 1;
                        }
                        // Every pack row joins the ledger list.
                        PackDetailDTOs.Add(NewMMPackDetailDTO);

                        #endregion
                    }

                    #region Excise change on 20Dec18

                    if (BizTransactionType.StockPostType == 0)
                    {
                        List<PackDetailDTO> Pack = new List<PackDetailDTO>();
                        Pack = PackDetailDTOs.OrderByDescending(o => o.PackDetailExciseSlno).ToList();
                        // The next free excise serial for the operating unit is the largest serial
                        // given to a row in this production plus one. For example, rows with
                        // serials 7 and 8 leave the counter at 9.
                        if (Pack.Count > 0)
                        {
                            String MMString = "UPDATE MOULEVELSETTING SET PACKEXCISESLNO='" + (Pack[0].PackDetailExciseSlno + 1) + "' where OUID=" + LoginDTO.WorkOUId;
                            // The counter is written back through the caller's session.
                            GenericDal.ExceuteUpdateQuery(MMString, LoginDTO);
                        }
                    }

                    #endregion

                    #endregion

                    #endregion
                }

                // The batched pack number updates run before the pack detail ledger is saved.
                if (UpdateQuery.Trim().Length > 0)
                {
                    // The queued pack updates from inspection, job card, processing and packing
                    // run here in one call.
                    GenericDal.ExceuteUpdateQuery(UpdateQuery, LoginDTO);
                }

                String PackdetailXML = ObjectFormatter.SerializeJson<List<PackDetailDTO>>(PackDetailDTOs);

                // PackNumberTag is passed through so the save can tell a delete (1) from a normal
                // save (0).
                PackDetailLib.PackDetailSave(PackDetailDTOs, LoginDTO, PackNumberTag, GenericDal);

                // The flush makes the pack detail rows just saved visible to the summing update
                // below. Without it, the recomputed quantities would miss this document.
                GenericDal.SessionFlush();
                // For this transaction class, the pack number quantities are rebuilt from the
                // saved pack detail ledger once the whole document is stored. Rows with
                // StockPostType 0 add, rows with 1 subtract, and other types are ignored. For
                // example, receipts of 10 and 5 and an issue of 4 leave a good quantity of 11.
                if (BizTransactionClassId == -1399999870 && PackDetailDTOs.Count > 0)
                {
                    #region To update good quantity again in packnumber after transaction is fully saved to avoid datasnap issue of packnumber id
                    // The id list is built only when the rebuild runs.
                    String uniquepacknumberids = "";
                    // This builds a comma-separated id list for the IN clause, such as
                    // "101,102,103". Ids repeated across rows are listed again, which does not
                    // change the result of the IN clause.
                    for (int ip = 0; ip < PackDetailDTOs.Count; ip++)
                    {
                        // The last id gets no trailing comma, so the list fits the IN clause. For
                        // example, ids 101 and 102 give "101,102".
                        if (ip == PackDetailDTOs.Count - 1)
                        {
                            uniquepacknumberids = uniquepacknumberids + PackDetailDTOs[ip].PackDetailPackNumberId;
                        }
                        else
                        {
                            uniquepacknumberids = uniquepacknumberids + PackDetailDTOs[ip].PackDetailPackNumberId + ",";
                        }
                    }

                    // The statement uses SQL Server's UPDATE ... FROM form. Only packs with ledger
                    // rows of type 0 or 1 are changed, and a listed pack with no such rows keeps
                    // its quantities.
                    String updatequery = @"UPDATE TPACKNUMBER
        SET    GOODQUANTITY = SUB.GOODQUANTITY,
               REJECTEDQUANTITY = SUB.REJECTEDQUANTITY,
               REWORKQUANTITY = SUB.REWORKQUANTITY,
               OTHERQUANTITY = SUB.OTHERQUANTITY
        FROM(SELECT PACKNUMBERID,
                       SUM(CASE
                             WHEN STOCKPOSTTYPE = 0 THEN GOODQUANTITY
                             ELSE -1 * GOODQUANTITY
                           END) GOODQUANTITY,
                       SUM(CASE
                             WHEN STOCKPOSTTYPE = 0 THEN REJECTEDQUANTITY
                             ELSE -1 * REJECTEDQUANTITY
                           END) REJECTEDQUANTITY,
                       SUM(CASE
                             WHEN STOCKPOSTTYPE = 0 THEN REWORKQUANTITY
                             ELSE -1 * REWORKQUANTITY
                           END) REWORKQUANTITY,
                       SUM(CASE
                             WHEN STOCKPOSTTYPE = 0 THEN OTHERQUANTITY
                             ELSE -1 * OTHERQUANTITY
                           END) OTHERQUANTITY
                FROM TPACKDETAIL
                WHERE  PACKNUMBERID IN( :packnumberids )
                       AND STOCKPOSTTYPE IN( 0, 1 )
                GROUP BY PACKNUMBERID) SUB
        WHERE  1 = 1
               AND TPACKNUMBER.PACKNUMBERID = SUB.PACKNUMBERID 
";
                    // The id list is placed directly into the SQL text. It contains only integers
                    // taken from the pack detail rows.
                    updatequery = updatequery.Replace(":packnumberids", uniquepacknumberids);
                    // The statement runs through the caller's session, after the flush.
                    GenericDal.ExceuteQuery(updatequery, LoginDTO);
                    #endregion
                }
                // true is returned once the ledger is saved and any rebuild has run.
                return true;
            }
            catch (Exception ex)
            {
                // Only the most recent separate session is rolled back. Packs committed earlier in
                // the loop stay saved.
                if (GenericDALNHinbernate != null)
                {
                    // Only the production branch opens such a session in this overload.
                    GenericDALNHinbernate.Rollback();
                }
                // The exception is passed on to the caller.
                throw ex;
            }
            finally
            {
                // References are cleared and the saved-id list is reset, whether or not an error
                // occurred.
                ObjectFormatter = null;
                PackDetailDAL = null;
                GenericDALNHinbernate = null;
                PackDetailLib = null;
                LotBLL = null;
                SavedPackNumberIds = "";
            }
        }

        /// <summary>
        /// Returns the id of the pack number with this key, creating it with a fresh id when none
        /// exists.
        /// </summary>
        public int GetPackNumber(PackNumberDTO PackNumberDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // The formatter is used for the named-parameter substitution and the DTO conversion.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ObjectFormatter = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // This is an object query over the PackNumber entity, and its placeholders are
                // replaced as text by ChangedByNamedParam.
                string Query;
                // An existing pack number is matched on unit, store, work centre, item, SKU, lot
                // and number text. The same number under any other combination creates a new pack
                // number.
                Query = @"Select   
           packnumber
        from 
           PackNumber packnumber
        where 
           1=1 
           and packnumber.OU.Id = :ouid  
           and packnumber.Store.Id = :storeid  
           and packnumber.WorkCenter.Id = :workcenterid  
       
           and packnumber.Item.Id = :itemid 
           and packnumber.SKU.Id = :skuid  
           and packnumber.Lot.Id = :lotid  
           and packnumber.Number = ':packnumber'  
";

                // The names match the placeholders, and the values array must list its values in
                // the same order.
                string[] parameternames = new string[] { "ouid", "storeid", "workcenterid", "itemid", "skuid", "lotid", "packnumber" };
                // Single quotes in the pack number are doubled, because the value is placed inside
                // a quoted literal in the query text. A null number stays null.
                object[] parametervalues = new object[] { PackNumberDTO.OUId, PackNumberDTO.StoreId, PackNumberDTO.WorkCenterId, PackNumberDTO.ItemId, PackNumberDTO.SKUId, PackNumberDTO.LotId, PackNumberDTO.PackNumberNumber?.Replace("'", "''") };

                // The pack number placeholder already sits inside quotes, so its value becomes a
                // quoted string literal.
                Query = ObjectFormatter.ChangedByNamedParam(Query, parameternames, parametervalues);

                // The query runs through the caller's DAL and returns whole PackNumber objects.
                IList<PackNumber> PackNumberIList = GenericDal.GetGenericCriteriaLoadQuery<PackNumber>(Query, LoginDTO);
                // The first match is reused, so calling again with the same key returns the same
                // id instead of creating a duplicate.
                if (PackNumberIList.Count > 0)
                {
                    return PackNumberIList[0].Id;
                }
                else
                {
                    PackNumber NewPackNumber = new PackNumber();
                    // The DTO is converted to a POCO, and the new id is assigned below.
                    NewPackNumber = ObjectFormatter.GenericConversionDToToPoco<PackNumber>(PackNumberDTO);

                    AutoNumberDTO AutoNumberDTOExcise = new AutoNumberDTO();

                    // One id is reserved from the PACKNUMBER sequence for the new row.
                    AutoNumberDTOExcise = GenericDal.GetNumber(1, "PACKNUMBER", LoginDTO);

                    // The reserved number becomes the pack's id.
                    NewPackNumber.Id = AutoNumberDTOExcise.StartNumber;
                    // The pack is saved through the caller's session. Unlike the packing-screen
                    // variant, no flush follows here.
                    GenericDal.SaveWithoutWorkFlow<PackNumber>(NewPackNumber, LoginDTO);

                    // The new id is returned to the caller.
                    return NewPackNumber.Id;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjectFormatter = null;
            }
        }

        /// <summary>
        /// Same as GetPackNumber, but it queries the table directly in the same session and flushes
        /// after creating. Several pieces of one packing that share a number resolve to one pack.
        /// </summary>
        private int GetPackNumberForPackagingScreen(PackNumberDTO PackNumberDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ObjectFormatter = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            // This holds the lookup result.
            IList<PackNumber> PackNumberIList = null;
            try
            {
                string Query;
                // This is SQL over the TPackNumber table using column names, and it returns only
                // the id, aliased as Id.
                Query = @"Select   
           PACKNUMBERID as Id
        from 
           TPackNumber packnumber
        where 
           1=1 
           and packnumber.OUId = :ouid  
           and packnumber.StoreId = :storeid  
           and packnumber.WorkCenterId = :workcenterid  
           and packnumber.ItemId = :itemid 
           and packnumber.SKUId = :skuid  
           and packnumber.LotId = :lotid  
           and packnumber.PACKNumber = ':packnumber'   
";

                string[] parameternames = new string[] { "ouid", "storeid", "workcenterid", "itemid", "skuid", "lotid", "packnumber" };
                // Quotes are doubled here, as in GetPackNumber.
                object[] parametervalues = new object[] { PackNumberDTO.OUId, PackNumberDTO.StoreId, PackNumberDTO.WorkCenterId, PackNumberDTO.ItemId, PackNumberDTO.SKUId, PackNumberDTO.LotId, PackNumberDTO.PackNumberNumber?.Replace("'", "''") };

                // The values are substituted into the query as text.
                Query = ObjectFormatter.ChangedByNamedParam(Query, parameternames, parametervalues);
                // The lookup runs in the same session, so packs created earlier in this save are
                // found.
                PackNumberIList = GenericDal.ExceuteSelectQuerySameSession<PackNumber>(Query, LoginDTO);
                if (PackNumberIList.Count > 0)
                {
                    // The first match wins.
                    return PackNumberIList[0].Id;
                }
                else
                {
                    PackNumber NewPackNumber = new PackNumber();
                    // The DTO is converted to a POCO, and the id is assigned below.
                    NewPackNumber = ObjectFormatter.GenericConversionDToToPoco<PackNumber>(PackNumberDTO);

                    AutoNumberDTO AutoNumberDTOExcise = new AutoNumberDTO();

                    // One id is taken from the PACKNUMBER sequence.
                    AutoNumberDTOExcise = GenericDal.GetNumber(1, "PACKNUMBER", LoginDTO);

                    NewPackNumber.Id = AutoNumberDTOExcise.StartNumber;
                    // The pack is saved without workflow, in the caller's session.
                    GenericDal.SaveWithoutWorkFlow<PackNumber>(NewPackNumber, LoginDTO);
                    // The flush makes the new pack visible to the next same-session lookup in the
                    // piece loop.
                    GenericDal.SessionFlush();
                    // The new id is returned to the caller.
                    return NewPackNumber.Id;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjectFormatter = null;
            }
        }

        /// <summary>
        /// Builds the master pack number for a packing document and saves it through the pack
        /// detail layer. It returns the saved pack number list, or "-1" when the entity or class
        /// produced no pack.
        /// </summary>
        public String PackNumberSave(Object DTO, Object POCO, int EntityId, int PackNumberTag, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Helpers are created for this call and cleared in the finally block.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ObjectFormatter = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            TalraVia.CustomCode.PackDetail.IPackDetailDAL PackDetailDAL = new TalraVia.CustomCode.PackDetail.PackDetailDAL();
            IPackDetailBLL PackDetailLib = new PackDetailBLL();
            try
            {
                // This is the list of pack numbers to save. It stays empty unless a packing entity
                // of a handled class is given.
                List<TalraVia.DTO.Pack.PackNumberDTO> PackNumberDTOs = new List<TalraVia.DTO.Pack.PackNumberDTO>();
                TalraVia.DTO.Pack.PackNumberDTO NewPackNumberDTO = new TalraVia.DTO.Pack.PackNumberDTO();
                // These values identify the document for the delete-time queries, and they stay 0
                // for other entities.
                int TransactionTypeId = 0;
                int ObjectTypeId = 0;
                int ObjectHeaderId = 0;
                int PackObjectTypeId = 0;
                int PackTypeClassId = 0;

                // Only packing documents are handled. Any other EntityId returns "-1".
                if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectPacking)
                {
                    #region Packing

                    PackingDTO PackingDTO = new PackingDTO();
                    PackingDTO = ObjectFormatter.ConvertObjecttoAny<PackingDTO>(DTO);

                    Packing Packing = new Packing();
                    Packing = ObjectFormatter.ConvertObjecttoAny<Packing>(POCO);

                    // The type's class chooses between one master pack and one pack per row.
                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO, null);

                    // A packing class makes one master pack for the whole document. A
                    // packing-production class makes one pack per pack row.
                    if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)
                    {
                        #region Pack

                        NewPackNumberDTO = new TalraVia.DTO.Pack.PackNumberDTO();


                        // The header's pack number id identifies the master pack.
                        NewPackNumberDTO.PackNumberId = PackingDTO.PackingPackNumberId;
                        NewPackNumberDTO.OUId = PackingDTO.OUId;
                        // The master pack goes into the packing's ToStoreId.
                        NewPackNumberDTO.StoreId = PackingDTO.ToStoreId;
                        NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                        NewPackNumberDTO.PartyBranchId = -1;
                        // The item starts as the header item and can be replaced by the first
                        // row's item below.
                        NewPackNumberDTO.ItemId = PackingDTO.ItemId;
                        // When the first pack row has pieces, the pack takes that row's item and
                        // the first piece's lot.
                        if (PackingDTO.PackNumberArray.Count > 0)
                        {
                            if (PackingDTO.PackNumberArray[0].PackDetailArray != null)
                            {
                                if (PackingDTO.PackNumberArray[0].PackDetailArray.Count > 0)
                                {
                                    NewPackNumberDTO.ItemId = PackingDTO.PackNumberArray[0].ItemId;
                                    NewPackNumberDTO.LotId = PackingDTO.PackNumberArray[0].PackDetailArray[0].LotId;
                                }
                            }
                        }
                        // SKU and PackId come from the header.
                        NewPackNumberDTO.SKUId = PackingDTO.SKUId;
                        NewPackNumberDTO.PackId = PackingDTO.PackId;

                        NewPackNumberDTO.PackNumberNumber = PackingDTO.PackingPackNumberNumber;
                        // The pack type is Master.
                        NewPackNumberDTO.PackNumberPackType = (int)Evrenia.FrameworkDAL.Constant.PackTypeConstant.Master;
                        NewPackNumberDTO.PackNumberQuantity = PackingDTO.PackingUnitQuantity; //ReceiptQuantity Entered By User
                        NewPackNumberDTO.PackNumberGoodQuantity = PackingDTO.PackingUnitQuantity; //ReceiptQuantity Entered By User
                        NewPackNumberDTO.PackNumberNetQuantity = PackingDTO.PackingUnitQuantity; //ReceiptQuantity Entered By User
                        // These are the document's total gross and net weights.
                        NewPackNumberDTO.PackNumberGrossWeight = PackingDTO.PackingTotalGrossWeight;
                        NewPackNumberDTO.PackNumberNetWeight = PackingDTO.PackingTotalNetWeight;
                        NewPackNumberDTO.PackNumberStartDate = PackingDTO.PackingPackingDate;
                        // The total points are cut to a short value. Convert.ToInt16 rounds
                        // fractions and throws above 32767.
                        NewPackNumberDTO.PackNumberPoints = Convert.ToInt16(PackingDTO.TotalPoints);

                        // The status is the type's target status, and the pack status is None.
                        NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                        NewPackNumberDTO.PackNumberPackStatus = (int)FrameworkDAL.Constant.PackNumberPackStatus.None;
                        PackNumberDTOs.Add(NewPackNumberDTO);
                        #endregion
                    }
                    else if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.PackingProduction)
                    {
                        #region Pack

                        // For packing production, each row gives one master pack.
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            NewPackNumberDTO = new TalraVia.DTO.Pack.PackNumberDTO();


                            // The row's own pack number id, unit and store are used.
                            NewPackNumberDTO.PackNumberId = PackingDTO.PackNumberArray[i].PackNumberId;
                            NewPackNumberDTO.OUId = PackingDTO.PackNumberArray[i].OUId;
                            NewPackNumberDTO.StoreId = PackingDTO.PackNumberArray[i].StoreId;
                            NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                            NewPackNumberDTO.PartyBranchId = -1;
                            NewPackNumberDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                            NewPackNumberDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                            // The lot comes from the packing header.
                            NewPackNumberDTO.LotId = PackingDTO.LotId;
                            NewPackNumberDTO.PackId = PackingDTO.PackNumberArray[i].PackId;

                            NewPackNumberDTO.PackNumberNumber = PackingDTO.PackNumberArray[i].PackNumberNumber;
                            NewPackNumberDTO.PackNumberPackType = (int)Evrenia.FrameworkDAL.Constant.PackTypeConstant.Master;
                            NewPackNumberDTO.PackNumberQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity; //ReceiptQuantity Entered By User
                            NewPackNumberDTO.PackNumberGoodQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity; //ReceiptQuantity Entered By User
                            NewPackNumberDTO.PackNumberNetQuantity = PackingDTO.PackNumberArray[i].PackNumberNetQuantity; //ReceiptQuantity Entered By User
                            NewPackNumberDTO.PackNumberGrossWeight = PackingDTO.PackNumberArray[i].PackNumberGrossWeight;
                            NewPackNumberDTO.PackNumberNetWeight = PackingDTO.PackNumberArray[i].PackNumberNetWeight;
                            NewPackNumberDTO.PackNumberStartDate = PackingDTO.PackingPackingDate;
                            // Points are 0 for production packs.
                            NewPackNumberDTO.PackNumberPoints = 0;

                            NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                            NewPackNumberDTO.PackNumberPackStatus = (int)FrameworkDAL.Constant.PackNumberPackStatus.None;
                            PackNumberDTOs.Add(NewPackNumberDTO);
                        }


                        #endregion
                    }

                    // These values are set for packing documents, whichever class matched.
                    TransactionTypeId = PackingDTO.BizTransactionTypeId;
                    ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                    ObjectHeaderId = PackingDTO.PackingId;
                    PackObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                    PackTypeClassId = BizTransactionType.BIZTransactionTypeClassId;
                    #endregion
                }

                String packnumberslist = "";
                // An empty list skips the checks and the save and returns "-1".
                if (PackNumberDTOs.Count > 0)
                {
                    #region Single Pack Check

                    for (int i = 0; i < PackNumberDTOs.Count; i++)
                    {
                        // On save, every pack number is checked for duplicates. On delete, only
                        // rows without an id are checked. A match raises FoundException unless the
                        // item is -1.
                        if ((PackNumberTag == 0) || (PackNumberTag == 1 && PackNumberDTOs[i].PackNumberId == 0))
                        {
                            // This looks up stored packs with the same number, lot and item.
                            IList<PackNumber> PackNumberIList = PackDetailDAL.GetPackNumberBasedOnPackNumber(PackNumberDTOs[i].PackNumberNumber, PackNumberDTOs[i].LotId, PackNumberDTOs[i].ItemId, LoginDTO, GenericDal);

                            if (PackNumberIList.Count > 0)
                            {
                                // A pack with item -1 is allowed to repeat.
                                if (PackNumberDTOs[i].ItemId != -1)
                                {
                                    // Throwing here stops the method before any status update or
                                    // save.
                                    throw new FoundException("Passed PackNumbers Already Found in PackNumber Table. Check PackNumber:" + PackNumberDTOs[i].PackNumberNumber);
                                }
                            }
                        }
                    }

                    // Deleting a packing-production document marks its pack numbers inactive.
                    if (PackNumberTag == 1 && PackTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.PackingProduction)//Delete Case
                    {
                        #region Update Query
                        // The DAL builds an update that marks the document's packs inactive, and
                        // it runs in the caller's session.
                        String Query = PackDetailDAL.UpdatePackNumberStatusToInActive(TransactionTypeId, ObjectTypeId, ObjectHeaderId, PackObjectTypeId);
                        GenericDal.ExceuteUpdateQuery(Query, LoginDTO);  //For Delete
                        #endregion
                    }
                    else if (PackNumberTag == 1 && PackTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)//Delete Case
                    {
                        #region Update Query of excel
                        // These are the document's stored ledger rows, used to reset each pack.
                        List<PackDetailDTO> PackDetailDTOs = PackDetailDAL.GetPackDetailList(TransactionTypeId, ObjectTypeId, ObjectHeaderId, PackObjectTypeId, LoginDTO, GenericDal);
                        // The type is read again to get its FromPackStatus.
                        BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(TransactionTypeId, LoginDTO, null);
                        String Query = "";
                        for (int i = 0; i < PackDetailDTOs.Count; i++)
                        {
                            // Each pack returns to the type's FromPackStatus with its net
                            // quantity. The store, good quantity, points and work centre positions
                            // get -1, and the eighth argument gets 0.
                            Query += PackDetailDAL.UpdateQueryForPackNumber(PackDetailDTOs[i].PackDetailPackNumberId, FrameworkDAL.Constant.EntityConstant.ObjectPacking, BizTransactionType.FromPackStatus, PackDetailDTOs[i].PackDetailNetQuantity, -1, -1, -1, 0, -1, 0);
                        }
                        // All the resets run in one call.
                        GenericDal.ExceuteUpdateQuery(Query, LoginDTO);  //For Delete
                        #endregion
                    }

                    #endregion

                    // The BLL saves the pack numbers and returns the saved list as a string.
                    packnumberslist = PackDetailLib.PackNumberSave(PackNumberDTOs, LoginDTO, PackNumberTag, GenericDal);
                }
                else
                {
                    // "-1" tells the caller that no pack numbers were saved.
                    packnumberslist = "-1";
                }
                // The result is either the BLL's list or "-1".
                return packnumberslist;
            }
            catch (Exception ex)
            {
                // The exception is rethrown, including the FoundException from the duplicate
                // check.
                throw ex;
            }
            finally
            {
                ObjectFormatter = null;
                PackDetailDAL = null;
                PackDetailLib = null;
            }
        }

        /// <summary>
        /// Like PackNumberSave, but a packing class makes one pack per pack row instead of a single
        /// master pack. It also carries each row's bin.
        /// </summary>
        public String PackNumberSaveNew(Object DTO, Object POCO, int EntityId, int PackNumberTag, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ObjectFormatter = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            TalraVia.CustomCode.PackDetail.IPackDetailDAL PackDetailDAL = new TalraVia.CustomCode.PackDetail.PackDetailDAL();
            IPackDetailBLL PackDetailLib = new PackDetailBLL();
            try
            {
                List<TalraVia.DTO.Pack.PackNumberDTO> PackNumberDTOs = new List<TalraVia.DTO.Pack.PackNumberDTO>();
                TalraVia.DTO.Pack.PackNumberDTO NewPackNumberDTO = new TalraVia.DTO.Pack.PackNumberDTO();
                int TransactionTypeId = 0;
                int ObjectTypeId = 0;
                int ObjectHeaderId = 0;
                int PackObjectTypeId = 0;
                int PackTypeClassId = 0;

                if (EntityId == FrameworkDAL.Constant.EntityConstant.ObjectPacking)
                {
                    #region Packing

                    PackingDTO PackingDTO = new PackingDTO();
                    PackingDTO = ObjectFormatter.ConvertObjecttoAny<PackingDTO>(DTO);

                    Packing Packing = new Packing();
                    Packing = ObjectFormatter.ConvertObjecttoAny<Packing>(POCO);

                    BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO, null);

                    // Here the packing class makes one pack per row instead of a single master
                    // pack.
                    if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)
                    {
                        #region Pack

                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            NewPackNumberDTO = new TalraVia.DTO.Pack.PackNumberDTO();

                            // On a normal save, the pack numbers are the header number with a
                            // 1-based suffix. For example, "P10" with two rows gives "P10/1" and
                            // "P10/2". On delete, the stored ids and numbers are used.
                            if (PackNumberTag == 0)
                            {
                                // On save, every row gets the header's pack number id.
                                NewPackNumberDTO.PackNumberId = PackingDTO.PackingPackNumberId;
                                NewPackNumberDTO.PackNumberNumber = PackingDTO.PackingPackNumberNumber + "/" + Convert.ToString(i + 1);
                            }
                            else
                            {
                                // On delete, each row's stored id and number are used, so the
                                // duplicate check below looks only at rows with id 0.
                                NewPackNumberDTO.PackNumberId = PackingDTO.PackNumberArray[i].PackNumberId;
                                NewPackNumberDTO.PackNumberNumber = PackingDTO.PackNumberArray[i].PackNumberNumber;
                            }
                            NewPackNumberDTO.OUId = PackingDTO.OUId;
                            // All rows go into the packing's ToStoreId.
                            NewPackNumberDTO.StoreId = PackingDTO.ToStoreId;
                            NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                            NewPackNumberDTO.PartyBranchId = -1;
                            NewPackNumberDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                            NewPackNumberDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                            if (PackingDTO.PackNumberArray.Count > 0)
                            {
                                if (PackingDTO.PackNumberArray[i].PackDetailArray != null)
                                {
                                    if (PackingDTO.PackNumberArray[i].PackDetailArray.Count > 0)
                                    {
                                        NewPackNumberDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                                        // A row with pieces takes the first piece's lot.
                                        NewPackNumberDTO.LotId = PackingDTO.PackNumberArray[i].PackDetailArray[0].LotId;
                                    }
                                }
                            }
                            NewPackNumberDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                            // PackId comes from the header.
                            NewPackNumberDTO.PackId = PackingDTO.PackId;

                            NewPackNumberDTO.PackNumberPackType = (int)Evrenia.FrameworkDAL.Constant.PackTypeConstant.Master;
                            NewPackNumberDTO.PackNumberQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity; //ReceiptQuantity Entered By User
                            // The good quantity is the row's own good quantity.
                            NewPackNumberDTO.PackNumberGoodQuantity = PackingDTO.PackNumberArray[i].PackNumberGoodQuantity; //ReceiptQuantity Entered By User
                            NewPackNumberDTO.PackNumberNetQuantity = PackingDTO.PackNumberArray[i].PackNumberNetQuantity; //ReceiptQuantity Entered By User
                            NewPackNumberDTO.PackNumberGrossWeight = PackingDTO.PackNumberArray[i].PackNumberGrossWeight;
                            NewPackNumberDTO.PackNumberNetWeight = PackingDTO.PackNumberArray[i].PackNumberNetWeight;
                            NewPackNumberDTO.PackNumberStartDate = PackingDTO.PackingPackingDate;
                            // Every row carries the document's total points, cut to a short value.
                            // For example, total points of 1200 on a three-row packing give each
                            // pack 1200.
                            NewPackNumberDTO.PackNumberPoints = Convert.ToInt16(PackingDTO.TotalPoints);
                            NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                            NewPackNumberDTO.PackNumberPackStatus = (int)FrameworkDAL.Constant.PackNumberPackStatus.None;
                            // Each row's bin is copied to its pack.
                            NewPackNumberDTO.BinId = PackingDTO.PackNumberArray[i].BinId;
                            PackNumberDTOs.Add(NewPackNumberDTO);
                        }


                        #endregion
                    }
                    else if (BizTransactionType.BIZTransactionTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.PackingProduction)
                    {
                        #region Pack

                        // For packing production, the per-row build is the same as in
                        // PackNumberSave, with the bin added.
                        for (int i = 0; i < PackingDTO.PackNumberArray.Count; i++)
                        {
                            NewPackNumberDTO = new TalraVia.DTO.Pack.PackNumberDTO();


                            NewPackNumberDTO.PackNumberId = PackingDTO.PackNumberArray[i].PackNumberId;
                            NewPackNumberDTO.OUId = PackingDTO.PackNumberArray[i].OUId;
                            NewPackNumberDTO.StoreId = PackingDTO.PackNumberArray[i].StoreId;
                            NewPackNumberDTO.WorkCenterId = BizTransactionType.WorkCenter.Id;
                            NewPackNumberDTO.PartyBranchId = -1;
                            NewPackNumberDTO.ItemId = PackingDTO.PackNumberArray[i].ItemId;
                            NewPackNumberDTO.SKUId = PackingDTO.PackNumberArray[i].SKUId;
                            NewPackNumberDTO.LotId = PackingDTO.LotId;
                            NewPackNumberDTO.PackId = PackingDTO.PackNumberArray[i].PackId;

                            NewPackNumberDTO.PackNumberNumber = PackingDTO.PackNumberArray[i].PackNumberNumber;
                            NewPackNumberDTO.PackNumberPackType = (int)Evrenia.FrameworkDAL.Constant.PackTypeConstant.Master;
                            NewPackNumberDTO.PackNumberQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity; //ReceiptQuantity Entered By User
                            NewPackNumberDTO.PackNumberGoodQuantity = PackingDTO.PackNumberArray[i].PackNumberQuantity; //ReceiptQuantity Entered By User
                            NewPackNumberDTO.PackNumberNetQuantity = PackingDTO.PackNumberArray[i].PackNumberNetQuantity; //ReceiptQuantity Entered By User
                            NewPackNumberDTO.PackNumberGrossWeight = PackingDTO.PackNumberArray[i].PackNumberGrossWeight;
                            NewPackNumberDTO.PackNumberNetWeight = PackingDTO.PackNumberArray[i].PackNumberNetWeight;
                            NewPackNumberDTO.PackNumberStartDate = PackingDTO.PackingPackingDate;
                            NewPackNumberDTO.PackNumberPoints = 0;

                            NewPackNumberDTO.PackNumberStatus = BizTransactionType.ToPackStatus;
                            NewPackNumberDTO.PackNumberPackStatus = (int)FrameworkDAL.Constant.PackNumberPackStatus.None;
                            NewPackNumberDTO.BinId = PackingDTO.PackNumberArray[i].BinId;
                            PackNumberDTOs.Add(NewPackNumberDTO);
                        }


                        #endregion
                    }

                    // These values identify the document for the delete-time queries.
                    TransactionTypeId = PackingDTO.BizTransactionTypeId;
                    ObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                    ObjectHeaderId = PackingDTO.PackingId;
                    PackObjectTypeId = FrameworkDAL.Constant.EntityConstant.ObjectPacking;
                    PackTypeClassId = BizTransactionType.BIZTransactionTypeClassId;
                    #endregion
                }

                String packnumberslist = "";
                // An empty list returns "-1".
                if (PackNumberDTOs.Count > 0)
                {
                    #region Single Pack Check

                    for (int i = 0; i < PackNumberDTOs.Count; i++)
                    {
                        // The duplicate check is the same as in PackNumberSave: all rows on save,
                        // only rows without an id on delete.
                        if ((PackNumberTag == 0) || (PackNumberTag == 1 && PackNumberDTOs[i].PackNumberId == 0))
                        {
                            // The duplicate lookup uses number, lot and item.
                            IList<PackNumber> PackNumberIList = PackDetailDAL.GetPackNumberBasedOnPackNumber(PackNumberDTOs[i].PackNumberNumber, PackNumberDTOs[i].LotId, PackNumberDTOs[i].ItemId, LoginDTO, GenericDal);

                            if (PackNumberIList.Count > 0)
                            {
                                if (PackNumberDTOs[i].ItemId != -1)
                                {
                                    // Throwing here stops the method before any update or save.
                                    throw new FoundException("Passed PackNumbers Already Found in PackNumber Table. Check PackNumber:" + PackNumberDTOs[i].PackNumberNumber);
                                }
                            }
                        }
                    }

                    if (PackNumberTag == 1 && PackTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.PackingProduction)//Delete Case
                    {
                        #region Update Query
                        // Deleting a packing production marks its packs inactive.
                        String Query = PackDetailDAL.UpdatePackNumberStatusToInActive(TransactionTypeId, ObjectTypeId, ObjectHeaderId, PackObjectTypeId);
                        GenericDal.ExceuteUpdateQuery(Query, LoginDTO);  //For Delete
                        #endregion
                    }
                    else if (PackNumberTag == 1 && PackTypeClassId == FrameworkDAL.Constant.BizTransactionClassConstant.Packing)//Delete Case
                    {
                        #region Update Query of excel
                        // These are the stored ledger rows for the packing document.
                        List<PackDetailDTO> PackDetailDTOs = PackDetailDAL.GetPackDetailList(TransactionTypeId, ObjectTypeId, ObjectHeaderId, PackObjectTypeId, LoginDTO, GenericDal);
                        BIZTransactionType BizTransactionType = GenericDal.Get<BIZTransactionType>(TransactionTypeId, LoginDTO, null);
                        String Query = "";
                        for (int i = 0; i < PackDetailDTOs.Count; i++)
                        {
                            // Each pack is reset to FromPackStatus with its net quantity.
                            Query += PackDetailDAL.UpdateQueryForPackNumber(PackDetailDTOs[i].PackDetailPackNumberId, FrameworkDAL.Constant.EntityConstant.ObjectPacking, BizTransactionType.FromPackStatus, PackDetailDTOs[i].PackDetailNetQuantity, -1, -1, -1, 0, -1, 0);
                        }
                        GenericDal.ExceuteUpdateQuery(Query, LoginDTO);  //For Delete
                        #endregion
                    }

                    #endregion

                    // The BLL saves the pack numbers and returns the list.
                    packnumberslist = PackDetailLib.PackNumberSave(PackNumberDTOs, LoginDTO, PackNumberTag, GenericDal);

                }
                else
                {
                    // "-1" is returned when no pack numbers were built.
                    packnumberslist = "-1";
                }
                return packnumberslist;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjectFormatter = null;
                PackDetailDAL = null;
                PackDetailLib = null;
            }
        }

        #region Lot Save

        /// <summary>
        /// Returns the lot with this number, item and SKU, creating it when missing. Lots are
        /// unique on those three values, whatever their date or lot type.
        /// </summary>
        public int SaveAndGetLotId(LotDTO LotDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // The formatter is used for the DTO conversion.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL ObjectFormatter = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Quotes in the lot number are doubled before being placed in the query. A null
                // lot number is searched as an empty string.
                String picklistforlot = "select LOTID as Id from TLOT where LOTNUMBER='" + (LotDTO.LotLotNumber ?? "").Replace("'", "''") + "' and ITEMID=" + LotDTO.ItemId + " and SKUID=" + LotDTO.SKUId;
                // This is a same-session query, so lots saved and flushed earlier in the same save
                // are found.
                IList<LotPicklistDTO> LotPicklistDTOs = GenericDal.ExceuteSelectQuerySameSession<LotPicklistDTO>(picklistforlot, LoginDTO);
                if (LotPicklistDTOs.Count > 0)
                {
                    LotPicklistDTO LotPicklistDTO = LotPicklistDTOs[0];
                    // The first match's id is returned.
                    return LotPicklistDTO.Id;
                }
                else
                {
                    Lot NewLot = new Lot();
                    // The DTO is converted to a POCO, and the id is assigned below.
                    NewLot = ObjectFormatter.GenericConversionDToToPoco<Lot>(LotDTO);

                    AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();

                    // One id is taken from the LOT sequence, and the new lot row is written with
                    // it.
                    AutoNumberDTO = GenericDal.GetNumber(1, "LOT", LoginDTO);
                    // The reserved number becomes the lot's id.
                    NewLot.Id = AutoNumberDTO.StartNumber;
                    // The lot is saved through the caller's session.
                    GenericDal.Save<Lot>(NewLot, LoginDTO, null);
                    // The flush makes the new lot visible to the next same-session lookup, so a
                    // second row with the same lot number reuses it.
                    GenericDal.SessionFlush();
                    // The new id is returned to the caller.
                    return NewLot.Id;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjectFormatter = null;
            }
        }

        #endregion

    }

}
