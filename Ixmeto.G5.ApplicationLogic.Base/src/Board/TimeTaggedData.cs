/*
 * Pairs a timestamp with a data buffer; the constructor stores the passed array reference without
 * copying it.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
   public class TimeTaggedData : ITimeTaggedData
   {
      public TimeTaggedData(ulong timeStamp, byte[] data)
      {
         TimeStamp = timeStamp;
         Data = data;
      }

      public ulong TimeStamp { get; }

      public byte[] Data { get; }
   }
}
