/*
 * Builds and runs the packing queries: the packing pick list, the packing production listing and
 * summary, stock by pack type, stock by pack, document item pick lists, the piece split report,
 * and the latest packing or pack number for a given item, lot, pack and SKU. Most query methods
 * follow the same path. They assemble SQL or HQL text, pass it through a matching Apply* method
 * twice (once with the request criteria and once with LoginDTO.UserCriteriaDTO), fill placeholders
 * with ChangedByNamedParam, append GROUP BY or ORDER BY, and run it through a generic NHibernate
 * data-access object. The criteria passes must run while the text still ends in its WHERE clause,
 * which is why grouping and ordering are appended afterwards. Several methods take a Count flag:
 * when false they return a page of rows, and when true they return a single DTO carrying
 * NumberOfRecords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Pack;
using TalraVia.Poco;
namespace TalraVia.CustomCode.Packing
{
    /// <summary>
    /// Holds no state between calls apart from the two array properties at the end. Each method
    /// creates its own CommonFunctionFrameDAL and data-access object, except the two "GetMax"
    /// methods, which receive a lazy-loading DAL from the caller.
    /// </summary>
    public class PackingDAL : IPackingDAL
    {
        /// <summary>
        /// Returns the packing pick list: one row per packing with its number, dates, the modifying
        /// user's name, and the document number and party from one linked document line. Only the
        /// first criteria section is scanned for the two control fields. The text is SQL, despite
        /// the variable name Hql. The method commits after the read and rolls back before
        /// rethrowing on failure.
        /// </summary>
        public List<PackingPicklistDTO> GetSelectListPacking(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDal = null; 
            try
            {
                int IsPickLoad = 1;
                string SelectListType = "";
                // This data-access object owns the unit of work for this call, so the Commit and
                // Rollback below apply to it.
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false );
                if (CriteriaDTO != null)
                {
                    // Reads only SectionCriteriaList[0], so a non-null CriteriaDTO must contain at
                    // least one section or the index throws. If a field appears twice, the later
                    // value wins.
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ispickload".ToLower())
                        {
                            // Convert.ToInt32 turns a null FieldValue into 0, which adds the
                            // working-OU filter below. A non-numeric string throws here and
                            // reaches the rollback path.
                            IsPickLoad = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "frombiztypestatus".ToLower())
                        {
                            // Convert.ToString maps a null FieldValue to an empty string, and an
                            // empty string means no pack-number status filter is added.
                            SelectListType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        }
                    }
                }
                string Hql = " ";
                // OUTER APPLY with top(1) takes at most one linked document line per packing, so
                // each packing yields one row. A packing with no linked detail of the fixed object
                // header type still appears, with empty document number, party code and party name
                // through Isnull. The trailing "1 = 1" lets every later filter start with "and".
                Hql = @"SELECT DISTINCT packing0_.PACKINGID             AS PackingPicklistId,
                packing0_.PACKINGNUMBER AS PackingPicklistPackingNumber,
                packing0_.PACKINGDATE AS PackingPicklistPackingDate,
                packing0_.REFERENCENUMBER AS PackingPicklistReferenceNumber,
                packing0_.REFERENCEDATE AS PackingPicklistReferenceDate,
                user1_.USERNAME AS ModifiedByName,
                Isnull(pdtl.DOCUMENTNUMBER, '') AS DocumentNumber,
                Isnull(pdtl.PARTYCODE, '')      AS PartyCode,
                Isnull(pdtl.PARTYNAME, '')      AS PartyName
            FROM TPACKING packing0_
                   OUTER apply(SELECT top(1) c.DOCUMENTNUMBER,
                                      d.PARTYID,
                                      d.PARTYCODE,
                                      d.PARTYNAME
                               FROM   TPACKDETAIL pdtl,
                                      TMMDETAIL b,
                                      TMMHEAD c,
                                      MPARTY d
                               WHERE pdtl.OBJECTHEADERTYPEID = -1399999916
                                      AND pdtl.OBJECTHEADERID = packing0_.PACKINGID
                                      AND pdtl.DOCUMENTDETAILID = b.DOCUMENTDETAILID
                                      AND b.DOCUMENTID = c.DOCUMENTID
                                      AND c.PARTYID = d.PARTYID) pdtl,
                   MUSER user1_,
                   TPACKNUMBER packnumber2_,
                    MBIZTRANSACTIONTYPE biztype
            WHERE  1 = 1
                   AND packing0_.MODIFIEDBYID = user1_.USERID
                   AND packing0_.PACKNUMBERID = packnumber2_.PACKNUMBERID 
                   and packing0_.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID 
";
                // The request criteria are applied first, then the user's stored criteria from
                // LoginDTO. Both passes use the SQL aliases of this query, which are packing0_,
                // biztype, packnumber2_ and pdtl.
                Hql = ApplySelectListForPackingSql(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplySelectListForPackingSql(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                string[] paramNames = {"frombiztypestatus"};
                object[] values = { SelectListType };
                // Replaces any :frombiztypestatus placeholder with SelectListType. The placeholder
                // can only come from criteria text, because the base query above has none.
                Hql = ICommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramNames, values);
                // IsPickLoad keeps its default of 1 unless the criteria set it. Only 0 restricts
                // the list to packings of the login's working OU.
                if (IsPickLoad == 0) 
                {
                    Hql = Hql + " and packing0_.OUId=" + LoginDTO.WorkOUId.ToString() + "\r\n";
                }
                if (SelectListType != "")
                {
                    // Doubles each single quote so the value stays inside one literal. For
                    // example, the status A'B becomes 'A''B'.
                    Hql = Hql + " and packnumber2_.STATUS= '" + SelectListType.Replace("'", "''") + "'\r\n";
                }
                // ORDER BY goes last, after every filter, because ApplyCriteria and the appended
                // conditions must still land in the WHERE clause.
                Hql += " order by \r\n";
                Hql += "   packing0_.PackingNumber \r\n";
                
                // Runs unpaged. The -1, -1 pair is the same one the other unpaged calls here pass.
                List<PackingPicklistDTO> PackingDTOList = GenericDal.ExceuteSelectQuery<PackingPicklistDTO>(Hql, LoginDTO, -1, -1,null);
                GenericDal.Commit();
                return PackingDTOList;
            }
            catch (Exception ErrorObj)
            {
                // GenericDal is still null if its constructor threw, so the rollback is skipped in
                // that case.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ErrorObj;
            }
            finally
            {
                GenericDal = null;
            }
        }
        /// <summary>
        /// Maps criteria field names to HQL entity paths under the aliases packing and packnumber,
        /// then lets ApplyCriteria add the matching conditions to Hql. A null CriteriaDTO returns
        /// Hql unchanged.
        /// </summary>
        public string ApplySelectListForPacking(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria FieldName on the left with the query expression it
                    // filters on the right. ApplyCriteria only has these names to work with, so a
                    // criterion whose name is not listed here has no column to point at.
                    string[,] FieldConstraint = new string[,]  {
                     { "PackingNumber", "packing.PackingNumber"},
                     { "PackingDate", "packing.PackingDate"},
                     { "ReferenceNumber", "packing.ReferenceNumber"},
                     { "ReferenceDate", "packing.ReferenceDate"},
                     {"PackType", "packing.PackType"},
                     {"Status", "packing.Status"},
                     {"OUId", "packing.OU.Id"},
                     {"PeriodId", "packing.Period.Id"},
                     {"BizTransactionId", "packing.BizTransactionType.BIZTransaction.Id"},
                     {"BizTransactionTypeId", "packing.BizTransactionType.Id"},
                     {"ShiftId", "packing.Shift.Id"},
                     {"StoreId", "packing.Store.Id"},
                     {"PackId", "packing.Pack.Id"},
                     {"ItemId", "packing.Item.Id"},
                     {"SKUId", "packing.SKU.Id"},
                     {"LotId", "packing.Lot.Id"},
                     {"UnitUOMId", "packing.UnitUOM.Id"},
                     {"PackNumberStatus", "packnumber.Status"}
                      };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
               ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Does the same mapping as ApplySelectListForPacking, but targets the table aliases of the
        /// SQL pick-list query in GetSelectListPacking. The right-hand expressions must keep
        /// matching that query's aliases, or the generated conditions will reference unknown names.
        /// </summary>
        public string ApplySelectListForPackingSql(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // BizTransactionId filters through the joined biztype row rather than
                    // packing0_, and PartyId filters on the party column exposed by the pdtl OUTER
                    // APPLY.
                    string[,] FieldConstraint = new string[,]  {
                     { "PackingNumber", "packing0_.PackingNumber"},
                     { "PackingDate", "packing0_.PackingDate"},
                     { "ReferenceNumber", "packing0_.ReferenceNumber"},
                     { "ReferenceDate", "packing0_.ReferenceDate"},
                     {"PackType", "packing0_.PackType"},
                     {"Status", "packing0_.Status"},
                     {"OUId", "packing0_.OUId"},
                     {"PeriodId", "packing0_.PeriodId"},
                     {"BizTransactionId", "biztype.BIZTransactionId"},
                     {"BizTransactionTypeId", "packing0_.BizTransactionTypeId"},
                     {"ShiftId", "packing0_.ShiftId"},
                     {"StoreId", "packing0_.StoreId"},
                     {"PackId", "packing0_.PackId"},
                     {"ItemId", "packing0_.ItemId"},
                     {"SKUId", "packing0_.SKUId"},
                     {"LotId", "packing0_.LotId"},
                     {"UnitUOMId", "packing0_.UNITUOMID"},
                     {"PackNumberStatus", "packnumber2_.Status"},
                     {"PartyId", "pdtl.PartyId"}
                      };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Loads the most recent packing (highest Id) for the login's working OU and the given
        /// business transaction type, item, lot, pack and SKU, and converts it to a PackingDTO. The
        /// caller supplies GenericDal and owns its transaction, so this method neither commits nor
        /// rolls back.
        /// </summary>
        public PackingDTO GetMaxPackNumberAttributes(int BizTransactionTypeId, int ItemId, int LotId, int PackId, int SKUId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
          
            try
            {
                string Hql = " ";
                // The subquery picks Max(packing.Id) among the matching rows, and the outer query
                // returns that single entity. If nothing matches, the subquery yields no value and
                // no entity is returned.
                Hql = "Select  \r\n                   packing \r\n            from\r\n                   Packing packing \r\n            where      \r\n                   1=1 \r\n                   and packing.Id = (  \r\n                           Select     \r\n                               Max(packing.Id)    \r\n                           from   \r\n                               Packing packing   \r\n                           where      \r\n                               1=1 \r\n                               and packing.OU.Id = :ouid   \r\n                               and packing.BizTransactionType.Id = :biztransactiontypeid   \r\n                               and packing.Item.Id = :itemid   \r\n                               and packing.Lot.Id  = :lotid   \r\n                               and packing.Pack.Id = :packid   \r\n                               and packing.SKU.Id = :skuid   \r\n                   )  \r\n";
                string[] paramNames = { "biztransactiontypeid", "ouid", "itemid", "lotid", "packid", "skuid" };
                // Names and values are paired by position, so biztransactiontypeid takes
                // BizTransactionTypeId, ouid takes WorkOUId, and so on. The placeholder order in
                // the text does not matter.
                object[] values = { BizTransactionTypeId, LoginDTO.WorkOUId, ItemId, LotId, PackId, SKUId };
                Hql = ICommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramNames, values);
                IList<TalraVia.Poco.Packing> PackingPoco =
                    GenericDal.GetGenericCriteriaLoadQuery<TalraVia.Poco.Packing>(Hql, LoginDTO, 0, 0, null);
                PackingDTO PackingDTOObj = new PackingDTO();
                // With no match, the method returns a new, unfilled PackingDTO instead of null, so
                // callers have to check its fields to see whether anything was found.
                if (PackingPoco.Count == 0)
                {
                    return PackingDTOObj;
                }
                PackingDTOObj = ICommonFunctionFrameDAL.GenericConversionPocoToDTo<PackingDTO>(PackingPoco[0]);
                return PackingDTOObj;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists production packings, one row per packing header, with period, pack, item, SKU,
        /// category, group and lot details. It adds the summed net quantity of the packing's own
        /// pack details and the lowest and highest pack number it produced. FirstNumber and
        /// MaxResult page the list. With Count set, only the number of grouped rows is returned.
        /// </summary>
        public List<PackingProductionDTO> GetPackingProduction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Uses the non-lazy GenericNhibernateFrameDAL, and no commit or rollback is issued on
            // it in this method.
            IGenericFrameDAL GenericDal = new GenericNhibernateFrameDAL();
            try
            {
                string Hql = " ";
                // Pack details are joined only where both the object header and the object equal
                // the packing and both types equal a fixed constant, so each packing sums its own
                // detail rows. The packnumber join supplies the MIN and MAX pack numbers. For
                // example, details on pack numbers 101, 102 and 103 give MINPackNumber 101 and
                // MAXPackNumber 103.
                Hql = "Select  \r\n               packing.Id as PackingId,\r\n               packing.Period.Id as PeriodId,\r\n               period.Code as PeriodCode,\r\n               period.Name as PeriodName,\r\n               period.FromDate as PeriodFromDate,\r\n               period.ToDate as PeriodToDate,\r\n               packing.PackingDate as PackingDate,\r\n               packing.PackingNumber as PackingNumber,\r\n               packing.ReferenceDate as ReferenceDate,\r\n               packing.ReferenceNumber as ReferenceNumber,\r\n               packing.Pack.Id as PackId,\r\n               packing.Pack.Code as PackCode,\r\n               packing.Pack.Name as PackName,\r\n               packing.Item.Id as ItemId,\r\n               packing.Item.Code as ItemCode,\r\n               packing.Item.Name as ItemName,\r\n               packing.SKU.Id as SKUId,\r\n               sku.Code as SKUCode,\r\n               sku.Name as SKUName,\r\n               category.Code as ItemCategoryCode,\r\n               category.Name as ItemCategoryName,\r\n               itemgroup.Code as ItemGroupCode,\r\n               itemgroup.Name as ItemGroupName,\r\n               packing.Lot.Id as LotId,\r\n               lot.LotNumber as LotNumber,\r\n               packing.UnitsPerPack as UnitsPerPack,\r\n               packing.NumbersOfPacks as NumbersOfPacks,\r\n               packing.GrossWeightPerPack as GrossWeightPerPack,\r\n               packing.NetWeightPerPack as NetWeightPerPack,\r\n               packing.Remarks as Remarks,\r\n               min(packdetail.Remarks) as PackingDetailRemarks,\r\n               sum(packdetail.NetQuantity) as GoodQuantity,\r\n               min(packnumber.Number) as MINPackNumber,\r\n               max(packnumber.Number) as MAXPackNumber\r\n             from\r\n               Packing packing,Period period,Pack pack,Item item,SKU sku,Lot lot,PackDetail packdetail,BIZTransactionType biztransactiontype,PackNumber packnumber,ItemGroup itemgroup,ItemCategory category\r\n             where\r\n               packing.Period.Id = period.Id\r\n               and packing.Pack.Id = pack.Id\r\n               and packing.Item.Id = item.Id\r\n               and packing.SKU.Id = sku.Id\r\n               and item.Category.Id=category.Id\r\n               and item.ItemGroup.Id=itemgroup.Id\r\n               and packing.Lot.Id = lot.Id\r\n               and packdetail.ObjectHeaderType = -1399999916  \r\n               and packdetail.ObjectType = -1399999916\r\n               and packdetail.ObjectHeaderId = packing.Id\r\n               and packdetail.ObjectId = packing.Id\r\n               and packing.BizTransactionType.Id = biztransactiontype.Id \r\n               and packnumber.Id = packdetail.PackNumberId \r\n";
                Hql = ApplyPackingProduction(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyPackingProduction(Hql, LoginDTO .UserCriteriaDTO, LoginDTO);
                // The GROUP BY lists every non-aggregated selected expression. A column added to
                // the select list must be added here too.
                Hql += " group by \r\n";
                Hql += "  packing.Id,packing.Period.Id,period.Code,period.Name,period.FromDate,period.ToDate,packing.PackingDate,\r\n";
                Hql += "  packing.PackingNumber,packing.ReferenceDate,packing.ReferenceNumber,packing.Pack.Id,packing.Pack.Code,\r\n";
                Hql += "  packing.Pack.Name,packing.Item.Id,packing.Item.Code,packing.Item.Name,packing.SKU.Id,sku.Code,sku.Name,\r\n";
                Hql += "  packing.Lot.Id,lot.LotNumber,packing.UnitsPerPack,packing.NumbersOfPacks,packing.GrossWeightPerPack,packing.NetWeightPerPack,\r\n";
                Hql += "  packing.Remarks,category.Code,category.Name,itemgroup.Code,itemgroup.Name\r\n";
                if (Count == false)
                {
                   
                    List <PackingProductionDTO> PackingProductionDTOObjList = GenericDal.GetDistinctFieldsFromEachTableQuery<PackingProductionDTO>(Hql, LoginDTO , FirstNumber ,MaxResult,null);
                    return PackingProductionDTOObjList;
                }
                else
                {
                    List<PackingProductionDTO> CountList = new List<PackingProductionDTO>();
                    PackingProductionDTO CountRec = new PackingProductionDTO();
                    // The count is taken over the same grouped text, so it counts packings rather
                    // than detail rows.
                    int CountRecords = GenericDal.TotalCount(Hql, LoginDTO,false);
                    // A count result is returned as a one-element list whose only meaningful field
                    // is NumberOfRecords.
                    CountRec.NumberOfRecords = CountRecords;
                    CountList.Add(CountRec);
                    return CountList;
                }
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                GenericDal = null;
            }
        }
        #region ApplyCriteria for Packing Production
        /// <summary>
        /// Adds production-listing filters in HQL entity-path form for GetPackingProduction. A null
        /// CriteriaDTO leaves Hql as it was.
        /// </summary>
        public string ApplyPackingProduction(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PackingFromNumber and PackingToNumber both point at packing.PackingNumber,
                    // and both period dates point at packing.PackingDate, so each bound of a pair
                    // filters the same column. BizTransactionClassId reaches the class id through
                    // the packing's transaction type.
                    string[,] FieldConstraint = new string[,]  {
                     { "PackingFromNumber", "packing.PackingNumber"},
                     { "PackingToNumber", "packing.PackingNumber"},
                     { "PeriodFromDate", "packing.PackingDate"},
                     { "PeriodToDate", "packing.PackingDate"},
                     { "ReferenceNumber", "packing.ReferenceNumber"},
                     { "ReferenceDate", "packing.ReferenceDate"},
                     {"PackType", "packing.PackType"},
                     {"Status", "packing.Status"},
                     {"OUId", "packing.OU.Id"},
                     {"PeriodId", "packing.Period.Id"},
                     {"BizTransactionId", "packing.BizTransactionType.BIZTransaction.Id"},
                     {"BizTransactionTypeId", "packing.BizTransactionType.Id"},
                     {"BizTransactionClassId", "packing.BizTransactionType.BIZTransactionTypeClassId"},
                     {"ShiftId", "packing.Shift.Id"},
                     {"StoreId", "packing.Store.Id"},
                     {"PackId", "packing.Pack.Id"},
                     {"ItemId", "packing.Item.Id"},
                     {"SKUId", "packing.SKU.Id"},
                     {"LotId", "packing.Lot.Id"}
                      };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        # endregion
        /// <summary>
        /// Returns the highest pack number already issued for the login's working OU and the given
        /// item, lot, pack and SKU. The query runs on a new GenericNhibernateFrameDAL created here.
        /// </summary>
        public PackNumberAttributeDTO GetMaxPackNumberAndLastNo(int ItemId, int LotId, int PackId, int SKUId, LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL GenericDal)
        {
            IGenericFrameDAL GenericFrameDal = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            
            try
            {
                string Hql = " ";
                // MAX yields a single aggregate row. When no pack number matches, the PackNumber
                // field of that row is empty.
                Hql = "Select  \r\n                  MAX(packnumber.Number) as PackNumber \r\n           from\r\n                  PackNumber packnumber \r\n           where      \r\n                  1=1 \r\n                  and packnumber.OU.Id = :ouid   \r\n                  and packnumber.Item.Id = :itemid   \r\n                  and packnumber.Lot.Id  = :lotid   \r\n                  and packnumber.Pack.Id = :packid   \r\n                  and packnumber.SKU.Id = :skuid \r\n";
                string[] paramNames = { "ouid", "itemid", "lotid", "packid", "skuid" };
                object[] values = {LoginDTO.WorkOUId, ItemId, LotId, PackId, SKUId };
                Hql = ICommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramNames, values);
                List<PackNumberAttributeDTO> PackingDTOObjList = new List<PackNumberAttributeDTO>();
                // The named-aggregate result is mapped onto PackNumberAttributeDTO through the
                // alias PackNumber.
                PackingDTOObjList = GenericFrameDal.GetDistinctFieldsFromEachTableQuery<PackNumberAttributeDTO>(Hql, LoginDTO,-1, -1, null);
                
                if (PackingDTOObjList.Count == 0)
                {
                    return PackingDTOObjList[0];
                }
                // The aggregate query produces one row, and that row is returned.
                return PackingDTOObjList[0];
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                GenericFrameDal = null;
                ICommonFunctionFrameDAL = null;
            }
        }

        # region GetPackTypeWiseStock - Pack Type Wise Stock
        /// <summary>
        /// Reports net pack stock as of a date. It first nets pack-detail quantities per OU, store,
        /// item, SKU and pack number, then joins pack number, lot, pack, bin, status, item masters
        /// and a BOM looked up through an indent with the lot's number. Stock posting type 0 adds
        /// and type 1 subtracts. A list call also runs a grand-total query and copies its good
        /// quantity onto every returned row. A count call returns only the number of rows.
        /// </summary>
        public List<PackingReportDTO> GetPackTypeWiseStock(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericDal =null ;
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // These strings are the values later written into the :periodtodate, :replacefield,
            // :havingreplace and related placeholders. They start empty, so an unset criterion
            // substitutes empty text.
            string  PeriodToDate="";
            string OuId="";
            string ItemId="";
            string SKUId="";
            string StoreId="";
            string ExtraReplaceFileld="";
            string PackAndUnPack = "0";
            string HavingCondition = "";
            string HavingReplace = "";
            string OuterReplace = "";
            try
            {
                  // This DAL is used for both the page query and the grand-total query, and its
                  // connection is closed explicitly on the count path and on failure.
                  GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false ,true  );
              
               
                string Hql = " ";
                
                //Loop through the Criteria
                string grandtotalqtysql = " ";
                if (CriteriaDTO != null)
                {
                    // Only the first criteria section is read, so a non-null CriteriaDTO must hold
                    // at least one section.
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "periodtodate")
                        {
                            // The criterion carries epoch time. It is converted with FromEpoch and
                            // formatted as day, abbreviated month and four-digit year, because the
                            // query compares ia.stockledgerdate against it as quoted text.
                            PeriodToDate = ICommonFunctionFrameDAL.FromEpoch (Convert.ToInt64 (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue)).ToString("dd-MMM-yyyy");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "itemid".ToLower())
                        {
                            // The ID list is stripped to digits, commas, minus signs and spaces
                            // before being pasted into an IN list inside the inner query.
                            ItemId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                            // Each filter is appended to one string for the inner derived table.
                            // For example, itemid "3,5" followed by storeid "2" builds " and
                            // ia.itemid in(3,5) and  ia.StoreId in(2)".
                            ExtraReplaceFileld = ExtraReplaceFileld + " and  ia.itemid in(" + ItemId + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "skuid".ToLower())
                        {
                            SKUId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                            ExtraReplaceFileld = ExtraReplaceFileld + " and  ia.SKUId in(" + SKUId + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "storeid".ToLower())
                        {
                            StoreId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                            ExtraReplaceFileld = ExtraReplaceFileld + " and  ia.StoreId in(" + StoreId + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "packandunpack".ToLower())
                        {
                            PackAndUnPack = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);

                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ouid".ToLower())
                        {
                            OuId =  SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue));
                            ExtraReplaceFileld = ExtraReplaceFileld + " and  ia.OUId in(" + OuId + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "havingcondition".ToLower())
                        {
                            HavingCondition = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "outerreplace".ToLower())
                        {
                           OuterReplace = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        }
                    }
                }
                // Without an ouid criterion, OuId falls back to the login's working OU.
                // ExtraReplaceFileld is built only inside the loop, so this fallback adds no
                // clause to :replacefield.
                if (OuId == "")
                {
                    OuId = Convert.ToString (LoginDTO .WorkOUId);
                }
                
                // HavingCondition "0" keeps inner groups where at least one of the five netted
                // quantities is exactly zero, and "1" keeps groups where at least one is non-zero.
                // Any other value leaves :havingreplace empty, which keeps every group.
                if (HavingCondition ==  "0")
                {
                    HavingReplace = "  having\r\n  Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end)  =0 or\r\n   Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then  ia.RejectedQuantity *-1 end end)=0 or\r\n   Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end)=0  or\r\n   Sum(case ia.stockposttype when 0 then ia.Otherquantity else  case ia.stockposttype when 1 then ia.Otherquantity *-1 end end) =0 or\r\n   Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then  ia.QUANTITY *-1 end end ) =0\r\n";
                }
                else if (HavingCondition == "1")
                {
                    HavingReplace = "  having\r\n  Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end)  <>0 or\r\n   Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then  ia.RejectedQuantity *-1 end end) <>0 or\r\n   Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end)<>0  or\r\n   Sum(case ia.stockposttype when 0 then ia.Otherquantity else  case ia.stockposttype when 1 then ia.Otherquantity *-1 end end) <>0 or\r\n   Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then  ia.QUANTITY *-1 end end ) <>0\r\n";
                }

                if (Count == false)
                {
                    // Inside derived table a, each quantity is netted with a CASE: type 0 counts
                    // positive, type 1 counts negative, and any other type yields NULL, which SUM
                    // skips. For example, receipts of 10 and 5 with an issue of 4 give 11. Rows
                    // dated after :periodtodate are excluded. The outer query counts pack numbers
                    // and sums the netted quantities per item, SKU, lot, pack, remarks, pack
                    // number, BOM and bin.
                    Hql = "select           \r\n               a.ITEMID           AS ItemId, \r\n              item1_.ITEMCODE               AS ItemCode, \r\n              item1_.ITEMNAME               AS ItemName, \r\n              a.SKUID            AS SKUId, \r\n              sku2_.SKUCODE                 AS SKUCode, \r\n              sku2_.SKUNAME                 AS SKUName, \r\n              b.LOTID            AS LotId, \r\n              lot3_.LOTNUMBER               AS LotNumber, \r\n              b.PACKID           AS PackId, \r\n              pack4_.PACKCODE               AS PackCode, \r\n              pack4_.PACKNAME               AS PackName, \r\n              item1_.STOCKUOMID             AS UOMId, \r\n              uom7_.UOMCODE                 AS UOMCode, \r\n              uom7_.UOMNAME                 AS UOMName, \r\n              item1_.CATEGORYID             AS CategoryId, \r\n              itemcatego8_.ITEMCATEGORYCODE AS CategoryCode, \r\n              itemcatego8_.ITEMCATEGORYNAME AS CategoryName, \r\n              itemgroup.itemgroupcode AS ItemGroupCode, \r\n              itemgroup.itemgroupname AS ItemGroupName, \r\n              count(a.packnumberid)   AS NumberOfPacks, \r\n              sum(a.GOODQUANTITY)     AS GoodQuantity, \r\n              sum(a.RejectedQuantity) as RejectedQuantity, \r\n              sum(a.ReworkQuantity) as ReworkQuantity, \r\n              sum(a.Otherquantity) as Otherquantity, \r\n              sum(a.QUANTITY) as Quantity, \r\n              \r\n              a.REMARKS AS Remarks,  \r\n              b.PACKNUMBER AS PackNo  \r\n              \r\n              ,bom.bomcode as BOMCode, \r\n              bom.bomname as BOMName,bin.BINNUMBER as BinNumber \r\n            from  \r\n                   (\r\n                SELECT ia.ouid,\r\n                           ia.storeid,\r\n                           ia.itemid,\r\n                           ia.skuid,\r\n                           ia.packnumberid,\r\n              \r\n                           max(ia.REMARKS) as Remarks, \r\n              \r\n                           Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end) GOODQUANTITY,\r\n                           Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then ia.RejectedQuantity *-1 end end)   RejectedQuantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end)   ReworkQuantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.Otherquantity else case ia.stockposttype when 1 then ia.Otherquantity *-1 end end)   Otherquantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then ia.QUANTITY *-1 end end)   QUANTITY\r\n                    FROM   Tpackdetail ia \r\n                    WHERE \r\n                       ia.stockledgerdate <= ':periodtodate'   --ason\r\n                          :replacefield\r\n                    GROUP  BY ia.ouid,\r\n                              ia.storeid,\r\n                              ia.itemid,\r\n                              ia.skuid,\r\n                      ia.packnumberid \r\n              :havingreplace\r\n              \r\n            ) a , tpacknumber b\r\n             left outer join TPACKING packing on (packing.packnumberid=b.packnumberid)\r\n             LEFT OUTER JOIN MBIN bin on(b.binid= bin.binid)  \r\n             left outer join MGCM gcm on(b.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997), \r\n                   MITEM item1_,\r\n                   MSKU sku2_,\r\n                   TLOT lot3_\r\n             outer apply (select bom.* from TINDENT ind,TINDENTDETAIL dtl,MBOM bom where ind.INDENTNUMBER=lot3_.LOTNUMBER and ind.INDENTID=dtl.INDENTID and dtl.BOMID=bom.BOMID)bom,\r\n                   MPACK pack4_,\r\n                   MUOM uom7_,\r\n                   MITEMCATEGORY itemcatego8_,\r\n                   mitemgroup itemgroup\r\n                   ,MSTORE st\r\n            where  1 = 1\r\n                   and a.packnumberid=b.packnumberid  \r\n                   AND a.ITEMID = item1_.ITEMID\r\n                   AND a.SKUID = sku2_.SKUID\r\n                   AND b.LOTID = lot3_.LOTID\r\n                   AND item1_.STOCKUOMID = uom7_.UOMID\r\n                   AND item1_.CATEGORYID = itemcatego8_.ITEMCATEGORYID\r\n                   and item1_.itemgroupid=itemgroup.itemgroupid\r\n                   and a.STOREID=st.STOREID\r\n                   AND b.PACKID = pack4_.PACKID\r\n";
                    // The grand total uses the same inner netting, joins and placeholders as the
                    // list query, but returns only the summed good quantity, with no grouping or
                    // paging, so it covers every row that matches the shared conditions.
                    grandtotalqtysql = "select     \r\n               sum(a.GOODQUANTITY)     AS GTGoodQuantity  \r\n\r\n              from  \r\n                   (\r\n                SELECT ia.ouid,\r\n                           ia.storeid,\r\n                           ia.itemid,\r\n                           ia.skuid,\r\n                           ia.packnumberid,\r\n             \r\n                           max(ia.REMARKS) as Remarks, \r\n             \r\n                           Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end) GOODQUANTITY,\r\n                           Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then ia.RejectedQuantity *-1 end end)   RejectedQuantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end)   ReworkQuantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.Otherquantity else case ia.stockposttype when 1 then ia.Otherquantity *-1 end end)   Otherquantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then ia.QUANTITY *-1 end end)   QUANTITY\r\n                    FROM   Tpackdetail ia \r\n                    WHERE \r\n                       ia.stockledgerdate <= ':periodtodate'   --ason\r\n                          :replacefield\r\n                    GROUP  BY ia.ouid,\r\n                              ia.storeid,\r\n                              ia.itemid,\r\n                              ia.skuid,\r\n                      ia.packnumberid \r\n              :havingreplace\r\n            ) a , tpacknumber b\r\n             left outer join TPACKING packing on (packing.packnumberid=b.packnumberid)\r\n             LEFT OUTER JOIN MBIN bin on(b.binid= bin.binid)\r\n             left outer join MGCM gcm on(b.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997),  \r\n                   MITEM item1_,\r\n                   MSKU sku2_,\r\n                   TLOT lot3_\r\n             outer apply (select bom.* from TINDENT ind,TINDENTDETAIL dtl,MBOM bom where ind.INDENTNUMBER=lot3_.LOTNUMBER and ind.INDENTID=dtl.INDENTID and dtl.BOMID=bom.BOMID)bom,\r\n                   MPACK pack4_,\r\n                   MUOM uom7_,\r\n                   MITEMCATEGORY itemcatego8_,\r\n                   mitemgroup itemgroup\r\n                   ,MSTORE st\r\n            where  1 = 1\r\n                   and a.packnumberid=b.packnumberid  \r\n                   AND a.ITEMID = item1_.ITEMID\r\n                   AND a.SKUID = sku2_.SKUID\r\n                   AND b.LOTID = lot3_.LOTID\r\n                   AND item1_.STOCKUOMID = uom7_.UOMID\r\n                   AND item1_.CATEGORYID = itemcatego8_.ITEMCATEGORYID\r\n                   and item1_.itemgroupid=itemgroup.itemgroupid\r\n                   and a.STOREID=st.STOREID\r\n                   AND b.PACKID = pack4_.PACKID\r\n";
                }
                else
                {
                    // The count query has its own fixed non-zero HAVING and no :havingreplace
                    // placeholder, so HavingCondition does not change its inner filter. It also
                    // joins fewer master tables than the list query.
                    Hql = "select     \r\n             count(*)      \r\n              from  \r\n                   (\r\n                SELECT ia.ouid,\r\n                           ia.storeid,\r\n                           ia.itemid,\r\n                           ia.skuid,\r\n                           ia.packnumberid,\r\n              \r\n                           Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end) GOODQUANTITY,\r\n                           Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then ia.RejectedQuantity *-1 end end)   RejectedQuantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end)   ReworkQuantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.Otherquantity else case ia.stockposttype when 1 then ia.Otherquantity *-1 end end)   Otherquantity,\r\n                           Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then ia.QUANTITY *-1 end end)   QUANTITY\r\n                    FROM   Tpackdetail ia \r\n                    WHERE \r\n                       ia.stockledgerdate <= ':periodtodate'   --ason\r\n                          :replacefield\r\n                    GROUP  BY ia.ouid,\r\n                              ia.storeid,\r\n                              ia.itemid,\r\n                              ia.skuid,\r\n                      ia.packnumberid \r\n                having\r\n                Sum(case ia.stockposttype when 0 then ia.GOODQUANTITY else case ia.stockposttype when 1 then ia.GOODQUANTITY *-1 end end)  <>0 or\r\n                 Sum(case ia.stockposttype when 0 then ia.RejectedQuantity else case ia.stockposttype when 1 then  ia.RejectedQuantity *-1 end end) <>0 or\r\n                 Sum(case ia.stockposttype when 0 then ia.ReworkQuantity else case ia.stockposttype when 1 then ia.ReworkQuantity *-1 end end) <>0  or\r\n                 Sum(case ia.stockposttype when 0 then ia.Otherquantity else  case ia.stockposttype when 1 then ia.Otherquantity *-1 end end) <>0 or\r\n                 Sum(case ia.stockposttype when 0 then ia.QUANTITY else case ia.stockposttype when 1 then  ia.QUANTITY *-1 end end ) <>0\r\n            ) a , tpacknumber b\r\n             left outer join TPACKING packing on (packing.packnumberid=b.packnumberid)\r\n             LEFT OUTER JOIN MBIN bin on(b.binid= bin.binid)\r\n             left outer join MGCM gcm on(b.STATUS = gcm.GCMCODE and gcm.GCMTYPEID= -1399999997), \r\n                   MITEM item1_,\r\n                   MSKU sku2_,\r\n                   TLOT lot3_,\r\n                   MPACK pack4_,\r\n                   MUOM uom7_,\r\n                   MITEMCATEGORY itemcatego8_\r\n            where  1 = 1\r\n                   and a.packnumberid=b.packnumberid  \r\n                   AND a.ITEMID = item1_.ITEMID\r\n                   AND a.SKUID = sku2_.SKUID\r\n                   AND b.LOTID = lot3_.LOTID\r\n                   AND item1_.STOCKUOMID = uom7_.UOMID\r\n                   AND item1_.CATEGORYID = itemcatego8_.ITEMCATEGORYID\r\n                   AND b.PACKID = pack4_.PACKID\r\n";
                }
                // PackAndUnPack "1" keeps pack numbers that have a TPACKING row and "2" keeps
                // those without one. This condition is appended to Hql only, so the grand total is
                // computed without it.
                if(PackAndUnPack == "1")
                {
                    Hql = Hql + "and packing.PACKNUMBERID is not null\r\n";
                }
                else if (PackAndUnPack == "2")
                {
                    Hql = Hql + "and packing.PACKNUMBERID is  null\r\n";
                }
                else
                {
                    Hql = Hql ?? "";
                }
                // The criteria passes run before placeholder substitution and before GROUP BY is
                // appended, so their conditions land in the outer WHERE. They map to the outer
                // aliases a, b, item1_, gcm and bin.
                Hql = ApplyGetPackTypeWiseStock(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyGetPackTypeWiseStock(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                string[] paramNames = { "periodtodate", "replacefield", "packandunpack", "havingreplace", "havingcondition" };
                object[] values = { PeriodToDate, ExtraReplaceFileld, PackAndUnPack, HavingReplace, HavingCondition };
                // Substitution fills :periodtodate inside its quotes, :replacefield with the
                // accumulated IN filters, and :havingreplace with the chosen HAVING text.
                Hql = ICommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramNames, values);
                // The grand-total text gets the same criteria passes and the same values, so its
                // total matches the list's WHERE conditions. On the count path this string is only
                // the initial blank and is never executed.
                grandtotalqtysql = ApplyGetPackTypeWiseStock(grandtotalqtysql, CriteriaDTO, LoginDTO);
                grandtotalqtysql = ApplyGetPackTypeWiseStock(grandtotalqtysql, LoginDTO.UserCriteriaDTO, LoginDTO);
                string[] grandTotalParamNames = { "periodtodate", "replacefield", "packandunpack", "havingreplace", "havingcondition" };
                object[] grandTotalValues = { PeriodToDate, ExtraReplaceFileld, PackAndUnPack, HavingReplace, HavingCondition };
                grandtotalqtysql = ICommonFunctionFrameDAL.ChangedByNamedParam(grandtotalqtysql, grandTotalParamNames, grandTotalValues);
                // The outer GROUP BY must cover every non-aggregated column of the list query,
                // including bom, bin and itemgroup.
                Hql += "group by\r\n";
                Hql += "a.ITEMID,\r\nitem1_.ITEMCODE,\r\nitem1_.ITEMNAME,\r\na.SKUID,\r\nsku2_.SKUCODE,   \r\nsku2_.SKUNAME, \r\nb.LOTID,\r\nlot3_.LOTNUMBER,\r\nb.PACKID,\r\npack4_.PACKCODE,\r\npack4_.PACKNAME,\r\nitem1_.STOCKUOMID,\r\nuom7_.UOMCODE,\r\nuom7_.UOMNAME,\r\nitem1_.CATEGORYID,\r\nitemcatego8_.ITEMCATEGORYCODE,\r\nitemcatego8_.ITEMCATEGORYNAME,itemgroup.itemgroupcode,itemgroup.itemgroupname, \r\na.REMARKS,\r\nb.PACKNUMBER,bom.bomcode,bom.bomname,bin.binnumber\r\n";
                // This outer HAVING filters again on the grouped sum of a.GOODQUANTITY, so
                // HavingCondition "1" also drops output rows whose good quantity nets to zero
                // across the grouped pack numbers.
                if (HavingCondition == "0")
                {
                    Hql += " having sum(a.GoodQUANTITY)=0\r\n";
                }
                if (HavingCondition == "1")
                {
                    Hql += " having sum(a.GoodQUANTITY)<>0\r\n";
                }
                if (Count == false)
                {
                    // Orders by item code, then SKU code, then ascending summed good quantity.
                    // This is only done for the list path.
                    Hql += " order by item1_.ITEMCODE,sku2_.SKUCODE,sum(a.GOODQUANTITY) \r\n";
                }
                
                if (Count == false)
                {
                    // FirstNumber and MaxResult page the main list. The grand total below runs
                    // unpaged so it reflects all matching rows and not just the current page.
                    List<PackingReportDTO> PackingReportDTOObjList = GenericDal.ExceuteSelectQuery<PackingReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult, null);
                    IList<PackingReportDTO> grandtotalqty = GenericDal.ExceuteSelectQuery<PackingReportDTO>(grandtotalqtysql, LoginDTO, -1, -1, null);
                    // Every row on the page gets the same GTGoodQuantity. If the total query
                    // returns no row, the field is left as the DTO set it.
                    for (int i = 0; i < PackingReportDTOObjList.Count; i++)
                    {
                        if (grandtotalqty.Count > 0)
                        {
                            PackingReportDTOObjList[i].GTGoodQuantity = grandtotalqty[0].GTGoodQuantity;
                        }
                    }
                    return PackingReportDTOObjList;
                }
                else
                {
                    
                        List<PackingReportDTO> CountList = new List<PackingReportDTO>();
                        PackingReportDTO CountRec = new PackingReportDTO();
                    // The count runs on the grouped SQL text, and the connection is closed before
                    // the one-element count list is returned.
                    int CountRecords = GenericDal.TotalCountSql(Hql, LoginDTO,true );
                        CountRec.NumberOfRecords = CountRecords;
                        CountList.Add(CountRec);
                        GenericDal.CloseConnection();
                        return CountList;
                    
                }
            }
            catch (Exception ErrorObj)
            {
                // On failure the connection is closed, if the DAL was created, before the
                // exception is rethrown.
                if (GenericDal != null)
                { GenericDal.CloseConnection(); }
                throw ErrorObj;
            }
            finally
            {
                GenericDal = null;

                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        /// <summary>
        /// Removes every character except digits, commas, minus signs and spaces, so "12, 7;x"
        /// becomes "12, 7". Null or empty input is returned as given.
        /// </summary>
        private static string SanitizeIdList(string IdList)
        {
            if (string.IsNullOrEmpty(IdList))
            {
                return IdList;
            }
            return new string(IdList.Where(c => char.IsDigit(c) || c == ',' || c == '-' || c == ' ').ToArray());
        }
        #region Pack Type Wise Stock ApplyCriteria
        /// <summary>
        /// Maps pack-type stock criteria to the outer aliases of the GetPackTypeWiseStock queries.
        /// GCMId and BinId reach the left-joined status and bin rows, and OUId filters on the pack
        /// number's OU. A null CriteriaDTO returns Hql unchanged.
        /// </summary>
        public string ApplyGetPackTypeWiseStock(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldConstraint = new string[,]  {
                     { "ItemId", "a.ITEMID"},
                      { "SKUId", "a.SKUID"},
                     { "LOTId", "b.LOTID"},
                     { "PackId", "b.PACKID"},
                     { "ItemCategoryId", "item1_.CATEGORYID"},
                     { "ItemGroupId", "item1_.itemgroupid"},
                      { "StoreId", "a.StoreId"},
                    { "OUId", "b.OUId"},
                     {"GCMId", "gcm.GCMId"},
                     {"BinId", "bin.BinId"},
                      {"ProcessGroupId", "item1_.ProcessGroupId"}
                     };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        #region Pack Wise Stock

        /// <summary>
        /// Lists pack numbers whose PackStatus is 0, with item, SKU, store, OU, lot, pack and stock
        /// unit details. It is unpaged, commits after the read, and rolls back before rethrowing on
        /// failure.
        /// </summary>
        public List<PackingReportDTO> GetPackWiseStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericDal = null; 
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                string Hql = " ";
                // Every joined entity is an inner join, so a pack number with a missing item, SKU,
                // store, OU, lot, pack or stock unit does not appear. The status test is fixed in
                // the base text, so criteria can only narrow it further.
                Hql = "Select  \r\n               packnumber.Item.Id as ItemId,\r\n               item.Code as ItemCode,\r\n               item.Name as ItemName,\r\n               packnumber.SKU.Id as SKUId,\r\n               sku.Code as SKUCode,\r\n               sku.Name as SKUName,\r\n               packnumber.Store.Id as StoreId,\r\n               store.Code as StoreCode,\r\n               store.Name as StoreName,\r\n               packnumber.OU.Id as OUId,\r\n               organizationunit.Code as OUCode,\r\n               organizationunit.Name as OUName,\r\n               packnumber.Lot.Id as LotId,\r\n               lot.LotNumber as LotNumber,\r\n               packnumber.Id as PackNumberId,\r\n               packnumber.Number as PackNumberNumber,\r\n               packnumber.Pack.Id as PackId,\r\n               pack.Code as PackCode,\r\n               pack.Name as PackName,\r\n               item.StockUOM.Id as UOMId,\r\n               uom.Code as UOMCode,\r\n               uom.Name as UOMName, \r\n               packnumber.PackStatus as Status\r\n             from\r\n               PackNumber packnumber,Item item,SKU sku,Lot lot,Pack pack,Store store,OrganizationUnit organizationunit,UOM uom\r\n             where 1=1\r\n               and packnumber.Item.Id = item.Id\r\n               and packnumber.OU.Id = organizationunit.Id\r\n               and packnumber.Store.Id = store.Id\r\n               and packnumber.SKU.Id = sku.Id\r\n               and packnumber.Lot.Id = lot.Id\r\n               and item.StockUOM.Id = uom.Id\r\n               and packnumber.PackStatus = 0\r\n               and packnumber.Pack.Id = pack.Id \r\n";
                // Both criteria passes run before GROUP BY is appended, so their conditions stay
                // in the WHERE clause.
                Hql = ApplyGetPackWiseStock(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyGetPackWiseStock(Hql, LoginDTO .UserCriteriaDTO, LoginDTO);
                // Grouping by pack number id together with every selected column returns one row
                // per pack number.
                Hql += " Group by \r\n";
                Hql += "   packnumber.Id,packnumber.Number,packnumber.Item.Id,item.Code,item.Name,item.StockUOM.Id,uom.Code,uom.Name,packnumber.SKU.Id,sku.Code,sku.Name,\r\n";
                Hql += "   packnumber.Lot.Id,lot.LotNumber,packnumber.Pack.Id,pack.Code,pack.Name,\r\n";
                Hql += "   packnumber.Store.Id,store.Code,store.Name,\r\n";
                Hql += "   packnumber.OU.Id,organizationunit.Code,organizationunit.Name,packnumber.PackStatus\r\n";
                
                List<PackingReportDTO> PackingReportDTOObjList = GenericDal.GetDistinctFieldsFromEachTableQuery<PackingReportDTO>(Hql, LoginDTO, -1, -1, null);
                GenericDal.Commit();
                return PackingReportDTOObjList;
            }
            catch (Exception ErrorObj)
            {
                if (GenericDal != null )
                {
                    GenericDal.Rollback();
                }
                throw ErrorObj;
            }
            finally
            {
                GenericDal = null;
            }
            
        }

        #endregion

        #region Pack Wise Stock Criteria
        /// <summary>
        /// Maps pack-wise stock criteria to HQL paths of the GetPackWiseStock query. Category,
        /// subcategory, group, brand and model filter through the joined item, and LotNumber
        /// filters on the lot's number text.
        /// </summary>
        public string ApplyGetPackWiseStock(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldConstraint = new string[,]  {
                     { "ItemId", "packnumber.Item.Id"},
                     { "SKUId", "packnumber.SKU.Id"},
                     { "LOTId", "packnumber.Lot.Id"},
                     { "PackId", "packnumber.Pack.Id"},
                     { "ItemCategoryId", "item.Category.Id"},
                     { "ItemSubCategoryId", "item.SubCategory.Id"},
                     { "ItemGroupId", "item.ItemGroup.Id"},
                     { "ItemBrandId", "item.ItemBrand.Id"},
                     { "ItemModelId", "item.Model.Id"},
                      { "StoreId", "packnumber.Store.Id"},
                      { "OUId", "packnumber.OU.Id"},
                      {"LotNumber", "lot.LotNumber"}
                     };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        /// <summary>
        /// Summarises packings by item, SKU, item group and pack type, summing number of packs and
        /// total gross and net weight. FirstNumber and MaxResult page the result, and Count returns
        /// just the number of grouped rows. On failure it rolls back before rethrowing.
        /// </summary>
        public List<PackingProductionSummaryDTO> GetPackingProductionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null; 
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = " ";
                // Pack type 0 is labelled 'Single Item' and every other value 'Assorted Item', so
                // single packings and all other types form two separate groups per item and SKU.
                Hql = @"select 
              packing.ITEMID              AS ItemId,
              packing.SKUID               AS SKUId,
               sku.SKUCODE as SKUCode ,
              sku.SKUNAME as SKUName ,
              item.ITEMCODE              AS ItemCode,
              item.ITEMNAME              AS ItemName,
              mgroup.itemgroupcode       as ItemGroupCode,
               mgroup.itemgroupname       as ItemGroupName,
               sum(packing.NUMBEROFPACKS)       AS NumberOfPacks,
              sum(packing.TOTALGROSSWEIGHT)  AS GrossWeight,
              sum(packing.TOTALNETWEIGHT)    AS NetWeight,
              case when packing.packtype=0 then 'Single Item' else 'Assorted Item' End as PackType

            from   TPACKING packing,
                   MITEM item,
                   MSKU  sku,
                   MBIZTRANSACTIONTYPE biztrans,
                   mitemgroup mgroup
            where  1=1

                   AND packing.ITEMID = item.ITEMID
                   AND packing.BIZTRANSACTIONTYPEID = biztrans.BIZTRANSACTIONTYPEID
                   AND packing.SKUID  = sku .SKUID 
                   and mgroup.itemgroupid=item.itemgroupid 
";
                            
            // The criteria passes map to the TPACKING, biztrans and mgroup aliases of this SQL,
            // and run before the GROUP BY is appended.
            Hql = ApplyPackingProductionSummary(Hql, CriteriaDTO, LoginDTO);
            Hql = ApplyPackingProductionSummary(Hql, LoginDTO .UserCriteriaDTO, LoginDTO);                
            Hql += "group by\r\n";
            // The CASE expression is repeated in the GROUP BY because the grouping must use the
            // same expression as the selected PackType column, not its alias.
            Hql += @"packing.ITEMID,
item.ITEMCODE,
item.ITEMNAME,
packing.SKUID,
sku.SKUCODE ,
sku.SKUNAME,
mgroup.itemgroupcode,
mgroup.itemgroupname,
case when packing.packtype=0 then 'Single Item' else 'Assorted Item' End
";

                if (Count == false)
                {
                    
                   List <PackingProductionSummaryDTO> PackingProductionSummaryDTOObjList = GenericDal.ExceuteSelectQuery<PackingProductionSummaryDTO>(Hql, LoginDTO, FirstNumber, MaxResult,null);
                    return PackingProductionSummaryDTOObjList;
                }
                else
                {
                    List<PackingProductionSummaryDTO> CountList = new List<PackingProductionSummaryDTO>();
                    PackingProductionSummaryDTO CountRec = new PackingProductionSummaryDTO();
                    // Counts the grouped rows of the same SQL, then commits before returning the
                    // one-element count list.
                    int CountRecords = GenericDal.TotalCountSql(Hql,LoginDTO,true);
                    CountRec.NumberOfRecords = CountRecords;
                    CountList.Add(CountRec);
                    GenericDal.Commit();
                    return CountList;
                }
            }
            catch (Exception ErrorObj)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();

                }
                throw ErrorObj;
            }
            finally
            {
                GenericDal = null;
            }
        }
        #region ApplyCriteria for Packing Production Summary
        public string ApplyPackingProductionSummary(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldConstraint = new string[,]  {
                     { "ItemId", "packing.ITEMID"},
                     { "SKUId", "packing.SKUID"},
                     { "OUId", "packing.OUID"},
                     { "PeriodFromDate", "packing.PACKINGDATE"},
                     { "PeriodToDate", "packing.PACKINGDATE"},
                     {"BIZTransactionClassId", "biztrans.BIZTransactionClassId"},
                     {"BIZTransactionSubClassId", "biztrans.BIZTransactionSubClassId"},
                     {"BIZTransactionId", "biztrans.BIZTransactionId"},
                     {"BIZTransactionTypeId", "biztrans.BIZTransactionTypeId"},
                     {"PackType", "packing.packtype"}
                      };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        # endregion
        /// <summary>
        /// Builds the packing pick list of items. When any criteria section carries a documentid,
        /// it returns that document's lines that still have quantity pending packing. Otherwise it
        /// returns plain items from MITEM filtered by the remaining criteria.
        /// </summary>
        public List<PackTempPicklistDTO> PicklistDocumentItem(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDal = null;
            try
            {
                string Hql = "";
                int ItemLoadType = 1;//0-Item 1-WithoutItem
                int DocumentId = -1;
                List<PackTempPicklistDTO> PackTempPicklistDTOObjList = new List<PackTempPicklistDTO>();

                if (CriteriaDTO != null)
                {
                    // Unlike the other methods here, this scans every section, and a later
                    // documentid overrides an earlier one.
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList.Count; j++)
                    {
                        for (int i = 0; i < CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList.Count; i++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldName.ToLower() == "documentid")
                            {
                                ItemLoadType = 0;
                                // Finding a documentid switches the mode. Convert.ToInt32 turns a
                                // null value into 0, which still selects the document branch.
                                DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[j].AttributesCriteriaList[i].FieldValue);
                            }
                        }
                    }
                }
                if (ItemLoadType == 0)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false ,true);

                    // Pending = the line's good quantity minus pack-detail quantity, a reversal
                    // (post type 1) counted back. MAX is used because the LEFT JOIN repeats the
                    // same line value on every pack row. For example, good quantity 100 with
                    // packed 30 and 20 gives 50. Lines at zero or below are dropped by HAVING, and
                    // lines with no pack rows count 0 packed.
                    Hql = @"SELECT MMDET.DOCUMENTDETAILID as DocumentDetailId,ITEM.ITEMID as ItemId,ITEM.ITEMCODE as ItemCode,ITEM.ITEMNAME as ItemName, 
             ISNULL(SKU.SKUCODE,'NONE') as SKUCode,SKU.SKUID as SKUId,SKU.SKUNAME as SKUName,max(MMDET.SLNO) as SlNo ,
             MAX(MMDET.GOODQUANTITY)-SUM(ISNULL(CASE PACKTAIL.STOCKPOSTTYPE WHEN 1 THEN -PACKTAIL.QUANTITY ELSE PACKTAIL.QUANTITY END,0)) AS PendingQuantity 
             FROM 
             MITEM ITEM, 
             MSKU SKU, 
             TMMDETAIL MMDET 
             LEFT OUTER JOIN TPACKDETAIL PACKTAIL ON ( MMDET.DOCUMENTDETAILID=PACKTAIL.DOCUMENTDETAILID   and PACKTAIL.STOCKPOSTTYPE in (0,1)) 
             WHERE 
             1=1 
             and ITEM.ITEMID=MMDET.ITEMID 
             and SKU.SKUID=MMDET.SKUID 
             and MMDET.DOCUMENTID =:documentid 
             GROUP BY 
             MMDET.DOCUMENTDETAILID,ITEM.ITEMID,ITEM.ITEMCODE,ITEM.ITEMNAME,SKU.SKUID,SKU.SKUCODE,SKU.SKUNAME 
             HAVING MAX(MMDET.GOODQUANTITY)-SUM(ISNULL(CASE PACKTAIL.STOCKPOSTTYPE WHEN 1 THEN -PACKTAIL.QUANTITY ELSE PACKTAIL.QUANTITY END,0)) > 0  
";
                    string[] paramNames = { "documentid" };
                    object[] values = { DocumentId };
                    // The documentid placeholder is filled before the criteria pass, so criteria
                    // text cannot reintroduce it. ApplyPackingDocumentItem then filters on item
                    // code and name through the ITEM alias.
                    Hql = ICommonFunctionFrameDAL.ChangedByNamedParam(Hql, paramNames, values);
                    // Criteria conditions are added after the HAVING clause that ends the query
                    // text, which is where ApplyCriteria places them in this branch.
                    Hql = ApplyPackingDocumentItem(Hql, CriteriaDTO, LoginDTO);
                    PackTempPicklistDTOObjList = GenericDal.ExceuteSelectQuery<PackTempPicklistDTO>(Hql, LoginDTO, -1, -1,null);
                }
                // ItemLoadType stays 1 when no documentid was found, so exactly one of the two
                // branches runs.
                if (ItemLoadType == 1)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,true);
                    Hql = "select  a.ITEMID as ItemId,a.ITEMCODE as ItemCode, a.ITEMNAME as ItemName from MITEM a where 1=1 \r\n";
                    // Without a document, the item list can be filtered only by item id, code and
                    // name.
                    Hql = ApplyPackingDocumentWithoutItem(Hql, CriteriaDTO, LoginDTO);
                    PackTempPicklistDTOObjList = GenericDal.ExceuteSelectQuery<PackTempPicklistDTO>(Hql, LoginDTO, -1, -1,null);
                }
                return PackTempPicklistDTOObjList;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                GenericDal = null; 
            }
        }
        #region PackingDocumenPicklistdCriteria
        
        /// <summary>
        /// Maps ItemCode and ItemName to the ITEM alias of the document pending-quantity query. A
        /// null CriteriaDTO leaves Hql unchanged.
        /// </summary>
        private string ApplyPackingDocumentItem(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldConstraint = new string[,]{
                    {"ItemCode", "ITEM.ITEMCODE"},
                    {"ItemName", "ITEM.ITEMNAME"},
                     };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }//end criteria
                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps item id, code and name to alias a of the plain MITEM query used when no document is
        /// given.
        /// </summary>
        private string ApplyPackingDocumentWithoutItem(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldConstraint = new string[,]{

                    {"ItemId", "a.ITEMID"},
                    {"ItemCode", "a.ITEMCODE"},
                    {"ItemName", "a.ITEMNAME"}
                     };
                    Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }//end criteria

                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        /// <summary>
        /// Reports pack numbers split from a parent pack. First it stores, in the session temporary
        /// table #temp, the serial-number-1 pack detail of each document line with its type-0
        /// quantity. It then lists pack details of the same document lines, item and SKU alongside
        /// that parent's pack number, serial and quantity. Both stages must run on one session
        /// because #temp is visible only to the connection that created it.
        /// </summary>
        public List<PieceSplitReportDTO> GetPieceSplitReport(int FirstNumber,int MaxResult,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO,bool Count =false)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null; 
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = " ";
                // SELECT INTO creates #temp from pack details with SLNO = 1 only, and the CASE
                // sums only type-0 quantities. For example, type-0 rows of 40 and 10 plus a type-1
                // row of 5 give 50.
                Hql = @"select
                p.PACKNUMBERID as PackNumberId,
                p.packnumber as PackNumber,
                sum(case when pk.STOCKPOSTTYPE =0 then  pk.quantity else 0 end ) as Quantity,
                d.documentid as DocumentId,
                d.documentdetailid as DocumentDetailId,
                p.ITEMID as ItemId,
                p.SKUID as SKUId,
                pk.SLNO as SlNo
                into #temp
             from 
                MITEM i,
                TPACKNUMBER p,TPACKDETAIL pk
                left outer join TMMDETAIL d on (d.DOCUMENTDETAILID = pk.OBJECTID and pk.OBJECTHEADERID =d.DOCUMENTID )
                  left outer join TMMHEAD head on (head.DOCUMENTID =pk.OBJECTHEADERID )
	      ,mbiztransactiontype biz
                where 1=1
                and i.ITEMID =p.ITEMID 
                and p.PACKNUMBERID =pk.PACKNUMBERID 
               and biz.BIZTRANSACTIONTYPEID=pk.BIZTRANSACTIONTYPEID
                and pk.SLNO =1
";
                // The same criteria run against the temporary-table query and again against the
                // main query, so both stages are filtered alike. The aliases head, p, i, pk and
                // biz exist in both.
                Hql = ApplyPieceSplit(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyPieceSplit(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Grouping per pack number, document line, item, SKU and serial gives one #temp
                // row per parent pack and document line.
                Hql += "group by p.PACKNUMBERID,p.packnumber,d.documentid,d.documentdetailid,p.ITEMID,p.SKUID,pk.SLNO\r\n";
                // Creates #temp in the DAL's session. The later SameSession calls depend on that
                // same session still being open.
                GenericDal.ExceuteQuery(Hql,LoginDTO,null);

                //Main query
                if (Count == false)
                {
                    // Only rows linked to a document line and matched to a #temp parent by line,
                    // document, item and SKU survive the two "is not null" tests. GoodQuantity
                    // nets type 0 as positive and type 1 as negative, and any other type yields
                    // NULL, which SUM skips.
                    Hql = @"select
                     p.itemid as ItemId,
                     i.ITEMCODE as ItemCode,
                     i.ITEMNAME as ItemName,
             p.skuid as SKUId,
                     s.SKUCODE as SKUCode,
                     s.SKUNAME as SKUName,
                     temp.PackNumber as ParentPackNumber,
                     temp.slno as ParentSlno,
                     temp.Quantity as ParentQuantity,
                     p.PACKNUMBER as PackNumber,
                     d.documentid as DocumentId,
                     d.documentdetailid as DocumentDetailId,
                     pk.SLNO as SlNo,
                     head.DOCUMENTNUMBER as DocumentNumber,
                     head.DOCUMENTDATE as DocumentDate,
                     d.TRANSACTIONACTUALQUANTITY as Quantity,
                     pk.GOODQUANTITY as PieceQuantity,
                     sum (case when pk.STOCKPOSTTYPE =0 then pk.GOODQUANTITY when pk.STOCKPOSTTYPE =1 then pk.GOODQUANTITY *-1 end) as GoodQuantity,
             st.STORECODE as StoreCode,
st.STORENAME as StoreName,
u.USERCODE as UserCode,
u.USERNAME as UserName,
lot.LOTNUMBER as LotNumber
             from 
                     MITEM i,
                     TPACKNUMBER p,TPACKDETAIL pk
                     left outer join TMMDETAIL d on (d.DOCUMENTDETAILID = pk.OBJECTID and pk.OBJECTHEADERID =d.DOCUMENTID )
                     left outer join TMMHEAD head on (head.DOCUMENTID =pk.OBJECTHEADERID )
                      left outer join MUSER u on (head.CREATEDBYID =u.USERID)
                       left outer join MSTORE st on (head.STOREID =st.storeid )
                     left outer join #temp temp on (temp.documentdetailid=pk.OBJECTID and temp.DOCUMENTID =d.DOCUMENTID and pk.ITEMID =temp.itemid and pk.SKUID = temp.skuid),
                     MSKU s,TLOT lot,mbiztransactiontype biz
            where 1=1
                     and i.ITEMID =p.ITEMID 
                     and p.PACKNUMBERID =pk.PACKNUMBERID 
                     and pk.SKUID =s.SKUID 
             and biz.BIZTRANSACTIONTYPEID=pk.BIZTRANSACTIONTYPEID

and p.LOTID =lot.LOTID  
           
                     and d.DOCUMENTDETAILID is not null
                     and temp.packnumber is not null 
";
                }
                else
                {
                     // The count variant keeps the same joins and "is not null" tests but leaves
                     // out the store and user joins, and it has no GROUP BY, so it counts detail
                     // rows rather than grouped rows.
                     Hql = @"select
              count (p.itemid) as ItemId

              from 
                     MITEM i,
                     TPACKNUMBER p,TPACKDETAIL pk
                     left outer join TMMDETAIL d on (d.DOCUMENTDETAILID = pk.OBJECTID and pk.OBJECTHEADERID =d.DOCUMENTID )
                     left outer join TMMHEAD head on (head.DOCUMENTID =pk.OBJECTHEADERID )
                     left outer join #temp temp on (temp.documentdetailid=pk.OBJECTID and temp.DOCUMENTID =d.DOCUMENTID and pk.ITEMID =temp.itemid and pk.SKUID = temp.skuid),
                     MSKU s,TLOT lot,mbiztransactiontype biz
            where 1=1
                     and i.ITEMID =p.ITEMID 
                     and p.PACKNUMBERID =pk.PACKNUMBERID 
                     and pk.SKUID =s.SKUID 
           and biz.BIZTRANSACTIONTYPEID=pk.BIZTRANSACTIONTYPEID

and p.LOTID =lot.LOTID  
            
                     and d.DOCUMENTDETAILID is not null
                     and temp.packnumber is not null
";
                }
                Hql = ApplyPieceSplit(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyPieceSplit(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (Count == false)
                {
                    // The GROUP BY lists every non-aggregated column of the list query and is
                    // appended only on that path.
                    Hql += "group by i.ITEMCODE,p.PACKNUMBER,i.ITEMNAME,d.documentid,d.documentdetailid,pk.SLNO,temp.PackNumber,temp.slno,s.SKUCODE ,s.SKUNAME,p.itemid,p.skuid,\r\nhead.DOCUMENTNUMBER,head.DOCUMENTDATE ,d.TRANSACTIONACTUALQUANTITY,pk.GOODQUANTITY,temp.Quantity,st.STORECODE,st.STORENAME,u.USERCODE,u.USERNAME,lot.LOTNUMBER\r\n";
                    Hql += " order by i.ITEMCODE,head.DOCUMENTDATE,d.documentid,p.PACKNUMBER\r\n";
                }
                if (Count == false)
                {
                    // Runs in the session that created #temp, paged by FirstNumber and MaxResult.
                    return GenericDal.ExceuteSelectQuerySameSession<PieceSplitReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult,null);
                }
                else
                {
                    List<PieceSplitReportDTO> CountList = new List<PieceSplitReportDTO>();
                    PieceSplitReportDTO CountRec = new PieceSplitReportDTO();
                    // The count also runs in the session that created #temp. The connection is
                    // then closed before the one-element count list is returned.
                    int CountRecords = GenericDal.TotalCountSqlSameSession(Hql, LoginDTO, true);
                    CountRec.NumberOfRecords = CountRecords;
                    CountList.Add(CountRec);
                    GenericDal.CloseConnection();
                    return CountList;
                }
             }
            catch (Exception ErrorObj)
            {
                if (GenericDal != null)
                { GenericDal.CloseConnection(); }
                throw ErrorObj;
            }
            finally
            {
                GenericDal = null;
                ICommonFunctionFrameDAL = null;
            }
        }
        #region PieceSplitReportPrint Criteria
        /// <summary>
        /// Maps piece-split criteria onto the aliases shared by both GetPieceSplitReport queries.
        /// Document, store, user and OU filter through the left-joined head, and the period dates
        /// filter on pk.StockLedgerDate. From and To pairs target one column each.
        /// </summary>
        public string ApplyPieceSplit(string Hql,CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldConstraint = new string[,]
                        {
                            {"OUId", "head.OUId"},
                            {"ItemId", "p.ITEMID"},
                            {"SKUId", "p.SKUID"},
                            {"LOTId", "p.LOTID"},
                            {"PackNumberId", "p.packnumberid"},
                            { "ItemCategoryId", "i.CATEGORYID"},
                            { "ItemsubCategoryId", "i.subCATEGORYID"},
                            { "ItemGroupId", "i.itemgroupid"},
                            { "PeriodFromDate", "pk.StockLedgerDate"},
                            { "PeriodToDate", "pk.StockLedgerDate"},
                            { "DocumentId", "head.DocumentId"},
                            {"FromDocumentId", "head.DocumentId"},
                            { "ToDocumentId", "head.DocumentId"},
                            { "FromDocumentNumber", "head.Documentnumber"},
                            { "ToDocumentNumber", "head.Documentnumber"},
                            { "StoreId", "head.StoreId"},
                            { "UserId", "head.createdbyid"},
                            {"BIZTransactionClassId", "biz.BIZTransactionClassId"},
                            {"BIZTransactionSubClassId", "biz.BIZTransactionSubClassId"},
                            {"BIZTransactionId", "biz.BIZTransactionId"},
                            {"BIZTransactionTypeId", "pk.BIZTransactionTypeId"}
                        };
                        Hql = ICommonFunctionFrameDAL.ApplyCriteria(Hql, FieldConstraint, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ErrorObj)
            {
                throw ErrorObj;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }
        # endregion

        /// <summary>
        /// Public settable arrays. Inside the query methods, locals with these same names shadow
        /// them, so the arrays passed to ChangedByNamedParam there are always the locals.
        /// </summary>
        public string[] paramNames { get; set; }
        public object[] values { get; set; }

    }
}
