/*
 * Two select-list queries are declared, one for machines and one for machine types. Each takes
 * criteria and login and returns a string.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Machine;

namespace Evrenia.MMBLL.Machine
{
    public interface IMachineBLL
    {
        string GetSelectListMachine(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        string GetSelectListMachineType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
