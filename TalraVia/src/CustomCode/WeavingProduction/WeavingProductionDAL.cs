/*
 * Builds the SQL that removes one weaving production's worker, stoppage and detail rows, and reads
 * the highest final reading recorded for a machine. The delete method only assembles a batch of
 * three DELETE statements and returns it for the caller to run. The reading query is an entity
 * query over WeavingProductionDetail: its named parameter is filled in by ChangedByNamedParam, and
 * the result is fetched through the generic NHibernate layer.
 */
using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.WeavingProduction;
namespace TalraVia.CustomCode.WeavingProduction
{
    public class WeavingProductionDAL : IWeavingProductionDAL
    {

        /// <summary>
        /// Returns the batch as text and does not run it; nothing here opens a connection or a
        /// transaction, so the caller executes it.
        /// </summary>
        public string DeleteWeavingProductionDetails(int WeavingProductionId)
        {
            try
            {

                string rtnQry = "";
                // With WeavingProductionId 42 this gives "DELETE FROM TWEAVINGWORKER WHERE
                // WEAVINGDETAILID IN(SELECT DISTINCT WEAVINGDETAILID FROM TWEAVINGDETAIL WHERE
                // WEAVINGID='42') ". The next statement is appended right after it, and only a
                // trailing space separates the two.
                rtnQry = "DELETE FROM TWEAVINGWORKER WHERE WEAVINGDETAILID IN(SELECT DISTINCT WEAVINGDETAILID FROM TWEAVINGDETAIL WHERE WEAVINGID='" +WeavingProductionId.ToString()+ "') ";
                rtnQry = rtnQry + "DELETE FROM TWEAVINGSTOPPAGE WHERE WEAVINGDETAILID IN(SELECT DISTINCT WEAVINGDETAILID FROM TWEAVINGDETAIL WHERE WEAVINGID='" + WeavingProductionId.ToString() + "') ";  
				// Detail rows go last because the two statements above find their child rows
				// through TWEAVINGDETAIL. If the details were removed first, those subqueries
				// would match nothing and the worker and stoppage rows would remain.
				rtnQry = rtnQry + "DELETE FROM TWEAVINGDETAIL WHERE WEAVINGID='" + WeavingProductionId.ToString() + "' ";
              
                return rtnQry;
                 
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

        }

		public List<WeavingReadingDTO> GetReadingForWeavingProduction(int MachineId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL Generic = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunction=new CommonFunctionFrameDAL();
            try
            {
				string DaqQuery;
				DaqQuery = "";
				DaqQuery = @"Select 
             MAX(weavingproductiondetail.FinalReading) as FinalReading 
       from 
       WeavingProductionDetail weavingproductiondetail 
       where 
          weavingproductiondetail.Machine.Id=:machineid
";
                string[] Param = new string[] {"machineid" };
                object[] Value = new object[] {MachineId};
				// Param and Value are paired by index, so "machineid" takes MachineId; the two
				// arrays must stay the same length and order.
				DaqQuery=CommonFunction.ChangedByNamedParam(DaqQuery,Param,Value);
				
				return Generic.GetDistinctFieldsFromEachTableQuery<WeavingReadingDTO>((DaqQuery),LoginDTO,-1,-1,null);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                Generic = null;
                CommonFunction = null;
            }
        }

    }
}
