// Stand-in for Plugin.Permissions, which is not served here: the members the app calls. The device
// stand-in has no user to ask: a permission never asked for is Unknown, and a request is Denied.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus
    {
        Denied,
        Disabled,
        Granted,
        Restricted,
        Unknown,
    }
}

namespace Plugin.Permissions
{
    public abstract class BasePermission
    {
    }

    public class CameraPermission : BasePermission
    {
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new();

        Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new();
    }

    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new DevicePermissions();

        private class DevicePermissions : IPermissions
        {
            private readonly Dictionary<Type, PermissionStatus> statuses = new Dictionary<Type, PermissionStatus>();

            public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new()
            {
                return Task.FromResult(statuses.TryGetValue(typeof(T), out var status) ? status : PermissionStatus.Unknown);
            }

            public Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new()
            {
                statuses[typeof(T)] = PermissionStatus.Denied;
                return Task.FromResult(PermissionStatus.Denied);
            }
        }
    }
}
