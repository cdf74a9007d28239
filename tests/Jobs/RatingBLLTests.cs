/*
 * Tests RatingBLL through Program.Run against the MRATING header table and its MRATINGDETAIL slab
 * rows. It covers saving a new rating with two slabs, deleting by id, and reading by rating type,
 * where the JSON result is decoded back into a RatingDTO list.
 */
using System.Collections.Generic;
using System.Linq;
using Evrenia.MM.Example;
using Newtonsoft.Json;
using TalraVia.DTO.Rating;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class RatingBLLTests
    {
        private static void Clear()
        {
            // Slab rows are removed before their headers, so no detail is left pointing at a
            // removed rating.
            TestDatabase.Execute("DELETE FROM MRATINGDETAIL");
            TestDatabase.Execute("DELETE FROM MRATING");
        }

        [Fact]
        public void SaveRatingInsertsTheRatingWithItsSlabs()
        {
            Clear();
            string rating = "{\"RatingId\":0,\"RatingType\":3,\"RatingDetailArray\":[{\"RatingDetailSlNo\":1,\"RatingDetailSlabFrom\":0,\"RatingDetailSlabTo\":50,\"RatingDetailGrade\":\"B\"},{\"RatingDetailSlNo\":2,\"RatingDetailSlabFrom\":50,\"RatingDetailSlabTo\":100,\"RatingDetailGrade\":\"A\"}]}";

            // RatingId 0 in the JSON makes this an insert; the new id comes back boxed as an int
            // and keys both checks below.
            int id = (int)Program.Run("RatingBLL", "SaveRating", new[] { rating }, TestDatabase.Login());

            Assert.Equal("3", TestDatabase.Scalar("SELECT RATINGTYPE::text FROM MRATING WHERE RATINGID = $1", id));
            // Sorted by SLNO: slab 1 runs from 0 to 50 with grade B, slab 2 from 50 to 100 with
            // grade A. The float8 casts print whole numbers without decimals.
            Assert.Equal(new[] { "B 0-50", "A 50-100" }, TestDatabase.Rows("SELECT GRADE || ' ' || SLABFROM::float8 || '-' || SLABTO::float8 FROM MRATINGDETAIL WHERE RATINGID = $1 ORDER BY SLNO", id));
        }

        [Fact]
        public void DeleteRatingRemovesTheRatingAndItsSlabs()
        {
            Clear();
            TestDatabase.Execute("INSERT INTO MRATING (RATINGID, RATINGTYPE) VALUES (1, 0), (2, 0)");
            TestDatabase.Execute("INSERT INTO MRATINGDETAIL (RATINGDETAILID, RATINGID, SLNO, GRADE) VALUES (11, 1, 1, 'A'), (21, 2, 1, 'B')");

            Program.Run("RatingBLL", "DeleteRating", new[] { "1" }, TestDatabase.Login());

            // Exactly one element is expected, so any row still left for rating 1 adds a second
            // one, and rating 2 with its slab must stay.
            Assert.Equal(new[] { "2 B" }, TestDatabase.Rows("SELECT R.RATINGID || ' ' || D.GRADE FROM MRATING R LEFT JOIN MRATINGDETAIL D ON D.RATINGID = R.RATINGID"));
        }

        [Fact]
        public void GetRatingGivesOnlyTheRatingsOfTheType()
        {
            Clear();
            TestDatabase.Execute("INSERT INTO MRATING (RATINGID, RATINGTYPE) VALUES (1, 1), (2, 2), (3, 1)");
            TestDatabase.Execute("INSERT INTO MRATINGDETAIL (RATINGDETAILID, RATINGID, SLNO, POINT, GRADE) VALUES (11, 1, 1, 5, 'A'), (21, 2, 1, 7, 'B')");

            string json = (string)Program.Run("RatingBLL", "GetRating", new[] { "1" }, TestDatabase.Login());

            List<RatingDTO> ratings = JsonConvert.DeserializeObject<List<RatingDTO>>(json);
            // Type 1 matches only ratings 1 and 3. Rating 3 has no slab, so its count is 0 and its
            // joined grades are empty, giving "3 0 ". Rating 1 gives grade A with point 5. Sorting
            // by id keeps the check independent of the returned order.
            Assert.Equal(new[] { "1 1 A5", "3 0 " }, ratings.OrderBy(r => r.RatingId).Select(r => r.RatingId + " " + r.RatingDetailArray.Count + " " + string.Join(",", r.RatingDetailArray.Select(d => d.RatingDetailGrade + d.RatingDetailPoint))));
        }
    }
}
