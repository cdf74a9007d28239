/*
 * Holds only a document id, exposed through a get/set property that reads 0 when unset.
 */
#region Using Directives


using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;

#endregion

namespace TalraVia.DTO.MMHead
{ 
    public class MMHeadPreviousDTO
    {
        int documentid;

        public int DocumentId { get => documentid; set => documentid = value; }
    }
}
