using Ixmeto.G5.Api;
using Ixmeto.G5.Api.System;
using TopConDevice;
using Xunit;

namespace Ixmeto.G5.Tests;

/// <summary>
/// The G5 API (009) as the device brokers drive it: G5FactorySystem connecting over TCP to the device stand-in.
/// </summary>
public class G5ApiTests
{
    [Fact]
    public void Connect_IsRefusedForAnUnsupportedDeviceType()
    {
        using var device = new TopConDeviceServer { DeviceType = 7 };
        device.Start(0);
        var system = G5FactorySystem.CreateSystem();

        Assert.False(system.Connect("127.0.0.1", (ushort)device.Port));
        Assert.False(system.IsConnected());
    }

    [Fact]
    public void Connect_SucceedsForAController_AndLicensedCallsAreRefusedWithoutValidLicence()
    {
        using var device = new TopConDeviceServer();
        device.Start(0);
        var system = G5FactorySystem.CreateSystem();
        try
        {
            Assert.True(system.Connect("127.0.0.1", (ushort)device.Port));
            Assert.True(system.IsConnected());

            // The device reports no licence valid (0x2211/9 reads 0), so the base licence check refuses.
            var exception = Assert.Throws<G5ApiException>(() => system.GetCommands().SetVoltageOn());
            Assert.Equal(G5ApiResult.InvalidLicense, exception.Reason);
            // Quadrant 4 needs its own licence: refused before anything is written.
            exception = Assert.Throws<G5ApiException>(() => system.GetReferenceValues().SetQuadrantMode(Ixmeto.G5.Common.QuadrantMode.Q4));
            Assert.Equal(G5ApiResult.InvalidLicense, exception.Reason);
        }
        finally
        {
            system.Disconnect();
        }
    }

    [Fact]
    public void Reconnect_GivesAParameterSetConfigurationOfTheNewConnection()
    {
        using var device = new TopConDeviceServer();
        device.Start(0);
        var system = G5FactorySystem.CreateSystem();
        try
        {
            Assert.True(system.Connect("127.0.0.1", (ushort)device.Port));
            var first = system.GetParameterSetConfiguration();
            Assert.NotNull(first);
            system.Disconnect();
            Assert.True(system.Connect("127.0.0.1", (ushort)device.Port));

            Assert.NotSame(first, system.GetParameterSetConfiguration());
        }
        finally
        {
            system.Disconnect();
        }
    }
}
