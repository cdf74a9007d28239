/*
 * Duty table upkeep: save returning an int, delete by id returning a bool, and list and single
 * fetch returning strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.DutyTable;

namespace Evrenia.MMBLL.DutyTable
{
    public interface IDutyTableBLL
    {
        int SaveDutyTable(DutyTableDTO DutyTableDTO, LoginDTO LoginDTO);//New
        bool DeleteDutyTable(int DutyTableId, LoginDTO LoginDTO);//New
        string GetSelectListDutyTable(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string GetDutyTable(int DutyTableId, LoginDTO LoginDTO);//New
    }
}
