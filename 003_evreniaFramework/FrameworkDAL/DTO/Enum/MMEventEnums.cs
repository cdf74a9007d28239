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
