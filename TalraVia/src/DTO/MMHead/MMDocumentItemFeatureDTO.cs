/*
 * Carries one feature row as four values that can each be set on their own, with no validation, so
 * an unset id reads as 0 and an unset description as null.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMDocumentItemFeatureDTO
    {
        private int itemfeatureid;
        public int ItemFeatureId
        {
            get { return itemfeatureid; }
            set { itemfeatureid = value; }
        }

        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        /// <summary>
        /// Int16 holds -32768 to 32767, so an unchecked cast such as (short)40000 wraps to -25536.
        /// </summary>
        private Int16 itemfeatureslno;
        public Int16 ItemFeatureSlno
        {
            get { return itemfeatureslno; }
            set { itemfeatureslno = value; }
        }

        private string itemfeaturefeaturedescription;
        public string ItemFeatureFeatureDescription
        {
            get { return itemfeaturefeaturedescription; }
            set { itemfeaturefeaturedescription = value; }
        }
    }
}
