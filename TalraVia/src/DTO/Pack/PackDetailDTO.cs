/*
 * Holds one line of pack detail: the pack number and its inspection status, and the transaction,
 * object header and object the line belongs to. It also carries the item and SKU with colour and
 * count, a breakdown of quantities and weights, and the org unit, store and party branch. Stock
 * ledger and reference data, lot and pack, and a list of AutoFifoLotDTO entries complete the line.
 * Every property is a direct pass-through to one private field. Most foreign-key ids start at -1
 * while the remaining numbers start at 0, so the two groups need different checks when deciding
 * whether a value was filled in.
 */
using System.Collections.Generic;

using TalraVia.DTO.Lot;

namespace TalraVia.DTO.Pack
{
	public class PackDetailDTO
	{
		/// <summary>
		/// The constructor does nothing; the field initializers at the bottom of the class supply
		/// the -1 starting values.
		/// </summary>
		public PackDetailDTO() { }

		/// <summary>
		/// PackDetailId has no initializer and starts at 0, unlike PackDetailPackNumberId and the
		/// other ids below it, which start at -1.
		/// </summary>
		public int PackDetailId
		{
			get
			{
				return packdetailid;
			}
			set
			{
				packdetailid = value;
			}
		}

		/// <summary>
		/// A short serial number. Values beyond -32768 to 32767 must be cast in and wrap, for
		/// example (short)33000 gives -32536.
		/// </summary>
		public short PackDetailSlNo
		{
			get
			{
				return packdetailslno;
			}
			set
			{
				packdetailslno = value;
			}
		}

		public int PackDetailPackNumberId
		{
			get
			{
				return packdetailpacknumberid;
			}
			set
			{
				packdetailpacknumberid = value;
			}
		}

		/// <summary>
		/// The pack number text is kept alongside PackDetailPackNumberId. The class does not keep
		/// the two consistent, so changing one leaves the other as it was.
		/// </summary>
		public string PackNumberNumber
		{
			get
			{
				return packnumbernumber;
			}
			set
			{
				packnumbernumber = value;
			}
		}

		/// <summary>
		/// A byte status code for the pack number, stored as given with no range check beyond the
		/// byte type itself.
		/// </summary>
		public byte PackNumberInspectedStatus
        {
            get
            {
                return packnumberinspectedstatus;
            }
            set
            {
                packnumberinspectedstatus = value;
            }
        }

        /// <summary>
        /// Kept separate from PackDetailGoodQuantity further down; the class copies neither value
        /// into the other.
        /// </summary>
        public double PackNumberGoodQuantity
        {
            get
            {
                return packnumbergoodquantity;
            }
            set
            {
                packnumbergoodquantity = value;
            }
        }

        /// <summary>
        /// The transaction type's id, code and name are three independent fields. Only the id has a
        /// -1 starting value; the code and name start as null.
        /// </summary>
        public int BizTransactionTypeId
		{
			get
			{
				return biztransactiontypeid;
			}
			set
			{
				biztransactiontypeid = value;
			}
		}

		public string BizTransactionTypeCode
        {
            get
            {
                return biztransactiontypecode;
            }
            set
            {
                biztransactiontypecode = value;
            }
        }

        public string BizTransactionTypeName
        {
            get
            {
                return biztransactiontypename;
            }
            set
            {
                biztransactiontypename = value;
            }
        }

        /// <summary>
        /// Follows the same id, code and name pattern as the transaction type: the id starts at -1,
        /// and the code and name start at null.
        /// </summary>
        public int ObjectHeaderTypeId
		{
			get
			{
				return objectheadertypeid;
			}
			set
			{
				objectheadertypeid = value;
			}
		}

		public string ObjectHeaderTypeCode
        {
            get
            {
                return objectheadertypecode;
            }
            set
            {
                objectheadertypecode = value;
            }
        }

        public string ObjectHeaderTypeName
        {
            get
            {
                return objectheadertypename;
            }
            set
            {
                objectheadertypename = value;
            }
        }

        /// <summary>
        /// Starts at -1, as does PackDetailObjectId below.
        /// </summary>
        public int PackDetailObjectHeaderId
        {
            get
            {
                return packdetailobjectheaderid;
            }
            set
            {
                packdetailobjectheaderid = value;
            }
        }

