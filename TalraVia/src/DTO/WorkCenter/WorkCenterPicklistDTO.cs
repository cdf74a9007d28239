namespace TalraVia.DTO.WorkCenter
{
    /// <summary>
    /// Represents the picklist information for WorkCenter.
    /// </summary>
    public struct WorkCenterPicklistDTO
    {
        #region Public Properties 

        /// <summary>
        /// Gets or sets the code for Id.
        /// </summary>
        public int Id { get; set; }
    
        /// <summary>
        /// Gets or sets the code for Code.
        /// </summary>
        public string Code { get; set; }
    
        /// <summary>
        /// Gets or sets the code for Name.
        /// </summary>
        public string Name { get; set; }
            
        #endregion Public Properties 
    }
}
