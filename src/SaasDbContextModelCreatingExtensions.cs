/*
 * Maps the application's entities to their tables and sets their keys and indexes; SaasDbContext
 * calls this last in OnModelCreating.
 */
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.EntityFrameworkCore.Modeling;
using Weltenex.Saas.PlatformUserTenants;
using Weltenex.Saas.TenantOssFiles;
using Weltenex.Saas.Wechat;
using Weltenex.Saas.UserNotifications;

namespace Weltenex.Saas.EntityFrameworkCore;

public static class SaasDbContextModelCreatingExtensions
{
    public static void ConfigureSaasDb(this ModelBuilder builder)
    {
        builder.Entity<PlatformUserTenant>(b =>
        {
            b.ToTable("weltenex_platform_user_tenant");
            // With a composite key, a user may belong to several tenants, but each user-tenant
            // pair is stored at most once.
            b.HasKey(x => new { x.UserId, x.TenantId });
            b.HasIndex(i => new { i.UserId, i.TenantId });
        });

        builder.Entity<TenantOssFile>(b =>
        {
            b.ToTable("weltenex_tenant_oss_file");
        });

        builder.Entity<WechatMsgTemplate>(b =>
        {
            b.ToTable("weltenex_wechat_msg_template");
            // Only one template row may exist for each TemplateType value, so inserting a second
            // one fails at the database.
            b.HasIndex(u => u.TemplateType).IsUnique(true);
        });

        builder.Entity<WechatMpOpenidLinkUnionid>(b =>
        {
            b.ToTable("weltenex_wechat_mp_openid_link_unionid");
            b.Property(u => u.Id).ValueGeneratedOnAdd();
            b.HasIndex(i => i.Id).IsUnique(true);
            b.HasIndex(u => u.UnionId);
            // The key is the UseId and AppId pair rather than Id. Id is still generated on insert
            // and stays unique through its own index.
            b.HasKey(x => new { x.UseId, x.AppId});
            b.HasIndex(i => new { i.UseId, i.AppId }).IsUnique(true);
        });

        builder.Entity<UserNotifyItem>(b =>
        {
            b.ToTable("weltenex_user_notifiy_item");
        });
    }
}
