/*
 * Builds query text for price lists, and the picklist, report and MRP methods also run it through
 * the framework's NHibernate data-access objects. Each of those methods starts from a fixed base
 * query and passes it to an Apply helper twice: first with the caller's criteria, then with the
 * login's own UserCriteriaDTO, so both filter sets narrow the same query. The helpers map criteria
 * field names to query columns through a two-column table handed to ApplyCriteria. DeletePriceList
 * only returns SQL text for its caller to run, while the picklist and MRP methods commit a
 * lazy-loading DAL on success and roll it back on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.PriceList;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

namespace TalraVia.CustomCode.PriceList
{
	public class PriceListDAL : IPriceListDAL
	{
		/// <summary>
		/// Returns two DELETE statements in one string without running them. Charges are deleted
		/// first because they are located through detail ids, and the second statement removes
		/// those detail rows.
		/// </summary>
		public string DeletePriceList(long PriceListId)
		{

			try
			{
				string HQL = "DELETE FROM MPRICELISTCHARGES WHERE PRICELISTDETAILID IN (SELECT DISTINCT PRICELISTDETAILID FROM MPRICELISTDETAIL WHERE PRICELISTID=" + PriceListId.ToString() + ")";
				HQL = HQL + "DELETE FROM MPRICELISTDETAIL WHERE PRICELISTID=" + PriceListId.ToString();

				return HQL;
			}
			catch (Exception ex)
			{
				throw ex;
			}

		}

		/// <summary>
		/// Lists price-list versions with OU, item and SKU codes and names resolved through inner
		/// joins, so a price list whose OU, item or SKU row is missing is left out. The query runs
		/// on GenericFrameDAL, while the separately opened lazy-loading DAL is only committed or
		/// rolled back.
		/// </summary>
		public List<PriceListVersionPicklistDTO> PriceListVersionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{

			IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALNhibernate = null;
			
			var GenericFrameDAL = new GenericNhibernateFrameDAL();
			try
			{
				GenericLazyLoadingFrameDALNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
				string HQL = "";
				HQL = @"Select
            pricelist.Id as PriceListId,
            pricelist.OU.Id as OUId,
            OU.Code as OUCode,
            OU.Name as OUName,
            pricelist.Item.Id as ItemId,
            item.Code as ItemCode,
            item.Name as ItemName,
            pricelist.SKU.Id as SKUId,
            sku.Code as SKUCode,
            sku.Name as SKUName,
            pricelist.VersionSlNo as Version,
            pricelist.EffectiveFrom as EffectiveFrom,
            pricelist.EffectiveTo as EffectiveTo,
            pricelist.MRPRate as MRPRate

        from PriceList pricelist, OrganizationUnit OU, Item item, SKU sku
            where 1=1
            and pricelist.OU.Id =OU.Id 
            and pricelist.Item.Id =item.Id 
            and pricelist.SKU.Id =sku.Id  
";

				// Caller criteria are appended first, then the login's own criteria, and both
				// narrow the same where clause.
				HQL = ApplyVersion(HQL, CriteriaDTO, LoginDTO);
				HQL = ApplyVersion(HQL, LoginDTO.UserCriteriaDTO, LoginDTO);
				var BaseDTO = GenericFrameDAL.GetDistinctFieldsFromEachTableQuery<PriceListVersionPicklistDTO>(HQL, LoginDTO);
				GenericLazyLoadingFrameDALNhibernate.Commit();
				return BaseDTO;
			}
			catch (Exception ex)
			{
				// The lazy DAL is null here only when its constructor threw, so there is nothing
				// to roll back.
				if (GenericLazyLoadingFrameDALNhibernate != null)
				{
					GenericLazyLoadingFrameDALNhibernate.Rollback();
				}
				throw ex;
			}
			finally
			{
				GenericLazyLoadingFrameDALNhibernate = null;
				GenericFrameDAL = null;
			}
		}
		/// <summary>
		/// Returns Hql unchanged when CriteriaDTO is null, which lets callers pass
		/// LoginDTO.UserCriteriaDTO without checking it first. Otherwise each row of FieldCriteria
		/// pairs a criteria field name with the HQL path it filters; for example, Version filters
		/// pricelist.VersionSlNo. The paths depend on the pricelist alias of the picklist query.
		/// </summary>
		public string ApplyVersion(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

			try
			{



				if (CriteriaDTO != null)
				{
					string[,] FieldCriteria = {
						   							   {"Item","pricelist.Item.Id"},{"SKU","pricelist.SKU.Id"},{"Version","pricelist.VersionSlNo"},{"OU","pricelist.OU.Id"},{"Id","pricelist.Id"},
                                                       {"MRPRate", "pricelist.MRPRate"},{"ItemCostRate", "pricelist.ItemCost"},{"PurchaseRate", "pricelist.BasicPurchaseRate"},
                                                       {"SalesRate", "pricelist.BasicSalesRate"},{"TransferRate", "pricelist.BasicTransferRate"}
						                         };
					Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldCriteria, CriteriaDTO, LoginDTO);
				}
				return Hql;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				CommonFunctionFrameDAL = null;

			}
		}

		/// <summary>
		/// Returns one page of sales price rows per item, starting at FirstNumber and holding at
		/// most MaxResult rows. When Count is true, it instead returns a one-element list whose
		/// only filled member is NumberOfRecords. The as-on date and the OU come from the first
		/// criteria section.
		/// </summary>
		public List<SalesPriceListReportDTO> GetSalesPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
		{
			IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
			ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

			try
			{
				string HQL = "";
				string PeriodFromdate = "";
				string PeriodTodate = "";
				string ouid = "";

				// A null CriteriaDTO is rejected because the as-on date and the OU can only be
				// read from it.
				if (CriteriaDTO == null)
				{
					throw new NotFoundException(ExceptionMessages.UNID0077);
				}




				// Only the first section's attributes are scanned, and field names match
				// case-insensitively. If a name repeats, the last value wins, and epoch values
				// become dd/MMM/yyyy text.
				for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
				{
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
					{
						PeriodFromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
					}
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
					{
						PeriodTodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
					}
					if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == ("OUId").ToLower())
					{
						long OUIdValue;
						// A non-numeric OUId leaves ouid as an empty string instead of throwing.
						ouid = long.TryParse(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue), out OUIdValue) ? OUIdValue.ToString() : "";
					}
				}
				if (!Count)
				{
					// Each item takes the price-list rate whose effective range covers @ASON for
					// the OU, or falls back to the item's own MRP and sales rate. GST percent is
					// the highest IGST in the item's duty table, and without a discount row the
					// party category reads None and the discount is 0. Tax is backed out of the
					// discounted MRP: with MRP 118, no discount and IGST 18, BasicSalesRate is 118
					// / 118 * 100 = 100, GST is 118 - 100 = 18 and SalesRatewithTax is 118. With a
					// 10 percent discount these become 90, 16.2 and 106.2.
					HQL = @"DECLARE @ASON DATE
            DECLARE @OUID INT
            SET @ASON = ':periodtodate'
            SET @OUID =( :ouid)
            select
            g.pricecategorycode as PriceCategoryCode,
            g.pricecategoryname as PriceCategoryName,
            a.itemid as ItemId,
            A.itemcode ItemCode,A.itemname ItemName,
            e.uomcode UOM,
            isnull(p.mrprate, A.mrprate) MRP,
            isnull(p.basicsalesrate, A.salesrate) SalesRate,
            (f.igst) GSTPercent,
            isnull(h.partypricecategorycode,'None') PartyPriceCategoryCode,
             isnull(h.partypricecategoryname,'None') PartyPriceCategoryName,
            isnull(dp.discountpercentage,0) DiscountPercentage,
            round(isnull(p.mrprate, A.mrprate)/100 * (100 -  isnull(dp.discountpercentage,0)) /(100+f.igst) * 100,2) BasicSalesRate,
            round(isnull(p.mrprate, A.mrprate)/100 * (100 -  isnull(dp.discountpercentage,0)),2)  - (
            round(round(isnull(p.mrprate, A.mrprate)/100 * (100 -  isnull(dp.discountpercentage,0)),2)    /(1+ ((f.igst)/100)) ,2))  GST,
            round(isnull(p.mrprate, A.mrprate)/100 * (100 -  isnull(dp.discountpercentage,0)),2) SalesRatewithTax
            from
            mitem a 
            LEFT OUTER JOIN MITEMOU AOU ON (A.ITEMID = AOU.ITEMID AND AOU.OUID = @OUID)
            left outer join mpricelist p on (aOU.ouid=p.ouid and A.itemid=p.itemid and p.effectivefrom <= @ASON and p.effectiveto >= @ASON)
            left outer join mdiscountprice dp on (aou.ouid = dp.ouid and dp.productpricecategoryid = a.pricecategoryid)
            left outer join mpartypricecategory h on (dp.partypricecategoryid = h.partypricecategoryid),
            muom e,
              (select
                    a.dutytableid,a.dutytablecode,max(c.igst) igst,max(c.sgst) sgst,max(c.cgst) cgst 
                from
                    mdutytable a, mdutytabledetail b,   mdutytabledetailaddon c
                where
                         a.dutytableid=b.dutytableid
                     and b.dutytabledetailid = c.dutytabledetailid
                group by
                        a.dutytableid,a.dutytablecode
                  ) f ,
                mpricecategory g
                where
                A.STOCKUOMID = e.uomid
                and A.gsttableid = f.dutytableid
                and a.pricecategoryid = g.pricecategoryid 
";
				}
				else
				{
					// Uses the same joins and conditions as the row query but selects only
					// count(*), so the count matches the rows that query returns under the same
					// criteria.
					HQL = @"DECLARE @ASON DATE
            DECLARE @OUID INT
            SET @ASON = ':periodtodate'
            SET @OUID =( :ouid)
            select
           count(*)
              from
            mitem a 
            LEFT OUTER JOIN MITEMOU AOU ON (A.ITEMID = AOU.ITEMID AND AOU.OUID = @OUID)
            left outer join mpricelist p on (aOU.ouid=p.ouid and A.itemid=p.itemid and p.effectivefrom <= @ASON and p.effectiveto >= @ASON)
            left outer join mdiscountprice dp on (aou.ouid = dp.ouid and dp.productpricecategoryid = a.pricecategoryid)
            left outer join mpartypricecategory h on (dp.partypricecategoryid = h.partypricecategoryid),
            muom e,
              (select
                    a.dutytableid,a.dutytablecode,max(c.igst) igst,max(c.sgst) sgst,max(c.cgst) cgst 
                from
                    mdutytable a, mdutytabledetail b,   mdutytabledetailaddon c
                where
                         a.dutytableid=b.dutytableid
                     and b.dutytabledetailid = c.dutytabledetailid
                group by
                        a.dutytableid,a.dutytablecode
                  ) f ,
                mpricecategory g
                where
                A.STOCKUOMID = e.uomid
                and A.gsttableid = f.dutytableid
                and a.pricecategoryid = g.pricecategoryid 
";
				}


				// The criteria columns use the aliases a, aou and dp, which both query variants
				// define.
				HQL = ApplySalesPriceListReport(HQL, CriteriaDTO, LoginDTO);
				HQL = ApplySalesPriceListReport(HQL, LoginDTO.UserCriteriaDTO, LoginDTO);







				string[] NamedParam = { "periodfromdate", "periodtodate", "ouid" };
				object[] PValue = { PeriodFromdate, PeriodTodate, ouid };
				// The named placeholders :periodtodate and :ouid in the query text are filled
				// here, after the criteria have been appended.
				HQL = CommonFunctionFrameDAL.ChangedByNamedParam(HQL, NamedParam, PValue);





				if (!Count)
				{
					return GenericFrameDAL.ExceuteSelectQuery<SalesPriceListReportDTO>(HQL, LoginDTO, FirstNumber, MaxResult);
				}
				else
				{
					// The count is returned inside a DTO list so that both branches share the
					// method's return type.
					List<SalesPriceListReportDTO> CountBaseDTO = new List<SalesPriceListReportDTO>();
					SalesPriceListReportDTO _SalesPriceListReportDTO = new SalesPriceListReportDTO();
					var NumberOfRecords = GenericFrameDAL.TotalCountSql(HQL, LoginDTO, true);

					_SalesPriceListReportDTO.NumberOfRecords = NumberOfRecords;
					CountBaseDTO.Add(_SalesPriceListReportDTO);
					return CountBaseDTO;

				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				GenericFrameDAL = null;
				CommonFunctionFrameDAL = null;
			}
		}

		/// <summary>
		/// Returns Hql unchanged for null criteria. Otherwise it maps report field names to SQL
		/// columns, for example OUId to aou.OUId and PartyPriceCategoryId to
		/// dp.partypricecategoryid.
		/// </summary>
		public string ApplySalesPriceListReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

			try
			{



				if (CriteriaDTO != null)
				{
					string[,] FieldCriteria = {
						  {"ItemId","a.ItemId"}, {"ItemCategoryId","a.categoryid"}, {"ItemSubCategoryId","a.subcategoryid"}, {"ItemGroupId","a.ItemGroupId"}, {"SKUId","a.SKUId"}, {"OUId","aou.OUId"}, {"PriceCategoryId","a.PriceCategoryId"}, {"PartyPriceCategoryId", "dp.partypricecategoryid"}									  
						                         };
					Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldCriteria, CriteriaDTO, LoginDTO);
				}
				return Hql;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				CommonFunctionFrameDAL = null;

			}
		}




		/// <summary>
		/// Returns the MRP rate, cast to double, of every MPRICELIST row matching the combined
		/// criteria. The list can hold several rates when the filters match more than one row, or
		/// none at all.
		/// </summary>
		public IList<PriceListDTO> GetDynamicMRPFromPriceList(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
			IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALNhibernate = null;
			var GenericFrameDAL = new GenericNhibernateFrameDAL();
			try
			{
				GenericLazyLoadingFrameDALNhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
				string HQL = "";
				HQL = @" select CAST(MPR.MRPRATE AS DOUBLE PRECISION) as PriceListMRPRate from MPRICELIST MPR where 1=1 
";
				HQL = ApplyGetDynamicMRPFromPriceList(HQL, CriteriaDTO, LoginDTO);
				HQL = ApplyGetDynamicMRPFromPriceList(HQL, LoginDTO.UserCriteriaDTO, LoginDTO);
				var BaseDTO = GenericLazyLoadingFrameDALNhibernate.ExceuteSelectQueryNew<PriceListDTO>(HQL, LoginDTO, -1, -1, true);
				GenericLazyLoadingFrameDALNhibernate.Commit();
				return BaseDTO;
			}
			catch (Exception ex)
			{
				if (GenericLazyLoadingFrameDALNhibernate != null)
				{
					GenericLazyLoadingFrameDALNhibernate.Rollback();
				}
				throw ex;
			}
			finally
			{
				GenericLazyLoadingFrameDALNhibernate = null;
				GenericFrameDAL = null;
			}
		}
		/// <summary>
		/// Filters on item, SKU and OU and on the effective-from and effective-to columns, all read
		/// through the MPR alias of the MRP query.
		/// </summary>
		private string ApplyGetDynamicMRPFromPriceList(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
		{
			ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
			try
			{
				if (CriteriaDTO != null)
				{
					string[,] FieldCriteria = {
		                            {"ItemId","MPR.ITEMID"},{"SKUId","MPR.SKUID"},{"OUId","MPR.OUID"},
									{"PeriodFromDate","MPR.EFFECTIVEFROM"},{"PeriodToDate","MPR.EFFECTIVETO"}
						                         };
					Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldCriteria, CriteriaDTO, LoginDTO);
				}
				return Hql;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				CommonFunctionFrameDAL = null;

			}
		}
	}
}
