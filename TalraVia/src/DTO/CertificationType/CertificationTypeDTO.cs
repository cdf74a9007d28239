/*
 * Describes one certification type: id, code, name and remarks, a validity value, sort order,
 * status, version and source type, and ids and times for creation and last change. Each property
 * reads or writes its own field with no checks. The empty constructor leaves every member at its
 * type default, so strings are null, numbers zero and both dates DateTime.MinValue until set.
 */
using System;






namespace TalraVia.DTO.CertificationType

{
    public class CertificationTypeDTO

    {
        #region Constructor

        public CertificationTypeDTO()

        {

        }

        #endregion Constructor

        #region Properties

        private Int32 certificationtypeid;

        public Int32 CertificationTypeId

        {

            get { return certificationtypeid; }

            set { certificationtypeid = value; }

        }



        private String certificationtypecode;

        public String CertificationTypeCode

        {

            get { return certificationtypecode; }

            set { certificationtypecode = value; }

        }



        private String certificationtypename;

        public String CertificationTypeName

        {

            get { return certificationtypename; }

            set { certificationtypename = value; }

        }



        private String certificationtyperemarks;

        public String CertificationTypeRemarks

        {

            get { return certificationtyperemarks; }

            set { certificationtyperemarks = value; }

        }



        /// <summary>
        /// Held as an Int32, not a bool, so it accepts any integer, and callers must agree on which
        /// values they use.
        /// </summary>
        private Int32 certificationtypeisvalidity;

        public Int32 CertificationTypeIsValidity

        {

            get { return certificationtypeisvalidity; }

            set { certificationtypeisvalidity = value; }

        }


        /// <summary>
        /// Int16 for sort order and version gives -32768 to 32767, while the Byte status and source
        /// type take 0 to 255.
        /// </summary>
        private Int16 certificationtypesortorder;

        public Int16 CertificationTypeSortOrder

        {

            get { return certificationtypesortorder; }

            set { certificationtypesortorder = value; }

        }



        private Byte certificationtypestatus;

        public Byte CertificationTypeStatus

        {

            get { return certificationtypestatus; }

            set { certificationtypestatus = value; }

        }



        /// <summary>
        /// Nothing here raises the version when other fields change; any increment is done by the
        /// caller.
        /// </summary>
        private Int16 certificationtypeversion;

        public Int16 CertificationTypeVersion

        {

            get { return certificationtypeversion; }

            set { certificationtypeversion = value; }

        }



        private Byte certificationtypesourcetype;

        public Byte CertificationTypeSourceType

        {

            get { return certificationtypesourcetype; }

            set { certificationtypesourcetype = value; }

        }



        /// <summary>
        /// Creation and modification pairs are separate fields, so setting the modified ones leaves
        /// CertificationTypeCreatedById and CertificationTypeCreatedOn unchanged.
        /// </summary>
        private Int32 certificationtypecreatedbyid;

        public Int32 CertificationTypeCreatedById

        {

            get { return certificationtypecreatedbyid; }

            set { certificationtypecreatedbyid = value; }

        }



        private DateTime certificationtypecreatedon;

        public DateTime CertificationTypeCreatedOn

        {

            get { return certificationtypecreatedon; }

            set { certificationtypecreatedon = value; }

        }



        private Int32 certificationtypemodifiedbyid;

        public Int32 CertificationTypeModifiedById

        {

            get { return certificationtypemodifiedbyid; }

            set { certificationtypemodifiedbyid = value; }

        }



        private DateTime certificationtypemodifiedon;

        public DateTime CertificationTypeModifiedOn

        {

            get { return certificationtypemodifiedon; }

            set { certificationtypemodifiedon = value; }

        }
        #endregion Properties
    }

}
