/*
 * Reads a comma-separated drive cycle file into an in-memory list of power and time pairs, which
 * callers fetch through GetValues.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.WebAPI.SimServices.Exhibition;

internal class DriveCycleReader
{
    /// <summary>
    /// Never cleared, so each LoadDriveCycleData call appends to the rows of earlier loads.
    /// </summary>
    private List<(float Power, float Time)> _exhibitionValues = new();

    protected ILogging Log { get; set; }
    
    public DriveCycleReader()
    {
        Log = new LoggingProvider().GetLogger("Simulation");
        Log.LogInfo("DriveCycleReader initialized.");
    }

    public void LoadDriveCycleData(string filePath)
    {
        if (!File.Exists(filePath))
        {
            Log.LogError("Drive cycle file not found: " + filePath);
            return;
        }

        var lines = File.ReadAllLines(filePath);

        // Skip the header line and process the rest
        for (int i = 1; i < lines.Length; i++)
        {
            var fields = lines[i].Split(',');
            
            // Ensure there are enough fields
            if (fields.Length >= 2)
            {
                // Column 0 is the time and column 1 the power, parsed with invariant culture so a
                // dot is the decimal separator; rows with fewer than two fields or an unparsable
                // number are dropped without a log entry.
                if (float.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float power) &&
                    float.TryParse(fields[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float time))
                {
                    _exhibitionValues.Add((power, time));
                }
            }
        }
        
        Log.LogInfo($"Loaded {_exhibitionValues.Count} values.");
    }
    /// <summary>
    /// Returns the live list, not a copy, so changes made by callers show up here.
    /// </summary>
    public List<(float Power, float Time)> GetValues()
    {
        return _exhibitionValues;
    }
}
