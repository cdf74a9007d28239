/*
 * Carries a short summary of a BOM (its id, production quantity, version name and spreadsheet
 * name), mirroring four fields of ItemTemplateBOMDTO under shorter names.
 */
namespace TalraVia.DTO.ItemTemplate
{
    /// <summary>
    /// This is a class, unlike the struct JobCardPicklistDTO, so copies share one instance and a
    /// change made through any reference is seen by all of them.
    /// </summary>
    public class ItemTemplateBOMPicklistDTO
    {
        #region Members
        private int id;
        private int productionqty;
        private string versionname;
        private string spreadsheetname;
        #endregion

        #region Properties

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public int ProductionQty
        { 
            get { return productionqty; }
            set { productionqty = value; }
        }

        public string VersionName
        { 
            get { return versionname; }
            set { versionname = value; }
        }

        public string SpreadSheetName
        { 
            get { return spreadsheetname; }
            set { spreadsheetname = value; }
        }
        #endregion
    }
}
