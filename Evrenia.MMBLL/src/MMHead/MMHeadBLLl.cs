/*
 * Records the despatch of a movement document and updates its issued, received and delivery-plan
 * data, and builds item-party rate records from a detail line. UpdateDespatch does the most work:
 * it may first create a vehicle, then creates or refreshes the gate entry matched by the document
 * number, then calls the data layer. After that it rewrites bill-allocation reference and due
 * dates with raw SQL, fills mail fields and posts an event. Each stage opens its own
 * GenericNhibernateLazyLoadingFrameDAL session and commits it before the next stage begins. The
 * other update methods hand their list to MMHeadDAL and return it serialized as JSON.
 */
namespace Evrenia.MMBLL.MMHead {
    using System;
    using System.Collections.Generic;
    using Evrenia.AccountsDAL.Poco;
    using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
    using Evrenia.AdminDAL.Poco;
    using Evrenia.CRMDAL.Poco;
    using Evrenia.FrameworkDAL.Criteria;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.Address;
    using Evrenia.FrameworkDAL.DTO.AutoNumber;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.DTO.Enum;
    using Evrenia.LogisticsDAL.DTO.Vehicle;
    using Evrenia.LogisticsDAL.Poco;
    using TalraVia.CustomCode.MMHead;
    using TalraVia.DTO.ItemParty;
    using TalraVia.DTO.MMHead;
    using TalraVia.Poco;
    using Evrenia.PayrollDAL.DTO.GateEntry;
    using Evrenia.PayrollDAL.Poco;
    using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

