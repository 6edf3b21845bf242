/*
 * Heartbeat event payload whose equipment id decides which registered clients receive it.
 */
using System;

namespace Zalvotia.Ics.MixingPile.Records.Etos;

public class MixingPileHeartBeatEto
{
    public Guid EquipmentId { get; set; }
}
