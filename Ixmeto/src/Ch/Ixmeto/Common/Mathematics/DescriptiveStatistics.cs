/*
 * Computes summary statistics for a set of doubles. DescriptiveStatistics holds the data and fills
 * its StatisticsResult when Analyze runs: a first pass gathers min, max, sum, the running product
 * and the reciprocal sum, a second sums powers of deviations from the mean for variance, skewness
 * and kurtosis. A sorted copy then feeds Percentile for the quartiles and median. The result keeps
 * its own sorted copy, so its Percentile method works only after Analyze has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ch.Ixmeto.Common.Mathematics {
    public class DescriptiveStatisticsResult {
        internal double[] SortedData = null;

        public uint Count = 0;
        public double Sum = 0;
        public double Mean = 0;
        public double GeometricMean = 0;
        public double HarmonicMean = 0;

        public double Min = 0;
        public double Max = 0;
        public double Range = 0;

        public double Variance = 0;
        public double StdDev = 0;
        public double Skewness = 0;
        public double Kurtosis = 0;

        public double IQR = 0;
        public double Median = 0;
        public double FirstQuartile = 0;
        public double ThirdQuartile = 0;

        internal double SumOfError = 0;
        internal double SumOfErrorSquare = 0;

        public DescriptiveStatisticsResult() {
        }
        
        /// <summary>
        /// Returns p percentile of a sorted data
        /// </summary>
        /// <param name="percent">percent value must be between 0 and 100</param>
        public double Percentile(double percent) {
            // Delegates to the static interpolation on the sorted copy that Analyze stores.
            return DescriptiveStatistics.Percentile(SortedData, percent);
        }
    }

    public class DescriptiveStatistics {
        public readonly DescriptiveStatisticsResult StatisticsResult = new DescriptiveStatisticsResult();

        private readonly double[] _data = null;
        private double[] _sortedData = null;

        public DescriptiveStatistics(List<double> dataList) {
            if (dataList == null) {
                throw new ArgumentNullException(nameof(dataList));
            }
            // The list is copied, whereas the array constructor keeps the caller's array, so
            // changes to that array before Analyze are seen.
            _data = dataList.ToArray();
        }

        public DescriptiveStatistics(double[] dataArray) {
            if (dataArray == null) {
                throw new ArgumentNullException(nameof(dataArray));
            }
            _data = dataArray;
        }

        /// <summary>
        /// Calculates the statistic result based on the passed data set.
        /// </summary>
        public void Analyze() {
            StatisticsResult.Count = 0;
            // Resetting lets Analyze run again on the same instance; with no data these zeros
            // stay, and Mean and HarmonicMean become NaN from 0 / 0.
            StatisticsResult.Min = StatisticsResult.Max = StatisticsResult.Range = StatisticsResult.Mean = StatisticsResult.Sum = StatisticsResult.StdDev = StatisticsResult.Variance = 0.0;
            double[] squares = new double[_data.Length];

            double geometricDataProduct = 1;
            double harmonicDataSum = 0;

            for (int i = 0; i < _data.Length; i++)
            {
                // The first element seeds Min, Max and Mean so the later comparisons have a
                // starting point.
                if (i == 0)
                {
                    StatisticsResult.Min = _data[i];
                    StatisticsResult.Max = _data[i];
                    StatisticsResult.Mean = _data[i];
                    StatisticsResult.Range = 0;
                }
                else
                {
                    if (_data[i] < StatisticsResult.Min)
                        StatisticsResult.Min = _data[i];

                    if (_data[i] > StatisticsResult.Max)
                        StatisticsResult.Max = _data[i];
                }
                StatisticsResult.Sum += _data[i];
                squares[i] = Math.Pow(_data[i], 2);

                // A zero value makes GeometricMean 0 and, because 1 / 0 is infinity, HarmonicMean
                // 0 too; with more than one value, a negative product gives NaN from the
                // fractional root.
                geometricDataProduct *= _data[i];
                harmonicDataSum += 1.0 / _data[i];
            }
            StatisticsResult.Count = (uint)_data.Length;
            double xCount = StatisticsResult.Count;

            StatisticsResult.Mean = StatisticsResult.Sum / xCount;
            StatisticsResult.GeometricMean = Math.Pow(geometricDataProduct, 1.0 / xCount);
            StatisticsResult.HarmonicMean = 1.0 / (harmonicDataSum / xCount);

            StatisticsResult.Range = StatisticsResult.Max - StatisticsResult.Min;

            double sumOfAbsoluteErrorDeviations = 0;
            double sumOfSquaredErrorDeviationSquares = 0;
            double sumOfSquaredErrorDeviationCubes = 0;
            double sumOfSquaredErrorDeviationsQuarts = 0;
            for (int i = 0; i < _data.Length; i++) {
                double error = _data[i] - StatisticsResult.Mean;

                double errorSquare = error * error;
                double errorCube = errorSquare * error;
                double errorQuart = errorCube * error;

                sumOfAbsoluteErrorDeviations += Math.Abs(error);
                sumOfSquaredErrorDeviationSquares += errorSquare;
                sumOfSquaredErrorDeviationCubes += errorCube;
                sumOfSquaredErrorDeviationsQuarts += errorQuart;
            }

            StatisticsResult.SumOfError = sumOfAbsoluteErrorDeviations;
            StatisticsResult.SumOfErrorSquare = sumOfSquaredErrorDeviationSquares;

            double sumOfSquaredDataDeviations = sumOfSquaredErrorDeviationSquares;
            // Sample variance with n − 1. Example: 2, 4, 6 have mean 4, squared deviations summing
            // to 8, variance 4 and StdDev 2. A single value divides 0 by 0 and gives NaN.
            StatisticsResult.Variance = sumOfSquaredDataDeviations / (StatisticsResult.Count - 1.0);
            StatisticsResult.StdDev = Math.Sqrt(StatisticsResult.Variance);

            double sumOfStandardizedDifferencesCubedErrors = 0;
            for (int i = 0; i < _data.Length; i++) {
                sumOfStandardizedDifferencesCubedErrors += Math.Pow((_data[i] - StatisticsResult.Mean) / StatisticsResult.StdDev, 3);
            }

            // Adjusted sample skewness, n / ((n − 1)(n − 2)) times the summed cubes of
            // standardized deviations; with two values the denominator is zero.
            StatisticsResult.Skewness = (xCount / ((xCount - 1) * (xCount - 2))) * sumOfStandardizedDifferencesCubedErrors;

            double varianceSquare = Math.Pow(sumOfSquaredDataDeviations, 2);

            // Sample excess kurtosis: the quartic deviation sum is divided by the squared sum of
            // squared deviations, then scaled and shifted by terms in n; n − 3 in both
            // denominators means at least four values are needed.
            StatisticsResult.Kurtosis = ((xCount + 1) * xCount * (xCount - 1) / ((xCount - 2) * (xCount - 3)) * (sumOfSquaredErrorDeviationsQuarts / varianceSquare) - (3.0 * Math.Pow((xCount - 1), 2) / ((xCount - 2) * (xCount - 3))));

            _sortedData = new double[_data.Length];
            _data.CopyTo(_sortedData, 0);
            // Sorting a copy keeps _data in its original order; quartiles, median and IQR all read
            // the same sorted array.
            Array.Sort(_sortedData);

            StatisticsResult.SortedData = new double[_data.Length];
            _sortedData.CopyTo(StatisticsResult.SortedData, 0);

            StatisticsResult.FirstQuartile = Percentile(_sortedData, 25);
            StatisticsResult.ThirdQuartile = Percentile(_sortedData, 75);
            StatisticsResult.Median = Percentile(_sortedData, 50);
            StatisticsResult.IQR = Percentile(_sortedData, 75) - Percentile(_sortedData, 25);
        }

        /// <summary>
        /// Calculates the p percentile of a sorted data set.
        /// </summary>
        /// <param name="sortedData">Data set</param>
        /// <param name="p">percent value must between 0 and 100</param>
        internal static double Percentile(double[] sortedData, double p) {
            // An empty array gives NaN and a single value is returned for any p; p of 100 or more
            // returns the last value early, since its rank would index past the end.
            if (sortedData.Length == 0) return double.NaN;
            if (sortedData.Length == 1) return sortedData[0];
            if (p >= 100.0) return sortedData[sortedData.Length - 1];

            double position = (sortedData.Length + 1) * p / 100.0;
            double leftNumber, rightNumber;
            // Interpolates at the 1-based rank n. Example: for 1, 2, 3, 4 and p = 25, n = 1.75, so
            // 1 + 0.75 × (2 − 1) = 1.75; p = 50 gives n = 2.5 and the result 2.5.
            double n = (p / 100d) * (sortedData.Length - 1) + 1.0;

            // A position below 1 (small p) interpolates between the first two values.
            if (position >= 1)
            {
                leftNumber = sortedData[(int)Math.Floor(n) - 1];
                rightNumber = sortedData[(int)Math.Floor(n)];
            }
            else
            {
                leftNumber = sortedData[0];
                rightNumber = sortedData[1];
            }

            // Equal neighbours are returned directly without interpolating.
            if (leftNumber == rightNumber)
                return leftNumber;

            double part = n - Math.Floor(n);
            return leftNumber + part * (rightNumber - leftNumber);
        }
    }
}
