using System;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.AdminDAL.Constant
{
    /// <summary>
    /// Entity and transaction-class ids the BLL names.
    /// </summary>
    public static class EntityClassTypes
    {
        /// <summary>
        /// Entity type ids of the transactions, as the event log and allocations record them.
        /// </summary>
        public static class DevadminTransaction
        {
            /// <summary>The indent (work order).</summary>
            public const int IND = EntityConstant.ObjectIndent;
        }

        /// <summary>
        /// Transaction classes with a meaning of their own.
        /// </summary>
        public static class BIZTransactionTypeClassType
        {
            /// <summary>
            /// The class of work orders for rejected material, which may carry no planned quantity.
            /// Each installation names its class in CommonConfig "RejectedWorkOrderClassId"; 0 when
            /// none is set, which no class has.
            /// </summary>
            public static readonly int Rejected = ReadClassId("RejectedWorkOrderClassId");

            static int ReadClassId(string Key)
            {
                int Id;
                return int.TryParse(new CommonFunctionFrameDAL().ReadValueFromCommonConfig(Key), out Id) ? Id : 0;
            }
        }
    }

    /// <summary>
    /// Nature of an indent (IndentIndentNatureType), as Gb4EnumDTO.IndentNature numbers it.
    /// </summary>
    public enum IndentNatureType
    {
        General = 0,
        InHouseProduction = 1,
        JobWork = 2,
        JobOrder = 3
    }
}
