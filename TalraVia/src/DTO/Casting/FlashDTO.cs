/*
 * Holds, under a name, the counts and weights for pattern moulding and pouring: a per-pattern
 * weight, required, moulded, poured and balance counts as Int32, matching weights as decimal, and
 * a Type value. Every field is stored on its own and no balance or weight is computed from the
 * others, so a caller that changes Required or AlreadyMoulded must also set the balances and
 * weights.
 */
using System;






namespace TalraVia.DTO.Casting

{
    public class FlashDTO

    {

        private String name;

        public String Name

        {

            get { return this.name; }

            set { this.name = value; }

        }

        private decimal perpatternweight;

        public decimal PerPatternWeight

        {

            get { return this.perpatternweight; }

            set { this.perpatternweight = value; }

        }

        private Int32 required;

        public Int32 Required

        {

            get { return this.required; }

            set { this.required = value; }

        }

        private Int32 alreadymoulded;

        public Int32 AlreadyMoulded

        {

            get { return this.alreadymoulded; }

            set { this.alreadymoulded = value; }

        }

        /// <summary>
        /// Stored, not derived: with Required 10 and AlreadyMoulded 4, this stays at whatever was
        /// assigned rather than 6 until a caller sets it.
        /// </summary>
        private Int32 balancetomould;

        public Int32 BalancetoMould

        {

            get { return this.balancetomould; }

            set { this.balancetomould = value; }

        }

        private Int32 alreadypoured;

        public Int32 AlreadyPoured

        {

            get { return this.alreadypoured; }

            set { this.alreadypoured = value; }

        }

        private Int32 readytopour;

        public Int32 ReadyToPour

        {

            get { return this.readytopour; }

            set { this.readytopour = value; }

        }

        private Int32 balancetopour;

        public Int32 BalancetoPour

        {

            get { return this.balancetopour; }

            set { this.balancetopour = value; }

        }

        /// <summary>
        /// Weights are decimal while counts are Int32, so multiplying a count by PerPatternWeight
        /// gives a decimal with no cast needed; for 4 and 2.5 the result is 10.0.
        /// </summary>
        private decimal requiredweight;

        public decimal RequiredWeight

        {

            get { return this.requiredweight; }

            set { this.requiredweight = value; }

        }

        private decimal alreadymouldedweight;

        public decimal AlreadyMouldedWeight

        {

            get { return this.alreadymouldedweight; }

            set { this.alreadymouldedweight = value; }

        }

        private decimal balancemouldedweight;

        public decimal BalanceMouldedWeight

        {

            get { return this.balancemouldedweight; }

            set { this.balancemouldedweight = value; }

        }

        private decimal alreadypouredweight;

        public decimal AlreadyPouredWeight

        {

            get { return this.alreadypouredweight; }

            set { this.alreadypouredweight = value; }

        }

        private decimal balancetopourweight;

        public decimal BalancetoPourWeight

        {

            get { return this.balancetopourweight; }

            set { this.balancetopourweight = value; }

        }

        /// <summary>
        /// Any Int32 is accepted; this type gives no meaning to particular values.
        /// </summary>
        private Int32 type;

        public Int32 Type

        {

            get { return this.type; }

            set { this.type = value; }

        }

    }

}
