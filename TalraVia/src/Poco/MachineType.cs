/*
 * Holds one machine type: a code, a name, an int Nature code, a ParameterSet, a ResourceType and a
 * standard production factor. Each value sits behind a virtual pass-through property. The class
 * derives from GB4Master and is marked Serializable, which requires the referenced ParameterSet
 * and ResourceType to be serializable too. Machine points to a type through its MachineType
 * property, while the type keeps no list of machines.
 */
using System;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.Poco.Parameter;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    [Serializable]
    public class MachineType : GB4Master
    {
        int id;
        string code;
        string name;
        /// <summary>
        /// Nature is an int code stored with no range or set check.
        /// </summary>
        int nature;
        ParameterSet parameterset;
        /// <summary>
        /// StandardProductionFactor defaults to 0. A caller dividing by it then gets Infinity, or
        /// NaN when the numerator is also 0, since this is double arithmetic and does not throw.
        /// </summary>
        double standardproductionfactor;
        ResourceType resourcetype;

        public virtual int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        public virtual string Code
        {
            set
            {
                code = value;
            }
            get
            {
                return code;
            }
        }
        public virtual string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }
        public virtual int Nature
        {
            set
            {
                nature = value;
            }
            get
            {
                return nature;
            }
        }
        public virtual ParameterSet ParameterSet
        {
            set
            {
                parameterset = value;
            }
            get
            {
                return parameterset;
            }
        }
        public virtual ResourceType ResourceType
        {
            set
            {
                resourcetype = value;
            }
            get
            {
                return resourcetype;
            }
        }
        public virtual double StandardProductionFactor
        {
            set
            {
                standardproductionfactor = value;
            }
            get
            {
                return standardproductionfactor;
            }
        }
    }

}
