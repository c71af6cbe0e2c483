namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// AC grid frequency standard
    /// </summary>
    public enum AcGridFrequencyStandard
    {
        /// <summary>
        /// VDE_AR_N_4105
        /// </summary>
        VDE_AR_N_4105 = 0,

        /// <summary>
        /// IEEE_1547_Category1
        /// </summary>
        IEEE_1547_Category1 = 1,

        /// <summary>
        /// IEEE_1547_Category2
        /// </summary>
        IEEE_1547_Category2 = 2,

        /// <summary>
        /// IEEE_1547_Category3
        /// </summary>
        IEEE_1547_Category3 = 3,

        /// <summary>
        /// UserDefined
        /// </summary>
        UserDefined = 4,

        /// <summary>
        /// Predefined_1
        /// </summary>
        Predefined_1 = 5,

        /// <summary>
        /// Predefined_2
        /// </summary>
        Predefined_2 = 6,

        /// <summary>
        /// Grid code families of the extended AC grid mode (presets grouped as "others")
        /// </summary>
        Fundamental = 7,
        Family1 = 8,
        Family2 = 9,
        Family3a = 10,
        Family3b = 11
    }
}
