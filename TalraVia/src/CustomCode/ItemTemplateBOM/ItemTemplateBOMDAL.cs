/*
 * Returns, unexecuted, SQL text deleting a template BOM's detail parameters, then its details; the
 * caller must run it.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.ItemTemplateBOM
{
	public class ItemTemplateBOMDAL : IItemTemplateBOMDAL
	{
		public string DeleteItemTemplateBOM(int ItemTemplateBOMId, LoginDTO LoginDTO)
		{
			try
			{
				string text = "";
				// Runs first because its subquery finds parameters through detail rows the next
				// statement deletes.
				text += "DELETE FROM MITEMTEMPLATEBOMDETAILPARAMETER WHERE ITEMTEMPLATEBOMDETAILID IN (SELECT DISTINCT ITEMTEMPLATEBOMDETAILID FROM MITEMTEMPLATEBOMDETAIL WHERE ITEMTEMPLATEBOMID=" + ItemTemplateBOMId.ToString() + ")";
				return text + "DELETE FROM MITEMTEMPLATEBOMDETAIL WHERE ITEMTEMPLATEBOMID=" + ItemTemplateBOMId.ToString();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
