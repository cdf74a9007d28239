/*
 * A pick-list entry for a sizing production, holding its id, production date, production number
 * and beam sticker number. As a struct, an unset value has Id 0, null strings and
 * DateTime.MinValue as its date.
 */
using System;

namespace TalraVia.DTO.SizingProduction
{
    public struct SizingProductionPicklistDTO
    {
        int id;
        DateTime productiondate;
        string productionnumber;
        string beamstickernumber;

        
        public int Id { get { return id; } set { id = value; } }
        public DateTime ProductionDate { get { return productiondate; } set { productiondate = value; } }
        public string ProductionNumber { get { return productionnumber; } set { productionnumber = value; } }
        public string BeamStickerNumber { get { return beamstickernumber; } set { beamstickernumber = value; } }
    }
}
