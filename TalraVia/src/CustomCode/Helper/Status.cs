namespace TalraVia.CustomCode.Helper
{
    /// <summary>
    /// Status codes that DAL methods take as plain integers.
    /// </summary>
    public class Status
    {
        /// <summary>
        /// How an item is tracked, the Type argument of RoutingDAL.UpdateDefaultSKU: SKU tracking
        /// also sets the item's default SKU, lot tracking only switches SKU tracking off.
        /// </summary>
        public enum TrackBy
        {
            SKUTrack = 0,
            LotTrack = 1
        }
    }
}
