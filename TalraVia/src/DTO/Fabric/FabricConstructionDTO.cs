/*
 * Describes one construction line of a fabric: its position, count, colour, brand, ends, repeat
 * settings and remarks, each behind a get/set property with no logic. Ids are carried next to
 * their code and name strings, and nothing keeps them in step. Changing CountId, ColorId or
 * BrandId therefore leaves the old code and name until they are set as well. FabricDTO collects
 * these objects in FabricConstructionArray.
 */
namespace TalraVia.DTO.Fabric
{
    public class FabricConstructionDTO
    {
        private int fabricconstructionid;
        private int fabricid;
        private string fabricname;
        private byte fabricconstructionconstructiontype;
        private short fabricconstructionslno;
        private int countid;
        private string countcode;
        private string countname;
        private int colorid;
        private string colorcode;
        private string colorname;
        private string colornameinnative;
        /// <summary>
        /// Ends are decimal here, unlike the double ends of FabricConstructionCalculationDTO, so
        /// copying between the two needs an explicit conversion. Decimal to double can lose digits
        /// beyond double precision.
        /// </summary>
        private decimal fabricconstructionends;
        /// <summary>
        /// Beam type, repeats, repeat marks and SSIkat type are all bytes, limited to 0 to 255,
        /// with no meaning attached to values in this class.
        /// </summary>
        private byte fabricconstructionbeamtype;
        private byte fabricconstructioninnerrepeat;
        private byte fabricconstructioninnerrepeatmark;
        private byte fabricconstructionouterrepeat;
        private byte fabricconstructionouterrepeatmark;
        private byte fabricconstructionssikattype;
        private int brandid;
        private string brandcode;
        private string brandname;
        private string fabricconstructionremarks;
        /// <summary>
        /// Inner, outer and total calculated ends are three stored values, and the total is not
        /// computed from the other two. Updating inner or outer therefore needs the total set too,
        /// and a new object reports 0 for all three.
        /// </summary>
        private decimal fabricconstructioninnercalculatedends;
        private decimal fabricconstructionoutercalculatedends;
        private decimal fabricconstructiontotalcalculatedends;





        public int FabricConstructionId
        {
            get { return fabricconstructionid; }
            set { fabricconstructionid = value; }
        }
        public int FabricId
        {
            get { return fabricid; }
            set { fabricid = value; }
        }
        public string FabricName
        {
            get { return fabricname; }
            set { fabricname = value; }
        }

        /// <summary>
        /// The doubled word in FabricConstructionConstructionType is part of the public name;
        /// renaming it would break any code or mapping that refers to this name.
        /// </summary>
        public byte FabricConstructionConstructionType
        {
            get { return fabricconstructionconstructiontype; }
            set { fabricconstructionconstructiontype = value; }
        }

        public short FabricConstructionSlNo
        {
            get { return fabricconstructionslno; }
            set { fabricconstructionslno = value; }
        }

        public int CountId
        {
            get { return countid; }
            set { countid = value; }
        }

        public string CountCode
        {
            get { return countcode; }
            set { countcode = value; }
        }

        public string CountName
        {
            get { return countname; }
            set { countname = value; }
        }

        public int ColorId
        {
            get { return colorid; }
            set { colorid = value; }
        }

        public string ColorCode
        {
            get { return colorcode; }
            set { colorcode = value; }
        }

        public string ColorName
        {
            get { return colorname; }
            set { colorname = value; }
        }

        /// <summary>
        /// ColorNameInNative is a separate string from ColorName; setting one does not fill the
        /// other, and both start as null.
        /// </summary>
        public string ColorNameInNative
        {
            get { return colornameinnative; }
            set { colornameinnative = value; }
        }

        public decimal FabricConstructionEnds
        {
            get { return fabricconstructionends; }
            set { fabricconstructionends = value; }
        }

        public byte FabricConstructionBeamType
        {
            get { return fabricconstructionbeamtype; }
            set { fabricconstructionbeamtype = value; }
        }

        public byte FabricConstructionInnerRepeat
        {
            get { return fabricconstructioninnerrepeat; }
            set { fabricconstructioninnerrepeat = value; }
        }
        public byte FabricConstructionInnerRepeatMark
        {
            get { return fabricconstructioninnerrepeatmark; }
            set { fabricconstructioninnerrepeatmark = value; }
        }
        public byte FabricConstructionOuterRepeat
        {
            get { return fabricconstructionouterrepeat; }
            set { fabricconstructionouterrepeat = value; }
        }
        public byte FabricConstructionOuterRepeatMark
        {
            get { return fabricconstructionouterrepeatmark; }
            set { fabricconstructionouterrepeatmark = value; }
        }

        public byte FabricConstructionSSIkatType
        {
            get { return fabricconstructionssikattype; }
            set { fabricconstructionssikattype = value; }
        }


        public int BrandId
        {
            get { return brandid; }
            set { brandid = value; }
        }

        public string BrandCode
        {
            get { return brandcode; }
            set { brandcode = value; }
        }

        public string BrandName
        {
            get { return brandname; }
            set { brandname = value; }
        }


        /// <summary>
        /// Remarks start as null and take any string, including empty, with no length limit
        /// enforced here.
        /// </summary>
        public string FabricConstructionRemarks
        {
            get { return fabricconstructionremarks; }
            set { fabricconstructionremarks = value; }
        }

        public decimal FabricConstructionInnerCalculatedEnds
        {
            get { return fabricconstructioninnercalculatedends; }
            set { fabricconstructioninnercalculatedends = value; }
        }

        public decimal FabricConstructionOuterCalculatedEnds
        {
            get { return fabricconstructionoutercalculatedends; }
            set { fabricconstructionoutercalculatedends = value; }
        }

        public decimal FabricConstructionTotalCalculatedEnds
        {
            get { return fabricconstructiontotalcalculatedends; }
            set { fabricconstructiontotalcalculatedends = value; }
        }



    }
}
