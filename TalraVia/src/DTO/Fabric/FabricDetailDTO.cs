/*
 * Links a fabric to a sub-fabric at a serial position, carrying each side as an id and a name;
 * FabricDTO holds a list of these in FabricDetailArray.
 */
namespace TalraVia.DTO.Fabric
{
    public class FabricDetailDTO
    {
        private int fabricdetailid;
        private int fabricid;
        private string fabricname;
        private short fabricdetailslno;
        /// <summary>
        /// The sub-fabric id and name are stored separately, so changing SubFabricId leaves
        /// SubFabricName as it was until it is set too.
        /// </summary>
        private int subfabricid;
        private string subfabricname;




        public int FabricDetailId
        {
            get { return fabricdetailid; }
            set { fabricdetailid = value; }
        }
        public int FabricId
        {
            get { return fabricid; }
            set { fabricid = value; }
        }
        public string FabricName
        {
            get { return fabricname; }
            set { fabricname = value; }
        }

        public short FabricDetailSlNo
        {
            get { return fabricdetailslno; }
            set { fabricdetailslno = value; }
        }

        public int SubFabricId
        {
            get { return subfabricid; }
            set { subfabricid = value; }
        }

        public string SubFabricName
        {
            get { return subfabricname; }
            set { subfabricname = value; }
        }
    }
}
