/*
 * Reconciles each voucher detail's bill allocations with the detail amount, then ties by-reference
 * allocations to open bills read from the database. AutoAdustDetailWithAllocation works only on
 * the in-memory voucher: it adds a row for any unallocated remainder or fills zero allocations,
 * then hands the voucher to VoucherAutoBillAllocationFormation. That method loads pending bill
 * balances for the voucher's accounts and organisation unit, split into negative-balance and
 * positive-balance lists. It matches every type 2 allocation by detail number, account and unit,
 * setting the bill's line id, capping the amount at the balance and moving any excess to a new
 * type 0 row; unmatched ones become type 0. Both methods change the passed VoucherDTO in place and
 * also return it.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

using System.Linq;
using QueryDatabaseTypeE = Evrenia.FrameworkDAL.DTO.Enum.DatabaseTypeEnum.DatabaseTypes;


namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary>
        /// Sums each detail's allocations and compares the detail amount with the absolute sum. If
        /// they are equal, the detail is left alone. If the amount is larger, one type 0 row for
        /// the gap is added, copied from the last allocation with AllocationLineId -1; it is
        /// positive for detail type 0 and negated for type 1. If the amount is smaller, any
        /// allocation still at zero is set to the whole detail amount, negated unless the detail
        /// type is 0. Details with no allocations are skipped. Example: amount 100 with allocations
        /// 60 and 30 sums to 90 and adds a row of 10, or -10 for type 1.
        /// </summary>
        public Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO AutoAdustDetailWithAllocation(Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO VoucherDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazy)
        {
            try
            {
                decimal TempVoucherAmount = 0;

                for (int i = 0; i < VoucherDTO.VoucherDetailArray.Count; i++)
                {
                    // A negative detail amount can never equal or exceed the absolute allocation
                    // sum, so it always falls into the last branch below.
                    TempVoucherAmount = Convert.ToDecimal(VoucherDTO.VoucherDetailArray[i].VoucherDetailAmount);




                    // Holds rows to append once this detail's checks are done; this method adds at
                    // most one row per detail.
                    List<VoucherBillAllocationDTO> tempVoucherBillAllocationDTOList = new List<VoucherBillAllocationDTO>();
                    decimal TempAllocatedAmount = 0;
                    // After the loop this holds the detail's last allocation and is the template
                    // for a remainder row; the fresh object survives only when the array is empty,
                    // a case the count check below skips.
                    VoucherBillAllocationDTO BillAllocationTempObject = new VoucherBillAllocationDTO();
                    for (int j = 0; j < VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray.Count; j++)
                    {
                        // Signed amounts are summed, so positive and negative allocations net off
                        // before Math.Abs is taken.
                        TempAllocatedAmount = TempAllocatedAmount + Convert.ToDecimal(VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].VoucherBillAllocationAllocatedAmount);
                        BillAllocationTempObject = VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j];
                    }

                    if (VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray.Count != 0)
                    {
                        // An exact match needs no change.
                        if (TempVoucherAmount == Math.Abs(TempAllocatedAmount))
                        {

                        }
                        else if (TempVoucherAmount > Math.Abs(TempAllocatedAmount))
                        {
                            // Example: detail amount 250 with allocations of -100 and -50 gives an
                            // absolute sum of 150 and a remainder of 100.
                            decimal TempAllocateToOnAccount = Math.Abs(TempVoucherAmount) - Math.Abs(TempAllocatedAmount);
                            // Detail type 0 keeps the remainder positive and type 1 negates it;
                            // any other detail type gets no remainder row.
                            if (VoucherDTO.VoucherDetailArray[i].VoucherDetailDetailType == 0)
                            {
                                VoucherBillAllocationDTO tempBillAllocationDTO = new VoucherBillAllocationDTO();
                                // Type 0 rows are skipped by the type 2 check in
                                // VoucherAutoBillAllocationFormation, so this row is never matched
                                // to a pending bill.
                                tempBillAllocationDTO.VoucherBillAllocationType = 0;
                                tempBillAllocationDTO.AllocationLineDetailNumber = BillAllocationTempObject.AllocationLineDetailNumber;
                                tempBillAllocationDTO.VoucherBillAllocationReferenceNumber = BillAllocationTempObject.VoucherBillAllocationReferenceNumber;
                                tempBillAllocationDTO.VoucherBillAllocationDetailNumber = BillAllocationTempObject.VoucherBillAllocationDetailNumber;
                                // -1 leaves the row unlinked to any bill line, while the copied
                                // reference fields keep it under the last allocation's reference.
                                tempBillAllocationDTO.AllocationLineId = -1;
                                tempBillAllocationDTO.VoucherBillAllocationDetailDate = BillAllocationTempObject.VoucherBillAllocationDetailDate;
                                tempBillAllocationDTO.VoucherBillAllocationReferenceDate = BillAllocationTempObject.VoucherBillAllocationReferenceDate;
                                tempBillAllocationDTO.VoucherBillAllocationDueDate = BillAllocationTempObject.VoucherBillAllocationDueDate;
                                tempBillAllocationDTO.VoucherBillAllocationPlanDate = BillAllocationTempObject.VoucherBillAllocationPlanDate;
                                tempBillAllocationDTO.InChargeId = BillAllocationTempObject.InChargeId;
                                tempBillAllocationDTO.RouteId = BillAllocationTempObject.RouteId;
                                tempBillAllocationDTO.VoucherBillAllocationFullAmount = BillAllocationTempObject.VoucherBillAllocationFullAmount;
                                tempBillAllocationDTO.VoucherBillAllocationAllocatedAmount = Convert.ToDouble(TempAllocateToOnAccount);
                                tempVoucherBillAllocationDTOList.Add(tempBillAllocationDTO);
                            }
                            else if (VoucherDTO.VoucherDetailArray[i].VoucherDetailDetailType == 1)
                            {
                                VoucherBillAllocationDTO tempBillAllocationDTO = new VoucherBillAllocationDTO();
                                tempBillAllocationDTO.VoucherBillAllocationType = 0;
                                tempBillAllocationDTO.AllocationLineDetailNumber = BillAllocationTempObject.AllocationLineDetailNumber;
                                tempBillAllocationDTO.VoucherBillAllocationReferenceNumber = BillAllocationTempObject.VoucherBillAllocationReferenceNumber;
                                tempBillAllocationDTO.VoucherBillAllocationDetailNumber = BillAllocationTempObject.VoucherBillAllocationDetailNumber;
                                tempBillAllocationDTO.AllocationLineId = -1;
                                tempBillAllocationDTO.VoucherBillAllocationDetailDate = BillAllocationTempObject.VoucherBillAllocationDetailDate;
                                tempBillAllocationDTO.VoucherBillAllocationReferenceDate = BillAllocationTempObject.VoucherBillAllocationReferenceDate;
                                tempBillAllocationDTO.VoucherBillAllocationDueDate = BillAllocationTempObject.VoucherBillAllocationDueDate;
                                tempBillAllocationDTO.VoucherBillAllocationPlanDate = BillAllocationTempObject.VoucherBillAllocationPlanDate;
                                tempBillAllocationDTO.InChargeId = BillAllocationTempObject.InChargeId;
                                tempBillAllocationDTO.RouteId = BillAllocationTempObject.RouteId;
                                tempBillAllocationDTO.VoucherBillAllocationFullAmount = BillAllocationTempObject.VoucherBillAllocationFullAmount;
                                // Same row as the type 0 branch with the remainder negated, so 100
                                // becomes -100.
                                tempBillAllocationDTO.VoucherBillAllocationAllocatedAmount = Convert.ToDouble(TempAllocateToOnAccount) * -1;
                                tempVoucherBillAllocationDTOList.Add(tempBillAllocationDTO);
                            }

                        }
                        else
                        {
                            // Reached when the detail amount is below the absolute allocation sum;
                            // only allocations still at zero change, each taking the whole detail
                            // amount.
                            for (int k = 0; k < VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray.Count; k++)
                            {
                                if (VoucherDTO.VoucherDetailArray[i].VoucherDetailDetailType == 0)
                                {
                                    if (VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[k].VoucherBillAllocationAllocatedAmount == 0)
                                    {
                                        // Example: detail amount 80 with allocations 100 and 0
                                        // sets the zero one to 80.
                                        VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[k].VoucherBillAllocationAllocatedAmount = Convert.ToDouble(TempVoucherAmount);
                                    }

                                }
                                else
                                {
                                    if (VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[k].VoucherBillAllocationAllocatedAmount == 0)
                                    {
                                        // Every detail type other than 0 takes the negated amount
                                        // here, including types the remainder branch above
                                        // ignores.
                                        VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[k].VoucherBillAllocationAllocatedAmount = Convert.ToDouble(TempVoucherAmount) * -1;
                                    }

                                }
                            }
                        }
                    }
                    // Appended only after the sum and the branch above, so the new row never
                    // counts toward this detail's total.
                    if (tempVoucherBillAllocationDTOList.Count > 0)
                    {
                        for (int j = 0; j < tempVoucherBillAllocationDTOList.Count; j++)
                        {
                            VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray.Add(tempVoucherBillAllocationDTOList[j]);
                        }

                    }

                }


                // Must run after the adjustments above: rows added here are type 0, so the
                // matching pass skips them and sees only the original type 2 allocations.
                VoucherDTO = VoucherAutoBillAllocationFormation(VoucherDTO, LoginDTO, GenericLazy);


                return VoucherDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads pending bill balances once for all accounts in the voucher, then walks every type
        /// 2 allocation. Detail type 0 is matched against bills with a negative balance and every
        /// other detail type against bills with a positive balance. A match sets AllocationLineId;
        /// an allocation larger than the balance is cut down to it, and the excess moves to a new
        /// type 0 row with line id -1. No match turns the allocation into type 0. Only the first
        /// matching bill is used, and balances are read, not reduced, so two allocations on one
        /// bill each compare against its full balance.
        /// </summary>
        public Evrenia.AccountsDAL.DTO.Voucher.VoucherDTO VoucherAutoBillAllocationFormation(VoucherDTO VoucherDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericLazy)
        {
            try
            {

                

                // Bills with a balance below zero, matched to allocations of detail type 0.
                List<VoucherBillAllocationThroughCSVDTO> debitOPBalanceListAgainstRef = new List<VoucherBillAllocationThroughCSVDTO>();
                // Bills with a balance above zero, matched to every other detail type;
                // zero-balance bills land in neither list.
                List<VoucherBillAllocationThroughCSVDTO> creditOPBalanceListAgainstRef = new List<VoucherBillAllocationThroughCSVDTO>();
                // Both id lists start with -1 so the SQL IN clause is never empty; with accounts
                // 12 and 15, ACId becomes "-1,12,15", and a repeated account is simply listed
                // twice.
                string ACId = "-1";
                string OUId = "-1";
                // Only the voucher's own organisation unit is queried, giving for example "-1,4".
                OUId = OUId + "," + VoucherDTO.OrganizationUnitId.ToString();
                for (int i = 0; i < VoucherDTO.VoucherDetailArray.Count; i++)
                {
                    ACId = ACId + (","+VoucherDTO.VoucherDetailArray[i].VoucherAccountId.ToString());
                }
                // On SQL Server the pending bills are first copied into session temp tables; other
                // database types read the VPENDINGBILL view directly in each select.
                if (LoginDTO.DatabaseType == (int)QueryDatabaseTypeE.SQLDatabase)
                {
                    // Drops any temp tables left in the session, gathers the allocation lines of
                    // the voucher's accounts into #bill, then copies their VPENDINGBILL rows into
                    // #FastVPENDINGBILL, so the selects below join only those rows.
                    string queryTemp = 
                        @"
            IF OBJECT_ID('tempdb.dbo.#bill', 'U') IS NOT NULL   DROP TABLE #bill 
            IF OBJECT_ID('tempdb.dbo.#FastVPENDINGBILL', 'U') IS NOT NULL   DROP TABLE #FastVPENDINGBILL 

             select 
            a.BILLALLOCATIONLINEID
            into #bill
            from 
            TBILLALLOCATION a, TVOUCHERDETAIL b
            where 1=1
            and a.VOUCHERDETAILID=b.VOUCHERDETAILID
            and b.VOUCHERACCOUNTID IN ( :accountid )

            select * into #FastVPENDINGBILL from VPENDINGBILL where ALLOCATIONLINEID in(select billallocationlineid from #bill)";

                    // The placeholder is filled by plain text substitution of the built id list,
                    // not by a query parameter.
                    queryTemp = queryTemp.Replace(":accountid", ACId.ToString());

                    // Must run before both selects, which join #FastVPENDINGBILL; a # temp table
                    // is visible only in the session that created it, and the selects below use
                    // the same-session call.
                    GenericLazy.ExceuteQuery(queryTemp, LoginDTO);


                    // Inner joins to route, employee, price category and currency drop any bill
                    // line without matching rows there, and only lines with SUBACCOUNTID -1 are
                    // returned.
                    string query = @"SELECT 
          voucherbil2_.BILLALLOCATIONLINEID            AS BillAllocationLineId,
           account.AccountId                           as AccountId,            
           voucher0_.OUID                              as OUId,            
          voucherbil2_.DETAILNUMBER                    AS DetailNumber,
           voucherbil2_.REFERENCENUMBER                 AS VoucherReferenceNumber,
           pendingbil6_.BALANCE                         AS VoucherPendingAmount,
           voucherbil2_.FULLAMOUNT                      AS VoucherFullAmount
          FROM   TVOUCHER voucher0_,
                 TVOUCHERDETAIL voucherdet1_,
                 MACCOUNT account,
                 TBILLALLOCATION voucherbil2_,
                 MROUTE route7_,
                 MEMPLOYEE employee8_,
                 MPRICECATEGORY pricecateg9_,
                 MPRICECATEGORY pricecateg3_,
                 MEMPLOYEE employee4_,
                 MCURRENCY currency5_,
                 #FastVPENDINGBILL pendingbil6_
          WHERE  voucherbil2_.ROUTEID = route7_.ROUTEID
                 AND voucherbil2_.INCHARGEID = employee8_.EMPLOYEEID
                 AND voucherbil2_.PRICECATEGORYID = pricecateg9_.PRICECATEGORYID
                 AND 1 = 1
                 AND pendingbil6_.ALLOCATIONLINEID = voucherbil2_.BILLALLOCATIONLINEID
                 AND voucherbil2_.VOUCHERDETAILID = voucherdet1_.VOUCHERDETAILID
                 AND voucherdet1_.VOUCHERID = voucher0_.VOUCHERID
                 AND voucherbil2_.PRICECATEGORYID = pricecateg3_.PRICECATEGORYID
                 AND voucherbil2_.INCHARGEID = employee4_.EMPLOYEEID
                 AND voucherbil2_.CURRENCYID = currency5_.CURRENCYID
                 AND voucherdet1_.VOUCHERACCOUNTID=account.AccountId
                 AND ( voucherdet1_.VOUCHERACCOUNTID IN ( :accountid ) )
                 AND ( voucherdet1_.SUBACCOUNTID IN ( -1 ) )
                 AND ( voucher0_.OUID IN ( :ouid ) )
";

                    // Keeps only negative balances; together with the >0 filter below,
                    // zero-balance bills are never fetched.
                    query += "\r\n   AND pendingbil6_.BALANCE <0";
                    query = query.Replace(":ouid", OUId.ToString());
                    query = query.Replace(":accountid", ACId.ToString());
                    // Runs in the same session as the temp-table batch so #FastVPENDINGBILL can be
                    // read.
                    debitOPBalanceListAgainstRef = GenericLazy.ExceuteSelectQuerySameSession<VoucherBillAllocationThroughCSVDTO>(query, LoginDTO, -1).ToList();


                    // Same select as above, filtered below to positive balances for details whose
                    // type is not 0.
                    string query1 = @"SELECT 
          voucherbil2_.BILLALLOCATIONLINEID            AS BillAllocationLineId,
           account.AccountId                           as AccountId,            
           voucher0_.OUID                              as OUId,            
          voucherbil2_.DETAILNUMBER                    AS DetailNumber,
           voucherbil2_.REFERENCENUMBER                 AS VoucherReferenceNumber,
           pendingbil6_.BALANCE                         AS VoucherPendingAmount,
           voucherbil2_.FULLAMOUNT                      AS VoucherFullAmount
          FROM   TVOUCHER voucher0_,
                 TVOUCHERDETAIL voucherdet1_,
                 MACCOUNT account,
                 TBILLALLOCATION voucherbil2_,
                 MROUTE route7_,
                 MEMPLOYEE employee8_,
                 MPRICECATEGORY pricecateg9_,
                 MPRICECATEGORY pricecateg3_,
                 MEMPLOYEE employee4_,
                 MCURRENCY currency5_,
                 #FastVPENDINGBILL pendingbil6_
          WHERE  voucherbil2_.ROUTEID = route7_.ROUTEID
                 AND voucherbil2_.INCHARGEID = employee8_.EMPLOYEEID
                 AND voucherbil2_.PRICECATEGORYID = pricecateg9_.PRICECATEGORYID
                 AND 1 = 1
                 AND pendingbil6_.ALLOCATIONLINEID = voucherbil2_.BILLALLOCATIONLINEID
                 AND voucherbil2_.VOUCHERDETAILID = voucherdet1_.VOUCHERDETAILID
                 AND voucherdet1_.VOUCHERID = voucher0_.VOUCHERID
                 AND voucherbil2_.PRICECATEGORYID = pricecateg3_.PRICECATEGORYID
                 AND voucherbil2_.INCHARGEID = employee4_.EMPLOYEEID
                 AND voucherbil2_.CURRENCYID = currency5_.CURRENCYID
                 AND voucherdet1_.VOUCHERACCOUNTID=account.AccountId
                 AND ( voucherdet1_.VOUCHERACCOUNTID IN ( :accountid ) )
                 AND ( voucherdet1_.SUBACCOUNTID IN ( -1 ) )
                 AND ( voucher0_.OUID IN ( :ouid ) )
";

                    query1 += "\r\n   AND pendingbil6_.BALANCE >0";
                    query1 = query1.Replace(":ouid", OUId.ToString());
                    query1 = query1.Replace(":accountid", ACId.ToString());
                    creditOPBalanceListAgainstRef = GenericLazy.ExceuteSelectQuerySameSession<VoucherBillAllocationThroughCSVDTO>(query1, LoginDTO, -1).ToList();   


                }
                else
                {
                    // Same select as the SQL Server one, but it joins the VPENDINGBILL view
                    // instead of the temp table, so no earlier batch is needed.
                    string query = "SELECT \r\n          voucherbil2_.BILLALLOCATIONLINEID            AS BillAllocationLineId,\r\n           account.AccountId                           as AccountId,            \r\n           voucher0_.OUID                              as OUId,            \r\n          voucherbil2_.DETAILNUMBER                    AS DetailNumber,\r\n           voucherbil2_.REFERENCENUMBER                 AS VoucherReferenceNumber,\r\n           pendingbil6_.BALANCE                         AS VoucherPendingAmount,\r\n           voucherbil2_.FULLAMOUNT                      AS VoucherFullAmount\r\n          FROM   TVOUCHER voucher0_,\r\n                 TVOUCHERDETAIL voucherdet1_,\r\n                 MACCOUNT account,\r\n                 TBILLALLOCATION voucherbil2_,\r\n                 MROUTE route7_,\r\n                 MEMPLOYEE employee8_,\r\n                 MPRICECATEGORY pricecateg9_,\r\n                 MPRICECATEGORY pricecateg3_,\r\n                 MEMPLOYEE employee4_,\r\n                 MCURRENCY currency5_,\r\n                 VPENDINGBILL pendingbil6_\r\n          WHERE  voucherbil2_.ROUTEID = route7_.ROUTEID\r\n                 AND voucherbil2_.INCHARGEID = employee8_.EMPLOYEEID\r\n                 AND voucherbil2_.PRICECATEGORYID = pricecateg9_.PRICECATEGORYID\r\n                 AND 1 = 1\r\n                 AND pendingbil6_.ALLOCATIONLINEID = voucherbil2_.BILLALLOCATIONLINEID\r\n                 AND voucherbil2_.VOUCHERDETAILID = voucherdet1_.VOUCHERDETAILID\r\n                 AND voucherdet1_.VOUCHERID = voucher0_.VOUCHERID\r\n                 AND voucherbil2_.PRICECATEGORYID = pricecateg3_.PRICECATEGORYID\r\n                 AND voucherbil2_.INCHARGEID = employee4_.EMPLOYEEID\r\n                 AND voucherbil2_.CURRENCYID = currency5_.CURRENCYID\r\n                 AND voucherdet1_.VOUCHERACCOUNTID=account.AccountId\r\n                 AND ( voucherdet1_.VOUCHERACCOUNTID IN ( :accountid ) )\r\n                 AND ( voucherdet1_.SUBACCOUNTID IN ( -1 ) )\r\n                 AND ( voucher0_.OUID IN ( :ouid ) )\r\n";

                    query += "\r\n   AND pendingbil6_.BALANCE <0";
                    query = query.Replace(":ouid", OUId.ToString());
                    query = query.Replace(":accountid", ACId.ToString());
                    // A plain select call is enough here because no temp table has to be shared
                    // between statements.
                    debitOPBalanceListAgainstRef = GenericLazy.ExceuteSelectQuery<VoucherBillAllocationThroughCSVDTO>(query, LoginDTO).ToList();
                    string query1 = "SELECT \r\n          voucherbil2_.BILLALLOCATIONLINEID            AS BillAllocationLineId,\r\n           account.AccountId                           as AccountId,            \r\n           voucher0_.OUID                              as OUId,            \r\n          voucherbil2_.DETAILNUMBER                    AS DetailNumber,\r\n           voucherbil2_.REFERENCENUMBER                 AS VoucherReferenceNumber,\r\n           pendingbil6_.BALANCE                         AS VoucherPendingAmount,\r\n           voucherbil2_.FULLAMOUNT                      AS VoucherFullAmount\r\n          FROM   TVOUCHER voucher0_,\r\n                 TVOUCHERDETAIL voucherdet1_,\r\n                 MACCOUNT account,\r\n                 TBILLALLOCATION voucherbil2_,\r\n                 MROUTE route7_,\r\n                 MEMPLOYEE employee8_,\r\n                 MPRICECATEGORY pricecateg9_,\r\n                 MPRICECATEGORY pricecateg3_,\r\n                 MEMPLOYEE employee4_,\r\n                 MCURRENCY currency5_,\r\n                 VPENDINGBILL pendingbil6_\r\n          WHERE  voucherbil2_.ROUTEID = route7_.ROUTEID\r\n                 AND voucherbil2_.INCHARGEID = employee8_.EMPLOYEEID\r\n                 AND voucherbil2_.PRICECATEGORYID = pricecateg9_.PRICECATEGORYID\r\n                 AND 1 = 1\r\n                 AND pendingbil6_.ALLOCATIONLINEID = voucherbil2_.BILLALLOCATIONLINEID\r\n                 AND voucherbil2_.VOUCHERDETAILID = voucherdet1_.VOUCHERDETAILID\r\n                 AND voucherdet1_.VOUCHERID = voucher0_.VOUCHERID\r\n                 AND voucherbil2_.PRICECATEGORYID = pricecateg3_.PRICECATEGORYID\r\n                 AND voucherbil2_.INCHARGEID = employee4_.EMPLOYEEID\r\n                 AND voucherbil2_.CURRENCYID = currency5_.CURRENCYID\r\n                 AND voucherdet1_.VOUCHERACCOUNTID=account.AccountId\r\n                 AND ( voucherdet1_.VOUCHERACCOUNTID IN ( :accountid ) )\r\n                 AND ( voucherdet1_.SUBACCOUNTID IN ( -1 ) )\r\n                 AND ( voucher0_.OUID IN ( :ouid ) )\r\n";

                    // Positive balances, for details whose type is not 0.
                    query1 += "\r\n   AND pendingbil6_.BALANCE >0";
                    query1 = query1.Replace(":ouid", OUId.ToString());
                    query1 = query1.Replace(":accountid", ACId.ToString());
                    creditOPBalanceListAgainstRef = GenericLazy.ExceuteSelectQuery<VoucherBillAllocationThroughCSVDTO>(query1, LoginDTO).ToList();
                }
                decimal TempVoucherAmount = default;
                // Second pass over the details; split rows are gathered per detail and appended
                // after its allocation loop, so this pass never revisits them.
                for (int i = 0; i < VoucherDTO.VoucherDetailArray.Count; i++)
                {
                    TempVoucherAmount = Convert.ToDecimal(VoucherDTO.VoucherDetailArray[i].VoucherDetailAmount);


                    List<VoucherBillAllocationDTO> tempVoucherBillAllocationDTOList = new List<VoucherBillAllocationDTO>();
                    for (int j = 0; j < VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray.Count; j++)
                    {
                        // Only type 2 allocations are matched to bills; all others, including rows
                        // added by AutoAdustDetailWithAllocation, pass through unchanged.
                        if (VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].VoucherBillAllocationType == 2)
                        {
                            VoucherBillAllocationDTO tempVoucherBillAllocationDTO = VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j];
                            // Compared by size, so an allocation stored as -100 is handled as 100.
                            decimal AllocatedAmount = Convert.ToDecimal(Math.Abs(VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].VoucherBillAllocationAllocatedAmount));
                            string TempDetailNumber = VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].AllocationLineDetailNumber;
                            int TempAccountId = VoucherDTO.VoucherDetailArray[i].VoucherAccountId;
                            int TempOUId = VoucherDTO.OrganizationUnitId;

                            if (VoucherDTO.VoucherDetailArray[i].VoucherDetailDetailType == 0)
                            {
                                // Matches the detail number ignoring case, plus the detail's
                                // account and the voucher's unit; only the first match is used
                                // below.
                                List<VoucherBillAllocationThroughCSVDTO> tempAutoBillDTO = debitOPBalanceListAgainstRef.FindAll(AutoBillDTO => AutoBillDTO.DetailNumber.ToLower() == TempDetailNumber.ToLower() && AutoBillDTO.AccountId == TempAccountId && AutoBillDTO.OUId == TempOUId);
                                if (tempAutoBillDTO.Count > 0)
                                {
                                    // Balances in this list are negative, so their absolute value
                                    // is compared; allocated 50 against a balance of -70 fits and
                                    // only gets the line id.
                                    if (Math.Abs(tempAutoBillDTO[0].VoucherPendingAmount) >= AllocatedAmount)
                                    {
                                        VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].AllocationLineId = tempAutoBillDTO[0].BillAllocationLineId;
                                    }
                                    else
                                    {
                                        // The bill is short, so the allocation is capped at the
                                        // bill balance and the rest goes to a new on-account row.
                                        // For example, allocated 100 against a balance of -70 sets
                                        // this row to 70 and adds an on-account row of 30.
                                        VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].AllocationLineId = tempAutoBillDTO[0].BillAllocationLineId;
                                        // Stored as a positive size even if the allocation was
                                        // entered as a negative amount.
                                        VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].VoucherBillAllocationAllocatedAmount = Convert.ToDouble(Math.Abs(tempAutoBillDTO[0].VoucherPendingAmount));
                                        VoucherBillAllocationDTO tempBillAllocationDTO = new VoucherBillAllocationDTO();
                                        tempBillAllocationDTO.VoucherBillAllocationType = 0;
                                        // Reference, dates, in-charge, route and full amount are
                                        // copied from the split allocation so the new row stays
                                        // under the same reference.
                                        tempBillAllocationDTO.AllocationLineDetailNumber = tempVoucherBillAllocationDTO.AllocationLineDetailNumber;
                                        tempBillAllocationDTO.VoucherBillAllocationReferenceNumber = tempVoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber;
                                        tempBillAllocationDTO.VoucherBillAllocationDetailNumber = tempVoucherBillAllocationDTO.VoucherBillAllocationDetailNumber;
                                        tempBillAllocationDTO.AllocationLineId = -1;
                                        tempBillAllocationDTO.VoucherBillAllocationDetailDate = tempVoucherBillAllocationDTO.VoucherBillAllocationDetailDate;
                                        tempBillAllocationDTO.VoucherBillAllocationReferenceDate = tempVoucherBillAllocationDTO.VoucherBillAllocationReferenceDate;
                                        tempBillAllocationDTO.VoucherBillAllocationDueDate = tempVoucherBillAllocationDTO.VoucherBillAllocationDueDate;
                                        tempBillAllocationDTO.VoucherBillAllocationPlanDate = tempVoucherBillAllocationDTO.VoucherBillAllocationPlanDate;
                                        tempBillAllocationDTO.InChargeId = tempVoucherBillAllocationDTO.InChargeId;
                                        tempBillAllocationDTO.RouteId = tempVoucherBillAllocationDTO.RouteId;
                                        tempBillAllocationDTO.VoucherBillAllocationFullAmount = tempVoucherBillAllocationDTO.VoucherBillAllocationFullAmount;
                                        tempBillAllocationDTO.VoucherBillAllocationAllocatedAmount = Convert.ToDouble(AllocatedAmount - Math.Abs(tempAutoBillDTO[0].VoucherPendingAmount));
                                        tempVoucherBillAllocationDTOList.Add(tempBillAllocationDTO);
                                    }
                                }
                                else
                                {
                                    // No open debit bill under this detail number, so the
                                    // allocation becomes type 0 and keeps its amount.
                                    VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].VoucherBillAllocationType = 0;
                                }
                            }
                            else
                            {

                                // Positive-balance bills, matched the same way, for every detail
                                // type other than 0.
                                List<VoucherBillAllocationThroughCSVDTO> tempAutoBillDTO = creditOPBalanceListAgainstRef.FindAll(AutoBillDTO => AutoBillDTO.DetailNumber.ToLower() == TempDetailNumber.ToLower() && AutoBillDTO.AccountId == TempAccountId && AutoBillDTO.OUId == TempOUId);
                                if (tempAutoBillDTO.Count > 0)
                                {
                                    // Example: allocated -50 has size 50; a balance of 70 covers
                                    // it, so only the line id is set.
                                    if (tempAutoBillDTO[0].VoucherPendingAmount >= AllocatedAmount)
                                    {
                                        VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].AllocationLineId = tempAutoBillDTO[0].BillAllocationLineId;
                                    }
                                    else
                                    {
                                        VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].AllocationLineId = tempAutoBillDTO[0].BillAllocationLineId;
                                        // The capped amount is stored negated, so allocated -100
                                        // against a balance of 70 becomes -70.
                                        VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].VoucherBillAllocationAllocatedAmount = Convert.ToDouble(tempAutoBillDTO[0].VoucherPendingAmount) * (-1);
                                        VoucherBillAllocationDTO tempBillAllocationDTO = new VoucherBillAllocationDTO();
                                        tempBillAllocationDTO.VoucherBillAllocationType = 0;
                                        tempBillAllocationDTO.AllocationLineDetailNumber = tempVoucherBillAllocationDTO.AllocationLineDetailNumber;
                                        tempBillAllocationDTO.VoucherBillAllocationReferenceNumber = tempVoucherBillAllocationDTO.VoucherBillAllocationReferenceNumber;
                                        tempBillAllocationDTO.VoucherBillAllocationDetailNumber = tempVoucherBillAllocationDTO.VoucherBillAllocationDetailNumber;
                                        tempBillAllocationDTO.AllocationLineId = -1;
                                        tempBillAllocationDTO.VoucherBillAllocationDetailDate = tempVoucherBillAllocationDTO.VoucherBillAllocationDetailDate;
                                        tempBillAllocationDTO.VoucherBillAllocationReferenceDate = tempVoucherBillAllocationDTO.VoucherBillAllocationReferenceDate;
                                        tempBillAllocationDTO.VoucherBillAllocationDueDate = tempVoucherBillAllocationDTO.VoucherBillAllocationDueDate;
                                        tempBillAllocationDTO.VoucherBillAllocationPlanDate = tempVoucherBillAllocationDTO.VoucherBillAllocationPlanDate;
                                        tempBillAllocationDTO.InChargeId = tempVoucherBillAllocationDTO.InChargeId;
                                        tempBillAllocationDTO.RouteId = tempVoucherBillAllocationDTO.RouteId;
                                        tempBillAllocationDTO.VoucherBillAllocationFullAmount = tempVoucherBillAllocationDTO.VoucherBillAllocationFullAmount;
                                        // The excess is negated as well: -(100 - 70) gives -30, so
                                        // the two rows still total -100.
                                        tempBillAllocationDTO.VoucherBillAllocationAllocatedAmount = Convert.ToDouble(AllocatedAmount - tempAutoBillDTO[0].VoucherPendingAmount) * (-1);
                                        tempVoucherBillAllocationDTOList.Add(tempBillAllocationDTO);
                                    }
                                }
                                else
                                {
                                    // No open credit bill matched, so the row becomes type 0 with
                                    // its amount unchanged.
                                    VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray[j].VoucherBillAllocationType = 0;
                                }
                            }
                        }

                    }









                    // Split rows join the detail only here, after every allocation of that detail
                    // has been checked.
                    if (tempVoucherBillAllocationDTOList.Count > 0)
                    {

                        for (int j = 0; j < tempVoucherBillAllocationDTOList.Count; j++)
                        {
                            VoucherDTO.VoucherDetailArray[i].VoucherBillAllocationArray.Add(tempVoucherBillAllocationDTOList[j]);
                        }
                    }
                }








                // Returns the same VoucherDTO that was passed in, now modified in place.
                return VoucherDTO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
