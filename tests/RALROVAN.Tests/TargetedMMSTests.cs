/*
 * Exercises the targeted MMS table classes: messages, their frame items and push reports. Helpers
 * create each row with fixed values and a fixed Day, linking items and reports to the MMSId that
 * the message's Create filled in. Tests read rows back, update them, list them by user or by
 * message, and follow navigation back to the message. They also check that reads of unknown ids
 * return false and that updates leave sibling rows alone.
 */
using System;
using System.Linq;
using GARMENIA.CommonLibrary.Data;
using TORVONIX.DAL.RalrovanTargetedMMS;
using Xunit;

namespace RALROVAN.Tests
{
    public class TargetedMMSTests
    {
        static readonly IDataProvider db = Database.Provider;
        static readonly DateTime Day = new DateTime(2026, 9, 10, 8, 0, 0);

        static ClsCaldetixTargetedMMS NewMMS(int userId)
        {
            var mms = new ClsCaldetixTargetedMMS(db) { UserId = userId, RalrovanMMSId = 40, MMSName = "Autumn", FrameCount = 2, CreateDate = Day };
            // Create returns one affected row and also fills MMSId, which items and reports use as
            // their parent key.
            Assert.Equal(1, mms.Create());
            return mms;
        }

        static ClsCaldetixTargetedMMSItem NewItem(int mmsId, int order)
        {
            var item = new ClsCaldetixTargetedMMSItem(db) { MMSId = mmsId, UserId = 5, FrmOrder = order, Text = "Frame " + order, Duration = 3, VisualContent = "frame.png" };
            Assert.Equal(1, item.Create());
            return item;
        }

        static ClsCaldetixTargetedMsgReports NewReport(int userId, int mmsId)
        {
            // The counts are strings here; RDeliveredCount is left unset and reads null until an
            // Update sets it.
            var report = new ClsCaldetixTargetedMsgReports(db) { MessageType = 1, PushId = "P-1", TargetedMMSId = mmsId, UserId = userId, PushDate = Day, SendDate = Day.AddHours(1), Status = "Queued", SentCount = "0" };
            Assert.Equal(1, report.Create());
            return report;
        }

        [Fact]
        public void MMSAreCreatedReadUpdatedListedByUserAndListTheirItems()
        {
            int userId = Database.NewId();
            ClsCaldetixTargetedMMS mms = NewMMS(userId), second = NewMMS(userId);
            Assert.True(mms.MMSId > 0);
            Assert.NotEqual(mms.MMSId, second.MMSId);

            var read = new ClsCaldetixTargetedMMS(db);
            Assert.True(read.Read(mms.MMSId));
            Assert.Equal(("Autumn", 2, Day), (read.MMSName, read.FrameCount, read.CreateDate));
            read.MMSName = "Winter";
            Assert.Equal(1, read.Update());

            int[] ids = { mms.MMSId, second.MMSId };
            Assert.Equal(ids, new ClsCaldetixTargetedMMS(db).GetListByUser(userId).Select(m => m.MMSId));
            // The listing keeps creation order, so the first message, renamed Winter, comes before
            // the second.
            Assert.Equal(new[] { "Winter", "Autumn" }, new ClsCaldetixTargetedMMS(db) { UserId = userId }.GetListByUser().Select(m => m.MMSName));

            NewItem(mms.MMSId, 2);
            NewItem(mms.MMSId, 1);
            // read was filled before these items existed, yet its item table holds them, sorted by
            // FrmOrder as 1, 2 although they were created as 2, 1.
            Assert.Equal(new[] { 1, 2 }, read.CaldetixTargetedMMSItemTable.Select(i => i.FrmOrder));
        }

