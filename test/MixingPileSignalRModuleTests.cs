/*
 * End-to-end check that the SignalR module sends events only to clients registered for each
 * event's equipment. It starts a real host on a free loopback port and connects a hub client that
 * registers two equipment ids. It then calls the resolved event handler directly with three events
 * and waits for the two client callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zalvotia.Ics.MixingPile.EventHandlers;
using Zalvotia.Ics.MixingPile.Records.Etos;

namespace Zalvotia.Ics.MixingPile;

public class MixingPileSignalRModuleTests
{
    [Fact]
    public async Task Registered_client_gets_the_events_of_its_equipment()
    {
        // Port 0 lets the OS choose a free port, and app.Urls reports the bound address once
        // StartAsync has run.
        var builder = WebApplication.CreateBuilder(new[] { "--urls", "http://127.0.0.1:0" });
        await builder.Services.AddApplicationAsync<MixingPileSignalRModule>();
        await using var app = builder.Build();
        app.UseRouting();
        await app.InitializeApplicationAsync();
        await app.StartAsync();

        var first = Guid.NewGuid();
        var second = Guid.NewGuid();
        var heartBeat = new TaskCompletionSource<Guid>();
        var detail = new TaskCompletionSource<Guid>();
        await using var connection = new HubConnectionBuilder().WithUrl(app.Urls.First() + "/ics-hubs/MixingPile").Build();
        // TrySetResult keeps only the first value, so if the heartbeat for the unregistered id
        // arrived first, the assertion would fail.
        connection.On<MixingPileHeartBeatEto>("MixingPileHeartBeat", e => heartBeat.TrySetResult(e.EquipmentId));
        connection.On<PileRealTimeDataEto>("MixingPileDetail", e => detail.TrySetResult(e.EquipmentId));
        await connection.StartAsync();
        await connection.InvokeAsync("Register", new List<Guid> { first, second });

        var handler = app.Services.GetRequiredService<MixingPileRecordEventHandler>();
        // This random id matches no registration, so only the next heartbeat should reach the
        // client.
        await handler.HandleEventAsync(new MixingPileHeartBeatEto { EquipmentId = Guid.NewGuid() });
        await handler.HandleEventAsync(new MixingPileHeartBeatEto { EquipmentId = second });
        await handler.HandleEventAsync(new PileRealTimeDataEto { EquipmentId = first });

        // The ten-second limit turns a missing delivery into a failure instead of a hang.
        Assert.Equal(second, await heartBeat.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal(first, await detail.Task.WaitAsync(TimeSpan.FromSeconds(10)));
    }
}
