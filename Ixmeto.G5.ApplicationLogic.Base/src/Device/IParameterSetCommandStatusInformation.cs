namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The trailing comments sort each code as an internal error or a device fault.
    /// </summary>
    public enum ParameterSetCommandResult
    {
        Success = 0,
        PathBufferToSmall = 1, // PathBufferPath Error -> Internal error
        InvalidSetId = 2, // Internal error
        FilePathNotInitialized = 3, // Internal error
        SetNotExists = 4, // Internal error
        SetAlreadyExists = 5, // Internal error
        FileAccessError = 6, // Device fail
        UnexpectedFileLength = 7, // Device fail
        InternalError = 8, // Internal error
        CompatibilityError = 9,
        ObjectDirectoryAccessError = 10, // Internal error
        OutOfMemory = 11, // Device fail
        DigitalInputError = 12, // Device fail
        SlaveDeviceNotSupported = 13, // Internal error
        UserLevelTooLow = 14, // Internal error
    }

    /// <summary>
    /// Result of the last parameter set command. The Detail values are null when no detail is
    /// reported.
    /// </summary>
    public interface IParameterSetCommandStatusInformation
    {
        ParameterSetCommandResult Result { get; }

        /* Only valid if result is not success. And only a part of errors are reporting a detail. */
        uint? Detail1 { get; }

        /* Only valid if result is not success. And only a part of errors are reporting a detail. */
        uint? Detail2 { get; }

        /* Only valid if result is not success. And only a part of errors are reporting a detail. */
        uint? Detail3 { get; }
    }
}
