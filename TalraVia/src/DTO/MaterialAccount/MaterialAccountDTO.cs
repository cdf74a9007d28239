/*
 * Carries one material account record as mutable properties: its id, code and name, a byte
 * MaterialAccountIsTransactionTypeBased value, id/code/name triples for stock, consumption,
 * cost-of-goods, Wip, WipStock, Cogm and cost center accounts, audit, sort, status and version
 * values, and a list of MaterialAccountDetailDTO rows. The detail list is created with the object,
 * so MaterialAccountDetailArray returns an empty list rather than null until a caller replaces it.
 * WipAccountId, WipStockAccountId and CogmAccountId start at -1 while the other ids start at 0,
 * and no setter validates anything.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.MaterialAccount
{
    public class MaterialAccountDTO
    {
        int materialaccountid;
        string materialaccountcode;
        string materialaccountname;
        /// <summary>
        /// byte rather than bool, so it accepts 0 to 255; callers reading it decide which values
        /// count as set.
        /// </summary>
        byte materialaccountistransactiontypebased;
        /// <summary>
        /// Stock, consumption and cost-of-goods account ids read 0 on a new instance, unlike the
        /// three initialised to -1 further down.
        /// </summary>
        int stockaccountid;
        /// <summary>
        /// Each code and name is set independently of its id, so changing StockAccountId alone
        /// leaves the old code and name in place.
        /// </summary>
        string stockaccountcode;
        string stockaccountname;
        int consumptionaccountid;
        string consumptionaccountcode;
        string consumptionaccountname;
        int costofgoodsaccountid;
        string costofgoodsaccountcode;
        string costofgoodsaccountname;
        /// <summary>
        /// Initialised to -1, so a new instance reports -1 here; without the initializer it would
        /// report 0 like the stock account id.
        /// </summary>
        int wipaccountid = -1;
        string wipaccountcode;
        string wipaccountname;
        /// <summary>
        /// Also -1 on a new instance, matching wipaccountid.
        /// </summary>
        int wipstockaccountid = -1;
        string wipstockaccountcode;
        string wipstockaccountname;
        /// <summary>
        /// -1 on a new instance, the third of the three ids given this start value.
        /// </summary>
        int cogmaccountid = -1;
        string cogmaccountcode;
        string cogmaccountname;
        /// <summary>
        /// Audit ids and names are independent fields; the names are not looked up from the ids
        /// here.
        /// </summary>
        int materialaccountcreatedbyid;
        /// <summary>
        /// DateTime is a value type, so the created and modified dates read DateTime.MinValue until
        /// assigned.
        /// </summary>
        DateTime materialaccountcreatedon;
        string materialaccountcreatedbyname;
        int materialaccountmodifiedbyid;
        DateTime materialaccountmodifiedon;
        string materialaccountmodifiedbyname;
        /// <summary>
        /// Sort order and version are shorts, limited to -32768 to 32767; status is a byte, limited
        /// to 0 to 255.
        /// </summary>
        short materialaccountsortorder;
        byte materialaccountstatus;
        short materialaccountversion;
        /// <summary>
        /// Cost center triple, declared after the audit fields but exposed by properties placed
        /// before them; this order has no effect on behaviour.
        /// </summary>
        int costcenterid;
        string costcentercode;
        string costcentername;
        /// <summary>
        /// Created with each instance, so Add works without a prior assignment; the getter returns
        /// this same list object, so rows added through MaterialAccountDetailArray become part of
        /// this DTO.
        /// </summary>
        List<MaterialAccountDetailDTO> materialaccountdetail = new List<MaterialAccountDetailDTO>(); 

        /// <summary>
        /// Does no work of its own; the field initializers, including the new detail list and the
        /// -1 ids, run before this body.
        /// </summary>
        public MaterialAccountDTO()
        {

        }

        /// <summary>
        /// Getter and setter pass the int through unchanged; negative values are accepted.
        /// </summary>
        public int MaterialAccountId
        {
            get 
            {
                return materialaccountid;
            }
            set 
            {
                materialaccountid = value;
            }
        }

        public string MaterialAccountCode
        {
            get 
            {
                return materialaccountcode;
            }
            set 
            {
                materialaccountcode = value;
            }
        }

        public string MaterialAccountName
        {
            get 
            {
                return materialaccountname;
            }
            set 
            {
                materialaccountname = value;
            }
        }

        /// <summary>
        /// Returns the raw byte with no conversion to bool.
        /// </summary>
        public byte MaterialAccountIsTransactionTypeBased
        {
            get 
            {
                return materialaccountistransactiontypebased;
            }
            set 
            {
                materialaccountistransactiontypebased = value;
            }
        }

        public int StockAccountId
        {
            get 
            {
                return stockaccountid;
            }
            set 
            {
                stockaccountid = value;
            }
        }

        public string StockAccountCode
        {
            get 
            {
                return stockaccountcode;
            }
            set 
            {
                stockaccountcode = value;
            }
        }

        public string StockAccountName
        {
            get 
            {
                return stockaccountname;
            }
            set 
            {
                stockaccountname = value;
            }
        }

        public int ConsumptionAccountId
        {
            get 
            {
                return consumptionaccountid;
            }
            set 
            {
                consumptionaccountid = value;
            }
        }

        public string ConsumptionAccountCode
        {
            get 
            {
                return consumptionaccountcode;
            }
            set 
            {
                consumptionaccountcode = value;
            }
        }

        public string ConsumptionAccountName
        {
            get 
            {
                return consumptionaccountname;
            }
            set 
            {
                consumptionaccountname = value;
            }
        }

        public int CostOfGoodsAccountId
        {
            get 
            {
                return costofgoodsaccountid;
            }
            set 
            {
                costofgoodsaccountid = value;
            }
        }

        public string CostOfGoodsAccountCode
        {
            get 
            {
                return costofgoodsaccountcode;
            }
            set 
            {
                costofgoodsaccountcode = value;
            }
        }

        public string CostOfGoodsAccountName
        {
            get 
            {
                return costofgoodsaccountname;
            }
            set 
            {
                costofgoodsaccountname = value;
            }
        }

        /// <summary>
        /// Returns -1 until set because of the wipaccountid initializer.
        /// </summary>
        public int WipAccountId
        {
            get 
            {
                return wipaccountid;
            }
            set 
            {
                wipaccountid = value;
            }
        }

        public string WipAccountCode
        {
            get 
            {
                return wipaccountcode;
            }
            set 
            {
                wipaccountcode = value;
            }
        }

        public string WipAccountName
        {
            get 
            {
                return wipaccountname;
            }
            set 
            {
                wipaccountname = value;
            }
        }

        public int WipStockAccountId
        {
            get 
            {
                return wipstockaccountid;
            }
            set 
            {
                wipstockaccountid = value;
            }
        }

        public string WipStockAccountCode
        {
            get 
            {
                return wipstockaccountcode;
            }
            set 
            {
                wipstockaccountcode = value;
            }
        }

        public string WipStockAccountName
        {
            get 
            {
                return wipstockaccountname;
            }
            set 
            {
                wipstockaccountname = value;
            }
        }

        /// <summary>
        /// Returns -1 until set, like WipAccountId and WipStockAccountId.
        /// </summary>
        public int CogmAccountId
        {
            get 
            {
                return cogmaccountid;
            }
            set 
            {
                cogmaccountid = value;
            }
        }

        public string CogmAccountCode
        {
            get 
            {
                return cogmaccountcode;
            }
            set 
            {
                cogmaccountcode = value;
            }
        }

        public string CogmAccountName
        {
            get 
            {
                return cogmaccountname;
            }
            set 
            {
                cogmaccountname = value;
            }
        }

        /// <summary>
        /// Reads 0 on a new instance, so an unset cost center cannot be told apart from an
        /// explicitly stored 0.
        /// </summary>
        public int CostCenterId
        {
            get
            {
                return costcenterid;
            }
            set
            {
                costcenterid = value;
            }
        }

        public string CostCenterCode
        {
            get
            {
                return costcentercode;
            }
            set
            {
                costcentercode = value;
            }
        }

        public string CostCenterName
        {
            get
            {
                return costcentername;
            }
            set
            {
                costcentername = value;
            }
        }

        public int MaterialAccountCreatedById
        {
            get 
            {
                return materialaccountcreatedbyid;
            }
            set 
            {
                materialaccountcreatedbyid = value;
            }
        }

        public DateTime MaterialAccountCreatedOn
        {
            get 
            {
                return materialaccountcreatedon;
            }
            set 
            {
                materialaccountcreatedon = value;
            }
        }

        public string MaterialAccountCreatedByName
        {
            get 
            {
                return materialaccountcreatedbyname;
            }
            set 
            {
                materialaccountcreatedbyname = value;
            }
        }

        public int MaterialAccountModifiedById
        {
            get 
            {
                return materialaccountmodifiedbyid;
            }
            set 
            {
                materialaccountmodifiedbyid = value;
            }
        }

        public DateTime MaterialAccountModifiedOn
        {
            get 
            {
                return materialaccountmodifiedon;
            }
            set 
            {
                materialaccountmodifiedon = value;
            }
        }

        public string MaterialAccountModifiedByName
        {
            get 
            {
                return materialaccountmodifiedbyname;
            }
            set 
            {
                materialaccountmodifiedbyname = value;
            }
        }

        public short MaterialAccountSortOrder
        {
            get 
            {
                return materialaccountsortorder;
            }
            set 
            {
                materialaccountsortorder = value;
            }
        }

        public byte MaterialAccountStatus
        {
            get 
            {
                return materialaccountstatus;
            }
            set 
            {
                materialaccountstatus = value;
            }
        }

        public short MaterialAccountVersion
        {
            get 
            {
                return materialaccountversion;
            }
            set 
            {
                materialaccountversion = value;
            }
        }

        /// <summary>
        /// The setter replaces the reference rather than copying rows, so assigning a caller's list
        /// makes both share it, and assigning null makes the getter return null, after which Add on
        /// the result throws NullReferenceException.
        /// </summary>
        public List<MaterialAccountDetailDTO> MaterialAccountDetailArray
        {
            get
            {
                return materialaccountdetail;
            }
            set
            {
                materialaccountdetail = value;
            }
        }

    }
}
