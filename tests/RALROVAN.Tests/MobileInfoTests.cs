/*
 * Exercises the survey table classes against the database: infos, their pages, page items, posts
 * sent to numbers, and the answers of those posts. Helpers create one row of each kind with fixed
 * values and a fixed Day, and link it to its parent through the id the parent's Create filled in.
 * A test therefore builds the chain from the top: info, page, item, post, answer. Tests then read
 * rows back, update them, list them by parent, follow the navigation properties back up, and check
 * counts and sums. Fresh ids from Database.NewId keep user, group and missing-id lookups apart
 * from other tests' rows.
 */
using System;
using System.Linq;
using GARMENIA.CommonLibrary.Data;
using GARMENIA.DAL.RalrovanMobileInfo;
using Xunit;
using Value = GARMENIA.DAL.RalrovanMobileInfo.ClsCaldetixMobileInfoPostItem.ItemResultValue;

namespace RALROVAN.Tests
{
    public class MobileInfoTests
    {
        /// <summary>
        /// Reading Database.Provider also sets DalBase.DefaultDataProvider, which the classes built
        /// below without a provider rely on.
        /// </summary>
        static readonly IDataProvider db = Database.Provider;
        static readonly DateTime Day = new DateTime(2026, 3, 4, 10, 30, 0);

        static ClsCaldetixMobileInfo NewInfo(int userId, bool isEditable = false)
        {
            var info = new ClsCaldetixMobileInfo(db) { UserId = userId, InfoTitle = "Survey", MessageText = "Answer", IsEditable = isEditable, ValidStartDate = Day, CreateDate = Day };
            // Create returns the affected row count and also fills InfoId, which the later helpers
            // and tests use as the parent key.
            Assert.Equal(1, info.Create());
            return info;
        }

        static ClsCaldetixMobileInfoPage NewPage(int infoId, int? order = 1)
        {
            // ContentOrder defaults to 1, so two pages made without an order share it; pass null
            // to store no order.
            var page = new ClsCaldetixMobileInfoPage(db) { InfoId = infoId, ContentType = (int)ClsCaldetixMobileInfoPage.PageContentType.Interactive, Header = "Page", ContentOrder = order };
            page.Create();
            return page;
        }

        static ClsCaldetixMobileInfoPageItem NewItem(int pageId, string content = "Yes")
        {
            var item = new ClsCaldetixMobileInfoPageItem(db) { PageId = pageId, ItemType = (int)ClsCaldetixMobileInfoPageItem.ContentItemType.Radio, ItemContent = content };
            item.Create();
            return item;
        }

        static ClsCaldetixMobileInfoPost NewPost(int infoId, string msisdn)
        {
            var post = new ClsCaldetixMobileInfoPost(db) { InfoId = infoId, UserId = 7, Msisdn = msisdn, SendDate = Day };
            post.Create();
            return post;
        }

        static ClsCaldetixMobileInfoPostItem Answer(ClsCaldetixMobileInfoPost post, ClsCaldetixMobileInfoPageItem item, Value value)
        {
            // Copies the keys of both the post and the item, so the answer is tied to each; the
            // Value enum is stored as its integer.
            var answer = new ClsCaldetixMobileInfoPostItem(db) { PostId = post.PostId, InfoId = post.InfoId, PageId = item.PageId, PageItemId = item.PageItemId, Msisdn = post.Msisdn, PostValue = (int)value, PostDate = Day };
            answer.Create();
            return answer;
        }

