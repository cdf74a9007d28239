/*
 * Declares barcode data access: BarCodePrint takes printer and label type names plus a list of
 * BarCodeDTO and returns a bool, and LoadBarCodeData returns a string for a criteria filter and
 * login.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.BarCode;
using TalraVia.Poco;

namespace TalraVia.CustomCode.BarCode
{
    public interface IBarCodeDAL
    {
        bool BarCodePrint(string PrinterType, string LabelType, List<BarCodeDTO> BarCodeDTO, LoginDTO LoginDTO);
        string LoadBarCodeData(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}
