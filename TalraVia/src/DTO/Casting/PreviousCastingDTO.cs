/*
 * Carries a pending box number and a maximum box number, both Int16 and so at most 32767, plus a
 * casting detail id. The three are set and read independently, with no check that PendingBoxNumber
 * stays at or below MaxBoxNumber.
 */
using System;






namespace TalraVia.DTO.Casting

{
    public class PreviousCastingDTO

    {

        private Int16 pendingboxnumber;

        public Int16 PendingBoxNumber

        {

            get { return this.pendingboxnumber; }

            set { this.pendingboxnumber = value; }

        }



        private Int16 maxboxnumber;

        public Int16 MaxBoxNumber

        {

            get { return this.maxboxnumber; }

            set { this.maxboxnumber = value; }

        }

        private Int32 castingdetailid;

        public Int32 CastingDetailId

        {

            get { return this.castingdetailid; }

            set { this.castingdetailid = value; }

        }

    }

}
