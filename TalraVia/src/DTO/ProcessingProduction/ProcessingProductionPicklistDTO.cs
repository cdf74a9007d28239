/*
 * Holds the identifying values of one processing production entry: its id, production date and
 * number, and reference date and number. As a struct with plain properties, its default value has
 * id 0, null strings and DateTime.MinValue dates.
 */
using System;

namespace TalraVia.DTO.ProcessingProduction
{
    ///<summary>
    ///ProcessingProduction Picklist User defined type holds picklist fields.This Type is used in DataTransferObject
    /// </summary>
    public struct ProcessingProductionPicklistDTO
    {
        /// <summary>
        /// A struct is copied on assignment and when read from a List&lt;T&gt; indexer. Writing
        /// list[i].ProcessingProductionPicklistId = x does not compile, so copy the element out,
        /// change it, and store it back.
        /// </summary>
        private int processingproductionpicklistid;
        public int ProcessingProductionPicklistId
        {
            get { return processingproductionpicklistid; }
            set { processingproductionpicklistid = value; }
        }

        private DateTime processingproductionpicklistprocessingproductiondate;
        public DateTime ProcessingProductionPicklistProcessingProductionDate
        {
            get { return processingproductionpicklistprocessingproductiondate; }
            set { processingproductionpicklistprocessingproductiondate = value; }
        }

        private string processingproductionpicklistproductionnumber;
        public string ProcessingProductionPicklistProductionNumber
        {
            get { return processingproductionpicklistproductionnumber; }
            set { processingproductionpicklistproductionnumber = value; }
        }

        private DateTime processingproductionpicklistreferencedate;
        public DateTime ProcessingProductionPicklistReferenceDate
        {
            get { return processingproductionpicklistreferencedate; }
            set { processingproductionpicklistreferencedate = value; }
        }

        private string processingproductionpicklistreferencenumber;
        public string ProcessingProductionPicklistReferenceNumber
        {
            get { return processingproductionpicklistreferencenumber; }
            set { processingproductionpicklistreferencenumber = value; }
        }
    }
}
