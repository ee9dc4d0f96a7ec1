/*
 * Calls MachineControlIntegration against the CloudServerFixture stub server. IClassFixture gives
 * the class's tests one shared server, while the constructor runs before each test and sets the
 * tenant and project again. The tests check the HTTP codes passed back through out parameters and,
 * for an unknown system, the ApiException.
 */
using System;
using System.Collections.Generic;
using SylaRo;
using TerProAdmModule.Exceptions;
using Xunit;

public class MachineControlIntegrationTests : IClassFixture<CloudServerFixture>
{
    private readonly CloudServerFixture _server;

    public MachineControlIntegrationTests(CloudServerFixture server)
    {
        _server = server;
        MachineControlIntegration.SetTenantUniqueId("t-demo");
        MachineControlIntegration.SetProject("p-road");
    }

    [Fact]
    public void DomainsAreReadAsNamesWithTheirCode()
    {
        List<string> domains = MachineControlIntegration.GetDomains(out int responsecode);

        Assert.Equal(200, responsecode);
        Assert.Equal(new[] { "Earthworks", "Paving" }, domains);
    }

    [Fact]
    public void ScheduledMachineControlSendIsQueuedOnTheServer()
    {
        string fileId = Guid.NewGuid().ToString();
        // The send is scheduled, so the server answers 202 and the test then reads the queue back
        // from the stub.
        MachineControlIntegration.SetExportMcFile(fileId, new List<string> { "Dozer" }, "LandXML", "f-src", 4, out int responsecode);

        Assert.Equal(202, responsecode);
        string queued = _server.Get("t-demo/projects/p-road/machinecontrol/export/send/schedule");
        // The GUID file id ties the queued entry to this run even though the server is shared.
        Assert.Contains($"\"exportType\":\"LandXML\",\"unitTypes\":[\"Dozer\"],\"fileIds\":[\"{fileId}\"],\"sourceFileId\":\"f-src\",\"sourceFileRev\":4", queued);
    }

    [Fact]
    public void UnknownSystemThrowsWithTheServersCode()
    {
        // Set beforehand because the lambda might not run as far as the compiler can tell, and
        // responsecode is read after it.
        int responsecode = 0;
        Assert.Throws<ApiException>(() => MachineControlIntegration.GetSystem("no-such-system", out responsecode));

        Assert.Equal(404, responsecode);
    }
}
