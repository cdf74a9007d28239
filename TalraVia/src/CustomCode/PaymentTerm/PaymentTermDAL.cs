/*
 * Builds, without running it, a SQL statement that deletes every payment-term detail row belonging
 * to one payment term id.
 */
using System;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.PaymentTerm
{
	public class PaymentTermDAL : IPaymentTermDAL
	{
		public string DeletePaymentTermDetail(int PaymentTermId)
		{

			try
			{
				return "Delete From MPAYMENTTERMDETAIL where 1=1 and PAYMENTTERMID='" + PaymentTermId.ToString() + "'";
			}
			catch (Exception ex)
			{
				throw ex;
			}

		}
	}
}
