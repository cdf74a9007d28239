/*
 * Bundles the inputs named by its properties: a BOM id, a quantity, the caller's LoginDTO, a
 * NewItem id, an ECRId and two switches. All properties are plain field wrappers, and only the two
 * switches start away from their type defaults.
 */
using System;




using Evrenia.FrameworkDAL.DTO.Login;



namespace TalraVia.DTO.BOM

{
   public class BOMAysncExpadeDTO

    {

       private Int32 bomid;

        public Int32 BOMId

        {

            get { return this.bomid; }

            set { this.bomid = value; }

        }



        /// <summary>
        /// A double, unlike the decimal quantities in the other BOM types, so assigning it to a
        /// decimal needs an explicit cast.
        /// </summary>
        private double quantity;

        public double Quantity

        {

            get { return this.quantity; }

            set { this.quantity = value; }

        }



        private LoginDTO logindto;

        public LoginDTO LoginDTO

        {

            get { return this.logindto; }

            set { this.logindto = value; }

        }
        /// <summary>
        /// Starts true, as does IsBomRevsionRequired below, so both switches stay on unless a
        /// caller sets them to false.
        /// </summary>
        private bool isecneffectrequired = true;
        public bool IsECNEffectRequired

        {

            get { return this.isecneffectrequired; }

            set { this.isecneffectrequired = value; }

        }
        private Int32 newitem;

        public Int32 NewItem

        {

            get { return this.newitem; }

            set { this.newitem = value; }

        }
        private Int32 ecrid;

        public Int32 ECRId

        {

            get { return ecrid; }

            set { ecrid = value; }

        }
        private bool isbomrevsionrequired = true;
        public bool IsBomRevsionRequired

        {

            get { return this.isbomrevsionrequired; }

            set{ this.isbomrevsionrequired = value; }

        }
    }

}
