/*
 * Groups the header values (an int id, a GSTIN string and an int period) with fifteen lists of
 * section rows of three row types: GSTR3BSECTION3DTO for the eight 3-series lists,
 * GSTR3BSECTION4DTO for 4A1 to 4A5, and GSTR3BSECTION5DTO for 5A and 5B.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.GSTR3B
{
    public class GSTR3BHEADDTO
    {
        #region Public Variables
        private int gstid;
        /// <summary>
        /// Backing field for the gstin property, whose lowercase name differs from the PascalCase
        /// of the other properties.
        /// </summary>
        private string GSTTINUMBER;
        /// <summary>
        /// Stored as a plain int with no range or format check; any value is accepted, and an unset
        /// period reads as 0.
        /// </summary>
        private int gstperiod;
        private IList<GSTR3BSECTION3DTO> section3a;
        private IList<GSTR3BSECTION3DTO> section3b;
        private IList<GSTR3BSECTION3DTO> section3c;
        private IList<GSTR3BSECTION3DTO> section3d;
        private IList<GSTR3BSECTION3DTO> section3e;
        /// <summary>
        /// The lists ending in 2 hold the same GSTR3BSECTION3DTO row type as 3A to 3E; only the
        /// property used to reach them differs.
        /// </summary>
        private IList<GSTR3BSECTION3DTO> section3a2;
        private IList<GSTR3BSECTION3DTO> section3b2;
        private IList<GSTR3BSECTION3DTO> section3c2;
        private IList<GSTR3BSECTION4DTO> section4a1;
        /// <summary>
        /// Spelled with a capital A unlike its sibling fields; Section4A2 reads and writes it like
        /// the others.
        /// </summary>
        private IList<GSTR3BSECTION4DTO> section4A2;
        private IList<GSTR3BSECTION4DTO> section4a3;
        private IList<GSTR3BSECTION4DTO> section4a4;
        private IList<GSTR3BSECTION4DTO> section4a5;
        private IList<GSTR3BSECTION5DTO> section5a;
        private IList<GSTR3BSECTION5DTO> section5b;
        #endregion
        #region Public Properties
        public int GSTId
        {
            get { return gstid; }
            set { gstid = value; }
        }
        public string gstin
        {
            get { return GSTTINUMBER; }
            set { GSTTINUMBER = value; }
        }
        public int GSTPeriod
        {
            get { return gstperiod; }
            set { gstperiod = value; }
        }
        /// <summary>
        /// Every list property returns null until assigned, so callers reading a section must
        /// handle null as well as an empty list; the setter keeps the given reference rather than a
        /// copy.
        /// </summary>
        public IList<GSTR3BSECTION3DTO> Section3A
        {
            get { return section3a; }
            set { section3a = value; }
        }
        public IList<GSTR3BSECTION3DTO> Section3B
        {
            get { return section3b; }
            set { section3b = value; }
        }
        public IList<GSTR3BSECTION3DTO> Section3C
        {
            get { return section3c; }
            set { section3c = value; }
        }
        public IList<GSTR3BSECTION3DTO> Section3D
        {
            get { return section3d; }
            set { section3d = value; }
        }
        public IList<GSTR3BSECTION3DTO> Section3E
        {
            get { return section3e; }
            set { section3e = value; }
        }
        public IList<GSTR3BSECTION3DTO> Section3A2
        {
            get { return section3a2; }
            set { section3a2 = value; }
        }
        public IList<GSTR3BSECTION3DTO> Section3B2
        {
            get { return section3b2; }
            set { section3b2 = value; }
        }
        public IList<GSTR3BSECTION3DTO> Section3C2
        {
            get { return section3c2; }
            set { section3c2 = value; }
        }
        public IList<GSTR3BSECTION4DTO> Section4A1
        {
            get { return section4a1; }
            set { section4a1 = value; }
        }
        public IList<GSTR3BSECTION4DTO> Section4A2
        {
            get { return section4A2; }
            set { section4A2 = value; }
        }
        public IList<GSTR3BSECTION4DTO> Section4A3
        {
            get { return section4a3; }
            set { section4a3 = value; }
        }
        public IList<GSTR3BSECTION4DTO> Section4A4
        {
            get { return section4a4; }
            set { section4a4 = value; }
        }
        public IList<GSTR3BSECTION4DTO> Section4A5
        {
            get { return section4a5; }
            set { section4a5 = value; }
        }
        /// <summary>
        /// Section5A and Section5B take GSTR3BSECTION5DTO rows, which the compiler will not let
        /// into the section 3 or 4 lists.
        /// </summary>
        public IList<GSTR3BSECTION5DTO> Section5A
        {
            get { return section5a; }
            set { section5a = value; }
        }
        public IList<GSTR3BSECTION5DTO> Section5B
        {
            get { return section5b; }
            set { section5b = value; }
        }
        #endregion
    }
}
