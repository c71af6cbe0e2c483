using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using System;

namespace Ixmeto.G5.WebAPI.Core.Helper.FuncGen
{
    /// <summary>
    /// Decides whether a waveform preview can draw every period or must fall back to an envelope.
    /// </summary>
    public class FuncGenPreviewHelper
    {
        private float TPeriode { get; }
        private uint FunctionRepetition { get; }
        private uint BlockRepetition { get; }
        private FuncGenModel.BaseFunctionType BaseFunctionType { get; }
        private float Symmetry { get; }
        private float DelayTimeS { get; }
        private FunctionPointList PointList { get; }
        private bool ExpEnvelopeEnabled { get; }

        public FuncGenPreviewHelper(float tPeriode, uint functionRepetition, uint blockRepetition,
                      FuncGenModel.BaseFunctionType baseFunctionType,
                      float symmetry, float delayTimeS, bool expEnvelopeEnabled, 
                      FunctionPointList pointList = null)
        {
            BlockRepetition = blockRepetition;
            BaseFunctionType = baseFunctionType;
            Symmetry = symmetry;
            DelayTimeS = delayTimeS;
            PointList = pointList;
            ExpEnvelopeEnabled = expEnvelopeEnabled;

            // A user-defined list with at least two points sets the period from its last X value
            // and forces a single repetition, ignoring the passed period and repetition.
            if (BaseFunctionType == FuncGenModel.BaseFunctionType.UserDefined && pointList != null && pointList.Count > 1)
            {
                // last point defines function length
                TPeriode = pointList.Last().XValue;
                FunctionRepetition = 1;
            }
            else
            {
                TPeriode = tPeriode;
                FunctionRepetition = functionRepetition;
            }
        }

        public FuncGenModel.RecommendedPreviewType GetPreviewType(uint availableScreenPixel, float previewTimeS)
        {
            FuncGenModel.RecommendedPreviewType ret = FuncGenModel.RecommendedPreviewType.Regular;

            // for every new function the normal function get preview
            // after the last function we present the preview of the last function to stay at the final value of the function
            // if the last functions lasts longer than the start delay the function gets from the env to the zero line
            // it should be included in the peeriod, if not it will be done after the special appended function
            if (BaseFunctionType != FuncGenModel.BaseFunctionType.Aap)
            {
                // For example, a 2 s preview with a 0.5 s period gives a scale of 4. A sine's 8
                // pixels per period then requests 32 pixels.
                float fTimeScale = previewTimeS / TPeriode;
                int iAddPixel = CalcMinPixelPerPeriod();
                int iRequestedPixel = Convert.ToInt32(Math.Ceiling(fTimeScale * iAddPixel));

                // more pixels than needed?
                if (availableScreenPixel >= iRequestedPixel)
                    ret = FuncGenModel.RecommendedPreviewType.Regular;
                else
                    ret = FuncGenModel.RecommendedPreviewType.Envelope;
            }
            else
            {
                // for AAP there is no chance to get an envelope
                ret = FuncGenModel.RecommendedPreviewType.Regular;
            }

            // Aap is always Regular, whatever the screen width.
            return ret;
        }
        public int CalcMinPixelPerPeriod()
        {
            // Base types without a case return -1. A negative request always fits, so
            // GetPreviewType then yields Regular.
            int retV = -1;

            switch (BaseFunctionType)
            {
                case FuncGenModel.BaseFunctionType.UserDefined:
                case FuncGenModel.BaseFunctionType.Aap:
                case FuncGenModel.BaseFunctionType.Sas:
                    retV = CalcMinPixelForPointList();
                    break;
                case FuncGenModel.BaseFunctionType.Sine:
                case FuncGenModel.BaseFunctionType.RectifiedSine:
                    retV = CalcMinPixelForSine();
                    break;
                case FuncGenModel.BaseFunctionType.Triangle:
                    retV = CalcMinPixelForTriangle();
                    break;
                case FuncGenModel.BaseFunctionType.Square:
                    retV = CalcMinPixelForSquare();
                    break;
            }
            return retV;
        }
        public int CalcMinPointsPerPeriod()
        {
            int retV = -1;

            switch (BaseFunctionType)
            {
                case FuncGenModel.BaseFunctionType.UserDefined:
                case FuncGenModel.BaseFunctionType.Aap:
                case FuncGenModel.BaseFunctionType.Sas:
                    // This differs from CalcMinPixelPerPeriod: it returns the raw point count, not
                    // a count derived from spacing.
                    retV = PointList?.Count ?? 0;
                    break;
                case FuncGenModel.BaseFunctionType.Sine:
                case FuncGenModel.BaseFunctionType.RectifiedSine:
                    retV = CalcMinPixelForSine();
                    break;
                case FuncGenModel.BaseFunctionType.Triangle:
                    retV = CalcMinPixelForTriangle();
                    break;
                case FuncGenModel.BaseFunctionType.Square:
                    retV = CalcMinPixelForSquare();
                    break;
            }
            return retV;
        }
        private int CalcMinPixelForSine()
        {
            // we fix 8 points for the sine, it is up to the presentation to appenmd points if needed

            return 8;
        }
        private int CalcMinPixelForTriangle()
        {
            // For example, a 10 s period with 50 symmetry gives a distance of 2.5 and a result of
            // 4.
            float dist = (TPeriode / 2) * (Symmetry / 100F);
            // A zero distance has no finite count, so it is treated like a base type without a case.
            if (dist == 0)
                return -1;
            return Convert.ToInt32(Math.Ceiling(TPeriode / dist));
        }
        private int CalcMinPixelForSquare()
        {
            float dist = (TPeriode / 2) * (Symmetry / 100F);
            if (dist == 0)
                return -1;
            // With the same inputs, 10 / 2.5 - 1 gives 3.
            return Convert.ToInt32(Math.Ceiling(TPeriode / dist - 1));
        }
        
        // here we do exactly the same algo as in huge versions
        private int CalcMinPixelForPointList()
        {
            if (PointList == null || PointList.Count == 0)
                return 0;
            // One or two points need no spacing analysis, so the count itself is returned.
            if (PointList.Count <= 2)
                return PointList.Count;


            // Starting from the total length guarantees that any real gap can only lower the
            // minimum.
            float fMinDist = PointList.Last().XValue;

            for (int i = 0; i < (PointList.Count - 1); i++)
            {
                FunctionPoint FP = PointList[i];
                float fDist = PointList[i + 1].XValue - FP.XValue;
                if (fDist < fMinDist)
                    fMinDist = fDist;
            }
            if (fMinDist == 0)
                return -1;
            // For example, points at 0, 1, 3 and 4 give a minimum gap of 1 and a length of 4, so
            // the result is 4.
            return Convert.ToInt32(Math.Ceiling(PointList.Last().XValue / fMinDist));
        }
    }
}
