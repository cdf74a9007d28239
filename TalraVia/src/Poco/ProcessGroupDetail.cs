/*
 * One line of a ProcessGroup, linking the group to an MMDetail, an IndentMaterial, an IndentDetail
 * and a SKU, with its own input and output quantities. It is [Serializable] and made only of
 * virtual get/set properties, with no checks.
 */
using System;

namespace TalraVia.Poco
{
    [Serializable]
    public class ProcessGroupDetail
    {
        private int id;
        /// <summary>
        /// Back-reference to the header. It is not added to ProcessGroup.ProcessGroupDetailArray
        /// automatically, so both sides must be set.
        /// </summary>
        private ProcessGroup processgroup;
        /// <summary>
        /// An Int16 serial number, limited to 32767. Uniqueness within a group is not enforced
        /// here.
        /// </summary>
        private Int16 slno;
        private MMDetail mmdetail;
        private IndentMaterial indentmaterial;
        /// <summary>
        /// Input and output quantities are independent, and the output may exceed the input. They
        /// do not update the group totals.
        /// </summary>
        private double processinputquantity;
        private double processoutputquantity;
        private IndentDetail indentdetail;
        private SKU sku;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual ProcessGroup ProcessGroup
        {
            get { return processgroup; }
            set { processgroup = value; }
        }

        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public virtual MMDetail MMDetail
        {
            get { return mmdetail; }
            set { mmdetail = value; }
        }

        public virtual IndentMaterial IndentMaterial
        {
            get { return indentmaterial; }
            set { indentmaterial = value; }
        }

        public virtual double ProcessInputQuantity
        {
            get { return processinputquantity; }
            set { processinputquantity = value; }
        }

        public virtual double ProcessOutputQuantity
        {
            get { return processoutputquantity; }
            set { processoutputquantity = value; }
        }

        public virtual IndentDetail IndentDetail
        {
            get { return indentdetail; }
            set { indentdetail = value; }
        }

        public virtual SKU SKU
        {
            get { return sku; }
            set { sku = value; }
        }


    }
}
