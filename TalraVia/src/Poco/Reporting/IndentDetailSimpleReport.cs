/*
 * Carries a short summary of an indent detail line for reporting: its id, planned quantity, item,
 * material detail, and a link to the parent indent header as an IndentSimpleReport. Each property
 * stores and returns its field unchanged, and nothing is initialised, so references start null.
 */
using System;

using Evrenia.AccountsDAL.Poco.Reporting;
using Evrenia.AdminDAL.Poco.Reporting;
using Evrenia.FrameworkDAL.Poco.Reporting;

namespace TalraVia.Poco.Reporting
{
    [Serializable()]
    public class IndentDetailSimpleReport
    {
        #region Private Variables

        private int id;
        private IndentSimpleReport indent;
        private double plannedquantity;
        private ItemReport item;
        private MMDetailSimpleReport mmdetail;
        #endregion

        #region Public Proprties


        public virtual int Id
        {
            get
            { return id; }
            set
            { id = value; }
        }

        public virtual IndentSimpleReport Indent
        {
            // Links back to the header through IndentSimpleReport, which holds only the indent's
            // id, numbers and dates rather than the full IndentReport.
            get
            { return indent; }
            set
            { indent = value; }
        }

        public virtual double PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }

        public virtual ItemReport Item
        {
            get
            { return item; }
            set
            { item = value; }
        }

        public virtual MMDetailSimpleReport MMDetail
        {
            get { return mmdetail; }
            set { mmdetail = value; }
        }


        #endregion
    }
}
