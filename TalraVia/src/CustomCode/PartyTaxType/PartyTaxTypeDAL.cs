/*
 * Returns the SQL text that deletes all MPARTYTAXTYPEDETAIL rows of one party tax type; nothing
 * here opens a session or runs the statement.
 */
using System;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia;

namespace TalraVia.CustomCode.PartyTaxType
{
    public class PartyTaxTypeDAL : IPartyTaxTypeDAL
    {
        public string DeletePartyTaxTypeDetail(int PartyTaxTypeId)
        {
            try
            {
                string SqlStatement;
                // The int id becomes a quoted literal; for example, 12 gives PARTYTAXTYPEID='12'.
                SqlStatement = "Delete From MPARTYTAXTYPEDETAIL where 1=1 and PARTYTAXTYPEID='" + PartyTaxTypeId.ToString() + "'";

                return SqlStatement;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
    }
}
