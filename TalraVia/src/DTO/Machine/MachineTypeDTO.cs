/*
 * Carries one machine type record as mutable properties: its id, code and name, an int nature
 * value, a double standard production factor, id/code/name triples for a parameter set and a
 * resource type, and audit, sort, status and version values. Each property reads or writes its own
 * field with no validation, and every id starts at 0 because no field has an initializer.
 */
using System;

namespace TalraVia.DTO.Machine
{
    public class MachineTypeDTO
    {
        int machinetypeid;
        string machinetypecode;
        string machinetypename;
        /// <summary>
        /// Held as an int, so any value from -2147483648 to 2147483647 is accepted; this class
        /// defines no set of allowed values.
        /// </summary>
        int machinetypenature;
        /// <summary>
        /// double factor with no range check; a new instance holds 0 here until it is set.
        /// </summary>
        double machinetypestandardproductionfactor;
        /// <summary>
        /// Parameter set id, code and name are separate fields; setting the id alone leaves the
        /// code and name unchanged.
        /// </summary>
        int parametersetid;
        string parametersetcode;
        string parametersetname;
        /// <summary>
        /// Resource type triple, stored the same way, with no link enforced to the parameter set.
        /// </summary>
        int resourcetypeid;
        string resourcetypecode;
        string resourcetypename;
        /// <summary>
        /// Created and modified ids and names are independent, and the dates default to
        /// DateTime.MinValue until assigned.
        /// </summary>
        int machinetypecreatedbyid;
        DateTime machinetypecreatedon;
        int machinetypemodifiedbyid;
        DateTime machinetypemodifiedon;
        string machinetypecreatedbyname;
        string machinetypemodifiedbyname;
        /// <summary>
        /// The short sort order and version hold up to 32767; the byte status holds up to 255.
        /// </summary>
        short machinetypesortorder;
        byte machinetypestatus;
        short machinetypeversion;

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

        /// <summary>
        /// Returns the int exactly as stored; negative values pass through.
        /// </summary>
        public int MachineTypeNature
        {
            get
            {
                return machinetypenature;
            }
            set
            {
                machinetypenature = value;
            }
        }        

        /// <summary>
        /// Reads 0 on a new instance, the same as an explicitly stored 0.
        /// </summary>
        public int ParameterSetId
        {
            get
            {
                return parametersetid;
            }
            set
            {
                parametersetid = value;
            }
        }

        public string ParameterSetCode
        {
            get
            {
                return parametersetcode;
            }
            set
            {
                parametersetcode = value;
            }
        }

        public string ParameterSetName
        {
            get
            {
                return parametersetname;
            }
            set
            {
                parametersetname = value;
            }
        }

        public int ResourceTypeId
        {
            get
            {
                return resourcetypeid;
            }
            set
            {
                resourcetypeid = value;
            }
        }

        public string ResourceTypeCode
        {
            get
            {
                return resourcetypecode;
            }
            set
            {
                resourcetypecode = value;
            }
        }

        public string ResourceTypeName
        {
            get
            {
                return resourcetypename;
            }
            set
            {
                resourcetypename = value;
            }
        }

        /// <summary>
        /// Declared after the resource type properties though its field sits near the top; the
        /// setter accepts any double, including NaN and negatives.
        /// </summary>
        public double MachineTypeStandardProductionFactor
        {
            get
            {
                return machinetypestandardproductionfactor;
            }
            set
            {
                machinetypestandardproductionfactor = value;
            }
        }

        public int MachineTypeCreatedById
        {
            get
            {
                return machinetypecreatedbyid;
            }
            set
            {
                machinetypecreatedbyid = value;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue until set, so an unset created date sorts before every real
        /// one.
        /// </summary>
        public DateTime MachineTypeCreatedOn
        {
            get
            {
                return machinetypecreatedon;
            }
            set
            {
                machinetypecreatedon = value;
            }
        }

        public int MachineTypeModifiedById
        {
            get
            {
                return machinetypemodifiedbyid;
            }
            set
            {
                machinetypemodifiedbyid = value;
            }
        }

        public DateTime MachineTypeModifiedOn
        {
            get
            {
                return machinetypemodifiedon;
            }
            set
            {
                machinetypemodifiedon = value;
            }
        }

        public string MachineTypeCreatedByName
        {
            get
            {
                return machinetypecreatedbyname;
            }
            set
            {
                machinetypecreatedbyname = value;
            }
        }

        public string MachineTypeModifiedByName
        {
            get
            {
                return machinetypemodifiedbyname;
            }
            set
            {
                machinetypemodifiedbyname = value;
            }
        }

        public short MachineTypeSortOrder
        {
            get
            {
                return machinetypesortorder;
            }
            set
            {
                machinetypesortorder = value;
            }
        }

        public byte MachineTypeStatus
        {
            get
            {
                return machinetypestatus;
            }
            set
            {
                machinetypestatus = value;
            }
        }

        /// <summary>
        /// Version is a short; casting an int holding 32768 to short gives -32768 in an unchecked
        /// context.
        /// </summary>
        public short MachineTypeVersion
        {
            get
            {
                return machinetypeversion;
            }
            set
            {
                machinetypeversion = value;
            }
        }

        #endregion

    }
}
