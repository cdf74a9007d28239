/*
 * Represents one validation entry as a code, a name and a value, all kept as strings behind plain
 * get/set properties, so a numeric or yes/no value arrives as text.
 */
namespace TalraVia.DTO.MMHead
{
    public class MMHeadEndofTransactionValidationDTO
    {
        private string validationcode;
        private string validationname;
        private string validationvalue;

        public string ValidationCode { get => validationcode; set => validationcode = value; }
        public string ValidationName { get => validationname; set => validationname = value; }
        public string ValidationValue { get => validationvalue; set => validationvalue = value; }
  }
}
