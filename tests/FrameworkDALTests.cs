/*
 * Tests the generic NHibernate DALs against MCOLOR and MAUTONUMBER. xUnit builds a new instance
 * for each test, so the constructor resets MCOLOR to four colours (1 RED, 2 BLUE, 3 GREEN, 4 GREY)
 * before every test. Criteria builds a single-section CriteriaDTO and Codes gives a result as its
 * codes in Id order. A GenericNhibernateFrameDAL serves single calls, while a
 * GenericNhibernateLazyLoadingFrameDAL keeps one session across calls until the test calls Commit,
 * Rollback or CloseConnection; a new DAL then reads what was kept.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.Poco;
using Xunit;
using OperationType = Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType;

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// The generic DALs against MCOLOR and MAUTONUMBER.
    /// </summary>
    public class FrameworkDALTests
    {
        /// <summary>
        /// Target of the plain SQL selects: each column is filled into the property whose name
        /// matches its alias.
        /// </summary>
        public class ColorRow
        {
            public int ColorId { get; set; }
            public string ColorCode { get; set; }
        }

        readonly LoginDTO login = TestDatabase.Login();

        public FrameworkDALTests()
        {
            TestDatabase.Execute("DELETE FROM MCOLOR");
            TestDatabase.Execute("INSERT INTO MCOLOR (COLORID, COLORCODE, COLORNAME) VALUES (1, 'RED', 'Red'), (2, 'BLUE', 'Blue'), (3, 'GREEN', 'Green'), (4, 'GREY', 'Grey')");
        }

        /// <summary>
        /// Every attribute goes into the same section, where each condition after the first is
        /// joined by its own JoinType.
        /// </summary>
        static CriteriaDTO Criteria(params AttributesCriteriaDTO[] Attributes)
        {
            CriteriaDTO criteria = new CriteriaDTO();
            criteria.SectionCriteriaList.Add(new SectionCriteriaDTO { AttributesCriteriaList = Attributes.ToList() });
            return criteria;
        }

        /// <summary>
        /// Sorting by Id keeps the assertions independent of the order the query returns.
        /// </summary>
        static string Codes(IEnumerable<Color> Colors)
        {
            return string.Join(",", Colors.OrderBy(c => c.Id).Select(c => c.Code));
        }

        #region Criteria to condition
        [Fact]
        public void CriteriaConditionsInASectionJoinByTheirJoinType()
        {
            CriteriaDTO criteria = Criteria(
                new AttributesCriteriaDTO { FieldName = "Code", FieldValue = "gre", OperationType = CriteriaDTO.OperationType.Like },
                new AttributesCriteriaDTO { FieldName = "Id", FieldValue = 2, OperationType = CriteriaDTO.OperationType.EqualTo, JoinType = CriteriaDTO.AttributeJoinOperationType.OR });

            // -1 and -1 ask for every row, with no skip and no page size.
            List<Color> colors = new GenericNhibernateFrameDAL().GetGenricCriteria<Color>(criteria, -1, -1, login);

            // Like "gre" matches GREEN and GREY despite the case; OR Id = 2 adds BLUE, and RED
            // meets neither condition.
            Assert.Equal("BLUE,GREEN,GREY", Codes(colors));
        }

        [Fact]
        public void GetConditionMatchesTheFieldToTheValue()
        {
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(login);

            IList<Color> colors = dal.GetCondition<Color>("Code", "BLUE", OperationType.Equal, login);
            // CloseConnection ends the session the lazy-loading DAL opened in its constructor.
            dal.CloseConnection();

            Assert.Equal("BLUE", Codes(colors));
        }

        [Fact]
        public void SqlCriteriaAreAddedThroughTheColumnMapWithBoundValues()
        {
            // The second listed code carries quotes and OR text; the test expects it to be bound
            // as one literal value that matches no row, so RED is the only row returned instead of
            // every row.
            CriteriaDTO criteria = Criteria(new AttributesCriteriaDTO { FieldName = "Code", FieldValue = "RED,GREY' OR '1'='1", OperationType = CriteriaDTO.OperationType.In });
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(login);

            // Each row of the column map gives the criterion's field name, a SQL type and the
            // column it stands for; the conditions are added after WHERE 1=1, and OrderBy sorts by
            // COLORID.
            List<ColorRow> rows = dal.ExceuteSelectQueryParameter<ColorRow>("SELECT COLORID AS ColorId, COLORCODE AS ColorCode FROM MCOLOR WHERE 1=1", criteria, new[,] { { "Code", "nvarchar(50)", "COLORCODE" } }, login, OrderBy: "COLORID");
            dal.CloseConnection();

            Assert.Equal(new[] { "RED" }, rows.Select(r => r.ColorCode));
        }
        #endregion

        #region Paging and count
        [Fact]
        public void SelectMapsColumnsToPropertiesByAliasWhateverTheCase()
        {
            // The alias colorcode is in lower case and must still fill ColorCode.
            List<ColorRow> rows = new GenericNhibernateFrameDAL().ExceuteSelectQuery<ColorRow>("SELECT COLORID AS ColorId, COLORCODE AS colorcode FROM MCOLOR ORDER BY COLORID", login);

            Assert.Equal(new[] { "1 RED", "2 BLUE", "3 GREEN", "4 GREY" }, rows.Select(r => r.ColorId + " " + r.ColorCode));
        }

        [Fact]
        public void FirstNumberSkipsRowsAndMaxResultTakesAPage()
        {
            IGenericFrameDAL dal = new GenericNhibernateFrameDAL();

            // First number 1 skips RED and max result 2 takes the next two rows, ids 2 and 3.
            List<ColorRow> page = dal.ExceuteSelectQuery<ColorRow>("SELECT COLORID AS ColorId FROM MCOLOR ORDER BY COLORID", login, 1, 2);
            // Here the first number 2 skips RED and BLUE and max result 1 takes a single row.
            List<Color> fields = dal.GetGenericCriteriaLoadFields<Color>("Id,Code", 2, 1, login, null);

            Assert.Equal(new[] { 2, 3 }, page.Select(r => r.ColorId));
            // With the same paging and ordered by Id, the single row is GREEN, id 3.
            Assert.Equal(new[] { 3 }, dal.GetGenericCriteriaLoadFieldsOrderBy<Color>("Id", "Id", 2, 1, login, null).Select(c => c.Id));
            Assert.Single(fields);
        }

        [Fact]
        public void GivenSqlRunsWithTheOtherDatabasesFunctionsOfTheSchema()
        {
            // ISNULL, LEN, NVL and GETDATE are not PostgreSQL functions; the test needs the schema
            // to provide them. LEN('ab  ') is 2, without the trailing spaces, and COLORNAME <>
            // 'Red' leaves RED out.
            IList rows = new GenericNhibernateFrameDAL().ExceuteSelectQuery("SELECT ISNULL(NULL, COLORCODE) || LEN('ab  ') FROM MCOLOR WHERE COLORNAME <> NVL(NULL, 'Red') AND GETDATE() IS NOT NULL ORDER BY COLORID", login, -1, -1);

            Assert.Equal(new object[] { "BLUE2", "GREEN2", "GREY2" }, rows.Cast<object>());
        }

        [Fact]
        public void MinusOneTakesAllRows()
        {
            IList rows = new GenericNhibernateFrameDAL().ExceuteSelectQuery("SELECT COLORCODE FROM MCOLOR ORDER BY COLORID", login, -1, -1);

            Assert.Equal(new object[] { "RED", "BLUE", "GREEN", "GREY" }, rows.Cast<object>());
        }

        [Fact]
        public void TotalCountCountsTheRowsOfASelect()
        {
            IGenericFrameDAL dal = new GenericNhibernateFrameDAL();

            // With false the rows of the select are counted, ORDER BY included: GREEN and GREY
            // match G%, so 2.
            Assert.Equal(2, dal.TotalCountSql("SELECT COLORID, COLORCODE FROM MCOLOR WHERE COLORCODE LIKE 'G%' ORDER BY COLORID", login, false));
            Assert.Equal(4, dal.TotalCount("select color.Id, color.Code from Color color", login));
            Assert.Equal(4, dal.GetGenericCriteriaLoadRecordsCount<Color>("Id", login, null));
        }

        [Fact]
        public void TotalCountOfAnAggregateSelectIsItsValue()
        {
            IGenericFrameDAL dal = new GenericNhibernateFrameDAL();

            // With true the select's own value is the count: three ids above 1, and the largest id
            // 4 plus 1 gives 5.
            Assert.Equal(3, dal.TotalCountSql("SELECT COUNT(*) FROM MCOLOR WHERE COLORID > 1", login, true));
            Assert.Equal(5, dal.TotalCountSql("select max (COLORID)+1 from MCOLOR", login, true));
            Assert.Equal(4, dal.TotalCount("select count(*) from Color", login));
        }

        [Fact]
        public void HqlWithAliasesFillsTheTypeByName()
        {
            // First number 3 skips three rows and max result -1 takes the rest, so only 4 GREY.
            List<ColorRow> rows = new GenericNhibernateFrameDAL().GetDistinctFieldsFromEachTableQuery<ColorRow>("select color.Id as ColorId, color.Code as ColorCode from Color color order by color.Id", login, 3, -1);

            Assert.Equal(new[] { "4 GREY" }, rows.Select(r => r.ColorId + " " + r.ColorCode));
        }
        #endregion

        #region Commit and rollback
        [Fact]
        public void CommitKeepsTheWorkOfTheSessionAndItsSql()
        {
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(login, false, false);

            dal.Save(new Color { Id = 5, Code = "PINK", Name = "Pink" }, login);
            dal.ExceuteQuery("UPDATE MCOLOR SET COLORNAME = 'Rose' WHERE COLORID = 5", login);
            // The plain SQL count already sees the saved colour 5 before Commit, since it runs in
            // the same session as the save.
            Assert.Equal(5, dal.TotalCountSql("SELECT COLORID FROM MCOLOR", login));
            dal.Commit();

            // A new DAL reads Rose only because Commit kept both the save and the SQL update.
            Assert.Equal("Rose", new GenericNhibernateFrameDAL().Get<Color>(5, login).Name);
        }

        [Fact]
        public void RollbackUndoesSavesUpdatesAndDeletes()
        {
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(login);

            dal.Save(new Color { Id = 6, Code = "TEAL" }, login);
            Color red = dal.Get<Color>(1, login);
            red.Name = "Changed";
            dal.SaveOrUpdateGeneric(red, login);
            dal.Delete<Color>(2, login);
            dal.ExceuteUpdateHqlQuery("update Color set Name = 'All' where Id = 3", login);
            // A single Rollback must undo all four changes: the save of 6, the update of 1, the
            // delete of 2 and the HQL update of 3.
            dal.Rollback();

            // Null criteria with -1 and -1 read every colour.
            List<Color> colors = new GenericNhibernateFrameDAL().GetGenricCriteria<Color>(null, -1, -1, login);
            Assert.Equal("RED,BLUE,GREEN,GREY", Codes(colors));
            Assert.Equal("Red", colors.First(c => c.Id == 1).Name);
        }

        [Fact]
        public void SaveOrUpdateOfADetachedCopyUpdatesTheRow()
        {
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(login);

            // Loading colour 4 first puts an instance with that id in the session, so the next
            // call gets a second, detached object with the same id.
            dal.Get<Color>(4, login);
            dal.SaveOrUpdate(new Color { Id = 4, Code = "GREY", Name = "Ash" }, login);
            dal.Commit();

            Assert.Equal("Ash", new GenericNhibernateFrameDAL().Get<Color>(4, login).Name);
        }
        #endregion

        #region Auto-numbers
        [Fact]
        public void GetNumberReservesConsecutiveBlocksPerKey()
        {
            // Clearing both keys lets each start again from 1.
            TestDatabase.Execute("DELETE FROM MAUTONUMBER WHERE KEYNAME IN ('COLOR', 'AUTONUMBERTEST')");
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(login);

            int first = dal.GetNumber(5, "COLOR", login).StartNumber;
            // The key is matched without regard to case: COLOR reserved 1 to 5, so color starts at
            // 6 and reserves 6 and 7.
            int second = dal.GetNumber(2, "color", login).StartNumber;
            int other = dal.GetNumber(1, "AUTONUMBERTEST", login).StartNumber;
            // The Rollback does not return the numbers: the next COLOR block starts at 8 (6 + 2),
            // so a reservation is kept even when the work that asked for it is rolled back.
            dal.Rollback();

            Assert.Equal(new[] { 1, 6, 1 }, new[] { first, second, other });
            Assert.Equal(8, new GenericNhibernateLazyLoadingFrameDAL(login).GetNumber(1, "COLOR", login).StartNumber);
        }
        #endregion
    }
}
