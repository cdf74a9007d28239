/*
 * Holds one construction row of a Fabric. It carries type and beam codes, a serial number, an
 * MCount, a Color and an ItemBrand, a decimal end count, repeat codes, and three calculated end
 * totals. The row points back to its Fabric. Every property is a virtual get/set with no
 * computation, so the calculated ends are only as current as the last value written.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using PayrollPoco = Evrenia.PayrollDAL.Poco;

    public class FabricConstruction
    {
        private int id;
        /// <summary>
        /// Links back to the owning Fabric; it is not kept in step with
        /// Fabric.FabricConstructionArray.
        /// </summary>
        private Fabric fabric;
        /// <summary>
        /// ConstructionType and BeamType are byte codes whose values are not defined here, so any
        /// value from 0 to 255 is accepted.
        /// </summary>
        private byte constructiontype;
        private short slno;
        private MCount count;
        private Color color;
        /// <summary>
        /// Ends is a decimal, unlike the double TotalEnds and the int WarpEnds on Fabric, so
        /// combining them needs an explicit conversion.
        /// </summary>
        private decimal ends;
        private byte beamtype;
        /// <summary>
        /// The inner and outer repeat counts and their marks are bytes, so a repeat above 255
        /// cannot be stored. An unchecked cast from a larger int wraps, turning 256 into 0.
        /// </summary>
        private byte innerrepeat;
        private byte innerrepeatmark;
        private byte outerrepeat;
        private byte outerrepeatmark;
        /// <summary>
        /// SSIkatType is a byte code stored without any check against ConstructionType.
        /// </summary>
        private byte ssikattype;
        private ItemBrand brand;
        private string remarks;
        /// <summary>
        /// InnerCalculatedEnds, OuterCalculatedEnds and TotalCalculatedEnds are three independent
        /// fields. Setting Inner to 120 and Outer to 80 does not make TotalCalculatedEnds 200
        /// unless the caller writes that value.
        /// </summary>
        private decimal innercalculatedends;
        private decimal outercalculatedends;
        private decimal totalcalculatedends;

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

        public virtual byte ConstructionType
        {
            get
            {
                return constructiontype;
            }

            set
            {
                constructiontype = value;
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

        public virtual MCount Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        
        public virtual Color Color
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

        public virtual decimal Ends
        {
            get
            {
                return ends;
            }
            set
            {
                ends = value;
            }
        }

        public virtual byte BeamType
        {
            get
            {
                return beamtype;
            }
            set
            {
                beamtype = value;
            }
        }

        public virtual byte InnerRepeat
        {
            get
            {
                return innerrepeat;
            }
            set
            {
                innerrepeat = value;
            }
        }

        public virtual byte InnerRepeatMark
        {
            get
            {
                return innerrepeatmark;
            }
            set
            {
                innerrepeatmark = value;
            }
        }

        public virtual byte OuterRepeat
        {
            get
            {
                return outerrepeat;
            }
            set
            {
                outerrepeat = value;
            }
        }

        public virtual byte OuterRepeatMark
        {
            get
            {
                return outerrepeatmark;
            }
            set
            {
                outerrepeatmark = value;
            }
        }

        public virtual byte SSIkatType
        {
            get
            {
                return ssikattype;
            }
            set
            {
                ssikattype = value;
            }
        }

        public virtual ItemBrand Brand
        {
            get
            {
                return brand;
            }
            set
            {
                brand = value;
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

        public virtual decimal InnerCalculatedEnds
        {
            get
            {
                return innercalculatedends;
            }
            set
            {
                innercalculatedends = value;
            }
        }

        public virtual decimal OuterCalculatedEnds
        {
            get
            {
                return outercalculatedends;
            }
            set
            {
                outercalculatedends = value;
            }
        }

        public virtual decimal TotalCalculatedEnds
        {
            get
            {
                return totalcalculatedends;
            }
            set
            {
                totalcalculatedends = value;
            }
        }
    }
}
