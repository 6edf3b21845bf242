/*
 * Takes heartbeat and real-time pile data events from the distributed event bus and forwards each
 * one to the SignalR group named after its equipment id. Only connections that registered that
 * equipment through MixingPileHub receive it.
 */
using System.Threading.Tasks;
using Zalvotia.Ics.MixingPile.Records.Etos;
using Microsoft.AspNetCore.SignalR;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus.Distributed;

namespace Zalvotia.Ics.MixingPile.EventHandlers;

public class MixingPileRecordEventHandler :
    IDistributedEventHandler<MixingPileHeartBeatEto>,
    IDistributedEventHandler<PileRealTimeDataEto>,
    ITransientDependency
{
    private readonly IHubContext<MixingPileHub> _hubContext;

    public MixingPileRecordEventHandler(IHubContext<MixingPileHub> hubContext)
    {
        _hubContext = hubContext;
    }

    public Task HandleEventAsync(MixingPileHeartBeatEto eventData)
    {
        // The send is not awaited, so the handler returns before delivery finishes.
        _hubContext.Clients.Group(eventData.EquipmentId.ToString()).SendAsync("MixingPileHeartBeat", eventData);
        return Task.CompletedTask;
    }

    public Task HandleEventAsync(PileRealTimeDataEto eventData)
    {
        _hubContext.Clients.Group(eventData.EquipmentId.ToString()).SendAsync("MixingPileDetail", eventData);
        return Task.CompletedTask;
    }
}
