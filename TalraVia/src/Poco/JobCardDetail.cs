/*
 * JobCardDetail holds one item line of a JobCard, with its links to possible source records, its
 * quantities and weight, and a list of JobCardMaterial rows. Each member is a virtual property
 * over a private field, with a plain get and set that neither checks nor derives anything. The
 * line links to its card through the JobCard reference, and each material row links back to the
 * line through its own JobCardDetail reference. Neither side of either link updates the other, so
 * a caller that builds or moves lines and rows must set both ends itself.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    /// <summary>
    /// One item line on a job card, with the materials issued against it.
    /// </summary>
    [Serializable]
    public class JobCardDetail
    {
        #region -Private Declarations-
			/// <summary>
			/// ProductionPlanDetail, IndentMaterial, ProcessGroup and MMDetail are separate
			/// references. Nothing here limits how many are set at once.
			/// </summary>
			private int id; private JobCard jobcard; private short slno; private byte linktype; private ProductionPlanDetail productionplandetail; private IndentMaterial indentmaterial; private ProcessGroup processgroup; private MMDetail mmdetail; private Item item; private SKU sku; private double packquantity; private double totalquantity; private UOM uom; private double totalweight;private IList<JobCardMaterial> jobcardmaterial //Referencing
            ; 
        #endregion
        #region -Public properties Delarations-
			/// <summary>
			/// Id is an int and stays 0 until it is assigned, because nothing here sets it.
			/// </summary>
			public virtual int Id 
			{
				get 
                { 
                return id;
                }

				set 
                { 
                id = value; 
                }
            }
			/// <summary>
			/// Setting JobCard does not add this line to that card's JobCardDetailArray, and
			/// clearing it does not remove the line from the list.
			/// </summary>
			public virtual JobCard JobCard
			{
				get 
                { 
                return jobcard;
                }

				set 
                { 
                jobcard = value; 
                }
            }
			/// <summary>
			/// SlNo is a short, so it holds only -32768 to 32767. Nothing checks that it is unique
			/// among the lines of one card.
			/// </summary>
			public virtual short SlNo
			{
				get 
                { 
                return slno;
                }

				set 
                { 
                slno = value; 
                }
            }
			/// <summary>
			/// LinkType is a byte code stored as given. No member here reads it.
			/// </summary>
			public virtual byte LinkType
			{
				get 
                { 
                return linktype;
                }

				set 
                { 
                linktype = value; 
                }
            }
			public virtual ProductionPlanDetail ProductionPlanDetail
			{
				get 
                { 
                return productionplandetail;
                }

				set 
                { 
                productionplandetail = value; 
                }
            }
			public virtual IndentMaterial IndentMaterial
			{
				get 
                { 
                return indentmaterial;
                }

				set 
                { 
                indentmaterial = value; 
                }
            }
			public virtual ProcessGroup ProcessGroup
			{
				get 
                { 
                return processgroup;
                }

				set 
                { 
                processgroup = value; 
                }
            }
			public virtual MMDetail MMDetail
			{
				get 
                { 
                return mmdetail;
                }

				set 
                { 
                mmdetail = value; 
                }
            }
			/// <summary>
			/// Item and SKU are set on their own, and nothing checks that the SKU belongs to the
			/// item.
			/// </summary>
			public virtual Item Item
			{
				get 
                { 
                return item;
                }

				set 
                { 
                item = value; 
                }
            }
			public virtual SKU SKU
			{
				get 
                { 
                return sku;
                }

				set 
                { 
                sku = value; 
                }
            }
			/// <summary>
			/// PackQuantity, TotalQuantity and TotalWeight are independent doubles. None is
			/// computed from another.
			/// </summary>
			public virtual double PackQuantity
			{
				get 
                { 
                return packquantity;
                }

				set 
                { 
                packquantity = value; 
                }
            }
			public virtual double TotalQuantity
			{
				get 
                { 
                return totalquantity;
                }

				set 
                { 
                totalquantity = value; 
                }
            }
			/// <summary>
			/// Changing UOM does not convert PackQuantity or TotalQuantity. The stored numbers stay
			/// as they were under the old unit.
			/// </summary>
			public virtual UOM UOM
			{
				get 
                { 
                return uom;
                }

				set 
                { 
                uom = value; 
                }
            }
			/// <summary>
			/// TotalWeight is not summed from the Weight values of the rows in
			/// JobCardMaterialArray, so the two can disagree. For example, rows of 2.0 and 3.0
			/// leave TotalWeight unchanged at whatever was last set.
			/// </summary>
			public virtual double TotalWeight
			{
				get 
                { 
                return totalweight;
                }

				set 
                { 
                totalweight = value; 
                }
            }
			/// <summary>
			/// Each JobCardMaterial points back to this line. The list is null until it is
			/// assigned.
			/// </summary>
			public virtual IList<JobCardMaterial> JobCardMaterialArray
			{
				get 
                { 
                return jobcardmaterial;
                }

				// Assigning a new list does not change the JobCardDetail reference on the rows
				// inside it.
				set 
                { 
                jobcardmaterial = value; 
                }
            }
        #endregion
    }
}
