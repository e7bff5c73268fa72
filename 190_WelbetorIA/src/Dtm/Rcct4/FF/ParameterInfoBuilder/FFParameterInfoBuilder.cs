using System.Collections.Generic;
using Welbetor.IA.AdvFunc.FF.Datatypes;
using Welbetor.IA.AdvFunc.FF.Interfaces;
using Welbetor.IA.Rcct4.Dtm.Functions.Adaptor.FF.ParameterTables;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Fdt.Datatypes;

namespace Welbetor.IA.Dtm.Rcct4.FF.ParameterInfoBuilder
{
    #region FF File Builder
    /// <summary>
    /// Builder class for FF parameter information.
    /// </summary>
    public abstract class FFParameterInfoBuilder : IParameterInfoBuilder
    {
	    #region FIELD
        /// <summary>
        /// SMIB block information.
        /// </summary>
        private readonly Block smib;

        /// <summary>
        /// MTB block information.
        /// </summary>
        private readonly Block mtb;

        /// <summary>
        /// STB block information.
        /// </summary>
        private readonly Block stb;

        /// <summary>
        /// LTB block information.
        /// </summary>
        private readonly Block ltb;

        /// <summary>
        /// RB block information.
        /// </summary>
        private readonly Block rb;

        /// <summary>
        /// CTB block information.
        /// </summary>
        private readonly Block ctb;

        /// <summary>
        /// FCB block information. 
        /// </summary>
        private readonly Block fcb;
        /// <summary>
        /// Location of DTM is Japan or not.
        /// </summary>
        private bool isJapan;

        /// <summary>
        /// DataTypeinfoBuilder.
        /// </summary>
        private DatatypeInfoBuilder datatypeInfobuilder;
      
        #endregion
        #region IMPLEMENTED_API
        /// <summary>
        /// Parameter information.
        /// </summary>
        protected Dictionary<string, FFParameterInfo> parameters;
        #endregion

        #region FUNCTION
        /// <summary>
        /// Initializes the parameter info map.
        /// </summary>
        protected abstract void InitializeParameterInfoMap();
        /// <summary>
        /// Initializes a new instance of the <see cref="FFParameterInfoBuilder"/> class.
        /// </summary>
        /// <param name="isJapan">If set to <c>true</c> the location to Japan otherwise its considered to be Overseas.
        /// </param>
        public FFParameterInfoBuilder(bool isJapan)
        {
            // The region flag is kept here and passed to the data type builder only when
            // GetDatatypeInfoBuilder first creates it, so the value given at construction fixes
            // the region for the life of this builder.
            this.isJapan = isJapan;
            // Every block starts at index zero with a fixed name; the ctb and fcb fields are not
            // assigned here and stay null.
            smib = new Block { Index = 0, Name = "SMIB" };
            mtb = new Block { Index = 0, Name = "MTB" };
            stb = new Block { Index = 0, Name = "STB" };
            ltb = new Block { Index = 0, Name = "LTB" };
            rb = new Block { Index = 0, Name = "RB" };
        }

        /// <summary>
        /// Gets the data type information builder, creating it on first use.
        /// </summary>
        /// <returns>Datatype info</returns>
        public IDatatypeInfoBuilder GetDatatypeInfoBuilder()
        {
            // The data type builder is created and initialized only once; later calls return the
            // same instance, even if it was first requested before any parameters were built.
            if (datatypeInfobuilder == null)
            {
                datatypeInfobuilder = new DatatypeInfoBuilder();
                datatypeInfobuilder.Initialize(isJapan);
            }
            return this.datatypeInfobuilder;
        }

        /// <summary>
        /// Gets the parameter information.
        /// </summary>
        /// <returns>Parameter information.</returns>
        public IDictionary<string, FFParameterInfo> GetParameterInfo()
        {
            // The map is built on the first request only, and the subclass must assign a non-null
            // dictionary or the next call will run the initialization again. Later calls return
            // the same dictionary object, so changes made by a caller are seen by every later
            // caller.
            if (parameters == null)
            {
                InitializeParameterInfoMap();
            }

            return this.parameters;
        }
        #endregion
    }
    #endregion

    #region Standard Concentration FF File Builder
    /// <summary>
    /// Builder class for Standard Concentration FF parameter information.
    /// </summary>
    public class StandardConcentrationFFParameterInfoBuilder : FFParameterInfoBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandardConcentrationFFParameterInfoBuilder"/> class.
        /// </summary>
        /// <param name="isJapan">if set to <c>true</c> [is japan].</param>
        public StandardConcentrationFFParameterInfoBuilder(bool isJapan)
            : base(isJapan)
        {
        }

