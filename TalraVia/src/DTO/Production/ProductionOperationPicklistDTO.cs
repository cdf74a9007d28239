/*
 * Carries one pick-list entry for a process operation: an id, code and name plus a parameter-set
 * id, each in a private field behind a get/set property; unlike the report DTOs beside it, the
 * class has no base class.
 */
namespace TalraVia.DTO.Production
{
    public class ProductionOperationPicklistDTO
    {
        #region Private members

        private int processoperationid;
        private string processoperationcode;
        private string processoperationname;
        /// <summary>
        /// ParameterSetId defaults to 0 when not assigned.
        /// </summary>
        private int parametersetid;

        #endregion
        #region Public Properties

        public int ProcessOperationId
        {
            get { return processoperationid; }
            set { processoperationid = value; }
        }
        public string ProcessOperationCode
        {
            get { return processoperationcode; }
            set { processoperationcode = value; }
        }
        public string ProcessOperationName
        {
            get { return processoperationname; }
            set { processoperationname = value; }
        }
        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }
        #endregion
    }
}
