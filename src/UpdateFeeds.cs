/*
 * Holds shared update-check values: a query parameter name and a mutable static array of two
 * handler endpoints.
 */
namespace Quaribex.Update
{
    /// <summary>
    /// Helper for update checks
    /// </summary>
    static class UpdateFeeds
    {

        #region Fields


        public const string QUERY = "p";
        public static string[] Urls =
        {
            @"http://www.updates.example/download/updateHandler.ashx",
            @"http://www.downloads.example/download/updateHandler.ashx"
        };

        #endregion

    }
}
