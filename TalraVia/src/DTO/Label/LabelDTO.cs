/*
 * Describes one label as flat values: its name, codes, design figures, sizes, rates, colour
 * counts, status, version and audit stamps. It also holds ids, codes and names copied from linked
 * records such as a party, warp type, software, designer, representative, quality, label type,
 * size set, finish type, die cut, foil and item. Three lists carry its needle rows, party rows and
 * item links as LabelNeedleDTO, LabelPartyDTO and ItemLinkDTO. Properties only read and write the
 * private fields, and no member computes one value from another or keeps a code in step with its
 * id. Most link ids start at -1, and each list starts empty.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.Label
{
    /// <summary>
    /// No constructor is declared, so field initializers run on new LabelDTO(). Link ids become -1,
    /// LabelNoOfRepeats becomes 1, the three lists become new empty lists, and every other field
    /// takes its type default.
    /// </summary>
    public class LabelDTO
    {
        /// <summary>
        /// LabelId starts at 0, not at the -1 default given to the link ids below.
        /// </summary>
        private int labelid;
        private string labelname;
        private string labelcode;
        /// <summary>
        /// The party link is a -1 id plus code and name strings that default to null. The same id,
        /// code and name pattern repeats for warp type, software, designer, representative,
        /// quality, label type, finish type, foil and item. In each group, setting the id leaves
        /// the text untouched.
        /// </summary>
        private int partyid = -1;
        private string partycode;
        private string partyname;
        private int warptypeid = -1;
        private string warptypecode;
        private string warptypename;
        private int softwareid = -1;
        private string softwarecode;
        private string softwarename;
        private int designerid = -1;
        private string designercode;
        private string designername;
        private int representativeid = -1;
        private string representativecode;
        private string representativename;
        /// <summary>
        /// Both picks fields are shorts, ranging from -32768 to 32767. They are stored separately,
        /// and nothing here relates LabelPicksPerCms to LabelPicksPerLabel.
        /// </summary>
        private short labelpickspercms;
        private short labelpicksperlabel;
        /// <summary>
        /// A DateTime cannot be null, so LabelDesignDate returns DateTime.MinValue until set. The
        /// audit dates further down behave the same way.
        /// </summary>
        private DateTime labeldesigndate;
        /// <summary>
        /// LabelCodeNo and LastCodeNo are two independent strings that both start null. Neither
        /// setter reads or updates the other.
        /// </summary>
        private string labelcodeno;
        private string lastcodeno;
        private int qualityid = -1;
        private string qualitycode;
        private string qualityname;
        private int labeltypeid = -1;
        private string labeltypecode;
        private string labeltypename;
        /// <summary>
        /// A double with default 0. The setter places no bound on it, so negative or very large
        /// values are stored as given.
        /// </summary>
        private double labelefficiency;
        /// <summary>
        /// This is a string, unlike the int ids around it, so LabelImageId holds text and starts as
        /// null rather than -1.
        /// </summary>
        private string labelimageid;
        /// <summary>
        /// The only field initialized to 1, so a new label reports LabelNoOfRepeats 1. A figure
        /// multiplied by it stays the same (e.g. 120 times 1 gives 120), where a 0 default would
        /// give 0. The setter still accepts 0 or negative values.
        /// </summary>
        private short labelnoofrepeats = 1;
        /// <summary>
        /// A short waste figure with default 0. No member subtracts it from or adds it to any other
        /// value here.
        /// </summary>
        private short labelwaste;
        private string labeldesignno;
        /// <summary>
        /// Starts at 0, not -1 like the other link ids, so an untouched SizeSetId reads 0 and a -1
        /// check would treat it as set.
        /// </summary>
        private int sizesetid;
        private string sizesetname;
        /// <summary>
        /// A byte ranges from 0 to 255. An int cast to byte wraps in an unchecked context, e.g.
        /// (byte)300 gives 44. LabelPicklistDTO carries a field with the same name and type.
        /// </summary>
        private byte needlenumber;
        /// <summary>
        /// Square inches, width and length are three independent doubles. Nothing here computes
        /// LabelSquareInch from LabelWidth and LabelLength, so changing a dimension leaves the area
        /// as it was.
        /// </summary>
        private double labelsquareinch;
        private double labelwidth;
        private double labellength;
        /// <summary>
        /// LabelFinalRate is not derived from LabelExtraRate or any other field. Both are plain
        /// stored doubles that start at 0.
        /// </summary>
        private double labelextrarate;
        private double labelfinalrate;
        /// <summary>
        /// LabelNoOfColor is stored on its own and is not recomputed from LabelFrontColor and
        /// LabelBackColor. With front 3 and back 2, it still reads whatever was last set, which is
        /// 0 on a new label.
        /// </summary>
        private short labelnoofcolor;
        private short labelfrontcolor;
        private short labelbackcolor;
        /// <summary>
        /// This byte field is separate from the int LabelTypeId group. The two are never compared
        /// or synced here, and the class names none of the byte's values.
        /// </summary>
        private byte labellabeltypes;
        private int finishtypeid = -1;
        private string finishtypecode;
        private string finishtypename;
        /// <summary>
        /// The die cut link has an id and a number but no name field, and its id starts at -1.
        /// </summary>
        private int diecutid = -1;
        private string diecutnumber;
        private int foilid = -1;
        private string foilcode;
        private string foilname;
        private int itemid = -1;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// Sort order, status and version are plain numbers. Nothing here increments LabelVersion
        /// or validates LabelStatus, so whatever a caller writes is what is read back.
        /// </summary>
        private short labelsortorder;
        private byte labelstatus;
        private short labelversion;
        /// <summary>
        /// Audit ids start at 0 and audit dates at DateTime.MinValue. No member stamps them, so
        /// they hold values only once a caller sets them.
        /// </summary>
        private int labelcreatedbyid;
        private DateTime labelcreatedon;
        private int labelmodifiedbyid;
        private DateTime labelmodifiedon;

        /// <summary>
        /// Each list is created per instance, so the three detail properties never return null on a
        /// new label. Each setter replaces its list wholesale, including with null.
        /// </summary>
        private List<LabelNeedleDTO> labelneedledetailarray = new List<LabelNeedleDTO>();
        private List<LabelPartyDTO> labelpartydetailarray = new List<LabelPartyDTO>();
        private List<ItemLinkDTO> itemlinkdetailarray = new List<ItemLinkDTO>();

        #region Property
        /// <summary>
        /// Like every property in this class, LabelId directly gets and sets its field with no
        /// validation or side effects.
        /// </summary>
        public int LabelId
        {
            get
            {
                return labelid;
            }

            set
            {
                labelid = value;
            }
        }

        public string LabelName
        {
            get
            {
                return labelname;
            }

            set
            {
                labelname = value;
            }
        }

        public string LabelCode
        {
            get
            {
                return labelcode;
            }

            set
            {
                labelcode = value;
            }
        }

        public int PartyId
        {
            get
            {
                return partyid;
            }

            set
            {
                partyid = value;
            }
        }

        public string PartyCode
        {
            get
            {
                return partycode;
            }

            set
            {
                partycode = value;
            }
        }

        public string PartyName
        {
            get
            {
                return partyname;
            }

            set
            {
                partyname = value;
            }
        }

        public int WarpTypeId
        {
            get
            {
                return warptypeid;
            }

            set
            {
                warptypeid = value;
            }
        }

        public string WarpTypeCode
        {
            get
            {
                return warptypecode;
            }

            set
            {
                warptypecode = value;
            }
        }

        public string WarpTypeName
        {
            get
            {
                return warptypename;
            }

            set
            {
                warptypename = value;
            }
        }

        public int SoftwareId
        {
            get
            {
                return softwareid;
            }

            set
            {
                softwareid = value;
            }
        }

        public string SoftwareCode
        {
            get
            {
                return softwarecode;
            }

            set
            {
                softwarecode = value;
            }
        }

        public string SoftwareName
        {
            get
            {
                return softwarename;
            }

            set
            {
                softwarename = value;
            }
        }

        public int DesignerId
        {
            get
            {
                return designerid;
            }

            set
            {
                designerid = value;
            }
        }

        public string DesignerCode
        {
            get
            {
                return designercode;
            }

            set
            {
                designercode = value;
            }
        }

        public string DesignerName
        {
            get
            {
                return designername;
            }

            set
            {
                designername = value;
            }
        }

        public int RepresentativeId
        {
            get
            {
                return representativeid;
            }

            set
            {
                representativeid = value;
            }
        }

        public string RepresentativeCode
        {
            get
            {
                return representativecode;
            }

            set
            {
                representativecode = value;
            }
        }

        public string RepresentativeName
        {
            get
            {
                return representativename;
            }

            set
            {
                representativename = value;
            }
        }

        public short LabelPicksPerCms
        {
            get
            {
                return labelpickspercms;
            }

            set
            {
                labelpickspercms = value;
            }
        }

        public short LabelPicksPerLabel
        {
            get
            {
                return labelpicksperlabel;
            }

            set
            {
                labelpicksperlabel = value;
            }
        }

        public DateTime LabelDesignDate
        {
            get
            {
                return labeldesigndate;
            }

            set
            {
                labeldesigndate = value;
            }
        }

        public string LabelCodeNo
        {
            get
            {
                return labelcodeno;
            }

            set
            {
                labelcodeno = value;
            }
        }

        public string LastCodeNo
        {
            get
            {
                return lastcodeno;
            }

            set
            {
                lastcodeno = value;
            }
        }

        public int QualityId
        {
            get
            {
                return qualityid;
            }

            set
            {
                qualityid = value;
            }
        }

        public string QualityCode
        {
            get
            {
                return qualitycode;
            }

            set
            {
                qualitycode = value;
            }
        }

        public string QualityName
        {
            get
            {
                return qualityname;
            }

            set
            {
                qualityname = value;
            }
        }

        public int LabelTypeId
        {
            get
            {
                return labeltypeid;
            }

            set
            {
                labeltypeid = value;
            }
        }

        public string LabelTypeCode
        {
            get
            {
                return labeltypecode;
            }

            set
            {
                labeltypecode = value;
            }
        }

        public string LabelTypeName
        {
            get
            {
                return labeltypename;
            }

            set
            {
                labeltypename = value;
            }
        }

        public double LabelEfficiency
        {
            get
            {
                return labelefficiency;
            }

            set
            {
                labelefficiency = value;
            }
        }

        public string LabelImageId
        {
            get
            {
                return labelimageid;
            }

            set
            {
                labelimageid = value;
            }
        }

        /// <summary>
        /// The setter stores any short, so LabelNoOfRepeats can move off its default of 1 to 0 or a
        /// negative number without complaint.
        /// </summary>
        public short LabelNoOfRepeats
        {
            get
            {
                return labelnoofrepeats;
            }

            set
            {
                labelnoofrepeats = value;
            }
        }

        public short LabelWaste
        {
            get
            {
                return labelwaste;
            }

            set
            {
                labelwaste = value;
            }
        }

        public string LabelDesignNo
        {
            get
            {
                return labeldesignno;
            }

            set
            {
                labeldesignno = value;
            }
        }

        public int SizeSetId
        {
            get
            {
                return sizesetid;
            }

            set
            {
                sizesetid = value;
            }
        }

        public string SizeSetName
        {
            get
            {
                return sizesetname;
            }

            set
            {
                sizesetname = value;
            }
        }

        public byte NeedleNumber
        {
            get
            {
                return needlenumber;
            }

            set
            {
                needlenumber = value;
            }
        }

        public double LabelSquareInch
        {
            get
            {
                return labelsquareinch;
            }

            set
            {
                labelsquareinch = value;
            }
        }

        public double LabelWidth
        {
            get
            {
                return labelwidth;
            }

            set
            {
                labelwidth = value;
            }
        }

        public double LabelLength
        {
            get
            {
                return labellength;
            }

            set
            {
                labellength = value;
            }
        }

        public double LabelExtraRate
        {
            get
            {
                return labelextrarate;
            }

            set
            {
                labelextrarate = value;
            }
        }

        public double LabelFinalRate
        {
            get
            {
                return labelfinalrate;
            }

            set
            {
                labelfinalrate = value;
            }
        }

        public short LabelNoOfColor
        {
            get
            {
                return labelnoofcolor;
            }

            set
            {
                labelnoofcolor = value;
            }
        }

        public short LabelFrontColor
        {
            get
            {
                return labelfrontcolor;
            }

            set
            {
                labelfrontcolor = value;
            }
        }

        public short LabelBackColor
        {
            get
            {
                return labelbackcolor;
            }

            set
            {
                labelbackcolor = value;
            }
        }

        public byte LabelLabelTypes
        {
            get
            {
                return labellabeltypes;
            }

            set
            {
                labellabeltypes = value;
            }
        }

        public int FinishTypeId
        {
            get
            {
                return finishtypeid;
            }

            set
            {
                finishtypeid = value;
            }
        }

        public string FinishTypeCode
        {
            get
            {
                return finishtypecode;
            }

            set
            {
                finishtypecode = value;
            }
        }

        public string FinishTypeName
        {
            get
            {
                return finishtypename;
            }

            set
            {
                finishtypename = value;
            }
        }

        public int DiecutId
        {
            get
            {
                return diecutid;
            }

            set
            {
                diecutid = value;
            }
        }

        public string DiecutNumber
        {
            get
            {
                return diecutnumber;
            }

            set
            {
                diecutnumber = value;
            }
        }

        public int FoilId
        {
            get
            {
                return foilid;
            }

            set
            {
                foilid = value;
            }
        }

        public string FoilCode
        {
            get
            {
                return foilcode;
            }

            set
            {
                foilcode = value;
            }
        }

        public string FoilName
        {
            get
            {
                return foilname;
            }

            set
            {
                foilname = value;
            }
        }

        public int ItemId
        {
            get
            {
                return itemid;
            }

            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }

            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }

            set
            {
                itemname = value;
            }
        }

        public short LabelSortOrder
        {
            get
            {
                return labelsortorder;
            }

            set
            {
                labelsortorder = value;
            }
        }

        public byte LabelStatus
        {
            get
            {
                return labelstatus;
            }

            set
            {
                labelstatus = value;
            }
        }

        public short LabelVersion
        {
            get
            {
                return labelversion;
            }

            set
            {
                labelversion = value;
            }
        }

        public int LabelCreatedById
        {
            get
            {
                return labelcreatedbyid;
            }

            set
            {
                labelcreatedbyid = value;
            }
        }

        public DateTime LabelCreatedOn
        {
            get
            {
                return labelcreatedon;
            }

            set
            {
                labelcreatedon = value;
            }
        }

        public int LabelModifiedById
        {
            get
            {
                return labelmodifiedbyid;
            }

            set
            {
                labelmodifiedbyid = value;
            }
        }

        public DateTime LabelModifiedOn
        {
            get
            {
                return labelmodifiedon;
            }

            set
            {
                labelmodifiedon = value;
            }
        }

        /// <summary>
        /// The getter returns the stored list, not a copy, so adding a LabelNeedleDTO through the
        /// result changes this label. After a set, this label shares the caller's list.
        /// LabelPartyDetailArray and ItemLinkDetailArray work the same way.
        /// </summary>
        public List<LabelNeedleDTO> LabelNeedleDetailArray
        {
            get
            {
                return labelneedledetailarray;
            }

            set
            {
                labelneedledetailarray = value;
            }
        }

        public List<LabelPartyDTO> LabelPartyDetailArray
        {
            get
            {
                return labelpartydetailarray;
            }

            set
            {
                labelpartydetailarray = value;
            }
        }

        public List<ItemLinkDTO> ItemLinkDetailArray
        {
            get
            {
                return itemlinkdetailarray;
            }

            set
            {
                itemlinkdetailarray = value;
            }
        }
        #endregion
    }
}
