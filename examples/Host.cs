/*
 * Starts a web host for the SignalR module: registers the module, adds routing, initializes the
 * modules, then serves requests.
 */
#:sdk Microsoft.NET.Sdk.Web
#:property PublishAot=false
#:project ../src
using Zalvotia.Ics.MixingPile;

var builder = WebApplication.CreateBuilder(args);
await builder.Services.AddApplicationAsync<MixingPileSignalRModule>();
var app = builder.Build();
app.UseRouting();
await app.InitializeApplicationAsync();
await app.RunAsync();
