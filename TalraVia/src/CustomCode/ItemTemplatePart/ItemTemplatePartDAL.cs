/*
 * Returns, unexecuted, a SQL DELETE for the parameter rows of one template part id; running it is
 * left to the caller.
 */
using System;

namespace TalraVia.CustomCode.ItemTemplatePart
{
	public class ItemTemplatePartDAL : IItemTemplatePartDAL
	{
		public string DeleteItemTemplatePartVsParameter(int ItemTemplatePartId)
		{
			try
			{
				string text = "";
				text = text + "Delete From MITEMTEMPLATEPARTVSPARAMETER where 1=1 and ITEMTEMPLATEPARTID='" + ItemTemplatePartId.ToString() + "'";
				return text;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
