/*
 * Declares a delete of a process type's details that needs the login and returns a bool.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;

namespace TalraVia.CustomCode.Process
{
    public interface IProcessTypeDAL
    {
        bool DeleteProcessTypeDetail(int ProcessTypeId, LoginDTO LoginDTO);
    }
}
