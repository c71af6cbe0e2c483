/*
 * Process-wide singleton that maps grid file sub-board type keys to captions, device types and
 * board ids. The registered keys are the controller key, DcDc board keys 1 to 6 such as
 * "CTR.TC5DCDC.3", and the placeholder "CTR.TC5DCDC.N". The placeholder resolves through
 * SelectedDcDcValueN, which callers set. Board ids come from the third dot-separated part of a
 * key, and the controller is always board 0. Every lookup first checks KeyCaptions, so after Clear
 * every lookup fails.
 */
using System;
using System.Collections.Generic;

using Ixmeto.Common.DeviceControl.Models.Gridfile;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
   public class SubBoardsInfo
   {
      #region static members

      /// <summary>
      /// The nested class's static constructor runs once, on the first access to Instance, and
      /// creates the single instance.
      /// </summary>
      public static SubBoardsInfo Instance => SingletonCreator.CreateInstance;

      /// <summary>
      /// Serves both as the caption for unknown keys and as the Key value meaning that no DcDc
      /// board is selected for the N placeholder.
      /// </summary>
      private const string NONE = "None";

      #endregion

      #region members/properties

      /// <summary>
      /// Builds eight entries: the controller maps to itself, and each DcDc board maps to a spaced
      /// caption, for example key "CTR.TC5DCDC.3" maps to "CTR.TC5DCDC 3". The N placeholder starts
      /// unselected.
      /// </summary>
      private SubBoardsInfo()
      {
         MaximalDcDcBoards = 6;

         KeyCaptions = new Dictionary<string, string> {{ControllerKey,ControllerKey}};
         for (var i = 1; i <= MaximalDcDcBoards; i++)
         {
            KeyCaptions.Add(GetDcDcBoardKey(i),$"{DcDcKey} {i}");
         }
         KeyCaptions.Add(DcDcNKey, $"{DcDcKey} N");
         SelectedDcDcValueN = new DcDcValueN(NONE,NONE);
      }

      private static class SingletonCreator
      {
         internal static readonly SubBoardsInfo CreateInstance;

         static SingletonCreator()
         {
            CreateInstance = new SubBoardsInfo();
         }
      }

      public int MaximalDcDcBoards { get; }

      public string ControllerKey => "CTR.TC5";
      
      private string DcDcKey => "CTR.TC5DCDC";
      
      public string DcDcNKey => "CTR.TC5DCDC.N";

      /// <summary>
      /// Accepts 0 to 6, whereas the constructor registers only 1 to 6. For example, 0 gives
      /// "CTR.TC5DCDC.0", which has no caption entry, and 7 gives "None".
      /// </summary>
      public string GetDcDcBoardKey(int index) => index is >= 0 and <= 6 ? $"{DcDcKey}.{index}" : NONE;


      /// <summary>
      /// Controller maps to TC5RegulationBoard, and every registered DcDc key, including the N
      /// placeholder, contains DcDcKey and maps to TC5BasicPower. Empty or unregistered kinds give
      /// Undefined.
      /// </summary>
      public G5DeviceType GetDeviceType(GridfileItem gridFileItem)
      {
         var returnValue = G5DeviceType.Undefined;
         var boardKind = gridFileItem.SubBoardType;
         if (!string.IsNullOrEmpty(boardKind))
         {
            if (KeyCaptions.ContainsKey(boardKind))
            {
               if(boardKind == ControllerKey)
                  returnValue = G5DeviceType.TC5RegulationBoard;
               else if (boardKind.Contains(DcDcKey))
                  returnValue = G5DeviceType.TC5BasicPower;
               else if(boardKind.Contains(DcDcNKey))
                  returnValue = G5DeviceType.TC5BasicPower;
            }
         }
         return returnValue;
      }


      /// <summary>
      /// For the N placeholder this also rewrites the item's sub-board type to the selected key.
      /// With no selection, it returns false and boardId is 0, leaving the item unchanged.
      /// </summary>
      public bool GetBoardId(ref GridfileItem gridFileItem, out ushort boardId)
      {
         boardId = 0;
         var returnValue = false;
         var boardKind = gridFileItem.SubBoardType;
         if (!string.IsNullOrEmpty(boardKind))
         {
            if (KeyCaptions.ContainsKey(boardKind))
            {
               if (boardKind == ControllerKey)
               {
                  boardId = 0;
                  returnValue = true;
               }
               else if (boardKind == DcDcNKey)
               {
                  // update the SubBoardType in enabled sub scenario
                  if (SelectedDcDcValueN.Key != NONE)
                  {
                     gridFileItem.SetSubBoardType(SelectedDcDcValueN.Key);
                     returnValue = GetBoardIdFromSubBoardType(SelectedDcDcValueN.Key, out boardId);

                  }
               }
               else
               {
                  returnValue = GetBoardIdFromSubBoardType(boardKind, out boardId);
               }
            }
         }
         return returnValue;
      }

      /// <summary>
      /// Same resolution as the GridfileItem overload but leaves the caller's data untouched.
      /// </summary>
      public bool GetBoardId(string subBoardType, out ushort boardId)
      {
         boardId = 0;
         var returnValue = false;
         if (!string.IsNullOrEmpty(subBoardType))
         {
            if (KeyCaptions.ContainsKey(subBoardType))
            {
               if (subBoardType == ControllerKey)
               {
                  boardId = 0;
                  returnValue = true;
               }
               else if (subBoardType == DcDcNKey)
               {
                  if (SelectedDcDcValueN.Key != NONE)
                  {
                     returnValue = GetBoardIdFromSubBoardType(SelectedDcDcValueN.Key, out boardId);
                  }
               }
               else
               {
                  returnValue = GetBoardIdFromSubBoardType(subBoardType, out boardId);
               }
            }
         }
         return returnValue;
      }

      /// <summary>
      /// For example, "CTR.TC5DCDC.4" splits into three parts and parses to 4, while "CTR.TC5" has
      /// only two parts and returns false.
      /// </summary>
      private bool GetBoardIdFromSubBoardType(string subBoardType, out ushort boardId)
      {
         var returnValue = false;
         boardId = 0;
         var split = subBoardType.Split('.');
         if (split.Length == 3)
         {
            returnValue = ushort.TryParse(split[2].Trim(), out boardId);
         }

         return returnValue;
      }

      /// <summary>
      /// Returns "None" for any unregistered key.
      /// </summary>
      public string GetCaption(string key)
      {
         if (KeyCaptions.ContainsKey(key))
            return KeyCaptions[key];
         return NONE;
      }

      private Dictionary<string, string> KeyCaptions { get; }

      /// <summary>
      /// Its Key is used as a sub-board type, so it needs three dot-separated parts with a numeric
      /// last part to yield a board id.
      /// </summary>
      public DcDcValueN SelectedDcDcValueN { get; set; }

      #endregion

      #region members

      /// <summary>
      /// The entries are not rebuilt afterwards, because the constructor ran only once, so every
      /// key lookup and caption fails from then on.
      /// </summary>
      public void Clear()
      {
         KeyCaptions.Clear();
      }

      #endregion


      /// <summary>
      /// ToString returns the caption.
      /// </summary>
      public struct DcDcValueN
      {
         public DcDcValueN(string key, string caption)
         {
            Key = key;
            Caption = caption;
         }

         public string Key { get;}
         public string Caption { get;}

         public override string ToString()
         {
            return Caption;
         }
      }

   }
}
