/*
 * Runs ClsUsers through its whole lifecycle on the shared Database.Provider: two users are
 * created, read back, one is updated, both are found in the list, and one is deleted while the
 * other remains.
 */
using System;
using System.Linq;
using GARMENIA.DAL.RalrovanMobileInfo;
using Xunit;

namespace RALROVAN.Tests
{
    public class UsersTests
    {
        static ClsUsers NewUser(string name) => new ClsUsers(Database.Provider)
        {
            UserName = name, Password = "secret", IsClearPassword = true, AccountType = 2, Name = "Ada",
            Email = name + "@example.com", IsActive = true, CreateDate = new DateTime(2026, 1, 2, 3, 4, 5)
        };

        [Fact]
        public void UsersAreCreatedReadUpdatedListedAndDeleted()
        {
            ClsUsers first = NewUser("first"), second = NewUser("second");
            // Only the second user gets a birth date, so the reads below check both a null and a
            // stored BirthDate.
            second.BirthDate = new DateTime(1990, 5, 6);
            Assert.Equal(1, first.Create());
            Assert.Equal(1, second.Create());
            Assert.True(first.UserId > 0);
            Assert.NotEqual(first.UserId, second.UserId);

            ClsUsers read = new ClsUsers(Database.Provider);
            Assert.True(read.Read(first.UserId));
            Assert.Equal("first", read.UserName);
            Assert.True(read.IsClearPassword);
            Assert.Null(read.BirthDate);
            Assert.Equal(first.CreateDate, read.CreateDate);
            Assert.True(read.Read(second.UserId));
            Assert.Equal(new DateTime(1990, 5, 6), read.BirthDate);

            read.Surname = "Lovelace";
            // Clearing BirthDate checks that Update writes a null back instead of keeping the old
            // date.
            read.BirthDate = null;
            Assert.Equal(1, read.Update());
            ClsUsers updated = new ClsUsers(Database.Provider);
            Assert.True(updated.Read(second.UserId));
            Assert.Equal("Lovelace", updated.Surname);
            Assert.Null(updated.BirthDate);

            // The list is only checked for containing both ids, so other rows in the table do not
            // affect the test.
            var ids = new ClsUsers(Database.Provider).GetList().Select(u => u.UserId).ToList();
            Assert.Contains(first.UserId, ids);
            Assert.Contains(second.UserId, ids);

            Assert.Equal(1, first.Delete());
            Assert.False(new ClsUsers(Database.Provider).Read(first.UserId));
            // Re-reading the surviving user shows that Delete removed only the first row.
            Assert.True(updated.Read(second.UserId));
            Assert.Equal("Lovelace", updated.Surname);
        }
    }
}
