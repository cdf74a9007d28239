/*
 * Carries one operating unit's id, code and two name forms as plain get/set properties over
 * private fields, with no logic; the strings stay null and the id 0 until set.
 */
#region Using Directives


using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;

#endregion

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Operating unit identity with both full and short names.
    /// </summary>
    public class MMHeadOUDTO
    {
        private int ouid;
        private string oucode;
        private string ouname;
        private string oushortname;

        public int OUId { get => ouid; set => ouid = value; }
        public string OUCode { get => oucode; set => oucode = value; }
        public string OUName { get => ouname; set => ouname = value; }
        public string OUShortName { get => oushortname; set => oushortname = value; }
    }
}
