/*
 * Holds a machine type's id, code and name with capacity figures and a count, as a compact set of
 * mutable properties with no logic. Capacity, min, max and lot-per-day are doubles; the count is a
 * long, so it is not limited to int's 2147483647.
 */
namespace TalraVia.DTO.Machine
{
    public class MachineDetailDTO
    {
        int machinetypeid;
        string machinetypecode;
        string machinetypename;
        /// <summary>
        /// The three capacity values are stored independently; setting one never adjusts the
        /// others.
        /// </summary>
        double machinecapacity;
        double machinemincapacity;
        double machinemaxcapacity;
        double machinelotperday;
        /// <summary>
        /// The long count starts at 0; assigning it to an int needs an explicit cast, and such a
        /// cast truncates values above 2147483647.
        /// </summary>
        long machinenoofmachines;        

        #region properties

        public int MachineTypeId
        {
            get
            {
                return machinetypeid;
            }
            set
            {
                machinetypeid = value;
            }
        }

        public string MachineTypeCode
        {
            get
            {
                return machinetypecode;
            }
            set
            {
                machinetypecode = value;
            }
        }

        public string MachineTypeName
        {
            get
            {
                return machinetypename;
            }
            set
            {
                machinetypename = value;
            }
        }

        public double MachineCapacity
        {
            get
            {
                return machinecapacity;
            }
            set
            {
                machinecapacity = value;
            }
        }

        public double MachineMinCapacity
        {
            get
            {
                return machinemincapacity;
            }
            set
            {
                machinemincapacity = value;
            }
        }

        public double MachineMaxCapacity
        {
            get
            {
                return machinemaxcapacity;
            }
            set
            {
                machinemaxcapacity = value;
            }
        }

        public double MachineLotPerDay
        {
            get
            {
                return machinelotperday;
            }
            set
            {
                machinelotperday = value;
            }
        }

        /// <summary>
        /// Reads and writes the long directly, so negative counts are stored as given.
        /// </summary>
        public long MachineNoOfMachines
        {
            get
            {
                return machinenoofmachines;
            }
            set
            {
                machinenoofmachines = value;
            }
        }

        #endregion

    }
}