        [Fact]
        public void InfosAreCreatedReadUpdatedAndListedByUser()
        {
            int userId = Database.NewId();
            // A fresh user owns exactly these two infos, which lets the lists below be compared
            // whole.
            ClsCaldetixMobileInfo first = NewInfo(userId), second = NewInfo(userId);
            Assert.True(first.InfoId > 0);
            Assert.NotEqual(first.InfoId, second.InfoId);

            var read = new ClsCaldetixMobileInfo(db);
            Assert.True(read.Read(first.InfoId));
            Assert.Equal(("Survey", "Answer", Day), (read.InfoTitle, read.MessageText, read.ValidStartDate));

            read.InfoTitle = "Closed";
            read.IsVideo = true;
            read.ValidEndDate = Day.AddDays(1);
            read.DeleteDate = Day.AddDays(2);
            Assert.Equal(1, read.Update());
            var updated = new ClsCaldetixMobileInfo(db);
            Assert.True(updated.Read(first.InfoId));
            Assert.Equal(("Closed", true, Day.AddDays(1), Day.AddDays(2)), (updated.InfoTitle, updated.IsVideo, updated.ValidEndDate, updated.DeleteDate));

            int[] ids = { first.InfoId, second.InfoId };
            Assert.Equal(ids, new ClsCaldetixMobileInfo(db).GetListByUser(userId).Select(i => i.InfoId));
            // Both overloads list in creation order, first then second; this one takes the user
            // from UserId instead of from an argument.
            Assert.Equal(ids, new ClsCaldetixMobileInfo(db) { UserId = userId }.GetListByUser().Select(i => i.InfoId));
        }

        [Fact]
        public void TemplateListHoldsTheEditableInfos()
        {
            // The template list is not per user and may hold other tests' rows, so only membership
            // is checked: the editable info is in and the other is out.
            ClsCaldetixMobileInfo template = NewInfo(Database.NewId(), isEditable: true), sent = NewInfo(Database.NewId());
            var ids = new ClsCaldetixMobileInfo(db).GetTemplateList().Select(i => i.InfoId).ToList();
            Assert.Contains(template.InfoId, ids);
            Assert.DoesNotContain(sent.InfoId, ids);
        }

        [Fact]
        public void InfoListsItsPagesInOrderAndItsPosts()
        {
            ClsCaldetixMobileInfo info = NewInfo(1);
            // The page with order 2 is created first, yet PageList yields the order-1 page first,
            // so pages come back by ContentOrder and not by creation.
            ClsCaldetixMobileInfoPage last = NewPage(info.InfoId, 2), firstPage = NewPage(info.InfoId, 1);
            ClsCaldetixMobileInfoPost post = NewPost(info.InfoId, "905550000001");

            var read = new ClsCaldetixMobileInfo(db);
            read.Read(info.InfoId);
            Assert.Equal(new[] { firstPage.PageId, last.PageId }, read.PageList.Select(p => p.PageId));
            Assert.Equal(post.PostId, Assert.Single(read.PostList).PostId);
        }

        [Fact]
        public void PagesAreCreatedReadUpdatedListedAndDeleted()
        {
            ClsCaldetixMobileInfo info = NewInfo(1);
            ClsCaldetixMobileInfoPage page = NewPage(info.InfoId), other = NewPage(info.InfoId, 2);
            Assert.True(page.PageId > 0);

            var read = new ClsCaldetixMobileInfoPage(db);
            Assert.True(read.Read(page.PageId));
            Assert.Equal(("Page", 1), (read.Header, read.ContentOrder));
            read.Header = "Question";
            read.Content = "Do you agree?";
            Assert.Equal(1, read.Update());
            // Both pages of the info come back by order: the updated order-1 page first, then the
            // order-2 page, whose Content was never set and reads back null.
            Assert.Equal(new[] { ("Question", "Do you agree?"), ("Page", null) },
                new ClsCaldetixMobileInfoPage(db).GetListByInfoId(info.InfoId).Select(p => (p.Header, p.Content)));

            // MobileInfo reads the parent info through InfoId; the title checked is the one the
            // NewInfo helper set.
            Assert.Equal("Survey", read.MobileInfo.InfoTitle);
            Assert.Equal(1, page.Delete());
            Assert.False(new ClsCaldetixMobileInfoPage(db).Read(page.PageId));
            // Deleting one page leaves its sibling readable, so Delete removes only the row with
            // that PageId.
            Assert.True(new ClsCaldetixMobileInfoPage(db).Read(other.PageId));
        }

