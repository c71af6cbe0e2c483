namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    /// <summary>
    /// Represents a history item for function generator settings with the potential to redo specific changes.
    /// </summary>
    public class FuncGenHistoryItem
    {
        /// <summary>
        /// Setting, which has had changed and is the reference object for the actual previous state (containing the state
        /// before the change occured - before setting the attributes of <see cref="OldSettingsState"/>).
        /// </summary>
        internal IFuncGenSettings ReferenceSettings { get; private set; }

        /// <summary>
        /// History of the previous state of reference settings before the change occured.
        /// If settings must be restored the attributes of this object are transferred to the
        /// existing reference object.
        /// </summary>
        internal IFuncGenSettings OldSettingsState { get; private set; }

        /// <summary>
        /// Initializes a new item for the current state of an existing object.
        /// </summary>
        /// <param name="referenceSettings"></param>
        /// <param name="oldSettingsState"></param>
        public FuncGenHistoryItem(IFuncGenSettings referenceSettings, IFuncGenSettings oldSettingsState)
        {
            // Both references are stored as given, without copying, so later changes to either
            // object show up in this item.
            ReferenceSettings = referenceSettings;
            // Restoring means copying this object's attributes onto ReferenceSettings, so it must
            // not be the same instance as ReferenceSettings.
            OldSettingsState = oldSettingsState;
        }
    }
}
