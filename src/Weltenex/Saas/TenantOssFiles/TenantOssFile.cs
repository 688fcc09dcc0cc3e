/*
 * Row of the tenant file table; one path may be stored as both file and directory.
 */
using System;

namespace Weltenex.Saas.TenantOssFiles;

public class TenantOssFile
{
    public Guid Id { get; set; }
    public string FullPath { get; set; }
    public bool IsDir { get; set; }
}