        [Fact]
        public void DeleteAllItemsEmptiesOnlyItsPage()
        {
            ClsCaldetixMobileInfo info = NewInfo(1);
            // Two pages of one info, both at order 1; the item on the second page must survive
            // DeleteAllItems on the first.
            ClsCaldetixMobileInfoPage page = NewPage(info.InfoId), other = NewPage(info.InfoId);
            NewItem(page.PageId, "Yes");
            NewItem(page.PageId, "No");
            ClsCaldetixMobileInfoPageItem kept = NewItem(other.PageId);
            Assert.Equal(new[] { "Yes", "No" }, page.PageItemList.Select(i => i.ItemContent));

            // The overload with an argument deletes by that page id and returns the two rows
            // removed; below, other.DeleteAllItems() uses its own PageId and removes one.
            Assert.Equal(2, new ClsCaldetixMobileInfoPage(db).DeleteAllItems(page.PageId));
            Assert.Empty(new ClsCaldetixMobileInfoPageItem(db).GetListByPageId(page.PageId));
            Assert.Equal(kept.PageItemId, Assert.Single(other.PageItemList).PageItemId);
            Assert.Equal(1, other.DeleteAllItems());
            Assert.Empty(new ClsCaldetixMobileInfoPageItem(db).GetListByPageId(other.PageId));
        }

        [Fact]
        public void PageItemsAreCreatedReadUpdatedListedAndDeleted()
        {
            ClsCaldetixMobileInfoPage page = NewPage(NewInfo(1).InfoId);
            ClsCaldetixMobileInfoPageItem item = NewItem(page.PageId), other = NewItem(page.PageId, "No");
            Assert.True(item.PageItemId > 0);

            var read = new ClsCaldetixMobileInfoPageItem(db);
            Assert.True(read.Read(item.PageItemId));
            Assert.Equal(("Yes", 1), (read.ItemContent, read.ItemType));
            read.HasEdit = true;
            read.ItemOrder = 3;
            Assert.Equal(1, read.Update());
            // Only the updated item has an order, and the item with a null order lists before the
            // one with order 3, so null sorts first.
            Assert.Equal(new int?[] { null, 3 }, new ClsCaldetixMobileInfoPageItem(db).GetListByPageId(page.PageId).Select(i => i.ItemOrder));
            Assert.Equal(page.PageId, read.MobileInfoPage.PageId);
            Assert.Equal("Page", read.MobileInfoPage.Header);

            // The answer's post needs an info, which is taken from the page's InfoId.
            ClsCaldetixMobileInfoPostItem answer = Answer(NewPost(page.InfoId, "905550000002"), item, Value.Checked);
            Assert.Equal(answer.PostItemId, Assert.Single(read.PostItemList).PostItemId);

            Assert.Equal(1, item.Delete());
            Assert.False(new ClsCaldetixMobileInfoPageItem(db).Read(item.PageItemId));
            Assert.True(new ClsCaldetixMobileInfoPageItem(db).Read(other.PageItemId));
        }

        [Fact]
        public void PostsAreCreatedReadUpdatedAndListed()
        {
            ClsCaldetixMobileInfo info = NewInfo(1);
            ClsCaldetixMobileInfoPost post = NewPost(info.InfoId, "905550000003");
            Assert.True(post.PostId > 0);

            var read = new ClsCaldetixMobileInfoPost(db);
            Assert.True(read.Read(post.PostId));
            Assert.Equal(("905550000003", Day, (DateTime?)null), (read.Msisdn, read.SendDate, read.CompleteDate));
            read.SendDate = Day.AddDays(5);
            read.CompleteDate = Day.AddHours(1);
            read.MessageId = 12;
            Assert.Equal(1, read.Update());

            var updated = Assert.Single(new ClsCaldetixMobileInfoPost(db).GetListByInfoId(info.InfoId));
            // MessageId and CompleteDate changed, but SendDate still reads Day rather than the Day
            // plus five days set above, so Update leaves SendDate as stored.
            Assert.Equal((12, Day.AddHours(1), Day), (updated.MessageId, updated.CompleteDate, updated.SendDate));
            Assert.Equal("Survey", updated.MobileInfo.InfoTitle);
        }

