#region Using Directives


using Brasavik.FrameworkDAL;
using Brasavik.FrameworkDAL.DTO;
using Brasavik.FrameworkDAL.BaseClasses;

#endregion

namespace TalraVia.DTO.MMHead
{ 
    /// <summary>
    /// Holds only a document id.
    /// </summary>
    public class MMHeadPreviousDTO
    {
        int documentid;

        public int DocumentId { get => documentid; set => documentid = value; }
    }
}
