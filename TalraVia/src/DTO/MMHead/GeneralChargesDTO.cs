namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// A general charge gathered for a document head while charges are attached to it.
    /// </summary>
    public class GeneralChargesDTO
    {
    }
}
