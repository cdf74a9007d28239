/*
 * Pairs an allotted allocation id with the quantity still pending against it; both are plain
 * virtual properties with no validation, so zero or negative pending values pass through
 * unchanged.
 */
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    public class PendingAllocationView
    {
        private int allotedallocationid;
        private double pendingquantity;

        public virtual int AllotedAllocationId
        {
            get { return allotedallocationid; }
            set { allotedallocationid = value; }
        }
        public virtual double PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }
    }
}
