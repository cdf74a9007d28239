namespace Evrenia.MMBLL.BinUsage
{
    /// <summary>
    /// Bin usage; BinUsageBLL declares no operations yet, so neither does this contract.
    /// </summary>
    public interface IBinUsageBLL
    {
    }
}
