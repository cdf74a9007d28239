/*
 * Declares no members, so an instance carries no data of its own.
 */
namespace TalraVia.DTO.BinUsage
{
    public class BinUsagePickListDTO
    {
    }
}
