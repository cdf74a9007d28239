namespace TalraVia.Query.MM
{
    /// <summary>
    /// Query texts for shift pick lists.
    /// </summary>
    public class ShiftQueryBuilder
    {
        /// <summary>
        /// Object query over the Shift entity; "where 1=1" lets callers append "and ..." filters
        /// without checking for an existing condition.
        /// </summary>
        public const string GET_SHIFT_PICKLIST = "Select  \r\n" +
                                            "            shift.Id as Id, \r\n" +
                                            "            shift.Code as Code, \r\n" +
                                            "            shift.Description as Description \r\n" +
                                            "          from Shift shift \r\n" +
                                            "          where 1=1\r\n" +
                                            "";
        /// <summary>
        /// STARTTIME and ENDTIME are minutes from midnight added to today's date. When ENDTIME is
        /// below STARTTIME the shift crosses midnight and 1440 minutes are added, so a 1320 to 360
        /// shift ends at 06:00 the next day. ':time' is quoted inside the text, so callers replace
        /// it as a literal string before running; only shifts holding that moment today, or a
        /// shift begun the day before that crosses midnight, are returned, and SHIFTID -1 is excluded.
        /// </summary>
        public const string GET_SHIFT_PICKLIST_DATETIME = "Select  \r\n" +
                                                "           SHIFTID as Id, \r\n" +
                                                "           SHIFTCODE as Code, \r\n" +
                                                "           SHIFTDESCRIPTION as Description, \r\n" +
                                                "           DATEADD(mi,STARTTIME,cast(CAST(getdate() as DATE) as datetime)) as StartDateTime, \r\n" +
                                                "           case when ENDTIME>=STARTTIME  then DATEADD(mi,ENDTIME,cast(CAST(getdate() as DATE) as datetime)) else  DATEADD(mi,ENDTIME+1440,cast(CAST(getdate() as DATE) as datetime)) end  as EndDateTime  \r\n" +
                                                "       from   \r\n" +
                                                "       MSHIFT   \r\n" +
                                                "       where SHIFTID<>-1 \r\n" +
                                                "        and ( ':time' between DATEADD(mi,STARTTIME,cast(CAST(getdate() as DATE) as datetime)) \r\n" +
                                                "        and   \r\n" +
                                                "        case when ENDTIME>=STARTTIME  then DATEADD(mi,ENDTIME,cast(CAST(getdate() as DATE) as datetime)) else  DATEADD(mi,ENDTIME+1440,cast(CAST(getdate() as DATE) as datetime)) end\r\n" +
                                                "        or (ENDTIME<STARTTIME and ':time' between DATEADD(mi,STARTTIME-1440,cast(CAST(getdate() as DATE) as datetime)) and DATEADD(mi,ENDTIME,cast(CAST(getdate() as DATE) as datetime))) )\r\n" +
                                                "";
    }
}
