using System;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WeavingStoppage" />.
    /// </summary>
    [Serializable]
    public class WeavingStoppage 
    {
        /// <summary>
        /// One stoppage row under a weaving detail line; WeavingDetail is the back link.
        /// </summary>
        private int id;

        private TalraVia.Poco.WeavingProductionDetail weavingdetail;

        private Int16 slno;

        private Evrenia.AdminDAL.Poco.Reason reason;

        /// <summary>
        /// Minutes and counts are Int16, so each row holds at most 32767.
        /// </summary>
        private Int16 stoppageminutes;

        /// <summary>
        /// Warp and weft counts are kept apart, and each feeds its own total on the detail line.
        /// </summary>
        private Int16 numberofwarpstoppage;

        private Int16 numberofweftstoppage;

        private String stoppageremarks;

        public WeavingStoppage() { }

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
        /// Gets or sets the Reason.
        /// </summary>
        public virtual Evrenia.AdminDAL.Poco.Reason Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        /// <summary>
        /// Gets or sets the StoppageMinutes.
        /// </summary>
        public virtual Int16 StoppageMinutes
        {
            get { return stoppageminutes; }
            set { stoppageminutes = value; }
        }

        /// <summary>
        /// Gets or sets the NumberOfWarpStoppage.
        /// </summary>
        public virtual Int16 NumberOfWarpStoppage
        {
            get { return numberofwarpstoppage; }
            set { numberofwarpstoppage = value; }
        }

        /// <summary>
        /// Gets or sets the NumberOfWeftStoppage.
        /// </summary>
        public virtual Int16 NumberOfWeftStoppage
        {
            get { return numberofweftstoppage; }
            set { numberofweftstoppage = value; }
        }

        /// <summary>
        /// Gets or sets the StoppageRemarks.
        /// </summary>
        public virtual String StoppageRemarks
        {
            get { return stoppageremarks; }
            set { stoppageremarks = value; }
        }
    }
}
