/*
 * Contract for Dapper lookups of tenant files, either by full path (optionally only directories)
 * or by id.
 */
using System;
using System.Threading.Tasks;

namespace Weltenex.Saas.TenantOssFiles;

public interface ITenantOssFileDapperRepository
{
    Task<bool> HasFullPathAsync(string fullPath, bool isDir = false);
    Task<TenantOssFile> GetOfFullPathAsync(string fullPath);
    Task<TenantOssFile> GetAsync(Guid id);
}
