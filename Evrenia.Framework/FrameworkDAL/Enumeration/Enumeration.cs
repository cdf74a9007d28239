namespace Evrenia.FrameworkDAL.Enumeration
{
    /// <summary>Whether a master record is in use.</summary>
    public enum StatusType : byte
    {
        Active = 0,
        Inactive = 1
    }

    /// <summary>How a delivery term applies: by the destination country or by the port.</summary>
    public enum DeliveryType : byte
    {
        ByCountry = 0,
        ByPort = 1
    }
}
