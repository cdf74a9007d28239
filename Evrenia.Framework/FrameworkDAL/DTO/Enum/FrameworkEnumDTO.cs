using System;

namespace Evrenia.FrameworkDAL.DTO.Enum
{
    /// <summary>
    /// The framework's enumerations, each stored as a byte in its record.
    /// </summary>
    [Serializable]
    public class FrameworkEnumDTO
    {
        /// <summary>
        /// How a formula gives its value: by its expression or by a named database function.
        /// </summary>
        public enum FormulaType : byte
        {
            Expression = 0,
            Function = 1
        }

        /// <summary>
        /// The type of the value a formula gives; the data size is its length or precision.
        /// </summary>
        public enum FormulaDataType : byte
        {
            Number = 0,
            Text = 1,
            Date = 2
        }

        /// <summary>
        /// Whether a call that returns a response object did its work.
        /// </summary>
        public enum ResponseStatus : byte
        {
            Success = 0,
            Failure = 1
        }

        /// <summary>
        /// How much a log line matters.
        /// </summary>
        public enum LogLevel : byte
        {
            DEBUG = 0, Debug = DEBUG, Debugging = DEBUG, DebugLevel5 = DEBUG, Trace = DEBUG, Verbose = DEBUG, TimeWatch = DEBUG, L1 = DEBUG,
            ERROR = 1, Error = ERROR, ErrorLevel1 = ERROR, BLLError = ERROR, EXCEPTION = ERROR, HIGH = ERROR,
            INFO = 2, Info = INFO, Information = INFO, INFORMATION = INFO, Informational = INFO, BLLInfo = INFO, OperationalMessage = INFO, L3 = INFO, LOW = INFO,
            WARN = 3, Warn = WARN, Warning = WARN,
            FATAL = 4, Fatal = FATAL, Emergency = FATAL
        }

        /// <summary>
        /// What a call does: EQUALTO compares as CommonCriteria.OperationType.Equal (0); the
        /// others are the operations a user right or a back-date setting is checked for.
        /// </summary>
        public enum OperationType
        {
            EQUALTO = 0,
            View = 10, READ = View, Get = View,
            Add = 11,
            Edit = 12,
            Delete = 13, DELETE = Delete, OperationDelete = Delete, DeleteOperation = Delete
        }

        public enum YesNo : byte
        {
            No = 0,
            Yes = 1
        }

        /// <summary>The status of a document.</summary>
        public enum Status : byte
        {
            SAVED = 0
        }

        /// <summary>How a document line moves stock.</summary>
        public enum StockPostType : byte
        {
            INWARD = 1,
            OUTWARD = 2,
            WORKINPROCESS = 3
        }

        /// <summary>The kind of event a log or mail is about.</summary>
        public enum EventType
        {
            IMPORT = 1
        }

        /// <summary>The form an event or mail comes from.</summary>
        public enum FormDTO
        {
            Costing = 1
        }

        /// <summary>File download events.</summary>
        public enum FU7DEnum
        {
            Download_Completed = 1
        }

        /// <summary>Framework-wide enumerations.</summary>
        public class FrameworkEnum
        {
            public enum BomOrRouting { BOM = 0, Routing = 1 }
            public enum TimeUOM { Seconds = 0, Minutes = 1, Hours = 2, Days = 3, Weeks = 4 }
            public enum GENERATIONMECHANISM { Manual = 0, Auto = 1 }
            public enum DataState { ActiveVersion = 0 }
            public enum ObjectLinkType { NotLinked = 0 }
        }

        /// <summary>Admin enumerations.</summary>
        public class AdminEnums
        {
            /// <summary>Business transaction class ids (MBIZTRANSACTIONCLASS).</summary>
            public enum BIZTransactionClassAdminEnum
            {
                MakeOrder = -1399999916,
                AllocateStock = -1399999830
            }
        }

        /// <summary>Material management enumerations.</summary>
        public class MMEnums
        {
            /// <summary>Scheduling direction: backward from the end date.</summary>
            public const int BackWard = 1;
            public enum IndentRelease { NotReleased = 0, ReadyForRelease = 1 }
            public enum IndentNature { WorkOrder = 1 }
            public enum MRPType { Engineering = 0, ShopFloor = 1, WorkPackages = 2, Tools = 3, PackingUnit = 4, DailyConsumption = 5 }
            public enum ReleaseTypeMMEnum { MakeInternal = 0, MakeExternal = 1, MakeSubcontract = 2, NestingWorkOrder = 3 }
            public enum MMHeadObjects { Indent = Constant.EntityConstant.ObjectIndent }
            public enum MaterialType { ACT = 0 }
            public enum MRPActionStatus { NotPlanned = 0, Move = 1 }
            public enum MMEnum { WorkOrderNo = 1, WorkOrderDetailNo = 2 }
        }
    }
}
