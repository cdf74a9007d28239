/*
 * Pairs a lot id with three strings, KRM, ProductCode and DGSetSlNo, all plain get/set properties
 * that start at 0 or null.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace TalraVia.DTO.Lot
{
    /// <summary>
    /// The three string properties match those of StoreProductionLotDetailDTO by name and type, so
    /// values can be copied across property by property, matched by name.
    /// </summary>
    public class LotInfoDTO
    {
        private int lotid;
        private string krm;
        private string productcode;
        private string dgsetslno;

        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }

        public string KRM
        {
            get
            {
                return krm;
            }
            set
            {
                krm = value;
            }
        }

        public string ProductCode
        {
            get
            {
                return productcode;
            }
            set
            {
                productcode = value;
            }
        }

        public string DGSetSlNo
        {
            get
            {
                return dgsetslno;
            }
            set
            {
                dgsetslno = value;
            }
        }
    }
}
