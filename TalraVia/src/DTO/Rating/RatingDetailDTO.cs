/*
 * Two plain data holders for a rating and its slab rows. RatingDTO carries the rating's header
 * values and owns a list of RatingDetailDTO rows. Each row holds a RatingId, a serial number, a
 * numeric slab range, a point value, a grade, remarks and a colour. Every property reads or writes
 * its backing field with no checks, so any value a caller sets is kept exactly as given. Nothing
 * links a detail's RatingId to its parent's RatingId; the two agree only if the code that fills
 * the list sets them that way.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Rating
{
    public class RatingDetailDTO
    {
        private int ratingdetailid;
        private int ratingid;
        /// <summary>
        /// A short, so the serial number can only hold -32768 to 32767.
        /// </summary>
        private short ratingdetailslno;
        /// <summary>
        /// SlabFrom and SlabTo are doubles set independently. A slab such as 10.5 to 20 is stored
        /// exactly as passed, and nothing checks that From is below To or that rows in one list do
        /// not overlap.
        /// </summary>
        private double ratingdetailslabfrom;
        private double ratingdetailslabto;
        private double ratingdetailpoint;
        private string ratingdetailgrade;
        private string ratingdetailremarks;

        public int RatingDetailId
        {
            get
            {
                return this.ratingdetailid;
            }
            set
            {
                this.ratingdetailid = value;
            }
        }


        /// <summary>
        /// Holds the parent rating's id. Adding a row to RatingDTO.RatingDetailArray does not set
        /// it, so a row can sit in one rating's list while carrying a different id.
        /// </summary>
        public int RatingId
        {
            get
            {
                return this.ratingid;
            }
            set
            {
                this.ratingid = value;
            }
        }


        public short RatingDetailSlNo
        {
            get
            {
                return this.ratingdetailslno;
            }
            set
            {
                this.ratingdetailslno = value;
            }
        }


        public double RatingDetailSlabFrom
        {
            get
            {
                return this.ratingdetailslabfrom;
            }
            set
            {
                this.ratingdetailslabfrom = value;
            }
        }


        public double RatingDetailSlabTo
        {
            get
            {
                return this.ratingdetailslabto;
            }
            set
            {
                this.ratingdetailslabto = value;
            }
        }


        public double RatingDetailPoint
        {
            get
            {
                return this.ratingdetailpoint;
            }
            set
            {
                this.ratingdetailpoint = value;
            }
        }


        public string RatingDetailGrade
        {
            get
            {
                return this.ratingdetailgrade;
            }
            set
            {
                this.ratingdetailgrade = value;
            }
        }


        public string RatingDetailRemarks
        {
            get
            {
                return this.ratingdetailremarks;
            }
            set
            {
                this.ratingdetailremarks = value;
            }
        }
        public string RatingDetailColor
        {
            get
            {
                return this.ratingdetailcolor;
            }
            set
            {
                this.ratingdetailcolor = value;
            }
        }
        /// <summary>
        /// Starts as an empty string, so a new detail reports "" for RatingDetailColor while
        /// RatingDetailGrade and RatingDetailRemarks start as null. Code that treats missing text
        /// the same way across these fields has to handle both null and "".
        /// </summary>
        string ratingdetailcolor = "";
    }

    public class RatingDTO
    {
        private int ratingid;
        /// <summary>
        /// RatingType and RatingStatus are bytes, so each holds only 0 to 255.
        /// </summary>
        private byte ratingtype;
        private short ratingsortorder;
        private byte ratingstatus;
        private short ratingversion;
        private int ratingcreatedbyid;
        /// <summary>
        /// DateTime fields that are never set stay at DateTime.MinValue, not null, so a rating that
        /// was never saved reads MinValue for both created and modified.
        /// </summary>
        private DateTime ratingcreatedon;
        private int ratingmodifiedbyid;
        private DateTime ratingmodifiedon;

        public int RatingId
        {
            get
            {
                return this.ratingid;
            }
            set
            {
                this.ratingid = value;
            }
        }


        public byte RatingType
        {
            get
            {
                return this.ratingtype;
            }
            set
            {
                this.ratingtype = value;
            }
        }


        public short RatingSortOrder
        {
            get
            {
                return this.ratingsortorder;
            }
            set
            {
                this.ratingsortorder = value;
            }
        }


        public byte RatingStatus
        {
            get
            {
                return this.ratingstatus;
            }
            set
            {
                this.ratingstatus = value;
            }
        }


        public short RatingVersion
        {
            get
            {
                return this.ratingversion;
            }
            set
            {
                this.ratingversion = value;
            }
        }


        public int RatingCreatedById
        {
            get
            {
                return this.ratingcreatedbyid;
            }
            set
            {
                this.ratingcreatedbyid = value;
            }
        }


        public DateTime RatingCreatedOn
        {
            get
            {
                return this.ratingcreatedon;
            }
            set
            {
                this.ratingcreatedon = value;
            }
        }


        public int RatingModifiedById
        {
            get
            {
                return this.ratingmodifiedbyid;
            }
            set
            {
                this.ratingmodifiedbyid = value;
            }
        }


        public DateTime RatingModifiedOn
        {
            get
            {
                return this.ratingmodifiedon;
            }
            set
            {
                this.ratingmodifiedon = value;
            }
        }

        public List<RatingDetailDTO> RatingDetailArray
        {
            get
            {
                return this.ratingdetailarray;
            }
            set
            {
                this.ratingdetailarray = value;
            }
        }
        /// <summary>
        /// Starts as an empty list, so RatingDetailArray is non-null on a new instance. The setter
        /// stores whatever reference it gets, including null, and later Add calls go to that list.
        /// </summary>
        List<RatingDetailDTO> ratingdetailarray = new List<RatingDetailDTO>();
    }
}
