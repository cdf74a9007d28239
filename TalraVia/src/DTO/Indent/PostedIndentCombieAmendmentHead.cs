using System.Collections.Generic;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Posted indent heads read for a work order amendment load.
    /// </summary>
    public class PostedIndentCombieAmendmentHead
    {
        public List<IndentForAmendmentDTO> IndentForAmendmentDTOs { get; set; }
    }
}
