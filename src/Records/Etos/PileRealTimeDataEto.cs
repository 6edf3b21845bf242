/*
 * Real-time event payload that reaches clients as the detail message, routed by equipment id.
 */
using System;

namespace Zalvotia.Ics.MixingPile.Records.Etos;

public class PileRealTimeDataEto
{
    public Guid EquipmentId { get; set; }
}
