/*
 * Notification row that holds only its Guid key in this schema.
 */
using System;

namespace Weltenex.Saas.UserNotifications;

public class UserNotifyItem
{
    public Guid Id { get; set; }
}
