namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// Lot and Pack are references that start as null. A report that reads Lot.X or Pack.X must
    /// handle rows where they were never assigned.
    /// </summary>
    public class ItemwisePackReport
    {
        /// <summary>
        /// id
        /// </summary>
        int id;
        /// <summary>
        /// lot
        /// </summary>
        LotReport lot;
        /// <summary>
        /// pack
        /// </summary>
        PackReport pack;
        /// <summary>
        /// numberofpacks
        /// </summary>
        double numberofpacks;
        /// <summary>
        /// goodquantity
        /// </summary>
        double goodquantity;
        /// <summary>
        /// id
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        /// <summary>
        /// lot
        /// </summary>
        public virtual LotReport Lot
        {
            get { return lot; }
            set { this.lot = value; }
        }
        /// <summary>
        /// pack
        /// </summary>
        public virtual PackReport Pack
        {
            get { return pack; }
            set { this.pack = value; }
        }
        /// <summary>
        /// numberofpacks
        /// </summary>
        public virtual double NumberOfPacks
        {
            get { return numberofpacks; }
            set { this.numberofpacks = value; }
        }
        /// <summary>
        /// goodquantity
        /// </summary>
        public virtual double GoodQuantity
        {
            get { return goodquantity; }
            set { this.goodquantity = value; }
        }
    }
}
