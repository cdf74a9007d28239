/*
 * Holds one pegging link between a generated document line and a source document line, as a
 * mutable object with no behaviour of its own. Each public property reads and writes its private
 * backing field directly, with no checks, so any value is accepted, including negative quantities
 * and null strings. The fields form two mirrored groups, generated and source. Each group carries
 * header type, header, object type and object ids, document and reference numbers and dates, and
 * item and SKU ids, and the two groups share one PeggedQuantity. The class itself never copies,
 * compares or validates values between the two groups.
 */
using System;

namespace TalraVia.DTO.DocumentPegging
{
    public class DocumentPeggingDTO
    {
        #region Properties
        /// <summary>
        /// This is the only id left at the C# default, so a new instance reads 0 here, while every
        /// other int id in this class starts at -1.
        /// </summary>
        private int documentpeggingid;
        public int DocumentPeggingId
        {
            get { return documentpeggingid; }
            set { documentpeggingid = value; }
        }

        /// <summary>
        /// Starts at -1 rather than 0, so an instance whose OUId was never assigned can be told
        /// apart from one explicitly set to 0.
        /// </summary>
        private int ouid = -1;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        /// <summary>
        /// Like the source item and SKU ids further down, the generated item and SKU ids start at
        /// -1. A -1 here means the setter was never called or was given -1.
        /// </summary>
        private int generateditemid = -1;
        public int GeneratedItemId
        {
            get { return generateditemid; }
            set { generateditemid = value; }
        }

        private int generatedskuid = -1;
        public int GeneratedSKUId
        {
            get { return generatedskuid; }
            set { generatedskuid = value; }
        }

        private int generatedobjectheadertypeid = -1;
        public int GeneratedObjectHeaderTypeId
        {
            get { return generatedobjectheadertypeid; }
            set { generatedobjectheadertypeid = value; }
        }

        private int generatedobjectheaderid = -1;
        public int GeneratedObjectHeaderId
        {
            get { return generatedobjectheaderid; }
            set { generatedobjectheaderid = value; }
        }

        private int generatedobjecttypeid = -1;
        public int GeneratedObjectTypeId
        {
            get { return generatedobjecttypeid; }
            set { generatedobjecttypeid = value; }
        }

        private int generatedobjectid = -1;
        public int GeneratedObjectId
        {
            get { return generatedobjectid; }
            set { generatedobjectid = value; }
        }

        /// <summary>
        /// Unlike GeneratedReferenceNumber below, this field has no initializer, so it reads null
        /// until it is set.
        /// </summary>
        private string generateddocumentnumber;
        public string GeneratedDocumentNumber
        {
            get { return generateddocumentnumber; }
            set { generateddocumentnumber = value; }
        }

        /// <summary>
        /// An unset value here is DateTime.MinValue (year 1), not null, because DateTime is a
        /// non-nullable struct. The same holds for every date property in this class.
        /// </summary>
        private DateTime generateddocumentdate;
        public DateTime GeneratedDocumentDate
        {
            get { return generateddocumentdate; }
            set { generateddocumentdate = value; }
        }

        /// <summary>
        /// Initialized to an empty string, so reading it before any assignment gives "" rather than
        /// null. SourceReferenceNumber follows the same rule.
        /// </summary>
        private string generatedreferencenumber = "";
        public string GeneratedReferenceNumber
        {
            get { return generatedreferencenumber; }
            set { generatedreferencenumber = value; }
        }

        private DateTime generatedreferencedate;
        public DateTime GeneratedReferenceDate
        {
            get { return generatedreferencedate; }
            set { generatedreferencedate = value; }
        }

        /// <summary>
        /// Stored exactly as given, with no rounding, sign check or link to either side's ids. It
        /// starts at 0.
        /// </summary>
        private decimal peggedquantity;
        public decimal PeggedQuantity
        {
            get { return peggedquantity; }
            set { peggedquantity = value; }
        }

        /// <summary>
        /// The source ids repeat the generated-side layout and also start at -1. A partly filled
        /// instance can therefore carry real generated ids next to a source side that is still all
        /// -1.
        /// </summary>
        private int sourceobjectheadertypeid = -1;
        public int SourceObjectHeaderTypeId
        {
            get { return sourceobjectheadertypeid; }
            set { sourceobjectheadertypeid = value; }
        }

        private int sourceobjectheaderid = -1;
        public int SourceObjectHeaderId
        {
            get { return sourceobjectheaderid; }
            set { sourceobjectheaderid = value; }
        }

        private int sourceobjecttypeid = -1;
        public int SourceObjectTypeId
        {
            get { return sourceobjecttypeid; }
            set { sourceobjecttypeid = value; }
        }

        private int sourceobjectid = -1;
        public int SourceObjectId
        {
            get { return sourceobjectid; }
            set { sourceobjectid = value; }
        }

        /// <summary>
        /// Starts null, like GeneratedDocumentNumber, while SourceReferenceNumber below starts as
        /// "".
        /// </summary>
        private string sourcedocumentnumber;
        public string SourceDocumentNumber
        {
            get { return sourcedocumentnumber; }
            set { sourcedocumentnumber = value; }
        }

        private DateTime sourcedocumentdate;
        public DateTime SourceDocumentDate
        {
            get { return sourcedocumentdate; }
            set { sourcedocumentdate = value; }
        }

        private string sourcereferencenumber = "";
        public string SourceReferenceNumber
        {
            get { return sourcereferencenumber; }
            set { sourcereferencenumber = value; }
        }

        private DateTime sourcereferencedate;
        public DateTime SourceReferenceDate
        {
            get { return sourcereferencedate; }
            set { sourcereferencedate = value; }
        }

        private int sourceitemid = -1;
        public int SourceItemId
        {
            get { return sourceitemid; }
            set { sourceitemid = value; }
        }

        private int sourceskuid = -1;
        public int SourceSKUId
        {
            get { return sourceskuid; }
            set { sourceskuid = value; }
        }
        #endregion
    }
}
