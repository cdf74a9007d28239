namespace Evrenia.FrameworkDAL.DTO.Developer
{
    /// <summary>
    /// A developer registered for the API (MDEVELOPER): the secret key session tokens are signed with.
    /// </summary>
    public class DeveloperDTO
    {
        public int DeveloperId { get; set; }
        public string DeveloperSecretKey { get; set; }
    }
}