        [Fact]
        public void CreateForGroupPostsTheInfoToEveryNumberOfTheGroup()
        {
            int groupId = Database.NewId();
            // Two numbers belong to the group and one to the next group id; only the first two may
            // receive posts.
            Database.Execute($"INSERT INTO CaldetixGroupNumber (GroupId, MSISDN) VALUES ({groupId}, '905551111111'), ({groupId}, '905552222222'), ({groupId + 1}, '905553333333')");
            ClsCaldetixMobileInfo info = NewInfo(1);

            var post = new ClsCaldetixMobileInfoPost(db) { InfoId = info.InfoId, MessageId = 4, UserId = 7, SendDate = Day };
            // The post serves as a template: CreateForGroup makes one post for each number of the
            // group, copying MessageId, UserId and SendDate, and returns the 2 rows added.
            Assert.Equal(2, post.CreateForGroup(groupId));
            var posts = new ClsCaldetixMobileInfoPost(db).GetListByInfoId(info.InfoId).ToList();
            Assert.Equal(new[] { "905551111111", "905552222222" }, posts.Select(p => p.Msisdn));
            Assert.All(posts, p => Assert.Equal((4, 7, Day), (p.MessageId, p.UserId, p.SendDate)));
        }

        [Fact]
        public void UpdatePostDateCompletesOnlyThatNumbersPostOfThatInfo()
        {
            ClsCaldetixMobileInfo info = NewInfo(1), otherInfo = NewInfo(1);
            ClsCaldetixMobileInfoPost done = NewPost(info.InfoId, "905554444444"), waiting = NewPost(info.InfoId, "905555555555"),
                elsewhere = NewPost(otherInfo.InfoId, "905554444444");

            // Matches on InfoId and Msisdn together. Of the three posts, only the one with both
            // values gets the complete date; the same number under the other info and the other
            // number under this info stay null.
            var complete = new ClsCaldetixMobileInfoPost(db) { InfoId = info.InfoId, Msisdn = "905554444444", CompleteDate = Day.AddHours(2) };
            Assert.Equal(1, complete.UpdatePostDate());
            Assert.True(done.Read());
            Assert.Equal(Day.AddHours(2), done.CompleteDate);
            Assert.True(waiting.Read());
            Assert.Null(waiting.CompleteDate);
            Assert.True(elsewhere.Read());
            Assert.Null(elsewhere.CompleteDate);
        }

        [Fact]
        public void AnswersAreCreatedReadUpdatedListedAndLeadToTheirSurvey()
        {
            ClsCaldetixMobileInfoPage page = NewPage(NewInfo(1).InfoId);
            // A first item on the same page makes sure the answer's PageItem finds the exact item
            // rather than the page's first one.
            NewItem(page.PageId);
            ClsCaldetixMobileInfoPageItem item = NewItem(page.PageId, "Maybe");
            ClsCaldetixMobileInfoPostItem answer = Answer(NewPost(page.InfoId, "905556666666"), item, Value.Unchecked);
            Assert.True(answer.PostItemId > 0);

            var read = new ClsCaldetixMobileInfoPostItem(db);
            Assert.True(read.Read(answer.PostItemId));
            // Value.Unchecked reads back as PostValue 2.
            Assert.Equal(("905556666666", 2, Day), (read.Msisdn, read.PostValue, read.PostDate));
            read.PostText = "later";
            Assert.Equal(1, read.Update());
            Assert.Equal("later", Assert.Single(new ClsCaldetixMobileInfoPostItem(db).GetListByPageItemId(item.PageItemId)).PostText);

            Assert.Equal("Survey", read.RalrovanMobileInfo.InfoTitle);
            Assert.Equal("Page", read.Page.Header);
            Assert.Equal(item.PageItemId, read.PageItem.PageItemId);
            Assert.Equal("Maybe", read.PageItem.ItemContent);
        }

