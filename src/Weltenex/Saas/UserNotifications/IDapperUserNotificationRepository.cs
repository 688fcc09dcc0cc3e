/*
 * Contract for a Dapper query that lists user notification rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Weltenex.Saas.UserNotifications;

public interface IDapperUserNotificationRepository
{
    Task<List<UserNotifyItem>> GetPagedAsync();
}
