// Stand-in for the Combu account library (Combu.User, Combu.CombuManager) and, behind it, the
// game's account server, which is not rebuilt: a plain one kept in memory for this run. It keeps
// the accounts, refuses a second account of the same name with an error text, and logs in only
// with the right password. Answers come back through the callers' callbacks.
using System;
using System.Collections.Generic;

namespace Combu
{
    public class User
    {
        public string userName;
        public string password;
        public string email;

        // Saves the account on the server.
        public void Update(Action<bool, string> callback)
        {
            string error = AccountServer.Register(this);
            callback(error == null, error ?? "");
        }
    }

    public class Platform
    {
        public void Authenticate<T>(string userName, string password, Action<bool, string> callback) where T : User
        {
            User user = AccountServer.Login(userName, password);
            if (user != null) CombuManager.localUser = user;
            callback(user != null, user != null ? "" : "Wrong user name or password");
        }
    }

    public static class CombuManager
    {
        public static Platform platform { get; } = new Platform();
        public static User localUser { get; internal set; }
    }

    static class AccountServer
    {
        static readonly Dictionary<string, User> accounts = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);

        internal static string Register(User user)
        {
            if (accounts.ContainsKey(user.userName)) return "The user name " + user.userName + " is already taken";
            accounts[user.userName] = new User { userName = user.userName, password = user.password, email = user.email };
            return null;
        }

        internal static User Login(string userName, string password) =>
            accounts.TryGetValue(userName, out User user) && user.password == password ? user : null;
    }
}
