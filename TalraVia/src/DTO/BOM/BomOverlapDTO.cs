/*
 * Holds values for one production item and two BOM versions. Each version has its own id, version
 * name and from and to dates under the V1_ and V2_ prefixes, and an Overlap_Start and Overlap_End
 * pair is stored as well. Every property simply stores and returns its own field. Nothing here
 * computes the overlap or checks it against the version dates, so those values are exactly what
 * the code filling the object supplies.
 */
using System;

namespace TalraVia.DTO.BOM
{
    public class BomOverlapDTO
    {
        #region

        private int productionitemid;
        private string productionitemcode;
        private string productionitemname;
        /// <summary>
        /// V1_BOMId and V2_BOMId are independent ints that both start at 0, and nothing stops them
        /// from holding the same id.
        /// </summary>
        private int v1_bomid;
        private int v2_bomid;
        private string v1_versionname;
        /// <summary>
        /// Unlike the version names and dates, there is only one BomCode and one set of production
        /// item fields, which the V1_ and V2_ groups share.
        /// </summary>
        private string bomcode;
        /// <summary>
        /// Each DateTime field here is DateTime.MinValue until assigned, so reading one before it
        /// is set returns that value rather than failing.
        /// </summary>
        private DateTime v1_fromdate;
        private DateTime v1_todate;
        private string v2_versionname;
        private DateTime v2_fromdate;
        private DateTime v2_todate;
        /// <summary>
        /// Overlap_Start and Overlap_End are separate from the four version dates, so changing
        /// V1_ToDate, for example, leaves them as they were.
        /// </summary>
        private DateTime overlap_start;
        private DateTime overlap_end;

        #endregion

        #region


        public int ProductionItemId
        {
            get
            {
                return productionitemid;
            }

            set
            {
                productionitemid = value;
            }
        }

        public string ProductionItemCode
        {
            get
            {
                return productionitemcode;
            }

            set
            {
                productionitemcode = value;
            }
        }

        public string ProductionItemName
        {
            get
            {
                return productionitemname;
            }

            set
            {
                productionitemname = value;
            }
        }

        public int V1_BOMId
        {
            get
            {
                return v1_bomid;
            }

            set
            {
                v1_bomid = value;
            }
        }

        public int V2_BOMId
        {
            get
            {
                return v2_bomid;
            }

            set
            {
                v2_bomid = value;
            }
        }

        public string V1_VersionName
        {
            get
            {
                return v1_versionname;
            }

            set
            {
                v1_versionname = value;
            }
        }


        public string BomCode
        {
            get
            {
                return bomcode;
            }

            set
            {
                bomcode = value;
            }
        }

        public DateTime V1_FromDate
        {
            get
            {
                return v1_fromdate;
            }

            set
            {
                v1_fromdate = value;
            }
        }

        public DateTime V1_ToDate
        {
            get
            {
                return v1_todate;
            }

            set
            {
                v1_todate = value;
            }
        }

        public string V2_VersionName
        {
            get
            {
                return v2_versionname;
            }

            set
            {
                v2_versionname = value;
            }
        }

        public DateTime V2_FromDate
        {
            get
            {
                return v2_fromdate;
            }

            set
            {
                v2_fromdate = value;
            }
        }

        public DateTime V2_ToDate
        {
            get
            {
                return v2_todate;
            }

            set
            {
                v2_todate = value;
            }
        }

        /// <summary>
        /// Returns the stored value as is, with no check that it falls on or before Overlap_End.
        /// </summary>
        public DateTime Overlap_Start
        {
            get
            {
                return overlap_start;
            }

            set
            {
                overlap_start = value;
            }
        }
        public DateTime Overlap_End
        {
            get
            {
                return overlap_end;
            }

            set
            {
                overlap_end = value;
            }
        }
        #endregion

    }
}
