/*
 * Calls CommonFunctionFrameDAL directly, with no database, through three of its helpers: replacing
 * named parameters in SQL text, converting a POCO to a DTO and back, and converting between
 * DateTime and Unix epoch values.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Color;
using TalraVia.Poco;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CommonFunctionTests
    {
        readonly ICommonFunctionFrameDAL common = new CommonFunctionFrameDAL();

        [Fact]
        public void NamedParametersAreReplacedAsTextEverywhereInOrderAndByWholeName()
        {
            // The SQL holds both :ouid and :ouids, an upper-case :OUID, a parameter already inside
            // quotes and a ::text cast after :code.
            string sql = "select * from T where OUID=:ouid and ID in (:ouids) and D>=':fromdate' and X in (select Y from Z where OUID=:OUID) and C=:code::text";

            string result = common.ChangedByNamedParam(sql, new[] { "ouid", "ouids", "fromdate", "code" }, new object[] { 5, "1,2", "2024/03/05", "'A'" });

            // Both :ouid and :OUID become 5, so the name is matched without regard to case; :ouids
            // becomes 1,2 rather than 5 followed by s, so a name is replaced only as a whole; the
            // quotes around '2024/03/05' come from the SQL, those of 'A' from the value, and
            // ::text stays as it was.
            Assert.Equal("select * from T where OUID=5 and ID in (1,2) and D>='2024/03/05' and X in (select Y from Z where OUID=5) and C='A'::text", result);
        }

        [Fact]
        public void PocoToDTOUsesClassAndReferenceNamesAndBackGivesReferencesById()
        {
            Color red = new Color { Id = 5, Code = "RED", Name = "Red" };
            Color pink = new Color { Id = 7, Code = "PNK", Name = "Pink", FirstColor = red, DyeingRate = 1.5 };

            ColorDTO dto = common.GenericConversionPocoToDTo<ColorDTO>(pink);
            Color back = common.GenericConversionDToToPoco<Color>(dto);

            // DTO properties carry the class name (ColorId, ColorCode) and a reference is
            // flattened into FirstColorId, FirstColorCode and FirstColorName.
            Assert.Equal("7 PNK Pink 1.5 5 RED Red", dto.ColorId + " " + dto.ColorCode + " " + dto.ColorName + " " + dto.ColorDyeingRate + " " + dto.FirstColorId + " " + dto.FirstColorCode + " " + dto.FirstColorName);
            Assert.Equal("7 PNK 5", back.Id + " " + back.Code + " " + back.FirstColor.Id);
            // The DTO holds no second colour, so the converted POCO leaves that reference null.
            Assert.Null(back.SecondColor);
        }

        [Fact]
        public void EpochIsReadAsMillisecondsOrSecondsFrom1970Utc()
        {
            DateTime day = new DateTime(2024, 3, 5);

            // 2024-03-05 00:00 UTC is 1704067200 (the start of 2024) plus 64 days of 86400
            // seconds, that is 1709596800 seconds, or 1709596800000 milliseconds.
            Assert.Equal(1709596800000L, common.ToEpoch(day));
            Assert.Equal(day, common.FromEpoch(1709596800000L));
            // FromEpoch gives the same day for the value in seconds and for the value in
            // milliseconds.
            Assert.Equal(day, common.FromEpoch(1709596800L));
        }
    }
}
