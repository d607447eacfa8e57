/*
 * Decides whether a URL belongs to the campaign's own sites by prefix-matching it against a fixed
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norlight.Core
{
    public class NorlightService
    {
        public const string NorlightUrl = "http://aurora-campaign.example";

        /// <summary>
        /// Entries have no scheme and are compared against lowercased input, so new entries must be
        /// scheme-less and lowercase to ever match.
        /// </summary>
        private static readonly IList<string> InternalUrlStarts = new List<string>
                                             {
                                                 "campaign.tourism-board.example/aurora",
                                                 "aurora-campaign.example",
                                                 "www.aurora-campaign.example",
                                                 "lab.hosting-partner.example/aurora/",
                                                 "files.cloud-share.example/shared/aurora",
                                                 "taging.aurora-campaign.example"
                                             };

        public static bool IsInternalUrl(string url)
        {
            url = url.Replace("http://",  "").Replace("https://", "");
            return InternalUrlStarts.Any(url.ToLower().StartsWith);
        }
    }
}
