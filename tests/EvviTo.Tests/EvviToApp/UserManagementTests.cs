extern alias EvviToApp;
using EvviToApp::EvviTo;
using Xunit;

namespace EvviTo.Tests.EvviToApp
{
    /// <summary>
    /// How a user's password is stored (User Management) and checked (login).
    /// </summary>
    public class UserManagementTests
    {
        [Fact]
        public void StoredPassword_IsASaltedHash_ThatTheLoginMatches_AndOldPlainRowsStillLogIn()
        {
            string stored = UserManagement.HashPassword("Admin");
            Assert.DoesNotContain("Admin", stored);
            Assert.NotEqual(stored, UserManagement.HashPassword("Admin"));
            // Saving the row again (editing another column) keeps the stored hash.
            Assert.Equal(stored, UserManagement.HashPassword(stored));

            var user = new UserManagement { UserName = "Admin", UserPassword = stored };
            Assert.True(user.PasswordMatches("Admin"));
            Assert.False(user.PasswordMatches("admin"));
            Assert.False(user.PasswordMatches(stored));

            var oldRow = new UserManagement { UserName = "Op", UserPassword = "op123" };
            Assert.True(oldRow.PasswordMatches("op123"));
            Assert.False(oldRow.PasswordMatches("op12"));
        }
    }
}
