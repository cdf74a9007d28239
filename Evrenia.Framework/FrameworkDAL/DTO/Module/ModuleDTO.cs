namespace Evrenia.FrameworkDAL.DTO.Module
{
    /// <summary>
    /// A module of the ERP (MMODULE) as list rows carry it.
    /// </summary>
    public class ModuleDTO
    {
        public int ModuleId { get; set; }
        public string ModuleCode { get; set; }
        public string ModuleName { get; set; }
    }
}
