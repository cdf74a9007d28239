namespace Evrenia.FrameworkDAL.DTO.Event
{
    /// <summary>Event type ids of the messages the system logs and mails on its own (chosen values).</summary>
    public enum SystemDefinedMessages
    {
        Invoice_Generated = -1399990004
    }

    /// <summary>Event type ids logged and triggered around the save of an entity (chosen values).</summary>
    public enum EntityEventType
    {
        SAVE_AMENDMENT = -1399990005,
        AFTER_SAVE_AMENDMENT = -1399990006,
        AMEND_TRANSACTION = -1399990007
    }
}
