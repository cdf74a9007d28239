namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// IndentMaterial.TypeOfData of the rows an indent save writes: New for the materials given,
    /// Temporory for the merged rows built from them.
    /// </summary>
    public enum TypeOfRecord : byte
    {
        New = 0,
        Temporory = 2
    }
}