        public int ObjectTypeId
		{
			get
			{
				return objecttypeid;
			}
			set
			{
				objecttypeid = value;
			}
		}

		public string ObjectTypeCode
        {
            get
            {
                return objecttypecode;
            }
            set
            {
                objecttypecode = value;
            }
        }

        public string ObjectTypeName
        {
            get
            {
                return objecttypename;
            }
            set
            {
                objecttypename = value;
            }
        }

        public int PackDetailObjectId
        {
            get
            {
                return packdetailobjectid;
            }
            set
            {
                packdetailobjectid = value;
            }
        }

        /// <summary>
        /// Item, SKU, SKU colour and SKU count each pair a -1 starting id with name fields that
        /// start as null. ItemCode and SKUCode follow the same rule.
        /// </summary>
        public int ItemId
		{
			get
			{
				return itemid;
			}
			set
			{
				itemid = value;
			}
		}

		public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        public int SKUId
		{
			get
			{
				return skuid;
			}
			set
			{
				skuid = value;
			}
		}

		public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }
		/// <summary>
		/// SKUColorId and SKUCountId start at -1. Their names are the only text kept for them;
		/// there is no code field.
		/// </summary>
		public int SKUColorId
		{
			get
			{
				return skucolorid;
			}
			set
			{
				skucolorid = value;
			}
		}

		public string SKUColorName
        {
            get
            {
                return skucolorname;
            }
            set
            {
                skucolorname = value;
            }
        }

		public int SKUCountId
		{
			get
			{
				return skucountid;
			}
			set
			{
				skucountid = value;
			}
		}

		public string SKUCountName
        {
            get
            {
                return skucountname;
            }
            set
            {
                skucountname = value;
            }
        }

        /// <summary>
        /// The quantity fields from here through PackDetailOtherQuantity are independent doubles,
        /// and none is computed from the others. For example, a quantity of 100 with a shortage of
        /// 5 and an excess of 0 does not set PackDetailNetQuantity to 95 here.
        /// </summary>
        public double PackDetailQuantity
        {
            get
            {
                return packdetailquantity;
            }
            set
            {
                packdetailquantity = value;
            }
        }

        /// <summary>
        /// Shortage and excess are both stored, so one line can hold a positive value in each at
        /// once. Nothing here forces either of them to 0.
        /// </summary>
        public double PackDetailShortage
        {
            get
            {
                return packdetailshortage;
            }
            set
            {
                packdetailshortage = value;
            }
        }

        public double PackDetailExcess
        {
            get
            {
                return packdetailexcess;
            }
            set
            {
                packdetailexcess = value;
            }
        }

        public double PackDetailNetQuantity
        {
            get
            {
                return packdetailnetquantity;
            }
            set
            {
                packdetailnetquantity = value;
            }
        }

        /// <summary>
        /// Good, rejected, rework and other quantities are stored separately. They are not checked
        /// to sum to any total.
        /// </summary>
        public double PackDetailGoodQuantity
        {
            get
            {
                return packdetailgoodquantity;
            }
            set
            {
                packdetailgoodquantity = value;
            }
        }

        public double PackDetailRejectedQuantity
        {
            get
            {
                return packdetailrejectedquantity;
            }
            set
            {
                packdetailrejectedquantity = value;
            }
        }

        public double PackDetailReworkQuantity
        {
            get
            {
                return packdetailreworkquantity;
            }
            set
            {
                packdetailreworkquantity = value;
            }
        }

        public double PackDetailOtherQuantity
        {
            get
            {
                return packdetailotherquantity;
            }
            set
            {
                packdetailotherquantity = value;
            }
        }

        /// <summary>
        /// Gross, net and tare weights are independent. Setting gross to 12 and tare to 2 leaves
        /// PackDetailNetWeight unchanged rather than giving 10.
        /// </summary>
        public double PackDetailGrossWeight
        {
            get
            {
                return packdetailgrossweight;
            }
            set
            {
                packdetailgrossweight = value;
            }
        }

        public double PackDetailNetWeight
		{
			get
			{
				return packdetailnetweight;
			}
			set
			{
				packdetailnetweight = value;
			}
		}

