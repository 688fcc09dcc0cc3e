/*
 * Message template row whose TemplateType must be unique across the table.
 */
using System;

namespace Weltenex.Saas.Wechat;

public class WechatMsgTemplate
{
    public Guid Id { get; set; }
    public string TemplateType { get; set; }
}
