using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.GenericBusinessLayer;
using TalraVia.CustomCode.CostCenterAllocation;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.Constant;
using TalraVia.Poco;
using TalraVia.DTO.CostCenterAllocation;
using Evrenia.FrameworkDAL.DTO.AutoNumber;

namespace Evrenia.MMBLL.CostCenterAllocation
{

    /// <summary>
    /// This class implements ICostCenterAllocationLib Interface's  methods.  
    /// </summary>

    public class CostCenterAllocationLib : ICostCenterAllocationLib
    {

        /// <summary>
        /// insert or update the values in the CostCenterAllocation table  for the given CostCenterAllocation object.
        /// </summary>
        /// <param name="CostCenterAllocationDTOs">It's a CostCenterAllocationObject</param>
        /// <param name="Initial_Id">It's a CostCenterAllocation Identity</param>
        /// <param name="LoginDTO">It's a Login Parameter</param>
        /// <returns>It returns  a value of type boolean</returns>
        public Boolean CostCenterAllocationSave(List<CostCenterAllocationDTO> CostCenterAllocationDTOs, int Initial_Id, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Ids for every row are reserved in one call, so the list must be complete before the
            // loop; an empty list still asks for a block of zero numbers.
            IGenericBusinessBLL GenericBll = new GenericBusinessBLL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                AutoNumberDTO AutoNumber = GenericDal.GetNumber(CostCenterAllocationDTOs.Count, "COSTCENTERALLOCATION", LoginDTO);
                HashSet<string> ClearedAllocationKeys = new HashSet<string>();

                for (int i = 0; i < CostCenterAllocationDTOs.Count; i++)
                {
                    // Ids run consecutively from the reserved start, e.g. StartNumber 500 with
                    // three rows gives 500, 501 and 502. Any id already on the DTO is overwritten.
                    CostCenterAllocationDTOs[i].CostCenterAllocationId = AutoNumber.StartNumber + i;

                    TalraVia.Poco.CostCenterAllocation CostCenterAllocationObj = new TalraVia.Poco.CostCenterAllocation();
                    CostCenterAllocationObj = CommonFunction.GenericConversionDToToPoco<TalraVia.Poco.CostCenterAllocation>(CostCenterAllocationDTOs[i]);
                    // A non-zero Initial_Id marks an edit, so the existing allocation for this
                    // header and object is deleted once, before its first new row is saved. Otherwise the old
                    // and new rows would both remain.
                    if (Initial_Id != 0 && ClearedAllocationKeys.Add(CostCenterAllocationDTOs[i].CostCenterAllocationObjectHeaderId + "|" + CostCenterAllocationDTOs[i].CostCenterAllocationObjectId))
                    {
                        ICostCenterAllocationLibDAL CostCenterAllocationDAL = new CostCenterAllocationLibDAL();
                        string Query = CostCenterAllocationDAL.DeleteCostCenterAllocation(EntityConstant.ObjectMMHead, CostCenterAllocationDTOs[i].CostCenterAllocationObjectHeaderId, EntityConstant.ObjectMMDetail, CostCenterAllocationDTOs[i].CostCenterAllocationObjectId);
                        GenericDal.ExceuteUpdateQuery(Query, LoginDTO, null);
                    }
                    GenericDal.Save<TalraVia.Poco.CostCenterAllocation>(CostCenterAllocationObj, LoginDTO, null);                                      
                }
                return true;
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method. Nothing is
                // rolled back here, because the caller owns GenericDal and its transaction.
                throw ex;
            }
          
        }

    }
}
