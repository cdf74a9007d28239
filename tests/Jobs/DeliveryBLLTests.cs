/*
 * Checks saving and deleting delivery routes through Program.Run, against seeded countries 1 to 3
 * and ports 10 and 20. xUnit makes a new instance for each test, so the constructor runs before
 * every test and each one starts with an empty MDELIVERY table.
 */
using Evrenia.MM.Example;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class DeliveryBLLTests
    {
        public DeliveryBLLTests()
        {
            TestDatabase.Execute("DELETE FROM MDELIVERY");
            TestDatabase.Execute("DELETE FROM MCOUNTRY");
            TestDatabase.Execute("DELETE FROM MPORT");
            TestDatabase.Execute("INSERT INTO MCOUNTRY (COUNTRYID, COUNTRYNAME) VALUES (1, 'India'), (2, 'Germany'), (3, 'Japan')");
            TestDatabase.Execute("INSERT INTO MPORT (PORTID) VALUES (10), (20)");
        }

        [Fact]
        public void SaveInsertsTheNewRoutesAndUpdatesTheGivenOnes()
        {
            TestDatabase.Execute("INSERT INTO MDELIVERY (DELIVERYID, DELIVERYTYPE, FROMCOUNTRYID, TOCOUNTRYID, NOOFDAYS) VALUES (5, 0, 1, 2, 20)");
            // Route 5 already exists and its day count changes from 20 to 25; the entry with
            // DeliveryId 0 is new and uses ports instead of countries.
            string json = "[{\"DeliveryId\":5,\"DeliveryType\":0,\"FromCountryId\":1,\"ToCountryId\":2,\"DeliveryNoOfDays\":25},"
                + "{\"DeliveryId\":0,\"DeliveryType\":1,\"FromPortId\":10,\"ToPortId\":20,\"DeliveryModeOfDelivery\":1,\"DeliveryNoOfDays\":12}]";

            bool saved = (bool)Program.Run("DeliveryBLL", "SaveDelivery", new[] { json }, TestDatabase.Login());

            Assert.True(saved);
            // Rows are ordered by DELIVERYTYPE, and empty columns show as null: the country route
            // has no ports and the port route has no countries.
            Assert.Equal(new[] { "0 1 2 null null 25", "1 null null 10 20 12" },
                TestDatabase.Rows("SELECT DELIVERYTYPE, FROMCOUNTRYID, TOCOUNTRYID, FROMPORTID, TOPORTID, NOOFDAYS FROM MDELIVERY ORDER BY DELIVERYTYPE"));
        }

        [Fact]
        public void DeleteOfACountryRouteRemovesEveryRouteBetweenTheSameCountries()
        {
            // Routes 1 and 2 both run from country 1 to country 2 with different modes, 3 runs
            // from 1 to 3, and 4 runs the reverse way, from 2 to 1.
            TestDatabase.Execute("INSERT INTO MDELIVERY (DELIVERYID, DELIVERYTYPE, FROMCOUNTRYID, TOCOUNTRYID, MODEOFDELIVERY) VALUES "
                + "(1, 0, 1, 2, 0), (2, 0, 1, 2, 1), (3, 0, 1, 3, 0), (4, 0, 2, 1, 0)");

            bool deleted = (bool)Program.Run("DeliveryBLL", "Delete", new[] { "1" }, TestDatabase.Login());

            Assert.True(deleted);
            // Deleting route 1 also removes route 2 but keeps 3 and 4, so the match is on the same
            // from and to countries in that direction.
            Assert.Equal(new[] { "3", "4" }, TestDatabase.Rows("SELECT DELIVERYID FROM MDELIVERY ORDER BY DELIVERYID"));
        }
    }
}
