/*
 * Data access for pack set detail rows: one method deletes every MPACKSETDETAIL row of a pack set
 * and commits, and the other builds a pick list of packs by joining MPACKSETDETAIL to MPACK. The
 * pick-list query starts from a fixed base ending in 'where 1=1' so that
 * ApplyGetSelectListPackFromPackSet can append filters, first from the caller's criteria and then
 * from the login's own user criteria. Each of the two data methods opens its own lazy-loading DAL
 * bound to the login. Each commits on success, and on any exception rolls back and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia;
using TalraVia.DTO.Pack;

namespace TalraVia.CustomCode.PackSet
{
    /// <summary>
    /// Has no fields, so every call builds its own DAL objects and nothing is shared between calls.
    /// </summary>
    public class PackSetDAL : IPackSetDAL 
    {
        /// <summary>
        /// Returns true once the delete is committed and never returns false, because any failure
        /// is rethrown after the rollback. A pack set with no detail rows deletes nothing and still
        /// returns true.
        /// </summary>
        public bool DeletePackSetDetail(int PackSetId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL ObjIGenericLazyLoadingFrameDAL = null;

             try
             {
                 ObjIGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                 // The id is an int, so the quoted literal holds only digits; for example,
                 // PackSetId 42 gives PACKSETID='42'.
                 string SelectSql = "DELETE FROM MPACKSETDETAIL WHERE 1=1 AND PACKSETID='" + PackSetId.ToString() + "'";

                  ObjIGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(SelectSql, LoginDTO);
                 // The delete is completed through this Commit; if the query or the commit throws,
                 // the catch block rolls back instead.
                 ObjIGenericLazyLoadingFrameDAL.Commit();
                 return true;

             }
             catch (Exception ex)
             {
                 // The null check covers a constructor failure, when there is no DAL yet to roll
                 // back.
                 if (ObjIGenericLazyLoadingFrameDAL != null)
                     ObjIGenericLazyLoadingFrameDAL.Rollback();

                 throw ex;

             }
             finally
             {
                 ObjIGenericLazyLoadingFrameDAL = null;
            }
        }

        //Pack PickList From PackSet..
        public IEnumerable<PackPicklistDTO> GetSelectListPackFromPackSet(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
         {
             IGenericLazyLoadingFrameDAL ObjIGenericLazyLoadingFrameDAL = null;
             ICommonFunctionFrameDAL ObjICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
             {
                 string SelectSql = "";
                 ObjIGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                 // The aliases Id, Code, Name and ConversionFactor name the result columns that
                 // are read into PackPicklistDTO. The conversion factor is cast to double
                 // precision for that read.
                 SelectSql =
                     @"Select  
            pksd.PACKID as Id,
            pck.PACKCODE as Code,
            pck.PACKNAME as Name,
            CAST(pksd.CONVERSIONFACTOR as DOUBLE PRECISION) as ConversionFactor 
            from MPACKSETDETAIL pksd,MPACK pck
            where
            1=1
            and pksd.PACKID=pck.PACKID 
";
                 // Caller criteria are applied first and the login's UserCriteriaDTO second, so
                 // both sets of filters are added to the same base text. Either one may be null,
                 // in which case that step returns the SQL unchanged.
                 SelectSql = ApplyGetSelectListPackFromPackSet(SelectSql, CriteriaDTO, LoginDTO);
                 SelectSql = ApplyGetSelectListPackFromPackSet(SelectSql, LoginDTO.UserCriteriaDTO, LoginDTO);

                 IEnumerable<PackPicklistDTO> ObjIEnumerable = ObjIGenericLazyLoadingFrameDAL.ExceuteSelectQueryEnum<PackPicklistDTO>(SelectSql, LoginDTO);
                 
                 ObjIGenericLazyLoadingFrameDAL.Commit();

                 return ObjIEnumerable;

             }
             catch (Exception ex)
             {
                 if (ObjIGenericLazyLoadingFrameDAL != null)
                     ObjIGenericLazyLoadingFrameDAL.Rollback();

                 throw ex;

             }
             finally
             {
                 // ... Dispose The Resources ...
                 ObjIGenericLazyLoadingFrameDAL = null;
                 ObjICommonFunctionFrameDAL = null;
             }
         }

        /// <summary>
        /// Maps the criteria names Code, Name and PackSetId to the aliased columns of the pick-list
        /// query and passes that map to ApplyCriteria. The pck and pksd prefixes must match the
        /// aliases used in GetSelectListPackFromPackSet. A null CriteriaDTO returns sql as it was
        /// passed in.
        /// </summary>
        public String ApplyGetSelectListPackFromPackSet(String sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
         {
             ICommonFunctionFrameDAL ObjICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
             try
             {
                 if (CriteriaDTO != null)
                 {
                     string[,] Array = {{"Code", "pck.PACKCODE"},
                         {"Name", "pck.PACKNAME"},
                         {"PackSetId", "pksd.PACKSETID"}
                         
                         };
                     sql = ObjICommonFunctionFrameDAL.ApplyCriteria(sql, Array, CriteriaDTO, LoginDTO);

                 }

                 return sql;

             }
             catch (Exception ex)
             {
                 throw ex;
             }
             finally
             {
                 // ... Dispose The Resources ...
                 ObjICommonFunctionFrameDAL = null;
             }
         }
    }
}
