using System.Xml;

namespace Ch.Ixmeto.Common.Utilities
{
  public static class XmlParseHelper
  {
    /// <summary>
    /// Parses node innertext to boolean.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="fallback"></param>
    /// <returns></returns>
    public static bool ParseToBoolean(XmlNode node, bool fallback)
    {
      var result = fallback;

      if (node == null)
      {
        return result;
      }

      if (!bool.TryParse(node.InnerText, out result))
      {
        result = fallback;
      }

      return result;
    }

    /// <summary>
    /// Parses node innertext to double.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="fallback"></param>
    /// <returns></returns>
    public static double ParseToDouble(XmlNode node, double fallback)
    {
      var result = fallback;

      if (node != null)
      {
        result = StringHelper.Parse(node.InnerText, fallback);
      }

      return result;
    }

    /// <summary>
    /// Parses node innertext to int32
    /// </summary>
    /// <param name="node"></param>
    /// <param name="fallback"></param>
    /// <returns></returns>
    public static int TryParseToInteger(XmlNode node, int fallback)
    {
      var result = fallback;

      if (node != null)
      {
        result = StringHelper.Parse(node.InnerText, fallback);
      }

      return result;
    }
  }
}
