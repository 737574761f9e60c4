/*
 * Numbers the user operations from 97 to 103 and the permission operations from 97 to 99.
 */
namespace PellaRa.LineGene.Models
{
    public enum UserManageType
    {
        UserLogin = 97,
        ChangePassword = 98,
        GetUsers = 99,
        AddUser = 100,
        DeleteUser = 101,
        UpdateUser = 102,
        UserLogout = 103
    }

    public enum UserPermissionManageType { GetPermissions = 97, DeletePermission = 98, AddPermission = 99 }
}
