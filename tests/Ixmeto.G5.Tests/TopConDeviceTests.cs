using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using TopConDevice;
using Xunit;

namespace Ixmeto.G5.Tests;

/// <summary>
/// The Talk client (002) as TopCon5Io drives it, against the device stand-in on a free port of 127.0.0.1.
/// </summary>
public class TopConDeviceTests
{
    [Fact]
    public void Login_ReadsStartingValues_AndWrittenValueReadsBack()
    {
        using var device = new TopConDeviceServer();
        device.Start(0);
        using var comm = new EthernetCommunication();
        comm.SetConnectionConfig(new EthConfig
        {
            TargetIpAddressString = "127.0.0.1",
            TargetPortNr = device.Port,
            AnswerTimeout = 3000,
            AbortOnError = true
        });
        Assert.Equal(CommResultT.ESuccess, comm.Open());

        Assert.Equal(CommResultT.ESuccess, comm.MonActLogin("", out var handshake));
        Assert.Equal(0x30, handshake.TalkVersion);
        Assert.Equal(CommResultT.ESuccess, comm.MonActLogin(0x30, ""));
        comm.GetLoginData(out var login);
        Assert.Equal(200, login.DevType);

        Assert.Equal(CommResultT.ESuccess, comm.MonGetParam16Bit(new RequestData(200, 0x2000, 2, 0, 0), out var systemState));
        Assert.Equal(3, systemState.UnsignedInt); // G5State.Ready, from the data file

        var item = new RequestData(200, 0x7F00, 1, 0, 0); // given nowhere in the data file
        Assert.Equal(CommResultT.ETalkResultParameterNotExist, comm.MonGetParam32Bit(item, out _));
        Assert.Equal(CommResultT.ESuccess, comm.MonSetParam32Bit(item, new Value32Bit { Float = 48.5f }));
        Assert.Equal(CommResultT.ESuccess, comm.MonGetParam32Bit(item, out var value));
        Assert.Equal(48.5f, value.Float);
    }
}
