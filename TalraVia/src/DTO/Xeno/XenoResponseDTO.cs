/*
 * Models a response holding a status flag, message, result text, numeric code and a nested
 * XenoData record of one customer's profile, visits, returns, points, opt-ins, contact and social
 * details. All members are auto-properties named in lower case with underscores or in mixed case,
 * so any name-based mapping must use those exact names.
 */
using Omu.ValueInjecter;
using System;

namespace TalraVia.DTO.Xeno
{
    public class XenoResponseDTO
    {
        public bool status { get; set; }
        public string message { get; set; }
        public string result { get; set; }
        public int code { get; set; }
        /// <summary>
        /// data is a class reference, so it stays null when never assigned; check it before reading
        /// its members.
        /// </summary>
        public XenoData data { get; set; }
    }

    public class XenoData
    {
        public int id { get; set; }
        /// <summary>
        /// Counts and flags use int, while amounts such as return_amount, current_points and
        /// total_spend use double, so those values can carry binary rounding.
        /// </summary>
        public int numer_of_visits { get; set; }
        public int return_orders { get; set; }
        public double return_amount { get; set; }
        public double current_points { get; set; }
        /// <summary>
        /// opt_in and emailOptIn are ints while whatsApp_opt_in and has_liked_on_facebook are
        /// strings, so each opt-in must be tested in its own type.
        /// </summary>
        public int opt_in { get; set; }
        public int emailOptIn { get; set; }
        public string whatsApp_opt_in { get; set; }
        public string has_liked_on_facebook { get; set; }
        public int joined_via_business { get; set; }
        public int is_active { get; set; }
        /// <summary>
        /// updated_on, created_on, birthday and anniversary are non-nullable DateTime, so a value
        /// never assigned reads as default(DateTime), the same as DateTime.MinValue.
        /// </summary>
        public DateTime updated_on { get; set; }
        public DateTime created_on { get; set; }
        public string join_channel { get; set; }
        public double total_spend { get; set; }
        public int lastLocation { get; set; }
        public int lastEvent { get; set; }
        public int loyalty_status { get; set; }
        public int earn_points { get; set; }
        public int burn_points { get; set; }
        public string pincode { get; set; }
        public int firstEvent { get; set; }
        public string customer_name { get; set; }
        public string customer_email { get; set; }
        public int usecaseId { get; set; }
        public string email_status { get; set; }
        public int profile_completed { get; set; }
        public string gender { get; set; }
        public string phone { get; set; }
        public DateTime birthday { get; set; }
        public string address { get; set; }
        public string photo_url { get; set; }
        public DateTime anniversary { get; set; }
        public string facebook_id { get; set; }
        public string facebook_access_token { get; set; }
        public string facebook_data { get; set; }
        public string fcm_token { get; set; }
        public string device { get; set; }
        public string joined_at { get; set; }
        public string joined_at_type { get; set; }
        public string referral_code { get; set; }
        public string country { get; set; }
        public string city { get; set; }
        public string nationality { get; set; }
        public string state { get; set; }
        public string language { get; set; }
        public bool updated { get; set; }
    }
}
