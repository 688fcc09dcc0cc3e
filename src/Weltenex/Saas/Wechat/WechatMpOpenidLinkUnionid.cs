/*
 * Links a user and an app id to a union id; the server generates Id.
 */
using System;

namespace Weltenex.Saas.Wechat;

public class WechatMpOpenidLinkUnionid
{
    public long Id { get; set; }
    public string UnionId { get; set; }
    public Guid UseId { get; set; }
    public string AppId { get; set; }
}
