/*
 * Checks a configuration's user groups and users and returns every problem found as a
 * ConfigErrorCollection. Empty lists, empty group IDs or names, users without warehouses or names,
 * and repeated user IDs or barcodes/passwords are all critical. An empty barcode is only a
 * non-critical warning, reported when barcode login is on and more than one user exists.
 */
using System;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
    class UsersValidator : IValidator
    {
        UserGroupCollection userGroups;
        UserCollection users;
        Environment env;

        public UsersValidator(UserGroupCollection userGroups, UserCollection users, Environment env)
        {
            this.userGroups = userGroups;
            this.users = users;
            this.env = env;
        }

        /// <summary>
        /// Errors about an empty list target the collection object itself, so GetErrorsCount keeps
        /// them apart from errors on single groups or users.
        /// </summary>
        public ConfigErrorCollection GetErrors()
        {
            ConfigErrorCollection errors = new ConfigErrorCollection();
            if (userGroups.Count == 0)
            {
                var msg = MultiLang.TR.Translate("LC_NoUserGroupSpecified", "No user group is specified");
                ConfigError configError = new ConfigError(userGroups, msg, true);
                errors.Add(configError);
            }

            foreach (UserGroup group in userGroups)
            {
                if (string.IsNullOrEmpty(group.Id))
                {
                    var msg = MultiLang.TR.Translate("LC_EmptyGroupID", "Empty Group ID");
                    var error = new ConfigError(group, msg, true);
                    errors.Add(error);
                }

                if (group.Name == null || group.Name == string.Empty)
                {
                    var msg = MultiLang.TR.Translate("LC_EmptyGroupName", "Empty group name");
                    ConfigError error = new ConfigError(group, msg, true);
                    errors.Add(error);
                }
                
            }

            if (users.Count == 0)
            {
                var msg = MultiLang.TR.Translate("LC_NoUserIsSpecified", "No user is specified"); 
                ConfigError configError = new ConfigError(users, msg, true);
                errors.Add(configError);
            }

            // A single user may have an empty barcode; with two or more users under barcode login,
            // each empty barcode gets a warning.
            bool isBarcodeUser = env.BarcodeLogin && users.Count > 1;
            foreach (User user in users)
            {
                if (user.WarehouseIds.Count == 0)
                {
                    var template = MultiLang.TR.Translate("LC_NoWarehouseFoundForUser", "No warehouse is set for the user '{0}'");
                    ConfigError error = new ConfigError(user,  String.Format(template, user.Name), true);
                    errors.Add(error);
                }

                if (user.Name == null || user.Name == string.Empty)
                {
                    var msg = MultiLang.TR.Translate("LC_EmptyUserName", "Empty username!");
                    ConfigError error = new ConfigError(user, msg, true);
                    errors.Add(error);
                }

                if (isBarcodeUser && user.IsEmptyBarcode())
                {
                    var template = MultiLang.TR.Translate("LC_EmptyBarcodeForUser", "An empty barcode is set for the user '{0}'. In this case, there can be only one user in the configuration.");
                    ConfigError error = new ConfigError(user, String.Format(template, user.Name), false);
                    errors.Add(error);
                }

                // Compares this user with every other user that has a non-empty BarcodeOnly,
                // matching on equal text or when MD5.IsRightHash accepts the pair in either order.
                // Both users of a duplicate pair are reported, each once, because the break stops
                // after the first match for the current user.
                foreach (User anotherUser in users)
                {
                    if (anotherUser != user && !string.IsNullOrEmpty(anotherUser.BarcodeOnly))
                    {
                        if (anotherUser.BarcodeOnly == user.BarcodeOnly ||
                            MD5.IsRightHash(anotherUser.BarcodeOnly, user.BarcodeOnly) || 
                            MD5.IsRightHash(user.BarcodeOnly, anotherUser.BarcodeOnly))
                        {
                            var template = MultiLang.TR.Translate("LC_UsernamePasswordIsNotUnique", "The barcode/password of the user '{0}' is not unique");
                            ConfigError error = new ConfigError(user, String.Format(template, user.Name), true);
                            errors.Add(error);
                            break;
                        }
                    }
                }

                // Every user sharing an ID with another is reported once, so three users with the
                // same ID add three errors.
                foreach (User anotherUser in users)
                {
                    if (anotherUser.Id == user.Id
                        && anotherUser != user)
                    {
                        var template = MultiLang.TR.Translate("LC_UserIDIsNotUnique", "The user ID '{0}' is not unique");  
                        ConfigError error = new ConfigError(user, "" + string.Format(template, user.Name), true);
                        errors.Add(error);
                        break;
                    }
                }
            }
            return errors;
        }
    }
}
