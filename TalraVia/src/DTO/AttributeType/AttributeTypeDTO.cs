/*
 * Holds one attribute type record: its id, code, name and remarks, sort order, status, version,
 * source type, and who created and last modified it and when. Each property stores and returns its
 * private field unchanged. No field has an initializer, so ids and numbers start at 0 and strings
 * at null.
 */
using System;
namespace TalraVia.DTO.AttributeType
{
    public class AttributeTypeDTO
    {
        private int attributetypeid, attributetypecreatedbyid, attributetypemodifiedbyid;
        private string attributetypecode, attributetypename, attributetyperemarks;
        /// <summary>
        /// These are bytes, so status and source type only hold 0 to 255, and a new object reads
        /// both as 0.
        /// </summary>
        private byte attributetypestatus, attributetypesourcetype;
        /// <summary>
        /// These are shorts, ranging from -32768 to 32767, and this class never increments the
        /// version.
        /// </summary>
        private short attributetypeversion, attributetypesortorder;
        /// <summary>
        /// Both dates read DateTime.MinValue until set, and the class never stamps them itself.
        /// </summary>
        private DateTime attributetypecreatedon, attributetypemodifiedon;
        public int AttributeTypeId { get { return attributetypeid; }set { attributetypeid = value; } }
        public string AttributeTypeCode { get { return attributetypecode; }set { attributetypecode = value; } }
        public string AttributeTypeName { get { return attributetypename; }set { attributetypename = value; } }
        public string AttributeTypeRemarks { get { return attributetyperemarks; }set { attributetyperemarks = value; } }
        public short AttributeTypeSortOrder { get { return attributetypesortorder; }set { attributetypesortorder = value; } }
        public byte AttributeTypeStatus { get { return attributetypestatus; }set { attributetypestatus = value; } }
        public short AttributeTypeVersion { get { return attributetypeversion; }set { attributetypeversion = value; } }
        public byte AttributeTypeSourceType { get { return attributetypesourcetype; }set { attributetypesourcetype = value; } }
        public int AttributeTypeCreatedById { get { return attributetypecreatedbyid; }set { attributetypecreatedbyid = value; } }
        public DateTime AttributeTypeCreatedOn { get { return attributetypecreatedon; }set { attributetypecreatedon = value; } }
        public int AttributeTypeModifiedById { get { return attributetypemodifiedbyid; }set { attributetypemodifiedbyid = value; } }
        public DateTime AttributeTypeModifiedOn { get { return attributetypemodifiedon; }set { attributetypemodifiedon = value; } }
    }
}
