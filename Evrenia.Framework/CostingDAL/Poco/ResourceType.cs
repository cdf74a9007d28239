using System;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace Evrenia.CostingDAL.Poco
{
    /// <summary>
    /// A type of resource (machine, employee or other: ResourceNature) and the unit its capacity is counted in.
    /// </summary>
    [Serializable]
    public class ResourceType
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private byte resourcenature;
        private UOM capacityuom;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual byte ResourceNature { get { return resourcenature; } set { this.resourcenature = value; } }
        public virtual UOM CapacityUOM { get { return capacityuom; } set { this.capacityuom = value; } }

        #endregion
    }
}
