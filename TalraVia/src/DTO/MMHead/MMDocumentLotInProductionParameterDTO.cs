/*
 * Gathers one quality parameter reading for a lot on a document detail into a single flat record:
 * the parameter set, the parameter, its unit, the limits, the item, the input and the inspection
 * details. Every member is a field behind a pass-through property. Nothing here checks that
 * Minimum is at most Maximum, that Actual lies between them, or that the text and numeric forms of
 * Standard and Actual agree. Value types start at 0 and strings at null, so a reading never
 * assigned looks the same as a recorded 0.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Numeric limits are decimal, so bounds such as 9.95 and 10.05 are held exactly; moving them
    /// to or from double needs an explicit cast.
    /// </summary>
    public class MMDocumentLotInProductionParameterDTO
    {
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private int qualityparametersetid;
        public int QualityParameterSetId
        {
            get { return qualityparametersetid; }
            set { qualityparametersetid = value; }
        }

        private string parametersetcode;
        public string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }

        private string parametersetname;
        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }

        private string parametersetsection;
        public string ParameterSetSection
        {
            get { return parametersetsection; }
            set { parametersetsection = value; }
        }

        private int parameterid;
        public int ParameterId
        {
            get { return parameterid; }
            set { parameterid = value; }
        }

        private string parametercode;
        public string ParameterCode
        {
            get { return parametercode; }
            set { parametercode = value; }
        }

        private string parametername;
        public string ParameterName
        {
            get { return parametername; }
            set { parametername = value; }
        }

        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// Standard and StandardText are held apart, and setting one never updates the other, so a
        /// caller that writes only StandardText leaves Standard at 0.
        /// </summary>
        private decimal standard;
        public decimal Standard
        {
            get { return standard; }
            set { standard = value; }
        }

        private decimal actual;
        public decimal Actual
        {
            get { return actual; }
            set { actual = value; }
        }

        /// <summary>
        /// Minimum and Maximum are independent bounds, and no method here compares them with
        /// Actual; a check of 10.2 against 9.5 and 10.5 is left to the caller.
        /// </summary>
        private decimal minimum;
        public decimal Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        private decimal maximum;
        public decimal Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        /// <summary>
        /// The two tolerance values are stored as given, with no scaling and no link to Minimum or
        /// Maximum, and no limit is derived from them here.
        /// </summary>
        private decimal tollerancepluspercent;
        public decimal TollerancePlusPercent
        {
            get { return tollerancepluspercent; }
            set { tollerancepluspercent = value; }
        }

        private decimal tolleranceminuspercent;
        public decimal TolleranceMinusPercent
        {
            get { return tolleranceminuspercent; }
            set { tolleranceminuspercent = value; }
        }

        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        private decimal quantity;
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// MMDocumentParameterDTO spells the matching members InputId, InputCode and InputName, so
        /// copying between the two types by member name has to handle that casing difference.
        /// </summary>
        private int inputid;
        public int InPutId
        {
            get { return inputid; }
            set { inputid = value; }
        }

        private string inputcode;
        public string InPutCode
        {
            get { return inputcode; }
            set { inputcode = value; }
        }

        private string inputname;
        public string InPutName
        {
            get { return inputname; }
            set { inputname = value; }
        }

        /// <summary>
        /// SlNo is int here but Int16 in MMDocumentParameterDTO, so moving it across needs an
        /// explicit cast, and values above 32767 wrap in an unchecked context.
        /// </summary>
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private string actualtext;
        public string ActualText
        {
            get { return actualtext; }
            set { actualtext = value; }
        }

        private string detailinspectionnumber;
        public string DetailInspectionNumber
        {
            get { return detailinspectionnumber; }
            set { detailinspectionnumber = value; }
        }

        /// <summary>
        /// DetailInspectionDate starts at DateTime.MinValue rather than null, so an absent
        /// inspection date has no separate marker.
        /// </summary>
        private DateTime detailinspectiondate;
        public DateTime DetailInspectionDate
        {
            get { return detailinspectiondate; }
            set { detailinspectiondate = value; }
        }

        private string detailinspectionreferencenumber;
        public string DetailInspectionReferenceNumber
        {
            get { return detailinspectionreferencenumber; }
            set { detailinspectionreferencenumber = value; }
        }

        private string detailinspectionremarks;
        public string DetailInspectionRemarks
        {
            get { return detailinspectionremarks; }
            set { detailinspectionremarks = value; }
        }

        private string standardtext;
        public string StandardText
        {
            get { return standardtext; }
            set { standardtext = value; }
        }

        /// <summary>
        /// This type carries LotNumber but no LotId, unlike MMDocumentLotDetailWithQtyDTO, so
        /// matching the two can only use DocumentId, DocumentDetailId and the lot number text.
        /// </summary>
        private string lotnumber;
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
    }
}
