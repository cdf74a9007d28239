/*
 * Builds a collection detail report in two queries. The first query is paged and returns one row
 * per collection detail line, joined to its salesman, trip, vehicle, driver, locations, route,
 * parties, accounts and currency. The second query is unpaged and runs only if the first returned
 * rows; it fetches bill allocations reached through each detail's account voucher. Both queries
 * are narrowed twice, first by the request criteria and then by the login's user criteria, through
 * a key-to-column map passed to the shared ApplyCriteria helper. Bill rows are then attached to
 * report rows by matching CollectionId.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.Collection;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.Collection
{
    public class CollectionDAL : ICollectionDAL
    {
        /// <summary>
        /// FirstNumber and MaxResult page only the header query, while the bill query is passed -1
        /// for both. The result keeps the header query's row order, and each row carries its own
        /// BillDetailArray. When no header rows come back, the list is returned as it came without
        /// running the bill query.
        /// </summary>
        public List<CollectionDetailReportDTO> GetCollectionDetailReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Two separate data-access objects are used. This one runs the paged header query, and
            // the lazy-loading one built from LoginDTO below runs the bill query.
            IGenericFrameDAL iGenericFrameDAL = new GenericNhibernateFrameDAL();
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            String sql;
            try
            {
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                sql = " ";
                // All joins are inner joins written in the where clause, so a detail line appears
                // only when every referenced row exists: trip, transporter, vehicle, the vehicle's
                // driver, all four trip locations, route, party, branch, account, currency and
                // bank account. Collection and trip columns repeat on every detail line of the
                // same collection. The business transaction type, class and subclass tables are
                // joined but none of their columns are selected, so their only use is as targets
                // for the BizTransaction criteria keys. The fixed "where 1=1" means the clause is
                // never empty before filters are appended.
                sql = @"select
            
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
                // Request criteria go first and the login's user criteria second, so a row must
                // pass both sets of filters. A null criteria object leaves the text unchanged, but
                // LoginDTO itself must not be null because its UserCriteriaDTO is read here.
                sql = ApplyCollectionReport(sql, CriteriaDTO, LoginDTO);
                sql = ApplyCollectionReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The order by is appended only after both criteria passes, because those passes
                // extend the where clause and the order by must come after it.
                sql += " order by \r\n";
                sql += "col.CollectionId  \r\n";
                List<CollectionDetailReportDTO> lstCollectionDetailReportDTO = iGenericFrameDAL.ExceuteSelectQuery<CollectionDetailReportDTO>(sql, LoginDTO, FirstNumber, MaxResult, null);
                // The bill query and the matching loop run only when the header query found at
                // least one detail line.
                if (lstCollectionDetailReportDTO.Count > 0)
                {
                    // Bill allocations are reached through the chain ColDet.ACCOUNTVOUCHERID, then
                    // voucher detail, then bill allocation, with the voucher header joined for its
                    // number, date and amount. Because these are inner joins, a detail with no
                    // voucher, or a bill without a matching price category, incharge or route,
                    // yields no bill row. This query is filtered by the same criteria rather than
                    // by the current page's collection ids, so it can return rows for collections
                    // outside the page; the loop below leaves those rows unmatched.
                    sql = @"select 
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
                MEMPLOYEE incharge,
                MBIZTRANSACTIONTYPE biztype,
                MBIZTRANSACTIONCLASS bizclass,
                MBIZTRANSACTIONSUBCLASS bizsubclass
            where 1=1
                and Col.COLLECTIONID=ColDet.COLLECTIONID
                and vouc.VOUCHERID=ColDet.ACCOUNTVOUCHERID
                and vouc.VOUCHERDETAILID = bill.VOUCHERDETAILID
                and voct.VOUCHERID = vouc.VOUCHERID
                and bill.PRICECATEGORYID=pricecat.PRICECATEGORYID
                and bill.INCHARGEID=incharge.EMPLOYEEID
                and bill.ROUTEID=rout.ROUTEID
                and Col.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                and biztype.BIZTRANSACTIONCLASSID = bizclass.BIZTRANSACTIONCLASSID
                and bizsubclass.BIZTRANSACTIONSUBCLASSID=biztype.BIZTRANSACTIONSUBCLASSID
";
                    // The extended map is used here because it adds keys for the rout, incharge,
                    // pricecat and bill aliases, which exist only in this query.
                    sql = ApplyCollectionReport1(sql, CriteriaDTO, LoginDTO);
                    sql = ApplyCollectionReport1(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Both paging arguments are passed as -1, unlike the header query, which
                    // passes FirstNumber and MaxResult.
                    List<BillDetailDTO> lstBillDetailReportDTO = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<BillDetailDTO>(sql, LoginDTO, -1, -1, null);

                    // Each report row gets its own filtered list of bill rows. For example, if
                    // collection 7 has two detail lines and three bill rows, both detail rows
                    // receive lists holding those same three bills. The work is one scan of the
                    // bill list per report row.
                    for (int i = 0; i < lstCollectionDetailReportDTO.Count; i++)
                    {
                        // The lambda captures i, and FindAll runs immediately within the same
                        // iteration, so each row is compared with its own CollectionId.
                        lstCollectionDetailReportDTO[i].BillDetailArray = lstBillDetailReportDTO.FindAll(DTO => DTO.CollectionId == lstCollectionDetailReportDTO[i].CollectionId);
                    }
                }

                return lstCollectionDetailReportDTO;
            }
            catch (Exception appException)
            {
                throw appException;
            }
            finally
            {
                iGenericFrameDAL = null;

            }
        }

        /// <summary>
        /// Appends filters to the header query by mapping criteria keys to column expressions of
        /// the header query's aliases. A null CriteriaDTO returns sql unchanged, which lets the
        /// caller pass a possibly null user criteria without checking it first.
        /// </summary>
        public String ApplyCollectionReport(String sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each pair maps a criteria key to the column it filters. PeriodFromDate and
                    // PeriodToDate both point at Col.COLLECTIONDATE, so a date range applies to
                    // the collection date. AccountId targets the detail's BANKACCOUNTID, not
                    // ColDet.ACCOUNTID. Every alias named here must exist in the query the map is
                    // applied to.
                    String[,] arrCriteria = {  { "CollectionId", "Col.COLLECTIONID" },
                        {"PeriodFromDate","Col.COLLECTIONDATE"},
                        {"PeriodToDate","Col.COLLECTIONDATE"},
                        {"TripId","Col.TRIPID"},
                        {"EmployeeId","Col.SALESMANID"},
                        { "InstrumentId", "ColDet.INSTRUMENTID" },
                        { "AccountId", "ColDet.BANKACCOUNTID" },
                        {"BizTransactionTypeId","Col.BIZTRANSACTIONTYPEID"},
                        {"BizTransactionClassId","bizclass.BIZTRANSACTIONCLASSID"},
                        {"BizTransactionSubClassId","bizsubclass.BIZTRANSACTIONSUBCLASSID"}
                                          };
                    sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, arrCriteria, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception appException)
            {
                throw appException;
            }
            finally
            {
                iCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Does the same as ApplyCollectionReport, but for the bill query. The map keeps the ten
        /// header keys and adds route, incharge and price category filters that can use the bill
        /// query's extra aliases. A null CriteriaDTO returns sql unchanged.
        /// </summary>
        public String ApplyCollectionReport1(String sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Routeid, InchargeId and PriceCategoryId each appear twice, once against the
                    // master table column and once against the matching bill column. The joins
                    // make each pair equal, so either entry selects the same rows. The key spelled
                    // "Routeid" is used as it stands.
                    String[,] arrCriteria = {  { "CollectionId", "Col.COLLECTIONID" },
                        { "PeriodFromDate", "Col.COLLECTIONDATE" },
                        { "PeriodToDate", "Col.COLLECTIONDATE" },
                        { "TripId", "Col.TRIPID" },
                        { "EmployeeId", "Col.SALESMANID" },
                        { "InstrumentId", "ColDet.INSTRUMENTID" },
                        { "AccountId", "ColDet.BANKACCOUNTID" },
                        { "BizTransactionTypeId", "Col.BIZTRANSACTIONTYPEID" },
                        { "BizTransactionClassId", "bizclass.BIZTRANSACTIONCLASSID" },
                        { "BizTransactionSubClassId", "bizsubclass.BIZTRANSACTIONSUBCLASSID" },
                        { "Routeid", "rout.ROUTEID" },
                        { "InchargeId", "incharge.EMPLOYEEID" },
                        { "PriceCategoryId", "pricecat.PRICECATEGORYID" },
                        { "Routeid", "bill.ROUTEID" },
                        { "InchargeId", "bill.INCHARGEID" },
                        { "PriceCategoryId", "bill.PRICECATEGORYID" }
                    };
                    sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, arrCriteria, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception appException)
            {
                throw appException;
            }
            finally
            {
                iCommonFunctionFrameDAL = null;
            }
        }
    }
}
