namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Hands out the option card description for one slot at a time.
    /// </summary>
    public interface IOptionCardInformationProvider
    {
        /// <summary>
        /// Device information for the option card at the provided slot
        /// </summary>
        /// <param name="slot">Slot that the target option card is connected to.</param>
        /// <param name="callerId">ID of the caller</param>
        /// <returns>IOptionCardInformation implementation instance</returns>
        IOptionCardInformation GetOptionCardInformation(OptionCardSlot slot,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
