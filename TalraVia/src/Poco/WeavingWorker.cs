using System;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WeavingWorker" />.
    /// </summary>
    [Serializable]
    public class WeavingWorker 
    {
        /// <summary>
        /// One worker row on a weaving detail line; the back link is WeavingDetail.
        /// </summary>
        private int id;

        private TalraVia.Poco.WeavingProductionDetail weavingdetail;

        private Int16 slno;

        private Evrenia.FrameworkDAL.Poco.User.User employee;

        /// <summary>
        /// Byte code with no check; its meaning is not defined in this class.
        /// </summary>
        private Byte shifttype;

        public WeavingWorker() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the WeavingDetail.
        /// </summary>
        public virtual TalraVia.Poco.WeavingProductionDetail WeavingDetail
        {
            get { return weavingdetail; }
            set { weavingdetail = value; }
        }

        /// <summary>
        /// Gets or sets the SlNo.
        /// </summary>
        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// Gets or sets the Employee.
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.User.User Employee
        {
            get { return employee; }
            set { employee = value; }
        }

        /// <summary>
        /// Gets or sets the ShiftType.
        /// </summary>
        public virtual Byte ShiftType
        {
            get { return shifttype; }
            set { shifttype = value; }
        }
    }
}
