/*
 * Holds the one query that sums up machines by type for production planning.
 */
using System.Linq;

namespace TalraVia.Query.MM
{
    public class MachineTypeQueryBuilder
    {
        public MachineTypeQueryBuilder()
        {
        }
        #region Select Statements

        #region ProductionPlan

        /// <summary>
        /// Counts machines of one process and work center per type and per capacity setting,
        /// because Capacity, MinCapacity, MaxCapacity and LotPerDay are grouped too. Example: three
        /// machines of one type, one with a different capacity, give two rows, counted 2 and 1.
        /// </summary>
        public const string GET_MACHINETYPE_DETAILS_FOR_PRODUCTIONPLAN = @"Select distinct 
                count(*) as MachineNoOfMachines,machinetype.Id as MachineTypeId, machinetype.Code as MachineTypeCode, 
                machinetype.Name as MachineTypeName, machine.Capacity as MachineCapacity,machine.MinCapacity as MachineMinCapacity,
                machine.MaxCapacity as MachineMaxCapacity,machine.LotPerDay as MachineLotPerDay 
                from
                Machine machine,MachineType machinetype 
                where   1=1  
                and machine.MachineType.Id = machinetype.Id 
                and machine.Process.Id=:processid 
                and machine.WorkCenter.Id=:workcenterid 
                group by 
                machinetype.Id , machinetype.Code , 
                machinetype.Name , machine.Capacity ,machine.MinCapacity ,
                machine.MaxCapacity ,machine.LotPerDay   
";

        #endregion

        #endregion
    }
}
