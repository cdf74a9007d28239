/*
 * Describes a pack set and inherits from BaseTenant. It holds a code and name, a list of
 * PackSetDetailDTO rows, and fields for who created it, who last modified it and when, plus
 * status, version, sort order and source type. Every property is virtual, so a derived type can
 * override any of them. The detail rows are not linked back to the header: nothing here copies
 * this object's PackSetId, code or name into the rows.
 */
using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.DTO.Pack
{
    public class PackSetDTO : BaseTenant
    {
        private int packsetid;
        public virtual int PackSetId
        {
            set { packsetid = value; }
            get { return packsetid; }
        }

        private string packsetcode;
        public virtual string PackSetCode
        {
            set { packsetcode = value; }
            get { return packsetcode; }
        }

        private string packsetname;
        public virtual string PackSetName
        {
            set { packsetname = value; }
            get { return packsetname; }
        }

        /// <summary>
        /// The field is typed as IList, so any list implementation can be assigned. Because it
        /// starts as an empty List, Add works on a new instance without first assigning one.
        /// </summary>
        private IList<PackSetDetailDTO> packsetdetailarray = new List<PackSetDetailDTO>();
        public virtual IList<PackSetDetailDTO> PackSetDetailArray
        {
            set { packsetdetailarray = value; }
            get { return packsetdetailarray; }
        }

        private int packsetcreatedbyid;
        public virtual int PackSetCreatedById
        {
            set { packsetcreatedbyid = value; }
            get { return packsetcreatedbyid; }
        }

        /// <summary>
        /// The created-on and modified-on dates have no initializer, so both read default(DateTime)
        /// on a new instance. Nothing here stamps them when other properties change, and the by-id
        /// and by-name pairs are likewise set independently.
        /// </summary>
        private DateTime packsetcreatedon;
        public virtual DateTime PackSetCreatedOn
        {
            set { packsetcreatedon = value; }
            get { return packsetcreatedon; }
        }

        private string packsetcreatedbyname;
        public virtual string PackSetCreatedByName
        {
            set { packsetcreatedbyname = value; }
            get { return packsetcreatedbyname; }
        }

        private int packsetmodifiedbyid;
        public virtual int PackSetModifiedById
        {
            set { packsetmodifiedbyid = value; }
            get { return packsetmodifiedbyid; }
        }

        private DateTime packsetmodifiedon;
        public virtual DateTime PackSetModifiedOn
        {
            set { packsetmodifiedon = value; }
            get { return packsetmodifiedon; }
        }

        private string packsetmodifiedbyname;
        public virtual string PackSetModifiedByName
        {
            set { packsetmodifiedbyname = value; }
            get { return packsetmodifiedbyname; }
        }

        /// <summary>
        /// Status and source type are bytes, and version and sort order are shorts. None of them is
        /// range-checked, and version is not incremented by this class.
        /// </summary>
        private byte packsetstatus;
        public virtual byte PackSetStatus
        {
            set { packsetstatus = value; }
            get { return packsetstatus; }
        }

        private short packsetversion;
        public virtual short PackSetVersion
        {
            set { packsetversion = value; }
            get { return packsetversion; }
        }

        private short packsetsortorder;
        public virtual short PackSetSortOrder
        {
            set { packsetsortorder = value; }
            get { return packsetsortorder; }
        }

        private byte packsetsourcetype;
        public virtual byte PackSetSourceType
        {
            set { packsetsourcetype = value; }
            get { return packsetsourcetype; }
        }
    }
}
