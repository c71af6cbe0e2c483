namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// AC grid voltage standard
    /// </summary>
    public enum AcGridVoltageStandard
    {
        /// <summary>
        /// VDE_AR_N_4105
        /// </summary>
        VDE_AR_N_4105 = 0,

        /// <summary>
        /// IEEE_1547_Category_1
        /// </summary>
        IEEE_1547_Category_1 = 1,

        /// <summary>
        /// IEEE_1547_Category_2
        /// </summary>
        IEEE_1547_Category_2 = 2,

        /// <summary>
        /// IEEE_1547_Category_3
        /// </summary>
        IEEE_1547_Category_3 = 3,

        /// <summary>
        /// UserDefined
        /// </summary>
        UserDefined = 4,

        /// <summary>
        /// Predefined_1
        /// </summary>
        Predefined_1 = 5
    }
}
