/*
 * Builds SQL command text for deleting and updating rows of TALLOCATION and returns it as a string
 * without running it, so the caller must execute it. Rows are matched by transaction type, header
 * type and id, and object type and id. Each update method returns two UPDATE statements joined
 * into one batch. Quantity is formatted with the invariant culture, so the decimal separator is
 * always a dot.
 */
using System;
using System.Globalization;
using Evrenia.FrameworkDAL;

namespace TalraVia.CustomCode.Allocation
{
    public partial class AllocationDAL : IAllocationDAL
    {
        /// <summary>
        /// Removes every allocation row under one header for one transaction type, whatever the
        /// object.
        /// </summary>
        public string DeleteAllocationDetails(int BizTransactionTypeId, int ObjectHeaderTypeId,
            int ObjectHeaderId)
        {

            try
            {
                return " DELETE FROM TALLOCATION where BIZTRANSACTIONTYPEID=" + BizTransactionTypeId + " and OBJECTHEADERTYPEID=" + ObjectHeaderTypeId + " and OBJECTHEADERID=" + ObjectHeaderId + " ";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Matches on object type and id alone, so it removes that object's rows under every header
        /// and transaction type.
        /// </summary>
        public string DeleteProductionPlanWithAllocation( int ObjectTypeId,
            int ObjectId)
        {

            try
            {
                return " DELETE FROM TALLOCATION where  OBJECTTYPEID=" + ObjectTypeId + " and OBJECTID=" + ObjectId + " ";

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string UpdateAllocationQuantity(int BizTransactionTypeId, int ObjectHeaderTypeId,
            int ObjectHeaderId, int ObjectTypeId ,int ObjectId, double Quantity)
        {
            try
            {
                // ALLOCATIONTYPE 0 rows get Quantity as given. For example, 2.5 yields "QUANTITY =
                // 2.5".
                string strSelectQuery = " UPDATE TALLOCATION SET QUANTITY = " + Quantity.ToString(CultureInfo.InvariantCulture) + "  where BIZTRANSACTIONTYPEID=" + BizTransactionTypeId + " and OBJECTHEADERTYPEID=" + ObjectHeaderTypeId + " and OBJECTHEADERID=" + ObjectHeaderId + " and OBJECTTYPEID=" + ObjectTypeId + "  and OBJECTID=" + ObjectId + " and ALLOCATIONTYPE=0 ";
                
                // ALLOCATIONTYPE 1 rows get the negated value, computed by the database. For
                // example, 2.5 yields "2.5 *-1", which is -2.5. The two statements are separated
                // only by whitespace, with no semicolon.
                strSelectQuery = strSelectQuery + " UPDATE TALLOCATION SET QUANTITY = " + Quantity.ToString(CultureInfo.InvariantCulture) + " *-1  where BIZTRANSACTIONTYPEID=" + BizTransactionTypeId + " and OBJECTHEADERTYPEID=" + ObjectHeaderTypeId + " and OBJECTHEADERID=" + ObjectHeaderId + " and OBJECTTYPEID=" + ObjectTypeId + "  and OBJECTID=" + ObjectId + " and ALLOCATIONTYPE=1";
               
                return strSelectQuery;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The WHERE clause matches on OldBizTransactionTypeId, and the same statement moves the
        /// matched rows to NewBizTransactionTypeId while it sets the quantity.
        /// </summary>
        public string UpdateAllocationQuantityNew(int NewBizTransactionTypeId, int OldBizTransactionTypeId, int ObjectHeaderTypeId, 
            int ObjectHeaderId, int ObjectTypeId, int ObjectId, double Quantity)
        {
            try
            {
                string strSelectQuery = " UPDATE TALLOCATION SET BIZTRANSACTIONTYPEID=" + NewBizTransactionTypeId + ", QUANTITY = " + Quantity.ToString(CultureInfo.InvariantCulture) + "  where BIZTRANSACTIONTYPEID=" + OldBizTransactionTypeId + " and OBJECTHEADERTYPEID=" + ObjectHeaderTypeId + " and OBJECTHEADERID=" + ObjectHeaderId + " and OBJECTTYPEID=" + ObjectTypeId + "  and OBJECTID=" + ObjectId + " and ALLOCATIONTYPE=0 ";

                // This statement begins directly after the trailing space of the first one. As in
                // UpdateAllocationQuantity, ALLOCATIONTYPE 1 rows receive the negated quantity.
                strSelectQuery = strSelectQuery + "UPDATE TALLOCATION SET BIZTRANSACTIONTYPEID=" + NewBizTransactionTypeId + ",QUANTITY = " + Quantity.ToString(CultureInfo.InvariantCulture) + " *-1  where BIZTRANSACTIONTYPEID=" + OldBizTransactionTypeId + " and OBJECTHEADERTYPEID=" + ObjectHeaderTypeId + " and OBJECTHEADERID=" + ObjectHeaderId + " and OBJECTTYPEID=" + ObjectTypeId + "  and OBJECTID=" + ObjectId + " and ALLOCATIONTYPE=1";
                
                return strSelectQuery;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
     }
}
