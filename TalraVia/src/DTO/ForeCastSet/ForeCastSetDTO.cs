/*
 * Holds one forecast set definition as a plain mutable object whose properties read and write
 * private fields without checks. It carries settings like those in ForeCastDTO under ForeCastSet
 * names: period type, level, consume flag, percent per document, forward and backward days, sort
 * order, status and version. It also holds the Incharge id, code and name, plus creation and
 * change audit fields. ForeCastSetPicklistDTO is a three-value struct for selection lists and,
 * unlike ForeCastPicklistDTO, has no version.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalraVia.DTO.ForeCastSet
{
    public class ForeCastSetDTO
    {
        #region Properties
        /// <summary>
        /// No field in this class has an initializer, so ids and numeric settings start at 0,
        /// strings at null and dates at DateTime.MinValue.
        /// </summary>
        int forecastsetid;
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

        byte forecastsetperiodtype;
        public byte ForeCastSetPeriodType
        {
            get { return forecastsetperiodtype; }
            set { forecastsetperiodtype = value; }
        }

        byte forecastsetlevel;
        /// <summary>
        /// A plain byte with no meaning assigned here. ForeCastDTO holds its level as
        /// ForeCastItemLevel, so copying between the two has to map the names by hand.
        /// </summary>
        public byte ForeCastSetLevel
        {
            get { return forecastsetlevel; }
            set { forecastsetlevel = value; }
        }

        //Default value is 0
        byte forecastsetisforecastconsume;
        public byte ForeCastSetIsForeCastConsume
        {
            get { return forecastsetisforecastconsume; }
            set { forecastsetisforecastconsume = value; }
        }
        //Default value is 0
        double forecastsetmaxpercentperdocument;
        /// <summary>
        /// Held as a double with no range check, so values below 0 or above 100 are stored as
        /// given.
        /// </summary>
        public double ForeCastSetMaxPercentPerDocument
        {
            get { return forecastsetmaxpercentperdocument; }
            set { forecastsetmaxpercentperdocument = value; }
        }
        //Default value is 0
        short forecastsetforwarddays;
        public short ForeCastSetForwardDays
        {
            get { return forecastsetforwarddays; }
            set { forecastsetforwarddays = value; }
        }
        //Default value is 0
        short forecastsetbackwarddays;
        public short ForeCastSetBackwardDays
        {
            get { return forecastsetbackwarddays; }
            set { forecastsetbackwarddays = value; }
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

        short forecastsetsortorder;
        public short ForeCastSetSortOrder
        {
            get { return forecastsetsortorder; }
            set { forecastsetsortorder = value; }
        }

        byte forecastsetstatus;
        public byte ForeCastSetStatus
        {
            get { return forecastsetstatus; }
            set { forecastsetstatus = value; }
        }

        short forecastsetversion;
        /// <summary>
        /// A short, so 32767 is the highest version it can hold; ForeCastDataDTO keeps its version
        /// as an int.
        /// </summary>
        public short ForeCastSetVersion
        {
            get { return forecastsetversion; }
            set { forecastsetversion = value; }
        }


        int forecastsetcreatedbyid;
        /// <summary>
        /// CreatedById, CreatedByName and CreatedOn are set independently; nothing fills the name
        /// or time when the id is set.
        /// </summary>
        public int ForeCastSetCreatedById
        {
            get { return forecastsetcreatedbyid; }
            set { forecastsetcreatedbyid = value; }
        }

        string forecastsetcreatedbyname;
        public string ForeCastSetCreatedByName
        {
            get { return forecastsetcreatedbyname; }
            set { forecastsetcreatedbyname = value; }
        }

        DateTime forecastsetcreatedon;
        public DateTime ForeCastSetCreatedOn
        {
            get { return forecastsetcreatedon; }
            set { forecastsetcreatedon = value; }
        }

        int forecastsetmodifiedbyid;
        public int ForeCastSetModifiedById
        {
            get { return forecastsetmodifiedbyid; }
            set { forecastsetmodifiedbyid = value; }
        }

        string forecastsetmodifiedbyname;
        public string ForeCastSetModifiedByName
        {
            get { return forecastsetmodifiedbyname; }
            set { forecastsetmodifiedbyname = value; }
        }
        DateTime forecastsetmodifiedon;
        public DateTime ForeCastSetModifiedOn
        {
            get { return forecastsetmodifiedon; }
            set { forecastsetmodifiedon = value; }
        }
        #endregion
    }
    /// <summary>
    /// A struct, so each assignment copies the id, code and name; a default instance has Id 0 and
    /// null Code and Name.
    /// </summary>
    public struct ForeCastSetPicklistDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
