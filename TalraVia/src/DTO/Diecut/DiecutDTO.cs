/*
 * Carries one die-cut record: its number, and the shape and maker it belongs to, each as an id,
 * code and name. It also holds the number of ups, the finished, die and paper sizes as free text,
 * a waste figure and three double rate values, followed by source type, sort order, status,
 * version and audit fields. The properties only read and write fields, and no rate is calculated
 * here. DiecutPicklistDTO is the id and number pair for short references.
 */
using System;

namespace TalraVia.DTO.Diecut
{
    public class DiecutDTO
    {
        int diecutid;
        string diecutnumber;
        int shapeid;
        string shapecode;
        string shapename;
        /// <summary>
        /// Int16 covers -32768 to 32767, and nothing here rejects zero or negative values.
        /// </summary>
        Int16 diecutups;
        /// <summary>
        /// All three sizes are kept as strings, so this class parses no units or dimensions and
        /// accepts any text.
        /// </summary>
        string diecutfinishedsize;
        string diecutdiecutsize;
        string diecutpapersize;
        Int16 diecutwaste;
        int makerid;
        string makercode;
        string makername;
        /// <summary>
        /// The size for rate, rate per square and rate are independent doubles, so setting one does
        /// not recompute the others.
        /// </summary>
        double diecutsizeforrate;
        double diecutratepersquare;
        double diecutrate;
        Int16 diecutsortorder;
        byte diecutstatus;
        Int16 diecutversion;
        byte diecutsourcetype;
        int diecutcreatedbyid;
        DateTime diecutcreatedon;
        int diecutmodifiedbyid;
        DateTime diecutmodifiedon;

        public int DiecutId { get { return diecutid; } set { diecutid = value; } }
        public string DiecutNumber { get { return diecutnumber; } set { diecutnumber = value; } }
        public int ShapeId { get { return shapeid; } set { shapeid = value; } }
        public string ShapeCode { get { return shapecode; } set { shapecode = value; } }
        public string ShapeName { get { return shapename; } set { shapename = value; } }
        public Int16 DiecutUPS { get { return diecutups; } set { diecutups = value; } }
        public string DiecutFinishedSize { get { return diecutfinishedsize; } set { diecutfinishedsize = value; } }
        public string DiecutDiecutSize { get { return diecutdiecutsize; } set { diecutdiecutsize = value; } }
        public string DiecutPaperSize { get { return diecutpapersize; } set { diecutpapersize = value; } }
        public Int16 DiecutWaste { get { return diecutwaste; } set { diecutwaste = value; } }
        public int MakerId { get { return makerid; } set { makerid = value; } }
        public string MakerCode { get { return makercode; } set { makercode = value; } }
        public string MakerName { get { return makername; } set { makername = value; } }
        public double DiecutSizeForRate { get { return diecutsizeforrate; } set { diecutsizeforrate = value; } }
        public double DiecutRatePerSquare { get { return diecutratepersquare; } set { diecutratepersquare = value; } }
        public double DiecutRate { get { return diecutrate; } set { diecutrate = value; } }
        public byte DiecutSourceType { get { return diecutsourcetype; } set { diecutsourcetype = value; } }
        public Int16 DiecutSortOrder { get { return diecutsortorder; } set { diecutsortorder = value; } }
        public byte DiecutStatus { get { return diecutstatus; } set { diecutstatus = value; } }
        public Int16 DiecutVersion { get { return diecutversion; } set { diecutversion = value; } }
        public int DiecutCreatedById { get { return diecutcreatedbyid; } set { diecutcreatedbyid = value; } }
        public DateTime DiecutCreatedOn { get { return diecutcreatedon; } set { diecutcreatedon = value; } }
        public int DiecutModifiedById { get { return diecutmodifiedbyid; } set { diecutmodifiedbyid = value; } }
        public DateTime DiecutModifiedOn { get { return diecutmodifiedon; } set { diecutmodifiedon = value; } }

    }
    /// <summary>
    /// Holds only Id and Number, with no Code or Name as in the other picklist structs. As a struct
    /// it is copied on each assignment.
    /// </summary>
    public struct DiecutPicklistDTO
    {
        int id;
        string number;
        public int Id { get { return id; } set { id = value; } }
        public string Number { get { return number; } set { number = value; } }
    }
}
