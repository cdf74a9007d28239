/*
 * Describes one operation inside a production process. It records which process it belongs to and
 * its sequence number, which operation it is, and its start and end, each given as a date, a short
 * time and a string. It also owns two child lists, the ProductionResourceDTO entries used and the
 * MMParameterDTO parameters. ProductionProcessDTO holds these operations in
 * ProductionOperationArray, and each resource in turn holds its stoppages, so the objects nest
 * from process to operation to resource to stoppage.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.MMHead;

namespace TalraVia.DTO.Production
{
    public class ProductionOperationDTO
    {
        public int ProductionOperationId
        {
            get { return productionoperationid; }
            set { productionoperationid = value; }
        }



        /// <summary>
        /// ProductionProcessId is stored on the operation itself. Adding the operation to a
        /// process's list does not set it, so a caller keeps it in step with the parent.
        /// </summary>
        public int ProductionProcessId
        {
            get { return productionprocessid; }
            set { productionprocessid = value; }
        }



        public short ProductionOperationSlNo
        {
            get { return productionoperationslno; }
            set { productionoperationslno = value; }
        }

        public int OperationId
        {
            get { return operationid; }
            set { operationid = value; }
        }



        public string OperationCode
        {
            get { return operationcode; }
            set { operationcode = value; }
        }



        public string OperationName
        {
            get { return operationname; }
            set { operationname = value; }
        }


        /// <summary>
        /// Start and end are each split over three members: a DateTime, a short and a string. None
        /// is derived from another, so a caller must set all three for them to agree.
        /// </summary>
        public DateTime ProductionOperationStartDate
        {
            get { return productionoperationstartdate; }
            set { productionoperationstartdate = value; }
        }



        public short ProductionOperationStartTime
        {
            get { return productionoperationstarttime; }
            set { productionoperationstarttime = value; }
        }



        public string ProductionOperationCalStartTime
        {
            get { return productionoperationcalstarttime; }
            set { productionoperationcalstarttime = value; }
        }



        public DateTime ProductionOperationEndDate
        {
            get { return productionoperationenddate; }
            set { productionoperationenddate = value; }
        }



        public short ProductionOperationEndTime
        {
            get { return productionoperationendtime; }
            set { productionoperationendtime = value; }
        }



        public string ProductionOperationCalEndTime
        {
            get { return productionoperationcalendtime; }
            set { productionoperationcalendtime = value; }
        }

        /// <summary>
        /// Both list setters store the reference they are given. Assigning null makes the getter
        /// return null instead of the empty list created with the object.
        /// </summary>
        public List<ProductionResourceDTO> ProductionResourceArray
        {
            get
            {
                return productionresourcearray;
            }
            set
            {
                productionresourcearray = value;
            }
        }

        public List<MMParameterDTO> ParameterArray
        {
            get
            {
                return parameterarray;
            }
            set
            {
                parameterarray = value;
            }
        }
        private int productionoperationid;
        private short productionoperationslno;
        private string operationcode;
        private string operationname;
        private DateTime productionoperationstartdate;
        private short productionoperationstarttime;
        private string productionoperationcalstarttime;
        private DateTime productionoperationenddate;
        private short productionoperationendtime;
        private string productionoperationcalendtime;
        /// <summary>
        /// ProductionProcessId and OperationId start at -1. ProductionOperationId has no
        /// initializer, so a new operation reports 0 for its own id.
        /// </summary>
        private int productionprocessid = -1;
        private int operationid = -1;
      
        /// <summary>
        /// Both lists are built per instance, so a new operation starts with two empty lists, not
        /// null, and shares neither with another operation.
        /// </summary>
        private List<ProductionResourceDTO> productionresourcearray = new List<ProductionResourceDTO>();
        private List<MMParameterDTO> parameterarray = new List<MMParameterDTO>();        

    }
}
