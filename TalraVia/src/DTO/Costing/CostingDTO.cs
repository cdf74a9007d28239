/*
 * Groups one costing record: ids for the costing, its detail and its document, an int costing
 * type, and three lists of purchase, process and expense rows. The lists are created empty with
 * each instance, so rows can be added to a new object without allocating lists first.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Costing
{
    [Serializable()]
    public class CostingDTO
    {
        #region Variables

        private int costingid;
        private int costingdetailid;
        private int documentid;
        /// <summary>
        /// These initializers run for each new instance, so two CostingDTO objects share a list
        /// only if a setter assigns the same list to both.
        /// </summary>
        private List<CostPurchaseDTO> costpurchasedto = new List<CostPurchaseDTO>();
        private List<CostProcessDTO> costprocessdto = new List<CostProcessDTO>();
        private List<CostExpancesDTO> costexpancesdto = new List<CostExpancesDTO>();
        private int costingtype;
        #endregion

        #region Constructor

        public CostingDTO()
        {
        }

        #endregion

        #region Properties

        public int CostingType
        {
            get
            {
                return costingtype;
            }
            set
            {
                costingtype = value;
            }
        }
        public int CostingId
        {
            get
            {
                return costingid;
            }
            set
            {
                costingid = value;
            }
        }

        public int CostingDetailId
        {
            get
            {
                return costingdetailid;
            }
            set
            {
                costingdetailid = value;
            }
        }

        public int DocumentId
        {
            get
            {
                return documentid;
            }
            set
            {
                documentid = value;
            }
        }

        /// <summary>
        /// The property has the same name as its element type; in type positions such as
        /// List&lt;CostPurchaseDTO&gt;, C# looks up only types, so that name still means the class
        /// there. The getter returns the live list, so adding to it changes this object. The setter
        /// accepts null, after which the getter returns null.
        /// </summary>
        public List<CostPurchaseDTO> CostPurchaseDTO
        {
            get
            {
                return costpurchasedto;
            }
            set
            {
                costpurchasedto = value;
            }
        }

        public List<CostProcessDTO> CostProcessDTO
        {
            get
            {
                return costprocessdto;
            }
            set
            {
                costprocessdto = value;
            }
        }

        public List<CostExpancesDTO> CostExpancesDTO
        {
            get
            {
                return costexpancesdto;
            }
            set
            {
                costexpancesdto = value;
            }
        }
        #endregion
    }
}
