/*
 * Builds the query text for two reports, an annexure of allotted sales lines with their duty
 * charges and a booking listing, and runs each query through the generic data layer. Each report
 * method writes its base query, then passes it twice through the matching Apply helper: first with
 * the caller's criteria, then with LoginDTO.UserCriteriaDTO. Every Apply helper pairs criteria
 * keys with column paths of that query's aliases and hands them to
 * CommonFunctionFrameDAL.ApplyCriteria. When the criteria object is null, the text comes back
 * unchanged. The annexure query is HQL over mapped entities with a GROUP BY, while the booking
 * query is native SQL over tables with none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.DutyTariff;
using TalraVia.DTO.MMHead;


namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        /// <summary>
        /// Returns the query text with conditions for the criteria keys in the table below. A null
        /// CriteriaDTO returns Hql as it was. The paths name the aliases mmhead, mmheadreport and
        /// mmdetail, so the query passed in must declare each alias whose key the criteria fill.
        /// Unlike the other helpers, this table reaches down to item and SKU on the detail and to
        /// the duty and tax transaction types on the head.
        /// </summary>
        public string ApplyDutyItemLevel(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria key with the HQL path it restricts. Both keys of
                    // each From/To pair point at one column, so they bound the same value. A key
                    // added here needs a path valid in every query this method is used on.
                    String[,] criaArgums =
                    {
                        {"BIZTransactionTypeId",       "mmhead.BizTransactionType.Id"},
                        {"BIZTransactionClassId",      "mmhead.BizTransactionType.BIZTransactionTypeClassId"},
                        {"BIZTransactionSubClassId",   "mmhead.BizTransactionType.BIZTransactionTypeSubClassId"},
                        {"BizTransactionId",           "mmhead.BizTransactionType.BIZTransaction.Id"},
                        {"OUId",                       "mmhead.OU.Id"}, 
                        {"PartyId",                    "mmhead.Party.Id"}, 
                        {"PartyBranchId",              "mmhead.PartyBranch.Id"}, 
                        {"PeriodId",                   "mmhead.PeriodId"},
                        {"FromDocumentId",             "mmheadreport.DocumentId"},
                        {"ToDocumentId",               "mmheadreport.DocumentId"},
                        {"PeriodFromDate",             "mmhead.Date"},
                        {"PeriodToDate",               "mmhead.Date"},
                        {"DutyTransactionTypeId",      "mmhead.DutyTransactionType.Id"},
                        {"TaxTransactionTypeId",       "mmhead.TaxTransactionType.Id"},
                        {"ItemId",                     "mmdetail.Item.Id"},
                        {"SKUId",                      "mmdetail.SKU.Id"}

                     }; 

                    // The combined filtering is left to ApplyCriteria, and its result replaces
                    // Hql.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, criaArgums, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        
        /// <summary>
        /// Joins each sales detail (mmdetail) to the detail it was allotted against (mmdetail1) and
        /// turns each side's charge rows into columns. It also adds the duty-paid branch and the
        /// address of the allotted document's party branch. Criteria are applied to the sales head
        /// only.
        /// </summary>
        public List<AsSuchDocumentAnnexureDTO> GetAsSuchDocumentAnnexure(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            List<AsSuchDocumentAnnexureDTO> AsSuchDocumentAnnexureDTOList = new List<AsSuchDocumentAnnexureDTO>();
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Sql = " ";

                // Each MAX(CASE ...) column turns charge rows into one column per charge nature.
                // Rows of another nature give 0, so the maximum picks the matching row. For
                // example, a line with charges AVAL 1000 and DUTYBED input 12 and calculated 120
                // gives SalesAssesableValue = max(1000, 0) = 1000, SalesDutyPercentage = 12 and
                // SalesDutyAmount = 120. When two natures share a column (DUTYBED and CAD), only
                // the larger value is kept. MAX rather than SUM matters because the two charge
                // sets are cross-joined. Each value therefore repeats once per charge row of the
                // other side, and a sum would multiply it.
                Sql = " Select " +
                           " mmhead.Id as SalesDocumentId," +
                           " mmhead.Date as SalesDocumentDate," +
                           " mmhead.Number as SalesDocumentNumber," +
                           " account.Id as SalesAccountId," +
                           " account.Code as SalesAccountCode," +
                           " account.Name as SalesAccountName," +
                           " mmdetail.SlNo as SalesSlNo," +
                           " mmdetail.Item.Id as SalesItemId," +
                           " item.Code as SalesItemCode," +
                           " item.Name as SalesItemName," +
                           " item.DutyTariff.Id as SalesDutyTariffId," +
                           " dutytariff.Code as SalesDutyTariffCode," +
                           " MAX(mmdetail.TransactionActualQuantity) as SalesQuantity," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('AVAL') THEN mmcharges.CalculatedValue ELSE 0 END )  as SalesAssesableValue," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('DUTYBED','CAD') THEN mmcharges.InputValue ELSE 0 END )  as SalesDutyPercentage," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('DUTYBED','CAD') THEN mmcharges.CalculatedValue ELSE 0 END )  as SalesDutyAmount," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('DUTYAED','ADDDuty') THEN mmcharges.InputValue ELSE 0 END )  as SalesAddlDutyPercentage," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('DUTYAED','ADDDuty') THEN mmcharges.CalculatedValue ELSE 0 END )  as SalesAddlDutyAmount," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('DUTYCESS') THEN mmcharges.InputValue ELSE 0 END )  as SalesCESSPercentage," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('DUTYCESS') THEN mmcharges.CalculatedValue ELSE 0 END )  as SalesCESSAmount," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('HECESS') THEN mmcharges.InputValue ELSE 0 END )  as SalesHECESSPercentage," +
                           " MAX(CASE WHEN chargedetail.ChargeNature IN ('HECESS') THEN mmcharges.CalculatedValue ELSE 0 END )  as SalesHECESSDutyAmount," +

                           " mmhead1.Id as DocumentId," +
                           " mmhead1.Date as DocumentDate," +
                           " mmhead1.Number as DocumentNumber," +
                           " account1.Id as AccountId," +
                           " account1.Code as AccountCode," +
                           " account1.Name as AccountName," +
                           " mmdetail1.SlNo as SlNo," +
                           " mmhead1.ReferenceNumber as ReferenceNumber," +
                           " mmhead1.ReferenceDate as ReferenceDate," +
                           " mmhead1.PartyBranch.Id as PartyBranchId," +
                           " partybranch.Code as PartyBranchCode," +
                           " partybranch.Name as PartyBranchName," +
                           " mmhead1.DutyPaidBillNumber as DutyPaidBillNumber," +
                           " mmhead1.DutyPaidBillDate as DutyPaidBillDate," +
                           " MAX(mmdetail1.TransactionActualQuantity) as Quantity," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('AVAL') THEN mmcharges1.CalculatedValue ELSE 0 END ) as AssesableValue," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('DUTYBED','CAD') THEN mmcharges1.InputValue ELSE 0 END ) as DutyPercentage," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('DUTYBED','CAD') THEN mmcharges1.CalculatedValue ELSE 0 END ) as DutyAmount," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('DUTYAED','ADDDuty') THEN mmcharges1.InputValue ELSE 0 END )  as AddlDutyPercentage," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('DUTYAED','ADDDuty') THEN mmcharges1.CalculatedValue ELSE 0 END )  as AddlDutyAmount," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('DUTYCESS') THEN mmcharges1.InputValue ELSE 0 END )  as CESSPercentage," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('DUTYCESS') THEN mmcharges1.CalculatedValue ELSE 0 END )  as CESSAmount," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('HECESS') THEN mmcharges1.InputValue ELSE 0 END )  as HECESSPercentage," +
                           " MAX(CASE WHEN chargedetail1.ChargeNature IN ('HECESS') THEN mmcharges1.CalculatedValue ELSE 0 END ) as HECESSDutyamount," +
                        //Sales
                           " mmhead.ExciseRegister.Id as SalesHeadExciseRegisterId, " +
                           " mmhead.ExciseRegisterLastNo as SalesHeadExciseRegisterLastNo, " +

                           " mmdetail.ExciseRegister.Id as SalesDetailExciseRegisterId, " +
                           " mmdetail.ExciseRegisterLastNo as SalesDetailExciseRegisterLastNo, " +

                           " mmdetail.ExciseRegisterPageNo as SalesDetailExciseRegisterPageNo, " +

                        //Purchase
                           " mmhead1.ExciseRegister.Id as PurchaseHeadExciseRegisterId, " +
                           " mmhead1.ExciseRegisterLastNo as PurchaseHeadExciseRegisterLastNo, " +

                           " mmdetail1.ExciseRegister.Id as PurchaseDetailExciseRegisterId, " +
                           " mmdetail1.ExciseRegisterLastNo as PurchaseDetailExciseRegisterLastNo, " +

                           " mmdetail1.ExciseRegisterPageNo as PurchaseDetailExciseRegisterPageNo, " +
                
                        //PartyBranchAddress Details
                           " address.Line1 as AddressLine1, " +
                           " address.Line2 as AddressLine2, " +
                           " address.Line3 as AddressLine3, " +
                           " address.Line4 as AddressLine4, " +
                           " address.Line5 as AddressLine5, " +
                           " address.ZipCode as ZipCode ," +
                           " address.VATTINNumber as VATTINNumber ," +
                           " address.VATCSTNumber as VATCSTNumber ," +
                           " address.ExciseDivision as ExciseDivision ," +
                           " address.ExciseRange as ExciseRange ," +
                           " address.ExciseCodeNumber as ExciseCodeNumber ," +
                           " address.ExciseNotification as ExciseNotification ," +
                           " address.ExciseCircle as ExciseCircle ," +
                           " address.ExciseCollectrate as ExciseCollectrate ," +
                           " address.ExciseRegisterNumber as ExciseRegisterNumber " +

                         " from " +
                           " MMHead mmhead,Account account,BIZTransactionType biztransactiontype," +
                           " MMDetail mmdetail,Item item,DutyTariff dutytariff,MMCharges mmcharges,ChargeDetail chargedetail," +
                           " MMHead mmhead1,Account account1,MMDetail mmdetail1,MMCharges mmcharges1,ChargeDetail chargedetail1,PartyBranch partybranch,PartyBranch partypartybranch,Address address" +
                         " where " +
                           " mmhead.Party.Id = account.Id" +
                           " and mmhead.BizTransactionType.Id = biztransactiontype.Id" +
                           " and mmhead.Id = mmdetail.Document.Id" +
                           " and mmdetail.Item.Id = item.Id" +
                           " and item.DutyTariff.Id = dutytariff.Id" +
                           " and mmdetail.Id = mmcharges.DocumentDetail.Id" +
                           " and mmcharges.ChargeDetail.Id = chargedetail.Id" +
                           " and mmdetail.AllotedDocumentDetail = mmdetail1.Id" +
                           " and mmdetail1.Document.Id = mmhead1.Id" +
                           " and mmhead1.Party.Id = account1.Id" +
                           " and mmcharges1.DocumentDetail.Id = mmdetail1.Id" +
                           " and mmcharges1.ChargeDetail.Id = chargedetail1.Id" +
                           " and mmcharges1.DocumentDetail.Id<>-1"+
                           " and mmhead1.DutyPaidPartyBranch.Id = partybranch.Id" +
                           " and mmhead1.PartyBranch.Id = partypartybranch.Id"+
                           " and partypartybranch.DefaultAddress.Id = address.Id ";
                 
                // The criteria must be appended here, before GROUP BY is added below. Conditions
                // placed after the grouping would not form a valid WHERE clause.
                Sql = ApplyAsSuchDocumentAnnexure(Sql, CriteriaDTO, LoginDTO); 
                // The second pass adds the logged-in user's own restrictions to the same query. A
                // null UserCriteriaDTO leaves the text as it is.
                Sql = ApplyAsSuchDocumentAnnexure(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                        
                Sql = Sql + " GROUP BY ";
                // Every column selected outside an aggregate must appear here. A field added to
                // the select list also has to be added to this list, or the query is rejected.
                Sql = Sql + " mmhead.Id,mmhead.Date,mmhead.Number,account.Id,account.Code,account.Name," +
                            " mmdetail.SlNo,mmdetail.Item.Id,item.Code,item.Name,item.DutyTariff.Id,dutytariff.Code," +
                            " mmhead1.Id,mmhead1.Number,mmhead1.Date,account1.Id,account1.Code,account1.Name," +
                            " mmdetail1.SlNo,mmhead1.ReferenceNumber,mmhead1.ReferenceDate," +
                            " mmhead1.PartyBranch.Id,partybranch.Code,partybranch.Name,mmhead1.DutyPaidBillNumber,mmhead1.DutyPaidBillDate," +

                            " mmhead.ExciseRegister.Id,mmhead.ExciseRegisterLastNo,mmdetail.ExciseRegister.Id,mmdetail.ExciseRegisterLastNo,mmdetail.ExciseRegisterPageNo," +
                            " mmhead1.ExciseRegister.Id,mmhead1.ExciseRegisterLastNo,mmdetail1.ExciseRegister.Id,mmdetail1.ExciseRegisterLastNo, mmdetail1.ExciseRegisterPageNo," +
                            " address.Line1,address.Line2,address.Line3,address.Line4,address.Line5,address.ZipCode,address.VATTINNumber,address.VATCSTNumber," +
                            " address.ExciseDivision,address.ExciseRange,address.ExciseCodeNumber,address.ExciseNotification,address.ExciseCircle,address.ExciseCollectrate,address.ExciseRegisterNumber ";
                
                // The rows map by their column aliases onto AsSuchDocumentAnnexureDTO, so each
                // alias in the select list has to match a property name.
                AsSuchDocumentAnnexureDTOList = GenericDAL.GetDistinctFieldsFromEachTableQuery   <AsSuchDocumentAnnexureDTO>(Sql, LoginDTO, -1, -1, null);
                
                return AsSuchDocumentAnnexureDTOList;
            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                GenericDAL = null;
            }
        }

        /// <summary>
        /// Filters the annexure query on the sales head (alias mmhead) only. The allotted side
        /// (mmhead1) is never restricted here. Number and date ranges come through the From/To and
        /// PeriodFrom/PeriodTo key pairs. Each pair maps both of its keys to one column. A null
        /// CriteriaDTO returns Hql unchanged.
        /// </summary>
        public string ApplyAsSuchDocumentAnnexure(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // These paths are entity navigation paths such as
                    // mmhead.BizTransactionType.Id. They fit the HQL of GetAsSuchDocumentAnnexure,
                    // not the table columns of the booking SQL.
                    String[,] criaArgums =
                    {
                        {"BizTransactionId",     "mmhead.BizTransactionType.BIZTransaction.Id"},
                        { "BIZTransactionTypeId",   "mmhead.BizTransactionType.Id"},
                        { "BIZTransactionClassId",   "mmhead.BizTransactionType.BIZTransactionTypeClassId"},
                        { "BIZTransactionSubClassId",   "mmhead.BizTransactionType.BIZTransactionTypeSubClassId"},
                        { "OUId",   "mmhead.OU.Id"}, 
                         {"PartyId",   "mmhead.Party.Id"}, 
                        { "PartyBranchId",   "mmhead.PartyBranch.Id"}, 
                        {"FromDocumentNumber",     "mmhead.Number"},
                        {"ToDocumentNumber",     "mmhead.Number"},
                        {"PeriodId",   "mmhead.PeriodId"},
                        {"PeriodFromDate",   "mmhead.Date"},
                        {"PeriodToDate",   "mmhead.Date"}
                     };
                    // Any condition is appended to the end of Hql. For that reason this runs
                    // before GetAsSuchDocumentAnnexure appends GROUP BY.
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, criaArgums, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }



        /// <summary>
        /// Lists bookings with the document that bills them, consignor and consignee branches, the
        /// from and to cities, and manifest, trip, vehicle and GCM details where they exist.
        /// Because the query has no GROUP BY, criteria are simply appended to its end.
        /// </summary>
        public List<BookingReportDTO> GetBooking(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            List<BookingReportDTO> GetBookingReportList = new List<BookingReportDTO>();
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            try
            {
                string Sql = " ";
                // In the FROM clause, the left outer joins follow TBOOKING directly, before the
                // comma-separated tables. So their ON clauses can only use booking and the joined
                // tables, not mmhead or the branch and city tables. The outer joins keep a booking
                // even without detail, manifest, trip or vehicle rows, and those columns then come
                // back null. A booking with several detail rows or manifest entries returns one
                // row per combination. GCM is matched on the vehicle's VEHICLETYPEID. The inner
                // conditions in WHERE drop a booking that lacks a billing document, a consignor or
                // consignee branch, or a from or to city.
                Sql = "Select " +
		               "mmhead.DocumentId as DocumentId, " +
		               "mmhead.DocumentNumber as DocumentNumber, " +
		               "mmhead.DocumentDate as DocumentDate, " +
		               "booking.BookingId as BookingId, " +
		               "booking.BookingNumber as BookingNumber, " +
		               "booking.BookingDate as BookingDate, " +
		               "booking.ConsignorId as ConsignorId, " +
		               "consignorpartybranch.PartyBranchCode as ConsignorCode, " +
		               "consignorpartybranch.PartyBranchName as ConsignorName, " +
		               "booking.ConsigneeId as ConsigneeId, " +
		               "consigneepartybranch.PartyBranchCode as ConsigneeCode, " +
		               "consigneepartybranch.PartyBranchName as ConsigneeName, " +
		               "booking.FromCityId as FromCityId, " +
		               "fromcity.CityCode as FromCityCode, " +
		               "fromcity.CityName as FromCityName, " +
		               "booking.ToCityId as ToCityId, " +
		               "tocity.CityCode as ToCityCode, " +
		               "tocity.CityName as ToCityName, " +
		               "booking.Pax as Pax, " +
		               "booking.BillableWeight as BillableWeight, " +
		               "booking.CODamount as CODAmount, " +
		               "booking.TotalValue as TotalValue" +
                       ",booking.deliveryrundate as DeliveryRunDate"+
                       ",booking.deliveryrunnumber as DeliveryRunNumber"+
                       ",bookingdet.InvoiceNumber as InvoiceNumber,booking.GRNNumber as GRNNumber,booking.DeliveryDate as DeliveryDate,booking.Rate as Rate,bookingdet.REFERENCENUMBER as ReferenceNumber" +
                       " ,bookingdet.CInvoiceNumber as CInvoiceNumber,booking.ActualWeight as ActualWeight,booking.VOLUMEWEIGHT  as VolumeWeight" +
                       ",manifest.tripid as TripId,vehicle.VEHICLEID as VehicleId,vehicle.VEHICLENUMBER as VehicleNumber,vehicle.VEHICLETYPEID as VehicleTypeId," +
                       "gcm.GCMID as GcmId,gcm.GCMCODE as GcmCode,gcm.GCMNAME as GcmName,manifest.MANIFESTNUMBER as ManifestNumber "+
	            "from " +
		            "TMMHEAD mmhead,TBOOKING booking "+
                    " left outer join TBOOKINGDETAIL bookingdet on(booking.BOOKINGID =bookingdet.BOOKINGID)" +
                    " left outer join TMANIFESTDETAIL tmanifestdet on(tmanifestdet.BOOKINGID =booking.BOOKINGID)" +
                    " left outer join TMANIFEST manifest on(manifest.manifestid=tmanifestdet.manifestid)" +
                    " left outer join TTRIP  trip on(trip.TRIPID=manifest.TRIPID)" +
                    " left outer join MVEHICLE  vehicle on(vehicle.VEHICLEID=trip.VEHICLEID)" +
                    " left outer join MGCM   gcm on(gcm.GCMID =vehicle.VEHICLETYPEID)"+
                     ",MPARTYBRANCH consignorpartybranch,"+
		             "MPARTYBRANCH consigneepartybranch,MCITY fromcity," +
		             "MCITY tocity " +
	            "where " +
		            "mmhead.DocumentId = booking.BillId and "+
		            "booking.ConsignorId = consignorpartybranch.PartyBranchId and "+
		            "booking.ConsigneeId = consigneepartybranch.PartyBranchId and "+
		            "booking.FromCityId = fromcity.CityId and "+
		            "booking.ToCityId = tocity.CityId ";
                  
                // Criteria come first, then the user's own criteria. Both only append conditions
                // to the end of the text, so their order does not change the result set.
                Sql = ApplyGetBooking(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyGetBooking(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The rows are mapped by their column aliases onto BookingReportDTO, so every
                // alias in the select list has to match a property name.
                GetBookingReportList = GenericDAL.ExceuteSelectQuery<BookingReportDTO>(Sql, LoginDTO, -1, -1, null);
                return GetBookingReportList;
            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                GenericDAL = null;
            }
        }

        /// <summary>
        /// Filters the booking query on its billing document header. A null CriteriaDTO returns Sql
        /// unchanged.
        /// </summary>
        public string ApplyGetBooking(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // These are flat table columns such as mmhead.BizTransactionTypeId, not entity
                    // paths, because the booking query is native SQL over TMMHEAD. Document
                    // numbers and dates use this table's DocumentNumber and DocumentDate columns.
                    // Both keys of each From/To pair map to the same column.
                    String[,] criaArgums =
                    {
                        { "BIZTransactionTypeId",   "mmhead.BizTransactionTypeId"},
                        { "OUId",   "mmhead.OUId"}, 
                         {"PartyId",   "mmhead.PartyId"}, 
                        { "PartyBranchId",   "mmhead.PartyBranchId"}, 
                        {"FromDocumentNumber",     "mmhead.DocumentNumber"},
                        {"ToDocumentNumber",     "mmhead.DocumentNumber"},
                        {"PeriodId",   "mmhead.PeriodId"},
                        {"PeriodFromDate",   "mmhead.DocumentDate"},
                        {"PeriodToDate",   "mmhead.DocumentDate"}
                     };
                    // Conditions are added through the same ApplyCriteria call as the other
                    // helpers. Only the column table differs.
                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, criaArgums, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception Exc)
            {
                throw Exc;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
       
       

    }
}
