/*
 * Bundles request inputs. StockToAcccountPostDTO pairs a CriteriaDTO and a LoginDTO with an int
 * flag that starts at 1, and StockToAcccountPostThroughSchedulerDTO pairs a cost category id with
 * a LoginDTO. The properties only store and return references, so each object shares any
 * CriteriaDTO or LoginDTO it is given.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.DTO.StockToAccount
{
    public class StockToAcccountPostDTO
    {
        private CriteriaDTO criteriadto;
        private LoginDTO logindto;
        public CriteriaDTO CriteriaDTO
        {
            get
            {
                return criteriadto;
            }
            set
            {
                criteriadto = value;
            }
        }

        public LoginDTO LoginDTO
        {
            get
            {
                return logindto;
            }
            set
            {
                logindto = value;
            }
        }

        /// <summary>
        /// The initializer runs on every construction, so ISDeleteDuringPost reads 1 unless a
        /// caller assigns another value, and no other value is rejected.
        /// </summary>
        private int isdeleteduringpost=1;

        public int ISDeleteDuringPost
        {
            get
            {
                return isdeleteduringpost;
            }
            set
            {
                isdeleteduringpost = value;
            }
        }
        
    }

    public class StockToAcccountPostThroughSchedulerDTO
    {
        /// <summary>
        /// CostCategoryId defaults to 0 and LoginDTO to null until a caller sets them.
        /// </summary>
        private int costcategoryid;
          private LoginDTO logindto;

          public int CostCategoryId
        {
            get
            {
                return costcategoryid;
            }
            set
            {
                costcategoryid = value;
            }
        }
        
        public LoginDTO LoginDTO
        {
            get
            {
                return logindto;
            }
            set
            {
                logindto = value;
            }
        }
    }
}