        /// <summary>
        /// Remarks start as null, not as an empty string. Callers that concatenate or measure them
        /// must allow for null.
        /// </summary>
        public string PackDetailRemarks
        {
            get
            {
                return packdetailremarks;
            }
            set
            {
                packdetailremarks = value;
            }
        }

		/// <summary>
		/// OU, store and party branch each have a -1 starting id, with code and name starting as
		/// null.
		/// </summary>
		public int OUId
		{
			get
			{
				return ouid;
			}
			set
			{
				ouid = value;
			}
		}

		public string OUCode
        {
            get
            {
                return oucode;
            }
            set
            {
                oucode = value;
            }
        }

        public string OUName
        {
            get
            {
                return ouname;
            }
            set
            {
                ouname = value;
            }
        }

        public int StoreId
		{
			get
			{
				return storeid;
			}
			set
			{
				storeid = value;
			}
		}

		public string StoreCode
        {
            get
            {
                return storecode;
            }
            set
            {
                storecode = value;
            }
        }

        public string StoreName
        {
            get
            {
                return storename;
            }
            set
            {
                storename = value;
            }
        }

        public int PartyBranchId
        {
            get
            {
                return partybranchid;
            }
            set
            {
                partybranchid = value;
            }
        }

        public string PartyBranchCode
        {
            get
            {
                return partybranchcode;
            }
            set
            {
                partybranchcode = value;
            }
        }

        public string PartyBranchName
        {
            get
            {
                return partybranchname;
            }
            set
            {
                partybranchname = value;
            }
        }

        /// <summary>
        /// Stock ledger and reference numbers start as null. Their dates start at
        /// DateTime.MinValue, which is also the value read back when no date was assigned.
        /// </summary>
        public string PackDetailStockLedgerNumber
        {
            get
            {
                return packdetailstockledgernumber;
            }
            set
            {
                packdetailstockledgernumber = value;
            }
        }

        public string PackDetailReferenceNumber
        {
            get
            {
                return packdetailreferencenumber;
            }
            set
            {
                packdetailreferencenumber = value;
            }
        }

        public System.DateTime PackDetailStockLedgerDate
        {
            get
            {
                return packdetailstockledgerdate;
            }
            set
            {
                packdetailstockledgerdate = value;
            }
        }

        public System.DateTime PackDetailReferenceDate
        {
            get
            {
                return packdetailreferencedate;
            }
            set
            {
                packdetailreferencedate = value;
            }
        }

        /// <summary>
        /// Location, stock post and material ownership types are raw byte codes. The class does not
        /// check them against any list of allowed values.
        /// </summary>
        public byte PackDetailLocationType
        {
            get
            {
                return packdetaillocationtype;
            }
            set
            {
                packdetaillocationtype = value;
            }
        }

        public byte PackDetailStockPostType
        {
            get
            {
                return packdetailstockposttype;
            }
            set
            {
                packdetailstockposttype = value;
            }
        }

        public byte PackDetailMaterialOwnerShipType
        {
            get
            {
                return packdetailmaterialownershiptype;
            }
            set
            {
                packdetailmaterialownershiptype = value;
            }
        }

        /// <summary>
        /// A plain int with no initializer, so it starts at 0, not -1.
        /// </summary>
        public int PackDetailExciseSlno
        {
            get
            {
                return packdetailexciseslno;
            }
            set
            {
                packdetailexciseslno = value;
            }
        }

        /// <summary>
        /// A double that starts at 0 and is stored unchanged, including negative or fractional
        /// values.
        /// </summary>
        public double PackDetailPackPick
        {
            get
            {
                return packdetailpackpick;
            }
            set
            {
                packdetailpackpick = value;
            }
        }

        public byte PackType
        {
            get
            {
                return packtype;
            }
            set
            {
                packtype = value;
            }
        }

