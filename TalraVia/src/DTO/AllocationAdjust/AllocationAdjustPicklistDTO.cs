/*
 * Holds one pick-list entry for an allocation adjustment: its id, number and date. Because it is a
 * struct, assigning, passing or returning it copies the whole value, so setting a property changes
 * only that copy. default(AllocationAdjustPicklistDTO) gives 0, null and DateTime.MinValue.
 */
using System;

namespace TalraVia.DTO.AllocationAdjust
{
    public struct AllocationAdjustPicklistDTO
    {
        /// <summary>
        /// AllocationAdjustPicklistId
        /// </summary>
        private int allocationadjustpicklistid;
        /// <summary>
        /// AllocationAdjustPicklistAdjustNumber
        /// </summary>
        private string allocationadjustpicklistadjustnumber;
        /// <summary>
        /// AllocationAdjustPicklistAdjustDate
        /// </summary>
        private DateTime allocationadjustpicklistadjustdate;

        /// <summary>
        /// AllocationAdjustPicklistId
        /// </summary>
        public int AllocationAdjustPicklistId
        {
            get
            {
                return allocationadjustpicklistid;
            }
            // Setting a property on an element read through a List indexer does not compile,
            // because the indexer returns a copy. Copy the element out, change it, and assign it
            // back.
            set
            {
                allocationadjustpicklistid = value;
            }
        }
        /// <summary>
        /// AllocationAdjustPicklistAdjustNumber
        /// </summary>
        public string AllocationAdjustPicklistAdjustNumber
        {
            get
            {
                return allocationadjustpicklistadjustnumber;
            }
            set
            {
                allocationadjustpicklistadjustnumber = value;
            }
        }
        /// <summary>
        /// AllocationAdjustPicklistAdjustDate
        /// </summary>
        public DateTime AllocationAdjustPicklistAdjustDate
        {
            get
            {
                return allocationadjustpicklistadjustdate;
            }
            // Stores the date as given, Kind included.
            set
            {
                allocationadjustpicklistadjustdate = value;
            }
        }
    }
}
