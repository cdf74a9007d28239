namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// What an indent material row holds (IndentMaterial.TypeOfData): 0 is a material; the
    /// allocation checks look at material rows only.
    /// </summary>
    public static class TypeOfData
    {
        public const byte Material = 0;
    }
}
