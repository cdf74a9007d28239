/*
 * Records how a quantity of one item and SKU on a document splits into good, rejected, rework and
 * other quantities against a Reason, with an optional Lot and remarks. The owning records are
 * identified loosely: ObjectHeaderType and ObjectType are Entity references, each paired with a
 * plain int id, so the class ties itself to no specific header or line type. The class is marked
 * [Serializable]. Every property is a virtual get/set over a private field, with no checks and no
 * computed totals.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.AdminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// For runtime binary serialization to succeed, every object reached through these fields, such
    /// as Entity, BIZTransactionType, Item, SKU, Reason and Lot, must itself be serializable, or
    /// serialization throws.
    /// </summary>
    [Serializable]
    public class ItemReason
    {
        #region -Private Declarations-
			/// <summary>
			/// On a new instance the ids, SlNo and quantities are 0, DocumentDate is
			/// DateTime.MinValue, and every reference is null.
			/// </summary>
			private int id; private Entity objectheadertype; private int objectheaderid; private Entity objecttype; private int objectid; private BIZTransactionType biztransactiontype; private Item item; private SKU sku; private DateTime documentdate; private short slno; private Reason reason; private double goodquantity; private double rejectedquantity; private double reworkquantity; private double otherquantity; private string remarks; private Lot lot;
        #endregion
        #region -Public properties Delarations-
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
			/// ObjectHeaderType and ObjectHeaderId form a pair. The int is not checked against the
			/// Entity, so a mismatched pair is stored without complaint.
			/// </summary>
			public virtual Entity ObjectHeaderType
			{
				get 
                { 
                return objectheadertype;
                }

				set 
                { 
                objectheadertype = value; 
                }
            }
			public virtual int ObjectHeaderId
			{
				get 
                { 
                return objectheaderid;
                }

				set 
                { 
                objectheaderid = value; 
                }
            }
			/// <summary>
			/// ObjectType and ObjectId form the same kind of pair one level down, and ObjectId is
			/// likewise an unchecked int.
			/// </summary>
			public virtual Entity ObjectType
			{
				get 
                { 
                return objecttype;
                }

				set 
                { 
                objecttype = value; 
                }
            }
			public virtual int ObjectId
			{
				get 
                { 
                return objectid;
                }

				set 
                { 
                objectid = value; 
                }
            }
			/// <summary>
			/// Stores the transaction type for the record as given; nothing here ties it to
			/// ObjectHeaderType.
			/// </summary>
			public virtual BIZTransactionType BIZTransactionType
			{
				get 
                { 
                return biztransactiontype;
                }

				set 
                { 
                biztransactiontype = value; 
                }
            }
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
			public virtual DateTime DocumentDate
			{
				get 
                { 
                return documentdate;
                }

				set 
                { 
                documentdate = value; 
                }
            }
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
			public virtual Reason Reason
			{
				get 
                { 
                return reason;
                }

				set 
                { 
                reason = value; 
                }
            }
			/// <summary>
			/// The four quantities are stored independently and no total property exists. A caller
			/// wanting the whole count adds them: 8 good, 1 rejected, 1 rework and 0 other gives
			/// 10. Nothing rejects negative values.
			/// </summary>
			public virtual double GoodQuantity
			{
				get 
                { 
                return goodquantity;
                }

				set 
                { 
                goodquantity = value; 
                }
            }
			public virtual double RejectedQuantity
			{
				get 
                { 
                return rejectedquantity;
                }

				set 
                { 
                rejectedquantity = value; 
                }
            }
			public virtual double ReworkQuantity
			{
				get 
                { 
                return reworkquantity;
                }

				set 
                { 
                reworkquantity = value; 
                }
            }
			public virtual double OtherQuantity
			{
				get 
                { 
                return otherquantity;
                }

				set 
                { 
                otherquantity = value; 
                }
            }
			public virtual string Remarks
			{
				get 
                { 
                return remarks;
                }

				set 
                { 
                remarks = value; 
                }
            }
			/// <summary>
			/// Lot is optional: it is null on a new instance and nothing here requires it.
			/// </summary>
			public virtual Lot Lot
			{
				get 
                { 
                return lot;
                }

				set 
                { 
                lot = value; 
                }
            }
        #endregion
    }
}
