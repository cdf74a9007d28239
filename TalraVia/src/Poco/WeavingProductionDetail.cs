using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WeavingProductionDetail" />.
    /// </summary>
    [Serializable]
    public class WeavingProductionDetail 
    {
        /// <summary>
        /// One machine line of a weaving entry. It points back to its header through Weaving, and
        /// that link must match the header's list.
        /// </summary>
        private int id;

        private TalraVia.Poco.WeavingProduction weaving;

        private Int16 slno;

        private TalraVia.Poco.Machine machine;

        private TalraVia.Poco.BeamGaiting beamgaiting;

        private Int16 speed;

        private double pickperinch;

        private TalraVia.Poco.IndentDetail indentdetail;

        /// <summary>
        /// The readings are raw values; CalculatedPicks and CalculatedMeters are stored, not worked
        /// out from them here.
        /// </summary>
        private double initialreading;

        private double finalreading;

        private double calculatedpicks;

        private double calculatedmeters;

        /// <summary>
        /// Stored as given, with no bound to 0..100.
        /// </summary>
        private double efficiencypercentage;

        /// <summary>
        /// Int16 totals cap at 32767, and are not summed from the stoppage list here, so they can
        /// drift from it.
        /// </summary>
        private Int16 totalstoppageminutes;

        private Int16 totalnumberofwarpstoppage;

        private Int16 totalnumberofweftstoppage;

        /// <summary>
        /// Two weavers are held as fixed fields, apart from the worker list below.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.User.User weaverone;

        private Evrenia.FrameworkDAL.Poco.User.User weavertwo;

        /// <summary>
        /// The stoppage and worker lists start null; no empty list is made here.
        /// </summary>
        private IList<TalraVia.Poco.WeavingStoppage> weavingstoppage;

        private IList<TalraVia.Poco.WeavingWorker> weavingworker;

        public WeavingProductionDetail() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the Weaving.
        /// </summary>
        public virtual TalraVia.Poco.WeavingProduction Weaving
        {
            get { return weaving; }
            set { weaving = value; }
        }

        /// <summary>
        /// Gets or sets the SlNo.
        /// </summary>
        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// Gets or sets the Machine.
        /// </summary>
        public virtual TalraVia.Poco.Machine Machine
        {
            get { return machine; }
            set { machine = value; }
        }

        /// <summary>
        /// Gets or sets the BeamGaiting.
        /// </summary>
        public virtual TalraVia.Poco.BeamGaiting BeamGaiting
        {
            get { return beamgaiting; }
            set { beamgaiting = value; }
        }

        /// <summary>
        /// Gets or sets the Speed.
        /// </summary>
        public virtual Int16 Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        /// <summary>
        /// Gets or sets the PickPerInch.
        /// </summary>
        public virtual double PickPerInch
        {
            get { return pickperinch; }
            set { pickperinch = value; }
        }

        /// <summary>
        /// Gets or sets the IndentDetail.
        /// </summary>
        public virtual TalraVia.Poco.IndentDetail IndentDetail
        {
            get { return indentdetail; }
            set { indentdetail = value; }
        }

        /// <summary>
        /// Gets or sets the InitialReading.
        /// </summary>
        public virtual double InitialReading
        {
            get { return initialreading; }
            set { initialreading = value; }
        }

        /// <summary>
        /// Gets or sets the FinalReading.
        /// </summary>
        public virtual double FinalReading
        {
            get { return finalreading; }
            set { finalreading = value; }
        }

        /// <summary>
        /// Gets or sets the CalculatedPicks.
        /// </summary>
        public virtual double CalculatedPicks
        {
            get { return calculatedpicks; }
            set { calculatedpicks = value; }
        }

        /// <summary>
        /// Gets or sets the CalculatedMeters.
        /// </summary>
        public virtual double CalculatedMeters
        {
            get { return calculatedmeters; }
            set { calculatedmeters = value; }
        }

        /// <summary>
        /// Gets or sets the EfficiencyPercentage.
        /// </summary>
        public virtual double EfficiencyPercentage
        {
            get { return efficiencypercentage; }
            set { efficiencypercentage = value; }
        }

        /// <summary>
        /// Gets or sets the TotalStoppageMinutes.
        /// </summary>
        public virtual Int16 TotalStoppageMinutes
        {
            get { return totalstoppageminutes; }
            set { totalstoppageminutes = value; }
        }

        /// <summary>
        /// Gets or sets the TotalNumberOfWarpStoppage.
        /// </summary>
        public virtual Int16 TotalNumberOfWarpStoppage
        {
            get { return totalnumberofwarpstoppage; }
            set { totalnumberofwarpstoppage = value; }
        }

        /// <summary>
        /// Gets or sets the TotalNumberOfWeftStoppage.
        /// </summary>
        public virtual Int16 TotalNumberOfWeftStoppage
        {
            get { return totalnumberofweftstoppage; }
            set { totalnumberofweftstoppage = value; }
        }

        /// <summary>
        /// Gets or sets the WeaverOne.
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.User.User WeaverOne
        {
            get { return weaverone; }
            set { weaverone = value; }
        }

        /// <summary>
        /// Gets or sets the WeaverTwo.
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.User.User WeaverTwo
        {
            get { return weavertwo; }
            set { weavertwo = value; }
        }

        /// <summary>
        /// Gets or sets the WeavingStoppageArray.
        /// </summary>
        public virtual IList<TalraVia.Poco.WeavingStoppage> WeavingStoppageArray
        {
            get { return weavingstoppage; }
            set { weavingstoppage = value; }
        }

        /// <summary>
        /// Gets or sets the WeavingWorkerArray.
        /// </summary>
        public virtual IList<TalraVia.Poco.WeavingWorker> WeavingWorkerArray
        {
            get { return weavingworker; }
            set { weavingworker = value; }
        }
    }
}
