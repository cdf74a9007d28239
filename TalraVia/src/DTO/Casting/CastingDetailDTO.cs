/*
 * Describes one row of a casting: its own id and serial number, the parent casting's id, number
 * and date, a box number and box status, the pattern, heat and heat laddle each with an id and a
 * code or number, and moulding and pouring remarks. Two ids start at -1 and the two remark strings
 * start empty, so those four differ from the type defaults on a new row. Every other member starts
 * at zero, null or DateTime.MinValue, and setters store what they are given without checks.
 */
using System;






namespace TalraVia.DTO.Casting

{
    public class CastingDetailDTO

    {

        public CastingDetailDTO()

        {

        }

        #region Properties 

        private Int32 castingdetailid;

        public Int32 CastingDetailId

        {

            get { return this.castingdetailid; }

            set { this.castingdetailid = value; }

        }



        /// <summary>
        /// CastingId, CastingNumber and CastingDate repeat the parent's values and are not filled
        /// from CastingDTO by this type.
        /// </summary>
        private Int32 castingid;

        public Int32 CastingId

        {

            get { return this.castingid; }

            set { this.castingid = value; }

        }



        private String castingnumber;

        public String CastingNumber

        {

            get { return this.castingnumber; }

            set { this.castingnumber = value; }

        }



        private DateTime castingdate;

        public DateTime CastingDate

        {

            get { return this.castingdate; }

            set { this.castingdate = value; }

        }



        private Int16 castingdetailslno;

        public Int16 CastingDetailSlNo

        {

            get { return this.castingdetailslno; }

            set { this.castingdetailslno = value; }

        }



        /// <summary>
        /// An Int16, so box numbers run up to 32767.
        /// </summary>
        private Int16 castingdetailboxnumber;

        public Int16 CastingDetailBoxNumber

        {

            get { return this.castingdetailboxnumber; }

            set { this.castingdetailboxnumber = value; }

        }



        private Int32 patternid;

        public Int32 PatternId

        {

            get { return this.patternid; }

            set { this.patternid = value; }

        }



        private String patterncode;

        public String PatternCode

        {

            get { return this.patterncode; }

            set { this.patterncode = value; }

        }



        private String patternname;

        public String PatternName

        {

            get { return this.patternname; }

            set { this.patternname = value; }

        }

        /// <summary>
        /// Starts at -1, not 0, so a row with no heat assigned reports -1; HeatLaddleId below
        /// follows the same rule.
        /// </summary>
        private Int32 heatid =-1;

        public Int32 HeatId

        {

            get { return this.heatid; }

            set { this.heatid = value; }

        }



        private String heatnumber;

        public String HeatNumber

        {

            get { return this.heatnumber; }

            set { this.heatnumber = value; }

        }

        private Int32 heatladdleid=-1;

        public Int32 HeatLaddleId

        {

            get { return this.heatladdleid; }

            set { this.heatladdleid = value; }

        }



        private String heatladdleslno;

        public String HeatLaddleSlNo

        {

            get { return this.heatladdleslno; }

            set { this.heatladdleslno = value; }

        }



        private Byte castingdetailboxstatus;

        public Byte CastingDetailBoxStatus

        {

            get { return this.castingdetailboxstatus; }

            set { this.castingdetailboxstatus = value; }

        }

        /// <summary>
        /// Starts as an empty string rather than null, so callers can read or append to it on a new
        /// row without a null check, though a setter call can still store null.
        /// </summary>
        private String castingdetailmouldingremarks = "";

        public String CastingDetailMouldingRemarks

        {

            get { return this.castingdetailmouldingremarks; }

            set { this.castingdetailmouldingremarks = value; }

        }

        private String castingdetailpouringremarks = "";

        public String CastingDetailPouringRemarks

        {

            get { return this.castingdetailpouringremarks; }

            set { this.castingdetailpouringremarks = value; }

        }
        #endregion Properties

    }

}
