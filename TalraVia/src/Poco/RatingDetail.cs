/*
 * Holds one slab of a Rating: a SlabFrom to SlabTo range with the Point, Grade, Remarks and Color
 * that go with it, plus a back-reference and a line number. It does no lookup itself; nothing here
 * tests a value against the range.
 */
namespace TalraVia.Poco
{
    public class RatingDetail
    {
        private int id;
        private Rating rating;
        private short slno;
        /// <summary>
        /// Nothing checks that SlabFrom is below SlabTo or that the slabs of one Rating do not
        /// overlap. Whether each bound is inclusive is not decided here.
        /// </summary>
        private double slabfrom;
        private double slabto;
        private double point;
        private string grade;
        private string remarks;
        private string color;

        /// <summary>
        /// Grade is the only field given a start value, "X", so a new slab has a non-null Grade
        /// while Remarks and Color stay null.
        /// </summary>
        public RatingDetail()
        {
            grade = "X";
        }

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

        public virtual Rating Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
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

        public virtual double SlabFrom
        {
            get
            {
                return slabfrom;
            }
            set
            {
                slabfrom = value;
            }
        }

        public virtual double SlabTo
        {
            get
            {
                return slabto;
            }
            set
            {
                slabto = value;
            }
        }

        public virtual double Point
        {
            get
            {
                return point;
            }
            set
            {
                point = value;
            }
        }

        public virtual string Grade
        {
            get
            {
                return grade;
            }
            set
            {
                grade = value;
            }
        }

        public virtual string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
            }
        }

        public virtual string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

    }
}
