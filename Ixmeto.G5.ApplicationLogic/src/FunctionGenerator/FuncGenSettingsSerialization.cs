/*
 * Saves the function generator's sequence and block settings to an XML file and loads them back
 * into a FuncGenSequenceSettings instance. Writing builds the whole tree in CreateAndSaveXml, and
 * AppendSweepSettings adds one subtree per sweep. Reading starts in DeserializeFuncGenSettingsXml,
 * which stores the message sink and the target settings in fields. It then passes
 * DoDeserializeFuncGenSettingsXml to LoadSequenceFromFile as a callback, and that method and its
 * helpers set each property through reflection in ReadAndSetValue. Parse, change, missing and
 * result entries go into the shared messages object. Both directions format and parse numbers with
 * one application culture, and the format version written into a file decides which sections a
 * later read expects.
 */
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.Models.Scope.Configuration;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities.Reflection;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.FunctionGenerator.Sweep;
using Ixmeto.G5.Common;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using StringResources = Ixmeto.G5.Resources.Resources.StringResources;
using ValueItems = Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    /// <summary>
    /// Keeps per-call state in _messages and _sequenceSettings, so one instance serves one
    /// deserialization at a time; concurrent calls on the same instance would overwrite each
    /// other's fields.
    /// </summary>
    public class FuncGenSettingsSerialization : IFuncGenSettingsSerialization
    {
        #region private Member
        /// <summary>
        /// Formats every number and bool on save and parses floats and data points on load. Its
        /// name is also written into the file and compared on load, but a mismatch only adds a
        /// warning and parsing still uses this culture.
        /// </summary>
        private readonly CultureInfo _fileIoCultureInfo = Ch.Ixmeto.Common.LocalizationSettingsBase.AppCultureInfo;
        private readonly Ixmeto.Common.Logging.ILogging _logging;
        /// <summary>
        /// Files at or above this version carry PeakSweepSettings and FrequencySweepSettings
        /// subtrees; older files get both sweeps restored to defaults and reported as missing.
        /// </summary>
        private readonly Version _xmlFileVersionWithSweepSettings = new Version(2, 0);
        /// <summary>
        /// Version stamped by CreateAndSaveXml. From this version on, the frequency sweep also
        /// carries DwellPeriodsPerPoint and DwellMode.
        /// </summary>
        private readonly Version _xmlFileVersionWithPeriodsDwellModeSweepSettings = new Version(2, 1);
        /// <summary>
        /// Assigned at the start of each DeserializeFuncGenSettingsXml call and read by every
        /// private helper; it collects the parse, change, missing and result messages that the
        /// caller sees.
        /// </summary>
        private IDeserializationMessages _messages;
        /// <summary>
        /// Target of the current load, which the private helpers write into; it must be set before
        /// the callback runs.
        /// </summary>
        private FuncGenSequenceSettings _sequenceSettings;
        #endregion

        #region Constructor

        /// <summary>
        /// Rejects a null logger up front, because the load path logs fatal errors through _logging
        /// before rethrowing them.
        /// </summary>
        public FuncGenSettingsSerialization(Ixmeto.Common.Logging.ILogging logging)
        {
            _logging = logging ?? throw new ArgumentNullException(nameof(logging));
        }

        /// <summary>
        /// Takes the logger out of the wrapper. A null wrapper gives ArgumentNullException, while a
        /// wrapper whose Logger is null gives ArgumentException.
        /// </summary>
        public FuncGenSettingsSerialization(Ixmeto.Common.Logging.ILoggingWrapper loggingWrapper)
        {
            if (loggingWrapper is null) { throw new ArgumentNullException(nameof(loggingWrapper)); }
            _logging = loggingWrapper.Logger ?? throw new ArgumentException("The property Logger of the parameter loggingWrapper may not be null", nameof(loggingWrapper));
        }

        #endregion

        #region Public

        #region IFundGenSettingsSerialization
        public string SettingsFileExtension { get { return ".g5fgs"; } }
        /// <summary>
        /// Both fields must be assigned before LoadSequenceFromFile is called, because
        /// DoDeserializeFuncGenSettingsXml reads them when it runs as the callback. A null messages
        /// argument throws before either field changes; a null sequenceSettings throws after
        /// _messages has already been replaced.
        /// </summary>
        public void DeserializeFuncGenSettingsXml(string xmlFilePath, IDeserializationMessages messages, FuncGenSequenceSettings sequenceSettings)
        {
            _messages = messages ?? throw new ArgumentNullException(nameof(messages));
            _sequenceSettings = sequenceSettings ?? throw new ArgumentNullException(nameof(sequenceSettings));
            // The private reader is referenced only through this delegate, so the file is read
            // only when LoadSequenceFromFile invokes it with the path.
            var deserializeXml = new FuncGenSequenceSettings.DeserializeFuncGenSettingsXmlHandler(DoDeserializeFuncGenSettingsXml);
            sequenceSettings.LoadSequenceFromFile(xmlFilePath, deserializeXml);
        }

        /// <summary>
        /// Builds the complete document in memory and saves it once at the end, so no file is
        /// written if reading a settings property throws. The root holds XmlFileInformation (format
        /// version and culture), ApplicationVersion, and the settings element with its
        /// FuncGenSequenceSettings and FuncGenBlockSettings children.
        /// </summary>
        public void CreateAndSaveXml(string filePath, IFuncGenSequenceSettings sequenceSettings)
        {
            #region Create XMLDoc


            XmlDocument document = new XmlDocument();
            // Declares UTF-8; the empty standalone argument leaves the standalone attribute out of
            // the declaration.
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", string.Empty));
            XmlElement funcGenSettingsFileRootElement = document.CreateElement("FunctionGeneratorSettingsFile");
            {
                XmlElement xmlFileInformation = document.CreateElement("XmlFileInformation");
                {
                    XmlElement version = document.CreateElement("Version");
                    // Every save stamps the newest format version, so a freshly saved file is read
                    // back with both the sweep and the dwell sections expected.
                    version.InnerText = _xmlFileVersionWithPeriodsDwellModeSweepSettings.ToString();
                    XmlElement cultureInfo = document.CreateElement("CultureInfo");
                    // Writes the culture name, which DoDeserializeFuncGenSettingsXml compares
                    // case-insensitively with its own culture.
                    cultureInfo.InnerText = _fileIoCultureInfo.ToString();
                    xmlFileInformation.AppendChild(version);
                    xmlFileInformation.AppendChild(cultureInfo);
                }

                var versionNumbers = (new AssemblyInformation(Assembly.GetExecutingAssembly())).AssemblyFileVersion.Split('.');
                XmlElement applicationVersion = document.CreateElement("ApplicationVersion");
                {
                    XmlElement major = document.CreateElement("Major");
                    major.InnerText = versionNumbers[0];
                    XmlElement minor = document.CreateElement("Minor");
                    minor.InnerText = versionNumbers[1];
                    XmlElement build = document.CreateElement("Build");
                    build.InnerText = versionNumbers[2];
                    XmlElement revision = document.CreateElement("Revision");
                    revision.InnerText = versionNumbers[3];

                    applicationVersion.AppendChild(major);
                    applicationVersion.AppendChild(minor);
                    applicationVersion.AppendChild(build);
                    applicationVersion.AppendChild(revision);
                }

                // The element name comes from a resource string instead of a literal, so its text
                // must be a valid XML name for CreateElement to succeed.
                XmlElement funcGenSettings = document.CreateElement(StringResources.FunctionGeneratorSettings);
                {
                    XmlElement funcGenSequenceSettings = document.CreateElement("FuncGenSequenceSettings");
                    XmlElement funcGenBlockSettings = document.CreateElement("FuncGenBlockSettings");

                    // Attaching the two still-empty elements first works because the later
                    // AppendChild calls fill the same element objects.
                    funcGenSettings.AppendChild(funcGenSequenceSettings);
                    funcGenSettings.AppendChild(funcGenBlockSettings);

                    // Each element is named exactly like the settings property it stores.
                    // ReadAndSetValue looks up the property by that name and reads the element of
                    // the same name, so renaming either side breaks loading of that value.
                    XmlElement generalEnable = document.CreateElement("GeneralEnable");
                    // Bools and numbers are formatted with _fileIoCultureInfo so that the float
                    // reader, which parses with the same culture, gets back what was written. Enum
                    // values are written as their names for Enum.TryParse on load.
                    generalEnable.InnerText = sequenceSettings.GeneralEnable.ToString(_fileIoCultureInfo);
                    XmlElement funcGenTriggerMode = document.CreateElement("FuncGenTriggerMode");
                    funcGenTriggerMode.InnerText = sequenceSettings.FuncGenTriggerMode.ToString();
                    XmlElement funcGenFinishedBehaviour = document.CreateElement("FuncGenFinishedBehaviour");
                    funcGenFinishedBehaviour.InnerText = sequenceSettings.FuncGenFinishedBehaviour.ToString();
                    XmlElement functionBlockRepetitions = document.CreateElement("FunctionBlockRepetitions");
                    functionBlockRepetitions.InnerText = sequenceSettings.FunctionBlockRepetitions.ToString(_fileIoCultureInfo);
                    XmlElement delayBetweenSweeps = document.CreateElement("DelayBetweenSweeps");
                    delayBetweenSweeps.InnerText = sequenceSettings.DelayBetweenSweeps.ToString(_fileIoCultureInfo);

                    funcGenSequenceSettings.AppendChild(generalEnable);
                    funcGenSequenceSettings.AppendChild(funcGenTriggerMode);
                    funcGenSequenceSettings.AppendChild(funcGenFinishedBehaviour);
                    funcGenSequenceSettings.AppendChild(functionBlockRepetitions);
                    funcGenSequenceSettings.AppendChild(delayBetweenSweeps);

                    //FuncGenBlockSettings-nodes
                    XmlElement controlMode = document.CreateElement("PhysicalReferencePresetType");
                    // The local is called controlMode, but the element and property name is
                    // PhysicalReferencePresetType, and the reader matches on that name.
                    controlMode.InnerText = sequenceSettings.FuncGenBlockSettings.PhysicalReferencePresetType.ToString();
                    XmlElement baseFunctionType = document.CreateElement("BaseFunctionType");
                    baseFunctionType.InnerText = sequenceSettings.FuncGenBlockSettings.BaseFunctionType.ToString();
                    XmlElement enableManualScaling = document.CreateElement("EnableManualScaling");
                    enableManualScaling.InnerText = sequenceSettings.FuncGenBlockSettings.EnableManualScaling.ToString(_fileIoCultureInfo);
                    XmlElement rampTime = document.CreateElement("RampTime");
                    rampTime.InnerText = sequenceSettings.FuncGenBlockSettings.RampTime.ToString(_fileIoCultureInfo);
                    XmlElement baseFunctionRepetitions = document.CreateElement("BaseFunctionRepetitions");
                    baseFunctionRepetitions.InnerText = sequenceSettings.FuncGenBlockSettings.BaseFunctionRepetitions.ToString(_fileIoCultureInfo);
                    XmlElement peakValue = document.CreateElement("PeakValue");
                    peakValue.InnerText = sequenceSettings.FuncGenBlockSettings.PeakValue.ToString(_fileIoCultureInfo);
                    XmlElement offset = document.CreateElement("Offset");
                    offset.InnerText = sequenceSettings.FuncGenBlockSettings.Offset.ToString(_fileIoCultureInfo);
                    XmlElement frequency = document.CreateElement("Frequency");
                    frequency.InnerText = sequenceSettings.FuncGenBlockSettings.Frequency.ToString(_fileIoCultureInfo);
                    XmlElement symmetry = document.CreateElement("Symmetry");
                    symmetry.InnerText = sequenceSettings.FuncGenBlockSettings.Symmetry.ToString(_fileIoCultureInfo);
                    XmlElement aapInputEnableFilter = document.CreateElement("AapInputFilterEnable");
                    aapInputEnableFilter.InnerText = sequenceSettings.FuncGenBlockSettings.AapInputFilterEnable.ToString(_fileIoCultureInfo);
                    XmlElement aapInputType = document.CreateElement("AapInputType");
                    aapInputType.InnerText = sequenceSettings.FuncGenBlockSettings.AapInputType.ToString();
                    XmlElement aapInputFilterCutOffFreq = document.CreateElement("AapInputFilterCutOffFrequency");
                    aapInputFilterCutOffFreq.InnerText = sequenceSettings.FuncGenBlockSettings.AapInputFilterCutOffFrequency.ToString(_fileIoCultureInfo);
                    XmlElement aapInputScaleFactor = document.CreateElement("AapInputScale");
                    aapInputScaleFactor.InnerText = sequenceSettings.FuncGenBlockSettings.AapInputScale.ToString(_fileIoCultureInfo);
                    XmlElement exponentialEnable = document.CreateElement("ExponentialEnvelopeEnable");
                    exponentialEnable.InnerText = sequenceSettings.FuncGenBlockSettings.ExponentialEnvelopeEnable.ToString(_fileIoCultureInfo);
                    XmlElement exponentialTimeConstant = document.CreateElement("ExponentialEnvelopeTimeConstant");
                    exponentialTimeConstant.InnerText = sequenceSettings.FuncGenBlockSettings.ExponentialEnvelopeTimeConstant.ToString(_fileIoCultureInfo);
                    XmlElement dataPoints = document.CreateElement("DataPoints");
                    // Every point is written whatever the waveform is, but the reader keeps them
                    // only for UserDefined, ApplicationAreaProgramming and SolarArraySimulation.
                    foreach (var dataPoint in sequenceSettings.FuncGenBlockSettings.DataPoints)
                    {
                        XmlElement point = document.CreateElement("DataPoint");
                        // Time comes first and value second, joined by ", "; a point with time 0.5
                        // and value 3 in an invariant-style culture is written as "0.5, 3", which
                        // the reader splits on the comma.
                        point.InnerText = dataPoint.Item1.ToString(_fileIoCultureInfo) + ", " + dataPoint.Item2.ToString(_fileIoCultureInfo);
                        dataPoints.AppendChild(point);
                    }

                    funcGenBlockSettings.AppendChild(controlMode);
                    funcGenBlockSettings.AppendChild(baseFunctionType);
                    funcGenBlockSettings.AppendChild(enableManualScaling);
                    funcGenBlockSettings.AppendChild(rampTime);
                    funcGenBlockSettings.AppendChild(baseFunctionRepetitions);
                    funcGenBlockSettings.AppendChild(peakValue);
                    funcGenBlockSettings.AppendChild(offset);
                    funcGenBlockSettings.AppendChild(frequency);
                    funcGenBlockSettings.AppendChild(symmetry);
                    funcGenBlockSettings.AppendChild(aapInputEnableFilter);
                    funcGenBlockSettings.AppendChild(aapInputType);
                    funcGenBlockSettings.AppendChild(aapInputFilterCutOffFreq);
                    funcGenBlockSettings.AppendChild(aapInputScaleFactor);
                    funcGenBlockSettings.AppendChild(exponentialEnable);
                    funcGenBlockSettings.AppendChild(exponentialTimeConstant);
                    funcGenBlockSettings.AppendChild(dataPoints);

                    // The peak sweep is written before the frequency sweep, each under an element
                    // named after its runtime class, which is the name ReadAndSetSweepSettings
                    // searches for.
                    AppendSweepSettings(sequenceSettings.FuncGenBlockSettings.PeakSweepSettings, document, funcGenBlockSettings);
                    AppendSweepSettings(sequenceSettings.FuncGenBlockSettings.FrequencySweepSettings, document, funcGenBlockSettings);
                }


                funcGenSettingsFileRootElement.AppendChild(xmlFileInformation);
                funcGenSettingsFileRootElement.AppendChild(applicationVersion);
                funcGenSettingsFileRootElement.AppendChild(funcGenSettings);
            }

            document.AppendChild(funcGenSettingsFileRootElement);

            #endregion

            #region Save XMLDoc

            // XmlDocument.Save replaces any existing file at filePath.
            document.Save(filePath);

            #endregion
        }

        /// <summary>
        /// Writes one sweep subtree. Fields common to both sweep kinds come first, then the dwell
        /// fields only for a FrequencySweepSettings instance, then SweepTime and BlockTime.
        /// </summary>
        private void AppendSweepSettings<T>(BaseSweepSettings<T> sweepSettings, XmlDocument document, XmlElement funcGenBlockSettingsNode) where T : Enum
        {
            // Uses the runtime type name, such as PeakSweepSettings, as the element name, so
            // reading finds the subtree again through the same GetType().Name.
            XmlElement sweepsettingsNode = document.CreateElement(sweepSettings.GetType().Name);
            {
                XmlElement sweepEnable = document.CreateElement("SweepEnabled");
                sweepEnable.InnerText = sweepSettings.SweepEnabled.ToString(_fileIoCultureInfo);
                XmlElement startValue = document.CreateElement("StartValue");
                startValue.InnerText = sweepSettings.StartValue.ToString(_fileIoCultureInfo);
                XmlElement endValue = document.CreateElement("EndValue");
                endValue.InnerText = sweepSettings.EndValue.ToString(_fileIoCultureInfo);
                XmlElement sweepEndBehavior = document.CreateElement("SweepEndBehavior");
                sweepEndBehavior.InnerText = sweepSettings.SweepEndBehavior.ToString();
                XmlElement sweepMode = document.CreateElement("SweepMode");
                sweepMode.InnerText = sweepSettings.SweepMode.ToString();
                XmlElement pointsPerSweep = document.CreateElement("PointsPerSweep");
                pointsPerSweep.InnerText = sweepSettings.PointsPerSweep.ToString(_fileIoCultureInfo);
                XmlElement pointsPerDecade = document.CreateElement("PointsPerDecade");
                pointsPerDecade.InnerText = sweepSettings.PointsPerDecade.ToString(_fileIoCultureInfo);
                XmlElement dwellTimePerPoint = document.CreateElement("DwellTimePerPoint");
                dwellTimePerPoint.InnerText = sweepSettings.DwellTimePerPoint.ToString(_fileIoCultureInfo);

                XmlElement sweepTime = document.CreateElement("SweepTime");
                sweepTime.InnerText = sweepSettings.SweepTime.ToString(_fileIoCultureInfo);
                XmlElement blockTime = document.CreateElement("BlockTime");
                blockTime.InnerText = sweepSettings.BlockTime.ToString(_fileIoCultureInfo);

                sweepsettingsNode.AppendChild(sweepEnable);
                sweepsettingsNode.AppendChild(startValue);
                sweepsettingsNode.AppendChild(endValue);
                sweepsettingsNode.AppendChild(sweepEndBehavior);
                sweepsettingsNode.AppendChild(sweepMode);
                sweepsettingsNode.AppendChild(pointsPerSweep);
                sweepsettingsNode.AppendChild(pointsPerDecade);
                sweepsettingsNode.AppendChild(dwellTimePerPoint);

                // Only the frequency sweep writes DwellPeriodsPerPoint and DwellMode; the reader
                // reads them only for FrequencySweepSettings in files of version 2.1 or later.
                if (sweepSettings is FrequencySweepSettings)
                {
                    XmlElement dwellPeriodsPerPoint = document.CreateElement("DwellPeriodsPerPoint");
                    dwellPeriodsPerPoint.InnerText = sweepSettings.DwellPeriodsPerPoint.ToString(_fileIoCultureInfo);
                    XmlElement dwellMode = document.CreateElement("DwellMode");
                    dwellMode.InnerText = sweepSettings.DwellMode.ToString();
                    sweepsettingsNode.AppendChild(dwellPeriodsPerPoint);
                    sweepsettingsNode.AppendChild(dwellMode);
                }

                sweepsettingsNode.AppendChild(sweepTime);
                sweepsettingsNode.AppendChild(blockTime);
            }
            funcGenBlockSettingsNode.AppendChild(sweepsettingsNode);
        }

        #endregion

        #endregion

        #region Private

        /// <summary>
        /// Reads the file and applies values in a fixed order: the enums that later checks depend
        /// on, then the data points, the remaining block values, the sweeps according to the file
        /// version, and GeneralEnable last. Invalid or rejected single values are recorded in
        /// _messages and loading continues. A LicensingException is tolerated only for
        /// GeneralEnable and SweepEnabled; other failures leave the method as exceptions.
        /// </summary>
        private void DoDeserializeFuncGenSettingsXml(string xmlFilePath)
        {
            var document = XDocument.Load(xmlFilePath);
            // Messages are cleared only after XDocument.Load succeeds, so a file that fails to
            // load leaves the previous messages in place.
            _messages.Clear();

            // The Version constructor throws if the text is not a version string such as "2.0".
            // The comparisons below use Version ordering, so "2.0" counts as having sweeps but not
            // dwell settings.
            var xmlFileVersion = new Version(BaseFileManager.ReadValue(document, "Version"));
            // Values are still parsed with _fileIoCultureInfo after a mismatch, not with the
            // culture named in the file.
            if (!BaseFileManager.ReadValue(document, "CultureInfo").ToLower().Equals(_fileIoCultureInfo.ToString().ToLower()))
            {
                // Appends the warning followed by a blank line, so text added later starts as a
                // separate paragraph.
                _messages.ResultMessage += StringResources.WrongCultureInfoMessage + Environment.NewLine + Environment.NewLine;
            }

            //Reset Sweeps
            _sequenceSettings.FuncGenBlockSettings.FrequencySweepSettings.SweepEnabled = false;
            // Both sweeps start disabled; afterwards SweepEnabled is set only from the file by
            // ReadAndSetSweepSettings, so when the firmware check rejects sweeps they stay
            // disabled.
            _sequenceSettings.FuncGenBlockSettings.PeakSweepSettings.SweepEnabled = false;

            // BaseFunctionType must be set before the data points are handled, because
            // datasetNeeded reads it back from the settings object. If the value fails to parse,
            // the waveform type from before the load decides.
            ReadAndSetValue<FunctionGeneratorPhysicalQuantity>(document, _sequenceSettings.FuncGenBlockSettings, "PhysicalReferencePresetType", StringResources.FunctionGeneratorControlMode);
            ReadAndSetValue<FunctionGeneratorWaveformInternal>(document, _sequenceSettings.FuncGenBlockSettings, "BaseFunctionType", StringResources.BaseFunction);
            ReadAndSetValue<FuncGenTriggerMode>(document, _sequenceSettings, "FuncGenTriggerMode", StringResources.TriggerMode);
            ReadAndSetValue<FunctionGeneratorSequenceFinishBehaviour>(document, _sequenceSettings, "FuncGenFinishedBehaviour", StringResources.BehaviorWhenSequenceFinished);
            ReadAndSetValue<uint>(document, _sequenceSettings, "FunctionBlockRepetitions", StringResources.FunctionBlockRepetitions);
            ReadAndSetValue<float>(document, _sequenceSettings, "DelayBetweenSweeps", StringResources.DelayBetweenSweeps);


            // Takes all descendant elements of every DataPoints element; the result is null only
            // when the document has no root.
            var dataPoints = document.Root?.Descendants("DataPoints").Descendants();
            var list = new ObservableCollection<Tuple<float, float>>();

            // Only these three waveform types use a point table; for any other type, the points in
            // the file are ignored and DataPoints is replaced by an empty list.
            bool datasetNeeded = _sequenceSettings.FuncGenBlockSettings.BaseFunctionType == FunctionGeneratorWaveformInternal.UserDefined ||
                                 _sequenceSettings.FuncGenBlockSettings.BaseFunctionType == FunctionGeneratorWaveformInternal.ApplicationAreaProgramming ||
                                 _sequenceSettings.FuncGenBlockSettings.BaseFunctionType == FunctionGeneratorWaveformInternal.SolarArraySimulation;

            // Points are parsed only when a DataPoints element exists and the waveform needs them;
            // in every other case the empty list is assigned below.
            if (dataPoints is not null & datasetNeeded)
            {
                // One flag covers all points: bad points are skipped and good ones kept, and a
                // single "Data points" entry is reported however many points fail.
                bool errorResult = false;
                foreach (var dataPoint in dataPoints)
                {
                    // Surrounding parentheses are stripped if present, so both "1, 2" and "(1, 2)"
                    // are accepted.
                    var pointText = dataPoint?.Value.TrimStart('(').TrimEnd(')');
                    var valuePair = pointText?.Split(',');
                    if (valuePair is not null && valuePair.Length != 2)
                    {
                        valuePair = pointText.Split(new[] { ", " }, StringSplitOptions.None);
                    }
                    // A data point is accepted only when it splits into exactly two parts on the
                    // comma and both parse as floats with the settings culture. A point written as
                    // "1.5, 2" works with an invariant-style culture, because the leading space is
                    // allowed by NumberStyles.Float. A culture that uses a comma as its decimal
                    // separator splits "1,5, 2" into three parts on the comma, so such a point is
                    // split on ", " instead.
                    if (valuePair is not null && valuePair.Length==2 && float.TryParse(valuePair[0], NumberStyles.Float, _fileIoCultureInfo, out var time) && float.TryParse(valuePair[1], NumberStyles.Float, _fileIoCultureInfo, out var value))
                    {
                        list.Add(new Tuple<float, float>(time, value));
                    }
                    else { errorResult = true; }
                }

                if (errorResult)
                {
                    _messages.ParseMessages.Add("Data points");
                }
                // The new collection replaces the old one even when some points failed, so the
                // table afterwards holds only the points that parsed.
                _sequenceSettings.FuncGenBlockSettings.DataPoints = list;
            }
            else
            {
                _sequenceSettings.FuncGenBlockSettings.DataPoints = list;
            }
            
            // A value that fails to parse here keeps the value it had before the load and only
            // adds a parse entry.
            ReadAndSetValue<bool>(document, _sequenceSettings.FuncGenBlockSettings, "EnableManualScaling", StringResources.EnableManualScaling);
            ReadAndSetValue<float>(document, _sequenceSettings.FuncGenBlockSettings, "RampTime", StringResources.RampTime);
            ReadAndSetValue<uint>(document, _sequenceSettings.FuncGenBlockSettings, "BaseFunctionRepetitions", StringResources.BaseFunctionRepetitions);
            ReadAndSetValue<float>(document, _sequenceSettings.FuncGenBlockSettings, "PeakValue", StringResources.PeakValue);
            ReadAndSetValue<float>(document, _sequenceSettings.FuncGenBlockSettings, "Offset", StringResources.Offset);
            ReadAndSetValue<float>(document, _sequenceSettings.FuncGenBlockSettings, "Frequency", StringResources.Frequency);
            ReadAndSetValue<float>(document, _sequenceSettings.FuncGenBlockSettings, "Symmetry", StringResources.Symmetry);
            ReadAndSetValue<bool>(document, _sequenceSettings.FuncGenBlockSettings, "AapInputFilterEnable", StringResources.EnableAapInputFilter);
            ReadAndSetValue<FunctionGeneratorPhysicalQuantity>(document, _sequenceSettings.FuncGenBlockSettings, "AapInputType", StringResources.AAPInputType);
            ReadAndSetValue<float>(document, _sequenceSettings.FuncGenBlockSettings, "AapInputFilterCutOffFrequency", StringResources.AAPInputFilter);
            ReadAndSetValue<float>(document, _sequenceSettings.FuncGenBlockSettings, "AapInputScale", StringResources.AAPInputScale);
            ReadAndSetValue<bool>(document, _sequenceSettings.FuncGenBlockSettings, "ExponentialEnvelopeEnable", StringResources.EnableExponentialEnvelope);
            ReadAndSetValue<float>(document, _sequenceSettings.FuncGenBlockSettings, "ExponentialEnvelopeTimeConstant", StringResources.ExponentialEnvelope);

            // A file of version 1.0 skips this branch, so both sweeps are restored to defaults and
            // reported missing; a 2.0 or 2.1 file reads both sweep subtrees.
            if (xmlFileVersion >= _xmlFileVersionWithSweepSettings)
            {
                try
                {
                    // Only the peak sweep object is checked. If it throws NotSupportedException,
                    // neither sweep is read and both stay disabled from the reset above.
                    _sequenceSettings.FuncGenBlockSettings.PeakSweepSettings.CheckIfSweepIsSupportedByFirmware();
                    ReadAndSetSweepSettings(_sequenceSettings.FuncGenBlockSettings.PeakSweepSettings, document, xmlFileVersion);
                    ReadAndSetSweepSettings(_sequenceSettings.FuncGenBlockSettings.FrequencySweepSettings, document, xmlFileVersion);
                }
                catch (NotSupportedException)
                {
                    // This assignment replaces ResultMessage, so a culture warning added earlier
                    // in this call no longer appears.
                    _messages.ResultMessage = StringResources.SweepNotSupportedMessage + Environment.NewLine + Environment.NewLine;
                }
            }
            else
            {
                // Files older than 2.0 carry no sweep section, so each sweep is set to defaults
                // and listed as missing.
                _sequenceSettings.FuncGenBlockSettings.PeakSweepSettings.RestoreToDefault();
                _messages.MissingMessages.Add(StringResources.PeakSweep);
                _sequenceSettings.FuncGenBlockSettings.FrequencySweepSettings.RestoreToDefault();
                _messages.MissingMessages.Add(StringResources.FrequencySweep);
            }
            // GeneralEnable is set last, after every other value is in place. When its setter
            // fails with a LicensingException, the value is forced to false; ReadAndSetValue has
            // already recorded a change entry for it before rethrowing.
            try
            {
                ReadAndSetValue<bool>(document, _sequenceSettings, "GeneralEnable", StringResources.GeneralEnable);
            }
            catch (TargetInvocationException ex)
            {
                if (ex.InnerException is LicensingException)
                {
                    _sequenceSettings.GeneralEnable = false;
                }
                else
                {
                    // Any other inner exception is logged as fatal and rethrown with its original
                    // stack.
                    _logging.LogFatal(ex.Message ?? "");
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads one sweep subtree into the given sweep object. The subtree is found by the
        /// object's runtime type name and placed in its own XDocument, so lookups by element name
        /// such as StartValue stay inside this sweep and cannot hit the other sweep's element of
        /// the same name.
        /// </summary>
        private void ReadAndSetSweepSettings<T>(BaseSweepSettings<T> sweepSettings, XDocument document, Version xmlFileVersion) where T:Enum
        {
            var typeName = sweepSettings.GetType().Name;
            var sweepSettingsInDocument = document.Descendants(typeName).FirstOrDefault();
            var sweepSettingsDocument = new XDocument(sweepSettingsInDocument);
            // Chooses the prefix by T: FrequencySweepEndBehavior means the frequency sweep, and
            // any other enum the peak sweep. Every message from this method then reads "prefix:
            // label".
            string propertyNameInViewPrefix = typeof(T) == typeof(FrequencySweepEndBehavior) ? StringResources.FrequencySweep : StringResources.PeakSweep;
            try
            {
                // SweepEnabled is read first. A LicensingException from its setter is swallowed
                // here after ReadAndSetValue added a change entry, and the remaining sweep values
                // are still read; other inner exceptions are logged and rethrown.
                ReadAndSetValue<bool>(sweepSettingsDocument, sweepSettings, "SweepEnabled", StringResources.SweepEnable, propertyNameInViewPrefix);
            }
            catch (TargetInvocationException ex)
            {
                if (ex.InnerException is not LicensingException)
                {
                    _logging.LogFatal(ex.Message ?? "");
                    throw;
                }
            }
            
            if (Enum.TryParse(BaseFileManager.ReadValue(sweepSettingsDocument, "SweepMode"), out FunctionGeneratorSweepMode sweepModeFromFile))
            {
                // For the step modes, the start and end values are set before the mode. For
                // linear and exponential, the mode is set first and the values after it. The setters
                // may validate or rescale values depending on the current mode, so this order
                // decides which values survive. A mode that parses but is none of these four sets
                // neither the mode nor the start and end values, and no message is recorded.
                if (sweepModeFromFile == FunctionGeneratorSweepMode.LinearStep || sweepModeFromFile == FunctionGeneratorSweepMode.ExponentialStep)
                {
                    ReadAndSetSweepValues(sweepSettings, typeName, sweepSettingsDocument, propertyNameInViewPrefix);
                    ReadAndSetValue<FunctionGeneratorSweepMode>(sweepSettingsDocument, sweepSettings, "SweepMode", StringResources.SweepMode, propertyNameInViewPrefix);
                }
                else if (sweepModeFromFile == FunctionGeneratorSweepMode.Linear || sweepModeFromFile == FunctionGeneratorSweepMode.Exponential)
                {
                    ReadAndSetValue<FunctionGeneratorSweepMode>(sweepSettingsDocument, sweepSettings, "SweepMode", StringResources.SweepMode, propertyNameInViewPrefix);
                    ReadAndSetSweepValues(sweepSettings, typeName, sweepSettingsDocument, propertyNameInViewPrefix);
                }
            }
            else
            {
                // An unparseable mode skips the mode and the start and end values, and adds one
                // parse entry made of the sweep prefix and the SweepMode label.
                string parsePropertyNameInView = $"{propertyNameInViewPrefix}: {StringResources.SweepMode}";
                _messages.ParseMessages.Add(parsePropertyNameInView);
            }
            // The end-behaviour enum differs per sweep kind, so it is chosen by the runtime type
            // name; a type matching neither name reads no end behaviour.
            if (typeName.Equals(nameof(PeakSweepSettings)))
            {
                ReadAndSetValue<PeakSweepEndBehavior>(sweepSettingsDocument, sweepSettings, "SweepEndBehavior", StringResources.SweepEndBehavior, propertyNameInViewPrefix);
            }
            else if (typeName.Equals(nameof(FrequencySweepSettings)))
            {
                ReadAndSetValue<FrequencySweepEndBehavior>(sweepSettingsDocument, sweepSettings, "SweepEndBehavior", StringResources.SweepEndBehavior, propertyNameInViewPrefix);
            }
            ReadAndSetValue<ushort>(sweepSettingsDocument, sweepSettings, "PointsPerSweep", StringResources.PointsPerSweep, propertyNameInViewPrefix);
            ReadAndSetValue<ushort>(sweepSettingsDocument, sweepSettings, "PointsPerDecade", StringResources.PointsPerDecade, propertyNameInViewPrefix);
            
            ReadAndSetValue<float>(sweepSettingsDocument, sweepSettings, "DwellTimePerPoint", StringResources.DwellTimePerPoint, propertyNameInViewPrefix);
            if (typeName.Equals(nameof(FrequencySweepSettings)))
            {
                // A 2.0 file takes the else branch, which restores the dwell mode to default and
                // reports DwellPeriodsPerPoint and DwellMode as missing; a 2.1 file reads both
                // when the support check passes.
                if (xmlFileVersion >= _xmlFileVersionWithPeriodsDwellModeSweepSettings)
                {
                    if (sweepSettings.IsDwellPeriodsPerPointSupported())
                    {
                        ReadAndSetValue<ushort>(sweepSettingsDocument, sweepSettings, "DwellPeriodsPerPoint", StringResources.DwellPeriodsPerPoint, propertyNameInViewPrefix);
                        ReadAndSetValue<FunctionGeneratorSweepDwellMode>(sweepSettingsDocument, sweepSettings, "DwellMode", StringResources.DwellMode, propertyNameInViewPrefix);
                    }
                    else
                    {
                        // Assigns ResultMessage instead of appending to it, and the dwell values
                        // keep whatever they held before.
                        _messages.ResultMessage = StringResources.DwellPeriodsPerPointNotSupportedMessage + Environment.NewLine + Environment.NewLine;
                    }
                }
                else
                {
                    // Resets through _sequenceSettings instead of the sweepSettings parameter;
                    // when called from DoDeserializeFuncGenSettingsXml, both refer to the same
                    // frequency sweep object.
                    _sequenceSettings.FuncGenBlockSettings.FrequencySweepSettings.RestoreDwellModeToDefault();
                    _messages.MissingMessages.Add(StringResources.FrequencySweep + ": " + StringResources.DwellPeriodsPerPoint);
                    _messages.MissingMessages.Add(StringResources.FrequencySweep + ": " + StringResources.DwellMode);
                }
            }
            // SweepTime and BlockTime are set after every other sweep value, including mode,
            // points and dwell settings.
            ReadAndSetValue<float>(sweepSettingsDocument, sweepSettings, "SweepTime", StringResources.SweepTime, propertyNameInViewPrefix);
            ReadAndSetValue<float>(sweepSettingsDocument, sweepSettings, "BlockTime", StringResources.BlockTime, propertyNameInViewPrefix);
        }

        /// <summary>
        /// Sets StartValue and EndValue. The two sweep kinds differ only in the label used for
        /// messages, and a type matching neither name sets nothing.
        /// </summary>
        private void ReadAndSetSweepValues<T>(BaseSweepSettings<T> sweepSettings, string typeName, XDocument sweepSettingsDocument, string propertyNameInViewPrefix) where T : Enum
        {
            if (typeName.Equals(nameof(PeakSweepSettings)))
            {
                ReadAndSetValue<float>(sweepSettingsDocument, sweepSettings, "StartValue", StringResources.StartValue, propertyNameInViewPrefix);
                ReadAndSetValue<float>(sweepSettingsDocument, sweepSettings, "EndValue", StringResources.EndValue, propertyNameInViewPrefix);
            }
            else if (typeName.Equals(nameof(FrequencySweepSettings)))
            {
                ReadAndSetValue<float>(sweepSettingsDocument, sweepSettings, "StartValue", StringResources.StartFrequency, propertyNameInViewPrefix);
                ReadAndSetValue<float>(sweepSettingsDocument, sweepSettings, "EndValue", StringResources.EndFrequency, propertyNameInViewPrefix);
            }
        }

        /// <summary>
        /// Sets one property from the file. It finds a public property named propertyName, reads
        /// the element of that name through BaseFileManager.ReadValue, parses the text as T, sets
        /// the property by reflection and reads it back. A missing property or a failed parse adds
        /// a ParseMessages entry. A read-back value that differs from the one set, meaning the
        /// setter adjusted or refused it, adds a ChangeMessages entry. T must be bool, uint,
        /// ushort, float or an enum; for any other struct, nothing is set or recorded.
        /// </summary>
        private void ReadAndSetValue<T>(XDocument document, object objectToSetValue, string propertyName, string propertyNameInView, string propertyNameInViewPrefix = "")
                where T : struct
        {
            var objectProperty = objectToSetValue.GetType().GetProperty(propertyName);
            // With prefix "P" and label "L", the view name becomes "P: L"; with the default empty
            // prefix it stays "L".
            propertyNameInView = propertyNameInViewPrefix.Length > 0 ? propertyNameInViewPrefix + ": " + propertyNameInView : propertyNameInView;

            // A property missing on the object counts as a parse problem, and the file is not read
            // for it.
            if (objectProperty == null)
            {
                _messages.ParseMessages.Add(propertyNameInView);
                return;
            }
            try
            {
                // The branches are separate ifs, but T is a single type, so at most one of them
                // runs.
                if (typeof(T) == typeof(bool))
                {
                    if (bool.TryParse(BaseFileManager.ReadValue(document, objectProperty.Name), out bool value))
                    {
                        objectProperty.SetValue(objectToSetValue, value);
                        // Reading the property back after setting it catches a setter that clamps
                        // or ignores the value.
                        if ((bool)objectProperty.GetValue(objectToSetValue) != value)
                        {
                            _messages.ChangeMessages.Add(propertyNameInView);
                        }
                    }
                    else
                    {
                        _messages.ParseMessages.Add(propertyNameInView);
                    }
                }
                if (typeof(T) == typeof(uint))
                {
                    // uint.TryParse rejects negative text and values above uint.MaxValue, so "-1"
                    // produces a parse entry instead of a change.
                    if (uint.TryParse(BaseFileManager.ReadValue(document, objectProperty.Name), out uint value))
                    {
                        objectProperty.SetValue(objectToSetValue, value);
                        if ((uint)objectProperty.GetValue(objectToSetValue) != value)
                        {
                            _messages.ChangeMessages.Add(propertyNameInView);
                        }
                    }
                    else
                    {
                        _messages.ParseMessages.Add(propertyNameInView);
                    }
                }
                if (typeof(T) == typeof(ushort))
                {
                    // Accepts only 0 to 65535; text such as "70000" produces a parse entry.
                    if (ushort.TryParse(BaseFileManager.ReadValue(document, objectProperty.Name), out ushort value))
                    {
                        objectProperty.SetValue(objectToSetValue, value);
                        if ((ushort)objectProperty.GetValue(objectToSetValue) != value)
                        {
                            _messages.ChangeMessages.Add(propertyNameInView);
                        }
                    }
                    else
                    {
                        _messages.ParseMessages.Add(propertyNameInView);
                    }
                }
                if (typeof(T) == typeof(float))
                {
                    // Like the data points, this parse uses _fileIoCultureInfo, the culture the
                    // file was written with.
                    if (float.TryParse(BaseFileManager.ReadValue(document, objectProperty.Name), NumberStyles.Float, _fileIoCultureInfo, out float value))
                    {
                        objectProperty.SetValue(objectToSetValue, value);
                        // The comparison uses the AlmostEquals extension with float.Epsilon as its
                        // tolerance argument, not !=.
                        if (!((float)objectProperty.GetValue(objectToSetValue)).AlmostEquals(value, float.Epsilon))
                        {
                            _messages.ChangeMessages.Add(propertyNameInView);
                        }
                    }
                    else
                    {
                        _messages.ParseMessages.Add(propertyNameInView);
                    }
                }
                // For any enum type BaseType is System.Enum, so this branch handles every enum T.
                if (typeof(T).BaseType == typeof(Enum))
                {
                    // This Enum.TryParse overload is case-sensitive and also accepts numeric text,
                    // so "7" parses even when no member has that value.
                    if (Enum.TryParse(BaseFileManager.ReadValue(document, objectProperty.Name), out T value))
                    {
                        objectProperty.SetValue(objectToSetValue, value);
                        // Uses object Equals on the boxed value, since T is generic and cannot be
                        // compared with != here.
                        if (!objectProperty.GetValue(objectToSetValue).Equals(value))
                        {
                            _messages.ChangeMessages.Add(propertyNameInView);
                        }
                    }
                    else
                    {
                        _messages.ParseMessages.Add(propertyNameInView);
                    }
                }
            }
            catch (TargetInvocationException ex)
            {
                // PropertyInfo.SetValue wraps a setter's exception in TargetInvocationException. A
                // ValueItemException is recorded as a change and swallowed, so loading continues
                // and the property keeps its old value.
                if (ex.InnerException is ValueItems.ValueItemException)
                {
                    _messages.ChangeMessages.Add(propertyNameInView);
                }
                else if (ex.InnerException is LicensingException)
                {
                    // LicensingException is recorded and rethrown; only the GeneralEnable and
                    // SweepEnabled callers catch it, so for any other property it ends the load.
                    _messages.ChangeMessages.Add(propertyNameInView);
                    throw;
                }
                else
                {
                    // Any other inner exception is logged as fatal and rethrown.
                    _logging.LogFatal(ex.Message ?? "");
                    throw;
                }
            }
        }
        #endregion
    }
}
