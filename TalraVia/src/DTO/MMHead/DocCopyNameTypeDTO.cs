/*
 * Carries one document copy's number, name and type as settable properties; the number defaults to
 * 0 and both strings to null.
 */
namespace TalraVia.DTO.MMHead
{
    public class DocCopyNameTypeDTO
    {
        private byte copynumber = 0;
        private string copyname;
        private string copytype;

        public byte CopyNumber { get { return copynumber; } set { copynumber = value; } }
        public string CopyName { get { return copyname; } set { copyname = value; } }
        public string CopyType { get { return copytype; } set { copytype = value; } }
    }
}
