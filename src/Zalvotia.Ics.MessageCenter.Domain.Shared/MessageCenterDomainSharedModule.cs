/*
 * Declares a module with no dependencies and no service setup.
 */
using Volo.Abp.Modularity;

namespace Zalvotia.Ics.MessageCenter;

public class MessageCenterDomainSharedModule : AbpModule;
