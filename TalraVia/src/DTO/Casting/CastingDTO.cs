/*
 * Describes one casting document and its rows. The document has a number and date, the OU, period
 * and business transaction type each given as id, code and name, a period date range, a store, a
 * status and version, and created and modified audit fields. Rows are kept in CastingDetailArray,
 * which starts empty, so a new document can take rows through Add at once. Every property reads or
 * writes its own field without checks, and nothing here copies CastingId or CastingNumber into the
 * rows.
 */
using System;

using System.Collections.Generic;





namespace TalraVia.DTO.Casting

{
    public class CastingDTO

    {

        /// <summary>
        /// Empty, so only the field initialisers run: StoreId becomes -1 and the detail list is
        /// created, while everything else keeps its type default.
        /// </summary>
        public CastingDTO()

        {

        }

        #region Properties

        private Int32 castingid;

        public Int32 CastingId

        {

            get { return this.castingid; }

            set { this.castingid = value; }

        }



        private String castingnumber;

        /// <summary>
        /// Declared with the string keyword while the field uses String; both name System.String,
        /// so the two match.
        /// </summary>
        public string CastingNumber

        {

            get { return this.castingnumber; }

            set { this.castingnumber = value; }

        }



        private Int32 ouid;

        public Int32 OUId

        {

            get { return this.ouid; }

            set { this.ouid = value; }

        }



        private String oucode;

        public String OUCode

        {

            get { return this.oucode; }

            set { this.oucode = value; }

        }



        private String ouname;

        public String OUName

        {

            get { return this.ouname; }

            set { this.ouname = value; }

        }



        private Int32 periodid;

        public Int32 PeriodId

        {

            get { return periodid; }

            set { periodid = value; }

        }



        private String periodcode;

        public String PeriodCode

        {

            get { return periodcode; }

            set { periodcode = value; }

        }



        private String periodname;

        public String PeriodName

        {

            get { return periodname; }

            set { periodname = value; }

        }



        /// <summary>
        /// PeriodFromDate and PeriodToDate are independent fields with no order enforced, and both
        /// read DateTime.MinValue until set.
        /// </summary>
        private DateTime periodfromdate;

        public DateTime PeriodFromDate

        {

            get { return periodfromdate; }

            set { periodfromdate = value; }

        }



        private DateTime periodtodate;

        public DateTime PeriodToDate

        {

            get { return periodtodate; }

            set { periodtodate = value; }

        }



        private Int32 biztransactiontypeid;

        public Int32 BizTransactionTypeId

        {

            get { return biztransactiontypeid; }

            set { biztransactiontypeid = value; }

        }



        private String biztransactiontypecode;

        public String BizTransactionTypeCode

        {

            get { return biztransactiontypecode; }

            set { biztransactiontypecode = value; }

        }



        private String biztransactiontypename;

        public String BizTransactionTypeName

        {

            get { return biztransactiontypename; }

            set { biztransactiontypename = value; }

        }



        /// <summary>
        /// Not checked against the period range, so a date outside it is stored as given.
        /// </summary>
        private DateTime castingdate;

        public DateTime CastingDate

        {

            get { return castingdate; }

            set { castingdate = value; }

        }

        /// <summary>
        /// Starts at -1 rather than 0, so a new document whose store is never assigned reports -1
        /// from StoreId.
        /// </summary>
        private Int32 storeid = -1;

        public Int32 StoreId

        {

            get { return this.storeid; }

            set { this.storeid = value; }

        }



        private String storecode;

        public String StoreCode

        {

            get { return this.storecode; }

            set { this.storecode = value; }

        }



        private String storename;

        public String StoreName

        {

            get { return this.storename; }

            set { this.storename = value; }

        }



        /// <summary>
        /// The Byte status takes 0 to 255 and the Int16 version below takes -32768 to 32767; this
        /// type changes neither.
        /// </summary>
        private Byte castingstatus;

        public Byte CastingStatus

        {

            get { return this.castingstatus; }

            set { this.castingstatus = value; }

        }



        private Int16 castingversion;

        public Int16 CastingVersion

        {

            get { return this.castingversion; }

            set { this.castingversion = value; }

        }



        private Int32 castingcreatedbyid;

        public Int32 CastingCreatedById

        {

            get { return this.castingcreatedbyid; }

            set { this.castingcreatedbyid = value; }

        }



        private DateTime castingcreatedon;

        public DateTime CastingCreatedOn

        {

            get { return this.castingcreatedon; }

            set { this.castingcreatedon = value; }

        }



        private Int32 castingmodifiedbyid;

        public Int32 CastingModifiedById

        {

            get { return this.castingmodifiedbyid; }

            set { this.castingmodifiedbyid = value; }

        }



        private DateTime castingmodifiedon;

        public DateTime CastingModifiedOn

        {

            get { return this.castingmodifiedon; }

            set { this.castingmodifiedon = value; }

        }



        /// <summary>
        /// The setter accepts any list, including null; after a null assignment, reading the
        /// property returns null and Add throws NullReferenceException.
        /// </summary>
        private List<CastingDetailDTO> castingdetailarray = new List<CastingDetailDTO>();

        public List<CastingDetailDTO> CastingDetailArray

        {

            get { return castingdetailarray; }

            set { castingdetailarray = value; }

        }

        #endregion Properties

    }

}
