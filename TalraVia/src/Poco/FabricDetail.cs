/*
 * Links a Fabric to one sub-fabric at a given serial number, which lets a fabric list other
 * fabrics as its parts. Both ends are Fabric references, and the properties only store them.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using PayrollPoco = Evrenia.PayrollDAL.Poco;

    public class FabricDetail
    {
        private int id;
        private Fabric fabric;
        private short slno;
        /// <summary>
        /// SubFabric may be null or any Fabric, including the same instance held in Fabric; no
        /// check here rules that out.
        /// </summary>
        private Fabric subfabric;

        public virtual int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public virtual Fabric Fabric
        {
            get
            {
                return fabric;
            }
            set
            {
                fabric = value;
            }
        }

        public virtual short SlNo
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }

        public virtual Fabric SubFabric
        {
            get
            {
                return subfabric;
            }
            set
            {
                subfabric = value;
            }
        }
    }
}
