/*
 * Computes a solar array current-voltage curve with its maximum power point, and normalized
 * irradiance and temperature lookup tables, by configuring a fresh EN50530 model wrapper from
 * SASCurveCalculationParameters on each call. Both public methods check the model type first and
 * then the cell technology. When a check fails, the remaining work is skipped and an error code is
 * returned with an empty result. CalculateSasCurve clamps the inputs, rejects near-zero values and
 * estimates the MPP from fill factors. It then lets the wrapper fill the buffers, and replaces the
 * estimates with the computed MPP and the curve's endpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixmeto.G5.Common;
using Ixmeto.G5.MathModelEN50530Wrapper;

namespace Ixmeto.G5.ApplicationLogic.SolarArraySimulation
{
    public class SolarArraySimulationMathModel
    {
        /// <summary>
        /// Both tables have 128 rows. In the irradiance table, row 0 is reserved for zero
        /// irradiance, which leaves 127 rows for the geometric sequence from 1 to 2000.
        /// </summary>
        private const uint SasIrradianceLookupSize = 128;
        private const uint SasTemperatureLookupSize = 128;

        /// <summary>
        /// Calculate MPP (maximal power point) of array
        /// </summary>
        /// <param name="sasCurveCalculationParameters">MPP calculation parameters</param>
        /// <returns>Calculated MPP and error code</returns>
        public (SasErrorCode, SASCurve) CalculateSasCurve(SASCurveCalculationParameters sasCurveCalculationParameters)
        {
            var sasTechnologyParamsEn50530Data = sasCurveCalculationParameters.SasTechnologyParamsEn50530Data;
            var maxArraySize = sasCurveCalculationParameters.MaxArraySize;
            var mathModelType = sasCurveCalculationParameters.MathModelType;
            var cellTechnology = sasCurveCalculationParameters.CellTechnology;
            var systemNominalVoltage = sasCurveCalculationParameters.SystemNominalVoltage;
            var systemMaximalCurrent = sasCurveCalculationParameters.SystemMaximalCurrent;
            var openCircuitVoltage = sasCurveCalculationParameters.OpenCircuitVoltage;
            var shortCircuitCurrent = sasCurveCalculationParameters.ShortCircuitCurrent;
            var nominalIrradiance = sasCurveCalculationParameters.NominalIrradiance;
            var nominalTemperature = sasCurveCalculationParameters.NominalTemperature;

            // Holds the first failure found. Every later check is guarded by SasErrorCode.None, so
            // an unknown model type hides a bad cell technology or a zero open-circuit voltage.
            var sasErrorCode = SasErrorCode.None;
            var mppVoltage = 0.0f;
            var mppCurrent = 0.0f;
            var numberOfPointsCreated = 0U;
            // The buffers are sized to MaxArraySize and are later trimmed to the point count that
            // the wrapper reports.
            var voltageArray = new double[maxArraySize];
            var currentArray = new double[maxArraySize];

            if (!IsValidSasMathModel(mathModelType, false))
            {
                sasErrorCode = SasErrorCode.UnknownMathModel;
            }

            if (sasErrorCode == SasErrorCode.None && !IsValidSasCellTechnology(cellTechnology))
            {
                sasErrorCode = SasErrorCode.UnknownCellTechnology;
            }

            if (sasErrorCode == SasErrorCode.None)
            {
                var mathModelEn50530 = new MathModelEN50530();

                // After clamping, values below 1e-5, which includes zero and any negative input,
                // are reported as CreateWithNullParam before the wrapper is configured.
                var minAllowedParameterValue = 1e-05f;
                // Worked example for a 1000 V, 60 A system: incrementU = 1000 / 4000 = 0.25 V and
                // incrementI = 60 / 12000 = 0.005 A.
                var incrementU = (double)systemNominalVoltage / 4000;
                var incrementI = (double)systemMaximalCurrent / 12000;

                // Do not use the reference resolution (incrementU, incrementI) here, otherwise last point would be lost
                var requiredResolutionU = (double)systemNominalVoltage / 36000;
                // For the same system: 1000 / 36000 ≈ 0.0278 V and 60 / 36000 ≈ 0.00167 A. These
                // are nine and three times finer than incrementU and incrementI.
                var requiredResolutionI = (double)systemMaximalCurrent / 36000;

                // Only the upper bound is enforced here, so 1200 V on a 1000 V system is modelled
                // as 1000 V. Low values are caught by the threshold checks below.
                openCircuitVoltage = openCircuitVoltage > systemNominalVoltage ? systemNominalVoltage : openCircuitVoltage;
                shortCircuitCurrent = shortCircuitCurrent > systemMaximalCurrent ? systemMaximalCurrent : shortCircuitCurrent;

                // Fill-factor estimate, for example 1000 V × FFv 0.8 = 800 V. The caller receives
                // it on the CreateWithNullParam and CreateCurveMaxError paths. Only success
                // overwrites it.
                mppVoltage = openCircuitVoltage * sasTechnologyParamsEn50530Data.FFv;
                mppCurrent = shortCircuitCurrent * sasTechnologyParamsEn50530Data.FFi;

                if (sasErrorCode == SasErrorCode.None && openCircuitVoltage < minAllowedParameterValue)
                {
                    sasErrorCode = SasErrorCode.CreateWithNullParam;
                }

                if (sasErrorCode == SasErrorCode.None && shortCircuitCurrent < minAllowedParameterValue)
                {
                    sasErrorCode = SasErrorCode.CreateWithNullParam;
                }

                if (sasErrorCode == SasErrorCode.None)
                {
                    // The same eleven setters appear in
                    // CalculateIrradianceAndTemperatureLookupTables, so a new coefficient must be
                    // added in both places. FFv goes to the setter named SetFFu.
                    mathModelEn50530.SetAlpha(sasTechnologyParamsEn50530Data.Alpha);
                    mathModelEn50530.SetBeta(sasTechnologyParamsEn50530Data.Beta);
                    mathModelEn50530.SetCG(sasTechnologyParamsEn50530Data.CG);
                    mathModelEn50530.SetCR(sasTechnologyParamsEn50530Data.CR);
                    mathModelEn50530.SetCV(sasTechnologyParamsEn50530Data.CV);
                    mathModelEn50530.SetFFi(sasTechnologyParamsEn50530Data.FFi);
                    mathModelEn50530.SetFFu(sasTechnologyParamsEn50530Data.FFv);
                    mathModelEn50530.SetNominalIrradiance(nominalIrradiance);
                    mathModelEn50530.SetNominalTemperature(nominalTemperature);
                    mathModelEn50530.SetOpenCircuitVoltage(openCircuitVoltage);
                    mathModelEn50530.SetShortCircuitCurrent(shortCircuitCurrent);

                    // do NOT use the EN50530 increments here for calculation of the curve, or the last point of the curve would be lost!!!
                    if (!mathModelEn50530.CreateCurveAndCalculateMpp(incrementU, incrementI, maxArraySize, incrementI,
                        requiredResolutionU, requiredResolutionI, false, ref numberOfPointsCreated, ref voltageArray, ref currentArray))
                    {
                        sasErrorCode = SasErrorCode.CreateCurveMaxError;
                    }
                    else
                    {
                        // With two or more points, the curve's last voltage and first current
                        // replace the clamped inputs. With zero or one point, the clamped inputs
                        // are returned.
                        if (numberOfPointsCreated > 1)
                        {
                            openCircuitVoltage = (float)voltageArray[numberOfPointsCreated - 1];
                            shortCircuitCurrent = (float)currentArray[0];
                        }

                        mppVoltage = (float)mathModelEn50530.GetCalculatedMPPVoltage();
                        mppCurrent = (float)mathModelEn50530.GetCalculatedMPPCurrent();
                    }
                }
            }

            // Take trims the buffers to the reported count. When an error stops the method before
            // the curve call the count is 0, so both arrays are empty while the scalar fields keep
            // whatever was assigned so far.
            var sasCurve = new SASCurve
            {
                MppVoltage = mppVoltage,
                MppCurrent = mppCurrent,
                OpenCircuitVoltage = openCircuitVoltage,
                ShortCircuitCurrent = shortCircuitCurrent,
                VoltageArray = voltageArray.Take((int)numberOfPointsCreated).ToArray(),
                CurrentArray = currentArray.Take((int)numberOfPointsCreated).ToArray(),
                NumberOfPointsCreated = numberOfPointsCreated
            };

            return (sasErrorCode, sasCurve);
        }

        /// <summary>
        /// Builds two 128-row tables of (input, open-circuit voltage ratio, short-circuit current
        /// ratio): one over irradiance at nominal temperature, and one over temperature at nominal
        /// irradiance. Unlike CalculateSasCurve, it neither clamps the inputs to system limits nor
        /// checks them against a minimum.
        /// </summary>
        public (SasErrorCode, List<Tuple<float, float, float>>, List<Tuple<float, float, float>>) CalculateIrradianceAndTemperatureLookupTables(SASCurveCalculationParameters sasCurveCalculationParameters)
        {
            var sasErrorCode = SasErrorCode.None;
            var irradianceTable = new List<Tuple<float, float, float>>();
            var temperatureTable = new List<Tuple<float, float, float>>();

            var sasTechnologyParamsEn50530Data = sasCurveCalculationParameters.SasTechnologyParamsEn50530Data;
            var mathModelType = sasCurveCalculationParameters.MathModelType;
            var cellTechnology = sasCurveCalculationParameters.CellTechnology;
            var openCircuitVoltage = sasCurveCalculationParameters.OpenCircuitVoltage;
            var shortCircuitCurrent = sasCurveCalculationParameters.ShortCircuitCurrent;
            var nominalIrradiance = sasCurveCalculationParameters.NominalIrradiance;
            var nominalTemperature = sasCurveCalculationParameters.NominalTemperature;

            if (!IsValidSasMathModel(mathModelType, false))
            {
                sasErrorCode = SasErrorCode.UnknownMathModel;
            }

            if (sasErrorCode == SasErrorCode.None && !IsValidSasCellTechnology(cellTechnology))
            {
                sasErrorCode = SasErrorCode.UnknownCellTechnology;
            }

            if (sasErrorCode == SasErrorCode.None)
            {
                var mathModelEn50530 = new MathModelEN50530();
                mathModelEn50530.SetAlpha(sasTechnologyParamsEn50530Data.Alpha);
                mathModelEn50530.SetBeta(sasTechnologyParamsEn50530Data.Beta);
                mathModelEn50530.SetCG(sasTechnologyParamsEn50530Data.CG);
                mathModelEn50530.SetCR(sasTechnologyParamsEn50530Data.CR);
                mathModelEn50530.SetCV(sasTechnologyParamsEn50530Data.CV);
                mathModelEn50530.SetFFi(sasTechnologyParamsEn50530Data.FFi);
                mathModelEn50530.SetFFu(sasTechnologyParamsEn50530Data.FFv);
                mathModelEn50530.SetNominalIrradiance(nominalIrradiance);
                mathModelEn50530.SetNominalTemperature(nominalTemperature);
                mathModelEn50530.SetOpenCircuitVoltage(openCircuitVoltage);
                mathModelEn50530.SetShortCircuitCurrent(shortCircuitCurrent);

                var irradianceArray1 = new float[SasIrradianceLookupSize];
                var irradianceArray2 = new float[SasIrradianceLookupSize];
                var irradianceArray3 = new float[SasIrradianceLookupSize];
                var irradiationMin = 1.0;
                var irradiationMax = 2000.0;
                var irradiation = irradiationMin;
                // The step is chosen so that 126 multiplications take 1 to 2000: (2000 /
                // 1)^(1/126) ≈ 1.0622, about 6.2 % per row.
                var irradiationGrowthFactor = Math.Pow(irradiationMax / irradiationMin, 1.0 / (SasIrradianceLookupSize - 2));
                // Reference values at nominal conditions that divide every ratio, so a row at
                // exactly nominal conditions reads 1.0. In double arithmetic a zero reference
                // gives infinity or NaN rather than an exception.
                var ioAtE = mathModelEn50530.GetShortCircuitCurrentAt(nominalIrradiance, nominalTemperature);
                var uocAtE = mathModelEn50530.GetOpenCircuitVoltageRealAt(nominalIrradiance, nominalTemperature);
                // Row 0 is filled separately at zero irradiance, because the geometric sequence
                // starting at 1.0 never reaches zero.
                irradianceArray1[0] = 0.0f;
                irradianceArray3[0] = (float)(mathModelEn50530.GetShortCircuitCurrentAt(0.0, nominalTemperature) / ioAtE);
                irradianceArray2[0] = (float)(mathModelEn50530.GetOpenCircuitVoltageRealAt(0.0, nominalTemperature) / uocAtE);
                // Row i (i ≥ 1) uses 1.0 × factor^(i−1), so row 1 is 1 and row 127 is 2000, up to
                // rounding.
                for (var i = 1U; i < SasIrradianceLookupSize; i++)
                {
                    irradianceArray1[i] = (float)irradiation;
                    irradianceArray3[i] = (float)(mathModelEn50530.GetShortCircuitCurrentAt(irradiation, nominalTemperature) / ioAtE);
                    irradianceArray2[i] = (float)(mathModelEn50530.GetOpenCircuitVoltageRealAt(irradiation, nominalTemperature) / uocAtE);
                    irradiation *= irradiationGrowthFactor;
                }

                var temperatureArray1 = new float[SasTemperatureLookupSize];
                var temperatureArray2 = new float[SasTemperatureLookupSize];
                var temperatureArray3 = new float[SasTemperatureLookupSize];
                var nonRelativityTemperatureMin = -175.0;
                var nonRelativityTemperatureMax = 175.0;
                var nonRelativityTemperature = nonRelativityTemperatureMin;
                // 350 / 127 ≈ 2.756 °C per row. Row 0 is −175, and row 127 reaches 175 apart from
                // the rounding that accumulates over repeated addition.
                var nonRelativityTemperatureIncrement = (nonRelativityTemperatureMax - nonRelativityTemperatureMin) / (SasTemperatureLookupSize - 1);
                for (var i = 0U; i < SasTemperatureLookupSize; i++)
                {
                    temperatureArray1[i] = (float)nonRelativityTemperature;
                    temperatureArray3[i] = (float)(mathModelEn50530.GetShortCircuitCurrentAt(nominalIrradiance, nonRelativityTemperature) / ioAtE);
                    temperatureArray2[i] = (float)(mathModelEn50530.GetOpenCircuitVoltageRealAt(nominalIrradiance, nonRelativityTemperature) / uocAtE);
                    nonRelativityTemperature += nonRelativityTemperatureIncrement;
                }

                // The tuples are ordered (input, voltage ratio, current ratio), taken from arrays
                // 1, 2 and 3, even though array 3 is filled before array 2 above.
                for (var i = 0; i < SasIrradianceLookupSize; i++)
                {
                    irradianceTable.Add(new Tuple<float, float, float>(irradianceArray1[i], irradianceArray2[i], irradianceArray3[i]));
                }

                for (var i = 0; i < SasTemperatureLookupSize; i++)
                {
                    temperatureTable.Add(new Tuple<float, float, float>(temperatureArray1[i], temperatureArray2[i], temperatureArray3[i]));
                }
            }

            // On a validation error both lists are returned empty.
            return (sasErrorCode, irradianceTable, temperatureTable);
        }

        /// <summary>
        /// Both callers pass false, so None is rejected and FprEn50530 is the only accepted model.
        /// </summary>
        private bool IsValidSasMathModel(SolarArraySimulationModelType mathModelType, bool allowMathModelNone)
        {
            return (allowMathModelNone && mathModelType == SolarArraySimulationModelType.None) || mathModelType == SolarArraySimulationModelType.FprEn50530;
        }

        /// <summary>
        /// UserDefined is accepted alongside the two presets because parameters are always read from the
        /// supplied technology data, not from the cell technology setting.
        /// </summary>
        private bool IsValidSasCellTechnology(SolarArrayCellTechnology cellTechnology)
        {
            return cellTechnology == SolarArrayCellTechnology.ThinFilm || cellTechnology == SolarArrayCellTechnology.Csi || cellTechnology == SolarArrayCellTechnology.UserDefined;
        }
    }
}
