/*
 * Builds an account posting preview for the document held in an MMHeadFEDTO and returns the
 * preview rows as serialized text. AccountPostingFromFromFE copies the header, its detail lines,
 * and both header-level and line-level charges into session temp tables through one lazy-loading
 * DAL. It then moves those rows into table-valued variables and runs MM2ACCOUNTPOST_PREVIEW_TVP,
 * capturing its output in another temp table. A final select adds cost center and five
 * business-dimension names to each output row before the list is serialized, the DAL committed and
 * the text returned. Every step must run in this order on the same DAL, since each later batch
 * reads temp tables that earlier ones created.
 */
namespace Evrenia.MMBLL.MMHead
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;
    using Evrenia.AccountsBLL;
    using Evrenia.FrameworkDAL.CustomCode;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.LogisticsDAL.DTO.Booking;
    using TalraVia.DTO.Indent;
    using TalraVia.DTO.LotDetail;
    using TalraVia.DTO.MMHead;
    using TalraVia.DTO.Pack;

    public partial class MMHeadTunedBLL : IMMHeadTunedBLL
    {
        /// <summary>
        /// IsSummary is used only as an integer literal in the procedure call. A null MMHeadFEDTO,
        /// or a null MMHeaderChargesFEDTOs, MMDetailFEDTOs or per-line MMDetailChargesFEDTOs list,
        /// throws inside the try, because each loop reads Count directly and so triggers the
        /// rollback path. An empty list just inserts no rows.
        /// </summary>
        public string AccountPostingFromFromFE(int IsSummary,MMHeadFEDTO MMHeadFEDTO, LoginDTO LoginDTO)
        {
            string query = "";
            string resultQuery = "";
            // Stays null until it is constructed inside the try, which lets the catch block tell
            // whether there is anything to roll back.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IList<MMHeadToAccountPostFromFEDTO> MMHeadToAccountPostFromFEDTOs = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // Every query below goes through this one instance. The # tables created next
                // exist only for its database session, so they are visible only to statements run
                // through it.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // #Head holds the single header row. Its column order must match
                // dbo.TVP_MMHEAD_FE, because the later batch copies it with SELECT * and that maps
                // columns by position.
                query = @"CREATE TABLE #Head
        (
            DOCUMENTID INT,
            DOCUMENTNO NVARCHAR(50),
            DOCUMENTDATE DATETIME,
            PARTYID INT,
            BIZTRANSACTIONTYPEID INT,
            BIZTRANSACTIONCLASSID INT,
            MODEOFPAYMENT TINYINT,
            ISCASHCREDIT TINYINT,
            STOREID INT,
            TOTALITEMBASICVALUE DECIMAL(18,2),
            TOTALITEMGROSSVALUE DECIMAL(18,2),
            DOCUMENTCHARGESID INT
        )
        ";
                GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);

                // #Detail gets one row per detail line, and its column order must likewise match
                // dbo.TVP_MMDETAIL_FE for the positional SELECT * copy.
                query = @" CREATE TABLE #Detail
            (
                DOCUMENTID INT,
                DOCUMENTDETAILID INT,
                ITEMID INT,
                ITEMNAME NVARCHAR(200),
                ACCOUNTID INT,
                ITEMBASICVALUE DECIMAL(18,2),
                ITEMGROSSVALUE DECIMAL(18,2),
                COSTCENTERID INT,
                BIZDIMENSIONVALUESETID INT
            )

        ";
                GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);

                // #Charges collects header-level and line-level charges in one table, told apart
                // only by the DOCUMENTDETAILID each DTO supplies. Its column order must match
                // dbo.TVP_MMCHARGES_FE.
                query = @" CREATE TABLE #Charges
            (
                DOCUMENTID INT,
                DOCUMENTDETAILID INT,
                CHARGEDETAILID INT,
                AMOUNTPLUS DECIMAL(18,2),
                AMOUNTMINUS DECIMAL(18,2),
                PARTYACCOUNTTYPE TINYINT,
                PARTYACCOUNTID INT,
                PARTYACCOUNTMERGE TINYINT,
                CONTRAACCOUNTTYPE TINYINT,
                CONTRAACCOUNTID INT,
                CONTRAACCOUNTMERGE TINYINT
            )";

                GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);

                // Values are spliced in as text. Only the two string placeholders sit inside
                // quotes in the template, so only those values get their apostrophes doubled
                // below.
                query = @"
        INSERT INTO #Head
        (
            DOCUMENTID,
            DOCUMENTNO,
            DOCUMENTDATE,
            PARTYID,
            BIZTRANSACTIONTYPEID,
            BIZTRANSACTIONCLASSID,
            MODEOFPAYMENT,
            ISCASHCREDIT,
            STOREID,
            TOTALITEMBASICVALUE,
            TOTALITEMGROSSVALUE,
            DOCUMENTCHARGESID
        )
        VALUES
        (
            @DOCUMENTID,
            '@DOCUMENTNO',
            '@DOCUMENTDATE',
            @PARTYID,
            @BIZTRANSACTIONTYPEID,
            @BIZTRANSACTIONCLASSID,
            @MODEOFPAYMENT,
            @ISCASHCREDIT,
            @STOREID,
            @TOTALITEMBASICVALUE,
            @TOTALITEMGROSSVALUE,
            @DOCUMENTCHARGESID
        )";


                // Replace swaps every occurrence, so no placeholder may be a prefix of another
                // still in the text. @DOCUMENTID matches none of @DOCUMENTNO, @DOCUMENTDATE or
                // @DOCUMENTCHARGESID, so the order of these calls does not matter.
                query = query.Replace("@DOCUMENTID", MMHeadFEDTO.DOCUMENTID.ToString());
                // A null number becomes an empty string, and each apostrophe is doubled so it
                // stays inside the literal. For example, A'B becomes A''B.
                query = query.Replace("@DOCUMENTNO", (MMHeadFEDTO.DOCUMENTNO ?? "").Replace("'", "''"));
                // The invariant culture keeps the three-letter month abbreviation in English,
                // whatever the thread culture is.
                query = query.Replace("@DOCUMENTDATE", MMHeadFEDTO.DOCUMENTDATE.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture));
                query = query.Replace("@PARTYID", MMHeadFEDTO.PARTYID.ToString());
                query = query.Replace("@BIZTRANSACTIONTYPEID", MMHeadFEDTO.BIZTRANSACTIONTYPEID.ToString());
                query = query.Replace("@BIZTRANSACTIONCLASSID", MMHeadFEDTO.BIZTRANSACTIONCLASSID.ToString());
                query = query.Replace("@MODEOFPAYMENT", MMHeadFEDTO.MODEOFPAYMENT.ToString());
                query = query.Replace("@ISCASHCREDIT", MMHeadFEDTO.ISCASHCREDIT.ToString());
                query = query.Replace("@STOREID", MMHeadFEDTO.STOREID.ToString());
                // The invariant culture always writes a period as the decimal separator. A value
                // of 1234.5 is spliced as 1234.5, even where the thread culture would write
                // 1234,5, which SQL would read as two values.
                query = query.Replace("@TOTALITEMBASICVALUE", Convert.ToString(MMHeadFEDTO.TOTALITEMBASICVALUE, CultureInfo.InvariantCulture));
                query = query.Replace("@TOTALITEMGROSSVALUE", Convert.ToString(MMHeadFEDTO.TOTALITEMGROSSVALUE, CultureInfo.InvariantCulture));
                query = query.Replace("@DOCUMENTCHARGESID", MMHeadFEDTO.DOCUMENTCHARGESID.ToString());

                GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);

                // Header-level charges enter #Charges before any detail line. Each row copies the
                // IDs its DTO carries, with no check against the header's DOCUMENTID.
                for (int i = 0; i < MMHeadFEDTO.MMHeaderChargesFEDTOs.Count; i++)
                {
                    query = @"
         INSERT INTO #Charges
        (
            DOCUMENTID,
            DOCUMENTDETAILID,
            CHARGEDETAILID,
            AMOUNTPLUS,
            AMOUNTMINUS,
            PARTYACCOUNTTYPE,
            PARTYACCOUNTID,
            PARTYACCOUNTMERGE,
            CONTRAACCOUNTTYPE,
            CONTRAACCOUNTID,
            CONTRAACCOUNTMERGE
        )
        VALUES
        (
            @DOCUMENTID,
            @DOCUMENTDETAILID,
            @CHARGEDETAILID,
            @AMOUNTPLUS,
            @AMOUNTMINUS,
            @PARTYACCOUNTTYPE,
            @PARTYACCOUNTID,
            @PARTYACCOUNTMERGE,
            @CONTRAACCOUNTTYPE,
            @CONTRAACCOUNTID,
            @CONTRAACCOUNTMERGE
        )";

                    // @DOCUMENTID is replaced before @DOCUMENTDETAILID, and neither string
                    // contains the other, so each replacement touches only its own placeholder.
                    query = query.Replace("@DOCUMENTID", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].DOCUMENTID.ToString());
                    query = query.Replace("@DOCUMENTDETAILID", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].DOCUMENTDETAILID.ToString());
                    query = query.Replace("@CHARGEDETAILID", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].CHARGEDETAILID.ToString());
                    query = query.Replace("@AMOUNTPLUS", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].AMOUNTPLUS.ToString());
                    query = query.Replace("@AMOUNTMINUS", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].AMOUNTMINUS.ToString());
                    query = query.Replace("@PARTYACCOUNTTYPE", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].PARTYACCOUNTTYPE.ToString());
                    query = query.Replace("@PARTYACCOUNTID", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].PARTYACCOUNTID.ToString());
                    query = query.Replace("@PARTYACCOUNTMERGE", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].PARTYACCOUNTMERGE.ToString());
                    query = query.Replace("@CONTRAACCOUNTTYPE", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].CONTRAACCOUNTTYPE.ToString());
                    query = query.Replace("@CONTRAACCOUNTID", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].CONTRAACCOUNTID.ToString());
                    query = query.Replace("@CONTRAACCOUNTMERGE", MMHeadFEDTO.MMHeaderChargesFEDTOs[i].CONTRAACCOUNTMERGE.ToString());

                    GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);
                }
                // Each detail row is inserted and then, in the inner loop, its own charges. For
                // example, two lines with two charges each add two #Detail rows and four #Charges
                // rows on top of the header charges.
                for (int i = 0; i < MMHeadFEDTO.MMDetailFEDTOs.Count; i++)
                {
                    query = @"
         INSERT INTO #Detail
        (
            DOCUMENTID,
            DOCUMENTDETAILID,
            ITEMID,
            ITEMNAME,
            ACCOUNTID,
            ITEMBASICVALUE,
            ITEMGROSSVALUE,
            COSTCENTERID,
            BIZDIMENSIONVALUESETID
        )
        VALUES
        (
            @DOCUMENTID,
            @DOCUMENTDETAILID,
            @ITEMID,
            '@ITEMNAME',
            @ACCOUNTID,
            @ITEMBASICVALUE,
            @ITEMGROSSVALUE,
            @COSTCENTERID,
            @BIZDIMENSIONVALUESETID
        )";

                    query = query.Replace("@DOCUMENTID", MMHeadFEDTO.MMDetailFEDTOs[i].DOCUMENTID.ToString());
                    query = query.Replace("@DOCUMENTDETAILID", MMHeadFEDTO.MMDetailFEDTOs[i].DOCUMENTDETAILID.ToString());
                    query = query.Replace("@ITEMID", MMHeadFEDTO.MMDetailFEDTOs[i].ITEMID.ToString());
					// Uses the same quote doubling as DOCUMENTNO, because @ITEMNAME sits inside
					// quotes in the template. A null name is stored as an empty string.
					query = query.Replace("@ITEMNAME", (MMHeadFEDTO.MMDetailFEDTOs[i].ITEMNAME ?? "").Replace("'", "''"));
                    query = query.Replace("@ACCOUNTID", MMHeadFEDTO.MMDetailFEDTOs[i].ACCOUNTID.ToString());
                    // Detail values use the invariant culture, so the decimal separator is always
                    // a period.
                    query = query.Replace("@ITEMBASICVALUE", Convert.ToString(MMHeadFEDTO.MMDetailFEDTOs[i].ITEMBASICVALUE, CultureInfo.InvariantCulture));
                    query = query.Replace("@ITEMGROSSVALUE", Convert.ToString(MMHeadFEDTO.MMDetailFEDTOs[i].ITEMGROSSVALUE, CultureInfo.InvariantCulture));
                    query = query.Replace("@COSTCENTERID", MMHeadFEDTO.MMDetailFEDTOs[i].COSTCENTERID.ToString());
                    query = query.Replace("@BIZDIMENSIONVALUESETID", MMHeadFEDTO.MMDetailFEDTOs[i].BIZDIMENSIONVALUESETID.ToString());

                    GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);

                    // Runs once per entry in this line's MMDetailChargesFEDTOs, so a line with an
                    // empty list adds no charges.
                    for (int j = 0; j < MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs.Count; j++)
                    {
                        query = @"
         INSERT INTO #Charges
        (
            DOCUMENTID,
            DOCUMENTDETAILID,
            CHARGEDETAILID,
            AMOUNTPLUS,
            AMOUNTMINUS,
            PARTYACCOUNTTYPE,
            PARTYACCOUNTID,
            PARTYACCOUNTMERGE,
            CONTRAACCOUNTTYPE,
            CONTRAACCOUNTID,
            CONTRAACCOUNTMERGE
        )
        VALUES
        (
            @DOCUMENTID,
            @DOCUMENTDETAILID,
            @CHARGEDETAILID,
            @AMOUNTPLUS,
            @AMOUNTMINUS,
            @PARTYACCOUNTTYPE,
            @PARTYACCOUNTID,
            @PARTYACCOUNTMERGE,
            @CONTRAACCOUNTTYPE,
            @CONTRAACCOUNTID,
            @CONTRAACCOUNTMERGE
        )";

                        query = query.Replace("@DOCUMENTID", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].DOCUMENTID.ToString());
                        query = query.Replace("@DOCUMENTDETAILID", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].DOCUMENTDETAILID.ToString());
                        query = query.Replace("@CHARGEDETAILID", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].CHARGEDETAILID.ToString());
                        // Line-charge amounts go through the invariant culture, so they are
                        // spliced with a period as the decimal separator.
                        query = query.Replace("@AMOUNTPLUS", Convert.ToString(MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].AMOUNTPLUS, CultureInfo.InvariantCulture));
                        query = query.Replace("@AMOUNTMINUS", Convert.ToString(MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].AMOUNTMINUS, CultureInfo.InvariantCulture));
                        query = query.Replace("@PARTYACCOUNTTYPE", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].PARTYACCOUNTTYPE.ToString());
                        query = query.Replace("@PARTYACCOUNTID", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].PARTYACCOUNTID.ToString());
                        query = query.Replace("@PARTYACCOUNTMERGE", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].PARTYACCOUNTMERGE.ToString());
                        query = query.Replace("@CONTRAACCOUNTTYPE", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].CONTRAACCOUNTTYPE.ToString());
                        query = query.Replace("@CONTRAACCOUNTID", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].CONTRAACCOUNTID.ToString());
                        query = query.Replace("@CONTRAACCOUNTMERGE", MMHeadFEDTO.MMDetailFEDTOs[i].MMDetailChargesFEDTOs[j].CONTRAACCOUNTMERGE.ToString());

                        GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);
                    }
                }

                // One batch copies each temp table into a variable of the matching table type, as
                // the procedure takes table-valued parameters. It then uses INSERT ... EXEC to
                // capture the procedure's result in #TEMP_ACCOUNT_POST_FROM_MM, so that result set
                // must supply six columns compatible with ACCOUNTID, ACCOUNTNAME, COSTCENTERID,
                // BIZDIMENSIONVALUESETID, DETAILTYPE and AMOUNT, in that order. The table
                // variables end with the batch, but the # table remains for the next query.
                query = @"DECLARE @Head dbo.TVP_MMHEAD_FE
        DECLARE @Detail dbo.TVP_MMDETAIL_FE
        DECLARE @Charges dbo.TVP_MMCHARGES_FE

            -- Head
            INSERT INTO @Head
            SELECT* FROM #Head

            -- Detail
            INSERT INTO @Detail
            SELECT* FROM #Detail

            -- Charges
            INSERT INTO @Charges
            SELECT* FROM #Charges

            CREATE TABLE #TEMP_ACCOUNT_POST_FROM_MM(ACCOUNTID INT,ACCOUNTNAME VARCHAR(2000),COSTCENTERID INT ,BIZDIMENSIONVALUESETID INT,DETAILTYPE INT , AMOUNT NUMERIC(18,4))

             INSERT INTO #TEMP_ACCOUNT_POST_FROM_MM

            EXEC MM2ACCOUNTPOST_PREVIEW_TVP @Head, @Detail, @Charges, :issummary
