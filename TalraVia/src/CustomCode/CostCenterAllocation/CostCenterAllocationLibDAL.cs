/*
 * Builds the text of a DELETE statement that removes cost-center allocation rows matching a header
 * type, header id, object type and object id. The statement is returned to the caller without
 * being executed.
 */
using System;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.CostCenterAllocation
{
    public class CostCenterAllocationLibDAL : ICostCenterAllocationLibDAL
    {
        public string DeleteCostCenterAllocation(int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId)
        {
            try
            {
                string sql;

                // Each integer is concatenated as a quoted literal. For example, the ids 3, 10, 5,
                // 42 give "... where OBJECTHEADERTYPEID='3' AND OBJECTHEADERID='10' AND
                // OBJECTTYPEID='5' AND OBJECTID='42'".
                sql = "DELETE FROM TCOSTCENTERALLOCATION where OBJECTHEADERTYPEID='" + ObjectHeaderTypeId + "' AND OBJECTHEADERID='" + ObjectHeaderId + "' AND OBJECTTYPEID='" + ObjectTypeId + "' AND OBJECTID='" + ObjectId + "'";

                return sql;
            }
            catch (Exception appException)
            {
                throw appException;
            }
            finally
            {
            }
        }
    }
}
