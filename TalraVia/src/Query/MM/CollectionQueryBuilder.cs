/*
 * Holds two SQL query texts for a collection report. The first flattens each collection with its
 * salesman, trip, vehicle, driver, locations, route and detail lines. The second lists the bill
 * allocations reached through the account voucher that each collection detail refers to. Both are
 * comma-join selects whose where clauses start with 1=1, so every join condition, and any
 * condition added after it, begins with and. Neither text filters by collection, date or status,
 * and each ends on its last join condition. Both results carry a CollectionId column, so bill rows
 * can be matched to their collection.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Has only public string constants, with no fields or methods, so it is never needed as an
    /// instance and the texts cannot change at run time.
    /// </summary>
    public class CollectionQueryBuilder
    {
        /// <summary>
        /// Returns one row per collection detail line, repeating the collection header, trip and
        /// route columns on each row. For example, a collection with three detail lines yields
        /// three rows with the same CollectionNumber and TripNumber. Every join is an inner join
        /// written in the where clause, so a collection drops out entirely if any linked row is
        /// missing, such as a vehicle with no matching driver or a detail line with no matching
        /// bank account. MLOCATION is joined four times (startlocation, endlocation, fromlocal,
        /// tolocal). MPARTY is joined twice, as the trip transporter (party) and the detail party
        /// (pt). MACCOUNT is joined twice, as acc and Bank. The business transaction type, class
        /// and subclass tables add no columns, but their conditions still remove collections with
        /// no matching row in any of them.
        /// </summary>
        public const string GET_COLLECTION_REPORT = @"select            
                Col.COLLECTIONID   as  CollectionId,
                Col.COLLECTIONNUMBER as CollectionNumber,
                Col.COLLECTIONDATE as CollectionDate,
                Col.REFERENCENUMBER as CollectionReferenceNumber,
                Col.REFERENCEDATE as CollectionReferenceDate,
                Col.SALESMANID as SalesManId,
                salesman.EMPLOYEECODE as EmployeeCode,
                salesman.EMPLOYEENAME as EmployeeName,
                Col.TRIPID as TripId,
                trip.TRIPDATE as TripDate,
                trip.TRIPNUMBER as TripNumber,
                trip.REFERENCEDATE as TripReferenceDate,
                trip.REFERENCENUMBER as TripReferenceNumber,
                trip.VEHICLETYPE as TripVehicleType,
                trip.TRANSPORTERID as TripTransporterId,
                party.PARTYCODE as PartyCode,
                party.PARTYNAME as PartyName,
                trip.VEHICLEID as TripVehicleId,
                vehicle.VEHICLENUMBER as VehicleNumber,
                vehicle.VEHICLETYPEID as VehicleTypeId,
                vehicle.DRIVERID as VehicleDriverId,
                driver.DRIVERNAME as DriverName,
                driver.LICENCENUMBER as DriverLicenceNumber,
                trip.STARTLOCATIONID as TripStartLocationId,
                startlocation.LOCATIONCODE as StartLocationCode,
                startlocation.LOCATIONNAME as StartLocationName,
                trip.ENDLOCATIONID as TripEndLocationId, 
                endlocation.LOCATIONCODE as EndLocationCode,
                endlocation.LOCATIONNAME as EndLocationName,
                trip.VIALOCALLOCATIONIDS as TripVialocationLocationIds,
                trip.STARTMETER as TripStartMeter, 
                trip.ENDMETER as TripEndmeter,
                trip.RUNDISTANCE as TripRunDistance,
                trip.FROMTIME as TripFromTime,
                trip.TOTIME as TripToTime,
                trip.RENTAMOUNT as TripRentAmount,
                trip.ADVANCEAMOUNT as TripAdvanceAmount, 
                trip.FUELTOKENNO as TripFuelTokenNo,
                trip.FUELTOKENAMOUNT as TripFuelTokenAmount,
                trip.BALANCEAMOUNT as TripBalanceAmount,
                trip.OTHERAMOUNT as TripOtherAmount,
                trip.FROMLOCALLOCATIONID as TripFromLocationOnId,
                Fromlocal.LOCATIONCODE as FromLocalLocationCode,
                Fromlocal.LOCATIONNAME as FromLocalLocationName,
                trip.TOLOCALLOCATIONID as TripToLocationId,
                tolocal.LOCATIONCODE as ToLocalLocationCode,
                tolocal.LOCATIONNAME as ToLocalLocationName,
                Col.ROUTEID as CollectionRouteId,
                route.ROUTECODE as RouteCode,
                route.ROUTENAME as RouteName,
                route.DISTANCE as RouteDistance,
                Col.TOTALCASHSALESAMOUNT as CollectionTotalCashSalesAmount,
                Col.TOTALCREDITCOLLECTION as CollectionTotalCreditCollection,
                Col.TOTALCOLLECTION as CollectionTotalCollection,
                Col.STATUS as CollectionStatus,
                ColDet.COLLECTIONDETAILID as CollectionDetailId,
                ColDet.CollectionId as CDCollectionId,
                ColDet.SlNo as CollectionDetailSlNo,
                ColDet.OUID as CollectionDetailOuId,
                ColDet.PartyId as CollectionDetailPartyId,
                pt.PARTYCODE as PTPartyCode,
                pt.PARTYNAME as PTPartyName,
                ColDet.PartyBranchId as CollectionDetailPartyBranchId,
                ptbr.PARTYBRANCHCODE as PartyBranchCode,
                ptbr.PARTYBRANCHNAME as PartyBranchName,
                ptbr.PARTYBRANCHSHORTNAME as PartyBranchShortName,
                ColDet.ACCOUNTID as CollectionDetailAccountId,
                acc.ACCOUNTCODE as AccountCode,
                acc.ACCOUNTNAME as AccountName,
                acc.ACCOUNTSHORTNAME as AccountShortName,
                ColDet.INSTRUMENTID as CollectionDetailInstrumentId,
                ColDet.INSTRUMENTNUMBER as CollectionDetailInstrumentNumber,
                ColDet.INSTRUMENTDATE as CollectionDetailInstrumentDate,
                ColDet.DRAWNONBANK as CollectionDetailDrawnOnBank,
                ColDet.DRAWNONBRANCH as CollectionDetailDrawnOnBranch,
                ColDet.INSTRUMENTFCAMOUNT as CollectionDetailInstrumentFCAmount,
                ColDet.INSTRUMENTAMOUNT as CollectionDetailInstrumentAmount,
                ColDet.CURRENCYID as CollectionDetailCurrencyId,
                curr.CURRENCYCODE as CurrencyCode,
                curr.CURRENCYNAME as CurrencyName,
                ColDet.CURRENCYCONVERSION as CollectionDetailCurrencyConversion,
                ColDet.PARTICULARS as CollectionDetailParticulars,
                ColDet.DETAILSTATUS as CollectionDetailDetailStatus,
                ColDet.BANKACCOUNTID as CollectionDetailBankAccountId,
                Bank.ACCOUNTCODE as BankAccountCode,
                Bank.ACCOUNTNAME as BankAccountName,
                Bank.ACCOUNTSHORTNAME as BankAccountShortName,
                ColDet.ISACCOUNTPOSTED as CollectionDetailIsAccountPosted,
                ColDet.ACCOUNTVOUCHERID as CollectionDetailAccountVoucherId,
                ColDet.INTERCOMPANYVOUCHERID as CollectionDetailInterCompanyVoucherId, 
                ColDet.PROVISIONALNUMBER as CollectionDetailProvisionalNumber 
            from                                                   
                TCOLLECTION Col,MEMPLOYEE salesman,TTRIP trip,MPARTY party,
                MVEHICLE vehicle,MDRIVER driver,MLOCATION startlocation,MLOCATION endlocation,
                MLOCATION fromlocal,MLOCATION tolocal,MROUTE route,
                TCOLLECTIONDETAIL ColDet,MPARTY pt,MPARTYBRANCH ptbr,
                MACCOUNT acc, MCURRENCY curr,MACCOUNT Bank, 
                MBIZTRANSACTIONTYPE biztype,       
                MBIZTRANSACTIONCLASS bizclass,
                MBIZTRANSACTIONSUBCLASS bizsubclass 

            where 1=1
                and Col.SALESMANID = salesman.EMPLOYEEID
                and Col.TRIPID = trip.TRIPID
                and trip.TRANSPORTERID = party.PARTYID
                and trip.VEHICLEID = vehicle.VEHICLEID
                and vehicle.DRIVERID = driver.DRIVERID
                and trip.STARTLOCATIONID = startlocation.LOCATIONID
                and trip.ENDLOCATIONID = endlocation.LOCATIONID
                and trip.FROMLOCALLOCATIONID=fromlocal.LOCATIONID
                and trip.TOLOCALLOCATIONID = tolocal.LOCATIONID
                and Col.ROUTEID = route.ROUTEID
                and Col.COLLECTIONID = ColDet.COLLECTIONID
                and ColDet.PARTYID = pt.PARTYID
                and ColDet.PartyBranchId = ptbr.PARTYBRANCHID
                and ColDet.ACCOUNTID = acc.ACCOUNTID
                and ColDet.CURRENCYID =curr.CURRENCYID
                and ColDet.BANKACCOUNTID = Bank.ACCOUNTID
                and Col.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                and biztype.BIZTRANSACTIONCLASSID = bizclass.BIZTRANSACTIONCLASSID
                and bizsubclass.BIZTRANSACTIONSUBCLASSID=biztype.BIZTRANSACTIONSUBCLASSID 
";
        /// <summary>
        /// Follows each collection detail's ACCOUNTVOUCHERID to the voucher header (voct) and its
        /// voucher detail lines (vouc), then to the bill allocations on those lines. It gives one
        /// row per allocation, with the collection and voucher columns repeated. For example, a
        /// voucher detail with two allocation rows returns two rows with the same VoucherNo and
        /// VoucherAmount but different BillDetailNo and BillAllocatedAmount. A detail produces no
        /// rows when its ACCOUNTVOUCHERID is null or matches no voucher, or when the voucher has no
        /// allocations. An allocation is also dropped when its price category, incharge employee or
        /// route has no match. Grouping by CollectionId therefore adds up allocations across every
        /// voucher of that collection.
        /// </summary>
        public const string GET_BILLDETAIL_REPORT = @"select 
                Col.COLLECTIONID as CollectionId,     
                voct.VOUCHERNUMBER as VoucherNo,                         
                voct.VOUCHERDATE as VoucherDate,
                voct.VOUCHERAMOUNT as VoucherAmount,

                bill.DETAILNUMBER as BillDetailNo,
                bill.DETAILDATE as BillDetailDate,
                bill.REFERENCENUMBER as BillReferenceNo,
                bill.REFERENCEDATE as BillReferenceDate,
                bill.DUETYPE as BillDueType,
                bill.DUEDAYS as BillDueDays,
                bill.ALLOCATEDAMOUNT as BillAllocatedAmount,
                bill.ALLOCATIONTYPE as BillAllocationType,
                bill.FULLAMOUNT as BillFullAmount,
                bill.STATUS as BillStatus,
                pricecat.PRICECATEGORYID as PriceCategoryId, 
                pricecat.PRICECATEGORYCODE as PriceCategoryCode,
                pricecat.PRICECATEGORYNAME as PriceCategoryName, 
                incharge.EMPLOYEEID as InchargeId,
                incharge.EMPLOYEECODE as InchargeCode,
                incharge.EMPLOYEENAME as InchargeName,
                rout.ROUTEID as RouteId,
                rout.ROUTECODE as RouteCode,
                rout.ROUTENAME as RouteName

            from                                                      
                TCOLLECTION Col,
                TCOLLECTIONDETAIL ColDet,
                TVOUCHERDETAIL vouc ,
                TBILLALLOCATION bill,
                TVOUCHER voct, 
                MPRICECATEGORY pricecat,
                MROUTE rout,
                MEMPLOYEE incharge
            where 1=1
                and Col.COLLECTIONID=ColDet.COLLECTIONID
                and vouc.VOUCHERID=ColDet.ACCOUNTVOUCHERID
                and vouc.VOUCHERDETAILID = bill.VOUCHERDETAILID
                and voct.VOUCHERID = vouc.VOUCHERID
                and bill.PRICECATEGORYID=pricecat.PRICECATEGORYID
                and bill.INCHARGEID=incharge.EMPLOYEEID
                and bill.ROUTEID=rout.ROUTEID
";
    }
}