        /// <summary>
        /// Initialize the standard concentration parameters.
        /// </summary>
        protected override void InitializeParameterInfoMap()
        {
            // Each call to this method replaces the map with a fresh dictionary from the standard
            // concentration table.
            this.parameters = new ConcentrationStdParametersDicFF().GetFFParameters();
        }
    }
    #endregion
    #region Concentration(advanced) FF File Builder
    /// <summary>
    /// Builder class for Concentration(advanced) FF parameter information.
    /// </summary>
    public class AdvancedConcentrationFFParameterInfoBuilder : FFParameterInfoBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedConcentrationFFParameterInfoBuilder"/> class.
        /// </summary>
        /// <param name="isJapan">Location is Japan?.</param>
        public AdvancedConcentrationFFParameterInfoBuilder(bool isJapan)
            : base(isJapan)
        {
        }

        /// <summary>
        /// Initialize the parameters.
        /// </summary>
        protected override void InitializeParameterInfoMap()
        {
            // The advanced concentration table is used in place of the standard one; the two
            // builders share nothing but the base class.
            this.parameters = new ConcentrationAdvParametersDicFF().GetFFParameters();
        }
    }
    #endregion
    #region Verification FF File Builder
    /// <summary>
    /// Builder class for Verification FF parameter information.
    /// </summary>
    public class VerficationFFParameterInfoBuilder : FFParameterInfoBuilder
    {
        /// <summary>
        /// Symbol string of ResultData.
        /// </summary>
        public static readonly string VFResultData_SymbolId = "Verifi_ResultData_1.0";

        /// <summary>
        /// Symbol string of TrendData.
        /// </summary>
        public static readonly string TrendData_SymbolId = "Verifi_TrendData_1.0";

        /// <summary>
        /// Initializes a new instance of the <see cref="VerficationFFParameterInfoBuilder"/> class.
        /// </summary>
        /// <param name="isJapan">if set to <c>true</c> [is japan].</param>
        public VerficationFFParameterInfoBuilder(bool isJapan)
            : base(isJapan)
        {

        }

        /// <summary>
        /// Initialize the parameters.
        /// </summary>
        protected override void InitializeParameterInfoMap()
        {
            // The table dictionary must be assigned before the two symbol entries are added below,
            // because they are added to this same instance.
            this.parameters = new VerificationParametersDicFF().GetFFParameters();

            // The result data entry is keyed by its own symbol string, and the ID matches the key.
            // Add throws if the verification table already holds a key with the same text.
            this.parameters.Add(VFResultData_SymbolId, new FFParameterInfo
            {
                DataValueType = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype.Opaque,
                ID = VFResultData_SymbolId,
            });

            // The trend data entry follows the same rule as the result data entry: its key and ID
            // are the same symbol, and a duplicate key makes Add throw.
            this.parameters.Add(TrendData_SymbolId, new FFParameterInfo
            {
                DataValueType = Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype.Opaque,
                ID = TrendData_SymbolId,
            });
        }
    }
    #endregion

    #region Backup FF File Builder
    /// <summary>
    /// Builder class for Backup FF parameter information.
    /// </summary>
    public class BackupParameterFFParameterInfoBuilder : FFParameterInfoBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BackupParameterFFParameterInfoBuilder" /> class.
        /// </summary>
        /// <param name="isJapan">Is in place Japan.</param>
        public BackupParameterFFParameterInfoBuilder(bool isJapan)
            : base(isJapan)
        {
        }

        /// <summary>
        /// Initializes the parameter information.
        /// </summary>
        protected override void InitializeParameterInfoMap()
        {
            // Backup uses the same configuration table as the user and sensor download builders,
            // so all three get the same parameter set.
            this.parameters = new ConfigParametersDicFF().GetFFParameters();
        }
    }
    #endregion

   #region Download User Set ParameterInformmation Builder
    /// <summary>
    /// Download parameter information builder for Download of User Set Parameter.
    /// </summary>
    public class DownloadUserParameterFFParameterInfoBuilder : FFParameterInfoBuilder
    {
        /// <summary>
        /// Initializes a new instance of the DownloadUserParameterFFParameterInfoBuilder class.
        /// </summary>
        /// <param name="isJapan">Is Location Japan</param>
        public DownloadUserParameterFFParameterInfoBuilder(bool isJapan)
            : base(isJapan)
        {
        }

        /// <summary>
        /// Initialize the parameter information.
        /// </summary>
        protected override void InitializeParameterInfoMap()
        {
            // This is the same configuration table the backup builder uses; only the class type
            // differs.
            this.parameters = new ConfigParametersDicFF().GetFFParameters();
        }
    }
    #endregion

    #region Download Sensor ParameterInformmation Builder
    /// <summary>
    /// Download parameter information builder class for Download Sensor parameter.
    /// </summary>
    public class DownloadSensorParameterFFParameterInfoBuilder : FFParameterInfoBuilder
    {
        /// <summary>
        /// Initializes a new instance of the DownloadSensorParameterFFParameterInfoBuilder class.
        /// </summary>
        /// <param name="isJapan">Is Location Japan</param>
        public DownloadSensorParameterFFParameterInfoBuilder(bool isJapan)
                : base(isJapan)
        {
        }

        /// <summary>
        /// Initialize the parameter information.
        /// </summary>
        protected override void InitializeParameterInfoMap()
        {
            // This is also the configuration table; a sensor-specific set would have to be
            // supplied here.
            this.parameters = new ConfigParametersDicFF().GetFFParameters();
        }
    }
    #endregion

    #region DatatypeInfo
    /// <summary>
    /// Build object of DatatypeInfo Class.
    /// </summary>
    public partial class DatatypeInfoBuilder : IDatatypeInfoBuilder
    {
        /// <summary>
        /// Location of DTM, Japan or not.
        /// </summary>
        private bool isJapan;

        #region IMPLEMENTED_API
        /// <summary>
        /// Initializes the specified is japan location.
        /// </summary>
        /// <param name="isJapanLocation">Whether the location of the is in Japan.
        /// <c>true</c> if the location is Japan; <c>false</c> otherwise.</param>
        public void Initialize(bool isJapanLocation)
        {
            // The flag is only stored; its effect on data type lookups depends on members of this
            // partial class kept outside this file.
            this.isJapan = isJapanLocation;
        }
        #endregion
    }
    #endregion
}
