/*
 * Integration tests for the voice-message data classes and the capabilities query log, all run on
 * the shared Database.Provider. NewProject, NewRecipient and NewTone each create one row and
 * assert it was written. Tests chain these helpers because recipients and tones carry the
 * ProjectId of a created project, and child tones carry the ToneId of a parent. The tests cover
 * create, read by id and by RalrovanId, update, list ordering, the derived and formatted
 * properties, and that updates and reads touch only the intended rows.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using GARMENIA.CommonLibrary.Data;
using GARMENIA.MelriRex.CaldetixSmart;
using GARMENIA.MelriRex.VoiceMessage;
using Xunit;

namespace RALROVAN.Tests
{
    public class VoiceMessageTests
    {
        /// <summary>
        /// Every class under test uses this one provider, so all tests share the same database.
        /// </summary>
        static readonly IDataProvider db = Database.Provider;
        /// <summary>
        /// A fixed day for project dates lets the formatted strings below be asserted exactly.
        /// </summary>
        static readonly DateTime Day = new DateTime(2026, 6, 7);

        /// <summary>
        /// Each call takes a fresh RalrovanId from Database.NewId so ReadByRalrovanId can tell
        /// projects apart. The window runs from Day to three days later, 09:15 to 18:45.
        /// </summary>
        static ClsCaldetixVoiceMessage NewProject(int userId)
        {
            var project = new ClsCaldetixVoiceMessage(db)
            {
                RalrovanId = Database.NewId(), Name = "Campaign", Method = 1, StartDate = Day, EndDate = Day.AddDays(3),
                StartHour = new TimeSpan(9, 15, 0), EndHour = new TimeSpan(18, 45, 0), ContentPath = "/voice/2026/welcome.wav",
                UserId = userId, CreateDate = Day
            };
            Assert.Equal(1, project.Create());
            return project;
        }

        static ClsCaldetixVoiceMessageRecipient NewRecipient(int projectId, string msisdn)
        {
            // Status 0 is the initial value that later tests expect on recipients that were not
            // updated.
            var recipient = new ClsCaldetixVoiceMessageRecipient(db) { ProjectId = projectId, MSISDN = msisdn, Status = 0 };
            Assert.Equal(1, recipient.Create());
            return recipient;
        }

        /// <summary>
        /// These tests pass 0 for a top-level tone, or another tone's ToneId to nest the new tone
        /// under it.
        /// </summary>
        static ClsCaldetixVoiceMessageTone NewTone(int projectId, int parentToneId = 0)
        {
            var tone = new ClsCaldetixVoiceMessageTone(db) { ProjectId = projectId, ParentToneId = parentToneId, RalrovanToneId = Database.NewId(), Tone = 1, ContentPath = "/voice/menu.wav" };
            Assert.Equal(1, tone.Create());
            return tone;
        }

        [Fact]
        public void QueryLogStoresTheQueryAndHandsBackItsId()
        {
            var query = new ClsCaldetixSmartCapabilities(db) { UserId = 3, Operation = "Lookup", Parameter = "905550000001", Result = "ok", QueryDate = Day };
            Assert.Equal(1, query.Create());
            // The Create result of this second entry is not checked; the entry only shows that
            // each Create hands back a different Id.
            var next = new ClsCaldetixSmartCapabilities(db) { UserId = 3, Operation = "Lookup" };
            next.Create();
            Assert.True(query.Id > 0);
            Assert.NotEqual(query.Id, next.Id);

            var stored = new ClsCaldetixSmartCapabilities(db);
            // The row is fetched with raw SQL and filled through GetItemFromReader, so the
            // assertion checks what was written to the table.
            DbDataReader reader = db.ExecuteReader("SELECT * FROM CaldetixSmartCapabilities WHERE Id = " + query.Id, CommandType.Text, CommandBehavior.CloseConnection);
            Assert.True(reader.Read());
            db.GetItemFromReader(stored, reader);
            Assert.Equal((3, "Lookup", "905550000001", "ok", Day), (stored.UserId, stored.Operation, stored.Parameter, stored.Result, stored.QueryDate));
        }

        [Fact]
        public void ProjectsAreCreatedReadUpdatedAndListedByUser()
        {
            // A fresh user id keeps the per-user list down to the two projects made here.
            int userId = Database.NewId();
            ClsCaldetixVoiceMessage first = NewProject(userId), second = NewProject(userId);
            Assert.True(first.ProjectId > 0);

            var read = new ClsCaldetixVoiceMessage(db);
            Assert.True(read.Read(first.ProjectId));
            Assert.Equal(("Campaign", Day, new TimeSpan(18, 45, 0)), (read.Name, read.StartDate, read.EndHour));
            read.Name = "Renamed";
            read.IsReported = true;
            read.DeleteDate = Day.AddDays(9);
            Assert.Equal(1, read.Update());
            var updated = new ClsCaldetixVoiceMessage(db);
            Assert.True(updated.ReadByRalrovanId(first.RalrovanId));
            Assert.Equal((first.ProjectId, "Renamed", true, Day.AddDays(9)), (updated.ProjectId, updated.Name, updated.IsReported, updated.DeleteDate));

            // The later project is listed first, so GetListByUser is expected to return the newest
            // project first.
            int[] ids = { second.ProjectId, first.ProjectId };
            Assert.Equal(ids, new ClsCaldetixVoiceMessage(db).GetListByUser(userId).Select(p => p.ProjectId));
            // The parameterless overload is expected to take the user from the UserId property.
            Assert.Equal(ids.Length, new ClsCaldetixVoiceMessage(db) { UserId = userId }.GetListByUser().Count());
        }

        [Fact]
        public void ProjectShowsItsTonesRecipientsDatesAndContent()
        {
            ClsCaldetixVoiceMessage project = NewProject(1);
            ClsCaldetixVoiceMessageTone tone = NewTone(project.ProjectId);
            NewRecipient(project.ProjectId, "905551000001");
            NewRecipient(project.ProjectId, "905551000002");
            // This recipient belongs to another project and must not appear in the first project's
            // RecipientList.
            NewRecipient(NewProject(1).ProjectId, "905551000003");

            var read = new ClsCaldetixVoiceMessage(db);
            Assert.True(read.Read(project.ProjectId));
            Assert.Equal(tone.ToneId, Assert.Single(read.ToneList).ToneId);
            Assert.Equal(new[] { "905551000001", "905551000002" }, read.RecipientList.Select(r => r.MSISDN));
            Assert.Equal(2, read.RecipientListCount);
            // StartDateFormatted joins StartDate and StartHour as day-month-year hour:minute, so 7
            // June 2026 at 09:15 gives 07-06-2026 09:15. EndDate is three days later, 10 June,
            // with 18:45.
            Assert.Equal("07-06-2026 09:15", read.StartDateFormatted);
            Assert.Equal("10-06-2026 18:45", read.EndDateFormatted);
            // ContentName is the last segment of the ContentPath /voice/2026/welcome.wav.
            Assert.Equal("welcome.wav", read.ContentName);
        }

        [Fact]
        public void RecipientsAreCreatedReadUpdatedAndListedByProject()
        {
            ClsCaldetixVoiceMessage project = NewProject(1);
            ClsCaldetixVoiceMessageRecipient recipient = NewRecipient(project.ProjectId, "905552000001");
            NewRecipient(project.ProjectId, "905552000002");
            Assert.True(recipient.RecipientId > 0);

            var read = new ClsCaldetixVoiceMessageRecipient(db);
            Assert.True(read.Read(recipient.RecipientId));
            Assert.Equal((project.ProjectId, "905552000001"), (read.ProjectId, read.MSISDN));
            read.Status = 2;
            read.Response = "answered";
            Assert.Equal(1, read.Update());

            // Recipients come back in creation order, and the second one, never updated, still has
            // Status 0 and a null Response.
            Assert.Equal(new[] { (2, "answered"), (0, null) }, new ClsCaldetixVoiceMessageRecipient(db).GetListByMessage(project.ProjectId).Select(r => (r.Status, r.Response)));
            Assert.Equal(2, new ClsCaldetixVoiceMessageRecipient(db) { ProjectId = project.ProjectId }.GetListByMessage().Count());
        }

        [Fact]
        public void UpdateByMsisdnSetsOnlyThatNumberOfThatProject()
        {
            ClsCaldetixVoiceMessage project = NewProject(1), other = NewProject(1);
            ClsCaldetixVoiceMessageRecipient called = NewRecipient(project.ProjectId, "905553000001"), waiting = NewRecipient(project.ProjectId, "905553000002"),
                elsewhere = NewRecipient(other.ProjectId, "905553000001");

            // UpdateByMsisdn matches on both ProjectId and MSISDN. The recipient named elsewhere
            // has the same number in another project and must keep its initial values.
            var result = new ClsCaldetixVoiceMessageRecipient(db) { ProjectId = project.ProjectId, MSISDN = "905553000001", Status = 3, Response = "busy" };
            Assert.Equal(1, result.UpdateByMsisdn());
            // Read with no argument reloads the row by the object's own id.
            Assert.True(called.Read());
            Assert.Equal((3, "busy"), (called.Status, called.Response));
            Assert.True(waiting.Read());
            Assert.Equal((0, null), (waiting.Status, waiting.Response));
            Assert.True(elsewhere.Read());
            Assert.Equal((0, null), (elsewhere.Status, elsewhere.Response));
        }

        [Fact]
        public void TonesAreCreatedReadUpdatedAndListedByProjectAndParent()
        {
            ClsCaldetixVoiceMessage project = NewProject(1);
            ClsCaldetixVoiceMessageTone menu = NewTone(project.ProjectId);
            ClsCaldetixVoiceMessageTone first = NewTone(project.ProjectId, menu.ToneId), second = NewTone(project.ProjectId, menu.ToneId);
            Assert.True(menu.ToneId > 0);

            var read = new ClsCaldetixVoiceMessageTone(db);
            Assert.True(read.Read(first.ToneId));
            // ParentToneId holds the menu's id, and ContentName comes from the path
            // /voice/menu.wav.
            Assert.Equal((menu.ToneId, "menu.wav"), (read.ParentToneId, read.ContentName));
            read.FileDescription = "Press 1";
            Assert.Equal(1, read.Update());
            var found = new ClsCaldetixVoiceMessageTone(db);
            Assert.True(found.ReadByRalrovanId(first.RalrovanToneId));
            Assert.Equal((first.ToneId, "Press 1"), (found.ToneId, found.FileDescription));

            // Listing by parent uses the menu's own ToneId and returns its children in creation
            // order.
            Assert.Equal(new[] { first.ToneId, second.ToneId }, menu.GetListByParentId().Select(t => t.ToneId));
            // The project count of three includes the menu tone as well as its two children.
            Assert.Equal(3, new ClsCaldetixVoiceMessageTone(db).GetListByMessage(project.ProjectId).Count());
            Assert.Equal(3, new ClsCaldetixVoiceMessageTone(db) { ProjectId = project.ProjectId }.GetListByMessage().Count());
        }

        [Fact]
        public void ReadOfAMissingIdReturnsFalse()
        {
            // A freshly issued id stands for one that no row holds yet, for lookups by id and by
            // RalrovanId alike.
            int missing = Database.NewId();
            Assert.False(new ClsCaldetixVoiceMessage(db).Read(missing));
            Assert.False(new ClsCaldetixVoiceMessage(db).ReadByRalrovanId(missing));
            Assert.False(new ClsCaldetixVoiceMessageRecipient(db).Read(missing));
            Assert.False(new ClsCaldetixVoiceMessageTone(db).Read(missing));
            Assert.False(new ClsCaldetixVoiceMessageTone(db).ReadByRalrovanId(missing));
        }

        [Fact]
        public void UpdatesTouchOnlyTheirOwnRow()
        {
            ClsCaldetixVoiceMessage project = NewProject(1), otherProject = NewProject(1);
            project.Name = "Changed";
            project.Update();
            Assert.True(otherProject.Read());
            Assert.Equal("Campaign", otherProject.Name);

            ClsCaldetixVoiceMessageRecipient recipient = NewRecipient(project.ProjectId, "905554000001"), otherRecipient = NewRecipient(project.ProjectId, "905554000002");
            recipient.Status = 5;
            recipient.Update();
            Assert.True(otherRecipient.Read());
            Assert.Equal(0, otherRecipient.Status);

            ClsCaldetixVoiceMessageTone tone = NewTone(project.ProjectId), otherTone = NewTone(project.ProjectId);
            tone.Tone = 9;
            tone.Update();
            Assert.True(otherTone.Read());
            // NewTone sets Tone to 1, so the tone that was not updated keeps that value.
            Assert.Equal(1, otherTone.Tone);
        }

        [Fact]
        public void NullDeleteDateRoundTrips()
        {
            ClsCaldetixVoiceMessage project = NewProject(1);
            // DeleteDate is changed only in memory, and Read must overwrite it with the null
            // stored by Create.
            project.DeleteDate = Day;
            Assert.True(project.Read());
            Assert.Null(project.DeleteDate);
        }
    }
}