    public partial class MMHeadBLL: IMMHeadBLL {
        /// <summary>
        /// This Method is for updating the despatch of an MMHead Entity
        /// It takes MMHeadDTO object and LoginDTO object as input.
        /// </summary>
        /// <param name="MMHeadDTO">MMHeadDTO is MMHeadDTOinput.</param>
        /// <param name="LoginDTO">LoginDTO is LoginDTO input.</param>
        /// <returns>Returns the gate entry number.</returns>
        public string UpdateDespatch(MMHeadDTO MMHeadDTO, LoginDTO LoginDTO) {
            // The stages run in this order, each in its own session: vehicle, gate entry,
            // data-layer update, bill allocations, mail lookup. Each stage commits before the next
            // begins, so a later failure cannot undo a vehicle or gate entry that was already
            // committed. The returned string is the gate entry number, or empty when the
            // gate-entry stage is skipped.
            var objCommonFunctionDLL = new CommonFunctionFrameDAL();
            // Always holds the session opened most recently, because the catch block rolls back
            // only this one.
            GenericNhibernateLazyLoadingFrameDAL objGenericNhibernateDLL = null;
            // Used only to save an existing gate entry, while the first session does the lookup.
            // Both sessions are committed together after the gate-entry branch.
            GenericNhibernateLazyLoadingFrameDAL objGenericNhibernateDLL2 = null;
            IVnoGenerationDLL vnumbercommon = new VnoGenerationDLL();
            try {
                string gatentryno = "";
                // A VehicleId of 0 or -1 is taken as no vehicle, so a vehicle is created from the
                // number, driver, transporter and empty weight on the document.
                if (MMHeadDTO.VehicleId == 0 || MMHeadDTO.VehicleId==-1) {

                    objGenericNhibernateDLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Reserves one id from the VEHICLE counter. StartNumber becomes both the
                    // vehicle's key and the id written back to the document.
                    AutoNumberDTO autonumberstart = objGenericNhibernateDLL.GetNumber(1, "VEHICLE", LoginDTO);

                    VehicleDTO objVehicleDTO = new VehicleDTO();
                    objVehicleDTO.VehicleId = autonumberstart.StartNumber;
                    objVehicleDTO.VehicleNumber = MMHeadDTO.VehicleNumber;
                    objVehicleDTO.VehicleTypeId = -1;
                    objVehicleDTO.DriverId = MMHeadDTO.DriverId;
                    objVehicleDTO.VehicleOwnerShipType = 2;
                    objVehicleDTO.TransporterId = MMHeadDTO.TransporterId;
                    objVehicleDTO.VehicleEmptyWeight = MMHeadDTO.MMHeadVehicleEmptyWeight;
                    objVehicleDTO.VehicleTonnage = 0;
                    objVehicleDTO.AssetId = -1;
                    objVehicleDTO.VehicleCreatedById = MMHeadDTO.MMHeadCreatedById;
                    objVehicleDTO.VehicleModifiedById = MMHeadDTO.MMHeadModifiedById;
                    objVehicleDTO.VehicleCreatedOn = System.DateTime.UtcNow;
                    objVehicleDTO.VehicleModifiedOn = System.DateTime.UtcNow;
                    Vehicle VehiclePOCOObject = objCommonFunctionDLL.GenericConversionDToToPoco<Vehicle>(objVehicleDTO);
                    // Tags the vehicle's source with the movements-screen value of
                    // EntrySourceType.
                    VehiclePOCOObject.SourceType = (byte)EntrySourceType.CreatedbyMovementsScreen;
                    objGenericNhibernateDLL.Save(VehiclePOCOObject, LoginDTO);
                    // Committed at once and on its own, so the new vehicle stays even if a later
                    // stage fails.
                    objGenericNhibernateDLL.Commit();
                    // Written back so that the gate entry and the data-layer update below refer to
                    // the new vehicle.
                    MMHeadDTO.VehicleId = autonumberstart.StartNumber;



                }
                // Gate entries are posted only when this flag is 0. With any other value the
                // method goes straight to the data-layer update and returns an empty number.
                if (MMHeadDTO.PosttoGateEntry == 0) {
                    objGenericNhibernateDLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    objGenericNhibernateDLL2 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    string CriteriaGateEntry = MMHeadDTO.MMHeadNumber;
                    // A gate entry is matched to this document when its ReferenceNumber equals the
                    // document number. Only the first match is used.
                    List<GateEntry> GateEntrycount = (List<GateEntry>)objGenericNhibernateDLL.GetCondition<GateEntry>("ReferenceNumber", CriteriaGateEntry, CommonCriteria.OperationType.Equal, LoginDTO);

                    // For an existing entry the DTO is rebuilt from scratch. It keeps the id,
                    // number, transaction type, OU, period, status, version and creator from the
                    // stored row, takes the rest from the document, and is saved through the
                    // second session.
                    if (GateEntrycount.Count > 0) {
                        GateEntryDTO objGateEntry = new GateEntryDTO();
                        objGateEntry.GateEntryId = GateEntrycount[0].Id;
                        objGateEntry.GateEntryNumber = GateEntrycount[0].Number;
                        // Formatting to a date string and parsing it back drops the time of day,
                        // which leaves today's midnight.
                        objGateEntry.GateEntryDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        objGateEntry.GateEntryDateIn = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        // DateIn holds only today's date, so minutes since midnight are stored as
                        // both time in and time out, as for a new gate entry.
                        var Difference = DateTime.Now.Subtract(objGateEntry.GateEntryDateIn);
                        objGateEntry.GateEntryTimeIn = Convert.ToInt16(Difference.TotalMinutes);
                        objGateEntry.GateEntryDateOut = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        objGateEntry.GateEntryTimeOut = Convert.ToInt16(Difference.TotalMinutes);
                        // Duration is 0 because time in and time out are given the same value.
                        objGateEntry.GateEntryDuration = 0;
                        objGateEntry.GateEntryNature = (byte)EnumGateEntryType.Finshedgoods;
                        objGateEntry.GateEntryEntryStatus = 0;
                        objGateEntry.GateEntryReferenceNumber = MMHeadDTO.MMHeadNumber;
                        objGateEntry.GateEntryReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                        objGateEntry.GateEntryMaterialType = (byte)EnumGateEntryMaterialType.Internalmovement;
                        objGateEntry.TransporterId = MMHeadDTO.TransporterId;
                        objGateEntry.DriverId = MMHeadDTO.DriverId;
                        objGateEntry.VehicleTypeId = -1;
                        objGateEntry.VehicleId = MMHeadDTO.VehicleId;
                        objGateEntry.PartyId = MMHeadDTO.PartyId;
                        // Location, item, category and store references are set to -1, and
                        // weighment, rate and value fields to 0, on every save. On the update path
                        // this overwrites whatever the stored entry held.
                        objGateEntry.VillageId = -1;
                        objGateEntry.CityId = -1;
                        objGateEntry.StateId = -1;
                        objGateEntry.ItemId = -1;
                        objGateEntry.GateEntryItemCategoryId = -1;
                        objGateEntry.GateEntryItemSubCategoryId = -1;
                        // Transaction type, OU, period, status and version come from the stored
                        // row, so an update keeps the entry in its original OU and period rather
                        // than the user's current ones.
                        objGateEntry.BIZTransactionTypeId = GateEntrycount[0].BIZTransactionType.Id;
                        objGateEntry.GateEntryDescription = "None";
                        objGateEntry.GateEntryFirstWeightment = 0;
                        objGateEntry.GateEntrySecondWeightment = 0;
                        objGateEntry.AssignedStoreId = -1;
                        // Load and net weight are carried over whole, fractions included; the
                        // document's net weight is stored as the gate entry's gross weight.
                        objGateEntry.GateEntryLoadingWeight = Convert.ToDouble(MMHeadDTO.MMHeadVehicleLoadWeight);
                        objGateEntry.GateEntryGrossWeight = Convert.ToDouble(MMHeadDTO.MMHeadTotalNetWeight);
                        objGateEntry.GateEntryRateFinalize = 0;
                        objGateEntry.GateEntryValues = 0;
                        objGateEntry.GateEntryUnloadingWeight = 0;
                        objGateEntry.GateEntryDocumentIds = "";
                        objGateEntry.GateEntryDocumentNumbers = "";
                        objGateEntry.OUId = GateEntrycount[0].OU.Id;
                        objGateEntry.PeriodId = GateEntrycount[0].Period.Id;
                        objGateEntry.GateEntryStatus = GateEntrycount[0].Status;
                        objGateEntry.GateEntryVersion = GateEntrycount[0].Version;
                        objGateEntry.GateEntryCreatedById = GateEntrycount[0].CreatedById;
                        // Only the modifier changes to the current user; the creator stays as
                        // stored.
                        objGateEntry.GateEntryModifiedById = LoginDTO.UserId;
                        GateEntry POCOObject = objCommonFunctionDLL.GenericConversionDToToPoco<GateEntry>(objGateEntry);
                        // The id is the stored row's, so this save targets that existing gate
                        // entry.
                        objGenericNhibernateDLL2.SaveOrUpdateGeneric(POCOObject, LoginDTO);
                        // The stored number is returned unchanged, and no new number is generated
                        // on this path.
                        gatentryno = GateEntrycount[0].Number;
                        MMHeadDTO.GateEntryId = GateEntrycount[0].Id;



                    }
                    else {


                        // With no existing entry, one id is requested from the GATEENTRY counter
                        // before the transaction type is checked.
                        AutoNumberDTO autonumberstart = objGenericNhibernateDLL.GetNumber(1, "GATEENTRY", LoginDTO);
                        // A fixed class id that selects the transaction type used for gate
                        // entries.
                        int GateEntryClassid = -1399999915;

                        List<BIZTransactionType> objbiz = (List<BIZTransactionType>)objGenericNhibernateDLL.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", GateEntryClassid, CommonCriteria.OperationType.Equal, LoginDTO);
                        int biztypeid = -1;
                        int ngtype = -1;
                        // When no type matches, both values stay -1, no exception is raised, and
                        // the number below is generated with type id -1.
                        if (objbiz.Count != 0) {
                            biztypeid = objbiz[0].Id;
                            ngtype = objbiz[0].NOGenerationType;

                        }

                        // A NOGenerationType of 1 stops the despatch, because this path needs the
                        // number to come automatically from GetNextVno.
                        if (ngtype == 1) {

                            throw new MethodNotAllowedException("Please set Auto Biztransaction type for Gate entry");
                        }


                        GateEntryDTO objGateEntry = new GateEntryDTO();
                        objGateEntry.GateEntryId = autonumberstart.StartNumber;
                        // The number comes from the transaction type's numbering for the current
                        // date. It is generated through the first session, which also saves the
                        // entry.
                        objGateEntry.GateEntryNumber = vnumbercommon.GetNextVno(biztypeid, System.DateTime.Now, LoginDTO, objGenericNhibernateDLL);
                        objGateEntry.GateEntryDate = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        objGateEntry.GateEntryDateIn = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        TimeSpan GEDifference = DateTime.Now.Subtract(objGateEntry.GateEntryDateIn);
                        // Example: run at 14:30, DateIn is today's midnight, the difference is 870
                        // minutes, and 870 is stored as both time in and time out.
                        objGateEntry.GateEntryTimeIn = Convert.ToInt16(GEDifference.TotalMinutes);
                        objGateEntry.GateEntryDateOut = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                        objGateEntry.GateEntryTimeOut = Convert.ToInt16(GEDifference.TotalMinutes);
                        objGateEntry.GateEntryDuration = 0;
                        objGateEntry.GateEntryNature = (byte)EnumGateEntryType.Finshedgoods;
                        objGateEntry.GateEntryEntryStatus = 0;
                        objGateEntry.GateEntryReferenceNumber = MMHeadDTO.MMHeadNumber;
                        objGateEntry.GateEntryReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                        objGateEntry.GateEntryMaterialType = (byte)EnumGateEntryMaterialType.Internalmovement;
                        objGateEntry.TransporterId = MMHeadDTO.TransporterId;
                        objGateEntry.DriverId = MMHeadDTO.DriverId;
                        objGateEntry.VehicleTypeId = -1;
                        objGateEntry.VehicleId = MMHeadDTO.VehicleId;
                        objGateEntry.PartyId = MMHeadDTO.PartyId;
                        objGateEntry.VillageId = -1;
                        objGateEntry.CityId = -1;
                        objGateEntry.StateId = -1;
                        objGateEntry.ItemId = -1;
                        objGateEntry.GateEntryItemCategoryId = -1;
                        objGateEntry.GateEntryItemSubCategoryId = -1;
                        objGateEntry.BIZTransactionTypeId = biztypeid;
                        objGateEntry.GateEntryDescription = "None";
                        objGateEntry.GateEntryFirstWeightment = 0;
                        objGateEntry.GateEntrySecondWeightment = 0;
                        objGateEntry.AssignedStoreId = -1;
                        objGateEntry.GateEntryLoadingWeight = Convert.ToDouble(MMHeadDTO.MMHeadVehicleLoadWeight);
                        objGateEntry.GateEntryGrossWeight = Convert.ToDouble(MMHeadDTO.MMHeadTotalNetWeight);
                        objGateEntry.GateEntryRateFinalize = 0;
                        objGateEntry.GateEntryValues = 0;
                        objGateEntry.GateEntryUnloadingWeight = 0;
                        objGateEntry.GateEntryDocumentIds = "";
                        objGateEntry.GateEntryDocumentNumbers = "";
                        // A new entry takes its OU and period from the user's current work
                        // context. It starts Active at version 1 and records the user as both
                        // creator and modifier.
                        objGateEntry.OUId = LoginDTO.WorkOUId;
                        objGateEntry.PeriodId = LoginDTO.WorkPeriodId;
                        objGateEntry.GateEntryStatus = (byte)EntityStatus.Active;
                        objGateEntry.GateEntryVersion = 1;
                        objGateEntry.GateEntryCreatedById = LoginDTO.UserId;
                        objGateEntry.GateEntryModifiedById = LoginDTO.UserId;
                        // This number is returned to the caller, and the new id is copied to the
                        // document before the data-layer update runs.
                        gatentryno = objGateEntry.GateEntryNumber;
                        GateEntry POCOObject = objCommonFunctionDLL.GenericConversionDToToPoco<GateEntry>(objGateEntry);
                        objGenericNhibernateDLL.Save(POCOObject, LoginDTO);
                        MMHeadDTO.GateEntryId = autonumberstart.StartNumber;
                    }

                    // Both sessions are committed even when only one was written to; the second
                    // session holds writes only on the update path.
                    objGenericNhibernateDLL.Commit();
                    objGenericNhibernateDLL2.Commit();
                }



                IMMHeadDAL objMMHeadDAL = new MMHeadDAL();

                // Runs after the vehicle and gate-entry stages, so the document passed in already
                // carries any new VehicleId and GateEntryId.
                objMMHeadDAL.UpdateDespatch(MMHeadDTO, LoginDTO);



                objGenericNhibernateDLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Opens a fresh session for the payment-term and bill-allocation stage; the
                // earlier sessions are already committed.
                PaymentTerm objPaymentTerm = objGenericNhibernateDLL.Get<PaymentTerm>(MMHeadDTO.PaymentTermId, LoginDTO);

                // A payment term with no detail rows skips this per-allocation due-date update
                // entirely.
                if (objPaymentTerm.PaymentTermDetailArray.Count != 0) {
                    IList<VoucherBillAllocation> VoucherBillAllocationList = new List<VoucherBillAllocation>();
                    // Allocations are collected only for detail rows with payment type 0 whose
                    // WEFDateType is MATERIALDT. The document must also have a voucher, meaning
                    // VoucherId is not -1.
                    for (int i = 0; i < objPaymentTerm.PaymentTermDetailArray.Count; i++) {
                        if (objPaymentTerm.PaymentTermDetailArray[i].PaymentType == 0) {
                            if (objPaymentTerm.PaymentTermDetailArray[i].WEFDateType == "MATERIALDT") {
                                if (MMHeadDTO.VoucherId != -1) {
                                    Voucher vo = objGenericNhibernateDLL.Get<Voucher>(MMHeadDTO.VoucherId, LoginDTO);
                                    // Flattens every bill allocation of every voucher detail. Each
                                    // qualifying term detail adds the whole set again, so a row
                                    // can be listed more than once and is then updated more than
                                    // once with the same date.
                                    for (int j = 0; j < vo.VoucherDetailArray.Count; j++) {
                                        for (int k = 0; k < vo.VoucherDetailArray[j].VoucherBillAllocationArray.Count; k++) {
                                            VoucherBillAllocationList.Add(vo.VoucherDetailArray[j].VoucherBillAllocationArray[k]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (VoucherBillAllocationList.Count != 0) {
                        for (int j = 0; j < VoucherBillAllocationList.Count; j++) {
                            string updtqry = "";
                            // Sets each collected allocation's due date directly to the party
                            // material date. The date goes into the SQL through its default string
                            // conversion, not a fixed format.
                            updtqry = "UPDATE TBILLALLOCATION SET DUEDATE='" + MMHeadDTO.MMHeadPartyMaterialDate + "' WHERE BILLALLOCATIONLINEID=" + VoucherBillAllocationList[j].Id.ToString();
                            objGenericNhibernateDLL.ExceuteUpdateQuery(updtqry, LoginDTO);
                        }
                    }
                }


                // Single quotes are doubled so the party material number can sit inside an SQL
                // string literal, and a null number becomes empty.
                string partyMaterialNumber = (MMHeadDTO.MMHeadPartyMaterialNumber ?? "").Replace("'", "''");
                // The SQL text differs by database type only in the date literal format and the
                // DATEADD syntax. Both branches set the reference date and number on every
                // allocation under the voucher linked to this document, then set the due date to
                // the material date plus DUEDAYS.
                if (LoginDTO.DatabaseType == (byte)FrameworkEnums.DBTypes.SQLSERVER) {
                    string sqlcommand = "";
                    sqlcommand = "UPDATE TBILLALLOCATION set REFERENCEDATE = '" + MMHeadDTO.MMHeadPartyMaterialDate.ToString("yyyy-MM-dd HH:mm:ss") + "',REFERENCENUMBER = '" + partyMaterialNumber + "' where VOUCHERDETAILID in (select VOUCHERDETAILID from TVOUCHERDETAIL where VOUCHERID in (select voucherid from TMMHEAD where DOCUMENTID= " + MMHeadDTO.MMHeadId + "))";
                    objGenericNhibernateDLL.ExceuteUpdateQuery(sqlcommand, LoginDTO);
                    // This runs after the per-allocation update above, so rows touched by both end
                    // with a due date of material date plus DUEDAYS. For example, with DUEDAYS of
                    // 30 the due date falls 30 days after the material date.
                    string sqlcommand1 = "UPDATE TBILLALLOCATION set DUEDATE=DATEADD(DAY, DUEDAYS, '" + MMHeadDTO.MMHeadPartyMaterialDate.ToString("yyyy-MM-dd HH:mm:ss") + "') where VOUCHERDETAILID in (select VOUCHERDETAILID from TVOUCHERDETAIL where VOUCHERID in (select voucherid from TMMHEAD where DOCUMENTID= " + MMHeadDTO.MMHeadId + "))";
                    objGenericNhibernateDLL.ExceuteUpdateQuery(sqlcommand1, LoginDTO);
                }
                else {
                    string sqlcommand = "";
                    // The same two updates for other database types, using a dd-MMM-yyyy date
                    // literal and DATEADD with 'D' as the unit.
                    sqlcommand = "UPDATE TBILLALLOCATION set REFERENCEDATE = '" + MMHeadDTO.MMHeadPartyMaterialDate.ToString("dd-MMM-yyyy") + "',REFERENCENUMBER = '" + partyMaterialNumber + "' where VOUCHERDETAILID in (select VOUCHERDETAILID from TVOUCHERDETAIL where VOUCHERID in (select voucherid from TMMHEAD where DOCUMENTID= " + MMHeadDTO.MMHeadId + "))";
                    objGenericNhibernateDLL.ExceuteUpdateQuery(sqlcommand, LoginDTO);
                    string sqlcommand1 = "UPDATE TBILLALLOCATION set DUEDATE=DATEADD('D', DUEDAYS, '" + MMHeadDTO.MMHeadPartyMaterialDate.ToString("dd-MMM-yyyy") + "') where VOUCHERDETAILID in (select VOUCHERDETAILID from TVOUCHERDETAIL where VOUCHERID in (select voucherid from TMMHEAD where DOCUMENTID= " + MMHeadDTO.MMHeadId + "))";
                    objGenericNhibernateDLL.ExceuteUpdateQuery(sqlcommand1, LoginDTO);

                }
                // Commits all bill-allocation updates from both the payment-term loop and the
                // reference updates together.
                objGenericNhibernateDLL.Commit();

                objGenericNhibernateDLL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Mail fields are stored as preformatted dd-MMM-yyyy text. The document date is
                // first shifted by the login's DatabaseOffset in minutes; the LR date is not
                // shifted.
                MMHeadDTO.MailMMHeadDate = MMHeadDTO.MMHeadDate.AddMinutes(LoginDTO.DatabaseOffset).ToString("dd-MMM-yyyy");
                MMHeadDTO.MailMMHeadLRDate = MMHeadDTO.MMHeadLRDate.ToString("dd-MMM-yyyy");
                // Fetches the mobile number from the default address of the document's party
                // branch. MailContactNumber keeps its previous value when no row comes back.
                string query = "select c.MOBILE as AddressMobile from TMMHEAD a ,MPARTYBRANCH b ,MADDRESS c where a.PARTYBRANCHID=b.PARTYBRANCHID and b.DEFAULTADDRESSID=c.ADDRESSID and a.DOCUMENTID=" + MMHeadDTO.MMHeadId.ToString();
                IList<AddressDTO> AddressDTOCollection = objGenericNhibernateDLL.ExceuteSelectQueryNew<AddressDTO>(query, LoginDTO, -1, -1, true);
                if (AddressDTOCollection.Count > 0) {
                    MMHeadDTO.MailContactNumber = AddressDTOCollection[0].AddressMobile;
                }
                objGenericNhibernateDLL.Commit();



                // Posts an event with a fixed id, carrying the document with its mail fields
                // filled. It runs only after every stage has committed.
                objCommonFunctionDLL.PostEventTrigger(MMHeadDTO, -1399999598, LoginDTO);
                return gatentryno;

            }
            catch (Exception ex) {
                if (objGenericNhibernateDLL != null) {
                    // Rolls back only the session held when the failure happened. Earlier stages
                    // that already committed, and the second gate-entry session, are not rolled
                    // back.
                    objGenericNhibernateDLL.Rollback();
                }
                throw ex;
            }
            finally {
                objCommonFunctionDLL = null;
                objGenericNhibernateDLL = null;
                objGenericNhibernateDLL2 = null;
                vnumbercommon = null;
            }
        }

        /// <summary>
        /// This Method is for updating issued and received quantities
        /// It takes MMHeadFormFollowUpDTO list and LoginDTO object as input.
        /// </summary>
        /// <param name="MMHeadFormFollowUpDTOs">MMHeadFormFollowUpDTO is MMHeadFormFollowUpDTO input.</param>
        /// <param name="LoginDTO">LoginDTO is LoginDTO input.</param>
        /// <returns>Returns the serialized input as JSON.</returns>
        public string UpdateIssuedandReceived(List<MMHeadFormFollowUpDTO> MMHeadFormFollowUpDTOs, LoginDTO LoginDTO) {
            // Hands the whole update to MMHeadDAL without opening a session here, then returns the
            // same list serialized as JSON after that call.
            var objCommonFunctionDLL = new CommonFunctionFrameDAL();
            try {

                IMMHeadDAL objMMHeadDAL = new MMHeadDAL();

                objMMHeadDAL.UpdateIssuedandReceived(MMHeadFormFollowUpDTOs, LoginDTO);
                return objCommonFunctionDLL.SerializeJson(MMHeadFormFollowUpDTOs);

            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                objCommonFunctionDLL = null;
            }
        }
        /// <summary>
        /// This Method is for posting MMupdatefromdeliveryplan Entity
        /// It takes MMDTOforDeliveryPlan list and LoginDTO object as input.
        /// </summary>
        /// <param name="MMDTOforDeliveryPlans">MMDTOforDeliveryPlan is MMDTOforDeliveryPlan input.</param>
        /// <param name="LoginDTO">LoginDTO is LoginDTO input.</param>
        /// <returns>Returns the serialized input as JSON.</returns>
        public string Mmupdatefromdeliveryplan(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO) {
            var objCommonFunctionDLL = new CommonFunctionFrameDAL();
            try {

                IMMHeadDAL objMMHeadDAL = new MMHeadDAL();

                // The data-layer update runs for the whole list before any event is posted.
                objMMHeadDAL.Mmupdatefromdeliveryplan(MMDTOforDeliveryPlans, LoginDTO);

                for (int i = 0; i < MMDTOforDeliveryPlans.Count; i++) {
                    // Posts one event, with a fixed id, for each plan row whose
                    // TriggerSMSForDateChange is 1. Rows with any other value post nothing.
                    if (MMDTOforDeliveryPlans[i].TriggerSMSForDateChange == 1) {
                        objCommonFunctionDLL.PostEventTrigger(MMDTOforDeliveryPlans[i], -1399999669, LoginDTO);

                    }
                }

                // Returns the input list serialized after the update and events.
                return objCommonFunctionDLL.SerializeJson(MMDTOforDeliveryPlans);

            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                objCommonFunctionDLL = null;
            }
        }

        /// <summary>
        /// This Method is for posting UpdateMMDetailDeliveryType Entity
        /// It takes MMDTOforDeliveryPlan list and LoginDTO object as input.
        /// </summary>
        /// <param name="MMDTOforDeliveryPlans">MMDTOforDeliveryPlan is MMDTOforDeliveryPlan input.</param>
        /// <param name="LoginDTO">LoginDTO is LoginDTO input.</param>
        /// <returns>Returns the serialized input as JSON.</returns>
        public string UpdateMMDetailDeliveryType(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO) {
            // Delegates directly to MMHeadDAL. The returned JSON is the input list serialized
            // after that call.
            var objCommonFunctionDLL = new CommonFunctionFrameDAL();
            try {

                IMMHeadDAL objMMHeadDAL = new MMHeadDAL();

                objMMHeadDAL.UpdateMMDetailDeliveryType(MMDTOforDeliveryPlans, LoginDTO);

                return objCommonFunctionDLL.SerializeJson(MMDTOforDeliveryPlans);

            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                objCommonFunctionDLL = null;
            }
        }

        /// <summary>
        /// Forming ItemPartyDtos.
        /// </summary>
        /// <param name="MMHeadDTO">MMHeadDTO input.</param>
        /// <param name="MMDetailDTO">the MMDetailDTO input.</param>
        /// <param name="LoginDTO">LoginDTO. input.</param>
        /// <param name="quotationamend">quotationamend value.</param>
        /// <returns>Returns IList.</returns>
        public IList<ItemPartyDTO> FormingItemPartyDtos(MMHeadDTO MMHeadDTO, MMDetailDTO MMDetailDTO, LoginDTO LoginDTO, int quotationamend = -1) {
            // Builds a one-element list holding one ItemPartyDTO for the document's party and the
            // line's item and SKU. That DTO holds one ItemPartyDetailDTO with the line's rate,
            // currency, costs and a copy of each charge row. Nothing is saved here; the caller
            // receives the DTOs.
            try {
                IList<ItemPartyDTO> ItemPartyDTOCollection = new List<ItemPartyDTO>();
                ItemPartyDTO objItemPartyDTO = new ItemPartyDTO();
                objItemPartyDTO.PartyId = MMHeadDTO.PartyId;
                // An ItemPartyId of 0 and version 1 describe a record not yet stored.
                objItemPartyDTO.ItemPartyId = 0;
                objItemPartyDTO.ItemPartyCode = MMDetailDTO.ItemCode;
                objItemPartyDTO.ItemPartyName = MMDetailDTO.ItemName;
                objItemPartyDTO.ItemId = MMDetailDTO.ItemId;
                objItemPartyDTO.SkuId = MMDetailDTO.SKUId;
                objItemPartyDTO.ItemPartyType = MMHeadDTO.UpdateItemParty;
                objItemPartyDTO.ProcessId = -1;
                objItemPartyDTO.ItemPartyModeOfDespatch = MMHeadDTO.MMHeadModeOfDelivery;
                objItemPartyDTO.ItemPartyVersion = 1;

                List<ItemPartyDetailDTO> ItemPartyDetailDTOCollection = new List<ItemPartyDetailDTO>();
                ItemPartyDetailDTO objItemPartyDetailDTO = new ItemPartyDetailDTO();
                objItemPartyDetailDTO.ItemPartyDetailRate = MMDetailDTO.MMDetailRateFC;
                objItemPartyDetailDTO.CurrencyId = MMDetailDTO.TransactionCurrencyId;
                objItemPartyDetailDTO.ItemPartyDetailEffectiveFrom = MMHeadDTO.MMHeadPartyReferenceDate;
                // A far-future end date leaves the rate open-ended.
                objItemPartyDetailDTO.ItemPartyDetailEffectiveTo = Convert.ToDateTime("9999-12-31 00:00:00.000");
                objItemPartyDetailDTO.RatePerUOMId = MMDetailDTO.TransactionRateUOMId;
                objItemPartyDetailDTO.ChargeId = MMDetailDTO.MMDetailDetailChargesId;
                objItemPartyDetailDTO.ItemPartyDetailAmountPlus = MMDetailDTO.MMDetailItemPlus;
                objItemPartyDetailDTO.ItemPartyDetailAmountMinus = MMDetailDTO.MMDetailItemMinus;
                objItemPartyDetailDTO.ItemPartyDetailCost = MMDetailDTO.MMDetailItemBasicCost;
                objItemPartyDetailDTO.ItemPartyDetailNetCost = MMDetailDTO.MMDetailItemNetCost;
                objItemPartyDetailDTO.ItemPartyDetailCurrencyConversion = MMHeadDTO.MMHeadCurrencyConversion;
                objItemPartyDetailDTO.DocumentDetailId = MMDetailDTO.MMDetailId;

                //If quotation. Update Cost Calulation Effective date
                if (quotationamend == 2) {

                    // With quotationamend equal to 2, the rate starts from the line's required
                    // delivery date instead of the party reference date. The default -1 and any
                    // other value keep the reference date.
                    objItemPartyDetailDTO.ItemPartyDetailEffectiveFrom = MMDetailDTO.MMDetailRequiredDeliveryDate;
                }

                //WIP Logic
                if (MMDetailDTO.MMDetailProcessArray.Count != 0) {
                    // Only the first process entry counts, and only when its ProcessId is
                    // non-zero; otherwise the item party's ProcessId stays -1.
                    if (MMDetailDTO.MMDetailProcessArray[0].ProcessId != 0) {

                        objItemPartyDTO.ProcessId = MMDetailDTO.MMDetailProcessArray[0].ProcessId;
                    }
                }
                List<ItemPartyChargesDTO> ItemPartyChargesDTOCollection = new List<ItemPartyChargesDTO>();
                // Creates one charge DTO per charge row, in order, copying its serial number,
                // operation type, formula and values. An empty charge list gives an empty
                // ItemPartyChargesArray.
                for (int i = 0; i < MMDetailDTO.MMChargesArray.Count; i++) {

                    ItemPartyChargesDTO objItemPartyChargesDTO = new ItemPartyChargesDTO();
                    objItemPartyChargesDTO.ItemPartyChargesSlNo = MMDetailDTO.MMChargesArray[i].MMChargesSlNo;
                    objItemPartyChargesDTO.ChargeDetailOperationType = MMDetailDTO.MMChargesArray[i].ChargeDetailOperationType;
                    objItemPartyChargesDTO.FormulaId = MMDetailDTO.MMChargesArray[i].ChargeDetailFormulaId;
                    objItemPartyChargesDTO.ItemPartyChargesInputValue = MMDetailDTO.MMChargesArray[i].MMChargesInputValue;
                    objItemPartyChargesDTO.ItemPartyChargesCalculatedValue = MMDetailDTO.MMChargesArray[i].MMChargesCalculatedValue;
                    objItemPartyChargesDTO.ItemPartyChargesAmountPlus = MMDetailDTO.MMChargesArray[i].MMChargesAmountPlus;
                    objItemPartyChargesDTO.ItemPartyChargesAmountMinus = MMDetailDTO.MMChargesArray[i].MMChargesAmountMinus;
                    ItemPartyChargesDTOCollection.Add(objItemPartyChargesDTO);
                }

                objItemPartyDetailDTO.ItemPartyChargesArray = ItemPartyChargesDTOCollection;



                ItemPartyDetailDTOCollection.Add(objItemPartyDetailDTO);

                objItemPartyDTO.ItemPartyDetailArray = ItemPartyDetailDTOCollection;


                ItemPartyDTOCollection.Add(objItemPartyDTO);

                return ItemPartyDTOCollection;

            }

            catch (Exception ex) {
                throw ex;
            }

        }

    }
}
