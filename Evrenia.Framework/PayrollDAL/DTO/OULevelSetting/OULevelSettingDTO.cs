namespace Evrenia.PayrollDAL.DTO.OULevelSetting
{
    /// <summary>
    /// Settings of an OU: the OU it delivers to, the business transaction of its activities and its next pack excise serial number.
    /// </summary>
    public class OULevelSettingDTO
    {
        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        int deliveryouid;
        public int DeliveryOuId
        {
            get { return deliveryouid; }
            set { deliveryouid = value; }
        }

        int activitybiztransactionid;
        public int ActivityBiztransactionId
        {
            get { return activitybiztransactionid; }
            set { activitybiztransactionid = value; }
        }

        int oulevelsettingpackexciseslno;
        public int OULevelSettingPackExciseSlNo
        {
            get { return oulevelsettingpackexciseslno; }
            set { oulevelsettingpackexciseslno = value; }
        }
    }
}
