/*
 * Declares a delete of duty table details by id that returns a string, and a criteria-driven load
 * of duty tariff detail rows.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.DutyTariff;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.DutyTable
{
    public interface IDutyTableDAL
    {
        string DeleteDutyTableDetail(int DutyTableId,LoginDTO LoginDTO);
        List<DutyTariffDetailsDTO> GetDutyTariffDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
