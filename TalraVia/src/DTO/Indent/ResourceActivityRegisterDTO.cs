/*
 * Holds one flat row of resource activity data that links a resource type, employee, machine and
 * resource to an indent line, project, item and process, with a quantity and unit, hour figures, a
 * status, plan dates and a production reference. Each public property reads and writes one private
 * field and returns the value unchanged, so the object does no arithmetic and needs no order of
 * calls. Every int id property carries the ID hint, with its code and name kept beside it as plain
 * text. There is no constructor, so every field starts at its type default until a caller sets it.
 */
using System;
using Evrenia.DevadminDAL.EntityValidator.ValidatorAttributes.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Row for the resource activity register. It has no pagination base, unlike the shortage and
    /// register DTOs.
    /// </summary>
    public class ResourceActivityRegisterDTO
    {
        /// <summary>
        /// Each id here starts at 0 and each code or name at null; the class never looks up a code
        /// or name from its id, so a caller that changes an id must also set the matching text
        /// itself.
        /// </summary>
        int resourcetypeid;
        string resourcetypecode;
        string resourcetypename;
        int employeeid;
        string employeecode;
        string employeename;
        int machineid;
        string machinecode;
        string machinename;
        int resourceid;
        string resourcecode;
        string resourcename;
        /// <summary>
        /// indentdetailid and indentid are separate stores; nothing here checks that the detail id
        /// belongs to the indent id or that indentnumber matches either.
        /// </summary>
        int indentdetailid;
        int indentid;
        string indentnumber;
        int projectid;
        string projectname;
        int itemid;
        string itemcode;
        string itemname;
        int processid;
        string processname;
        /// <summary>
        /// Quantity is decimal, so a value like 2.5 stays exact in base 10; its unit comes from
        /// uomid and uomname, and no unit conversion happens in this class.
        /// </summary>
        decimal quantity;
        int uomid;
        string uomname;
        /// <summary>
        /// The hour fields are short, so each one holds at most 32767. The explicit = 0 matches the
        /// default value anyway.
        /// </summary>
        short productionhrs = 0;
        /// <summary>
        /// This is a string, unlike ProductionHrs, so any formatted value is kept as text and not
        /// parsed here.
        /// </summary>
        string productioncalhrs;
        /// <summary>
        /// These hour fields share the short range of productionhrs. A caller holding 40000 must
        /// cast it, and an unchecked cast stores -25536, since 40000 - 65536 = -25536.
        /// </summary>
        short otherhrs = 0;
        short utilizehrs = 0;
        short othrs = 0;
        /// <summary>
        /// totalhrs has no property, so nothing outside this class can read or set it. It is never
        /// summed from the other hour fields.
        /// </summary>
        short totalhrs = 0;
        /// <summary>
        /// Status is free text; the class keeps no list of allowed values and no link to the hour
        /// or date fields.
        /// </summary>
        string status;
        /// <summary>
        /// The plan dates default to DateTime.MinValue when unset. No check keeps the start date on
        /// or before the end date.
        /// </summary>
        DateTime planstartdate;
        DateTime planenddate;
        /// <summary>
        /// The production number and date are set apart from the plan dates; a row with no
        /// production set reads back null and DateTime.MinValue for them.
        /// </summary>
        string productionnumber;
        DateTime productiondate;

        public string ProductionNumber
        {
            get { return productionnumber; }
            set
            {
                productionnumber = value;

            }
        }

        public DateTime ProductionDate
        {
            get { return productiondate; }
            set
            {
                productiondate = value;

            }
        }

        /// <summary>
        /// The ID hint marks the id members that the UI treats as identifiers. The Code and Name
        /// members alongside them are display text.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int ResourceTypeId
        {
            get { return resourcetypeid; }
            set
            {
                resourcetypeid = value;

            }
        }

        public string ResourceTypeCode
        {
            get { return resourcetypecode; }
            set
            {
                resourcetypecode = value;

            }
        }

        public string ResourceTypeName
        {
            get { return resourcetypename; }
            set
            {
                resourcetypename = value;

            }
        }

        /// <summary>
        /// EmployeeId and MachineId are independent, so one row can name a person, a machine, both
        /// or neither; no case is checked, and an unset one reads 0.
        /// </summary>
        [UIHint(UIHintValues.ID)]
        public int EmployeeId
        {
            get { return employeeid; }
            set
            {
                employeeid = value;

            }
        }

        public string EmployeeCode
        {
            get { return employeecode; }
            set
            {
                employeecode = value;

            }
        }

        public string EmployeeName
        {
            get { return employeename; }
            set
            {
                employeename = value;

            }
        }

        [UIHint(UIHintValues.ID)]
        public int MachineId
        {
            get { return machineid; }
            set
            {
                machineid = value;

            }
        }

        public string MachineCode
        {
            get { return machinecode; }
            set
            {
                machinecode = value;

            }
        }

        public string MachineName
        {
            get { return machinename; }
            set
            {
                machinename = value;

            }
        }

        [UIHint(UIHintValues.ID)]
        public int ResourceId
        {
            get { return resourceid; }
            set
            {
                resourceid = value;

            }
        }

        public string ResourceCode
        {
            get { return resourcecode; }
            set
            {
                resourcecode = value;

            }
        }

        public string ResourceName
        {
            get { return resourcename; }
            set
            {
                resourcename = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set
            {
                indentdetailid = value;

            }
        }
        /// <summary>
        /// The setter takes negative and zero quantities unchanged.
        /// </summary>
        public decimal Quantity
        {
            get { return quantity; }
            set
            {
                quantity = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int IndentId
        {
            get { return indentid; }
            set
            {
                indentid = value;

            }
        }
        public string IndentNumber
        {
            get { return indentnumber; }
            set
            {
                indentnumber = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int ProjectId
        {
            get { return projectid; }
            set
            {
                projectid = value;

            }
        }
        public string ProjectName
        {
            get { return projectname; }
            set
            {
                projectname = value;

            }
        }
        [UIHint(UIHintValues.ID)]
        public int ItemId
        {
            get { return itemid; }
            set
            {
                itemid = value;

            }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set
            {
                itemcode = value;
            }
        }
        public string ItemName
        {
            get { return itemname; }
            set
            {
                itemname = value;
            }
        }

        [UIHint(UIHintValues.ID)]
        public int ProcessId
        {
            get { return processid; }
            set
            {
                processid = value;

            }
        }
        public string ProcessName
        {
            get { return processname; }
            set
            {
                processname = value;
            }
        }
        [UIHint(UIHintValues.ID)]
        public int UOMId
        {
            get { return uomid; }
            set
            {
                uomid = value;

            }
        }

        public string UOMName
        {
            get { return uomname; }
            set
            {
                uomname = value;
            }
        }
        /// <summary>
        /// This is a short, so a caller that works with an int or decimal must narrow the value
        /// before setting it.
        /// </summary>
        public short ProductionHrs
        {
            get { return productionhrs; }
            set
            {
                productionhrs = value;

            }
        }

        /// <summary>
        /// ProductionCalHrs and ProductionHrs are set separately, so the text can disagree with the
        /// number; for example ProductionHrs 8 and ProductionCalHrs "7:30" are both kept as set.
        /// </summary>
        public string ProductionCalHrs
        {
            get { return productioncalhrs; }
            set
            {
                productioncalhrs = value;
            }
        }
        public string Status
        {
            get { return status; }
            set
            {
                status = value;

            }
        }
        /// <summary>
        /// PlanStartDate keeps whatever DateTime Kind and time part the caller passes; nothing
        /// converts to local or UTC time or trims to the date.
        /// </summary>
        public DateTime PlanStartDate
        {
            get { return planstartdate; }
            set
            {
                planstartdate = value;

            }
        }
        public DateTime PlanEndDate
        {
            get { return planenddate; }
            set
            {
                planenddate = value;

            }
        }

        /// <summary>
        /// OtherHrs, UtilizeHrs and OTHrs each read and write their own field; setting one never
        /// changes another or the value ProductionHrs returns.
        /// </summary>
        public short OtherHrs
        {
            get { return otherhrs; }
            set
            {
                otherhrs = value;

            }
        }
        public short UtilizeHrs
        {
            get { return utilizehrs; }
            set
            {
                utilizehrs = value;

            }
        }
        /// <summary>
        /// OTHrs and OtherHrs are different members backed by othrs and otherhrs, so code that
        /// binds by name must use the exact casing.
        /// </summary>
        public short OTHrs
        {
            get { return othrs; }
            set
            {
                othrs = value;

            }
        }


    }
}
