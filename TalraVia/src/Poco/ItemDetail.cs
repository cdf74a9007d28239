using System;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.Poco.Parameter;
using Evrenia.FrameworkDAL.Poco.Lov;

namespace TalraVia.Poco
{
    /// <summary>
    /// One specification line of an Item, measured against a Parameter in a UOM and optionally tied
    /// to a SKU.
    /// </summary>
    public class ItemDetail
    {
        private int id;

        /// <summary>
        /// This denotes Id of the ItemDetail
        /// </summary>
        /// 
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private Item item;

        /// <summary>
        /// This denotes item of the ItemDetail
        /// </summary>
        /// 
        public virtual Item Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Ordering position within the item's specification lines; short limits it to 32767.
        /// </summary>
        private short slno;

        /// <summary>
        /// This denotes slno of the ItemDetail
        /// </summary>
        /// 
        public virtual short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private UOM uom;

        /// <summary>
        /// This denotes uom of the ItemDetail
        /// </summary>
        /// 
        public virtual UOM UOM
        {
            get { return uom; }
            set { uom = value; }
        }

        private Parameter parameter;

        /// <summary>
        /// This denotes parameter of the ItemDetail
        /// </summary>
        /// 
        public virtual Parameter Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }

        /// <summary>
        /// Value, text, date and list inputs sit side by side; which one is meaningful depends on
        /// the line's Type and Parameter.
        /// </summary>
        private double inputvalue;

        /// <summary>
        /// This denotes inputvalue of the ItemDetail
        /// </summary>
        /// 
        public virtual double InputValue
        {
            get { return inputvalue; }
            set { inputvalue = value; }
        }

        private string inputtext;

        /// <summary>
        /// This denotes inputtext of the ItemDetail
        /// </summary>
        /// 
        public virtual string InputText
        {
            get { return inputtext; }
            set { inputtext = value; }
        }

        /// <summary>
        /// A non-nullable DateTime, so a line with no date holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime inputdate;

        /// <summary>
        /// This denotes inputdate of the ItemDetail
        /// </summary>
        /// 
        public virtual DateTime InputDate
        {
            get { return inputdate; }
            set { inputdate = value; }
        }

        /// <summary>
        /// Stored separately from InputValue and not derived from it in this class, so the two can
        /// disagree.
        /// </summary>
        private double finalvalue;

        /// <summary>
        /// This denotes finalvalue of the ItemDetail
        /// </summary>
        /// 
        public virtual double FinalValue
        {
            get { return finalvalue; }
            set { finalvalue = value; }
        }

        /// <summary>
        /// Minimum and Maximum are not checked against each other or against FinalValue here.
        /// </summary>
        private double minimum;

        /// <summary>
        /// This denotes minimum of the ItemDetail
        /// </summary>
        /// 
        public virtual double Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        private double maximum;

        /// <summary>
        /// This denotes maximum of the ItemDetail
        /// </summary>
        /// 
        public virtual double Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        /// <summary>
        /// Stored as percentages, so 5 means five percent; for example 5 plus on a value of 100
        /// allows up to 105 if read that way.
        /// </summary>
        private double tollerancepluspercent;

        /// <summary>
        /// This denotes tollerancepluspercent of the ItemDetail
        /// </summary>
        /// 
        public virtual double TollerancePlusPercent
        {
            get { return tollerancepluspercent; }
            set { tollerancepluspercent = value; }
        }

        private double tolleranceminuspercent;

        /// <summary>
        /// This denotes tolleranceminuspercent of the ItemDetail
        /// </summary>
        /// 
        public virtual double TolleranceMinusPercent
        {
            get { return tolleranceminuspercent; }
            set { tolleranceminuspercent = value; }
        }

        private string standardtext;

        /// <summary>
        /// This denotes standardtext of the ItemDetail
        /// </summary>
        /// 
        public virtual string StandardText
        {
            get { return standardtext; }
            set { standardtext = value; }
        }

        /// <summary>
        /// A raw byte code with no enum, so values outside the expected set are stored as given.
        /// </summary>
        private byte type;

        /// <summary>
        /// This denotes type of the ItemDetail
        /// </summary>
        /// 
        public virtual byte Type
        {
            get { return type; }
            set { type = value; }
        }

        private Lov input;

        /// <summary>
        /// This denotes input of the ItemDetail
        /// </summary>
        /// 
        public virtual Lov Input
        {
            get { return input; }
            set { input = value; }
        }

        /// <summary>
        /// Null when the specification applies to the item as a whole rather than to one SKU.
        /// </summary>
        private SKU sku;

        /// <summary>
        /// This denotes sku of the ItemDetail
        /// </summary>
        /// 
        public virtual SKU SKU
        {
            get { return sku; }
            set { sku = value; }
        }
    }
}
