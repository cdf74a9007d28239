/*
 * Builds filtered query text for item groups and for import field maps, then runs it through a new
 * NHibernate-backed generic DAL and returns the rows as DTO lists. Each method starts from a fixed
 * select and appends one condition for each criteria field that is filled in. It then passes the
 * text and the login to GetDistinctFieldsFromEachTableQuery.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.Criteria;
using TalraVia.DTO.ItemGroup;
using System.Collections.Generic;
using System;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace TalraVia.CustomCode.MM
{
    public class MMDAL : IMMDAL
    {
        public List<ItemGroupStockDTO> GetItemStock(ItemGroupStockCriteria ItemGroupStockCriteria, LoginDTO LoginDTO)
        {
            IGenericFrameDAL ObjIGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                // The always-true 1=1 lets each optional filter below begin with "and", whether or
                // not an earlier filter was added.
                string Sql = @"select itemgroup.Id as ItemGroupId,itemgroup.Code as ItemGroupCode,itemgroup.Name as ItemGroupName from ItemGroup itemgroup where 1=1
";
                // An empty code and a null code both mean no filter. Single quotes are doubled
                // before the value is wrapped in quotes, so a code A'B appears in the text as
                // 'A''B'.
                if (!(ItemGroupStockCriteria.ItemGroupCode=="")&& !(ItemGroupStockCriteria.ItemGroupCode==null))
                {
                    Sql= Sql+" and itemgroup.Code='"+ItemGroupStockCriteria.ItemGroupCode.Replace("'", "''")+"'\r\n";
                }
                if (!(ItemGroupStockCriteria.ItemGroupName == "") && !(ItemGroupStockCriteria.ItemGroupName == null))
                {
                    // Each appended condition ends in a line break, so the next piece starts on a
                    // fresh line of the query text.
                    Sql = Sql + " and itemgroup.Name='" + ItemGroupStockCriteria.ItemGroupName.Replace("'", "''") + "'\r\n";
                }
                return ObjIGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ItemGroupStockDTO>(Sql, LoginDTO, 0,0, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjIGenericFrameDAL = null;
            }
        }
        public List<ItemGroupImportDTO> GetItemImport(ItemGroupImportCriteria ItemGroupImportCriteria, LoginDTO LoginDTO)
        {
            IGenericFrameDAL ObjIGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                // The join between maps and their detail rows sits in the where clause. Each
                // appended filter therefore starts with And and narrows that join. The text ends
                // in a line break, so no leading space is needed.
                string Sql = @"select icemap.Id as IceMapId,icemap.Code as IceMapCode,icemap.Name as IceMapName,icemapdetails.Id as IceMapDetailId,icemapdetails.DestinationFieldName as DestinationFieldName,icemapdetails.SourceFieldName as SourceFieldName from IceMap icemap,IceMapDetails icemapdetails where icemap.Id=icemapdetails.IceMap.Id
";
                if (!(ItemGroupImportCriteria.IceMapCode == "") && !(ItemGroupImportCriteria.IceMapCode == null))
                {
                    Sql = Sql + "And icemap.Code='" + ItemGroupImportCriteria.IceMapCode.Replace("'", "''") + "'\r\n";
                }
                if (!(ItemGroupImportCriteria.IceMapName == "") && !(ItemGroupImportCriteria.IceMapName == null))
                {
                    Sql = Sql + "And icemap.Name='" + ItemGroupImportCriteria.IceMapName.Replace("'", "''") + "'\r\n";
                }
                // -1 leaves ValueType and DataType unfiltered. Any other number, including other
                // negatives, is compared as an integer and is not quoted.
                if (!(ItemGroupImportCriteria.ValueType == -1))
                {
                    Sql = Sql + "And icemapdetails.ValueType=" + ItemGroupImportCriteria.ValueType.ToString() + "\r\n";
                }
                if (!(ItemGroupImportCriteria.DataType == -1))
                {
                    // This is the last possible filter, so its piece carries no trailing line
                    // break.
                    Sql = Sql + "And icemapdetails.DataType=" + ItemGroupImportCriteria.DataType.ToString();
                }
                return ObjIGenericFrameDAL.GetDistinctFieldsFromEachTableQuery<ItemGroupImportDTO>(Sql, LoginDTO, 0, 0, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjIGenericFrameDAL = null;
            }
        }
    }
}