        [Fact]
        public void UpsertReplacesTheAnswerOfThePostToThatItem()
        {
            ClsCaldetixMobileInfoPage page = NewPage(NewInfo(1).InfoId);
            ClsCaldetixMobileInfoPageItem item = NewItem(page.PageId), other = NewItem(page.PageId);
            ClsCaldetixMobileInfoPost post = NewPost(page.InfoId, "905557777777"), otherPost = NewPost(page.InfoId, "905558888888");

            // No Msisdn is set; Upsert finds the answer of this post to this item.
            var answer = new ClsCaldetixMobileInfoPostItem(db) { PostId = post.PostId, InfoId = page.InfoId, PageId = page.PageId, PageItemId = item.PageItemId, PostValue = 1, PostDate = Day };
            Assert.Equal(1, answer.Upsert());
            answer.PostValue = 2;
            // The second Upsert has the same PostId and PageItemId, so it replaces the value and
            // leaves one row holding 2.
            Assert.Equal(1, answer.Upsert());
            Assert.Equal(2, Assert.Single(item.PostItemList).PostValue);

            answer.PageItemId = other.PageItemId;
            answer.Upsert();
            answer.PostId = otherPost.PostId;
            answer.Upsert();
            // Changing the item, then the post, each makes a new row, so the other item ends with
            // two answers, one from each post.
            Assert.Equal(2, new ClsCaldetixMobileInfoPostItem(db).GetListByPageItemId(other.PageItemId).Count());
        }

        [Fact]
        public void ResultCountCountsCheckedAndUncheckedAnswers()
        {
            ClsCaldetixMobileInfoPage page = NewPage(NewInfo(1).InfoId);
            ClsCaldetixMobileInfoPageItem item = NewItem(page.PageId), unanswered = NewItem(page.PageId);
            // Four answers to one item: two Checked, one Unchecked, and one Default that counts in
            // neither total, which gives (2, 1).
            foreach (Value value in new[] { Value.Checked, Value.Checked, Value.Unchecked, Value.Default })
                Answer(NewPost(page.InfoId, "905559999999"), item, value);

            var count = new ClsCaldetixMobileInfoPageItem(db);
            Assert.True(count.ReadResultCount(item.PageItemId));
            Assert.Equal((2, 1), (count.CheckedCount, count.UncheckedCount));
            // An item with no answers still reads true, with both counts at 0.
            Assert.True(unanswered.ReadResultCount());
            Assert.Equal((0, 0), (unanswered.CheckedCount, unanswered.UncheckedCount));
        }

        [Fact]
        public void ResultReadsAllMessagesOfTheInfoOrOneMessage()
        {
            int infoId = NewInfo(1).InfoId;
            // Inserts two rows for the info, told apart by their second value, 1 and 2; the
            // assertions show the next five values feeding PostedCount, RepliedCount, WaitCount,
            // ErrorCount and DeliveredCount in that order.
            Database.Execute($"INSERT INTO CaldetixMobileInfoResult VALUES ({infoId}, 1, 10, 4, 3, 2, 8), ({infoId}, 2, 5, 1, 1, 0, 4)");

            // Built without a provider, so it uses DalBase.DefaultDataProvider.
            var result = new ClsCaldetixMobileInfoResult();
            Assert.True(result.Read(infoId));
            // Read with the info alone sums both rows: 10+5=15, 4+1=5, 3+1=4, 2+0=2 and 8+4=12.
            Assert.Equal((infoId, 15, 5, 4, 2, 12), (result.InfoId, result.PostedCount, result.RepliedCount, result.WaitCount, result.ErrorCount, result.DeliveredCount));
            // With a second argument it reads only the row whose second value is 2.
            Assert.True(result.Read(infoId, 2));
            Assert.Equal((5, 1, 1, 0, 4), (result.PostedCount, result.RepliedCount, result.WaitCount, result.ErrorCount, result.DeliveredCount));
            // A second value that has no row, or an info that has no rows, reads false.
            Assert.False(new ClsCaldetixMobileInfoResult().Read(infoId, 3));
            Assert.False(new ClsCaldetixMobileInfoResult().Read(Database.NewId()));
        }

