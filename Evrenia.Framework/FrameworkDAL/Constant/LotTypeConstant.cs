namespace Evrenia.FrameworkDAL.Constant
{
    /// <summary>
    /// How a lot type numbers its lots (MLOTTYPE.LOTNUMBERINGTYPE): FromNumber builds the lot
    /// number as prefix + suffix + the type's running FROMNUMBER.
    /// </summary>
    public static class LotTypeConstant
    {
        public const byte FromNumber = 0;
    }
}
