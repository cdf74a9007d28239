/*
 * Turns numeric sort choices into SQL ORDER BY fragments for summary reports, and wraps
 * data-access register queries so their rows come back as JSON text. The two ordering builders
 * each map a grouping type, an area level, a sort field code and a direction code to one fragment;
 * the second uses different column names and adds a combined party-and-subcategory grouping. The
 * fragments only work when appended to a query that defines the aliases they name, such as detail,
 * party, item and gbperioddetail. Each register wrapper creates its own data-access and serializer
 * objects per call, asks the data layer for rows, and returns either serialized rows or, when a
 * count is requested, the first row's record count as text.
 */
using System;
using System.Collections.Generic;
using TalraVia.CustomCode.MMReports;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.Register
{
    public partial class RegisterBLL : IRegisterBLL
    {
        /// <summary>
        /// Builds the ORDER BY fragment for a summary grouped by Type, using Id, Code and Name
        /// columns on the grouping table's alias. OrderByField -1, 0 and 1 pick Id, Code or Name
        /// for the chosen grouping, while codes 2 to 9 pick an aggregate over detail rows and apply
        /// to every Type above 0. OrderType 0 means ascending and any other value means descending.
        /// AreaType only matters when Type is 8. Unmatched combinations return an empty string.
        /// Example: Type 4, OrderByField 1, OrderType 5 gives order by category.Name desc.
        /// </summary>
        private string SummaryOrderByCondition(int Type, int AreaType, int OrderByField, int OrderType)
        {
            try
            {
                // Starts empty, and any combination that no branch below matches is returned as
                // this empty string, for example Type 0 with OrderByField 3, or a negative Type,
                // so the caller must cope with getting no ordering text.
                string SummaryOrderBy = "";
                // Party grouping only offers Id, Code and Name; because the aggregate block
                // further down requires Type above 0, party summaries cannot be sorted by
                // quantity, value or margin through this method.
                if (Type == 0) //party
                {
                    // -1 selects the key column; every grouping branch uses the same code for its
                    // Id.
                    if (OrderByField == -1)
                    {
                        // Only 0 means ascending; 1, -1 or any other OrderType value falls through
                        // to descending.
                        if (OrderType == 0)
                        {
                            // Each fragment begins with spaces and ends with a carriage return and
                            // line feed, so it can be appended straight after the preceding query
                            // text without extra separators.
                            SummaryOrderBy = "   order by party.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by party.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by party.Code asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by party.Code desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by party.Name asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by party.Name desc\r\n";
                        }
                    }


                }
                else if (Type == 1) //item
                {
                    // Item grouping mirrors the party branch with the item alias; fields 2 to 9
                    // are left for the aggregate block below to fill in.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by item.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by item.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by item.Code asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by item.Code desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by item.Name asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by item.Name desc\r\n";
                        }
                    }

                }

                else if (Type == 2) //posting period
                {
                    // -2 is the only code that sorts posting periods by summed net value; this is
                    // a standalone if, and because -2 matches none of the -1, 0 or 1 tests that
                    // follow, the value set here survives to the return.
                    if (OrderByField == -2)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sum( detail.ItemNetValue) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sum( detail.ItemNetValue) desc\r\n";
                        }
                    }
                    // This starts a new chain: OrderByField 0 has an empty body, so sorting
                    // periods by code returns the empty string, while 1 sorts by SubPeriodName.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            // Ordering periods by key uses gbperioddetail.Id, so the query
                            // receiving this fragment must join under that alias.
                            SummaryOrderBy = "   order by gbperioddetail.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by gbperioddetail.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by gbperioddetail.SubPeriodName asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by gbperioddetail.SubPeriodName desc\r\n";
                        }
                    }

                }
                else if (Type == 3) //employee
                {
                    // Employee grouping uses the emp alias, so the query receiving this fragment
                    // must name its employee table emp.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by emp.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by emp.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by emp.Code asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by emp.Code desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by emp.Name asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by emp.Name desc\r\n";
                        }
                    }
                }
                else if (Type == 4) //category
                {
                    // Category, subcategory, brand and group branches follow the same -1, 0, 1
                    // pattern; only the alias changes from one to the next.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by category.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by category.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by category.Code asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by category.Code desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by category.Name asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by category.Name desc\r\n";
                        }
                    }
                }
                else if (Type == 5) //subcategory
                {
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by subcategory.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by subcategory.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by subcategory.Code asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by subcategory.Code desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by subcategory.Name asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by subcategory.Name desc\r\n";
                        }
                    }
                }
                else if (Type == 6) //brand
                {
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by brand.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by brand.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by brand.Code asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by brand.Code desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by brand.Name asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by brand.Name desc\r\n";
                        }
                    }
                }
                else if (Type == 7) //group
                {
                    // The alias here is itemgroup rather than group, and it has to match the alias
                    // the summary query gives its item group table.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by itemgroup.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by itemgroup.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by itemgroup.Code asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by itemgroup.Code desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by itemgroup.Name asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by itemgroup.Name desc\r\n";
                        }
                    }
                }
                else if (Type == 8) //area
                {
                    // Area grouping is the only one that reads AreaType: 0 orders by country
                    // columns and 1 by city columns. Any other AreaType leaves fields -1, 0 and 1
                    // empty, though fields 2 to 9 still apply in the block below.
                    if (AreaType == 0) //country
                    {
                        if (OrderByField == -1)
                        {
                            if (OrderType == 0)
                            {
                                // This fragment starts with one space instead of three; the
                                // difference is whitespace only and does not change the ordering.
                                SummaryOrderBy = " order by country.Id asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = " order by country.Id desc\r\n";
                            }
                        }
                        else if (OrderByField == 0)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by country.Code asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by country.Code desc\r\n";
                            }

                        }
                        else if (OrderByField == 1)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by country.Name asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by country.Name desc\r\n";
                            }
                        }
                    }
                    else if (AreaType == 1) //city
                    {
                        // City ordering uses the city alias; country and city are the only two
                        // AreaType levels this builder recognises.
                        if (OrderByField == -1)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by city.Id asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by city.Id desc\r\n";
                            }
                        }
                        else if (OrderByField == 0)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by city.Code asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by city.Code desc\r\n";
                            }

                        }
                        else if (OrderByField == 1)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by city.Name asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by city.Name desc\r\n";
                            }
                        }
                    }

                }
                else if (Type == 9) //sku
                {
                    // SKU is the highest Type with its own columns; Types 10 and above have no
                    // column branch and only receive the aggregate orderings below.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sku.Id asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sku.Id desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sku.Code asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sku.Code desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sku.Name asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sku.Name desc\r\n";
                        }
                    }
                }
                // Runs after the grouping branches and sets the result whenever OrderByField is 2
                // to 9. Example: Type 1, OrderByField 3, OrderType 0; no item branch matches 3, so
                // this block sets order by sum( detail.ItemNetValue) asc. Codes -2 to 1 are not
                // handled here, so a grouping column chosen above is kept.
                if (Type > 0)
                {
                    if (OrderByField == 2)
                    {
                        if (OrderType == 0)
                        {
                            // Field 2 sorts by total good quantity across each group's detail
                            // rows; as an aggregate, it is only valid in a grouped query.
                            SummaryOrderBy = "   order by sum(detail.GoodQuantity) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sum(detail.GoodQuantity) desc\r\n";
                        }
                    }
                    else if (OrderByField == 3)
                    {
                        if (OrderType == 0)
                        {
                            // Field 3 sorts by summed net value, the same expression that posting
                            // periods use for -2; the descending text has an extra trailing space,
                            // which the database ignores.
                            SummaryOrderBy = "   order by sum( detail.ItemNetValue) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sum( detail.ItemNetValue) desc \r\n";
                        }
                    }
                    else if (OrderByField == 4)
                    {
                        if (OrderType == 0)
                        {
                            // Field 4 sorts by total cost, taken per detail row as posted unit
                            // cost times good quantity and then summed. Example: rows of cost 10
                            // with quantity 5 and cost 4 with quantity 20 give 50 + 80 = 130.
                            SummaryOrderBy = "   order by sum(detail.ItemPostedCost*detail.GoodQuantity) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sum(detail.ItemPostedCost*detail.GoodQuantity) desc\r\n";
                        }
                    }

                    else if (OrderByField == 5)
                    {
                        if (OrderType == 0)
                        {
                            // Field 5 sorts by summed realisation value, with no cost taken into
                            // account.
                            SummaryOrderBy = "    order by sum(  detail.ItemRealisationValue) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "    order by sum(  detail.ItemRealisationValue) desc\r\n";
                        }
                    }

                    else if (OrderByField == 6)
                    {
                        if (OrderType == 0)
                        {
                            // Field 6 sorts by margin amount, which is realisation value minus
                            // cost per row, then summed. Example: realisation 120 against 10 units
                            // at posted cost 10 gives 120 - 100 = 20.
                            SummaryOrderBy = "order by sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "order by sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) desc\r\n";
                        }
                    }
                    else if (OrderByField == 7)
                    {
                        if (OrderType == 0)
                        {
                            // Field 7 sorts by margin as a percentage of cost, rounded to two
                            // decimals: summed margin divided by summed cost, times 100. Example:
                            // margin 20 over cost 100 gives 20.00.
                            SummaryOrderBy = " order by round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) asc \r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "order by  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) desc \r\n";
                        }
                    }
                    else if (OrderByField == 8)
                    {
                        if (OrderType == 0)
                        {
                            // Field 8 sorts by margin as a percentage of net value instead of
                            // cost. Example: margin 20 over net value 150 gives 13.33 after
                            // rounding to two places.
                            SummaryOrderBy = "order by round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/sum(detail.ItemNetValue)*100,2) asc \r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "order by round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/sum(detail.ItemNetValue)*100,2) desc\r\n";
                        }

                    }
                    else if (OrderByField == 9)
                    {
                        if (OrderType == 0)
                        {
                            // Field 9 produces the same margin-on-cost expression as field 7, so
                            // the two codes sort identically.
                            SummaryOrderBy = " order by round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) asc \r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "order by  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) desc \r\n";
                        }
                    }
                }

                // Returns whichever fragment was assigned, or the empty string when nothing
                // matched.
                return SummaryOrderBy;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds the same kind of ORDER BY fragment as SummaryOrderByCondition, with the same
        /// codes for Type, AreaType, OrderByField and OrderType and the same aggregate orderings.
        /// Its grouping columns carry the entity name as a prefix, such as partyId,
        /// ITEMCATEGORYCODE and gbperiodid, instead of plain Id, Code and Name. It also adds Type
        /// 13, which orders by party and then item subcategory. The fragment must be appended to a
        /// query whose aliases and column names match these; a mismatch only shows when the
        /// database runs the statement.
        /// </summary>
        private string SummaryOrderByConditionSqlNew(int Type, int AreaType, int OrderByField, int OrderType)
        {
            try
            {
                // Stays empty unless a branch matches; Type 13 with OrderByField 1, and party with
                // fields 2 to 9, both return it unchanged.
                string SummaryOrderBy = "";
                if (Type == 0) //party
                {
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            // Because the columns are prefixed, this fragment only fits queries
                            // that expose partyId, partyCode and partyName under the party alias.
                            SummaryOrderBy = "   order by party.partyId asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by party.partyId desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by party.partyCode asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by party.partyCode desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by party.partyName asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by party.partyName desc\r\n";
                        }
                    }


                }
                else if (Type == 1) //item
                {
                    // Item columns here are prefixed with item under the item alias, where the
                    // first builder used Id, Code and Name.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by item.itemId asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by item.itemId desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by item.itemCode asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by item.itemCode desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by item.itemName asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by item.itemName desc\r\n";
                        }
                    }

                }

                else if (Type == 2) //posting period
                {
                    // -2 is a separate if, as in the first builder, and keeps its value because
                    // none of the tests in the chain below match it.
                    if (OrderByField == -2)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sum( detail.ItemNetValue) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sum( detail.ItemNetValue) desc\r\n";
                        }
                    }
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            // The period key here is gbperioddetail.gbperiodid, where the first
                            // builder used gbperioddetail.Id; OrderByField 0 again leaves the
                            // fragment empty.
                            SummaryOrderBy = "   order by gbperioddetail.gbperiodid asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by gbperioddetail.gbperiodid desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by gbperioddetail.SubPeriodName asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by gbperioddetail.SubPeriodName desc\r\n";
                        }
                    }

                }
                else if (Type == 3) //employee
                {
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            // Employee, category, subcategory and brand columns are written in
                            // upper case, while the other groupings use mixed case; whether the
                            // case matters depends on the database's collation.
                            SummaryOrderBy = "   order by emp.EMPLOYEEID asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by emp.EMPLOYEEID desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by emp.EMPLOYEECODE asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by emp.EMPLOYEECODE desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by emp.EMPLOYEENAME asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by emp.EMPLOYEENAME desc\r\n";
                        }
                    }
                }
                else if (Type == 4) //category
                {
                    // Category columns use the ITEMCATEGORY prefix, and subcategory and brand
                    // follow the same prefixed, upper-case pattern.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by category.ITEMCATEGORYID asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by category.ITEMCATEGORYID desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by category.ITEMCATEGORYCODE asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by category.ITEMCATEGORYCODE desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by category.ITEMCATEGORYNAME asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by category.ITEMCATEGORYNAME desc\r\n";
                        }
                    }
                }
                else if (Type == 5) //subcategory
                {
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by subcategory.ITEMSUBCATEGORYID asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by subcategory.ITEMSUBCATEGORYID desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by subcategory.ITEMSUBCATEGORYCODE asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by subcategory.ITEMSUBCATEGORYCODE desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by subcategory.ITEMSUBCATEGORYNAME asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by subcategory.ITEMSUBCATEGORYNAME desc\r\n";
                        }
                    }
                }
                else if (Type == 6) //brand
                {
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by brand.ITEMBRANDID asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by brand.ITEMBRANDID desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by brand.ITEMBRANDCODE asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by brand.ITEMBRANDCODE desc\r\n";
                        }
                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by brand.ITEMBRANDNAME asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by brand.ITEMBRANDNAME desc\r\n";
                        }
                    }
                }
                else if (Type == 7) //group
                {
                    // Group columns use the itemgroup prefix on the itemgroup alias, so they match
                    // the first builder's alias but not its column names.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by itemgroup.itemgroupId asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by itemgroup.itemgroupId desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by itemgroup.itemgroupCode asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by itemgroup.itemgroupCode desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by itemgroup.itemgroupName asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by itemgroup.itemgroupName desc\r\n";
                        }
                    }
                }
                else if (Type == 8) //area
                {
                    // AreaType again picks country (0) or city (1); any other value leaves fields
                    // -1 to 1 empty here as well.
                    if (AreaType == 0) //country
                    {
                        if (OrderByField == -1)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = " order by country.countryId asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = " order by country.countryId desc\r\n";
                            }
                        }
                        else if (OrderByField == 0)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by country.countryCode asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by country.countryCode desc\r\n";
                            }

                        }
                        else if (OrderByField == 1)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by country.countryName asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by country.countryName desc\r\n";
                            }
                        }
                    }
                    else if (AreaType == 1) //city
                    {
                        if (OrderByField == -1)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by city.cityId asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by city.cityId desc\r\n";
                            }
                        }
                        else if (OrderByField == 0)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by city.cityCode asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by city.cityCode desc\r\n";
                            }

                        }
                        else if (OrderByField == 1)
                        {
                            if (OrderType == 0)
                            {
                                SummaryOrderBy = "   order by city.cityName asc\r\n";
                            }
                            else
                            {
                                SummaryOrderBy = "   order by city.cityName desc\r\n";
                            }
                        }
                    }

                }
                else if (Type == 9) //sku
                {
                    // SKU is the last single-entity grouping; Types 10 to 12 and Types above 13
                    // have no column branch and only receive the aggregate orderings.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sku.skuId asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sku.skuId desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sku.skuCode asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sku.skuCode desc\r\n";
                        }

                    }
                    else if (OrderByField == 1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sku.skuName asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sku.skuName desc\r\n";
                        }
                    }
                }
                else if (Type == 13) //party and item subcategory
                {
                    // Type 13 sorts by two keys, party first and subcategory second, with the
                    // subcategory under the alias s rather than subcategory. In SQL an asc or desc
                    // word applies only to the key it follows, so for OrderType 1 only the
                    // subcategory key is descending and the party id stays ascending.
                    if (OrderByField == -1)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by party.partyid,s.itemsubcategoryid asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by party.partyid,s.itemsubcategoryid desc\r\n";
                        }
                    }
                    else if (OrderByField == 0)
                    {
                        // Field 0 orders by party code and then subcategory code, with the same
                        // rule that the direction applies to the second key only; there is no
                        // field 1 branch, so sorting this grouping by name returns the empty
                        // string.
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by party.partycode,s.itemsubcategorycode asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by party.partycode,s.itemsubcategorycode desc\r\n";
                        }

                    }

                }
                // Type 13 is above 0, so it also receives the aggregate orderings for fields 2 to
                // 9, while party alone (Type 0) still does not. These aggregate fragments are the
                // same text as in the first builder, so both kinds of query need the detail alias
                // and its columns.
                if (Type > 0)
                {
                    if (OrderByField == 2)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sum(detail.GoodQuantity) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sum(detail.GoodQuantity) desc\r\n";
                        }
                    }
                    else if (OrderByField == 3)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "   order by sum( detail.ItemNetValue) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sum( detail.ItemNetValue) desc \r\n";
                        }
                    }
                    else if (OrderByField == 4)
                    {
                        if (OrderType == 0)
                        {
                            // Cost is multiplied per row before summing, so a row with quantity 0
                            // adds nothing to the total even if its posted cost is set.
                            SummaryOrderBy = "   order by sum(detail.ItemPostedCost*detail.GoodQuantity) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "   order by sum(detail.ItemPostedCost*detail.GoodQuantity) desc\r\n";
                        }
                    }

                    else if (OrderByField == 5)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "    order by sum(  detail.ItemRealisationValue) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "    order by sum(  detail.ItemRealisationValue) desc\r\n";
                        }
                    }

                    else if (OrderByField == 6)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = "order by sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) asc\r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "order by sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)) desc\r\n";
                        }
                    }
                    else if (OrderByField == 7)
                    {
                        if (OrderType == 0)
                        {
                            SummaryOrderBy = " order by round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) asc \r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "order by  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) desc \r\n";
                        }
                    }
                    else if (OrderByField == 8)
                    {
                        if (OrderType == 0)
                        {
                            // The net-value margin percentage works as in the first builder; for
                            // example, a margin of 20 on a net value of 150 gives 13.33.
                            SummaryOrderBy = "order by round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/sum(detail.ItemNetValue)*100,2) asc \r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "order by round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/sum(detail.ItemNetValue)*100,2) desc\r\n";
                        }

                    }
                    else if (OrderByField == 9)
                    {
                        if (OrderType == 0)
                        {
                            // As in the first builder, field 9 yields the same expression as field
                            // 7.
                            SummaryOrderBy = " order by round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) asc \r\n";
                        }
                        else
                        {
                            SummaryOrderBy = "order by  round((sum(detail.ItemRealisationValue -(detail.ItemPostedCost*detail.GoodQuantity)))/ sum((detail.ItemPostedCost*detail.GoodQuantity))*100,2  ) desc \r\n";
                        }
                    }
                }

                return SummaryOrderBy;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fetches the document-level charges register and returns it as JSON text. An attribute
        /// named charges in the first criteria section chooses the output shape: any non-zero value
        /// serializes the rows as they come back, and 0 hands them to the data layer's
        /// MakeChargeInOne, which produces the JSON text itself. Without such an attribute the
        /// default of 1 applies. FirstNumber and MaxResult are passed to the data layer unchanged.
        /// </summary>
        public string GetDocumentLevelChargesRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new data-access object and serializer are created on every call and are not stored
            // on the class, so each call works with its own instances.
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL serialize = new CommonFunctionFrameDAL();
            try
            {

                // 1 is the default, so the plain serialization path runs when the criteria carry
                // no charges attribute.
                int Charges = 1;
                // Only the first section's attributes are searched, so CriteriaDTO must carry at
                // least one section, or the index access throws before any data is fetched.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // The comparison lowers FieldName first, so Charges, CHARGES and charges all
                    // match, and a null FieldName would throw here. If several attributes match,
                    // the last one's value is the one used.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "charges")
                    {
                        // The value goes through Convert.ToInt32; a value it cannot convert throws
                        // and reaches the catch below, so no query runs.
                        Charges = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // Rows are fetched once, before the output shape is chosen, so both output paths
                // work on the same result.
                var result = RegisterDAL.GetDocumentLevelChargesRegisterReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);


                string json = "";
                if (Charges != 0)
                {
                    // A non-zero flag serializes the fetched list directly as
                    // DocumentLevelChargesReportDTO rows.
                    json = serialize.SerializeJson<List<DocumentLevelChargesReportDTO>>(result);
                }
                else
                {
                    // A zero flag passes the rows and the login to MakeChargeInOne, whose string
                    // result is returned as the JSON.
                    json = RegisterDAL.MakeChargeInOne(result, LoginDTO);
                }
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on both the return path and the throw path; it clears the local references
                // and does not call any cleanup on the objects.
                RegisterDAL = null; serialize = null;
            }
        }
        /// <summary>
        /// Returns margin summary rows for Type as JSON, or only their total count as text when
        /// Count is true. Type, the paging values and the criteria go to the data layer unchanged.
        /// Both shapes come back as a string, so the caller must read the result according to the
        /// Count flag it passed.
        /// </summary>
        public string GetMarginSummaryLevel3(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL serialize = new CommonFunctionFrameDAL();
            try
            {
                string json = "";
                // In this branch Count is false, so passing the literal false is the same as
                // passing Count.
                if (!Count)
                {
                    var result = RegisterDAL.GetMarginSummaryLevel3(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    // The list is serialized as MarginSummaryLevel3DTO rows, and that JSON text is
                    // what the caller receives.
                    json = serialize.SerializeJson<List<MarginSummaryLevel3DTO>>(result);
                }
                else
                {
                    // With Count set, the data layer must return at least one row whose
                    // NumberOfRecords carries the total; an empty list makes result[0] throw, and
                    // the exception reaches the catch.
                    var result = RegisterDAL.GetMarginSummaryLevel3(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Only the first row is read, and the count is returned as plain digits, for
                    // example 42, rather than as a JSON array.
                    json = result[0].NumberOfRecords.ToString();
                }
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                RegisterDAL = null; serialize = null;
            }
        }
        /// <summary>
        /// Returns indent status register rows as JSON, or the record count as text when Count is
        /// true. It follows the same fetch, branch and serialize steps as GetMarginSummaryLevel3,
        /// without a Type argument.
        /// </summary>
        public string GetIndentStatusRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL serialize = new CommonFunctionFrameDAL();
            try
            {
                string json = "";
                if (!Count)
                {
                    var result = RegisterDAL.GetIndentStatusRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    // Rows are serialized as a list of IndentStatusRegisterReportDTO.
                    json = serialize.SerializeJson<List<IndentStatusRegisterReportDTO>>(result);
                }
                else
                {
                    var result = RegisterDAL.GetIndentStatusRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The same first-row rule as the margin summary applies: an empty result
                    // throws here instead of returning 0.
                    json = result[0].NumberOfRecords.ToString();
                }
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                RegisterDAL = null; serialize = null;
            }
        }
        /// <summary>
        /// Returns any-level status report rows as JSON, or their count as text when Count is true.
        /// Rows are serialized with the same IndentStatusRegisterReportDTO type that the indent
        /// status register uses, so both reports produce JSON of the same shape.
        /// </summary>
        public string GetAnyLevelStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL serialize = new CommonFunctionFrameDAL();
            try
            {
                string json = "";
                if (!Count)
                {
                    var result = RegisterDAL.GetAnyLevelStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = serialize.SerializeJson<List<IndentStatusRegisterReportDTO>>(result);
                }
                else
                {
                    var result = RegisterDAL.GetAnyLevelStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The count path reads NumberOfRecords from the first row only, so at least
                    // one row must come back.
                    json = result[0].NumberOfRecords.ToString();
                }
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                RegisterDAL = null; serialize = null;
            }
        }
        /// <summary>
        /// Returns item-level charges register rows as JSON, or their count as text when Count is
        /// true. Unlike the document-level charges method, it has no charges attribute check and no
        /// MakeChargeInOne path; in the row path the list is serialized as
        /// ItemLevelChargesReportDTO.
        /// </summary>
        public string GetItemLevelChargesRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IRegisterDAL RegisterDAL = new RegisterDAL();
            ICommonFunctionFrameDAL serialize = new CommonFunctionFrameDAL();
            try
            {
                string json = "";
                if (!Count)
                {
                    var result = RegisterDAL.GetItemLevelChargesRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    json = serialize.SerializeJson<List<ItemLevelChargesReportDTO>>(result);
                }
                else
                {
                    var result = RegisterDAL.GetItemLevelChargesRegister(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // An empty list from the data layer makes this index throw; otherwise the
                    // count is returned as digits.
                    json = result[0].NumberOfRecords.ToString();
                }
                return json;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clears the local references on both exit paths, as the other register wrappers
                // do.
                RegisterDAL = null; serialize = null;
            }
        }
    }
}
