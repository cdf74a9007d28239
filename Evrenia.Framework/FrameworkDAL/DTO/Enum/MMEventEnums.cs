namespace Evrenia.FrameworkDAL.DTO.Enum
{
    /// <summary>Status of a document record (TMMHEAD.STATUS: 0 provisional, 1 verified, 2 cancelled).</summary>
    public enum RecordStatus : byte
    {
        PROVISIONAL = 0,
        VERIFIED = 1,
        CANCELLED = 2
    }

    /// <summary>Event type ids of application features whose runs are logged and mailed (chosen values).</summary>
    public enum AppFeatureEnum
    {
        GenerateProductionPlan = -1399990001
    }

    /// <summary>Event type ids of the alerts CommonFunctionFrameDAL.GenerateMail sends (chosen values).</summary>
    public static class MessageLog
    {
        public static class MessageType
        {
            public const int Alert_Type_Text = -1399990002;
            public const int Alert_Type_Email = -1399990003;
        }
    }
}

namespace Evrenia.FrameworkDAL.DTO.Enum
{
    /// <summary>LoginDTO.IsValidationRequired values.</summary>
    public static class Login
    {
        public enum IsValidation
        {
            No = 0,
            Yes = 1
        }
    }

    /// <summary>LoginDTO.SourceType of a call that comes from no form.</summary>
    public static class FormTypeMetaData
    {
        public enum FormType
        {
            None = 0
        }
    }

    /// <summary>Business transaction classes of the forms the developer API posts into (chosen values).</summary>
    public static class DevObjectEvents
    {
        public enum STFormTypeEvents
        {
            ST_WMS_Posting = -1799990003
        }
    }

    /// <summary>Record status of a master entry (a gate entry, ...): 1 active (chosen value).</summary>
    public enum EntityStatus
    {
        Inactive = 0,
        Active = 1
    }

    /// <summary>Framework-wide enumerations: LoginDTO.DatabaseType as DBTypes.</summary>
    public static class FrameworkEnums
    {
        public enum DBTypes
        {
            SQLSERVER = 0,
            ORACLE = 1,
            POSTGRESQL = 2
        }
    }

    /// <summary>How a master row came to be (SourceType of a vehicle, ...): 1 created from a movement screen (chosen value).</summary>
    public enum EntrySourceType
    {
        Manual = 0,
        CreatedbyMovementsScreen = 1
    }
}
