/*
 * Holds one curve point as a pair of floats, serialized under the names XValue and YValue;
 * FunctionPointList groups these points into a curve.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    public class FunctionPoint
    {
        /// <summary>
        /// <para>value on x asis.</para>
        /// </summary>
        [JsonProperty(nameof(XValue))]
        [Description("value on the x asis.")]
        public float XValue { get; set; }

        /// <summary>
        /// <para>value on y asix</para>
        /// </summary>
        [JsonProperty(nameof(YValue))]
        [Description("value on the y asix")]
        public float YValue { get; set; }


        /// <summary>
        /// With no parameterless constructor, Newtonsoft.Json deserializes through this one,
        /// matching xValue and yValue to JSON fields by name.
        /// </summary>
        public FunctionPoint(float xValue, float yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }
    }
}
