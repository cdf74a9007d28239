/*
 * Declares one delete of efficiency details by id that returns a string.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.Efficiency
{
    public interface IEfficiencyDAL
    {
         string DeleteEfficiencyDetail(int EfficiencyId);

    }
}