        [Fact]
        public void ItemsAreCreatedReadUpdatedAndListedByTheirMMS()
        {
            ClsCaldetixTargetedMMS mms = NewMMS(1), other = NewMMS(1);
            ClsCaldetixTargetedMMSItem item = NewItem(mms.MMSId, 1);
            // This item belongs to another message, and the list by mms.MMSId must leave it out.
            NewItem(other.MMSId, 1);
            Assert.True(item.ItemId > 0);

            var read = new ClsCaldetixTargetedMMSItem(db);
            Assert.True(read.Read(item.ItemId));
            Assert.Equal((item.ItemId, mms.MMSId, 5, "Frame 1", 3, "frame.png"), (read.ItemId, read.MMSId, read.UserId, read.Text, read.Duration, read.VisualContent));
            read.SoundTrack = "tune.mp3";
            Assert.Equal(1, read.Update());

            var listed = Assert.Single(new ClsCaldetixTargetedMMSItem(db).GetListByMMSId(mms.MMSId));
            Assert.Equal((item.ItemId, "tune.mp3"), (listed.ItemId, listed.SoundTrack));
            // The update changed only SoundTrack; TargetedMMS reads the parent message by MMSId.
            Assert.Equal("Autumn", listed.TargetedMMS.MMSName);
        }

        [Fact]
        public void ReportsAreCreatedReadUpdatedListedByUserAndReadTheirMMS()
        {
            int userId = Database.NewId();
            ClsCaldetixTargetedMMS mms = NewMMS(userId);
            ClsCaldetixTargetedMsgReports report = NewReport(userId, mms.MMSId), second = NewReport(userId, mms.MMSId);
            Assert.True(report.ReportId > 0);

            var read = new ClsCaldetixTargetedMsgReports(db);
            Assert.True(read.Read(report.ReportId));
            // PushXML was never set, so it reads back null.
            Assert.Equal(("P-1", mms.MMSId, Day, Day.AddHours(1), "Queued", null), (read.PushId, read.TargetedMMSId, read.PushDate, read.SendDate, read.Status, read.PushXML));
            read.Status = "Sent";
            read.RDeliveredCount = "12";
            Assert.Equal(1, read.Update());

            // Reports by user come newest first, so second comes before report, unlike the message
            // lists above.
            Assert.Equal(new[] { second.ReportId, report.ReportId }, new ClsCaldetixTargetedMsgReports(db).GetListByUser(userId).Select(r => r.ReportId));
            // The same order holds here: the untouched second report is still Queued with no
            // delivered count, followed by the updated one.
            Assert.Equal(new[] { ("Queued", null), ("Sent", "12") },
                new ClsCaldetixTargetedMsgReports(db) { UserId = userId }.GetListByUser().Select(r => (r.Status, r.RDeliveredCount)));
            Assert.Equal("Autumn", read.TargetedMMS.MMSName);
        }

        [Fact]
        public void ReadOfAMissingIdReturnsFalse()
        {
            int missing = Database.NewId();
            Assert.False(new ClsCaldetixTargetedMMS(db).Read(missing));
            Assert.False(new ClsCaldetixTargetedMMSItem(db).Read(missing));
            Assert.False(new ClsCaldetixTargetedMsgReports(db).Read(missing));
        }

        [Fact]
        public void UpdatesTouchOnlyTheirOwnRow()
        {
            // Each pair shares a parent or user, so an Update that reached beyond its own key
            // would show in the sibling read after it.
            ClsCaldetixTargetedMMS mms = NewMMS(1), otherMMS = NewMMS(1);
            mms.FrameCount = 7;
            mms.Update();
            Assert.True(otherMMS.Read());
            Assert.Equal(2, otherMMS.FrameCount);

            ClsCaldetixTargetedMMSItem item = NewItem(mms.MMSId, 1), otherItem = NewItem(mms.MMSId, 2);
            item.Text = "Changed";
            item.Update();
            Assert.True(otherItem.Read());
            Assert.Equal("Frame 2", otherItem.Text);

            ClsCaldetixTargetedMsgReports report = NewReport(1, mms.MMSId), otherReport = NewReport(1, mms.MMSId);
            report.Status = "Failed";
            report.Update();
            Assert.True(otherReport.Read());
            Assert.Equal("Queued", otherReport.Status);
        }
    }
}
