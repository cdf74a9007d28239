/*
 * Loads a fabric's construction rows through the data layer and, when any exist, hands them with
 * the order quantity to the weaving calculation, returning its string result.
 */
#region Namespaces
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Fabric;
using TalraVia.CustomCode.Fabric;
#endregion

namespace Evrenia.MMBLL.Fabric
{
    public partial class FabricBLL : IFabricBLL
    {
        public string GetFabricConstructionForWeaving(int OrderQty,int FabricId, LoginDTO LoginDTO)
        {
            IFabricDAL d = new FabricDAL();
            try
            {
                d = new FabricDAL();
                List<FabricConstructionCalculationDTO> Construction = d.GetFabricConstruction(FabricId, LoginDTO);
                // An empty list returns a plain message string instead of throwing, so callers get
                // the same return type for results and for this case.
                if (Construction.Count > 0)
                {
                    return GetFabricConstructionCalulationForWeaving(OrderQty, Construction, LoginDTO);
                }
                else
                {
                    return "Construction Fields Not Found";
                }
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
            finally
            {
                d = null;
            }
        }


    }
}
