/*
 * Holds a document number string and two integer ids, ObjectHeaderId and ObjectHeaderTypeId, which
 * start null, 0 and 0.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace TalraVia.DTO.LotDetail
{
    public class LotDocNoDTO
    {

        private string documentnumber;
        private int objectheaderid;
        private int objectheadertypeid;

        /// <summary>
        /// All three properties are virtual, so a derived class can override any accessor, and a
        /// call through a variable typed as LotDocNoDTO then reaches that override.
        /// </summary>
        public virtual string DocumentNumber
        {
            get
            {
                return documentnumber;
            }
            set
            {
                documentnumber = value;
            }
        }

        public virtual int ObjectHeaderId
        {
            get
            {
                return objectheaderid;
            }
            set
            {
                objectheaderid = value;
            }
        }

        public virtual int ObjectHeaderTypeId
        {
            get
            {
                return objectheadertypeid;
            }
            set
            {
                objectheadertypeid = value;
            }
        }

    }
}
