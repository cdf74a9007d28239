/*
 * Carries one bill-of-materials entry for a pick list: its own id, version name, code and name, a
 * default BOM id, and the production item's id, code and name. As a struct it is copied whole on
 * each assignment or call, so changing a copy leaves the source unchanged.
 */
namespace TalraVia.DTO.BOM
{
    public struct BOMPicklistDTO
    {
        /// <summary>
        /// A struct field here has no initializer, so in default(BOMPicklistDTO) every string
        /// starts null and every int 0; callers reading Code, Name or VersionName must allow for
        /// null.
        /// </summary>
        int id;
        string versionname;
        string code;
        string name;
        int defaultbomid;
        int productionitemid;
        string productionitemcode;
        string productionitemname;

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public string VersionName
        {
            get
            {
                return versionname;
            }
            set
            {
                versionname = value;
            }
        }
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// DefaultBOMId is kept apart from Id, and nothing here ties the two, so a row may name a
        /// default that differs from its own id.
        /// </summary>
        public int DefaultBOMId
        {
            get
            {
                return defaultbomid;
            }
            set
            {
                defaultbomid = value;
            }
        }
        public int ProductionItemId
        {
            get
            {
                return productionitemid;
            }
            set
            {
                productionitemid = value;
            }
        }
        public string ProductionItemCode
        {
            get
            {
                return productionitemcode;
            }
            set
            {
                productionitemcode = value;
            }
        }
        public string ProductionItemName
        {
            get
            {
                return productionitemname;
            }
            set
            {
                productionitemname = value;
            }
        }
    }
}
