/*
 * Carries one routing version header: routing and item identity, version number, validity dates,
 * remarks, work order type, quantity, SKU and nesting plan references, three byte flags, and the
 * list of RoutingVersionDetailDTO rows beneath it. Each property passes its field straight
 * through. Only the field initializers give non-zero starting values: -1 for the item, SKU and
 * nesting plan ids, 1 for IsLastProcessWIP, and an empty detail list.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Routing
{
    public class RoutingVersionDTO
    {
        #region Private Variables
        private int routingversionid;
        /// <summary>
        /// RoutingId, code and name are independent fields that the caller fills together; none is
        /// derived from another.
        /// </summary>
        private int routingid;
        private string routingcode;
        private string routingname;
        /// <summary>
        /// RoutingItemId starts at 0 while ItemId below starts at -1, so a new instance reports
        /// RoutingItemId 0 and ItemId -1 until a caller sets them.
        /// </summary>
        private int routingitemid;
        private int itemid = -1;
        /// <summary>
        /// The version number is a short, range -32768 to 32767; nothing here increments it or
        /// checks that it is positive.
        /// </summary>
        private short routingversionversion;
        /// <summary>
        /// Both dates default to DateTime.MinValue when not set. Neither setter compares them, so a
        /// ToDate earlier than FromDate is stored as given.
        /// </summary>
        private DateTime routingversionfromdate;
        private DateTime routingversiontodate;
        private string routingversionremarks;
        /// <summary>
        /// Work order type is a byte code kept as given; this class restricts it only to the byte
        /// range 0 to 255.
        /// </summary>
        private byte routingversionworkordertype;
        private double routingversionquantity;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// SKU id starts at -1, as do ItemId and NestingPlanId, so a check for a value never
        /// assigned compares against -1, not 0.
        /// </summary>
        private int skuid = -1;
        private string skucode;
        private string skuname;
        private int nestingplanid = -1;
        private string nestingplancode;
        /// <summary>
        /// The byte flags start at 0 except IsLastProcessWIP, which starts at 1; the setters accept
        /// any value from 0 to 255.
        /// </summary>
        private byte isskuposting;
        private byte isstageorprocess;
        private byte islastprocesswip = 1;
        /// <summary>
        /// The list is created per instance, so Add works on a new object without first assigning a
        /// list. Two objects share a list only if a caller assigns the same list to both.
        /// </summary>
        private List<RoutingVersionDetailDTO> routingversiondetailarray = new List<RoutingVersionDetailDTO>();
        #endregion Private Variables

        #region Public Variables
        public int RoutingVersionId
        {
            get
            {
                return routingversionid;
            }

            set
            {
                routingversionid = value;
            }
        }

        public int RoutingId
        {
            get
            {
                return routingid;
            }

            set
            {
                routingid = value;
            }
        }

        public string RoutingCode
        {
            get
            {
                return routingcode;
            }

            set
            {
                routingcode = value;
            }
        }

        public string RoutingName
        {
            get
            {
                return routingname;
            }

            set
            {
                routingname = value;
            }
        }

        public int RoutingItemId
        {
            get
            {
                return routingitemid;
            }

            set
            {
                routingitemid = value;
            }
        }

        public short RoutingVersionVersion
        {
            get
            {
                return routingversionversion;
            }

            set
            {
                routingversionversion = value;
            }
        }

        public DateTime RoutingVersionFromDate
        {
            get
            {
                return routingversionfromdate;
            }

            set
            {
                routingversionfromdate = value;
            }
        }

        public DateTime RoutingVersionToDate
        {
            get
            {
                return routingversiontodate;
            }

            set
            {
                routingversiontodate = value;
            }
        }

        public string RoutingVersionRemarks
        {
            get
            {
                return routingversionremarks;
            }

            set
            {
                routingversionremarks = value;
            }
        }

        public byte RoutingVersionWorkOrderType
        {
            get
            {
                return routingversionworkordertype;
            }

            set
            {
                routingversionworkordertype = value;
            }
        }

        public double RoutingVersionQuantity
        {
            get
            {
                return routingversionquantity;
            }

            set
            {
                routingversionquantity = value;
            }
        }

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

        public int NestingPlanId
        {
            get
            {
                return nestingplanid;
            }

            set
            {
                nestingplanid = value;
            }
        }

        public string NestingPlanCode
        {
            get
            {
                return nestingplancode;
            }

            set
            {
                nestingplancode = value;
            }
        }

        /// <summary>
        /// The getter returns the live list, so adding or removing rows through it changes this
        /// object. The setter replaces the reference without copying and accepts null, after which
        /// the getter returns null.
        /// </summary>
        public List<RoutingVersionDetailDTO> RoutingVersionDetailArray
        {
            get
            {
                return routingversiondetailarray;
            }

            set
            {
                routingversiondetailarray = value;
            }
        }

        public byte IsSKUPosting
        {
            get
            {
                return isskuposting;
            }

            set
            {
                isskuposting = value;
            }
        }

        public byte IsStageOrProcess
        {
            get
            {
                return isstageorprocess;
            }

            set
            {
                isstageorprocess = value;
            }
        }

        /// <summary>
        /// Reads 1 on a new instance because of its field initializer, not because of any logic
        /// here.
        /// </summary>
        public byte IsLastProcessWIP
        {
            get
            {
                return islastprocesswip;
            }

            set
            {
                islastprocesswip = value;
            }
        }
        #endregion
    }
}
