/*
 * Holds one counter record for transfer: its code, name, terminal id, remarks and level, and the
 * ids of its parent counters as a single string. The organization unit, store, supervisor and
 * parent counter it links to are each flattened to an id, code and name. The audit data keeps the
 * creator and modifier ids next to their names, along with sort order, status and version. Every
 * property simply reads and writes its backing field with no checks. CounterPicklistDTO is the
 * lightweight value-type id, code and name form.
 */
using System;

namespace TalraVia.DTO.Counter
{
    public class CounterDTO
    {
        int counterid;
        string countercode;
        string countername;
        
        /// <summary>
        /// Kept as one string that this class neither splits nor validates, so whoever fills it
        /// sets its format.
        /// </summary>
        string counterparentcounterids;
        /// <summary>
        /// This is a byte, so only values from 0 to 255 fit.
        /// </summary>
        byte counterlevels;
        string counterremarks;
        string counterterminalid;
        int organizationunitid;
        string organizationunitcode;
        string organizationunitname;
       
        int parentcounterid;
        string parentcountercode;
        string parentcountername;
        int storeid;
        string storecode;
        string storename;
        int supervisorid;
        string supervisorcode;
        string supervisorname;
        int countercreatedbyid;
        DateTime countercreatedon;
        int countermodifiedbyid;
        DateTime countermodifiedon;
        /// <summary>
        /// The creator and modifier names sit beside their ids in separate fields, and nothing here
        /// keeps each name consistent with its id.
        /// </summary>
        string countercreatedbyname;
        string countermodifiedbyname;
        Int16 countersortorder;
        byte counterstatus;
        Int16 counterversion;
        /// <summary>
        /// This is the only string field given a starting value. It reads as an empty string on a
        /// new instance, while every other string property starts as null.
        /// </summary>
        string counterostatus = "";

        public int CounterId { get { return counterid; } set { counterid = value; } }
        public string CounterCode { get { return countercode; } set { countercode = value; } }
        public string CounterName { get { return countername; } set { countername = value; } }
       
        public string CounterParentCounterIds { get { return counterparentcounterids; } set { counterparentcounterids = value; } }
        public string CounterTerminalId { get { return counterterminalid; } set { counterterminalid = value; } }
        public int OrganizationUnitId { get { return organizationunitid; } set { organizationunitid = value; } }
        public string OrganizationUnitCode { get { return organizationunitcode; } set { organizationunitcode = value; } }
        public string OrganizationUnitName { get { return organizationunitname; } set { organizationunitname = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public string StoreCode { get { return storecode; } set { storecode = value; } }
        public string StoreName { get { return storename; } set { storename = value; } }       
        public int SupervisorId { get { return supervisorid; } set { supervisorid = value; } }
        public string SupervisorCode { get { return supervisorcode; } set { supervisorcode = value; } }
        public string SupervisorName { get { return supervisorname; } set { supervisorname = value; } }
        public int ParentCounterId { get { return parentcounterid; } set { parentcounterid = value; } }
        public string ParentCounterCode { get { return parentcountercode; } set { parentcountercode = value; } }
        public string ParentCounterName { get { return parentcountername; } set { parentcountername = value; } }
        public byte CounterLevels { get { return counterlevels; } set { counterlevels = value; } }
        public string CounterRemarks { get { return counterremarks; } set { counterremarks = value; } }
       
        public int CounterCreatedById { get { return countercreatedbyid; } set { countercreatedbyid = value; } }
        public DateTime CounterCreatedOn { get { return countercreatedon; } set { countercreatedon = value; } }
        public int CounterModifiedById { get { return countermodifiedbyid; } set { countermodifiedbyid = value; } }
        public DateTime CounterModifiedOn { get { return countermodifiedon; } set { countermodifiedon = value; } }
        public string CounterCreatedByName { get { return countercreatedbyname; } set { countercreatedbyname = value; } }
        public string CounterModifiedByName { get { return countermodifiedbyname; } set { countermodifiedbyname = value; } }
        public Int16 CounterSortOrder { get { return countersortorder; } set { countersortorder = value; } }
        public byte CounterStatus { get { return counterstatus; } set { counterstatus = value; } }
        public Int16 CounterVersion { get { return counterversion; } set { counterversion = value; } }
        public string CounteroStatus { get { return counterostatus; } set { counterostatus = value; } }



    }

    /// <summary>
    /// Struct semantics apply, so copies are independent. A default instance has Id 0 with null
    /// Code and Name.
    /// </summary>
    public struct CounterPicklistDTO
    {


        int id;
        string code;
        string name;

        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
    }
}
