/*
 * Serves item data as JSON strings: one item's optional add-on field values, dimension results
 * from a stored calculation, paged shape and material pick lists, and average stock costs. Every
 * public method opens its own lazy-loading DAL session from the caller's LoginDTO, builds SQL text
 * with values spliced in by string replacement, runs it, serializes the result through the
 * common-function helper, and commits before returning. On an exception, most methods roll back
 * before rethrowing; the add-on lookup rethrows without rolling back. The two private criteria
 * helpers are called only by the matching pick-list methods, to append filter clauses to the base
 * query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Entity;
using TalraVia.DTO.Item;

namespace Evrenia.MMBLL.Item
{
    public partial class ItemBLL:IItemBLL
    {
        /// <summary>
        /// Type 0 returns the names of the non-mandatory add-on fields; Type 1 returns item ItemId
        /// with those fields and their values; any other Type throws. For Type 1, Titlelist records
        /// the field names in the same order as the columns selected from MITEMADDON, so the j-th
        /// name pairs with column j+1 of each returned row, because column 0 is the ItemId.
        /// </summary>
        public string GetItemWithDynamicAddon(int Type , int ItemId , LoginDTO LoginDTO)
        {
            string JsonDTO = "";
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            string Sql = "";
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            ArrayList Titlelist = new ArrayList();
            IList<ItemWithDynamicAddonDTO> ItemWithDynamicAddonDTOs = new List<ItemWithDynamicAddonDTO>();
            List<ItemWithDynamicAddonFieldDTO> ItemWithDynamicAddonFieldDTOs = new List<ItemWithDynamicAddonFieldDTO>();
            try
            {
                // The two false arguments are passed the same way in every method of this class.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                if (Type==0)
                {
                 

                    // Add-on field definitions are read for one fixed entity id; ISMANDATORY=0
                    // keeps only the optional fields. The same query is repeated in the Type 1
                    // branch.
                    Sql = "select FieldName as EntityCode from Maddonfields  where entityid=-1399687673 and ISMANDATORY=0";

                    IList ItemList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery(Sql, LoginDTO, -1, -1);

                    // The raw row list is serialized as it stands, so the JSON is a list of field
                    // names rather than DTOs.
                    JsonDTO = ICommonFunctionFrameDAL.SerializeJosn(ItemList);

                }
                else if (Type == 1)
                {

                    Sql = "select a.ItemId as ItemId,a.ItemCode as ItemCode, a.ItemName as ItemName from MITEM a  where 1=1 and a.ItemId=:itemid";

                    // The id is written into the SQL text as its integer string, so no bind
                    // parameter is used.
                    Sql = Sql.Replace(":itemid", ItemId.ToString());

                    ItemWithDynamicAddonDTOs = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ItemWithDynamicAddonDTO>(Sql, LoginDTO, -1, -1);

                    // Stops before any add-on lookup when the item row does not exist. Index [0]
                    // below depends on this check.
                    if (ItemWithDynamicAddonDTOs.Count == 0)
                    {
                        throw new MethodNotAllowedException("There is no data found for given item..");
                    }

                    Sql = "select FieldName as EntityCode from Maddonfields  where entityid=-1399687673 and ISMANDATORY=0";

                    IList<EntityDTO> EntityDTOs = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<EntityDTO>(Sql, LoginDTO, -1, -1);

                    string Fields = "";

                    // Builds a comma-separated column list with no trailing comma. For example,
                    // codes COLOR and GRADE give "COLOR,GRADE", and Titlelist becomes [COLOR,
                    // GRADE].
                    for (int k = 0; k < EntityDTOs.Count; k++)
                    {
                        if (k == EntityDTOs.Count - 1)
                        {
                            Fields = Fields + EntityDTOs[k].EntityCode;
                        }
                        else
                        {
                            Fields = Fields + EntityDTOs[k].EntityCode + ",";
                        }

                        Titlelist.Add(EntityDTOs[k].EntityCode);
                    }

                    IList ItemList = null;

                    // With no optional fields there are no column names to select, so the add-on
                    // query is skipped and ItemList stays null. The Fields=="" branch below is
                    // then the only one taken.
                    if (Fields != "")
                    {
                        // With Fields = "COLOR,GRADE" and ItemId 12 this becomes "select
                        // a.ItemId,COLOR,GRADE from MITEMADDON a where 1=1 and a.ItemId=12".
                        Sql = "select a.ItemId,:fieldnames from MITEMADDON a  where 1=1 and a.ItemId=:itemid";

                        Sql = Sql.Replace(":fieldnames", Fields.ToString());

                        Sql = Sql.Replace(":itemid", ItemId.ToString());

                        ItemList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery(Sql, LoginDTO, -1, -1);

                    }



                    if (Fields=="")
                    {
                        // Without add-on fields the item is returned alone, and its field list is
                        // left as the DTO's default.
                        JsonDTO = ICommonFunctionFrameDAL.SerializeJson<ItemWithDynamicAddonDTO>(ItemWithDynamicAddonDTOs[0]);
                    }
                    else
                    {
                       

                        // Each row is an untyped object, so it is read back through its JSON text
                        // rather than by column. The code relies on the serialized row being a
                        // bracketed, comma-separated array that starts with ItemId.
                        for (int i=0;i<ItemList.Count; i++)
                        {

                            var f = ItemList[i];

                            string JsonR = ICommonFunctionFrameDAL.SerializeJson<Object>(f);

                            // Removing the brackets and splitting on commas turns a row such as
                            // [12,"Red","A"] into the parts 12, "Red" and "A". Part 0 is then
                            // compared with ItemId.
                            JsonR = JsonR.Replace("[", "");
                            JsonR = JsonR.Replace("]", "");

                            string[] VariablVal = JsonR.Split(',');
                            string ItemIdVal = VariablVal[0].ToString();

                            // Only rows whose first value equals the requested id are used. If
                            // several rows match, each one replaces the field list, so the last
                            // matching row wins.
                            if (Convert.ToInt32(ItemIdVal) == ItemId)
                            {
                                ItemWithDynamicAddonFieldDTOs = new List<ItemWithDynamicAddonFieldDTO>();

                                for (int j = 0; j < Titlelist.Count; j++)
                                {
                                    ItemWithDynamicAddonFieldDTO DTO = new ItemWithDynamicAddonFieldDTO();

                                    // Offset by one because part 0 holds the ItemId. The quote
                                    // stripping below turns "Red" into Red.
                                    var dv = VariablVal[j + 1];

                                    if (dv != null)
                                    {
                                        dv = dv.ToString().Replace("\"", "");
                                    }
                                    else
                                    {
                                        dv = "";
                                    }


                                    DTO.FieldCode = Titlelist[j].ToString();
                                    DTO.FieldValue = dv.ToString();

                                    ItemWithDynamicAddonFieldDTOs.Add(DTO);
                                }

                                // The fields are attached to the single item fetched earlier. If
                                // no row matched, the item is serialized without this list being
                                // set.
                                ItemWithDynamicAddonDTOs[0].ItemWithDynamicAddonFieldDTOs = ItemWithDynamicAddonFieldDTOs;

                            }

                        }


                        // The single DTO is serialized, not a list, so the Type 1 JSON is an
                        // object while the Type 0 JSON is an array.
                        JsonDTO = ICommonFunctionFrameDAL.SerializeJosn(ItemWithDynamicAddonDTOs[0]);
                    }

                }
                else
                {

                    throw new MethodNotAllowedException("Type is not supported..");
                }

                // Commit runs only on success. The Type 0 and Type 1 branches are read-only, and
                // there is no rollback in the catch block.
                IGenericLazyLoadingFrameDAL.Commit();

                return JsonDTO;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                // The return value has already been evaluated by the time finally runs, so
                // clearing these locals does not change what the caller receives.
                JsonDTO = "";

                IGenericLazyLoadingFrameDAL = null;

                Sql = "";

                ICommonFunctionFrameDAL = null;

                Titlelist = null;

                ItemWithDynamicAddonDTOs = null;

                ItemWithDynamicAddonFieldDTOs = null;

            }
        }

        /// <summary>
        /// Runs the ItemCalculate procedure for a single dimension row and returns its output rows
        /// as JSON. Each row carries a row number, a phase, a variable name and a calculated value.
        /// </summary>
        public string GetItemDimensionCalculate(ItemDimensionPostDTO ItemDimensionPostDTO , LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            string Sql = "";
            string JsonDTO = "";
              ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

               IList<ItemDimensionOutPutDTO> ItemDimensionOutPutDTOs = null;

            try
            {
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                // One batch creates a #temp table, fills a table-valued variable of type
                // TVP_ITEMDIMENSIONS with one row, and captures the procedure's result set with
                // INSERT ... EXEC. The temp table's four columns must match the procedure's output
                // columns in count and order for that insert to succeed.
                Sql = "create Table #tempitemdimension (ROWSLNO INT,PHASENO INT,VariablName varchar(200),CalculatedValue Numeric(18,6))\r\n" +
                              "            DECLARE @Items dbo.TVP_ITEMDIMENSIONS;\r\n" +
                              "                    INSERT INTO @Items\r\n" +
                              "                    (\r\n" +
                              "                        ROWNO, SHAPEID, MATERIALID, ITEMID, PROJECTID, PARTYID,\r\n" +
                              "                        D1, D1UNITID,\r\n" +
                              "                        D2, D2UNITID,\r\n" +
                              "                        D3, D3UNITID,\r\n" +
                              "                        D4, D4UNITID,\r\n" +
                              "                        D5, D5UNITID\r\n" +
                              "                    )\r\n" +
                              "            VALUES\r\n" +
                              "            (\r\n" +
                              "                :rowslno,      -- ROWNO\r\n" +
                              "                :shapeid,     -- SHAPEID\r\n" +
                              "                :materialid,      -- MATERIALID\r\n" +
                              "                :itemid,       -- ITEMID\r\n" +
                              "                :projectid,    -- PROJECTID\r\n" +
                              "                :partyid,    -- PARTYID\r\n" +
                              "                :d1, :_d1displayunitid,  -- D1, D1UNITID\r\n" +
                              "                :d2, :_d2displayunitid,  -- D1, D1UNITID\r\n" +
                              "                :d3, :_d3displayunitid,  -- D1, D1UNITID\r\n" +
                              "                :d4, :_d4displayunitid,\r\n" +
                              "                :d5, :_d5displayunitid\r\n" +
                              "            );\r\n\r\n" +
                              "\r\n" +
                              "        insert into #tempitemdimension\r\n" +
                              "        EXEC dbo.ItemCalculate @Items;";


                // Each placeholder is replaced with the ToString() text of its DTO property, in
                // this order. ":d1" does not occur inside ":_d1displayunitid" because of the
                // underscore, so replacing the shorter token first leaves the unit tokens whole.
                Sql = Sql.Replace(":rowslno",ItemDimensionPostDTO.RowSlNo.ToString());

                Sql = Sql.Replace(":shapeid", ItemDimensionPostDTO.ShapeId.ToString());

                Sql = Sql.Replace(":materialid", ItemDimensionPostDTO.MaterialId.ToString());

                Sql = Sql.Replace(":itemid", ItemDimensionPostDTO.MaterialId.ToString());

                Sql = Sql.Replace(":projectid", ItemDimensionPostDTO.ProjectId.ToString());

                Sql = Sql.Replace(":partyid", ItemDimensionPostDTO.PartyId.ToString());

                Sql = Sql.Replace(":d1", ItemDimensionPostDTO.D1.ToString());

                Sql = Sql.Replace(":_d1displayunitid", ItemDimensionPostDTO.D1DisplayUnitId.ToString());

                Sql = Sql.Replace(":d2", ItemDimensionPostDTO.D2.ToString());

                Sql = Sql.Replace(":_d2displayunitid", ItemDimensionPostDTO.D2DisplayUnitId.ToString());

                Sql = Sql.Replace(":d3", ItemDimensionPostDTO.D3.ToString());

                Sql = Sql.Replace(":_d3displayunitid", ItemDimensionPostDTO.D3DisplayUnitId.ToString());

                Sql = Sql.Replace(":d4", ItemDimensionPostDTO.D4.ToString());

                Sql = Sql.Replace(":_d4displayunitid", ItemDimensionPostDTO.D4DisplayUnitId.ToString());

                Sql = Sql.Replace(":d5", ItemDimensionPostDTO.D5.ToString());

                Sql = Sql.Replace(":_d5displayunitid", ItemDimensionPostDTO.D5DisplayUnitId.ToString());

                // This call is run only for its side effect of filling the temp table; its
                // returned list is ignored.
                IGenericLazyLoadingFrameDAL.ExceuteSelectQuery(Sql, LoginDTO, -1, -1);


                Sql = " \r\n" +
                      "             select\r\n" +
                      "             ROWSLNO          as RowSlNo , \r\n" +
                      "             PHASENO          as PhaseNo,\r\n" +
                      "             VariablName      as VariableName,\r\n" +
                      "             CalculatedValue  as CalculatedValue\r\n" +
                      "             from\r\n" +
                      "             #tempitemdimension";

                // A #temp table is visible only on the SQL Server connection that created it. The
                // results are therefore read with the same-session variant, and the pick lists use
                // that variant too.
                ItemDimensionOutPutDTOs = IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<ItemDimensionOutPutDTO>(Sql, LoginDTO, -1, -1);

                JsonDTO = ICommonFunctionFrameDAL.SerializeJosn(ItemDimensionOutPutDTOs);

                IGenericLazyLoadingFrameDAL.Commit();

                return JsonDTO;

                
            }
            catch (Exception Ex)
            {
                // The DAL is null only if its constructor threw, so rollback is attempted only
                // when a session exists.
                if (IGenericLazyLoadingFrameDAL != null) { IGenericLazyLoadingFrameDAL.Rollback(); }
                throw Ex;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;

                Sql = "";

                JsonDTO = "";

                ICommonFunctionFrameDAL = null;

                ItemDimensionOutPutDTOs = null;
            }

        }

        #region "Shape"

        /// <summary>
        /// Returns one page of shapes as Id, Code and Name. FirstNumber and MaxResult are passed
        /// straight to the DAL as the page window; the other queries in this class pass -1, -1.
        /// </summary>
        public string GetShapeSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            string Sql = "";
            string JsonDTO = "";
             ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IList<ShapePicklistDTO> ShapePicklistDTOs = null;
            try
            {
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                // "where 1=1" gives the criteria helper a WHERE clause it can always append
                // conditions to, whether or not a filter is present.
                Sql = "\r\n" +
                      "                select \r\n" +
                      "                a.ShapeId as Id,\r\n" +
                      "                a.ShapeCode as Code,\r\n" +
                      "                a.ShapeName as Name\r\n" +
                      "                from \r\n" +
                      "                MSHAPE a\r\n" +
                      "                where 1=1\r\n";

                Sql = this.ApplyShapeSelectListCriteria(Sql, CriteriaDTO, LoginDTO);

                ShapePicklistDTOs = IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession
                    <ShapePicklistDTO>(Sql, LoginDTO,FirstNumber, MaxResult);

                JsonDTO = ICommonFunctionFrameDAL.SerializeJosn(ShapePicklistDTOs);

                IGenericLazyLoadingFrameDAL.Commit();

                return JsonDTO;


            }
            catch (Exception Ex)
            {
                if (IGenericLazyLoadingFrameDAL != null) { IGenericLazyLoadingFrameDAL.Rollback(); }
                throw Ex;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;

                Sql = "";

                JsonDTO = "";

                ICommonFunctionFrameDAL = null;

                ShapePicklistDTOs = null;
            }
        }
        /// <summary>
        /// Maps the criteria keys Code and Name to MSHAPE columns and lets ApplyCriteria extend the
        /// SQL. A null CriteriaDTO returns the query unchanged, which lists all shapes.
        /// </summary>
        private string ApplyShapeSelectListCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            if (CriteriaDTO != null)
            {
                string[,] Values = { { "Code", "a.SHAPECODE" }, { "Name", "a.SHAPENAME" } };

                Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, Values, CriteriaDTO, LoginDTO);
            }

            return Sql;
        }
        #endregion "Shape"

        #region "Material"
        /// <summary>
        /// Works the same way as GetShapeSelectList, but reads MMATERIAL and serializes
        /// MaterialPicklistDTO rows.
        /// </summary>
        public string GetMaterialSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            string Sql = "";
            string JsonDTO = "";
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IList<MaterialPicklistDTO> MaterialPicklistDTOs = null;

            try
            {
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The code column is MATERIALNCODE. The criteria helper below maps Code to this
                // same column name.
                Sql = "\r\n" +
                      "                select \r\n" +
                      "                a.MATERIALID as Id,\r\n" +
                      "                a.MATERIALNCODE as Code,\r\n" +
                      "                a.MATERIALNAME as Name\r\n" +
                      "                from \r\n" +
                      "                MMATERIAL a\r\n" +
                      "                where 1=1\r\n";

                Sql = this.ApplyMaterailSelectListCriteria(Sql, CriteriaDTO, LoginDTO);

                MaterialPicklistDTOs = IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession
                    <MaterialPicklistDTO>(Sql, LoginDTO,FirstNumber, MaxResult);

                JsonDTO = ICommonFunctionFrameDAL.SerializeJosn(MaterialPicklistDTOs);

                IGenericLazyLoadingFrameDAL.Commit();

                return JsonDTO;


            }
            catch (Exception Ex)
            {
                if (IGenericLazyLoadingFrameDAL != null) { IGenericLazyLoadingFrameDAL.Rollback(); }
                throw Ex;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;

                Sql = "";

                JsonDTO = "";

                ICommonFunctionFrameDAL = null;

                MaterialPicklistDTOs = null;
            }
        }
        /// <summary>
        /// Maps the criteria keys Code and Name to MMATERIAL columns and returns the SQL unchanged
        /// when CriteriaDTO is null.
        /// </summary>
        private string ApplyMaterailSelectListCriteria(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            if (CriteriaDTO != null)
            {
                string[,] Values = { { "Code", "a.MATERIALNCODE" }, { "Name", "a.MATERIALNAME" } };

                Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, Values, CriteriaDTO, LoginDTO);
            }

            return Sql;
        }
        #endregion "Material"

        /// <summary>
        /// Fills AverageRate on each DTO in the caller's list and returns that same list
        /// serialized. An empty list runs no queries and returns an empty JSON array.
        /// </summary>
        public string GetItemAverageRate(List<ItemAverageRateDTO> ItemAverageRateDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            string Sql = "";
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                for (int i = 0; i < ItemAverageRateDTOs.Count; i++)
                {

                    // The SQL is rebuilt on every pass because Replace consumed the placeholders
                    // in the previous iteration's string.
                    Sql = " select     \r\n" +
                          "                  co.AVERAGECOST\r\n" +
                          "                from TSTOCKPOSITION CO \r\n" +
                          "                WHERE 1=1 \r\n" +
                          "                and co.ouid= :ouid \r\n" +
                          "                and co.itemid = :itemid \r\n" +
                          "                and co.skuid = :skuid \r\n" +
                          "                and co.storeid=:storeid";

                    // The operating unit comes from the login's WorkOUId rather than from the DTO,
                    // so every lookup is confined to the caller's current unit.
                    Sql = Sql.Replace(":ouid",LoginDTO.WorkOUId.ToString());
                    Sql = Sql.Replace(":itemid", ItemAverageRateDTOs[i].ItemId.ToString());
                    Sql = Sql.Replace(":skuid", ItemAverageRateDTOs[i].SkuId.ToString());
                    Sql = Sql.Replace(":storeid", ItemAverageRateDTOs[i].StoreId.ToString());

                    IList DataList = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery(Sql, LoginDTO, -1, -1);

                    // Only the first matching stock-position row is used. When no row matches,
                    // AverageRate keeps whatever value the caller sent.
                    if (DataList.Count >0)
                    {
                        ItemAverageRateDTOs[i].AverageRate = Convert.ToDecimal(DataList[0]);
                    }

                }


                // Commit happens after all lookups. Any failed item rolls back the session and
                // discards the whole call, including the rates already set on earlier DTOs.
                IGenericLazyLoadingFrameDAL.Commit();

                return ICommonFunctionFrameDAL.SerializeJosn(ItemAverageRateDTOs);

            }
            catch (Exception Ex)
            {
                if (IGenericLazyLoadingFrameDAL != null) { IGenericLazyLoadingFrameDAL.Rollback(); }
                throw Ex;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;

                Sql = "";

                ICommonFunctionFrameDAL = null;
            }

        }
    }
}
