/*
 * Holds a rating scheme as a GB4Master record with a Type byte and its RatingDetail slabs in
 * RatingDetailArray. Each slab points back through Rating, and the accessors only store or return
 * fields.
 */
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    public class Rating : GB4Master
    {
        public Rating()
        {
        }

        private int id;
        private byte type;
        /// <summary>
        /// Starts null until a list is assigned.
        /// </summary>
        private IList<RatingDetail> ratingdetailarray;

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

        public virtual byte Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public virtual System.Collections.Generic.IList<RatingDetail> RatingDetailArray
        {
            get
            {
                return ratingdetailarray;
            }
            set
            {
                ratingdetailarray = value;
            }
        }
    }
}
