/*
 * Builds and runs the queries behind an indent's amendment header. ApplyAmendementMaterial takes a
 * query string. When criteria are given, it passes that string to the common framework helper
 * along with a table that maps criteria field names to head-qualified paths, and returns the
 * rewritten text. WorkOrderAmendementHeaderLoad runs a fixed multi-table select for one indent
 * through a lazy-loading data access object. It commits on success and rolls back on failure. The
 * two methods share no state, and each creates and drops its own helpers.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Indent;


namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {
        /// <summary>
        /// Returns Hql unchanged when CriteriaDTO is null, so the caller gets its own string back
        /// with no filtering added.
        /// </summary>
        public String ApplyAmendementMaterial(String Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with a path under the alias head, for
                    // example IndentId with head.IndentId. ApplyCriteria receives this table
                    // together with the query, the criteria and the login.
                    String[,] abAliasProxies = new String[,] { 
                {   "CombineIndentId"   ,   "head.CombineIndentId"    }
               ,{   "IndentId"    ,   "head.IndentId"    }
                    };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, abAliasProxies, CriteriaDTO, LoginDTO);
                }

                return Hql;

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// Returns the rows for one indent that match in every joined table. Each row carries
        /// header, document, item, SKU, process, work centre, party, branch, allocation, routing
        /// and nesting plan fields, plus planned and indent detail quantities.
        /// </summary>
        public IList<IndentForAmendmentHeaderDTO> WorkOrderAmendementHeaderLoad(int IndentId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericNhibernateLazyLoadingFrameDAL = null;
            IList<IndentForAmendmentHeaderDTO> WorkOrderAmendmentHeaderDTOList = new List<IndentForAmendmentHeaderDTO>();
            string Hql = "";
            try
            {
                // Created inside the try, so if the constructor throws, the variable is still null
                // when the catch runs; that is why the rollback below is guarded.
                GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Every join is an inner join, so an indent row appears only when all fifteen
                // tables match. A missing routing, nesting plan or posted detail drops the row
                // instead of leaving nulls. Each indent detail takes its own posted row.
                Hql = @"SELECT A.INDENTID              AS INDENTID,
		        A.INDENTNUMBER          AS INDENTNUMBER,
		        A.COMBINEINDENTID          AS COMBINEINDENTID,
		        A.INDENTDATE            AS INDENTDATE,
		        A.REFERENCENUMBER       AS REFERENCENUMBER,
		        A.REFERENCEDATE         AS REFERENCEDATE,
		        D.DOCUMENTNUMBER        AS DOCUMENTNUMBER,
		        D.DOCUMENTDATE          AS DOCUMENTDATE,
		        item.ITEMID             AS ITEMID,
		        item.ITEMCODE           AS ITEMCODE,
		        item.ITEMNAME           AS ITEMNAME,
		        sku.SKUID               AS SKUID,
		        sku.SKUCODE             AS SKUCODE,
		        sku.SKUNAME             AS SKUNAME,
		        G.PROCESSID             AS PROCESSID,
		        G.PROCESSNAME           AS PROCESSNAME,
		        H.WORKCENTERID          AS WORKCETERID,
		        H.WORKCENTERNAME        AS WORKCENTERNAME,
		        par.PARTYID             AS PARTYID,
		        par.PARTYNAME           AS PARTYNAME,
		        bra.PARTYBRANCHID       AS PARTYBRANCHID,
		        bra.PARTYBRANCHName     AS PARTYBRANCHName,
		        allocation.ALLOCATIONID AS ALLOCATIONID,
		        allocation.ALLOCATIONNAME AS ALLOCATIONNAME,
		        rout.ROUTINGID          AS ROUTINGID,
		        rout.ROUTINGNAME        AS ROUTINGNAME,
		        nest.NESTINGPLANID      AS NESTINGPLANID,
		        nest.NESTINGPLANCODE    AS NESTINGPLANCODE,
		        postdtl.PLANNED         as PLANNEDQUANTITY,
		        B.INDENTDETAILQUANTITY  as INDENTDETAILQUANTITY
	        FROM   TINDENT A,
		        TINDENTDETAIL B,
		        TMMDETAIL C,
		        TMMHEAD D,
		        MPARTY E,
		        MPROCESS G,
		        MWORKCENTER H,
		        MPARTY par,
		        MPARTYBRANCH bra,
		        MITEM item,
		        MSKU sku,
		        MALLOCATION allocation,
		        MROUTING rout,
		        TNESTINGPLAN nest,
		        TPOSTEDINDENTDETAIL postdtl
		    WHERE  1 = 1
		        AND A.INDENTID = :indentid
		        AND A.INDENTID = B.INDENTID
		        AND B.MMDETAILDOCUMENTDETAILID = C.DOCUMENTDETAILID
		        AND C.DOCUMENTID = D.DOCUMENTID
		        AND D.PARTYID = E.PARTYID
		        AND A.PROCESSID = G.PROCESSID
		        AND A.WORKCENTERID = H.WORKCENTERID
		        AND d.PARTYID = par.PARTYID
		        AND A.PARTYBRANCHID = bra.PARTYBRANCHID
		        AND c.ITEMID = item.ITEMID
		        AND c.SKUID = sku.SKUID
		        AND d.ALLOCATIONID = allocation.ALLOCATIONID
		        AND b.ROUTINGID = rout.ROUTINGID
		        AND b.NESTINGPLANID = nest.NESTINGPLANID
		        AND B.INDENTDETAILID = postdtl.INDENTDETAILID 
";
                // The placeholder is replaced with the decimal text of IndentId, so 42 gives
                // A.INDENTID = 42. No parameter list is passed to the select call that follows.
                Hql = Hql.Replace(":indentid", IndentId.ToString());
                WorkOrderAmendmentHeaderDTOList = GenericNhibernateLazyLoadingFrameDAL.ExceuteSelectQuery<IndentForAmendmentHeaderDTO>(Hql, LoginDTO, -1, -1, null);
                // Commit is reached only after the select returns; any exception before this point
                // goes to the rollback in the catch.
                GenericNhibernateLazyLoadingFrameDAL.Commit();
                var x = CommonFunctionFrameDAL.SerializeJosn(WorkOrderAmendmentHeaderDTOList);
                return WorkOrderAmendmentHeaderDTOList;

            }
            catch (Exception e)
            {
                if (GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw e;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GenericNhibernateLazyLoadingFrameDAL = null;
                // Clearing this local does not change what the caller receives, because the list
                // reference was already taken as the return value before finally runs.
                WorkOrderAmendmentHeaderDTOList = null;
                Hql = null;
            }
        }
    }
}
