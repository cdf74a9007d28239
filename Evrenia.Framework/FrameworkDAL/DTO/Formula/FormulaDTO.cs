using System;

namespace Evrenia.FrameworkDAL.DTO.Formula
{
    /// <summary>
    /// A formula: its name and the expression it evaluates.
    /// </summary>
    [Serializable]
    public class FormulaDTO
    {
        public int FormulaId { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string FormulaExpression { get; set; }
    }
}
