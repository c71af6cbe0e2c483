/*
 * Loads a drive cycle through DriveCycleReader and then hands out its power and time pairs one at
 * a time in an endless loop. Init must run first; it picks the file path for the current platform,
 * tries a fallback path if the first is missing, and reports failure instead of throwing.
 * GetNextValue rotates the shared list, so it returns the file order repeated over and over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities;

namespace Ixmeto.G5.WebAPI.SimServices.Exhibition;

internal class ExhibitionValueProvider
{
    public List<(float power, float time)> ExhibitionValues { get; private set; } = new();
    
    private DriveCycleReader _driveCycleReader = new();
    
    protected ILogging Log { get; set; }
    private string AssemblyDirectory => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    
    public ExhibitionValueProvider()
    {
        Log = new LoggingProvider().GetLogger("Simulation");
        Log.LogInfo("ExhibitionValueProvider initialized.");
    }

    /// <summary>
    /// Calling Init again reloads into the same reader, whose list keeps the earlier rows, so
    /// values would then appear twice.
    /// </summary>
    public bool Init()
    {
        try
        {
            // Load exhibition values from csv and store it for later use
            var correctPath = GetDriveCycleFilePath(false);
            
            if (!File.Exists(correctPath))
            {
                Log.LogError($"Drive cycle file not found: {correctPath}");

                correctPath = GetDriveCycleFilePath(true);
                if (!File.Exists(correctPath))
                {
                    Log.LogError($"Drive cycle file not found at fallback location: {correctPath}");
                    return false;
                }
            }
            
            _driveCycleReader.LoadDriveCycleData(correctPath);
            // This is the reader's own list object, so the rotation in GetNextValue also reorders
            // what the reader holds.
            ExhibitionValues = _driveCycleReader.GetValues();
                
            return true;
        }
        catch (Exception ex)
        {
            Log.LogError("Error loading exhibition values: " + ex.Message);
            return false;
        }
    }
    
    /// <summary>
    /// Only the ARM32 branch uses the fallback flag; on Windows and other platforms both calls give
    /// the same path. On an exception it returns an empty string, which File.Exists rejects, so
    /// Init moves on to the fallback or fails.
    /// </summary>
    private string GetDriveCycleFilePath(bool useFallbackPath)
    {
        var runningEnv = EnvironmentHelper.GetRunningEnvironment();

        try
        {
            var driveCycleFolder = "";
            if (runningEnv == EnvironmentHelper.RunningEnv.ARM32)
            {
                if (!useFallbackPath)
                    driveCycleFolder = "//opt//ixmeto//";
                else
                    driveCycleFolder = AssemblyDirectory + "//SimSource";
            }
            else if (runningEnv == EnvironmentHelper.RunningEnv.Windows)
            {
                driveCycleFolder = AssemblyDirectory + "\\";
            }
            else
            {
                driveCycleFolder = AssemblyDirectory ?? "";
            }

            return Path.Combine(driveCycleFolder, "driveCycle.csv");
        }
        catch (Exception e)
        {
            Log.LogError($"Error creating filepath for exhibition: {e.Message}");
        }
        

        return string.Empty;
    }

    public int GetExhibitionValuesCount()
    {
        return ExhibitionValues.Count;
    }

    public (float, float) GetNextValue()
    {
        if (ExhibitionValues.Count == 0)
        {
            Log.LogError("No exhibition values available.");
            return (0, 0);
        }

        // Takes the first pair and moves it to the end: with A, B, C this returns A and leaves B,
        // C, A.
        var ret = ExhibitionValues.First();
        ExhibitionValues.RemoveAt(0);
        ExhibitionValues.Add(ret);

        return ret;
    }
}
