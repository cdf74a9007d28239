using System;

namespace Evrenia.FrameworkDAL.DTO.TableLock
{
    /// <summary>
    /// A table held by a running job, as GetListOfLockedTable lists it.
    /// </summary>
    [Serializable]
    public class TableLockDTO
    {
        public int Id { get; set; }
        public string TableName { get; set; }
        public int UserId { get; set; }
        public int OUId { get; set; }
        public DateTime LockedOn { get; set; }
    }
}
