/*
 * Holds one forecast definition as a plain mutable object whose properties only read and write
 * private fields, with no checks, so any value in a field's type range is accepted. Besides its
 * own id, code and name, it carries the id, code and name of its forecast set and of its Incharge,
 * several numeric settings, and audit fields for creation and change. Nothing ties related
 * properties together. ForeCastPicklistDTO is a small value type with id, code, name and version
 * for selection lists.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using static System.Net.Mime.MediaTypeNames;

namespace TalraVia.DTO.ForeCast
{
    public class ForeCastDTO
    {
        #region Properties

        /// <summary>
        /// With no initializer this is 0 on a new instance, as is every numeric field in the class;
        /// strings start null and DateTime fields start at DateTime.MinValue.
        /// </summary>
        int forecastid;
        public int ForeCastId
        {
            get { return forecastid; }
            set { forecastid = value; }
        }

        string forecastcode;
        public string ForeCastCode
        {
            get { return forecastcode; }
            set { forecastcode = value; }
        }

        string forecastname;
        public string ForeCastName
        {
            get { return forecastname; }
            set { forecastname = value; }
        }
        int forecastsetid;
        /// <summary>
        /// ForeCastSetId, ForeCastSetCode and ForeCastSetName are stored separately, so a caller
        /// that changes the id has to set the other two itself to keep them matching.
        /// </summary>
        public int ForeCastSetId
        {
            get { return forecastsetid; }
            set { forecastsetid = value; }
        }

        string forecastsetcode;
        public string ForeCastSetCode
        {
            get { return forecastsetcode; }
            set { forecastsetcode = value; }
        }

        string forecastsetname;
        public string ForeCastSetName
        {
            get { return forecastsetname; }
            set { forecastsetname = value; }
        }

        byte forecastperiodtype;
        /// <summary>
        /// Stored as a byte, so only 0 to 255 fit; the class gives no meaning to the numbers.
        /// </summary>
        public byte ForeCastPeriodType
        {
            get { return forecastperiodtype; }
            set { forecastperiodtype = value; }
        }

        //Default value is 0
        byte forecastitemlevel;
        public byte ForeCastItemLevel
        {
            get { return forecastitemlevel; }
            set { forecastitemlevel = value; }
        }

        //Default value is 0
        byte forecastisforecastconsume;
        public byte ForeCastIsForeCastConsume
        {
            get { return forecastisforecastconsume; }
            set { forecastisforecastconsume = value; }
        }
        //Default value is 0
        double forecastmaxpercentperdocument;
        /// <summary>
        /// A double, so fractional values such as 0.1 are held approximately; compare with a
        /// tolerance rather than ==.
        /// </summary>
        public double ForeCastMaxPercentPerDocument
        {
            get { return forecastmaxpercentperdocument; }
            set { forecastmaxpercentperdocument = value; }
        }
        //Default value is 0
        short forecastforwarddays;
        /// <summary>
        /// short limits this and ForeCastBackwardDays to -32768 through 32767.
        /// </summary>
        public short ForeCastForwardDays
        {
            get { return forecastforwarddays; }
            set { forecastforwarddays = value; }
        }
        //Default value is 0
        short forecastbackwarddays;
        public short ForeCastBackwardDays
        {
            get { return forecastbackwarddays; }
            set { forecastbackwarddays = value; }
        }

        int inchargeid;
        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        string inchargecode;
        public string InchargeCode
        {
            get { return inchargecode; }
            set { inchargecode = value; }
        }

        string inchargename;
        public string InchargeName
        {
            get { return inchargename; }
            set { inchargename = value; }
        }

        short forecastsortorder;
        public short ForeCastSortOrder
        {
            get { return forecastsortorder; }
            set { forecastsortorder = value; }
        }

        byte forecaststatus;
        public byte ForeCastStatus
        {
            get { return forecaststatus; }
            set { forecaststatus = value; }
        }

        short forecastversion;
        /// <summary>
        /// Declared short, while ForeCastPicklistDTO.FcVersion is int, so moving a picklist version
        /// into this property needs an explicit cast, which wraps in unchecked code above 32767.
        /// </summary>
        public short ForeCastVersion
        {
            get { return forecastversion; }
            set { forecastversion = value; }
        }


        int forecastcreatedbyid;
        public int ForeCastCreatedById
        {
            get { return forecastcreatedbyid; }
            set { forecastcreatedbyid = value; }
        }

        DateTime forecastcreatedon;
        /// <summary>
        /// No creation time is set here, unlike ForeCastDataDTO, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime ForeCastCreatedOn
        {
            get { return forecastcreatedon; }
            set { forecastcreatedon = value; }
        }


        string forecastcreatedbyname;
        public string ForeCastCreatedByName
        {
            get { return forecastcreatedbyname; }
            set { forecastcreatedbyname = value; }
        }

        int forecastmodifiedbyid;
        public int ForeCastModifiedById
        {
            get { return forecastmodifiedbyid; }
            set { forecastmodifiedbyid = value; }
        }

        string forecastmodifiedbyname;
        public string ForeCastModifiedByName
        {
            get { return forecastmodifiedbyname; }
            set { forecastmodifiedbyname = value; }
        }
        DateTime forecastmodifiedon;
        public DateTime ForeCastModifiedOn
        {
            get { return forecastmodifiedon; }
            set { forecastmodifiedon = value; }
        }
        #endregion
    }
    /// <summary>
    /// A struct, so assigning or passing it copies all four values, and editing a copy leaves the
    /// source unchanged; default(ForeCastPicklistDTO) has Id and FcVersion 0 and null Code and
    /// Name.
    /// </summary>
    public struct ForeCastPicklistDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int FcVersion { get; set; }
    }
}
