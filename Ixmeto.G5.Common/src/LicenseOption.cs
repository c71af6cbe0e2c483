/*
 * Names the license options as fixed integers, numbered 1 to 20 without gaps or repeats.
 */
namespace Ixmeto.G5.Common
{
   public enum LicenseOption
   {
      /// <summary>
      /// Starts at 1, so default(LicenseOption) matches no option.
      /// </summary>
      Q1 = 1,
      /// <summary>
      /// Each value is set explicitly, so reordering or inserting members leaves existing numbers
      /// unchanged.
      /// </summary>
      Q4 = 2,
      QPlus = 3,
      MasterMode = 4,
      Tfe = 5,
      Aap = 6,
      SasControl = 7,
      BatSim = 8,
      BatControl = 9,
      CapSim = 10,
      BaseLicense = 11,
      EtherCat = 12,
      Sweep = 13,
      Scpi = 14,
      Evse = 15,
      BaseLicenseLight = 16,
      BatControlRt = 17,
      EvalLicense = 18,
      ImpedanceProfileAnalyser = 19,
      SqsEditorPlugin = 20,
   }
}
