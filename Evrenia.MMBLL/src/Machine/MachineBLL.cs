/*
 * Builds JSON picklists of machines and of machine types for selection lists. Each method creates
 * its own DAL helpers, loads only the Id, Code and Name fields of the entity filtered by the
 * caller's criteria and login, converts the entities to picklist DTOs and serializes them to a
 * JSON string. No state is shared between calls, so the methods can be called in any order.
 */
#region Namespaces
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Machine;
using TalraVia.Poco;
#endregion
namespace Evrenia.MMBLL.Machine
{
    /// <summary>
    /// Holds no fields; every call builds and drops its own helpers.
    /// </summary>
    public class MachineBLL : IMachineBLL
    {
        /// <summary>
        /// Gets the select list machine.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        public string GetSelectListMachine(CriteriaDTO CriteriaDTO,
                                            LoginDTO LoginDTO)
        {
            //declarations
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            // Used for both the entity-to-DTO conversion and the JSON serialization.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IEnumerable<MachinePicklistDTO> MachinePicklistDTO = null;
            try
            {
                //Creating Specific Field object of list type to hold the data
                var MachineList = new List<TalraVia.Poco.Machine>();
                // Only the listed fields are requested, so the picklist conversion should rely on
                // nothing but Id, Code and Name.
                MachineList = (GenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Machine>("Id,Code,Name",
            -1,
            -1,
            LoginDTO, CriteriaDTO));

                // Machines go through the picklist conversion, which yields an IEnumerable, while
                // machine types below use the DTO-list conversion, which yields a List.
                MachinePicklistDTO = CommonFunctionDAL.GenericConversionPocoListToPicklist<MachinePicklistDTO>
                                                                    (MachineList);

                // The JSON string is built here, before the finally block runs, so clearing the
                // local afterwards does not affect the returned value.
                return CommonFunctionDAL.SerializeJson<IEnumerable<MachinePicklistDTO>>(MachinePicklistDTO);
            }
            catch (Exception)
            {
                // A bare throw passes the original exception on with its stack trace intact.
                throw;
            }
            finally
            {
                // Setting these locals to null only drops references and runs on both success and
                // failure.
                GenericDAL = null;
                CommonFunctionDAL = null;
                MachinePicklistDTO = null;
            }
        }
        /// <summary>
        /// Gets the select list machine type.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        public string GetSelectListMachineType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            //declarations
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            // Used for both the entity-to-DTO conversion and the JSON serialization.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                var MachineTypePicklist = new List<MachineTypePicklistDTO>();
                //Creating Specific Field object of list type to hold the data
                var MachineTypeList = new List<TalraVia.Poco.MachineType>();

                // Loads machine types with the same field list and criteria handling as the
                // machine picklist.
                MachineTypeList = (GenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.MachineType>("Id,Code,Name",
            -1,
            -1,
            LoginDTO, CriteriaDTO));

                // The DTO-list conversion returns a List, so the serializer below is typed on List
                // rather than IEnumerable.
                MachineTypePicklist = CommonFunctionDAL.GenericConversionPocoListToDToList<MachineTypePicklistDTO>
                                                                    (MachineTypeList);

                return CommonFunctionDAL.SerializeJson<List<MachineTypePicklistDTO>>(MachineTypePicklist);
            }
            catch (Exception)
            {
                // The exception is passed on unchanged with its original stack trace.
                throw;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
            }
        }
    }
}
