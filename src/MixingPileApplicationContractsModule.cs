/*
 * An ABP module whose only service setup adds the empty resource type to the localization options,
 * so the resource can later be looked up by that type.
 */
using Zalvotia.Ics.MixingPile.Localization;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.MixingPile;

public class MixingPileApplicationContractsModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            options.Resources.Add<MixingPileResource>();
        });
    }
}
