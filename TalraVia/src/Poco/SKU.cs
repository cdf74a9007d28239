/*
 * Holds one stock-keeping unit as a plain data object with no behaviour: a serializable subclass
 * of GB4Master whose private fields are each exposed through a matching virtual property. Related
 * records such as Item, Color, Process and ItemBrand are held as object references, while style
 * and size are held only as Int32 ids. The StockLedger, StockPosition and StockReservation types
 * in this namespace point back to it through their SKU properties.
 */
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using System;

namespace TalraVia.Poco
{
    /// <summary>
    /// [Serializable] makes runtime serialization capture the private fields below rather than the
    /// properties, so renaming or retyping a field changes the serialized form.
    /// </summary>
    [Serializable]
    public class SKU : GB4Master
    {
        private Int32 id;
        private String code;
        private String name;
        private Item item;
        private MCount count;
        private Color color;
        private Process process;
        private ItemBrand brand;
        /// <summary>
        /// StyleId and SizeId are bare ids with no object reference, so nothing here loads or
        /// checks the record they point to, and an unset one reads as 0.
        /// </summary>
        private Int32 styleid;
        private Int32 sizeid;
        private String pricepoint;
        private String grade;
        private String season;
        private String specs;
        /// <summary>
        /// None of the Double measures below is range-checked, and an unset one reads as 0.0, which
        /// can't be told apart from a measured zero.
        /// </summary>
        private Double reed;
        private Double pick;
        private Double ends;
        private Double width;
        private Double height;
        private Double skulength;
        private Double skuweight;
        private Double thickness;
        private Double netweight;
        private Double d1;
        private Double d2;
        private Double d3;
        private Double d4;
        private Double d5;

        /// <summary>
        /// Each property only reads or writes its field and is virtual, so a derived type may
        /// override any of them; new members should keep the same form.
        /// </summary>
        public virtual Int32 Id { get { return id; } set { id = value; } }
        public virtual String Code { get { return code; } set { code = value; } }
        public virtual String Name { get { return name; } set { name = value; } }
        public virtual Item Item { get { return item; } set { item = value; } }
        public virtual MCount Count { get { return count; } set { count = value; } }
        public virtual Color Color { get { return color; } set { color = value; } }
        public virtual Process Process { get { return process; } set { process = value; } }
        public virtual ItemBrand Brand { get { return brand; } set { brand = value; } }
        public virtual Int32 StyleId { get { return styleid; } set { styleid = value; } }
        public virtual Int32 SizeId { get { return sizeid; } set { sizeid = value; } }
        public virtual String PricePoint { get { return pricepoint; } set { pricepoint = value; } }
        public virtual String Grade { get { return grade; } set { grade = value; } }
        public virtual String Season { get { return season; } set { season = value; } }
        public virtual String Specs { get { return specs; } set { specs = value; } }
        public virtual Double Reed { get { return reed; } set { reed = value; } }
        public virtual Double Pick { get { return pick; } set { pick = value; } }
        public virtual Double Ends { get { return ends; } set { ends = value; } }
        public virtual Double Width { get { return width; } set { width = value; } }
        public virtual Double Height { get { return height; } set { height = value; } }
        public virtual Double SKULength { get { return skulength; } set { skulength = value; } }
        public virtual Double SKUWeight { get { return skuweight; } set { skuweight = value; } }
        public virtual Double Thickness { get { return thickness; } set { thickness = value; } }
        public virtual Double NetWeight { get { return netweight; } set { netweight = value; } }
        public virtual Double D1 { get { return d1; } set { d1 = value; } }
        public virtual Double D2 { get { return d2; } set { d2 = value; } }
        public virtual Double D3 { get { return d3; } set { d3 = value; } }
        public virtual Double D4 { get { return d4; } set { d4 = value; } }
        public virtual Double D5 { get { return d5; } set { d5 = value; } }
    }
}
