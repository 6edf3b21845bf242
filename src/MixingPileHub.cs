/*
 * Keeps track of the equipment groups each SignalR connection has joined, so it can leave them
 * again. Register replaces a connection's groups with one group per given equipment id and records
 * the group names in a static map keyed by connection id. When the connection disconnects, its
 * entry is removed and it leaves each recorded group.
 */
using Microsoft.AspNetCore.SignalR;
using Volo.Abp.AspNetCore.SignalR;
using System.Threading.Tasks;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Zalvotia.Ics.MixingPile
{
    public class MixingPileHub : AbpHub
    {
        /// <summary>
        /// This map is static because a hub instance is created for each call. It maps a connection
        /// id to the group names that connection joined.
        /// </summary>
        private static ConcurrentDictionary<string, string[]> _cache = new ConcurrentDictionary<string, string[]>();

        public override async Task OnConnectedAsync()
        {
            await base.OnConnectedAsync();
        }

        public override async Task OnDisconnectedAsync(Exception exception)
        {
            await ClearGroupAsync();

            await base.OnDisconnectedAsync(exception);
        }

        private async Task ClearGroupAsync()
        {
            // If nothing was recorded for this connection, groupNames stays null and no group is
            // left.
            _cache.TryRemove(Context.ConnectionId, out var groupNames);
            if (groupNames != null)
            {
                foreach (var g in groupNames)
                {
                    await Groups.RemoveFromGroupAsync(Context.ConnectionId, g);
                }
            }
        }

        public async Task Register(List<Guid> equipmentIds)
        {
            // Clearing first means a second Register call replaces the earlier groups instead of
            // adding to them.
            await ClearGroupAsync();
            foreach (var equipmentId in equipmentIds)
            {
                var groupName = equipmentId.ToString();
                await Groups.AddToGroupAsync(Context.ConnectionId, groupName);
            }
            var groupNames = equipmentIds.Select(x => x.ToString()).ToArray();
            _cache.AddOrUpdate(Context.ConnectionId, groupNames, (conn, o) => groupNames);
        }
    }
}
