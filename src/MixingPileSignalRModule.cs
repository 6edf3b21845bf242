/*
 * Connects the mixing pile SignalR layer to the ABP application. It adds this assembly as an MVC
 * application part and makes the module's localization resource inherit the ABP UI texts. After
 * the application has initialized, it maps MixingPileHub at /ics-hubs/MixingPile.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Localization.Resources.AbpUi;
using System;
using Zalvotia.Ics.MixingPile.Localization;
using Volo.Abp;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.AspNetCore.SignalR;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.MixingPile;

[DependsOn(
    typeof(MixingPileApplicationContractsModule),
    typeof(AbpAspNetCoreMvcModule))]
[DependsOn(typeof(AbpAspNetCoreSignalRModule))]
public class MixingPileSignalRModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // This runs in PreConfigure, so the application part is registered before the MVC
            // builder is built.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(MixingPileSignalRModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources
                .Get<MixingPileResource>()
                .AddBaseTypes(
                    typeof(AbpUiResource)
                );
        });
    }

    public override void OnPostApplicationInitialization(ApplicationInitializationContext context)
    {
        var app = context.GetApplicationBuilder();

        app.UseConfiguredEndpoints(endpoints =>
        {
            endpoints.MapHub<MixingPileHub>("/ics-hubs/MixingPile", options =>
            {
                // For long-polling clients, each poll request is held open for up to 30 seconds
                // when there is no data to send.
                options.LongPolling.PollTimeout = TimeSpan.FromSeconds(30);
            });
        });
    }
}
