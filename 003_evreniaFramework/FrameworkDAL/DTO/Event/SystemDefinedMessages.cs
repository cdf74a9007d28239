namespace Evrenia.FrameworkDAL.DTO.Event
{
    /// <summary>Event type ids of the messages the system logs and mails on its own (chosen values).</summary>
    public enum SystemDefinedMessages
    {
        Invoice_Generated = -1399990004
    }
}
