/*
 * Carries one root-cause analysis record as a flat set of read-write properties with no logic,
 * tying the record to an NCR and an NCR material through integer ids. Nothing is validated or
 * computed, so each getter returns exactly what was last set. A fresh instance reads 0 for numeric
 * fields, null for strings and DateTime.MinValue for RCverifiedon.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.NCR
{
    /// <summary>
    /// Class for NCRRCA.
    /// </summary>
    public class NCRRCADTO
    {
        /// <summary>
        /// ncrrcaid, ncrid and ncrmaterialid start at 0, and the class keeps no link between these
        /// ids and any loaded NCR or material object.
        /// </summary>
        private int ncrrcaid;
        private int ncrid;
        private int ncrmaterialid;
        /// <summary>
        /// A byte, so the method serial number is limited to 0–255; wider values need an explicit
        /// cast, which wraps in an unchecked context (256 becomes 0).
        /// </summary>
        private byte rcamethodslno;
        private int rcamethodid;
        /// <summary>
        /// A short, range -32768 to 32767; an int of 40000 cast into it unchecked becomes -25536.
        /// </summary>
        private short rcslno;
        private string rootcause;
        private string rcreference;
        private string rcvalidation;
        /// <summary>
        /// Decimal rather than double, so a value such as 0.1 is stored exactly; no range such as
        /// 0–100 is enforced here.
        /// </summary>
        private decimal rccontribution;
        private string rchow;
        private string rcwho;
        /// <summary>
        /// rcwhen is free text rather than a DateTime, so no date parsing or checking happens for
        /// it, unlike rcverifiedon below.
        /// </summary>
        private string rcwhen;
        private string rcevidence;
        private int rcverifiedbyid;
        /// <summary>
        /// DateTime is a value type and cannot be null, so a record never verified reads as
        /// DateTime.MinValue rather than as absent.
        /// </summary>
        private DateTime rcverifiedon;
        /// <summary>
        /// Five separate strings rather than a collection: an analysis with fewer steps leaves the
        /// rest null, and a sixth step has no field to go in.
        /// </summary>
        private string why1;
        private string why2;
        private string why3;
        private string why4;
        private string why5;
        /// <summary>
        /// Employee code and name are stored beside RCverifiedbyid with no link enforced; setting
        /// the id does not fill these in.
        /// </summary>
        private string employeecode;
        private string employeename;

        public int NCRRCAId
        {
            get{ return  ncrrcaid;}
            set {  ncrrcaid = value; }
        }     
        public int NCRId
        {
            get{ return  ncrid;}
            set {  ncrid = value; }
        }     
        public int NCRMaterialId
        {
            get{ return  ncrmaterialid;}
            set {  ncrmaterialid = value; }
        }
        public byte RCAMethodSlno
        {
            get{ return  rcamethodslno;}
            set {  rcamethodslno = value; }
        }
        public int RCAMethodId
        {
            get{ return  rcamethodid;}
            set {  rcamethodid = value; }
        }
        public short RCslno
        {
            get{ return  rcslno;}
            set {  rcslno = value; }
        }
        public string RootCause
        {
            get{ return  rootcause;}
            set {  rootcause = value; }
        }
        public string RCReference
        {
            get{ return  rcreference;}
            set {  rcreference = value; }
        }
        public string RCValidation
        {
            get{ return  rcvalidation;}
            set {  rcvalidation = value; }
        }
        public decimal RCContribution
        {
            get{ return  rccontribution;}
            set {  rccontribution = value; }
        }
        public string RCHow
        {
            get{ return  rchow;}
            set {  rchow = value; }
        }
        public string RCwho
        {
            get{ return  rcwho;}
            set {  rcwho = value; }
        }
        public string RCwhen
        {
            get{ return  rcwhen;}
            set {  rcwhen = value; }
        }
        public string RCevidence
        {
            get{ return  rcevidence;}
            set {  rcevidence = value; }
        }
        public int RCverifiedbyid
        {
            get{ return  rcverifiedbyid;}
            set {  rcverifiedbyid = value; }
        }
        public DateTime RCverifiedon
        {
            get{ return  rcverifiedon;}
            set {  rcverifiedon = value; }
        }
        public string Why1
        {
            get{ return  why1;}
            set {  why1 = value; }
        }
        public string Why2
        {
            get{ return  why2;}
            set {  why2 = value; }
        }
        public string Why3
        {
            get{ return  why3;}
            set {  why3 = value; }
        }
        public string Why4
        {
            get{ return  why4;}
            set {  why4 = value; }
        }
        public string Why5
        {
            get{ return  why5;}
            set {  why5 = value; }
        }
        public string EmployeeCode
        {
            get {  return employeecode; }
            set {  employeecode = value; }
        }
        public string EmployeeName
        {
            get {  return employeename; }
            set {  employeename = value; }
        }
    }
}
