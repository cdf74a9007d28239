namespace TalraVia.Constant
{
    /// <summary>
    /// Stock posting of a punch or production (ISSTOCKPOST), as a byte so it compares with the
    /// DTO field directly: Nothing (0) moves no stock.
    /// </summary>
    public static class StockPostingTypes
    {
        public const byte Nothing = 0;
    }
}
