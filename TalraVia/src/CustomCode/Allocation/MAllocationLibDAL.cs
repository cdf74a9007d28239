/*
 * Produces SQL text that removes one allocation master row. The method only builds the DELETE
 * statement for the given id and leaves running it to the caller; for example, id 7 gives "DELETE
 * FROM MALLOCATION where ALLOCATIONID=7".
 */
using System;


using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Allocation;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;

namespace TalraVia.CustomCode.Allocation
{
    public class MAllocationLibDAL : IMAllocationLibDAL
      
    {
        public string DeleteFromMAllocation(int AllocationId)
        {
            try
            {
                return @" DELETE FROM MALLOCATION where ALLOCATIONID=" + AllocationId.ToString();

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }
}
