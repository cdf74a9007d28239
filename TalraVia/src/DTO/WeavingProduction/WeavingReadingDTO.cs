/*
 * Wraps one double, FinalReading, with no logic; a new instance reads 0.
 */
namespace TalraVia.DTO.WeavingProduction
{
    public class WeavingReadingDTO
    {
        #region Fields

        private double finalreading;

        #endregion Fields

        public double FinalReading
        {
            get { return finalreading; }
            set { finalreading = value; }
        }
    }
}
