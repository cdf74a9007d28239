namespace Evrenia.FrameworkDAL.DTO.UOM
{
    /// <summary>
    /// A unit of measure (MUOM) as a list row.
    /// </summary>
    public class UOMDTO
    {
        public int UOMId { get; set; }
        public string UOMCode { get; set; }
        public string UOMName { get; set; }
    }
}
