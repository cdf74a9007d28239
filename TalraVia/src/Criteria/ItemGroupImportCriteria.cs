/*
 * Plain public fields with no logic; strings start null and numbers at 0 until assigned.
 */
using System;

namespace TalraVia.Criteria
{
    public class ItemGroupImportCriteria
    {
        public int IceMapId;
        public string IceMapCode;
        public string IceMapName;
        public int IceMapDetailId;
        public byte ValueType;
        public byte DataType;

    }
}
