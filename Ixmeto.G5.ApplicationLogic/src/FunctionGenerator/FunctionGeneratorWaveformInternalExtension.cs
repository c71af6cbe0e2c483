/*
 * Converts function generator waveform values to and from their localized display strings in
 * StringResources. The enum-to-string direction uses a switch expression, and the string-to-enum
 * direction compares the text against each resource string. A text produced for any mapped value
 * except None converts back to the same value. The resource for None (NoLicense) comes back as
 * None only because None is the default for text that matches nothing.
 */
using System;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    public static class FunctionGeneratorWaveformInternalExtension
    {
        /// <summary>
        /// Rectangle is shown with the Square resource, so the text and the enum member differ in
        /// name.
        /// </summary>
        public static string FunctionGeneratorWaveformInternalString(this FunctionGeneratorWaveformInternal waveForm)
        {
            return waveForm switch
            {
                FunctionGeneratorWaveformInternal.Sine => StringResources.Sine,
                FunctionGeneratorWaveformInternal.Rectangle => StringResources.Square,
                FunctionGeneratorWaveformInternal.Triangle => StringResources.Triangle,
                FunctionGeneratorWaveformInternal.UserDefined => StringResources.UserDefined,
                FunctionGeneratorWaveformInternal.ApplicationAreaProgramming => StringResources.AAP,
                FunctionGeneratorWaveformInternal.SolarArraySimulation => StringResources.SAS,
                FunctionGeneratorWaveformInternal.RectifiedSine => StringResources.RectifiedSine,
                FunctionGeneratorWaveformInternal.None => StringResources.NoLicense,
                _ => throw new NotImplementedException(),
            };
        }

        public static FunctionGeneratorWaveformInternal FunctionGeneratorWaveformInternalEnum(this string waveFormString)
        {
            // None is the result for any text that matches no resource, including the NoLicense
            // text.
            var wavType = FunctionGeneratorWaveformInternal.None;

            // Every check runs without else, so if two resources held the same text, the last
            // matching check would decide the result. Equals here is ordinal and case-sensitive.
            if(waveFormString.Equals(StringResources.Sine))
            {
                wavType = FunctionGeneratorWaveformInternal.Sine;
            }
            if(waveFormString.Equals(StringResources.Square))
            {
                wavType = FunctionGeneratorWaveformInternal.Rectangle;
            }
            if(waveFormString.Equals(StringResources.Triangle))
            {
                wavType = FunctionGeneratorWaveformInternal.Triangle;
            }
            if(waveFormString.Equals(StringResources.UserDefined))
            {
                wavType = FunctionGeneratorWaveformInternal.UserDefined;
            }
            if(waveFormString.Equals(StringResources.AAP))
            {
                wavType = FunctionGeneratorWaveformInternal.ApplicationAreaProgramming;
            }
            if(waveFormString.Equals(StringResources.SAS))
            {
                wavType = FunctionGeneratorWaveformInternal.SolarArraySimulation;
            }
            if(waveFormString.Equals(StringResources.Sine))
            {
                wavType = FunctionGeneratorWaveformInternal.Sine;
            }
            if(waveFormString.Equals(StringResources.RectifiedSine))
            {
                wavType = FunctionGeneratorWaveformInternal.RectifiedSine;
            }
            return wavType;

        }
    }
}
