/*
 * Builds raw SQL for schemes, runs it through a generic lazy-loading data access object and maps
 * the rows to scheme DTOs. GetSchemeDetailsForInventory reads a quantity and an optional period
 * from the criteria, selects each scheme slab whose range holds that quantity together with its
 * free rows and computed amounts, then narrows the SQL with the caller's criteria, the login's
 * user criteria and the period. GetLensFrameItemPicklist reads an item query stored on a scheme's
 * item rows or free rows, fills its :name and :ouid markers, runs it and stamps scheme ids onto
 * each result. Both methods roll back and rethrow when anything fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Scheme;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.Scheme
{
    /// <summary>
    /// Holds no fields, so each call builds its own helper and data access objects and shares no
    /// state with other calls.
    /// </summary>
    public class SchemeDAL : ISchemeDAL
    {
        /// <summary>
        /// Returns one row per matching slab and free entry, with the computed free quantity,
        /// discount and in-lieu amounts for the requested quantity; a Quantity criterion is
        /// required.
        /// </summary>
        public List<SchemeForInvDTO> GetSchemeDetailsForInventory(CriteriaDTO CriteriaDTO,
                                LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);
                // -1 marks that no Quantity criterion was seen, so an explicit value of -1 is also
                // rejected as missing.
                decimal InputQuantity = -1;
                string periodfromdate = "";
                string periodtodate = "";
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are compared in lower case on both sides, so any casing
                            // matches; if a field appears more than once, the last value read
                            // wins.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "Quantity".ToLower())
                            {
                                InputQuantity = Convert.ToDecimal(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                    == "periodfromdate".ToLower())
                            {
                                // The value is read as an epoch number and turned into a
                                // yyyy/MM/dd string, which is later placed in the SQL as a quoted
                                // literal.
                                periodfromdate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(
                                CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue))
                                .ToString("yyyy/MM/dd");
                            }
                            else if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                    == "periodtodate".ToLower())
                            {
                                periodtodate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(
                                CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue))
                                .ToString("yyyy/MM/dd");
                            }
                        }
                    }
                }

                // Checked after the loops, so a missing quantity is reported even when CriteriaDTO
                // is null.
                if (InputQuantity == -1)
                {
                    throw new ValidationFaliedException("Quantity should be passed");
                }

                string Sql = @" Select " ;
                // Only slabs with rangefrom <= quantity <= rangeto are returned. When
                // discountpertype is 0 the free quantity, discount amount and in-lieu amount are
                // multiplied by how many whole rangefrom units the quantity holds: quantity 12,
                // rangefrom 5, freequantity 1 gives 1 * Floor(12 / 5) = 2; any other
                // discountpertype uses the stored value unchanged. Each computed column is 0
                // unless freetype is in its listed codes.
                Sql = Sql + @" 
               a.schemeid as SchemeId,a.schemecode as SchemeCode,a.schemename as SchemeName, 
               a.nature as Nature,a.isslab as IsSlab,a.basedon as BasedOn, 
               a.partycriteriaId as PartyCriteriaId,a.pricelisttypeid as PriceListTypeId, 
               o.VALIDFROM as ValidFrom,o.VALIDTO as ValidTo, 
               o.validfromtime as ValidFromTime,o.validtotime as ValidToTime, 
               b.slno as SlNo,b.rangefrom as RangeFrom,b.rangeto as RangeTo, 
               b.discountperType as DiscountPerType ,   
               c.slno as FreeSlNo,c.freetype as FreeType,c.freeitemid as FreeItemId,freeit.ITEMCODE as FreeItemCode,freeit.ITEMNAME as FreeItemName,freeit.MaterialAccountId as MaterialAccountId,  
               c.freeskuid as FreeSKUId,freesk.SKUNAME as FreeSKUName,c.freequantity as FreeQuantity, 
               c.DiscountPercent as DiscountPercent, c.DiscountAmount as DiscountAmount,c.inLieuamount as InLieuAmount,C.SCHEMEFREEID as SchemeFreeId, 

                Case when c.freetype in (0,1,2,4)  then 
            cASE   WHEN b.discountpertype = 0 THEN c.freequantity * Floor(:inputquantity / b.rangefrom)    ELSE c.freequantity  END 
            else 0 end  AS CalculatedFreeQuantity, 
            Case when c.freetype in (1,2,3)  then c.DiscountPercent else 0 end  as CalculatedDiscountPercent, 
            Case when c.freetype in (1,2,3)  then 
            cASE   WHEN b.discountpertype = 0 THEN c.discountamount * Floor(:inputquantity/ b.rangefrom)       ELSE c.discountamount   END    
            else 0 end  AS CalculatedDiscountAmount, 
            Case when c.freetype in (4)  then 
            cASE   WHEN b.discountpertype = 0 THEN c.inLieuamount * Floor(:inputquantity / b.rangefrom)       ELSE c.inLieuamount   END   
            else 0 end  AS CalculatedInLieuAmount   
          from 
               mscheme a, 
               mschemeou o, 
               MSchemeItem b,  
               MschemeFree C,MITEM freeit,MSKU freesk 
          where 
               a.schemeid=o.schemeid 
               and C.freeitemid=freeit.ItemID 
               and C.freeskuid=freesk.SKUID 
               and a.SCHEMEID=b.SCHEMEID 
               and a.SCHEMEID=c.SCHEMEID 
                 AND b.SCHEMEitemID = c.SCHEMEitemID  

               and b.rangefrom <= :inputquantity 
               and b.rangeto   >= :inputquantity
";


                // Call  string modifier function to replace custom named parameters.
                string[] strParaName = new string[] { "inputquantity" };
                // The same quantity fills every :inputquantity marker, both in the slab range test
                // and in the Floor multipliers.
                object[] objParaValue = new object[] { InputQuantity};
                Sql = CommonFunctionDAL.ChangedByNamedParam(Sql, strParaName, objParaValue);
                
                // Filters are applied twice, first from the request criteria and then from the
                // login's user criteria, so both sets narrow the same query.
                Sql = ApplyGetSchemeDetailsForInventory(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyGetSchemeDetailsForInventory(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The period filter is added only when both dates were given; it keeps schemes
                // whose validity covers the whole period, so validfrom 2020/01/01 to validto
                // 2020/12/31 passes for a 2020/03/01 to 2020/03/31 period.
                if (periodfromdate != "" && periodtodate != "")
                {
                    Sql = Sql + @" AND o.validfrom <= '" + periodfromdate + "' ";
                    Sql = Sql + @" AND o.validto >= '" + periodtodate + "' ";
                }
             
                // No Commit is called on this path; the data access object is only rolled back on
                // failure.
                return IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<SchemeForInvDTO>(Sql, LoginDTO);


            }
            catch (Exception e)
            {
                // The data access object is created before the quantity check, so a missing
                // quantity also reaches this rollback.
                if(IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;
                CommonFunctionDAL = null;
            }
            
        }
        /// <summary>
        /// Adds OUId and ItemId criteria to the scheme query; returns the SQL unchanged when
        /// CriteriaDTO is null.
        /// </summary>
        private string ApplyGetSchemeDetailsForInventory(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {


                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with a column written with an alias
                    // from the GetSchemeDetailsForInventory query (o for mschemeou, b for
                    // MSchemeItem), so those aliases must stay in that query.
                    string[,] FieldCriteriaMapTable
                        = new string[,]
                        { 
                    { "OUId", "o.ouid" } ,
               { "ItemId", "b.itemid"} 


                        };
                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, FieldCriteriaMapTable, CriteriaDTO, LoginDTO);
                }


                return Sql;

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Returns lens items when islensorframe is 0 or frame items when it is 1, using the item
        /// query stored on the scheme; any other value returns an empty list.
        /// </summary>
        public List<SchemeLensFrameDTO> GetLensFrameItemPicklist(CriteriaDTO CriteriaDTO,
                                LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            List<SchemeLensFrameDTO> _LensFrameList = new List<SchemeLensFrameDTO>();
            try {
               
                // -1 marks a value not supplied; only SchemeId is checked, and a missing
                // SchemeItemId is put into the frame query as -1.
                int _schemeId= -1;
                int _schemeItemId= -1;
                int _islensorframe=-1;
                string Name="";


            
            if (CriteriaDTO != null)
            {
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {

                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                == "SchemeId".ToLower())
                        {
                            _schemeId = Convert.ToInt32(
                           CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }

                        // These checks are separate ifs rather than an else-if chain, but since
                        // the names differ at most one matches per field.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                == "SchemeItemId".ToLower())
                        {
                            _schemeItemId = Convert.ToInt32(
                           CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                == "islensorframe".ToLower())
                        {
                            _islensorframe = Convert.ToInt32(
                           CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower()
                                == "name".ToLower())
                        {
                            Name = Convert.ToString(
                           CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }
            }

            if (_schemeId == -1)
            {
                throw new ValidationFaliedException("Please select Scheme.");
            }
              // Created after the SchemeId check, so a missing scheme throws without a rollback.
              IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Single quotes in the name are doubled, so the text can sit inside a quoted SQL
                // literal in the stored query.
                string _safeName = (Name ?? "").Replace("'", "''");

                if (_islensorframe == 0) //Lens
                {
                    string _sql = "select ITEMQUERY as SchemeItemItemQuery,SCHEMEITEMID as SchemeItemId,ITEMID as ItemId  from MSCHEMEITEM where SCHEMEID=" + _schemeId.ToString();

                    List<SchemeItemDTO> _schemeItemDetails =
                         IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<SchemeItemDTO>(_sql, LoginDTO);
                    // Only the first scheme item row supplies the query; its emptiness is checked,
                    // and an empty result list leaves the picklist empty.
                    if (_schemeItemDetails.Count > 0)
                    {
                        if (_schemeItemDetails[0].SchemeItemItemQuery == "")
                        {
                            throw new ValidationFaliedException("Item Query is empty in mschemeitem table.");
                        }
                        string _fullQuery = _schemeItemDetails[0].SchemeItemItemQuery;
                        // :name is replaced before :ouid, and both are plain text substitutions
                        // into the stored query.
                        _fullQuery = _fullQuery.Replace(":name", _safeName);
                        _fullQuery = _fullQuery.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                        _LensFrameList =
                            IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<SchemeLensFrameDTO>(_fullQuery, LoginDTO);
                        // For each lens row every scheme item is tried in order; an item row with
                        // ItemId -1 matches any lens, so the last matching row in query order sets
                        // SchemeItemId, and a lens with no match keeps its default.
                        for (int i = 0; i < _LensFrameList.Count; i++)
                        {
                            for (int j = 0; j < _schemeItemDetails.Count; j++)
                            {
                                if(_schemeItemDetails[j].ItemId == -1)
                                {
                                    _LensFrameList[i].SchemeItemId = _schemeItemDetails[j].SchemeItemId;
                                }
                                else
                                {
                                    if (_schemeItemDetails[j].ItemId == _LensFrameList[i].ItemId)
                                    {
                                        _LensFrameList[i].SchemeItemId = _schemeItemDetails[j].SchemeItemId;
                                    }
                                }
                                
                            }
                        }
                    }
                }
                else if (_islensorframe == 1) //Frame
                {

                    // Unlike the lens branch, this query is narrowed to one scheme item row
                    // through SchemeItemId.
                    string _sql = "select FREEITEMQUERY as SchemeFreeFreeItemQuery,SchemeFreeId as SchemeFreeId,FREETYPE as SchemeFreeFreeType " +
                        "from MSCHEMEFREE where SCHEMEID=" + _schemeId.ToString() +
                        " and SCHEMEITEMID=" + _schemeItemId.ToString();

                    List<SchemeFreeDTO> _schemeFreeDetails =
                         IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<SchemeFreeDTO>(_sql, LoginDTO);
                    if (_schemeFreeDetails.Count > 0)
                    {
                        if (_schemeFreeDetails[0].SchemeFreeFreeItemQuery == "")
                        {
                            throw new ValidationFaliedException("FREE Item Query is empty in mschemeFREE table.");
                        }
                        string _fullQuery = _schemeFreeDetails[0].SchemeFreeFreeItemQuery;
                        _fullQuery = _fullQuery.Replace(":name", _safeName);
                        _fullQuery = _fullQuery.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                        _LensFrameList =
                            IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<SchemeLensFrameDTO>(_fullQuery, LoginDTO);
                        // All results get the id and free type of the first free row, even if
                        // several free rows came back.
                        for (int i = 0; i < _LensFrameList.Count; i++)
                        {
                            _LensFrameList[i].SchemeFreeId = _schemeFreeDetails[0].SchemeFreeId;
                            _LensFrameList[i].SchemeFreeType = _schemeFreeDetails[0].SchemeFreeFreeType;
                        }
                    }
                }
                // Commit is reached for every islensorframe value, including ones that ran no
                // query.
                IGenericLazyLoadingFrameDAL.Commit();
                return _LensFrameList;
            }
            catch (Exception e)
            {
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                // Only the local references are cleared here; no close or dispose is called on the
                // data access object.
                IGenericLazyLoadingFrameDAL = null;
                CommonFunctionDAL = null;
            }

        }
    }
}
