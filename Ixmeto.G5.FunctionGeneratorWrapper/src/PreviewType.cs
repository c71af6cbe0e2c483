/*
 * Defines three preview kinds as an enum: raw, optimized and envelope.
 */
namespace Ixmeto.G5.FunctionGeneratorWrapper
{
    public enum PreviewType
    {
        Raw,
        Optimized,
        Envelope
    }
}
