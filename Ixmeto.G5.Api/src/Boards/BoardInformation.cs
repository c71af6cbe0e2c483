/*
 * Exposes the boot loader, firmware, FPGA, object directory and serial number read-outs of one
 * IFirmwareVersions object that is fixed at construction. Each getter forwards with argument 0 and
 * passes any exception through LogAndWrapException, so callers get the wrapped exception rather
 * than the raw one. The constructor marks the instance connected at once, and the sealed
 * SetConnection only records the caller id and the flag.
 */
using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.Common.Logging;
using System;

namespace Ixmeto.G5.Api.Boards
{
  /// <summary>
  /// Describes the methods to provide the common firmware versions
  /// </summary>
  public abstract class BoardInformation : ApiBase
  {
    /// <summary>
    /// Set once by the constructor; the derived classes cast it to their own interface for their
    /// extra read-outs.
    /// </summary>
    protected readonly IFirmwareVersions FirmwareVersions;

    public Version GetBootLoaderVersion()
    {
      try
      {
        return FirmwareVersions.GetBootLoaderVersion(0);
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    public Version GetFirmwareVersion()
    {
      try
      {
        return FirmwareVersions.GetFirmwareVersion(0);
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    public Version GetFpgaFirmwareVersion()
    {
      try
      {
        return FirmwareVersions.GetFpgaFirmwareVersion(0);
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    public Version GetObjectDirectoryVersion()
    {
      try
      {
        return FirmwareVersions.GetObjectDirectoryVersion(0);
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    public string GetSerialNumber()
    {
      try
      {
        return FirmwareVersions.GetSerialNumber(0);
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    internal BoardInformation(IFirmwareVersions firmwareVersion, ILogging logger, byte callerId) : base(logger)
    {
      FirmwareVersions = firmwareVersion;
      // This resolves to the sealed override below, so no derived class can change what happens
      // during construction.
      SetConnection(true, callerId);
    }

    /// <summary>
    /// Override the basic gateway function to exclude to connect after release!
    /// </summary>
    protected internal sealed override void SetConnection(bool connected, byte callerId)
    {
      CallerId = callerId;
      Initialized = connected;
    }
  }
}
