namespace TalraVia.DTO.MRPRun {
    /// <summary>
    /// The mrp run select list dto.
    /// </summary>
    public class MRPRunSelectListDTO {
        /// <summary>
        /// The id.
        /// </summary>
        private int id;

        /// <summary>
        /// Held as a string, so it sorts and compares as text, not by date. Any formatting is done
        /// before it is assigned.
        /// </summary>
        private string mrpdate;

        /// <summary>
        /// The run by code.
        /// </summary>
        private string runbycode;

        /// <summary>
        /// The run by name.
        /// </summary>
        private string runbyname;

        /// <summary>
        /// The runbyname date and time.
        /// </summary>
        private string runbynamedateandtime;

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }

        public string MrpDate {
            get {
                return this.mrpdate;
            }
            set {
                this.mrpdate = value;
            }
        }

        /// <summary>
        /// Gets or sets the run by code.
        /// </summary>
        public string RunByCode {
            get {
                return this.runbycode;
            }
            set {
                this.runbycode = value;
            }
        }

        /// <summary>
        /// Gets or sets the run by name.
        /// </summary>
        public string RunByName {
            get {
                return this.runbyname;
            }
            set {
                this.runbyname = value;
            }
        }

        /// <summary>
        /// Gets or sets the runbyname date and time.
        /// </summary>
        public string RunbyNameDateAndTime {
            get {
                return this.runbynamedateandtime;
            }
            set {
                this.runbynamedateandtime = value;
            }
        }
    }
}
