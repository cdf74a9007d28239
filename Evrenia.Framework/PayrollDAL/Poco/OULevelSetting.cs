using System;
using Evrenia.AdminDAL.Poco;

namespace Evrenia.PayrollDAL.Poco
{
    /// <summary>
    /// Settings of an OU (MOULEVELSETTING), keyed by the OU: the OU it delivers to.
    /// </summary>
    [Serializable]
    public class OULevelSetting
    {
        #region "Class Variables"

        private int id;
        private OrganizationUnit deliveryou;
        private int activitybiztransactionid;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual OrganizationUnit DeliveryOu { get { return deliveryou; } set { this.deliveryou = value; } }
        public virtual int ActivityBiztransactionId { get { return activitybiztransactionid; } set { this.activitybiztransactionid = value; } }

        #endregion
    }
}
