namespace TalraVia.CustomCode.Rate
{
    /// <summary>
    /// Contract of RateDAL; RateDAL declares no members beyond its constructor.
    /// </summary>
    public interface IRateDAL
    {
    }
}
