/*
 * Represents one size within a size set, with its serial number and size text, plus the parent
 * set's id, code and name stored on the row itself. Nothing here ties those parent values to an
 * actual SizeSetDTO, so they can drift apart if only one side is updated.
 */
namespace TalraVia.DTO.SizeSet
{
    public class SizeSetDetailDTO
    {
        int sizesetdetailid;
        int sizesetid;
        string sizesetcode;
        string sizesetname;
        short sizesetdetailslno;
        string sizesetdetailsize;

        public int SizeSetDetailId { get { return sizesetdetailid; } set { sizesetdetailid = value; } }
        public int SizeSetId { get { return sizesetid; } set { sizesetid = value; } }
        public string SizeSetCode { get { return sizesetcode; } set { sizesetcode = value; } }
        public string SizeSetName { get { return sizesetname; } set { sizesetname = value; } }
        public short SizeSetDetailSlno { get { return sizesetdetailslno; } set { sizesetdetailslno = value; } }
        public string SizeSetDetailSize { get { return sizesetdetailsize; } set { sizesetdetailsize = value; } }
    }
}
