namespace Evrenia.FrameworkDAL.CustomCode
{
    /// <summary>Whether a charge line adds to the amount or takes from it.</summary>
    public enum ChargeDetialOperation
    {
        Plus = 0,
        Minus = 1
    }
}