";

                // :issummary becomes the integer itself, so IsSummary 1 makes the procedure's
                // fourth argument 1.
                query = query.Replace(":issummary", IsSummary.ToString());

                // After this call, #TEMP_ACCOUNT_POST_FROM_MM holds the procedure's raw output,
                // which the next query reads.
                GenericLazyLoadingFrameDAL.ExceuteQuery(query, LoginDTO, null);

                // The comma joins with WHERE conditions act as inner joins. A row appears only if
                // its COSTCENTERID exists in MCOSTCENTER, its BIZDIMENSIONVALUESETID exists in
                // MBIZDIMENSIONVALUESET and all of V1 to V5 resolve in MBIZDIMENSIONVALUE. A row
                // that misses any of these, or has a null in any of them, is dropped from the
                // preview. L1 to L5 are five aliases of the same table, one per dimension slot.
                query = @"
                SELECT A.ACCOUNTID,
                A.ACCOUNTNAME,
                A.COSTCENTERID,
                B.COSTCENTERNAME,
                A.BIZDIMENSIONVALUESETID,

                L1.BIZDIMENSIONTYPEID AS L1ID,
                L1.BIZDIMENSIONVALUECODE AS L1CODE,
                L1.BIZDIMENSIONVALUENAME AS L1NAME,


                L2.BIZDIMENSIONTYPEID AS L2ID,
                L2.BIZDIMENSIONVALUECODE AS L2CODE,
                L2.BIZDIMENSIONVALUENAME AS L2NAME,


                L3.BIZDIMENSIONTYPEID AS L3ID,
                L3.BIZDIMENSIONVALUECODE AS L3CODE,
                L3.BIZDIMENSIONVALUENAME AS L3NAME,


                L4.BIZDIMENSIONTYPEID AS L4ID,
                L4.BIZDIMENSIONVALUECODE AS L4CODE,
                L4.BIZDIMENSIONVALUENAME AS L4NAME,


                L5.BIZDIMENSIONTYPEID AS L5ID,
                L5.BIZDIMENSIONVALUECODE AS L5CODE,
                L5.BIZDIMENSIONVALUENAME AS L5NAME,

                A.DETAILTYPE,
                A.AMOUNT

                 FROM #TEMP_ACCOUNT_POST_FROM_MM A, MCOSTCENTER B ,MBIZDIMENSIONVALUESET C,
                 MBIZDIMENSIONVALUE L1,
                 MBIZDIMENSIONVALUE L2,
                 MBIZDIMENSIONVALUE L3,
                 MBIZDIMENSIONVALUE L4,
                 MBIZDIMENSIONVALUE L5
                 WHERE 1=1
                 AND A.COSTCENTERID=B.COSTCENTERID
                 AND A.BIZDIMENSIONVALUESETID=C.BIZDIMENSIONVALUESETID
                 AND C.V1=L1.BIZDIMENSIONVALUEID
                 AND C.V2=L2.BIZDIMENSIONVALUEID
                 AND C.V3=L3.BIZDIMENSIONVALUEID
                 AND C.V4=L4.BIZDIMENSIONVALUEID
                 AND C.V5=L5.BIZDIMENSIONVALUEID";

                // Maps the enriched rows onto MMHeadToAccountPostFromFEDTO through the same DAL.
                // That shared session is what lets the query read #TEMP_ACCOUNT_POST_FROM_MM.
                MMHeadToAccountPostFromFEDTOs = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<MMHeadToAccountPostFromFEDTO>(query, LoginDTO, -1, -1, null);

                // The list is serialized before the commit, so a serialization failure still
                // reaches the catch and rolls back.
                resultQuery = CommonFunctionFrameDAL.SerializeJosn(MMHeadToAccountPostFromFEDTOs);

                // Commit runs only after the rows are read and serialized. A failure in any
                // earlier step reaches the catch instead, so the session is rolled back rather
                // than committed.
                GenericLazyLoadingFrameDAL.Commit();

                return resultQuery;
            }
            catch (Exception e)
            {
                // Null here means the DAL constructor itself failed, leaving nothing to roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                // After the rollback, the exception goes on to the caller, so no partial result is
                // returned.
                throw e;
            }
            finally
            {
                // Runs on both the return and the throw path. Clearing resultQuery here does not
                // change the returned text, which the return statement has already evaluated.
                query = "";
                resultQuery = "";
                GenericLazyLoadingFrameDAL = null;
                MMHeadToAccountPostFromFEDTOs = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}
