/*
 * Returns the shift picklist as JSON. The shift data access class builds picklist DTOs for the
 * given criteria and login, and the common function helper serializes that list. Exceptions are
 * rethrown, and the local references are cleared in finally.
 */
using System;
using System.Collections.Generic;
using TalraVia.CustomCode.Shift;
using TalraVia.DTO.Shift;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.Shift
{
    public class ShiftBLL : IShiftBLL
    {
        public string GetSelectListShift(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IShiftDAL IShiftDAL = new ShiftDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                List<ShiftPicklistDTO> ShiftPicklistDTO = IShiftDAL.ShiftPicklist(CriteriaDTO,LoginDTO);
                return ICommonFunctionFrameDAL.SerializeJson<List<ShiftPicklistDTO>>(ShiftPicklistDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                IShiftDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }
    }
}
