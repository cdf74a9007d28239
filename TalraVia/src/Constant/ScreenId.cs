namespace TalraVia.Constant
{
    /// <summary>
    /// Event ids of screens that log and trigger under the screen's id.
    /// </summary>
    public enum ScreenId
    {
        Counter = -1299992101,
        CounterOperation = -1299992102
    }
}