        [Fact]
        public void ReadOfAMissingIdReturnsFalse()
        {
            int missing = Database.NewId();
            Assert.False(new ClsCaldetixMobileInfo(db).Read(missing));
            Assert.False(new ClsCaldetixMobileInfoPage(db).Read(missing));
            Assert.False(new ClsCaldetixMobileInfoPageItem(db).Read(missing));
            Assert.False(new ClsCaldetixMobileInfoPost(db).Read(missing));
            Assert.False(new ClsCaldetixMobileInfoPostItem(db).Read(missing));
        }

        [Fact]
        public void UpdatesTouchOnlyTheirOwnRow()
        {
            // Each pair below shares a parent, so an Update that matched more than its own key
            // would change the sibling checked after it.
            ClsCaldetixMobileInfo info = NewInfo(1), otherInfo = NewInfo(1);
            info.InfoTitle = "Changed";
            info.Update();
            Assert.True(otherInfo.Read());
            Assert.Equal("Survey", otherInfo.InfoTitle);

            ClsCaldetixMobileInfoPage page = NewPage(info.InfoId), otherPage = NewPage(info.InfoId);
            page.Header = "Changed";
            page.Update();
            Assert.True(otherPage.Read());
            Assert.Equal("Page", otherPage.Header);

            ClsCaldetixMobileInfoPageItem item = NewItem(page.PageId), otherItem = NewItem(page.PageId);
            item.ItemContent = "Changed";
            item.Update();
            Assert.True(otherItem.Read());
            Assert.Equal("Yes", otherItem.ItemContent);

            ClsCaldetixMobileInfoPost post = NewPost(info.InfoId, "905550000010"), otherPost = NewPost(info.InfoId, "905550000011");
            post.Msisdn = "905550000012";
            post.Update();
            Assert.True(otherPost.Read());
            Assert.Equal("905550000011", otherPost.Msisdn);

            ClsCaldetixMobileInfoPostItem answer = Answer(post, item, Value.Checked), otherAnswer = Answer(otherPost, item, Value.Checked);
            answer.PostValue = (int)Value.Unchecked;
            answer.Update();
            Assert.True(otherAnswer.Read());
            Assert.Equal((int)Value.Checked, otherAnswer.PostValue);
        }

        [Fact]
        public void NullableColumnsRoundTripNull()
        {
            ClsCaldetixMobileInfo info = NewInfo(1);
            Assert.True(info.Read());
            Assert.Equal((null, null), (info.ValidEndDate, info.DeleteDate));

            // The order is given as null rather than the default 1, so a NULL ContentOrder is
            // stored.
            ClsCaldetixMobileInfoPage page = NewPage(info.InfoId, order: null);
            Assert.True(page.Read());
            Assert.Null(page.ContentOrder);

            ClsCaldetixMobileInfoPageItem item = NewItem(page.PageId);
            Assert.True(item.Read());
            Assert.Equal((null, null, null), (item.HasEdit, item.IsChecked, item.ItemOrder));

            // Only PageItemId and PostDate are set, so the value and text go to the database as
            // NULL and read back null.
            var answer = new ClsCaldetixMobileInfoPostItem(db) { PageItemId = item.PageItemId, PostDate = Day };
            answer.Create();
            Assert.True(answer.Read());
            Assert.Equal((null, null), (answer.PostValue, answer.PostText));
        }
    }
}
