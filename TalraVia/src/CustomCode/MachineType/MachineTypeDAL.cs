/*
 * Looks up the machine types used for one process and work center, and counts how many machines
 * share each type and capacity setting. The method builds an object query over Machine and
 * MachineType. It passes the two ids to the common-function helper as named parameters. It then
 * hands the query and the caller's login to the generic frame layer, which returns the rows.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkBLL;
using TalraVia.DTO.Machine;

namespace TalraVia.CustomCode.MachineType
{
    public class MachineTypeDAL : IMachineTypeDAL
    {
        public List<MachineDetailDTO> GetMachineDetailsForProductionPlan(int ProcessId, int WorkCenterId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string query = "";

                // The grouping covers the type and all four capacity fields, so count(*) counts
                // the machines that match on every one of them. For example, three type-5 machines
                // with capacity 100 and one type-5 machine with capacity 120 give two rows, with
                // counts 3 and 1.
                query = "Select distinct \r\n" +
                        "                count(*) as MachineNoOfMachines,machinetype.Id as MachineTypeId, machinetype.Code as MachineTypeCode, \r\n" +
                        "                machinetype.Name as MachineTypeName, machine.Capacity as MachineCapacity,machine.MinCapacity as MachineMinCapacity,\r\n" +
                        "                machine.MaxCapacity as MachineMaxCapacity,machine.LotPerDay as MachineLotPerDay \r\n" +
                        "                from\r\n" +
                        "                Machine machine,MachineType machinetype \r\n" +
                        "                where   1=1  \r\n" +
                        "                and machine.MachineType.Id = machinetype.Id \r\n" +
                        "                and machine.Process.Id=:processid \r\n" +
                        "                and machine.WorkCenter.Id=:workcenterid \r\n" +
                        "                group by \r\n" +
                        "                machinetype.Id , machinetype.Code , \r\n" +
                        "                machinetype.Name , machine.Capacity ,machine.MinCapacity ,\r\n" +
                        "                machine.MaxCapacity ,machine.LotPerDay   \r\n";

                // Names and values are paired by index, so processid takes ProcessId and
                // workcenterid takes WorkCenterId. Both arrays must keep the same order.
                string[] name = new string[] { "processid", "workcenterid" };
                object[] value = new object[] { ProcessId, WorkCenterId };
                query = commonFunctionFrameDAL.ChangedByNamedParam(query, name, value);

                return genericFrameDAL.GetDistinctFieldsFromEachTableQuery<MachineDetailDTO>(query, LoginDTO);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // This runs on both success and failure and drops the two helper references.
                genericFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }
    }
}
