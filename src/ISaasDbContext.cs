/*
 * Declares the context contract that the Dapper repositories work against. It adds the
 * platform-user, OSS-file, WeChat and notification sets to the identity and tenant management
 * contracts, and the Default connection string attribute selects its database.
 */
using Weltenex.Saas.PlatformUserTenants;
using Weltenex.Saas.TenantOssFiles;
using Weltenex.Saas.Wechat;
using Microsoft.EntityFrameworkCore;
using Weltenex.Saas.UserNotifications;
using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.TenantManagement.EntityFrameworkCore;

namespace Weltenex.Saas.EntityFrameworkCore;

[ConnectionStringName("Default")]
public interface ISaasDbContext : IIdentityDbContext, ITenantManagementDbContext
{
    DbSet<PlatformUserTenant> PlatformUserTenants { get; set; }
    DbSet<TenantOssFile> TenantOssFiles { get; set; }
    DbSet<WechatMsgTemplate> WechatMsgTemplates { get; set; }
    DbSet<WechatMpOpenidLinkUnionid> wechatMpOpenidLinkUnionids { get; set; }
    DbSet<WechatMsgTemplate> wechatMsgTemplates { get; set; }
    DbSet<UserNotifyItem> userNotifyItems { get; set; }
}