        /// <summary>
        /// LotId has no initializer and starts at 0, while PackId below starts at -1. An unset lot
        /// and an unset pack therefore read differently.
        /// </summary>
        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }

        /// <summary>
        /// The lot number text is kept alongside LotId and is not derived from it.
        /// </summary>
        public string LotNumber
        {
            get
            {
                return lotnumber;
            }
            set
            {
                lotnumber = value;
            }
        }

        public int PackId
        {
            get
            {
                return packid;
            }
            set
            {
                packid = value;
            }
        }

        /// <summary>
        /// PackName is stored here with no PackCode counterpart, and it is not looked up from
        /// PackId.
        /// </summary>
        public string PackName
        {
            get
            {
                return packname;
            }
            set
            {
                packname = value;
            }
        }

        /// <summary>
        /// Tare weight is declared apart from the other weights but is just as unlinked to them.
        /// </summary>
        public double PackDetailTareWeight
        {
            get
            {
                return packdetailtareweight;
            }
            set
            {
                packdetailtareweight = value;
            }
        }

        /// <summary>
        /// Starts at -1 through its field initializer, matching the other foreign-key ids rather
        /// than PackDetailId.
        /// </summary>
        public int DocumentDetailId
        {
            get
            {
                return documentdetailid;
            }
            set
            {
                documentdetailid = value;
            }
        }

        /// <summary>
        /// Has no initializer, so this list is null until a caller assigns one. Code that adds to
        /// or iterates it must create the list first, unlike PackingDTO.PackNumberArray, which
        /// starts empty. The getter hands back the same list object, so changes made through it are
        /// seen by every holder of this DTO.
        /// </summary>
        public List<AutoFifoLotDTO> AutoFifoLotDTOArray
        {
            get
            {
                return autofifolotdtoarray;
            }
            set
            {
                autofifolotdtoarray = value;
            }
        }
        /// <summary>
        /// Planned quantity starts at 0. It is not compared with PackDetailQuantity or with any
        /// other quantity in this class.
        /// </summary>
        public double PlannedQuantity
        {
            get
            {
                return plannedquantity;
            }
            set
            {
                plannedquantity = value;
            }
        }
        #region Private Data Members

        /// <summary>
        /// Fields without initializers take their CLR defaults: 0 for numbers, null for strings and
        /// the list, and DateTime.MinValue for dates.
        /// </summary>
        private int packdetailid;
        private short packdetailslno;
        private string packnumbernumber;
        private byte packnumberinspectedstatus;
        private double packnumbergoodquantity;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private string objectheadertypecode;
        private string objectheadertypename;
        private string objecttypecode;
        private string objecttypename;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private string skucolorname;
        private string skucountname;
        private double packdetailquantity;
        private double packdetailshortage;
        private double packdetailexcess;
        private double packdetailnetquantity;
        private double packdetailgoodquantity;
        private double packdetailrejectedquantity;
        private double packdetailreworkquantity;
        private double packdetailotherquantity;
        private double packdetailgrossweight;
        private double packdetailnetweight;
        private string packdetailremarks;
        private byte packtype;
        private int lotid;
        private string lotnumber;
        private string packname;
        private string oucode;
        private string ouname;
        private string storecode;
        private string storename;
        private string partybranchcode;
        private string partybranchname;
        private byte packdetaillocationtype;
        private byte packdetailstockposttype;
        private byte packdetailmaterialownershiptype;
        private System.DateTime packdetailreferencedate;
        private System.DateTime packdetailstockledgerdate;
        private string packdetailstockledgernumber;
        private string packdetailreferencenumber;
        private int packdetailexciseslno;
        private double packdetailpackpick;
        private double packdetailtareweight;
        private List<AutoFifoLotDTO> autofifolotdtoarray;
        private double plannedquantity;
        /// <summary>
        /// These initializers give each listed id a starting value of -1. Removing one would change
        /// that id's starting value to 0, which callers checking for -1 would then read as set.
        /// </summary>
        private int packdetailpacknumberid = -1;
        private int biztransactiontypeid = -1;
        private int objectheadertypeid = -1;
        private int packdetailobjectheaderid = -1;
        private int objecttypeid = -1;
        private int packdetailobjectid = -1;
        private int itemid = -1;
        private int skuid = -1;
        private int skucolorid = -1;
        private int skucountid = -1;
        private int packid = -1;
        private int ouid = -1;
        private int storeid = -1;
        private int partybranchid = -1;
        private int documentdetailid = -1;
        #endregion
	}
}
