/*
 * Builds a small survey from start to finish against a MySQL database. It sets the shared data
 * provider, creates an info record, one interactive page under it and two check items on that
 * page. It then posts the info to a number, records one checked and one unchecked answer, and
 * prints each item's counts. Each record is created before the ones that use its key, because
 * later objects copy InfoId, PageId, PostId and PageItemId from the earlier ones.
 */
using System;
using GARMENIA.CommonLibrary.Data;
using GARMENIA.DAL.RalrovanMobileInfo;
using MySqlConnector;

namespace MobileInfoSurvey
{
    /// <summary>
    /// The library's example: a one-page survey with two items, posted to a number, answered and counted
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The environment variable wins; the built-in local connection string is used only
            // when the variable is unset.
            string connectionString = Environment.GetEnvironmentVariable("RALROVAN_CONNECTION")
                ?? "Server=127.0.0.1;Port=3307;Database=RALROVAN;User ID=ralrovan;Password=ralrovan";
            // This must run before any table object is built, because the parameterless DalBase
            // constructor copies DefaultDataProvider at construction, so an object made earlier
            // would keep the old value.
            DalBase.DefaultDataProvider = new DbDataProvider(MySqlConnectorFactory.Instance, connectionString);

            ClsCaldetixMobileInfo info = new ClsCaldetixMobileInfo { UserId = 1, InfoTitle = "Lunch", MessageText = "How was today's lunch?", ValidStartDate = DateTime.Now, CreateDate = DateTime.Now };
            // InfoId is read from info only after Create, so the page gets whatever key Create
            // leaves on it.
            info.Create();

            ClsCaldetixMobileInfoPage page = new ClsCaldetixMobileInfoPage { InfoId = info.InfoId, ContentType = (int)ClsCaldetixMobileInfoPage.PageContentType.Interactive, Header = "Lunch", ContentOrder = 1 };
            page.Create();

            ClsCaldetixMobileInfoPageItem liked = NewItem(page, "I liked it", 1);
            ClsCaldetixMobileInfoPageItem again = NewItem(page, "I would have it again", 2);

            ClsCaldetixMobileInfoPost post = new ClsCaldetixMobileInfoPost { InfoId = info.InfoId, UserId = 1, Msisdn = "905551234567", SendDate = DateTime.Now };
            post.Create();

            Answer(post, liked, ClsCaldetixMobileInfoPostItem.ItemResultValue.Checked);
            Answer(post, again, ClsCaldetixMobileInfoPostItem.ItemResultValue.Unchecked);

            foreach (ClsCaldetixMobileInfoPageItem item in page.PageItemList)
            {
                // The counts are printed only after ReadResultCount, so each item must have a
                // PageItemId by then.
                item.ReadResultCount();
                Console.WriteLine($"{item.ItemContent}: {item.CheckedCount} checked, {item.UncheckedCount} unchecked");
            }
        }

        static ClsCaldetixMobileInfoPageItem NewItem(ClsCaldetixMobileInfoPage page, string content, int order)
        {
            ClsCaldetixMobileInfoPageItem item = new ClsCaldetixMobileInfoPageItem { PageId = page.PageId, ItemType = (int)ClsCaldetixMobileInfoPageItem.ContentItemType.Check, ItemContent = content, ItemOrder = order };
            item.Create();
            return item;
        }

        static void Answer(ClsCaldetixMobileInfoPost post, ClsCaldetixMobileInfoPageItem item, ClsCaldetixMobileInfoPostItem.ItemResultValue value)
        {
            // The answer takes its post, info, user and number from the post, and its page and
            // item keys from the item, so both must already hold their keys.
            ClsCaldetixMobileInfoPostItem answer = new ClsCaldetixMobileInfoPostItem { PostId = post.PostId, UserId = post.UserId, InfoId = post.InfoId, PageId = item.PageId, PageItemId = item.PageItemId, Msisdn = post.Msisdn, PostValue = (int)value, PostDate = DateTime.Now };
            answer.Upsert();
        }
    }
}
