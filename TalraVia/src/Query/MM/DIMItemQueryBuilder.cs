/*
 * Holds SELECT DISTINCT texts that build pick lists from the item dimension table DIMITEMCLASS,
 * one per level: category, subcategory, group, brand and model. A last text lists OUs from DIMOU.
 * Each text renames its columns to Id, Code and Name, so one row shape serves every list. Each
 * ends in where 1=1, so it returns every row unless 'and' conditions are appended.
 */
using System.Linq;


namespace TalraVia.Query.MM
{
    public class DIMItemQueryBuilder
    {
        #region
        /// <summary>
        /// DISTINCT returns each category Id, Code and Name combination once, however many
        /// DIMITEMCLASS rows carry it.
        /// </summary>
        public const string DIM_ITEM_CLASS_CATEGORY = @"Select distinct ITEMCATEGORYID as Id ,ITEMCATEGORYCODE as Code,ITEMCATEGORYNAME as Name 

            from  
            DIMITEMCLASS  dimitemclass 
            where  
                1=1 
";

        public const string DIM_ITEM_CLASS_SUBCATEGORY = @"Select distinct ITEMSUBCATEGORYID as Id ,ITEMSUBCATEGORYCODE as Code,ITEMSUBCATEGORYNAME as Name 

           from  
           DIMITEMCLASS  dimitemclass 
           where  
               1=1 
";
        public const string DIM_ITEM_CLASS_GROUP = @"Select distinct ITEMGROUPID as Id ,ITEMGROUPCODE as Code,ITEMGROUPNAME as Name 

           from  
           DIMITEMCLASS  dimitemclass 
           where  
               1=1 
";
        public const string DIM_ITEM_CLASS_BRAND = @"Select distinct  ITEMBRANDID as Id ,ITEMBRANDCODE as Code,ITEMBRANDNAME as Name 

          from  
          DIMITEMCLASS  dimitemclass 
          where  
              1=1 
";
        public const string DIM_ITEM_CLASS_MODEL = @"Select distinct MODELID as Id ,MODELCODE as Code,MODELNAME as Name 

          from  
          DIMITEMCLASS  dimitemclass 
          where  
            1=1 
";

        /// <summary>
        /// Unlike the item lists, this reads DIMOU.
        /// </summary>
        public const string DIM_ITEM_CLASS_OU = @"Select distinct  OUID as Id ,OUCODE as Code,OUNAME as Name 

             from  
             DIMOU  dimou 
             where  
                 1=1 
";

        #endregion
    }
}
